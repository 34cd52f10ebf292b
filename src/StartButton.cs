using UnityEngine;
using UnityEngine.UI;

public class StartButton : Photon.MonoBehaviour {
	float nowTime;
	// Use this for initialization
	void Start () {
		// Only the master client can start the match. The button stays disabled on every other
		// client.
		if(!PhotonNetwork.isMasterClient)
		{
			gameObject.GetComponent<Button>().interactable = false;
		}
	}
	
	// Update is called once per frame
	void Update () {
		nowTime += Time.deltaTime;
		// Re-enables the master's button every 5 seconds, so it cannot stay disabled for longer
		// than that.
		if(nowTime>5f && PhotonNetwork.isMasterClient)
		{
			gameObject.GetComponent<Button>().interactable = true;
			nowTime = 0;
		}
	}
}
