using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The round steps of the Joker Poker root that the four pieces call: the deal and draw
/// animations, the hold, gamble and save buttons, the odds list, the jackpot board, the room
/// rebuild and the outside callers' accessors. Landscape names have an S twin for portrait.
/// </summary>
public partial class UIGame30Root : MonoBehaviour
{
    /// <summary>The jackpot board: local (normal) and online (important) jackpots.</summary>
    [SerializeField] private JokerpotBoun JokerpotBounS;
    /// <summary>The big-win banner of each layout.</summary>
    [SerializeField] private WinBigBouns winBigBouns;
    [SerializeField] private WinBigBouns winBigBounsS;

    public static UIGame30Root GetInstance()
    {
        return _instance;
    }

    public static UIGame30Root Instance()
    {
        return _instance;
    }

    /// <summary>A broadcast of this game was shown: the jackpot board is asked for its new values.</summary>
    public void UpdateBg(int smallGameType)
    {
        if (state == State.mePlayer)
        {
            SendJokerpotScore();
        }
    }

    // ---- start ----

    /// <summary>Builds the table from the room's TableInfo on both layouts, then the odds list.</summary>
    private void initOddsView()
    {
        RevertGameScene();
        OnHTPlayerEnterRoom();
        betOddsControll();
    }

    private void SetMoney()
    {
        textMoney.text = MoneyFormat.Format(myMoney);
        textMoneyS.text = MoneyFormat.Format(myMoney);
    }

    /// <summary>Binds the odds buttons of both layouts and shows the GM panel's card faces.</summary>
    private void initClickCards()
    {
        changeOdds.onClick.AddListener(ChangeOdds);
        setModle(true);
        ResetSmallCards();
        ShowHideHoldCardsButton(false);
        ShowHideHoldCardsButtonForS(false);
    }

    /// <summary>After a rebuild the jackpot board is asked for its current values.</summary>
    private void StatRevertGame()
    {
        UIManager.ClosePage(UIManager.WaitTipsPage);
        SendJokerpotScore();
    }

    /// <summary>Restores the round the server was in: cards open and waiting for the draw, or ended.</summary>
    private void ProcessGameState(JokerPokerProto.TableInfo message, JokerPokerProto.GameState gameStatus)
    {
        mGameState = (GameState)(int)gameStatus;
        isDeal = gameStatus == JokerPokerProto.GameState.Gaming;
        mCardR = !isDeal;
        setHold(isDeal);
        ShowHideHoldCardsButton(isDeal && state == State.mePlayer);
        dealOrDrw.transform.Find("Image").GetComponent<Image>().sprite = dealOrDraw[isDeal ? 1 : 0];
    }

    private void OnReConnectSceneParams(JokerPokerProto.TableInfo message, JokerPokerProto.GameState gameStatus)
    {
        bool open = gameStatus == JokerPokerProto.GameState.Gaming;
        send5joker();
        ShowHideHoldCardsButtonForS(open && state == State.mePlayer);
        dealOrDrwS.transform.Find("Image").GetComponent<Image>().sprite = dealOrDraw[open ? 1 : 0];
    }

    private void EnableHesitateCard()
    {
        ShowHideHoldCardsButton(isDeal && state == State.mePlayer);
        ShowHideHoldCardsButtonForS(isDeal && state == State.mePlayer);
    }

    // ---- deal ----

    /// <summary>Landscape hold listeners: removed, then added again when holding is allowed.</summary>
    private void setHold(bool enable)
    {
        ShowHideNumberView(false);
        ShowHideNumberView(enable);
    }

    /// <summary>Portrait hold listeners, as setHold.</summary>
    private void send5joker()
    {
        BindHoldButtons(false);
        BindHoldButtons(true);
    }

    /// <summary>The small cards of the last result are put away.</summary>
    private void hideFloatCardPool()
    {
        for (int i = 0; i < winCardList.Length; i++)
        {
            winCardList[i].gameObject.SetActive(false);
        }
    }

    /// <summary>The hold buttons under the cards: hidden (true) or shown (false).</summary>
    private void holdBtnDispear(bool disappear)
    {
        for (int i = 0; i < fiveHoldBtn.Length; i++)
        {
            fiveHoldBtn[i].gameObject.SetActive(!disappear);
        }
    }

    private void holdBtnDispearS(bool disappear)
    {
        for (int i = 0; i < fiveHoldBtnS.Length; i++)
        {
            fiveHoldBtnS[i].gameObject.SetActive(!disappear);
        }
    }

    private void winCard(bool show)
    {
        winRayol.SetActive(show);
    }

    private void winCardS(bool show)
    {
        winRayolS.SetActive(show);
    }

    private void ShowWinEffect(bool show)
    {
        winCard(show);
        winCardS(show);
    }

    /// <summary>Gamble and save are put away while a hand is played.</summary>
    private void appearGamble()
    {
        btnGmable.gameObject.SetActive(false);
        saveBtn.gameObject.SetActive(false);
    }

    private void appearGambleS(bool dealing)
    {
        btnGmableS.gameObject.SetActive(!dealing);
        saveBtnS.gameObject.SetActive(!dealing);
    }

    /// <summary>A new hand: the holds of the last one are dropped and the cards may be held once dealt.</summary>
    private IEnumerator CardPositon(bool rotate, int[] cards)
    {
        ResetHoldCards();
        yield return new WaitForSeconds(0.6f);
        mCardR = false;
        ShowHideHoldCardsButton(state == State.mePlayer);
    }

    /// <summary>Once the cards are dealt the button turns to draw and the masks go.</summary>
    private IEnumerator WeiThePerfabe()
    {
        yield return new WaitForSeconds(0.6f);
        dealOrDrw.transform.Find("Image").GetComponent<Image>().sprite = dealOrDraw[1];
        dealOrDrwS.transform.Find("Image").GetComponent<Image>().sprite = dealOrDraw[1];
        animMask.SetActive(false);
        animMaskS.SetActive(false);
    }

    private IEnumerator cardFloatS(bool up)
    {
        CleanAllHoldCard();
        yield return new WaitForSeconds(0.6f);
        ShowHideHoldCardsButtonForS(up && state == State.mePlayer);
    }

    // ---- draw ----

    /// <summary>The replaced cards are turned one by one; held cards stay.</summary>
    private IEnumerator MoveTheCard(bool rotate, int[] cards)
    {
        setHold(false);
        ShowHideHoldCardsButton(false);
        ShowHideHoldCardsButtonForS(false);
        for (int i = 0; i < 5; i++)
        {
            if (!myCard.Contains(i))
            {
                yield return new WaitForSeconds(0.1f);
                MonoSingleton<SoundManager>.GetInstance().PlayEffect(MonoSingleton<LocManager>.GetInstance().GetSoundName(FivePokerSoundId.FivePoker_CLICK));
            }
        }
        ShowDealtCards(cards);
        UpdatePokerForHead(cards);
        dealOrDrw.transform.Find("Image").GetComponent<Image>().sprite = dealOrDraw[0];
        dealOrDrwS.transform.Find("Image").GetComponent<Image>().sprite = dealOrDraw[0];
        animMask.SetActive(false);
        animMaskS.SetActive(false);
    }

    private IEnumerator SendCardForHead(bool rotate, int[] cards)
    {
        yield return new WaitForSeconds(0.6f);
        UpdatePokerForHead(cards);
    }

    /// <summary>The cards that make the winning hand keep their colour; the others are greyed.</summary>
    private IEnumerator ShowWinLoseFiveCardEffecRoutine(bool rotate, int[] cards)
    {
        yield return new WaitForSeconds(0.6f);
        ShowWinLoseFiveCardEffec(myWinCoin > 0, cards);
    }

    private void ShowWinLoseFiveCardEffec(bool isWin, int[] cards = null)
    {
        for (int i = 0; i < 5; i++)
        {
            Color color = isWin || cards == null ? Color.white : new Color(0.57f, 0.57f, 0.57f, 1f);
            fiveHold[i].transform.Find("poker").GetComponent<Image>().color = color;
            fiveHoldS[i].transform.Find("poker").GetComponent<Image>().color = color;
        }
    }

    private void Show5CardHeldEffect(bool show)
    {
        for (int i = 0; i < 5; i++)
        {
            fiveHold[i].transform.Find("ImageC").gameObject.SetActive(!show && myCard.Contains(i));
            fiveHoldS[i].transform.Find("ImageC").gameObject.SetActive(!show && myCard.Contains(i));
        }
    }

    /// <summary>A won hand: its type and win are shown, the paytable row lit, and gamble and save offered.</summary>
    private IEnumerator ShowWin(JokerPokerProto.SC_SUBS_HOLD_CARD message)
    {
        yield return new WaitForSeconds(0.6f);
        PlayWinCardTypeSound(cardWinType);
        RefreshWinCardType();
        winCardType.SetActive(true);
        cardTypeOdds[cardWinType - 1].transform.Find("num").GetComponent<Text>().text = myWinCoin.ToString();
        ShowWinEffect(true);
        if (state == State.mePlayer)
        {
            EnableGambleTools(true);
            EnableGetMoneyBtn(true);
        }
        InvokeRepeating("SendJokerpotScore", 10f, 10f);
    }

    private IEnumerator showWinlose(JokerPokerProto.SC_SUBS_HOLD_CARD message)
    {
        yield return new WaitForSeconds(0.6f);
        ShowTheWinCardType();
        winCardTypeS.SetActive(true);
        cardTypeOddsS[cardWinType - 1].transform.Find("num").GetComponent<Text>().text = myWinCoin.ToString();
    }

    /// <summary>A lost hand: no type is shown and the next deal may start.</summary>
    private IEnumerator UpdateWin(bool isWin)
    {
        yield return new WaitForSeconds(0.6f);
        winCardType.SetActive(isWin);
        ShowWinEffect(isWin);
        textMoney.text = MoneyFormat.Format(myMoney);
        OpenSchemeBtnEffec();
    }

    private IEnumerator JiSuTunkenGame(bool isWin)
    {
        yield return new WaitForSeconds(0.6f);
        winCardTypeS.SetActive(isWin);
        textMoneyS.text = MoneyFormat.Format(myMoney);
    }

    private IEnumerator ShowCardTypeTween(JokerPokerProto.SC_SUBS_HOLD_CARD message)
    {
        yield return new WaitForSeconds(0.6f);
        SetCardWinType();
        winCardTypeS.SetActive(true);
        PlayWinCardTypeSound(cardWinType);
    }

    private IEnumerator DelayEnableSelect(bool enable)
    {
        yield return new WaitForSeconds(0.6f);
        ShowHideHoldCardsButtonForS(enable);
    }

    private IEnumerator DelayShowPayTable(bool show)
    {
        yield return new WaitForSeconds(0.6f);
        winCardTypeS.SetActive(show);
    }

    private void ShowHideDealButton(bool show)
    {
        if (show)
        {
            dealOrDrwS.transform.Find("Image").GetComponent<Image>().sprite = dealOrDraw[0];
        }
    }

    private void ShowHideDrwButton(bool show)
    {
        if (show)
        {
            dealOrDrwS.transform.Find("Image").GetComponent<Image>().sprite = dealOrDraw[1];
        }
    }

    private void ShowBtnS(bool show)
    {
        dealOrDrwS.gameObject.SetActive(show && state != State.meAudience);
    }

    private void ShowHidePokerForS(bool show)
    {
        for (int i = 0; i < 5; i++)
        {
            fiveHoldS[i].transform.Find("poker").gameObject.SetActive(show);
        }
    }

    // ---- gamble and save ----

    /// <summary>Gamble and save buttons of both layouts.</summary>
    private void EnableGambleTools(bool show)
    {
        btnGmable.gameObject.SetActive(show);
        btnGmableS.gameObject.SetActive(show);
        saveBtn.gameObject.SetActive(show);
        saveBtnS.gameObject.SetActive(show);
    }

    private void EnableGamableBtn(bool enable)
    {
        btnGmable.enabled = enable;
        btnGmableS.enabled = enable;
    }

    private void EnableGetMoneyBtn(bool enable)
    {
        saveBtn.enabled = enable;
        saveBtnS.enabled = enable;
    }

    /// <summary>The balance after a save (or a refresh): a won hand's win is counted into the money; a second
    /// save while it counts ends the count.</summary>
    private void ChangeJokerFogotPost(long jetton)
    {
        UIManager.ClosePage(UIManager.WaitTipsPage);
        myMoney = jetton;
        if ((myWinCoin > 0 || isAnimScend) && cardWinType > 0)
        {
            HandleSaveCoin();
            myWinCoin = 0;
        }
        else
        {
            SetMoney();
        }
    }

    private void OnRefreshCoin()
    {
        MonoSingleton<SoundManager>.GetInstance().PlayEffect(MonoSingleton<LocManager>.GetInstance().GetSoundName(FivePokerSoundId.FivePoker_CLICK));
        UIManager.OpenPage(UIManager.WaitTipsPage, false);
        UIManager.SendGameMessage(enMSGID.CMD_GAME_MESSAGE, "30", 18, JsonUtility.ToJson(new JokerPokerProto.CS_SUBS_GAME_START { iBet = 0 }));
    }

    // ---- odds ----

    private void SetBetIndex(int index)
    {
        myOdds = betArry[index];
        changeOdds.transform.parent.Find("TextNum").GetComponent<Text>().text = myOdds.ToString();
        SetCardTypeOdds();
    }

    private void SetBetIndexForS(int index)
    {
        changeOddsS.transform.parent.Find("TextNum").GetComponent<Text>().text = betArry[index].ToString();
    }

    private void DisableOddContainerS()
    {
        oddsScrollS.SetActive(false);
    }

    /// <summary>The server's paytable multipliers, one a card type, replace the built-in ones.</summary>
    private void ChangeOdd4Ratio(int[] gameOddsList)
    {
        if (gameOddsList != null && gameOddsList.Length == Ratio.Length)
        {
            Ratio = (int[])gameOddsList.Clone();
        }
    }

    /// <summary>A hand has ended (lost, saved or gambled): a count still running ends on its figure, the bet
    /// buttons open again and the paytable shows the stake's rows.</summary>
    private void OpenSchemeBtnEffec()
    {
        mCountJumpTweenLst?.ForEach(t => t.Kill(true));
        HideSchemeEffec(false);
        SetCardTypeOdds();
    }

    /// <summary>The bet buttons are locked while a hand is played.</summary>
    private void HideSchemeEffec(bool hide)
    {
        changeOdds.enabled = !hide;
        changeOddsS.enabled = !hide;
        maxOddsS.enabled = !hide;
    }

    private void ResetSchemeEffec()
    {
        openOdd = false;
        oddsScroll.SetActive(false);
        oddsScrollS.SetActive(false);
    }

    /// <summary>Clears the paytable rows' highlight of the last win.</summary>
    private void ShowChangeOddEffec(bool show)
    {
        for (int i = 0; i < cardTypeOdds.Length; i++)
        {
            cardTypeOdds[i].transform.Find("Image").gameObject.SetActive(show);
            cardTypeOddsS[i].transform.Find("Image").gameObject.SetActive(show);
        }
    }

    // ---- GM test panel ----

    /// <summary>A card of the GM panel (1-based: 13 a suit, 53 the joker) is queued for the next deal.</summary>
    private void ChangeOdd(int card)
    {
        if (sendCard.Count >= 5)
        {
            return;
        }
        sendCard.Add(card >= 53 ? 66 : (card - 1) / 13 * 16 + (card - 1) % 13 + 1);
        string showValue = null;
        for (int i = 0; i < sendCard.Count; i++)
        {
            clickCard[i].sprite = sendCard[i] == 66 ? smlCard[52] : smlCard[sendCard[i] / 16 * 13 + sendCard[i] % 16 - 1];
            showValue = showValue + " " + sendCard[i];
        }
        sendTxt.text = "Send : /n" + showValue;
    }
}
