/*
 * Loads the main scene for the current quality suffix in the background, keeps it inactive while a
 * progress bar tracks loading, then fades to black and lets the scene activate.
 */
using UnityEngine;

public class LoadingController : MonoBehaviour {

	public UIProgressBar m_progressBar;
	public UITexture m_fadeTexture;

	bool m_isLoading = true;

	AsyncOperation m_async;

	// Use this for initialization
	void Start () {
		string sceneName = "main" + QualityManager.instance.getQualitySuffix();
		m_async = Application.LoadLevelAsync(sceneName);
		// With activation held back, Unity stops progress at 0.9, which is why Update treats 0.9
		// as fully loaded.
		m_async.allowSceneActivation = false;
	}

	// Update is called once per frame
	void Update () {
		if (!m_isLoading) {
			return;
		}

		m_progressBar.value = m_async.progress;
				
		if ( m_async.progress >= 0.9f ) 
		{
			// Cleared first so that the fade starts only once.
			m_isLoading = false;
			iTween.ValueTo(this.gameObject, 
						   iTween.Hash("from", 0.0f,
			                           "to", 1.0f,
		                               "time", 0.2f,
		                               "easetype", "linear",
		                               "onupdate", "setFadeAlpha",
									   "oncomplete", "showMainMenu"));
		}
	}
	
	void showMainMenu()
	{
		m_async.allowSceneActivation = true;
	}
	
	public void setFadeAlpha(float newAlpha)
	{
		m_fadeTexture.alpha = newAlpha;
	}

}
