using UnityEngine;

public class Nife : MonoBehaviour {
    public int Damage = 30;
    public string targetTeam;
    public string Myteam;
    public string User = "bot";
    public GameObject Blood;
    public GameObject Dust;
    GameObject BloodEffect;

    // Use this for initialization
    void Start () {
        // Each swing object removes itself after one second even if it touches nothing. A zombie's
        // arm (targetTeam Zombie) stays for its next swing; the zombie hides it after each one.
        if (targetTeam != "Zombie") Invoke("DestroyIt",1.0f);
    }
    void DestroyIt(){
        Destroy(gameObject);
    }

    void OnCollisionEnter2D(Collision2D col){
        // Hits the target team, zombies and breakable objects, and either team when targetTeam is
        // Zombie.
        if (col.gameObject.tag == targetTeam || col.gameObject.tag == "Zombie" || col.gameObject.tag ==  "BrokableObjects" || (targetTeam =="Zombie" && ((col.gameObject.tag == "TeamA") || (col.gameObject.tag == "TeamB")))){
            if(col.gameObject.tag == "BrokableObjects") {
                BloodEffect = Instantiate(Dust);
            }else{
                BloodEffect = Instantiate(Blood);
            }
            BloodEffect.transform.position = transform.position;
            Destroy (BloodEffect, 1.0f);
            // With the default options SendMessage reports an error if no component on the target
            // has a matching method.
            // The attacker goes first, so a target that dies from this hit knows its killer.
            col.gameObject.SendMessage("CatchUserInfomation",User);
            col.gameObject.SendMessage("Damage",Damage);
        }
        // Removed on any contact, hit or not, so a swing does not stay to hit again.
        if (targetTeam != "Zombie") Destroy(gameObject);
    }
}
