/*
 * Builds a lobby summary from the current Photon room's custom properties: rule, match length,
 * room name, stage and team size.
 */
using UnityEngine;
using UnityEngine.UI;
public class LobbyInfo : Photon.MonoBehaviour{
	Room room;
	public Text LobbyInfoLabel;
	
	public string GameRule;
	string HowGameStr;
	public int HowGame;
	public string RoomName;
	public string Stage;
	public int HowPeople;
	// Use this for initialization
	void Start () {
		room = PhotonNetwork.room;
		ReloadInfo();
		
		
	}
	public void ReloadInfo () {
		GameRule = (string)room.customProperties["GameRule"];
		HowGame = (int)room.customProperties["HowGame"];
		if(GameRule == "PointM"){
			HowGameStr = HowGame + "Point";
		}else{
			HowGameStr = HowGame + "Minutes";
		}
		RoomName = room.name;
		Stage = (string)room.customProperties["StageName"];
		// Team size is half of maxPlayers by integer division. A room of 8 shows 4vs4, and a room
		// of 7 shows 3vs3.
		HowPeople = room.maxPlayers / 2;
		
		LobbyInfoLabel.text = "GameRule:" + GameRule + " " + HowGameStr + "\nRoomName:" + RoomName + "\nStage:" + Stage + "\n" + HowPeople + "vs" + HowPeople; 
		
		
		
		
		
		
		
	}
	
}
