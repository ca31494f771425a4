using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Plays typed input through the host, as a fresh run of the program with its own PlayerPrefs file.</summary>
public static class Play
{
	public const string ToRound = "wait 3.5\nclick Play\nwait 0.5\nclick Next\nwait 0.5\nclick Next\nwait 0.5\n";
	public const string ToStartedRound = ToRound + "click StartGame\nwait 0.5\n";

	public static Host Host;

	/// <summary>A new process's state: the game's singletons and statics cleared, a new PlayerPrefs file unless one is given.</summary>
	public static List<string> Run(string input, string prefs = null)
	{
		Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", prefs ?? Path.GetTempFileName());
		typeof(MainGame).GetField("_instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
		typeof(PlayerPreferences).GetField("_instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
		Constants.selectedLevel = 1;
		Engine.Echo = false;
		Host = new Host();
		More(input);
		return Engine.Lines.ToList();
	}

	/// <summary>Goes on with the same run.</summary>
	public static List<string> More(string input)
	{
		int from = Engine.Lines.Count;
		foreach (string line in input.Split('\n')) Host.Execute(line);
		return Engine.Lines.Skip(from).ToList();
	}

	/// <summary>A PlayerPrefs file holding the given "key type value" lines.</summary>
	public static string Prefs(params string[] entries)
	{
		string file = Path.GetTempFileName();
		File.WriteAllLines(file, entries);
		return file;
	}

	public static GameObject Find(string name) { return Engine.Objects.First(g => g.name == name); }

	public static T Get<T>(string name) where T : Component { return Find(name).GetComponent<T>(); }

	public static string Example(string file)
	{
		string dir = AppContext.BaseDirectory;
		while (!Directory.Exists(Path.Combine(dir, "example"))) dir = Path.GetDirectoryName(dir);
		return File.ReadAllText(Path.Combine(dir, "example", file));
	}
}
