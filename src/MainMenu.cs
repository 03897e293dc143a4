/*
 * Runs the main menu scene. Start fills in missing player prefs with defaults, scales the
 * interface for wide screens, starts looping background music and moves the you-are-here marker to
 * the player's level. Cash, level, gems, XP and spin stats all live in PlayerPrefs, and
 * UpdateLabels copies them into the text meshes and the XP bar after each change. AdjustGold
 * counts cash up in steps and sets the adjusting flag, which LoadLevel checks along with the slot
 * machine's spin state before fading out and loading a level. Start must run first, because it
 * fetches the generalGUI that most other methods use.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class MainMenu : MonoBehaviour {
	public tk2dTextMesh statsCounter;
	public tk2dTextMesh cashLabel;
	public tk2dTextMesh levelLabel;
	public tk2dTextMesh gemsLabel;
	
	/// <summary>
	/// Each pin covers ten player levels, and Start indexes this list by level divided by 10.
	/// </summary>
	public System.Collections.Generic.List<LevelPin> levelPins;
	
	public SlotMachine slotMachine;

	public Transform topInterface;
	public Transform bottomInterface;
	public Transform scrollableArea;
	public Transform youAreHere;
	public GameObject playButtonPrefab;
	public GameObject lockPrefab;
	public GameObject unlockGemsCost;
	public GameObject unlockParticle;
	public GameObject shotParticle;
	public GameObject payTable;
	public tk2dUIProgressBar experienceBar;
	
	/// <summary>
	/// Static, so the value is shared by all instances; Start only ever sets it to false, for wide
	/// screens.
	/// </summary>
	public static bool tablet = true;
	public static bool ParticlesEnabled = true;
	
	public Transform backgroundSFXInstance;
	public AudioClip spinningSFX;
	public AudioClip stopSpinSFX;
	
	bool interfaceVisible;
	bool interfaceTweening;
	/// <summary>
	/// True while AdjustGold is counting cash up; LoadLevel refuses to leave the scene during that
	/// time.
	/// </summary>
	bool adjusting;


	
	public virtual void MainMenuAd(){
		
		ParseSaver.UpsightAnnounceAds("main_menu", false);
	}
	
	
	public AudioConfig audioConfig;
	public Transform bg;
	[HideInInspector] public GeneralGUI generalGUI;
	
	public virtual void Start () {
		generalGUI = (GeneralGUI)GetComponent(typeof(GeneralGUI));
		
		if (generalGUI.CheckForInternet(false))
			StartCoroutine(ParseSaver.UpdateLevelStats());
		
		if (PlayerPrefsX.GetBool("AdsMode")){
			
		}else MainMenuAd();
		
		generalGUI.mainMenu = this;


		// A 1920x1080 screen gives about 1.78, so it takes the wide branch; a 1024x768 screen
		// gives about 1.33 and keeps the default scales.
		if (((float)Screen.width/Screen.height) > 1.5f) {
			tablet = false;
			topInterface.localScale = new Vector3(1.3f,1.3f, 1);
			bottomInterface.localScale = new Vector3(1.3f, 1.3f, 1);
			bg.localScale = new Vector3(1.2f, 1.2f, 1);
			generalGUI.blackScreen.localScale = new Vector3(1.34f, 1.34f, 1);
		}


		// A missing key reads as zero, so these defaults apply on first launch, and also whenever
		// a stored value is exactly zero, such as cash of 0 becoming 500 again.
		if (PlayerPrefs.GetInt("Player_Level") == 0) PlayerPrefs.SetInt("Player_Level", 1);
		if (!PlayerPrefs.HasKey("Player_Gems")) PlayerPrefs.SetInt("Player_Gems", 10);
		if (PlayerPrefs.GetFloat("Player_Cash") == 0) PlayerPrefs.SetFloat("Player_Cash", 500);
		if (PlayerPrefs.GetFloat("Player_AllTimeCash") == 0) PlayerPrefs.SetFloat("Player_AllTimeCash", 500);
		if (PlayerPrefs.GetInt("Player_XPToNextLevel") == 0) PlayerPrefs.SetInt("Player_XPToNextLevel", 150);
		if (PlayerPrefs.GetFloat("DifficultyRatio") == 0) PlayerPrefs.SetFloat("DifficultyRatio", 1f);
		
		if (!PlayerPrefs.HasKey("UnlockedLevel0")) PlayerPrefsX.SetBool("UnlockedLevel0", true);
		
		if (!PlayerPrefs.HasKey("Music")){
			PlayerPrefsX.SetBool("Music", true);
			PlayerPrefsX.SetBool("Sound", true);
		}
		
		if(!PlayerPrefs.HasKey("Facebook")) PlayerPrefsX.SetBool("Facebook", false);
		
		if (!PlayerPrefs.HasKey("Sessions")) PlayerPrefs.SetInt("Sessions", 1);
		
		if (audioConfig.backgroundMusic && PlayerPrefsX.GetBool("Music")){
			backgroundSFXInstance = new GameObject().transform;
			backgroundSFXInstance.gameObject.AddComponent<AudioSource>();
			backgroundSFXInstance.gameObject.GetComponent<AudioSource>().clip = audioConfig.backgroundMusic;
			backgroundSFXInstance.gameObject.GetComponent<AudioSource>().Play();
			backgroundSFXInstance.gameObject.GetComponent<AudioSource>().loop = true;
		}
		
		UpdateLabels();
		
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		
		if (PlayerPrefsX.GetBool("AdsMode") && PlayerPrefs.GetInt("IAPDollars") == 0)
			PlayerPrefs.SetInt("Sessions", PlayerPrefs.GetInt("Sessions")-1);
		
		// Level 23, for example, gives pin 2 and offset 3, so the marker's x is pin 2's x + 135 -
		// 264.
		int pinIndex = PlayerPrefs.GetInt("Player_Level") / 10;
		float pinOffset = PlayerPrefs.GetInt("Player_Level") % 10;
		float hereX = levelPins[pinIndex].transform.position.x + pinOffset * 45 - 264;
		Vector3 herePos = youAreHere.transform.position;
		herePos.x = hereX;
		youAreHere.transform.position = herePos;
	}
	
	public virtual IEnumerator LoadLevel(tk2dUIItem uiitem){
		
		Debug.Log ("Loadlevel");
		// The ad call comes before the guard, so it runs on every press, even one that loads
		// nothing.
		ParseSaver.ShowAdmob();

		if (!adjusting && slotMachine.spinning == 0){
			((InApps)GetComponent(typeof(InApps))).UnsubscribeToEvents();
			string levelName = ((LevelButton)uiitem.transform.parent.gameObject.GetComponent(typeof(LevelButton))).levelName;
			
			if (audioConfig.enterLevelSFX && PlayerPrefsX.GetBool("Sound"))
				AudioSource.PlayClipAtPoint(audioConfig.enterLevelSFX, Camera.main.transform.position);
			
			StartCoroutine(generalGUI.FadeIn(-15, 1));
			
			Transform loading = ((GameObject)Instantiate(generalGUI.loadingPrefab, Vector3.zero, Quaternion.identity)).transform;
			
			if (backgroundSFXInstance) backgroundSFXInstance.gameObject.GetComponent<AudioSource>().Stop();
			// This puts the loading sprite at z -15.1, just in front of the fade screen at -15.
			loading.localPosition = new Vector3(loading.localPosition.x, loading.localPosition.y, -15.1f);
			StartCoroutine(generalGUI.ObjectFadeIn((tk2dSprite)loading.GetComponent(typeof(tk2dSprite)), 1));
			yield return new WaitForSeconds(3);

			Application.LoadLevel(levelName);
		}
	}
	public virtual void ClearPrefs(){
		((InApps)GetComponent(typeof(InApps))).UnsubscribeToEvents();
		PlayerPrefs.DeleteAll();
		Application.LoadLevel(0);
	}
	/// <summary>
	/// Escape closes the open interface if there is one, and only quits when none is open.
	/// </summary>
	public virtual void Update () {
		if (Input.GetKeyUp(KeyCode.Escape)){
			if (generalGUI.activeInterface) generalGUI.CloseActiveInterface();
			else generalGUI.QuitGame();
		}
	}
	public virtual void UpdateLabels(){
		float gold = PlayerPrefs.GetFloat("Player_Cash");
		// At 1000 or more cash shows no decimals (1234.5 becomes "1,235" in a culture that groups
		// with commas); below that it shows two, so 999.5 becomes "999.50".
		if (gold >= 1000) cashLabel.text = gold.ToString("n0");
		else cashLabel.text = gold.ToString("n2");
		levelLabel.text = PlayerPrefs.GetInt("Player_Level").ToString();
		gemsLabel.text = "x" + PlayerPrefs.GetInt("Player_Gems");
		// For example, 75 XP of 150 gives 0.5; from level 50 on the bar is forced full.
		experienceBar.Value = (float)PlayerPrefs.GetInt("Player_XP")/PlayerPrefs.GetInt("Player_XPToNextLevel");
		if (PlayerPrefs.GetInt("Player_Level") >= 50) experienceBar.Value = 1;
		
		
		// With no games played the ratios divide by 1, so they show 0.00%.
		int ratioGames = System.Math.Max(1, PlayerPrefs.GetInt("Games_Played"));
		statsCounter.text = "Spins: " + PlayerPrefs.GetInt("Games_Played") + 
			"\nWins: " + PlayerPrefs.GetInt("Games_Won") + 
			"\nRatio: " + ((float)PlayerPrefs.GetInt("Games_Won")/ratioGames * 100).ToString("n2") + "%" +
			"\nBigs: " + PlayerPrefs.GetInt("Player_BigWins") + " " + ((float)PlayerPrefs.GetInt("Player_BigWins")/ratioGames * 100).ToString("n2") + "%" +
			"\nBonus: " + PlayerPrefs.GetInt("Player_BonusWins") + " " + ((float)PlayerPrefs.GetInt("Player_BonusWins")/ratioGames * 100).ToString("n2") + "%" +
			"\nFree: " + PlayerPrefs.GetInt("Player_ScatterWins") + " " + ((float)PlayerPrefs.GetInt("Player_ScatterWins")/ratioGames * 100).ToString("n2") + "%\n"
		;
	}
	public virtual IEnumerator AdjustGold(float amt){
		float newAmt = PlayerPrefs.GetFloat("Player_Cash") + amt;
		// Speed is the amount over 100, truncated, with a size of at least 1: 250 steps by 2, and
		// 50 steps by 1.
		int speed = (int)(amt/100);
		if (amt > 0 && speed < 1) speed = 1;
		if (amt < 0 && speed > -1) speed = -1;
		
		adjusting = true;
		
		// The loop only runs for gains; for a negative amount the condition is already false, so
		// cash drops to the new total at once.
		while (PlayerPrefs.GetFloat("Player_Cash") < newAmt){
			PlayerPrefs.SetFloat("Player_Cash", PlayerPrefs.GetFloat("Player_Cash") + speed);
			UpdateLabels();
			yield return new WaitForSeconds(0.01f);
		}
		
		adjusting = false;
		
		// Sets the exact total afterwards, because the last step can overshoot, and only gains add
		// to the all-time total.
		PlayerPrefs.SetFloat("Player_Cash", newAmt);
		if (amt > 0)  PlayerPrefs.SetFloat("Player_AllTimeCash", PlayerPrefs.GetFloat("Player_AllTimeCash") + amt);
		UpdateLabels();
	}
	
	/// <summary>
	/// Moves the item to the origin for one second, then pushes it back to z -330.
	/// </summary>
	public virtual IEnumerator ToggleMainInterface(tk2dUIItem item){
		item.transform.localPosition = Vector3.zero;
		yield return new WaitForSeconds(1);
		item.transform.localPosition = new Vector3(0, 0, -330);
	}
	public virtual void ToggleNotifications(tk2dUIItem uiitem){
		// Flips the saved flag and marks the button to match: red with "Off", or green with "On".
		if (PlayerPrefsX.GetBool("Notifications")){
			PlayerPrefsX.SetBool("Notifications", false);
			((tk2dSlicedSprite)uiitem.GetComponentInChildren(typeof(tk2dSlicedSprite))).color = Color.red;
			((tk2dTextMesh)uiitem.GetComponentInChildren(typeof(tk2dTextMesh))).text = "Notifications Off";
		}else{
			PlayerPrefsX.SetBool("Notifications", true);
			((tk2dSlicedSprite)uiitem.GetComponentInChildren(typeof(tk2dSlicedSprite))).color = Color.green;
			((tk2dTextMesh)uiitem.GetComponentInChildren(typeof(tk2dTextMesh))).text = "Notifications On";
			
		}
	}
	public virtual void OpenGameCenter(){
		Social.ShowLeaderboardUI();
	}
	/// <summary>
	/// The amount may be negative; the total is stored as given, with no lower limit.
	/// </summary>
	public virtual void AdjustGems(int amt){
		PlayerPrefs.SetInt("Player_Gems", PlayerPrefs.GetInt("Player_Gems") + amt);
		UpdateLabels();
	}
	/// <summary>
	/// Adds a fixed 100 gems and refreshes the labels.
	/// </summary>
	public virtual void GanhaGemas(){
		PlayerPrefs.SetInt("Player_Gems", PlayerPrefs.GetInt("Player_Gems") + 100);
		UpdateLabels();
	}
	public virtual void ChartboostTeste(){

		Application.LoadLevel("ChartboostTestScene");



	}
	public virtual void PayTable(){
		((GeneralGUI)GetComponent(typeof(GeneralGUI))).ToggleInterface(payTable.gameObject, true);
	}
	}
