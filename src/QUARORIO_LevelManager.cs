using UnityEngine;

public class QUARORIO_LevelManager : MonoBehaviour {

	public static QUARORIO_LevelManager instance = null;

	public const int worldsCount = 4;
	public const int levelsPerWorld = 25;

	public int m_world;
	public int m_level;

	public GameObject[] m_redBlocks;
	public GameObject[] m_blueBlocks;

	public int m_levelMoves;
	bool m_levelEnded = false;

	void Awake()
	{
		instance = this;
		m_world = PlayerPrefs.GetInt("selectedWorld", 1);
		m_level = PlayerPrefs.GetInt("selectedLevel", 1);
	}

	public bool hasSwitchBlocks()
	{
		return m_redBlocks.Length + m_blueBlocks.Length > 0;
	}

	public bool hasLevelEnded()
	{
		return m_levelEnded;
	}

	public void activeToggleBlocks(bool redActive)
	{
		foreach (GameObject block in m_redBlocks)
			block.SetActive(redActive);
		foreach (GameObject block in m_blueBlocks)
			block.SetActive(!redActive);
	}

	public void addLevelMove()
	{
		m_levelMoves++;
	}

	public void ResetLevel()
	{
		m_levelMoves = 0;
		m_levelEnded = false;
		activeToggleBlocks(true);

		HudController.instance.onReset();
	}

	public void skipLevel()
	{
		m_levelEnded = true;

		// the next level, counted from 0 over all the worlds
		int next = (m_world - 1) * levelsPerWorld + m_level;
		if (next < worldsCount * levelsPerWorld)
			ProfileData.instance.setLevelUnblocked(next / levelsPerWorld, next % levelsPerWorld);

		if (m_level < levelsPerWorld)
		{
			m_level++;
			PlayerPrefs.SetInt("selectedLevel", m_level);
			HudController.instance.fadeAndReset();
		}
		else
		{
			HudController.instance.fadeAndGoWorlds();
		}
	}
}
