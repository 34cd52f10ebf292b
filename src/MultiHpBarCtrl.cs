/*
 * Tracks a networked player's health and handles its death. Only the owner changes HP and updates
 * the HUD slider and label. When HP reaches zero the owner shows ads, switches to the dead camera
 * through MultiGameData, sends Dead to all clients with the last recorded attacker, and destroys
 * the player over the network. Each client's Dead places a corpse, credits the kill if the
 * attacker is its own player, and tells MultiRemainPlayer which team lost a member.
 */
using UnityEngine;
using UnityEngine.UI;

public class MultiHpBarCtrl : Photon.MonoBehaviour {
	
	Text HpText;
	string GameMode;
	/// <summary>
	/// The last name passed to CatchUserInfomation on the owner, sent as the killer when this
	/// player dies.
	/// </summary>
	string User;
	public GameObject KillLabel;
	GameObject KillLabelObj;
	GameObject FinishUI;
	GameObject Reload;
	public GameObject DeadBody;
	GameObject DeadBodyObj;
	public MultiGameData GameDataScript;
	string GameRule;
	MultiRemainPlayer RemainPlayerScript;

	Room room;
	public float plHP = 100f;	// HPăŽĺ¤ďź

	Slider _slider;

	void Start() {
		room = PhotonNetwork.room;
		RemainPlayerScript = GameObject.Find("RemainPlayer").GetComponent<MultiRemainPlayer>();
		GameRule = (string)room.customProperties["GameRule"];
		
		FinishUI = GameObject.Find("FinishUI");

		// The HUD is looked up a second later, and only by the owner; Damage before then looks it
		// up itself.
		if(photonView.isMine)Invoke("SetStart",1f);
		GameDataScript = GameObject.Find("GameMain").GetComponent<MultiGameData>();
	}
	
	void SetStart () {
		_slider = GameObject.Find("HpBar").GetComponent<Slider> ();
		_slider.value=plHP;	// HPăŽä¸éĺ¤ďź
		HpText = GameObject.Find("HpLabel").GetComponent<Text>();
		HpText.text = plHP+" ";
	}
	
	// ăăŹă¤ă¤ăźăŽă­ăŁăŠăŻăżăźăŤă˝ăă
	public void Damage(float damage){
		if(photonView.isMine){
			// Damage arriving before the one-second SetStart call finds the HUD first.
			if(!_slider) SetStart();
			// Example: 100 HP after four hits of 30 is -20; the HUD shows that value, then plHP is
			// clamped to 0 below.
			plHP -= damage;	// ăăŞă˘ăżăă§ĺ¤ć˘
			_slider.value = plHP;				// HPăŽč¨çŽ
			HpText.text = plHP+" ";
			// HPăŽćĺ°ĺ¤çăo
			if(plHP <= 0f){ 
				plHP = 0f;
				
				Admob.ShowAd();
				AdmobBottom.ShowAd();
				
				GameDataScript.SetUpDeadCamera();
				// ăăŞă˘ăżăŤĺ˝ăăŁăć­ťäşĄăăăă
				photonView.RPC("Dead",PhotonTargets.All,User); 

				// Only DeathM and ZombieS call ActiveReload on death; PointM does not.
				if(GameRule == "DeathM" || GameRule == "ZombieS")RemainPlayerScript.ActiveReload();
				PhotonNetwork.Destroy(this.gameObject);
			}
		}
	}

	public void CatchUserInfomation(string ar_User){
		if(photonView.isMine){
			User = ar_User;
		}
	}
	[PunRPC] void Dead(string ar_User){

		// ćŽĺ¨ăŤčŻćŁăćăă Bodyă˘ăżăďź
		DeadBodyObj = Instantiate(DeadBody);
		DeadBodyObj.transform.position = this.transform.position;
		DeadBodyObj.transform.rotation = this.transform.rotation;

		// FinishUIăŽčŞ­ăżćşă
		if(ar_User == PhotonNetwork.playerName){
			KillLabelObj=Instantiate(KillLabel);
			KillLabelObj.transform.SetParent(FinishUI.transform,false);
			GameDataScript.KillCount();
		}

		// Any tag other than TeamA counts as a TeamB loss.
		if(this.tag == "TeamA")RemainPlayerScript.lostTeamA();
		else RemainPlayerScript.lostTeamB();
	}
}
