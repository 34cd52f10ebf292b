using UnityEngine;
using UnityEngine.UI;

public class NameSet : MonoBehaviour {

	public Text Name;

	// Use this for initialization
	void Start () {
		// Shows the name saved by OnlineName, under the same "OnlineName" key.
		Name.text = PlayerPrefs.GetString ("OnlineName");
	}
}
