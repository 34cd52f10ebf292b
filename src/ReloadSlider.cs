using UnityEngine;
using UnityEngine.UI; //---UIのSliderを使う------
/// <summary>
/// Fills from 0 to time seconds, then destroys its own object.
/// </summary>
public class ReloadSlider : MonoBehaviour {
	Slider m_Slider;
	public float time;
	float nowTime;
	// Use this for initialization
	void Start () {
		m_Slider = this.GetComponent<Slider>();
		m_Slider.maxValue = time;
	}
	
	// Update is called once per frame
	void Update () {
		nowTime += Time.deltaTime;
		m_Slider.value = nowTime;
		if(nowTime >= time){
			Destroy(this.gameObject);
		}	
	}
}
