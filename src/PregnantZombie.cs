/*
 * Chases a target, turning toward it a fixed step per frame. Every three seconds it re-rolls its
 * target, its speed and a number that chooses between a right-arm swing, a charging cry followed
 * by a two-arm swing, or nothing.
 */
using UnityEngine;

/// <summary>
/// Zombie AI. Only the owner's copy, whose position is sent to the others (the master client's for
/// the stage's own zombie), picks targets and moves it. Every client runs the swing animations and
/// arm colliders through the RPCs.
/// </summary>
public class PregnantZombie : Photon.MonoBehaviour {
	private Rigidbody2D	m_rigid;
	//---スピード----
	public GameObject	TargetObj;
	private float OriginalSpeed;
	public float WalkSpeed = 5;
	private float RotateSpeed = 5;
	//---時間----
	float nowTime;


	bool isAttacking;
	public AudioClip CrySound;
	public AudioClip SwingSound;
	public AudioClip FullSwingSound;
	
	Animator m_Anim;
	public GameObject RightArmCollider;
	public GameObject LeftArmCollider;
	
	
	int JudgePercent;
	GameObject[] Targets;
	// Use this for initialization
	void Start () {
		if(photonView.isMine){
			m_rigid = GetComponent<Rigidbody2D> ();
			transform.SetAsLastSibling();
			OriginalSpeed = WalkSpeed;
		}	
	}
	
	// Update is called once per frame
	void Update () {
		if(photonView.isMine){
			nowTime += Time.deltaTime;
			if(TargetObj){
				moveTarget();
				LookTarget();
				if(nowTime > 3){
					JudgePercent = Random.Range(0,6);
					ChangeTarget();
					// Speed is re-rolled to within 0.5 of the starting speed each cycle. This also
					// undoes the +4 charge and the halving from a full swing.
					WalkSpeed = Random.Range(OriginalSpeed-0.5f,OriginalSpeed+0.5f);
					// JudgePercent is 0 to 5, so the attack range runs from 5 to 10 units,
					// measured to the target ChangeTarget just chose. A roll of 2 at distance 8 is
					// out of range but, being under 3, triggers the cry.
					if(Vector2.Distance(transform.position,TargetObj.transform.position) < JudgePercent + 5){
						isAttacking = true;
					}else if(JudgePercent < 3){
						GetComponent<AudioSource>().PlayOneShot(CrySound);
						WalkSpeed += 4;
					// On every client, the two-arm swing starts 1.5 seconds after this call and
					// opens both arm colliders 0.3 seconds into it.
					photonView.RPC("FullAttackRPC",PhotonTargets.All);
					}
					if(isAttacking){
						photonView.RPC("Attack",PhotonTargets.All);
						isAttacking = false;
					}
					nowTime = 0;
				}
			}else{
				ChangeTarget();
			}
		}				
	}
	/// <summary>
	/// Runs on every client, so each copy opens the right arm collider at 0.3 seconds and closes
	/// both at 0.7.
	/// </summary>
	[PunRPC]
	void Attack(){
		m_Anim = GetComponent<Animator> ();
		m_Anim.Play ("Swing",0,0);
		GetComponent<AudioSource>().PlayOneShot(SwingSound);
		Invoke("RightArmFirstAttack",0.3f);
		Invoke("FinishAttack",0.7f);
	}
	[PunRPC]
	void FullAttackRPC(){
		Invoke("FullAttack",1.5f);
	}
	void FullAttack(){
		m_Anim = GetComponent<Animator> ();
		m_Anim.Play("FullSwing",0,0);
		GetComponent<AudioSource>().PlayOneShot(FullSwingSound);
		Invoke("FullArmFirstAttack",0.3f);
		Invoke("FinishAttack",0.7f);
		
		
	}
	void FullArmFirstAttack(){
		RightArmCollider.SetActive(true);
		LeftArmCollider.SetActive(true);
		WalkSpeed = OriginalSpeed/2;
	}
	void RightArmFirstAttack(){
		RightArmCollider.SetActive(true);
	}
	void FinishAttack(){
		RightArmCollider.SetActive(false);
		LeftArmCollider.SetActive(false);
	}
	void ChangeTarget ()
	{

		Targets = GameObject.FindGameObjectsWithTag ("TeamA");
		int i = Targets.Length;
		// While no TeamA player is in the area (all still picking weapons), it waits.
		if (i == 0) return;
		TargetObj = Targets [Random.Range (0, i)];
	}

	/*---------------------------*/
	/*---ターゲットに移動---*/
	/*---------------------------*/
	public void moveTarget ()  
	{
		float X = TargetObj.transform.position.x - gameObject.transform.position.x; 
		float Y = TargetObj.transform.position.y - gameObject.transform.position.y;
		if (X != 0 && Y != 0) {
			X = X / Mathf.Sqrt (Mathf.Abs (X) + Mathf.Abs (Y));
			Y = Y / Mathf.Sqrt (Mathf.Abs (X) + Mathf.Abs (Y));
		} else {
			X = 0;
			Y = 0;
		}
		
		if (!m_rigid) {
			m_rigid = GetComponent<Rigidbody2D> ();
		}		
		m_rigid.velocity = new Vector2 (X * WalkSpeed, Y * WalkSpeed);
		
	}
		
		
	
	
	/*---------------------------*/
	/*---ターゲットのほうを向く---*/
	/*---------------------------*/
	public void LookTarget ()
	{
		float deltaX = TargetObj.transform.position.x - gameObject.transform.position.x;
		float deltaY = TargetObj.transform.position.y - gameObject.transform.position.y;
		// Atan2 takes (x, y), so the angle is measured from the up axis. It is then negated and
		// wrapped to 0 to 360 to compare with localEulerAngles.z. A target straight to the right
		// gives 90, negated to -90, wrapped to 270.
		float rad = Mathf.Atan2 (deltaX, deltaY);
		float degree = rad * Mathf.Rad2Deg * -1;
		if (degree < 0) {
			degree += 360;
		}
		float z = transform.localEulerAngles.z;
		float deltaDegree = degree - z;
		// Within 10 degrees it holds still; otherwise it turns the shorter way. For example, a
		// target at 270 with current 10 gives delta 260, which is over 180, so it turns right.
		if (Mathf.Abs (deltaDegree) < 10) {
			//停止
		} else if (-180 < deltaDegree && deltaDegree < -5 || 180 < deltaDegree) {
			RotateRight ();
		} else {
			RotateLeft ();
		}
		
	}
	
	
	/*---------------------------*/
	/*---to右回転---*/
	/*---------------------------*/
	public void RotateRight ()
	{
		gameObject.transform.Rotate (0, 0, RotateSpeed * -1);
	}
	
	/*---------------------------*/
	/*---to左回転---*/
	/*---------------------------*/
	public void RotateLeft ()
	{
		gameObject.transform.Rotate (0, 0, RotateSpeed * 1);
	}
	
	void OnTriggerEnter2D(Collider2D col){
		if (col.gameObject.tag == "TeamA" || col.gameObject.tag == "TeamB"){
			// A TeamA or TeamB object entering the trigger becomes the target only when none is
			// set, so it never replaces an existing target.
			if (!TargetObj) {
				TargetObj = col.gameObject;
			}
		}	
	}
}
