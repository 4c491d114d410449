// The start: does the engine's part and no more. It registers the scenes, loads scene 0, then
// reads commands from standard input, one a line, and runs frames between them.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
	public static int Main()
	{
		EngineHost.Reset();
		Scenes.Register();
		EngineHost.Load(0);
		string line;
		while (!EngineHost.HasQuit && (line = Console.ReadLine()) != null)
			Commands.Run(line, Console.Out);
		return 0;
	}
}

public static class Commands
{
	/// <summary>Reached only by the store's answer to a paid purchase, never by a tap.</summary>
	static readonly string[] StoreAnswers = { "PurchaseSuccessful", "LevelUnlocking", "RemoveAdsMech" };

	/// <summary>Runs one command: click, wait, enter, exit, hit, key, mouse, focus or show.</summary>
	public static void Run(string line, TextWriter output)
	{
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0 || words[0].StartsWith("#"))
			return;
		switch (words[0])
		{
			case "click" when words.Length >= 3 && StoreAnswers.Contains(words[2]):
				output.WriteLine(words[2] + " is the store's answer to a paid purchase, not a tap");
				break;
			case "click" when words.Length >= 3:
				GameObject target = GameObject.Find(words[1]);
				if (target == null)
				{
					output.WriteLine("no active object " + words[1]);
					return;
				}
				target.SendMessage(words[2], words.Length > 3 ? Argument(string.Join(" ", words.Skip(3))) : null);
				EngineHost.Frame();
				break;
			case "wait" when words.Length == 2:
				EngineHost.Run(float.Parse(words[1]));
				break;
			case "enter" when words.Length == 3:
				EngineHost.Enter(Named(words[1]), Named(words[2]));
				EngineHost.Frame();
				break;
			case "exit" when words.Length == 3:
				EngineHost.Exit(Named(words[1]), Named(words[2]));
				EngineHost.Frame();
				break;
			case "hit" when words.Length == 3:
				EngineHost.Hit(Named(words[1]), Named(words[2]));
				EngineHost.Frame();
				break;
			case "key" when words.Length == 2:
				EngineHost.Press(Enum.Parse<KeyCode>(words[1]));
				break;
			case "mouse" when words.Length == 3:
				EngineHost.Mouse(float.Parse(words[1]), float.Parse(words[2]));
				break;
			case "focus" when words.Length == 2:
				EngineHost.Focus(bool.Parse(words[1]));
				EngineHost.Frame();
				break;
			case "show":
				Show(output);
				break;
			default:
				output.WriteLine("unknown command: " + line);
				break;
		}
	}

	/// <summary>A number is passed as an int, an object's name as that object, anything else as text.</summary>
	static object Argument(string text)
	{
		if (int.TryParse(text, out int number))
			return number;
		return (object)EngineHost.FindAny(text) ?? text;
	}

	static GameObject Named(string name) => EngineHost.FindAny(name) ?? throw new ArgumentException("no object " + name);

	/// <summary>The screen in words: the scene, each active Text and Image fill, then the saved preferences.</summary>
	public static void Show(TextWriter output)
	{
		output.WriteLine("scene: " + EngineHost.ActiveScene);
		foreach (GameObject go in EngineHost.All().Where(g => g.activeInHierarchy))
		{
			if (go.GetComponent<Text>() is Text text)
				output.WriteLine("  text " + go.name + ": " + text.text.Replace("\n", " "));
			if (go.GetComponent<Image>() is Image image && image.enabled)
				output.WriteLine("  image " + go.name + ": fill " + image.fillAmount.ToString("0.000"));
		}
		output.WriteLine("  prefs: " + string.Join(", ", EngineHost.Prefs().Select(p => p.Key + "=" + p.Value)));
	}
}
