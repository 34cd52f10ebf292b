/*
 * Shows up to eight icons per team and keeps a live member count for each. As members are lost or
 * added, it hides or shows the icon at the count's index. Start sets both counts to PlayerNum and
 * shows the first PlayerNum icons of each row. In PointM mode, a team whose count falls to zero
 * hands the win to the other team through GOD.
 */
using UnityEngine;

public class RemainPlayer : MonoBehaviour {
    public int PlayerNum;
    public GameObject A0;
    public GameObject A1;
    public GameObject A2;
    public GameObject A3;
    public GameObject A4;
    public GameObject A5;
    public GameObject A6;
    public GameObject A7;
    public GameObject B0;
    public GameObject B1;
    public GameObject B2;
    public GameObject B3;
    public GameObject B4;
    public GameObject B5;
    public GameObject B6;
    public GameObject B7;
    public GameObject GOD;
    int i;
    int TeamA;
    int TeamB;
    GOD GODscript;
    public string GameMode;

    // Use this for initialization
    void Start () {
        GODscript = GOD.GetComponent<GOD>();
        TeamA = PlayerNum;
        TeamB = PlayerNum;
        SetPeople();
    }

    /// <summary>
    /// PlayerNum 3 shows A0 to A2 and B0 to B2; values above 8 show all eight, and 0 or less show
    /// none. This method only switches icons on, never off.
    /// </summary>
    public void SetPeople () {
        // The counts are reset only in PointM; in any other mode a repeat call keeps the current
        // counts.
        if(GameMode == "PointM")
        {
            TeamA = PlayerNum;
            TeamB = PlayerNum;
        }
        if(PlayerNum-1 >= 0){
            A0.SetActive(true);
            B0.SetActive(true);
        }
        if(PlayerNum-1 >= 1){
            A1.SetActive(true);
            B1.SetActive(true);
        }
        if(PlayerNum-1 >= 2){
            A2.SetActive(true);
            B2.SetActive(true);
        }
        if(PlayerNum-1 >= 3){
            A3.SetActive(true);
            B3.SetActive(true);
        }
        if(PlayerNum-1 >= 4){
            A4.SetActive(true);
            B4.SetActive(true);
        }
        if(PlayerNum-1 >= 5){
            A5.SetActive(true);
            B5.SetActive(true);
        }
        if(PlayerNum-1 >= 6){
            A6.SetActive(true);
            B6.SetActive(true);
        }
        if(PlayerNum-1 >= 7){
            A7.SetActive(true);
            B7.SetActive(true);
        }
    }

    /// <summary>
    /// Hides the icon at the new count, so icons vanish from the top: a count of 3 becomes 2 and
    /// hides A2. A count pushed below 0 matches no icon.
    /// </summary>
    public void lostTeamA(){
        TeamA -= 1;
        if(TeamA == 0){
            if(GameMode == "PointM"){
                // Outside PointM, reaching zero only hides A0.
                GODscript.TeamBWIN();
            }
            A0.SetActive(false);
        }
        if(TeamA == 1){
            A1.SetActive(false);
        }
        if(TeamA == 2){
            A2.SetActive(false);
        }
        if(TeamA == 3){
            A3.SetActive(false);
        }
        if(TeamA == 4){
            A4.SetActive(false);
        }
        if(TeamA == 5){
            A5.SetActive(false);
        }
        if(TeamA == 6){
            A6.SetActive(false);
        }
        if(TeamA == 7){
            A7.SetActive(false);
        }
    }

    /// <summary>
    /// Mirrors lostTeamA for the B row; at zero in PointM, team A wins.
    /// </summary>
    public void lostTeamB(){
        TeamB -= 1;
        if(TeamB == 0){
            if(GameMode == "PointM"){
                GODscript.TeamAWIN();
            }
            B0.SetActive(false);
        }
        if(TeamB == 1){
            B1.SetActive(false);
        }
        if(TeamB == 2){
            B2.SetActive(false);
        }
        if(TeamB == 3){
            B3.SetActive(false);
        }
        if(TeamB == 4){
            B4.SetActive(false);
        }
        if(TeamB == 5){
            B5.SetActive(false);
        }
        if(TeamB == 6){
            B6.SetActive(false);
        }
        if(TeamB == 7){
            B7.SetActive(false);
        }
    }

    /// <summary>
    /// Shows the icon at the current count before incrementing, so 2 shows A2 and becomes 3. A
    /// count of 8 or more still increments but shows nothing.
    /// </summary>
    public void PlusTeamA(){
        if(TeamA == 0){
            A0.SetActive(true);
        }
        if(TeamA == 1){
            A1.SetActive(true);
        }
        if(TeamA == 2){
            A2.SetActive(true);
        }
        if(TeamA == 3){
            A3.SetActive(true);
        }
        if(TeamA == 4){
            A4.SetActive(true);
        }
        if(TeamA == 5){
            A5.SetActive(true);
        }
        if(TeamA == 6){
            A6.SetActive(true);
        }
        if(TeamA == 7){
            A7.SetActive(true);
        }
        TeamA += 1;
    }

    public void PlusTeamB(){
        if(TeamB == 0){
            B0.SetActive(true);
        }
        if(TeamB == 1){
            B1.SetActive(true);
        }
        if(TeamB == 2){
            B2.SetActive(true);
        }
        if(TeamB == 3){
            B3.SetActive(true);
        }
        if(TeamB == 4){
            B4.SetActive(true);
        }
        if(TeamB == 5){
            B5.SetActive(true);
        }
        if(TeamB == 6){
            B6.SetActive(true);
        }
        if(TeamB == 7){
            B7.SetActive(true);
        }
        TeamB += 1;
    }
}
