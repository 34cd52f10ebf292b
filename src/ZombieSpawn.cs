/*
 * Every 8 seconds, reads the room's ZombieSpawnStatus. While the status equals ZombieSpawnNum, it
 * may spawn a NormalZombie over the network. Once the status passes ZombieSpawnNum, the spawner
 * destroys itself.
 */
using UnityEngine;
using ExitGames.Client.Photon;

public class ZombieSpawn : Photon.MonoBehaviour
{
    public int ZombieSpawnNum;
    float nowTime = 0;
    GameObject Stage;
    private GameObject[] Targets;
    private GameObject RandomTarget, NormalZombie;
    int RoomNum;
    private Room room;
    private int ZombieSpawnStatus;
    public bool NextScene;
    public MultiGameData GameDataScript;
    // Use this for initialization
    void Start()
    {
        room = PhotonNetwork.room;
        GameDataScript = GameObject.Find("GameMain").GetComponent<MultiGameData>();

    }

    // Update is called once per frame
    void Update()
    {

        nowTime += Time.deltaTime;
        Debug.Log(ZombieSpawnStatus);
        if (nowTime > 8)
        {
            ZombieSpawnStatus = (int)room.customProperties["ZombieSpawnStatus"];
            if (ZombieSpawnStatus == ZombieSpawnNum)
            {
                RoomNum = room.playerCount;
                print(RoomNum);
                // Each client rolls with a chance of 1 in playerCount. With 4 players, each client
                // spawns when its roll is 0, which is 1 time in 4, so about one zombie per
                // interval across the room.
                if (Random.Range(0, RoomNum) == 0)
                {
                   NormalZombie = PhotonNetwork.Instantiate("NormalZombie", gameObject.transform.position, Quaternion.identity, 0);
                }
            }
            else if (ZombieSpawnStatus > ZombieSpawnNum)
            {
                Destroy(this.gameObject);
            }
            // The timer is reset on every branch, so the check repeats 8 seconds later.
            nowTime = 0;
        }

    }
}
