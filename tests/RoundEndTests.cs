/*
 * Checks how a started round ends: by the player's health running out, by the clock reaching zero,
 * or by a win that shows ads. Also checks pausing. Each test starts fresh runs through Play.Run,
 * then goes on with Play.More and asserts on the printed lines and on live objects. Some tests set
 * health fields or call EventBroadcaster methods directly to force an outcome, then let more time
 * pass so the game reacts.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class RoundEndTests
{
	[Fact]
	public void EnemyStopsHitThePlayerAndTheBarEmptiesWithHealthIntoGameOver()
	{
		List<string> lines = Play.Run(Play.ToStartedRound + "wait 7");
		// The first two hits take 5 each, from 50. The bar's x scale follows the health fraction:
		// 40/50 = 0.8.
		Assert.Equal(new[] { "Player Health : 45", "Player Health : 40" }, lines.FindAll(l => l.StartsWith("Player Health")));
		Assert.Equal(0.8f, Play.Find("HealthBar").transform.localScale.x, 3);

		lines = Play.More("wait 52");
		Assert.Equal(0, MainGame.Instance.Player.health);
		Assert.Equal(0, Play.Find("HealthBar").transform.localScale.x, 3);
		// By now health is 0. The player robot plays its death animation, and the game is flagged
		// over before any popup shows.
		Assert.Contains("animation die_back on Robot1", lines);
		Assert.True(MainGame.Instance.Game.isGameOver);
		Assert.False(Play.Find("GameOverPopup").activeSelf);
		// The game-over popup, sound and interstitial come only after a delay following the
		// game-over flag.
		lines = Play.More("wait 5");
		Assert.True(Play.Find("GameOverPopup").activeSelf);
		Assert.Contains("sound GameOverSound", lines);
		Assert.Contains("ad Chartboost.showInterstitial Default", lines);

		// Retry reloads the round's scene, which is the last line printed.
		Assert.Equal("scene SteelCityFighterAttackScene1", Play.More("click RetryButton").Last());

		// Health 10 makes the player die soon. The next asserts count the end-of-round sound and
		// ad over 20 seconds, to check they are not repeated.
		Play.Run(Play.ToStartedRound + "wait 4.5", Play.Prefs("levels_unlocked int 4", "music int 1"));
		MainGame.Instance.Player.health = 10;
		lines = Play.More("wait 20");
		Assert.Single(lines.FindAll(l => l == "sound GameOverSound"));
		Assert.Single(lines.FindAll(l => l == "ad Chartboost.showInterstitial Default"));

		// Fire stays pressed and the enemy is left with 30 health, so shots can still land after
		// the player dies. The loss must stand, and levels_unlocked must stay at 1.
		Play.Run(Play.ToStartedRound + "press FireButton\nwait 1");
		MainGame.Instance.Player.health = 1;
		Play.Get<EnemyRobotHandler>("EnemyRobot1").health = 30;
		Play.Get<EventBroadcaster>("EventBroadcaster").EnemyBulletHitPlayer();
		Play.More("wait 6");
		Assert.True(Play.Find("GameOverPopup").activeSelf);
		Assert.False(MainGame.Instance.Game.isLevelCompleted);
		Assert.Equal(1, PlayerPrefs.GetInt("levels_unlocked"));
	}

	[Fact]
	public void ClockCountsDownAndTimeOverEndsTheRoundOnce()
	{
		// 0.5 seconds from ToStartedRound plus 14.6 gives 15.1 seconds since StartGame, counted
		// from 01:20.
		Play.Run(Play.ToStartedRound + "wait 14.6");
		Assert.Equal("01:05", Play.Get<Text>("TimeText").text);
		// The player cannot die, so running out of time is the only way this round can end.
		MainGame.Instance.Player.health = 100000;
		List<string> lines = Play.More("wait 66");
		Assert.Equal("00:00", Play.Get<Text>("TimeText").text);
		Assert.True(MainGame.Instance.Game.isGameOver);
		// The lines are gathered across both waits, so a second game-over sound anywhere in them
		// would fail the Single check.
		lines.AddRange(Play.More("wait 10"));
		Assert.True(Play.Find("GameOverPopup").activeSelf);
		Assert.Single(lines.FindAll(l => l == "sound GameOverSound"));
	}

	[Fact]
	public void PauseGatesTheButtonsAndResumeHomeAndRetryWork()
	{
		// Fire, both air-strike taps and a second pause click all come while paused. The asserts
		// show none of them took effect: health stays 45, nothing fires, and the popup sound plays
		// once.
		List<string> lines = Play.Run(Play.ToStartedRound + "click PauseButton\nstate\npress FireButton\ntap AirStrikeButton\ntap AirStrikeButton\nclick PauseButton\nwait 30");
		Assert.Contains("paused=True", lines.Find(l => l.StartsWith("state ")));
		Assert.Contains("health=45/50", lines.Find(l => l.StartsWith("state ")));
		Assert.Equal(45, MainGame.Instance.Player.health);
		Assert.Equal(0, Time.timeScale);
		Assert.Contains("timescale=0", lines.Find(l => l.StartsWith("state ")));
		Assert.True(Play.Find("PausePopup").activeSelf);
		Assert.False(Play.Get<CanvasInputManager>("Canvas").isFiring);
		Assert.False(Play.Find("TowerFire").activeSelf);
		Assert.Single(lines.FindAll(l => l == "sound PopupSound1"));

		Play.More("click ResumeButton");
		Assert.False(MainGame.Instance.Game.isGamePaused);
		Assert.Equal(1, Time.timeScale);
		Assert.False(Play.Find("PausePopup").activeSelf);
		// Escape opens the pause popup the same way the pause button does.
		Play.More("key Escape");
		Assert.True(Play.Find("PausePopup").activeSelf);
		Play.More("tap ResumeButton\ntap PauseButton");
		Assert.True(MainGame.Instance.Game.isGamePaused);
		// Leaving through Home clears the paused flag as well as loading the menu.
		Assert.Contains("scene MainMenu", Play.More("tap HomeButton"));
		Assert.False(MainGame.Instance.Game.isGamePaused);
		Assert.Contains("scene MainMenu", Play.Run(Play.ToStartedRound + "click PauseButton\nclick HomeButton"));

		// Fire is pressed, then released while paused. After resume, no more bullets may be fired.
		Play.Run(Play.ToStartedRound + "press FireButton\nwait 0.3\nclick PauseButton\nrelease FireButton\nclick ResumeButton\nwait 0.1");
		int fired = MainGame.Instance.CurrentGun.NumberOfBulletsFired;
		Play.More("wait 1");
		Assert.False(Play.Get<CanvasInputManager>("Canvas").isFiring);
		Assert.Equal(fired, MainGame.Instance.CurrentGun.NumberOfBulletsFired);
	}

	/// <summary>
	/// The robot's position is taken at death. A jump must lift the tank but must not move the dead
	/// robot. After a few seconds the normal camera and the round UI are off.
	/// </summary>
	[Fact]
	public void DeathDuringAnEnemyShotKeepsTheDeathShotAndPinsTheRobot()
	{
		// Setting the enemy's health to 0 before start makes the first shot kill it.
		Play.Run(Play.ToRound, Play.Prefs("levels_unlocked int 4"));
		Play.Get<EnemyRobotHandler>("EnemyRobot1").health = 0;
		Assert.Contains("animation die_back on EnemyRobot1", Play.More("click StartGame\ntap FireButton\nwait 1"));
		MainGame.Instance.Player.health = 1;
		Play.Get<EventBroadcaster>("EventBroadcaster").EnemyBulletHitPlayer();
		Vector3 dead = Play.Find("Robot1").transform.position;
		Play.More("key Jump\nwait 0.2");
		Assert.True(Play.Find("tank").transform.position.y > 0.3f);
		Assert.Equal(dead, Play.Find("Robot1").transform.position);
		Play.More("wait 4");
		Assert.False(Play.Get<Camera>("NormalCamera").enabled);
		Assert.False(Play.Find("GameUI").activeSelf || Play.Find("Joystick").activeSelf);
	}

	/// <summary>
	/// A forced game over during a pause swaps the pause popup for the game-over popup, and a
	/// resume event then hides that one too.
	/// </summary>
	[Fact]
	public void OnlyOnePopupShowsAtATime()
	{
		Play.Run(Play.ToStartedRound + "click PauseButton");
		Play.Get<EventBroadcaster>("EventBroadcaster").GameOver();
		Assert.True(Play.Find("GameOverPopup").activeSelf);
		Assert.False(Play.Find("PausePopup").activeSelf);
		Play.Get<EventBroadcaster>("EventBroadcaster").GameResumed();
		Assert.False(Play.Find("GameOverPopup").activeSelf);
	}

	/// <summary>
	/// round1.txt plays a whole won round. The list fixes the order of every ad call from load to
	/// the win.
	/// </summary>
	[Fact]
	public void AdsAreCalledAtEachPointOfTheWonRound()
	{
		List<string> lines = Play.Run(Play.Example("round1.txt"));
		Assert.Equal(new[] { "ad AdMob.LoadAdMob", "ad Chartboost.cacheInterstitial Default", "ad LeadBolt.LoadInterstitial", "ad Chartboost.showInterstitial Default", "ad AdMob.ShowInterstitial", "ad AdMob.StopAdMob", "ad Chartboost.showInterstitial Default" },
			lines.FindAll(l => l.StartsWith("ad ")));
	}
}
