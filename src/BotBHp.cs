/*
 * Holds a bot's health. At zero or below it removes the bot, reports a team B death to GOD and
 * spawns a corpse where the bot stood; it keeps no record of who landed the hit.
 */
using UnityEngine;

public class BotBHp : MonoBehaviour {
    public float plHP = 100;
    public GameObject DeadBody;
    GameObject DeadBodyObj;
    GOD GODScript;
    
    // Use this for initialization
    void Start () {
        GODScript = GameObject.Find("GOD").GetComponent<GOD>();
    }

    // Update is called once per frame
    void Update () {
        if(plHP <= 0){
            Destroy(gameObject);
            GODScript.TeamBDEAD("Bot");
            DeadBodyObj = Instantiate(DeadBody);
            DeadBodyObj.transform.position = transform.position;
            DeadBodyObj.transform.rotation = transform.rotation;
        }
    }

    public void Damage(float damage){
        plHP -= damage;
    }
}
