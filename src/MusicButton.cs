/*
 * Shows and toggles the saved music mute setting; each click updates the mute icon, the sound
 * manager and the profile.
 */
using UnityEngine;

public class MusicButton : MonoBehaviour {

	public GameObject m_mute;
	bool muted = false;
	
	// Use this for initialization
	void Start () {
		muted = ProfileData.instance.m_muteMusic;
		m_mute.SetActive(muted);
	}
	
	public void onClick()
	{
		SoundManager.instance.playClickSound();
		
		muted = !muted;
		
		SoundManager.instance.muteMusic(muted);
		m_mute.SetActive(muted);
		
		ProfileData.instance.setMuteMusic(muted);
	}
}
