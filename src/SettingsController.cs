/*
 * Runs the settings screen. It fades the settings panel and a reset-confirmation message in and
 * out with iTween, and sends button taps to sound, profile, credits and level-unlock actions. Each
 * handler also sets what the back button does next. The clickblocked flag is shared by all tap
 * handlers and ignores taps while a fade-out runs; the completion callbacks named in the tween
 * hashes clear it.
 */
using UnityEngine;

public class SettingsController : MonoBehaviour
{
	/// <summary>
	/// Set in Awake to the latest instance so other scripts can reach the controller.
	/// </summary>
	public static SettingsController instance = null;
	/// <summary>
	/// True from the start of a fade-out until its completion callback runs; every tap handler
	/// returns early while it is set, so a second tap cannot start another fade.
	/// </summary>
	private bool clickblocked;

	public GameObject m_settingsParent;
	public UIWidget	m_settingsPanel;
	public UIButton[] m_mainMenuButtons;
	public UIButton[] m_buttons;
	
	public GameObject m_resetMessageParent;
	public UIWidget m_resetMessagePanel;
	
	
	public GameObject m_iCloudButton;
	public UILabel m_iCloudLabel;



	private void Awake()
	{
		instance = this;
	}
	
	/// <summary>
	/// Locks the main menu buttons, shows the panel and fades its alpha from 0 to 1 over 0.2
	/// seconds, then refreshes the iCloud label from the profile and hides its button.
	/// </summary>
	public void startSettings()
	{
		for (int i=0; i<m_mainMenuButtons.Length; i++)
			GUIEventHandler.disableButton(m_mainMenuButtons[i]);
		m_settingsParent.SetActive(true);
		// iTween calls setSettingsAlpha by name with each interpolated value, so renaming that
		// method would stop the fade without any error.
		iTween.ValueTo(gameObject, iTween.Hash("from", 0f, "to", 1f, "time", 0.2f, "easetype", "linear", "onupdate", "setSettingsAlpha"));

		m_iCloudLabel.text = ProfileData.instance.m_iCloudEnabled ? Localization.instance.Get("SETTINGS_IcloudOn"):Localization.instance.Get("SETTINGS_IcloudOff");
		m_iCloudButton.SetActive(false);
	}

	/// <summary>
	/// Completion callback of the fade-out in onExit, invoked by name; it undoes startSettings and
	/// releases clickblocked.
	/// </summary>
	private void endSettings()
	{
		for (int i=0; i<m_mainMenuButtons.Length; i++)
			GUIEventHandler.enableButton(m_mainMenuButtons[i]);
		m_settingsParent.SetActive(false);
		clickblocked = false;
	}
	
	public void onExit()
	{
		if (clickblocked)
			return;
		SoundManager.instance.playClickSound();
		clickblocked = true;
		// The panel stays active until endSettings runs at the end of this fade.
		iTween.ValueTo(gameObject, iTween.Hash("from", 1f, "to", 0f, "time", 0.2f, "easetype", "linear", "onupdate", "setSettingsAlpha", "oncomplete", "endSettings"));
		GUIEventHandler.instance.backAction = GUIEventHandler.BackAction.Quit;
	}

	public void onResetData()
	{
		if (clickblocked)
			return;
		SoundManager.instance.playClickSound();
		showResetMessage();
		// Back now closes the confirmation message instead of quitting.
		GUIEventHandler.instance.backAction = GUIEventHandler.BackAction.CloseResetMessage;
	}

	private void showResetMessage()
	{
		for (int i=0; i<m_buttons.Length; i++)
			GUIEventHandler.disableButton(m_buttons[i]);
		m_resetMessageParent.SetActive(true);
		iTween.ValueTo(gameObject, iTween.Hash("from", 0f, "to", 1f, "time", 0.2f, "easetype", "linear", "onupdate", "setResetMessageAlpha"));
	}

	public void onCredits()
	{
		if (clickblocked)
			return;
		SoundManager.instance.playClickSound();
		CreditsController.instance.showCredits();
		hideSettings();
		GUIEventHandler.instance.backAction = GUIEventHandler.BackAction.CloseCredits;

		// The achievement check runs on every tap, after the panel is hidden.
		AchievementManager.instance.CheckAchievement(AchievementManager.Achievements.WatchCredits);
	}

	/// <summary>
	/// Marks every level of every world unblocked in the profile; with 3 worlds of 10 levels the
	/// inner call runs 30 times.
	/// </summary>
	public void onMoreGames()
	{
		if (clickblocked)
			return;
		SoundManager.instance.playClickSound();		
			// unlock all levels
		for (int world =0; world < QUARORIO_LevelManager.worldsCount; world++)
				for (int level=0; level < QUARORIO_LevelManager.levelsPerWorld; level++)
					ProfileData.instance.setLevelUnblocked(world, level);
	}

	public void onICloud()
	{
		if (clickblocked)
			return;
		SoundManager.instance.playClickSound();
		ProfileData.instance.switchICloudSupport();
		// The label is read again after the switch so it shows the new state.
		m_iCloudLabel.text = ProfileData.instance.m_iCloudEnabled ? Localization.instance.Get("SETTINGS_IcloudOn"):Localization.instance.Get("SETTINGS_IcloudOff");
	}

	public void onResetMessageYes()
	{
		if (clickblocked)
			return;
		SoundManager.instance.playClickSound();
		// The profile is reset at once, before the message fades; the fade ignores the time scale,
		// so it still finishes while the game is paused.
		ProfileData.instance.resetProfile();
		clickblocked = true;
		iTween.ValueTo(gameObject, iTween.Hash("from", 1f, "to", 0f, "time", 0.2f, "easetype", "linear", "onupdate", "setResetMessageAlpha", "ignoretimescale", true, "oncomplete", "resetMessageRemoved"));

		GUIEventHandler.instance.backAction = GUIEventHandler.BackAction.CloseSetting;
	}

	public void onResetMessageNo()
	{
		if (clickblocked)
			return;
		SoundManager.instance.playClickSound();
		clickblocked = true;
		iTween.ValueTo(gameObject, iTween.Hash("from", 1f, "to", 0f, "time", 0.2f, "easetype", "linear", "onupdate", "setResetMessageAlpha", "ignoretimescale", true, "oncomplete", "resetMessageRemoved"));
		
		GUIEventHandler.instance.backAction = GUIEventHandler.BackAction.CloseSetting;
	}
	
	/// <summary>
	/// Completion callback for the fade-out after either answer: re-enables m_buttons, hides the
	/// message and releases clickblocked.
	/// </summary>
	private void resetMessageRemoved()
	{
		for (int i=0; i<m_buttons.Length; i++)
			GUIEventHandler.enableButton(m_buttons[i]);
		m_resetMessageParent.SetActive(false);
		clickblocked = false;
	}

	/// <summary>
	/// Shows or hides the panel instantly, with no fade and no change to button states or
	/// clickblocked.
	/// </summary>
	public void hideSettings()
	{
		m_settingsParent.SetActive(false);
	}
	
	public void showSettings()
	{
		m_settingsParent.SetActive(true);
	}

	public void setSettingsAlpha(float newAlpha)
	{
		m_settingsPanel.alpha = newAlpha;
	}
	
	public void setResetMessageAlpha(float newAlpha)
	{
		m_resetMessagePanel.alpha = newAlpha;
	}

	
}
