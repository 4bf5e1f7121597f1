/*
 * Fills a panel with the logged-in player's name, coin count and head sprite, all read from
 * LoginManager's account info. Start does the first fill. While the panel is enabled, it listens
 * for global head and account events that refresh these fields, and its head button opens the
 * profile page. OnEnable adds the listeners and OnDisable removes them, so they are attached only
 * while the panel is active. CurId decides whether coins are shown divided by 100.
 */
using UnityEngine;
using UnityEngine.UI;


public class UIPlayerInfo : MonoBehaviour
{
    [SerializeField]
	Button mHeadButton;

    [SerializeField]
	Image mHeadImage;

    [SerializeField]
    Text mNameText;//玩家的名称

    [SerializeField]
    Text mChipsText;//玩家的金币

    /// <summary>
    /// When this equals EUIId.UICoinUsdtPanel, every coin display on this panel is divided by 100.
    /// </summary>
    [SerializeField]
    int CurId;


    /// <summary>
    /// Does the same fill as Start. If the account info is null, nothing is changed.
    /// </summary>
    void Preload()
    {
        ClientProto.AccountBaseInfo accountBaseInfo = MonoSingleton<LoginManager>.GetInstance().GetAccountBaseInfo();

        if (accountBaseInfo != null)
        {
            string name = accountBaseInfo.name;
            mNameText.text = name;

            long coin = accountBaseInfo.coin; //玩家的金币

            if (CurId == (int)EUIId.UICoinUsdtPanel)
            {
                // Integer division truncates, so 12345 coins shows as 123.
                coin = coin / 100;//转换为美元
            }

            mChipsText.text = MoneyFormat.Format(coin);
           
            int headIndex = 0;
            var icon = accountBaseInfo.icon;

            // A null or empty icon uses head 0. Any other string must parse as an integer, or
            // int.Parse throws.
            if (icon == null || icon != null && icon.Length == 0)
            {
                headIndex = 0;
            }
            else
            {
                headIndex = int.Parse(icon);
            }

            
            // If no sprite is returned, the current head image stays.
            Sprite targetSprite = UIManager.GetHeadSprite(headIndex);

            if (targetSprite != null)
            {
                mHeadImage.sprite = targetSprite;
            }




        }
    }

    /// <summary>
    /// Handles UPDATE_ACCOUNT_HEAD and ignores both arguments. With no account info, head 0 is
    /// still applied, but the name is left as it is.
    /// </summary>
    void GetAccountProfileInfo(int unitId, object data)
    {
        int headIndex = 0;
        ClientProto.AccountBaseInfo myProfile = MonoSingleton<LoginManager>.GetInstance().GetAccountBaseInfo();

        if (myProfile != null)
        {
            string icon = myProfile.icon;

            if (icon == null || icon != null && icon.Length == 0)
            {
                headIndex = 0;
            }
            else
            {
                headIndex = int.Parse(icon);
            }
        }
        Sprite targetSprite = UIManager.GetHeadSprite(headIndex);
        // Unlike Start, this checks mHeadImage too, because OnDestroy sets it to null.
        if (targetSprite != null && mHeadImage != null)
        {
            mHeadImage.sprite = targetSprite;
        }


        if (myProfile != null)
        {
            mNameText.text = myProfile.name;
        }
    }

    void OnDisable()
    {
        // Listeners are removed only when the notifier already exists. They mirror the two added
        // in OnEnable.
        if (MonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate() != null)
        {
            MonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate().RemoveEventListener(EGlobalEvent.UPDATE_ACCOUNT_HEAD, GetAccountProfileInfo);
            MonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate().RemoveEventListener(EGlobalEvent.UPDATE_ACCOUNT_DATA, UpdatePlayerChips);
        }

        // Pairs with the AddListener in OnEnable, so each enable leaves exactly one click handler.
        mHeadButton.onClick.RemoveListener(OnHeadPortraitButtonHandler);
    }

    /// <summary>
    /// Does the same steps as GetAccountProfileInfo: sets the head from the icon index, and the
    /// name when account info exists.
    /// </summary>
    void GetNameAndHead(int unitId, object data)
    {
        int headIndex = 0;
        ClientProto.AccountBaseInfo myProfile = MonoSingleton<LoginManager>.GetInstance().GetAccountBaseInfo();

        if (myProfile != null)
        {
            string icon = myProfile.icon;

            if (icon == null || icon != null && icon.Length == 0)
            {
                headIndex = 0;
            }
            else
            {
                headIndex = int.Parse(icon);
            }
        }
        Sprite targetSprite = UIManager.GetHeadSprite(headIndex);
        if (targetSprite != null && mHeadImage != null)
        {
            mHeadImage.sprite = targetSprite;
        }


        if (myProfile != null)
        {
            mNameText.text = myProfile.name;
        }
    }

    /// <summary>
    /// Plays the click sound and opens the profile page. OnOpen is called only when the page object
    /// and its UIProfilePage component both exist.
    /// </summary>
    void OnHeadPortraitButtonHandler()
    {
        Debug.Log("弹出用户详情");
        MonoSingleton<SoundManager>.GetInstance().PlayEffect(ESound.Btn_Click);
        GameObject go = UIManager.OpenPage(UIManager.GetProfilePagePath(), false);
        if(go!=null)
        {
            UIProfilePage myProfilePage = go.GetComponent<UIProfilePage>();
            if(myProfilePage!=null)
            {
                myProfilePage.OnOpen();
            }
        }
    }

    /// <summary>
    /// Handles UPDATE_ACCOUNT_DATA. Only the coin text is refreshed, using the same divide-by-100
    /// rule for the USDT panel.
    /// </summary>
    void UpdatePlayerChips(int unitId, object data)
    {
        ClientProto.AccountBaseInfo myProfile = MonoSingleton<LoginManager>.GetInstance().GetAccountBaseInfo();

        if (myProfile != null)
        {
            long CoinNum = myProfile.coin;
            if (CurId == (int)EUIId.UICoinUsdtPanel)
            {
                CoinNum = CoinNum / 100;//转换为美元
            }

            mChipsText.text = MoneyFormat.Format(CoinNum);
        }
    }

    void OnDestroy()
    {
      
        // Clears the serialized references when the object is destroyed.
        mHeadButton = null;
        mHeadImage = null;
        mNameText = null;
        mChipsText = null;
    }

    // Use this for initialization
	void Start ()
	{
	    // Unity runs OnEnable before Start, so the event listeners are already in place when this
	    // first fill happens.
	    ClientProto.AccountBaseInfo accountBaseInfo = MonoSingleton<LoginManager>.GetInstance().GetAccountBaseInfo();

	    if (accountBaseInfo != null)
	    {
	        string name = accountBaseInfo.name;
	        mNameText.text = name;

	        long coin = accountBaseInfo.coin; //玩家的金币

	        if (CurId == (int) EUIId.UICoinUsdtPanel)
	        {
	            coin = coin/100; //转换为美元
	        }

	        mChipsText.text = MoneyFormat.Format(coin);

	        int headIndex = 0;
	        var icon = accountBaseInfo.icon;

	        if (icon == null || icon != null && icon.Length == 0)
	        {
	            headIndex = 0;
	        }
	        else
	        {
	            headIndex = int.Parse(icon);
	        }


	        Sprite targetSprite = UIManager.GetHeadSprite(headIndex);

	        if (targetSprite != null)
	        {
	            mHeadImage.sprite = targetSprite;
	        }
	    }
	}

    void OnEnable()
    {
       

        // Both handlers re-read LoginManager rather than using the event data.
        MonoSingleton<GlobalEventNotify>.GetInstance().AddEventListener(EGlobalEvent.UPDATE_ACCOUNT_HEAD, GetAccountProfileInfo);
        MonoSingleton<GlobalEventNotify>.GetInstance().AddEventListener(EGlobalEvent.UPDATE_ACCOUNT_DATA, UpdatePlayerChips);

        mHeadButton.onClick.AddListener(OnHeadPortraitButtonHandler);
    }

  
}
