using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine's state is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts the host afresh at the main menu and plays through its commands.</summary>
public abstract class Play
{
	protected string log;

	protected Play() { log = Host.Start(); }

	protected void Do(params string[] commands)
	{
		foreach (string command in commands)
			log += Host.Do(command);
	}

	protected static string Text(string name) => GameObject.Find(name).GetComponent<Text>().text;
	protected static bool Shown(string name) => GameObject.Find(name);
	protected static string Scene => Application.loadedLevelName;
	protected static int Count(string text, string part) => text.Split(part).Length - 1;
	protected static bool[] Unlocked() => Object.FindObjectOfType<LevelSelection>().btnLevel.Select(b => b.interactable).ToArray();

	/// <summary>Opens a level of an animal as the hint screen does, and runs its first frame.</summary>
	protected void Level(int animal, int level)
	{
		PlayerPrefs.SetInt("SelectAnimal", animal);
		PlayerPrefs.SetInt("LevelLoaded", level);
		Do("load GamePlay", "wait 0.02");
	}

	protected void Kills(int count)
	{
		for (int kill = 0; kill < count; kill++)
			Do("GameManagerS.EnemyCount 1");
	}

	/// <summary>Timer is in no scene: its caller sets gameTime and its fields.</summary>
	protected static Timer NewTimer(float seconds)
	{
		Timer.gameTime = seconds;
		Timer.is_touch = Timer.is_pause = Timer.is_Timeup = false;
		GameObject o = new GameObject("Timer");
		o.AddComponent<AudioSource>();
		Timer timer = o.AddComponent<Timer>();
		(timer.gameover, timer.levelcomplete, timer.hint, timer.hud) = (new GameObject("Over"), new GameObject("Complete"), new GameObject("Hint"), new GameObject("Hud"));
		timer.gameover.SetActive(false);
		timer.levelcomplete.SetActive(false);
		timer.hud.SetActive(false);
		(timer.pause, timer.hit) = (o.AddComponent<GUITexture>(), new GameObject("Hit").AddComponent<GUITexture>());
		(timer.time, timer.target) = (new GameObject("Time").AddComponent<GUIText>(), new GameObject("Target").AddComponent<GUIText>());
		return timer;
	}
}
