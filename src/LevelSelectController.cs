/*
 * Runs the level selection screen. It shows the background for the saved world and that world's
 * coin total, and turns a tap on an unlocked cell into a fade and a scene load. Taps arrive
 * through FingerGestures, are hit-tested with a 2D raycast, and the chosen level is saved to
 * PlayerPrefs. Escape or the back button fades the screen and returns to world selection. A
 * clickblocked flag, set when either fade starts, stops a second transition from starting.
 */
using UnityEngine;

public class LevelSelectController : MonoBehaviour {

	public static LevelSelectController instance = null;
	public GameObject[] backgrounds;
	
	bool clickblocked = false;
	public UIWidget m_fadeTexture;

	public GameObject m_loadingText;
	public UILabel m_worldCoins;
	
	[HideInInspector]
	public int m_selectedWorld;
	[HideInInspector]
	public int m_selectedLevel;
	
	void Awake()
	{
		instance = this;
		// Defaults to world 1 when no world has been saved.
		m_selectedWorld = PlayerPrefs.GetInt("selectedWorld", 1);
	}

	// Use this for initialization
	void Start () {
		// A world of 0 leaves every background as it was. Otherwise world N shows backgrounds[N-1]
		// and hides the rest, so world 2 shows index 1.
		if ( m_selectedWorld != 0 )
		{
			for ( int i = 0; i < backgrounds.Length; i++ )
			{
				if ( m_selectedWorld == i + 1 )
					backgrounds[i].SetActive(true);
				else	
					backgrounds[i].SetActive(false);
			}	
		}

		iTween.ValueTo(this.gameObject, iTween.Hash("from", 1.0f, 
	                                            "to", 0.0f, 
	                                            "time", 0.2f, 
	                                            "easetype", "linear", 
	                                            "onupdate", "setAlpha"));
		
		SoundManager.instance.playMusic(SoundManager.MusicTypes.mainMenu);

		// Shows the selected world's saved coin count over a fixed 75. The array is indexed from
		// zero, so world 1 reads m_worldCoins[0].
		m_worldCoins.text = ProfileData.instance.m_worldCoins[m_selectedWorld - 1] + " / 75";
	}
	
	/// <summary>
	/// The tap event is static, so the handler is attached while the component is enabled and
	/// removed on disable; this stops calls into an inactive or destroyed controller.
	/// </summary>
	void OnEnable() {
		FingerGestures.OnFingerTap += FingerGestures_OnFingerTap;
	}
	
	void OnDisable() {
		FingerGestures.OnFingerTap -= FingerGestures_OnFingerTap;
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			backButtonPressed();
		}
	}
	
	void OnDestroy()
	{
		iTween.Stop();
	}
	
	void FingerGestures_OnFingerTap(int fingerIndex, Vector2 fingerPos, int tapCount)
	{
		if(clickblocked)
			return;
		
		// Ignores taps during an asynchronous scene load.
		if(Application.isLoadingLevel)
			return;
		

		GameObject hitObject = PickObject(fingerPos);
		
		// Anything hit that is not a level cell, or is a locked cell, is ignored.
		levelSelectCell cell = hitObject != null ? hitObject.GetComponent<levelSelectCell>() : null;
		if(cell != null && cell.unlocked)
		{
			SoundManager.instance.playClickSound();
			
			m_selectedLevel = cell.level;
			// Saved to PlayerPrefs, which outlives this scene.
			PlayerPrefs.SetInt("selectedLevel", cell.level);
			
			clickblocked = true;
			
			iTween.ValueTo(this.gameObject, iTween.Hash("from", 0.0f, 
	                                            "to", 1.0f, 
	                                            "time", 0.2f, 
	                                            "easetype", "linear", 
	                                            "onupdate", "setAlpha",
	                                            "oncomplete", "endLevelSelect"));
			
			m_loadingText.SetActive(true);
			
		}
			
		
	}
	
	public void backButtonPressed()
	{
		if(clickblocked)
			return;
		
		SoundManager.instance.playClickSound();
		
		clickblocked = true;
		
		iTween.ValueTo(this.gameObject, iTween.Hash("from", 0.0f, 
                                            "to", 1.0f, 
                                            "time", 0.2f, 
                                            "easetype", "linear", 
                                            "onupdate", "setAlpha",
                                            "oncomplete", "endBack"));
	}
	
	/// <summary>
	/// Converts the tap to world space with the main camera, then raycasts with a zero direction.
	/// This returns the collider under that point, or null when nothing is there.
	/// </summary>
	GameObject PickObject (Vector2 screenPos)
    {   
		RaycastHit2D hit = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(screenPos), Vector2.zero);
		if (hit.collider != null)
		{
			return hit.collider.gameObject;
		}
		
        return null;    
    }
	
	public void endLevelSelect()
	{
		// World 1 level 1 plays the intro first, and the intro loads TestLevel itself when it
		// finishes; every other level goes straight to TestLevel.
		if ( m_selectedWorld == 1 && m_selectedLevel == 1 )
		{
			string sceneName = "Intro" + QualityManager.instance.getQualitySuffix();
			Application.LoadLevel(sceneName);
		}
		else
		{
			Application.LoadLevel("TestLevel");
		}
	}
	
	public void endBack()
	{
		string sceneName = "worldSelection" + QualityManager.instance.getQualitySuffix();
		Application.LoadLevel(sceneName);
	}
	
	public void setAlpha(float newAlpha)
	{
		m_fadeTexture.alpha = newAlpha;
	}
}
