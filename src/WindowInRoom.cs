/*
 * Room settings panel. Each handler reads a named Dropdown, turns its index into a value and
 * writes it to the current Photon room. SetCustomProperties then resends the whole property table.
 * The room is captured in Start, so the player must already be in a room.
 */
using UnityEngine;
using UnityEngine.UI;

public class WindowInRoom : Photon.MonoBehaviour {
    public GameObject RoomInfoWindow;
    Room room;
    string GameRule;
    int HowGame;
    string StageName;
    int PlayerCount;
    public Text RoomName;
	// Use this for initialization
	void Start () {
        room = PhotonNetwork.room;
    }


    public void EnableRoomInfoWindow()
    {
       
        RoomInfoWindow.SetActive(true);
    }
	public void ChangeStageName () {
        // The RoomName text becomes the room name. The custom properties are resent unchanged.
        room.name = RoomName.text;
        room.SetCustomProperties(room.customProperties);
    }
    public void SelectGameRule()
    {
        int DropdownIndex = GameObject.Find("GameRule").GetComponent<Dropdown>().value;
        // Indexes other than 0 and 1 keep the previous GameRule, which is null before the first
        // pick.
        if (DropdownIndex == 0)
        {
            GameRule = "PointM";
        }
        else if (DropdownIndex == 1)
        {
            GameRule = "DeathM";
        }
        room.customProperties["GameRule"] = GameRule;
        room.SetCustomProperties(room.customProperties);
    }
    public void HowGameSelect()
    {
        int DropdownIndex = GameObject.Find("HowGame").GetComponent<Dropdown>().value;
        // Index 0 stores 1, so HowGame counts from one.
        HowGame = DropdownIndex+1;
        room.customProperties["HowGame"] = HowGame;
        room.SetCustomProperties(room.customProperties);
    }
    public void SelectStage()
    {
        int DropdownIndex = GameObject.Find("StageSelect").GetComponent<Dropdown>().value;
        // An unknown index keeps the previous StageName.
        switch (DropdownIndex)
        {
            case 0:
                StageName = "StoneSquare";
                break;
            case 1:
                StageName = "Restaurant";
                break;
            case 2:
                StageName = "Picnic";
                break;
        }
        room.customProperties["StageName"] = StageName;
        room.SetCustomProperties(room.customProperties);
    }
    public void HowPeople()
    {
        int DropdownIndex = GameObject.Find("HowPeople").GetComponent<Dropdown>().value;
        // Index n gives 2n + 2 players: 0 gives 2 and 7 gives 16. Other indexes keep the previous
        // count, 0 at first.
        switch (DropdownIndex)
        {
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
        // The player limit goes through maxPlayers, not a custom property. The next call resends
        // the table unchanged.
        room.maxPlayers = PlayerCount;
        room.SetCustomProperties(room.customProperties);
    }
}
