/*
 * Tests the main menu through the GameTest host by seeding preferences, clicking screen points and
 * pressing keys. Each test then checks the rendered GUI text, the platform calls written to the
 * report and the values written to Saved. Together they cover the startup loading screen, the food
 * counters, music and control settings, help, the store link and the exit dialog.
 */
using UnityEngine;
using Xunit;

public class MainMenuTests : GameTest
{
	[Fact]
	public void LoadingScreenGivesWayToTheMenuAfterTenSeconds()
	{
		Start();
		// At 9.9 seconds the loading bar is still drawn, and 0.2 seconds later the menu has
		// replaced it.
		var loading = Host.Do("wait 9.9");
		Assert.Contains("Texture (384,576 512x36) \"progressBarEmpty\"", loading);
		Assert.Contains("\"progressBarFull\"", loading);
		var menu = Host.Do("wait 0.2");
		Assert.DoesNotContain("progressBar", menu);
		Assert.Contains("Label (128,44 128x72) \"0\" style=custom0", menu);
	}

	[Fact]
	public void MenuShowsSavedFoodAndPlayOpensLevelSelectionAfterTheIndicator()
	{
		var menu = ToMainMenu("int\tPizza\t3", "int\tDonut\t4", "int\tIceCream\t5");
		Assert.Contains("(128,44 128x72) \"3\"", menu);
		Assert.Contains("(128,122 128x72) \"4\"", menu);
		Assert.Contains("(128,202 1280x1280) \"5\"", menu);
		Assert.Contains("Handheld.StartActivityIndicator Large", Host.Do("click 1150 620"));
		// The activity indicator must last between 2.9 and 3.1 seconds before level selection
		// opens.
		Assert.DoesNotContain("Stop", Host.Do("wait 2.9"));
		var after = Host.Do("wait 0.2");
		Assert.Contains("Handheld.StopActivityIndicator", after);
		Assert.StartsWith("[levelselection]", after);
	}

	[Fact]
	public void MusicButtonSwitchesSavesAndPlaysOrStops()
	{
		// An unrecognised MusicOn value still starts the music and is saved back as True. Entering
		// the menu also stores the default turn control.
		Assert.Contains("MainMenu: AudioSource.Play", ToMainMenu("string\tMusicOn\tmaybe"));
		Assert.Contains("string\tMusicOn\tTrue", Saved);
		Assert.Contains("string\tTurnControl\taccelometer", Saved);
		var off = Host.Do("click 440 630");
		Assert.Contains("AudioSource.Stop", off);
		Assert.Contains("\"texMusicOff\"", off);
		Assert.Contains("string\tMusicOn\tFalse", Saved);
		// The trailing newline makes this match a plain Play line and not the PlayOneShot click
		// sound.
		Assert.Contains("AudioSource.Play\n", Host.Do("click 440 630"));
		Assert.Contains("string\tMusicOn\tTrue", Saved);
	}

	[Fact]
	public void ControlsScreenSavesTheChoiceAndGoesBack()
	{
		ToMainMenu();
		// The controls screen opens with tilt selected, and each choice is saved at once.
		Assert.Contains("\"controlTiltSelected\"", Host.Do("click 100 600"));
		Assert.Contains("\"controlSimpleSelected\"", Host.Do("click 300 400"));
		Assert.Contains("string\tTurnControl\tsteering", Saved);
		Assert.Contains("\"controlTiltSelected\"", Host.Do("click 900 400"));
		Assert.Contains("string\tTurnControl\taccelometer", Saved);
		Assert.Contains("style=custom1", Host.Do("click 100 670"));
	}

	[Fact]
	public void HelpOpensFromControlsAndReturnsThere()
	{
		ToMainMenu();
		Host.Do("click 100 600");
		Assert.Contains("\"HelpBG\"", Host.Do("click 1100 670"));
		Assert.Contains("\"controlTiltSelected\"", Host.Do("click 100 670"));
	}

	[Fact]
	public void MoreGamesOpensTheStoreAndTheRoundButtonOnlyClicks()
	{
		ToMainMenu();
		Assert.Contains("Application.OpenURL https://play.google.com/", Host.Do("click 830 630"));
		var round = Host.Do("click 640 630");
		// Only one indented entry may appear, and it must be the click sound, so the round button
		// does nothing else.
		Assert.Equal(1, Count(round, "  > "));
		Assert.Contains("PlayOneShot click", round);
	}

	[Fact]
	public void BackKeyOpensTheExitDialogWhereNoReturnsAndYesQuits()
	{
		ToMainMenu();
		Assert.Contains("style=custom8", Host.Do("key Escape"));
		// In the exit dialog, 800,400 returns to the menu, while 460,400 quits and sets the
		// engine's quit flag.
		Assert.Contains("style=custom1", Host.Do("click 800 400"));
		Host.Do("key Escape");
		Assert.Contains("Application.Quit", Host.Do("click 460 400"));
		Assert.True(Engine.Quit);
	}
}
