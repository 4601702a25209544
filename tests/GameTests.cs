using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Drives the game's scripts as example/ joins them; each test starts from a cleared engine and a new profile.
public class GameTests
{
	StringWriter m_log = new StringWriter();
	static readonly string[] Paused = { "scene TestLevel", "wait 0.5", "click MenuButton", "wait 0.3" };

	public GameTests()
	{
		Engine.Reset();
		PlayerPrefs.DeleteAll();
		Console.SetOut(m_log);
		Program.Register();
	}

	// The game's start, through the loading screen into the main menu.
	static void Start(params string[] commands)
	{
		Application.LoadLevel("Loading");
		Run("wait 1");
		Run(commands);
	}

	static void Run(params string[] commands)
	{
		foreach (string command in commands)
			Program.Run(command);
	}

	static GameObject Find(string name)
	{
		return GameObject.Find(name);
	}

	static string Label(string name)
	{
		return Find(name).GetComponent<UILabel>().text;
	}

	static bool Enabled(string button)
	{
		return Find(button).GetComponent<UIButton>().isEnabled;
	}

	int Logged(string line)
	{
		return m_log.ToString().Split('\n').Count(l => l.Contains(line));
	}

	[Fact]
	public void LoadingScreenActivatesPlayGamesFillsTheBarThenLoadsTheMainMenu()
	{
		Application.LoadLevel("Loading");
		Run("wait 0.1");
		Assert.IsType<GooglePlayGames.PlayGamesPlatform>(Social.Active);
		Assert.NotNull(Find("Splash"));
		Run("wait 0.2");
		Assert.Equal(0.9f, Find("ProgressBar").GetComponent<UIProgressBar>().value);
		Run("wait 0.5");
		Assert.Equal("main", Application.loadedLevelName);
	}

	[Fact]
	public void IntroLoadsTheLevelAndReportsWatchIntroOnceWhenWatchedToItsEnd()
	{
		Start("pref selectedWorld 1", "scene Intro", "wait 1", "click SkipButton", "wait 1");
		Assert.Equal("TestLevel", Application.loadedLevelName);
		Assert.Equal(0, Logged("WatchIntro"));
		Run("scene Intro", "wait 24", "scene Intro", "wait 24");
		Assert.Equal("TestLevel", Application.loadedLevelName);
		Assert.Equal(1, Logged("WatchIntro"));
	}

	[Fact]
	public void LevelSelectStartsOnlyOpenLevelsAndGoesBackToTheWorlds()
	{
		PlayerPrefs.SetInt("worldCoins1", 30);
		PlayerPrefs.SetInt("levelUnblocked1_0", 1);
		Start("scene levelSelection", "wait 0.1");
		Assert.Equal("0 / 75", Label("WorldCoins"));
		Run("tap 80 80", "wait 0.5");
		Assert.Equal("Intro", Application.loadedLevelName);
		Run("pref selectedWorld 2", "scene levelSelection", "wait 0.1");
		Assert.Equal("30 / 75", Label("WorldCoins"));
		Run("tap 160 80", "wait 0.5");
		Assert.Equal("levelSelection", Application.loadedLevelName);
		Run("tap 80 80", "wait 0.5");
		Assert.Equal("TestLevel", Application.loadedLevelName);
		Assert.Equal(1, PlayerPrefs.GetInt("selectedLevel"));
		Run("scene levelSelection", "wait 0.1", "key Escape", "wait 0.5");
		Assert.Equal("worldSelection", Application.loadedLevelName);
	}

	[Fact]
	public void HudShowsTheLevelAndCoinsSwitchesBlocksUnlessPausedAndResets()
	{
		Start("pref selectedWorld 2", "pref selectedLevel 7", "scene TestLevel", "wait 0.5", "send HUD addCoin", "send HUD addCoin");
		Assert.Equal("Level\n2 - 7", Label("LevelLabel"));
		Assert.Equal("GameMusic", UnityEngine.Object.FindObjectsOfType<AudioSource>().First(s => s.loop).clip.name);
		Assert.NotNull(Find("Coin2"));
		Assert.Null(Find("Coin3"));
		Run("click SwitchButton");
		Assert.NotNull(Find("BlueBlock1"));
		Assert.Null(Find("RedBlock1"));
		Assert.Null(Find("Tutorial"));
		Assert.Equal(1, QUARORIO_LevelManager.instance.m_levelMoves);
		GameManager.instance.pauseGame();
		Run("click SwitchButton");
		Assert.Equal(1, QUARORIO_LevelManager.instance.m_levelMoves);
		GameManager.instance.resumeGame();
		TallyController.instance.m_tallyPanel.SetActive(true);
		Run("click ResetButton", "wait 0.5");
		Assert.Null(Find("TallyPanel"));
		Assert.Null(Find("Coin1"));
		Assert.NotNull(Find("RedBlock1"));
		Assert.Equal(0, QUARORIO_LevelManager.instance.m_levelMoves);
		Run("click SwitchButton");
		Assert.Null(Find("RedBlock1"));
	}

	[Fact]
	public void PauseShowsTheBestScoreResumesSkipsAndLeaves()
	{
		PlayerPrefs.SetInt("levelScore1_6", 1200);
		Start("pref selectedWorld 2", "pref selectedLevel 7");
		Run(Paused);
		Assert.Equal(0, Time.timeScale);
		Assert.False(Enabled("ResetButton"));
		Assert.Equal("Best score: 1200", Label("BestScore"));
		Run("click ContinueButton", "wait 0.3");
		Assert.Equal(1, Time.timeScale);
		Assert.True(Enabled("ResetButton"));
		Run("click MenuButton", "wait 0.3", "click SkipLevelButton", "wait 0.5");
		Assert.Equal(1, Logged("Flurry: Skip Level Level=32"));
		Assert.Equal("Level\n2 - 8", Label("LevelLabel"));
		Assert.Equal(8, PlayerPrefs.GetInt("selectedLevel"));
		Assert.True(ProfileData.instance.isLevelUnblocked(1, 7));
		Assert.Null(Find("PauseMenu"));
		for (int i = 0; i < 2; i++)
		{
			Run("pref selectedLevel 25");
			Run(Paused);
			Run("click SkipLevelButton", "wait 0.5");
			Assert.Equal("worldSelection", Application.loadedLevelName);
		}
		Assert.True(ProfileData.instance.isLevelUnblocked(2, 0));
		Assert.Equal(1, Logged("OpenURL market://details?id="));
		Run(Paused);
		Run("click LevelsButton", "wait 0.5");
		Assert.Equal("levelSelection", Application.loadedLevelName);
		Assert.Equal(1, Time.timeScale);
		Run(Paused);
		Run("click MainMenuButton", "wait 0.5");
		Assert.Equal("main", Application.loadedLevelName);
	}

	[Fact]
	public void SettingsOpenResetDataShowCreditsOpenLevelsAndFollowTheBackKey()
	{
		Start("click SettingsButton", "wait 0.3");
		Assert.NotNull(Find("Settings"));
		Assert.False(Enabled("SettingsButton"));
		Run("click MoreGamesButton", "click ResetDataButton", "wait 0.3", "key Escape", "wait 0.3");
		Assert.Null(Find("ResetMessage"));
		Assert.True(ProfileData.instance.isLevelUnblocked(3, 24));
		Run("click ResetDataButton", "wait 0.3", "click ResetYesButton", "wait 0.3");
		Assert.False(ProfileData.instance.isLevelUnblocked(3, 24));
		Assert.True(ProfileData.instance.isLevelUnblocked(0, 0));
		Run("click CreditsButton");
		Assert.Null(Find("Settings"));
		Assert.NotNull(Find("Credits"));
		Assert.Equal(1, Logged("WatchCredits"));
		Run("key Escape", "wait 0.1");
		Assert.NotNull(Find("Settings"));
		Assert.Null(Find("Credits"));
		Run("key Escape", "wait 0.3");
		Assert.Null(Find("Settings"));
		Assert.True(Enabled("SettingsButton"));
		Run("key Escape", "wait 0.1");
		Assert.False(Application.isPlaying);
	}

	[Fact]
	public void MusicAndSoundButtonsMuteTheirSourcesAndTheNextStartKeepsIt()
	{
		Start("click MusicButton", "click SoundButton");
		Assert.All(UnityEngine.Object.FindObjectsOfType<AudioSource>(), s => Assert.True(s.mute));
		Engine.Reset();
		Start();
		Assert.All(UnityEngine.Object.FindObjectsOfType<AudioSource>(), s => Assert.True(s.mute));
		Assert.NotNull(Find("MusicMute"));
		Run("click MusicButton", "click SoundButton");
		Assert.All(UnityEngine.Object.FindObjectsOfType<AudioSource>(), s => Assert.False(s.mute));
	}

	[Fact]
	public void MainMenuActivatesPlayHavenAndTheLevelLoadsItsGuiWithTheSphereBar()
	{
		Start();
		Assert.NotNull(Find("PlayHavenManager"));
		Run("scene TestLevel", "wait 0.1");
		Assert.NotNull(Find("HUD"));
		Assert.Equal("Level\n1 - 1", Label("LevelLabel"));
		Assert.NotNull(Find("RedSphere1"));
		Run("send SphereBar Activate 2");
		Assert.Null(Find("RedSphere1"));
		Assert.NotNull(Find("RedSphere3"));
	}

	[Fact]
	public void TheStartReachesTheMainMenuOfItsScreensQuality()
	{
		Console.SetIn(new StringReader("wait 2\n"));
		Program.Main(new string[] { "-screen-height", "720" });
		Assert.Equal("main_HD", Application.loadedLevelName);
	}
}
