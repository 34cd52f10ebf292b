/*
 * A trigger area that TeamA players fill by standing in it. Its slider rises one unit per second
 * while touched and drains four units per second otherwise. When the slider is full, the room's
 * ZombieSpawnStatus becomes SetZombieStatus, the object is destroyed and the A* graph is
 * rescanned.
 */
using UnityEngine;
using UnityEngine.UI;
using ExitGames.Client.Photon;

public class ZombieGimic : Photon.MonoBehaviour {

    private Room room;
    float nowTime = 0;

    bool isTouching = false;
    public int maxValue;
    public int SetZombieStatus;

    public Slider m_slider;
    // Use this for initialization
    void Start () {
        m_slider.maxValue = maxValue;
        room = PhotonNetwork.room;
        // An area already passed in this room is removed at once. For example, status 2 removes
        // areas set to 0, 1 or 2.
        if ((int)room.customProperties["ZombieSpawnStatus"] >= SetZombieStatus)
        {
            Destroy(this.gameObject);
        }
    }
	
	// Update is called once per frame
	void Update () {
	    if(isTouching)
        {
            m_slider.value += Time.deltaTime;
            // The slider clamps value at maxValue, so equality holds once it is full. With
            // maxValue 5, that takes 5 seconds of contact.
            if (m_slider.value == m_slider.maxValue)
            {
                
                room.customProperties["ZombieSpawnStatus"] = SetZombieStatus;
                room.SetCustomProperties(room.customProperties);
                Destroy(this.gameObject);
                AstarPath.active.Scan();
            }
        }
        else
        {
            m_slider.value -= Time.deltaTime * 4;
        }
	}

    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.gameObject.tag == "TeamA")
        {
            isTouching = true;
        }

    }

    void OnTriggerExit2D(Collider2D col)
    {
        if (col.gameObject.tag == "TeamA")
        {
            isTouching = false;  
        }

    }
}
