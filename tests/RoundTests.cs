/*
 * Checks a single round: its setup before StartGame, the clock, held fire and its damage, and a
 * win with the level unlock it brings. Until moves time on in small steps, for events whose timing
 * varies, and stops once a given line appears.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class RoundTests
{
	/// <summary>
	/// Reads the enemy handler's health field directly, not the slider.
	/// </summary>
	static float Health(string enemy) { return Play.Get<EnemyRobotHandler>(enemy).health; }

	/// <summary>Plays a frame at a time until the line is printed, at most the given seconds.</summary>
	static bool Until(string line, float seconds)
	{
		// Each step plays 0.034 seconds, for up to seconds × 30 steps. For example, 60 gives 1800
		// steps, about 61.2 seconds of play.
		for (int frame = 0; frame < seconds * 30; frame++) if (Play.More("wait 0.034").Contains(line)) return true;
		return false;
	}

	/// <summary>
	/// Takes the newest state line, since a run can print several.
	/// </summary>
	static string State(List<string> lines) { return lines.FindLast(l => l.StartsWith("state ")); }

	[Fact]
	public void RoundStartsWithTheChosenRobotTheLevelsPlayerAndAStoppedClock()
	{
		Play.Run(Play.ToRound);
		Assert.Equal("Clear the City from Enemy Robot", Play.Get<Text>("MissionText").text);
		Assert.Equal("01:20", Play.Get<Text>("TimeText").text);
		Assert.True(Play.Find("Robot1").activeSelf);
		Assert.False(Play.Find("Robot2").activeSelf || Play.Find("Robot3").activeSelf);
		Assert.True(Play.Find("Gun1").activeSelf);
		Assert.False(Play.Find("Gun2").activeSelf || Play.Find("Gun3").activeSelf);
		Assert.False(Play.Find("GameUI").activeSelf);
		// The clock still reads 01:20 after 1.5 seconds, because it does not run until StartGame.
		Assert.Contains("health=50/50 coins=0 gun=Gun1 fired=0", State(Play.More("wait 1.5\nstate")));
		Assert.Equal("01:20", Play.Get<Text>("TimeText").text);

		List<string> lines = Play.More("click StartGame\nwait 1.1\nstate");
		Assert.Contains("started=True", State(lines));
		Assert.True(Play.Find("GameUI").activeSelf);
		Assert.False(Play.Find("StartGame").activeSelf);
		Assert.False(Play.Find("MissionObjectivePopup").activeSelf);
		// 1.1 seconds after StartGame, the clock has moved from 01:20 to 01:19.
		Assert.Equal("01:19", Play.Get<Text>("TimeText").text);
	}

	[Fact]
	public void HeldFireShootsFiveTimesASecondAndEachHitTakesTheLevelsDamage()
	{
		Play.Run(Play.ToStartedRound + "press FireButton\nwait 1\nrelease FireButton\nwait 0.1");
		int fired = MainGame.Instance.CurrentGun.NumberOfBulletsFired;
		// Held for one second at five shots a second, the count is 5 or 6, depending on where the
		// shots fall at the edges.
		Assert.InRange(fired, 5, 6);
		// Each hit takes 10 from 500. For example, 5 shots leave 450.
		Assert.Equal(500 - 10 * fired, Health("EnemyRobot1"));
		Assert.True(Play.Find("EnemyHealthSlider").activeSelf);
		Assert.Equal("ENEMY", Play.Get<Text>("EnemyName").text);
		Assert.Equal(Health("EnemyRobot1"), Play.Get<Slider>("EnemyHealthSlider").value);
		Play.More("wait 1");
		// Once fire is released, the count stays the same.
		Assert.Equal(fired, MainGame.Instance.CurrentGun.NumberOfBulletsFired);
	}

	[Fact]
	public void KillingTheEnemyWinsTheLevelAfterThreeSecondsAndUnlocksTheNext()
	{
		List<string> lines = Play.Run(Play.Example("round1.txt"));
		Assert.Equal(new[] { "scene LoadingScene", "scene MainMenu", "scene LevelSelectionSceneNew", "scene SelectRobot", "scene SteelCityFighterAttackScene1" }, lines.FindAll(l => l.StartsWith("scene ")));
		Assert.Contains("  Text enabled=True text=\"Clear the City from Enemy Robot\"", lines);
		Assert.Contains("  Text enabled=True text=\"01:18\"", lines);
		Assert.Contains("animation die_back on EnemyRobot1", lines);
		Assert.Contains("sound killSound", lines);
		Assert.Contains(lines, l => l.StartsWith("LevelCompletedPopup active=True"));
		Assert.Contains("pref levels_unlocked int 2", lines);
		Assert.Contains("pref total_enemies_killed int 1", lines);
		// The exact headshot count varies, so the test only checks that it is positive.
		Assert.True(PlayerPrefs.GetInt("total_headshots") > 0);

		// Continue goes back to level selection, where level 2 is now highlighted, and the flow
		// into the next round works.
		Assert.Contains("scene LevelSelectionSceneNew", Play.More("click ContinueButton\nwait 0.1"));
		Assert.True(Play.Find("Highlight2").activeSelf);
		Assert.Contains("scene SelectRobot", Play.More("click Details\nclick MissionStart\nwait 1.5"));
	}

	[Fact]
	public void TheWonPopupWaitsThreeSecondsAndOnlyTheHighestLevelUnlocksAnother()
	{
		// Level 1 is replayed with 3 levels unlocked. Fire stays held until the kill, which comes
		// at a varying time, hence Until.
		Play.Run("wait 3.5\nclick Play\nwait 0.5\ntap Level1\nclick Next\nwait 0.5\nclick Next\nwait 0.5\nclick StartGame\npress FireButton", Play.Prefs("levels_unlocked int 3"));
		Assert.True(Until("animation die_back on EnemyRobot1", 60));
		// At 2.8 seconds after the kill the popup is hidden, and by 3.2 seconds it shows. A win
		// below the highest unlocked level leaves levels_unlocked at 3.
		Play.More("wait 2.8");
		Assert.False(Play.Find("LevelCompletedPopup").activeSelf);
		Play.More("wait 0.4");
		Assert.True(Play.Find("LevelCompletedPopup").activeSelf);
		Assert.Equal(3, PlayerPrefs.GetInt("levels_unlocked"));
	}
}
