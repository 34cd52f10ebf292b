/*
 * Acts as a bullet that spawns a one-second effect and removes itself after 1.5 seconds. On any 2D
 * collision the bullet is destroyed. Hits on the target team, zombies or breakable objects also
 * spawn dust or blood, then send the shooter's name and the damage to the hit object.
 */
using UnityEngine;

public class MultiBullets : Photon.MonoBehaviour {

	public string	targetTeam;
	public string	Myteam;
	//---共通始まり---
	public GameObject Dust;
	public GameObject Blood;
	public GameObject BulletEffect;
	GameObject BloodEffect;
	GameObject BulletEffectObj;
	GameObject TargetObj;

	//---共通終わり---
	public string User = "bot"; //弾を発砲したプレイヤーの名前を入れる
	public int Damage = 20;
	// Use this for initialization
	void Start () {
			//---エフェクトをプレファブから召喚---
			BulletEffectObj = Instantiate(BulletEffect);
			//ターゲットとなる座標変数をオブジェクトに入れ突撃！
			BulletEffectObj.transform.position = transform.position;
			//---向いている方向が内容にする---
			BulletEffectObj.transform.rotation = transform.rotation;
			Destroy(BulletEffectObj,1f);

			//いらんことしてたらいつまでもたまっていくから1.5秒経ったら消しとこ
			Destroy(gameObject,1.5f);
		
	}

		void OnCollisionEnter2D(Collision2D col ){
			// Anything else, including the firer's own team, gets no effect or damage, but it
			// still destroys the bullet below.
			if(col.gameObject.tag == targetTeam || col.gameObject.tag == "Zombie" || col.gameObject.tag == "BrokableObjects"){
				TargetObj = col.gameObject;
				if(col.gameObject.tag == "BrokableObjects"){
					//---エフェクトをプレファブから召喚---
					BloodEffect = Instantiate(Dust);
				}else{
					//---エフェクトをプレファブから召喚---
					BloodEffect = Instantiate(Blood);
				}
				//ターゲットとなる座標変数をオブジェクトに入れ突撃！
				BloodEffect.transform.position = transform.position;
				
				//いらんことしてたらいつまでもたまっていくから1秒経ったら消しとこ
				Destroy(BloodEffect,1f);
				// AttackBody uses the TargetObj set just above. It sends the shooter's name
				// message before the Damage message.
				AttackBody(User,Damage);
				
			}
			
			//---消すことで演出する、当たる必要がなくても消せる---
			
			Destroy(gameObject);
			
		}
    /*---------------------------*/
    /*---当たり判定が始まったときに情報を送る---*/
    /*---　CatchUserInfomation　受信先メソッド名　---*/
    /*---------------------------*/
    public void AttackBody(string ar_User, int ar_Damage){
       
       //敵に攻撃したプレイヤーの名前を送信
        TargetObj.SendMessage("CatchUserInfomation", ar_User);
        //攻撃したダメージを送信
        TargetObj.SendMessage("Damage", ar_Damage);
    }


}
