using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts the game from the example's start, with the given settings saved before it.
public abstract class GameTest
{
	protected static readonly string Prefs = Path.Combine(Path.GetTempPath(), "game-tests-prefs.txt");

	protected static void Start(params string[] saved)
	{
		File.WriteAllLines(Prefs, saved);
		Host.Start(Prefs);
	}

	protected static string Saved => File.ReadAllText(Prefs);

	// Starts the game and waits out the loading screen.
	protected static string ToMainMenu(params string[] saved)
	{
		Start(saved);
		return Host.Do("wait 11");
	}

	protected static string ToLevelSelection(params string[] saved)
	{
		ToMainMenu(saved);
		Host.Do("click 1150 620");
		return Host.Do("wait 3.1");
	}

	static readonly string[] levelButtons = { "150 460", "300 460", "460 460", "150 620", "300 620", "460 620" };

	// Picks the level in level selection and runs the level's first frame.
	protected static string ToLevel(int level, int highest = 6, params string[] saved)
	{
		ToLevelSelection(saved.Append("int\tHighestLevelAchieved\t" + highest).ToArray());
		Host.Do("click " + levelButtons[level - 1]);
		for (int frame = 0; frame < 300 && Engine.SceneName != "level"; frame++)
			Engine.Frame();
		Engine.Frame();
		return Host.Report();
	}

	protected static int Count(string text, string part) => text.Split('\n').Count(l => l.Contains(part));
}
