/*
 * Plays each job of the game end to end through the shared Play base. Each test sends text
 * commands in order through Do, and each wait advances the game clock. It then reads the outcome
 * from PlayerPrefs, active objects, UI texts, the loaded scene name and the accumulated log. Ads
 * and opened links leave no visible object, so they are checked only through log lines, and Count
 * is used where several such lines are expected.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>One test a job of ../shared/JOBS.md, in its order.</summary>
public class JobTests : Play
{
	[Fact]
	public void FirstRunTurnsSoundOnAndGrantsPointsOnce()
	{
		// The short waits let the main menu run its first frame; on a first run both sound
		// settings start on and the balance reads 5000.
		Do("wait 0.02", "load MainMenu", "wait 0.02");
		Assert.Equal(1, PlayerPrefs.GetInt("music"));
		Assert.Equal(1, PlayerPrefs.GetInt("sound"));
		Assert.True(GameObject.Find("Music").GetComponent<Toggle>().isOn);
		Assert.Equal("5000", Text("TotalCash"));
	}

	[Fact]
	public void MusicAndSoundTogglesAreSaved()
	{
		// The music source is fetched before any toggle so that the same component can be checked
		// for playback after each save.
		AudioSource music = GameObject.Find("Musix").GetComponent<AudioSource>();
		// Toggling both switches once stores 0 for each key and stops the music; a second Music
		// toggle stores 1 again and restarts playback.
		Do("toggle Music", "toggle Sound");
		Assert.Equal(0, PlayerPrefs.GetInt("music"));
		Assert.Equal(0, PlayerPrefs.GetInt("sound"));
		Assert.False(music.isPlaying);
		Do("toggle Music");
		Assert.Equal(1, PlayerPrefs.GetInt("music"));
		Assert.True(music.isPlaying);
	}

	[Fact]
	public void PlayShowsLoadingAndAnAdThenTheStoreAndTheLinksOpen()
	{
		// After 1.5 s the loading panel and an interstitial are expected; 0.5 s more, 2 s in all,
		// lands in the Store scene.
		Do("MainMenuUIController.BtnControl Play", "wait 1.5");
		Assert.True(Shown("Loading"));
		Assert.Contains("Google Mobile Ads showed its interstitial", log);
		Do("wait 0.5");
		Assert.Equal("Store", Scene);
		// Each of the three link buttons logs one opened URL, so exactly three such lines must
		// appear.
		Do("load MainMenu", "MainMenuUIController.BtnControl Rate", "MainMenuUIController.BtnControl More", "MainMenuUIController.BtnControl Privacy");
		Assert.Equal(3, Count(log, "Opened http"));
		// Start changes nothing while the MainMenu panel is shown; only once that panel is hidden
		// does Start load GamePlay.
		Do("MainMenuUIController.BtnControl Start", "wait 0.02");
		Assert.Equal("MainMenu", Scene);
		Do("hide MainMenu", "MainMenuUIController.BtnControl Start", "wait 0.02");
		Assert.Equal("GamePlay", Scene);
	}

	[Fact]
	public void EscapeOpensTheExitPanelWithAnAd()
	{
		Do("wait 0.02", "key Escape");
		Assert.True(Shown("ExitPanel"));
		Assert.Contains("Heyzap showed its video", log);
		// Two links and the rate button open three URLs, and Back closes the panel before OK
		// quits.
		Do("MainMenuUIController.ExitPanelLinks link1", "MainMenuUIController.ExitPanelLinks link2", "MainMenuUIController.ExitRate", "MainMenuUIController.ExitBack");
		Assert.Equal(3, Count(log, "Opened http"));
		Assert.False(Shown("ExitPanel"));
		Do("MainMenuUIController.ExitOK");
		Assert.True(Player.quit);
	}

	[Fact]
	public void AWatchedVideoPaysOncePerView()
	{
		// Each paid view adds 5000 points, so the first view takes 5000 to 10000 and shows the
		// message.
		Do("wait 0.02", "MainMenuUIController.BtnVideoClick");
		Assert.Equal("10000", Text("TotalCash"));
		Assert.Equal("Congratulations!! You've got 5000 Points", Text("CongoTxt"));
		// Waiting 2.02 s lets the first message clear; after the second view the balance is 15000,
		// the text is empty and the video button is hidden.
		Do("wait 2.02", "MainMenuUIController.BtnVideoClick", "wait 2.02");
		Assert.Contains("Google Mobile Ads showed its rewarded video", log);
		Assert.Equal("15000", Text("TotalCash"));
		Assert.Equal("", Text("CongoTxt"));
		Assert.False(Shown("WatchVideoBtn"));
	}

	[Fact]
	public void BrowsingRunsEveryAnimalOneWaypointOn()
	{
		// One step right shows the second animal, priced 4000, and the 1.5 s wait lets the animals
		// move along their routes.
		Do("load Store", "wait 0.02", "ChangeTexture.Change right", "wait 1.5");
		Assert.Equal("4000", Text("RequiredCash"));
		Assert.True(Shown("Buy"));
		Assert.False(Shown("Select"));
		// Each animal is expected within 0.2 units of its own waypoint, so the Bear and the Stag
		// are checked at different points.
		Assert.True(Vector3.Distance(GameObject.Find("Bear").transform.position, GameObject.Find("Waypoint0").transform.position) < 0.2f);
		Assert.True(Vector3.Distance(GameObject.Find("Stag").transform.position, GameObject.Find("Waypoint5").transform.position) < 0.2f);
		// Stepping back left returns to the animal already chosen, which shows Selected.
		Do("ChangeTexture.Change left");
		Assert.True(Shown("Selected"));
	}

	[Fact]
	public void BuyingPaysThePriceOrSaysSorry()
	{
		// Paying 4000 from the starting 5000 leaves 1000 in TotalCash and marks RobotStatus1 as
		// owned.
		Do("load Store", "wait 0.02", "ChangeTexture.Change right", "ChangeTexture.BtnAction Buy");
		Assert.Equal(1000, PlayerPrefs.GetFloat("TotalCash"));
		Assert.Equal(1, PlayerPrefs.GetInt("RobotStatus1"));
		Assert.True(Shown("Select"));
		// The next animal costs more than the 1000 left, so Buy shows the sorry dialog and
		// RobotStatus2 stays 0.
		Do("ChangeTexture.Change right", "ChangeTexture.BtnAction Buy");
		Assert.True(Shown("SorryDialog"));
		Assert.Equal(0, PlayerPrefs.GetInt("RobotStatus2"));
		Do("ChangeTexture.SorryBack");
		Assert.False(Shown("SorryDialog"));
	}

	[Fact]
	public void AnOwnedAnimalIsSelectedThenLevelSelectOrBack()
	{
		// Buying and selecting the entry one step right of the start stores SelectAnimal as 2.
		Do("load Store", "wait 0.02", "ChangeTexture.Change right", "ChangeTexture.BtnAction Buy", "ChangeTexture.BtnAction Select");
		Assert.Equal(2, PlayerPrefs.GetInt("SelectAnimal"));
		Assert.True(Shown("PlayBtn"));
		// Proceed plays a Unity Ads video before level select; Back from a freshly loaded Store
		// returns to the main menu.
		Do("ChangeTexture.BtnAction proceed", "wait 0.02");
		Assert.Contains("Unity Ads showed its video", log);
		Assert.Equal("SelectLevel", Scene);
		Do("load Store", "ChangeTexture.BtnAction back", "wait 0.02");
		Assert.Equal("MainMenu", Scene);
	}

	[Fact]
	public void AStoreVideoAddsPoints()
	{
		// A store video pays the same 5000 as the main menu one, giving 10000 and then 15000.
		Do("load Store", "wait 0.02", "ChangeTexture.BtnVideoClick", "wait 0.02");
		Assert.Equal("10000", Text("TotalCash"));
		Do("ChangeTexture.BtnVideoClick", "wait 0.02");
		Assert.Contains("Google Mobile Ads showed its rewarded video", log);
		Assert.Equal("15000", Text("TotalCash"));
	}

	[Fact]
	public void NumberedButtonsPickTheAnimal()
	{
		Do("load Store", "AnimalSelection.SelectAnimal 3", "wait 0.02");
		Assert.Equal(3, PlayerPrefs.GetInt("SelectAnimal"));
		Assert.Equal("SelectLevel", Scene);
		Do("load Store", "AnimalSelection.Back", "wait 0.02");
		Assert.Equal("MainMenu", Scene);
	}

	[Fact]
	public void LevelButtonsAndPicturesFollowTheAnimal()
	{
		// For animal 2, a cleared first level leaves exactly levels 1 and 2 unlocked.
		PlayerPrefs.SetInt("SelectAnimal", 2);
		PlayerPrefs.SetInt("2_Level_1", 1);
		// Level index 2 is still locked, so even after 8 s only a log line is expected and the
		// scene stays put.
		Do("load SelectLevel", "wait 0.02", "LevelSelection.LevelLoad 2", "wait 8");
		Assert.Contains("2 is locked", log);
		Assert.Equal("SelectLevel", Scene);
		Do("LevelSelection.LevelLoad 1", "wait 0.02");
		Assert.Equal(new[] { true, true, false }, Unlocked().Take(3));
		// With animal 2 chosen, both the map and the loading picture use the Bear sprites.
		Assert.Equal("BearMap", GameObject.Find("SelectLevel").GetComponent<Image>().sprite.name);
		Assert.Equal("BearLoading", GameObject.Find("Loading").GetComponent<Image>().sprite.name);
	}

	[Fact]
	public void OpeningALevelShowsLoadingThenTheHint()
	{
		PlayerPrefs.SetInt("SelectAnimal", 1);
		PlayerPrefs.SetInt("LevelLoaded", 5);
		// LevelLoaded starts at 5 and must read 0 once the Hint scene has loaded from index 0.
		Do("load SelectLevel", "wait 0.02", "LevelSelection.LevelLoad 0", "wait 2.02");
		Assert.Contains("Google Mobile Ads showed its interstitial", log);
		// After 2.02 s the interstitial has run and LoadingScreen has replaced Loading; the Hint
		// scene follows 4 s later.
		Assert.True(Shown("LoadingScreen"));
		Assert.False(Shown("Loading"));
		Do("wait 4");
		Assert.Equal("Hint", Scene);
		Assert.Equal(0, PlayerPrefs.GetInt("LevelLoaded"));
		Do("load SelectLevel", "LevelSelection.BtnBack", "wait 0.02");
		Assert.Equal("MainMenu", Scene);
	}

	[Fact]
	public void TheHintStatesTheObjectiveThenStartsTheLevel()
	{
		PlayerPrefs.SetInt("SelectAnimal", 2);
		PlayerPrefs.SetInt("LevelLoaded", 2);
		Do("load Hint", "wait 0.02");
		Assert.Equal("Kill 3 Bear in 45 Sec. ", Text("Objective"));
		Assert.Equal("1500", Text("Cash"));
		Assert.True(Shown("Bear"));
		// Start shows the loading panel at once, and GamePlay loads after an interstitial, checked
		// 1.52 s later.
		Do("UIController.BtnControl Start");
		Assert.True(Shown("LoadingPanel"));
		Do("wait 1.52");
		Assert.Contains("Google Mobile Ads showed its interstitial", log);
		Assert.Equal("GamePlay", Scene);
	}

	[Fact]
	public void ALevelSetsUpTheHerdCountdownAndTarget()
	{
		// Level 1 of animal 1 activates only Stag2 to Stag4, matching its target of 3, and starts
		// a one-minute countdown.
		Level(1, 1);
		Assert.Equal(new[] { "Stag2", "Stag3", "Stag4" }, Player.active.Where(o => o.GetComponent<AnimControler>()).Select(o => o.name));
		Assert.Equal("0 / 3", Text("Target"));
		Assert.Equal("01:00", Text("Timer"));
		// After 1.5 s, 58.5 s remain and the display shows 00:58.
		Do("wait 1.5");
		Assert.Equal("00:58", Text("Timer"));
	}

	[Fact]
	public void AnimalsPatrolOnTheTerrainThenChargeAfterAKill()
	{
		Level(1, 0);
		GameObject stag = GameObject.Find("Stag1");
		AnimControler control = stag.GetComponent<AnimControler>();
		// The 4-unit lift is undone within one frame, so the stag's height is held at the
		// terrain's 0.
		stag.transform.position += new Vector3(0, 4, 0);
		Do("wait 0.02");
		Assert.Equal(0f, stag.transform.position.y);
		Assert.True(stag.GetComponent<Animation>().IsPlaying("walk"));
		// After 2 s the stag has moved past its first waypoint and is idle.
		Do("wait 2");
		Assert.NotSame(control.Points[0], control.currentPoint);
		Assert.True(stag.GetComponent<Animation>().IsPlaying("idle1"));
		// A kill makes the remaining stag charge: 6 s later it is attacking and the level has
		// failed.
		Do("tap Stag0", "wait 6");
		Assert.True(stag.GetComponent<Animation>().IsPlaying("hornAttack1"));
		Assert.True(Shown("LevelFail_Menu"));
		Level(1, 0);
		control = GameObject.Find("Stag1").GetComponent<AnimControler>();
		string states = "";
		for (int frame = 0; frame < 2250; frame++)
		{
			Do("wait 0.02");
			states += control.is_Idle ? 'I' : control.is_Walk ? 'W' : 'R';
		}
		// No frame may differ from both of its neighbours, so each state lasts at least two
		// frames: IWI fails, while IWWI passes.
		Assert.DoesNotContain(Enumerable.Range(1, states.Length - 2), f => states[f] != states[f - 1] && states[f] != states[f + 1]);
		Level(1, 0);
		stag = GameObject.Find("Stag1");
		// Placed at x = 40, the stag heads back within 1 s, and after a kill it still reaches the
		// player and attacks within 16 s.
		stag.transform.position = new Vector3(40, 0, 0);
		Do("wait 1");
		Assert.True(stag.transform.position.x < 39);
		Do("tap Stag0", "wait 16");
		Assert.True(stag.GetComponent<Animation>().IsPlaying("hornAttack1"));
	}

	[Fact]
	public void AShotAnimalFallsAndCounts()
	{
		Level(1, 0);
		// A shot hides the animal at once, raises the count to 1 of 2 and shows HitText, which is
		// gone 2.02 s later.
		Do("tap Stag0", "wait 0.02");
		Assert.False(Shown("Stag0"));
		Assert.Equal("1 / 2", Text("Target"));
		Assert.True(Shown("HitText"));
		Do("wait 2.02");
		Assert.False(Shown("HitText"));
	}

	[Fact]
	public void ReachingTheTargetCompletesTheLevelAndUnlocksTheNext()
	{
		Level(1, 0);
		// Two kills meet the target of 2; within 3.1 s the complete menu replaces the HUD, pays
		// 800 and unlocks 1_Level_1.
		Do("tap Stag0", "tap Stag1", "wait 3.1");
		Assert.Equal("2 / 2", Text("Target"));
		Assert.True(Shown("LevelComplete_Menu"));
		Assert.False(Shown("HUD"));
		Assert.Equal(800, PlayerPrefs.GetFloat("LevelCash"));
		Assert.Equal(1, PlayerPrefs.GetInt("1_Level_1"));
		Level(1, 0);
		// Kills landing 27.5 s in must still complete the level for the same 800, and no fail menu
		// may follow.
		Do("wait 27.5", "tap Stag0", "tap Stag1", "wait 5");
		Assert.True(Shown("LevelComplete_Menu"));
		Assert.False(Shown("LevelFail_Menu"));
		Assert.Equal(800, PlayerPrefs.GetFloat("LevelCash"));
	}

	[Fact]
	public void RunningOutOfTimeFailsTheLevel()
	{
		Level(1, 0);
		// With no kills, the fail menu shows after 32.1 s, LevelCash is 500 and the stag attack is
		// the last sound played.
		Do("wait 32.1");
		Assert.True(Shown("LevelFail_Menu"));
		Assert.Equal(500, PlayerPrefs.GetFloat("LevelCash"));
		Assert.Equal("StagAttack", GameObject.Find("GameManager").GetComponent<AudioSource>().lastOneShot.name);
	}

	[Fact]
	public void PauseStopsTimeUntilResumeAndMainLeaves()
	{
		Level(1, 0);
		// The paused timer must not advance, so after the 1 s wait it still reads 00:29.
		Do("UIController.BtnControl Pause", "wait 1");
		Assert.True(Shown("Pause_Menu"));
		Assert.Contains("Unity Ads showed its video", log);
		Assert.Equal("00:29", Text("Timer"));
		Do("UIController.BtnControl Resume");
		Assert.False(Shown("Pause_Menu"));
		Assert.True(Shown("HUD"));
		Assert.Equal(1, Time.timeScale);
		Do("UIController.BtnControl Pause", "UIController.BtnControl Main", "wait 0.02");
		Assert.Equal("MainMenu", Scene);
	}

	[Fact]
	public void KillWavesHealthAndMenusOfTheGameManager()
	{
		Level(1, 0);
		// Nine kills raise Level from 5 to 6; 3.02 s later the LevelUp panel is shown and time is
		// stopped.
		PlayerPrefs.SetInt("Level", 5);
		Kills(9);
		Assert.Equal(6, PlayerPrefs.GetInt("Level"));
		Do("wait 3.02");
		Assert.True(Shown("LevelUp"));
		Assert.Equal(0, Time.timeScale);
		// Two hits of 200 health empty the slider and show GameOver.
		GameObject.Find("GameManager").SendMessage("CalculatePlayerHealth", 200f);
		GameObject.Find("GameManager").SendMessage("CalculatePlayerHealth", 200f);
		Assert.True(Shown("GameOver"));
		Assert.Equal(0, GameObject.Find("PlayerHealth").GetComponent<Slider>().value);
		Do("GameManagerS.LoadMenu 0", "key Escape");
		Assert.True(Player.quit);
	}

	[Fact]
	public void GameMenuPauseOpensThePauseMenuAndResumeClosesIt()
	{
		Level(1, 0);
		// The game menu's Pause and Resume switch PauseMenu and the time scale between 0 and 1,
		// and Retry reloads GamePlay with the menu closed.
		Do("GameUIController.BtnControl Pause");
		Assert.True(Shown("PauseMenu"));
		Assert.Equal(0, Time.timeScale);
		Do("GameUIController.BtnControl Resume");
		Assert.False(Shown("PauseMenu"));
		Assert.Equal(1, Time.timeScale);
		Do("GameUIController.BtnControl Pause", "GameUIController.BtnControl Retry", "wait 0.02");
		Assert.Equal("GamePlay", Scene);
		Assert.False(Shown("PauseMenu"));
	}

	[Fact]
	public void TheTimerCountsDownThenEndsTheGame()
	{
		// NewTimer builds the timer outside any scene with a 5 s game time, and game over is
		// expected only after 3.02 + 2.1 = 5.12 s.
		Timer timer = NewTimer(5);
		Do("wait 3.02");
		Assert.False(timer.hint.activeSelf);
		Assert.True(timer.hud.activeSelf);
		Assert.Equal("00:02", timer.time.text);
		Assert.Equal(3f, Timer.remaintime, 2);
		Assert.False(timer.gameover.activeSelf);
		Do("wait 2.1");
		Assert.True(timer.gameover.activeSelf);
	}

	[Fact]
	public void AnObjectLoopsThroughItsWaypoints()
	{
		Level(1, 0);
		GameObject bird = GameObject.Find("Bird");
		GameObject[] points = bird.GetComponent<MovetoWayPoint>().wayPoints;
		List<int> passed = new List<int>();
		// 250 frames of 0.02 s give the bird 5 s to complete a loop.
		for (int frame = 0; frame < 250; frame++)
		{
			Do("wait 0.02");
			// A point counts as reached within 3 units; FindIndex returns -1 while the bird is
			// between points.
			int near = Array.FindIndex(points, p => Vector3.Distance(p.transform.position, bird.transform.position) < 3);
			// Only a change of nearest point is recorded, so lingering near one point adds it just
			// once.
			if (near >= 0 && (passed.Count == 0 || passed[^1] != near))
				passed.Add(near);
		}
		// The first five visits must be 0, 1, 2, 3 and then 0 again, showing that the route wraps.
		Assert.Equal(new[] { 0, 1, 2, 3, 0 }, passed.Take(5));
	}
}
