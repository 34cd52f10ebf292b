/*
 * Fills the input field with the saved online name on start, and SaveName writes the field's text
 * back under the same PlayerPrefs key.
 */
using UnityEngine;
using UnityEngine.UI;

public class OnlineName : MonoBehaviour {

	private string PlayerName;

	private InputField m_Input;
	
	void Start () {
		m_Input = GetComponent<InputField> ();
		PlayerName = PlayerPrefs.GetString ("OnlineName");
		m_Input.text = PlayerName;
	}

	public void SaveName(){
		PlayerName = m_Input.text;
		PlayerPrefs.SetString ("OnlineName",PlayerName);
		PlayerPrefs.Save ();
	}
}
