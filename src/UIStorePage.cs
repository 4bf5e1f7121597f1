/*
 * Runs a store page that registers six consumable products with Unity IAP, builds one item widget
 * per product once the store initializes, and routes a buy click through a confirm box to
 * InitiatePurchase. Start picks the display-label table and the id set, then calls
 * UnityPurchasing.Initialize with this page as listener. ProcessPurchase sends the receipt to the
 * game server as JSON and completes the purchase. The server's buy-result event then shows the
 * success box. m_Controller is static and shared across page instances, and OnDestroy clears it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Purchasing;

/// <summary>
/// Acts as the IStoreListener passed to UnityPurchasing.Initialize, so Unity IAP invokes
/// OnInitialized, OnInitializeFailed, ProcessPurchase and OnPurchaseFailed on this page.
/// </summary>
public class UIStorePage : MonoBehaviour, IStoreListener
{
	[SerializeField]
	private Button				m_CloseButton;
	[SerializeField]
	private GameObject			m_ProductContent;
	[SerializeField]
	private GameObject			m_ProductItemPrefab;
	/// <summary>
	/// Indexed by product position; products past the end of the array reuse the last sprite.
	/// </summary>
	[SerializeField]
	private Sprite[]			m_ChipsImageSprites;

	/// <summary>
	/// Used unchanged when the login prefix is empty; also the only table PurchaseButtonClick
	/// searches to find a display label.
	/// </summary>
	private readonly string[]   m_ProductIds = new string[] { "com.alsatro.chi.new.10000gold","com.alsatro.chi.new.25000gold", "com.alsatro.chi.new.50000gold",
		"com.alsatro.chi.new.100000gold", "com.alsatro.chi.new.200000gold", "com.alsatro.chi.new.500000gold" };

	/// <summary>
	/// Not readonly because Start rewrites each entry in place, replacing "PF" with the login
	/// prefix.
	/// </summary>
	private string[]            m_NameChangeProductIds = new string[] { "PF.new.10000gold","PF.new.25000gold", "PF.new.50000gold",
		"PF.new.100000gold", "PF.new.200000gold", "PF.new.500000gold" };

	private string[]            m_NameChangeProductIds_2 = new string[] { "PF.new2.10000gold","PF.new2.25000gold", "PF.new2.50000gold",
		"PF.new2.100000gold", "PF.new2.200000gold", "PF.new2.500000gold" };
	

	private readonly string[]   m_ProductNames = new string[] { "10000gold", "25000gold", "50000gold", "100000gold",
		"200000gold", "500000gold" };

	/// <summary>
	/// The label tables line up by index with the id arrays, so label i names the i-th registered
	/// product; the Skin6 table shows the same amounts divided by 100, e.g. "100,000" becomes
	/// "1,000".
	/// </summary>
	private readonly string[]   m_ProductNamesForShow = new string[] { "100,000", "275,000", "650,000", "1,400,000",
		"3,000,000", 
		"8,000,000" };

	private readonly string[]   m_ProductNamesShowForSkin5AndSkin6 = new string[] { "100,000", "275,000", "650,000", "1,400,000",
		"3,000,000", 
		"8,000,000" };

	private readonly string[]   m_ProductNamesShowForSkin6 = new string[] { "1,000", "2,750", "6,500", "14,000",
		"30,000", 
		"80,000" };

	private Dictionary<string, UIStorePageItem>     m_ProductItemsDic = new Dictionary<string, UIStorePageItem>();
	private IGooglePlayStoreExtensions              m_GooglePlayStoreExtensions;
	/// <summary>
	/// 用于获取内购失败的原因
	/// </summary>
	private ITransactionHistoryExtensions           m_TransactionHistoryExtensions;
    /// <summary>
    /// Static; while non-null, PurchaseButtonClick refuses to start another purchase and shows a
    /// "Purchasing" box instead, and each store callback resets it to null.
    /// </summary>
    public static Product                           m_ProductWaitServer = null;
	private bool                                    m_IsGooglePlayStoreSelected;
	private bool                                    m_IsCloudMoolahStoreSelected;
	private bool                                    m_FetchReceiptPayloadOnPurchase;

	/// <summary>
	/// Set when the user confirms a buy and cleared in ProcessPurchase or OnPurchaseFailed, so a
	/// second InitiatePurchase cannot start in between.
	/// </summary>
	private bool                                    m_PurchaseInProgress;
	private string[]                                _realProductNamesForShow = null;
	/// <summary>
	/// Static, so it outlives a single page; a non-null value makes Start return before
	/// initializing again.
	/// </summary>
	public static IStoreController                  m_Controller = null;

	void Start()
	{
		m_CloseButton.onClick.AddListener(_on_btn_close_click);

		// An existing controller means Unity IAP is already set up, so the rest of Start,
		// including the buy-result listener registration, is skipped.
		if (m_Controller != null)
		{
			Debug.Log("initialized ok");
            return;
		}
		// Skin5 or Skin6 use the Skin5AndSkin6 table and others the default table; on iOS, Skin6
		// or IsHuanpi22 switches to the 1/100 table, so the first item reads "1,000" instead of
		// "100,000".
		if (LoginManager.IsSkin5 || LoginManager.IsSkin6)
		{
			_realProductNamesForShow = m_ProductNamesShowForSkin5AndSkin6;
            if (MonoSingleton<LoginManager>.GetInstance().isIos() && LoginManager.IsSkin6)
            {
                _realProductNamesForShow = m_ProductNamesShowForSkin6;
            }
        }
        else
        {
            _realProductNamesForShow = m_ProductNamesForShow;
            if (MonoSingleton<LoginManager>.GetInstance().isIos() && LoginManager.IsHuanpi22())
            {
                _realProductNamesForShow = m_ProductNamesShowForSkin6;
            }
        }

		var module = StandardPurchasingModule.Instance();
		var builder = ConfigurationBuilder.Instance(module);

		m_IsGooglePlayStoreSelected = Application.platform == RuntimePlatform.Android && module.appStore == AppStore.GooglePlay;
		m_IsCloudMoolahStoreSelected = false;

		string productNamePrefix = MonoSingleton<LoginManager>.GetInstance().item_Prefix;


		string[] vt = null;
		// An empty prefix keeps the default ids; otherwise Skin5/Skin6 take the "PF.new." set and
		// others the "PF.new2." set, e.g. prefix "abc" turns "PF.new.10000gold" into
		// "abc.new.10000gold".
		if (string.IsNullOrEmpty(productNamePrefix))
		{
			vt = m_ProductIds;
		}
		else
		{
			if (LoginManager.IsSkin5 || LoginManager.IsSkin6)
			{
				for (int j = 0; j < m_NameChangeProductIds.Length; j++)
				{
					m_NameChangeProductIds[j] = m_NameChangeProductIds[j].Replace("PF", productNamePrefix);

				}
				vt = m_NameChangeProductIds;
			}
            else
            {
                for (int j = 0; j < m_NameChangeProductIds_2.Length; j++)
                {
                    m_NameChangeProductIds_2[j] = m_NameChangeProductIds_2[j].Replace("PF", productNamePrefix);

                }
                vt = m_NameChangeProductIds_2;
            }
		}

		// Each id is registered as a consumable and mapped to the same string for the GooglePlay
		// store.
		for (int i = 0; vt != null && i < vt.Length; i++)
		{
            builder.AddProduct(vt[i], ProductType.Consumable, new IDs() 
            {
                { vt[i], "GooglePlay" },
            });
		}


		// Initialization completes asynchronously, and OnInitialized or OnInitializeFailed reports
		// the result later.
		UnityPurchasing.Initialize(this, builder);
		Debug.Log("start initiialize now");
		// The server's buy-result message reaches _on_cb_store_item_buy after ProcessPurchase has
		// sent the receipt.
		MonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate().AddEventListener((int)ClientProto.MSG_TYPE.SVR_S2C_BUY_RESULT, _on_cb_store_item_buy);
	}

	/// <summary>
	/// Runs when the success box is dismissed: asks for a refresh of the current item list, then
	/// closes the box.
	/// </summary>
	private static void _on_btn_buy_click_succ(enMessageBoxResult result)
	{
		MonoSingleton<GlobalEventNotify>.GetInstance().PostEvent((int)ClientProto.MSG_TYPE.SVR_S2C_GET_MY_CUR_ITEM_LIST, null);
		UIManager.ClosePage(UIManager.GetMessageBoxPagePath());
	}

	private static void _on_item_purchasing_util_waitserver(enMessageBoxResult result)
	{
		UIManager.ClosePage(UIManager.GetMessageBoxPagePath());
	}

	private static void _on_btn_buy_click_fail(enMessageBoxResult result)
	{
		UIManager.ClosePage(UIManager.GetMessageBoxPagePath());
	}

	private void OnApplicationFocus(bool hasFocus)
	{
		if (hasFocus)
		{
            LMNetManager.DoDetectHttpAuto();
		}
	}

	/// <summary>
	/// Keeps the controller and extensions, replaces any existing widgets with one per product in
	/// controller.products.all, logs the available products and their definitions, then clears the
	/// pending product.
	/// </summary>
	public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
	{
		// Purchasing has succeeded initializing. Collect our Purchasing references.
		Debug.Log("initialized success");
		m_Controller = controller;
		m_GooglePlayStoreExtensions = extensions.GetExtension<IGooglePlayStoreExtensions>();
		m_TransactionHistoryExtensions = extensions.GetExtension<ITransactionHistoryExtensions>();

		//关闭以前加的商品
		_closeOldProductItems();

		Debug.Log("Available items:");
		foreach (var item in controller.products.all)
		{
			if (item.availableToPurchase)
			{
				Debug.Log(string.Join("-",
						new[]
						{
							item.metadata.localizedTitle,
							item.metadata.localizedDescription,
							item.metadata.isoCurrencyCode,
							item.metadata.localizedPrice.ToString(),
							item.metadata.localizedPriceString,
							item.transactionID,
							item.receipt
						}));
			}
		}

		_generateNewProductItems(m_Controller.products.all);

		OutputInProcessProducts();
		m_ProductWaitServer = null;
	}

	/// <summary>
	/// msgData must be an SPluginData. On iOS with Skin6 or IsHuanpi22 the gold count is divided by
	/// 100 to match the labels, e.g. 100000 becomes 1000, before the success box shows it and the
	/// pending purchase is confirmed.
	/// </summary>
	private void _on_cb_store_item_buy(int msgType, object msgData)
	{
		SPluginData sPluginData = (SPluginData)msgData;
		MonoSingleton<LoginManager>.GetInstance().setSoundText(sPluginData.productPrice);
		if (MonoSingleton<LoginManager>.GetInstance().isIos())
		{
			if (LoginManager.IsSkin6 || LoginManager.IsHuanpi22())
			{
				sPluginData.buyGoldNum = sPluginData.buyGoldNum / 100;
			}
		}

		enMessageBoxType mBoxType = enMessageBoxType.enMessageBoxType_OK;
		string mTip = "Purchase Success";
		string mContent = string.Format("Purchase {0} success.", MoneyFormat.Format(sPluginData.buyGoldNum));
		MessageOnCallBack mCallBackFunc = _on_btn_buy_click_succ;
		_show_store_error(mBoxType, mTip, mContent, mCallBackFunc);
		m_Controller.ConfirmPendingPurchase(m_ProductWaitServer);
		m_ProductWaitServer = null;
	}

	private void _closeOldProductItems()
	{
		_removeCurrentProductItems();
	}

	/// <summary>
	/// 生成可以购买的产品
	/// </summary>
	/// <param name="productData"></param>
	private void _generateNewProductItems(Product[] productData)
	{
		// Existing widgets are destroyed first, so running initialization again does not duplicate
		// rows.
		_removeCurrentProductItems();
		if (productData == null)
		{
			Debug.LogError("Have no products form server.");
		}

		// Position i pairs product i with label i and sprite i; the dictionary is keyed by product
		// id, so a repeated id keeps only its last widget there.
		for (int i = 0; i < productData.Length; i++)
		{
			GameObject go = Instantiate(m_ProductItemPrefab.gameObject);
			go.transform.SetParent(m_ProductContent.transform, false);
			go.SetActive(true);

			UIStorePageItem item = go.GetComponent<UIStorePageItem>();
			item.initData(_realProductNamesForShow[i], productData[i], PurchaseButtonClick, m_ChipsImageSprites[i < m_ChipsImageSprites.Length ? i : m_ChipsImageSprites.Length - 1]);

			m_ProductItemsDic[productData[i].definition.id] = item;
		}
	}

	/// <summary>
	/// 销毁所有物品的item
	/// </summary>
	private void _removeCurrentProductItems()
	{
		// Destroying each GameObject and then clearing the map keeps the map in step with the
		// scene.
		foreach (KeyValuePair<string, UIStorePageItem> item in m_ProductItemsDic)
		{
			Destroy(item.Value.gameObject);
		}
		m_ProductItemsDic.Clear();
	}

	/// <summary>
	/// The guards run in order: a product awaiting server delivery, a purchase already started, no
	/// controller, then an unknown id; each returns without buying. Otherwise a confirm box opens,
	/// and only OK starts InitiatePurchase.
	/// </summary>
	public void PurchaseButtonClick(string productName)
	{
		if (m_ProductWaitServer != null)
		{
			enMessageBoxType mBoxType = enMessageBoxType.enMessageBoxType_OK;
			string mTip = "Purchasing";
			string mContent = string.Format("Please wait. Purchasing is in progress.");
			MessageOnCallBack mCallBackFunc = _on_item_purchasing_util_waitserver;
			_show_store_error(mBoxType, mTip, mContent, mCallBackFunc);
			return;
		}
		if (m_PurchaseInProgress)
		{
			Debug.Log("Please wait, purchase in progress");
			return;
		}

		if (m_Controller == null)
		{
			Debug.LogError("Purchasing is not initialized");
			_show_store_error("Store error");
			return;
		}

		if (m_Controller.products.WithID(productName) == null)
		{
			Debug.LogError("No product has id " + productName);
			_show_store_error("Store error");
			return;
		}
		
		string buyProductName = string.Empty;
		// Matches the id against m_ProductIds only; when nothing matches, buyProductName stays
		// empty in the prompt.
		for (int i = 0; i < m_ProductIds.Length; i++)
		{
			if (m_ProductIds[i].Equals(productName))
			{
                buyProductName = _realProductNamesForShow[i];
			}
		}

		// The box is closed before the result is handled, and the product is looked up again by id
		// when OK is pressed.
		_show_store_error(enMessageBoxType.enMessageBoxType_OK_CACNEL, "BUY", string.Format("Do you want to buy {0} chips ?", buyProductName), (enMessageBoxResult result) => {
			UIManager.ClosePage(UIManager.GetMessageBoxPagePath());
			switch (result)
			{
				case enMessageBoxResult.OK:
					{
						m_PurchaseInProgress = true;
						m_Controller.InitiatePurchase(m_Controller.products.WithID(productName), "developerPayload");
						break;
					}
				case enMessageBoxResult.CANCEL:
				default:
					break;
			}
		});
	}

	/// <summary>
	/// 打印内购界面的信息
	/// </summary>
	private void OutputInProcessProducts()
	{
		Product[] inProductsData = m_Controller.products.all;
		foreach (Product item in inProductsData)
		{
			Debug.Log(string.Format("id: {0}\nstore-specific id: {1}\ntype: {2}\nenabled: {3}\n",
													item.definition.id, item.definition.storeSpecificId, item.definition.type.ToString(),
													item.definition.enabled ? "enabled" : "disabled"));
		}
	}

	private void _on_btn_close_click()
	{
		Destroy(gameObject);
	}

	/// <summary>
	/// Clearing the static controller makes the next page's Start initialize again; the buy-result
	/// listener is removed so it no longer targets this destroyed page.
	/// </summary>
	private void OnDestroy()
	{
		_realProductNamesForShow = null;
		m_Controller = null;
		MonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate().RemoveEventListener((int)ClientProto.MSG_TYPE.SVR_S2C_BUY_RESULT, _on_cb_store_item_buy);
	}

	/// <summary>
	/// Logs the receipt and any payouts, clears the in-progress flag, and sends the product id,
	/// receipt and transaction id to the server as a CS_SUBS_ADD_CHIPS JSON request. Returning
	/// Complete tells Unity IAP the transaction is finished.
	/// </summary>
	public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
	{
		Debug.Log("Purchase OK: " + args.purchasedProduct.definition.id);
		Debug.Log("Receipt: " + args.purchasedProduct.receipt);

		m_PurchaseInProgress = false;   //处于浏览的状态

		if (args.purchasedProduct.definition.payouts != null)
		{
			Debug.Log("Purchase complete, paying out based on defined payouts");
			foreach (var payout in args.purchasedProduct.definition.payouts)
			{
				Debug.Log(string.Format("Granting {0} {1} {2} {3}", payout.quantity, payout.typeString, payout.subtype, payout.data));
			}
		}

		m_ProductWaitServer = args.purchasedProduct;   //待发货的商品

		ClientProto.CS_SUBS_ADD_CHIPS cS_SUBS_ADD_CHIPS = new ClientProto.CS_SUBS_ADD_CHIPS
		{
			cmd = ClientProto.MSG_TYPE.MSG_SUBS_ADD_CHIPS,
			productId = args.purchasedProduct.definition.id,
			receipt = args.purchasedProduct.receipt,
			transactionID = args.purchasedProduct.transactionID
		};
		string data = JsonUtility.ToJson(cS_SUBS_ADD_CHIPS);
		LMNetManager.SendRequest(data, false);
		m_ProductWaitServer = null;
		return PurchaseProcessingResult.Complete;
	}

	/// <summary>
	/// 购买失败
	/// </summary>
	/// <param name="product"></param>
	/// <param name="failureReason"></param>
	public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
	{
		Debug.Log("purcase faild" + product.definition.id);
		Debug.Log(failureReason);
		Debug.Log("Store specific error code: " + m_TransactionHistoryExtensions.GetLastStoreSpecificPurchaseErrorCode());
		if (m_TransactionHistoryExtensions.GetLastPurchaseFailureDescription() != null)
		{
			Debug.Log("Purchase failure description message: " +
					m_TransactionHistoryExtensions.GetLastPurchaseFailureDescription().message);
		}

		enMessageBoxType mBoxType = enMessageBoxType.enMessageBoxType_OK;
		string mTip = "Purchase Failed";
		string mContent = string.Format("Purchase failed");
		MessageOnCallBack mCallBackFunc = _on_btn_buy_click_fail;
		_show_store_error(mBoxType, mTip, mContent, mCallBackFunc);
		m_PurchaseInProgress = false;
		m_ProductWaitServer = null;
	}


	/// <summary>
	/// 内购初始化失败
	/// </summary>
	/// <param name="error"></param>
	public void OnInitializeFailed(InitializationFailureReason error)
	{
		Debug.Log("Billing failed to initialize!");
		switch (error)
		{
			case InitializationFailureReason.AppNotKnown:
				Debug.LogError("Is your App correctly uploaded on the relevant publisher console?");
				break;
			case InitializationFailureReason.PurchasingUnavailable:
				// Ask the user if billing is disabled in device settings.
				Debug.Log("Billing disabled!");
				break;
			case InitializationFailureReason.NoProductsAvailable:
				// Developer configuration error; check product metadata.
				Debug.Log("No products available for purchase!");
				break;
		}
        m_ProductWaitServer = null;
	}

	#region private method.
	/// <summary>
	/// 提示
	/// </summary>
	/// <param name="strErrTip"></param>
	private void _show_store_error(string strErrTip)
	{
		GameObject mObjTip = UIManager.OpenPage(UIManager.GetTipsPagePath(), false);
		if (mObjTip)
		{
			UITipsPage mMsgTip = mObjTip.GetComponent<UITipsPage>();
			if (mMsgTip != null)
				mMsgTip.OpenTipsPage(strErrTip, 1.0f);
		}
	}

	/// <summary>
	/// store界面的提示
	/// </summary>
	/// <param name="mBoxType"></param>
	/// <param name="mTip"></param>
	/// <param name="mContent"></param>
	/// <param name="mCallBackFunc"></param>
	private void _show_store_error(enMessageBoxType mBoxType, string mTip, string mContent, MessageOnCallBack mCallBackFunc)
	{
		GameObject mObjTip = UIManager.OpenPage(UIManager.GetMessageBoxPagePath(), false);
		if (mObjTip)
		{
			UIMessageBoxPage mMsgTip = mObjTip.GetComponent<UIMessageBoxPage>();
			if (mMsgTip != null)
				mMsgTip.Init(mBoxType, mTip, mContent, mCallBackFunc);
		}
	}

	#endregion
}
