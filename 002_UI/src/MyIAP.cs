/*
 * Registers twelve consumable products with Unity IAP at startup and keeps the store controller
 * once initialization succeeds. It turns menu button names into purchase requests. When the store
 * reports a purchase, ProcessPurchase finds the bought product ID by searching the receipt text,
 * or falls back to the item MakePurchase last saved. A coroutine then hands that ID to the main
 * menu script. GetCoinList and GetJemsList copy localized prices into the menu's price text
 * arrays. Like MakePurchase, they depend on OnInitialized having run, but only MakePurchase checks
 * purchasesFetched.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Purchasing;

public class MyIAP : MonoBehaviour, IStoreListener {

    /// <summary>
    /// Stays null until OnInitialized stores it, so GetCoinList and GetJemsList need initialization
    /// to have finished first.
    /// </summary>
    private IStoreController controller;
    private IExtensionProvider extensions;
    /// <summary>
    /// Becomes true only in OnInitialized; it stays false after OnInitializeFailed, so MakePurchase
    /// keeps refusing requests.
    /// </summary>
    private bool purchasesFetched = false;
    /// <summary>
    /// Can be set in the Inspector; if it is left empty, PurchaseWasSuccessful looks it up by name,
    /// but the price list methods use it as is.
    /// </summary>
    public mainMenu mainMenuScript;

    void Start () {

        // Each ID added here must match the strings MakePurchase initiates and the receipt
        // prefixes ProcessPurchase searches for; Consumable lets each product be bought again and
        // again.
        var builder = ConfigurationBuilder.Instance (StandardPurchasingModule.Instance ());
        builder.AddProduct ("com.melritro.volleyvillage.coins_01", ProductType.Consumable);
        builder.AddProduct ("com.melritro.volleyvillage.coins_02", ProductType.Consumable);
        builder.AddProduct ("com.melritro.volleyvillage.coins_03", ProductType.Consumable);
        builder.AddProduct ("com.melritro.volleyvillage.coins_04", ProductType.Consumable);
        builder.AddProduct ("com.melritro.volleyvillage.coins_05", ProductType.Consumable);
        builder.AddProduct ("com.melritro.volleyvillage.coins_06", ProductType.Consumable);
        builder.AddProduct ("com.melritro.volleyvillage.jems_01", ProductType.Consumable);
        builder.AddProduct ("com.melritro.volleyvillage.jems_02", ProductType.Consumable);
        builder.AddProduct ("com.melritro.volleyvillage.jems_03", ProductType.Consumable);
        builder.AddProduct ("com.melritro.volleyvillage.jems_04", ProductType.Consumable);
        builder.AddProduct ("com.melritro.volleyvillage.jems_05", ProductType.Consumable);
        builder.AddProduct ("com.melritro.volleyvillage.jems_06", ProductType.Consumable);

        // Initialization runs asynchronously; the result comes back to this object through
        // OnInitialized or OnInitializeFailed.
        UnityPurchasing.Initialize(this, builder);
    }


	/// <summary>
	/// Called when Unity IAP is ready to make purchases.
	/// </summary>
	public void OnInitialized (IStoreController controller, IExtensionProvider extensions)
    {
        purchasesFetched = true;
		this.controller = controller;
		this.extensions = extensions;

    }

	/// <summary>
	/// Called when Unity IAP encounters an unrecoverable initialization error.
	/// Note that this will not be called if Internet is unavailable; Unity IAP
	/// will attempt initialization until it becomes available.
	/// </summary>
	public void OnInitializeFailed (InitializationFailureReason error)
    {
        Debug.Log ("***IAP INITILIZATION FAILED: " + error);
    }

	/// <summary>
	/// Called when a purchase completes.
	/// May be called at any time after OnInitialized().
	/// </summary>
	public PurchaseProcessingResult ProcessPurchase (PurchaseEventArgs e)
    {

        // The receipt check only changes the log message; the product lookup below runs either
        // way.
        if (e.purchasedProduct.hasReceipt) { 
            Debug.Log ("*** PURCHASE DID SUCCEED: " + e.purchasedProduct.receipt);
        } else {
            Debug.Log ("*** PURCHASE MISSING RECEIPT: " + e.purchasedProduct.receipt);
        }

        // The searched prefix is 31 characters, so the 35-character slice from the match also
        // takes "s_03" from a coins_03 receipt, giving the full ID registered in Start; it assumes
        // at least 35 characters follow the match.
        if (e.purchasedProduct.receipt.IndexOf ("com.melritro.volleyvillage.coin") > -1) {
            Debug.Log ("Purchase was " + e.purchasedProduct.receipt.Substring(e.purchasedProduct.receipt.IndexOf ("com.melritro.volleyvillage.coin"), 35));
            StartCoroutine (PurchaseWasSuccessful (e.purchasedProduct.receipt.Substring(e.purchasedProduct.receipt.IndexOf ("com.melritro.volleyvillage.coin"), 35)));
        } else if (e.purchasedProduct.receipt.IndexOf ("com.melritro.volleyvillage.jems") > -1) {
            Debug.Log ("Purchase was " + e.purchasedProduct.receipt.Substring(e.purchasedProduct.receipt.IndexOf ("com.melritro.volleyvillage.jems"), 34));
            StartCoroutine (PurchaseWasSuccessful (e.purchasedProduct.receipt.Substring(e.purchasedProduct.receipt.IndexOf ("com.melritro.volleyvillage.jems"), 34)));
        } else {
            Debug.Log ("Hmm, can't find what we purchased! Go with clicked item");
            // Uses the product ID that MakePurchase stored under "purchaseItem" when the button
            // was pressed.
            StartCoroutine (PurchaseWasSuccessful (CryptoPlayerPrefs.GetString ("purchaseItem")));
        }
        // Reports the purchase as finished right away; the reward is handed over later by the
        // coroutine, which runs after this method returns.
        return PurchaseProcessingResult.Complete;
    }

    /// <summary>
    /// Delivers the product ID to mainMenu.SuccessfulPurchase, finding the menu object named
    /// "mainMenu" first if no reference was assigned.
    /// </summary>
    IEnumerator PurchaseWasSuccessful (string thePurchase) {

        if (mainMenuScript == null) {
            mainMenuScript = GameObject.Find ("mainMenu").GetComponent<mainMenu> ();
        }

        // Yields one frame at a time for as long as the reference is null.
        while (mainMenuScript == null) {
            yield return null;
        }

        mainMenuScript.SuccessfulPurchase (thePurchase);
    }

	/// <summary>
	/// Called when a purchase fails.
	/// </summary>
	public void OnPurchaseFailed (Product i, PurchaseFailureReason p)
    {
		
    }


    /// <summary>
    /// Maps a button name such as "jems02_button" to its product ID, starts the store purchase and
    /// saves the ID under "purchaseItem" for ProcessPurchase's fallback; any other name matches no
    /// case and saves nothing.
    /// </summary>
    public void MakePurchase (string whichPurchase) {
        Debug.Log ("Purchase request for " + whichPurchase);

        // Before initialization, or after it fails, the request is only logged and dropped.
        if (!purchasesFetched) {
            Debug.Log ("IAP IS NOT AVAILABLE");
            return;
        }

        controller.InitiatePurchase (whichPurchase);

        switch (whichPurchase) {
            case "coins01_button":
                Debug.Log ("Trying to buy coins01");
                controller.InitiatePurchase ("com.melritro.volleyvillage.coins_01");
                CryptoPlayerPrefs.SetString ("purchaseItem", "com.melritro.volleyvillage.coins_01");
                break;
            case "coins02_button":
                Debug.Log ("Trying to buy coins02");
                controller.InitiatePurchase ("com.melritro.volleyvillage.coins_02");
                CryptoPlayerPrefs.SetString ("purchaseItem", "com.melritro.volleyvillage.coins_02");
                break;
            case "coins03_button":
                Debug.Log ("Trying to buy coins03");
                controller.InitiatePurchase ("com.melritro.volleyvillage.coins_03");
                CryptoPlayerPrefs.SetString ("purchaseItem", "com.melritro.volleyvillage.coins_03");
                break;
            case "coins04_button":
                Debug.Log ("Trying to buy coins04");
                controller.InitiatePurchase ("com.melritro.volleyvillage.coins_04");
                CryptoPlayerPrefs.SetString ("purchaseItem", "com.melritro.volleyvillage.coins_04");
                break;
            case "coins05_button":
                Debug.Log ("Trying to buy coins05");
                controller.InitiatePurchase ("com.melritro.volleyvillage.coins_05");
                CryptoPlayerPrefs.SetString ("purchaseItem", "com.melritro.volleyvillage.coins_05");
                break;
            case "coins06_button":
                Debug.Log ("Trying to buy coins06");
                controller.InitiatePurchase ("com.melritro.volleyvillage.coins_06");
                CryptoPlayerPrefs.SetString ("purchaseItem", "com.melritro.volleyvillage.coins_06");
                break;
            case "jems01_button":
                Debug.Log ("Trying to buy jems01");
                controller.InitiatePurchase ("com.melritro.volleyvillage.jems_01");
                CryptoPlayerPrefs.SetString ("purchaseItem", "com.melritro.volleyvillage.jems_01");
                break;
            case "jems02_button":
                Debug.Log ("Trying to buy jems02");
                controller.InitiatePurchase ("com.melritro.volleyvillage.jems_02");
                CryptoPlayerPrefs.SetString ("purchaseItem", "com.melritro.volleyvillage.jems_02");
                break;
            case "jems03_button":
                Debug.Log ("Trying to buy jems03");
                controller.InitiatePurchase ("com.melritro.volleyvillage.jems_03");
                CryptoPlayerPrefs.SetString ("purchaseItem", "com.melritro.volleyvillage.jems_03");
                break;
            case "jems04_button":
                Debug.Log ("Trying to buy jems04");
                controller.InitiatePurchase ("com.melritro.volleyvillage.jems_04");
                CryptoPlayerPrefs.SetString ("purchaseItem", "com.melritro.volleyvillage.jems_04");
                break;
            case "jems05_button":
                Debug.Log ("Trying to buy jems05");
                controller.InitiatePurchase ("com.melritro.volleyvillage.jems_05");
                CryptoPlayerPrefs.SetString ("purchaseItem", "com.melritro.volleyvillage.jems_05");
                break;
            case "jems06_button":
                Debug.Log ("Trying to buy jems06");
                controller.InitiatePurchase ("com.melritro.volleyvillage.jems_06");
                CryptoPlayerPrefs.SetString ("purchaseItem", "com.melritro.volleyvillage.jems_06");
                break;
        }
    }

    /// <summary>
    /// Only logs; rewards are granted solely through ProcessPurchase.
    /// </summary>
    public void PurchaseSucceeded (Product theItem) {
        Debug.Log ("*** > PURCHASE coin01 SUCCESS! " + theItem.receipt);
    }

    public void PurchaseFailed (Product theItem, PurchaseFailureReason reason) {
        Debug.Log ("*** > PURCHASE coin01 FAIL " + reason);
    }

    public void OnPurchaseSucceeded (string receipt, string signature, string muhstring) {
        Debug.Log ("*** PURCHASE coin01 SUCCESS! " + receipt);
    }

    public void OnPurchaseFailed (string reason) {
        Debug.Log ("*** PURCHASE coin01 FAIL " + reason);
    }

    /// <summary>
    /// Walks the products in controller order and writes the price of each available product whose
    /// localized title starts with "Coin Chest" into the next coinPricesText slot. Because i starts
    /// at -1, the first match fills slot 0 and the second fills slot 1. It needs titles of at least
    /// 10 characters and one text slot per match.
    /// </summary>
    public void GetCoinList () {
        Debug.Log ("Getting coin list");
        int i = -1;
        foreach (var item in controller.products.all) {
            if (item.availableToPurchase) {
                Debug.Log ("item name: " + item.metadata.localizedTitle.Substring (0, 10));
                if (item.metadata.localizedTitle.Substring (0, 10) == "Coin Chest") {
                    i++;
                    mainMenuScript.coinPricesText [i].text = item.metadata.localizedPriceString;
                }
            }
        }
    }

    /// <summary>
    /// Same walk as GetCoinList, but it matches titles starting with "Chest of J" and fills
    /// jemsPricesText in product order from slot 0.
    /// </summary>
    public void GetJemsList () {
        Debug.Log ("Getting jems list. controller.products.all:" + controller.products.all.Length);
        int i = -1;
        foreach (var item in controller.products.all) {
			 
            // Logs i, the last slot filled, which is -1 before any match.
            Debug.Log ("item #:" + i + " data:" + item.metadata.localizedTitle);
            if (item.availableToPurchase) {
                Debug.Log ("item name: " + item.metadata.localizedTitle.Substring (0, 10));
                if (item.metadata.localizedTitle.Substring (0, 10) == "Chest of J") {
                    i++;
                    mainMenuScript.jemsPricesText [i].text = item.metadata.localizedPriceString;
                }
            }
        }
    }
}
