/*
 * Runs a frame-counted countdown on the Reload slider while offering main-weapon buttons. Progress
 * grows by 0.005 per frame, so it passes 1.0 after about 200 frames, roughly 3.3 seconds at 60
 * fps. Then GOD.ReloadGame runs, the weapon buttons return and the slider object is hidden.
 */
using UnityEngine;
using UnityEngine.UI;

public class Reload : MonoBehaviour {
    public GameObject GOD;
    public GameObject GameMain;
    public GameObject ReloadSlider;
    public GameObject WeaponSelectButton;
    Slider _slider;
    GOD GODScript;
    GameMain GameMainScript;
    float progress;

	// Use this for initialization
	void Start () {
        GameMainScript = GameMain.GetComponent<GameMain>();
        GODScript = GOD.GetComponent<GOD>();
        _slider = GameObject.Find("Reload").GetComponent<Slider>();
	}
	
	// Update is called once per frame
	void Update () {
        progress += 0.005f;
        if(progress > 1.0f){
            progress = 0.0f;
            GODScript.ReloadGame();
            WeaponSelectButton.SetActive(true);
            ReloadSlider.SetActive(false);
        }
        _slider.value = progress;
	}

    /// <summary>
    /// Each button writes a name that HaveWeapon.SelectWeapon matches, then hides the button panel
    /// until the next countdown ends.
    /// </summary>
    public void M4A1Button () {
        GameMainScript.TypeMainWeapon = "M4A1";
        WeaponSelectButton.SetActive(false);
    }

    public void AK47Button () {
        GameMainScript.TypeMainWeapon = "AK47";
        WeaponSelectButton.SetActive(false);
    }

    public void M249Button () {
        GameMainScript.TypeMainWeapon = "M249";
        WeaponSelectButton.SetActive(false);
    }

    public void UMPButton () {
        GameMainScript.TypeMainWeapon = "UMP";
        WeaponSelectButton.SetActive(false);
    }

    public void L96Button () {
        GameMainScript.TypeMainWeapon = "L96";
        WeaponSelectButton.SetActive(false);
    }
}
