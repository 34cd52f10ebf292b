/*
 * Animates the legs and plays footsteps from GameMain's LegSpeed. GameMainObj is looked up by name
 * at Start, so any inspector value for it is replaced.
 */
using UnityEngine;

public class LowBodyControll : MonoBehaviour {
    GameMain GameMainScript;
    Animator m_Anim;
    public AudioClip FootSound;
    public GameObject GameMainObj;
    float nowTime;
    float timeTrigger = 0.3f;

    // Use this for initialization
    void Start () {
        GameMainObj = GameObject.Find("GameMain");
        m_Anim = GetComponent<Animator>();
    }
    
    // Update is called once per frame
    void Update () {
        nowTime += Time.deltaTime;
        GameMainScript = GameMainObj.GetComponent<GameMain>();
        m_Anim.SetFloat("Speed", Mathf.Abs(GameMainScript.LegSpeed));
        // A step sounds only above a speed of 0.5 and at most once per 0.3 seconds, because
        // nowTime restarts on each step.
        if(Mathf.Abs(GameMainScript.LegSpeed) > 0.5 && nowTime > timeTrigger){
            GetComponent<AudioSource>().PlayOneShot(FootSound);
            nowTime = 0.0f;
        }
    }
}
