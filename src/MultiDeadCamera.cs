using UnityEngine;

public class MultiDeadCamera : MonoBehaviour {
	public GameObject TargetObj;
	public Vector3 offset;
	public GameObject GameMain;
	GameObject[] tagobjsA;
	GameObject[] tagobjsB;
	int i;
	int MaxPlA;
	int MaxPlB;
	bool TargetIsTeamA;
	// Use this for initialization
	void Start () {
		// Team lists are taken once. Later arrivals are never added, and destroyed ones leave
		// empty entries that Update skips.
		SearchBot();//最初だけ検索
		ChangeTarget();
	}
	
	// Update is called once per frame
	void Update () {
			if (TargetObj) {
			Vector3 pos = TargetObj.transform.localPosition;
			// Each frame it moves 1/20 of the remaining gap, so a 10-unit gap closes 0.5 units.
			Vector3 delta = (pos + offset - this.transform.position)/20;
			this.transform.localPosition += delta;
			}
	}
	public void SearchBot(){
		//---チームAの最大人数検索---
		tagobjsA = GameObject.FindGameObjectsWithTag("TeamA") ;
		//---チームBの最大人数検索---
		tagobjsB = GameObject.FindGameObjectsWithTag("TeamB") ;
		// These counts equal the array lengths.
		foreach(GameObject j in tagobjsA){
			MaxPlA ++;
		}
		foreach(GameObject j in tagobjsB){
			MaxPlB ++;
		}
		
		//---チームAの最大人数が1人以上であればTargetIsTeamAにする---
		if(MaxPlA > 0){
			TargetIsTeamA = true;
		}else{
			TargetIsTeamA = false;
		}
	}
	/// <summary>
	/// Cycles through every TeamA object, then every TeamB object, then back. i resets after the
	/// last of each team. A team with nobody in it is passed over.
	/// </summary>
	public void ChangeTarget() {
		if(TargetIsTeamA){
		TargetObj = tagobjsA [i];
			if(MaxPlA == i+1){
				TargetIsTeamA = MaxPlB == 0;
				i=0;//すべての人を見たのでリセット
				return;
			}
		}else{
			if(MaxPlB == 0) return;
			TargetObj = tagobjsB [i];
			if(MaxPlB == i+1){
				TargetIsTeamA = MaxPlA > 0;
				i=0;//すべての人を見たのでリセット
				return;
			}
		}
		i++;//次に見る人のカウントを1プラス
	}
}
