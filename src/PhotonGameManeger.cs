/*
 * Spawns the networked multiGameData object two units above the origin at scene start.
 */
using UnityEngine;

public class PhotonGameManeger : MonoBehaviour {

	// Use this for initialization
	void Start () {
		PhotonNetwork.Instantiate ("multiGameData",new Vector3 (0.0f, 2.0f, 0.0f),Quaternion.identity,0);
	}
}
