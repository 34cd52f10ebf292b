/*
 * Holds a bot's health. Once health drops to zero or below, the bot is removed, its death is
 * reported to GOD by team tag, and a corpse is spawned where it stood.
 */
using UnityEngine;

public class BotAHp : MonoBehaviour {
    public float plHP = 100;
    public GameObject DeadBody;
    GameObject DeadBodyObj;
    string User;
    GOD GODScript;
    
    // Use this for initialization
    void Start () {
        GODScript = GameObject.Find("GOD").GetComponent<GOD>();
    }

    // Update is called once per frame
    void Update () {
        if(plHP <= 0){
            // Destroy takes effect after this frame, so the steps below still run, and they run
            // only once.
            Destroy(gameObject);
            if(tag == "TeamA"){
                GODScript.TeamADEAD("Bot");
            }else{
                GODScript.TeamBDEAD("Bot");
            }
            // User is set by the attacker's CatchUserInfomation message just before Damage, so it
            // names whoever struck last.
            if(User == "Player"){
                GODScript.PlayerKillBot();
            }
            DeadBodyObj = Instantiate(DeadBody);
            DeadBodyObj.transform.position = transform.position;
            DeadBodyObj.transform.rotation = transform.rotation;
        }
    }

    public void Damage(float damage){
        plHP -= damage;
    }

    public void CatchUserInfomation(string ar_User){
        User = ar_User;
    }
}
