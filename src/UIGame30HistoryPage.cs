/*
 * Shows one room's play history for game "30": it asks the server for the room's history, turns
 * the reply into a list sorted newest first, and shows up to ten entries as buttons on the left.
 * Clicking a button draws that entry's five cards, lifts and unshadows the winning cards, and
 * fills the player, type, bet, score, date and period texts. InitHistoryInfo or historyClickButton
 * sends the request and then registers recvHistoryListEvent for event 11; OnDestroy removes that
 * listener again. Button listeners are added in OnEnable and removed in OnDisable, and lastIndex
 * carries the highlighted button from one click to the next. Every frame the root is rescaled to
 * match the screen orientation.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Networking;
using UnityEngine.UI;

public class UIGame30HistoryPage : MonoBehaviour
{
    [SerializeField]
    private Button mCloseButton;
    [SerializeField]
    private Button[] mLeftButtonArray;
    [SerializeField]
    private Image[] mCardImage;
    /// <summary>
    /// Card sprites looked up by a value computed from each card code; index 52 is used for code
    /// 66.
    /// </summary>
    [SerializeField]
    private Sprite[] mCardAll;
    [SerializeField]
    private Text mPlayerNameText;
    [SerializeField]
    private Text mTypeText;
    [SerializeField]
    private Text mBetText;
    [SerializeField]
    private Text mScoreText;
    [SerializeField]
    private Text mDateText;
    [SerializeField]
    private Text mHistoryIdText;
    [SerializeField]
    private Text mPeriodeText;
    [SerializeField]
    private GameObject playInfo;
    [SerializeField]
    private GameObject playCard;

    /// <summary>
    /// Replaced on each reply and sorted so index 0 is the newest; button i shows entry i.
    /// </summary>
    private List<HistoryData> mHistoryList;
    /// <summary>
    /// Index of the button that is highlighted now, so the next selection can turn it off.
    /// </summary>
    private int lastIndex;

    /// <summary>
    /// Runs every frame from Update: a wider-than-tall screen scales Root to 1.2, and a portrait or
    /// square screen scales it to 2.
    /// </summary>
    void UpdateFormCanvasSize()
    {
        if (Screen.width > Screen.height)
        {
            transform.Find("Root").GetComponent<RectTransform>().localScale = new Vector3(1.2f, 1.2f, 1);
        }
        else
        {
            transform.Find("Root").GetComponent<RectTransform>().localScale = new Vector3(2, 2, 1);
        }
    }

    // 显示对应的卡牌图片
    private void showCardImage(HistoryData his,int buttonIndex,int lastCallIndex)
    {
        Debug.Log(mLeftButtonArray[buttonIndex].name+" 000000000000000000");
        // When the same button is picked again, the reset is skipped so it stays highlighted and
        // is not switched off.
        if (lastCallIndex != buttonIndex)
        {
            mLeftButtonArray[lastCallIndex].transform.Find("button_on").gameObject.SetActive(false);
            mLeftButtonArray[lastCallIndex].transform.Find("Text").GetComponent<Text>().color =
                new Color(0x00 / 255.0f, 0xCC / 255.0f, 0xff / 255.0f);
        }
        mLeftButtonArray[buttonIndex].transform.Find("button_on").gameObject.SetActive(true);
        mLeftButtonArray[buttonIndex].transform.Find("Text").GetComponent<Text>().color =
            new Color(0xff / 255.0f, 0xff / 255.0f, 0xff / 255.0f);
            
        lastIndex = buttonIndex;


        

        Debug.Log("his.Card.Length" + his.Card.Length);
        // Every card is first drawn shadowed and lowered to y = -10; the next loop lifts the
        // winning cards. mCardImage needs at least his.Card.Length entries.
        for (int loop0 = 0; loop0 < his.Card.Length; loop0++)
        {
            if(his.Card[loop0] == 66)
            {
                Debug.Log("是大王");
                mCardImage[loop0].sprite = mCardAll[52];
            }
            else
                mCardImage[loop0].sprite = mCardAll[(his.Card[loop0] / 16) * 13 + his.Card[loop0] % 16 - 1];
            
            mCardImage[loop0].transform.Find("Shadow").gameObject.SetActive(true);
            mCardImage[loop0].GetComponent<RectTransform>().anchoredPosition = 
                new Vector2(mCardImage[loop0].GetComponent<RectTransform>().anchoredPosition.x, -10);
        }

        for (int loop0 = 0; loop0 < his.WinCardList.Length; loop0++)
        {
            // Only the first five card slots are checked, so Card needs at least five entries. A
            // winning code matching several slots clears each of them.
            for (int loop1 = 0; loop1 < 5; loop1++)
            {
                if (his.WinCardList[loop0] == his.Card[loop1])
                {
                    mCardImage[loop1].transform.Find("Shadow").gameObject.SetActive(false);
                    mCardImage[loop1].GetComponent<RectTransform>().anchoredPosition =
                        new Vector2(mCardImage[loop1].GetComponent<RectTransform>().anchoredPosition.x, 0);
                }
            }

        }

        mPlayerNameText.text = his.playerName;

        // cardType values 6 through 12 map onto the seven names; any other value makes the index
        // fall outside the array and throw.
        mTypeText.text = ("Tipe: " + (cardType[his.cardType - 6]));
        mBetText.text = ("Bet: " + MoneyFormat.Format(his.Bet));

        mScoreText.text = ("Score: " + MoneyFormat.Format(his.score));
        mDateText.text = ("Date: " + his.startDate);
        mPeriodeText.text = ("P: " + his.periode);
        // Period 0 hides the period text.
        mPeriodeText.gameObject.SetActive(his.periode==0?false:true);

    }

    /// <summary>
    /// Undoes the same listeners that registeredListener adds, as OnDisable does.
    /// </summary>
    private void unregisterListener()
    {
        mCloseButton.onClick.RemoveListener(clickClose);
        for (int loop0 = 0; loop0 < mLeftButtonArray.Length; loop0++)
        {
            mLeftButtonArray[loop0].onClick.RemoveAllListeners();
        }
    }

    void Update()
    {
        // Runs every frame so the scale follows orientation changes without any event.
        UpdateFormCanvasSize();
    }
    void OnDestroy()
    {
        // Stops the global notifier from calling back into this component after it is destroyed.
        MonoSingleton<GlobalEventNotify>.GetInstance().RemoveEventListener
            (11, recvHistoryListEvent);
    }

    // 调取牌局记录
    public void InitHistoryInfo(int roomcode)
    {
        MonoSingleton<SoundManager>.GetInstance().PlayEffect(SoundType.FivePoker_CLICK);
        // Wraps a room-history query for roomcode as JSON in subMsg, then serializes the whole
        // message to JSON for LMNetManager.
        ClientProto.CS_CMD_SINGLG_GAME_GLOBAL_MSG msg = new ClientProto.CS_CMD_SINGLG_GAME_GLOBAL_MSG();
        msg.cmd = 302;
        msg.body = new ClientProto.CS_CMD_SINGLG_GAME_GLOBAL_MSG_body();
        msg.body.gameId = "30";
        msg.body.subMsgId = 15;
        msg.body.subMsg = JsonUtility.ToJson(new JokerPokerProto.CS_SUBS_QUERY_ROOM_HISTROY_DETAIL() { roomId = roomcode });

        string t1 = JsonUtility.ToJson(msg);
        LMNetManager.SendRequest(t1);

        // Removing before adding keeps exactly one registration of the handler, even when the page
        // is opened more than once.
        MonoSingleton<GlobalEventNotify>.GetInstance().RemoveEventListener
            (11, recvHistoryListEvent);
        MonoSingleton<GlobalEventNotify>.GetInstance().AddEventListener(11, recvHistoryListEvent);
    }

    // 设置历史记录的可视化
    private void setHistoryButton(int buttonCount){
        // Turns the first buttonCount buttons on and hides the rest.
        for(int loop0 = 0; loop0 < mLeftButtonArray.Length; loop0++){
            // Buttons at or past buttonCount are hidden, so entries left over from an earlier,
            // longer reply disappear.
            mLeftButtonArray[loop0].gameObject.SetActive(loop0 < buttonCount);
        }
    }

    /// <summary>
    /// Sends the same request as InitHistoryInfo; the reply is again handled by
    /// recvHistoryListEvent.
    /// </summary>
    public void historyClickButton(int roomcode)
    {
        MonoSingleton<SoundManager>.GetInstance().PlayEffect(SoundType.FivePoker_CLICK);
        ClientProto.CS_CMD_SINGLG_GAME_GLOBAL_MSG msg = new ClientProto.CS_CMD_SINGLG_GAME_GLOBAL_MSG();
        msg.cmd = 302;
        msg.body = new ClientProto.CS_CMD_SINGLG_GAME_GLOBAL_MSG_body();
        msg.body.gameId = "30";
        msg.body.subMsgId = 15;
        msg.body.subMsg = JsonUtility.ToJson(new JokerPokerProto.CS_SUBS_QUERY_ROOM_HISTROY_DETAIL() { roomId = roomcode });

        string t1 = JsonUtility.ToJson(msg);
        LMNetManager.SendRequest(t1);

        MonoSingleton<GlobalEventNotify>.GetInstance().RemoveEventListener
            (11, recvHistoryListEvent);
        MonoSingleton<GlobalEventNotify>.GetInstance().AddEventListener(11, recvHistoryListEvent);
    }
    /// <summary>
    /// index comes from the button's captured position, so it must be smaller than
    /// mHistoryList.Count, which only happens for buttons left active by the last reply.
    /// </summary>
    private void clickButton(int index){
        
        HistoryData his  = mHistoryList[index];
        showCardImage(his,index,lastIndex);
    }


    private void clickSubButton(int index){
        HistoryData his  = mHistoryList[index];
        showCardImage(his,index,lastIndex);
    }
    
    /// <summary>
    /// Indexed by cardType - 6, so the first entry is for cardType 6.
    /// </summary>
    private string[] cardType = new string[]{
        "FUL",
        "FUL",
        "4K",
        "STR",
        "5K",
        "ROYAL",
        "H ROYAL"
    };

    private void registeredListener()
    {
        mCloseButton.onClick.AddListener(clickClose);
        for (int loop0 = 0; loop0 < mLeftButtonArray.Length; loop0++)
        {
            // A copy for each pass, so every lambda keeps its own button index rather than the
            // loop's final value.
            int loop1 = loop0;
            mLeftButtonArray[loop0].onClick.AddListener(() =>
            {
                clickButton(loop1);
            });
        }
    }
    /// <summary>
    /// Registers the same listeners as registeredListener each time the page is enabled; OnDisable
    /// removes them so they do not pile up.
    /// </summary>
    private void OnEnable()
    {
        mCloseButton.onClick.AddListener(clickClose);
        for (int loop0 = 0; loop0 < mLeftButtonArray.Length; loop0++)
        {
            int loop1 = loop0;
            mLeftButtonArray[loop0].onClick.AddListener(() =>
            {
                clickButton(loop1);
            });
        }
    }

    private void OnDisable()
    {
        mCloseButton.onClick.RemoveListener(clickClose);
        for (int loop0 = 0; loop0 < mLeftButtonArray.Length; loop0++)
        {
            // RemoveAllListeners also drops any other handlers added to these buttons.
            mLeftButtonArray[loop0].onClick.RemoveAllListeners();
        }
    }

    /// <summary>
    /// Removes the reply handler without handling a reply.
    /// </summary>
    private void recvHistoryRequest()
    {
        MonoSingleton<GlobalEventNotify>.GetInstance().RemoveEventListener
            (11, recvHistoryListEvent);
    }

    private void recvHistoryListEvent(int resMsgCode, object resMsgContent)
    {
        // Closes the waiting page before any check, so it goes away even when the reply is empty.
        UIManager.ClosePage(UIManager.WaitTipsPage);

        JokerPokerProto.SC_SUBS_QUERY_ROOM_HISTROY_DETAIL resMsg
            = (JokerPokerProto.SC_SUBS_QUERY_ROOM_HISTROY_DETAIL)resMsgContent;

        // Cleared before the null check, so a null reply leaves an empty list and older entries
        // cannot be clicked.
        mHistoryList = new List<HistoryData>();


        if (resMsg == null)
        {
            Debug.LogError("empty history");
            return;
        }


        int roomCode = 0;
        // The info and card panels are shown only for a non-empty reply and are not hidden here
        // otherwise.
        if(resMsg.histroyList.Length > 0)
        {
            playInfo.SetActive(true);
            playCard.SetActive(true);
        }

        mHistoryIdText.text = "Room"+resMsg.roomId+" History";
        Debug.Log("当前我的历史记录为" + resMsg.histroyList.Length);
        // At most ten buttons are shown, matching the left-hand column; later entries are kept in
        // the list but get no button.
        setHistoryButton((resMsg.histroyList.Length > 10) ? 10 : resMsg.histroyList.Length);
        for (int loop0 = 0; loop0 < resMsg.histroyList.Length; loop0++)
        {
            JokerPokerProto.HistoryDetail hisDetail = resMsg.histroyList[loop0];
            roomCode = hisDetail.roomId;
            mHistoryList.Add(new HistoryData()
            {
                cardType = hisDetail.cardType,
                playerName = hisDetail.nickName,
                Bet = hisDetail.Bet,
                score = hisDetail.score,
                Card = hisDetail.cardList,
                WinCardList = hisDetail.WinCardList,
                periode = hisDetail.periode,
                timeStamp = hisDetail.timeStamp,
                startDate = new DateTime(1970, 1, 1).AddSeconds(hisDetail.timeStamp).AddHours(7).ToString("dd-MM-yyyy    HH:mm")
            });
            Debug.Log("当前按钮的类型为" + (cardType[hisDetail.cardType -6]).ToString());
        }


        // Larger timestamps sort first, so index 0 is the latest game and the one shown first.
        mHistoryList.Sort(delegate (HistoryData a, HistoryData b) {
            if (a.timeStamp > b.timeStamp)
                return -1;
            else
                return 1;
        });
        if (mHistoryList.Count > 0)
        {
            for (int loop0 = 0; loop0 < (mHistoryList.Count > 10 ? 10 : mHistoryList.Count); loop0++)
            {
                mLeftButtonArray[loop0].transform.Find("Text").GetComponent<Text>().text = cardType[mHistoryList[loop0].cardType - 6];
            }
            // Passing 0 as both indexes skips the un-highlight step and lights button 0 for the
            // newest entry.
            showCardImage(mHistoryList[0], 0, 0);
        }
    }

    /// <summary>
    /// Handles the same reply type as recvHistoryListEvent with the same steps, except that
    /// showHistoryButtons only turns buttons on.
    /// </summary>
    private void recvHistoryDetailEvent(int resMsgCode, object resMsgContent)
    {
        UIManager.ClosePage(UIManager.WaitTipsPage);

        JokerPokerProto.SC_SUBS_QUERY_ROOM_HISTROY_DETAIL detailMsg
            = (JokerPokerProto.SC_SUBS_QUERY_ROOM_HISTROY_DETAIL)resMsgContent;

        mHistoryList = new List<HistoryData>();

        if (detailMsg == null)
        {
            Debug.LogError("empty history");
            return;
        }

        int historyCount = detailMsg.histroyList.Length;
        if (historyCount > 0)
        {
            playInfo.SetActive(true);
            playCard.SetActive(true);
        }

        mHistoryIdText.text = "Room" + detailMsg.roomId + " History";
        Debug.Log("当前我的历史记录为" + historyCount);
        // Buttons past historyCount keep whatever visibility they had before.
        showHistoryButtons(Math.Min(historyCount, 10));
        foreach (JokerPokerProto.HistoryDetail detail in detailMsg.histroyList)
        {
            HistoryData data = new HistoryData();
            data.playerName = detail.nickName;
            data.cardType = detail.cardType;
            data.Bet = detail.Bet;
            data.score = detail.score;
            data.Card = detail.cardList;
            data.WinCardList = detail.WinCardList;
            data.periode = detail.periode;
            data.timeStamp = detail.timeStamp;
            data.startDate = new DateTime(1970, 1, 1).AddSeconds(detail.timeStamp).AddHours(7).ToString("dd-MM-yyyy    HH:mm");
            mHistoryList.Add(data);
            Debug.Log("当前按钮的类型为" + cardType[detail.cardType - 6]);
        }

        // compareByTime puts the newest entry at index 0.
        mHistoryList.Sort(compareByTime);

        int shownCount = Math.Min(mHistoryList.Count, 10);
        for (int index = 0; index < shownCount; index++)
        {
            Text buttonText = mLeftButtonArray[index].transform.Find("Text").GetComponent<Text>();
            buttonText.text = cardType[mHistoryList[index].cardType - 6];
        }
        if (shownCount > 0)
        {
            // Shows the newest entry only when at least one button got a label.
            showCardImage(mHistoryList[0], 0, 0);
        }
    }

    /// <summary>
    /// Unlike setHistoryButton, buttons at or past buttonCount are left untouched.
    /// </summary>
    private void showHistoryButtons(int buttonCount)
    {
        for (int index = 0; index < buttonCount; index++)
        {
            mLeftButtonArray[index].gameObject.SetActive(true);
        }
    }

    private static int compareByTime(HistoryData first, HistoryData second)
    {
        // Larger timestamp first; this comparer never returns 0.
        return first.timeStamp > second.timeStamp ? -1 : 1;
    }

    private void clickClose()
    {
        Debug.Log("退出页面");
        // Closes this page through UIManager; OnDisable then removes the button listeners.
        UIManager.ClosePage(UIManager.FivejokerRoomHistroyPage);
    }

    /// <summary>
    /// Closes the same page as clickClose.
    /// </summary>
    private void closePage()
    {
        Debug.Log("退出页面");
        UIManager.ClosePage(UIManager.FivejokerRoomHistroyPage);
    }

    /// <summary>
    /// One history entry built from a server detail. The card arrays are references to the reply's
    /// arrays, and startDate is already formatted for display.
    /// </summary>
    public struct HistoryData
    {
        public string playerName;
        public int cardType;
        public long Bet;
        public long score;
        public string startDate;
        public int periode;
        public int[] Card;
        public int[] WinCardList;
        public int timeStamp;
    };
    /// <summary>
    /// Same steps as showCardImage: moves the highlight, draws the cards, raises the winning ones
    /// and fills the texts.
    /// </summary>
    void cteateHsitoryCard(HistoryData his, int buttonIndex, int lastCallIndex)
    {
        Debug.Log(mLeftButtonArray[buttonIndex].name + " 000000000000000000");
        if (lastCallIndex != buttonIndex)
        {
            mLeftButtonArray[lastCallIndex].transform.Find("button_on").gameObject.SetActive(false);
            mLeftButtonArray[lastCallIndex].transform.Find("Text").GetComponent<Text>().color =
                new Color(0x00 / 255.0f, 0xCC / 255.0f, 0xff / 255.0f);
        }
        mLeftButtonArray[buttonIndex].transform.Find("button_on").gameObject.SetActive(true);
        mLeftButtonArray[buttonIndex].transform.Find("Text").GetComponent<Text>().color =
            new Color(0xff / 255.0f, 0xff / 255.0f, 0xff / 255.0f);

        lastIndex = buttonIndex;




        Debug.Log("his.Card.Length" + his.Card.Length);
        for (int loop0 = 0; loop0 < his.Card.Length; loop0++)
        {
            if (his.Card[loop0] == 66)
            {
                Debug.Log("是大王");
                mCardImage[loop0].sprite = mCardAll[52];
            }
            else
                mCardImage[loop0].sprite = mCardAll[(his.Card[loop0] / 16) * 13 + his.Card[loop0] % 16 - 1];

            mCardImage[loop0].transform.Find("Shadow").gameObject.SetActive(true);
            mCardImage[loop0].GetComponent<RectTransform>().anchoredPosition =
                new Vector2(mCardImage[loop0].GetComponent<RectTransform>().anchoredPosition.x, -10);
        }
        for (int loop0 = 0; loop0 < his.WinCardList.Length; loop0++)
        {
            for (int loop1 = 0; loop1 < 5; loop1++)
            {
                // Matching is done by card code, so a winning code that also appears elsewhere in
                // the hand raises every slot holding it.
                if (his.WinCardList[loop0] == his.Card[loop1])
                {
                    mCardImage[loop1].transform.Find("Shadow").gameObject.SetActive(false);
                    mCardImage[loop1].GetComponent<RectTransform>().anchoredPosition =
                        new Vector2(mCardImage[loop1].GetComponent<RectTransform>().anchoredPosition.x, 0);
                }
            }

        }

        mPlayerNameText.text = his.playerName;

        mTypeText.text = ("Tipe: " + (cardType[his.cardType - 6]));
        mBetText.text = ("Bet: " + MoneyFormat.Format(his.Bet));

        mScoreText.text = ("Score: " + MoneyFormat.Format(his.score));
        mDateText.text = ("Date: " + his.startDate);
        mPeriodeText.text = ("P: " + his.periode);
        // Hides the period text when the period is 0.
        mPeriodeText.gameObject.SetActive(his.periode == 0 ? false : true);

    }
}
