/*
 * Sells the game's coin and gem packs through the GoogleIAB billing plugin and credits what was
 * bought. Start fills the product table, finds whether a GameManager or a MainMenu sits on the
 * same object, attaches handlers to the static GoogleIABManager events and then initialises
 * billing. The shop UI picks a product through CheckboxPurchase or the tab methods, which set
 * productChecked; MakePurchase sends that id to the store. The success callback consumes the
 * purchase and passes it to RewardPurchase, which matches the id against fixed slots in myProducts
 * to grant currency and add to a running spend total.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class InApps : MonoBehaviour
{
	/// <summary>
	/// Product ids by slot, filled by Main. RewardPurchase tells products apart by these indices,
	/// so the order is part of the contract and the length must cover slots 0 to 14.
	/// </summary>
	public string[] myProducts = new string[15];
	
	public GameManager	gameManager;
	public MainMenu mainMenu;
	/// <summary>
	/// True only when a GameManager is on this object. RewardPurchase then credits gameManager;
	/// otherwise it credits mainMenu, which must then be present.
	/// </summary>
	public bool	ingame;
	public bool androidCanMakePayments;
	/// <summary>
	/// Product id that MakePurchase will buy. It is only set to a value found in myProducts or
	/// built from a default button's product code.
	/// </summary>
	public string productChecked;
	/// <summary>
	/// The checkbox item currently shown as selected. CheckboxPurchase dereferences it when
	/// switching, so it must be assigned before the first switch.
	/// </summary>
	public tk2dUIItem itemChecked;
	
	public bool showingCoinsMenu = true;
	
	public tk2dUIItem coinsDefaultProductButton;
	public tk2dUIItem gemsDefaultProductButton;
	
	public Transform coinsTabButton;
	public Transform gemsTabButton;
	
	public Transform coinsMenu;
	public Transform gemsMenu;
	
	public virtual void Start()
	{	
		// Main runs first so the product table is filled before CheckboxPurchase below searches
		// it.
		Main();
		
		if (GetComponent(typeof(GameManager)))
		{
			gameManager = (GameManager)GetComponent(typeof(GameManager));
			ingame = true;	
		}
		else if (GetComponent(typeof(MainMenu)))
			mainMenu = (MainMenu)GetComponent(typeof(MainMenu));
		
		// The events are static, so each handler keeps this instance referenced until
		// UnsubscribeToEvents removes it.
		GoogleIABManager.billingSupportedEvent += billingSupportedEvent;
		
		GoogleIABManager.purchaseSucceededEvent += PurchaseSuccessful;
		
		GoogleIABManager.queryInventorySucceededEvent += QueryInventorySuccess;
		
		// Method group conversion picks whichever PurchaseFailed overload matches each event's
		// delegate signature, so events with and without a string argument share one failure path.
		GoogleIABManager.purchaseFailedEvent += PurchaseFailed;
		GoogleIABManager.billingNotSupportedEvent += PurchaseFailed;
		GoogleIABManager.queryInventoryFailedEvent += PurchaseFailed;
		GoogleIABManager.consumePurchaseFailedEvent += PurchaseFailed;
		
		string publicKey = "your public key from the Android developer portal here";

		publicKey = "YOUR_GOOGLE_PLAY_PUBLIC_KEY";
		
		// The handlers are attached before init, so events raised in response to initialisation
		// reach this component.
		GoogleIAB.init( publicKey );
		
		// Selects the default coin pack so a product is chosen as soon as the shop opens; this
		// needs itemChecked already assigned.
		CheckboxPurchase(coinsDefaultProductButton);
	}
	
	public virtual void QueryInventorySuccess( List<GooglePurchase> inv, List<GoogleSkuInfo> history )
	{
		
	}

	
	public virtual void ProductListReceived( List<string> aProducts )
	{
	}
	
	/// <summary>
	/// The purchase is consumed before the reward is granted, and quantity is always 1 from this
	/// path.
	/// </summary>
	public virtual void PurchaseSuccessful(GooglePurchase aPurchase)
	{
		GoogleIAB.consumeProduct(aPurchase.productId);
		
		RewardPurchase(aPurchase.productId, 1);
		
	}
	
	/// <summary>
	/// Two separate if-chains run: slots 0 to 6 grant coins and slots 7 to 14 grant gems, the last
	/// one granting both. Since the ids are distinct, at most one branch fires. Each branch scales
	/// its amount by quantity and adds the whole-dollar price to the IAPDollars preference before
	/// saving it. For example, slot 0 with quantity 1 grants 3300 gold, raises IAPDollars by 2 and
	/// sets dollarValue to 199 cents. An id matching no slot grants nothing, but the interface is
	/// still closed and the success message is shown.
	/// </summary>
	public virtual void RewardPurchase(string productIdentifier, int quantity)
	{
		Dictionary<string, string> parameters = new Dictionary<string, string>();
		
		int dollarValue = 0;
		
		if (productIdentifier == myProducts[0])		//1.99 coins
		{
			// Outside a game, the main menu's gold change runs as a coroutine, while in a game it
			// is a direct call.
			if (ingame)
				gameManager.AdjustGold(3300 * quantity);
			else
				StartCoroutine(mainMenu.AdjustGold(3300 * quantity));
			
			PlayerPrefs.SetInt("IAPDollars", PlayerPrefs.GetInt("IAPDollars") + 2 * quantity);
			ParseSaver.ParseSaveInfo("IAPDollars", PlayerPrefs.GetInt("IAPDollars"), true);
			
			// dollarValue is in cents, while IAPDollars counts whole dollars rounded up, so 199
			// cents adds 2.
			dollarValue = 199 * quantity;
			parameters.Add("Coins", dollarValue.ToString("n0"));
		}
		else if (productIdentifier == myProducts[1])	//4.99 coins
		{
			if (ingame)
				gameManager.AdjustGold(12000 * quantity);
			else
				StartCoroutine(mainMenu.AdjustGold(12000 * quantity));
			
			PlayerPrefs.SetInt("IAPDollars", PlayerPrefs.GetInt("IAPDollars") + 5 * quantity);
			ParseSaver.ParseSaveInfo("IAPDollars", PlayerPrefs.GetInt("IAPDollars"), true);
			
			dollarValue = 499 * quantity;
			parameters.Add("Coins", dollarValue.ToString("n0"));
		}
		else if (productIdentifier == myProducts[2])	//9.99 coins
		{
			if (ingame)
				gameManager.AdjustGold(78000 * quantity);
			else
				StartCoroutine(mainMenu.AdjustGold(78000 * quantity));
			
			PlayerPrefs.SetInt("IAPDollars", PlayerPrefs.GetInt("IAPDollars") + 10 * quantity);
			ParseSaver.ParseSaveInfo("IAPDollars", PlayerPrefs.GetInt("IAPDollars"), true);
			
			dollarValue = 999 * quantity;
			parameters.Add("Coins", dollarValue.ToString("n0"));
		}
		else if (productIdentifier == myProducts[3])	//19.99 coins
		{
			if (ingame)
				gameManager.AdjustGold(300000 * quantity);
			else
				StartCoroutine(mainMenu.AdjustGold(300000 * quantity));
			
			PlayerPrefs.SetInt("IAPDollars", PlayerPrefs.GetInt("IAPDollars") + 20 * quantity);
			ParseSaver.ParseSaveInfo("IAPDollars", PlayerPrefs.GetInt("IAPDollars"), true);
			
			dollarValue = 1999 * quantity;
			parameters.Add("Coins", dollarValue.ToString("n0"));
		}
		else if (productIdentifier == myProducts[4])	//49.99 coins
		{
			if (ingame)
				gameManager.AdjustGold(700000 * quantity);
			else
				StartCoroutine(mainMenu.AdjustGold(700000 * quantity));
			
			PlayerPrefs.SetInt("IAPDollars", PlayerPrefs.GetInt("IAPDollars") + 50 * quantity);
			ParseSaver.ParseSaveInfo("IAPDollars", PlayerPrefs.GetInt("IAPDollars"), true);
			
			dollarValue = 4999 * quantity;
			parameters.Add("Coins", dollarValue.ToString("n0"));
		}
		else if (productIdentifier == myProducts[5])	//99.99 coins
		{
			if (ingame)
				gameManager.AdjustGold(2500000 * quantity);
			else
				StartCoroutine(mainMenu.AdjustGold(2500000 * quantity));
			
			PlayerPrefs.SetInt("IAPDollars", PlayerPrefs.GetInt("IAPDollars") + 100 * quantity);
			ParseSaver.ParseSaveInfo("IAPDollars", PlayerPrefs.GetInt("IAPDollars"), true);
			
			dollarValue = 9999 * quantity;
			parameters.Add("Coins", dollarValue.ToString("n0"));
		}
		else if (productIdentifier == myProducts[6])	//49.99 coins special
		{
			// Slot 6 grants the same 2,500,000 gold as slot 5, but it adds 50 dollars rather than
			// 100.
			if (ingame)
				gameManager.AdjustGold(2500000 * quantity);
			else
				StartCoroutine(mainMenu.AdjustGold(2500000 * quantity));
			
			PlayerPrefs.SetInt("IAPDollars", PlayerPrefs.GetInt("IAPDollars") + 50 * quantity);
			ParseSaver.ParseSaveInfo("IAPDollars", PlayerPrefs.GetInt("IAPDollars"), true);
			
			dollarValue = 4999 * quantity;
			parameters.Add("Coins", dollarValue.ToString("n0"));
		}
		
		if (productIdentifier == myProducts[7])				//1.99 gems
		{
			if (ingame)
				gameManager.AdjustGems(10 * quantity);
			else
				mainMenu.AdjustGems(10 * quantity);
			
			PlayerPrefs.SetInt("IAPDollars", PlayerPrefs.GetInt("IAPDollars") + 2 * quantity);
			ParseSaver.ParseSaveInfo("IAPDollars", PlayerPrefs.GetInt("IAPDollars"), true);
			
			dollarValue = 199 * quantity;
			parameters.Add("Gems", dollarValue.ToString("n0"));
			
		}
		else if	(productIdentifier == myProducts[8])		//4.99 gems
		{
			if (ingame)
				gameManager.AdjustGems(28 * quantity);
			else
				mainMenu.AdjustGems(28 * quantity);
			
			PlayerPrefs.SetInt("IAPDollars", PlayerPrefs.GetInt("IAPDollars") + 5 * quantity);
			ParseSaver.ParseSaveInfo("IAPDollars", PlayerPrefs.GetInt("IAPDollars"), true);
			
			dollarValue = 499 * quantity;
			parameters.Add("Gems", dollarValue.ToString("n0"));
		}
		else if	(productIdentifier == myProducts[9])		//9.99 gems
		{
			if (ingame)
				gameManager.AdjustGems(60 * quantity);
			else
				mainMenu.AdjustGems(60 * quantity);
			
			PlayerPrefs.SetInt("IAPDollars", PlayerPrefs.GetInt("IAPDollars") + 10 * quantity);
			ParseSaver.ParseSaveInfo("IAPDollars", PlayerPrefs.GetInt("IAPDollars"), true);
			
			dollarValue = 999 * quantity;
			parameters.Add("Gems", dollarValue.ToString("n0"));
		}
		else if	(productIdentifier == myProducts[10])		//19.99 gems
		{
			if (ingame)
				gameManager.AdjustGems(130 * quantity);
			else
				mainMenu.AdjustGems(130 * quantity);
			
			PlayerPrefs.SetInt("IAPDollars", PlayerPrefs.GetInt("IAPDollars") + 20 * quantity);
			ParseSaver.ParseSaveInfo("IAPDollars", PlayerPrefs.GetInt("IAPDollars"), true);
			
			dollarValue = 1999 * quantity;
			parameters.Add("Gems", dollarValue.ToString("n0"));
		}
		else if	(productIdentifier == myProducts[11])		//49.99 gems
		{
			if (ingame)
				gameManager.AdjustGems(350 * quantity);
			else
				mainMenu.AdjustGems(350 * quantity);
			
			PlayerPrefs.SetInt("IAPDollars", PlayerPrefs.GetInt("IAPDollars") + 50 * quantity);
			ParseSaver.ParseSaveInfo("IAPDollars", PlayerPrefs.GetInt("IAPDollars"), true);
			
			dollarValue = 4999 * quantity;
			parameters.Add("Gems", dollarValue.ToString("n0"));
		}
		else if	(productIdentifier == myProducts[12])		//99.99 gems
		{
			if (ingame)
				gameManager.AdjustGems(750 * quantity);
			else
				mainMenu.AdjustGems(750 * quantity);
			
			PlayerPrefs.SetInt("IAPDollars", PlayerPrefs.GetInt("IAPDollars") + 100 * quantity);
			ParseSaver.ParseSaveInfo("IAPDollars", PlayerPrefs.GetInt("IAPDollars"), true);
			
			dollarValue = 9999 * quantity;
			parameters.Add("Gems", dollarValue.ToString("n0"));
		}
		else if (productIdentifier == myProducts[13])		//49.99 gems special
		{
			if (ingame)
				gameManager.AdjustGems(750 * quantity);
			else
				mainMenu.AdjustGems(750 * quantity);
			
			PlayerPrefs.SetInt("IAPDollars", PlayerPrefs.GetInt("IAPDollars") + 50 * quantity);
			ParseSaver.ParseSaveInfo("IAPDollars", PlayerPrefs.GetInt("IAPDollars"), true);
			
			dollarValue = 4999 * quantity;
			parameters.Add("Gems", dollarValue.ToString("n0"));
		}	
		else if (productIdentifier == myProducts[14])		//99.99 mega bundle special
		{
			if (ingame)
			{
				gameManager.AdjustGems(750 * quantity);
				gameManager.AdjustGold(2500000 * quantity);
			}
			else
			{
				mainMenu.AdjustGems(750 * quantity);
				StartCoroutine(mainMenu.AdjustGold(2500000 * quantity));
			}
			
			PlayerPrefs.SetInt("IAPDollars", PlayerPrefs.GetInt("IAPDollars") + 100 * quantity);
			ParseSaver.ParseSaveInfo("IAPDollars", PlayerPrefs.GetInt("IAPDollars"), true);
			
			dollarValue = 9999 * quantity;
			// 9999 cents is split with integer division, giving "4999" for each currency and
			// dropping one cent; plain ToString adds no thousands separator, unlike the "n0"
			// format used elsewhere.
			parameters.Add("Gems", (dollarValue / 2).ToString());
			parameters.Add("Coins", (dollarValue / 2).ToString());
		}
		
		((GeneralGUI)GetComponent(typeof(GeneralGUI))).CloseActiveInterface();
		
		StartCoroutine(((GeneralGUI)GetComponent(typeof(GeneralGUI))).ShowMessage("YOUR PURCHASE WAS SUCCESSFUL!", ""));
		
		// Every purchase path through here sets AdsMode to false, including when no slot matched.
		PlayerPrefsX.SetBool("AdsMode", false);
		
		// Reduces the stored Sessions count by one on each reward.
		PlayerPrefs.SetInt("Sessions", PlayerPrefs.GetInt("Sessions") - 1);
	}
	
	public virtual void PurchaseCancelled(string productId)
	{
		ParseSaver.UpsightAnnounceAds("buy_cancel", false);
		
		StartCoroutine(((GeneralGUI)GetComponent(typeof(GeneralGUI))).ShowMessage("YOUR PURCHASE DID NOT COMPLETE", ""));
	}
	
	/// <summary>
	/// Parameterless overload for events that carry no argument; it reuses the string version with
	/// an empty id.
	/// </summary>
	public virtual void PurchaseFailed()
	{
		PurchaseFailed("");
	}
	public virtual void PurchaseFailed(string productId)
	{
		ParseSaver.UpsightAnnounceAds("buy_cancel", false);
		
		StartCoroutine(((GeneralGUI)GetComponent(typeof(GeneralGUI))).ShowMessage("YOUR PURCHASE DID NOT COMPLETE", ""));
	}
	
	/// <summary>
	/// Nothing happens, and no message is shown, when productChecked is not in myProducts. The
	/// search stops at the first match, so only one purchase request is sent.
	/// </summary>
	public virtual void MakePurchase()
	{
		for (int i = 0; i < myProducts.Length; i++)
		{
			if (myProducts[i] == productChecked)	//the check was valid
			{
				StartCoroutine(((GeneralGUI)GetComponent(typeof(GeneralGUI))).ShowMessage("PLEASE WAIT", "Gathering information."));
				
				GoogleIAB.purchaseProduct(productChecked);
				
				break;
			}
		}
	}
	
	public virtual void billingSupportedEvent()
	{
		androidCanMakePayments = true;
	}
	
	public virtual void purchaseFailedEvent( string error )
	{
		PurchaseCancelled(error);
	}
	
	/// <summary>
	/// Removes exactly the handlers Start added, so the static events stop calling this instance;
	/// it has to run before the object goes away.
	/// </summary>
	public virtual void UnsubscribeToEvents()
	{
		GoogleIABManager.billingSupportedEvent -= billingSupportedEvent;
		
		GoogleIABManager.purchaseSucceededEvent -= PurchaseSuccessful;
		
		GoogleIABManager.queryInventorySucceededEvent -= QueryInventorySuccess;
		
		GoogleIABManager.purchaseFailedEvent -= PurchaseFailed;
		GoogleIABManager.billingNotSupportedEvent -= PurchaseFailed;
		GoogleIABManager.queryInventoryFailedEvent -= PurchaseFailed;
		GoogleIABManager.consumePurchaseFailedEvent -= PurchaseFailed;
	}
	
	//list data methods
	
	public virtual void CheckboxPurchase(tk2dUIItem uiitem)
	{
		// A click on an already checked box changes nothing. Otherwise the previous item's sprite
		// and flag are cleared, the new box is marked, and itemChecked moves to it.
		Checkbox checkbox = (Checkbox)uiitem.GetComponent(typeof(Checkbox));
		
		if (checkbox.@checked == false)
		{
			//uncheck the currently checked one
			
			((tk2dSprite)itemChecked.GetComponentInChildren(typeof(tk2dSprite))).SetSprite(((Checkbox)itemChecked.GetComponent(typeof(Checkbox))).uncheckedSprite);	
			
			((Checkbox)itemChecked.GetComponent(typeof(Checkbox))).@checked = false;
			
			// The full id is the fixed package prefix plus the checkbox's productCode. If it is
			// not in myProducts, productChecked keeps its previous value, while the checkmark
			// still moves.
			string productId = "com.ixvivik.goldenpharaohslots." + checkbox.productCode;

			((tk2dSprite)checkbox.GetComponentInChildren(typeof(tk2dSprite))).SetSprite(checkbox.checkedSprite);
			
			checkbox.@checked = true;
			
			for (int i = 0; i < myProducts.Length; i++)
			{
				if (myProducts[i] == productId)
				{
					productChecked = myProducts[i];
					break;
				}
			}
			
			itemChecked = uiitem;
		}
	}
	
	/// <summary>
	/// A z of -1 brings the coin menu in front and 5 pushes the gem menu behind; ShowGemsMenu swaps
	/// these values.
	/// </summary>
	public virtual void ShowCoinsMenu()
	{
		showingCoinsMenu = true;
		
		coinsMenu.transform.localPosition = new Vector3(coinsMenu.transform.localPosition.x, coinsMenu.transform.localPosition.y, -1);
		gemsMenu.transform.localPosition = new Vector3(gemsMenu.transform.localPosition.x, gemsMenu.transform.localPosition.y, 5);
		
		// productChecked is set directly because CheckboxPurchase does nothing when the default
		// button is already checked, and the selection must still reset to the default when the
		// tab changes.
		productChecked = "com.ixvivik.goldenpharaohslots." + ((Checkbox)coinsDefaultProductButton.GetComponent(typeof(Checkbox))).productCode;
		CheckboxPurchase(coinsDefaultProductButton);
		
		((tk2dSprite)coinsTabButton.GetComponentInChildren(typeof(tk2dSprite))).SetSprite("tab_buyCoins_on");
		((tk2dSprite)gemsTabButton.GetComponentInChildren(typeof(tk2dSprite))).SetSprite("tab_buyGems_off");
	}	
	
	public virtual void ShowGemsMenu()
	{
		showingCoinsMenu = false;
		
		coinsMenu.transform.localPosition = new Vector3(coinsMenu.transform.localPosition.x, coinsMenu.transform.localPosition.y, 5);
		gemsMenu.transform.localPosition = new Vector3(gemsMenu.transform.localPosition.x, gemsMenu.transform.localPosition.y, -1);
		
		// Same reset as in ShowCoinsMenu, using the gem default button's product code.
		productChecked = "com.ixvivik.goldenpharaohslots." + ((Checkbox)gemsDefaultProductButton.GetComponent(typeof(Checkbox))).productCode;
		CheckboxPurchase(gemsDefaultProductButton);
		
		((tk2dSprite)coinsTabButton.GetComponentInChildren(typeof(tk2dSprite))).SetSprite("tab_buyCoins_off");
		((tk2dSprite)gemsTabButton.GetComponentInChildren(typeof(tk2dSprite))).SetSprite("tab_buyGems_on");
	}
	
	/// <summary>
	/// Fills the fifteen product slots that RewardPurchase and CheckboxPurchase look up. Changing
	/// an index here changes which reward branch an id triggers.
	/// </summary>
	public virtual void Main()
	{
		myProducts[0] = "com.ixvivik.goldenpharaohslots.coins.1.99b";
		myProducts[1] = "com.ixvivik.goldenpharaohslots.coins.4.99";
		myProducts[2] = "com.ixvivik.goldenpharaohslots.coins.9.99";
		myProducts[3] = "com.ixvivik.goldenpharaohslots.coins.19.99";
		myProducts[4] = "com.ixvivik.goldenpharaohslots.coins.49.99";
		myProducts[5] = "com.ixvivik.goldenpharaohslots.coins.99.99b";
		myProducts[6] = "com.ixvivik.goldenpharaohslots.coins.offer.49.99";
		myProducts[7] = "com.ixvivik.goldenpharaohslots.gems.1.99";
		myProducts[8] = "com.ixvivik.goldenpharaohslots.gems.4.99";
		myProducts[9] = "com.ixvivik.goldenpharaohslots.gems.9.99";
		myProducts[10] = "com.ixvivik.goldenpharaohslots.gems.19.99";
		myProducts[11] = "com.ixvivik.goldenpharaohslots.gems.49.99";
		myProducts[12] = "com.ixvivik.goldenpharaohslots.gems.99.99";
		myProducts[13] = "com.ixvivik.goldenpharaohslots.gems.offer.49.99";
		myProducts[14] = "com.ixvivik.goldenpharaohslots.megabundle.99.99";
	}
}
