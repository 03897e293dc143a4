// The menu scene's objects, built in code and wired as the scene file would wire them (no art: clips and sprites are names), and a player's presses.
using System.Collections.Generic;
using UnityEngine;

public class MenuScene {
	public GameObject menu;
	public MainMenu mainMenu;
	public GameManager gameManager;
	public GeneralGUI generalGUI;
	public InApps inApps;
	public List<TweenPosition> windows;
	bool level;
	
	static readonly string[] productCodes = { "coins.1.99b", "coins.4.99", "coins.9.99", "coins.19.99", "coins.49.99", "coins.99.99b", "coins.offer.49.99",
		"gems.1.99", "gems.4.99", "gems.9.99", "gems.19.99", "gems.49.99", "gems.99.99", "gems.offer.49.99", "megabundle.99.99" };
	
	/// <summary>
	/// The menu scene, or with level set the same GUI and store on a level's GameManager, whose
	/// music plays and whose run of five free spins a message has paused.
	/// </summary>
	public MenuScene(bool level) {
		this.level = level;
		Build();
	}
	
	/// <summary>
	/// Destroys what is there and builds the scene's objects, as a load of scene 0 does.
	/// </summary>
	public virtual void Build() {
		FrameLoop.Clear();
		Application.isLoadingLevel = false;
		windows = new List<TweenPosition>();
		
		GameObject camera = new GameObject("Camera");
		camera.AddComponent<Camera>();
		camera.transform.position = new Vector3(0, 0, -10);
		
		menu = new GameObject("Menu");
		AudioConfig audioConfig = new AudioConfig();
		audioConfig.backgroundMusic = Clip("music");
		audioConfig.enterLevelSFX = Clip("enter_level");
		if (level) {
			gameManager = menu.AddComponent<GameManager>();
			gameManager.audioConfig = audioConfig;
			AudioSource music = Add<AudioSource>("LevelMusic", null);
			music.clip = audioConfig.backgroundMusic;
			music.Play();
			music.loop = true;
			gameManager.backgroundSFXInstance = music.transform;
			gameManager.freeSpinsLeft = 5;
			gameManager.freeSpinsPaused = true;
		}
		else {
			mainMenu = menu.AddComponent<MainMenu>();
			mainMenu.audioConfig = audioConfig;
			mainMenu.cashLabel = Add<tk2dTextMesh>("CashLabel", null);
			mainMenu.levelLabel = Add<tk2dTextMesh>("LevelLabel", null);
			mainMenu.gemsLabel = Add<tk2dTextMesh>("GemsLabel", null);
			mainMenu.statsCounter = Add<tk2dTextMesh>("StatsCounter", null);
			mainMenu.experienceBar = Add<tk2dUIProgressBar>("ExperienceBar", null);
			mainMenu.topInterface = new GameObject("TopInterface").transform;
			mainMenu.bottomInterface = new GameObject("BottomInterface").transform;
			mainMenu.bg = new GameObject("Background").transform;
			mainMenu.youAreHere = new GameObject("YouAreHere").transform;
			mainMenu.slotMachine = Add<SlotMachine>("SlotMachine", null);
			mainMenu.payTable = Window("PayTable").gameObject;
			// A pin for each ten levels of the map, 600 units apart.
			mainMenu.levelPins = new List<LevelPin>();
			for (int pin = 0; pin < 6; pin++) {
				mainMenu.levelPins.Add(Add<LevelPin>("Pin" + pin, mainMenu.bg));
				mainMenu.levelPins[pin].transform.localPosition = new Vector3(pin * 600, 0, 0);
			}
			for (int i = 1; i < 60; i++) {
				LevelButton levelButton = Add<LevelButton>("LevelButton" + i, mainMenu.bg);
				levelButton.levelName = "Level" + i;
				Add<tk2dUIItem>("Level" + i, levelButton.transform);
			}
		}
		
		generalGUI = menu.AddComponent<GeneralGUI>();
		generalGUI.optionsMenu = Window("Options");
		generalGUI.inAppsMenu = Window("Store");
		generalGUI.needCoinsFacebook = Window("NeedCoinsFacebook");
		generalGUI.skipBonusWindow = Window("SkipBonus");
		generalGUI.outOfCoinsWindow = Window("OutOfCoins");
		generalGUI.unlockWithGemsWindow = Window("UnlockWithGems");
		tk2dSlicedSprite blackScreen = Add<tk2dSlicedSprite>("BlackScreen", null);
		blackScreen.color = new Color(0, 0, 0, 0);
		blackScreen.transform.position = new Vector3(0, 0, 10);
		generalGUI.blackScreen = blackScreen.transform;
		MessageTemplate message = Add<MessageTemplate>("Message", null);
		message.gameObject.AddComponent<Collider>().enabled = false;
		message.titleMesh = message.gameObject.AddComponent<tk2dTextMesh>();
		message.textMesh = message.gameObject.AddComponent<tk2dTextMesh>();
		message.openSFX = Clip("message_open");
		message.winSFX = Clip("message_win");
		generalGUI.messageTemplatePrefabSmall = message.gameObject;
		tk2dSprite loading = Add<tk2dSprite>("Loading", null);
		loading.color = new Color(1, 1, 1, 0);
		generalGUI.loadingPrefab = loading.gameObject;
		
		Options("Sound", "sound_on", "sound_off");
		Options("Music", "music_on", "music_off");
		Options("FacebookSignIn", "facebook", null);
		Options("FacebookLike", "like", null);
		tk2dUIItem notifications = Add<tk2dUIItem>("Notifications", null);
		notifications.gameObject.AddComponent<tk2dSlicedSprite>();
		notifications.gameObject.AddComponent<tk2dTextMesh>();
		Button("BuyCoins", "buy_coins", null);
		Button("BuyGems", "buy_gems", null);
		Add<tk2dUIItem>("Slide", null).transform.localPosition = new Vector3(0, 0, -330);
		
		inApps = menu.AddComponent<InApps>();
		inApps.coinsMenu = new GameObject("CoinsPage").transform;
		inApps.coinsMenu.parent = generalGUI.inAppsMenu;
		inApps.gemsMenu = new GameObject("GemsPage").transform;
		inApps.gemsMenu.parent = generalGUI.inAppsMenu;
		inApps.coinsTabButton = Button("CoinsTab", "tab_buyCoins_on", generalGUI.inAppsMenu).transform;
		inApps.gemsTabButton = Button("GemsTab", "tab_buyGems_off", generalGUI.inAppsMenu).transform;
		for (int i = 0; i < productCodes.Length; i++) {
			Checkbox checkbox = Button(productCodes[i], "checkbox_off", i < 7 ? inApps.coinsMenu : inApps.gemsMenu).gameObject.AddComponent<Checkbox>();
			checkbox.productCode = productCodes[i];
			checkbox.checkedSprite = "checkbox_on";
			checkbox.uncheckedSprite = "checkbox_off";
		}
		inApps.coinsDefaultProductButton = GameObject.Find("coins.9.99").GetComponent<tk2dUIItem>();
		inApps.gemsDefaultProductButton = GameObject.Find("gems.9.99").GetComponent<tk2dUIItem>();
		inApps.itemChecked = inApps.coinsDefaultProductButton;
	}
	
	static T Add<T>(string name, Transform parent) where T : Component, new() {
		GameObject go = new GameObject(name);
		go.transform.parent = parent;
		return go.AddComponent<T>();
	}
	
	static tk2dUIItem Button(string name, string sprite, Transform parent) {
		tk2dUIItem item = Add<tk2dUIItem>(name, parent);
		item.gameObject.AddComponent<tk2dSprite>().SetSprite(sprite);
		return item;
	}
	
	static void Options(string name, string spriteOn, string spriteOff) {
		OptionsButton options = Button(name, spriteOn, null).gameObject.AddComponent<OptionsButton>();
		options.spriteOn = spriteOn;
		options.spriteOff = spriteOff;
	}
	
	/// <summary>
	/// A window, closed below the screen and open in front of the map.
	/// </summary>
	Transform Window(string name) {
		TweenPosition tween = Add<TweenPosition>(name, null);
		tween.from = new Vector3(0, -800, -5);
		tween.to = new Vector3(0, 0, -5);
		tween.transform.localPosition = tween.from;
		windows.Add(tween);
		return tween.transform;
	}
	
	static AudioClip Clip(string name) {
		AudioClip clip = new AudioClip();
		clip.name = name;
		return clip;
	}
	
	/// <summary>
	/// One line of input: NAME, a press that sends NAME to the menu object, or NAME ARG with a
	/// button's object name (its tk2dUIItem is passed, and a disabled one takes no press), a number
	/// or true/false; "escape", the back key; "offline", "mobile" or "online", the network. Returns
	/// the button named, if any.
	/// </summary>
	public virtual GameObject Do(string line) {
		string[] words = line.Trim().Split(' ');
		GameObject button = words.Length > 1 ? GameObject.Find(words[1]) : null;
		if (words[0] == "escape") {
			Input.keyDown = KeyCode.Escape;
			Frame();
			Input.keyUp = KeyCode.Escape;
			Frame();
		}
		else if (words[0] == "offline") Application.internetReachability = NetworkReachability.NotReachable;
		else if (words[0] == "mobile") Application.internetReachability = NetworkReachability.ReachableViaCarrierDataNetwork;
		else if (words[0] == "online") Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		else if (button) {
			tk2dUIItem item = button.GetComponent<tk2dUIItem>();
			if (item.enabled) menu.SendMessage(words[0], item);
		}
		else if (words.Length > 1) menu.SendMessage(words[0], bool.TryParse(words[1], out bool flag) ? flag : (object)float.Parse(words[1]));
		else menu.SendMessage(words[0]);
		return button;
	}
	
	/// <summary>
	/// One frame of a 60 a second; a load of scene 0 builds the scene anew.
	/// </summary>
	public virtual void Frame() {
		FrameLoop.Step(1 / 60f);
		if (Application.isLoadingLevel && Application.loadedLevel == 0) Build();
	}
	
	public virtual void Frames(float seconds) {
		for (int i = 0; i < seconds * 60; i++) Frame();
	}
	
	/// <summary>
	/// One line for what the screen shows: the balances, the open window, the message, whether the
	/// music plays and the button's sprite or text.
	/// </summary>
	public virtual string Screen(GameObject button) {
		string line = level ? "cash " + PlayerPrefs.GetFloat("Player_Cash").ToString("n2") + " | gems " + PlayerPrefs.GetInt("Player_Gems") + " | free spins " + gameManager.freeSpinsLeft
			: "cash " + mainMenu.cashLabel.text + " | level " + mainMenu.levelLabel.text + " | gems " + mainMenu.gemsLabel.text + " | xp " + mainMenu.experienceBar.Value.ToString("n2");
		foreach (TweenPosition window in windows) if (window.hasPlayed) line += " | window " + window.gameObject.name;
		if (generalGUI.activeMessage) {
			MessageTemplate message = (MessageTemplate)generalGUI.activeMessage.GetComponent(typeof(MessageTemplate));
			line += " | message " + message.titleMesh.text + ": " + message.textMesh.text;
		}
		Transform music = level ? gameManager.backgroundSFXInstance : mainMenu.backgroundSFXInstance;
		line += music && music.gameObject.GetComponent<AudioSource>().isPlaying ? " | music on" : " | music off";
		if (button) {
			tk2dSprite sprite = button.GetComponent<tk2dSprite>();
			tk2dTextMesh text = button.GetComponent<tk2dTextMesh>();
			line += " | " + button.name + " " + (sprite ? sprite.spriteName : text ? text.text : "") + (button.GetComponent<tk2dUIItem>().enabled ? "" : " (disabled)");
		}
		return line;
	}
}
