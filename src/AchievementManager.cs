/*
 * Keeps one achievement reporter across scene loads and sends each achievement to Social at full
 * progress unless PlayerPrefs already marks it done.
 */
using UnityEngine;

public class AchievementManager : MonoBehaviour {

	public static AchievementManager instance = null;

	public enum Achievements
	{
		WatchIntro,
		WatchCredits
	}

	void Awake()
	{
		instance = this;
		DontDestroyOnLoad(gameObject);
	}

	// Reported once: it is remembered when the service has taken it.
	public void CheckAchievement(Achievements achievement)
	{
		// WatchCredits gives the key "achievementWatchCredits"; a failed report leaves it at 0, so
		// a later call tries again.
		string key = "achievement" + achievement;
		if (PlayerPrefs.GetInt(key) == 1)
			return;

		Social.ReportProgress(achievement.ToString(), 100.0, delegate(bool success) {
			if (success)
				PlayerPrefs.SetInt(key, 1);
		});
	}
}
