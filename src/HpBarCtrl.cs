/*
 * Keeps the player's health and mirrors it on the HpBar slider and a text label after every hit.
 * At zero or below it plays the death animation through GameMain and reports the death to GOD by
 * team tag. It also shows ads, switches on the death camera, leaves a corpse, opens the reload
 * screen in DeathM mode and disables GameMainObj.
 */
using UnityEngine;
using UnityEngine.UI;

public class HpBarCtrl : MonoBehaviour {
    public GameObject GOD;
    public float plHP = 100;
    public GameObject Reload;
    public Text HpText;
    public string GameMode;
    string User;
    public GameObject DeadBody;
    GameObject DeadBodyObj;
    public GameObject DeadCamera;
    public GameObject GameMainObj;
    Slider _slider;
    GOD GODscript;
    Rigidbody2D m_Rigidbody2D;
    GameMain GameMainScript;
    
    // Use this for initialization
    void Start () {
        GODscript = GOD.GetComponent<GOD>();
        GameMainScript = GameMainObj.GetComponent<GameMain>();
        m_Rigidbody2D = GetComponent<Rigidbody2D>();
        _slider = GameObject.Find("HpBar").GetComponent<Slider>();
        _slider.value = plHP;
        // The label shows the value followed by a space, for example "100 ".
        HpText.text = plHP + " ";
    }

    public void Damage(float damage){
        plHP -= damage;
        // Each hit stops the body in place until something sets its velocity again.
        m_Rigidbody2D.velocity = new Vector2(0.0f, 0.0f);
        _slider.value = plHP;
        HpText.text = plHP + " ";
        if(plHP <= 0){
            GameMainScript.SetDeathAnim();
            if(tag == "TeamA"){
                GODscript.TeamADEAD("pl");
            }else{
                GODscript.TeamBDEAD("pl");
            }
            Admob.ShowAd();
            AdmobBottom.ShowAd();
            DeadCamera.SetActive(true);
            DeadBodyObj = Instantiate(DeadBody);
            DeadBodyObj.transform.position = transform.position;
            DeadBodyObj.transform.rotation = transform.rotation;
            if(GameMode == "DeathM"){
                Reload.SetActive(true);
            }
            GameMainObj.SetActive(false);
        }
    }

    public void CatchUserInfomation(string ar_User){
        User = ar_User;
    }

    public void GameMainReload() {
        GameMainScript.ReloadBullets();
    }
}
