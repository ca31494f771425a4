/*
 * xUnit facts that play round actions through the Play helper and check what follows. Play.Run
 * runs a command script, which the tests prefix with Play.ToRound or Play.ToStartedRound and which
 * takes optional prefs text from Play.Prefs, and Play.More sends further commands. Both return the
 * printed lines, which the tests check alongside Engine.Objects, component fields and
 * MainGame.Instance.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class ActionTests
{
	[Fact]
	public void PowerShotWindsUpThenHitsForDoubleDamage()
	{
		// The enemy still has 500 health at 0.6 s and has 480 at 1.5 s, so the hit lands in
		// between; the three super_shot animations must come in this order.
		List<string> lines = Play.Run(Play.ToStartedRound + "click PowerShotButton\nwait 0.6");
		Assert.Equal(500, Play.Get<EnemyRobotHandler>("EnemyRobot1").health);
		lines.AddRange(Play.More("wait 0.9"));
		Assert.Equal(480, Play.Get<EnemyRobotHandler>("EnemyRobot1").health);
		Assert.Equal(new[] { "animation super_shot_on on Robot1", "animation super_shot on Robot1", "animation super_shot_off on Robot1" }, lines.FindAll(l => l.StartsWith("animation super")));
		Assert.Contains("sound ExplosionSound", lines);
		Assert.Contains(Engine.Objects, g => g.name == "Spark(Clone)");
	}

	[Fact]
	public void ReloadResetsTheShotsAndDoesNothingOnAFullClip()
	{
		int reloads = 0;
		// The counter is unhooked in finally because GunReload_Event is static and would otherwise
		// outlive this test.
		EventBroadcaster.EventAction count = () => reloads++;
		EventBroadcaster.GunReload_Event += count;
		try
		{
			// The first state line shows fired=2 and the last shows fired=0; the second reload, on
			// a full clip, raises no event, so reloads stays 1.
			List<string> lines = Play.Run(Play.ToStartedRound + "tap FireButton\nwait 0.3\ntap FireButton\nstate\ntap ReloadButton\nstate\ntap ReloadButton");
			Assert.Contains("gun=Gun1 fired=2", lines.Find(l => l.StartsWith("state ")));
			Assert.Contains("gun=Gun1 fired=0", lines.FindLast(l => l.StartsWith("state ")));
			Assert.Equal(1, reloads);
			Assert.DoesNotContain(lines, l => l.StartsWith("exception"));
		}
		finally { EventBroadcaster.GunReload_Event -= count; }
	}

	[Fact]
	public void SwapShowsTheNextUnlockedGunAndWrapsRound()
	{
		// Only gun3 is unlocked, so the swap from Gun1 passes over Gun2, and the next swap wraps
		// round to Gun1.
		string prefs = Play.Prefs("levels_unlocked int 1", "gun3_unlocked int 1");
		Play.Run(Play.ToStartedRound + "click SwapGunButton", prefs);
		Assert.Equal(GunType.Gun3, MainGame.Instance.CurrentGun.Type);
		Assert.True(Play.Find("Gun3").activeSelf);
		Assert.False(Play.Find("Gun1").activeSelf || Play.Find("Gun2").activeSelf);
		Play.More("tap SwapGunButton");
		Assert.Equal(GunType.Gun1, MainGame.Instance.CurrentGun.Type);
		Assert.True(Play.Find("Gun1").activeSelf);
		Assert.False(Play.Find("Gun3").activeSelf);
	}

	[Fact]
	public void HealthKitRestoresHealthAndTheBar()
	{
		Play.Run(Play.ToStartedRound + "wait 7\ntap HealthKitButton");
		Assert.Equal(50, MainGame.Instance.Player.health);
		Assert.Equal(1, Play.Find("HealthBar").transform.localScale.x, 3);
	}

	[Fact]
	public void AirstrikeBombsTheTankAndDestroysTheTowerOnTheSecondHit()
	{
		// The first strike takes one health off the tank, leaves the level enemy at 500, throws
		// the tank upward and puts TowerFire out; two more strikes light it again.
		List<string> lines = Play.Run(Play.ToStartedRound + "tap AirStrikeButton");
		Assert.False(Play.Find("TowerFire").activeSelf);
		Assert.Equal(499, Play.Get<EnemyHandler>("EnemyTank").health);
		Assert.Equal(500, MainGame.Instance.Level.enemy.Health);
		Assert.True(Play.Get<Rigidbody>("EnemyTank").velocity.y > 0);
		lines.AddRange(Play.More("tap AirStrikeButton\ntap AirStrikeButton"));
		Assert.True(Play.Find("TowerFire").activeSelf);
		Assert.DoesNotContain(lines, l => l.StartsWith("exception"));

		// With the tank at 1 health the next strikes kill it, and killSound must play exactly
		// once.
		Play.Get<EnemyHandler>("EnemyTank").health = 1;
		lines = Play.More("tap AirStrikeButton\ntap AirStrikeButton");
		Assert.True(Play.Find("TankFire").activeSelf);
		Assert.Single(lines.FindAll(l => l == "sound killSound"));
	}

	[Fact]
	public void TankDrivesTowardsThePlayerAndFiresWhenNear()
	{
		Play.Run(Play.ToRound);
		// The tank starts more than 40 units away and must be within 20 after 25 s, firing by
		// then.
		float start = Vector3.Distance(Play.Find("EnemyTank").transform.position, Play.Find("tank").transform.position);
		Assert.DoesNotContain(Engine.Objects, g => g.name == "TankBullet(Clone)");
		Play.More("wait 25");
		Assert.True(Vector3.Distance(Play.Find("EnemyTank").transform.position, Play.Find("tank").transform.position) < 20);
		Assert.True(start > 40);
		Assert.Contains(Engine.Objects, g => g.name == "TankBullet(Clone)");
		Assert.Contains(Engine.Objects, g => g.name == "Muzzle(Clone)");
	}

	[Fact]
	public void CrosshairShowsOnlyWhileTheMissionRuns()
	{
		// The rect is a 32-pixel square centred on the 960 x 640 screen: 960 / 2 - 16 = 464 and
		// 640 / 2 - 16 = 304. The on-target image shows at the start, a -100 look drag swaps it
		// for the plain one, and pausing hides it.
		Assert.Contains("gui nothing drawn", Play.Run(Play.ToRound + "gui"));
		Assert.Contains("gui texture CrosshairImg_onTarget at (464, 304, 32, 32)", Play.More("click StartGame\nwait 0.1\ngui"));
		Assert.Contains("gui texture CrosshairImg at (464, 304, 32, 32)", Play.More("touch RotationArea\ndrag -100 0\nwait 1\ngui"));
		Assert.Contains("gui nothing drawn", Play.More("click PauseButton\nwait 0.1\ngui"));
	}
}
