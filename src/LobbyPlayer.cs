/*
 * Holds one player's networked lobby record: name, team, kill and death counts, and level. It is
 * kept across scene loads, renames its object to the player name, and copies the local player's
 * team into a static for later scenes.
 */
using UnityEngine;

public class LobbyPlayer: Photon.MonoBehaviour {
    public string PlayerName;
    public string MyTeam;
    public static string OriginalMyTeam;
    public int KillCount;
    public int DeadCount;
    public int Level;
    // Use this for initialization

    void Start (){
        DontDestroyOnLoad(this);
        name = PlayerName;
        if(photonView.isMine){
			// Set in Start; LobbyManger.ChangeTeam updates it when the player changes team.
			OriginalMyTeam = MyTeam;
        }
    }

    public static string GetMyTeam(){
        return OriginalMyTeam;
    }
    /// <summary>
    /// Fields are written and read in the same order. Changing the order on only one side would
    /// cast the wrong values on receipt.
    /// </summary>
    void OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info){
        if (stream.isWriting){
            //データの送信
            stream.SendNext(PlayerName);
            stream.SendNext(MyTeam);
            stream.SendNext(KillCount);
            stream.SendNext(DeadCount);
            stream.SendNext(Level);
        }else{
            //データの受信
            PlayerName = (string)stream.ReceiveNext();
            MyTeam = (string)stream.ReceiveNext();
            KillCount = (int)stream.ReceiveNext();
            DeadCount = (int)stream.ReceiveNext();
            Level = (int)stream.ReceiveNext();
        }
    }
}
