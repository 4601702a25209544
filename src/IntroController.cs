/*
 * Plays the timed intro: a fade-in from black, four panning story frames separated by white
 * flashes, a title fade-in, and a final fade to black that loads the level scene. Update adds
 * frame time to a timer. When the timer passes the s_stateTimes entry for the current state,
 * Update advances a state machine. Each step schedules iTween tweens whose onupdate callbacks are
 * the setter methods below. Skipping jumps the state and timer straight to End, and OnDestroy
 * stops the tweens so none outlive the scene.
 */
using UnityEngine;

public class IntroController : MonoBehaviour {
	
	public UIWidget m_title;
	public UIWidget m_whiteFade;
	public GameObject[] m_frames;
	public UIWidget[] m_framesWidgets;
	public UIWidget m_fadeTexture;
	public GameObject m_loadingText;
	
	bool m_skippedIntro = false;
	
	/// <summary>
	/// Values double as indexes into s_stateTimes, so their order matters. Start is never entered
	/// because m_currentState begins at Frame1. Max is reached only after End and has no case.
	/// </summary>
	enum IntroStates
	{
		Start,
		Frame1,
		Title,
		Frame2,
		Frame3,
		Frame4,
		End,
		Max
	}
	
	/// <summary>
	/// Seconds from Start at which each state's step fires, indexed by state: Frame1 at 0.23, Title
	/// at 1.2, Frame2 at 7.2, Frame3 at 12.2, Frame4 at 18.2 and End at 23.2. The first entry
	/// belongs to Start and is not read.
	/// </summary>
	static float[] s_stateTimes = { 0.2f, 0.23f, 1.2f, 7.2f, 12.2f, 18.2f, 23.2f };
	
	IntroStates m_currentState = IntroStates.Frame1;
	/// <summary>
	/// Accumulates Time.deltaTime and is never reset, so every threshold is measured from when the
	/// intro began; the only exception is skipping, which sets it to End's time.
	/// </summary>
	float m_timer = 0.0f;
	
	// Use this for initialization
	void Start () {
		// Fades the black cover out over 0.2 s.
		iTween.ValueTo(this.gameObject, iTween.Hash("from", 1.0f, 
		                                            "to", 0.0f, 
		                                            "time", 0.2f, 
		                                            "easetype", "linear", 
		                                            "onupdate", "setFadeAlpha"));
		
		SoundManager.instance.playMusic(SoundManager.MusicTypes.intro);
	}

	// Update is called once per frame
	void Update () 
	{
		// At most one state advances per frame, and each branch increments m_currentState, so the
		// steps run in enum order even after a long frame.
		m_timer += Time.deltaTime;
		switch(m_currentState)
		{
		case IntroStates.Frame1:
			if(m_timer >= s_stateTimes[(int)m_currentState])
			{
				m_currentState++;
				// Shows the first frame under a full white flash that fades out over 0.75 s.
				m_framesWidgets[0].alpha = 1.0f;
				
				iTween.ValueTo(this.gameObject, iTween.Hash("from", 1.0f, 
			                                            "to", 0.0f, 
			                                            "time", 0.75f, 
			                                            "easetype", "linear", 
			                                            "onupdate", "setWhiteFadeAlpha"));
				
				// Pans the frame from y = -64 to 64 over 6.5 s.
				iTween.ValueTo(this.gameObject, iTween.Hash("from", -64.0f, 
			                                            "to", 64.0f, 
			                                            "time", 6.5f, 
			                                            "easetype", "linear", 
			                                            "onupdate", "setFrameVerticalPos1"));
				
				// Schedules the white flash back in so it completes just before Frame2. With the
				// timer near 0.23, the delay is 7.2 - 0.23 - 1.0 = 5.97, so the flash runs from
				// about 6.2 s to 6.95 s.
				iTween.ValueTo(this.gameObject, iTween.Hash("from", 0.0f, 
			                                            "to", 1.0f, 
			                                            "time", 0.75f, 
			                                            "easetype", "linear", 
			                                            "onupdate", "setWhiteFadeAlpha",
			                                            "delay", s_stateTimes[(int)IntroStates.Frame2] - m_timer - 1.0f));
			}
			break;
		// The Title step only fades the title in; it does not touch the frames.
		case IntroStates.Title:
			if(m_timer >= s_stateTimes[(int)m_currentState])
			{
				m_currentState++;
			
				iTween.ValueTo(this.gameObject, iTween.Hash("from", 0.0f, 
			                                            "to", 1.0f, 
			                                            "time", 0.75f, 
			                                            "easetype", "linear", 
			                                            "onupdate", "setTitleAlpha"));
			}
			break;
		case IntroStates.Frame2:
			if(m_timer >= s_stateTimes[(int)m_currentState])
			{
				m_currentState++;
				// Swaps frame 1 for frame 2 while the screen is white, then repeats the flash, pan
				// and delayed flash, timed against Frame3.
				m_framesWidgets[0].alpha = 0.0f;
				m_framesWidgets[1].alpha = 1.0f;
				
				iTween.ValueTo(this.gameObject, iTween.Hash("from", 1.0f, 
			                                            "to", 0.0f, 
			                                            "time", 0.75f, 
			                                            "easetype", "linear", 
			                                            "onupdate", "setWhiteFadeAlpha"));
				
				iTween.ValueTo(this.gameObject, iTween.Hash("from", -64.0f, 
			                                            "to", 64.0f, 
			                                            "time", 6.5f, 
			                                            "easetype", "linear", 
			                                            "onupdate", "setFrameVerticalPos2"));
				
				iTween.ValueTo(this.gameObject, iTween.Hash("from", 0.0f, 
			                                            "to", 1.0f, 
			                                            "time", 0.75f, 
			                                            "easetype", "linear", 
			                                            "onupdate", "setWhiteFadeAlpha",
			                                            "delay", s_stateTimes[(int)IntroStates.Frame3] - m_timer - 1.0f));
			}
			break;
		case IntroStates.Frame3:
			if(m_timer >= s_stateTimes[(int)m_currentState])
			{
				m_currentState++;
				// Same pattern for the third frame, with its closing flash timed against Frame4.
				m_framesWidgets[1].alpha = 0.0f;
				m_framesWidgets[2].alpha = 1.0f;
				
				iTween.ValueTo(this.gameObject, iTween.Hash("from", 1.0f, 
			                                            "to", 0.0f, 
			                                            "time", 0.75f, 
			                                            "easetype", "linear", 
			                                            "onupdate", "setWhiteFadeAlpha"));
				
				iTween.ValueTo(this.gameObject, iTween.Hash("from", -64.0f, 
			                                            "to", 64.0f, 
			                                            "time", 6.5f, 
			                                            "easetype", "linear", 
			                                            "onupdate", "setFrameVerticalPos3"));
				
				iTween.ValueTo(this.gameObject, iTween.Hash("from", 0.0f, 
			                                            "to", 1.0f, 
			                                            "time", 0.75f, 
			                                            "easetype", "linear", 
			                                            "onupdate", "setWhiteFadeAlpha",
			                                            "delay", s_stateTimes[(int)IntroStates.Frame4] - m_timer - 1.0f));
			}
			break;
		// The last frame gets no closing white flash; the End step's fade to black replaces it.
		case IntroStates.Frame4:
			if(m_timer >= s_stateTimes[(int)m_currentState])
			{
				m_currentState++;
				m_framesWidgets[2].alpha = 0.0f;
				m_framesWidgets[3].alpha = 1.0f;
				
				iTween.ValueTo(this.gameObject, iTween.Hash("from", 1.0f, 
			                                            "to", 0.0f, 
			                                            "time", 0.75f, 
			                                            "easetype", "linear", 
			                                            "onupdate", "setWhiteFadeAlpha"));
				
				iTween.ValueTo(this.gameObject, iTween.Hash("from", -64.0f, 
			                                            "to", 64.0f, 
			                                            "time", 6.5f, 
			                                            "easetype", "linear", 
			                                            "onupdate", "setFrameVerticalPos4"));
			}
			break;
		case IntroStates.End:
			if(m_timer >= s_stateTimes[(int)m_currentState])
			{
				m_currentState++;
				
				// Fades the black cover in and calls loadLevel once it is opaque. The state has
				// already moved to Max, so Update does nothing more.
				iTween.ValueTo(this.gameObject, iTween.Hash("from", 0.0f, 
			                                            "to", 1.0f, 
			                                            "time", 0.2f, 
			                                            "easetype", "linear", 
			                                            "onupdate", "setFadeAlpha", 
			                                            "oncomplete", "loadLevel"));
				
				m_loadingText.SetActive(true);
				
				// The achievement is checked only when the intro played to the end without the
				// skip button.
				if(!m_skippedIntro)
				{
					AchievementManager.instance.CheckAchievement(AchievementManager.Achievements.WatchIntro);
				}
			}
			break;
		}
	}
	
	/// <summary>
	/// iTween.Stop with no arguments stops the running tweens, so none keep sending callbacks after
	/// the intro is destroyed.
	/// </summary>
	void OnDestroy()
	{
		iTween.Stop();
	}
	
	/// <summary>
	/// Jumps to End with the timer set to End's threshold, so the next Update runs the End step at
	/// once. Tweens that are already scheduled keep running.
	/// </summary>
	public void onSkipButton()
	{
		SoundManager.instance.playClickSound();
		
		// Once End has been reached, a skip press only sets the flag; the achievement check has
		// already happened.
		if(m_currentState < IntroStates.End)
		{
			m_currentState = IntroStates.End;
			m_timer = s_stateTimes[(int)m_currentState];
		}
		
		m_skippedIntro = true;
	}
	
	/// <summary>
	/// Setter targets for iTween's onupdate; each one receives the interpolated value.
	/// </summary>
	void setFadeAlpha(float newAlpha)
	{
		m_fadeTexture.alpha = newAlpha;
	}
	
	void setWhiteFadeAlpha(float newAlpha)
	{
		m_whiteFade.alpha = newAlpha;
	}

	/// <summary>
	/// The frame pans move only the vertical local position; x and z stay at 0.
	/// </summary>
	void setFrameVerticalPos1(float pos)
	{
		m_frames[0].transform.localPosition = new Vector3(0.0f, pos, 0.0f);
	}
	
	void setFrameVerticalPos2(float pos)
	{
		m_frames[1].transform.localPosition = new Vector3(0.0f, pos, 0.0f);
	}
	
	void setFrameVerticalPos3(float pos)
	{
		m_frames[2].transform.localPosition = new Vector3(0.0f, pos, 0.0f);
	}
	
	void setFrameVerticalPos4(float pos)
	{
		m_frames[3].transform.localPosition = new Vector3(0.0f, pos, 0.0f);
	}
	
	void setTitleAlpha(float alpha)
	{
		m_title.alpha = alpha;
	}
	
	/// <summary>
	/// Loads TestLevel by its fixed name, without a quality suffix.
	/// </summary>
	void loadLevel()
	{
		Application.LoadLevel("TestLevel");
	}
}
