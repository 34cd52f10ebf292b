using UnityEngine;
using UnityEngine.UI;

public class nowLoadingText : MonoBehaviour {

    private float nowTime = 0;
    private string period = string.Empty;
    public Text LoadingText;
    private int dotCount = 0;
	
	// Update is called once per frame
	void Update () {
        nowTime += Time.deltaTime;
        // Adds one dot per second: ".", "..", "...", then "" and repeat. dotCount reaches 3 on the
        // third dot, then wraps.
        if (nowTime > 1)
        {
            period = period + ".";
            if (dotCount == 3)
            {
                period = string.Empty;
                dotCount = -1;
            }
            nowTime = 0;
            LoadingText.text = "nowLoading" + period;
            dotCount += 1;
        }
	}
}
