using UnityEngine;

/// <summary>
/// Thrown grenade that explodes after 1 s and damages everything tagged for damage in a radius of
/// 5.
/// </summary>
public class Granade : MonoBehaviour {

	public GameObject GranadeEffect;
	GameObject GranadeEffectObj;

	public GameObject GranadeMark;
	GameObject GranadeMarkObj;

	bool isExplosing;

	/// <summary>
	/// Passed to each target as the damage source; GameMain sets "Player".
	/// </summary>
	public string User = "bot";
	int Damage = 100;

	// Use this for initialization
	void Start () {
		Invoke("Explosion", 1);
	}
		
	public void Explosion(){
		bomAttack();
	}

	void bomAttack(){
		GranadeEffectObj = Instantiate(GranadeEffect);
		GranadeEffectObj.transform.position = transform.position;
		// Moves the effect 1 unit toward the camera so it draws above the ground.
		GranadeEffectObj.transform.position -= new Vector3(0, 0, 1);
		Destroy(GranadeEffectObj, 1f); //オブジェクトを1秒後に削除


		GranadeMarkObj = Instantiate(GranadeMark);
		GranadeMarkObj.transform.position = transform.position;

		Collider2D[] cols = Physics2D.OverlapCircleAll(transform.position, 5);

		foreach (Collider2D c in cols){
			if(c.tag == "TeamA" || c.tag == "TeamB" || c.tag == "Zombie" || c.tag == "BrokableObjects"){
				// Damage falls off with distance: at 0 it is 5.1 × 50 = 255 after the int cast (5
				// × 50 = 250); at 4.2 the value is 0.9 and casts to 0.
				float Distance = 5.1f - Vector2.Distance (transform.position , c.transform.position);
				// The cast applies to Distance before the multiply, so damage moves in steps of
				// 50.
				// The thrower goes first, so a target that dies from this blast knows its killer.
				c.gameObject.SendMessage("CatchUserInfomation", User);
				c.gameObject.SendMessage("Damage", (int)Distance * 50);
			}
		}
		Destroy(gameObject);
	}
}
