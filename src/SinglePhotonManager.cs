/*
 * Starts a local Photon session with offline mode on. CreateRoom then makes a room with a random
 * name and starting game properties taken from the public fields. Photon's OnJoinedRoom callback
 * pauses message handling and loads multiMain.
 */
using ExitGames.Client.Photon;
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class SinglePhotonManager : Photon.MonoBehaviour
{

    //ルームの入室設定を変更できるようにパブリックに宣言
    // The defaults make a ZombieS room on LostHospital for 8; a scene object may set others.
    public int PlayerCount = 8;
    public string GameRule = "ZombieS";
    public string StageName = "LostHospital";
    public int HowGame = 3;
    private string roomNameStr;

    //バージョン
    public string connectingVersion;


    void Start()
    {
        // Offline mode has to be on before CreateRoom runs, so the room is made locally and no
        // server connection is needed.
        PhotonNetwork.offlineMode = true;
        AdmobBottom.HideAd();
    }

    #region パブリックメソッド
    //ロビーから入室
    public void CreateRoom()
    {
        //部屋名をランダムに
        roomNameStr = "NewRoom" + UnityEngine.Random.Range(1, 9999);

        // maxPlayers is cast to byte, so PlayerCount values above 255 wrap. For example, 256
        // becomes 0. Every counter starts at 0 and Status starts at "Lobby", and offlineMode is
        // set to 1 for this locally made room.
        RoomOptions options = new RoomOptions
        {
            isVisible = true,
            isOpen = true,    // ルームに入れるかどうか
            maxPlayers = (byte)PlayerCount,
            customRoomProperties = new ExitGames.Client.Photon.Hashtable()
            {
                {"GameRule", GameRule},
                {"HowGame", HowGame},
                {"TeamAPoint", 0 },
                {"TeamBPoint", 0 },
                {"StageName", StageName},
                {"TeamA", 0 },
                {"TeamB", 0 },
                {"Status", "Lobby"},
                {"ZombieScene", 0},
                {"ZombieSpawnStatus", 0},
                {"offlineMode", 1}
            },
            customRoomPropertiesForLobby = new string[]{ // ロビーで見えるプロパティのキーを定義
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
                "offlineMode"
            }
        };

        //ルーム名になんでもいいので空文字以外を指定
        PhotonNetwork.CreateRoom(" " + roomNameStr, options, null);

    }

    #endregion
    //ルーム入室

    void OnJoinedRoom()
    {
        // Pausing the queue keeps incoming network messages waiting while multiMain loads, instead
        // of handling them during the scene change.
        PhotonNetwork.isMessageQueueRunning = false;
        AdmobBottom.HideAd();
        PhotonNetwork.LoadLevel("multiMain");
        Debug.Log("PhotonManager OnJoinedRoom");
    }
}
