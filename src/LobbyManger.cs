/*
 * Runs the pre-match lobby. Start returns to the menu when offline and clears leftover team
 * objects; after 0.2 seconds SetMyObj spawns the local LobbyPlayer if it is missing. Update
 * rebuilds the member list about every four seconds from LobbyPlayer-tagged objects, counting each
 * team and setting StartFlag. ChangeTeam moves the local player and asks every client to rebuild.
 */
using UnityEngine;
using UnityEngine.UI;
public class LobbyManger : Photon.MonoBehaviour {
	public GameObject PlayerInfo;
	public GameObject TeamAContent;
	public GameObject TeamBContent;
	public Text TeamALabel;
	public Text TeamBLabel;
	public int TeamANum;
	public int TeamBNum;
	
	public string MyTeam;
	//---参加するロビーのプレハブ-------
	public GameObject LobbyPlayer;
	
	GameObject LobbyPlayerObj;
	
	LobbyPlayer MyLobbyPlayerScript;
	LobbyPlayer LobbyPlayerScript;
	float nowTime;
	PlayerInfo PlayerInfoScript;
	public bool StartFlag;

	Room room;
	int Maxpl;
	
	void Start () {
		if(!PhotonNetwork.connected){
			Application.LoadLevel("Menu");
			Destroy(GameObject.Find("BGM"));
			return;
		}
		
		room = PhotonNetwork.room;
		
		//---フィールドを念のためいったん汚染------
		GameObject[] tagobjsA = GameObject.FindGameObjectsWithTag("TeamA") ;
		foreach(GameObject d in tagobjsA){
			Destroy(d);
		}
		//---フィールドを念のためいったん汚染------
		GameObject[] tagobjsB = GameObject.FindGameObjectsWithTag("TeamB") ;
		foreach(GameObject d in tagobjsB){
			Destroy(d);
		}
		//---部屋のMAX------
		Maxpl = room.maxPlayers / 2;
		
		Invoke("SetMyObj",0.2f);
		
		
		//---もしステータスが戦闘開始直前ならロードする------
		if((string)room.customProperties["Status"] == "Battle"){
			// A room whose Status property is Battle sends this client straight to the match
			// scene.
			PhotonNetwork.LoadLevel ("multiMain");
		}
	}
	void Update(){
		nowTime += Time.deltaTime;
		// nowTime is reset only by ReloadMem, so a rebuild fires once the counter passes 4
		// seconds.
		if(nowTime > 4){
			ReloadMem();
		}
	}
	
	/*---------------------------*/
	/*---メンバーを作り直す---*/
	/*---------------------------*/
	void ReloadMem()
	{
		Admob.ShowAd ();
		AdmobBottom.HideAd ();
		TeamANum = 0;
		TeamBNum = 0;
		
		//---プレイヤー情報の対象を一度汚染--------
		GameObject[]PlayerInfoObjs = GameObject.FindGameObjectsWithTag("PlayerInfo") ;
		foreach (GameObject PlayerInfoObj in PlayerInfoObjs) {
			Destroy(PlayerInfoObj);
		}
		GameObject[]tagobjsLobby = GameObject.FindGameObjectsWithTag("LobbyPlayer") ;
		foreach (GameObject lobbyObj in tagobjsLobby) {
			// Makes one PlayerInfo row per LobbyPlayer object and puts it under its team; any team
			// value other than TeamA is counted as TeamB.
			GameObject mlist = Instantiate(PlayerInfo);
			PlayerInfoScript = mlist.GetComponent<PlayerInfo>();
			
			LobbyPlayerScript = lobbyObj.GetComponent<LobbyPlayer>();
			
			PlayerInfoScript.Name.text = LobbyPlayerScript.PlayerName;
			
			// Shows the level as stored plus 1, so a stored 0 displays as 1.
			PlayerInfoScript.Level.text = ((LobbyPlayerScript.Level+1) + "");
			
			if(LobbyPlayerScript.MyTeam == "TeamA"){
				mlist.transform.SetParent(TeamAContent.transform,false);
				TeamANum ++;
			}else{
				mlist.transform.SetParent(TeamBContent.transform,false);
				TeamBNum ++;
			}
		}
		TeamALabel.text = "TeamA:" + TeamANum;
		TeamBLabel.text = "TeamB:" + TeamBNum;
		//ゲーム開始のフラグ
		if(TeamANum > 0 && TeamBNum > 0){
			StartFlag = true;
		}else{
			StartFlag = false;
		}
		nowTime = 0;
	}
	/*---------------------------*/
	/*---自分のオブジェクトを作成---*/
	/*---------------------------*/
	void SetMyObj(){
		ReloadMem();
		
		LobbyPlayerObj = GameObject.Find(PhotonNetwork.playerName);
		
		// The lookup is by object name. LobbyPlayer.Start renames its object to PlayerName, which
		// is set below to the Photon player name.
		if(!LobbyPlayerObj){//自分のロビーキャラがなかったら一番人数の少ないチームに入り召喚
			// Ties go to TeamA. With 2 and 2, TeamANum is not greater, so MyTeam becomes TeamA;
			// with 3 and 2 it becomes TeamB.
			if(TeamANum > TeamBNum){
				MyTeam = "TeamB";
			}else{
				MyTeam = "TeamA";
			}
			//---ロビープレイヤー召喚--------
			print(room.customProperties["GameRule"]);
			LobbyPlayerObj = PhotonNetwork.Instantiate(
				"LobbyPlayer", Vector3.zero, Quaternion.identity, 0);
			
			MyLobbyPlayerScript = LobbyPlayerObj.GetComponent<LobbyPlayer>();
			MyLobbyPlayerScript.PlayerName = PhotonNetwork.playerName;
			print(PhotonNetwork.playerName);
			
			MyLobbyPlayerScript.MyTeam = MyTeam;
			MyLobbyPlayerScript.Level = PlayerPrefs.GetInt("LV");
			ReloadMem();
		}else{//自分のロビーキャラがあったチームにい続ける
			MyLobbyPlayerScript = LobbyPlayerObj.GetComponent<LobbyPlayer>();
			MyTeam = MyLobbyPlayerScript.MyTeam;
			MyLobbyPlayerScript.Level = PlayerPrefs.GetInt("LV");
		}
	}
	/*---------------------------*/
	/*---チーム変更---*/
	/*---------------------------*/
	public void ChangeTeam(){
		// A switch is allowed only from the larger or equal team, and only while the other team is
		// under Maxpl. With A=2, B=2 and Maxpl=4 a TeamA player may switch; with A=1 and B=2 they
		// may not.
		if(MyTeam == "TeamA" && TeamANum >= TeamBNum && TeamBNum < Maxpl){//AチームでA>=B B<Max
			MyTeam = "TeamB";
			MyLobbyPlayerScript.MyTeam = MyTeam;
		}else if(MyTeam == "TeamB" && TeamANum <= TeamBNum && TeamANum < Maxpl){//BチームでA<=B A<Max
			MyTeam = "TeamA";
			MyLobbyPlayerScript.MyTeam = MyTeam;
		}
		// The match reads the team from LobbyPlayer.GetMyTeam, so it follows the change.
		global::LobbyPlayer.OriginalMyTeam = MyTeam;
		//全員のメンバーリストリロード
		photonView.RPC("ChangeTeamRPC",PhotonTargets.All);
		
	}
	[PunRPC]
	public void ChangeTeamRPC ()
	{
		Invoke("ReloadMem",0.1f);
	}		
	
	//--------------
	// ルームから出る
	//-----------------
	public void LeaveRoomButton () {
		// The local LobbyPlayer is destroyed over the network before leaving, since LobbyPlayer
		// keeps itself across scene loads.
		PhotonNetwork.Destroy (LobbyPlayerObj);

		PhotonNetwork.LeaveRoom ();
		PhotonNetwork.LoadLevel("MultiScene");
	}

}
