/*
 * Drives the player from axis input and UI buttons. Each physics step it moves the body, publishes
 * LegSpeed, rotates while a rotate button is held and fires the current weapon while the attack
 * button is held. The buttons only set the held flags that FixedUpdate reads. Exactly one of the
 * knife, handgun and AK47 modes is on at a time, starting with AK47. Bullets and knife hitboxes
 * are spawned on the team's bullet layer with User set to "Player", so targets can credit the
 * player.
 */
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;
using UnityEngine.UI;

public class PlayerControll : MonoBehaviour {
    [SerializeField] private float WalkSpeed;
    [SerializeField] private float RotateSpeed;
    public float NifeAttackTime;
    public float AK47AttackTime;
    public float HandGunAttackTime;
    /// <summary>
    /// Seconds since the last attack with any weapon; this one shared timer gates all three fire
    /// rates.
    /// </summary>
    public float nowTime;
    public float BulletSpeed;
    public Text BulletsLabel;
    public GameObject Nife;
    public GameObject HandGun;
    public GameObject AK47;
    public GameObject NifeImage;
    public GameObject HandGunImage;
    public GameObject AK47Image;
    public GameObject NifeRange;
    public GameObject Bullet;
    public GameObject SpawnArea;
    public AudioClip NifeSound;
    public AudioClip AK47Sound;
    public AudioClip HandGunSound;
    public AudioClip JamSound;
    public AudioClip ReloadSound;
    Rigidbody2D m_Rigidbody2D;
    Animator m_Anim;
    bool Attackpush;
    bool RotateRightpush;
    bool RotateLeftpush;
    bool AK47Mode = true;
    bool NifeMode;
    bool HandGunMode;
    /// <summary>
    /// Magazine counts; a shot is the only thing that lowers them, and the reload methods refill
    /// them to 30 and 7.
    /// </summary>
    int AK47Bullets = 30;
    int HandGunBullets = 7;
    /// <summary>
    /// When AK47Attack runs, this is true only if the previous AK47 shot was under 0.3 seconds ago,
    /// that is, during continuous fire.
    /// </summary>
    bool AKTime;
    public string Myteam;
    public string targetTeam = "TeamB";
    public float LegSpeed;
    float plHP = 100;
    float AttackTimeTrigger;
    Bullets BulletScript;
    Nife NifeScript;
    /// <summary>
    /// Shots since the last recoil animation. Starting above 2 lets the second shot of the first
    /// burst animate.
    /// </summary>
    int AK47temp = 4;

    // Use this for initialization
    void Start () {
        m_Rigidbody2D = GetComponent<Rigidbody2D>();
        m_Anim = GetComponent<Animator>();
        BulletsLabel.text = "Bullets:" + AK47Bullets;
        transform.SetAsLastSibling();
    }
    
    // Update is called once per frame
    void FixedUpdate () {
        // Inside FixedUpdate, Time.deltaTime returns the fixed step, so nowTime counts physics
        // time.
        nowTime += Time.deltaTime;
        var x = CrossPlatformInputManager.GetAxis("Horizontal");
        var y = CrossPlatformInputManager.GetAxis("Vertical");
        // The player stops only when both axes are zero.
        if(x != 0 || y != 0){
            // Each axis is divided by the root of the summed magnitudes, taken before either
            // changes. For x = y = 1, both become 1/√2 ≈ 0.707.
            var divisor = Mathf.Sqrt(Mathf.Abs(x)+Mathf.Abs(y));
            x = x / divisor;
            y = y / divisor;
        }
        Move(x, y);
        
        // The scaled values; LowBodyControll reads this for the walk animation and footsteps.
        LegSpeed = Mathf.Abs(x) + Mathf.Abs(y);
        
        if(Attackpush){
            // Only the branch for the active mode can fire. It waits until that weapon's own delay
            // has passed, then restarts the shared timer.
            if(nowTime > NifeAttackTime && NifeMode){
                NifeAttack();
                nowTime = 0.0f;
            }else if(nowTime > HandGunAttackTime && HandGunMode){
                HandGunAttack();
                BulletsLabel.text = "Bullets:" + HandGunBullets;
                nowTime = 0.0f;
            }else if(nowTime > AK47AttackTime && AK47Mode){
                // More than 0.3 seconds since the last shot marks the start of a new burst, so
                // this shot plays no recoil animation.
                if(nowTime > 0.3){
                    AKTime = false;
                }
                AK47Attack(AKTime);
                BulletsLabel.text = "Bullets:" + AK47Bullets;
                AKTime = true;
                nowTime = 0.0f;
            }
        }
        if(RotateRightpush){
            RotateRight();
        }
        if(RotateLeftpush){
            RotateLeft();
        }
    }

    public void Move(float move, float movey){
        // Velocity is set directly, so movement stops at once when both axes are zero.
        m_Rigidbody2D.velocity = new Vector2(move*WalkSpeed, movey*WalkSpeed);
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

    /// <summary>
    /// The cycle is AK47 to handgun to knife to AK47. Each step hides the old weapon and its icon,
    /// shows the next one and sets the matching Animator bool.
    /// </summary>
    public void ChangeWeapon(){
        if(HandGunMode){
            HandGun.SetActive(false);
            HandGunImage.SetActive(false);
            HandGunMode = false;
            m_Anim.SetBool("HandGunMode", HandGunMode);
            BulletsLabel.text = "Bullets:∞";
            Nife.SetActive(true);
            NifeImage.SetActive(true);
            NifeMode = true;
            m_Anim.SetBool("NifeMode", NifeMode);
        }else if(NifeMode){
            Nife.SetActive(false);
            NifeImage.SetActive(false);
            NifeMode = false;
            m_Anim.SetBool("NifeMode", NifeMode);
            AK47.SetActive(true);
            AK47Image.SetActive(true);
            AK47Mode = true;
            m_Anim.SetBool("AK47Mode", AK47Mode);
            BulletsLabel.text = "Bullets:" + AK47Bullets;
        }else if(AK47Mode){
            AK47.SetActive(false);
            AK47Image.SetActive(false);
            AK47Mode = false;
            m_Anim.SetBool("AK47Mode", AK47Mode);
            BulletsLabel.text = "Bullets:" + HandGunBullets;
            HandGun.SetActive(true);
            HandGunImage.SetActive(true);
            HandGunMode = true;
            m_Anim.SetBool("HandGunMode", HandGunMode);
        }
    }
    
    public void NifeAttack(){
        m_Anim.Play("Nife", 0, 0f);
        GetComponent<AudioSource>().PlayOneShot(NifeSound);
    }
    public void AK47Attack(bool ar_AK){
        // During a burst the recoil clip plays once more than two shots have been fired since the
        // last one, so on every third shot. For example, a count of 5 plays the clip and resets to
        // 0; counts 1 and 2 skip it; 3 plays it again.
        if(ar_AK == true){
            if(AK47temp > 2){
                m_Anim.Play("AK47PUSH", 0, 0f);
                AK47temp = 0;
            }
        }
        // An empty magazine plays only the jam sound and fires nothing, and AK47temp does not
        // advance.
        if(AK47Bullets == 0){
            GetComponent<AudioSource>().PlayOneShot(JamSound);
        }else{
            GetComponent<AudioSource>().PlayOneShot(AK47Sound);
            Shoot(90);
            AK47temp += 1;
            AK47Bullets -= 1;
        }
    }
    public void HandGunAttack(){
        // The push animation plays on every trigger pull, loaded or not.
        m_Anim.Play("HandGunPush", 0, 0f);
        if(HandGunBullets == 0){
            GetComponent<AudioSource>().PlayOneShot(JamSound);
        }else{
            GetComponent<AudioSource>().PlayOneShot(HandGunSound);
            Shoot(90);
            HandGunBullets -= 1;
        }
        
    }

    /// <summary>
    /// Spawns a knife hitbox at SpawnArea. The layer separates it by team, and User "Player" is
    /// what the Nife passes to its target before Damage.
    /// </summary>
    public void NifeSwing(){

        GameObject NifeInst;
        NifeInst = Instantiate(NifeRange);
        NifeScript = NifeInst.GetComponent<Nife>();
        if(Myteam == "TeamA"){
            NifeInst.layer = LayerMask.NameToLayer("TeamABullets");
        }else{
            NifeInst.layer = LayerMask.NameToLayer("TeamBBullets");
        }
        NifeScript.User = "Player";
        NifeScript.targetTeam = targetTeam;
        NifeScript.Myteam = Myteam;
        NifeInst.transform.position = SpawnArea.transform.position;
    }

    public void Shoot(int ar_add){

        GameObject BulletInst;
        BulletInst = Instantiate(Bullet);
        BulletScript = BulletInst.GetComponent<Bullets>();
        if(Myteam == "TeamA"){
            BulletInst.layer = LayerMask.NameToLayer("TeamABullets");
        }else{
            BulletInst.layer = LayerMask.NameToLayer("TeamBBullets");
        }
        BulletScript.User = "Player";
        BulletScript.targetTeam = targetTeam;
        BulletScript.Myteam = Myteam;
        BulletInst.transform.position = SpawnArea.transform.position;

        Vector2 force;
        // Aim comes from the vector between this body and SpawnArea, so the bullet flies outward
        // through the spawn point.
        float distX = SpawnArea.transform.position.x - transform.position.x;
        float distY = SpawnArea.transform.position.y - transform.position.y;

        // With ar_add 90 and the -1 on x below, the force works out to BulletSpeed along the unit
        // vector from this body to SpawnArea. With SpawnArea straight right, atan2(1, 0) gives
        // 90°, so angleD is 180, the force is (BulletSpeed, 0) and the z rotation is 0. Straight
        // up gives angleD 90, force (0, BulletSpeed) and rotation 90.
        float angle = Mathf.Atan2(distX, distY);
        float angleD = angle*Mathf.Rad2Deg + ar_add;
        BulletInst.transform.Rotate(0.0f, 0.0f, -angleD + 180);

        force.x = Mathf.Cos(Mathf.Deg2Rad * angleD) * BulletSpeed * -1;
        force.y = Mathf.Sin(Mathf.Deg2Rad * angleD) * BulletSpeed;
        BulletInst.GetComponent<Rigidbody2D>().AddForce(force);
    }

    /// <summary>
    /// Only starts the reload animation; ReloadAK47 or ReloadHandGun refills the magazine, and
    /// knife mode does nothing here.
    /// </summary>
    public void ReloadWeapon () {
        if(AK47Mode){
            m_Anim.Play("ReloadAK47", 0, 0f);
        }else if(HandGunMode){
            m_Anim.Play("ReloadHandGun", 0, 0f);
        }
    }
    
    public void ReloadAK47(){
        GetComponent<AudioSource>().PlayOneShot(ReloadSound);
        AK47Bullets = 30;
        BulletsLabel.text = "Bullets:" + AK47Bullets;
    }

    public void ReloadHandGun(){
        GetComponent<AudioSource>().PlayOneShot(ReloadSound);
        HandGunBullets = 7;
        BulletsLabel.text = "Bullets:" + HandGunBullets;
    }

    /// <summary>
    /// Refills both magazines without sound and sets the label to the AK47 count in AK47 mode, or
    /// else to the handgun count.
    /// </summary>
    public void ReloadGame(){
        AK47Bullets = 30;
        HandGunBullets = 7;
        if(AK47Mode){
            BulletsLabel.text = "Bullets:" + AK47Bullets;
        }else{
            BulletsLabel.text = "Bullets:" + HandGunBullets;
        }
    }

    /// <summary>
    /// Called on each physics step while the button is held, so the turn rate is RotateSpeed
    /// degrees per fixed step; a negative z angle turns clockwise.
    /// </summary>
    public void RotateRight () {
        gameObject.transform.Rotate (0.0f, 0.0f, RotateSpeed * -1);
    }

    public void RotateLeft () {
        gameObject.transform.Rotate (0.0f, 0.0f, RotateSpeed * 1);
    }
}
