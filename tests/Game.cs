using System;
using System.IO;
using StandIn;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// plays a scene through the host, as `dotnet run --project host -- SCENE < input` does
static class Game
{
	public static string Data(string name)
	{
		return File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "data", name + ".txt"));
	}

	// saved: "key=value" progress saved before the scene starts
	public static string Play(string scene, string input, params string[] saved)
	{
		StringWriter output = new StringWriter();
		Play play = new Play(output);
		// A fresh prefs file for each play keeps saved progress out of later tests.
		// Engine.PrefsPath is shared, so the tests never run in parallel.
		string prefs = Path.GetTempFileName();
		Engine.PrefsPath = prefs;
		foreach (string kv in saved) {
			// A pair without '=' throws here. Any text after a second '=' is dropped.
			string[] p = kv.Split('=');
			PlayerPrefs.SetString(p[0], p[1]);
		}
		play.Start(scene);
		foreach (string line in input.Split('\n')) play.Input(line);
		play.End();
		File.Delete(prefs);
		return output.ToString();
	}
}
