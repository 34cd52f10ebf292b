/*
 * Seven seconds after start, lowers the sprite alpha by 0.02 each frame, then destroys obj once
 * alpha drops below 0.01, about 50 frames later.
 */
using UnityEngine;

public class DeathBody : MonoBehaviour {
    bool DeathFlag = false;
    public GameObject obj;
    float changeAlpha = 1;
	// Use this for initialization
	void Start () {
        Invoke("Flag", 7f);
	}
	
	// Update is called once per frame
	void Update () {
        if (DeathFlag)
        {
            GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, changeAlpha);
            changeAlpha -= 0.02f;
        }
        if(changeAlpha < 0.01f)
        {
            Destroy(obj);
        }
	}

    void Flag()
    {
        DeathFlag = true;
    }
}
