/*
 * Drives a five-card joker poker table whose widgets exist twice: plain-named ones and
 * "S"-suffixed twins that mirror them. Server replies arrive as global events 6, 9 and 14;
 * OnGameMessage drops stale replies by their logicSeq, then routes each reply to a handler by its
 * cmd number. Player actions go back as JSON through UIManager.SendGameMessage under game "30"
 * with cmd 1 (deal), 2 (draw), 12 (gamble), 14 (collect) or 19 (jackpot query). The handlers share
 * round state: isDeal, the held indices in myCard, myMoney, myOdds, myWinCoin, cardWinType and the
 * sequence counter mLogicSeq. A round runs in order: a deal while isDeal is false, then a draw
 * while it is true.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public partial class UIGame30Root : MonoBehaviour
{
  /// <summary>
  /// Shows the sprite for the winning hand in cardWinType and marks that hand's row in the pay
  /// table; a cardWinType of 0 changes nothing.
  /// </summary>
  private void RefreshWinCardType()
  {
    if (cardWinType != 0)
    {
      winCardType.transform.Find("WIN").GetComponent<Image>().sprite = txtType[cardWinType];
      
      // Type 12 gets a larger label with the frame image hidden; every other type uses the 593x78
      // label inside the frame.
      if (cardWinType == 12)
      {
        winCardType.GetComponent<Image>().enabled = false;
        winCardType.transform.Find("WIN").GetComponent<RectTransform>().sizeDelta = new Vector2(805f, 212f);
      }
      else
      {
        winCardType.GetComponent<Image>().enabled = true;
        winCardType.transform.Find("WIN").GetComponent<RectTransform>().sizeDelta = new Vector2(593f, 78f);
      }
      // cardTypeOdds is indexed from 0 while cardWinType starts at 1, so type 3 lights row 2; the
      // row is highlighted only when isDeal is false, between rounds.
      cardTypeOdds[cardWinType-1].transform.Find("name").GetComponent<Outline>().enabled = !isDeal; 
      cardTypeOdds[cardWinType-1].transform.Find("num").GetComponent<Outline>().enabled = !isDeal;
      cardTypeOdds[cardWinType-1].transform.Find("Image").gameObject.SetActive(!isDeal);
    }
  }
  private void BindHoldButtons(bool enable)
  {
    for (int index = 0; index < fiveHoldS.Length; index++)
    {
      // Listeners are added only in state State.mePlayer. Every other case removes them all, so calling
      // with true in any other state clears the buttons.
      if (enable && state == State.mePlayer)
      {
        // The lambda captures a fresh copy of the slot, so each button reports its own index
        // rather than the loop's final value.
        int num = index;
        fiveHoldS[index].onClick.AddListener(() => ClickCard(num));
        fiveHoldBtnS[index].onClick.AddListener(() => ClickCard(num));
      }
      else
      {
        fiveHoldS[index].onClick.RemoveAllListeners();
        fiveHoldBtnS[index].onClick.RemoveAllListeners();
      }
    }
  }
  /// <summary>
  /// Turns the five card faces on the plain view, leaving held slots (indices in myCard) as they
  /// are; a null array changes nothing.
  /// </summary>
  private void ShowDealtCards(int[] cards)
  {
    if (cards == null)
    {
      return;
    }
    for (int index = 0; index < 5; index++)
    {
      if (!myCard.Contains(index))
      {
        // Value 66 is handled apart from the suit/rank formula and always shows sprite 53.
        if (cards[index] == 66)
        {
          Debug.Log("是大王派");
          fiveHold[index].transform.Find("poker").GetComponent<Image>().sprite = bigCard[53];
        }
        else
        {
          // The high nibble picks a 13-card block and the low nibble the offset within it: value
          // 18 (0x12) gives 18/16*13 + 18%16 = 13 + 2 = 15.
          fiveHold[index].transform.Find("poker").GetComponent<Image>().sprite = bigCard[cards[index] / 16 * 13 + cards[index] % 16];
        }
      }
    }
  }
  /// <summary>
  /// Reply to SendJokerpotScore (cmd 19); both jackpot displays get the same two scores, cast from
  /// the message to int.
  /// </summary>
  private void OnQueryJackpot(JokerPokerProto.SC_SUBS_QUERY_JACKPOT msg)
  {
    Debug.Log("接收到刷新jokerpot的协议");
    ChangeJokerpot((int)(msg.localJackpotScore), (int)(msg.onlineJackpotScore));
    APIUpdateJokerForS((int)(msg.localJackpotScore), (int)(msg.onlineJackpotScore));
  }
  private void OnGambleSelectStart(JokerPokerProto.SC_SUBS_GAMBLE_SELECT_START msg)
  {
    Debug.Log("接收Gamble开始+++++++++++++");
    // If the gamble page fails to open, none of the buttons, texts or masks below are touched.
    mGamble = UIManager.OpenBundlePage(UIManager.FiveJokerGamble, SharedKeys.FiveJokerBundle);
    if (mGamble != null)
    {
      UIGame30Gamble gamble = mGamble.GetComponent<UIGame30Gamble>();
      gamble.SetScoreState(msg, myPlayer, state);
      btnGmable.gameObject.SetActive(false);
      btnGmableS.gameObject.SetActive(false);
      saveBtn.gameObject.SetActive(false);
      saveBtnS.gameObject.SetActive(false);
      textMoney.text = MoneyFormat.Format(myMoney);
      // The win shown on the current hand's pay row is reset to 0 on both views once it has been
      // staked in the gamble.
      cardTypeOdds[cardWinType - 1].transform.Find("num").GetComponent<Text>().text = 0.ToString();
      textMoneyS.text = MoneyFormat.Format(myMoney);
      cardTypeOddsS[cardWinType - 1].transform.Find("num").GetComponent<Text>().text = 0.ToString();
      animMask.SetActive(false);
      animMaskS.SetActive(false);
    }
  }
  /// <summary>
  /// The three event ids and handlers must match those used for adding, or the listeners stay
  /// registered.
  /// </summary>
  private void UnregisterEvents()
  {
    if (MonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate() != null)
    {
      MonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate().RemoveEventListener(6, new GlobalEventHandler(OnUpdateRoomData));
      MonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate().RemoveEventListener(9, new GlobalEventHandler(OnGameMessage));
      MonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate().RemoveEventListener(14, new GlobalEventHandler(OnReconnect));
    }
  }
  /// <summary>
  /// Rebuilds the scene after a reconnect, using the room-enter body kept by LobbyManager; with no
  /// body it does nothing.
  /// </summary>
  private void OnReconnect(int eventId, object data)
  {
    ClientProto.SC_CMD_ROOM_ENTER_body enterBody = MonoSingleton<LobbyManager>.GetInstance().GetEnterRoomBody();
    if (enterBody == null)
    {
      return;
    }
    ClientProto.FixRoomInfo roomInfo = enterBody.roomInfo;
    JokerPokerProto.TableInfo tableInfo = JsonUtility.FromJson<JokerPokerProto.TableInfo>(roomInfo.fixRoomPrivate);
    // mLogicSeq counts the deal and draw requests this client sent; a reconnect whose table
    // sequence is nonzero and equal to it means the client is already in sync, so the rebuild is
    // skipped.
    if (enterBody.isReconnect && tableInfo.logicSeq != 0 && tableInfo.logicSeq == mLogicSeq)
    {
      return;
    }
    Debug.Log("断线重连");
    MonoSingleton<SoundManager>.GetInstance().UnMuteEffect();
    RevertGameScene();
    StatRevertGame();
  }
  /// <summary>
  /// Drops every hold selection and returns all five plain-view cards to the resting height of -26
  /// with no hold mark or frame.
  /// </summary>
  private void ResetHoldCards()
  {
    myCard.Clear();
    for (int index = 0; index < 5; index++)
    {
      fiveHold[index].GetComponent<RectTransform>().anchoredPosition = new Vector2(fiveHold[index].GetComponent<RectTransform>().anchoredPosition.x, -26f);
      fiveHold[index].transform.Find("ImageC").gameObject.SetActive(false);
      fiveHold[index].GetComponent<Image>().enabled = false;
    }
  }
  private void OpenTestPanel()
  {
    testObj.SetActive(true);
    sendTxt.text = "Send : ";
    reciveTxt.text = "RECIVE : /n";
    cardTypeTxt.text = "CardType : /n";
    sendCard.Clear();
    winCardType.SetActive(false);
    for (int index = 0; index < 5; index++)
    {
      clickCard[index].sprite = btnCirlImag[0];
      reciveCard[index].sprite = btnCirlImag[1];
    }
  }
  /// <summary>
  /// Handles the server's first five cards: it resets the round state, stakes msg.iBet, and starts
  /// the dealing coroutines on both views.
  /// </summary>
  private void OnGameStart(JokerPokerProto.SC_SUBS_GAME_START msg)
  {
    Debug.Log("游戏开始++++接收第一次卡牌++++++++");
    // Stops any running money count-up so it cannot later overwrite the new balance set below.
    if (mCountJumpTweenLst != null)
    {
      mCountJumpTweenLst.ForEach(delegate (Tween e)
      {
          e.Kill();
      });
      mCountJumpTweenLst.Clear();
    }
    changeOdds.transform.parent.Find("TextNum").GetComponent<Text>().text = msg.iBet.ToString();
    changeOddsS.transform.parent.Find("TextNum").GetComponent<Text>().text = msg.iBet.ToString();
    mGameState = GameState.Gaming;
    isDeal = true;
    myWinCoin = 0L;
    myOdds = msg.iBet;
    myMoney = msg.allPacketJetton;
    mCardR = true;
    BigBouns.gameObject.SetActive(false);
    btnGmable.gameObject.SetActive(false);
    changeTitle.SetActive(true);
    changeTitleS.SetActive(true);
    winCardType.SetActive(false);
    hideFloatCardPool();
    for (int index = 0; index < 5; index++)
    {
      fiveHold[index].transform.Find("poker").GetComponent<Image>().color = new Color(1f, 1f, 1f, 1f);
      fiveHoldS[index].transform.Find("poker").GetComponent<Image>().color = new Color(1f, 1f, 1f, 1f);
    }
    holdBtnDispear(false);
    winCard(false);
    RefreshWinCardType();
    setHold(true);
    appearGamble();
    if (state == State.mePlayer)
    {
      MonoSingleton<SoundManager>.GetInstance().PlayEffect(MonoSingleton<LocManager>.GetInstance().GetSoundName(FivePokerSoundId.FivePoker_CHIPS_FLY), true);
    }
    ChangeNumDisplay(myMoney, textMoney, true, false, 0f, -1f);
    // A periode of 0 hides the round-number panel on both views; any other value shows it.
    roomP.transform.parent.gameObject.SetActive((msg.periode ==0) ? false : true);
    roomPS.transform.parent.gameObject.SetActive((msg.periode ==0) ? false : true);
    roomP.text = msg.periode.ToString();
    roomPS.text = msg.periode.ToString();

    // cardRot is false only until the first deal of this instance: that deal also triggers the
    // one-time turn in UIGame30SitchFruits and is dealt with card backs first; later deals pass
    // true.
    if (!cardRot)
    {
      UIGame30SitchFruits.GetInstance().turnPoker();
      UIGame30SitchFruits.GetInstance().EventSendSetCards(msg.cardList);
    }
    // judge5joker ends true only if every card is 66; the first other value sets it false and
    // stops. An empty list leaves it as it was.
    for (int cardIndex = 0; cardIndex < msg.cardList.Length; cardIndex++)
    {
      if (msg.cardList[cardIndex] == 66)
      {
        judge5joker = true;
      }
      else
      {
        judge5joker = false;
        break;
      }
    }
    // The three coroutines run side by side, and DealCards receives the old cardRot because
    // cardRot is set just afterwards.
    StartCoroutine(DealCards(cardRot, msg.cardList));
    StartCoroutine(CardPositon(cardRot, msg.cardList));
    StartCoroutine(WeiThePerfabe());
    cardRot = true;
    ChangeJokerpot((int)(msg.localJackpotScore), (int)(msg.onlineJackpotScore));
    APIUpdateJokerForS((int)(msg.localJackpotScore), (int)(msg.onlineJackpotScore));

    BigBounsS.gameObject.SetActive(false);
    btnGmableS.gameObject.SetActive(false);
    changeTitleS.SetActive(true);
    winCardTypeS.SetActive(false);
    ShowHideSelectCard(false);
    StartCoroutine(cardFloatS(true));
    holdBtnDispearS(false);
    winCardS(false);
    send5joker();
    appearGambleS(true);
    ChangeNumDisplay(myMoney, textMoneyS, true, false, 0f, -1f);
    roomPS.text = msg.periode.ToString();
  }
  /// <summary>
  /// Shows or hides the hold mark and frame on all five S-view cards together.
  /// </summary>
  private void ShowHoldMarksS(bool show)
  {
    for (int index = 0; index < 5; index++)
    {
      fiveHoldS[index].transform.Find("ImageC").gameObject.SetActive(show);
      fiveHoldS[index].GetComponent<Image>().enabled = show;
    }
  }
  private IEnumerator StopTextJump(float time)
  {
    // The count-up of a save has run its time: the count sound stops and the buttons and masks of
    // the save go away, as a second press of save does.
    yield return new WaitForSeconds(time);
    MonoSingleton<SoundManager>.GetInstance().StopSound(MonoSingleton<LocManager>.GetInstance().GetSoundName(FivePokerSoundId.FivePoker_CHIPS_FLY));
    isAnimScend = false;
    saveBtn.gameObject.SetActive(false);
    saveBtnS.gameObject.SetActive(false);
    animMask.SetActive(false);
    animMaskS.SetActive(false);
    OpenSchemeBtnEffec();
  }
  private void OnDestroy()
  {
    if (MonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate() != null)
    {
      MonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate().RemoveEventListener(6, new GlobalEventHandler(OnUpdateRoomData));
      MonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate().RemoveEventListener(9, new GlobalEventHandler(OnGameMessage));
      MonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate().RemoveEventListener(14, new GlobalEventHandler(OnReconnect));
    }
  }
  public void SetAnimaEnd(bool value)
  {
    animaEnd = value;
  }
  /// <summary>
  /// Fills the test panel from a GM reply: the received cards as small sprites, their values as
  /// text, and the sprite for msg.cardType.
  /// </summary>
  private void OnGmMessage(JokerPokerProto.SC_SUBS_GM_MESSAGE msg)
  {
    Debug.Log("接收GM的结果+++++++++++++");
    string cardsText = null;
    for (int index = 0; index < msg.keyCardList.Length; index++)
    {
      // cardsText starts as null, and concatenating with null yields an empty string, so the text
      // reads " v1 v2 ...".
      cardsText = cardsText + " " + msg.keyCardList[index];
      if (msg.keyCardList[index] == 66)
      {
        reciveCard[index].sprite = smlCard[52];
      }
      else
      {
        // The small-card table is shifted by one against the big one: value 18 gives 13 + 2 - 1 =
        // 14, and 66 maps to 52.
        reciveCard[index].sprite = smlCard[msg.keyCardList[index] / 16 * 13 + msg.keyCardList[index] % 16 - 1];
      }
    }
    winCardType.transform.Find("WIN").GetComponent<Image>().sprite = txtType[msg.cardType];
    winCardType.SetActive(true);
    sendCard.Clear();
    reciveTxt.text = "RECIVE : /n" + cardsText;
    cardTypeTxt.text = "CardType : /n" + msg.cardType.ToString();
  }
  private void UpdateBackgroundMusic()
  {
    if (mEffectAudioSource == null)
    {
      return;
    }
    if (IsPlayBGEffectSound)
    {
      if (mEffectAudioSource.isPlaying)
      {
        if (MonoSingleton<SoundManager>.GetInstance().IsEffectMute())
        {
          MonoSingleton<SoundManager>.GetInstance().MuteEffect();
        }
      }
      else if (!MonoSingleton<SoundManager>.GetInstance().IsEffectMute())
      {
        MonoSingleton<SoundManager>.GetInstance().UnMuteEffect();
      }
    }
    else if (!MonoSingleton<SoundManager>.GetInstance().IsEffectMute())
    {
      MonoSingleton<SoundManager>.GetInstance().UnMuteEffect();
    }
  }
  /// <summary>
  /// Sends the current win under cmd 14, which OnGameMessage later answers through
  /// closeGambleCallback; the request body is the same as the gamble request, which uses cmd 12.
  /// </summary>
  private void SendCollectWin()
  {
    MonoSingleton<SoundManager>.GetInstance().PlayEffect(MonoSingleton<LocManager>.GetInstance().GetSoundName(FivePokerSoundId.FivePoker_CLICK));
    JokerPokerProto.CS_SUBS_GAME_START request = new JokerPokerProto.CS_SUBS_GAME_START();
    request.iBet = (int)myWinCoin;
    Debug.Log("进入GAMBLE 发送的钱为:" + myWinCoin);
    string json = JsonUtility.ToJson(request);
    UIManager.SendGameMessage(enMSGID.CMD_GAME_MESSAGE, "30", 14, json);
  }
  private bool GetAnimaEnd()
  {
    return animaEnd;
  }
  /// <summary>
  /// Shared handler for the deal/draw button on both views: it starts a round when isDeal is false
  /// and otherwise submits the held cards.
  /// </summary>
  private void OnDealOrDrawClick()
  {
    // Only a new deal checks the balance: with myMoney 40 and myOdds 50 a tip is shown and nothing
    // is sent. A draw is never blocked.
    if (!isDeal && myMoney < myOdds)
    {
      string message = MonoSingleton<LocManager>.GetInstance().GetText(LanguageId.KEY_GAME5POKER_BALANCENT);
      ShowTips(message);
      return;
    }
    // The masks cover both views while the request is in flight.
    animMask.SetActive(true);
    animMaskS.SetActive(true);
    // Incremented before every deal or draw request; OnReconnect compares it against the table's
    // logicSeq.
    mLogicSeq++;
    if (!isDeal)
    {
      Debug.Log("发送游戏开始");
      if (openOdd)
      {
        (oddsScroll.transform as RectTransform).DOSizeDelta(new Vector2(143f, 0f), 0.2f, false);
        openOdd = false;
      }
      MonoSingleton<SoundManager>.GetInstance().PlayEffect(MonoSingleton<LocManager>.GetInstance().GetSoundName(FivePokerSoundId.FivePoker_GAME_START));
      MonoSingleton<SoundManager>.GetInstance().PlayEffect(MonoSingleton<LocManager>.GetInstance().GetSoundName(FivePokerSoundId.FivePoker_GAME_BET));
      string startJson = JsonUtility.ToJson(new JokerPokerProto.CS_SUBS_GAME_START
        {
          iBet = myOdds
        });
      UIManager.SendGameMessage(enMSGID.CMD_GAME_MESSAGE, "30", 1, startJson);
    }
    else
    {
      MonoSingleton<SoundManager>.GetInstance().PlayEffect(MonoSingleton<LocManager>.GetInstance().GetSoundName(FivePokerSoundId.FivePoker_CLICK));
      JokerPokerProto.CS_SUBS_HOLD_CARD holdRequest = new JokerPokerProto.CS_SUBS_HOLD_CARD();
      // myCard holds slot indices (0 to 4), not card values; e.g. holding the first and third card
      // sends [0, 2].
      holdRequest.holdCardIndexList = myCard.ToArray();
      for (int index = 0; index < myCard.Count; index++)
      {
        Debug.Log("当前我Hold的牌为" + myCard[index]);
      }
      Debug.Log("一共Hold了" + myCard.Count);
      string holdJson = JsonUtility.ToJson(holdRequest);
      UIManager.SendGameMessage(enMSGID.CMD_GAME_MESSAGE, "30", 2, holdJson);
    }
  }
  private void OnMusicToggle()
  {
    // musicD true means muted; sprite 1 shows the muted icon and sprite 0 the playing one, on both
    // views.
    musicD = !(musicD);
    mEffectAudioSource.mute = musicD;
    if (musicD)
    {
      openBtnMusic.transform.Find("Image").GetComponent<Image>().sprite = musicImg[1];
      openBtnMusicS.transform.Find("Image").GetComponent<Image>().sprite = musicImg[1];
    }
    else
    {
      openBtnMusic.transform.Find("Image").GetComponent<Image>().sprite = musicImg[0];
      openBtnMusicS.transform.Find("Image").GetComponent<Image>().sprite = musicImg[0];
    }
  }
  public void SetMoneyAfterGamble(long money)
  {
    // Count-up tweens are killed first so the balance from the gamble is the final value both
    // texts show.
    if (mCountJumpTweenLst != null)
    {
      mCountJumpTweenLst.ForEach(delegate (Tween e)
      {
          e.Kill();
      });
      mCountJumpTweenLst.Clear();
    }
      myMoney = money;
      Debug.Log("gamble结束 我的钱为" + money);
      textMoney.text = MoneyFormat.Format(myMoney);
      textMoneyS.text = MoneyFormat.Format(myMoney);
  }
  /// <summary>
  /// Handles a leave reply: the wait page always closes; on success and only for this account, it
  /// updates the coins and returns to the home state.
  /// </summary>
  private void OnLeave(JokerPokerProto.SC_SUBS_LEAVE msg)
  {
    Debug.Log("收到返回房间的消息");
    UIManager.ClosePage(UIManager.WaitTipsPage);
    if (!msg.result)
    {
      return;
    }
    if (MonoSingleton<LoginManager>.GetInstance().mAccountBaseInfo.id.CompareTo(msg.levelPlayerId) == 0)
    {
      // A jetton at or below -999999999 leaves the stored account coins unchanged.
      if (msg.jetton > -999999999L)
      {
        MonoSingleton<LoginManager>.GetInstance().SetAccountCoin(msg.jetton);
      }
      if (StateMachineManager.GetStateName() == "CStateGame")
      {
        StateMachineManager.ChangeState("CStateHome", false);
        MonoSingleton<LobbyManager>.GetInstance().SetBackReason(string.Empty);
        // The reason is numeric text for a localized string or plain text shown as is; an empty
        // reason or "0" leaves the back reason empty.
        if (!string.IsNullOrEmpty(msg.reason) && msg.reason != "0")
        {
          int reasonKey = 0;
          if (int.TryParse(msg.reason, out reasonKey))
          {
            MonoSingleton<LobbyManager>.GetInstance().SetBackReason(MonoSingleton<LocManager>.GetInstance().GetText((LanguageId)reasonKey));
          }
          else
          {
            MonoSingleton<LobbyManager>.GetInstance().SetBackReason(msg.reason);
          }
        }
        Debug.LogError("backReason444:" + MonoSingleton<LobbyManager>.GetInstance().GetBackReason() + ":");
      }
      MonoSingleton<SoundManager>.GetInstance().PlayEffect(MonoSingleton<LocManager>.GetInstance().GetSoundName(SevenPokerSoundId.SevenPoker_GAME_OUT));
    }
  }
  /// <summary>
  /// mCardR is set true in OnGameStart, which blocks card clicks until it is cleared again.
  /// </summary>
  private bool CanClickCards()
  {

    return !mCardR;
  }
  /// <summary>
  /// The game-start request is reused with iBet 0 under cmd 19; the reply comes back as cmd 19 to
  /// OnQueryJackpot.
  /// </summary>
  private void SendJokerpotScore()
  {

    Debug.Log("发送查询jokerpot的消息");
    JokerPokerProto.CS_SUBS_GAME_START request = new JokerPokerProto.CS_SUBS_GAME_START();
    request.iBet = 0;
    string json = JsonUtility.ToJson(request);
    UIManager.SendGameMessage(enMSGID.CMD_GAME_MESSAGE, "30", 19, json);
  }
  private IEnumerator DealCards(bool rotate, int[] cards)
  {
    // The cards are turned one by one on both views; the first deal (rotate false) shows the backs
    // first.
    ShowCardBacksS(!rotate);
    // One click sound every 0.1 s per card, so five cards take about half a second; a shorter
    // array ends sooner.
    for (int index = 0; index < 5 && index < cards.Length; index++)
    {
      yield return new WaitForSeconds(0.1f);
      MonoSingleton<SoundManager>.GetInstance().PlayEffect(MonoSingleton<LocManager>.GetInstance().GetSoundName(FivePokerSoundId.FivePoker_CLICK));
    }
    ShowCardBacksS(false);
    // The faces go on only after the pause, and ShowDealtCards leaves the held slots as they were.
    ShowDealtCards(cards);
    UpdatePokerForHead(cards);
  }
  private void OnUpdateRoomData(int eventId, object data)
  {
    Debug.Log("==========HandleUpdateRoomDataEvent=========");
    RevertGameScene();
    StatRevertGame();
  }
  /// <summary>
  /// Marks S-view cards by value: a card equal to any held value is raised to y -10 with its frame
  /// on; the rest drop to -26 and are greyed.
  /// </summary>
  private void MarkHeldCardsS(int[] cards, int[] heldCards)
  {
    for (int index = 0; index < cards.Length; index++)
    {
      for (int heldIndex = 0; heldIndex < heldCards.Length; heldIndex++)
      {
        if (cards[index] == heldCards[heldIndex])
        {
          fiveHoldS[index].transform.GetComponent<RectTransform>().anchoredPosition = new Vector2(fiveHoldS[index].transform.GetComponent<RectTransform>().anchoredPosition.x, -10f);
          fiveHoldS[index].GetComponent<Image>().enabled = true;
          break;
        }
        // The reset runs only after the last held value fails to match; with an empty held array
        // the inner loop never runs and no card changes.
        if (heldIndex == heldCards.Length - 1 && cards.Length < 6)
        {
          fiveHoldS[index].transform.GetComponent<RectTransform>().anchoredPosition = new Vector2(fiveHoldS[index].transform.GetComponent<RectTransform>().anchoredPosition.x, -26f);
          fiveHoldS[index].transform.Find("poker").GetComponent<Image>().color = new Color(0.57f, 0.57f, 0.57f, 1f);
        }
      }
    }
  }
  private void ShowBackConfirm()
  {
    GameObject box = UIManager.OpenPage(UIManager.GetMessageBoxPagePath(), false);
    UIMessageBoxPage page = box.GetComponent<UIMessageBoxPage>();
    if (page != null)
    {
      page.Init(MessageBoxType.enMessageBoxType_OK_CACNEL, MonoSingleton<LocManager>.GetInstance().GetText(LanguageId.KEY_NOTICE_TITLE), 
        MonoSingleton<LocManager>.GetInstance().GetText(LanguageId.KEY_BACKPAGE_BACK_MAKESURE), new MessageOnCallBack(HandleExitTip));
    }
  }
  private void ShowLeaveConfirm()
  {
    GameObject box = UIManager.OpenPage(UIManager.GetMessageBoxPagePath(), false);
    UIMessageBoxPage page = box.GetComponent<UIMessageBoxPage>();
    if (page != null)
    {
      page.Init(MessageBoxType.enMessageBoxType_OK_CACNEL, MonoSingleton<LocManager>.GetInstance().GetText(LanguageId.KEY_NOTICE_TITLE), 
        MonoSingleton<LocManager>.GetInstance().GetText(LanguageId.KEY_BACKPAGE_BACK_MAKESURE), new MessageOnCallBack(HandleExitTip));
    }
  }
  /// <summary>
  /// Stakes the current win in a gamble: myWinCoin is sent as an int under cmd 12, answered by
  /// OnGambleSelectStart.
  /// </summary>
  private void SendGambleStart()
  {
    MonoSingleton<SoundManager>.GetInstance().PlayEffect(MonoSingleton<LocManager>.GetInstance().GetSoundName(FivePokerSoundId.FivePoker_CLICK));
    JokerPokerProto.CS_SUBS_GAME_START request = new JokerPokerProto.CS_SUBS_GAME_START();
    request.iBet = (int)myWinCoin;
    Debug.Log("进入GAMBLE 发送的钱为:" + myWinCoin);
    string json = JsonUtility.ToJson(request);
    UIManager.SendGameMessage(enMSGID.CMD_GAME_MESSAGE, "30", 12, json);
  }
  /// <summary>
  /// Returns the stored _instance.
  /// </summary>
  public static UIGame30Root wqn()
  {
    return _instance;
  }
  /// <summary>
  /// When IsPlayBGEffectSound is set, the effect channel is muted before the clip plays on
  /// mEffectAudioSource.
  /// </summary>
  private void PlayEffectMusic(AudioClip clip)
  {
    Debug.Log("当前音乐名称： " + clip.name);
    if (IsPlayBGEffectSound)
    {
      MonoSingleton<SoundManager>.GetInstance().MuteEffect();
    }
    mEffectAudioSource.clip = clip;
    mEffectAudioSource.Play();
  }
  private void ShowCardBacksS(bool show)
  {
    for (int index = 0; index < 5; index++)
    {
      fiveHoldS[index].transform.Find("Card_back").gameObject.SetActive(show);
    }
  }
  /// <summary>
  /// Wires both views' buttons to the same handlers, so plain and S buttons act alike. Each enable
  /// adds the listeners again.
  /// </summary>
  private void OnEnable()
  {

    lobby.onClick.AddListener(ShowLeaveConfirm);
    cashier.onClick.AddListener(OnOpenBank);
    dealOrDrw.onClick.AddListener(OnDealOrDrawClick);
    btnGmable.onClick.AddListener(OnToGamble);
    saveBtn.onClick.AddListener(SendSaveMessage);
    openRule.onClick.AddListener(OnOpenRule);
    openBtnMusic.onClick.AddListener(OnMusicToggle);
    refreshCoin.onClick.AddListener(OnRefreshCoin);
    lobbyS.onClick.AddListener(ShowLeaveConfirm);
    cashierS.onClick.AddListener(OnOpenBank);
    dealOrDrwS.onClick.AddListener(OnDealOrDrawClick);
    btnGmableS.onClick.AddListener(OnToGamble);
    saveBtnS.onClick.AddListener(SendSaveMessage);
    openRuleS.onClick.AddListener(OnOpenRule);
    openBtnMusicS.onClick.AddListener(OnMusicToggle);
    refreshCoinS.onClick.AddListener(OnRefreshCoin);
    for (int index = 0; index < cardArry.Length; index++)
    {
      // The odds buttons pass a 1-based copy: the first button calls ChangeOdd(1).
      int card = index + 1;
      cardArry[index].GetComponent<Button>().onClick.AddListener(() => ChangeOdd(card));
    }
    for (int slot = 0; slot < 5; slot++)
    {
      int index = slot;
      clickCard[slot].GetComponent<Button>().onClick.AddListener(() => ReceiveClickCard(index));
    }
    send.onClick.AddListener(SendGameMessage);
    openBtn.onClick.AddListener(OpenTestPanel);
    emptyBtn.onClick.AddListener(OpenTestPanel);
    closeBtn.onClick.AddListener(HanleTestOpen);
  }
  /// <summary>
  /// Runs in two passes: first, replies with a logicSeq (cmds 1, 2, 12, 13 and 18) go to
  /// ProcessNeedRevertGame; second, cmd picks the handler unless that check returned true.
  /// </summary>
  private void OnGameMessage(int eventId, object data)
  {
    JokerPokerGameMessage message = (JokerPokerGameMessage)data;
    bool outdated = false;
    switch (message.cmd)
    {
    case 1:
      outdated = ProcessNeedRevertGame(message.gameStart.logicSeq);
      break;
    case 2:
      outdated = ProcessNeedRevertGame(message.holdCard.logicSeq);
      break;
    case 12:
      outdated = ProcessNeedRevertGame(message.gambleSelectStart.logicSeq);
      break;
    case 13:
      outdated = ProcessNeedRevertGame(message.gambleSelect.logicSeq);
      break;
    case 14:
    case 15:
      break;
    case 18:
      outdated = ProcessNeedRevertGame(message.refreshBalance.logicSeq);
      break;
    }
    // A true result drops the reply before any handler sees it.
    if (outdated)
    {
      return;
    }
    switch (message.cmd)
    {
    case 1:
      OnGameStart(message.gameStart);
      break;
    case 2:
      ShowFlushHoldedCard(message.holdCard);
      break;
    case 12:
      OnGambleSelectStart(message.gambleSelectStart);
      break;
    case 13:
      SelectGambleResult(message.gambleSelect);
      break;
    case 14:
      closeGambleCallback();
      break;
    // Cmds 8, 16, 17 and 19 skip the sequence check, and cmd 15 passes the check but has no
    // handler here.
    case 8:
      OnLeave(message.leave);
      break;
    case 16:
      OnGmMessage(message.gmMessage);
      break;
    case 17:
      HandleSaveCoin();
      break;
    case 18:
      RefreshBalanceCallback(message.refreshBalance);
      break;
    case 19:
      OnQueryJackpot(message.queryJackpot);
      break;
    }
  }
}
