/*
 * Shows and hides the credits panel; hiding also plays the click, reopens settings and sets Escape
 * back to closing settings.
 */
using UnityEngine;

public class CreditsController : MonoBehaviour {

	public static CreditsController instance = null;

	public GameObject m_creditsPanel;

	void Awake()
	{
		instance = this;
	}

	public void showCredits()
	{
		m_creditsPanel.SetActive(true);
	}

	public void hideCredits()
	{
		SoundManager.instance.playClickSound();
		m_creditsPanel.SetActive(false);
		SettingsController.instance.showSettings();
		GUIEventHandler.instance.backAction = GUIEventHandler.BackAction.CloseSetting;
	}
}
