/*
 * Tracks how many players are left on each of two teams, keeps those counts in the room properties
 * "TeamA" and "TeamB", and shows one icon per remaining player, up to eight per team. Update
 * periodically recounts players by tag and rebuilds every icon from scratch. lostTeamA/B and
 * PlusTeamA/B change a count by one, switch the single icon at that position and push the count
 * back to the room. Under the "PointM" rule, a team reaching zero makes the other team win and
 * clears isUpdating, which stops further recounts.
 */
using UnityEngine;

public class MultiRemainPlayer : Photon.MonoBehaviour {
	
	private int PlayerNum;

	/// <summary>
	/// Icon slots for team A; slot k is shown while the team has more than k players. B0 to B7 do
	/// the same for team B.
	/// </summary>
	public GameObject A0;
	public GameObject A1;
	public GameObject A2;
	public GameObject A3;
	public GameObject A4;
	public GameObject A5;
	public GameObject A6;
	public GameObject A7;
	public GameObject B0;
	public GameObject B1;
	public GameObject B2;
	public GameObject B3;
	public GameObject B4;
	public GameObject B5;
	public GameObject B6;
	public GameObject B7;
	public GameObject GameMain;
	public MultiPointView PointScript;
	public GameObject Reload;

	private int i;
	private int TeamA;
	private int TeamB;
	private MultiGameData MultiGameDataScript;
	private string GameMode;
	private Room room;
	/// <summary>
	/// Seconds since the last recount. Update recounts once this passes 15 and then sets it to 8,
	/// so the first recount comes after about 15 seconds and later ones about every 7.
	/// </summary>
	public float nowTime;
	public bool isUpdating = true;

	void Start () {
		MultiGameDataScript = GameMain.GetComponent<MultiGameData> ();
		room = PhotonNetwork.room;
		SetTeamPeople ();
	}
	
	void Update () {
		nowTime += Time.deltaTime;

		if(nowTime > 15.0f && isUpdating){
			TeamA = 0;
			TeamB = 0;
			GameObject[] tagObjectsA = GameObject.FindGameObjectsWithTag ("TeamA");
			foreach(GameObject obj in tagObjectsA){
				TeamA++;
			}
			GameObject[] tagObjectsB = GameObject.FindGameObjectsWithTag ("TeamB");
			foreach(GameObject obj in tagObjectsB){
				TeamB++;
			}
			// The recounted values go into the local property table before SetTeamPeople runs,
			// because SetTeamPeople reads the counts back from that same table. ResetTeam hides
			// every icon first, since the Set methods only switch icons on.
			SetRoomMember ();
			ResetTeam ();
			SetTeamPeople ();
			// Only the PointM rule ends the match here. If both counts are zero, team B wins
			// because team A is checked first.
			if (TeamA == 0) {
				if ((string)room.customProperties ["GameRule"] == "PointM") {
					PointScript.TeamBWin ();
					isUpdating = false;
				}
			} else if (TeamB == 0) {
				if ((string)room.customProperties ["GameRule"] == "PointM") {
					PointScript.TeamAWin ();
					isUpdating = false;
				}
			}
			nowTime = 8.0f;
		}
	}

	public void SetTeamPeople(){
		ReadRoomMember ();
		SetTeamAPeople ();
		SetTeamBPeople ();
	}

	public void ReadRoomMember(){
		TeamA = (int)room.customProperties ["TeamA"];
		TeamB = (int)room.customProperties ["TeamB"];
	}

	private void SetRoomMember(){
		room.customProperties ["TeamA"] = TeamA;
		room.customProperties ["TeamB"] = TeamB;
		room.SetCustomProperties (room.customProperties);
	}

	public void SetTeamAPeople(){
		print ("SetTeamA");
		// Shows slots 0 through TeamA-1. A count of 3 shows A0, A1 and A2, a count of 0 shows
		// none, and any count above 8 still shows all eight.
		if (TeamA - 1 >= 0) {
			A0.SetActive (true);
		}
		if (TeamA - 1 >= 1) {
			A1.SetActive (true);
		}
		if (TeamA - 1 >= 2) {
			A2.SetActive (true);
		}
		if (TeamA - 1 >= 3) {
			A3.SetActive (true);
		}
		if (TeamA - 1 >= 4) {
			A4.SetActive (true);
		}
		if (TeamA - 1 >= 5) {
			A5.SetActive (true);
		}
		if (TeamA - 1 >= 6) {
			A6.SetActive (true);
		}
		if (TeamA - 1 >= 7) {
			A7.SetActive (true);
		}
	}
	
	public void SetTeamBPeople(){
		if (TeamB - 1 >= 0) {
			B0.SetActive (true);
		}
		if (TeamB - 1 >= 1) {
			B1.SetActive (true);
		}
		if (TeamB - 1 >= 2) {
			B2.SetActive (true);
		}
		if (TeamB - 1 >= 3) {
			B3.SetActive (true);
		}
		if (TeamB - 1 >= 4) {
			B4.SetActive (true);
		}
		if (TeamB - 1 >= 5) {
			B5.SetActive (true);
		}
		if (TeamB - 1 >= 6) {
			B6.SetActive (true);
		}
		if (TeamB - 1 >= 7) {
			B7.SetActive (true);
		}
	}

	public void lostTeamA(){
		// The icon hidden is the one at the new count, so going from 3 to 2 players hides A2. A
		// count that ends below 0 or above 7 hides nothing.
		TeamA--;
		if (TeamA == 0) {
			if((string)room.customProperties["GameRule"] == "PointM"){
				PointScript.TeamBWin ();
				isUpdating = false;
			}
			A0.SetActive (false);
		}
		if (TeamA == 1) {
			A1.SetActive (false);
		}
		if (TeamA == 2) {
			A2.SetActive (false);
		}
		if (TeamA == 3) {
			A3.SetActive (false);
		}
		if (TeamA == 4) {
			A4.SetActive (false);
		}
		if (TeamA == 5) {
			A5.SetActive (false);
		}
		if (TeamA == 6) {
			A6.SetActive (false);
		}
		if (TeamA == 7) {
			A7.SetActive (false);
		}
		// Under DeathM, every loss by team A calls TeamBWin, however many players remain.
		if ((string)room.customProperties ["GameRule"] == "DeathM") {
			PointScript.TeamBWin ();
		}
		SetRoomMember ();
	}

	public void lostTeamB(){
		TeamB--;
		if (TeamB == 0) {
			if((string)room.customProperties["GameRule"] == "PointM"){
				PointScript.TeamAWin ();
				isUpdating = false;
			}
			B0.SetActive (false);
		}
		if (TeamB == 1) {
			B1.SetActive (false);
		}
		if (TeamB == 2) {
			B2.SetActive (false);
		}
		if (TeamB == 3) {
			B3.SetActive (false);
		}
		if (TeamB == 4) {
			B4.SetActive (false);
		}
		if (TeamB == 5) {
			B5.SetActive (false);
		}
		if (TeamB == 6) {
			B6.SetActive (false);
		}
		if (TeamB == 7) {
			B7.SetActive (false);
		}
		if ((string)room.customProperties ["GameRule"] == "DeathM") {
            PointScript.TeamAWin ();
		}
		SetRoomMember ();
	}

	public void PlusTeamA(){
		print ("PlusTeamA");
		// The icon shown is at the count before it grows, so going from 2 to 3 players shows A2.
		if (TeamA == 0) {
			A0.SetActive (true);
		}
		if (TeamA == 1) {
			A1.SetActive (true);
		}
		if (TeamA == 2) {
			A2.SetActive (true);
		}
		if (TeamA == 3) {
			A3.SetActive (true);
		}
		if (TeamA == 4) {
			A4.SetActive (true);
		}
		if (TeamA == 5) {
			A5.SetActive (true);
		}
		if (TeamA == 6) {
			A6.SetActive (true);
		}
		if (TeamA == 7) {
            A7.SetActive (true);
		}
		TeamA++;
		SetRoomMember ();
	}
	
	public void PlusTeamB(){
		if (TeamB == 0) {
			B0.SetActive (true);
		}
		if (TeamB == 1) {
			B1.SetActive (true);
		}
		if (TeamB == 2) {
			B2.SetActive (true);
		}
		if (TeamB == 3) {
			B3.SetActive (true);
		}
		if (TeamB == 4) {
			B4.SetActive (true);
		}
		if (TeamB == 5) {
			B5.SetActive (true);
		}
		if (TeamB == 6) {
			B6.SetActive (true);
		}
		if (TeamB == 7) {
            B7.SetActive (true);
		}
		TeamB++;
		SetRoomMember ();
	}

	/// <summary>
	/// Hides all sixteen icons and leaves the count fields unchanged.
	/// </summary>
	public void ResetTeam(){
		A0.SetActive (false);
		A1.SetActive (false);
		A2.SetActive (false);
		A3.SetActive (false);
		A4.SetActive (false);
		A5.SetActive (false);
		A6.SetActive (false);
		A7.SetActive (false);
		B0.SetActive (false);
		B1.SetActive (false);
		B2.SetActive (false);
		B3.SetActive (false);
		B4.SetActive (false);
		B5.SetActive (false);
		B6.SetActive (false);
		B7.SetActive (false);
	}

	public void ActiveReload(){
		this.Reload.SetActive (true);
	}

}
