/*
 * Runs one match around the player: Start builds the stage chosen by StageNum and zeroes the
 * counters, a team button tags the player and spawns both teams' bots, and death, win and time-up
 * calls then move points and remaining counts. In "PointM" each round ends in a win, and
 * ReloadGame rebuilds all bots until a team's points reach RuleNum; in "DeathM" dead bots respawn
 * after a delay and TimeUP freezes the score. The counters are static, so the static getters still
 * return them after the scene changes.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class GOD : MonoBehaviour {

	public GameObject Stage0;
	public GameObject Stage1;
	public GameObject Stage2;
	public GameObject Stage3;
	public GameObject GameMain;
	public GameObject Player;
	public GameObject Camera;//カメラ

	public GameObject GameModeUI;
	public GameObject GameModeUIPoint;
	public GameObject GameModeUITimer;

	public GameObject TeamABot;
	public GameObject TeamBBot;
	public GameObject TeamSelect;
	public GameObject RemainPlayer;
	public GameObject DeadCamera;
	public GameObject TeamAWinLabel;
	public GameObject TeamBWinLabel;
	public GameObject DrawLabel;

	public GameObject Reload;

	public GameObject FinishDeathM;

	public Text TeamAPoint;
	public Text TeamBPoint;

	/// <summary>
	/// Zeroed in Start and raised only by TeamAPointPlus and TeamBPointPlus.
	/// </summary>
	static int TeamAPointNum = 0;
	static int TeamBPointNum = 0;
	public int PlayerNum;
	int i;

	public GameObject FinishUI;
	public GameObject KillLabel;
	static int PlayerKillCount;
	static int PlayerDeadCount;

	public string GameMode;
	public int RuleNum = 0;

	string WinTeam;
	/// <summary>
	/// TimeUP clears this, after which both point methods ignore every call.
	/// </summary>
	bool TimeJudge = true;

	public int StageNum;
	GameObject BotA;
	GameObject BotB;
	GameObject Stage;

	//script
	PlayerControll PlScript;
	HpBarCtrl PlHpScript;
	RemainPlayer RemainScript;
	GameMain GameMainScript;

	void Start(){
		RemainScript = RemainPlayer.GetComponent<RemainPlayer>();
		PlScript = Player.GetComponent<PlayerControll>();
		PlHpScript = Player.GetComponent<HpBarCtrl> ();
		GameMainScript = GameMain.GetComponent<GameMain>();

		// With vSync on, Unity ignores targetFrameRate.
		QualitySettings.vSyncCount = 0;
		Application.targetFrameRate = 30;

		SetStage();
		TeamAPointNum = 0;
		TeamBPointNum = 0;
		PlayerKillCount = 0;
		PlayerDeadCount = 0;

		AdmobBottom.HideAd();
	}

	/// <summary>
	/// StageNum 0, 1 and 2 pick their own prefab; any other value falls through to Stage3.
	/// </summary>
	public void SetStage(){
		if(StageNum == 0){
			Stage = Instantiate(Stage0);
		}else if(StageNum == 1){
			Stage = Instantiate(Stage1);
		}else if(StageNum == 2){
			Stage = Instantiate(Stage2);
		}else{
			Stage = Instantiate (Stage3);
		}
	}
		
	public void SelectTeamA(){
		Player.tag = "TeamA";
		Player.layer = LayerMask.NameToLayer("TeamA");
		GameMainScript.Myteam = "TeamA";
		GameMainScript.targetTeam = "TeamB";
		GameMain.SetActive(true);
		Camera.SetActive(false);
		TeamSelect.SetActive(false);
		CreateBot("TeamA");
		GameModeSelect();
	}

	public void SelectTeamB(){
		Player.tag = "TeamB";
		Player.layer = LayerMask.NameToLayer("TeamB");
		GameMainScript.Myteam = "TeamB";
		GameMainScript.targetTeam = "TeamA";

		GameMain.SetActive(true);
		Camera.SetActive(false);
		TeamSelect.SetActive(false);
		CreateBot("TeamB");
		GameModeSelect();
	}

	public void DestroyBOT(){
		// Indices up to PlayerNum - 1, the highest that CreateBot gives the full team.
		for(i = 0; i < PlayerNum; i++){
			if(GameObject.Find("BotA" + i)){
				Destroy(GameObject.Find("BotA" + i));
			}
			if(GameObject.Find("BotB" + i)){
				Destroy(GameObject.Find("BotB" + i));
			}
		}
	}
		

	public void GameModeSelect(){
		if(GameMode == "PointM"){
			GameModeUI.SetActive(true);
			GameModeUIPoint.SetActive(true);
		}else if(GameMode == "DeathM"){
			GameModeUI.SetActive(true);
			GameModeUITimer.SetActive(true);
		}
	}

	public void ReloadGame(){
		Admob.HideAd();
		AdmobBottom.HideAd();
		if(GameMode == "PointM"){
			// Points rise one at a time, so this exact match passes: with RuleNum 3 it passes at
			// the reload after a team's third point. LoadLevel takes effect later, so the rest of
			// this method still runs.
			if(TeamAPointNum == RuleNum || TeamBPointNum == RuleNum){
				Application.LoadLevel("Result");
			}
			DestroyBOT();
			RemainScript.SetPeople();
			// Player.tag, set at team selection, picks the team that is left one bot short.
			CreateBot(Player.tag);
			TeamAWinLabel.SetActive(false);
			TeamBWinLabel.SetActive(false);
		}else if(GameMode == "DeathM"){
			// DeathM keeps the bots: only the player returns to slot 7, which CreateBot leaves
			// free of bots, and is added back to its team's remaining count.
			if(Player.tag == "TeamA"){
				Vector2 Respawn = GameObject.Find("A (7)").transform.position;
				Player.transform.position = Respawn;
				RemainScript.PlusTeamA(); 
			}else{
				Vector2 Respawn = GameObject.Find("B (7)").transform.position;
				Player.transform.position = Respawn;
				RemainScript.PlusTeamB();
			}
		}
		GameMain.SetActive(true);
		DeadCamera.SetActive(false);
		// Counts one player death on every call, whichever mode is running.
		PlayerDeadCount++;
		PlHpScript.plHP = 100;
		GameMainScript.ReloadGame();
	}


	//ここからBOT生成
	public void CreateBot(string plTeam){//Botを生成する
		// The -1 trims the player's team by one bot. With PlayerNum 8 and "TeamA", BotA0 to BotA6
		// fill "A (0)" to "A (6)", the player takes "A (7)", and BotB0 to BotB7 fill all eight B
		// slots. Any other plTeam leaves both teams full and the player unmoved.
		int PlateA = 0;
		int PlateB = 0;

		if(plTeam == "TeamA"){
			PlateA = -1;
			Vector2 Position = GameObject.Find("A (7)").transform.position;
			Player.transform.position = Position;
		}else if(plTeam == "TeamB"){
			PlateB = -1;
			Vector2 Position = GameObject.Find("B (7)").transform.position;
			Player.transform.position = Position;
		}


		for(i = 0; i < PlayerNum + PlateA; i++){
			BotA = Instantiate (TeamABot);
			Vector2 Respawn = GameObject.Find("A (" + i + ")").transform.position;
			BotA.transform.position = Respawn;
			BotA.name = "BotA" + i;
		}

		for(i = 0; i < PlayerNum + PlateB; i++){
			BotB = Instantiate (TeamBBot);
			Vector2 Respawn = GameObject.Find("B (" + i + ")").transform.position;
			BotB.transform.position = Respawn;
			BotB.name = "BotB" + i;
		}
	}

	/// <summary>
	/// WaitForSeconds uses scaled time, so after TimeUP halves timeScale this respawn takes 14 real
	/// seconds.
	/// </summary>
	IEnumerator GenerateBotA(int num){
		yield return new WaitForSeconds (7);
		BotA = Instantiate (TeamABot);
		Vector2 Respawn = GameObject.Find("A (" + num + ")").transform.position;
		BotA.transform.position = Respawn;
		BotA.name = "BotA" + num;
		RemainScript.PlusTeamA(); 
	}

	IEnumerator GenerateBotB(int num){
		yield return new WaitForSeconds (7);
		BotB = Instantiate (TeamBBot);
		Vector2 Respawn = GameObject.Find("B (" + num + ")").transform.position;
		BotB.transform.position = Respawn;
		BotB.name = "BotB" + num;
		RemainScript.PlusTeamB(); 
	}


	//味方や敵の死亡・勝利
	public void TeamADEAD(string Type){
		if(GameMode == "DeathM"){
			if(Type == "Bot"){
				// Integer Range excludes 7, so respawns use slots 0 to 6 and never the player's
				// slot.
				int RandomNum = Random.Range (0,7);
				StartCoroutine("GenerateBotA", RandomNum);//敵を生成する
			}
			// In DeathM any TeamA death, bot or not, scores for TeamB; only bots are respawned
			// here.
			TeamBPointPlus();
		}
		RemainScript.lostTeamA(); //味方死亡
	}

	public void TeamBDEAD(string Type){
		if(GameMode == "DeathM"){
			if(Type == "Bot"){
				int RandomNum = Random.Range (0,7);
				StartCoroutine("GenerateBotB", RandomNum);//敵を生成する
			}
			TeamAPointPlus();
		}
		RemainScript.lostTeamB();//敵死亡
	}

	/// <summary>
	/// This is the only way points rise in PointM, since TeamADEAD scores only in DeathM.
	/// </summary>
	public void TeamAWIN(){
		TeamAWinLabel.SetActive(true);
		Reload.SetActive(true);
		WinTeam = "TeamA";
		TeamAPointPlus();
	}

	public void TeamBWIN(){
		TeamBWinLabel.SetActive(true);
		Reload.SetActive(true);
		WinTeam = "TeamB";
		TeamBPointPlus();
	}

	//チームの得点を増やす
	public void TeamAPointPlus(){
		if(TimeJudge == true){
			TeamAPointNum++;
			TeamAPoint.text = TeamAPointNum + " ";
		}
	}

	public void TeamBPointPlus(){
		if(TimeJudge == true){
			TeamBPointNum++;
			TeamBPoint.text = TeamBPointNum + " ";
		}
	}

	//終了の判定
	public void TimeUP(){
		Time.timeScale = 0.5f;
		TimeJudge = false;

		// A tie, 0 to 0 included, shows the draw label.
		if(TeamBPointNum < TeamAPointNum){
			TeamAWinLabel.SetActive(true);
		}else if(TeamAPointNum < TeamBPointNum){
			TeamBWinLabel.SetActive(true);
		}else{
			DrawLabel.SetActive(true);
		}
		FinishDeathM.SetActive(true);
	}
		
	public void PlayerKillBot(){
		GameObject instance = Instantiate(KillLabel);
		// Passing false keeps the label's prefab local placement under FinishUI.
		instance.transform.SetParent (FinishUI.transform, false);
		PlayerKillCount++;
	}

	//最終結果で必要な戦績
	public static int getTeamANum(){
		return TeamAPointNum;	
	}

	public static int getTeamBNum(){
		return TeamBPointNum;	
	}

	public static int getPlayerKillNum(){
		return PlayerKillCount;
	}

	public static int getPlayerDeadNum(){
		return PlayerDeadCount;
	}
					
					
}
