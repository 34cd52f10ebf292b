/*
 * Holds the Text fields for a player's name and level and has no behaviour.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerInfo : Photon.MonoBehaviour {

	public Text Name;
	public Text Level;

}
