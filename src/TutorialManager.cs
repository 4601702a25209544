/*
 * Closes the level's tutorial only on its matching event, deactivating it and dropping the
 * reference so later events are ignored.
 */
using UnityEngine;

public class TutorialManager : MonoBehaviour {

	public static TutorialManager instance = null;

	// The level's open tutorial, or none.
	public Tutorial m_currentTutorial;

	void Awake()
	{
		instance = this;
	}

	public void closeTutorial(Tutorial.CloseType type)
	{
		if (m_currentTutorial == null || m_currentTutorial.m_closeType != type)
			return;

		m_currentTutorial.gameObject.SetActive(false);
		m_currentTutorial = null;
	}
}
