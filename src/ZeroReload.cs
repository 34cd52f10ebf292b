/*
 * Runs a one-time loadout picker: each button handler writes a weapon name into GameMain, hides
 * that slot's select object and counts the pick. After four picks SelectComp shows FirstUI and
 * deactivates this picker.
 */
using UnityEngine;

public class ZeroReload : MonoBehaviour {

	public GameObject GameMain;
	GameMain GameMainScript;

	public GameObject FirstUI;

	public GameObject MainWeaponSelectButton;
	public GameObject SubWeaponSelectButton;
	public GameObject ArmWeaponSelectButton;
	public GameObject BonusWeaponSelectButton;

	/// <summary>
	/// Counts calls to SelectComp; nothing here resets it or checks which slot was picked, so any
	/// four calls finish the picker.
	/// </summary>
	int Selected;

	// Use this for initialization
	void Start () {
		// GameMain must be assigned and carry a GameMain component before any button handler runs.
		GameMainScript = GameMain.GetComponent<GameMain>();
	}

	//MainWeapon
	public void M4A1Button()
	{
		// These strings must match the ones WeaponImage compares against, or no icon is chosen for
		// the slot.
		GameMainScript.TypeMainWeapon = "M4A1";
		MainWeaponSelectButton.SetActive(false);
		SelectComp();
	}

	public void AK47Button()
	{
		GameMainScript.TypeMainWeapon = "AK47";
		MainWeaponSelectButton.SetActive(false);
		SelectComp();
	}

	public void M249Button()
	{
		GameMainScript.TypeMainWeapon = "M249";
		MainWeaponSelectButton.SetActive(false);
		SelectComp();
	}

	public void UMPButton()
	{
		GameMainScript.TypeMainWeapon = "UMP";
		MainWeaponSelectButton.SetActive(false);
		SelectComp();
	}

	public void L96Button()
	{
		GameMainScript.TypeMainWeapon = "L96";
		MainWeaponSelectButton.SetActive(false);
		SelectComp();
	}

	//SubWeapon
	public void GlockButton()
	{
		GameMainScript.TypeSubWeapon = "Glock";
		SubWeaponSelectButton.SetActive(false);
		SelectComp();
	}

	public void ColtPythonButton()
	{
		GameMainScript.TypeSubWeapon = "ColtPython";
		SubWeaponSelectButton.SetActive(false);
		SelectComp();
	}

	public void DesertEagleButton()
	{
		GameMainScript.TypeSubWeapon = "DesertEagle";
		SubWeaponSelectButton.SetActive(false);
		SelectComp();
	}

	//ArmWeapon
	public void NifeButton()
	{
		GameMainScript.TypeArmWeapon = "Nife";
		ArmWeaponSelectButton.SetActive(false);
		SelectComp();

	}

	public void CombatKnifeButton()
	{
		GameMainScript.TypeArmWeapon = "CombatKnife";
		ArmWeaponSelectButton.SetActive(false);
		SelectComp();

	}

	//BonusWeapon
	public void GranadeButton()
	{
		GameMainScript.TypeBonusWeapon = "Granade";
		BonusWeaponSelectButton.SetActive(false);
		SelectComp();
	}

	public void SelectComp()
	{
		Selected ++;
		// Equality, not a range check, so the switch happens exactly on the fourth call.
		if (Selected == 4)
		{
			FirstUI.SetActive(true);
			gameObject.SetActive(false);
		}
	}
}
