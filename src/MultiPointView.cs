/*
 * Shows the goal score and both teams' points, kept in Photon room custom properties so all
 * clients share them. Start loads the values; TeamAWin and TeamBWin add a point, write the totals
 * back to the room and, under the PointM rule, show the Reload object.
 */
using UnityEngine;
using UnityEngine.UI;
using Photon;

public class MultiPointView : Photon.MonoBehaviour {

	private int GoalPoint;
	public Text PointNum;

	private int TeamAPoint;
	private int TeamBPoint;

	private string GameRule;

	public Text TeamAPointLabel;
	public Text TeamBPointLabel;

	public GameObject Reload;

	private Room room;

	// Use this for initialization
	void Start () {

		room = PhotonNetwork.room;

		// These unboxing casts throw if a key is missing or holds another type.
		GoalPoint = (int)room.customProperties ["HowGame"];
		PointNum.text = GoalPoint + " ";

		TeamAPoint = (int)room.customProperties ["TeamAPoint"];
		TeamBPoint = (int)room.customProperties ["TeamBPoint"];

		GameRule = (string)room.customProperties ["GameRule"];

		SetPoint ();
	}



	public void TeamAWin(){
		TeamAPoint++;

		SavePoint ();

		if (GameRule == "PointM") {
			Reload.SetActive (true);
		}
	}

	public void TeamBWin(){
		TeamBPoint++;

		SavePoint ();

		if (GameRule == "PointM") {
			Reload.SetActive (true);
		}
	}

	private void SavePoint(){
		SetPoint ();

		room = PhotonNetwork.room;

		room.customProperties ["TeamAPoint"] = TeamAPoint;

		room.customProperties ["TeamBPoint"] = TeamBPoint;

		room.SetCustomProperties (room.customProperties);
	}

	public void SetPoint(){
		TeamAPointLabel.text = "" + TeamAPoint;
		TeamBPointLabel.text = "" + TeamBPoint;	
	}



}
