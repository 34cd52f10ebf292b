/*
 * Connects to Photon's Japan region, gets the player into a room named StageName, and then loads
 * multiMain. Online, the lobby callback sets the player name and send rates and tries to join that
 * room. If the join fails, the room is created instead, so the first player creates it and later
 * players join it. When OnlineToggle is on, offline mode is set and the create step is called
 * directly.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SocialPlatforms;
using UnityEngine.UI;
using ExitGames.Client.Photon;

public class StartPhoton : Photon.MonoBehaviour {

    //バージョン
    public string ConnectingVersion;
    public string StageName;
    public GameObject LoadingPanel;

    void Start()
    {
        // Drops any connection left from earlier when this scene starts, so StartGame connects
        // anew.
        if (PhotonNetwork.connected) { PhotonNetwork.Disconnect(); }
    }

    public void StartGame()
    {
        LoadingPanel.SetActive(true);

        if (GameObject.Find("OnlineToggle").GetComponent<Toggle>().isOn)
        {
            PhotonNetwork.offlineMode = true;
            PhotonNetwork.ConnectToRegion(CloudRegionCode.jp, ConnectingVersion);
            // This is called directly, not as a Photon callback, so the offline room is created
            // right after the mode switch.
            OnPhotonJoinRoomFailed();
        }
        else
        {
            PhotonNetwork.ConnectToRegion(CloudRegionCode.jp, ConnectingVersion);
        }
    }

    //ロビーから入室
    void OnJoinedLobby()
    {
        //名前の入力がなかったらランダムで作る
        if (PlayerPrefs.GetString("OnlineName") == string.Empty)
        {
            // Random.Range with ints excludes its upper bound, so names run from Guest1 to
            // Guest9998.
            PhotonNetwork.playerName = "Guest" + UnityEngine.Random.Range(1, 9999);
        }
        //名前の入力があったらその入力された名前で入室
        else
        {
            PhotonNetwork.playerName = PlayerPrefs.GetString("OnlineName");
        }
        // Both the general send rate and the serialize rate are set to 30 per second.
        PhotonNetwork.sendRate = 30;
        PhotonNetwork.sendRateOnSerialize = 30;
        // This joins by exact name. If no room has that name, Photon calls OnPhotonJoinRoomFailed,
        // which creates it.
        PhotonNetwork.JoinRoom(StageName);
    }

    //入れるルームが無かったら作成
    void OnPhotonJoinRoomFailed()
    {
        // The room gets the same property keys as SinglePhotonManager's room, with Status "Start"
        // and offlineMode 0, so code reading the keys finds each one present.
        RoomOptions options = new RoomOptions
        {
            isVisible = true,
            isOpen = true,
            customRoomProperties = new ExitGames.Client.Photon.Hashtable()
            {
                {"GameRule", "Start"},
                {"HowGame", "Start"},
                {"TeamAPoint", 0 },
                {"TeamBPoint", 0 },
                {"StageName", "Start"},
                {"TeamA",  -999},
                {"TeamB",  0 },
                {"Status", "Start"},
                {"ZombieScene", 0},
                {"ZombieSpawnStatus", 0},
                {"offlineMode", 0}
            },
            customRoomPropertiesForLobby = new string[]{
                "GameRule",
                "HowGame",
                "TeamAPoint",
                "TeamBPoint",
                "StageName",
                "TeamA",
                "TeamB",
                "Status",
                "ZombieScene",
                "ZombieSpawnStatus",
                "offlineMode"}
        };
        PhotonNetwork.CreateRoom(StageName, options, null);
    }

    //ルーム入室
    void OnJoinedRoom()
    {
        // Message handling is held while multiMain loads, so network messages are not handled
        // mid-change.
        PhotonNetwork.isMessageQueueRunning = false;
        PhotonNetwork.LoadLevel("multiMain");
    }
}
