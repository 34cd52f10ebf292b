/*
 * Builds a networked match scene from the Photon room's custom properties and spawns this client's
 * player. Awake leaves for the menu when offline; otherwise it builds the stage, shows the point
 * or timer HUD for the game rule, and finds or creates this client's LobbyPlayer record.
 * SelectTeamA or SelectTeamB spawns the player at a random team spawn point, then SetWeapon spawns
 * bots if needed and copies the weapon types onto it. At round end ResetGame either ends the
 * match, where the master judges the loser, resets the room and loads the result scene on all
 * clients, or respawns the player on the same team.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SocialPlatforms;

using System.Linq;

public class MultiGameData : Photon.MonoBehaviour {

	/// <summary>
	/// Weapon type names copied onto each newly spawned player's MultiPlayer in SetWeapon.
	/// </summary>
	public string TypeMainWeapon;
	public string TypeSubWeapon;
	public string TypeArmWeapon;
	public string TypeBonusWeapon;
	public GameObject GameUI;
	public RectTransform Chat;
	public GameObject GameModeUI;
	public GameObject PointViewer;
	public GameObject Timer;
	/// <summary>
	/// Read only by ResetGame: under DeathM, true makes the round end finish the match.
	/// </summary>
	public bool TimeUpFlag;
	public GameObject Stage0;
	public GameObject Stage1;
	public GameObject Stage2;
	public GameObject Stage3;
	public GameObject Lobby;
	public GameObject LostHospital0;
	public GameObject LostHospital1;
	public GameObject LostHospital2;

	/// <summary>
	/// The instantiated stage copy; it stays null when StageName or ZombieScene matches no case.
	/// </summary>
	GameObject Stage;
	// Set in the last exit's area (ZombieScene 99), whose round end ends the match on every device,
	// even once the master has reset ZombieScene.
	bool LastZombieArea;
	public MultiRemainPlayer RemainPlayerScript;
	public GameObject DeadUI;

	/// <summary>
	/// Only SelectTeamA sets this. ResetGame uses it to respawn on the same team, JudgeLose to find
	/// this player's side, and SetAI to give the opposite side one extra bot.
	/// </summary>
	bool SelectedTeamA;

	LobbyPlayer LobbyPlayerScript;

	Room room;

	MultiPlayer PlScript;
	Vector3 createPos;

	GameObject Player;

	GameObject LobbyPlayerObj;

	public BotSpawn BotSpawnScript;
	bool BotSpawned;

	void Awake(){
		// Without a connection there is no room to read, so the scene returns to Menu and the
		// return skips all setup.
		if(!PhotonNetwork.connected){
			Application.LoadLevel("Menu");return;
		}

		createPos = Vector3.zero;

		room = PhotonNetwork.room;	//Roomçę

		//Stageč¨­ç˝Ž
		SetRoomStage();
		//LobbyPlayerćŽĺ¨ăăăăčŚă¤ăăŚă˘ăżăă
		//ĺŽć°ďźăăŞăŁăă
		LobbyPlayerObj = GameObject.Find(PhotonNetwork.playerName);
		//MasterăŽćă
		if(LobbyPlayerObj){
			// An object already named after this player is reused; otherwise SetMyObj creates and
			// fills one.
			LobbyPlayerScript=GameObject.Find(PhotonNetwork.playerName).GetComponent<LobbyPlayer>();
		}else{
			SetMyObj();
		}
	}

	public void SelectTeamA(){
		print ("SeletctTemaA");
		GameModeUI.SetActive(true);
		SelectedTeamA=true;
		// Spawn points are named "A (0)" to "A (7)"; Random.Range with int bounds excludes the
		// maximum, so the index is 0 to 7.
		Vector3 pos = GameObject.Find("A ("+Random.Range(0,8)+")").transform.position;
		// Only "Default" and "Gign" instantiate a player; for any other stored skin Player is not
		// assigned here.
		switch(PlayerPrefs.GetString("Skin","Default")){
			case "Default":
				Player =PhotonNetwork.Instantiate("Player",pos,Quaternion.identity,0);//Createlocalplayer
				break;
				
			case "Gign":
				Player=PhotonNetwork.Instantiate("PlayerGignA",pos,Quaternion.identity,0);//Createlocalplayer
				break;
		}

		
		PlScript=Player.GetComponent<MultiPlayer>();
		SetWeapon();
	}

	public void SelectTeamB(){
		GameModeUI.SetActive(true);
		Vector3 pos = GameObject.Find("B ("+Random.Range(0,8)+")").transform.position;
		switch(PlayerPrefs.GetString("Skin","Default")){
			case "Default":
				// Team B uses its own prefabs, "PlayerB" and "PlayerGignB", so the two teams spawn
				// different player objects.
				Player =PhotonNetwork.Instantiate("PlayerB",pos,Quaternion.identity,0);//Createlocalplayer
				break;

			case "Gign":
				Player=PhotonNetwork.Instantiate("PlayerGignB",pos,Quaternion.identity,0);//Createlocalplayer
				break;
		}
		
		PlScript=Player.GetComponent<MultiPlayer>();
		SetWeapon();
	}

	

	/// <summary>
	/// SetAI runs first and reads SelectedTeamA, so SelectTeamA must set that flag before calling
	/// here. The weapon types are set in the same frame as Instantiate, before Start runs on the
	/// new player's components.
	/// </summary>
	void SetWeapon(){
		SetAI();

		PlScript.TypeMainWeapon 	= TypeMainWeapon;
		PlScript.TypeSubWeapon 	= TypeSubWeapon;
		PlScript.TypeArmWeapon 	= TypeArmWeapon;
		PlScript.TypeBonusWeapon = TypeBonusWeapon;
		GameUI.SetActive(true);
		// The chat sits at y -10 while alive; SetUpDeadCamera moves it to -25.
		Chat.localPosition = new Vector3(1.8f,-10f,0f);
	}

	void SetRoomStage(){
		// An unknown StageName falls to default and builds no stage.
		switch((string)room.customProperties["StageName"]){//Stageč¨­ç˝Ž
		case "StoneSquare":
			Stage = Instantiate(Stage0);
			break;
			
		case "Restaurant":
			Stage = Instantiate(Stage1);
			break;

		case "Picnic":
			Stage = Instantiate(Stage2);
			break;

		case "Laboratory":
			Stage = Instantiate(Stage3);
			break;

		case "Start":
			Stage = Instantiate(Lobby);
			break;
			
		case "LostHospital":
			// ZombieScene is read as an int, so the room property must be stored as an int or the
			// cast throws; other values leave Stage null.
			switch((int)room.customProperties["ZombieScene"]) {
				case 0:
					Stage = Instantiate(LostHospital0);
					break;
				case 1:
					Stage = Instantiate(LostHospital1);
					break;
				case 2:
					Stage = Instantiate(LostHospital2);
					break;
				case 99:
					// The last exit ends the match: the round-end screen runs ResetGame, which ends it
					// in this area.
					LastZombieArea = true;
					RemainPlayerScript.ActiveReload();
					break;
			}
			break;
			default:
			break;
		}

		// PointM shows the point viewer and DeathM the timer; any other rule shows neither.
		switch((string) room.customProperties["GameRule"]) {//Gamemodeĺăćżă
		case "PointM":
			PointViewer.SetActive(true);
			break;
			case "DeathM":
			Timer.SetActive(true);
			break;
		}
	}

	public void ResetGame(){
		print ("ResetGame");
		// The player is destroyed on every path, so a respawn always instantiates a fresh one.
		if(Player)PhotonNetwork.Destroy(Player);

		// The match ends when either team's points reach HowGame in PointM, when time is up in
		// DeathM, or in ZombieS in the last exit's area; anything else only starts a new round.
		if(((string)room.customProperties["GameRule"]=="PointM" && ((int)room.customProperties["HowGame"]==(int)room.customProperties["TeamAPoint"] || (int)room.customProperties["HowGame"]==(int)room.customProperties["TeamBPoint"]))
			|| ((string)room.customProperties["GameRule"]=="DeathM" && TimeUpFlag) || ((string)room.customProperties["GameRule"] == "ZombieS" && LastZombieArea)){
			// Only the master ends the match; other clients act when its RPCs arrive. Example:
			// HowGame 5, TeamAPoint 5, TeamBPoint 3 ends the match, and JudgeLose shows the
			// interstitial only to team B players.
			if (PhotonNetwork.isMasterClient) {
				int ar_TeamAPoint = (int)room.customProperties["TeamAPoint"];
				int ar_TeamBPoint = (int)room.customProperties["TeamBPoint"];
				photonView.RPC("JudgeLose",PhotonTargets.All,ar_TeamAPoint,ar_TeamBPoint);
				
				//ăă­ăăăĺéĺ ĺ°ăăčŚŞăŻăľăźăăźçŤŻćŤă˘ăăŞăć°ăĺââžăżĺ˘
				room.customProperties["Status"]="Lobby";
				// Team counts, points and zombie progress go back to 0 and are pushed with
				// SetCustomProperties before the load RPC is sent.
				room.customProperties["TeamA"]=0;
				room.customProperties["TeamB"]=0;
				room.customProperties["TeamAPoint"]=0;
				room.customProperties["TeamBPoint"]=0;
				room.customProperties["ZombieScene"] = 0;
				room.customProperties["ZombieSpawnStatus"] = 0;
				room.SetCustomProperties(room.customProperties);
				photonView.RPC("LoadResultRPC",PhotonTargets.All);
			}
		}else{
			// A PointM round restarts: team counts are zeroed, remaining-player tracking is reread
			// and its timer restarts, and the master destroys every object tagged TeamA or TeamB.
			if((string)room.customProperties["GameRule"]=="PointM"){
				// Cleared so SetAI spawns a fresh set of bots when the player respawns below.
				BotSpawned = false;
				room.customProperties["TeamA"]=0;
				room.customProperties["TeamB"]=0;
				room.SetCustomProperties(room.customProperties);
				RemainPlayerScript.ReadRoomMember();
				RemainPlayerScript.ResetTeam();
				RemainPlayerScript.nowTime=0f;
				RemainPlayerScript.isUpdating=true;
				if(PhotonNetwork.isMasterClient){GameObject[] TeamA = GameObject.FindGameObjectsWithTag("TeamA");foreach(GameObject obj in TeamA){PhotonNetwork.Destroy(obj);}GameObject[] TeamB = GameObject.FindGameObjectsWithTag("TeamB");foreach(GameObject obj in TeamB){PhotonNetwork.Destroy(obj);}}
			}
			GameUI.SetActive(true);
			// Respawning through SelectTeamA or SelectTeamB also reactivates GameModeUI and runs
			// SetWeapon again.
			if(SelectedTeamA){
				SelectTeamA();
			}else{
				SelectTeamB();
			}
		}
	}
	/// <summary>
	/// Sent by the master to all clients so each one loads the result scene.
	/// </summary>
	[PunRPC] void LoadResultRPC(){
		PhotonNetwork.LoadLevel("MultiResult");
	}

	/// <summary>
	/// Called from MultiHpBarCtrl.Dead when the killer name in the RPC is this client's player
	/// name.
	/// </summary>
	public void KillCount(){
		LobbyPlayerScript.KillCount++;
	}
	
	/// <summary>
	/// Called when the local player's HP reaches 0: counts the death, swaps the game HUD for
	/// DeadUI, and tells DeadCamera by SendMessage which team this player was on.
	/// </summary>
	public void SetUpDeadCamera(){ 
		LobbyPlayerScript.DeadCount++;
		Chat.localPosition = new Vector3(1.8f,-25f,0f);
		DeadUI.SetActive(true);//DeadUIăäź¸ăă
		//DeadCameraăäź¸ăă
		GameObject.Find("DeadCamera").SendMessage("SelectedTeamAFunc",SelectedTeamA);
		GameUI.SetActive(false);
	}
	
	void SetMyObj(){
		string TempTeam;
		// Balances teams: TeamA 4 and TeamB 3 gives TeamB, while a tie such as 3 and 3 gives
		// TeamA. Both properties must be stored as ints or the casts throw.
		if((int)room.customProperties["TeamA"]>(int)room.customProperties["TeamB"]){
			TempTeam="TeamB";
		}else{
			TempTeam="TeamA";
		}
		LobbyPlayerObj =  PhotonNetwork.Instantiate("LobbyPlayer",Vector3.zero,Quaternion.identity,0);
		LobbyPlayerScript=LobbyPlayerObj.GetComponent<LobbyPlayer>();
		LobbyPlayerScript.PlayerName=PhotonNetwork.playerName;
		print (PhotonNetwork.playerName);
		LobbyPlayerScript.MyTeam=TempTeam;
		// The weapon picker reads the team before this object's Start runs, so it is set here too.
		LobbyPlayer.OriginalMyTeam=TempTeam;
		// PlayerPrefs.GetInt returns 0 when "LV" was never saved.
		LobbyPlayerScript.Level=PlayerPrefs.GetInt("LV");
		
	}

	/// <summary>
	/// Shows the interstitial only to players whose team has fewer points; a tie shows it to no
	/// one.
	/// </summary>
	[PunRPC] void JudgeLose(int ar_TeamAPoint, int ar_TeamBPoint){
		if(SelectedTeamA){
			if(ar_TeamAPoint<ar_TeamBPoint){
				Admob.ShowInterstitial();
			}
		}else{
			if(ar_TeamAPoint>ar_TeamBPoint){
				Admob.ShowInterstitial();
			}
		}
	}

	/// <summary>
	/// Spawns bots once per round, and only when offlineMode is 1 and the rule is not ZombieS.
	/// Example: maxPlayers 8 gives 8/2-1 = 3 bots per team, plus one on the opposite side, so with
	/// the player on A each side has 4.
	/// </summary>
	void SetAI(){
		if(BotSpawned)return;
		if((int)room.customProperties["offlineMode"] == 1 && (string)room.customProperties["GameRule"] != "ZombieS"){
			BotSpawned = true;
			for(int i=0;i<room.maxPlayers/2-1;i++){
				BotSpawnScript.SpawnBotA();
				BotSpawnScript.SpawnBotB();
			}
			if(SelectedTeamA)BotSpawnScript.SpawnBotB();
			else BotSpawnScript.SpawnBotA();
		}
	}
}
