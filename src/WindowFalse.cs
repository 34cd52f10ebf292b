/*
 * Hides Window. Unless NormalUse is set, it also makes every client in the room reload lobby info
 * through an RPC.
 */
using UnityEngine;

public class WindowFalse : Photon.MonoBehaviour {
    public GameObject Window;
    public LobbyInfo LobbyInfoScript;
    public bool NormalUse;

	public void WindowFalseFunc()
    {
        Window.SetActive(false);
        if(NormalUse == true)
        {
            return;
        }
        photonView.RPC("ReloadInfoRPC", PhotonTargets.All);
    }

    [PunRPC]
    void ReloadInfoRPC()
    {
        LobbyInfoScript.ReloadInfo();
    }
}
