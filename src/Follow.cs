using UnityEngine;

/// <summary>
/// Player camera. MultiPlayer hands it the local player as objTarget, and it keeps that object in
/// view at offset.
/// </summary>
public class Follow : MonoBehaviour {
	public GameObject objTarget;
	public Vector3 offset;

	// Update is called once per frame
	void Update () {
		if (objTarget) {
			transform.position = objTarget.transform.position + offset;
		}
	}
}
