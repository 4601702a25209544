/*
 * Pauses and resumes through the global Time.timeScale, so isPaused counts any code that sets it
 * to zero.
 */
using UnityEngine;

public class GameManager : MonoBehaviour {

	public static GameManager instance = null;

	void Awake()
	{
		instance = this;
	}

	public void pauseGame()
	{
		Time.timeScale = 0.0f;
	}

	public void resumeGame()
	{
		Time.timeScale = 1.0f;
	}

	public bool isPaused()
	{
		return Time.timeScale == 0.0f;
	}
}
