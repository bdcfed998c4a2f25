/*
 * Runs each level through Host commands and checks the printed screen, the saved settings file and
 * engine state: the countdown and its ticking, food pickups, lives lost to crashes, pause, the
 * game over and win dialogs, and which level gets unlocked. Each test starts from ToLevel, which
 * opens level selection with the given highest level and picks a level, so the waits count from
 * the level's first frame. Dialogs are told apart by the skin custom style their box uses, which
 * Host.Scene names custom0 to custom12.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class LevelRunTests : GameTest
{
	const string GameOverDialog = "style=custom6", PauseDialog = "style=custom2", WinDialog = "style=custom11";

	static bool Active(string name) => Engine.Objects.First(o => o.name == name).activeSelf;

	[Fact]
	public void CountdownWithHudTicksAtTheEndAndTimeUpEndsTheGame()
	{
		var start = ToLevel(1);
		Assert.Contains("\"01:30\" style=custom0", start);
		Assert.Contains("\"Level 1\"", start);
		Assert.Contains("style=custom8 bg=5", start);
		Assert.Contains("\"0 Km/h\"", start);
		Assert.Contains("\"40 Km/h\"", Host.Do("drive 20 0 0"));
		// 25 s into the 90 s countdown the clock shows 01:05; after 59.5 s more, 84.5 s in, no
		// tick has played, and the next 5 s bring exactly five.
		Assert.Contains("\"01:05\"", Host.Do("wait 25"));
		Assert.DoesNotContain("TickTock", Host.Do("wait 59.5"));
		Assert.Equal(5, Count(Host.Do("wait 5"), "PlayOneShot TickTock"));
		// At 90.5 s the countdown is spent: 00:00 and the game over dialog.
		var end = Host.Do("wait 1");
		Assert.Contains(GameOverDialog, end);
		Assert.Contains("\"00:00\"", end);
	}

	[Theory]
	[InlineData(1, "01:30")]
	[InlineData(2, "01:20")]
	[InlineData(3, "01:10")]
	[InlineData(4, "01:30")]
	[InlineData(5, "01:30")]
	[InlineData(6, "05:00")]
	public void EachLevelHasItsOwnCountdown(int level, string clock)
	{
		var start = ToLevel(level);
		Assert.Contains($"\"{clock}\" style=custom0", start);
		Assert.Contains($"\"Level {level}\"", start);
	}

	[Fact]
	public void FoodAppearsAfterEightSecondsCountsOnceAndIsSavedOnceAtGameOver()
	{
		ToLevel(3, 6, "int\tPizza\t2");
		// At 7.9 s the food is still inactive, so Engine.Touch ignores it; by 8.1 s all three are
		// active.
		Host.Do("wait 7.9");
		Host.Do("touch Pizza");
		Assert.False(Active("Pizza"));
		Host.Do("wait 0.2");
		Assert.True(Active("Pizza") && Active("Donut") && Active("IceCream"));
		Host.Do("touch Pizza");
		// Two touches count once, so the counter reads 1; after the game ends, the main menu shows
		// the 2 saved before plus 1.
		Assert.Contains("Label (102,26 128x72) \"1\"", Host.Do("touch Pizza"));
		Assert.False(Active("Pizza"));
		Assert.Contains(GameOverDialog, Host.Do("wait 70"));
		Host.Do("wait 2");
		Host.Do("click 410 420");
		Assert.Contains("Label (128,44 128x72) \"3\"", Host.Do("wait 1"));
		Assert.Contains("int\tPizza\t3", Saved);
	}

	[Fact]
	public void CrashesCostLivesAndTheLastEndsTheGame()
	{
		ToLevel(1);
		// Waits past three seconds because earlier crashes do not count, as the next test checks.
		Host.Do("wait 3.1");
		var crash = Host.Do("touch Obstacle");
		Assert.Contains("Handheld.Vibrate", crash);
		Assert.Contains("PlayOneShot Crash", crash);
		// Lives show as a style background named after the count: 5 at start, 4 after the first
		// crash, then 3, 2 and 1 in the loop, and the fifth crash brings 0 and game over.
		Assert.Contains("style=custom8 bg=4", crash);
		for (int lives = 3; lives > 0; lives--)
		{
			Host.Do("wait 3.1");
			Assert.Contains("style=custom8 bg=" + lives, Host.Do("touch Obstacle"));
		}
		Host.Do("wait 3.1");
		var last = Host.Do("touch Obstacle");
		Assert.Contains("style=custom8 bg=0", last);
		Assert.Contains(GameOverDialog, last);
	}

	[Fact]
	public void CrashesCountAtMostOneEachThreeSecondsAndNoneAtFirst()
	{
		ToLevel(1);
		// A crash at 2.9 s does not count and one at 3.0 s does; the next counts only three
		// seconds after that.
		Host.Do("wait 2.9");
		Assert.DoesNotContain("Vibrate", Host.Do("touch Obstacle"));
		Host.Do("wait 0.1");
		Assert.Contains("bg=4", Host.Do("touch Obstacle"));
		Host.Do("wait 2.9");
		Assert.DoesNotContain("Vibrate", Host.Do("touch Obstacle"));
		Host.Do("wait 0.1");
		Assert.Contains("bg=3", Host.Do("touch Obstacle"));
	}

	[Fact]
	public void PauseFreezesTheGameAndResumesRestartsOrLeaves()
	{
		ToLevel(1);
		// At 10.5 s the clock shows 01:20; while paused, five seconds pass without Time.time or
		// the clock moving.
		Host.Do("wait 10.5");
		Assert.Contains(PauseDialog, Host.Do("click 1150 30"));
		Host.Do("wait 1.1");
		var frozen = Time.time;
		Assert.Contains("\"01:20\"", Host.Do("wait 5"));
		Assert.Equal(frozen, Time.time);
		var resumed = Host.Do("click 160 420");
		Assert.DoesNotContain(PauseDialog, resumed);
		Assert.Contains("\"01:20\"", resumed);
		Assert.Contains("\"01:19\"", Host.Do("wait 1"));
		Assert.Contains(PauseDialog, Host.Do("key Escape"));
		// Restarting from the pause dialog loads the level again and must put timeScale back to 1.
		Assert.Contains("Application.LoadLevel level", Host.Do("click 310 420"));
		Assert.Equal(1, Time.timeScale);
		Host.Do("key Escape");
		Assert.StartsWith("[mainmenu]", Host.Do("click 470 420"));
	}

	[Theory]
	[InlineData("click 210 420", "level")]
	[InlineData("click 410 420", "mainmenu")]
	public void GameOverDialogRestartsOrLeaves(string button, string scene)
	{
		ToLevel(3);
		// Level 3 counts down 70 s, so 71 s reaches game over.
		Host.Do("wait 71");
		Host.Do(button);
		Assert.Equal(scene, Engine.SceneName);
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void WinPointShowsTheWinDialogAndNextOpensTheNextLevel()
	{
		ToLevel(1, 1);
		Assert.DoesNotContain(WinDialog, Host.Do("touch WinPoint"));
		Assert.DoesNotContain(WinDialog, Host.Do("wait 0.5"));
		// The win dialog comes between 0.5 and 0.6 s after the touch, and the highest level has
		// risen to 2 by then.
		Assert.Contains(WinDialog, Host.Do("wait 0.1"));
		Assert.Equal(2, PlayerPrefs.GetInt("HighestLevelAchieved"));
		Host.Do("wait 2");
		Host.Do("click 160 420");
		Assert.Contains("Button (243,403 128x130) \"2\" style=mLevel1Style", Host.Do("wait 0.1"));
	}

	/// <summary>
	/// Only clearing the level equal to the highest raises it by one, and clearing level 6 leaves
	/// it at 6.
	/// </summary>
	[Theory]
	[InlineData(1, 1, 2)]
	[InlineData(5, 5, 6)]
	[InlineData(1, 2, 2)]
	[InlineData(3, 4, 4)]
	[InlineData(6, 6, 6)]
	public void OnlyClearingTheHighestOpenLevelUnlocksTheNext(int level, int highest, int after)
	{
		ToLevel(level, highest);
		Host.Do("touch WinPoint");
		Host.Do("wait 1");
		Assert.Equal(after, PlayerPrefs.GetInt("HighestLevelAchieved"));
	}

	/// <summary>
	/// Next leads to level selection after level 5 and to the main menu after 6; every button still
	/// saves the donut once, from 1 to 2.
	/// </summary>
	[Theory]
	[InlineData(5, "click 160 420", "levelselection")]
	[InlineData(6, "click 160 420", "mainmenu")]
	[InlineData(1, "click 310 420", "level")]
	[InlineData(1, "click 470 420", "mainmenu")]
	public void WinDialogButtonsAndTheFoodSavedOnce(int level, string button, string scene)
	{
		ToLevel(level, 6, "int\tDonut\t1");
		Host.Do("wait 8.5");
		Host.Do("touch Donut");
		Host.Do("touch WinPoint");
		Host.Do("wait 3");
		Host.Do(button);
		Assert.Equal(scene, Engine.SceneName);
		Assert.Contains("int\tDonut\t2", Saved);
	}
}
