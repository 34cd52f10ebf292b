/*
 * Plays footsteps and the walk animation on all clients while the linked MultiPlayer's LegSpeed is
 * above 0.5, at most once every 0.25 seconds.
 */
using UnityEngine;
	
public class MultiLowBodyControll : Photon.MonoBehaviour {

	MultiPlayer MultiPlayerScript;
	Animator m_Anim;

	public AudioClip FootSound;
	public GameObject MPlayer;

	private float nowTime ;
	private float timeTrigger = 0.3f ;

	void Start () {
		// Animatorć­ĺžăă ĺĺ°
		m_Anim=GetComponent<Animator>();
	}

	void Update(){
		nowTime += Time.deltaTime;
		MultiPlayerScript = MPlayer.GetComponent<MultiPlayer>(); 
		// nowTime adds up frame time and is reset after each send, which spaces the RPCs at least
		// 0.25 seconds apart.
		if (MultiPlayerScript.LegSpeed > 0.5 && nowTime > 0.25) {
			photonView.RPC("SetFootAudio",PhotonTargets.All);
			nowTime=0f;
		}
	}

	[PunRPC] void SetFootAudio () {
		GetComponent<AudioSource>().PlayOneShot(FootSound);
		// The Animator is fetched again here before Walk is played.
		m_Anim = GetComponent<Animator>();
		// ă˘ăăĽă˘ăźăˇă§ăłăŽĺçĺ§ă
		m_Anim.Play ("Walk");
	}
}
