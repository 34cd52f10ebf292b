/*
 * Gives a networked player its visible weapon model and replaces it as the player moves through
 * main, sub, arm and bonus weapons. Each public SetXWeapon reads the type name from MultiPlayer
 * and sends an RPC to all clients, so every copy instantiates the same prefab as a child of this
 * object. Start sends the main weapon from the owner only. Each later RPC destroys the clone from
 * the step before it, so the calls are meant to run in the order main, sub, arm, bonus.
 */
using UnityEngine;

public class MultiHaveWeapon : Photon.MonoBehaviour {

	// instancing ăăăŞă˘ăżăďź
	public GameObject AK47;
	public GameObject M4A1;
	public GameObject L96;
	public GameObject UMP;
	public GameObject M249;
	public GameObject Glock;
	public GameObject ColtPython;
	public GameObject DesertEagle;
	public GameObject Nife;
	public GameObject CombatKnife;
	public GameObject Granede;
	
	/// <summary>
	/// The prefab chosen by the latest RPC of each kind; the Clone fields hold the live instances.
	/// </summary>
	GameObject MainWeapon;
	GameObject SubWeapon;
	GameObject ArmWeapon;
	GameObject BonusWeapon;

	GameObject CloneMainWeapon;
	GameObject CloneSubWeapon;
	GameObject CloneArmWeapon;
	GameObject CloneBonusWeapon;

	public GameObject Player;
	MultiPlayer MultiPlayerScript;

	// Use this for initialization
	void Start () {
		MultiPlayerScript=Player.GetComponent<MultiPlayer>();
		// Only the owner's copy has the weapon types set, so only it sends the first weapon.
		if(photonView.isMine) SetMainWeapon();

	}
	public void SetMainWeapon(){
		// The type goes over the network as a string, and each client maps it to its own prefab
		// field.
		photonView.RPC("SetMainWeaponRPC",PhotonTargets.All, MultiPlayerScript.TypeMainWeapon);
	}

	[PunRPC] void SetMainWeaponRPC (string ar_TypeMainWeapon) {

		// ćŽĺ¨ăŽćć­ŚĺจăŽĺ§ćă˘ăżă
		if(CloneMainWeapon){ Destroy(CloneMainWeapon); 
		}else if(CloneSubWeapon){ Destroy(CloneSubWeapon); 
		} else if(CloneArmWeapon){ Destroy(CloneArmWeapon); 
		}else{ Destroy(CloneBonusWeapon);
		}

		// é¸ćăăĺ°ćŚĺ¨,ä¸çŹ´čŹč¨ćŽĺ¨ă

		if(ar_TypeMainWeapon == "AK47") MainWeapon = AK47;
		else if(ar_TypeMainWeapon == "M4A1") MainWeapon = M4A1;
		else if(ar_TypeMainWeapon == "L96") MainWeapon = L96;
		else if(ar_TypeMainWeapon == "UMP") MainWeapon = UMP;
		else if(ar_TypeMainWeapon == "M249") MainWeapon = M249;

		// An unrecognized name keeps the prefab chosen before. Passing false to SetParent keeps
		// the prefab's local position and rotation relative to this object.
		CloneMainWeapon=Instantiate(MainWeapon);
		CloneMainWeapon.transform.SetParent(this.transform,false);
	}

	public void SetSubWeapon(){
		photonView.RPC("SetSubWeaponRPC",PhotonTargets.All, MultiPlayerScript.TypeSubWeapon);
	}

	[PunRPC] void SetSubWeaponRPC (string ar_TypeSubWeapon) {

		// é¸ćăăĺ°ćŚĺ¨,ä¸çŹ´čŹč¨ćŽĺ¨ă
		if(ar_TypeSubWeapon == "Glock") SubWeapon = Glock;
		else if(ar_TypeSubWeapon == "ColtPython") SubWeapon = ColtPython;
		else if(ar_TypeSubWeapon == "DesertEagle") SubWeapon = DesertEagle;

		// Removes the main weapon clone, since the sub weapon replaces it.
		CloneSubWeapon=Instantiate(SubWeapon);
		CloneSubWeapon.transform.SetParent(this.transform,false);
		Destroy(CloneMainWeapon);
	}

	public void SetArmWeapon(){
		photonView.RPC("SetArmWeaponRPC",PhotonTargets.All, MultiPlayerScript.TypeArmWeapon);
	}

	[PunRPC] void SetArmWeaponRPC (string ar_TypeArmWeapon) {
		
		// é¸ćăăĺ°ćŚĺ¨,ä¸çŹ´čŹč¨ćŽĺ¨ă
		if(ar_TypeArmWeapon == "Nife") ArmWeapon = Nife;
		else if(ar_TypeArmWeapon == "CombatKnife") ArmWeapon = CombatKnife;
		
		CloneArmWeapon=Instantiate(ArmWeapon);
		CloneArmWeapon.transform.SetParent(this.transform,false);
		// Removes the sub weapon clone, since the arm weapon replaces it.
		Destroy(CloneSubWeapon);
	}

	public void SetBonusWeapon(){
		photonView.RPC("SetBonusWeaponRPC",PhotonTargets.All, MultiPlayerScript.TypeBonusWeapon);
	}

	[PunRPC] void SetBonusWeaponRPC (string ar_TypeBonusWeapon) {
		
		// é¸ćăăĺ°ćŚĺ¨,ä¸çŹ´čŹč¨ćŽĺ¨ă
		if(ar_TypeBonusWeapon == "Granade") BonusWeapon = Granede;
		// Only the name "Granade" selects the Granede prefab; the arm weapon clone is removed
		// below.
		CloneBonusWeapon=Instantiate(BonusWeapon);
		CloneBonusWeapon.transform.SetParent(this.transform,false);
		Destroy(CloneArmWeapon);
	}
}
