/*
 * Shows one weapon icon at a time under this object, chosen from the weapon names stored on
 * GameMain. Start maps each slot's name to its image prefab, then shows the main icon. The Set
 * methods step from main to sub to arm to bonus, each spawning its icon and destroying the
 * previous step's clone.
 */
using UnityEngine;

public class WeaponImage : MonoBehaviour {

	public GameObject AK47Image;
	public GameObject M4A1Image;
	public GameObject L96Image;
	public GameObject UMPImage;
	public GameObject M249Image;

	public GameObject HandGunImage;
	public GameObject ColtPythonImage;
	public GameObject DesertEagleImage;

	public GameObject NifeImage;
	public GameObject CombatKnifeImage;

	public GameObject GranedeImage;

	/// <summary>
	/// Prefabs picked per slot by SelectWeaponImage.
	/// </summary>
	GameObject MainWeaponImage;
	GameObject SubWeaponImage;
	GameObject ArmWeaponImage;
	GameObject BonusWeaponImage;

	/// <summary>
	/// Live instances parented under this transform; Unity's null check on them tells which icon is
	/// showing.
	/// </summary>
	GameObject CloneMainWeaponImage;
	GameObject CloneSubWeaponImage;
	GameObject CloneArmWeaponImage;
	GameObject CloneBonusWeaponImage;

	public GameObject GameMain;

	GameMain GameMainScript;

	// Use this for initialization
	void Start () {
		GameMainScript = GameMain.GetComponent<GameMain>();
		SelectWeaponImage();
		SetMainWeaponImage();
	}

	/// <summary>
	/// A name that matches no branch leaves that slot's prefab as it was, which is null before the
	/// first assignment.
	/// </summary>
	public void SelectWeaponImage()
	{
		if (GameMainScript.TypeMainWeapon=="AK47")
		{
			MainWeaponImage = AK47Image;
		}
		else if (GameMainScript.TypeMainWeapon=="M4A1")
		{
			MainWeaponImage = M4A1Image;
		}
		else if (GameMainScript.TypeMainWeapon=="L96")
		{
			MainWeaponImage = L96Image;
		}
		else if (GameMainScript.TypeMainWeapon=="UMP")
		{
			MainWeaponImage = UMPImage;
		}
		else if (GameMainScript.TypeMainWeapon=="M249")
		{
			MainWeaponImage = M249Image;
		}

		if (GameMainScript.TypeSubWeapon=="Glock")
		{
			SubWeaponImage = HandGunImage;
		}
		else if (GameMainScript.TypeSubWeapon=="ColtPython")
		{
			SubWeaponImage = ColtPythonImage;
		}
		else if (GameMainScript.TypeSubWeapon=="DesertEagle")
		{
			SubWeaponImage = DesertEagleImage;
		}

		if (GameMainScript.TypeArmWeapon=="Nife")
		{
			ArmWeaponImage = NifeImage;
		}
		else if (GameMainScript.TypeArmWeapon=="CombatKnife")
		{
			ArmWeaponImage = CombatKnifeImage;
		}

		if (GameMainScript.TypeBonusWeapon=="Granade")
		{
			BonusWeaponImage = GranedeImage;
		}
	}

	public void SetMainWeaponImage()
	{
		// Only one clone is removed per call: the first one still alive in the order main, sub,
		// arm, bonus.
		if (CloneMainWeaponImage)
		{
			Destroy(CloneMainWeaponImage);
		}
		else if (CloneSubWeaponImage)
		{
			Destroy(CloneSubWeaponImage);
		}
		else if (CloneArmWeaponImage)
		{
			Destroy(CloneArmWeaponImage);
		}
		else 
		{
			Destroy(CloneBonusWeaponImage);
		}

		// Passing false to SetParent keeps the prefab's local layout instead of keeping its world
		// position.
		CloneMainWeaponImage = Instantiate(MainWeaponImage);
		CloneMainWeaponImage.transform.SetParent(transform,false);
	}

	public void SetSubWeaponImage()
	{
		CloneSubWeaponImage = Instantiate(SubWeaponImage);
		CloneSubWeaponImage.transform.SetParent(transform,false);
		// Removes the main icon so only the sub icon remains; the arm and bonus methods follow the
		// same pattern.
		Destroy(CloneMainWeaponImage);
	}

	public void SetArmWeaponImage()
	{
		CloneArmWeaponImage = Instantiate(ArmWeaponImage);
		CloneArmWeaponImage.transform.SetParent(transform,false);
		Destroy(CloneSubWeaponImage);
	}

	public void SetBonusWeaponImage()
	{
		CloneBonusWeaponImage = Instantiate(BonusWeaponImage);
		CloneBonusWeaponImage.transform.SetParent(transform,false);
		Destroy(CloneArmWeaponImage);
	}
}
