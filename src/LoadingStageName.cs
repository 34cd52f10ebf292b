/*
 * Reads the current Photon room's StageName custom property and writes it to this object's Text.
 * It then activates the matching stage object; any name other than the first four activates
 * LostHospital.
 */
using UnityEngine;
using UnityEngine.UI;
public class LoadingStageName : Photon.MonoBehaviour {
	Room room;
	string StageName;
	public GameObject StoneSquare;
	public GameObject Restaurant;
	public GameObject Picnic;
	public GameObject Laboratory;
	public GameObject LostHospital;
	
	// Use this for initialization
	void Start () {

		
		room = PhotonNetwork.room;
		
		StageName = (string)room.customProperties["StageName"];	
		GetComponent<Text>().text = StageName;
		
		if(StageName == "StoneSquare"){
			StoneSquare.SetActive(true);
		}else if(StageName == "Restaurant"){
			Restaurant.SetActive(true);
		}else if(StageName == "Picnic"){
			Picnic.SetActive(true);
		}else if(StageName == "Laboratory"){
			Laboratory.SetActive(true);
		}else{
		LostHospital.SetActive(true);
		}
	}
}
