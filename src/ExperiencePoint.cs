/*
 * Restores the player's level and experience from PlayerPrefs and shows them on a label and a
 * slider. It then adds experience frame by frame, levelling up with a sound, and saves the total
 * once the target is reached.
 */
using UnityEngine;
using UnityEngine.UI;
public class ExperiencePoint : MonoBehaviour {
	public Text LvLabel;
	public Slider ExperienceBar;
	public AudioClip LevelUpSe;
	
	int Experience;
	int Level = 1;
	int FullExperience;
	int TargetExperience;
	
	bool GettingExperience;

	// Use this for initialization
	void Start () {
		Invoke("SetStart",0.1f);
		
	}
	void SetStart(){
		Level = PlayerPrefs.GetInt("LV") + 1;
		Experience = PlayerPrefs.GetInt("Experience");
		// Each level needs Level*Level*50 points. For example, Level 1 with 250 stored drops to
		// 200 at Level 2 and stops there, because the test is strict and 200 is not above 200.
		while(Experience > Level * Level * 50 ){
			Experience -= Level * Level * 50;
			Level++;
		}
		LvLabel.text = "" + Level;
		ExperienceBar.value = (float)Experience / (Level * Level * 50);
		
		Invoke("GetExperience",1f);
	}
	
	// Update is called once per frame
	void Update () {
		if (GettingExperience == true) {
			// The gain per frame scales with level. At Level 3 it adds 9 a frame against a 450
			// threshold, so the bar takes at least 50 frames.
			Experience += Level * Level;
			FullExperience += Level * Level;
			
			if (Experience > Level * Level * 50) {
				Experience -= Level * Level * 50;
				Level++;
				PlayerPrefs.SetInt("LV",Level-2);
				LvLabel.text = "" + Level;
				GetComponent<AudioSource>().PlayOneShot(LevelUpSe);
			}
			
			ExperienceBar.value = (float)Experience / (Level * Level * 50);
			
			if (FullExperience >= TargetExperience) {
				GettingExperience = false;
				PlayerPrefs.SetInt("Experience", FullExperience);
				PlayerPrefs.Save();
			}
		}
	}
	
	void GetExperience(){
		FullExperience = Experience;
		TargetExperience = Experience - PlayerPrefs.GetInt("Experience");
		if( Experience < TargetExperience)
			GettingExperience = true;
	}
}
