/*
 * Shows an icon for the weapon slot the player has in hand. ResetImage reads the four weapon type
 * strings from the MultiPlayer component on Player, maps each to an icon prefab and shows the main
 * icon. The sub, arm and bonus Set methods each add the next slot's icon and destroy the previous
 * slot's icon. The calls are therefore expected in the cycle main, sub, arm, bonus and back to
 * main.
 */
using UnityEngine;

public class MultiWeaponImage : MonoBehaviour {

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
	GameObject MainWeaponImage;
	GameObject SubWeaponImage;
	GameObject ArmWeaponImage;
	GameObject BonusWeaponImage;
	GameObject CloneMainWeaponImage;
	GameObject CloneSubWeaponImage;
	GameObject CloneArmWeaponImage;
	GameObject CloneBonusWeaponImage;

	public GameObject Player;
	MultiPlayer MultiPlayerScript;

	void Start () {
	}

	public void ResetImage(){
		MultiPlayerScript = Player.GetComponent<MultiPlayer> ();
		SelectWeaponImage ();
		SetMainWeaponImage ();
	}

	public void SelectWeaponImage(){
		// A type string that matches none of these leaves the slot's image as it was after the
		// previous call.
		if (MultiPlayerScript.TypeMainWeapon == "AK47") {
			MainWeaponImage = AK47Image;
		} else if (MultiPlayerScript.TypeMainWeapon == "M4A1") {
			MainWeaponImage = M4A1Image;
		} else if (MultiPlayerScript.TypeMainWeapon == "L96") {
			MainWeaponImage = L96Image;
		} else if (MultiPlayerScript.TypeMainWeapon == "UMP") {
			MainWeaponImage = UMPImage;
		} else if (MultiPlayerScript.TypeMainWeapon == "M249") {
			MainWeaponImage = M249Image;
		}
		if (MultiPlayerScript.TypeSubWeapon == "Glock") {
			SubWeaponImage = HandGunImage;
		} else if (MultiPlayerScript.TypeSubWeapon == "ColtPython") {
			SubWeaponImage = ColtPythonImage;
		} else if (MultiPlayerScript.TypeSubWeapon == "DesertEagle") {
			SubWeaponImage = DesertEagleImage;
		}
		if (MultiPlayerScript.TypeArmWeapon == "Nife") {
			ArmWeaponImage = NifeImage;
		} else if (MultiPlayerScript.TypeArmWeapon == "CombatKnife") {
			ArmWeaponImage = CombatKnifeImage;
		}
		if (MultiPlayerScript.TypeBonusWeapon == "Granade") {
			BonusWeaponImage = GranedeImage;
		}
	}

	public void SetMainWeaponImage(){
		// Removes only the first clone that still exists, in the order main, sub, arm, otherwise
		// bonus; with the expected call cycle, that is the icon for the slot just left.
		if (CloneMainWeaponImage) {
			Destroy (CloneMainWeaponImage);
		}else if(CloneSubWeaponImage){
			Destroy (CloneSubWeaponImage);
		}else if(CloneArmWeaponImage){
			Destroy (CloneArmWeaponImage);
		}else{
			Destroy (CloneBonusWeaponImage);
		}
		CloneMainWeaponImage = Instantiate (MainWeaponImage);
		CloneMainWeaponImage.transform.SetParent (transform, false);
	}

	public void SetSubWeaponImage(){
		CloneSubWeaponImage = Instantiate (SubWeaponImage);
		CloneSubWeaponImage.transform.SetParent (transform, false);
		// Destroys the main icon, which the cycle expects to be on screen before this call.
		Destroy (CloneMainWeaponImage);
	}

	public void SetArmWeaponImage(){
		CloneArmWeaponImage = Instantiate (ArmWeaponImage);
		CloneArmWeaponImage.transform.SetParent (transform, false);
		Destroy (CloneSubWeaponImage);
	}

	public void SetBonusWeaponImage(){
		CloneBonusWeaponImage = Instantiate (BonusWeaponImage);
		CloneBonusWeaponImage.transform.SetParent (transform, false);
		Destroy (CloneArmWeaponImage);
	}

}
