/*
 * Drives the table screen of a banker card room whose game messages are sent with game id "11".
 * MyStart registers handlers on GlobalEventNotify and calls ResetView. ResetView reads the
 * room-entry body from LobbyManager, decodes its private room JSON, fills the labels and seats,
 * and replays the reported game status. Server pushes then arrive through Subscribe, which checks
 * each logic sequence number before sending it to a per-command handler. The handlers share
 * myChair, isPlay, bandarId, tablePeople, betPeople and the index countdown, which Update counts
 * down each frame. Button clicks send game messages, and the matching replies update the button
 * looks.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using System.Collections.Generic;

/// <summary>
/// Awake stores the latest awakened instance in _instance, and GetInstance hands it out.
/// GetInstance returns null until an Awake has run.
/// </summary>
public class UIGame11Root : MonoBehaviour
{

    /// <summary>
    /// The _v labels and buttons mirror their counterparts and are always written with the same
    /// values. For the peek panel, CuoPai or CuoPai_v is picked from the z rotation of renRoom,
    /// below or at least 45 degrees.
    /// </summary>
    [SerializeField] private Text roomNum;                   // 房间号
    [SerializeField] private Text minStakes;                 // 最小筹码限制
    [SerializeField] private Text maxStakes;                 // 最大筹码限制
    [SerializeField] private Text roomNum_v;                 // 房间号
    [SerializeField] private Text minStakes_v;                 // 最小筹码限制
    [SerializeField] private Text maxStakes_v;                 // 最大筹码限制
    [SerializeField] private Text pGameNum;                 // 游戏编号
    [SerializeField] private Text myStakes;                  // 我的筹码
    [SerializeField] private Button renRoom;                 // 退出游戏
    [SerializeField] private Button rules;                   // 玩法说明
    [SerializeField] private Button history;                 // 历史记录
    [SerializeField] private Button history_v;                 // 历史记录
    [SerializeField] private Button standUp;                 // 站起
    [SerializeField] private Button sameGame;                // 同局
    /// <summary>
    /// Indexed 0 to 3 by SetHistory, one sprite per BandarWinShort value.
    /// </summary>
    [SerializeField] private Sprite[] hisRecord;             // 历史记录
    /// <summary>
    /// Digit sprites for the betting countdown, indexed by index % 10 for the ones digit and index
    /// / 10 for the tens digit.
    /// </summary>
    [SerializeField] private Sprite[] times;                 // 倒计时算时
    /// <summary>
    /// Seat views. SetPlayerView copies this array into curTableS, and many loops address seats 0
    /// to 5 directly, so it needs at least six entries.
    /// </summary>
    [SerializeField] private UIGame11Player[] tab9;          // 桌子上各座位的卡牌等信息
    [SerializeField] private Sprite[] Tips;
    [SerializeField] private GameObject timePg;
    /// <summary>
    /// Three button looks used by the button helpers: index 0 with a disabled button, and index 1
    /// or 2 on an enabled one, each paired with its own text color.
    /// </summary>
    [SerializeField] private Sprite[] btnDelay;    //加载的图片
    [SerializeField] private GameObject contentHis;
    [SerializeField] private GameObject contentHis_v;
    [SerializeField] private GameObject ImgWin;  //赢得界面
    [SerializeField] private GameObject TipsImg;
    [SerializeField] private GameObject tipsPage;  //提示框
    [SerializeField] private GameObject TipsTime;
    [SerializeField] private GameObject CuoPai;    //检牌界面
    [SerializeField] private GameObject CuoPai_v;    //检牌界面
    [SerializeField] private GameObject mask;    //显示牌的时候上面的遮罩UI
    /// <summary>
    /// Digit sprites for the dealing countdown in Djcount. A single digit indexes the array
    /// directly, so it needs at least ten entries.
    /// </summary>
    [SerializeField] private Sprite[] CD; //发牌倒计时秒数
    /// <summary>
    /// Used by CountTime instead of times once index is 3 or less.
    /// </summary>
    [SerializeField] public Sprite[] redTimeCD;    //精牌红色倒计时
    [SerializeField] private Image TimeCD;  //发牌倒计时显示
    [SerializeField] private Button ShowCard;    //偷看按钮
    [SerializeField] private Sprite[] See;
    /// <summary>
    /// Card faces in four runs of 13, looked up by GetSprite.
    /// </summary>
    [SerializeField] private Sprite[] poker;
    [SerializeField] private UIBandarLiveStream m_LiveStream;   //直播流的请求
    [SerializeField]
    public GameObject mHistoryObj;
    [SerializeField]
    private UIGameWhirlManager mWhirlMgScp;
    [SerializeField] private Button SHSwitch;
    ////////////////////////////////////////////////////////////////////////////
    private int mLogicSeq;
    private bool isShu;
    private UIGame11Player[] curTableS; //最终选择的桌子
    /// <summary>
    /// Seconds left on whichever countdown is running. CountTime and Djcount both decrement it, and
    /// each resets it to 9 once it drops below zero.
    /// </summary>
    public int index = 9;
    /// <summary>
    /// Seat index of the local player, or -1 when not seated.
    /// </summary>
    private int myChair = -1;      // 我的座位号
    /// <summary>
    /// Toggled by the ShowCard button. When it is false, the peek panel is not opened for the local
    /// seat.
    /// </summary>
    private bool cardDis = true;
    private bool gameStar;
    private float time;
    /// <summary>
    /// Written through SetBtnIsShow and the sit/stand handlers. Update reads it to decide what
    /// Escape does.
    /// </summary>
    private bool isSite;    // 是不是在坐位子上
    private bool isPlay;    // 当前桌子是不是自己点击跟了bander游戏
    /// <summary>
    /// Set to true by ShowTableNumber when two or more seats hold coins and one of them reaches
    /// banderBuy. IsBanderSend returns false once it is set.
    /// </summary>
    private bool roomPlya = false;
    /// <summary>
    /// Indexes of occupied seats. ResultOK adds to it without duplicates, UpdataSit removes from
    /// it, and ShowTablePlayers rebuilds it.
    /// </summary>
    private List<int> tablePeople = new List<int>();
    /// <summary>
    /// Seats whose bet has already been shown this round. SubscribeStopBet reads it to choose the
    /// animation flag, then clears it.
    /// </summary>
    private List<int> betPeople = new List<int>();
    private long tableMoney;  //放到桌子上的钱
    private bool sameGameBet;
    private bool breakRoom;
    private int minCoin;
    private int maxCoin;
    private int banderBuy;
    private int roomId1;
    private int bandarId = -1;
    /// <summary>
    /// Local player's three cards, saved in ShowCuoPai so that TanSuo can redraw them.
    /// </summary>
    private int[] myNum = new int[3];
    private int curMaxTable;
    private bool tipsCD = false;
    private bool btnState = false;
    private BandarGameState gameState;
    /// <summary>
    /// Scratch list that SendSelfPai fills with one seat's three cards and clears after each seat.
    /// </summary>
    private List<int> twoCard = new List<int>();
    private static UIGame11Root _instance;
    private float timeCD;
    ////////////////////////////////////////////////////////////////////////////

    public static UIGame11Root GetInstance()
    {
        // Returns the instance stored by Awake.
        return _instance;
    }

    public int GetLogicSeq()
    {
        return mLogicSeq;
    }

    /// <summary>
    /// Every seat first gets its wait mask, so seats missing from playerLocation stay masked.
    /// Occupied chairs then show or hide both masks according to isPlaying, addressed by charId
    /// rather than by array position.
    /// </summary>
    private void ShowTable(SAKONGProto.ChairStatus[] playerLocation = null)
    {
        for (int i = 0; i < curTableS.Length; i++)
        {
            //先把桌子上自己的那个牌给隐藏掉
            curTableS[i].ShowWaitGreyMask(true);
        }
        Debug.Log("当前座位的玩家个数" + playerLocation.Length);
        for (int i = 0; i < playerLocation.Length; i++)
        {
            if (playerLocation[i].bIsSet)
            {
                if (playerLocation[i].isPlaying)
                {
                    curTableS[playerLocation[i].charId].ShowWaitGreyMask(false);
                    curTableS[playerLocation[i].charId].SetGreyMask(false);
                }
                else
                {
                    curTableS[playerLocation[i].charId].ShowWaitGreyMask(true);
                    curTableS[playerLocation[i].charId].SetGreyMask(true);
                }
            }
        }

    }

    /// <summary>
    /// 房间类型转化字符串
    /// </summary>
    /// <param name="roomType"></param>
    /// <returns></returns>
    private string ChangeToType(RoomType roomType)
    {
        // Types not listed in the switch return the empty string.
        string roomTypeStr = string.Empty;
        switch (roomType)
        {
            case RoomType.enRoomType_Smallest:
                roomTypeStr = MonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_ROOMLIST_TAP_SAMLLEST);
                break;
            case RoomType.enRoomType_Small:
                roomTypeStr = MonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_ROOMLIST_TAP_SAMLL);
                break;
            case RoomType.enRoomType_Medium:
                roomTypeStr = MonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_ROOMLIST_TAP_MEDIUM);
                break;
            case RoomType.enRoomType_Large:
                roomTypeStr = MonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_ROOMLIST_TAP_LARGE);
                break;
            case RoomType.enRoomType_VIP:
                roomTypeStr = MonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_ROOMLIST_TAP_VIP);
                break;
        }
        return roomTypeStr;
    }

    // 玩家请求离开房间回调
    private void SubscribeWillLobby(SAKONGProto.SC_SUBS_WILL_LOBBY willLoby)
    {
        // Replies for other seats are ignored. Only the local seat closes the NetTipsPage that
        // BackLobbyEventHandleBackRoomEvent opened and restyles renRoom. A positive reply also
        // dims the stand-up button and shows the leave tip.
        if (willLoby.iCharId == myChair)
        {
            UIManager.ClosePage(UIManager.NetTipsPage);
            if (willLoby.willLobby)
            {
                renRoom.gameObject.GetComponent<Image>().sprite = btnDelay[2];
                renRoom.transform.Find("Text").GetComponent<Text>().color = new Color(0.165f, 0.165f, 0.165f, 1);
                TipsShow(MonoSingleton<LocManager>.GetInstance().GetText(LanguageId.KEY_GAME8BDDADU_BTHTIPS_LOBBY));
                StandUpBtnIsShow(false);

            }
            else
            {
                renRoom.gameObject.GetComponent<Image>().sprite = btnDelay[1];
                renRoom.transform.Find("Text").GetComponent<Text>().color = new Color(0.651f, 0.651f, 0.651f, 1);

            }


        }

    }

    /// <summary>
    /// Does nothing when tipsPage is not assigned. The text goes to the UIGameBDPrompt component on
    /// tipsPage.
    /// </summary>
    public void TipsShow(string text)
    {
        if (tipsPage != null)
        {
            tipsPage.GetComponent<GameBD.UIGameBDPrompt>().ShowText(text, 2);
        }

    }


    /// <summary>
    /// 获得桌子上的牌
    /// </summary>
    /// <param name="cardId"></param>
    /// <returns></returns>
    public Sprite GetSprite(int cardId)
    {
        // Each run of 13 ids maps to 13 consecutive sprites, and gaps such as 14–16 fall through
        // to the error log and null. For example, id 20 gives number 4 and poker[16], and id 40
        // gives number 8 and poker[33].
        int number = 0;
        if (cardId >= 1 && cardId <= 13)
        {
            number = cardId;
            return poker[number - 1];
        }
        else if (cardId >= 17 && cardId <= 29)
        {
            number = cardId - 16;
            return poker[number + 12];
        }
        else if (cardId >= 33 && cardId <= 45)
        {
            number = cardId - 32;
            return poker[number + 12 + 13];
        }
        else if (cardId >= 49 && cardId <= 61)
        {
            number = cardId - 48;
            return poker[number + 12 + 13 + 13];
        }
        Debug.LogError("服务器发送下来的数字为++++++++++++++++++++ " + cardId);
        return null;

    }




    /// <summary>
    /// 游戏状态
    /// </summary>
    private void SubscribeGameStatus(SAKONGProto.SC_SUBS_GAME_STATUS status, bool shengyushijian)
    {
        // History and chair data are read before the switch, so status.lastResult must be present
        // for every status value, not only the result states.
        BandarWinShort[] allHistory = status.shortHistory;
        SetHistory(allHistory);
        SAKONGProto.ChairStatus[] playerLocation = status.chairStatusList;
        SAKONGProto.CmpPlayer[] cmpResult = status.lastResult.AllPlayerCmpRes;
        switch (status.gameStatus)
        {
            // 断线重连显示将要下发卡牌状态
            case 4:
                // Reconnecting while cards are already out: every seat gets its three cards and
                // its first two cards moved, and then the elapsed time decides what happens next.
                ShowTable(playerLocation);
                ShowPlayerCoin(playerLocation, status);

                for (int i = 0; i < curTableS.Length; i++)
                {
                    curTableS[i].GameBeginRunning();
                }
                for (int i = 0; i < curTableS.Length; i++)
                {
                    for (int j = 0; j < 3; j++)
                    {
                        curTableS[i].PacketCardShow(playerLocation[i].cardList[j]);
                    }
                    curTableS[i].PlayPointBanderCardMove(0);
                    curTableS[i].PlayPointBanderCardMove(1);

                }
                //牌检之后显示第三张牌
                if ((status.curOpAllSce - status.curOpRemainSec) >= 16)
                {
                    for (int i = 0; i < 6; i++)
                    {

                        curTableS[i].ShowSieveNumber(playerLocation[i].cardList);
                        curTableS[i].PlayPointBanderCardMove(2);
                    }
                }

                //检牌状态断线重连
                else if ((status.curOpAllSce - status.curOpRemainSec) < 8)
                {
                    //只有自己可以看牌
                    if (myChair != -1 && isPlay == true && cardDis == true)
                    {
                        // The peek panel is only opened for a seated, playing local player with
                        // peeking enabled, in the orientation that matches renRoom's rotation.
                        if (renRoom.transform.rotation.eulerAngles.z < 45)
                        {
                            CuoPai.SetActive(true);
                        }
                        else if (renRoom.transform.rotation.eulerAngles.z >= 45)
                        {
                            CuoPai_v.SetActive(true);
                        }

                        mask.SetActive(true);
                    }

                    // The remaining peek seconds are passed as the wait before the panel closes and the
                    // reveal starts.
                    StartCoroutine(ShowPlayerPKCardTime(cmpResult, 8f - (status.curOpAllSce - (float)status.curOpRemainSec)));
                }
                else
                {
                    //显示所有玩家的牌
                    StartCoroutine(ShowPlayerPKCardTime(cmpResult, 0));
                }
                break;

            // 展示牌结果
            case 5:

                // Result state: seats get all three cards placed and moved before the masks and
                // coins are redrawn. Then any open peek panel and its mask are closed.
                for (int i = 0; i < curTableS.Length; i++)
                {
                    curTableS[i].GameBeginRunning();
                    for (int j = 0; j < 3; j++)
                    {
                        curTableS[i].PacketCardShow(playerLocation[i].cardList[j]);
                        curTableS[i].PlayPointBanderCardMove(j);
                    }
                }
                ShowTable(playerLocation);
                ShowPlayerCoin(playerLocation, status, true);
                CuoPai.SetActive(false);
                CuoPai_v.SetActive(false);
                mask.SetActive(false);
                Debug.Log("进入结算状态 让每个玩家都和Bander 比较大小");

                // Each result is drawn on the seat given by its CharId, as a win when winJetton is
                // positive and otherwise as a loss.
                if (status.lastResult.AllPlayerCmpRes.Length > 0)
                {
                    for (int i = 0; i < cmpResult.Length; i++)
                    {
                        if (cmpResult[i].winJetton > 0)
                        {
                            Debug.Log("当前 赢家筹码为" + cmpResult[i].feeJetton);
                            Debug.Log("当前 赢家筹码为" + cmpResult[i].bet);
                            curTableS[cmpResult[i].CharId].YingAndShu(true, cmpResult[i].winJetton, 0,
                                cmpResult[i].totalJetton, cmpResult[i].bet);
                        }
                        else
                        {
                            Debug.Log("当前输家筹码为" + cmpResult[i].feeJetton);
                            Debug.Log("当前输家筹码为" + cmpResult[i].bet);
                            curTableS[cmpResult[i].CharId].YingAndShu(false, 0, cmpResult[i].winJetton,
                                cmpResult[i].totalJetton, cmpResult[i].bet);
                        }
                        curTableS[i].ShowSieveNumber(playerLocation[i].cardList);
                    }
                }
                // Leftover result UI is cleared 5.5 seconds later by BackLobby.
                StartCoroutine(BackLobby(5.5f));
                break;

            // 等待第一个人下注
            case 0:
                Debug.Log("等待下注界面");
                ShowTable(playerLocation);
                break;

            // 正在开始下注
            case 1:
                Debug.Log("进入下注阶段===========");
                // The remaining time is divided by 1000, so 7500 gives a 7-second countdown that
                // CountTime then runs because gameStar is set.
                index = status.curOpRemainSec / 1000;
                Debug.Log("当前剩余时间为" + index);
                gameStar = true;
                timePg.SetActive(true);
                bandarId = status.button;
                // Bet chips are only offered when the local player is seated, has not bet yet and
                // is not the banker seat.
                if (myChair > -1 && playerLocation[myChair].bet == 0 && myChair != bandarId)
                {
                    curTableS[myChair].CyclesStakesChip(minCoin, maxCoin, playerLocation[myChair].jetton, index);
                }
                ShowTable(playerLocation);
                ShowPlayerCoin(playerLocation, status);
                break;

            // 筛子
            case 2:

                // In both the dice and the dealing state, seats are redrawn and GameBeginRunning
                // runs on each seat, but no cards are shown.
                ShowTable(playerLocation);
                ShowPlayerCoin(playerLocation, status);
                Debug.Log("进入筛子转动页面");
                timePg.SetActive(false);
                for (int i = 0; i < curTableS.Length; i++)
                {
                    curTableS[i].GameBeginRunning();
                }
                break;

            // 正在发牌
            case 3:
                for (int i = 0; i < curTableS.Length; i++)
                {
                    curTableS[i].GameBeginRunning();
                }
                ShowTable(playerLocation);
                ShowPlayerCoin(playerLocation, status);
                Debug.Log("显示各个卡片的转动结果==========");
                break;
        }
    }

    // 玩家请求起身回调
    private void SubscribeWillStandUp(SAKONGProto.SC_SUBS_WILL_STANDUP willStandup)
    {
        // Mirrors SubscribeWillLobby for the stand-up button. On a positive reply, renRoom is
        // restyled through ReturnBtnIsShow(false).
        if (willStandup.iCharId == myChair)
        {
            UIManager.ClosePage(UIManager.NetTipsPage);
            if (willStandup.willStandUp)
            {
                standUp.transform.GetComponent<Image>().sprite = btnDelay[2];
                standUp.transform.Find("Text").GetComponent<Text>().color = new Color(0.165f, 0.165f, 0.165f, 1);
                TipsShow(MonoSingleton<LocManager>.GetInstance().GetText(LanguageId.KEY_GAME8BDDADU_BTHTIPS_STANDUP));
                ReturnBtnIsShow(false);

            }
            else
            {
                standUp.transform.GetComponent<Image>().sprite = btnDelay[1];
                standUp.transform.Find("Text").GetComponent<Text>().color = new Color(0.651f, 0.651f, 0.651f, 1);

            }
        }

    }

    // 登录成功回调
    private void LoginEventHandle(int id, object param)
    {
        // Every login event rebuilds the whole view from the current room-entry body.
        ResetView();
    }

    private void Awake()
    {
        _instance = this;
    }

    // 站起
    private void StandUpEventHandle()
    {
        // Sends sub-command 5 with a zero bet body. Subscribe routes cmdId 5 to
        // SubscribeWillStandUp, which closes the NetTipsPage opened here.
        MonoSingleton<SoundManager>.GetInstance().PlayEffect(MonoSingleton<LocManager>.GetInstance().GetSoundName(BanderSKSoundId.BANDERSK_UICLICK));
        SAKONGProto.CS_SUBS_SEND_BET sendBet = new SAKONGProto.CS_SUBS_SEND_BET();
        sendBet.betCount = 0;
        string data = JsonUtility.ToJson(sendBet);
        UIManager.OpenPage(UIManager.NetTipsPage, false);
        UIManager.SendGameMessage(enMSGID.CMD_GAME_MESSAGE, "11", 5, data);

    }

    /// <summary>
    /// Leave request: it restores the room type on GameManager from the entry body, marks
    /// breakRoom, and sends sub-command 4. Subscribe routes the cmdId 4 reply to
    /// SubscribeWillLobby.
    /// </summary>
    private void BackLobbyEventHandleBackRoomEvent()
    {
        MonoSingleton<SoundManager>.GetInstance().PlayEffect(MonoSingleton<LocManager>.GetInstance().GetSoundName(BanderSKSoundId.BANDERSK_UICLICK));
        Debug.LogError("BackLobbyEventHandleBackRoomEvent");
        MonoSingleton<SoundManager>.GetInstance().PlayEffect(SoundType.BUTTON_BACK_LOBBY_SOUND);
        StopCoroutine("BackLobby");
        ClientProto.SC_CMD_ROOM_ENTER_body enterBodyInfo = MonoSingleton<LobbyManager>.GetInstance().GetEnterRoomBody();
        if (enterBodyInfo != null)
        {
            MonoSingleton<GameManager>.GetInstance().SetRoomType(enterBodyInfo.roomInfo.roomtype);
        }
        breakRoom = true;
        MonoSingleton<SoundManager>.GetInstance().PlayEffect(SoundType.TIPS_BACK_LOBBY_OPERATE_SUCCEED_SOUND);
        SAKONGProto.CS_SUBS_SEND_BET sendBet = new SAKONGProto.CS_SUBS_SEND_BET();
        sendBet.betCount = 0;
        string data = JsonUtility.ToJson(sendBet);
        UIManager.OpenPage(UIManager.NetTipsPage, false);
        UIManager.SendGameMessage(enMSGID.CMD_GAME_MESSAGE, "11", 4, data);
    }


    // 同局点击
    private void SameGameEventHandle()
    {
        // Sends sub-command 3. The cmdId 3 reply goes to SubscribeWillSameGame, which sets
        // sameGameBet.
        MonoSingleton<SoundManager>.GetInstance().PlayEffect(MonoSingleton<LocManager>.GetInstance().GetSoundName(BanderSKSoundId.BANDERSK_UICLICK));
        SAKONGProto.CS_SUBS_SEND_BET sendBet = new SAKONGProto.CS_SUBS_SEND_BET();
        sendBet.betCount = 0;
        string data = JsonUtility.ToJson(sendBet);
        UIManager.OpenPage(UIManager.NetTipsPage, false);
        UIManager.SendGameMessage(enMSGID.CMD_GAME_MESSAGE, "11", 3, data);

    }


    /// <summary>
    /// Opens the history object and calls Open on its UIGame8History component.
    /// </summary>
    private void OpenHistory()
    {
        Debug.LogError("ClickOpenHistory:" + Time.realtimeSinceStartup);
        MonoSingleton<SoundManager>.GetInstance().PlayEffect(MonoSingleton<LocManager>.GetInstance().GetSoundName(BanderSKSoundId.BANDERSK_UICLICK));
        mHistoryObj.SetActive(true);
        mHistoryObj.GetComponent<UIGame8History>().Open();
    }

    // 玩法说明
    private void ClickRule()
    {
        // Opens the rules page from the Bandar bundle.
        MonoSingleton<SoundManager>.GetInstance().PlayEffect(MonoSingleton<LocManager>.GetInstance().GetSoundName(BanderSKSoundId.BANDERSK_UICLICK));
        UIManager.OpenBundlePage(UIManager.SaKongRules, SharedKeys.BandarBundle);
    }


    // 发牌动画
    private IEnumerator SendSelfPai(int[] card)
    {
        // Reveals seats 0 to 5 one per second, seat i taking cards at i*3, i*3+1 and i*3+2. The
        // card array therefore needs at least 18 entries.
        twoCard.Clear();
        for (int i = 0; i < 6; i++)
        {
            twoCard.Add(card[i * 3]);
            twoCard.Add(card[i * 3 + 1]);
            twoCard.Add(card[i * 3 + 2]);
            curTableS[i].ShowSieveNumber(twoCard.ToArray());
            yield return new WaitForSeconds(1f);
            twoCard.Clear();
        }
    }

    // 搓牌界面
    private IEnumerator ShowCuoPai(int[] card)
    {
        // After a 0.5 second delay, every seat moves its second card. The local seat's third card,
        // at myChair*3+2, goes to both peek panels; for myChair 2 that is card[8], and cards 6 to
        // 8 are kept in myNum.
        yield return new WaitForSeconds(0.5f);
        for (int i = 0; i < 6; i++)
        {
            Debug.Log("当前我的座位号为" + myChair + "出现偷看界面当前座位总数为" + card.Length);
            curTableS[i].PlayPointBanderCardMove(1);
            if (myChair != -1 && isPlay && cardDis)
            {
                TipsTime.SetActive(true);
                CuoPai.transform.Find("Canvas/CuoPaiShowPuKe").GetComponent<PuKeCuoManager>().SetCard(card[myChair * 3 + 2]);
                CuoPai_v.transform.Find("Canvas/CuoPaiShowPuKe").GetComponent<PuKeCuoManager>().SetCard(card[myChair * 3 + 2]);
                MonoSingleton<SoundManager>.GetInstance().PlayEffect(MonoSingleton<LocManager>.GetInstance().GetSoundName(BanderSKSoundId.BANDERSK_PLAYRSELF));
                if (renRoom.transform.rotation.eulerAngles.z < 45)
                {
                    CuoPai.SetActive(true);
                }
                else if (renRoom.transform.rotation.eulerAngles.z >= 45)
                {
                    CuoPai_v.SetActive(true);
                }
                mask.SetActive(true);
                myNum[0] = card[myChair * 3];
                myNum[1] = card[myChair * 3 + 1];
                myNum[2] = card[myChair * 3 + 2];
            }
        }
        // The peek window lasts 7.5 seconds. The panels then close, every third card moves, and
        // SendSelfPai starts the per-seat reveal.
        yield return new WaitForSeconds(7.5f);
        CuoPai.SetActive(false);
        CuoPai_v.SetActive(false);
        mask.SetActive(false);
        for (int i = 0; i < 6; i++)
        {
            curTableS[i].PlayPointBanderCardMove(2);
        }
        StartCoroutine(SendSelfPai(card));
    }


    private void SetSameGameBtnOnOff(bool isTrue)
    {
        // Enabled buttons get btnDelay[1] and the lighter text. Disabled ones get btnDelay[0] and
        // the middle grey, and also have Button.enabled turned off so clicks are ignored.
        if (isTrue)
        {
            standUp.enabled = true;
            standUp.transform.GetComponent<Image>().sprite = btnDelay[1];
            standUp.transform.Find("Text").GetComponent<Text>().color = new Color(0.651f, 0.651f, 0.651f, 1);
            sameGame.enabled = true;
            sameGame.GetComponent<Image>().sprite = btnDelay[1];
            sameGame.transform.Find("Text").GetComponent<Text>().color = new Color(0.651f, 0.651f, 0.651f, 1);
        }
        else
        {

            standUp.GetComponent<Image>().sprite = btnDelay[0];
            standUp.transform.Find("Text").GetComponent<Text>().color = new Color(0.3804f, 0.3804f, 0.3804f, 1);
            standUp.enabled = false;
            sameGame.GetComponent<Image>().sprite = btnDelay[0];
            sameGame.transform.Find("Text").GetComponent<Text>().color = new Color(0.3804f, 0.3804f, 0.3804f, 1);
            sameGame.enabled = false;
        }
    }




    // 重置UI
    private void ResetView()
    {
        //清除所有正在执行的协程
        StopAllCoroutines();
        TipsTime.SetActive(false);
        tipsCD = false;
        ClientProto.SC_CMD_ROOM_ENTER_body enterBody = MonoSingleton<LobbyManager>.GetInstance().GetEnterRoomBody();
        // With no entry body, nothing is reset apart from the tip timer.
        if (enterBody != null)
        {
            UIManager.ClosePage(UIManager.NetTipsPage);
            if (enterBody.isReconnect)
            {
                Debug.Log("显示断线重连++++");
                TipsShow(MonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_GAME4_REVERT_OVER));

            }
            ClientProto.FixRoomInfo roomInfo = enterBody.roomInfo;
            if (roomInfo == null)
            {
                Debug.LogError("RoomInfo is null !!");
            }
            string fixRoomPrivate = roomInfo.fixRoomPrivate;
            if (fixRoomPrivate == null)
            {
                Debug.LogError("fixRoomPrivate is null !!");
            }
            // The room's private settings arrive as a JSON string inside roomInfo and are decoded
            // into FixRoomTexasInfo. Min and max gold and the banker buy-in come from this object.
            SAKONGProto.FixRoomTexasInfo fixRoomSakongInfo = JsonUtility.FromJson<SAKONGProto.FixRoomTexasInfo>(fixRoomPrivate);
            if (fixRoomSakongInfo == null)
            {
                Debug.LogError("fixRoomTexasInfo is null !!");
            }

            roomNum.text = "<color=#FFDE00>" + ChangeToType((RoomType)roomInfo.roomtype) + "</color>    " + roomInfo.roomId;
            roomNum_v.text = "<color=#FFDE00>" + ChangeToType((RoomType)roomInfo.roomtype) + "</color>    " + roomInfo.roomId;
            minStakes.text = MoneyFormat.Format(fixRoomSakongInfo.minGold);
            minStakes_v.text = MoneyFormat.Format(fixRoomSakongInfo.minGold);
            minCoin = fixRoomSakongInfo.minGold;
            maxStakes.text = MoneyFormat.Format(fixRoomSakongInfo.maxGold);
            maxStakes_v.text = MoneyFormat.Format(fixRoomSakongInfo.maxGold);
            maxCoin = fixRoomSakongInfo.maxGold;
            banderBuy = fixRoomSakongInfo.bandarBuyIn;
            pGameNum.text = ":" + fixRoomSakongInfo.gameStatus.gameUniqueId;
            // Seeds the sequence check that Subscribe, ResultOK and UpdataSit apply to later
            // messages.
            mLogicSeq = fixRoomSakongInfo.gameStatus.logicSeq;
            Debug.Log("当前赋值 的数字为" + mLogicSeq);
            index = enterBody.countDownTime;
            gameStar = enterBody.isCountDownStart;
            m_LiveStream.SetUrlParams(fixRoomSakongInfo.gameStatus.vedioAddress, true);
            // SetPlayerView assigns curTableS, so it has to run before HideAction and
            // SubscribeGameStatus, which both loop over it.
            SetPlayerView(enterBody);
            HideAction();
            Debug.LogError("isContDownStart:" + enterBody.isCountDownStart);
            SubscribeGameStatus(fixRoomSakongInfo.gameStatus, enterBody.isCountDownStart);

        }
    }

    // 设置桌子上的玩家
    private void SetPlayerView(ClientProto.SC_CMD_ROOM_ENTER_body enterBody)
    {
        if (enterBody == null)
        {
            return;
        }
        ClientProto.FixRoomInfo roomInfo = enterBody.roomInfo;
        ClientProto.RoomMember[] members = enterBody.memberlist;
        // curMaxTable comes from the room's maxmember, while ShowTablePlayers is passed a fixed 6.
        curMaxTable = roomInfo.maxmember;
        curTableS = tab9;
        ShowTablePlayers(6, members, roomInfo.roomId);
    }

    private void ShowTablePlayers(int tableCount, ClientProto.RoomMember[] members, string roomId)
    {
        ClientProto.SC_CMD_ROOM_ENTER_body enterBody = MonoSingleton<LobbyManager>.GetInstance().GetEnterRoomBody();
        // Chair status is decoded again from the stored entry body rather than taken from the
        // caller.
        SAKONGProto.FixRoomTexasInfo roomInfo = JsonUtility.FromJson<SAKONGProto.FixRoomTexasInfo>(enterBody.roomInfo.fixRoomPrivate);
        SAKONGProto.ChairStatus[] chairInfo = roomInfo.gameStatus.chairStatusList;
        tablePeople.Clear();
        Debug.Log("当前的椅子数为" + chairInfo.Length);
        ClientProto.AccountBaseInfo mainPlayer = MonoSingleton<LoginManager>.GetInstance().GetAccountBaseInfo();
        for (int i = 0; i < curTableS.Length; i++)
        {
            // Every seat is cleared first. An occupied chair is then matched to the member with
            // the same chair number and drawn, flagged as the local player when the account ids
            // match.
            curTableS[i].ClearInfoOnLeave(roomId, i);
            Debug.Log("i  " + i);
            if (chairInfo[i].bIsSet)
            {
                tablePeople.Add(i);
                for (int j = 0; j < members.Length; j++)
                {
                    if (chairInfo[i].charId == members[j].chair)
                    {
                        curTableS[chairInfo[i].charId].CoverSits(members[j], mainPlayer.id == members[j].id);
                        break;
                    }
                }
            }
        }
        Debug.Log("当前座位上的人数为" + tablePeople.Count);
        ShowTableNumber();
        myStakes.text = MoneyFormat.Format(mainPlayer.coin);
        // CheckIsClickBtn returns true when the local player is not in the member list. In that
        // case the stand-up and same-game buttons are disabled and the sit images come back on
        // free seats.
        if (CheckIsClickBtn())
        {
            SetSameGameBtnOnOff(false);
            SetBtnIsShow(false);
        }
        else
        {
            SetSameGameBtnOnOff(true);
            SetBtnIsShow(true);
        }
    }


    private bool CheckIsClickBtn()
    {
        // Returns true unless the local account is found among the members. Finding it also
        // restores myChair, isPlay and the three toggle buttons from the reported chair state.
        bool isPlayer = true;
        ClientProto.AccountBaseInfo mainPlayer = MonoSingleton<LoginManager>.GetInstance().GetAccountBaseInfo();
        ClientProto.SC_CMD_ROOM_ENTER_body enterBody = MonoSingleton<LobbyManager>.GetInstance().GetEnterRoomBody();
        SAKONGProto.FixRoomTexasInfo roomInfo = JsonUtility.FromJson<SAKONGProto.FixRoomTexasInfo>(enterBody.roomInfo.fixRoomPrivate);
        SAKONGProto.ChairStatus[] ChairInfo = roomInfo.gameStatus.chairStatusList;

        if (mainPlayer != null && enterBody != null)
        {
            string mainPlayerid = mainPlayer.id;
            // Both are reset before the search, so a player who is no longer listed ends with no
            // seat.
            myChair = -1;
            isPlay = false;
            for (int i = 0; i < enterBody.memberlist.Length; i++)
            {
                ClientProto.RoomMember roomMember = enterBody.memberlist[i];
                if (roomMember.id == mainPlayerid)
                {
                    myChair = roomMember.chair;
                    Debug.Log("我的座位为++++++++++++++++" + myChair);
                    isPlayer = false;
                    Debug.Log("当前我的筹码为" + roomMember.jetton);
                    Debug.Log("当前我钱包的钱为" + ChairInfo[roomMember.chair].allPacketJetton);
                    // The wallet label shows coins not on the table: with allPacketJetton 5000 and
                    // 1200 on the table, it shows 3800.
                    myStakes.text = MoneyFormat.Format(ChairInfo[roomMember.chair].allPacketJetton - roomMember.jetton);
                    tableMoney = roomMember.jetton;
                    MonoSingleton<LoginManager>.GetInstance().SetAccountCoin(ChairInfo[roomMember.chair].allPacketJetton);

                    sameGameBet = ChairInfo[roomMember.chair].willSameGame;
                    bool standUpBtn = ChairInfo[roomMember.chair].willStandUp;
                    breakRoom = ChairInfo[roomMember.chair].willLobby;
                    isPlay = ChairInfo[roomMember.chair].isPlaying;
                    Debug.Log("断线重连后各个按钮状态为  坐下" + isSite + "返回房间" + breakRoom + "是否在游戏中" + isPlay);
                    StandUpBtnIsShow(standUpBtn);
                    ReturnBtnIsShow(breakRoom);
                    SameGameBetIsShow(sameGameBet);
                    break;
                }



            }

        }

        return isPlayer;
    }

    private void ShowNoBander_tex()
    {
        // Each click flips peeking on or off and swaps the ShowCard sprite to See[1] or See[0].
        if (cardDis == true)
        {
            cardDis = false;
            ShowCard.GetComponent<Image>().sprite = See[1];
        }
        else
        {
            cardDis = true;
            ShowCard.GetComponent<Image>().sprite = See[0];
        }
    }






    // 注册按钮响应
    private void OnEnable()
    {
        // Listeners are added on enable and removed in OnDisable with the same method groups, so
        // an object that is toggled does not stack duplicate handlers.
        renRoom.onClick.AddListener(BackLobbyEventHandleBackRoomEvent);
        rules.onClick.AddListener(ClickRule);
        history.onClick.AddListener(OpenHistory);
        history_v.onClick.AddListener(OpenHistory);
        sameGame.onClick.AddListener(SameGameEventHandle);
        standUp.onClick.AddListener(StandUpEventHandle);
        ShowCard.onClick.AddListener(ShowNoBander_tex);
        SHSwitch.onClick.AddListener(SwitchScreen);
    }

    // UI界面取消响应
    private void OnDisable()
    {
        renRoom.onClick.RemoveListener(BackLobbyEventHandleBackRoomEvent);
        rules.onClick.RemoveListener(ClickRule);
        history.onClick.RemoveListener(OpenHistory);
        history_v.onClick.RemoveListener(OpenHistory);
        sameGame.onClick.RemoveListener(SameGameEventHandle);
        standUp.onClick.RemoveListener(StandUpEventHandle);
        ShowCard.onClick.RemoveListener(ShowNoBander_tex);
        SHSwitch.onClick.RemoveListener(SwitchScreen);
    }

    private void OnDestroy()
    {
        renRoom = null;
        rules = null;
        history = null;
        history_v = null;
        m_LiveStream = null;
        // GetInstanceWithoutCreate is checked first so teardown does not create the notifier. The
        // five ids removed here are the ones MyStart registered.
        if (MonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate() != null)
        {
            MonoSingleton<GlobalEventNotify>.GetInstance().RemoveEventListener(6, LoginEventHandle);
            MonoSingleton<GlobalEventNotify>.GetInstance().RemoveEventListener(9, Subscribe);
            MonoSingleton<GlobalEventNotify>.GetInstance().RemoveEventListener(12, ResultOK);
            MonoSingleton<GlobalEventNotify>.GetInstance().RemoveEventListener(13, UpdataSit);
            MonoSingleton<GlobalEventNotify>.GetInstance().RemoveEventListener(14, EnterRoomEventHandle);
        }
    }









    // 中途进入发牌结算界面
    private IEnumerator ShowPlayerPKCardTime(SAKONGProto.CmpPlayer[] lastGame, float Time)
    {
        // A positive delay is treated as the rest of the peek window: the panels close only after
        // it. Then seats 0 to 5 show their hole cards one per second, so lastGame needs at least
        // six entries.
        if (Time > 0)
        {
            yield return new WaitForSeconds(Time);
            CuoPai.SetActive(false);
            CuoPai_v.SetActive(false);
            mask.SetActive(false);
        }
        for (int i = 0; i < 6; i++)
        {
            curTableS[i].ShowSieveNumber(lastGame[i].holeCards);
            yield return new WaitForSeconds(1.0f);
        }
    }

    public bool IsBanderSend(long Amount)
    {
        // Returns true only for a spectator, before roomPlya is set, when seated players number at
        // least curMaxTable - 1 and the amount is below the banker buy-in. For example, with 6
        // seats, 5 seated and banderBuy 1000, an amount of 900 returns true.
        if (myChair == -1 && roomPlya == false)
        {
            if (tablePeople.Count >= curMaxTable - 1)
            {
                if (Amount < banderBuy)
                {

                    return true;
                }
            }
        }
        return false;
    }

    public bool IsBanderReceive(int chairNum)
    {
        // Returns false for the local chair, for negative chairs and when the list is null.
        if (chairNum == myChair)
        {
            return false;
        }
        if (chairNum < 0)
        {
            return false;
        }
        if (tablePeople == null)
        {
            return false;
        }
        for (int i = 0; i < tablePeople.Count; i++)
        {

            if (tablePeople[i] + 1 == chairNum && tablePeople[i] + 1 > 0)
            {
                return true;
            }
        }
        return false;
    }

    // 移动Bander标识
    private void ResetBunderPos(int bandarChair)
    {
        // Finds the first seat that currently has the banker flag, hides the flag on all seats,
        // then shows it on bandarChair, starting from the old flag's transform when one was found.
        int fromChair = -1;
        Transform fromFlag = null;
        for (int i = 0; i < curTableS.Length; i++)
        {
            fromFlag = curTableS[i].GetHaPos();
            if (fromFlag != null)
            {
                fromChair = i;
                break;
            }
        }
        for (int i = 0; i < curTableS.Length; i++)
        {
            curTableS[i].HaMove(false, null, false);
        }
        if (fromChair >= 0)
        {
            curTableS[bandarChair].HaMove(true, fromFlag, false).OnComplete(() => { });
        }
        else
        {
            curTableS[bandarChair].HaMove(true, null, false).OnComplete(() => { });
        }
    }







    /// <summary>
    /// 开始游戏
    /// </summary>
    /// <param name="gameStart"></param>
    private void SubscribeGameStart(SAKONGProto.SC_SUBS_GAME_START gameStart)
    {
        Debug.Log("游戏开始");
        // A new round cancels pending coroutines and clears leftover result UI before the
        // countdown starts from waitTime / 1000; for example, 15000 gives 15.
        StopAllCoroutines();
        HideAction();
        pGameNum.text = ":" + gameStart.gameUniqueId;
        MonoSingleton<SoundManager>.GetInstance().PlayEffect(MonoSingleton<LocManager>.GetInstance().GetSoundName(BanderSKSoundId.BANDERSK_START));
        ClientProto.AccountBaseInfo mainPlayer = MonoSingleton<LoginManager>.GetInstance().GetAccountBaseInfo();
        index = gameStart.waitTime / 1000;
        Debug.Log("当前倒计时从" + index + "开始");
        timePg.SetActive(true);
        gameStar = true;

        SetHistory(gameStart.shortHistory);
        ShowTable(gameStart.playerIdList);
        bandarId = gameStart.button;
        // Button -1 means there is no banker this round: the local seat is dropped and every
        // banker frame is hidden.
        if (gameStart.button == -1)
        {
            Debug.Log("当前没有Bander 无人参加游戏");
            myChair = -1;
            isPlay = false;
            for (int i = 0; i < 6; i++)
            {
                curTableS[i].SetBanderFrameActive(false);
            }
        }
        else
        {
            gameState = BandarGameState.enGameState_bet;

            Debug.Log("游戏开始++++++++++++++玩家下注");
            Debug.Log("当前Bander的座位号为" + gameStart.button);
            //判断谁是Bander   显示Bander的标识
            ResetBunderPos(gameStart.button);
            Debug.Log("当前的座位有" + gameStart.playerIdList.Length);
            // Bets already present at start are shown and recorded in betPeople, so that
            // SubscribeStopBet does not animate them again.
            for (int i = 0; i < gameStart.playerIdList.Length; i++)
            {
                if (gameStart.playerIdList[i].bet > 0)
                {
                    betPeople.Add(gameStart.playerIdList[i].charId);
                    curTableS[gameStart.playerIdList[i].charId].RefreshJetton(true, gameStart.playerIdList[i].bet, gameStart.playerIdList[i].jetton, true, false);
                }
            }


            // With repeat betting on, the bet is placed for the player. Its own seat is still looked
            // up below (myChair and isPlay for this round), but no bet buttons appear.
            if (sameGameBet)
            {
                Debug.Log("我点击了自动下注");
            }
            for (int i = 0; i < gameStart.playerIdList.Length; i++)
            {
                if (gameStart.playerIdList[i].playerid == mainPlayer.id)
                {
                    myChair = gameStart.playerIdList[i].charId;
                    isPlay = true;
                    Debug.Log("自己的座位号为" + myChair);
                    // The banker never gets bet buttons. The others, unless betting again by
                    // themselves, get them after a one-second delay.
                    if (!sameGameBet && gameStart.button != gameStart.playerIdList[i].charId)
                    {
                        Debug.Log("当前我拿上桌子的钱为" + gameStart.playerIdList[i].jetton);
                        StartCoroutine(YanChi(gameStart.playerIdList[i].charId, gameStart.playerIdList[i].jetton));


                    }
                    break;
                }
            }
        }
    }


    /// <summary>
    /// 接收其他人的赌注
    /// </summary>
    /// <param name="sendBet"></param>
    private void SubscribeSendBet(SAKONGProto.SC_SUBS_SEND_BET sendBet)
    {
        Debug.Log("接收其他人的赌注");
        // A zero bet count is ignored, and only non-negative chairs are drawn and recorded.
        if (sendBet.betCount == 0)
        {
            return;
        }
        if (sendBet.iCharId > -1)
        {
            Debug.Log("当前座位ID为" + sendBet.iCharId + "赌注为" + sendBet.betCount + "我还剩下的钱为" + sendBet.allPacketJetton);
            betPeople.Add(sendBet.iCharId);
            curTableS[sendBet.iCharId].RefreshJetton(true, sendBet.betCount, sendBet.totalJetton, true, false);

        }



    }






    /// <summary>
    /// 停止下注
    /// </summary>
    /// <param name="stopBet"></param>
    private void SubscribeStopBet(SAKONGProto.SC_SUBS_GAME_STOP_BET stopBet)
    {
        Debug.Log("接收所有人的赌注成功");
        // Closing the stakes page ends any bet input still open. Tip 2 is only shown when there is
        // a banker.
        UIManager.ClosePage(UIManager.SaKongStakes);
        if (bandarId != -1)
        {
            ShowTip(true, 2);
        }

        gameState = stopBet.gameStatus;
        Debug.Log("此时应该是停止下注状态" + gameState);
        for (int i = 0; i < curTableS.Length; i++)
        {
            curTableS[i].GameBeginRunning();
        }
        SAKONGProto.betSure[] betsure = stopBet.chairBetSure;

        for (int i = 0; i < betsure.Length; i++)
        {
            if (betsure[i].bet <= 0)
            {
                Debug.Log("赌注为0 出现两次以上这个消息就说明玩家没有参加游戏");
                continue;
            }
            Debug.Log("其他人的赌注为" + betsure[i].bet);


            // The fourth argument of RefreshJetton is true only for seats whose bet was not
            // already drawn by SubscribeSendBet or SubscribeGameStart.
            if (!betPeople.Contains(betsure[i].charId))
            {
                curTableS[betsure[i].charId].RefreshJetton(true, betsure[i].bet, betsure[i].totalJetton, true, false);
            }
            else
            {
                curTableS[betsure[i].charId].RefreshJetton(true, betsure[i].bet, betsure[i].totalJetton, false, false);
            }

            if (betsure[i].charId == myChair)
            {
                // When the chips left on the table after this bet fall below minCoin, a top-up tip
                // opens. For example, with totalJetton 1500, bet 1000 and minCoin 1000, the 500
                // left triggers it, offering allPacketJetton - totalJetton from the wallet.
                if (betsure[i].totalJetton - betsure[i].bet < minCoin)
                {
                    GameObject go = UIManager.OpenBundlePage(UIManager.SaKongTip, SharedKeys.BandarBundle);
                    if (go != null)
                    {
                        UIBandarTip bandSKTip = go.GetComponent<UIBandarTip>();
                        if (bandSKTip != null)
                        {
                            bandSKTip.Init(betsure[i].allPacketJetton - betsure[i].totalJetton, minCoin, banderBuy, roomId1, myChair);
                        }
                    }
                }
                Debug.Log("我的座位是" + myChair + "当前下发的座位是" + betsure[i].charId + "我拿上桌子的赌注" + betsure[i].totalJetton + "我的押注" + betsure[i].bet);
                Debug.Log("接收自己的赌注成功");
                MonoSingleton<LoginManager>.GetInstance().SetAccountCoin(betsure[i].allPacketJetton);

            }



        }
        // Clearing here keeps betPeople scoped to a single round.
        betPeople.Clear();
    }






    /// <summary>
    /// 卡牌检测回复
    /// </summary>
    /// <param name="compCards"></param>
    private void SubscribeCompCardsRes(SAKONGProto.SC_SUBS_COMP_CARDS_RES compCards)
    {
        Debug.Log("进入卡牌比较页面");


        CuoPai.SetActive(false);
        CuoPai_v.SetActive(false);
        Debug.Log("当前的玩家数量为" + compCards.AllPlayerCmpRes.Length);
        if (compCards.AllPlayerCmpRes.Length > 0)
        {
            SAKONGProto.CmpPlayer[] allPlayercard = compCards.AllPlayerCmpRes;
            for (int i = 0; i < allPlayercard.Length; i++)
            {
                // Cards are moved by array position, while win and loss display uses each result's
                // CharId.
                curTableS[i].PlayPointBanderCardMove(2);
                Debug.Log("座位号为" + allPlayercard[i].CharId + "得的人当前下了多少注" + allPlayercard[i].bet + "当前赢得钱" + allPlayercard[i].winJetton
                    + "当前输的钱?" + allPlayercard[i].feeJetton + "当前拿上桌子的筹码" + allPlayercard[i].totalJetton);
                if (allPlayercard[i].winJetton > 0)
                {
                    curTableS[allPlayercard[i].CharId].YingAndShu(true, allPlayercard[i].winJetton, 0, allPlayercard[i].totalJetton, allPlayercard[i].bet);
                    // For the local winner, the win image, sound, table money and account coins
                    // are updated. The continue also skips GameOverStart and the hole-card display
                    // below for that seat.
                    if (allPlayercard[i].playerid == MonoSingleton<LoginManager>.GetInstance().GetAccountBaseInfo().id)
                    {
                        // 如果是自己赢了
                        ImgWin.SetActive(true);
                        MonoSingleton<SoundManager>.GetInstance().PlayEffect(MonoSingleton<LocManager>.GetInstance().GetSoundName(BanderSKSoundId.BANDERSK_WIN));
                        tableMoney = allPlayercard[i].totalJetton;
                        MonoSingleton<LoginManager>.GetInstance().SetAccountCoin(allPlayercard[i].allPacketJetton);
                        Debug.Log("玩家当前的钱数为" + allPlayercard[i].allPacketJetton);
                        continue;
                    }
                    curTableS[allPlayercard[i].CharId].GameOverStart(true);

                }
                else
                {
                    curTableS[allPlayercard[i].CharId].GameOverStart(false);
                    curTableS[allPlayercard[i].CharId].YingAndShu(false, 0, allPlayercard[i].winJetton, allPlayercard[i].totalJetton, allPlayercard[i].bet);
                    if (allPlayercard[i].playerid == MonoSingleton<LoginManager>.GetInstance().GetAccountBaseInfo().id)
                    {
                        tableMoney = allPlayercard[i].totalJetton;
                        MonoSingleton<LoginManager>.GetInstance().SetAccountCoin(allPlayercard[i].allPacketJetton);
                        Debug.Log("玩家当前的钱数为" + allPlayercard[i].allPacketJetton);

                    }

                }
                //显示手牌对比大小
                if (allPlayercard[i].holeCards.Length > 0)
                {
                    curTableS[allPlayercard[i].CharId].ShowSieveNumber(allPlayercard[i].holeCards);
                }
            }
            // Only the first result is checked: if it has no hole cards, a network-problem tip is
            // shown.
            if (allPlayercard[0].holeCards.Length <= 0)
            {
                TipsShow(MonoSingleton<LocManager>.GetInstance().GetText(LanguageId.KEY_GAME8BDDADU_NETPROBLEM));
            }
        }
        StartCoroutine(BackLobby(5.5f));
    }

    /// <summary>
    /// 游戏开始后 不坐下直接进入游戏的等待转盘
    /// </summary>
    /// <param name="dealing"></param>
    private void SubscribeGameDealing(SAKONGProto.SC_SUBS_GAME_DEALING dealing)
    {
        Debug.Log("等待接收卡牌信息");
        //显示转动倒计时

        tipsCD = true;
        // Setting tipsCD starts Djcount, which counts this value down once per second; for
        // example, 12000 gives 12.
        index = dealing.waitTime / 1000;

    }

    /// <summary>
    /// 接收新添加的筹码
    /// </summary>
    /// <param name="addChips"></param>
    private void SubscribeAddChips(SAKONGProto.SC_SUBS_ADD_CHIPS addChips)
    {
        Debug.Log("接收我新添加的筹码");
        if (myChair == addChips.iCharId)
        {
            // The seat shows its new table chips minus the current bet, and the wallet label shows
            // the remaining packet coins. For example, allPacketJetton 10000, addToJetton 3000 and
            // bet 500 give a seat of 2500 and a wallet of 7000.
            curTableS[myChair].SetPlayerCoinNum(addChips.addToJetton - addChips.bet);
            Debug.Log("当前我接收的筹码为" + addChips.addToJetton + "添加前我所有的筹码" + addChips.allPacketJetton + "当前我的押注为" + addChips.bet);
            long value = addChips.allPacketJetton - addChips.addToJetton;
            myStakes.text = MoneyFormat.Format(value);
            MonoSingleton<LoginManager>.GetInstance().SetAccountCoin(value);
        }

        // Closed even when the chips belong to another seat.
        UIManager.ClosePage(UIManager.NetTipsPage);
    }

    /// <summary>
    /// 收到卡牌信息   
    /// </summary>
    /// <param name="handCard"></param>
    private void SubscribeGetCard(SAKONGProto.SC_SUBS_SEND_HAND_CARD handCard)
    {
        Debug.Log("已经接收到卡牌信息");
        if (bandarId != -1)
        {
            ShowTip(false, 0);
        }

        timePg.SetActive(false);
        // The list holds three cards per seat for six seats, so 18 entries are read. The first
        // card of each seat is moved before ShowCuoPai takes over.
        if (handCard.cardList.Length > 0)
        {
            Debug.Log("当前筛子一值为" + handCard.cardList[0] + "二值为" + handCard.cardList[1]
                + "三值为" + handCard.cardList[2]);
            for (int i = 0; i < 6; i++)
            {
                for (int j = 0; j < 3; j++)
                {
                    curTableS[i].PacketCardShow(handCard.cardList[i * 3 + j]);
                }
                curTableS[i].PlayPointBanderCardMove(0);
            }
            StartCoroutine(ShowCuoPai(handCard.cardList));
        }
        else
        {
            Debug.LogError("筛子没收到值");
        }
    }
















    // Use this for initialization
    public void MyStart()
    {
        
        // Must be called from outside after the object exists. It starts the background music,
        // registers the five event handlers that OnDestroy removes, starts the live stream and
        // builds the view.
        MonoSingleton<SoundManager>.GetInstance().PlayEffect(MonoSingleton<LocManager>.GetInstance().GetSoundName(BanderSKSoundId.BANDERSK_BG), true);
        MonoSingleton<GameManager>.GetInstance().SetLobbyFunction(LobbyFunction.enFunc_BanderSK);
        MonoSingleton<GlobalEventNotify>.GetInstance().AddEventListener(6, LoginEventHandle);
        MonoSingleton<GlobalEventNotify>.GetInstance().AddEventListener(9, Subscribe);
        MonoSingleton<GlobalEventNotify>.GetInstance().AddEventListener(12, ResultOK);
        MonoSingleton<GlobalEventNotify>.GetInstance().AddEventListener(13, UpdataSit);
        MonoSingleton<GlobalEventNotify>.GetInstance().AddEventListener(14, EnterRoomEventHandle);
        m_LiveStream.MyStart();
        ResetView();
        renRoom.gameObject.GetComponent<Image>().sprite = btnDelay[1];
        renRoom.transform.Find("Text").GetComponent<Text>().color = new Color(0.651f, 0.651f, 0.651f, 1);
        // Update does nothing until this flag is set, so countdowns and keys stay idle before
        // MyStart.
        canDoUpdate = true;
        canRotateScreenTime = Time.time + 0.5f;

    }
    private bool canDoUpdate;
    float canRotateScreenTime;
    private void Update()
    {
        if (this.canDoUpdate)
        {
            CountTime();

            // When seated, the first Escape sends a stand-up request and the next one a leave
            // request, alternating through btnState. When not seated, Escape always sends the
            // leave request.
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                if (isSite == true)
                {
                    if (btnState == false)
                    {
                        StandUpEventHandle();
                        btnState = true;
                    }
                    else
                    {
                        BackLobbyEventHandleBackRoomEvent();
                        btnState = false;
                    }
                }
                else
                {
                    BackLobbyEventHandleBackRoomEvent();
                }

            }
            // Q and W force the vertical or horizontal layout through the whirl manager.
            if (Input.GetKeyDown(KeyCode.Q))
            {
                mWhirlMgScp.SetScreenContent(ScreenType.VerticalScreen);
            }
            if (Input.GetKeyDown(KeyCode.W))
            {
                mWhirlMgScp.SetScreenContent(ScreenType.HorizontalScreen);
            }
            Djcount();
            // While either peek panel is open, it is swapped each frame to the one matching
            // renRoom's current rotation.
            if (CuoPai.activeSelf == true || CuoPai_v.activeSelf == true)
            {
                if (renRoom.transform.rotation.eulerAngles.z < 45)
                {
                    CuoPai.SetActive(true);
                    CuoPai_v.SetActive(false);
                }
                else if (renRoom.transform.rotation.eulerAngles.z >= 45)
                {
                    CuoPai_v.SetActive(true);
                    CuoPai.SetActive(false);
                }
            }
        }



    }

    private void CountTime()
    {
        if (gameStar)
        {
            time += Time.deltaTime;
            // The sprite is chosen before the decrement. For index 12, Img1 shows times[1] and Img
            // shows times[2] shifted right; from 3 down, the ones digit comes from redTimeCD.
            if (index <= 3)
            {
                timePg.transform.Find("Img").GetComponent<Image>().sprite = redTimeCD[index % 10];//红色倒计时表示
            }
            else
            {
                timePg.transform.Find("Img").GetComponent<Image>().sprite = times[index % 10];//正常倒计时显示
            }
            if (index >= 10)
            {
                timePg.transform.Find("Img1").gameObject.SetActive(true);
                timePg.transform.Find("Img1").GetComponent<Image>().sprite = times[index / 10];
                timePg.transform.Find("Img").GetComponent<RectTransform>().anchoredPosition = new Vector2(22.5f, -4.5f);
            }
            else
            {
                timePg.transform.Find("Img1").gameObject.SetActive(false);

                timePg.transform.Find("Img").GetComponent<RectTransform>().anchoredPosition = new Vector2(0, -4.5f);
            }
            // The time accumulator ticks index down once it passes one second. A tick sound plays
            // for the new values 3 to 0.
            if (time > 1)
            {
                time = 0;
                Debug.Log("当前倒计时为" + index);
                index--;
                if (index <= 3 && index >= 0)
                {
                    MonoSingleton<SoundManager>.GetInstance().PlayEffect(MonoSingleton<LocManager>.GetInstance().GetSoundName(BanderADuQSoundId.BANDERADuQ_TIME));
                }
            }
            // Below zero the countdown stops and index returns to 9, ready for the next start.
            if (index < 0)
            {
                gameStar = false;
                index = 9;
            }
        }
    }

    private void EnterRoomEventHandle(int id, object enterInfo)
    {
        ClientProto.SC_CMD_ROOM_ENTER_body enterBody = MonoSingleton<LobbyManager>.GetInstance().GetEnterRoomBody();
        if (enterBody == null)
        {
            return;
        }
        ClientProto.FixRoomInfo roomInfo = enterBody.roomInfo;
        SAKONGProto.FixRoomTexasInfo fixRoomSakongInfo = JsonUtility.FromJson<SAKONGProto.FixRoomTexasInfo>(roomInfo.fixRoomPrivate);
        // A reconnect whose non-zero sequence equals the current one is skipped, leaving the view
        // as it is; any other entry rebuilds it.
        if (enterBody.isReconnect && fixRoomSakongInfo.gameStatus.logicSeq != 0 && fixRoomSakongInfo.gameStatus.logicSeq == mLogicSeq)
        {
            return;
        }
        ResetView();

    }

    private void Djcount()
    {
        if (tipsCD)
        {
            timeCD += Time.deltaTime;

            // Two digits use CD[index / 10] on the main image and CD[index % 10] on ImCD1, with
            // the image moved left. A single digit hides ImCD1 and centers the image.
            if (index >= 10)
            {
                TimeCD.sprite = CD[index / 10];
                TimeCD.transform.Find("ImCD1").gameObject.SetActive(true);
                TimeCD.transform.Find("ImCD1").GetComponent<Image>().sprite = CD[index % 10];
                TimeCD.transform.localPosition = new Vector3(13f, 2.5f, 0);
            }
            else
            {
                TimeCD.transform.Find("ImCD1").gameObject.SetActive(false);
                TimeCD.sprite = CD[index];
                TimeCD.transform.localPosition = new Vector3(24f, 2.5f, 0);
            }
            if (timeCD >= 1)
            {
                timeCD = 0f;
                index--;
            }
            // Reaching below zero stops the dealing countdown, resets index to 9 and hides
            // TipsTime.
            if (index < 0)
            {
                tipsCD = false;
                index = 9;
                TipsTime.SetActive(false);
            }
        }
    }

    //隐藏多余UI
    private void HideAction()
    {
        Debug.Log("隐藏多余UI");
        // Hides the win image, both peek panels and the mask, and asks every seat to remove its
        // own round UI.
        ImgWin.SetActive(false);
        CuoPai.SetActive(false);
        CuoPai_v.SetActive(false);
        mask.SetActive(false);
        for (int i = 0; i < curTableS.Length; i++)
        {
            curTableS[i].DeleteSelfUI();
        }
    }

    /// <summary>
    /// 历史记录
    /// </summary>
    /// <param name="lg"></param>
    private void SetHistory(BandarWinShort[] lg)
    {
        int number = 0;
        // At most nine entries are drawn, into the first nine children of both history containers.
        // Children past the count keep whatever state they already had.
        if (lg.Length >= 9)
        {
            number = 9;
        }
        else
        {
            number = lg.Length;
        }
        for (int i = 0; i < number; i++)
        {
            contentHis.transform.GetChild(i).gameObject.SetActive(true);
            contentHis_v.transform.GetChild(i).gameObject.SetActive(true);
            switch (lg[i])
            {
                case BandarWinShort.enWinShort_bandarWin:
                    contentHis.transform.GetChild(i).GetComponent<Image>().sprite = hisRecord[2];
                    contentHis_v.transform.GetChild(i).GetComponent<Image>().sprite = hisRecord[2];
                    break;
                case BandarWinShort.enWinShort_bandarPlayerWin:
                    contentHis.transform.GetChild(i).GetComponent<Image>().sprite = hisRecord[1];
                    contentHis_v.transform.GetChild(i).GetComponent<Image>().sprite = hisRecord[1];
                    break;
                case BandarWinShort.enWinShort_PlayerWin:
                    contentHis.transform.GetChild(i).GetComponent<Image>().sprite = hisRecord[3];
                    contentHis_v.transform.GetChild(i).GetComponent<Image>().sprite = hisRecord[3];
                    break;
                case BandarWinShort.enWinShort_notPlay:
                    contentHis.transform.GetChild(i).GetComponent<Image>().sprite = hisRecord[0];
                    contentHis_v.transform.GetChild(i).GetComponent<Image>().sprite = hisRecord[0];
                    break;
            }

        }
    }

    // 检查逻辑序号，不连续时重新同步游戏
    private bool ProcessNeedRevertGame(int logicSeq)
    {
        Debug.LogError("ISEQ:" + logicSeq + ":" + mLogicSeq);
        // A message is accepted when its sequence equals the stored one or is one or two ahead.
        // With mLogicSeq 40, values 40, 41 and 42 pass, while 39 or 43 trigger a revert: the
        // sequence becomes -1, a revert is scheduled two seconds ahead, and the connection is
        // dropped.
        if (mLogicSeq != logicSeq && mLogicSeq != logicSeq - 1 && mLogicSeq != logicSeq - 2)
        {
            Debug.LogError("ProcessNeedRevertGame:" + logicSeq + ":" + mLogicSeq);
            mLogicSeq = -1;
            LMNetManager.SendRevertAction(Time.realtimeSinceStartup + 2f);
            LMNetManager.SendDisconnect();
            return true;
        }
        mLogicSeq = logicSeq;
        return false;
    }



    #region 当客户端收到这个消息的时候，客户端需要执行的代码
    /// <summary>
    /// Works in two passes: the first switch only checks the sequence of the embedded message, and
    /// the second runs the handler. A failed check therefore skips the handler, and command ids not
    /// listed in either switch are ignored.
    /// </summary>
    private void Subscribe(int id, object param)
    {
        Debug.Log(param.ToString());
        SubscribeMessage weeks = (SubscribeMessage)param;
        Debug.Log(weeks);
        bool needRevert = false;
        Debug.Log("显示当前的CMD" + weeks.cmdId);
        switch (weeks.cmdId)
        {

            // 新添加的筹码
            case 11:
                needRevert = ProcessNeedRevertGame(weeks.mSC_SUBS_ADD_CHIPS.logicSeq);
                break;

            // 轮次开始
            case 7:
                needRevert = ProcessNeedRevertGame(weeks.mSC_SUBS_GAME_START.logicSeq);
                break;

            // 发给玩家的抽牌卡号
            case 1:
                needRevert = ProcessNeedRevertGame(weeks.mSC_SUBS_SEND_HAND_CARD.logicSeq);
                break;

            // 比牌结果
            case 6:
                needRevert = ProcessNeedRevertGame(weeks.mSC_SUBS_COMP_CARDS_RES.logicSeq);
                break;

            // 玩家请求进入房间列表
            case 4:
                needRevert = ProcessNeedRevertGame(weeks.mSC_SUBS_WILL_LOBBY.logicSeq);
                break;

            // 玩家请求同局
            case 3:
                needRevert = ProcessNeedRevertGame(weeks.mSC_SUBS_WILL_SAME_GAME.logicSeq);
                break;

            // 玩家请求起身
            case 5:
                needRevert = ProcessNeedRevertGame(weeks.mSC_SUBS_WILL_STANDUP.logicSeq);
                break;

            // 下注
            case 2:
                needRevert = ProcessNeedRevertGame(weeks.mSC_SUBS_SEND_BET.logicSeq);
                Debug.Log("发送赌注后接收赌注" + needRevert);
                break;

            // 卡牌下发之前的所有人下注超时
            case 9:
                needRevert = ProcessNeedRevertGame(weeks.mSC_SUBS_GAME_STOP_BET.logicSeq);
                break;

            //其他玩家准备下牌
            case 10:
                needRevert = ProcessNeedRevertGame(weeks.mSC_SUBS_GAME_DEALING.logicSeq);
                break;

        }

        if (needRevert)
        {
            return;
        }
        switch (weeks.cmdId)
        {

            // 新添加的筹码
            case 11:
                SubscribeAddChips(weeks.mSC_SUBS_ADD_CHIPS);
                break;

            // 轮次开始
            case 7:
                SubscribeGameStart(weeks.mSC_SUBS_GAME_START);
                break;

            // 发给玩家的抽牌卡号
            case 1:
                SubscribeGetCard(weeks.mSC_SUBS_SEND_HAND_CARD);
                break;

            //其他玩家准备下牌
            case 10:
                SubscribeGameDealing(weeks.mSC_SUBS_GAME_DEALING);
                break;

            // 比牌结果
            case 6:
                SubscribeCompCardsRes(weeks.mSC_SUBS_COMP_CARDS_RES);
                break;

            // 玩家请求进入房间列表
            case 4:
                SubscribeWillLobby(weeks.mSC_SUBS_WILL_LOBBY);
                break;

            // 玩家请求同局
            case 3:
                SubscribeWillSameGame(weeks.mSC_SUBS_WILL_SAME_GAME);
                break;

            // 玩家请求起身
            case 5:
                SubscribeWillStandUp(weeks.mSC_SUBS_WILL_STANDUP);
                break;

            // 下注
            case 2:
                SubscribeSendBet(weeks.mSC_SUBS_SEND_BET);
                break;

            // 卡牌下发之前的所有人下注超时
            case 9:
                SubscribeStopBet(weeks.mSC_SUBS_GAME_STOP_BET);
                break;

        }

    }
    #endregion


    /// <summary>
    /// Clears the round UI after the given delay. Both result paths start it with 5.5 seconds.
    /// </summary>
    private IEnumerator BackLobby(float time)
    {
        yield return new WaitForSeconds(time);
        HideAction();
    }

    /// <summary>
    /// Waits a second before offering bet chips, and offers them only if the state is still
    /// betting, so a stop-bet arriving in between cancels them.
    /// </summary>
    IEnumerator YanChi(int bid, long coin)
    {

        yield return new WaitForSeconds(1f);
        if (gameState == BandarGameState.enGameState_bet)
        {
            curTableS[bid].CyclesStakesChip(minCoin, maxCoin, coin, index);
        }
    }



    private void ShowTip(bool isTrue, int tiptype = 0)
    {
        // Sets the tip image from Tips[tiptype] even when hiding it.
        TipsImg.transform.Find("Image").GetComponent<Image>().sprite = Tips[tiptype];
        TipsImg.SetActive(isTrue);
    }

    /// <summary>
    /// 同局玩家请求的回调
    /// </summary>
    /// <param name="willSameGame"></param>
    private void SubscribeWillSameGame(SAKONGProto.SC_SUBS_WILL_SAME_GAME willSameGame)
    {
        // Only the local seat's reply matters. It sets sameGameBet, which SubscribeGameStart reads
        // to skip the bet buttons next round.
        if (willSameGame.iCharId == myChair)
        {
            UIManager.ClosePage(UIManager.NetTipsPage);
            if (willSameGame.willSameGame)
            {
                sameGame.GetComponent<Image>().sprite = btnDelay[2];
                sameGame.transform.Find("Text").GetComponent<Text>().color = new Color(0.165f, 0.165f, 0.165f, 1);
                sameGameBet = true;
            }
            else
            {
                sameGame.GetComponent<Image>().sprite = btnDelay[1];
                sameGame.transform.Find("Text").GetComponent<Text>().color = new Color(0.651f, 0.651f, 0.651f, 1);
                sameGameBet = false;

            }
        }


    }



    /// <summary>
    /// These three helpers share one pattern: true gives btnDelay[2] with dark text, false gives
    /// btnDelay[1] with light text. The enabled state is left unchanged.
    /// </summary>
    private void StandUpBtnIsShow(bool isTrue)
    {
        if (isTrue)
        {
            standUp.GetComponent<Image>().sprite = btnDelay[2];
            standUp.transform.Find("Text").GetComponent<Text>().color = new Color(0.165f, 0.165f, 0.165f, 1);
        }
        else
        {
            standUp.GetComponent<Image>().sprite = btnDelay[1];
            standUp.transform.Find("Text").GetComponent<Text>().color = new Color(0.651f, 0.651f, 0.651f, 1);
        }
    }


    private void ReturnBtnIsShow(bool isTrue)
    {
        if (isTrue)
        {
            renRoom.gameObject.GetComponent<Image>().sprite = btnDelay[2];
            renRoom.transform.Find("Text").GetComponent<Text>().color = new Color(0.165f, 0.165f, 0.165f, 1);
        }
        else
        {
            renRoom.gameObject.GetComponent<Image>().sprite = btnDelay[1];
            renRoom.transform.Find("Text").GetComponent<Text>().color = new Color(0.651f, 0.651f, 0.651f, 1);

        }
    }


    private void SameGameBetIsShow(bool isTrue)
    {
        if (isTrue)
        {
            sameGame.transform.GetComponent<Image>().sprite = btnDelay[2];
            sameGame.transform.Find("Text").GetComponent<Text>().color = new Color(0.165f, 0.165f, 0.165f, 1);
        }
        else
        {
            sameGame.transform.GetComponent<Image>().sprite = btnDelay[1];
            sameGame.transform.Find("Text").GetComponent<Text>().color = new Color(0.651f, 0.651f, 0.651f, 1);

        }
    }


    /// <summary>
    /// 重新显示卡牌
    /// </summary>
    public void TanSuo()
    {
        // Redraws the local seat's third card and numbers from myNum. It has no effect when not
        // seated.
        if (myChair != -1)
        {
            curTableS[myChair].PlayPointBanderCardMove(2);
            curTableS[myChair].ShowSieveNumber(myNum);
        }
        return;
    }

    /// <summary>
    /// 横竖屏的切换
    /// </summary>
    private void SwitchScreen()
    {
        // Flips isShu and applies the matching screen layout.
        if (isShu == true)
        {
            isShu = false;
            mWhirlMgScp.SetScreenContent(ScreenType.HorizontalScreen);
        }
        else
        {
            isShu = true;
            mWhirlMgScp.SetScreenContent(ScreenType.VerticalScreen);
        }

    }





    /// <summary>
    /// 设置玩家身上显示的钱
    /// </summary>
    /// <param name="playerLocation"></param>
    private void ShowPlayerCoin(SAKONGProto.ChairStatus[] playerLocation, SAKONGProto.SC_SUBS_GAME_STATUS gameStatus, bool showWin = false)
    {
        // For playing chairs the masks are cleared. The banker seat shows its chips with no bet
        // and gets the banker frame, and other seats show their bet. A chair that is set but not
        // playing is greyed, addressed by array position.
        for (int i = 0; i < playerLocation.Length; i++)
        {
            if (playerLocation[i].bIsSet)
            {
                Debug.Log("当前座位" + playerLocation[i].charId + "有人+++++++++++");
                if (playerLocation[i].isPlaying)
                {
                    Debug.Log("当前座位有玩家下注 座位为" + playerLocation[i].charId);
                    for (int j = 0; j < curTableS.Length; j++)
                    {
                        if (j == playerLocation[i].charId)
                        {
                            curTableS[j].SetGreyMask(false);
                            curTableS[j].ShowWaitGreyMask(false);
                            Debug.Log("Bander为" + gameStatus.button);
                            if (j == gameStatus.button)
                            {
                                Debug.Log("当前座位" + j + "是Bander");
                                curTableS[j].RefreshJetton(false, 0, playerLocation[i].jetton, true, showWin);
                                curTableS[j].SetBanderFrameActive(true);
                            }
                            else
                            {
                                curTableS[j].RefreshJetton(true, playerLocation[i].bet, playerLocation[i].jetton, true, showWin);
                                curTableS[j].SetBanderFrameActive(false);
                            }
                            break;
                        }
                    }
                }
                else
                {
                    curTableS[i].SetGreyMask(true);
                    curTableS[i].ShowWaitGreyMask(true);
                    curTableS[i].SetBanderFrameActive(false);
                }
            }
        }
    }





    /// <summary>
    /// 玩家坐下的回调
    /// </summary>
    private void ResultOK(int id, object param)
    {
        SitDownNotify sitDown = (SitDownNotify)param;
        // Sit-down notices go through the same sequence check as Subscribe messages and stop if a
        // revert was triggered.
        if (ProcessNeedRevertGame(sitDown.body.logicSeq))
        {
            return;
        }
        int chairNum = sitDown.chairId;
        // A negative chair id means the sit-down failed, and only a message box is shown.
        if (chairNum < 0)
        {
            GameObject go = UIManager.OpenPage(UIManager.GetMessageBoxPagePath(), false);
            if (go != null)
            {
                UIMessageBoxPage messageBox = go.GetComponent<UIMessageBoxPage>();
                if (messageBox != null)
                {
                    messageBox.Init(MessageBoxType.enMessageBoxType_OK,
                        MonoSingleton<LocManager>.GetInstance().GetText(LanguageId.KEY_GAME5_SITDOWN_FAIL_TITLE),
                        MonoSingleton<LocManager>.GetInstance().GetText(LanguageId.KEY_GAME5_SITDOWN_FAIL_CONTENT),
                        OnSitDownFailConfirm);
                }
            }
            return;
        }
        ClientProto.RoomMember member = sitDown.body.member;
        ClientProto.AccountBaseInfo mainPlayer = MonoSingleton<LoginManager>.GetInstance().GetAccountBaseInfo();
        tableMoney = member.jetton;
        // Another player's seat is masked when not playing. For the local player, the seat, play
        // state and wallet label (coin minus table money) are set, and bet chips follow after a
        // second if the player joins the running round.
        if (member.id != mainPlayer.id)
        {
            Debug.Log("别人坐下了++++++++++++++++++++");
            bool playing = sitDown.body.isPlaying;
            curTableS[chairNum].SetGreyMask(!playing);
            curTableS[chairNum].ShowWaitGreyMask(!playing);
            curTableS[chairNum].CoverSits(member, false);
        }
        else
        {
            UIManager.ClosePage(UIManager.NetTipsPage);
            myChair = chairNum;
            isPlay = sitDown.body.isPlaying;
            Debug.Log("当前坐下时是否可以加入游戏" + isPlay);
            curTableS[chairNum].SetGreyMask(!isPlay);
            curTableS[chairNum].ShowWaitGreyMask(!isPlay);
            myStakes.text = MoneyFormat.Format(mainPlayer.coin - tableMoney);
            Debug.Log("我坐下了++++++++++++++++++++");
            SetSameGameBtnOnOff(true);
            isSite = true;
            curTableS[chairNum].CoverSits(member, true);
            if (isPlay)
            {
                gameState = BandarGameState.enGameState_bet;
                StartCoroutine(YanChi(chairNum, member.jetton));
            }
        }
        // The chair is recorded without duplicates, then the seat's chips, sit images and waiting
        // tip are refreshed.
        if (!tablePeople.Contains(chairNum))
        {
            tablePeople.Add(chairNum);
        }
        Debug.Log("当前在座位上的人数为" + tablePeople.Count + "当前坐下的座位号为" + chairNum);
        Debug.Log("座位号为" + chairNum);
        curTableS[chairNum].RefreshJetton(isPlay, 0, tableMoney, true, false);
        SetBtnIsShow(isSite);
        ShowTableNumber();
    }

    private void OnSitDownFailConfirm(MessageBoxResult result)
    {
        UIManager.ClosePage(UIManager.GetMessageBoxPagePath());
    }

    /// <summary>
    /// 玩家站起的回调
    /// </summary>
    private void UpdataSit(int id, object param)
    {
        Debug.Log(" ========================== BandarDAdu UpdataSit ==========================");

        int myChairNum = MonoSingleton<LobbyManager>.GetInstance().GetSelfChair();
        StandUpNotify sitDown = (StandUpNotify)param;
        // Stand-up notices pass the same sequence check as sit-downs.
        if (ProcessNeedRevertGame(sitDown.body.logicSeq))
        {
            return;
        }
        int chairNum = sitDown.chairId;
        ClientProto.AccountBaseInfo mainPlayer = MonoSingleton<LoginManager>.GetInstance().GetAccountBaseInfo();
        curTableS[chairNum].SetGreyMask(false);
        if (tablePeople.Contains(chairNum))
        {
            tablePeople.Remove(chairNum);
        }
        Debug.Log("当前在座位上的人数为" + tablePeople.Count + "当前站起来的座位号为" + chairNum);
        // The local player is recognised by comparing the account name with the seat's displayed
        // name. In that case myChair is cleared, the wallet label shows the full coin count, and
        // the buttons and stakes page close.
        if (mainPlayer.name == curTableS[chairNum].GetName())
        {
            Debug.Log("我站起来了++++++++++++++++++++");
            myChair = -1;
            Debug.Log("当前我的钱为" + mainPlayer.coin);
            Debug.Log("当前桌子上的钱为" + tableMoney);
            myStakes.text = MoneyFormat.Format(mainPlayer.coin);

            SetSameGameBtnOnOff(false);
            UIManager.ClosePage(UIManager.SaKongStakes);
            isSite = false;
        }
        else
        {
            Debug.Log("别人站起来了++++++++++++++++++++");
        }
        Debug.Log("座位号为" + chairNum);
        curTableS[chairNum].ClearInfoOnLeave(string.Empty, chairNum);
        SetBtnIsShow(isSite);


        ShowTableNumber();

        // A positive numeric reason for the local chair, as reported by LobbyManager, is shown as
        // a localized tip using that number as the LocKey.
        if (sitDown.body.reason != null && sitDown.body.reason.Length > 0 && sitDown.body.chair == myChairNum && int.Parse(sitDown.body.reason) > 0)
        {
            Debug.Log("坐不下去的原因" + sitDown.body.reason);
            TipsShow(MonoSingleton<LocManager>.GetInstance().GetText((LocKey)int.Parse(sitDown.body.reason)));
        }

    }



    private void ShowTableNumber()
    {
        // Counts seats holding any coins and checks whether any seat holds at least banderBuy. For
        // example, with banderBuy 1000 and seats at 1200 and 300, the count is 2 with a banker
        // candidate, so the tip hides and roomPlya is set.
        int num = 0;
        bool isBander = false;
        for (int i = 0; i < curTableS.Length; i++)
        {
            if (curTableS[i].GetPlayerCoinNum() > 0)
            {
                num++;
            }
        }
        for (int i = 0; i < curTableS.Length; i++)
        {
            if (curTableS[i].GetPlayerCoinNum() >= banderBuy)
            {
                isBander = true;
                break;
            }
        }
        Debug.Log("当前玩家的人数为" + num + "当前是否有Bandar" + isBander);
        if (num >= 2 && isBander == false)
        {
            ShowTip(true, 0);
            Debug.Log("玩家人数》2  等待bander");
        }
        else if (num >= 2 && isBander == true)
        {
            ShowTip(false, 0);
            roomPlya = true;
        }

        // With a single funded seat, tip 1 shows if it can be banker and tip 0 otherwise. With no
        // funded seats, the tip hides.
        if (num == 1)
        {
            if (isBander)
            {
                ShowTip(true, 1);
                Debug.Log("只有自己一个玩家 顺便进来一个玩家");
            }
            else
            {
                ShowTip(true, 0);
                Debug.Log("只有自己一个玩家 等待其他玩家成为Bander");
            }
        }
        if (num <= 0)
        {
            ShowTip(false);
        }
    }

    private void SetBtnIsShow(bool isTrue)
    {
        // Also stores isSite. When seated, every sit image is hidden. Otherwise sit images show
        // only on seats not in tablePeople, and on none once the seated count reaches curMaxTable.
        isSite = isTrue;
        for (int i = 0; i < curTableS.Length; i++)
        {
            if (isTrue)
            {
                Debug.Log("我是坐下的");
                curTableS[i].J_Ctr_ImageSit(false);
            }
            else
            {

                Debug.Log("我没有坐下");
                if (tablePeople.Contains(i) || tablePeople.Count >= curMaxTable)
                {
                    Debug.Log("当前的最大人数为" + curMaxTable + "当前已经坐了" + tablePeople.Count + "人");
                    curTableS[i].J_Ctr_ImageSit(false);
                }
                else
                {
                    curTableS[i].J_Ctr_ImageSit(true);
                }
            }

        }


    }
}
