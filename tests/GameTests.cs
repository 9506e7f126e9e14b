// Tests of the game's jobs, played through the example's scenes as a player would.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// xUnit makes a new instance for each test, so this runs before every test. PlayerPrefs and
/// Application.quit are static and would otherwise carry over between tests; each test loads its
/// own scene.
/// </summary>
public class GameTests {
	public GameTests(){
		PlayerPrefs.DeleteAll();
		Application.quit = false;
	}

	/// <summary>
	/// First throws when no object in the current scene has the name, which fails the test.
	/// </summary>
	static GameObject Find(string name){ return Application.objects.First(o => o.name == name); }
	static bool Shown(string name){ return Find(name).activeSelf; }
	static string SpriteOf(string name){ return Find(name).GetComponent<Image>().sprite.name; }

	/// <summary>
	/// Each line must be known; the line itself is the failure message.
	/// </summary>
	static void Play(params string[] lines){
		foreach (var line in lines) Assert.True(Program.Run(line), line);
	}

	[Fact]
	public void MenuButtonsOpenAndCloseDialogs(){
		Program.Start("MainMenu");
		Play("Setting");
		Assert.True(Shown("settingDialog"));
		Play("SettingBack", "Exit");
		Assert.False(Shown("settingDialog"));
		Assert.True(Shown("closeDialog"));
		Play("No");
		Assert.False(Shown("closeDialog"));
		Play("Play");
		Assert.Equal("modes", Application.loadedLevelName);
	}

	[Fact]
	public void MenuEscapeClosesTheOpenDialogElseQuits(){
		Program.Start("MainMenu");
		Play("Setting", "esc");
		Assert.False(Shown("settingDialog"));
		Play("Exit", "esc");
		Assert.False(Shown("closeDialog"));
		Assert.False(Application.quit);
		Play("esc");
		Assert.True(Application.quit);
		// Each button gets a fresh scene and a cleared quit flag, so the assertion can only pass
		// through that button.
		foreach (var button in new[] { "Yes", "More" }) {
			Application.quit = false;
			Program.Start("MainMenu");
			Play("Exit", button);
			Assert.True(Application.quit, button);
		}
	}

	[Fact]
	public void SoundAndMusicAreSavedAndShownAgain(){
		Program.Start("MainMenu");
		// With PlayerPrefs cleared, loading the menu alone must already store MusicStatus as ON.
		Assert.Equal("ON", PlayerPrefs.GetString("MusicStatus"));
		Play("MusicChange", "SoundChange");
		Assert.Equal("OFF", PlayerPrefs.GetString("SoundStatus"));
		Assert.True(Find("SoundAudio").GetComponent<AudioSource>().mute);
		// Reloading keeps PlayerPrefs, so the sprites and mute flags seen next must come from the
		// saved OFF values.
		Program.Start("MainMenu");
		Assert.Equal("MusicOff", SpriteOf("musicButton"));
		Assert.Equal("SoundOff", SpriteOf("soundButton"));
		Assert.True(Find("MusicAudio").GetComponent<AudioSource>().mute);
		Assert.True(Find("SoundAudio").GetComponent<AudioSource>().mute);
		Play("MusicChange");
		Assert.Equal("MusicOn", SpriteOf("musicButton"));
		Assert.False(Find("MusicAudio").GetComponent<AudioSource>().mute);
	}

	[Theory]
	[InlineData("levelSelectionTimeTrial", "level2")]
	[InlineData("levelSelectionSurvival", "level2Survival")]
	public void SelectionLocksUntilUnlockedThenLoadsTheLevel(string scene, string level){
		Program.Start(scene);
		Play("SelectScene " + level);
		Assert.True(Shown("lockedButton"));
		Assert.False(Shown("NextButton"));
		Assert.Equal("selected", SpriteOf("level2"));
		Assert.Equal("UnSelected", SpriteOf("level1"));
		// The unlock key is the level's scene name itself, as in "level2Survival".
		PlayerPrefs.SetInt(level, 1);
		// SelectScene and DisplayLoading each run one frame and "wait 3.9" runs 195 more, so the
		// level must not load within about 3.9 seconds, yet must load within the next 0.2.
		Play("SelectScene " + level, "DisplayLoading", "wait 3.9");
		Assert.True(Shown("NextButton") && Shown("LoadingDialogue"));
		Assert.Equal(scene, Application.loadedLevelName);
		Play("wait 0.2");
		Assert.Equal(level, Application.loadedLevelName);
		Program.Start(scene);
		Play("Back");
		Assert.Equal("modes", Application.loadedLevelName);
		Program.Start(scene);
		Play("esc");
		Assert.Equal("MainMenu", Application.loadedLevelName);
	}

	[Fact]
	public void IntroCameraFliesInOncePlayStarts(){
		Program.Start("level1");
		Play("wait 1", "levelDescriptionOK", "wait 1");
		// The range leaves room for the 0.02-second frame steps.
		Assert.InRange(Find("introCamera").transform.position.z, 9.5f, 10.5f);
		Assert.False(Shown("Gas"));
		Play("wait 1.1");
		Assert.False(Shown("introCamera"));
		Assert.True(new[] { "Gas", "brake", "timer", "MainCam" }.All(Shown));
	}

	[Fact]
	public void LevelPausesCountsAndCompletes(){
		Program.Start("level1");
		Play("wait 1", "esc", "Pause");
		Assert.Equal(0f, Time.timeScale);
		Assert.False(Shown("pauseDialog"));
		// Escape is handled in the frame after the line, so the pause dialog is checked only after
		// that frame has run.
		Play("levelDescriptionOK", "esc");
		Assert.True(Shown("pauseDialog"));
		Assert.Equal(0f, Time.timeScale);
		Play("esc", "updateCheckPointsCounter");
		Assert.False(Shown("pauseDialog"));
		Assert.Equal(1f, Time.timeScale);
		// Build sets totalCheckPoints to 3, so one counted checkpoint leaves "2".
		Assert.Equal("2", Find("remainingCheckPoints").GetComponent<Text>().text);
		Play("LevelComplete");
		Assert.True(Shown("levelCompletePanel"));
		Assert.Equal(0f, Time.timeScale);
		Assert.Equal(1, PlayerPrefs.GetInt("level2"));
		Program.Start("level4Survival");
		Play("LevelComplete");
		// A Survival level unlocks the next Survival key only, and leaves the plain level key at
		// 0.
		Assert.Equal(1, PlayerPrefs.GetInt("level5Survival"));
		Assert.Equal(0, PlayerPrefs.GetInt("level5"));
	}

	[Fact]
	public void LevelButtonsOpenTheirScenes(){
		Program.Start("MainMenu");
		// Pairs each button with the scene it must load; level3 is rebuilt before each one.
		foreach (var (button, scene) in new[] { ("Home", "MainMenu"), ("PlayNextLevel", "levelSelectionTimeTrial"), ("PlayNextLevelSurvival", "levelSelectionSurvival"), ("Reload", "level3") }) {
			Program.Start("level3");
			Play("levelDescriptionOK", button);
			Assert.Equal(scene, Application.loadedLevelName);
		}
		// After Reload, the fresh level3 shows its description panel again.
		Assert.True(Shown("levelDescriptionPanel"));
	}

	[Fact]
	public void CarStayingAtTheFinishCompletesTheLevel(){
		Program.Start("level2");
		// The Player stays at the finish for about 1.9 seconds without completing the level, and
		// 0.2 seconds later it must be complete.
		Play("levelDescriptionOK", "wait 3", "enter Player", "wait 1.9");
		Assert.False(Shown("levelCompletePanel"));
		Play("wait 0.2");
		Assert.True(Shown("levelCompletePanel"));
	}

	[Theory]
	[InlineData("Player", "leave", 60)]
	[InlineData("Enemy", "wait 0", 60)]
	[InlineData("Player", "wait 0", 1)]
	public void FinishCompletesNothingWhenLeftOtherOrLate(string tag, string then, float time){
		Program.Start("level1");
		Play("levelDescriptionOK", "wait 3");
		// Set after the waits so the value holds from here; 1 second runs out before the player
		// has stayed long enough.
		Find("timer").GetComponent<Timer>().RemainingTime = time;
		Play("enter " + tag, "wait 1", then, "wait 2");
		Assert.False(Shown("levelCompletePanel"));
	}

	[Fact]
	public void TimerFailsTheLevelWhenTimeRunsOut(){
		Program.Start("level1Survival");
		// Build gives the timer 60 seconds and it counts only while active, so failure must come
		// between 61 and 62.1 seconds after levelDescriptionOK.
		Play("levelDescriptionOK", "wait 61");
		Assert.False(Shown("levelFailedPanel"));
		Play("wait 1.1");
		Assert.True(Shown("levelFailedPanel"));
		// The time scale stays 1 right after the failure and must reach 0 within the next 1.6
		// seconds.
		Assert.Equal(1f, Time.timeScale);
		Play("wait 1.6");
		Assert.Equal(0f, Time.timeScale);
	}

	[Fact]
	public void ModesBackKeyQuitsWhenNoAdHandlesIt(){
		Program.Start("modes");
		Assert.False(Application.quit);
		// onBackPressed returns false here, so escape must end in a quit.
		Play("esc");
		Assert.True(Application.quit);
	}
}
