/*
 * Drives a bot that wanders between numbered waypoints, chases objects with the opposing tag, and
 * fires when a raycast sees one. Update is the hub. It resets to wandering when AILerp has no
 * target and rechecks sight through Ray every few dozen frames. It turns with LookTarget and fires
 * or reloads through AK47Attack and ReloadWeapon. Attackpush and isRouting are flags shared by
 * these steps and OnTriggerEnter2D. Ammo refills only in GameMainReload, which nothing in this
 * class calls.
 */
using UnityEngine;

public class EnemyAI : MonoBehaviour
{

    [SerializeField]
    private float RotateSpeed;
    public float AK47AttackTime;
    public float nowTime;
    public float BulletSpeed;
    public string targetTeam;
    private string Myteam;
    public LayerMask LayerMask;
    public LayerMask StageMask;

    public GameObject Bullet;
    public GameObject SpawnArea;

    public AudioClip AK47Sound;
    public AudioClip ReloadSound;

    private Rigidbody2D m_Rigidbody2D;
    private Animator m_Anim;
    bool Attackpush = false;
    bool RotateRightpush = false;
    bool RotateLeftpush = false;
    bool AKTime = false;
    bool AK47Mode = true;
    bool shootFlag = false;
    bool isRouting = false;
    int RoutineSecond = 0;
    int ReloadTime = 0;
    int ReloadRayCast;
    int RayCastSave = 0;
    int AK47Bullets = 30;
    int AK47temp = 4;
    GameObject TargetObj;
    float AttackTimeTrigger = 0;
    AILerp AILerpScript;
    Bullets BulletScript;

    // Use this for initialization
    void Start()
    {
        m_Rigidbody2D = GetComponent<Rigidbody2D>();
        m_Anim = GetComponent<Animator>();
        transform.SetAsLastSibling();
        AILerpScript = GetComponent<AILerp>();
        // Myteam comes from targetTeam. Any other value leaves it null, and Shoot then uses the
        // TeamB bullet layer.
        if (targetTeam == "TeamA")
        {
            Myteam = "TeamB";
        }
        else if (targetTeam == "TeamB")
        {
            Myteam = "TeamA";
        }
        // Random integer from 50 to 89: the number of frames between sight checks for this bot.
        ReloadRayCast =Random.Range(50,90);
    }

    // Update is called once per frame

    void Update()
    {
        // With no target, the bot goes back to moving, path searching and wandering.
        if (AILerpScript.target == null)
        {
            AILerpScript.speed = 3;
            AILerpScript.canSearch = true;
            AILerpScript.enableRotation = true;
            Attackpush = false;
            isRouting = true;
        }
        nowTime += Time.deltaTime;

        // Once the counter passes ReloadRayCast, sight is checked. The target is then replaced by
        // the nearest object with the target tag.
        if (RayCastSave > ReloadRayCast)
        {
            if (AILerpScript.target && AILerpScript.target.tag == targetTeam)
            {
                Ray();
                AILerpScript.target = serchTag(gameObject, targetTeam);
            }
            else
            {
                // The target is a waypoint, not an enemy, so firing stops.
                Attackpush = false;
            }
            RayCastSave = 0;
        }
        else
        {
            RayCastSave++;
        }
        


        // The bot turns toward the target while firing or chasing. Otherwise it picks a new
        // waypoint at most every five seconds.
        if (AILerpScript.target && (Attackpush || !isRouting))
        {
            LookTarget();
        }
        else if (Time.time > RoutineSecond)
        {
            Moveroutin();
            // Time.time is cut to whole seconds. For example, at 12.7 the next pick is after 17,
            // 4.3 s later.
            RoutineSecond = (int)Time.time + 5;
        }



        if (Attackpush)
        {
            if (nowTime > AK47AttackTime && AK47Mode && AK47Bullets != 0)
            {
                // After a pause longer than 0.3 s, the next call always fires. In steady fire,
                // every fourth call plays the push animation instead of a shot.
                if (nowTime > 0.3)
                {
                    AKTime = false;
                }
                AK47Attack(AKTime);
                AKTime = true;
                nowTime = 0;
                // Setting this to zero lets a reload start on the next frame if the magazine just
                // ran out.
                ReloadTime = 0;
            }
            else if (nowTime > ReloadTime && AK47Bullets == 0)
            {
                ReloadWeapon();
                ReloadTime += 10;
            }

        }
    }

    public void Ray()
    {

        Vector2 fwd = AILerpScript.target.transform.position - transform.position;
        Vector2 dir = fwd.normalized;
        // The ray reaches 10 units and stage colliders block it, so the bot shoots only when the
        // first thing hit carries the target tag.
        RaycastHit2D hit = Physics2D.Raycast(transform.position, dir, 10, LayerMask | StageMask);

        if (hit.collider != null && hit.collider.tag == targetTeam)
        {
            Attackpush = true;
            // Pathing stops and rotation is left to LookTarget while the bot shoots.
            AILerpScript.speed = 0;
            AILerpScript.canSearch = false;
            AILerpScript.enableRotation = false;
            
        }
        else
        {
            AILerpScript.speed = 3;
            AILerpScript.canSearch = true;
            AILerpScript.enableRotation = true;
            Attackpush = false;
        }
    }

    public void AK47Attack(bool ar_AK)
    {
        if (ar_AK && AK47temp > 2)
        {
            m_Anim.Play("AK47PUSH", 0, 0);
            AK47temp = 0;
        }
        else
        {
            GetComponent<AudioSource>().PlayOneShot(AK47Sound);
                Shoot(90);
            AK47temp++;
            AK47Bullets--;
        }
    }
    public void Shoot (int ar_add)
    {
        GameObject obj = Instantiate(Bullet);
        if (Myteam == "TeamA")
        {
            obj.layer = LayerMask.NameToLayer("TeamABullets");

        }
        else
        {
            obj.layer = LayerMask.NameToLayer("TeamBBullets");

        }

        BulletScript = obj.GetComponent<Bullets>();
        BulletScript.targetTeam = targetTeam;
        BulletScript.Myteam = Myteam;

        obj.transform.position = SpawnArea.transform.position;

        Vector2 AddForceXY;
        // The bot aims along the offset from its body to the spawn point, not at the target.
        float X = SpawnArea.transform.position.x - transform.position.x;
        float Y = SpawnArea.transform.position.y - transform.position.y;

        float angle = Mathf.Atan2(X, Y);

        float deg = angle * Mathf.Rad2Deg + ar_add;
        obj.transform.Rotate(0, 0, -deg + 180f);

        // With ar_add of 90 the force follows that offset. A spawn point straight above the body
        // gives angle 0, deg 90 and force (0, BulletSpeed).
        AddForceXY.x = Mathf.Cos(Mathf.Deg2Rad * deg) * BulletSpeed * -1;
        AddForceXY.y = Mathf.Sin(Mathf.Deg2Rad * deg) * BulletSpeed;
        obj.GetComponent<Rigidbody2D>().AddForce(AddForceXY);
    }

    public void ReloadWeapon()
    {
        if (AK47Mode)
        {
            m_Anim.Play("ReloadAK47", 0, 0);
        }
    }
    public void GameMainReload()
    {
        GetComponent<AudioSource>().PlayOneShot(ReloadSound);
        AK47Bullets = 30;
    }

    public void LookTarget()
    {
        float X = AILerpScript.target.position.x - transform.position.x;
        float Y = AILerpScript.target.position.y - transform.position.y;

        float angle = Mathf.Atan2(X,Y);

        // Turns the clockwise Atan2 angle from +Y into a 0 to 360 heading that matches the z euler
        // angle.
        float deg = angle * Mathf.Rad2Deg * -1;
        if (deg < 0)
        {
            deg += 360;
        }
        float Mybody = transform.localEulerAngles.z;
        float result = deg - Mybody;
        // The random w shifts the threshold each frame, so the aim wobbles around the target
        // instead of settling.
        float w = Random.Range(-12,7);

        // result is the turn still needed. For example, heading 10 with body at 350 gives -340, so
        // the bot rotates left and crosses 360 the short way.
        if ( (-180 < result && result < -5+w) || (180 < result ))
        {
            RotateRight();
        }
        else
        {
            RotateLeft();
        }

    }

    public void RotateRight()
    {
        gameObject.transform.Rotate(0, 0, RotateSpeed * -1f);
    }

    public void RotateLeft()
    {
        gameObject.transform.Rotate(0, 0, RotateSpeed * 1f);
    }
    public Transform serchTag(GameObject nowObj, string tagName)
    {
        // nearDis of 0 means nothing found yet. Null is returned when no object has the tag.
        float tmpDis = 0;
        float nearDis = 0;
        GameObject targetObj = null;
        foreach (GameObject obs in GameObject.FindGameObjectsWithTag(tagName))
        {
            tmpDis = Vector2.Distance(obs.transform.position, nowObj.transform.position);
            if (nearDis == 0 || nearDis > tmpDis)
            {
                nearDis = tmpDis;
                targetObj = obs;
            }
            // A candidate within 2 units ends the scan early and sets isRouting.
            if(nearDis < 2)
            {
                isRouting = true;
                break;
            }
        }
        if (targetObj)
        {
            return targetObj.transform;
        }
        return null;
    }
    void Moveroutin()
    {
        isRouting = true;
        // Integer Random.Range(1, 7) gives 1 to 6. Objects named with those digits must exist in
        // the scene.
        float DecideMove = Mathf.Floor(Random.Range(1, 7));
        string result = DecideMove.ToString();
        GameObject obj = GameObject.Find(result);
        AILerpScript.target = obj.transform;
    }
    void OnTriggerEnter2D(Collider2D col)
    {
        // Only a wandering bot takes an enemy entering its trigger. Clearing isRouting keeps later
        // arrivals from taking the target over.
        if(col.tag == targetTeam && isRouting)
        {
            AILerpScript.target = col.gameObject.transform;
            TargetObj = col.gameObject;
            isRouting = false;
        }
    }
}
