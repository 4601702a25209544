/*
 * Holds the player's saved state: mute and iCloud flags, and per-world coins, scores and unlock
 * flags, read from PlayerPrefs in Awake. Each set method writes its change back at once. It
 * survives scene loads and is reached through the static instance. The arrays are sized from
 * QUARORIO_LevelManager's counts and indexed from zero.
 */
using UnityEngine;

public class ProfileData : MonoBehaviour {

	public static ProfileData instance = null;

	public int[] m_worldCoins;
	public int[,] m_levelScore;
	bool[,] m_levelUnblocked;

	public bool m_muteMusic;
	public bool m_muteSound;
	public bool m_iCloudEnabled;

	void Awake()
	{
		instance = this;
		DontDestroyOnLoad(gameObject);

		m_muteMusic = PlayerPrefs.GetInt("muteMusic") == 1;
		m_muteSound = PlayerPrefs.GetInt("muteSound") == 1;
		m_iCloudEnabled = PlayerPrefs.GetInt("iCloudEnabled") == 1;
		loadProgress();
	}

	void loadProgress()
	{
		// Fresh arrays each call, so a reload drops anything changed in memory but not saved.
		m_worldCoins = new int[QUARORIO_LevelManager.worldsCount];
		m_levelScore = new int[QUARORIO_LevelManager.worldsCount, QUARORIO_LevelManager.levelsPerWorld];
		m_levelUnblocked = new bool[QUARORIO_LevelManager.worldsCount, QUARORIO_LevelManager.levelsPerWorld];

		for (int world = 0; world < QUARORIO_LevelManager.worldsCount; world++)
		{
			// A key never saved reads as 0: no coins, no score, locked.
			m_worldCoins[world] = PlayerPrefs.GetInt("worldCoins" + world);
			for (int level = 0; level < QUARORIO_LevelManager.levelsPerWorld; level++)
			{
				m_levelScore[world, level] = PlayerPrefs.GetInt(levelKey("levelScore", world, level));
				m_levelUnblocked[world, level] = PlayerPrefs.GetInt(levelKey("levelUnblocked", world, level)) == 1;
			}
		}
		// The first level of the first world is always open, even after a reset, without being
		// saved as such.
		m_levelUnblocked[0, 0] = true;
	}

	static string levelKey(string name, int world, int level)
	{
		// levelKey("levelScore", 1, 3) gives "levelScore1_3".
		return name + world + "_" + level;
	}

	public void resetProfile()
	{
		// Only coin, score and unlock keys are zeroed; mute, iCloud, achievement and rateUsShown
		// keys stay.
		for (int world = 0; world < QUARORIO_LevelManager.worldsCount; world++)
		{
			PlayerPrefs.SetInt("worldCoins" + world, 0);
			for (int level = 0; level < QUARORIO_LevelManager.levelsPerWorld; level++)
			{
				PlayerPrefs.SetInt(levelKey("levelScore", world, level), 0);
				PlayerPrefs.SetInt(levelKey("levelUnblocked", world, level), 0);
			}
		}
		loadProgress();
	}

	public bool isLevelUnblocked(int world, int level)
	{
		return m_levelUnblocked[world, level];
	}

	public void setLevelUnblocked(int world, int level)
	{
		m_levelUnblocked[world, level] = true;
		PlayerPrefs.SetInt(levelKey("levelUnblocked", world, level), 1);
	}

	public void setMuteMusic(bool mute)
	{
		m_muteMusic = mute;
		PlayerPrefs.SetInt("muteMusic", mute ? 1 : 0);
	}

	public void setMuteSound(bool mute)
	{
		m_muteSound = mute;
		PlayerPrefs.SetInt("muteSound", mute ? 1 : 0);
	}

	public void switchICloudSupport()
	{
		m_iCloudEnabled = !m_iCloudEnabled;
		PlayerPrefs.SetInt("iCloudEnabled", m_iCloudEnabled ? 1 : 0);
	}

	public void showRateUs()
	{
		// The flag is saved before the page opens, so it opens at most once.
		if (PlayerPrefs.GetInt("rateUsShown") == 1)
			return;

		PlayerPrefs.SetInt("rateUsShown", 1);
		Application.OpenURL("market://details?id=" + Application.bundleIdentifier);
	}
}
