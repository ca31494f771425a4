/*
 * xUnit facts on the level picker and the robot picker, reached by Picker, which clicks Play on
 * the menu. They check which levels levels_unlocked opens, the selection kept in Constants and
 * MainGame.Instance, the mission details and loading view, and the scene each button loads.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PickerTests
{
	const string Picker = "wait 3.5\nclick Play\nwait 0.5\n";

	[Fact]
	public void LevelPickerOpensUnlockedLevelsAndPicksOne()
	{
		List<string> lines = Play.Run(Picker + "tap Level2\nstate", Play.Prefs("levels_unlocked int 3", "sound int 1"));
		for (int level = 1; level <= 10; level++)
		{
			GameObject picked = Play.Find("Level" + level);
			// With levels_unlocked 3, levels 1 to 3 get a BoxCollider and hide their first child;
			// levels 4 to 10 have no collider and show it.
			Assert.Equal(level <= 3, picked.GetComponent<BoxCollider>() != null);
			Assert.Equal(level > 3, picked.transform.GetChild(0).gameObject.activeSelf);
		}
		Assert.True(Play.Find("Highlight2").activeSelf);
		Assert.False(Play.Find("Highlight3").activeSelf);
		Assert.Contains("sound RobotChangeSound", lines);
		Assert.Contains(lines, l => l.StartsWith("state ") && l.Contains(" level=2 "));

		// Tapping the locked Level5 changes nothing, so Next keeps level 2 and opens SelectRobot
		// with level 2's player.
		Play.More("tap Level5\nclick Next");
		Assert.Equal(2, Constants.selectedLevel);
		Assert.Same(MainGame.Instance.LevelsDictionary[2].player, MainGame.Instance.Player);
		Assert.Equal("SelectRobot", Engine.LoadedLevelName);
	}

	[Fact]
	public void LevelPickerPreselectsTheHighestAndClampsACountOverTen()
	{
		// A count of 12 is clamped to 10, preselected, and written back, so GetInt reads 10.
		Play.Run(Picker + "prefs", Play.Prefs("levels_unlocked int 12"));
		Assert.True(Play.Find("Highlight10").activeSelf);
		Assert.Equal(10, Constants.selectedLevel);
		Assert.Equal(10, PlayerPrefs.GetInt("levels_unlocked"));
		Assert.NotNull(Play.Find("Level10").GetComponent<BoxCollider>());
	}

	[Fact]
	public void LevelPickerBackEscapeAndMissionStart()
	{
		Assert.Equal("scene MainMenu", Play.Run(Picker + "click Back").FindLast(l => l.StartsWith("scene ")));
		Assert.Equal("scene MainMenu", Play.Run(Picker + "key Escape").FindLast(l => l.StartsWith("scene ")));

		Play.Run(Picker + "click Details\nwait 0.2");
		Assert.False(Play.Find("Back").activeSelf);
		Assert.True(Play.Find("MissionDetails").activeSelf);
		string mission = "Clear the City from Enemy Robot";
		// At 0.2 s the details text is only a prefix of the mission line; it is complete a second
		// later.
		Assert.StartsWith(Play.Get<Text>("LevelDetailsText").text, mission);
		Assert.NotEqual(mission, Play.Get<Text>("LevelDetailsText").text);
		Play.More("wait 1");
		Assert.Equal(mission, Play.Get<Text>("LevelDetailsText").text);
		Assert.Equal("BEAT THE TIME", Play.Get<Text>("LevelTypeText").text);
		Assert.Equal("Target1", Play.Get<Image>("TargetImage").sprite.name);
		Play.More("click DetailsBack");
		Assert.False(Play.Find("DetailsBack").activeSelf);
		Assert.True(Play.Find("Back").activeSelf);
		Assert.True(Play.Find("LevelContainer").activeSelf);
		Assert.False(Play.Find("MissionDetails").activeSelf);

		// MissionStart shows the loading view and stops the music; SelectRobot loads between 0.5
		// and 1.5 s later.
		List<string> lines = Play.More("click Details\nclick MissionStart\nwait 0.5");
		Assert.True(Play.Find("LoadingView").activeSelf);
		Assert.Contains("sound LoadingMetalSound", lines);
		Assert.False(Play.Get<AudioSource>("BackgroundMusic").isPlaying);
		Assert.DoesNotContain("scene SelectRobot", lines);
		Assert.Contains("scene SelectRobot", Play.More("wait 1"));
		Assert.Same(MainGame.Instance.LevelsDictionary[1].player, MainGame.Instance.Player);
	}

	[Fact]
	public void RobotPickerClampsAtBothEndsAndLoadsTheLevelWithTheRobot()
	{
		// Three Rights stop at robot 3 and the later Lefts stop at robot 1; Right then Next picks
		// Robot2 and loads the level with only Robot2 active.
		Play.Run(Picker + "click Next\nwait 0.5\nclick Right\nclick Right\nclick Right");
		Assert.True(Play.Find("RobotModel3").activeSelf);
		Assert.True(Play.Find("RobotData3").activeSelf);
		Assert.False(Play.Find("RobotModel2").activeSelf);
		Play.More("click Left");
		Assert.True(Play.Find("RobotModel2").activeSelf);
		Play.More("click Left\nclick Left\nclick Left");
		Assert.True(Play.Find("RobotModel1").activeSelf);
		Assert.False(Play.Find("RobotModel2").activeSelf);

		List<string> lines = Play.More("click Right\nclick Next\nwait 0.5");
		Assert.Equal(RobotType.Robot2, MainGame.Instance.Player.playerRobot.robotType);
		Assert.Contains("scene SteelCityFighterAttackScene1", lines);
		Assert.True(Play.Find("Robot2").activeSelf);
		Assert.False(Play.Find("Robot1").activeSelf);

		// Back from the robot picker leads to LevelSelectionSceneNew, not the LevelSelectionScene
		// that the menu's PlayButton opens.
		Assert.Equal("scene LevelSelectionSceneNew", Play.Run(Picker + "click Next\nwait 0.5\nclick Back").FindLast(l => l.StartsWith("scene ")));
	}
}
