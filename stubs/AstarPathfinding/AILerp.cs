// Stand-in for the A* Pathfinding Project: AILerp walks straight toward its target at speed,
// turning to face it when enableRotation is on; AstarPath.Scan only logs the rescan.
using UnityEngine;

public class AILerp : MonoBehaviour
{
	public Transform target;
	public float speed = 3;
	public bool canSearch = true;
	public bool enableRotation = true;

	void Update()
	{
		if (!target || !canSearch) return;
		Vector2 to = target.position - transform.position;
		float step = speed * Time.deltaTime;
		transform.position = to.magnitude <= step ? target.position : transform.position + (Vector3)(to.normalized * step);
		if (enableRotation && to.magnitude > 0.01f)
			transform.localEulerAngles = new Vector3(0, 0, -Mathf.Atan2(to.x, to.y) * Mathf.Rad2Deg);
	}
}

public class AstarPath : MonoBehaviour
{
	public static AstarPath active;
	void Awake() { active = this; }
	public void Scan() { Debug.Log("AstarPath: graph rescanned"); }
}
