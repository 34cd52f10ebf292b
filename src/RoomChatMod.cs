/*
 * Runs the room chat and the match start over Photon RPCs. Each chat line, join or leave notice
 * and error is a Comment copy under Chat that removes itself after 15 s. CountReady, when allowed,
 * marks the room as Battle. It then makes every client run a three-second countdown that loads the
 * multiMain level.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class RoomChatMod : Photon.MonoBehaviour
{
    public Text Character;
    public GameObject Comment;
    public GameObject Chat;
    private string StoreMessage;
    public InputField RemoveChar;
    public AudioClip CountEffect;
    public AudioClip StartEffect;
    public GameObject ReadyPanel;
    public GameObject LoadingPanel;
    public LobbyManger LobbyMangerScript;
    public bool isDebugMode;
    Room room;
    void Start()
    {
        // PhotonTargets.All includes this client, so the player sees their own join line.
        photonView.RPC("JoinRomm", PhotonTargets.All, PhotonNetwork.playerName);
        room = PhotonNetwork.room;
    }
    public void SendText()
    {
        if (Character.text == string.Empty)
        {
            return;
        }
        else if (StoreMessage != Character.text)
        {
            // Sent to all, so PunSend also runs locally and the sender sees the message.
            photonView.RPC("PunSend", PhotonTargets.All, RemoveChar.text, PhotonNetwork.playerName);
            StoreMessage = RemoveChar.text;
            RemoveChar.text = string.Empty;
        }
    }

    [PunRPC]
    public void PunSend(string ar_message, string ar_Player)
    {
        GameObject item = Instantiate(Comment);
        item.transform.SetParent(Chat.transform, false);
        item.GetComponent<Text>().text = ar_Player + ":" +ar_message;
        Destroy(item, 15);
    }
    [PunRPC]
    public void JoinRomm(string ar_Player)
    {
        GameObject item = Instantiate(Comment);
        item.transform.SetParent(Chat.transform, false);
        item.GetComponent<Text>().text = ar_Player + "isJoined";
        item.GetComponent<Text>().color = Color.yellow;
        Destroy(item, 15);
    }
    // The one who left is out of the room, so each device that stays writes the line itself.
    void OnPhotonPlayerDisconnected(PhotonPlayer otherPlayer)
    {
        LeaveRommRPC(otherPlayer.name);
    }
    [PunRPC]
    public void LeaveRommRPC(string ar_Player)
    {
        GameObject item = Instantiate(Comment);
        item.transform.SetParent(Chat.transform, false);
        item.GetComponent<Text>().text = ar_Player + "isLeft";
        item.GetComponent<Text>().color = Color.yellow;
        Destroy(item, 15);
    }
    [PunRPC]
    public void ErrorLog(string ar_log)
    {
        GameObject item = Instantiate(Comment);
        item.transform.SetParent(Chat.transform, false);
        item.GetComponent<Text>().text = "Error:" + ar_log;
        item.GetComponent<Text>().color = Color.yellow;
        Destroy(item, 15);
    }

    public void CountReady()
    {
        // Only the calling client checks StartFlag. When the check fails, every client shows the
        // LackOfHuman error.
        if(LobbyMangerScript.StartFlag == true || isDebugMode == true)
        {
            // customProperties is edited in place and then sent whole, which shares Status with
            // the room.
            room.customProperties["Status"] = "Battle";
            room.SetCustomProperties(room.customProperties);
            photonView.RPC("CountReadyRPC", PhotonTargets.All);
        }
        else
        {
            photonView.RPC("ErrorLog", PhotonTargets.All, "LackOfHuman");
        }
    }

    [PunRPC]
    void CountReadyRPC()
    {
        StartCoroutine("CountDown");
    }

    IEnumerator CountDown()
    {
        Destroy(GameObject.Find("BGM"));
        Admob.HideAd();
        ReadyPanel.SetActive(true);
        // Counts 3, 2, 1, one second apart, before the level loads.
        for (int i = 3; i != 0; i--)
        {
            GameObject CommentObj = Instantiate(Comment);
            CommentObj.transform.SetParent(Chat.transform, false);
            CommentObj.GetComponent<Text>().text = i + string.Empty;
            CommentObj.GetComponent<Text>().color = Color.yellow;
            Destroy(CommentObj,15);
            GetComponent<AudioSource>().PlayOneShot(CountEffect);
            yield return new WaitForSeconds(1);
        }
        Admob.HideAd();
        LoadingPanel.SetActive(true);
        GetComponent<AudioSource>().PlayOneShot(StartEffect);
        print("Start");
        // PhotonNetwork.LoadLevel runs on every client, because each one ran this coroutine
        // through the RPC.
        PhotonNetwork.LoadLevel("multiMain");
    }
}
