/*
 * Shows a player's recent game records in two parallel layouts kept in step: a landscape one
 * (unsuffixed fields) and a portrait one (fields ending in S). openHistoryPage hides the panes,
 * registers for event 11, shows a wait page and sends a JSON history query. onGetQueryGameHistory
 * then stores the returned JSON records in reverse order, fills the list rows and shows the first
 * record in both layouts. Clicking a row re-parses its stored record and redraws both layouts'
 * seats, hand and scores. Update rescales the portrait root every frame according to screen
 * orientation.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Game14;

public class UIGame14HistoryPage : MonoBehaviour
{

    [SerializeField]
    private GameObject mLeftRoot;
    [SerializeField]
    private GameObject mRightRoot;
    [SerializeField]
    private UIGame14Player[] mGame14PlayerArray;
    [SerializeField]
    private HistoryMy cardManager;
    [SerializeField]
    private Button btnClose;
    [SerializeField]
    private Text roomNum;
    [SerializeField]
    private Text gameStakes;
    [SerializeField]
    private Text pGameNum;
    [SerializeField]
    private UIGame14HistoryPageItem[] mHistoryPageItemArray;
    [SerializeField]
    private GameObject mLeftRootS;
    [SerializeField]
    private GameObject mRightRootS;
    [SerializeField]
    private UIGame14Player[] mGame14PlayerArrayS;
    [SerializeField]
    private HistoryMy cardManagerS;
    [SerializeField]
    private Button btnCloseS;
    [SerializeField]
    private Text roomNumS;
    [SerializeField]
    private Text gameStakesS;
    [SerializeField]
    private Text pGameNumS;
    [SerializeField]
    private UIGame14HistoryPageItem[] mHistoryPageItemArrayS;

    [SerializeField]
    private GameObject horizontalRoot;
    [SerializeField]
    private GameObject verticalRoot;
    /// <summary>
    /// Raw JSON of each game record in display order; the refresh methods parse an entry again each
    /// time it is shown, and an index past its end throws.
    /// </summary>
    private List<string> mHistoryList = new List<string>();

    //横屏
    void HistoryRefreshDataHorizontal(int index)
    {
        // Highlights only the row at index; onClickHistoryRecordButton has already done the same,
        // so this mainly matters for the initial call with 0.
        for (int i = 0; i < mHistoryPageItemArray.Length; ++i)
        {
            if (i != index)
            {
                mHistoryPageItemArray[i].deSelect();
            }
            else
            {
                mHistoryPageItemArray[i].select();
            }
        }

        // Parses the stored JSON record; roomId, uniqueId and blind are shown as plain ToString
        // text.
        Big2Proto.GameHistory gameHistory = JsonUtility.FromJson<Big2Proto.GameHistory>(mHistoryList[index]);
        roomNum.text = gameHistory.roomId.ToString();
        pGameNum.text = gameHistory.uniqueId.ToString();
        gameStakes.text = gameHistory.blind.ToString();

        int curTurnPosition = 0;
        Debug.Log("我的座位是++++++++++++++++++++++++++" + gameHistory.chair);
        // A non-negative chair puts the viewer's own seat at slot 0: that player view is hidden,
        // the hand display takes its place, and the rotation starts from that chair. Otherwise
        // slot 0 stays visible and slots map to chairs 0 to 3.
        if (gameHistory.chair >= 0)
        {
            mGame14PlayerArray[0].gameObject.SetActive(false);
            cardManager.gameObject.SetActive(true);
            curTurnPosition = gameHistory.chair;
        }
        else
        {
            mGame14PlayerArray[0].gameObject.SetActive(true);
            cardManager.gameObject.SetActive(false);
        }

        for (int i = 0; i < 4; ++i)
        {
            mGame14PlayerArray[i].mCurPosition = curTurnPosition;
            mGame14PlayerArray[i].setPosition(curTurnPosition);
            // Pre-increments, then wraps 4 back to 0, so with chair 2 the slots get positions 2,
            // 3, 0, 1.
            curTurnPosition = ++curTurnPosition > 3 ? 0 : curTurnPosition;
        }


        Big2Proto.hisMemberInfo[] array = gameHistory.memList;
        // Backgrounds are hidden on all four slots when the record has a chair, and shown on all
        // four when it doesn't.
        for (int i = 0; i < 4; ++i)
        {
            if (gameHistory.chair >= 0)
            {
                mGame14PlayerArray[i].showBackGround(false);
            }
            else
            {
                mGame14PlayerArray[i].showBackGround(true);
            }
        }

        for (int i = 0; i < array.Length; ++i)
        {
            // The member sitting in the record's chair goes to the hand display; every other
            // member is routed to the slot whose mCurPosition matches its iChairId. When chair is
            // negative, no member with a non-negative iChairId matches here.
            if (gameHistory.chair == array[i].iChairId)
            {
                //设置自己牌
                cardManager.Initialize(gameHistory.chair, gameHistory.handLeftCard, array[i].winJetton, array[i].totalJetton, array[i].name, array[i].icon);
            }
            else
            {
                for (int j = 0; j < 4; ++j)
                {
                    if (mGame14PlayerArray[j].mCurPosition == array[i].iChairId)
                    {
                        Debug.Log("进入其他人的数据显示");
                        //设置其他人的牌
                        mGame14PlayerArray[j].showCardCount(array[i].cardCount);
                        mGame14PlayerArray[j].showHisJetton(array[i].winJetton, array[i].totalJetton, array[i].name, array[i].icon);
                    }
                }

            }
        }
    }

    void Update()
    {
        // On portrait screens (width not greater than height) the portrait root is scaled to 1.2;
        // the landscape root is never rescaled.
        if (Screen.width > Screen.height)
        {
            verticalRoot.transform.localScale = new Vector3(1f, 1f, 1f);
        }
        else
        {
            verticalRoot.transform.localScale = new Vector3(1.2f, 1.2f, 1f);
        }
    }

    public void openHistoryPage()
    {
        // Both layouts stay hidden until a non-empty response arrives.
        mLeftRoot.SetActive(false);
        mRightRoot.SetActive(false);

        mLeftRootS.SetActive(false);
        mRightRootS.SetActive(false);

        // Removing before adding keeps a single handler registered when the page is opened more
        // than once.
        MonoSingleton<GlobalEventNotify>.GetInstance().RemoveEventListener(11, onGetQueryGameHistory);
        MonoSingleton<GlobalEventNotify>.GetInstance().AddEventListener(11, onGetQueryGameHistory);

        // Closed again in onGetQueryGameHistory once the reply arrives.
        UIManager.OpenPage(UIManager.WaitTipsPage);

        ClientProto.CS_CMD_QUERY_GAMEHISTORY _CS_CMD_QUERY_GAMEHISTORY = new ClientProto.CS_CMD_QUERY_GAMEHISTORY();
        _CS_CMD_QUERY_GAMEHISTORY.cmd = 49;
        _CS_CMD_QUERY_GAMEHISTORY.gameid = "14";
        LMNetManager.SendRequest(JsonUtility.ToJson(_CS_CMD_QUERY_GAMEHISTORY), false);
        print("history page send to server: " + Time.realtimeSinceStartup);
    }

    // Use this for initialization
    void Start()
    {

    }



    void onClickBtnClose()
    {
        MonoSingleton<SoundManager>.GetInstance().PlayEffect(MonoSingleton<LocManager>.GetInstance().GetSoundName(BigTwoSoundId.BigTwo_Close));
        UIManager.ClosePage(UIManager.Game14HistoryPage);
    }

    /// <summary>
    /// Reply handler for event 11; argv is cast directly to the query response type, so any other
    /// payload type throws InvalidCastException.
    /// </summary>
    void onGetQueryGameHistory(int eventId, object argv)
    {
        print("history page get from server time : " + Time.realtimeSinceStartup);
        UIManager.ClosePage(UIManager.WaitTipsPage);
        List<string> list = ((ClientProto.SC_CMD_QUERY_GAMEHISTORY)argv).lst;
        mHistoryList.Clear();

        // The server list is stored back to front, so its last entry becomes row 0. A null list is
        // treated like an empty one.
        if (list != null)
        {
            //反序显示数据
            for (int i = list.Count - 1; i >= 0; --i)
            {
                mHistoryList.Add(list[i]);
            }
        }

        // With no records, the wait page is closed but neither layout is shown. Records beyond the
        // number of item rows are kept but get no row.
        if (mHistoryList.Count > 0)
        {
            for (int i = 0; i < mHistoryPageItemArray.Length; ++i)
            {
                if (i < mHistoryList.Count)
                {
                    mHistoryPageItemArray[i].gameObject.SetActive(true);
                    mHistoryPageItemArray[i].initialize(mHistoryList[i]);

                    // The portrait row array is indexed with the landscape loop counter, so it
                    // must be at least as long as mHistoryPageItemArray.
                    mHistoryPageItemArrayS[i].gameObject.SetActive(true);
                    mHistoryPageItemArrayS[i].initialize(mHistoryList[i]);
                }
                else
                {
                    mHistoryPageItemArray[i].gameObject.SetActive(false);
                    mHistoryPageItemArrayS[i].gameObject.SetActive(false);
                }
            }

            // Both layouts start on the first stored record.
            HistoryRefreshDataHorizontal(0);
            historyRefreshDataVertical(0);

            mLeftRoot.SetActive(true);
            mRightRoot.SetActive(true);

            mLeftRootS.SetActive(true);
            mRightRootS.SetActive(true);

            gameObject.SetActive(true);
        }
        print("history page open over time : " + Time.realtimeSinceStartup);
    }


    private void OnEnable()
    {
        btnClose.onClick.AddListener(onClickBtnClose);
        btnCloseS.onClick.AddListener(onClickBtnClose);
        for (int i = 0; i < mHistoryPageItemArray.Length; ++i)
        {
            // Copied on each iteration so each lambda captures its own row index rather than the
            // shared loop variable.
            int index = i;
            //横屏
            mHistoryPageItemArray[i].gameObject.GetComponent<Button>().onClick.AddListener(() => onClickHistoryRecordButton(mHistoryPageItemArray[index].gameObject));
            //竖屏
            mHistoryPageItemArrayS[i].gameObject.GetComponent<Button>().onClick.AddListener(() => onClickHistoryRecordButton(mHistoryPageItemArrayS[index].gameObject));
        }
    }

    private void OnDestroy()
    {
        // Removal only runs when the notifier already exists, so destroying the page does not
        // create one.
        if (GlobalEventNotify.GetInstanceWithoutCreate() != null)
        {
            MonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate().RemoveEventListener(11, onGetQueryGameHistory);
        }
    }

    private void onClickHistoryRecordButton(GameObject button)
    {
        MonoSingleton<SoundManager>.GetInstance().PlayEffect(MonoSingleton<LocManager>.GetInstance().GetSoundName(DominoSoundId.DOMINO_CLICK));
        // The clicked row is identified by its GameObject name, which must be the row's integer
        // index; a non-numeric name makes int.Parse throw FormatException.
        int index = int.Parse(button.name);
        for (int i = 0; i < mHistoryPageItemArray.Length; ++i)
        {
            mHistoryPageItemArray[i].deSelect();
            mHistoryPageItemArrayS[i].deSelect();
        }

        mHistoryPageItemArray[index].select();
        mHistoryPageItemArrayS[index].select();

        HistoryRefreshDataHorizontal(index);
        historyRefreshDataVertical(index);
    }

    /// <summary>
    /// Portrait counterpart of HistoryRefreshDataHorizontal, doing the same steps on the S-suffixed
    /// fields.
    /// </summary>
    void historyRefreshDataVertical(int index)
    {
        for (int i = 0; i < mHistoryPageItemArrayS.Length; ++i)
        {
            if (i != index)
            {
                mHistoryPageItemArrayS[i].deSelect();
            }
            else
            {
                mHistoryPageItemArrayS[i].select();
            }
        }

        Big2Proto.GameHistory gameHistory = JsonUtility.FromJson<Big2Proto.GameHistory>(mHistoryList[index]);
        roomNumS.text = gameHistory.roomId.ToString();
        pGameNumS.text = gameHistory.uniqueId.ToString();
        gameStakesS.text = gameHistory.blind.ToString();

        int curTurnPosition = 0;
        Debug.Log("我的座位是++++++++++++++++++++++++++" + gameHistory.chair);
        if (gameHistory.chair >= 0)
        {
            mGame14PlayerArrayS[0].gameObject.SetActive(false);
            cardManagerS.gameObject.SetActive(true);
            curTurnPosition = gameHistory.chair;
        }
        else
        {
            mGame14PlayerArrayS[0].gameObject.SetActive(true);
            cardManagerS.gameObject.SetActive(false);
        }

        for (int i = 0; i < 4; ++i)
        {
            mGame14PlayerArrayS[i].mCurPosition = curTurnPosition;
            mGame14PlayerArrayS[i].setPosition(curTurnPosition);
            curTurnPosition = ++curTurnPosition > 3 ? 0 : curTurnPosition;
        }


        Big2Proto.hisMemberInfo[] array = gameHistory.memList;
        for (int i = 0; i < 4; ++i)
        {
            if (gameHistory.chair >= 0)
            {
                mGame14PlayerArrayS[i].showBackGround(false);
            }
            else
            {
                mGame14PlayerArrayS[i].showBackGround(true);
            }
        }

        for (int i = 0; i < array.Length; ++i)
        {
            if (gameHistory.chair == array[i].iChairId)
            {
                //设置自己牌
                cardManagerS.Initialize(gameHistory.chair, gameHistory.handLeftCard, array[i].winJetton, array[i].totalJetton, array[i].name, array[i].icon);
            }
            else
            {
                for (int j = 0; j < 4; ++j)
                {
                    if (mGame14PlayerArrayS[j].mCurPosition == array[i].iChairId)
                    {
                        Debug.Log("进入其他人的数据显示");
                        //设置其他人的牌
                        mGame14PlayerArrayS[j].showCardCount(array[i].cardCount);
                        mGame14PlayerArrayS[j].showHisJetton(array[i].winJetton, array[i].totalJetton, array[i].name, array[i].icon);
                    }
                }

            }
        }
    }
}
