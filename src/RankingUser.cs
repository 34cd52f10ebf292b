/*
 * Holds four public UI Text fields, with no logic of its own.
 */
using UnityEngine;
using UnityEngine.UI;

public class RankingUser : MonoBehaviour {

	public Text Rank;
	public Text UserName;
	public Text KillNum;
	public Text DeadNum;
}
