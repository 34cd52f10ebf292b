/*
 * Drives the online menu. Region buttons connect to a Photon cloud region and set the player name
 * and send rates, and dropdown handlers store the match settings. CreateRoom publishes those
 * settings as room properties that later scenes read, such as "HowGame" and "TeamA". Each room
 * list update rebuilds the room buttons, and joining a room loads the Lobby scene.
 */
using UnityEngine; 
using UnityEngine.UI;
using System.Collections;

public class PhotonManager : Photon.MonoBehaviour {

	public GameObject RegionSelect;
	public GameObject First;
	public Text StatusText;
	public GameObject RoomButton;
	public GameObject RoomButtonContent;
	public Text CreateRoomName;
	public string RoomName;
	public int PlayerCount;
	public string GameRule;
	public string StageName;
	public string connectingVersion;
	public int HowGame;
    public GameObject StageSelect;
    public GameObject ZombieStageSelect;
	public GameObject LoadingPanel;

	private GUIStyle m_guiStyle;

	//起動時に実行
	void Start () {
		// Default match settings are eight players and a three-minute ZombieS match in
		// LostHospital; CuttingConnect restores the same values.
		PlayerCount = 8;
		HowGame = 3;
		GameRule = "ZombieS";
		StageName = "LostHospital";
		AdmobBottom.HideAd ();
		m_guiStyle = new GUIStyle ();
		m_guiStyle.fontSize = 40;
		// Hides the region and connecting panels when the menu is reopened while a connection is
		// still open.
		if (PhotonNetwork.connected) {
			RegionSelect.SetActive (false);
			First.SetActive (false);
		}
	}

	void OnGUI(){
		if (PhotonNetwork.connected){
			GUI.Label(new Rect (0,0,100,100),"Ping:"+PhotonNetwork.networkingPeer.RoundTripTime,m_guiStyle);
		}
	}
	
	public void SelectJapan () {
		CuttingConnect ();
		PhotonNetwork.ConnectToRegion (CloudRegionCode.jp, connectingVersion);
		ConnectingServer ();
	}

	public void SelectAsia () {
		CuttingConnect ();
		PhotonNetwork.ConnectToRegion (CloudRegionCode.asia, connectingVersion);
		ConnectingServer ();
	}

	public void SelectEu () {
		CuttingConnect ();
		PhotonNetwork.ConnectToRegion (CloudRegionCode.eu, connectingVersion);
		ConnectingServer ();
	}

	public void SelectUs () {
		CuttingConnect ();
		PhotonNetwork.ConnectToRegion (CloudRegionCode.us, connectingVersion);
		ConnectingServer ();
	}

	public void SelectAu () {
		CuttingConnect ();
		PhotonNetwork.ConnectToRegion (CloudRegionCode.au, connectingVersion);
		ConnectingServer ();
	}

	void CuttingConnect () {
		// The settings are reset only when no connection is open, so on a reconnect the previous
		// choices are kept.
		if (PhotonNetwork.connected) {
			PhotonNetwork.Disconnect ();
		} else {
			PlayerCount = 8;
			HowGame = 3;
			GameRule = "ZombieS";
			StageName = "LostHospital";
		}
	}

	void ConnectingServer () {
		RegionSelect.SetActive (false);
		First.SetActive (true);
		StatusText.text = "now Connecting...";
		// A blank saved name gets a guest name with a random number from 1 to 9998, since the
		// integer Random.Range excludes its upper bound.
		if (PlayerPrefs.GetString ("OnlineName") == string.Empty) {
			PhotonNetwork.playerName = "Guest"+Random.Range(1, 9999);
		} else {
			PhotonNetwork.playerName = PlayerPrefs.GetString("OnlineName");
		} 
		PhotonNetwork.sendRate = 30;
		PhotonNetwork.sendRateOnSerialize = 30;
		AdmobBottom.ShowAd ();
		// There are ten possible values, so an interstitial shows on about one connect in ten.
		if (Random.Range (0, 10) == 3) {
			Admob.ShowInterstitial ();
		}
	}

	public void SelectGameRule(){
		// Dropdown indexes 0, 1 and 2 select ZombieS, DeathM and PointM; any other index leaves
		// the rule and stage unchanged. ZombieS shows the zombie stage list instead of the normal
		// one.
		int n = GameObject.Find ("GameRule").GetComponent<Dropdown> ().value;
		if (n == 0) {
			GameRule = "ZombieS";
			StageName = "LostHospital";
            StageSelect.SetActive (false);
            ZombieStageSelect.SetActive (true);
		}else if(n == 1){
			GameRule = "DeathM";
			StageName = "StoneSquare";
            StageSelect.SetActive (true);
            ZombieStageSelect.SetActive (false);
		}else if(n == 2){
			GameRule = "PointM";
			StageName = "StoneSquare";
            StageSelect.SetActive (true);
            ZombieStageSelect.SetActive (false);
		}
	}

	public void HowGameSelect(){
		int n = GameObject.Find ("HowGame").GetComponent<Dropdown> ().value;
		// Dropdown index 0 gives 1. The value is stored in the room as "HowGame", which the match
		// timer reads as minutes.
		HowGame = n+1;
	}

	public void SelectStage(){
		int n = GameObject.Find ("StageSelect").GetComponent<Dropdown> ().value;
		switch(n){
		case 0:
			// The stage for index 0 depends on the current rule, so the rule has to be chosen
			// before the stage.
			if(GameRule == "ZombieS"){
				StageName = "LostHospital";
			}else{
				StageName = "StoneSquare";
			}
			break;
		case 1:
			StageName = "Restaurant";
			break;
		case 2:
			StageName = "Picnic";
			break;
		case 3:
			StageName = "Laboratory";
			break;
		}
	}

	public void HowPeople(){
		int n = GameObject.Find ("HowPeople").GetComponent<Dropdown> ().value;
		// Index n gives 2(n+1) players, so index 3 gives 8. The largest value, 16, still fits the
		// byte cast in CreateRoom.
		switch(n){
		case 0:
			PlayerCount = 2;
			break;
		case 1:
			PlayerCount = 4;
			break;
		case 2:
			PlayerCount = 6;
			break;
		case 3:
			PlayerCount = 8;
			break;
		case 4:
			PlayerCount = 10;
			break;
		case 5:
			PlayerCount = 12;
			break;
		case 6:
			PlayerCount = 14;
			break;
		case 7:
			PlayerCount = 16;
			break;
		}
	}

	//ロビーに接続した時に呼ばれる
	void OnJoinedLobby(){
		StatusText.text = "Done";
		First.SetActive (false);
		Debug.Log ("PhotonManager OnJoinedLobby");
	}

	//ルームリストが更新したときに呼ばれる
	void OnReceivedRoomListUpdate() {
		//既存ボタン削除
		GameObject[] tagObjects = GameObject.FindGameObjectsWithTag ("RoomButton");
		// Old buttons are destroyed before new ones are made, so buttons from earlier lists do not
		// pile up.
		foreach(GameObject obj in tagObjects){
			Destroy (obj);
		}

		if (PhotonNetwork.GetRoomList().Length == 0) {
			Debug.LogWarning ("部屋なし");
		} else {
			GameObject newObj = null;
			foreach(RoomInfo room in PhotonNetwork.GetRoomList()) {
				newObj = Instantiate (RoomButton);
				//各RoomButtonContentの子として実体化
				newObj.transform.SetParent (RoomButtonContent.transform, false);
				//生成したボタンに部屋名と人数を表示
				newObj.GetComponent<LobbyRoomButton> ().RoomName = room.name;
				// StageName and GameRule can be read from the lobby list only because CreateRoom
				// names them in customRoomPropertiesForLobby.
				newObj.GetComponent<LobbyRoomButton> ().StageName = (string)room.customProperties ["StageName"];
				newObj.GetComponent<LobbyRoomButton> ().PlayerNum = "" + room.playerCount + "/" + room.maxPlayers; 
				newObj.GetComponent<LobbyRoomButton> ().GameRule = (string)room.customProperties ["GameRule"];
			}
		}
	}

	//ルームを作る
	public void CreateRoom() {
		// An empty name falls back to NewRoom plus a random number, and the name is always sent
		// with a leading space.
		string room = CreateRoomName.text;
		
		//ルーム名が空だったら何かしら使う
		if (room == string.Empty) {
			room = "NewRoom" + Random.Range (1,9999);
		}
		//ルームオプション設定
		RoomOptions ro = new RoomOptions ();

		//ルームを見れるかどうか
		ro.isVisible = true;
		//ルームに入れるかどうか
		ro.isOpen = true;
		//ルームの最大人数設定
		ro.maxPlayers = (byte)PlayerCount;

		// Initial values for properties that later scenes read and update: TeamA and TeamB hold
		// the team counts, HowGame the match length, and offlineMode 0 marks an online room.
		ExitGames.Client.Photon.Hashtable rule = new ExitGames.Client.Photon.Hashtable ();
		rule.Add ("GameRule",GameRule);
		rule.Add ("HowGame",HowGame);
		rule.Add ("TeamAPoint",0);
		rule.Add ("TeamBPoint",0);
		rule.Add ("StageName",StageName);
		rule.Add ("TeamA",0);
		rule.Add ("TeamB",0);
		rule.Add ("Status","Lobby");
		rule.Add ("ZombieScene",0);
		rule.Add ("ZombieSpawnStatus",0);
		rule.Add ("offlineMode",0);

		ro.customRoomProperties = rule;
		ro.customRoomPropertiesForLobby = new[]{"GameRule", "HowGame", "TeamAPoint" , "TeamBPoint" , "StageName" , "TeamA" ,"TeamB","Status","ZombieScene","ZombieSpawnStatus","offlineMode"};
		//ルーム作成
		PhotonNetwork.CreateRoom(" "+room, ro, null);
	}

	//ルーム作成失敗
	void OnPhotonCreateRoomFailed() {
		Debug.Log ("OnPhotonCreateRoomFailed !");
	}

	void OnPhotonCreateGameFailed() {
		Debug.Log("すでに存在します。");
	}

	//ルームに入った時に呼ばれる
	void OnJoinedRoom() {
		LoadingPanel.SetActive (true);
		// Pauses dispatch of incoming network messages so that none are handled while the scene is
		// switching.
		PhotonNetwork.isMessageQueueRunning = false;
		AdmobBottom.HideAd ();
		PhotonNetwork.LoadLevel ("Lobby");
		Debug.Log ("PhotonManager OnJoinedRoom");
	}
	
	void OnLeftLobby(){

	}

	public void backMenu () {
		PhotonNetwork.Disconnect ();
		// Disconnects before leaving, so the menu scene starts without an open connection.
		Application.LoadLevel ("Menu");
	}
}
