using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The jobs, driven as the start drives them: the menu scene built by MenuScene, frames of the
/// engine stand-in and button presses. Each test starts from cleared prefs on a tablet, online.
/// </summary>
public class MenuTests {
	/// <summary>
	/// Static because xUnit builds a new MenuTests for every test, and the previous scene must
	/// still be reachable so its billing handlers can be removed.
	/// </summary>
	static MenuScene last;
	readonly StringWriter output = new StringWriter();
	MenuScene scene;
	
	/// <summary>
	/// xUnit runs this constructor before each test, so it is the per-test reset of every static
	/// the scenes read.
	/// </summary>
	public MenuTests() {
		Console.SetOut(output);
		PlayerPrefs.DeleteAll();
		// 1024 by 768 is 4:3, narrower than 3:2, which AScreenWiderThanThreeToTwoIsAPhone shows is
		// the tablet layout.
		UnityEngine.Screen.width = 1024;
		UnityEngine.Screen.height = 768;
		MainMenu.tablet = true;
		Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		// Null means no level has loaded yet, which several tests assert before a load finishes.
		Application.loadedLevelName = null;
		// Purchases fail unless a test sets this after Start.
		GoogleIAB.testPurchasesPay = false;
	}
	
	/// <summary>
	/// Starts the scene; the one before no longer takes billing events.
	/// </summary>
	void Start(bool level = false) {
		// Start runs twice within some tests, and once per test across the class, so without this
		// a billing event would also reach an older scene.
		if (last != null) last.inApps.UnsubscribeToEvents();
		last = scene = new MenuScene(level);
		// One second lets start-up jobs such as the session count and the ad request finish before
		// any assertion.
		scene.Frames(1);
	}
	
	/// <summary>
	/// A line of input as the start runs it: the press, then four seconds of frames.
	/// </summary>
	string Run(string line) {
		// Do gives back the pressed button, or null for a line such as "offline"; Screen then
		// appends that button's name and sprite, as in "Sound sound_off".
		GameObject button = scene.Do(line);
		scene.Frames(4);
		return scene.Screen(button);
	}
	
	static T Get<T>(string name) where T : Component {
		return GameObject.Find(name).GetComponent<T>();
	}
	
	[Fact]
	public void FirstStartSetsTheFirstRunValuesAndASecondKeepsThem() {
		// A fresh start from empty prefs must write the first-run values below.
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
		// Below 1000, cash is shown with two decimals.
		Assert.StartsWith("cash 500.00 | level 1 | gems x10 |", scene.Screen(null));
		AudioSource music = scene.mainMenu.backgroundSFXInstance.gameObject.GetComponent<AudioSource>();
		Assert.True(music.isPlaying && music.loop);
		// At level 1 the marker is expected at 45 - 264 = -219.
		Assert.Equal(1 * 45 - 264, scene.mainMenu.youAreHere.position.x);
		Assert.Contains("Parse level stats asked\nUpsight ad main_menu", output.ToString());
		Assert.All(scene.inApps.myProducts, Assert.NotNull);
		Assert.Equal(scene.inApps.myProducts[2], scene.inApps.productChecked);
		
		// These changes made between the two starts must survive: the second start must not
		// reapply first-run values.
		PlayerPrefs.SetInt("Player_Level", 23);
		PlayerPrefs.SetFloat("Player_Cash", 12.5f);
		Start();
		Assert.StartsWith("cash 12.50 | level 23 | gems x10 |", scene.Screen(null));
		// At level 23 the expected x is 1200 + 135 - 264 = 1071.
		Assert.Equal(1200 + 3 * 45 - 264, scene.mainMenu.youAreHere.position.x);
	}
	
	[Fact]
	public void AScreenWiderThanThreeToTwoIsAPhone() {
		// 1280 / 720 is about 1.78, wider than 1.5, so the phone scales below are expected.
		UnityEngine.Screen.width = 1280;
		UnityEngine.Screen.height = 720;
		Start();
		Assert.Equal(1.3f, scene.mainMenu.topInterface.localScale.x);
		Assert.Equal(1.3f, scene.mainMenu.bottomInterface.localScale.y);
		Assert.Equal(1.2f, scene.mainMenu.bg.localScale.x);
		Assert.Equal(1.34f, scene.generalGUI.blackScreen.localScale.x);
		Run("offline");
		Run("RateTheGame");
		Assert.Equal(1.34f, scene.generalGUI.activeMessage.localScale.y);
	}
	
	[Fact]
	public void BalancesShowAndChange() {
		Start();
		// With 150 XP needed for the next level, 75 XP reads "xp 0.50".
		PlayerPrefs.SetInt("Player_XP", 75);
		Assert.Contains("gems x15 | xp 0.50", Run("AdjustGems 5"));
		// GanhaGemas adds 100, taking 15 gems to 115.
		Assert.Contains("gems x115", Run("GanhaGemas"));
		
		PlayerPrefs.SetFloat("Player_Cash", 1234.6f);
		// From 1000 up, cash is rounded to whole units with a group separator: 1234.6 shows
		// "1,235".
		Assert.Contains("cash 1,235 |", Run("UpdateLabels"));
		PlayerPrefs.SetFloat("Player_Cash", 999.5f);
		PlayerPrefs.SetInt("Player_Level", 50);
		// At level 50 the bar reads 1.00 even though Player_XP is still 75.
		Assert.Contains("cash 999.50 | level 50 | gems x115 | xp 1.00", Run("UpdateLabels"));
		Assert.StartsWith("Spins: 0\nWins: 0", scene.mainMenu.statsCounter.text);
	}
	
	[Fact]
	public void GoldCountsUpInStepsAndALossAppliesAtOnce() {
		Start();
		scene.Do("AdjustGold 250");
		// Half a second into counting 250 gold up from 500, the stored cash must lie strictly
		// between start and target, and the label must match it.
		scene.Frames(0.5f);
		float counted = PlayerPrefs.GetFloat("Player_Cash");
		Assert.InRange(counted, 501, 749);
		Assert.Equal(counted.ToString("n2"), scene.mainMenu.cashLabel.text);
		// Four more seconds finish the count at 750, while the level has not loaded yet.
		Run("LoadLevel Level3");
		Assert.Null(Application.loadedLevelName);
		Assert.Equal(750, PlayerPrefs.GetFloat("Player_Cash"));
		Assert.Equal(750, PlayerPrefs.GetFloat("Player_AllTimeCash"));
		
		// A negative amount shows at once with no frames run, and the all-time total keeps its 750
		// peak.
		scene.Do("AdjustGold -100");
		Assert.Equal("650.00", scene.mainMenu.cashLabel.text);
		scene.Frames(1);
		Assert.Equal(750, PlayerPrefs.GetFloat("Player_AllTimeCash"));
	}
	
	[Fact]
	public void OneWindowOpensAtATimeAndItsToggleClosesIt() {
		Start();
		tk2dSlicedSprite black = scene.generalGUI.blackScreen.GetComponent(typeof(tk2dSlicedSprite)) as tk2dSlicedSprite;
		string[] openers = { "OpenSkipWindow", "ToggleOptions", "ToggleNeedCoinsFacebook", "ToggleOutOfCoins", "ToggleUnlockWithGems", "PayTable" };
		string[] windows = { "SkipBonus", "Options", "NeedCoinsFacebook", "OutOfCoins", "UnlockWithGems", "PayTable" };
		// Each opener must show its window at y 0 behind a dark screen at z -4.9; the loop never
		// closes one, so every press must replace the window before it.
		for (int i = 0; i < openers.Length; i++) {
			Assert.EndsWith("xp 0.00 | window " + windows[i] + " | music on", Run(openers[i]));
			Assert.Equal(0, GameObject.Find(windows[i]).transform.localPosition.y);
			Assert.True(black.color.a >= 0.8f);
			Assert.Equal(-4.9f, scene.generalGUI.blackScreen.position.z, 3);
		}
		// Pressing the open window's own toggle closes it: y -800, black fully clear and pushed
		// back to z 10.
		Assert.DoesNotContain("window", Run("PayTable"));
		Assert.Equal(-800, GameObject.Find("PayTable").transform.localPosition.y);
		Assert.Equal(0, black.color.a);
		Assert.Equal(10, scene.generalGUI.blackScreen.position.z);
		Run("ToggleOptions");
		Assert.DoesNotContain("window", Run("CloseActiveInterface"));
		// The first window's fade-out stops once the second opens: the fade to black before a level still ends black.
		Run("ToggleOptions");
		Run("PayTable");
		Run("LoadLevel Level3");
		Assert.True(black.color.a >= 1);
	}
	
	[Fact]
	public void SoundFlipsAndEffectsPlayOnlyWhenOn() {
		Start();
		// The last part of the summary is the pressed button and its sprite name.
		Assert.EndsWith("Sound sound_off", Run("ToggleSound Sound"));
		Assert.False(PlayerPrefsX.GetBool("Sound"));
		Run("LikeFacebook FacebookLike");
		// The Facebook like would show a message, yet no message sound may play while sound is
		// off.
		Assert.DoesNotContain("Play message", output.ToString());
		Assert.EndsWith("Sound sound_on", Run("ToggleSound Sound"));
		Run("offline");
		// Offline, rating shows an error message, which now plays its open sound.
		Run("RateTheGame");
		Assert.Contains("Play message_open", output.ToString());
	}
	
	[Fact]
	public void MusicStopsAndStartsAnew() {
		Start();
		Transform first = scene.mainMenu.backgroundSFXInstance;
		Assert.EndsWith("music off | Music music_off", Run("ToggleMusic Music"));
		// The old music instance tests false, as a destroyed Unity object does; turning music on
		// makes a new looping one.
		Assert.False(first);
		Assert.EndsWith("music on | Music music_on", Run("ToggleMusic Music"));
		Assert.True(scene.mainMenu.backgroundSFXInstance.gameObject.GetComponent<AudioSource>().loop);
	}
	
	[Fact]
	public void NotificationsFlipFromUnsetAsOff() {
		Start();
		// Notifications were never set, so the first press reads them as off and turns them on.
		Assert.EndsWith("Notifications On", Run("ToggleNotifications Notifications"));
		Assert.Equal(Color.green, Get<tk2dSlicedSprite>("Notifications").color);
		Assert.EndsWith("Notifications Off", Run("ToggleNotifications Notifications"));
		Assert.Equal(Color.red, Get<tk2dSlicedSprite>("Notifications").color);
		Assert.False(PlayerPrefsX.GetBool("Notifications"));
	}
	
	[Fact]
	public void OneMessageShowsAtATimeAndClosesByButtonOrEscape() {
		Start();
		scene.generalGUI.StartCoroutine(scene.generalGUI.ShowMessage("FIRST", "one"));
		scene.Frames(1);
		Transform first = scene.generalGUI.activeMessage;
		scene.generalGUI.StartCoroutine(scene.generalGUI.ShowMessage("SECOND", "two", true));
		scene.Frames(1);
		// The second message replaces the first, which is destroyed.
		Assert.Contains("message SECOND: two", scene.Screen(null));
		Assert.False(first);
		Assert.Equal(-8, scene.generalGUI.activeMessage.position.z);
		Assert.Equal(1, scene.generalGUI.activeMessage.localScale.x);
		// The first message plays message_open and the second, started with true, message_win.
		Assert.Contains("Play message_open\nPlay message_win", output.ToString());
		Assert.DoesNotContain("message", Run("CloseMessage"));
		scene.generalGUI.StartCoroutine(scene.generalGUI.ShowMessage("THIRD", "three"));
		// Escape closes a message just as the close button does.
		Assert.DoesNotContain("message", Run("escape"));
	}
	
	[Fact]
	public void OnlineJobsGoAheadOnAnyNetworkAndStopOffline() {
		Start();
		Run("offline");
		foreach (string job in new[] { "FollowTwitter", "ToggleInAppsWindow BuyCoins", "SignInToFacebook FacebookSignIn", "LikeFacebook FacebookLike" })
			Assert.Contains("message ERROR: Could not estabilish a connection. | music on", Run(job));
		Assert.Equal(500, PlayerPrefs.GetFloat("Player_Cash"));
		Run("CloseMessage");
		// A mobile connection counts as online: Twitter opens.
		Run("mobile");
		Run("FollowTwitter");
		Run("online");
		Run("PrivacyPolicy");
		Run("RateTheGame");
		// The three URLs must appear in this order, one per job.
		Assert.Contains("OpenURL https://twitter.com/examplegames\nOpenURL http://www.examplegames.example/policy.htm\nOpenURL https://itunes.apple.com/", output.ToString());
		Assert.DoesNotContain("message", scene.Screen(null));
	}
	
	[Fact]
	public void StoreOpensItsPageAndChecksOneProductAtATime() {
		Start();
		Assert.Contains("window Store", Run("ToggleInAppsWindow BuyGems"));
		// The active page sits at z -1 and the other is pushed back to z 5.
		Assert.Equal(-1, scene.inApps.gemsMenu.localPosition.z);
		Assert.Equal(5, scene.inApps.coinsMenu.localPosition.z);
		Assert.Equal("tab_buyGems_on", Get<tk2dSprite>("GemsTab").spriteName);
		Assert.Equal("tab_buyCoins_off", Get<tk2dSprite>("CoinsTab").spriteName);
		// Opening the gems page checks product 9, which checking gems.1.99 moves to product 7, and
		// the coins page product 2.
		Assert.Equal(scene.inApps.myProducts[9], scene.inApps.productChecked);
		Assert.EndsWith("gems.1.99 checkbox_on", Run("CheckboxPurchase gems.1.99"));
		Assert.Equal("checkbox_off", Get<tk2dSprite>("gems.9.99").spriteName);
		Assert.False(Get<Checkbox>("gems.9.99").@checked);
		Assert.Equal(scene.inApps.myProducts[7], scene.inApps.productChecked);
		Run("ToggleInAppsWindow false");
		Assert.Equal(-1, scene.inApps.coinsMenu.localPosition.z);
		Assert.Equal("tab_buyCoins_on", Get<tk2dSprite>("CoinsTab").spriteName);
		Assert.Equal(scene.inApps.myProducts[2], scene.inApps.productChecked);
		Assert.Equal("checkbox_off", Get<tk2dSprite>("gems.1.99").spriteName);
	}
	
	[Fact]
	public void AnUnpaidPurchaseDoesNotComplete() {
		Start();
		Run("ToggleInAppsWindow BuyGems");
		Assert.Contains("message YOUR PURCHASE DID NOT COMPLETE", Run("MakePurchase"));
		// The order is: open sound, billing request for product 9, cancel ad, then the failure
		// message's open sound.
		Assert.Contains("Play message_open\nBilling purchase " + scene.inApps.myProducts[9] + "\nUpsight ad buy_cancel\nPlay message_open\n", output.ToString());
		// A failed purchase must change neither gems nor recorded dollars.
		Assert.Equal(10, PlayerPrefs.GetInt("Player_Gems"));
		Assert.Equal(0, PlayerPrefs.GetInt("IAPDollars"));
	}
	
	[Fact]
	public void APaidPurchaseIsConsumedAndRewarded() {
		PlayerPrefsX.SetBool("AdsMode", true);
		Start();
		GoogleIAB.testPurchasesPay = true;
		Run("ToggleInAppsWindow BuyGems");
		Run("CheckboxPurchase gems.1.99");
		string screen = Run("MakePurchase");
		// Product 7 adds 10 gems, 10 to 20, and leaves cash untouched.
		Assert.StartsWith("cash 500.00 | level 1 | gems x20 | xp 0.00 | message YOUR PURCHASE WAS SUCCESSFUL!: ", screen);
		Assert.Contains("Billing consumed " + scene.inApps.myProducts[7], output.ToString());
		Assert.Equal(2, ParseSaver.record["IAPDollars"]);
		Assert.False(PlayerPrefsX.GetBool("AdsMode"));
		// A paid purchase turns ads mode off and sets Sessions to -1.
		Assert.Equal(-1, PlayerPrefs.GetInt("Sessions"));
	}
	
	[Theory]
	[InlineData(false)]
	[InlineData(true)]
	public void EachProductPaysWhatInAppsSays(bool level) {
		Start(level);
		float cash = PlayerPrefs.GetFloat("Player_Cash");
		int gems = PlayerPrefs.GetInt("Player_Gems");
		int[] products = { 0, 7, 14 };
		// Totals are cumulative from the start: product 0 pays 3300 cash, product 7 only 10 gems,
		// and product 14 another 2,500,000 cash and 750 gems, the same in the menu and in a level.
		float[] cashPaid = { 3300, 3300, 2503300 };
		int[] gemsPaid = { 0, 10, 760 };
		for (int i = 0; i < products.Length; i++) {
			scene.inApps.RewardPurchase(scene.inApps.myProducts[products[i]], 1);
			scene.Frames(4);
			Assert.Equal(cash + cashPaid[i], PlayerPrefs.GetFloat("Player_Cash"));
			Assert.Equal(gems + gemsPaid[i], PlayerPrefs.GetInt("Player_Gems"));
		}
		// Recorded dollars from the three products sum to 104.
		Assert.Equal(2 + 2 + 100, PlayerPrefs.GetInt("IAPDollars"));
	}
	
	[Fact]
	public void FacebookSignInPaysAndDisablesItsButton() {
		Start();
		string screen = Run("SignInToFacebook FacebookSignIn");
		// Signing in pays 500, taking cash from 500 to 1000, which shows as "1,000".
		Assert.StartsWith("cash 1,000 |", screen);
		Assert.Contains("| window NeedCoinsFacebook | message FACEBOOK SUCCESSFULLY CONNECTED: You've just earned 500 coins!", screen);
		Assert.EndsWith("FacebookSignIn done (disabled)", screen);
		Assert.True(PlayerPrefsX.GetBool("Facebook"));
		// The flag waits until both sign-in and like are done, whichever comes second.
		Assert.False(PlayerPrefsX.GetBool("FacebookCoinsGiven"));
		Run("LikeFacebook FacebookLike");
		Assert.True(PlayerPrefsX.GetBool("FacebookCoinsGiven"));
	}
	
	[Fact]
	public void FacebookLikePaysOnceAndCoinsAreGivenOnceBothAreDone() {
		Start();
		scene.Do("LikeFacebook FacebookLike");
		scene.Frames(1.9f);
		// The thank-you message must not appear before two seconds have passed, and must by 2.1.
		Assert.Null(scene.generalGUI.activeMessage);
		scene.Frames(0.2f);
		Assert.Contains("message EXAMPLE GAMES SAYS THANK YOU!", scene.Screen(null));
		Assert.EndsWith("Play message_win\n", output.ToString());
		Assert.Equal("done", Get<tk2dSprite>("FacebookLike").spriteName);
		// Sessions goes from 1 to 0 after the like.
		Assert.Equal(0, PlayerPrefs.GetInt("Sessions"));
		Assert.False(PlayerPrefsX.GetBool("FacebookCoinsGiven"));
		// SendMessage goes around the disabled button, showing a repeated like pays nothing more:
		// cash stays at 1000.
		scene.menu.SendMessage("LikeFacebook", Get<tk2dUIItem>("FacebookLike"));
		scene.Frames(4);
		Assert.Equal(1000, PlayerPrefs.GetFloat("Player_Cash"));
		Run("SignInToFacebook FacebookSignIn");
		Assert.True(PlayerPrefsX.GetBool("FacebookCoinsGiven"));
	}
	
	[Fact]
	public void ContactUsMailsTheDevice() {
		Start();
		Run("ContactUs");
		string opened = output.ToString().Split("OpenURL ")[1];
		// The subject must carry the device model and be escaped, with no raw space anywhere in
		// the URL.
		Assert.StartsWith("mailto:info@examplegames.example?subject=Support%20for%20", opened);
		Assert.Contains(SystemInfo.deviceModel, opened);
		Assert.DoesNotContain(" ", opened.Trim());
	}
	
	[Fact]
	public void APlayButtonFadesAndLoadsItsLevelUnlessReelsSpin() {
		Start();
		// While the reels spin, a play press must not start a load.
		scene.mainMenu.slotMachine.spinning = 1;
		Run("LoadLevel Level3");
		Assert.Null(Application.loadedLevelName);
		scene.mainMenu.slotMachine.spinning = 0;
		scene.Do("LoadLevel Level3");
		// 2.9 seconds after the press the level is still not loaded, while the ad has shown, the
		// entry sound has played, and both the black screen and the loading sprite are opaque.
		scene.Frames(2.9f);
		Assert.Null(Application.loadedLevelName);
		Assert.Contains("AdMob ad\nPlay enter_level\n", output.ToString());
		Assert.Equal(-15, scene.generalGUI.blackScreen.position.z);
		tk2dSprite loading = Get<tk2dSprite>("Loading(Clone)");
		Assert.True(loading.color.a >= 1 && (scene.generalGUI.blackScreen.GetComponent(typeof(tk2dSlicedSprite)) as tk2dSlicedSprite).color.a >= 1);
		// The loading sprite sits 0.1 in front of the black screen at -15.
		Assert.Equal(-15.1f, loading.transform.localPosition.z);
		// A press during the fade reaches no cancelled purchase, and the load then completes with
		// music off.
		Assert.Contains("music off", Run("MakePurchase"));
		Assert.Equal("Level3", Application.loadedLevelName);
		Assert.DoesNotContain("buy_cancel", output.ToString());
		Run("ChartboostTeste");
		Assert.Equal("ChartboostTestScene", Application.loadedLevelName);
	}
	
	[Fact]
	public void ResetDeletesEverythingAndStartsAnew() {
		Start();
		Run("AdjustGems 5");
		Run("ToggleMusic Music");
		// Clearing prefs reapplies the first-run values and turns music back on, dropping the 5
		// gems and the music change made before.
		Assert.StartsWith("cash 500.00 | level 1 | gems x10 | xp 0.00 | music on", Run("ClearPrefs"));
		Assert.Equal(10, PlayerPrefs.GetInt("Player_Gems"));
		Assert.True(PlayerPrefsX.GetBool("Music"));
		GoogleIAB.testPurchasesPay = true;
		Run("ToggleInAppsWindow BuyGems");
		Run("MakePurchase");
		// After the reset, the default gems product, product 9, pays 60.
		Assert.Equal(10 + 60, PlayerPrefs.GetInt("Player_Gems"));
	}
	
	[Fact]
	public void EscapeClosesTheMessageAndWindowThenSavesAndQuits() {
		Start();
		Run("ToggleOptions");
		Run("offline");
		Assert.Contains("window Options | message ERROR", Run("FollowTwitter"));
		Assert.DoesNotContain("Quit", output.ToString());
		// With a window and a message open, escape closes both and does not quit.
		Assert.DoesNotContain("window", Run("escape"));
		Run("AdjustGems 5");
		// With nothing open, escape saves and quits.
		Run("escape");
		Assert.EndsWith("Quit\n", output.ToString());
		PlayerPrefs.SetInt("Player_Gems", 0);
		// The 0 set after quitting was never saved; once the path is assigned again, the new scene
		// shows the 15 saved at quit.
		PlayerPrefs.path = PlayerPrefs.path;
		Start();
		Assert.Contains("gems x15", scene.Screen(null));
	}
	
	[Fact]
	public void TheMapScrollsAndTheInterfaceSlides() {
		Start();
		Run("ScrollBackground 50");
		// Scrolling by 50 moves the background to x -5.
		Assert.Equal(-5, scene.mainMenu.bg.localPosition.x);
		Transform item = GameObject.Find("Slide").transform;
		scene.Do("ToggleMainInterface Slide");
		scene.Frames(0.9f);
		// The slide has not moved after 0.9 seconds and reaches z -330 by 1.1.
		Assert.Equal(0, item.localPosition.z);
		scene.Frames(0.2f);
		Assert.Equal(-330, item.localPosition.z);
	}
	
	[Fact]
	public void GameCenterAsksForTheLeaderboard() {
		Start();
		Run("OpenGameCenter");
		Assert.Contains("ShowLeaderboardUI", output.ToString());
	}
	
	[Fact]
	public void EffectsFadeAndGlow() {
		Start();
		GeneralGUI gui = scene.generalGUI;
		tk2dSprite sprite = Get<tk2dSprite>("Loading");
		gui.StartCoroutine(gui.ObjectFadeIn(sprite, 0.5f));
		scene.Frames(1);
		// Fading in to 0.5 over one second must land alpha between 0.5 and 0.6.
		Assert.InRange(sprite.color.a, 0.5f, 0.6f);
		gui.StartCoroutine(gui.ObjectFadeOut(sprite));
		scene.Frames(1);
		Assert.True(sprite.color.a <= 0);
		gui.StartCoroutine(gui.Glow(sprite, 0.5f));
		scene.Frames(1);
		// After a glow the sprite ends opaque black.
		Assert.Equal(new Color(0, 0, 0, 1), sprite.color);
		tk2dSlicedSprite black = gui.blackScreen.GetComponent(typeof(tk2dSlicedSprite)) as tk2dSlicedSprite;
		// The black screen fades in at the given depth and fades out back to z 10.
		gui.StartCoroutine(gui.FadeIn(-15, 1));
		scene.Frames(1);
		Assert.True(black.color.a >= 1);
		Assert.Equal(-15, gui.blackScreen.position.z);
		gui.StartCoroutine(gui.FadeOut());
		scene.Frames(1);
		Assert.Equal(0, black.color.a);
		Assert.Equal(10, gui.blackScreen.position.z);
	}
	
	[Fact]
	public void InALevelMusicAndMessagesActOnTheGameManager() {
		PlayerPrefsX.SetBool("Music", true);
		Start(true);
		Assert.Contains("music off", Run("ToggleMusic Music"));
		// In a level, music off removes the LevelMusic object.
		Assert.False(GameObject.Find("LevelMusic"));
		Assert.Contains("music on", Run("ToggleMusic Music"));
		scene.generalGUI.StartCoroutine(scene.generalGUI.ShowMessage("BIG WIN", ""));
		scene.Frames(1);
		// A big-win message pauses free spins, and closing it resumes them; the summary then shows
		// one spin left.
		Assert.True(scene.gameManager.freeSpinsPaused);
		Assert.Equal(5, scene.gameManager.freeSpinsLeft);
		Assert.Contains("free spins 1", Run("CloseMessage"));
		Assert.False(scene.gameManager.freeSpinsPaused);
	}
}
