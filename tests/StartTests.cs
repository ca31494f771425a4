/*
 * Checks that a first run writes default PlayerPrefs to its file and reports them. It also checks
 * that a change made through the menu persists into a second run using the same file.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class StartTests
{
	[Fact]
	public void FirstRunSavesDefaultsAndALaterRunKeepsWhatWasSaved()
	{
		string prefs = System.IO.Path.GetTempFileName();
		List<string> first = Play.Run("wait 3.5\nprefs\nstate", prefs);
		Assert.Contains("levels_unlocked int 1", System.IO.File.ReadAllLines(prefs));
		Assert.Equal(new[] { "scene LoadingScene", "scene MainMenu" }, first.FindAll(l => l.StartsWith("scene ")));
		Assert.Contains("pref levels_unlocked int 1", first);
		Assert.Contains("pref coins float 10", first);
		Assert.Contains("pref air_strike_count int 5", first);
		Assert.Contains("pref health_kit_count int 5", first);
		Assert.Contains(first, l => l.StartsWith("state ") && l.Contains("music=True sound=True") && l.Contains("unlocked=1") && l.Contains("coins=10 ") && l.Contains("airstrikes=5 healthkits=5"));

		// Music is switched off in the first run. The second run reads the same file and must
		// start with music off.
		Play.More("click Music");
		List<string> second = Play.Run("wait 3.5\nstate", prefs);
		Assert.Contains(second, l => l.StartsWith("state ") && l.Contains("music=False sound=True"));
	}
}
