using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Round-end screen. The slider fills from 0 to 1, then hides the labels and resets the game.
/// </summary>
public class MultiReload : Photon.MonoBehaviour {

	public MultiGameData GameMainScript;

	public Slider _slider;


	public GameObject TeamAWinLabel;
	public GameObject TeamBWinLabel;
	public GameObject DrawLabel;

	public GameObject DeadUI;
	public GameObject GameUI;

	public bool TimeUpFlag = false;

	private int TeamA;
	private int TeamB;

	private string GameRule;

	private float plusTime;

	private Room room;

	private float progress = 0;

	// Use this for initialization
	void Start () {
		room = PhotonNetwork.room;
		GameRule = (string)room.customProperties ["GameRule"];


		if (GameRule == "ZombieS") {
			// progress grows by a fixed step each frame, so the length depends on frame rate. At 30
			// fps, a step of 0.005 fills in 200 frames (about 6.7 s) and a step of 0.0025 in about
			// 13.3 s.
			plusTime = 0.0025f;
		}else{
			plusTime = 0.005f;
		}

	}

	void Update () {

		// progress is zero only on the first frame after activation, so the winner is judged once
		// per showing.
		if (progress == 0 && GameRule != "ZombieS") {
			JudgeWin ();
		}

		progress += plusTime;

		if (progress > 1) {
			progress = 0;

			TeamAWinLabel.SetActive (false);
			TeamBWinLabel.SetActive (false);
			DrawLabel.SetActive (false);

			DeadUI.SetActive (false);

			// && binds before ||. DeathM without time-up, or ZombieS, resets on this client only;
			// otherwise the master client resets everyone.
			if(GameRule == "DeathM" && TimeUpFlag == false || GameRule == "ZombieS"){
				ResetGameRPC();
			}else{
				if (PhotonNetwork.isMasterClient) {
					photonView.RPC ("ResetGameRPC" , PhotonTargets.All);
				}
			}

			// Deactivating stops Update. A later activation starts again from progress 0.
			gameObject.SetActive(false);
		}

		_slider.value = progress;
	}


	private void JudgeWin(){
		print ("Judgea");
		if (GameRule == "DeathM") {
			if (TimeUpFlag) {
				TeamA = (int)room.customProperties ["TeamAPoint"];
				TeamB = (int)room.customProperties ["TeamBPoint"];
			} else {
				return;
			}
		} else {
			// Rules other than DeathM compare the TeamA/TeamB properties, not the point keys.
			TeamA = (int)room.customProperties ["TeamA"];
			TeamB = (int)room.customProperties ["TeamB"];
		}

		if (TeamA > TeamB) {
			
			TeamAWinLabel.SetActive (true);
		} else if (TeamB > TeamA) {
			TeamBWinLabel.SetActive (true);
		} else {
			DrawLabel.SetActive (true);
		}
	}

	[PunRPC]
	private void ResetGameRPC(){
		GameMainScript.TimeUpFlag = TimeUpFlag;
		GameMainScript.ResetGame ();
	}




}
