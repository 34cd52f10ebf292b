using UnityEngine;
using UnityEngine.UI;
using ExitGames.Client.Photon;

/// <summary>
/// A zone where players stand to move everyone to the next area.
/// </summary>
public class ZombieNextScene : Photon.MonoBehaviour
{

    private Room room;
    float nowTime = 0;
    public int maxValue, ZombieScene;
    public Slider m_slider;
    /// <summary>
    /// Counts the TeamA colliders inside, so one player leaving does not reset the zone while
    /// others stay.
    /// </summary>
    private int isTouching = 0;
    // Use this for initialization
    void Start()
    {
        m_slider.maxValue = maxValue;
        room = PhotonNetwork.room;
    }

    // Update is called once per frame
    void Update()
    {
        if (isTouching > 0)
        {
            m_slider.value += Time.deltaTime;
            if (m_slider.value == m_slider.maxValue)
            {
                // Only the master client writes the new area, resets the team counters and moves
                // everyone, so the properties are written and the area loaded once.
                if (PhotonNetwork.isMasterClient)
                {
                    room.customProperties["ZombieScene"] = ZombieScene;
                    room.customProperties["TeamA"] = 0;
                    room.customProperties["TeamB"] = 0;
                    room.SetCustomProperties(room.customProperties);
                    photonView.RPC("NextSceneRPC", PhotonTargets.All);
                }
            }
        }
        else
        {
            m_slider.value -= Time.deltaTime * 4;
        }
    }

    [PunRPC]
    private void NextSceneRPC()
    {
        // Reloading the same scene starts the next area, which reads ZombieScene from the room
        // properties.
        PhotonNetwork.LoadLevel("multiMain");
    }

    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.gameObject.tag == "TeamA")
        {
            isTouching += 1;
        }

    }

    void OnTriggerExit2D(Collider2D col)
    {
        if (col.gameObject.tag == "TeamA")
        {
            isTouching -= 1;
        }

    }
}
