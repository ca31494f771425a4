/*
 * xUnit facts on the main menu: its buttons and tap targets, the sliding popups, the exit panel,
 * and the music and sound switches saved in PlayerPrefs. Each run begins with Menu, a wait that
 * gets past the loading scene, and the prefs command prints the saved entries as pref lines.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests
{
	const string Menu = "wait 3.5\n";

	[Fact]
	public void MainMenuButtonsSaveMusicOpenUrlsAndAskBeforeExit()
	{
		// Turning music off saves music 0, swaps the sprite and stops BackgroundMusic; the next
		// click turns it back on and plays it.
		List<string> lines = Play.Run(Menu + "click Music\nprefs");
		Assert.Contains("pref music int 0", lines);
		Assert.Equal("musicOffButton", Play.Get<Image>("Music").sprite.name);
		Assert.False(Play.Get<AudioSource>("BackgroundMusic").isPlaying);
		// While the exit panel is up, clicking Play reports that it is not shown; ExitNo closes
		// the panel, and ExitYes quits, which must be the last printed line.
		lines = Play.More("click Music\nclick Rate\nclick More\nkey Escape\nclick Play\nclick ExitNo\nkey Escape\nclick ExitYes");
		Assert.Contains("sound BackgroundMusic", lines);
		Assert.Equal("musicOnButton", Play.Get<Image>("Music").sprite.name);
		Assert.Contains("url market://details?id=com.example.citycop.snipershooter", lines);
		Assert.Contains("url market://search?q=com.example.citycop.snipershooter", lines);
		Assert.Contains("Play is not shown", lines);
		Assert.Equal("quit", lines[lines.Count - 1]);
	}

	[Fact]
	public void MainMenuTapsSlidePopupsInAndOutAndOpenScenes()
	{
		// SettingsPopup slides in to x -0.5; opening the rate popup and pressing Like sends both
		// popups out to -15.5, after which LikeButton can no longer be tapped.
		Play.Run(Menu + "tap SettingsButton\nwait 1.2");
		Assert.Equal(-0.5f, Play.Find("SettingsPopup").transform.position.x, 2);
		List<string> lines = Play.More("tap RateButton\nwait 1.2\ntap LikeButton\nwait 1.2\ntap MoreApps");
		Assert.Equal(-15.5f, Play.Find("SettingsPopup").transform.position.x, 2);
		Assert.Equal(-15.5f, Play.Find("RateUsPopup").transform.position.x, 2);
		Assert.Contains("url market://details?id=com.example.citycop.snipershooter", lines);
		Assert.Contains("url market://search?q=com.example.citycop.snipershooter", lines);
		Assert.Contains("LikeButton is not on screen", Play.More("tap LikeButton"));

		Play.More("tap RateButton\nwait 1.2\ntap CancelButton\nwait 1.2");
		Assert.Equal(-15.5f, Play.Find("RateUsPopup").transform.position.x, 2);
		// Each of these Play.Run calls begins again from Menu.
		Assert.Contains("scene Stats", Play.Run(Menu + "tap StatsButton"));
		Assert.Contains("scene Store", Play.Run(Menu + "tap StoreButton"));
		Assert.Contains("scene LevelSelectionScene", Play.Run(Menu + "tap PlayButton"));
		Assert.Equal("quit", Play.Run(Menu + "key Escape\ntap ExitYes").FindLast(l => true));
		Play.Run(Menu + "key Escape\ntap ExitNo");
		Assert.False(Play.Find("ExitPanel").activeSelf);
	}

	[Fact]
	public void SettingsTogglesAreSavedAndSwapTheirButtons()
	{
		// Tapping the on buttons saves sound 0 and music 0, prints Music False and shows the off
		// buttons in their place.
		List<string> lines = Play.Run(Menu + "tap SettingsButton\nwait 1.2\ntap SoundOnButton\ntap MusicOnButton\nprefs");
		Assert.Contains("pref sound int 0", lines);
		Assert.Contains("pref music int 0", lines);
		Assert.Contains("Music False", lines);
		Assert.True(Play.Find("SoundOffButton").activeSelf);
		Assert.False(Play.Find("SoundOnButton").activeSelf);
		Assert.True(Play.Find("MusicOffButton").activeSelf);
		Play.More("tap SoundOffButton");
		Assert.True(Play.Find("SoundOnButton").activeSelf);
	}

	[Fact]
	public void SoundsAndMusicFollowTheSavedSwitches()
	{
		List<string> on = Play.Run(Menu + "click Play");
		Assert.Contains("sound BackgroundMusic", on);
		Assert.Contains("sound ButtonPressSound", on);
		string prefs = Play.Prefs("levels_unlocked int 1", "music int 0", "sound int 0");
		// With both switches saved off, no sound line may be printed.
		List<string> off = Play.Run(Menu + "click Play", prefs);
		Assert.DoesNotContain(off, l => l.StartsWith("sound "));
	}

	[Fact]
	public void FlagsReadAsTrueOnlyFromOne()
	{
		// music 2 reads as off and sound 1 as on: only 1 counts as true.
		Play.Run(Menu + "state", Play.Prefs("levels_unlocked int 1", "music int 2", "sound int 1"));
		Assert.False(MainGame.Instance.Game.isMusic);
		Assert.True(MainGame.Instance.Game.isSound);
	}
}
