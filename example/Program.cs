// The start: it does Unity's part, and no more. It registers a recipe for each scene and prefab that
// builds its objects and wires the scripts' fields as the scene would, loads "Loading", then runs typed commands.
using System;
using System.Globalization;
using UnityEngine;

public class Program
{
	public static void Main(string[] args)
	{
		// as Unity's player takes it: -screen-height 720 picks the "_HD" scenes
		int height = Array.IndexOf(args, "-screen-height");
		// A flag given as the last argument makes args[height + 1] throw before anything loads.
		if (height >= 0)
			Screen.height = int.Parse(args[height + 1]);
		// Register comes first so the recipe for "Loading" is in place when it is loaded.
		Register();
		Application.LoadLevel("Loading");
		string line;
		// Reading stops at end of input or once Application.isPlaying turns false; each line is
		// one command for Run.
		while (Application.isPlaying && (line = Console.ReadLine()) != null)
			Run(line);
	}

	/// <summary>
	/// Parents to parent's transform, or to the root when parent is null. Children of an inactive
	/// object are invisible to GameObject.Find, so a panel's buttons can't be clicked until the
	/// panel is shown.
	/// </summary>
	static GameObject Make(string name, GameObject parent, bool active)
	{
		GameObject go = new GameObject(name);
		go.transform.parent = parent == null ? null : parent.transform;
		go.SetActive(active);
		return go;
	}

	/// <summary>
	/// The new object is always active itself, yet stays hidden under an inactive parent, as the
	/// settings panel's buttons do.
	/// </summary>
	static T Add<T>(string name, GameObject parent) where T : Component, new()
	{
		return Make(name, parent, true).AddComponent<T>();
	}

	/// <summary>
	/// A null target points the button at its own object, which is how the music and sound buttons
	/// reach the MusicButton and SoundButton scripts added beside them.
	/// </summary>
	static UIButton Button(string name, GameObject parent, Component target, string functionName)
	{
		UIButton button = Add<UIButton>(name, parent);
		button.target = target == null ? button.gameObject : target.gameObject;
		button.functionName = functionName;
		return button;
	}

	/// <summary>
	/// Only the name is set; it is what Show prints for a source's clip.
	/// </summary>
	static AudioClip Clip(string name)
	{
		AudioClip clip = new AudioClip();
		clip.name = name;
		return clip;
	}

	/// <summary>
	/// Every scene is also registered with "_HD", the suffix QualityManager gives at 720 pixels or
	/// more, so the suffix changes which name loads, not what gets built.
	/// </summary>
	static void Scene(string name, Action recipe)
	{
		Engine.Register(name, recipe);
		Engine.Register(name + "_HD", recipe);
	}

	public static void Register()
	{
		// The first four managers call DontDestroyOnLoad and outlast this scene; ProfileData comes
		// before SoundManager, whose Start reads ProfileData.instance.
		Scene("Loading", delegate {
			Add<QualityManager>("QualityManager", null);
			Add<ProfileData>("ProfileData", null);
			SoundManager sound = Add<SoundManager>("SoundManager", null);
			// Order follows MusicTypes, since playMusic indexes by its value: 0 mainMenu, 1 intro,
			// 2 game.
			sound.m_music = new AudioClip[] { Clip("MainMenuMusic"), Clip("IntroMusic"), Clip("GameMusic") };
			sound.m_clickSound = Clip("Click");
			Add<AchievementManager>("AchievementManager", null);
			Add<LoadingScreenLoader>("LoadingScreenLoader", null);
		});
		Scene("Scenes/Splash", delegate {
			LoadingController loading = Add<LoadingController>("Splash", null);
			loading.m_progressBar = Add<UIProgressBar>("ProgressBar", loading.gameObject);
			loading.m_fadeTexture = Add<UITexture>("SplashFade", loading.gameObject);
		});
		Scene("main", delegate {
			GUIEventHandler gui = Add<GUIEventHandler>("GUIEventHandler", null);
			UIButton settingsButton = Button("SettingsButton", null, gui, "onSettings");
			SettingsController settings = Add<SettingsController>("SettingsController", null);
			// Settings, ResetMessage and Credits start inactive, so their buttons can be clicked
			// only once something activates them.
			GameObject panel = settings.m_settingsParent = Make("Settings", null, false);
			settings.m_settingsPanel = Add<UIWidget>("SettingsPanel", panel);
			settings.m_buttons = new UIButton[] { Button("ExitButton", panel, settings, "onExit"),
				Button("ResetDataButton", panel, settings, "onResetData"), Button("CreditsButton", panel, settings, "onCredits"),
				Button("MoreGamesButton", panel, settings, "onMoreGames"), Button("ICloudButton", panel, settings, "onICloud") };
			// Index 4 is ICloudButton in the list just built; reordering m_buttons must keep this
			// in step.
			settings.m_iCloudButton = settings.m_buttons[4].gameObject;
			settings.m_iCloudLabel = Add<UILabel>("ICloudLabel", panel);
			GameObject message = settings.m_resetMessageParent = Make("ResetMessage", null, false);
			settings.m_resetMessagePanel = Add<UIWidget>("ResetMessagePanel", message);
			Button("ResetYesButton", message, settings, "onResetMessageYes");
			Button("ResetNoButton", message, settings, "onResetMessageNo");
			CreditsController credits = Add<CreditsController>("CreditsController", null);
			credits.m_creditsPanel = Make("Credits", null, false);
			Button("CreditsBackButton", credits.m_creditsPanel, credits, "hideCredits");
			UIButton musicButton = Button("MusicButton", null, null, "onClick");
			musicButton.gameObject.AddComponent<MusicButton>().m_mute = Make("MusicMute", musicButton.gameObject, false);
			UIButton soundButton = Button("SoundButton", null, null, "onClick");
			soundButton.gameObject.AddComponent<SoundButton>().m_mute = Make("SoundMute", soundButton.gameObject, false);
			settings.m_mainMenuButtons = new UIButton[] { settingsButton, musicButton, soundButton };
			Add<PlayhavenInitializer>("PlayhavenInitializer", null).m_playhavenManager = Make("PlayHavenManager", null, false);
		});
		// Its script is not among the game's files.
		Scene("worldSelection", delegate { });
		Scene("levelSelection", delegate {
			LevelSelectController select = Add<LevelSelectController>("LevelSelectController", null);
			select.backgrounds = new GameObject[QUARORIO_LevelManager.worldsCount];
			for (int i = 0; i < select.backgrounds.Length; i++)
				select.backgrounds[i] = Make("Background" + (i + 1), null, true);
			select.m_fadeTexture = Add<UITexture>("Fade", null);
			select.m_loadingText = Make("LoadingText", null, false);
			select.m_worldCoins = Add<UILabel>("WorldCoins", null);
			Button("BackButton", null, select, "backButtonPressed");
			// the grid that the README gives: 80 by 80 pixels a cell, level 1 at the bottom left
			for (int level = 1; level <= QUARORIO_LevelManager.levelsPerWorld; level++)
			{
				levelSelectCell cell = Add<levelSelectCell>("Level" + level, null);
				cell.level = level;
				// Level 7: (7 - 1) % 5 = 1 gives x 160 and (7 - 1) / 5 = 1 gives y 160; level 6
				// starts the second row at (80, 160).
				cell.transform.localPosition = new Vector3(80 * (1 + (level - 1) % 5), 80 * (1 + (level - 1) / 5), 0);
				// The collider matches the 80-pixel spacing, so neighbouring cells touch without
				// overlapping.
				cell.gameObject.AddComponent<BoxCollider2D>().size = new Vector2(80, 80);
			}
		});
		Scene("Intro", delegate {
			IntroController intro = Add<IntroController>("IntroController", null);
			intro.m_title = Add<UIWidget>("Title", null);
			intro.m_title.alpha = 0;
			intro.m_whiteFade = Add<UIWidget>("WhiteFade", null);
			// m_frames holds the same objects as m_framesWidgets, index for index.
			intro.m_frames = new GameObject[4];
			intro.m_framesWidgets = new UIWidget[4];
			for (int i = 0; i < 4; i++)
			{
				intro.m_framesWidgets[i] = Add<UITexture>("Frame" + (i + 1), null);
				intro.m_framesWidgets[i].alpha = 0;
				intro.m_frames[i] = intro.m_framesWidgets[i].gameObject;
			}
			intro.m_fadeTexture = Add<UITexture>("Fade", null);
			intro.m_loadingText = Make("LoadingText", null, false);
			Button("SkipButton", null, intro, "onSkipButton");
		});
		Scene("TestLevel", delegate {
			Add<GameManager>("GameManager", null);
			QUARORIO_LevelManager level = Add<QUARORIO_LevelManager>("LevelManager", null);
			level.m_redBlocks = new GameObject[] { Make("RedBlock1", null, true), Make("RedBlock2", null, true) };
			level.m_blueBlocks = new GameObject[] { Make("BlueBlock1", null, false), Make("BlueBlock2", null, false) };
			Tutorial tutorial = Add<Tutorial>("Tutorial", null);
			// Only a SwitchPressed close through TutorialManager.closeTutorial removes this
			// tutorial.
			tutorial.m_closeType = Tutorial.CloseType.SwitchPressed;
			Add<TutorialManager>("TutorialManager", null).m_currentTutorial = tutorial;
			Add<IngameGuiLoader>("IngameGuiLoader", null);
		});
		Scene("Scenes/IngameGUI", delegate {
			HudController hud = Add<HudController>("HUD", null);
			GameObject h = hud.gameObject;
			hud.m_coinAcquired1 = Make("Coin1", h, false);
			hud.m_coinAcquired2 = Make("Coin2", h, false);
			hud.m_coinAcquired3 = Make("Coin3", h, false);
			hud.m_levelText = Add<UILabel>("LevelLabel", h);
			UIButton switchButton = Button("SwitchButton", h, hud, "switchBlocks");
			hud.m_switchBlocksButton = switchButton.gameObject;
			hud.m_switchBlockClicked = Make("SwitchPressed", h, false);
			hud.m_fadeTexture = Add<UITexture>("HudFade", h);
			hud.m_loadingText = Make("HudLoadingText", h, false);
			hud.m_soundLegoClick = Clip("LegoClick");
			PauseController pause = Add<PauseController>("Pause", null);
			GameObject p = pause.m_pauseParent = Make("PauseMenu", pause.gameObject, false);
			pause.m_pausePanel = Add<UIWidget>("PausePanel", p);
			pause.m_fadeTexture = Add<UITexture>("PauseFade", pause.gameObject);
			pause.m_fadeTexture.alpha = 0;
			pause.m_loadingText = Make("PauseLoadingText", pause.gameObject, false);
			pause.m_pauseParticle = Make("PauseParticle", pause.gameObject, false);
			// The reset, menu and switch buttons sit on the HUD object and target the HUD, while
			// the pause controller holds all three here.
			pause.m_hudButtons = new UIButton[] { Button("ResetButton", h, hud, "onResetClick"), Button("MenuButton", h, hud, "onMenuClick"), switchButton };
			pause.m_bestScoreText = Add<UILabel>("BestScore", p);
			Button("ContinueButton", p, pause, "onContinue");
			Button("SkipLevelButton", p, pause, "onSkipLevel");
			Button("LevelsButton", p, pause, "onLevels");
			Button("MainMenuButton", p, pause, "onMainMenu");
			Add<TallyController>("Tally", null).m_tallyPanel = Make("TallyPanel", null, false);
			SphereBar bar = Add<SphereBar>("SphereBar", null);
			bar.spheresRed = new GameObject[3];
			bar.spheresEmpty = new GameObject[3];
			for (int i = 0; i < 3; i++)
			{
				bar.spheresRed[i] = Make("RedSphere" + (i + 1), bar.gameObject, true);
				bar.spheresEmpty[i] = Make("EmptySphere" + (i + 1), bar.gameObject, true);
			}
		});
	}

	// Frames of 1/30 s, for that long or until the game quits.
	public static void Wait(float seconds)
	{
		// Frames are seconds times 30, rounded: wait 1.5 gives 45 frames, and anything under 1/60
		// s gives none.
		for (int i = 0; i < Math.Round(seconds * 30) && Application.isPlaying; i++)
			Engine.Frame(1 / 30f);
	}

	public static void Run(string line)
	{
		// Invariant culture makes float.Parse take a dot, as in "wait 0.5", and makes Show print
		// numbers the same way on any machine.
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		// Runs of spaces collapse, and a blank line does nothing.
		string[] words = line.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0)
			return;
		try
		{
			// The second word is looked up as an object name whatever the command, and only active
			// objects are found; for "wait 2" the result goes unused.
			GameObject go = words.Length > 1 ? GameObject.Find(words[1]) : null;
			switch (words[0])
			{
			case "scene":
				Application.LoadLevel(words[1]);
				break;
			case "click":
				// The object must carry a UIButton; OnClick then goes to every script on it.
				if (go == null || go.GetComponent<UIButton>() == null)
					Console.WriteLine("click refused: no active button " + words[1]);
				else
					go.SendMessage("OnClick");
				break;
			case "send":
				if (go == null)
					Console.WriteLine("no active object " + words[1]);
				else if (words.Length > 3)
					go.SendMessage(words[2], int.Parse(words[3]));
				else
					go.SendMessage(words[2]);
				break;
			case "tap":
				FingerGestures.RaiseTap(new Vector2(float.Parse(words[1]), float.Parse(words[2])));
				break;
			case "key":
				// The name must match a KeyCode member exactly, such as Escape, which
				// GUIEventHandler answers.
				Engine.Press((KeyCode)Enum.Parse(typeof(KeyCode), words[1]));
				break;
			case "wait":
				Wait(float.Parse(words[1]));
				break;
			case "pref":
				// ProfileData read its keys in Awake when Loading was built, so a pref set here
				// changes only what is read later, such as rateUsShown or an achievement's flag.
				PlayerPrefs.SetInt(words[1], int.Parse(words[2]));
				break;
			case "show":
				Show();
				break;
			default:
				Console.WriteLine("unknown command: " + line);
				break;
			}
		}
		catch (Exception e)
		{
			// Missing words, unparsable numbers and unknown key names all end here as one line,
			// and the loop goes on.
			Console.WriteLine("bad command: " + line + " (" + e.Message + ")");
		}
	}

	/// <summary>
	/// Prints the level and timeScale, then one line per audio source and per object found;
	/// FindObjectsOfType leaves out inactive objects.
	/// </summary>
	static void Show()
	{
		Console.WriteLine("level " + Application.loadedLevelName + ", timeScale " + Time.timeScale);
		foreach (AudioSource source in UnityEngine.Object.FindObjectsOfType<AudioSource>())
			Console.WriteLine((source.loop ? "music " : "sfx ") + (source.clip == null ? "-" : source.clip.name) + (source.mute ? " muted" : ""));
		foreach (GameObject go in UnityEngine.Object.FindObjectsOfType<GameObject>())
		{
			string text = "  " + go.name;
			UILabel label = go.GetComponent<UILabel>();
			UIWidget widget = go.GetComponent<UIWidget>();
			UIProgressBar bar = go.GetComponent<UIProgressBar>();
			UIButton button = go.GetComponent<UIButton>();
			if (label != null)
				text += " \"" + label.text.Replace("\n", "\\n") + "\"";
			if (widget != null)
				text += " alpha " + widget.alpha;
			if (bar != null)
				text += " value " + bar.value;
			if (button != null)
				text += button.isEnabled ? " button" : " button disabled";
			Console.WriteLine(text);
		}
	}
}
