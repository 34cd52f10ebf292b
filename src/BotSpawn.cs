using UnityEngine;

/// <summary>
/// Puts one bot of a team at a random spawn point of that team, "A (0)" to "A (7)" or "B (0)" to
/// "B (7)", made over the network as MultiGameData makes players.
/// </summary>
public class BotSpawn : Photon.MonoBehaviour {

	public void SpawnBotA(){
		Vector3 pos = GameObject.Find("A ("+Random.Range(0,8)+")").transform.position;
		PhotonNetwork.Instantiate("BotA",pos,Quaternion.identity,0);
	}

	public void SpawnBotB(){
		Vector3 pos = GameObject.Find("B ("+Random.Range(0,8)+")").transform.position;
		PhotonNetwork.Instantiate("BotB",pos,Quaternion.identity,0);
	}
}
