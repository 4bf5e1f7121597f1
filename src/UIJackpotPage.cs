/*
 * Shows jackpot winner lists for two games, Texas and Domino, each split into four win-type tabs
 * with a fixed set of result rows. Awake localizes the game button labels, subscribes to event 15
 * and wires the tab and game buttons. Picking a game marks its button, shows the wait circle,
 * records the choice in mENCurGame and requests the win list with "4" or "5". When the reply event
 * arrives, HandleQueryJackpotWinList stores it in mShowData, relabels the tabs for the current
 * game and fills the rows for tab 0. Tab clicks do nothing until a reply has been stored.
 */
using UnityEngine;
using UnityEngine.UI;
using ClientProto;
using UnityEngine.EventSystems;

public class UIJackpotPage : MonoBehaviour
{
    /// <summary>
    /// Added in Awake and removed in OnDestroy with the same handler, so both calls must use this
    /// id.
    /// </summary>
    private const int EVENT_QUERY_JACKPOT_WINLIST = 15;

    [SerializeField]
    private Button mBackButton;
    [SerializeField]
    private GameObject mWaitCircle;
    [SerializeField]
    private Transform[] mTapBar;
    [SerializeField]
    private Transform[] mContent;
    [SerializeField]
    private Button mTexasItemButton;
    [SerializeField]
    private Button mDuominoButton;
    // 点击条 颜色
    private Color mBarTextChooseColor = new Color(255f / 255, 255f / 255, 255f / 255, 255f / 255);
    // 点击条 颜色
    private Color mBarTextNotChooseColor = new Color(95f / 255, 142f / 255, 222f / 255, 255f / 255);
    //记录当前查看名人榜类型
    private enum GameNow
    {
        DEFAULT = 0,
        TEXAS,
        DOMINO
    }

    /// <summary>
    /// Starts as DEFAULT, which OnStartWinTypeStrs labels the same way as Texas.
    /// </summary>
    private GameNow mENCurGame;


    private string[] mWinTypeStrs;
    /// <summary>
    /// Null means no reply has arrived since the last reset. OnSelectBar uses this to ignore tab
    /// clicks.
    /// </summary>
    private ClientProto.SC_CMD_QUERY_JACKPOT_WINLIST mShowData; 

    void Awake()
    {
        mTexasItemButton.gameObject.transform.Find("Value").GetComponent<Text>().text = MonoSingleton<LocManager>.GetInstance().GetText(GameTexasPoker.KEY_TITLE);
        mDuominoButton.gameObject.transform.Find("Value").GetComponent<Text>().text =MonoSingleton<LocManager>.GetInstance().GetText(GameDomino.KEY_TITLE);

        MonoSingleton<GlobalEventNotify>.GetInstance().AddEventListener(EVENT_QUERY_JACKPOT_WINLIST, HandleQueryJackpotWinList); 

        mTapBar[0].GetComponent<Button>().onClick.AddListener(OnRoyalFlushClick);
        mTapBar[1].GetComponent<Button>().onClick.AddListener(OnStraightFlushClick);
        mTapBar[2].GetComponent<Button>().onClick.AddListener(OnFourKindClick);
        mTapBar[3].GetComponent<Button>().onClick.AddListener(OnFullHouseClick); 
        mTexasItemButton.onClick.AddListener(OnTexasButtonClicked);
        mDuominoButton.onClick.AddListener(OnDominoButtonClicked);
        // mENCurGame is still DEFAULT here, so the tabs get the Texas labels.
        OnStartWinTypeStrs();
        OnUpdateWinType();
        OnMarkSelect(mTexasItemButton.gameObject);
    }


    // Use this for initialization
    void Start()
    {


    }

    void OnDestroy()
    {
        // Unity runs OnDisable before OnDestroy, so the back listener has already been removed
        // when this is cleared.
        mBackButton = null;
        MonoSingleton<GlobalEventNotify>.GetInstance().RemoveEventListener(EVENT_QUERY_JACKPOT_WINLIST, HandleQueryJackpotWinList); 
    }

    public void ShowTexasPage()
    {
        // Resets to the waiting state before marking Texas and sending the request.
        initUI();
        OnMarkSelect(mTexasItemButton.gameObject);
        mENCurGame = GameNow.TEXAS;
        LobbyManager.GetInstance().RequestQueryJackpotWinList("4");
    }

    private void initUI()
    {
		Debug.LogError("initUI");
        // Clearing the data first means the next call only highlights tab 0. Its rows stay hidden
        // until the reply arrives.
        mShowData = null; 
        OnSelectBar(0,true);
        for (int i = 0; i < mContent.Length; ++i )
        {
            mContent[i].gameObject.SetActive(false);
        }
        mWaitCircle.gameObject.SetActive(true);
    }

    private void OnStartWinTypeStrs()
    {
        mWinTypeStrs = new string[4];

        switch (mENCurGame)
        {
            case GameNow.TEXAS:
                {
                    mWinTypeStrs[0] = MonoSingleton<LocManager>.GetInstance().GetText(GameTexasPoker.KEY_GAME4_CARDTYPE_ROYAL_FLUSH);
                    mWinTypeStrs[1] = MonoSingleton<LocManager>.GetInstance().GetText(GameTexasPoker.KEY_GAME4_CARDTYPE_STRAIGHT_FLUSH);
                    mWinTypeStrs[2] = MonoSingleton<LocManager>.GetInstance().GetText(GameTexasPoker.KEY_GAME4_CARDTYPE_4KIND);
                    mWinTypeStrs[3] = MonoSingleton<LocManager>.GetInstance().GetText(GameTexasPoker.KEY_GAME4_CARDTYPE_FULL_HOUSE);
                }
                break;
            case GameNow.DOMINO:
                {
                    mWinTypeStrs[0] = MonoSingleton<LocManager>.GetInstance().GetText(GameDomino.KEY_GAME5_WIN_TYPE_SIX_GOD);
                    mWinTypeStrs[1] = MonoSingleton<LocManager>.GetInstance().GetText(GameDomino.KEY_GAME5_WIN_TYPE_TWIN_SERIES);
                    mWinTypeStrs[2] = MonoSingleton<LocManager>.GetInstance().GetText(GameDomino.KEY_GAME5_WIN_TYPE_BIG_SERIES);
                    mWinTypeStrs[3] = MonoSingleton<LocManager>.GetInstance().GetText(GameDomino.KEY_GAME5_WIN_TYPE_SMALL_SERIES);
                }
                break;
            default:
                {
                    mWinTypeStrs[0] = MonoSingleton<LocManager>.GetInstance().GetText(GameTexasPoker.KEY_GAME4_CARDTYPE_ROYAL_FLUSH);
                    mWinTypeStrs[1] = MonoSingleton<LocManager>.GetInstance().GetText(GameTexasPoker.KEY_GAME4_CARDTYPE_STRAIGHT_FLUSH);
                    mWinTypeStrs[2] = MonoSingleton<LocManager>.GetInstance().GetText(GameTexasPoker.KEY_GAME4_CARDTYPE_4KIND);
                    mWinTypeStrs[3] = MonoSingleton<LocManager>.GetInstance().GetText(GameTexasPoker.KEY_GAME4_CARDTYPE_FULL_HOUSE);
                }
                break;
        }
    }

    private void OnUpdateWinType()
    {
        for(int i = 0; i < mTapBar.Length; ++i)
        {
            mTapBar[i].Find("Text").GetComponent<Text>().text = mWinTypeStrs[i];
        }
    }

    private void OnSelectBar(int aiBarIdx,bool abNoCheckData = false)
    {
        Debug.LogError("SelectBar："+aiBarIdx+":"+ mShowData);
        // Without data, a tab click changes neither the highlight nor the rows, unless the caller
        // passes abNoCheckData.
        if (!abNoCheckData && mShowData == null)
            return;
        Transform tFrameGo;
        for (int i = 0; i < mTapBar.Length; ++i)
        {
            tFrameGo = mTapBar[i];
            if (i == aiBarIdx)
            {
                tFrameGo.Find("Image").gameObject.SetActive(true);
                tFrameGo.Find("Text").GetComponent<Text>().color = mBarTextChooseColor;
            }
            else
            {
                tFrameGo.Find("Image").gameObject.SetActive(false);
                tFrameGo.Find("Text").GetComponent<Text>().color = mBarTextNotChooseColor;
            }
        }
        if (mShowData != null)
        {
            int iCount = 0;
            ClientProto.JackPotGroup tGroup = null;
            if (mShowData.body != null && mShowData.body.jackpotGroupList != null)
            {
                for (int i = 0; i < mShowData.body.jackpotGroupList.Length; ++i)
                {
                    // Tab index i maps to jackPotType i + 1, so tab 0 shows type 1. If several
                    // groups match, the last one wins.
                    if (mShowData.body.jackpotGroupList[i].jackPotType == aiBarIdx + 1)
                    {
                        tGroup = mShowData.body.jackpotGroupList[i];
                        iCount = (mShowData.body.jackpotGroupList[i].itemList == null ? 0 : mShowData.body.jackpotGroupList[i].itemList.Length);
                    }
                }
            }
            int iShowIdx = 0;
            string strPrize = mWinTypeStrs[aiBarIdx];
            if (tGroup != null)
            {
                // itemList is read as a ring buffer in which nextSaveIndex is the next slot to
                // write, so the newest entry sits one before it. A value of 0 wraps to the last
                // item.
                iShowIdx = tGroup.nextSaveIndex - 1;
                if (iShowIdx < 0)
                {
                    iShowIdx = iCount - 1;
                }
            }
            for (int i = 0; i < mContent.Length; ++i)
            {
                // iCount stays 0 when no group matched, so tGroup is never read while null.
                if (iCount > i)
                {
                    ClientProto.JackPotItem tItem = tGroup.itemList[iShowIdx];
                    mContent[i].Find("date").GetComponent<Text>().text = tItem.date;
                    mContent[i].Find("name").GetComponent<Text>().text = tItem.name;
                    mContent[i].Find("prize").GetComponent<Text>().text = strPrize;
                    mContent[i].Find("win").GetComponent<Text>().text = tItem.win.ToString();
                    mContent[i].Find("roomId").GetComponent<Text>().text =  tItem.roomId.ToString();
                    mContent[i].gameObject.SetActive(true);
                    // Rows run from newest to oldest, wrapping at the start. For example, with 5
                    // items and nextSaveIndex 2, the rows show items 1, 0, 4, 3, 2.
                    iShowIdx--;
                    if (iShowIdx < 0)
                        iShowIdx = iCount - 1;
                }
                else
                {
                    mContent[i].gameObject.SetActive(false);
                }
            
            }
        }
    }

    private void OnBackClicked()
    {
        Debug.Log("关闭 Jackpot");
        SoundManager.GetInstance().PlayEffect(Effect_EID.EID_BUTTON_CLOSE);
        // Switches the state machine back to the home state before closing this page.
        StateMachineManager.ChangeState("CStateHome");
        UIManager.ClosePage(UIManager.JackpotPage);
    }

    private void OnRoyalFlushClick()
    {
        OnSelectBar(0);
    }

    private void OnStraightFlushClick()
    {
        OnSelectBar(1);
    }

    private void OnFourKindClick()
    {
        OnSelectBar(2);
    }

    private void OnFullHouseClick()
    {
        OnSelectBar(3); 
    }



    private void OnTexasButtonClicked()
    {
        OnTexasInit(mTexasItemButton.gameObject);
    }


    /// <summary>
    /// mShowData is not cleared here, so the previous list still answers tab clicks until the new
    /// reply replaces it.
    /// </summary>
    private void OnTexasInit(GameObject syp)
    {
        SoundManager.GetInstance().PlayEffect(Effect_EID.EID_BUTTON_CLICK);
        OnMarkSelect(syp);
        mWaitCircle.gameObject.SetActive(true);
        mENCurGame = GameNow.TEXAS;
        LobbyManager.GetInstance().RequestQueryJackpotWinList("4");
    }

    private void OnDominoInit(GameObject syp)
    {
        SoundManager.GetInstance().PlayEffect(Effect_EID.EID_BUTTON_CLICK);
        OnMarkSelect(syp);
        mWaitCircle.gameObject.SetActive(true);
        mENCurGame = GameNow.DOMINO;
        // "5" is the Domino request argument; the Texas paths send "4".
        LobbyManager.GetInstance().RequestQueryJackpotWinList("5");
    }

    /// <summary>
    /// Pairs with OnDisable, so re-enabling the page does not add a second back listener.
    /// </summary>
    void OnEnable()
    {
        mBackButton.onClick.AddListener(OnBackClicked);
    }

    void OnDominoButtonClicked()
    {
        OnDominoInit(mDuominoButton.gameObject);
    }

    void OnDisable()
    {
        mBackButton.onClick.RemoveListener(OnBackClicked);
    }

    public void HandleQueryJackpotWinList(int id, object data)
    {
		Debug.LogError("HandleQueryJackpotWinList");
        // data must be a JackpotWinListEvent, otherwise the cast throws before the wait circle is
        // hidden.
        mShowData = ((JackpotWinListEvent)data).message;
        mWaitCircle.gameObject.SetActive(false);
        // Labels follow mENCurGame as it is when the reply arrives, which is the most recently
        // chosen game.
        OnStartWinTypeStrs();
        OnUpdateWinType();
        // Always returns to the first tab after a reply. The data is now set, so the rows get
        // filled.
        OnSelectBar(0);
    }

    /// <summary>
    /// Any object other than the Texas button, including null, marks the Domino button.
    /// </summary>
    void OnMarkSelect(GameObject a)
    {
        if (a == mTexasItemButton.gameObject)
        {
            mTexasItemButton.transform.Find("Mark").gameObject.SetActive(true);
            mDuominoButton.transform.Find("Mark").gameObject.SetActive(false);
        }else
        {
            mTexasItemButton.transform.Find("Mark").gameObject.SetActive(false);
            mDuominoButton.transform.Find("Mark").gameObject.SetActive(true);
        }
    }
}
