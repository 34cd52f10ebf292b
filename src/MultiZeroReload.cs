/*
 * Runs the weapon selection panel before a player spawns. Each button writes one weapon type into
 * the MultiGameData on GameMain, hides that category's button and counts the pick through
 * SelectComp. After the fourth pick, the player is sent to a team through GameDataScript and the
 * panel switches itself off.
 */
using UnityEngine;

public class MultiZeroReload : Photon.MonoBehaviour {

	public GameObject GameMain;
	public GameObject FirstUI;
	/// <summary>
	/// GameMainScript receives the weapon choices, while GameDataScript, set in the inspector,
	/// receives the team choice.
	/// </summary>
	private MultiGameData GameMainScript;
	public GameObject MainWeaponSelectButton;
	public GameObject SubWeaponSelectButton;
	public GameObject ArmWeaponSelectButton;
	public GameObject BonusWeaponSelectButton;
	int Selected;
	private Room room;
	public string MyTeam;
	public MultiGameData GameDataScript;

	void Start () {
		room = PhotonNetwork.room;
		GameMainScript = GameMain.GetComponent<MultiGameData>();
		MyTeam = LobbyPlayer.GetMyTeam ();
	}

	public void M4A1Button(){
		GameMainScript.TypeMainWeapon = "M4A1";
		MainWeaponSelectButton.SetActive (false);
		SelectComp ();
	}

	public void AK47Button(){
		GameMainScript.TypeMainWeapon = "AK47";
		MainWeaponSelectButton.SetActive (false);
		SelectComp ();
	}

	public void M249Button(){
		GameMainScript.TypeMainWeapon = "M249";
		MainWeaponSelectButton.SetActive (false);
		SelectComp ();
	}
	
	public void UMPButton(){
		GameMainScript.TypeMainWeapon = "UMP";
		MainWeaponSelectButton.SetActive (false);
		SelectComp ();
	}
	
	public void L96Button(){
		GameMainScript.TypeMainWeapon = "L96";
		MainWeaponSelectButton.SetActive (false);
		SelectComp ();
	}

	public void GlockButton(){
		GameMainScript.TypeSubWeapon = "Glock";
		SubWeaponSelectButton.SetActive (false);
		SelectComp ();
	}

	public void ColtPythonButton(){
		GameMainScript.TypeSubWeapon = "ColtPython";
		SubWeaponSelectButton.SetActive (false);
		SelectComp ();
	}
	
	public void DesertEagleButton(){
		GameMainScript.TypeSubWeapon = "DesertEagle";
		SubWeaponSelectButton.SetActive (false);
		SelectComp ();
	}

	public void NifeButton(){
		GameMainScript.TypeArmWeapon = "Nife";
		ArmWeaponSelectButton.SetActive (false);
		SelectComp ();
	}

	public void CombatKnifeButton(){
		GameMainScript.TypeArmWeapon = "CombatKnife";
		ArmWeaponSelectButton.SetActive (false);
		SelectComp ();
	}

	public void GranadeButton(){
		GameMainScript.TypeBonusWeapon = "Granade";
		BonusWeaponSelectButton.SetActive (false);
		SelectComp ();
	}

	public void SelectComp(){
		// Each category's button is hidden after one press, so one pick in each of the four
		// categories brings this count to 4.
		Selected ++;
		if (Selected == 4) {
			// Under the ZombieS rule, every player joins team A whatever MyTeam holds.
			if(MyTeam == "TeamA" || (string)room.customProperties["GameRule"] == "ZombieS"){
				GameDataScript.SelectTeamA();
			}else{
				GameDataScript.SelectTeamB();
			}
			this.gameObject.SetActive(false);
		}
	}

}
