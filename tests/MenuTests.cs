using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The jobs, driven as the start drives them: the menu scene built by MenuScene, frames of the
/// engine stand-in and button presses. Each test starts from cleared prefs on a tablet, online.
/// </summary>
public class MenuTests : IDisposable {
	readonly StringWriter output = new StringWriter();
	MenuScene scene;
	
	public MenuTests() {
		Console.SetOut(output);
		PlayerPrefs.DeleteAll();
		UnityEngine.Screen.width = 1024;
		UnityEngine.Screen.height = 768;
		MainMenu.tablet = true;
		Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		GoogleIAB.testPurchasesPay = false;
	}
	
	public void Dispose() {
		scene.inApps.UnsubscribeToEvents();
	}
	
	MenuScene Start(bool level = false) {
		scene = new MenuScene(level);
		scene.Frames(1);
		return scene;
	}
	
	/// <summary>
	/// A line of input as the start runs it: the press, then four seconds of frames.
	/// </summary>
	string Run(string line) {
		GameObject button = scene.Do(line);
		scene.Frames(4);
		return scene.Screen(button);
	}
	
	[Fact]
	public void FirstStartSetsTheFirstRunValues() {
		Start();
		Assert.Equal(1, PlayerPrefs.GetInt("Player_Level"));
		Assert.Equal(10, PlayerPrefs.GetInt("Player_Gems"));
		Assert.Equal(500, PlayerPrefs.GetFloat("Player_Cash"));
		Assert.Equal(500, PlayerPrefs.GetFloat("Player_AllTimeCash"));
		Assert.Equal(150, PlayerPrefs.GetInt("Player_XPToNextLevel"));
		Assert.Equal(1, PlayerPrefs.GetFloat("DifficultyRatio"));
		Assert.True(PlayerPrefsX.GetBool("UnlockedLevel0") && PlayerPrefsX.GetBool("Music") && PlayerPrefsX.GetBool("Sound"));
		Assert.False(PlayerPrefsX.GetBool("Facebook"));
		Assert.Equal(1, PlayerPrefs.GetInt("Sessions"));
		Assert.StartsWith("cash 500.00 | level 1 | gems x10 |", scene.Screen(null));
	}
	
	[Fact]
	public void OnlineJobsGoAheadOnAnyNetworkAndStopOffline() {
		Start();
		Run("offline");
		Assert.Contains("message ERROR: Could not estabilish a connection.", Run("FollowTwitter"));
		Run("CloseMessage");
		Run("mobile");
		Run("FollowTwitter");
		Run("online");
		Run("PrivacyPolicy");
		Assert.Contains("OpenURL https://twitter.com/examplegames\nOpenURL http://www.examplegames.example/policy.htm", output.ToString().Replace("\r", ""));
		Assert.DoesNotContain("message", scene.Screen(null));
	}
	
	[Fact]
	public void GameCenterAsksForTheLeaderboard() {
		Start();
		Run("OpenGameCenter");
		Assert.Contains("ShowLeaderboardUI", output.ToString());
	}
}
