/*
 * Counts down the match length, taking the room property "HowGame" as minutes, and shows it as
 * mm:ss. The master client broadcasts the remaining seconds so all clients agree. When the count
 * reaches zero, it switches on the reload object once and sets that object's time-up flag.
 */
using UnityEngine;
using UnityEngine.UI;

public class MultiTimer : Photon.MonoBehaviour {

	private float time ;
	public Text Timer;
	private int SecondTrigger = 1;
	private int Minute;
	private int Second;
	private int GoalMinute;
	private int NowSeconds;
	private int SyncCount;
	private string outputMinute;
	private string outputSecond;
	private int SyncTime = 10;
	private Room room;

	public GameObject Reload;
	private MultiReload ReloadScript;
	private bool Judge = true;

	void Start () {
		room = PhotonNetwork.room;
		GoalMinute = (int)room.customProperties ["HowGame"];
		NowSeconds = GoalMinute * 60;
	}

	void Update () {
		time += Time.deltaTime;
		// At most one second comes off per frame. The first tick comes once elapsed time reaches 2
		// seconds, because the truncated time must exceed SecondTrigger.
		if ((int) time > SecondTrigger && NowSeconds != 0) {
			NowSeconds --;
			SecondTrigger ++;
		} 
		// SyncCount is incremented after each send, which shifts the modulus so the same whole
		// second does not fire an RPC on every frame.
		if ((((int)time + SyncCount) % SyncTime) == 0 && PhotonNetwork.isMasterClient) {
			// With SyncTime 10, sends happen at roughly 0, 9, 18 and 27 seconds, since each send
			// adds 1 to the offset.
			SyncCount++;
			photonView.RPC("SyncTimer",PhotonTargets.All,NowSeconds);
		}
		outputMinute = (NowSeconds / 60).ToString ("00");
		outputSecond = (NowSeconds % 60).ToString ("00");
		Timer.text = outputMinute + ":" + outputSecond;
		if(NowSeconds <= 0 && Judge){
			Judge = false;
			this.Reload.SetActive(true);
			ReloadScript = this.Reload.GetComponent<MultiReload>();
			ReloadScript.TimeUpFlag = true;
		} 
	}

	[PunRPC]
	void SyncTimer(int ar_NowSecond){
		NowSeconds = ar_NowSecond;
	}
}
