/*
 * Runs the shared menu layer: pop-up windows that slide in and out with a TweenPosition, one black
 * backdrop sprite whose alpha and depth are stepped by coroutines, modal message boxes, sound and
 * music switches kept in PlayerPrefs, and buttons that open outside pages. Window toggles go
 * through ToggleInterface, which first closes whatever activeInterface holds, so the old window's
 * backdrop fade gives way to the new window's fade-in. Messages are tracked the same way through
 * activeMessage, and ShowMessage keeps waiting until that field is cleared. Several methods look
 * up GameManager, MainMenu or InApps on this same GameObject.
 */
using UnityEngine;
using System;
using System.Collections;

[Serializable]
public class GeneralGUI : MonoBehaviour {
	
	/// <summary>
	/// Each window assigned here must carry a TweenPosition, because the toggle methods cast the
	/// lookup and call Play on it with no null check.
	/// </summary>
	public Transform optionsMenu;
	public Transform inAppsMenu;
	public Transform needCoinsFacebook;
	public Transform skipBonusWindow;
	public Transform outOfCoinsWindow;
	public Transform unlockWithGemsWindow;
	
	/// <summary>
	/// Backdrop for windows, which must carry a tk2dSlicedSprite; the fades move it next to the
	/// open window in depth and park it at z = 10 once it is fully faded.
	/// </summary>
	public Transform blackScreen;
	
	public GameObject messageTemplatePrefabSmall;
	public GameObject messageTemplatePrefabMedium;
	/// <summary>
	/// The open message box, or null. ShowMessage sets it, CloseMessage clears it, and ShowMessage
	/// keeps waiting while it is set.
	/// </summary>
	public Transform activeMessage;
	
	public GameObject loadingPrefab;
	
	/// <summary>
	/// Window currently counted as open. CloseActiveInterface acts on it, and FadeOut(Transform)
	/// stops early when it points to a different window.
	/// </summary>
	public Transform activeInterface;
	
	[HideInInspector]
	public MainMenu mainMenu;
	
	public virtual void ToggleOptions() {
		ToggleInterface(optionsMenu.gameObject, true);
	}
	
	public virtual void ToggleNeedCoinsFacebook() {
		ToggleInterface(needCoinsFacebook.gameObject, true);
	}

	public virtual void ToggleOutOfCoins () {
		ToggleInterface(outOfCoinsWindow.gameObject, true);
	}

	public virtual void ToggleUnlockWithGems () {
		ToggleInterface(unlockWithGemsWindow.gameObject, true);
	}
	
	/// <summary>
	/// StartCoroutine runs each coroutine up to its first yield at once, so the field is already
	/// null, or replaced by the caller, by the time FadeOut next checks it.
	/// </summary>
	public virtual void CloseActiveInterface() {
		if (activeInterface) {
			TweenPosition tp = (TweenPosition)activeInterface.GetComponent(typeof(TweenPosition));
			StartCoroutine(tp.Play(false));
			
			StartCoroutine(FadeOut(activeInterface));
			
			activeInterface = null;
		}
	}
	
	public virtual void ToggleInterface(GameObject go, bool fade) {
		// Closing first, then assigning the new window below, makes the old window's backdrop
		// fade-out stop and leaves the backdrop to the FadeIn started here.
		CloseActiveInterface();
		
		TweenPosition tweenPos = (TweenPosition)go.GetComponent(typeof(TweenPosition));
		// hasPlayed marks a window that is already shown, so toggling the same window again hides
		// it and leaves nothing active.
		if (tweenPos.hasPlayed) {
			activeInterface = null;
			StartCoroutine(tweenPos.Play(false));
			StartCoroutine(FadeOut(go.transform));
			return;
		}
		
		activeInterface = go.transform;
		
		StartCoroutine(tweenPos.Play(true));
		if (fade) StartCoroutine(FadeIn(go.transform, 0.8f));
	}
	
	public virtual void ToggleSound (tk2dUIItem uiitem) {
	
		// Flips the stored Sound flag and shows the matching OptionsButton sprite on the button's
		// child tk2dSprite; ShowMessage reads the same flag before it plays clips.
		if (PlayerPrefsX.GetBool("Sound")) {
			PlayerPrefsX.SetBool("Sound", false);
			tk2dSprite sprite = (tk2dSprite)uiitem.GetComponentInChildren(typeof(tk2dSprite));
			sprite.SetSprite( ((OptionsButton)uiitem.GetComponent(typeof(OptionsButton))).spriteOff );
		}
		else {
			PlayerPrefsX.SetBool("Sound", true);
			tk2dSprite sprite = (tk2dSprite)uiitem.GetComponentInChildren(typeof(tk2dSprite));
			sprite.SetSprite( ((OptionsButton)uiitem.GetComponent(typeof(OptionsButton))).spriteOn );
		}
		
	}
	
	public virtual void ToggleMusic (tk2dUIItem uiitem) {
		
		if (PlayerPrefsX.GetBool("Music")) {
			PlayerPrefsX.SetBool("Music", false);
			tk2dSprite sprite = (tk2dSprite)uiitem.GetComponentInChildren(typeof(tk2dSprite));
			sprite.SetSprite("music_off");
			
			// Switching music off destroys the looping audio object held by GameManager, or by
			// MainMenu when there is no GameManager on this object.
			if (GetComponent(typeof(GameManager))) Destroy( ((GameManager)GetComponent(typeof(GameManager))).backgroundSFXInstance.gameObject );
			else if (GetComponent(typeof(MainMenu))) Destroy( ((MainMenu)GetComponent(typeof(MainMenu))).backgroundSFXInstance.gameObject );
		}
		else {
			PlayerPrefsX.SetBool("Music", true);
			tk2dSprite sprite = (tk2dSprite)uiitem.GetComponentInChildren(typeof(tk2dSprite));
			sprite.SetSprite( ((OptionsButton)uiitem.GetComponent(typeof(OptionsButton))).spriteOn );
			
			// Switching music on builds a new GameObject with a looping AudioSource for the
			// configured clip and stores it as backgroundSFXInstance, so a later switch-off can
			// destroy it. When no clip is assigned, nothing is created.
			if (GetComponent(typeof(GameManager))) {
				if (((GameManager)GetComponent(typeof(GameManager))).audioConfig.backgroundMusic && PlayerPrefsX.GetBool("Music")) {
					
					((GameManager)GetComponent(typeof(GameManager))).backgroundSFXInstance = new GameObject().transform;
					((GameManager)GetComponent(typeof(GameManager))).backgroundSFXInstance.gameObject.AddComponent<AudioSource>();
					((GameManager)GetComponent(typeof(GameManager))).backgroundSFXInstance.gameObject.GetComponent<AudioSource>().clip = ((GameManager)GetComponent(typeof(GameManager))).audioConfig.backgroundMusic;
					((GameManager)GetComponent(typeof(GameManager))).backgroundSFXInstance.gameObject.GetComponent<AudioSource>().Play();
					((GameManager)GetComponent(typeof(GameManager))).backgroundSFXInstance.gameObject.GetComponent<AudioSource>().loop = true;
					
				}
				
			}
			else if (GetComponent(typeof(MainMenu))) {
				if (((MainMenu)GetComponent(typeof(MainMenu))).audioConfig.backgroundMusic && PlayerPrefsX.GetBool("Music")) {
					
					((MainMenu)GetComponent(typeof(MainMenu))).backgroundSFXInstance = new GameObject().transform;
					((MainMenu)GetComponent(typeof(MainMenu))).backgroundSFXInstance.gameObject.AddComponent<AudioSource>();
					((MainMenu)GetComponent(typeof(MainMenu))).backgroundSFXInstance.gameObject.GetComponent<AudioSource>().clip = ((MainMenu)GetComponent(typeof(MainMenu))).audioConfig.backgroundMusic;
					((MainMenu)GetComponent(typeof(MainMenu))).backgroundSFXInstance.gameObject.GetComponent<AudioSource>().Play();
					((MainMenu)GetComponent(typeof(MainMenu))).backgroundSFXInstance.gameObject.GetComponent<AudioSource>().loop = true;
					
				}
			}
			
		}
		
	}
	
	/// <summary>
	/// Acts only when a network is reachable. A button whose GameObject is named BuyGems selects
	/// the gems page, and any other button selects the coins page.
	/// </summary>
	public virtual void ToggleInAppsWindow (tk2dUIItem item) {
		if ( CheckForInternet() ) {
			
			if (item.gameObject.name == "BuyGems") {
				ToggleInterface(inAppsMenu.gameObject, true);
				activeInterface = inAppsMenu;
				((InApps)GetComponent(typeof(InApps))).ShowGemsMenu();
			}
			else {
				ToggleInterface(inAppsMenu.gameObject, true);
				activeInterface = inAppsMenu;
				((InApps)GetComponent(typeof(InApps))).ShowCoinsMenu();
			}
		}
	}
	
	/// <summary>
	/// Works like the overload above, but a flag picks the page instead of the button name.
	/// </summary>
	public virtual void ToggleInAppsWindow (bool showGems) {
		if ( CheckForInternet() ) {
			
			if (showGems) {
				ToggleInterface(inAppsMenu.gameObject, true);
				activeInterface = inAppsMenu;
				((InApps)GetComponent(typeof(InApps))).ShowGemsMenu();
			}
			else {
				ToggleInterface(inAppsMenu.gameObject, true);
				activeInterface = inAppsMenu;
				((InApps)GetComponent(typeof(InApps))).ShowCoinsMenu();
			}
		}
	}
	
	/// <summary>
	/// Adds 0.1 alpha every 0.01 s until alpha reaches threshold. The check runs before each step,
	/// so alpha can pass threshold by less than 0.1; from 0 to a threshold of 0.8 takes about eight
	/// steps.
	/// </summary>
	public virtual IEnumerator ObjectFadeIn(tk2dSprite sprite, float threshold) {
		
		while (sprite.color.a < threshold) {
			Color col = sprite.color;
			col.a += 0.1f;
			sprite.color = col;
			yield return new WaitForSeconds(0.01f);
		}
		
		yield return null;
	}
	
	/// <summary>
	/// Runs toward zero like ObjectFadeIn, but with no reset afterwards, so alpha can end slightly
	/// below 0.
	/// </summary>
	public virtual IEnumerator ObjectFadeOut(tk2dSprite sprite) {
		
		while (sprite.color.a > 0) {
			Color col = sprite.color;
			col.a -= 0.1f;
			sprite.color = col;
			yield return new WaitForSeconds(0.01f);
		}
		
		yield return null;
	}
	
	/// <summary>
	/// Fades the backdrop in at a given depth instead of one taken from a window.
	/// </summary>
	public virtual IEnumerator FadeIn(float z, float threshold) {
		
		tk2dSlicedSprite sprite = (tk2dSlicedSprite)blackScreen.GetComponent(typeof(tk2dSlicedSprite));
		
		Vector3 pos = blackScreen.position;
		pos.z = z;
		blackScreen.position = pos;
		
		while (sprite.color.a < threshold) {
			Color col = sprite.color;
			col.a += 0.1f;
			sprite.color = col;
			yield return new WaitForSeconds(0.01f);
		}
		
		yield return null;
		
	}
	
	/// <summary>
	/// Unlike FadeOut(Transform), this fade runs to the end even if another window opens in the
	/// meantime.
	/// </summary>
	public virtual IEnumerator FadeOut() {
		
		tk2dSlicedSprite sprite = (tk2dSlicedSprite)blackScreen.GetComponent(typeof(tk2dSlicedSprite));
		while (sprite.color.a > 0) {
			Color col = sprite.color;
			col.a -= 0.1f;
			sprite.color = col;
			yield return new WaitForSeconds(0.01f);
		}
		
		Vector3 pos = blackScreen.position;
		pos.z = 10;
		blackScreen.position = pos;
		
		Color col2 = sprite.color;
		col2.a = 0;
		sprite.color = col2;
		
		yield return null;
	}
	
	public virtual IEnumerator FadeIn(Transform trans, float threshold) {
		
		tk2dSlicedSprite sprite = (tk2dSlicedSprite)blackScreen.GetComponent(typeof(tk2dSlicedSprite));
		


		Vector3 pos = blackScreen.position;
		// Places the backdrop 0.1 deeper in z than the window it sits behind.
		pos.z = trans.position.z + 0.1f;
		blackScreen.position = pos;
		
		while (sprite.color.a < threshold) {
			Color col = sprite.color;
			col.a += 0.1f;
			sprite.color = col;
			yield return new WaitForSeconds(0.01f);
		}
		
		yield return null;
		
	}
	
	public virtual IEnumerator FadeOut(Transform trans) {
		
		tk2dSlicedSprite sprite = (tk2dSlicedSprite)blackScreen.GetComponent(typeof(tk2dSlicedSprite));
		
		// The 0.1 steps can carry alpha just below zero. The reset below forces it back to exactly
		// 0 and parks the screen at z = 10. Once another window is open, the screen is its own and
		// the fade stops where it is.
		while (sprite.color.a > 0) {
			Color col = sprite.color;
			col.a -= 0.1f;
			sprite.color = col;
			yield return new WaitForSeconds(0.01f);
			if (activeInterface && activeInterface != trans) yield break;
		}
		
		Vector3 pos = blackScreen.position;
		pos.z = 10;
		blackScreen.position = pos;
		
		Color col2 = sprite.color;
		col2.a = 0;
		sprite.color = col2;
		
		yield return null;
	}
	
	/// <summary>
	/// Shows a message that is not positive, so the open clip plays rather than the win clip.
	/// </summary>
	public virtual IEnumerator ShowMessage(string title, string message) {
		yield return StartCoroutine(ShowMessage(title, message, false));
	}
	
	public virtual IEnumerator ShowMessage(string title, string message, bool positive) {
		// An existing box is destroyed first, so only one exists at a time. A caller still waiting
		// on the old box keeps waiting until the new one closes, because the wait loop only tests
		// whether activeMessage is set.
		if (activeMessage) yield return StartCoroutine(CloseMessage());
		
		GameObject msg = (GameObject)Instantiate(messageTemplatePrefabSmall, Vector3.zero, Quaternion.identity);
		msg.GetComponent<Collider>().enabled = true;
		
		
		// The coroutine ends only after this box is closed, by Escape or by another ShowMessage,
		// and it checks for that every 0.1 s.
		activeMessage = msg.transform;
		
		MessageTemplate msgTemplate = (MessageTemplate)msg.GetComponent(typeof(MessageTemplate));
		// Non-tablet screens get a 1.34 scale, and tablets keep the prefab size.
		if (!MainMenu.tablet) msg.transform.localScale = new Vector3(1.34f, 1.34f, 1);
		
		if (positive) {
			if (msgTemplate.winSFX && PlayerPrefsX.GetBool("Sound")) AudioSource.PlayClipAtPoint( msgTemplate.winSFX, Camera.main.transform.position );
		}
		else if (msgTemplate.openSFX && PlayerPrefsX.GetBool("Sound")) AudioSource.PlayClipAtPoint( msgTemplate.openSFX, Camera.main.transform.position );
		
		
		msgTemplate.titleMesh.text = title;
		msgTemplate.textMesh.text = message;
		
		// Puts the box 2 units from the camera along z.
		float z = Camera.main.transform.position.z + 2;
		Vector3 v = msg.transform.position;
		v.z = z;
		msg.transform.position = v;
		
		
		while (activeMessage) yield return new WaitForSeconds(0.1f);
		
		yield return null;
	}

	public virtual IEnumerator CloseMessage() {
		if (activeMessage) {
			// If free spins were paused, closing the message restarts GameManager's FreeSpins
			// coroutine before the box is destroyed. With no box open, this does nothing.
			if (GetComponent(typeof(GameManager)) && ((GameManager)GetComponent(typeof(GameManager))).freeSpinsPaused) StartCoroutine(((GameManager)GetComponent(typeof(GameManager))).FreeSpins());
			Destroy(activeMessage.gameObject);
			activeMessage = null;
			
			yield return null;
		}
		
	}
	
	public virtual bool CheckForInternet () {
		return CheckForInternet(true);
	}
	
	public virtual bool CheckForInternet (bool displayError) {
	
		bool result = false;
		
		// Any reachable network counts as online, mobile data as well as a local network.
		if (Application.internetReachability != NetworkReachability.NotReachable) result = true;
		
		// Only the device's reachability state is checked, not whether a server answers. With
		// displayError set, a failure also opens an error message box.
		if (!result) {
			if (displayError) StartCoroutine(ShowMessage("ERROR", "Could not estabilish a connection."));
			return false;
		}
		
		return true;
		
	}
	
	/// <summary>
	/// After a reachability check, stores the sign-in flag and toggles the coins-request window.
	/// Half a second later it adds 500 to the float Player_Cash balance, then sets the button to
	/// the done sprite and disables it. FacebookCoinsGiven is set only when the like flag is also
	/// true.
	/// </summary>
	public virtual IEnumerator SignInToFacebook(tk2dUIItem uiitem) {
		if ( CheckForInternet() ) {
			
			PlayerPrefsX.SetBool("Facebook", true);
			
			if (PlayerPrefsX.GetBool("FacebookLike")) PlayerPrefsX.SetBool("FacebookCoinsGiven", true);
			
			ToggleNeedCoinsFacebook();
			
			yield return new WaitForSeconds(0.5f);
			
			StartCoroutine(ShowMessage("FACEBOOK SUCCESSFULLY CONNECTED", "You've just earned 500 coins!"));
			PlayerPrefs.SetFloat("Player_Cash", PlayerPrefs.GetFloat("Player_Cash") + 500);
			// SendMessage reaches every component on this GameObject, so whichever one implements
			// UpdateLabels refreshes the shown balance.
			gameObject.SendMessage("UpdateLabels");
			
			tk2dSprite sprite = (tk2dSprite)uiitem.GetComponent(typeof(tk2dSprite));
			sprite.SetSprite("done");
			
			((OptionsButton)uiitem.GetComponent(typeof(OptionsButton))).DisableButton();
			
			
		}
	}
	
	public virtual IEnumerator LikeFacebook(tk2dUIItem uiitem) {
		
		// The FacebookLike flag lets this run only once. It lowers Sessions by one, opens the
		// page, waits 2 s, then grants 500 coins the same way sign-in does.
		if (!PlayerPrefsX.GetBool("FacebookLike") && CheckForInternet() ) {
		
			PlayerPrefs.SetInt("Sessions", PlayerPrefs.GetInt("Sessions") - 1);
			
			Application.OpenURL("https://www.facebook.com/examplegames/?fref=ts");
			
			PlayerPrefsX.SetBool("FacebookLike", true);
			
			if (PlayerPrefsX.GetBool("Facebook")) PlayerPrefsX.SetBool("FacebookCoinsGiven", true);
			
			yield return new WaitForSeconds(2);
			
			StartCoroutine(ShowMessage("EXAMPLE GAMES SAYS THANK YOU!", "You've just earned 500 coins!", true));
			PlayerPrefs.SetFloat("Player_Cash", PlayerPrefs.GetFloat("Player_Cash") + 500);
			gameObject.SendMessage("UpdateLabels");
			
			tk2dSprite sprite = (tk2dSprite)uiitem.GetComponent(typeof(tk2dSprite));
			sprite.SetSprite("done");
			
			((OptionsButton)uiitem.GetComponent(typeof(OptionsButton))).DisableButton();
			
		}
		
	}
	
	/// <summary>
	/// Raises r, g and b by 0.1 every 0.01 s until red reaches amt, then lowers them by 0.05 per
	/// step until red is 0, and ends on opaque black. With amt 0.5 starting from black, that is 5
	/// steps up and about 10 down.
	/// </summary>
	public virtual IEnumerator Glow(tk2dSprite sprite, float amt) {
	
	while (sprite.color.r < amt) {
			Color col = sprite.color;
			col.r += 0.1f;
			col.g += 0.1f;
			col.b += 0.1f;
			sprite.color = col;
			yield return new WaitForSeconds(0.01f);
		}
	
		while (sprite.color.r > 0) {
			Color col = sprite.color;
			col.r -= 0.05f;
			col.g -= 0.05f;
			col.b -= 0.05f;
			sprite.color = col;
			yield return new WaitForSeconds(0.01f);
		}
		
		sprite.color = Color.black;
		
	}
	
	public virtual void OpenSkipWindow() {
		ToggleInterface(skipBonusWindow.gameObject, true);
	}
	
	public virtual void FollowTwitter() {
		if ( CheckForInternet() ) Application.OpenURL("https://twitter.com/examplegames");
	}
	
	public virtual void PrivacyPolicy() {
		if ( CheckForInternet() ) Application.OpenURL("http://www.examplegames.example/policy.htm");
	}
	
	public virtual void RateTheGame() {
		if ( CheckForInternet() ) Application.OpenURL("https://itunes.apple.com/us/app/idYOUR_APP_ID");
	}
	
	public virtual void ContactUs () {
		string email = "info@examplegames.example";
		// Adds the OS name and device model to the subject line of the mailto link.
		string body = MyEscapeURL ("Support for Pharaoh Slots " + SystemInfo.operatingSystem + " " + SystemInfo.deviceModel);
		
		Application.OpenURL("mailto:" + email + "?subject=" + body);
		
	}
	
	public virtual string MyEscapeURL (string url) {
		return WWW.EscapeURL(url).Replace("+","%20");
	}
	
	public virtual void ScrollBackground(float delta) {
		// Moves against the scroll: delta 50 sets local x to -5. It replaces x instead of adding
		// to it, and it needs mainMenu, which the Inspector does not set.
		float moveTo = -delta / 10;
		Vector3 position = mainMenu.bg.localPosition;
		position.x = moveTo;
		mainMenu.bg.localPosition = position;
	}
	
	public virtual void Update() {
		// Escape, which is also the Android back button, closes the open message box.
		if (Input.GetKeyDown(KeyCode.Escape)) StartCoroutine(CloseMessage());
	}
	
	public virtual void QuitGame () {
		// Saves PlayerPrefs first so that coin and setting changes are written before the app
		// exits.
		PlayerPrefs.Save();
		Application.Quit();
	}
	
	public virtual void Main() {
	}
}
