/*
 * Runs the in-app purchase flow for six evercoin packs, using state codes shared by GUI events,
 * store callbacks and a polling coroutine. Tapping BuyEvercoins starts doIAP and requests product
 * data. The store listeners, or Invoke in the editor, call back onProductListRetrieved,
 * onPurchaseConfirmed and the rest, which set state and status text. Once doIAP sees a finished
 * state, it shows the status for two seconds unless the GUI cancelled, then returns to character
 * selection.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Holds the purchase payload: type selects the reward, nData is the coin amount taken from the buy
/// button, and sData is the Google SKU used to match confirmations.
/// </summary>
public class ProductInfo {
	public static int TYPE_EVERCOINS = 0;
	
	public int type;
	public int nData;
	public string sData;
	
	public ProductInfo(int type) {
		this.type = type;
	}
	
	/// <summary>
	/// Only the evercoins type has an effect: it adds nData to the saved coin total and saves at
	/// once.
	/// </summary>
	public void onPurchase() {
		if (type == TYPE_EVERCOINS) {
			GameVarMgr.modifyInt(GameConfig.VAR_EVERCOINS,nData);
			GameVarMgr.saveGameVars();
		}
	}
}
public class HandleIAP : SimpleEventHandler {
	
	public static int STATE_NONE = 0;
	public static int STATE_RETRIEVING_PRODUCTS = 1;
	public static int STATE_ERROR_RETRIEVING_PRODUCTS = 2;
	public static int STATE_READY_TO_PURCHASE = 3;
	public static int	STATE_PURCHASING = 4;
	public static int	STATE_PURCHASE_CONFIRMED = 5;
	public static int	STATE_PURCHASE_CANCELLED = 6;
	public static int	STATE_PURCHASE_FAILED = 7;
	public static int STATE_GUI_CANCEL = 8;
	
	public static string TAG_GUI_BUY_COINS = "GuiBuyCoins";
	public static string TAG_GUI_IAP_STATUS = "GuiIapStatus";
	public static string TAG_GUI_CHOOSE_CHARACTER = "GuiChooseCharacter";
	
	public SimpleText txtStatus;
	
	public CharacterCycle cycle;
	
	public string productId;
	public int quantity;
	
	protected int state;
	
	private StoreKitCustomEventListener store;
	private GoogleIABCustomEventListener storeGoogle;
	protected Dictionary<string,ProductInfo> dictProducts = new Dictionary<string, ProductInfo>();
	
	
	private void Start() {
		store = GameConfig.instance.GetComponent<StoreKitCustomEventListener>();
		store.setHandleIAP(this);
				
		storeGoogle = GameConfig.instance.GetComponent<GoogleIABCustomEventListener>();
		storeGoogle.setHandleIAP(this);
		
		// Keys run Evercoins1 to Evercoins6 and SKUs iap_evercoins1 to iap_evercoins6. onBuyButton
		// indexes this dictionary with the button's elemData1, so any other value throws
		// KeyNotFoundException.
		for (int i = 0; i < 6; i++) {
			string id = "Evercoins" + (i + 1);
			dictProducts[id] = new ProductInfo(ProductInfo.TYPE_EVERCOINS);
			dictProducts[id].sData = "iap_evercoins" + (i + 1);
		}
	}
	
	private void OnDisable() {
		store.setHandleIAP(null);
	}
	
	protected bool canMakePayments() {
		if (Application.isEditor) {
			return true;
		} else if (Application.platform == RuntimePlatform.IPhonePlayer) {
			return StoreKitBinding.canMakePayments();
		} else if (Application.platform == RuntimePlatform.Android) {
			return true;
		} else {
			return false;			
		}
	}
	
	public override void onEvent(SimpleGUIElement elem) {
		if (elem.elemData1 == "BuyEvercoins") {
			// StartCoroutine runs doIAP up to its first yield immediately, so doIAP resets state
			// to STATE_NONE before retrieveProductData sets STATE_RETRIEVING_PRODUCTS.
			if (canMakePayments()) {
				state = STATE_NONE;
				
				
				StartCoroutine(doIAP());
				retrieveProductData();
			}
		} else if (elem.elemData1 == "Cancel") {
			// doIAP treats this as finished and skips the two-second status screen.
			state = STATE_GUI_CANCEL;
		
		} else {
			onBuyButton(elem);
		}
	}
	
	public void onBuyButton(SimpleGUIElement elem) {
		productId = elem.elemData1;
		quantity = elem.elemInt;
		
		ProductInfo pInfo = dictProducts[productId];
		// nData is overwritten with the button's quantity on every press, so the credited amount
		// comes from the GUI element.
		pInfo.nData = quantity;
		
		txtStatus.setText("Purchasing, please wait . . .");
		state = STATE_PURCHASING;
		SimpleGUI.instance.showOnlyElementsWithTag(TAG_GUI_IAP_STATUS);
		
		if (Application.isEditor) {
			Invoke("onPurchaseConfirmedEditor",1.0f);
		} else {
			// Both store APIs are called: StoreKit receives productId with a count of 1, and
			// Google receives the stored SKU.
			StoreKitBinding.purchaseProduct(productId,1);	
			GoogleIAB.purchaseProduct(pInfo.sData);
		}
		
		
	}
	
	protected void retrieveProductData() {
		string[] googleIds = new string[6];
		
		string productIds = string.Empty;
		
		// Builds the StoreKit list evercoins1,…,evercoins6 with no comma after the last item, and
		// fills the Google SKU array in the same pass.
		for (int i = 0; i < 6; i++) {
			productIds += "evercoins" + (i + 1);
			if (i != 5) productIds += ",";
			
			googleIds[i] = "iap_evercoins" + (i + 1);
		}
		
		state = STATE_RETRIEVING_PRODUCTS;
		txtStatus.setText("Opening treasure chests . . .");
		
		print ("retrieve products: " + productIds);
		SimpleGUI.instance.showOnlyElementsWithTag(TAG_GUI_IAP_STATUS);
		
		if (Application.isEditor) {
			Invoke("onProductListRetrieved",1.0f);
		} else {
			StoreKitBinding.requestProductData(productIds);
			GoogleIAB.queryInventory(googleIds);
		}
	}
	
	public void onProductListRetrieved() {
		state = STATE_READY_TO_PURCHASE;
		SimpleGUI.instance.showOnlyElementsWithTag(TAG_GUI_BUY_COINS);
	}
	public void onProductListError() {
		state = STATE_ERROR_RETRIEVING_PRODUCTS;
		txtStatus.setText("Error retrieving treasure data. Try again later.");
	}
	public void onPurchaseConfirmedEditor() {
		onPurchaseConfirmed(productId);
	}
	/// <summary>
	/// Credits every product whose sData equals the given id. The state, text and achievement below
	/// are set whether or not any product matched.
	/// </summary>
	public void onPurchaseConfirmed(string productId) {
		foreach (KeyValuePair<string,ProductInfo> kv in dictProducts) {
			if (kv.Value.sData == productId) {
				kv.Value.onPurchase();
			}
		}
		state = STATE_PURCHASE_CONFIRMED;
		txtStatus.setText("Purchase Successful");
		
		GameConfig.instance.reportAchievement(GameConfig.AchievementId.ShowMeMoney,100);
	}
	public void onPurchaseCancelled() {
		state = STATE_PURCHASE_CANCELLED;
		txtStatus.setText("Purchase Cancelled");
	}
	public void onPurchaseFailed() {
		state = STATE_PURCHASE_FAILED;
		txtStatus.setText("Purchase Failed");
	}
	
	/// <summary>
	/// Polls once per frame. Any of the five finished states ends the loop, while NONE, RETRIEVING,
	/// READY and PURCHASING keep it waiting.
	/// </summary>
	private IEnumerator doIAP() {
		state = STATE_NONE;
		bool done = false;
		while (!done) {
			if (state == STATE_PURCHASE_CANCELLED) {
				done = true;
			} else if (state == STATE_PURCHASE_CONFIRMED) {
				done = true;
			} else if (state == STATE_ERROR_RETRIEVING_PRODUCTS) {
				done = true;
				
			} else if (state == STATE_GUI_CANCEL) {
				done = true;
			} else if (state == STATE_PURCHASE_FAILED) {
				done = true;
			}
			yield return null;
		}
		
		if (state != STATE_GUI_CANCEL) {
			SimpleGUI.instance.showOnlyElementsWithTag(TAG_GUI_IAP_STATUS);
			yield return new WaitForSeconds(2.0f);
		}
		
		SimpleGUI.instance.showOnlyElementsWithTag(TAG_GUI_CHOOSE_CHARACTER);
		cycle.updateData();
		state = STATE_NONE;
	}
}
