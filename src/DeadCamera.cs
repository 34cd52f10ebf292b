using UnityEngine;

public class DeadCamera : MonoBehaviour {
    public GameObject TargetObj;
    public Vector3 offset;
    GameObject temp;
	public bool SelectedTeamA;
    GameObject[] TeamAtagObjs;
    GameObject[] TeamBtagObjs;
    int i = 0;
	// Use this for initialization
	void Start () {
        SearchBot();
    }

	// Update is called once per frame
	void Update () {
        if(TargetObj)
        {
            Vector3 TargetObjPosition = TargetObj.transform.localPosition;
            // Moves a twentieth of the remaining gap each frame, so the camera eases in: a 10 unit
            // gap closes by 0.5 on the first frame.
            Vector3 BetweenPosition = (TargetObjPosition + offset - transform.position)/20;
            transform.localPosition += BetweenPosition;
        }
    }
	
	/// <summary>
	/// Refreshes the team lists whenever the team choice arrives.
	/// </summary>
	void SelectedTeamAFunc(bool result){
		SelectedTeamA = result;
        SearchBot();
    }

    public void ChangeTarget()
    {

        if (SelectedTeamA)
        {
            // Shows the current entry, then advances. The index wraps to 0 at the end of the list
            // or when the next entry has been destroyed, because the arrays are not refreshed
            // here.
            TargetObj = TeamAtagObjs[i];
            i++;
            if (i >= TeamAtagObjs.Length || !TeamAtagObjs[i])
            {
                i = 0;
            }
        }
        else
        {
            TargetObj = TeamBtagObjs[i];
            i++;
            if (i >= TeamBtagObjs.Length || !TeamBtagObjs[i])
            {
                i = 0;
            }
        }
    }

    public void SearchBot()
    {
        // Captures the tagged objects at call time. Later spawns appear only after another call.
        // The index starts over with the new lists.
        i = 0;
        TeamAtagObjs = GameObject.FindGameObjectsWithTag("TeamA");
        TeamBtagObjs = GameObject.FindGameObjectsWithTag("TeamB");
    }
}
