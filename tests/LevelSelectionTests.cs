/*
 * Tests the level selection screen through the GameTest host: each test reaches the screen with
 * optional seeded preferences, then checks the rendered GUI text, the saved values and the
 * engine's scene changes. Together they cover lock state, the loading bar, the level load and
 * navigation back.
 */
using UnityEngine;
using Xunit;

public class LevelSelectionTests : GameTest
{
	[Fact]
	public void FirstVisitStoresLevelOneAndLockedLevelsIgnoreClicks()
	{
		var screen = ToLevelSelection();
		Assert.Equal(1, PlayerPrefs.GetInt("HighestLevelAchieved"));
		// With nothing saved, level 2 is drawn locked, and the click at 300,460 falls inside its
		// 128x130 box at 243,403, so no loading bar may follow.
		Assert.Contains("Box (243,403 128x130) \"2\" style=mLockLevelStyle bg=locked_level", screen);
		Assert.Contains("Box (307,482 51x43) \"\" style=mLockStyle bg=lock", screen);
		Host.Do("click 300 460");
		Assert.DoesNotContain("progressBar", Host.Do("wait 5"));
	}

	[Theory]
	[InlineData(0)]
	[InlineData(1)]
	[InlineData(2)]
	[InlineData(3)]
	[InlineData(4)]
	[InlineData(5)]
	[InlineData(6)]
	public void LevelsUpToTheHighestAchievedAreOpen(int highest)
	{
		var screen = ToLevelSelection("int\tHighestLevelAchieved\t" + highest);
		for (int level = 1; level <= 6; level++)
		{
			var open = level <= highest || level == 1;
			Assert.Equal(open, screen.Contains($"\"{level}\" style=mLevel1Style"));
			Assert.Equal(!open, screen.Contains($"\"{level}\" style=mLockLevelStyle"));
		}
		// Level 1 is always open, so the lock count is 6 minus max(highest, 1): highest 0 or 1
		// gives 5 locks, and 6 gives none.
		Assert.Equal(6 - System.Math.Max(highest, 1), Count(screen, "style=mLockStyle"));
	}

	[Fact]
	public void PickingALevelShowsTheBarThenLoadsItOnce()
	{
		ToLevelSelection("int\tHighestLevelAchieved\t2");
		var loading = Host.Do("click 300 460");
		Assert.Contains("Texture (64,648 512x36) \"progressBarEmpty\"", loading);
		Assert.Contains("\"progressBarFull\"", loading);
		// The scene must still be level selection after 222 frames and switch on the next one, and
		// the report must show a single load call.
		for (int i = 0; i < 222; i++)
			Engine.Frame();
		Assert.Equal("levelselection", Engine.SceneName);
		Engine.Frame();
		Assert.Equal("level", Engine.SceneName);
		Assert.Contains("int\tlevelNo\t2", Saved);
		Assert.Equal(1, Count(Host.Report(), "Application.LoadLevel"));
	}

	[Theory]
	[InlineData("click 100 50")]
	[InlineData("key Escape")]
	public void BackButtonAndBackKeyReturnToTheMainMenu(string back)
	{
		ToLevelSelection();
		Assert.StartsWith("[mainmenu]", Host.Do(back));
		Assert.Contains("int\thideMediumBanner\t1", Saved);
	}
}
