/*
 * Drives the player character. Each Update reads the cross-platform joystick axes for movement and
 * acts on fire and turn flags that UI buttons hold on and off. ChangeWeapon cycles four modes
 * (main gun, sub gun, knife and grenade) with one mode true at a time. SetBullets turns the
 * weapon-type strings into magazine size, cooldown, damage, sound and walk speed, and every timed
 * attack shares the nowTime clock. Shots, swings and grenades spawn at SpawnArea with the team
 * strings GOD sets, and GOD calls ReloadGame after a respawn.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameMain : MonoBehaviour {

	//weapon system
	private bool MainWeaponMode = true; 
	/// <summary>
	/// This gates SetReloadWeaponAnim: a reload start clears it, and ReloadJudgeFunc sets it again
	/// 2 seconds later.
	/// </summary>
	private bool ReloadJudge = true; 
	private bool Attackpush;
	private bool RotateRightpush;
	private bool RotateLeftpush;

	private float ReloadTime;

	private bool SubWeaponMode = false; 
	private bool ArmWeaponMode = false; 
	private bool BonusWeaponMode = false; 

	private bool StabilizeMainWeaponTime = false;

	private int MainWeaponTemp = 4;

	private int MainWeaponBullets;
	private int SubWeaponBullets;
	private int BasicMainWeaponBullets;
	private int BasicSubWeaponBullets;
	public int BonusWeaponBullets = 1;

	public string Myteam;
	public string targetTeam = "TeamB";

	[SerializeField]
	private float WalkSpeed;
	[SerializeField]
	private float RotateSpeed;
	public float LegSpeed = 0;
	public float MainWeaponAttackTime;
	public float SubWeaponAttackTime;
	public float ArmWeaponAttackTime;
	/// <summary>
	/// Seconds since the last knife, sub or main attack, one clock for all three. It keeps counting
	/// while idle, so the first attack after a pause fires at once.
	/// </summary>
	public float nowTime = 0;

	private float AttackTimeTrigger = 0;

	public float BulletSpeed;
	public float GranadeSpeed;

	private float MainWeaponDelay = 0;

	Bullets BulletScript;
	Granade GranadeScript;
	Nife NifeScript;

	//script
	public GameObject ChangeWeaponObj;
	WeaponImage WeaponImageScript;
	public GameObject HaveWeaponObj;
	HaveWeapon HaveWeaponScript;

	//words
	public Text BulletsLabel;

	//Weapons
	public GameObject Nife;
	public GameObject Glock;
	public GameObject AK47;
	public GameObject NifeRange;
	public GameObject Granade;
	public GameObject Bullet;
	public GameObject ReloadSlider;
	public GameObject UI;

	public string TypeMainWeapon;
	public string TypeSubWeapon;
	public string TypeArmWeapon;
	public string TypeBonusWeapon;
	private string MainWeaponAnim;

	public GameObject SpawnArea;
	public GameObject PlayerObj;

	//Sound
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
	private AudioClip MainWeaponSound;
	private AudioClip SubWeaponSound;

	private int MainWeaponDamage;
	private int SubWeaponDamage;
	private int ArmWeaponDamage;

	private Rigidbody2D m_Rigidbody2D;
	private Animator m_Anim;

	private HpBarCtrl PlHpScript;

	bool isMoving;

	private float plHP = 100;

	void Start(){

		Application.targetFrameRate = 30;
		PlayerObj = GameObject.Find("Player");

		WeaponImageScript = ChangeWeaponObj.GetComponent<WeaponImage>();
		HaveWeaponScript = HaveWeaponObj.GetComponent<HaveWeapon>();

		PlHpScript = PlayerObj.GetComponent<HpBarCtrl>();

		SetBullets();

		MainWeaponBullets = BasicMainWeaponBullets;
		SubWeaponBullets = BasicSubWeaponBullets;

		m_Rigidbody2D = PlayerObj.GetComponent<Rigidbody2D> ();
		m_Anim = PlayerObj.GetComponent<Animator> ();

		BulletsLabel.text = "Bullets:" + MainWeaponBullets;

		transform.SetAsLastSibling();
		// Input is ignored for 0.8 s after start; ReloadGame repeats this delay and SetDeathAnim
		// clears the flag.
		Invoke("isMovingFunc", 0.8f);
	}

	void isMovingFunc(){
		isMoving = true;
	}

	void Update(){
		nowTime += Time.deltaTime;
		float move = UnityStandardAssets.CrossPlatformInput.CrossPlatformInputManager.GetAxis("Horizontal");
		float movey = UnityStandardAssets.CrossPlatformInput.CrossPlatformInputManager.GetAxis("Vertical");
		// When movement is blocked, Move is skipped and the velocity is left as it was, not
		// zeroed.
		if(isMoving){
			Move(move, movey);
		}
		LegSpeed = Mathf.Abs(move) + Mathf.Abs(movey);

		// Buttons only flip these flags, so a held button acts each frame; turning is RotateSpeed
		// degrees per frame, not scaled by deltaTime.
		if(Attackpush){
			AttackWeapon();
		}

		if(RotateRightpush){
			RotateRight();
		}

		if(RotateLeftpush){
			RotateLeft();
		}

	}

	public void Move(float move, float movey){//移動処理
		// Both axes are divided by the root of their summed magnitudes, taken before either changes.
		if(move != 0 || movey != 0){
			// Input (1, 1) gives divisor √2 and axes of about 0.71 each; input (1, 0) is left at
			// 1; input (0.25, 0) gives divisor 0.5, so the axis becomes 0.5. Zero input skips the
			// division and sets the velocity to zero.
			float divisor = Mathf.Sqrt(Mathf.Abs(move) + Mathf.Abs(movey));
			move = move / divisor;
			movey = movey / divisor;
		}
		m_Rigidbody2D.velocity = new Vector2(move * WalkSpeed, movey * WalkSpeed);//移動する
	}
		
	/// <summary>
	/// Cycles main, sub, knife, grenade and back to main, skipping the grenade step when
	/// BonusWeaponBullets is 0; the last branch switches off whichever of knife or grenade is on.
	/// Walk speed becomes 6 with the sub gun, 8 with the knife, stays 8 for the grenade, and 5 on
	/// return to main, whatever SetBullets gave the gun.
	/// </summary>
	public void ChangeWeapon(){//武器を変更
		if(MainWeaponMode){
			MainWeaponMode = false;
			m_Anim.SetBool("MainWeaponMode", MainWeaponMode);
			WalkSpeed = 6f;
			BulletsLabel.text = "Bullets:" + SubWeaponBullets;
			HaveWeaponScript.SetSubWeapon();
			WeaponImageScript.SetSubWeaponImage();

			SubWeaponMode = true;
			m_Anim.SetBool("SubWeaponMode", SubWeaponMode);
		}else if(SubWeaponMode){
			SubWeaponMode = false;
			m_Anim.SetBool("SubWeaponMode", SubWeaponMode);
			WalkSpeed = 8f;
			BulletsLabel.text = "Bullets:∞";
			HaveWeaponScript.SetArmWeapon();
			WeaponImageScript.SetArmWeaponImage();

			ArmWeaponMode = true;
			m_Anim.SetBool("ArmWeaponMode", ArmWeaponMode);
		}else if(ArmWeaponMode && BonusWeaponBullets > 0){
			ArmWeaponMode = false;
			m_Anim.SetBool("ArmWeaponMode", ArmWeaponMode);

			BonusWeaponMode = true;
			HaveWeaponScript.SetBonusWeapon();
			WeaponImageScript.SetBonusWeaponImage();
			m_Anim.SetBool("BonusWeaponMode", BonusWeaponMode);

			BulletsLabel.text = "       " + BonusWeaponBullets;
		}else if(BonusWeaponMode || BonusWeaponBullets == 0){
			if(ArmWeaponMode){
				ArmWeaponMode = false;
				m_Anim.SetBool("ArmWeaponMode", ArmWeaponMode);
			}else{
				BonusWeaponMode = false;
				m_Anim.SetBool("BonusWeaponMode", BonusWeaponMode);
			}

			WalkSpeed = 5f;
			MainWeaponMode = true;
			HaveWeaponScript.SetMainWeapon();
			WeaponImageScript.SetMainWeaponImage();
			m_Anim.SetBool("MainWeaponMode", MainWeaponMode);
			BulletsLabel.text = "Bullets:" + MainWeaponBullets;
		}
	}

	/// <summary>
	/// Knife, sub and main fire wait until nowTime passes their own attack time and then reset it.
	/// Grenade throws have no wait and leave nowTime alone, so a held button throws each frame
	/// while grenades remain.
	/// </summary>
	public void AttackWeapon(){//攻撃
		if(ArmWeaponMode){
			if(nowTime > ArmWeaponAttackTime){
				NifeAttack();
				nowTime = 0;
			}
		}else if(SubWeaponMode){
			if(nowTime > SubWeaponAttackTime){
				SubWeaponAttack();
				BulletsLabel.text = "Bullets:" + SubWeaponBullets;
				nowTime = 0;
			}
		}else if(MainWeaponMode){
			if(nowTime > MainWeaponAttackTime){
				// A gap longer than MainWeaponDelay starts a new burst without the recoil
				// animation. For the AK47 (attack time 0.1, delay 0.3), the first shot after a
				// pause passes false, and held fire at 30 fps arrives about 0.1 to 0.14 s apart,
				// so later shots pass true. The L96 has delay 0, so its shots always pass false.
				if(nowTime > MainWeaponDelay){
					StabilizeMainWeaponTime = false;
				}
				MainWeaponAttack(StabilizeMainWeaponTime);
				BulletsLabel.text = "Bullets:" + MainWeaponBullets;
				StabilizeMainWeaponTime = true;
				nowTime = 0;
			}
		}else if(BonusWeaponMode && BonusWeaponBullets > 0){
			GranadeAttack();
			BulletsLabel.text = "       " + BonusWeaponBullets;
		}
	}

	public void GranadeAttack(){//手榴弾攻撃
		m_Anim.Play("GranadeThrow",0,0);
		GranadeShoot();
	}

	public void NifeAttack(){//ナイフ攻撃
		m_Anim.Play("Nife",0, 0);
		GetComponent<AudioSource>().PlayOneShot(NifeSound);
		NifeSwing();
	}

	public void MainWeaponAttack(bool ar_Anim){//メイン攻撃
		// In a held burst the second shot finds MainWeaponTemp at 5, plays the animation and
		// restarts the count at 0. The count then climbs 1, 2, 3, so shots 5, 8 and so on animate
		// again.
		if(ar_Anim && MainWeaponTemp > 2){
			m_Anim.Play (MainWeaponAnim,0, 0);
			MainWeaponTemp = 0;
		}

		// An empty magazine only jams; it neither counts toward the animation nor drops below 0.
		if(MainWeaponBullets == 0){
			GetComponent<AudioSource>().PlayOneShot(JamSound);
		}else{
			GetComponent<AudioSource>().PlayOneShot(MainWeaponSound);
			Shoot(MainWeaponDamage);
			MainWeaponTemp++;
			MainWeaponBullets--;
		}
	}

	public void SubWeaponAttack(){
		m_Anim.Play("SubWeaponPush",0, 0);
		if(SubWeaponBullets == 0){
			GetComponent<AudioSource>().PlayOneShot(JamSound);
		}else{
			GetComponent<AudioSource>().PlayOneShot(SubWeaponSound);
			Shoot(SubWeaponDamage);
			SubWeaponBullets--;
		}
	}

	public void NifeSwing(){//ナイフ攻撃の処理
		GameObject Nife = Instantiate(NifeRange);
		NifeScript = Nife.GetComponent<Nife>();
		//味方と敵との判定の際に必要。味方に当たるか敵に当たるかの判定に使う
		if(Myteam == "TeamA"){
			Nife.layer = LayerMask.NameToLayer ("TeamABullets");
		}else{
			Nife.layer = LayerMask.NameToLayer ("TeamBBullets");
		}
		NifeScript.User = "Player";
		NifeScript.Damage = ArmWeaponDamage;
		NifeScript.targetTeam = targetTeam;
		NifeScript.Myteam = Myteam;
		Nife.transform.position = SpawnArea.transform.position;
	}

	public void GranadeShoot(){//手榴弾攻撃の際に弾が発射される場所にGameObjectが生成される
		m_Anim.Play("BomThrow",0, 0);
		// The count drops before the throw, so AttackWeapon's "> 0" check stops throws after the
		// last grenade. No team layer or damage is passed, because Granade works out its own blast
		// damage and hits both TeamA and TeamB tags in its radius.
		BonusWeaponBullets--;
		GameObject instance = Instantiate(Granade);
		GranadeScript = instance.GetComponent<Granade>();
		GranadeScript.User = "Player";
		instance.transform.position = SpawnArea.transform.position;
		Vector2 force;//弾の発射にかかる力
		float spwanPx = SpawnArea.transform.position.x - PlayerObj.transform.position.x;
		float spwanPy = SpawnArea.transform.position.y - PlayerObj.transform.position.y;
		// Atan2 takes x first, so the angle is measured from +y toward +x, and adding 90 makes the
		// (-cos, sin) pair point from the player to SpawnArea. SpawnArea to the right gives 90,
		// then 180, force (1, 0) and a z turn of 0; SpawnArea above gives 0, then 90, force (0, 1)
		// and a turn of 90. Shoot repeats this with BulletSpeed.
		float spwanRadian =  Mathf.Atan2(spwanPx,spwanPy);
		float spwanDegree = spwanRadian * Mathf.Rad2Deg + 90;
		instance.transform.Rotate (0,0,-spwanDegree + 180);
		force.x = Mathf.Cos (Mathf.Deg2Rad * (spwanDegree)) * GranadeSpeed * -1; 	//どれくらいの速度で弾を飛ばすか
		force.y = Mathf.Sin(Mathf.Deg2Rad * (spwanDegree)) * GranadeSpeed;
		instance.GetComponent<Rigidbody2D>().AddForce(force);
	}

	public void Shoot(int ar_Damage){//メイン武器Attack
		GameObject instance = Instantiate(Bullet);
		if(Myteam == "TeamA"){
			instance.layer = LayerMask.NameToLayer ("TeamABullets");
		}else{
			instance.layer = LayerMask.NameToLayer ("TeamBBullets");
		}
		BulletScript = instance.GetComponent<Bullets> ();
		BulletScript.targetTeam = targetTeam;
		BulletScript.Myteam = Myteam;
		BulletScript.Damage = ar_Damage;
		BulletScript.User = "Player";
		instance.transform.position = SpawnArea.transform.position;
		Vector2 force;//弾の発射にかかる力
		float spwanPx = SpawnArea.transform.position.x - PlayerObj.transform.position.x;
		float spwanPy = SpawnArea.transform.position.y - PlayerObj.transform.position.y;
		float spwanRadian =  Mathf.Atan2(spwanPx,spwanPy);
		float spwanDegree = spwanRadian * Mathf.Rad2Deg + 90;
		instance.transform.Rotate (0,0,-spwanDegree + 180);
		force.x = Mathf.Cos (Mathf.Deg2Rad * (spwanDegree)) * BulletSpeed * -1; 	//どれくらいの速度で弾を飛ばすか
		force.y = Mathf.Sin(Mathf.Deg2Rad * (spwanDegree)) * BulletSpeed;
		instance.GetComponent<Rigidbody2D>().AddForce(force);
	}

	public void ReloadJudgeFunc(){//リロードの判定
		ReloadJudge = true;
	}

	/// <summary>
	/// Names that match no branch keep the previous values, which are 0 for the private fields
	/// before the first call, so an unknown main gun gets a 0-round magazine that only jams. This
	/// runs from Start and ReloadGame, so type changes apply at the next respawn.
	/// </summary>
	public void SetBullets(){//bullets数のセット
		if(TypeMainWeapon == "AK47"){
			BasicMainWeaponBullets = 30;
			MainWeaponAttackTime = 0.1f;
			MainWeaponAnim = "AK47PUSH";
			MainWeaponSound = AK47Sound;
			MainWeaponDamage = 18;
			MainWeaponDelay = 0.3f;
			WalkSpeed = 6f;
		}else if(TypeMainWeapon == "M4A1"){
			BasicMainWeaponBullets = 30;
			MainWeaponAttackTime = 0.1f;
			MainWeaponAnim = "M4A1PUSH";
			MainWeaponSound = M4A1Sound;
			MainWeaponDamage = 15;
			MainWeaponDelay = 0.8f;
			WalkSpeed = 6f;
		}else if(TypeMainWeapon == "L96"){
			BasicMainWeaponBullets = 1;
			MainWeaponAttackTime = 1.2f;
			MainWeaponAnim = "ReloadAK47";
			MainWeaponSound = L96Sound;
			MainWeaponDamage = 100;
			MainWeaponDelay = 0;
			WalkSpeed = 5f;
		}else if(TypeMainWeapon == "UMP"){
			BasicMainWeaponBullets = 25;
			MainWeaponAttackTime = 0.08f;
			MainWeaponAnim = "M4A1PUSH";
			MainWeaponSound = UMPSound;
			MainWeaponDamage = 10;
			MainWeaponDelay = 1f;
			WalkSpeed = 6f;
		}else if(TypeMainWeapon == "M249"){
			BasicMainWeaponBullets = 100;
			MainWeaponAttackTime = 0.05f;
			MainWeaponAnim = "AK47PUSH";
			MainWeaponSound = M249Sound;
			MainWeaponDamage = 6;
			MainWeaponDelay = 1.2f;
			WalkSpeed = 5.5f;
		}

		if(TypeSubWeapon == "Glock"){
			BasicSubWeaponBullets = 14;
			SubWeaponSound = GlockSound;
			SubWeaponAttackTime = 0.2f;
			SubWeaponDamage = 8;
		}else if(TypeSubWeapon == "ColtPython"){
			BasicSubWeaponBullets = 6;
			SubWeaponSound = ColtPythonSound;
			SubWeaponAttackTime = 0.5f;
			SubWeaponDamage = 12;
		}else if(TypeSubWeapon == "DesertEagle"){
			BasicSubWeaponBullets = 7;
			SubWeaponSound = DesertEagleSound;
			SubWeaponAttackTime = 1f;
			SubWeaponDamage = 24;
		}

		if(TypeArmWeapon == "Nife"){
			ArmWeaponAttackTime = 0.3f;
			ArmWeaponDamage = 20;
		}else if(TypeArmWeapon == "CombatKnife"){
			ArmWeaponAttackTime = 0.6f;
			ArmWeaponDamage = 40;
		}
	}

	/// <summary>
	/// Refills instantly, and only in main or sub mode. The timed SetReloadWeaponAnim does not
	/// refill anything itself.
	/// </summary>
	public void ReloadBullets(){//リロード
		if(MainWeaponMode){
			GetComponent<AudioSource>().PlayOneShot(ReloadSound);
			MainWeaponBullets = BasicMainWeaponBullets;
			BulletsLabel.text = "Bullets:" + MainWeaponBullets;
		}else if(SubWeaponMode){
			GetComponent<AudioSource>().PlayOneShot(ReloadSound);
			SubWeaponBullets = BasicSubWeaponBullets;
			BulletsLabel.text = "Bullets:" + SubWeaponBullets;
		}
	}

	/// <summary>
	/// Restores the start-of-life state: ammo and walk speed from SetBullets, one grenade, main
	/// mode and the 0.8 s movement lock. AllButtonOff clears flags that a button held at death
	/// would leave set, so the player does not keep firing or turning after respawn.
	/// </summary>
	public void ReloadGame(){//ゲームの再生成の時に必要
		SetBullets();
		MainWeaponBullets = BasicMainWeaponBullets;
		SubWeaponBullets = BasicSubWeaponBullets;
		BonusWeaponBullets = 1;
		MainWeaponMode = true; 
		SubWeaponMode = false; 
		ArmWeaponMode = false; 
		BonusWeaponMode = false; 
		BulletsLabel.text = "Bullets:" + MainWeaponBullets;
		HaveWeaponScript.SelectWeapon();
		HaveWeaponScript.SetMainWeapon();
		WeaponImageScript.SelectWeaponImage();
		WeaponImageScript.SetMainWeaponImage();

		PlHpScript.Damage(0);
		Invoke("isMovingFunc", 0.8f);
		AllButtonOff();
	}



	public void RotateRight(){
		PlayerObj.transform.Rotate(0, 0, RotateSpeed * -1);
	}


	public void RotateLeft(){
		PlayerObj.transform.Rotate(0, 0, RotateSpeed * 1);
	}

	public void AttackButtonDown(){
		Attackpush = true;
	}

	public void AttackButtonUp(){
		Attackpush = false;
	}

	public void RotateRightButtonDown(){
		RotateRightpush = true;
	}

	public void RotateRightButtonUp(){
		RotateRightpush = false;
	}

	public void RotateLeftButtonDown(){
		RotateLeftpush = true;
	}

	public void RotateLeftButtonUp(){
		RotateLeftpush = false;
	}

	public void AllButtonOff(){
		RotateLeftpush = false;
		RotateRightpush = false;
		Attackpush = false;
	}

	public void SetReloadWeaponAnim(){
		// Allows at most one reload start per 2 seconds. In knife or grenade mode no animation
		// plays and ReloadTime keeps its last value (0 before any reload), yet the sound and
		// slider still appear.
		if(ReloadJudge){
			if(MainWeaponMode){ 
				m_Anim.Play ("ReloadAK47",0 , 0);
					ReloadTime = 1.6f;
			}
			else if(SubWeaponMode){ 
				m_Anim.Play ("ReloadSubWeapon",0, 0);
					ReloadTime = 0.5f;
			}
			ReloadJudge = false;
			Invoke("ReloadJudgeFunc", 2f); //2秒後に関数ReloadJudgeFuncを実行
			GetComponent<AudioSource>().PlayOneShot(ReloadFirstSound);
			EnableReloadSlider();
		}
	}

	public void SetDeathAnim(){
		m_Anim.Play ("Idle", 0, 0);
		// Stops Update calling Move until ReloadGame's delayed isMovingFunc sets the flag again.
		isMoving = false;
	}

	public void EnableReloadSlider(){
		GameObject instance = Instantiate(ReloadSlider);
		// Passing false keeps the slider's prefab layout under UI; the slider gets 1.6 s for main
		// and 0.5 s for sub.
		instance.transform.SetParent (UI.transform, false);
		instance.GetComponent<ReloadSlider>().time = ReloadTime ;
	}
}
