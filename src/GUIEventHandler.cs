/*
 * Turns Escape presses into the main menu's back step: backAction records which screen is open,
 * and each press calls that screen's close method on SettingsController or CreditsController, or
 * quits from the bare menu. onSettings and CreditsController.hideCredits change it as screens open
 * and close.
 */
using UnityEngine;

public class GUIEventHandler : MonoBehaviour {

	public static GUIEventHandler instance = null;

	public enum BackAction
	{
		Quit,
		CloseSetting,
		CloseResetMessage,
		CloseCredits
	}

	public BackAction backAction = BackAction.Quit;

	void Awake()
	{
		instance = this;
	}

	void Update()
	{
		// GetKeyDown holds only on the frame of the press, so a held Escape acts once.
		if (!Input.GetKeyDown(KeyCode.Escape))
			return;

		switch (backAction)
		{
		case BackAction.Quit:
			Application.Quit();
			break;
		case BackAction.CloseSetting:
			SettingsController.instance.onExit();
			break;
		case BackAction.CloseResetMessage:
			SettingsController.instance.onResetMessageNo();
			break;
		case BackAction.CloseCredits:
			CreditsController.instance.hideCredits();
			break;
		}
	}

	public void onSettings()
	{
		SoundManager.instance.playClickSound();
		SettingsController.instance.startSettings();
		backAction = BackAction.CloseSetting;
	}

	public static void disableButton(UIButton button)
	{
		button.isEnabled = false;
	}

	public static void enableButton(UIButton button)
	{
		button.isEnabled = true;
	}
}
