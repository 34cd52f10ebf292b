/*
 * Represents one room entry in the room list. Start copies its strings into its labels, and
 * Clicked joins the Photon room named RoomName.
 */
using UnityEngine;
using UnityEngine.UI;
public class LobbyRoomButton : MonoBehaviour {
	public string RoomName;
	public Text RoomNameLabel;
	public string StageName;
	public Text StageNameLabel;
	public string PlayerNum;
	public Text PlayerNumLabel;
	public string GameRule;
	public Text GameRuleLabel;
	// Use this for initialization
	void Start () {
		RoomNameLabel.text = RoomName;
		StageNameLabel.text = StageName;
		PlayerNumLabel.text = PlayerNum;
		GameRuleLabel.text = GameRule;
		
	}
	
	public void Clicked () {
		PhotonNetwork.JoinRoom (RoomName);
	}
}
