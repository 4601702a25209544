/*
 * Drives the in-game HUD: the level label, three coin icons, the switch-blocks toggle and a
 * full-screen fade cover. Button handlers check a clickblocked flag so that a reset or an exit
 * can't start twice. A reset fades the cover in on real time; onEndFadeReset then resets the
 * level, closes the pause menu and ends the tally. onReset, when it is called, restores the HUD
 * state and fades the cover back out. Other objects reach the HUD through the static instance set
 * in Awake.
 */
using UnityEngine;

public class HudController : MonoBehaviour {

	/// <summary>
	/// Set in Awake to the most recently awakened HUD; other scripts read it in place of a scene
	/// lookup.
	/// </summary>
	public static HudController instance = null;

	public GameObject m_coinAcquired1;
	public GameObject m_coinAcquired2;
	public GameObject m_coinAcquired3;
	public UILabel m_levelText;
	public GameObject m_switchBlocksButton;
	public GameObject m_switchBlockClicked;

	/// <summary>
	/// Counts addCoin calls since the last onReset; only the first three light an icon.
	/// </summary>
	int m_currentCoins;
	/// <summary>
	/// Set when a reset or exit fade starts and cleared only by onReset, so button handlers ignore
	/// presses while a transition is running.
	/// </summary>
	bool clickblocked = false;

	public UIWidget m_fadeTexture;
	public GameObject m_loadingText;
	public AudioClip m_soundLegoClick;

	/// <summary>
	/// True while red toggle blocks are active; switchBlocks flips it and onReset forces it back to
	/// true.
	/// </summary>
	bool m_redBlocksActived = true;

	public int getCurrentCoins()
	{
		return m_currentCoins;
	}

	void Awake()
	{
		instance = this;
	}

	// Use this for initialization
	void Start () {
		// The localized HUD_Level string is used as a format pattern that takes the world as its
		// first argument and the level as its second.
		m_levelText.text = string.Format(Localization.instance.Get("HUD_Level"), 
		                                 QUARORIO_LevelManager.instance.m_world, 
		                                 QUARORIO_LevelManager.instance.m_level);

		switchBlockButtonCheck();

		// iTween sends setAlpha to this object each frame, taking the cover from opaque to clear
		// over 0.2 s so the scene fades in.
		iTween.ValueTo(this.gameObject, iTween.Hash("from", 1.0f, 
		                                            "to", 0.0f, 
		                                            "time", 0.2f, 
		                                            "easetype", "linear", 
		                                            "onupdate", "setAlpha"));

		SoundManager.instance.playMusic(SoundManager.MusicTypes.game);
	}

	public void switchBlockButtonCheck()
	{
		if(QUARORIO_LevelManager.instance.hasSwitchBlocks())
			m_switchBlocksButton.SetActive(true);
		else
			m_switchBlocksButton.SetActive(false);
	}

	public void onResetClick()
	{
		// A reset or exit fade is already running.
		if(clickblocked)
			return;

		SoundManager.instance.playClickSound();

		clickblocked = true;

		fadeAndReset();
	}

	public void onMenuClick()
	{
		// This handler checks the flag but does not set it.
		if(clickblocked)
			return;

		SoundManager.instance.playClickSound();

		PauseController.instance.startPause();
	}

	public void addCoin()
	{
		// Lights the icon for the count before incrementing: counts 0, 1 and 2 light icons 1, 2
		// and 3. A fourth call matches no case and only raises the count to 4.
		switch(m_currentCoins)
		{
		case 0:
			m_coinAcquired1.SetActive(true);
			break;
		case 1:
			m_coinAcquired2.SetActive(true);
			break;
		case 2:
			m_coinAcquired3.SetActive(true);
			break;
		}

		m_currentCoins++;
	}

	/// <summary>
	/// Restores the start-of-level HUD: icons hidden, count zero, toggle back to red, clicks
	/// allowed again, and the cover faded out from opaque.
	/// </summary>
	public void onReset()
	{
		m_coinAcquired1.SetActive(false);
		m_coinAcquired2.SetActive(false);
		m_coinAcquired3.SetActive(false);
		m_currentCoins = 0;

		m_switchBlockClicked.SetActive(false);

		// Uses a fixed "Level" prefix and a newline, not the HUD_Level pattern that Start uses.
		m_levelText.text = "Level\n" + QUARORIO_LevelManager.instance.m_world + " - " + QUARORIO_LevelManager.instance.m_level;

		iTween.ValueTo(this.gameObject, iTween.Hash("from", 1.0f, 
		                                            "to", 0.0f, 
		                                            "time", 0.2f, 
		                                            "easetype", "linear", 
		                                            "onupdate", "setAlpha"));

		// Cleared after the fade-out has been started, so the buttons work again for the new
		// attempt.
		clickblocked = false;

		switchBlockButtonCheck();

		// Red blocks are active again, and the clicked marker is hidden to match.
		m_redBlocksActived = true;
		m_switchBlockClicked.SetActive(false);
	}

	/// <summary>
	/// Flips which set of toggle blocks is active and counts the flip as a move; it is ignored once
	/// the level has ended or while the game is paused.
	/// </summary>
	public void switchBlocks()
	{
		if(QUARORIO_LevelManager.instance.hasLevelEnded() || GameManager.instance.isPaused())
			return;

		m_redBlocksActived = !m_redBlocksActived;
		// The clicked marker shows while red blocks are off: from the initial true, the first
		// press gives false and shows it, and the second press hides it.
		m_switchBlockClicked.SetActive(!m_redBlocksActived);

		QUARORIO_LevelManager.instance.activeToggleBlocks(m_redBlocksActived);

		SoundManager.instance.playSfx(m_soundLegoClick);

		TutorialManager.instance.closeTutorial(Tutorial.CloseType.SwitchPressed);

		// Counted as a move only after the blocks, the sound and the tutorial have been handled.
		QUARORIO_LevelManager.instance.addLevelMove();
	}

	/// <summary>
	/// Target of iTween's onupdate callbacks; an alpha of 1 covers the screen and 0 leaves it
	/// clear.
	/// </summary>
	public void setAlpha(float newAlpha)
	{
		m_fadeTexture.alpha = newAlpha;
	}

	/// <summary>
	/// Fades the cover in over 0.2 s and, once it is opaque, calls onEndFadeReset, so the level
	/// reset happens behind the cover.
	/// </summary>
	public void fadeAndReset()
	{
		clickblocked = true;

		// ignoretimescale makes the tween run on real time, so it completes even when
		// Time.timeScale is zero.
		iTween.ValueTo(this.gameObject, iTween.Hash("from", 0.0f, 
		                                            "to", 1.0f, 
		                                            "time", 0.2f, 
		                                            "easetype", "linear", 
		                                            "onupdate", "setAlpha",
		                                            "ignoretimescale", true,
		                                            "oncomplete", "onEndFadeReset"));
	}

	/// <summary>
	/// Same fade as fadeAndReset but ending in goWorlds; the flag stays set because the scene is
	/// replaced.
	/// </summary>
	public void fadeAndGoWorlds()
	{
		clickblocked = true;

		iTween.ValueTo(this.gameObject, iTween.Hash("from", 0.0f, 
		                                            "to", 1.0f, 
		                                            "time", 0.2f, 
		                                            "easetype", "linear", 
		                                            "onupdate", "setAlpha",
		                                            "ignoretimescale", true,
		                                            "oncomplete", "goWorlds"));

		m_loadingText.SetActive(true);

		ProfileData.instance.showRateUs();
	}

	/// <summary>
	/// Runs from the fade's oncomplete. It closes the pause overlay first, then loads the world
	/// selection scene for the current quality suffix.
	/// </summary>
	void goWorlds()
	{
		PauseController.instance.closePauseOnReset();

		string sceneName = "worldSelection" + QualityManager.instance.getQualitySuffix();
		Application.LoadLevel(sceneName);
	}

	/// <summary>
	/// Called when the reset fade reaches full cover: it resets the level, closes any pause menu
	/// and ends the tally, in that order.
	/// </summary>
	void onEndFadeReset()
	{
		QUARORIO_LevelManager.instance.ResetLevel();
		PauseController.instance.closePauseOnReset();
		TallyController.instance.endTally();
	}
}
