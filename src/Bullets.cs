/*
 * Makes a muzzle effect when the bullet appears. On its first collision it damages only objects
 * tagged with targetTeam and adds a blood effect there. Then it destroys itself, whatever it hit.
 */
using UnityEngine;

public class Bullets : MonoBehaviour {

    public string targetTeam;
    public string Myteam;
    public string User = "bot";
    public int Damage = 20;

    public GameObject Blood;
    public GameObject BulletEffect;
    GameObject BloodEffect;
    GameObject BulletEffectObj;
	
	void Start () {
        BulletEffectObj = Instantiate(BulletEffect);
        BulletEffectObj.transform.position = transform.position;
        BulletEffectObj.transform.rotation = transform.rotation;
        Destroy(BulletEffectObj, 1);
    }

    void OnCollisionEnter2D(Collision2D col)
    {
        if(col.gameObject.tag == targetTeam)
        {
            BloodEffect = Instantiate(Blood);
            BloodEffect.transform.position = transform.position;
            Destroy(BloodEffect,1f);
            // The shooter name is sent before the damage amount, so a receiver handling both
            // already has the name when damage arrives.
            col.gameObject.SendMessage("CatchUserInfomation", User);
            col.gameObject.SendMessage("Damage", Damage);
        }
        Destroy(gameObject);
    }

}
