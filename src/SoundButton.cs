/*
 * Toggles sound-effect muting: Start loads the saved state, and each click flips it, mutes the
 * sound manager, shows the mute icon and saves it.
 */
using UnityEngine;

public class SoundButton : MonoBehaviour
{
	public GameObject m_mute;
	private bool muted;

	// Use this for initialization
	void Start ()
	{
		muted = ProfileData.instance.m_muteSound;
		m_mute.SetActive(muted);
	}

	public void onClick()
	{
		SoundManager.instance.playClickSound();
		muted = !muted;
        SoundManager.instance.muteSfx(muted);
		m_mute.SetActive(muted);
		ProfileData.instance.setMuteSound(muted);
	}
}
