using System;
using System.IO;
using UnityEngine;
using Xunit;

// The engine stand-in is static, so these run one at a time, in this one class.
public class GameTests
{
	// Runs the example's commands and returns what they printed, ending with the scene.
	static string Play(params string[] commands)
	{
		var output = new StringWriter();
		Console.SetOut(output);
		foreach (var command in commands)
			Host.Run(command);
		return output + Host.Show();
	}

	[Fact]
	public void GalleryShowsLevelsAndPlaysTheOpenOne()
	{
		PlayerPrefs.SetInt("LevelUnlocked", 0);
		PlayerPrefs.SetInt("min1", 3);
		PlayerPrefs.SetInt("sec1", 7);
		var menu = Play("load MainMenu", "wait 2.1");
		Assert.Contains("bestTime \"Best Time : 03:07\"", menu);
		Assert.Contains("play [play]", menu);
		Assert.Contains("AdColony ad shown", menu);
		var second = Play("click Right");
		Assert.Contains("board [board2]", second);
		Assert.Contains("play [playLocked]", second);
		Assert.Contains("animation: Right moveUpDown", second);
		Assert.Contains("scene MainMenu,", Play("click play"));
		Assert.Contains("scene Level1,", Play("click Left", "click play"));
	}

	[Fact]
	public void CompletingALevelOpensTheNextAndNeverLocksOneAgain()
	{
		PlayerPrefs.SetInt("LevelUnlocked", 0);
		Play("load Level1", "wait 5", "activate LevelCompleted", "wait 1");
		Assert.Contains("play [play]", Play("load MainMenu", "wait 2.1", "click Right"));
		Assert.Contains("scene Level2,", Play("click play"));
		Play("load Level3", "activate LevelCompleted", "wait 1", "load Level1", "activate LevelCompleted", "wait 1");
		Assert.Equal(3, PlayerPrefs.GetInt("LevelUnlocked"));
	}
}
