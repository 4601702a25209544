/*
 * Plays music and effects through two AudioSources it adds to its own object in Awake: a looping
 * one for music and one for one-shot effects. It survives scene loads. Start applies ProfileData's
 * saved mute flags, so ProfileData.instance must exist by then.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour {

	public static SoundManager instance = null;

	public enum MusicTypes
	{
		mainMenu,
		intro,
		game
	}

	// One clip for each of the MusicTypes, in their order.
	public AudioClip[] m_music;
	public AudioClip m_clickSound;

	AudioSource m_musicSource;
	AudioSource m_sfxSource;

	void Awake()
	{
		instance = this;
		DontDestroyOnLoad(gameObject);

		m_musicSource = gameObject.AddComponent<AudioSource>();
		m_musicSource.loop = true;
		m_sfxSource = gameObject.AddComponent<AudioSource>();
	}

	void Start()
	{
		muteMusic(ProfileData.instance.m_muteMusic);
		muteSfx(ProfileData.instance.m_muteSound);
	}

	public void playMusic(MusicTypes type)
	{
		AudioClip clip = m_music[(int)type];
		// Asking again for the track already playing leaves it running instead of restarting it.
		if (m_musicSource.clip == clip && m_musicSource.isPlaying)
			return;

		m_musicSource.clip = clip;
		m_musicSource.Play();
	}

	public void playClickSound()
	{
		playSfx(m_clickSound);
	}

	public void playSfx(AudioClip clip)
	{
		m_sfxSource.PlayOneShot(clip);
	}

	public void muteMusic(bool mute)
	{
		m_musicSource.mute = mute;
	}

	public void muteSfx(bool mute)
	{
		m_sfxSource.mute = mute;
	}
}
