/*
 * Tracks a zombie's health on the client that owns it. At zero health, it sends Dead to all
 * clients with the killer's name and destroys the zombie over the network. On each client, Dead
 * places a corpse at the zombie's position and rotation. Only the client whose player name matches
 * the killer shows a kill label and adds kills.
 */
using UnityEngine;

public class ZombieHP : Photon.MonoBehaviour
{

    private string User;
    public GameObject KillLabel;
    private GameObject KillLabelObj;
    private GameObject FinishUI;
    public GameObject DeadBody;
    private GameObject DeadBodyObj;
    public MultiGameData GameDataScript;
    public float plHP = 100;
    public NormalZombie ZombieScript;
    public bool isNormal;
    void Start()
    {
        FinishUI = GameObject.Find("FinishUI");
        GameDataScript = GameObject.Find("GameMain").GetComponent<MultiGameData>();
    }


    //ダメージを受けた時の処理
    public void Damage(float damage)
    {
        // Only the owner changes health, so the RPC and the network destroy are each issued once.
        if (photonView.isMine)
        {
            plHP -= damage;
            // Each hit halves a normal zombie's speed while it is above 0.3. For example, 1.0
            // becomes 0.5 and then 0.25, and after that it stays.
            if (isNormal && ZombieScript.WalkSpeed > 0.3f)
            {
                ZombieScript.WalkSpeed *= 0.5f;
            }
            if (plHP <= 0)
            {
                plHP = 0;
                photonView.RPC("Dead", PhotonTargets.All, User);
                PhotonNetwork.Destroy(this.gameObject);
            }
        }
    }

    //ユーザー情報をもらいます。
    public void CatchUserInfomation(string ar_User)
    {
        if (photonView.isMine)
        {
            User = ar_User;
        }
    }

    [PunRPC]
    private void Dead(string ar_User)
    {

        DeadBodyObj = Instantiate(DeadBody);
        DeadBodyObj.transform.position = transform.position;
        DeadBodyObj.transform.rotation = transform.rotation;
        if (ar_User == PhotonNetwork.playerName)
        {
            KillLabelObj = Instantiate(KillLabel);
            KillLabelObj.transform.SetParent(FinishUI.transform, false);
            GameDataScript.KillCount();
            if (!isNormal)
            {
                // A zombie that is not normal counts 51 kills: one above plus 50 here.
                for (int i = 0; i < 50; i++)
                {
                    GameDataScript.KillCount();
                }
            }
        }

    }
}
