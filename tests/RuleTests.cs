/*
 * Checks the rules beneath the jobs: shared level tables, store wrapping, per-animal unlocks, when
 * rewards pay, kill waves and how open menus block or route input. Each test sets its state
 * directly through PlayerPrefs or host commands, then compares values across scenes or across
 * repeated calls.
 */
using System.Linq;
using GoogleMobileAds.Api;
using UnityEngine;
using Xunit;

/// <summary>The rules, branches and harmless mistakes that the jobs rest on.</summary>
public class RuleTests : Play
{
	[Fact]
	public void HintAndLevelShareTheLevelTable()
	{
		// For animal 6, each level from 0 to 7 is opened first as a hint and then as GamePlay, and
		// the two must agree.
		for (int level = 0; level <= 7; level++)
		{
			PlayerPrefs.SetInt("SelectAnimal", 6);
			PlayerPrefs.SetInt("LevelLoaded", level);
			Do("load Hint", "wait 0.02");
			// An objective such as "Kill 3 Bear in 45 Sec. " gives word 1 as the target, 3, and
			// word 4 as the seconds, 45; these are expected as "0 / 3" and "00:45".
			string[] objective = Text("Objective").Split(' ');
			int target = int.Parse(objective[1]), seconds = int.Parse(objective[4]);
			Do("load GamePlay", "wait 0.02");
			Assert.Equal("0 / " + target, Text("Target"));
			Assert.Equal($"{seconds / 60:00}:{seconds % 60:00}", Text("Timer"));
			// The number of active animals must also equal the target.
			Assert.Equal(target, Player.active.Count(o => o.GetComponent<AnimControler>()));
		}
	}

	[Fact]
	public void TheStoreWrapsAndItsButtonsFollowOwnershipAndChoice()
	{
		// With animal 3 chosen, the store opens on an owned entry that is not the choice, and one
		// step left wraps to an unowned entry priced 12000.
		PlayerPrefs.SetInt("SelectAnimal", 3);
		Do("load Store", "wait 0.02");
		Assert.True(Shown("Select"));
		Assert.False(Shown("PlayBtn"));
		Do("ChangeTexture.Change left");
		Assert.True(Shown("Buy"));
		Assert.Equal("12000", Text("RequiredCash"));
		// Three steps right reach the chosen animal, which shows Selected and PlayBtn; four more
		// land on an owned entry with no price image.
		Do("ChangeTexture.Change right", "ChangeTexture.Change right", "ChangeTexture.Change right");
		Assert.True(Shown("Selected"));
		Assert.True(Shown("PlayBtn"));
		Assert.False(Shown("Buy"));
		Do("ChangeTexture.Change right", "ChangeTexture.Change right", "ChangeTexture.Change right", "ChangeTexture.Change right");
		Assert.True(Shown("Select"));
		Assert.False(Shown("RequiredCashImage"));
	}

	[Fact]
	public void LevelsUnlockPerAnimal()
	{
		// Clearing animal 2's first level unlocks that animal's second button, while animal 1
		// keeps only its first button open.
		Level(2, 0);
		Do("tap Bear0", "tap Bear1", "wait 3.1");
		Assert.Equal(1, PlayerPrefs.GetInt("2_Level_1"));
		PlayerPrefs.SetInt("SelectAnimal", 1);
		Do("load SelectLevel", "wait 0.02");
		Assert.Equal(new[] { true, false }, Unlocked().Take(2));
		PlayerPrefs.SetInt("SelectAnimal", 2);
		Do("load SelectLevel", "wait 0.02");
		Assert.Equal(new[] { true, true, false }, Unlocked().Take(3));
	}

	[Fact]
	public void AVideoWatchedOutsideAViewPaysNothing()
	{
		// Two store videos take the balance from 5000 to 15000, while a video shown directly after
		// a request, with no button, pays nothing.
		Do("load Store", "wait 0.02", "ChangeTexture.BtnVideoClick", "ChangeTexture.BtnVideoClick");
		Assert.Equal(15000, PlayerPrefs.GetFloat("TotalCash"));
		Do("GoogleMobileAdsDemoScript.RequestRewardBasedVideo");
		RewardBasedVideoAd.Instance.Show();
		Assert.Equal(15000, PlayerPrefs.GetFloat("TotalCash"));
		// A request followed by the store button pays again, reaching 20000, and the main menu's
		// reward call after its video brings 25000.
		Do("GoogleMobileAdsDemoScript.RequestRewardBasedVideo", "ChangeTexture.BtnVideoClick");
		Assert.Equal(20000, PlayerPrefs.GetFloat("TotalCash"));
		Do("load MainMenu", "wait 0.02", "MainMenuUIController.BtnVideoClick", "wait 2.02", "MainMenuUIController.CallRewardAds");
		Assert.Equal(25000, PlayerPrefs.GetFloat("TotalCash"));
	}

	[Fact]
	public void WavesFollowLevelupAndLevelRisesOnlyFromTheSceneBelowIt()
	{
		// Loading a level leaves Level at 2; with Levelup at 5, twenty kills count on screen but
		// bring no Heyzap ad.
		Level(1, 0);
		Assert.Equal(2, PlayerPrefs.GetInt("Level"));
		PlayerPrefs.SetInt("Levelup", 5);
		Kills(20);
		Assert.Equal("20", Text("TotalKills"));
		Assert.False(Shown("HeyzapAds(Clone)"));
		Do("load GamePlay", "wait 0.02");
		// With Levelup at 1, the ad appears after the ninth kill and by the twelfth, the on-screen
		// count restarts at 12 after the reload, and Level stays at 2.
		PlayerPrefs.SetInt("Levelup", 1);
		Kills(9);
		Assert.False(Shown("HeyzapAds(Clone)"));
		Kills(3);
		Assert.True(Shown("HeyzapAds(Clone)"));
		Assert.Equal("12", Text("TotalKills"));
		Assert.Equal(2, PlayerPrefs.GetInt("Level"));
	}

	[Fact]
	public void TheTimerCompletesTheLevelAtItsTargetOnce()
	{
		// With a 100 s game time and a target of 2 already met, the timer completes within 3.1 s
		// and disables pause, and no game over is shown.
		Timer timer = NewTimer(100);
		timer.cur_target = 2;
		Do("wait 3.1");
		Assert.True(timer.levelcomplete.activeSelf);
		Assert.True(Timer.is_completed);
		Assert.False(timer.gameover.activeSelf);
		Assert.False(timer.pause.enabled);
	}

	[Fact]
	public void CompleteMenuNextOpensTheNextHintOrSceneZeroAfterTheLast()
	{
		// Next from level 6's complete menu opens the Hint for level 7, and from level 7 it
		// returns to the main menu.
		Level(1, 6);
		Do("MenuManager.LoadMenu 2", "UIController.BtnControl Next", "wait 0.02");
		Assert.Equal("Hint", Scene);
		Assert.Equal(7, PlayerPrefs.GetInt("LevelLoaded"));
		Do("load GamePlay", "wait 0.02", "MenuManager.LoadMenu 2", "UIController.BtnControl Next", "wait 0.02");
		Assert.Equal("MainMenu", Scene);
	}

	[Fact]
	public void FailMenuRetryReloadsTheLevelAfterAnAd()
	{
		// Retry from the fail menu plays a Unity Ads video and reloads GamePlay with the menu
		// closed; Main goes to the main menu.
		Level(1, 0);
		Do("MenuManager.LoadMenu 1", "UIController.BtnControl Retry", "wait 0.02");
		Assert.Contains("Unity Ads showed its video", log);
		Assert.Equal("GamePlay", Scene);
		Assert.False(Shown("LevelFail_Menu"));
		Do("MenuManager.LoadMenu 1", "UIController.BtnControl Main", "wait 0.02");
		Assert.Equal("MainMenu", Scene);
	}

	[Fact]
	public void PauseIsIgnoredWhileAMenuIsOpen()
	{
		Level(1, 0);
		// While a menu is open, both pause buttons are ignored and the time scale stays at 1.
		Do("MenuManager.LoadMenu 1", "UIController.BtnControl Pause");
		Assert.False(Shown("Pause_Menu"));
		Assert.Equal(1, Time.timeScale);
		Do("GameManagerS.LoadMenu 2", "GameUIController.BtnControl Pause");
		Assert.False(Shown("PauseMenu"));
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void MainFromGameOverLeavesTimeRunningInTheMainMenu()
	{
		Level(1, 0);
		// A 400 health hit ends the game, and Main then loads the main menu with the time scale at
		// 1.
		Do("GameManagerS.CalculatePlayerHealth 400", "GameUIController.BtnControl Main", "wait 0.02");
		Assert.Equal("MainMenu", Scene);
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void LevelUpNextPlaysTheNextWavesThenLeavesAtLevelupSix()
	{
		Level(1, 0);
		// Nine kills and a 3.02 s wait bring up LevelUp; Next leaves Levelup at 1, hides the panel
		// and sets the time scale to 1.
		Kills(9);
		Do("wait 3.02", "GameUIController.BtnControl Next", "wait 0.02");
		Assert.Equal(1, PlayerPrefs.GetInt("Levelup"));
		Assert.False(Shown("LevelUp"));
		Assert.Equal(1, Time.timeScale);
		// At Levelup 6, Next goes to the main menu.
		PlayerPrefs.SetInt("Levelup", 6);
		Do("GameManagerS.LoadMenu 3", "GameUIController.BtnControl Next", "wait 0.02");
		Assert.Equal("MainMenu", Scene);
	}
}
