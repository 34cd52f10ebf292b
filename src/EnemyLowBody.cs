/*
 * Animates the legs of the body in obj. Each frame it passes the AILerp speed to the animator and
 * plays a footstep at most every 0.3 s while speed is above 1.
 */
using UnityEngine;

public class EnemyLowBody : MonoBehaviour {

    AILerp AILerpScript;
    private Animator m_Anim;
    public AudioClip FootSound;
    public GameObject obj;
    float nowTime = 0;
    float footjudge = 0;
    float timeTrigger = 0.3f;
    // Use this for initialization
    void Start () {
        m_Anim = GetComponent<Animator>();

    }
	
	// Update is called once per frame
	void Update () {
        nowTime += Time.deltaTime;
        AILerpScript = obj.GetComponent<AILerp>();
        m_Anim.SetFloat("Speed", AILerpScript.speed);
        if(AILerpScript.speed > 1 && nowTime > timeTrigger)
        {
            GetComponent<AudioSource>().PlayOneShot(FootSound);
            nowTime = 0;
        }
    }
}
