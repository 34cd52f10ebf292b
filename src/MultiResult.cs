/*
 * Builds the end-of-match ranking from every object tagged "LobbyPlayer" and adds one row per
 * player in descending order of kills. It also credits the local player's experience and coins in
 * PlayerPrefs. Seven seconds later the master client tells all clients, by RPC, to load the next
 * scene, chosen by the room's "offlineMode" property.
 */
using UnityEngine;
using UnityEngine.UI;

public class MultiResult : Photon.MonoBehaviour {

	private LobbyPlayer LobbyPlayerScript;
	/// <summary>
	/// Parallel arrays indexed by the order in which the tagged objects were found; they hold at
	/// most 16 players.
	/// </summary>
	private string[] PlayerName = new string[16];
	private string[] PlayerTeam = new string[16];
	private int[] KillScore = new int[16];
	private int[] DeadScore = new int[16];
	public GameObject RankingContent;
	public GameObject RankInUser;
	private int PlayerNum;
	private int i;
	private int key;
	private int MyCoin;
	private int MyExperience;

	void Start () {
		Admob.ShowAd ();
		GameObject[] tagObjects = GameObject.FindGameObjectsWithTag ("LobbyPlayer");
		foreach(GameObject obj in tagObjects){
			LobbyPlayerScript = obj.GetComponent<LobbyPlayer>();
			PlayerName[i] = LobbyPlayerScript.PlayerName;
			PlayerTeam[i] = LobbyPlayerScript.MyTeam;
			KillScore[i] = LobbyPlayerScript.KillCount;
			DeadScore[i] = LobbyPlayerScript.DeadCount;
			i++;
		}
		PlayerNum = i;
		i = 0;
		while (i < PlayerNum) {
			// Picks the current highest kill count. Its score is set to -1 below so the next pass
			// finds the next-highest, which gives a descending order. Ties go to the lowest index.
			key = getMaxKey(KillScore);
            GameObject newObj = Instantiate (RankInUser);
			RankingUser rankingUserScript = newObj.GetComponent<RankingUser>();
			rankingUserScript.Rank.text = (i+1)+"";
			rankingUserScript.UserName.text = PlayerName[key];
			if(PlayerName[key] == PhotonNetwork.playerName){
				MyExperience = PlayerPrefs.GetInt("Experience");
				// key is the player's index in collection order, not the rank. Example: 3 kills at
				// index 1 with 4 players gives (6/2)*4*4 = 48, so 148 experience and 48/2+50 = 74
				// coins, all with integer division.
				MyExperience += ((KillScore[key] * 2) / (key+1)) * PlayerNum * PlayerNum + 100;
				MyCoin = PlayerPrefs.GetInt("Coin");
				MyCoin += (((KillScore[key] * 2) / (key+1)) * PlayerNum * PlayerNum) / 2 + 50;
				PlayerPrefs.SetInt("Experience",MyExperience);
				PlayerPrefs.SetInt("Coin",MyCoin);
				PlayerPrefs.Save();
				PhotonNetwork.Destroy(GameObject.Find(PhotonNetwork.playerName));
			}
			rankingUserScript.KillNum.text = KillScore[key]+"";
			rankingUserScript.DeadNum.text = DeadScore[key]+"";
			if(PlayerTeam[key] == "TeamA"){
				newObj.GetComponent<Image>().color = Color.blue;
			}else{
				newObj.GetComponent<Image>().color = Color.red;
			}
            newObj.transform.SetParent (RankingContent.transform, false);
			// Below any real score, so later max searches pass over a player already ranked. The
			// kill text has already been written above.
			KillScore[key] = -1;
			i++;
		}
		Invoke ("SetLobby", 7.0f);
	}

	private void SetLobby(){
		if (PhotonNetwork.isMasterClient) {
			photonView.RPC("GoLobby", PhotonTargets.All);
		}
	}

	[PunRPC]
	void GoLobby(){
		// The room property is read as an int; a value of 1 sends everyone to the single-player
		// scene instead of the lobby.
		if ((int)PhotonNetwork.room.customProperties ["offlineMode"] == 1) {
			PhotonNetwork.LoadLevel ("SingleScene");
		} else {
			PhotonNetwork.LoadLevel ("Lobby");
		}
	}

	/// <summary>
	/// Scans only the first PlayerNum entries; with a PlayerNum of 1 it returns 0 without comparing
	/// anything.
	/// </summary>
	int getMaxKey(int[] ar_Array){
		int Max;
		int MaxKey = 0;
		Max = ar_Array[0];
		for (int i = 1; i < PlayerNum; i ++){
			if(Max < ar_Array[i]){
				Max = ar_Array[i];
				MaxKey = i;
			}
		}
		return MaxKey;
	} 
}
