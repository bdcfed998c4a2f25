using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class MainMenuTests
{
	public MainMenuTests()
	{
		var prefs = Path.Combine(Path.GetTempPath(), "game-tests-prefs.txt");
		File.Delete(prefs);
		Host.Start(prefs);
	}

	[Fact]
	public void LoadingScreenGivesWayToTheMenuAfterTenSeconds()
	{
		Assert.Contains("\"progressBarFull\"", Host.Do("wait 9.9"));
		var menu = Host.Do("wait 0.2");
		Assert.DoesNotContain("progressBar", menu);
		Assert.Contains("Label (128,44 128x72) \"0\" style=custom0", menu);
	}
}
