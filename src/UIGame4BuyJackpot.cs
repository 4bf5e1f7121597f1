/*
 * Drives a three-option jackpot-purchase panel for game "4": it shows three server-supplied
 * amounts, sends a purchase request when one is clicked, and marks the confirmed amount once the
 * server replies. UpdateUIInfo must run before any click or reply, because the click handlers and
 * the reply matching both read the amounts it stores. OnEnable and OnDisable attach and detach the
 * three button handlers and the event-9 reply listener as a pair. A reply updates this panel, and
 * also an optional linked panel, then shows a tip message. Which option is selected is kept only
 * in the check images, button sprites and text colours.
 */
using UnityEngine;
using UnityEngine.UI;
using TexaspokerProto;
using HallProto;
using ClientProto;

public class UIGame4BuyJackpot : MonoBehaviour
{
    [SerializeField]
    private Button m500Button;
    [SerializeField]
    private Button m1000Button;
    [SerializeField]
    private Button m2000Button;

    [SerializeField]
    private Image m500CheckImg;
    [SerializeField]
    private Image m1000CheckImg;
    [SerializeField]
    private Image m2000CheckImg;

    [SerializeField]
    private Text m500Text;
    [SerializeField]
    private Text m1000Text;
    [SerializeField]
    private Text m2000Text;

    [SerializeField]
    private Sprite mSelectedSprite;
    [SerializeField]
    private Sprite mUnSelectedSprite;

    /// <summary>
    /// A second panel that receives the same server result through its BuyJackpotResult; its own
    /// highlight only lines up if its stored amounts equal this panel's.
    /// </summary>
    [SerializeField]
    private UIGame4BuyJackpot mSyncAnotherBuyScript;

    /// <summary>
    /// These amounts stay 0 until UpdateUIInfo runs, and BuyJackpotResult matches replies against
    /// them in the order 1, 2, 3.
    /// </summary>
    private int mBuyJackpotMoney1;
    private int mBuyJackpotMoney2;
    private int mBuyJackpotMoney3;

    private Color mUnChooseColor = new Color(1, 1, 1, 1);
    /// <summary>
    /// Highlight colour for the chosen amount's text: green 214/255 ≈ 0.84 and blue 25/255 ≈ 0.10
    /// with full red give a yellow tint.
    /// </summary>
    private Color mChooseColor = new Color(1, 214.0f/255, 25.0f/255, 1);

    /// <summary>
    /// Resets all three options to unselected; it leaves the stored amounts and the buttons' active
    /// state unchanged.
    /// </summary>
    public void Init()
    {
        m500Button.GetComponent<Image>().sprite = mUnSelectedSprite;
        m1000Button.GetComponent<Image>().sprite = mUnSelectedSprite;
        m2000Button.GetComponent<Image>().sprite = mUnSelectedSprite;
        m500CheckImg.gameObject.SetActive(false);
        m1000CheckImg.gameObject.SetActive(false);
        m2000CheckImg.gameObject.SetActive(false);
        m500Text.color = mUnChooseColor;
        m1000Text.color = mUnChooseColor;
        m2000Text.color = mUnChooseColor;
    }

    public void UpdateUIInfo(int slx, int sly, int slz)
    {
        mBuyJackpotMoney1 = slx;
        mBuyJackpotMoney2 = sly;
        mBuyJackpotMoney3 = slz;

        m500Text.text = MoneyFormat.Format(slx);
        m1000Text.text = MoneyFormat.Format(sly);
        m2000Text.text = MoneyFormat.Format(slz);

        // A non-positive amount hides its button. Nothing in this class reactivates it, so a later
        // call with a positive amount still leaves that button hidden.
        if (slx <= 0)
        {
            m500Button.gameObject.SetActive(false);
        }

        if (sly <= 0)
        {
            m1000Button.gameObject.SetActive(false);
        }

        if (slz <= 0)
        {
            m2000Button.gameObject.SetActive(false);
        }
    }

    public void BuyJackpotResult(int result)
    {
        // A result of 0 or less clears every mark. A positive result that matches none of the
        // amounts changes nothing, so the previous selection stays. If two amounts are equal, the
        // first match wins.
        if (result <= 0)
        {
            m500CheckImg.gameObject.SetActive(false);
            m1000CheckImg.gameObject.SetActive(false);
            m2000CheckImg.gameObject.SetActive(false);
        }

        else if (result == mBuyJackpotMoney1)
        {
            m500CheckImg.gameObject.SetActive(true);
            m1000CheckImg.gameObject.SetActive(false);
            m2000CheckImg.gameObject.SetActive(false);
        }
        else if (result == mBuyJackpotMoney2)
        {
            m500CheckImg.gameObject.SetActive(false);
            m1000CheckImg.gameObject.SetActive(true);
            m2000CheckImg.gameObject.SetActive(false);
        }
        else if (result == mBuyJackpotMoney3)
        {
            m500CheckImg.gameObject.SetActive(false);
            m1000CheckImg.gameObject.SetActive(false);
            m2000CheckImg.gameObject.SetActive(true);
        }



        // This repeats the same branching for sprites and text colours, so the check image, sprite
        // and colour of each option stay in agreement.
        if (result <= 0)
        {
            m500Button.GetComponent<Image>().sprite = mUnSelectedSprite;
            m1000Button.GetComponent<Image>().sprite = mUnSelectedSprite;
            m2000Button.GetComponent<Image>().sprite = mUnSelectedSprite;
            m500Text.color = mUnChooseColor;
            m1000Text.color = mUnChooseColor;
            m2000Text.color = mUnChooseColor;
        }
        else if (result == mBuyJackpotMoney1)
        {
            m500Button.GetComponent<Image>().sprite = mSelectedSprite;
            m1000Button.GetComponent<Image>().sprite = mUnSelectedSprite;
            m2000Button.GetComponent<Image>().sprite = mUnSelectedSprite;
            m500Text.color = mChooseColor;
            m1000Text.color = mUnChooseColor;
            m2000Text.color = mUnChooseColor;
        }
        else if (result == mBuyJackpotMoney2)
        {
            m500Button.GetComponent<Image>().sprite = mUnSelectedSprite;
            m1000Button.GetComponent<Image>().sprite = mSelectedSprite;
            m2000Button.GetComponent<Image>().sprite = mUnSelectedSprite;
            m500Text.color = mUnChooseColor;
            m1000Text.color = mChooseColor;
            m2000Text.color = mUnChooseColor;
        }
        else if (result == mBuyJackpotMoney3)
        {
            m500Button.GetComponent<Image>().sprite = mUnSelectedSprite;
            m1000Button.GetComponent<Image>().sprite = mUnSelectedSprite;
            m2000Button.GetComponent<Image>().sprite = mSelectedSprite;
            m500Text.color = mUnChooseColor;
            m1000Text.color = mUnChooseColor;
            m2000Text.color = mChooseColor;
        }
    }

    /// <summary>
    /// Receives event 9, registered in OnEnable, and keeps only game "4" subcommand 6, the same
    /// pair BuyAdditionalJackpot sends. The message body's privatedata is JSON, parsed into
    /// SC_SUBS_BUY_JACKPOT.
    /// </summary>
    private void OnBuyJackpot(int id, object data)
    {
        GameEvent evt = data as GameEvent;
        if (evt != null && evt.gameid == "4" && evt.subcmd == 6)
        {
            string msg = string.Empty;
            SC_CMD_GAME_MESSAGE kSC_CMD_GAME_MESSAGE = evt.Parse<SC_CMD_GAME_MESSAGE>();
            SC_SUBS_BUY_JACKPOT kSC_SUBS_BUY_JACKPOT = JsonUtility.FromJson<SC_SUBS_BUY_JACKPOT>(kSC_CMD_GAME_MESSAGE.body.privatedata);
            if (kSC_SUBS_BUY_JACKPOT.result)
            {

                // A success carrying 0 uses its own tip text, and the call below then receives 0,
                // which clears all marks on both panels.
                if (kSC_SUBS_BUY_JACKPOT.jackpotVal == 0)
                {
                    msg = MonoSingleton<LocManager>.GetInstance().GetText(LanguageId.KEY_GAME4_BUY_JACKPOT_TIPS_4);
                }
                else
                {
                    msg = string.Format(MonoSingleton<LocManager>.GetInstance().GetText(LanguageId.KEY_GAME4_BUY_JACKPOT_TIPS_1), kSC_SUBS_BUY_JACKPOT.jackpotVal);
                }

                BuyJackpotResult(kSC_SUBS_BUY_JACKPOT.jackpotVal);
                if (mSyncAnotherBuyScript != null)
                {
                    mSyncAnotherBuyScript.BuyJackpotResult(kSC_SUBS_BUY_JACKPOT.jackpotVal);
                }
            }
            else
            {
                // On failure no marks change; only a tip formatted with the returned value is
                // shown.
                msg = string.Format(MonoSingleton<LocManager>.GetInstance().GetText(LanguageId.KEY_GAME4_BUY_JACKPOT_TIPS_2), kSC_SUBS_BUY_JACKPOT.jackpotVal);
            }

            showInfo(msg);
        }
    }

    private void Start()
    {

    }

    /// <summary>
    /// The same delegate instances are removed in OnDisable, so repeated enable and disable cycles
    /// do not stack handlers.
    /// </summary>
    void OnEnable()
    {

        MonoSingleton<GlobalEventNotify>.GetInstance().AddEventListener(9, OnBuyJackpot);
        m500Button.onClick.AddListener(OnBuyJackpot1Click);
        m1000Button.onClick.AddListener(OnBuyJackpot2Click);
        m2000Button.onClick.AddListener(OnBuyJackpot3Click);
    }

    void OnDisable()
    {
        MonoSingleton<GlobalEventNotify>.GetInstance().RemoveEventListener(9, OnBuyJackpot);
        m500Button.onClick.RemoveListener(OnBuyJackpot1Click);
        m1000Button.onClick.RemoveListener(OnBuyJackpot2Click);
        m2000Button.onClick.RemoveListener(OnBuyJackpot3Click);
    }

    /// <summary>
    /// Drops the buttons, texts and sprites; the check images and the linked panel reference are
    /// left as they are.
    /// </summary>
    void OnDestroy()
    {
        m500Button = null;
        m1000Button = null;
        m2000Button = null;

        m500Text = null;
        m1000Text = null;
        m2000Text = null;

        mSelectedSprite = null;
        mUnSelectedSprite = null;
    }

    /// <summary>
    /// If the tips page or its UITipsPage component is missing, the message is dropped without
    /// notice; 1f is passed unchanged to OpenTipsPage.
    /// </summary>
    private void showInfo(string msg)
    {
        GameObject go = UIManager.OpenPage(UIManager.GetTipsPagePath());
        if (go != null)
        {
            UITipsPage tipPage = go.GetComponent<UITipsPage>();
            if (tipPage != null)
            {
                tipPage.OpenTipsPage(msg, 1f);
            }
        }
    }

    private void OnBuyJackpot1Click()
    {
        MonoSingleton<SoundManager>.GetInstance().PlayEffect(SoundType.SE_CLICK);

        // With no account info, the click only plays the sound.
        AccountBaseInfo accountInfo = MonoSingleton<LoginManager>.GetInstance().GetAccountBaseInfo();
        if (accountInfo != null)
        {
            long coin = accountInfo.coin;
            // Low coins block the request only when this option is not already checked. For
            // example, with 300 coins and an amount of 500, an unchecked option shows the tip, but
            // a checked one still sends the request.
            if (coin < mBuyJackpotMoney1 && !m500CheckImg.gameObject.activeSelf)
            {
                showInfo(MonoSingleton<LocManager>.GetInstance().GetText(LanguageId.KEY_GAME4_BUY_JACKPOT_TIPS_0));
            }
            else
            {
                BuyAdditionalJackpot(mBuyJackpotMoney1);
            }
        }
    }

    private void OnBuyJackpot2Click()
    {
        MonoSingleton<SoundManager>.GetInstance().PlayEffect(SoundType.SE_CLICK);

        AccountBaseInfo accountInfo = MonoSingleton<LoginManager>.GetInstance().GetAccountBaseInfo();
        if (accountInfo != null)
        {
            long coin = accountInfo.coin;
            // Same rule as the first option, using the second amount and its check image.
            if (coin < mBuyJackpotMoney2 && !m1000CheckImg.gameObject.activeSelf)
            {
                showInfo(MonoSingleton<LocManager>.GetInstance().GetText(LanguageId.KEY_GAME4_BUY_JACKPOT_TIPS_0));
            }
            else
            {
                BuyAdditionalJackpot(mBuyJackpotMoney2);
            }
        }
    }

    private void OnBuyJackpot3Click()
    {
        MonoSingleton<SoundManager>.GetInstance().PlayEffect(SoundType.SE_CLICK);

        AccountBaseInfo accountInfo = MonoSingleton<LoginManager>.GetInstance().GetAccountBaseInfo();
        if (accountInfo != null)
        {
            long coin = accountInfo.coin;
            // Same rule as the first option, using the third amount and its check image.
            if (coin < mBuyJackpotMoney3 && !m2000CheckImg.gameObject.activeSelf)
            {
                showInfo(MonoSingleton<LocManager>.GetInstance().GetText(LanguageId.KEY_GAME4_BUY_JACKPOT_TIPS_0));
            }
            else
            {
                BuyAdditionalJackpot(mBuyJackpotMoney3);
            }
        }
    }

    /// <summary>
    /// Serialises the chosen amount and sends it as game "4", subcommand 6. The panel is not
    /// changed here; the marks move only when OnBuyJackpot handles the reply.
    /// </summary>
    private void BuyAdditionalJackpot(int slb)
    {
        CS_SUBS_BUY_JACKPOT kCS_SUBS_BUY_JACKPOT = new CS_SUBS_BUY_JACKPOT();
        kCS_SUBS_BUY_JACKPOT.jackpotVal = slb;
        string json = JsonUtility.ToJson(kCS_SUBS_BUY_JACKPOT);
        UIManager.SendGameMessage(enMSGID.CMD_GAME_MESSAGE, "4", 6, json);
    }
}
