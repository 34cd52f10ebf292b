/*
 * Controls one networked player in a team shooter. The owning client reads cross-platform input
 * each frame to move, rotate, switch among main, sub, melee and grenade modes, fire and reload.
 * Every copy of the player runs the Photon RPCs that spawn bullets, knife ranges and grenades and
 * play their sounds. Start sets weapon stats and scene UI only on the owner, so the RPC methods
 * take what they need as arguments and fetch the Animator themselves. One nowTime counter, reset
 * on each attack, limits the fire rate of whichever weapon is active, and input is ignored until
 * StartFlagOn runs 0.7 s after Start.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;


public class MultiPlayer : Photon.MonoBehaviour {

	private float WalkSpeed = 5.0f;
	private float RotateSpeed = 5.0f;

	/// <summary>
	/// Minimum seconds between attacks for each weapon, compared against nowTime and filled by
	/// SetBullets.
	/// </summary>
	private float MainWeaponAttackTime;
	private float SubWeaponAttackTime;
	private float ArmWeaponAttackTime;
	/// <summary>
	/// Seconds since the last attack, shared by all weapon modes; it grows only on the owner, in
	/// Update.
	/// </summary>
	public float nowTime;

	public float BulletSpeed;
	public float GranadeSpeed;

	/// <summary>
	/// Gap in seconds after which main-weapon fire counts as a new burst, which clears
	/// StabilizeMainWeaponTime.
	/// </summary>
	private float MainWeaponDelay;

	private GameObject BulletsLabelObj;
	private Text BulletsLabel;

	public GameObject NifeRange;
	public GameObject Granade;
	public GameObject Bullet;
	public GameObject SpawnArea;

	public AudioClip NifeSound;
	public AudioClip AK47Sound;
	public AudioClip M4A1Sound;
	public AudioClip L96Sound;
	public AudioClip M249Sound;
	public AudioClip UMPSound;
	public AudioClip GlockSound;
	public AudioClip DesertEagleSound;
	public AudioClip ColtPythonSound;
	public AudioClip JamSound;
	public AudioClip ReloadSound;
	public AudioClip ReloadFirstSound;
	private AudioClip PlayWeaponAudio;

	private Rigidbody2D m_Rigidbody2D;
	private Animator m_Anim;



	private	bool Attackpush = false;
	private	bool RotateRightpush = false;
	private	bool RotateLeftpush = false;
	/// <summary>
	/// ChangeWeapon clears one of these mode flags and sets the next, so one of them is true at a
	/// time, starting with MainWeaponMode.
	/// </summary>
	private	bool SubWeaponMode = false;
	private	bool ArmWeaponMode = false;
	private	bool BonusWeaponMode = false;
	/// <summary>
	/// Grenade count, decremented by GranadeShoot on every copy; ChangeWeapon skips grenade mode
	/// once it reaches 0.
	/// </summary>
	public int BonusWeaponBullets = 1;
	private float plHP = 100f;
	public string Myteam;
	public string targetTeam = "TeamB";
	public float LegSpeed;
	private float AttackTimeTrigger;
	private MultiBullets BulletScript;
	private Granade GranadeScript;
	private Nife NifeScript;

	public GameObject WeaponImageObj;
	private MultiWeaponImage WeaponImageScript;

	public GameObject HaveWeaponObj;
	private MultiHaveWeapon HaveWeaponScript;

	private GameObject PlayerCamera;
	private Follow CameraScript;

	private bool StabilizeMainWeaponTime = false;

	public string TypeMainWeapon;
	public string TypeSubWeapon;
	public string TypeArmWeapon;
	public string TypeBonusWeapon;


	private string MainWeaponAnim;
	private AudioClip MainWeaponSound;
	private int MainWeaponDamage;

	private AudioClip SubWeaponSound;
	private int SubWeaponDamage;

	private int ArmWeaponDamage;

	private int MainWeaponBullets;
	private int SubWeaponBullets;

	private int BasicMainWeaponBullets;
	private int BasicSubWeaponBullets;


	private bool MainWeaponMode = true;

	private bool ReloadJudge = true;

	private HpBarCtrl PlHpScript;

	public GameObject ReloadSlider;

	private float ReloadTime;

	private GameObject UI;

	private bool StartFlag = false;

	private MultiRemainPlayer RemainPlayerScript;

	/// <summary>
	/// Shots since the main-weapon animation last played; starting at 4 lets the first stabilized
	/// shot play it.
	/// </summary>
	private int MainWeaponTemp = 4;

	/// <summary>
	/// Result field shared by both sound lookups, so a weapon name that matches nothing returns the
	/// clip from the previous lookup.
	/// </summary>
	private AudioClip returnAudio;



	// Use this for initialization
	void Start () {

		//admob
		Admob.HideAd();
		AdmobBottom.HideAd();

		// targetFrameRate only takes effect with vSync off; the 30 fps cap also sets the pace of
		// per-frame steps such as rotation.
		QualitySettings.vSyncCount = 0;
		Application.targetFrameRate = 30;

		// Only the owning client binds the scene UI, camera and physics and works out weapon
		// stats; remote copies leave these fields unset.
		if (photonView.isMine) {

			WeaponImageObj = GameObject.Find ("WeaponImage");
			WeaponImageScript = WeaponImageObj.GetComponent<MultiWeaponImage> ();
			WeaponImageScript.Player = this.gameObject;
			WeaponImageScript.ResetImage ();

			PlayerCamera = GameObject.Find ("PlayerCamera");
			CameraScript = PlayerCamera.GetComponent <Follow> ();
			CameraScript.objTarget = this.gameObject;

			BulletsLabelObj = GameObject.Find ("BulletsLabel");
			BulletsLabel = BulletsLabelObj.GetComponent<Text> ();

			UI = GameObject.Find ("UI");

			HaveWeaponScript = HaveWeaponObj.GetComponent<MultiHaveWeapon> ();

			m_Rigidbody2D = GetComponent<Rigidbody2D> ();
			m_Anim = GetComponent<Animator> ();


			// SetBullets has to run before the magazines are filled, since it sets the Basic
			// counts they copy.
			SetBullets ();
			MainWeaponBullets = BasicMainWeaponBullets;
			SubWeaponBullets = BasicSubWeaponBullets;

			BulletsLabel.text = "Bullets:" + MainWeaponBullets;

			// The RPC runs on each client's copy, so every client adds this player to its team
			// count.
			photonView.RPC ("SetRemainPlayer", PhotonTargets.All, this.tag);

		}

		// Scheduled on every copy, but only the owner reads StartFlag for input.
		Invoke ("StartFlagOn", 0.7f);
	}

	private void StartFlagOn(){
		StartFlag = true;
		if (photonView.isMine) {
			// Relies on the SetRemainPlayer RPC having already run here, since that is what
			// assigns RemainPlayerScript.
			RemainPlayerScript.SetTeamPeople ();
		}
	}


	// Update is called once per frame
	void Update () {

		if (photonView.isMine) {

			nowTime += Time.deltaTime;

			// Until StartFlag is set, nowTime still grows but no input is read.
			if (StartFlag) {

				float move = CrossPlatformInputManager.GetAxis ("Horizontal");
				float movey = CrossPlatformInputManager.GetAxis ("Vertical");

				Move (move, movey);

				if (CrossPlatformInputManager.GetButton ("Attack")) {
					AttackWeapon ();
				}

				if (CrossPlatformInputManager.GetButton ("RotateRight")) {
					RotateRight ();
				}

				if (CrossPlatformInputManager.GetButton ("RotateLeft")) {
					RotateLeft ();
				}

				// Weapon change and reload use GetButtonDown, so holding the button acts once;
				// attack and rotation repeat on every frame the button is held.
				if (CrossPlatformInputManager.GetButtonDown ("ChangeWeapon")) {
					ChangeWeapon ();
				}

				if (CrossPlatformInputManager.GetButtonDown ("Reload")) {
					SetReloadWeaponAnim ();
				}


			}
		}
	}


	[PunRPC]
	private void SetRemainPlayer(string ar_tag){
		RemainPlayerScript = GameObject.Find ("RemainPlayer").GetComponent<MultiRemainPlayer> ();

		// Any tag other than TeamA counts as team B.
		if (ar_tag == "TeamA") {
			RemainPlayerScript.PlusTeamA ();
		} else {
			RemainPlayerScript.PlusTeamB ();
		}

	}

	public void Move(float move , float movey){
		
		// Example: move=1, movey=1 gives both 1/sqrt(2) ≈ 0.707; move=1 alone stays 1.
		if (move != 0 || movey != 0) {
			float divisor = Mathf.Sqrt ( Mathf.Abs(move) + Mathf.Abs(movey) );
			move /= divisor;
			movey /= divisor;
		}

		// Velocity is set directly each frame, so with no input the player stops at once.
		m_Rigidbody2D.velocity = new Vector2 (move * WalkSpeed, movey * WalkSpeed);

		// Taken after scaling: 1 for a single axis, about 1.41 for a full diagonal.
		LegSpeed = Mathf.Abs (move) + Mathf.Abs (movey);
	}

	public void ReloadBullets(){

		// Refills only the active magazine; in melee or grenade mode nothing happens.
		if (MainWeaponMode) {
			GetComponent<AudioSource>().PlayOneShot(ReloadSound);

			MainWeaponBullets = BasicMainWeaponBullets;

			BulletsLabel.text = "Bullets:" + MainWeaponBullets;
		} else if (SubWeaponMode) {
			GetComponent<AudioSource>().PlayOneShot(ReloadSound);

			SubWeaponBullets = BasicSubWeaponBullets;

			BulletsLabel.text = "Bullets:" + SubWeaponBullets;
		}
	}

	public void SetReloadWeaponAnim(){

		// ReloadJudge blocks new reloads for 2 s whatever ReloadTime is. In melee or grenade mode
		// no animation plays and ReloadTime keeps its last value, but the lockout, slider and
		// sound still run.
		if (ReloadJudge) {
			if (MainWeaponMode) {
				m_Anim.Play ("ReloadAK47Multi", 0, 0f);
				ReloadTime = 1.5f;
			}else if (SubWeaponMode) {
				m_Anim.Play ("ReloadHandGunMulti", 0, 0f);
				ReloadTime = 0.5f;
			}

			ReloadJudge = false;

			Invoke("ReloadJudgeFunc" , 2);

			// Must come after the ReloadTime assignment, since the slider copies it.
			EnableReloadSlider ();

			GetComponent<AudioSource>().PlayOneShot(ReloadFirstSound);
		}
	}

	public void ReloadJudgeFunc(){
		ReloadJudge = true;
	}

	/// <summary>
	/// Cycles main, sub, melee, grenade, then back to main, skipping grenade when
	/// BonusWeaponBullets is 0. Each step sets WalkSpeed: sub 6, melee 8, main 5, while grenade
	/// keeps 8.
	/// </summary>
	public void ChangeWeapon(){
		if (MainWeaponMode) {
			MainWeaponMode = false;
			WalkSpeed = 6;
			BulletsLabel.text = "Bullets:" + SubWeaponBullets;
			HaveWeaponScript.SetSubWeapon ();
			WeaponImageScript.SetSubWeaponImage ();
			SubWeaponMode = true;
		} else if (SubWeaponMode) {
			SubWeaponMode = false;
			WalkSpeed = 8;
			BulletsLabel.text = "Bullets:∞";
			HaveWeaponScript.SetArmWeapon ();
			WeaponImageScript.SetArmWeaponImage ();
			ArmWeaponMode = true;
		} else if (ArmWeaponMode && BonusWeaponBullets > 0) {
			ArmWeaponMode = false;
			BonusWeaponMode = true;
			HaveWeaponScript.SetBonusWeapon ();
			WeaponImageScript.SetBonusWeaponImage ();
			BulletsLabel.text = "       " + BonusWeaponBullets;
		} else if (BonusWeaponMode || BonusWeaponBullets == 0) {
			
			// Reached from melee with no grenades left or from grenade mode; clears whichever of
			// the two is set.
			if (ArmWeaponMode) {
				ArmWeaponMode = false;
			} else {
				BonusWeaponMode = false;
			}
			
			WalkSpeed = 5;
			MainWeaponMode = true;
			HaveWeaponScript.SetMainWeapon ();
			WeaponImageScript.SetMainWeaponImage ();

			BulletsLabel.text = "Bullets:" + MainWeaponBullets;
		}

		// Pushes all four flags so the Animator state matches the new mode.
		ChangeAnim(this.ArmWeaponMode , this.SubWeaponMode , this.BonusWeaponMode , this.MainWeaponMode);

	}

	private void ChangeAnim(bool ar_ArmWeaponMode , bool ar_SubWeaponMode , bool ar_BonusWeaponMode , bool ar_MainWeaponMode){
				
		m_Anim.SetBool ("ArmWeaponMode", ar_ArmWeaponMode);
		m_Anim.SetBool ("BonusWeaponMode", ar_BonusWeaponMode);
		m_Anim.SetBool ("SubWeaponMode", ar_SubWeaponMode);
		m_Anim.SetBool ("MainWeaponMode", ar_MainWeaponMode);
	}

	/// <summary>
	/// Each branch fires only when nowTime exceeds that weapon's cooldown, then resets it. Because
	/// nowTime grows once per frame, at 30 fps the M249's 0.05 s cooldown still allows at most one
	/// shot per frame.
	/// </summary>
	public void AttackWeapon(){
		if (ArmWeaponMode) {
			if (nowTime > ArmWeaponAttackTime) {
				NifeAttack ();
				nowTime = 0;
			}
		} else if (SubWeaponMode) {
			if (nowTime > SubWeaponAttackTime) {
				SubWeaponAttack ();
				BulletsLabel.text = "Bullets:" + SubWeaponBullets;
				nowTime = 0;
			}
		} else if (MainWeaponMode) {
			if (nowTime > MainWeaponAttackTime) {
				// A pause longer than MainWeaponDelay marks a fresh burst, so that shot is sent
				// with false and plays no animation; later shots in the burst pass true.
				if (nowTime > MainWeaponDelay) {
					StabilizeMainWeaponTime = false;
				}
				print ("Attack");
				MainWeaponAttack (StabilizeMainWeaponTime);
				BulletsLabel.text = "Bullets:" + MainWeaponBullets;
				StabilizeMainWeaponTime = true;
				nowTime = 0;
			}
		} else if (BonusWeaponMode && BonusWeaponBullets > 0) {
			GranadeAttack ();
			BulletsLabel.text = "       " + BonusWeaponBullets;
		}
	}

	public void GranadeAttack(){
		m_Anim.Play ("GranadeThrow" , 0, 0f);
		photonView.RPC ("GranadeShoot" , PhotonTargets.All , PhotonNetwork.playerName);
	}

	public void NifeAttack(){
		photonView.RPC ("NifeSwing" , PhotonTargets.All , Myteam , ArmWeaponDamage ,  PhotonNetwork.playerName);
	}

	public void MainWeaponAttack(bool ar_Anim){
		// AK47 trace: the first shot of a burst passes false and MainWeaponTemp goes from 4 to 5.
		// The second passes true with 5 > 2, plays the animation and goes to 0, then 1, so the
		// animation repeats every third shot. With L96 the delay of 0 is always exceeded after its
		// 1.2 s cooldown, so the animation never plays here.
		if (ar_Anim && MainWeaponTemp > 2) {
			photonView.RPC ("PlayMainWeaponAnim" , PhotonTargets.All , MainWeaponAnim);
			MainWeaponTemp = 0;
		}

		// An empty magazine plays the jam sound locally and sends nothing.
		if (MainWeaponBullets == 0) {
			GetComponent<AudioSource>().PlayOneShot(JamSound);
		} else {
			// Both weapon type names travel with the RPC because remote copies never run
			// SetBullets; the mode flag picks which sound to use.
			photonView.RPC ("Shoot", PhotonTargets.All , MainWeaponDamage , Myteam , PhotonNetwork.playerName , TypeMainWeapon , TypeSubWeapon , MainWeaponMode);
			MainWeaponTemp++;
			MainWeaponBullets--;
		}
	}

	[PunRPC]
	public void PlayMainWeaponAnim(string ar_AnimName){
		// Fetched here because remote copies never set m_Anim in Start.
		m_Anim = GetComponent<Animator> ();
		m_Anim.Play (ar_AnimName);
	}

	public void SubWeaponAttack(){
		m_Anim.Play ("SubWeaponPush" , 0, 0f);

		if (SubWeaponBullets == 0) {
			GetComponent<AudioSource>().PlayOneShot(JamSound);
		} else {
			// MainWeaponMode is false in sub mode, so Shoot picks the sub-weapon sound.
			photonView.RPC ("Shoot", PhotonTargets.All , SubWeaponDamage , Myteam , PhotonNetwork.playerName , TypeMainWeapon , TypeSubWeapon , MainWeaponMode);
			SubWeaponBullets--;
		}
	}

	[PunRPC]
	public void NifeSwing(string ar_Myteam , int ar_ArmWeaponDamage , string ar_User){

		m_Anim = GetComponent<Animator> ();
		m_Anim.Play ("Nife" , 0, 0f);
		GetComponent<AudioSource>().PlayOneShot(NifeSound);

		GameObject NewNifeSwing = Instantiate (this.NifeRange);


		NifeScript = NewNifeSwing.GetComponent<Nife> ();
		// The layer and team strings decide what the range can hit; any team other than TeamA is
		// treated as team B.
		if (ar_Myteam == "TeamA") {
			NewNifeSwing.layer = LayerMask.NameToLayer ("TeamABullets");
			NifeScript.targetTeam = "TeamB";
			NifeScript.Myteam = "TeamA";
		} else {
			NewNifeSwing.layer = LayerMask.NameToLayer ("TeamBBullets");
			NifeScript.targetTeam = "TeamA";
			NifeScript.Myteam = "TeamB";
		}
		NifeScript.User = ar_User;
		NifeScript.Damage = ar_ArmWeaponDamage;



		NewNifeSwing.transform.position = SpawnArea.transform.position;
	}

	[PunRPC]
	public void GranadeShoot(string ar_User){
		m_Anim = GetComponent<Animator> ();
		m_Anim.Play ("BomThrow" , 0, 0f);

		// Runs on every copy, so the grenade count stays in step on all clients.
		BonusWeaponBullets--;

		GameObject NewGranade = Instantiate (this.Granade);


		GranadeScript = NewGranade.GetComponent<Granade> ();
		GranadeScript.User = ar_User;


		NewGranade.transform.position = SpawnArea.transform.position;

		Vector2 direction;
		float deltaX = SpawnArea.transform.position.x - this.transform.position.x;
		float deltaY = SpawnArea.transform.position.y - this.transform.position.y;

		// Same direction and rotation math as in Shoot.
		float angle = Mathf.Atan2 (deltaX, deltaY);
		//方向（ラジアン方向）を度を変換
		float degree = angle * Mathf.Rad2Deg + 90;

		NewGranade.transform.Rotate (0f, 0f, -degree + 180);

		
		direction.x = Mathf.Cos (Mathf.Deg2Rad * degree) * GranadeSpeed * -1;
		direction.y = Mathf.Sin (Mathf.Deg2Rad * degree) * GranadeSpeed;
		//出力
		NewGranade.GetComponent<Rigidbody2D>().AddForce(direction);
	}

	[PunRPC]
	public void Shoot(int ar_Damage , string ar_Myteam , string ar_User , string ar_TypeMainWeapon , string ar_TypeSubWeapon , bool ar_MainWeaponMode){
		

		// The flag comes from the sender, so every client picks the same clip.
		if (ar_MainWeaponMode) {
			PlayWeaponAudio = getMainWeaponAudio (ar_TypeMainWeapon);
		} else {
			PlayWeaponAudio = getSubWeaponAudio (ar_TypeSubWeapon);
		}

		GetComponent<AudioSource>().PlayOneShot(PlayWeaponAudio);

		// Object.Instantiate makes a local bullet on each client that runs this RPC.
		GameObject NewBullet = Instantiate (Bullet);

		BulletScript = NewBullet.GetComponent<MultiBullets> ();
		if (ar_Myteam == "TeamA") {
			NewBullet.layer = LayerMask.NameToLayer ("TeamABullets");
			BulletScript.targetTeam = "TeamB";
			BulletScript.Myteam = "TeamA";
		} else {
			NewBullet.layer = LayerMask.NameToLayer ("TeamBBullets");
			BulletScript.targetTeam = "TeamA";
			BulletScript.Myteam = "TeamB";
		}
		BulletScript.Damage = ar_Damage;
		BulletScript.User = ar_User;


		NewBullet.transform.position = SpawnArea.transform.position;

		Vector2 direction;
		// The offset from the player's centre to SpawnArea turns with the player, so shots follow
		// its facing.
		float deltaX = SpawnArea.transform.position.x - this.transform.position.x;
		float deltaY = SpawnArea.transform.position.y - this.transform.position.y;

		// Atan2 is given x before y, so the angle is measured from +y. Adding 90 and negating the
		// cosine turns it back into a world direction: SpawnArea straight up gives degree 90 and
		// direction (0, speed), while straight right gives degree 180 and direction (speed, 0).
		float angle = Mathf.Atan2 (deltaX, deltaY);
		//方向（ラジアン方向）を度を変換
		float degree = angle * Mathf.Rad2Deg + 90;

		// Adds a z rotation of 180 minus degree: 90 for straight up and 0 for straight right,
		// matching the direction of travel.
		NewBullet.transform.Rotate (0f, 0f, -degree + 180);

		direction.x = Mathf.Cos (Mathf.Deg2Rad * degree) * BulletSpeed * -1;
		direction.y = Mathf.Sin (Mathf.Deg2Rad * degree) * BulletSpeed;
		//出力
		NewBullet.GetComponent<Rigidbody2D>().AddForce(direction);

	}

	private AudioClip getMainWeaponAudio(string ar_TypeMainWeapon){

		if (ar_TypeMainWeapon == "AK47") {
			returnAudio = AK47Sound;
		} else if (ar_TypeMainWeapon == "M4A1") {
			returnAudio = M4A1Sound;
		} else if (ar_TypeMainWeapon == "L96") {
			returnAudio = L96Sound;
		} else if (ar_TypeMainWeapon == "UMP") {
			returnAudio = UMPSound;
		}else if (ar_TypeMainWeapon == "M249") {
			returnAudio = M249Sound;
		}

		return returnAudio;
	}

	private AudioClip getSubWeaponAudio(string ar_TypeSubWeapon){

		if (ar_TypeSubWeapon == "Glock") {
			returnAudio = GlockSound;
		} else if (ar_TypeSubWeapon == "ColtPython") {
			returnAudio = ColtPythonSound;
		} else if (ar_TypeSubWeapon == "DesertEagle") {
			returnAudio = DesertEagleSound;
		}

		return returnAudio;
	}

	/// <summary>
	/// Fills the stats from the chosen weapon names; a name not listed leaves those fields at their
	/// previous values, or 0 if never set. For AK47 the result is 30 rounds, 0.1 s between shots,
	/// 18 damage and a 0.3 s burst gap.
	/// </summary>
	public void SetBullets(){
		//メインウエポン
		if (TypeMainWeapon == "AK47") {
			BasicMainWeaponBullets = 30;
			MainWeaponAttackTime = 0.1f;
			MainWeaponAnim = "AK47PUSH";
			MainWeaponSound = AK47Sound;
			MainWeaponDamage = 18;
			MainWeaponDelay = 0.3f;
			WalkSpeed = 6;
		} else if (TypeMainWeapon == "M4A1") {
			BasicMainWeaponBullets = 30;
			MainWeaponAttackTime = 0.1f;
			MainWeaponAnim = "M4A1PUSH";
			MainWeaponSound = M4A1Sound;
			MainWeaponDamage = 15;
			MainWeaponDelay = 0.8f;
			WalkSpeed = 6;
		} else if (TypeMainWeapon == "L96") {
			BasicMainWeaponBullets = 1;
			MainWeaponAttackTime = 1.2f;
			MainWeaponAnim = "ReloadAK47Multi";
			MainWeaponSound = L96Sound;
			MainWeaponDamage = 100;
			MainWeaponDelay = 0.0f;
			WalkSpeed = 5;
		} else if (TypeMainWeapon == "UMP") {
			BasicMainWeaponBullets = 25;
			MainWeaponAttackTime = 0.08f;
			MainWeaponAnim = "M4A1PUSH";
			MainWeaponSound = UMPSound;
			MainWeaponDamage = 10;
			MainWeaponDelay = 1.0f;
			WalkSpeed = 6;
		} else if (TypeMainWeapon == "M249") {
			BasicMainWeaponBullets = 100;
			MainWeaponAttackTime = 0.05f;
			MainWeaponAnim = "AK47PUSH";
			MainWeaponSound = M249Sound;
			MainWeaponDamage = 6;
			MainWeaponDelay = 1.2f;
			WalkSpeed = 5.5f;
		}

		//サブウエポン
		if (TypeSubWeapon == "Glock") {
			BasicSubWeaponBullets = 14;
			SubWeaponSound = GlockSound;
			SubWeaponAttackTime = 0.2f;
			SubWeaponDamage = 8;
		} else if (TypeSubWeapon == "ColtPython") {
			BasicSubWeaponBullets = 6;
			SubWeaponSound = ColtPythonSound;
			SubWeaponAttackTime = 0.5f;
			SubWeaponDamage = 12;
		} else if (TypeSubWeapon == "DesertEagle") {
			BasicSubWeaponBullets = 7;
			SubWeaponSound = DesertEagleSound;
			SubWeaponAttackTime = 1.0f;
			SubWeaponDamage = 24;
		}

		if (TypeArmWeapon == "Nife") {
			ArmWeaponAttackTime = 0.3f;
			ArmWeaponDamage = 20;
		} else if (TypeArmWeapon == "CombatKnife") {
			ArmWeaponAttackTime = 0.6f;
			ArmWeaponDamage = 40;
		}

	}

	public void RotateRight(){
		// Turns 5 degrees per frame held, about 150 degrees a second at the 30 fps cap; a negative
		// z angle is clockwise.
		transform.Rotate (0.0f, 0.0f, RotateSpeed * -1);
	}

	public void RotateLeft(){
		transform.Rotate (0.0f, 0.0f, RotateSpeed * 1);
	}

	public void EnableReloadSlider(){
		GameObject NewSlider = Instantiate(this.ReloadSlider);
		// With worldPositionStays false, the slider keeps its prefab layout under the UI parent.
		NewSlider.transform.SetParent(UI.transform , false);
		NewSlider.GetComponent<ReloadSlider> ().time = ReloadTime;
	}
		
}
