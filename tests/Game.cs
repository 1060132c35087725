// Test helper: starts the example's scene on a PlayerPrefs file of the test's own and runs the host's
// typed commands, returning what they printed.
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class Game
{
	static string prefsFile;

	/// <summary>A first start: a new PlayerPrefs file, the scene built and loaded, one frame run.</summary>
	public static GameManager New(int seed = 1)
	{
		prefsFile = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid() + ".txt");
		return Restart(seed);
	}

	/// <summary>Quits (PlayerPrefs saved) and starts again on the same file.</summary>
	public static GameManager Restart(int seed = 1)
	{
		Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", prefsFile);
		UnityEngine.Random.InitState(seed);
		Program.Start();
		Engine.Frame();
		return GM;
	}

	/// <summary>A second start (no tutorial), the loading screen gone.</summary>
	public static GameManager SecondStart(int seed = 1)
	{
		New(seed);
		Quit();
		var gm = Restart(seed);
		Do("wait 1.2");
		return gm;
	}

	public static GameManager GM { get { return Program.Find("GameManager").GetComponent<GameManager>(); } }
	public static PlayerManager PM { get { return GM.PM; } }

	public static T Get<T>(string name) { return Program.Find(name).GetComponent<T>(); }

	/// <summary>Runs the commands as typed in the host and returns what they printed.</summary>
	public static string Do(params string[] lines)
	{
		var output = new StringWriter();
		var console = Console.Out;
		Console.SetOut(output);
		try
		{
			foreach (var line in lines) Program.Command(line);
		}
		finally
		{
			Console.SetOut(console);
		}
		return output.ToString();
	}

	/// <summary>Saves PlayerPrefs the way the host does on quit.</summary>
	public static void Quit() { Do("quit"); PlayerPrefs.Save(); }
}
