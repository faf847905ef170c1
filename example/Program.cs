// The start: a console host that plays the Unity player's part. It builds the scenes of the build
// list, runs frames and takes the player's typed commands, one a line on standard input.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

public static class Host
{
	static readonly StringBuilder output = new StringBuilder();

	public static void Main()
	{
		Console.Write(Start());
		string line;
		while (!Player.quit && (line = Console.ReadLine()) != null)
			Console.Write(Do(line));
	}

	/// <summary>Before the first scene: the ads object, kept across scenes; then scene 0.</summary>
	public static string Start()
	{
		Player.Reset(Scenes.buildList);
		new GameObject("GoogleMobileAds").AddComponent<GoogleMobileAdsDemoScript>();
		Player.Load(0);
		return Flush();
	}

	/// <summary>Runs one command; returns what it printed, a line logged again and again once with its count.</summary>
	public static string Do(string line)
	{
		string[] words = line.Trim().Split(' ', 2);
		string argument = words.Length > 1 ? words[1].Trim() : "";
		switch (words[0])
		{
			case "":
				break;
			case "wait":
				for (int frames = (int)Math.Round(float.Parse(argument, CultureInfo.InvariantCulture) / Player.frameTime); frames > 0 && !Player.quit; frames--)
					Player.Frame();
				break;
			case "key":
				Player.Press(Enum.Parse<KeyCode>(argument));
				Player.Frame();
				break;
			case "tap":
				Found(argument)?.SendMessage("OnMouseDown", SendMessageOptions.DontRequireReceiver);
				break;
			case "toggle":
				Toggle toggle = Found(argument)?.GetComponent<Toggle>();
				if (toggle)
				{
					toggle.isOn = !toggle.isOn;
					toggle.onValueChanged?.Invoke();
				}
				break;
			case "hide":
				Found(argument)?.SetActive(false);
				break;
			case "show":
				Show();
				break;
			case "prefs":
				foreach (var pref in Player.prefs)
					output.AppendLine(pref.Key + " = " + pref.Value);
				break;
			case "load":
				Player.Load(argument);
				break;
			default:
				Click(words[0], argument);
				break;
		}
		return Flush();
	}

	static GameObject Found(string name)
	{
		GameObject found = GameObject.Find(name);
		if (!found)
			output.AppendLine("No active object " + name);
		return found;
	}

	/// <summary>
	/// A button's click: Script.Method calls that method of the scene's active Script, unless the
	/// argument names an active button that is not interactable.
	/// </summary>
	static void Click(string call, string argument)
	{
		string[] parts = call.Split('.');
		Type script = parts.Length == 2 ? typeof(GoogleMobileAdsDemoScript).Assembly.GetType(parts[0]) : null;
		MethodInfo method = script?.GetMethod(parts[1], BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
		UnityEngine.Object target = script == null ? null : UnityEngine.Object.FindObjectOfType(script);
		if (method == null || !target)
		{
			output.AppendLine("Unknown command, or no active script for it: " + call);
			return;
		}
		if (GameObject.Find(argument)?.GetComponent<Button>() is Button button && !button.interactable)
		{
			output.AppendLine(argument + " is locked");
			return;
		}
		object[] arguments = method.GetParameters().Select(p =>
			p.ParameterType == typeof(GameObject) ? GameObject.Find(argument) :
			p.ParameterType == typeof(string) ? argument :
			Convert.ChangeType(argument, p.ParameterType, CultureInfo.InvariantCulture)).ToArray();
		Player.Call((MonoBehaviour)target, method, arguments);
	}

	/// <summary>The scene, then each active object that shows something, with what it shows.</summary>
	static void Show()
	{
		output.AppendLine("Scene " + Application.loadedLevelName + (Time.timeScale == 0 ? " (time stopped)" : ""));
		foreach (GameObject o in Player.active.Where(o => o.GetComponent<Behaviour>()))
		{
			string shows = string.Concat(
				o.GetComponent<Text>() is Text text ? (text.enabled ? " \"" + text.text + "\"" : " (text hidden)") : "",
				o.GetComponent<Image>() is Image image ? " image " + (image.sprite ? image.sprite.name : "blank") + (image.enabled ? "" : " (hidden)") : "",
				o.GetComponent<Button>() is Button button && !button.interactable ? " (locked)" : "",
				o.GetComponent<Slider>() is Slider slider ? " at " + slider.value.ToString("0.##", CultureInfo.InvariantCulture) : "",
				o.GetComponent<Toggle>() is Toggle toggle ? (toggle.isOn ? " on" : " off") : "",
				o.GetComponent<Animation>() || o.GetComponent<MovetoWayPoint>() ? " at " + o.transform.position : "");
			output.AppendLine("  " + o.name + shows);
		}
	}

	static string Flush()
	{
		foreach (var line in Player.log.GroupBy(l => l))
			output.AppendLine(line.Count() > 1 ? line.Key + " (x" + line.Count() + ")" : line.Key);
		Player.log.Clear();
		string printed = output.ToString();
		output.Clear();
		return printed;
	}
}
