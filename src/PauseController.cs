/*
 * Runs the in-game pause menu and the exits from it. startPause disables the HUD buttons, shows
 * the panel and fades it in on real time, pauses the game and fills in the best score. onContinue
 * fades the panel out, and endPause then undoes each of those steps. The levels and main menu
 * exits fade a separate cover, resume the game and load their scene. closePauseOnReset hides the
 * menu without a fade. A clickblocked flag keeps two menu actions from overlapping until endPause
 * clears it.
 */
using UnityEngine;

public class PauseController : MonoBehaviour {

	public static PauseController instance = null;
	public GameObject m_pauseParent;
	public UIWidget m_pausePanel;
	
	bool clickblocked = false;
	public UIWidget m_fadeTexture;

	public GameObject m_loadingText;
	public GameObject m_pauseParticle;

	/// <summary>
	/// Disabled for the length of the pause and re-enabled by endPause.
	/// </summary>
	public UIButton[] m_hudButtons;

	public UILabel m_bestScoreText;
	
	void Awake()
	{
		instance = this;
	}

	public void startPause()
	{
		for(int i=0;i<m_hudButtons.Length;i++)
		{
			GUIEventHandler.disableButton(m_hudButtons[i]);
		}
		m_pauseParent.SetActive(true);
		m_pauseParticle.SetActive(true);
		
		// ignoretimescale keeps the fade on real time, so it runs even if pausing the game stops
		// Time.timeScale.
		iTween.ValueTo(this.gameObject, iTween.Hash("from", 0.0f, 
	                                            "to", 1.0f, 
	                                            "time", 0.2f, 
	                                            "easetype", "linear", 
	                                            "onupdate", "setPauseAlpha",
	                                            "ignoretimescale", true));

		GameManager.instance.pauseGame();

		m_bestScoreText.text = 
			string.Format(Localization.instance.Get("MENU_BestScore"), 
			              ProfileData.instance.m_levelScore[QUARORIO_LevelManager.instance.m_world-1,
			                                                QUARORIO_LevelManager.instance.m_level-1]);
	}
	
	/// <summary>
	/// Reached from the fade-out's oncomplete or from closePauseOnReset; it clears the flag so the
	/// menu can be used again at the next pause.
	/// </summary>
	void endPause()
	{
		for(int i=0;i<m_hudButtons.Length;i++)
		{
			GUIEventHandler.enableButton(m_hudButtons[i]);
		}

		m_pauseParent.SetActive(false);
		m_pauseParticle.SetActive(false);
		clickblocked = false;
		
		GameManager.instance.resumeGame();
	}
	
	public void onContinue()
	{
		if(clickblocked)
			return;
		
		SoundManager.instance.playClickSound();
		
		clickblocked = true;
		
		iTween.ValueTo(this.gameObject, iTween.Hash("from", 1.0f, 
	                                            "to", 0.0f, 
	                                            "time", 0.2f, 
	                                            "easetype", "linear", 
	                                            "onupdate", "setPauseAlpha",
	                                            "ignoretimescale", true,
	                                            "oncomplete", "endPause"));
	}

	public void onSkipLevel()
	{
		if(clickblocked)
			return;
		
		SoundManager.instance.playClickSound();
		
		clickblocked = true;
		
		var Params = new System.Collections.Generic.Dictionary<string, string>();
		// Flat level number across worlds: world 1 level 4 gives 4, and world 2 level 1 gives
		// levelsPerWorld + 1.
		int level = (QUARORIO_LevelManager.instance.m_world - 1) * QUARORIO_LevelManager.levelsPerWorld + QUARORIO_LevelManager.instance.m_level; 
		Params.Add("Level", level.ToString());
		
		FlurryAndroid.logEvent("Skip Level", Params);
		
		QUARORIO_LevelManager.instance.skipLevel();
	}
	
	public void onLevels()
	{
		if(clickblocked)
			return;
		
		SoundManager.instance.playClickSound();
		
		clickblocked = true;
		
		// Fades the full-screen cover, not the pause panel, and calls goToLevels once it is
		// opaque.
		iTween.ValueTo(this.gameObject, iTween.Hash("from", 0.0f, 
		                                            "to", 1.0f, 
		                                            "time", 0.2f, 
		                                            "easetype", "linear", 
		                                            "onupdate", "setFadeAlpha",
		                                            "ignoretimescale", true,
		                                            "oncomplete", "goToLevels"));
		
		m_loadingText.SetActive(true);
	}
	
	public void goToLevels()
	{
		// Resumes first, so the pause taken in startPause is undone before the scene changes.
		GameManager.instance.resumeGame();
		
		string sceneName = "levelSelection" + QualityManager.instance.getQualitySuffix();
		Application.LoadLevel(sceneName);
	}
	
	public void onMainMenu()
	{
		if(clickblocked)
			return;
		
		SoundManager.instance.playClickSound();
		
		clickblocked = true;
		
		iTween.ValueTo(this.gameObject, iTween.Hash("from", 0.0f, 
		                                            "to", 1.0f, 
		                                            "time", 0.2f, 
		                                            "easetype", "linear", 
		                                            "onupdate", "setFadeAlpha",
		                                            "ignoretimescale", true,
		                                            "oncomplete", "goToMainMenu"));
		
		m_loadingText.SetActive(true);
	}
	
	public void goToMainMenu()
	{
		GameManager.instance.resumeGame();
		
		string sceneName = "main" + QualityManager.instance.getQualitySuffix();
		Application.LoadLevel(sceneName);
	}
	
	public void setPauseAlpha(float newAlpha)
	{
		m_pausePanel.alpha = newAlpha;
	}
	
	public void setFadeAlpha(float newAlpha)
	{
		m_fadeTexture.alpha = newAlpha;
	}
	
	/// <summary>
	/// Hides the panel at once instead of fading it, then runs endPause. The HUD calls this when it
	/// resets the level or leaves for world selection.
	/// </summary>
	public void closePauseOnReset()
	{
		m_pausePanel.alpha = 0.0f;
		endPause();
	}
}
