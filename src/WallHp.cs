using UnityEngine;
using ExitGames.Client.Photon;

/// <summary>
/// A barrier tied to one ZombieSpawnStatus level. Breaking it raises the shared level to
/// SetZombieStatus.
/// </summary>
public class WallHp : Photon.MonoBehaviour
{

    public string User;
    private Room room;
    public int SetZombieStatus;
    public float plHP = 100;
    void Start()
    {
        room = PhotonNetwork.room;
        // A barrier whose level has already been reached is removed on load, so cleared barriers
        // stay gone after a scene reload.
        if ((int)room.customProperties["ZombieSpawnStatus"] >= SetZombieStatus)
        {
            Destroy(this.gameObject);
        }
    }


    //ダメージを受けた時の処理
    public void Damage(float damage)
    {
        plHP -= damage;
        if (plHP <= 0)
        {
            // Writing the level to room properties shares it, so spawners and other objects of
            // lower levels retire.
            room.customProperties["ZombieSpawnStatus"] = SetZombieStatus;
            room.SetCustomProperties(room.customProperties);
            // Destroy waits for the end of the frame; turned off now, the wall is out of the scan.
            gameObject.SetActive(false);
            Destroy(this.gameObject);
            AstarPath.active.Scan();
        }

    }

    public void CatchUserInfomation(string ar_User)
    {
    }
}
