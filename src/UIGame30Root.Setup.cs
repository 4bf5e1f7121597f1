/*
 * Sets up and tears down the click handlers for two parallel sets of table controls, and holds the
 * state and helpers of a five-card poker table: bet multipliers, held-card positions and the
 * mapping from card codes to sprites. ShowFlushHoldedCard takes the server's final-hand message,
 * records money, held positions and gamble options, then starts coroutines that reveal cards and
 * the winning hand type. RevertGameScene rebuilds the table from the room-entry body, and
 * OnRevertGameTimer and ProcessNeedRevertGame decide when that rebuild is needed by comparing
 * logic sequence numbers. Many visual updates are written to both control sets, the second named
 * with an S suffix.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;


public partial class UIGame30Root : MonoBehaviour
{


    
   /// <summary>
   /// Adds every button handler, once for each control set. Calling it twice without UnInit in
   /// between would attach each handler twice, so one click would run twice.
   /// </summary>
   void OnRegister()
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

        for (int i = 0; i < cardArry.Length; i++)
        {
            // The loop variable is copied so that each lambda keeps its own index. ChangeOdd gets
            // a 1-based value (first card button passes 1), while ReceiveClickCard below gets the
            // 0-based slot.
            int i1 = i;
            cardArry[i].GetComponent<Button>().onClick.AddListener(() => { ChangeOdd(i1 + 1);}) ;
        }

        for (int i = 0; i < 5; i++)
        {
            int num = i;
            clickCard[i].GetComponent<Button>().onClick.AddListener(() => { ReceiveClickCard(num); });
        }
        
        send.onClick.AddListener(SendGameMessage);
        
        openBtn.onClick.AddListener(OpenTestPanel);
        emptyBtn.onClick.AddListener(OpenTestPanel);
        closeBtn.onClick.AddListener(HanleTestOpen);

      


    }
    
    
    /// <summary>
    /// Removes the handlers added in OnRegister. Handlers added as lambdas can't be removed by
    /// reference, so those buttons are cleared with RemoveAllListeners, which also drops any other
    /// listeners on them.
    /// </summary>
    void UnInit()
    {
        lobby.onClick.RemoveListener(ShowLeaveConfirm);
        cashier.onClick.RemoveListener(OnOpenBank);
        dealOrDrw.onClick.RemoveListener(OnDealOrDrawClick);
        btnGmable.onClick.RemoveListener(OnToGamble);
        saveBtn.onClick.RemoveListener(SendSaveMessage);

        // Every child of oddsContainer is assumed to carry a Button; a child without one would
        // make GetComponent return null and throw here.
        for (int i = 0; i < oddsContainer.transform.childCount; i++)
        {
            oddsContainer.transform.GetChild(i).GetComponent<Button>().onClick.RemoveAllListeners();
        }

        openBtnMusic.onClick.RemoveListener(OnMusicToggle);
        refreshCoin.onClick.RemoveListener(OnRefreshCoin);
        openRule.onClick.RemoveListener(OnOpenRule);
        
        
        
        lobbyS.onClick.RemoveListener(ShowLeaveConfirm);
        openRuleS.onClick.RemoveListener(OnOpenRule);
        cashierS.onClick.RemoveListener(OnOpenBank);
        dealOrDrwS.onClick.RemoveListener(OnDealOrDrawClick);
        btnGmableS.onClick.RemoveListener(OnToGamble);
        saveBtnS.onClick.RemoveListener(SendSaveMessage);
        openBtnMusicS.onClick.RemoveListener(OnMusicToggle); 
        refreshCoinS.onClick.RemoveListener(OnRefreshCoin);



        for (int i = 0; i < cardArry.Length; i++)
        {
            cardArry[i].GetComponent<Button>().onClick.RemoveAllListeners();
        }

        for (int i = 0; i < 5; i++)
        {
            clickCard[i].GetComponent<Button>().onClick.RemoveAllListeners();
        }

        send.onClick.RemoveListener(SendGameMessage);
        openBtn.onClick.RemoveListener(OpenTestPanel);
        closeBtn.onClick.RemoveListener(HanleTestOpen);
        emptyBtn.onClick.RemoveListener(OpenTestPanel);

        
        

    }

    /// <summary>
    /// Card codes queued on the test panel. SendGameMessage sends them as wantCardList, and
    /// ReceiveClickCard removes them one slot at a time.
    /// </summary>
    List<int> sendCard = new List<int>();
    //是否播放音乐
    private bool IsPlayBGEffectSound = true;
    /// <summary>
    /// One multiplier per entry of cardTypeOdds and cardTypeOddsS. The shown value is Ratio[i] *
    /// myOdds, for example 60 * 5 = 300 for the eighth entry at a bet of 5.
    /// </summary>
    private int[] Ratio = new int[] { 1, 1, 3, 5, 7, 10, 10, 60, 120, 200, 500, 500 };
    public State state = State.None;
    private bool mCardR = true;
    /// <summary>
    /// Current bet. RevertGameScene sets it from the server's betCnt, or from the last entry of
    /// betArry when betCnt is not positive; ShowFlushHoldedCard sets it from iBet.
    /// </summary>
    private int myOdds = 1;
    /// <summary>
    /// Positions (0 to 4) of the cards the player holds. The reveal code skips these positions so
    /// that held cards are not redrawn.
    /// </summary>
    private List<int> myCard = new List<int>();
    /// <summary>
    /// Bet choices in reverse of the server's betArry order, because RevertGameScene copies that
    /// array from the end.
    /// </summary>
    private List<int> betArry = new List<int>();
    private int curRoomType = 1;
    private float times = 10f;
    private int startN = 123456;
    private PlayerInfo myPlayer = default(PlayerInfo);

    /// <summary>
    /// Clears the test panel: the queued codes, both rows of slot images and the header texts. The
    /// win-type banner is hidden as well.
    /// </summary>
    private void ResetFiveCardHolded()
    {
        testObj.SetActive(true);
        sendTxt.text = "Send : ";
        reciveTxt.text = "RECIVE : /n";
        cardTypeTxt.text = "CardType : /n";
        sendCard.Clear();
        winCardType.SetActive(false);
        for (int i = 0; i < 5; i++)
        {
            clickCard[i].sprite = btnCirlImag[0];
            reciveCard[i].sprite = btnCirlImag[1];
        }
    }

    /// <summary>
    /// Picks a clip for hand types 8 to 12. Zero returns at once, and any other value logs the type
    /// but plays nothing.
    /// </summary>
    internal void PlayWinCardTypeSound(int num)
    {
        if (num == 0)
            return;
        Debug.Log("当前游戏类型为：" + num);
        switch (num)
        {
            case 8:
                PlayBgSound(m4kAudioClip);
                break;
            case 10:
                PlayBgSound(m5kAudioClip);
                break;
            case 9:
                PlayBgSound(mStrFlushAudioClip);
                break;
            case 11:
                PlayBgSound(mRoyalFlushAudioClip);
                break;
            case 12:
                PlayBgSound(mHappyRoyalAudioClip);
                break;
        }
    }

    private void HideFiveCardHolded()
    {
        testObj.SetActive(false);
        winCardType.SetActive(false);
    }

    /// <summary>
    /// Redraws only the positions that are not held. A code of 66 goes to bigCard[53]; any other
    /// code goes to code / 16 * 13 + code % 16. Example: code 35 gives 2 * 13 + 3 = 29.
    /// wantCardList needs at least five entries.
    /// </summary>
    private void ResetFiveCardBhanded(int[] wantCardList)
    {
        if (wantCardList == null)
            return;
        for (var i = 0; i < 5; i++)
        {
            if (!myCard.Contains(i))
            {
                if (wantCardList[i] == 66)
                {
                    Debug.Log("是大王派");
                    fiveHoldS[i].transform.Find("poker").GetComponent<Image>().sprite = bigCard[53];
                }
                else
                {
                    fiveHoldS[i].transform.Find("poker").GetComponent<Image>().sprite =
                        bigCard[wantCardList[i] / 16 * 13 + wantCardList[i] % 16];
                }
            }
        }
    }
    
    /// <summary>
    /// Result timeline: wait 3s, then the replacement cards. In a controlled game only slot 0 is
    /// shown, from wantCardType[0]; otherwise each unheld slot appears 0.5s after the last. After
    /// 2s or 1s comes the win banner, or NoWin on a loss.
    /// </summary>
    private IEnumerator JiSuTunkenGameRoutine(bool isWin, int[] num)
    {
        CalcNoPersonWaitTime = 0;
        mGameState = GameState.WaitingGameOpen;
        ResetFiveCardBhanded(wantCardList: num);
        yield return new WaitForSeconds(3);
        ShowWinLoseFiveCardEffec(true);
        HideFiveCardHolded();
        if (isCtrlGame)
        {
            poker.transform.localPosition = new Vector3(_temporaryPos.x,poker.transform.localPosition.y,0);
            winCardList[0].gameObject.SetActive(true);
            winCardList[0].sprite = wantCardType[0] == 66 ? smlCard[52] : smlCard[wantCardType[0] / 16 * 13 + wantCardType[0]%16-1]; 
            clickCard[0].sprite = winCardList[0].sprite;
        }
        else
        {
            for (int i = 0; i < 5; i++)
            {
                yield return new WaitForSeconds(0.5f);
                if (!myCard.Contains(i))
                {
                    winCardList[i].gameObject.SetActive(true);
                    // Same code-to-index formula as the big cards, here applied to the small
                    // sprites less one; their joker is at 52.
                    winCardList[i].sprite = num[i] == 66 ? smlCard[52] : smlCard[num[i] / 16 * 13 + num[i] % 16 - 1];
                }
            }
        }


        if(isCtrlGame)
            yield return new WaitForSeconds(2f);
        else
            yield return new WaitForSeconds(1f);

        if (isWin)
        {
            // Types up to 10 use a sprite from txtType. Higher types play the HappyRoyal sequence
            // instead: 11 fires the animator trigger, and any other value shows the normal object.
            // That sequence adds 3.5s before the final 3s wait.
            if (cardWinType <= 10)
            {
                winCardType.GetComponent<Image>().sprite = txtType[cardWinType];    
                winCardType.SetActive(true);
            }
            else
            {
                HappyRoyalObj.SetActive(true);
                yield return new WaitForSeconds(1.5f);
                if (cardWinType == 11)
                    RoyalFulshAnim.SetTrigger("TriggerAnim");
                else
                    HappyRoyalNormal.SetActive(true);
                yield return new WaitForSeconds(2);
                HappyRoyalObj.gameObject.SetActive(false);
            }

            yield return new WaitForSeconds(3);
        }
        else
        {
            NoWin = true;
            
        }
    }


    /// <summary>
    /// Shows the balance already raised by the win, then plays a sound and the win animation on
    /// both control sets for quikey 1 or 2. Any other quikey is only logged.
    /// </summary>
    private void CalcSelfTime(int quikey, long wincoin, long localJackpot, long onlineJackpot)
    {
        
        ChangeNumDisplay(myMoney + wincoin, textMoney);
        Debug.Log("当前触发大奖的钱数为:+" + wincoin);
        Debug.Log("当前我的钱为: " + myMoney);
        switch (quikey)
        {
            case 1:
                MonoSingleton<SoundManager>.GetInstance().PlayEffect(SoundType.FivePoker_Fulsh);
                StartCoroutine(winBigBouns.DoAnimForWinValue1(wincoin.ToString()));
                StartCoroutine(winBigBounsS.DoAnimForWinValue1(wincoin.ToString()));
                break;
            case 2:
                MonoSingleton<SoundManager>.GetInstance().PlayEffect(SoundType.FivePoker_Bouns);
                StartCoroutine(winBigBouns.DoAnimForWinValue1(wincoin.ToString()));
                StartCoroutine(winBigBounsS.DoAnimForWinValue1(wincoin.ToString()));
                break;
            default:
                Debug.Log("当前奖励没有任何触发大奖 奖励类型为 " + quikey);
                break;
        }
    }

    /// <summary>
    /// Opens or closes the bet list. Open height is bet count * 60, capped at 300: four bets give
    /// 240, six give 360 and are cut to 300. Closing shrinks the list to zero height first and
    /// hides it when the tween completes. openOdd is shared with ChangeOddsS and SchemeBtn.
    /// </summary>
    private void ChangeOdds()
    {
        MonoSingleton<SoundManager>.GetInstance().PlayEffect(SoundType.FivePoker_CLICK);
        if (!openOdd)
        {
            oddsScroll.SetActive(true);
            var betArryHeight = Math.Ceiling((float)betArry.Count) * 60;
            betArryHeight = betArryHeight > 300 ? 300 : Math.Ceiling((float)betArry.Count) * 60;
            (oddsScroll.transform as RectTransform).DOSizeDelta(new Vector2(143, (int)betArryHeight), 0.2f);
            openOdd = true;
            changeOdds.transform.Find("UIarrow").localRotation = Quaternion.Euler(0, 0, 180);
        }
        else {
            (oddsScroll.transform as RectTransform).DOSizeDelta(new Vector2(143, 0), 0.2f).OnComplete(HideOddsScroll);
            changeOdds.transform.Find("UIarrow").localRotation = Quaternion.Euler(0, 0, 0);
            openOdd = false;
        }
    }

    /// <summary>
    /// Kill(false) stops the tween where it is, without jumping it to its end value.
    /// </summary>
    private static void KillTween(Tween t)
    {
        t.Kill(false);
    }

    /// <summary>
    /// Joins every piece but the last and appends ": " and money. For example {"Bet", "x"} and "50"
    /// give "Bet: 50". A single piece is replaced by money alone, and an empty array gives ": 50".
    /// </summary>
    private void SetTextValue(string[] text, Text textBox, string money)
    {
        if (text.Length != 1)
        {
            textBox.text = string.Empty;
            for (int i = 0; i < text.Length - 1; i++)
            {
                textBox.text += text[i];
            }

            textBox.text = textBox.text + ": " + money;
        }
        else
        {
            textBox.text = money;
        }
    }
    /// <summary>
    /// 显示牌型
    /// </summary>
    private void ShowTheWinCardType()
    {
        // cardWinType is used directly as an index into txtType but less one into cardTypeOddsS,
        // so type 1 highlights the first payout row. Type 12 hides the banner's background and
        // uses a different sprite size. The row is highlighted only when isDeal is false.
        if (cardWinType != 0)
        {
            winCardTypeS.transform.Find("WIN").GetComponent<Image>().sprite = txtType[cardWinType];
            if (cardWinType == 12)
            {
                winCardTypeS.GetComponent<Image>().enabled = false;
                winCardTypeS.transform.Find("WIN").GetComponent<RectTransform>().sizeDelta = new Vector2(805, 212);
            }
            else
            {
                winCardTypeS.GetComponent<Image>().enabled = true;
                winCardTypeS.transform.Find("WIN").GetComponent<RectTransform>().sizeDelta = new Vector2(1043, 133);
            }

            cardTypeOddsS[cardWinType - 1].transform.Find("name").GetComponent<Outline>().enabled = ! isDeal;
            cardTypeOddsS[cardWinType - 1].transform.Find("num").GetComponent<Outline>().enabled = ! isDeal;
            cardTypeOddsS[cardWinType - 1].transform.Find("Image").gameObject.SetActive(! isDeal);
        }
    }

    private void SendGameMessage()
    {
        // The test panel's queued codes go out as a JSON game message with the shown id arguments.
        string message = JsonUtility.ToJson(new JokerPokerProto.CS_SUBS_GM_MESSAGE()
        {
            wantCardList = sendCard.ToArray()
        });

        UIManager.SendGameMessage(enMSGID.CMD_GAME_MESSAGE,"30",16,message);
    }
    
    /// <summary>
    /// Handles the end of a hand. Gamble options are cleared and rebuilt from the message, held
    /// positions are reapplied to both card rows, and the deal state is reset. Then the reveal
    /// coroutines start, followed by either the win display or the loss path.
    /// </summary>
    private void ShowFlushHoldedCard(JokerPokerProto.SC_SUBS_HOLD_CARD message)
    {
        Debug.Log("接收第二次卡牌+++++同时游戏结束++++++++");
        myPlayer.gambleButtons = new List<int>();
        myPlayer.jetton = message.allPacketJetton;
        mGameState       = GameState.GameEnd;
        // An empty clientHoldSeq leaves myCard as it was, so the held positions from an earlier
        // call carry over.
        if (message.clientHoldSeq.Length > 0)
        {
            myCard.Clear();
            for (int i = 0; i < message.clientHoldSeq.Length; i++)
            {
                myCard.Add(message.clientHoldSeq[i]);
                fiveHold[message.clientHoldSeq[i]].transform.Find("ImageC").gameObject.SetActive(true);
                fiveHoldS[message.clientHoldSeq[i]].transform.Find("ImageC").gameObject.SetActive(true);
            }
        }
        
        isDeal = false;
        changeTitle.SetActive(false);
        changeTitleS.SetActive(false);
        myOdds              = message.iBet;
        mCardR              = true;
        if (message.gambleButton != null && message.gambleButton.Length > 0)
        {
            for (int i = 0; i < message.gambleButton.Length; i++)
            {
                myPlayer.gambleButtons.Add(message.gambleButton[i]);
            }
        }

        
        EnableGambleTools(false);
        EnableGamableBtn(true);
        EnableGetMoneyBtn(false);
        
        StartCoroutine(MoveTheCard(cardRot, message.cardList));

        ShowWinEffect(false);
        HideSchemeEffec(true);
        ShowChangeOddEffec(false);
        StartCoroutine(ShowWinLoseFiveCardEffecRoutine(cardRot, message.cardList));
        // A positive iWinScore counts as a win: the pending SendJokerpotScore invoke is cancelled,
        // and cardWinType is stored before ShowWin and showWinlose read it.
        if (message.iWinScore > 0)
        {
            myWinCoin = message.iWinScore;
            Debug.Log("我赢钱了");
            CancelInvoke("SendJokerpotScore");
            //屏幕中央显示可兑换的分数

            cardWinType = message.winCardType;
            StartCoroutine(ShowWin(message));
            StartCoroutine(showWinlose(message));
        }
        else
        {
            Debug.Log("我输钱了");
            StartCoroutine(UpdateWin(false));
            StartCoroutine(JiSuTunkenGame(false));
        }
    }

    /// <summary>
    /// Rebuilds the table from the stored room-entry body. The private table JSON carries the
    /// sequence number, bets, odds, jackpots and game state. Running jump tweens are killed first
    /// so old count-ups don't write into the restored view.
    /// </summary>
    private void RevertGameScene()
    {
        ClientProto.SC_CMD_ROOM_ENTER_body mEnterInfo = MonoSingleton<LobbyManager>.GetInstance().GetEnterRoomBody();
        ClientProto.FixRoomInfo roomInfo = mEnterInfo.roomInfo;
        JokerPokerProto.TableInfo message = JsonUtility.FromJson<JokerPokerProto.TableInfo>(roomInfo.fixRoomPrivate);
        JokerPokerProto.GameState gameStatus = message.gameStatus;
        if (mCountJumpTweenLst != null)
        {
            mCountJumpTweenLst.ForEach((Kill));
            mCountJumpTweenLst.Clear();
        }

        mLogicSeq = message.logicSeq;
        Debug.Log("当前我的心跳" + mLogicSeq);
        cardRot = false;
        curRoomType = message.roomType;
        // The first member counts as the player; if that is another account, this client only
        // watches and the money, cashier, deal and refresh controls are hidden.
        if (mEnterInfo.memberlist.Length != 0 &&
            mEnterInfo.memberlist[0].id !=
            MonoSingleton<LoginManager>.GetInstance().mAccountBaseInfo.id)
        {
            Debug.Log("我是观众");
            cashier.gameObject.SetActive(false);
            textMoney.transform.parent.gameObject.SetActive(false);
            dealOrDrw.gameObject.SetActive(false);
            refreshCoin.gameObject.SetActive(false);
            viewMode.gameObject.SetActive(true);
            state = State.meAudience;
        }
        else
        {
            state = State.mePlayer;
            mGameState = GameState.GameEnd;
            viewMode.gameObject.SetActive(false);
            Debug.Log("我是玩家");
        }

        winCardType.SetActive(false);
        BigBouns.gameObject.SetActive(false);
        winRayol.SetActive(false);
        localStart = 0;
        onlineStart = 0;
        betArry.Clear();
        // Copies the server's bets from the end, so betArry[betArry.Count - 1] is the server's
        // first entry. That entry is the default bet when betCnt is not positive.
        for (int i = message.betArry.Length - 1; i >= 0; i--)
        {
            betArry.Add(message.betArry[i]);
        }

        OpenSchemeBtnEffec();
        ChangeOdd4Ratio(message.gameOddsList);
        if (message.betCnt > 0)
        {
            myOdds = message.betCnt;
        }
        else
        {
            myOdds = betArry[betArry.Count - 1];
        }

        for (int i = 0; i < Ratio.Length; i++)
        {
            cardTypeOdds[i].transform.Find("num").GetComponent<Text>().text = Ratio[i] * myOdds + "" ;
            cardTypeOddsS[i].transform.Find("num").GetComponent<Text>().text = Ratio[i] * myOdds + "" ;
        }

        changeOdds.transform.parent.Find("TextNum").GetComponent<Text>().text = myOdds.ToString();
        roomP.transform.parent.gameObject.SetActive(message.gameUniqueId == 0 ? false : true);
        roomP.text = message.gameUniqueId.ToString();
        roomId.text = roomInfo.roomId + "";
        if (mEnterInfo.memberlist.Length > 0)
        {
            myPlayer.playerName = mEnterInfo.memberlist[0].name;
            myPlayer.jetton = mEnterInfo.memberlist[0].jetton;
            myPlayer.icon = mEnterInfo.memberlist[0].icon;
            textName.text = mEnterInfo.memberlist[0].name;
            myMoney = mEnterInfo.memberlist[0].jetton;
            headImg.sprite = UIManager.GetHeadSprite(int.Parse(myPlayer.icon));
        }

        textMoney.text = MoneyFormat.Format(myMoney);
        
        animMask.SetActive(false);
        animMaskS.SetActive(false);
        ChangeJokerpot((int)message.localJackpotScore,(int)message.onlineJackpotScore);
        APIUpdateJokerForS((int)message.localJackpotScore,(int)message.onlineJackpotScore);
        ShowWinLoseFiveCardEffec(false);
        EnableGetMoneyBtn(false);
        Show5CardHeldEffect(true);
        EnableGamableBtn(true);
        ResetSchemeEffec();
        
        dealOrDrw.transform.Find("Image").GetComponent<Image>().sprite = dealOrDraw[0];
        // StopAllCoroutines runs after the reset and before ProcessGameState, so coroutines from
        // before the rebuild end, while any that ProcessGameState starts keep running.
        StopAllCoroutines();
        if (message.bIsReset)
        {
            UIGame30SitchFruits.GetInstance().ResetShow();
        }

        ProcessGameState(message, gameStatus);
    }

    public int GetLogicSeq()
    {
        return mLogicSeq;
    }

    /// <summary>
    /// Gives a 0.7s delay before the win or lose card effect.
    /// </summary>
    private IEnumerator DelayRomotShowWinLoseFiveCardEffec(bool isWin, int[] num)
    {
        yield return new WaitForSeconds(0.7f);
        ShowWinLoseFiveCardEffec(isWin, num);
    }



    /// <summary>
    /// Does the same work as ChangeOddsS on the second control set. Open height is bet count * 90
    /// unless count * 60 exceeds 565, which gives 565; five bets give 450, ten give 565.
    /// </summary>
    private void SchemeBtn()
    {
        MonoSingleton<SoundManager>.GetInstance().PlayEffect(SoundType.FivePoker_CLICK);

        if (!openOdd)
        {
            oddsScrollS.SetActive(true);
            var betArryHeight = Math.Ceiling((float)betArry.Count) * 60;
            betArryHeight = betArryHeight > 565 ? 565 : Math.Ceiling((float)betArry.Count) * 90;
            
            (oddsScrollS.transform as RectTransform).DOSizeDelta(new Vector2(200,(int)betArryHeight),0.2f);
            openOdd = true;
            changeOddsS.transform.Find("UIarrow").localRotation = Quaternion.Euler(0,0,180);
        }
        else
        {
            (oddsScrollS.transform as RectTransform).DOSizeDelta(new Vector2(200,0),0.2f).OnComplete(DisableOddContainerS);
            openOdd = false;
            changeOddsS.transform.Find("UIarrow").localRotation = Quaternion.Euler(0,0,0);

        }
    }

    /// <summary>
    /// Skips the rebuild on a reconnect whose nonzero sequence number matches the local one, since
    /// the table is then already current. Otherwise it unmutes effects, rebuilds the scene and
    /// calls StatRevertGame.
    /// </summary>
    private void OnRevertGameTimer(int pid, object pString)
    {
        ClientProto.SC_CMD_ROOM_ENTER_body mEnterInfo = MonoSingleton<LobbyManager>.GetInstance().GetEnterRoomBody();
        if (mEnterInfo == null)
            return;
        ClientProto.FixRoomInfo roomInfo = mEnterInfo.roomInfo;
        JokerPokerProto.TableInfo message = JsonUtility.FromJson<JokerPokerProto.TableInfo>(roomInfo.fixRoomPrivate);
        if (mEnterInfo.isReconnect && message.logicSeq != 0 && message.logicSeq == mLogicSeq)
        {
                return;
        }
        Debug.Log("断线重连");
        MonoSingleton<SoundManager>.GetInstance().UnMuteEffect();
        RevertGameScene();
        StatRevertGame();
    }
    
    /// <summary>
    /// When IsPlayBGEffectSound is set, the shared effect sounds are muted while this clip plays on
    /// the table's own audio source.
    /// </summary>
    void PlayBgSound(AudioClip clip)
    {
        Debug.Log("当前音乐名称： " + clip.name);
        if(IsPlayBGEffectSound) 
            MonoSingleton<SoundManager>.GetInstance().MuteEffect();
        mEffectAudioSource.clip = clip;
        mEffectAudioSource.Play();
    }
    
   
    private void closeGambleCallback()
    {
        Debug.Log("接收Gamble关闭+++++++++++++");
        HandlerGambleEnd();
    }

    /// <summary>
    /// Accepts iseq when it equals the local sequence or is one or two ahead. With mLogicSeq 10,
    /// values 10 to 12 are stored and false is returned; 13 sets mLogicSeq to -1, asks the network
    /// manager for a revert and returns true.
    /// </summary>
    private bool ProcessNeedRevertGame(int iseq)
    {
        Debug.LogError("ISEQ:"+iseq+":"+mLogicSeq);
        if (mLogicSeq != iseq && mLogicSeq != iseq-1 && mLogicSeq != iseq-2)
        {
            Debug.LogError("ProcessNeedRevertGame:"+iseq+":"+mLogicSeq);
            mLogicSeq = -1;
             LMNetManager.SendRevertAction(Time.realtimeSinceStartup + 2);
             LMNetManager.UpdateRevert();
            return true;
        }
        mLogicSeq = iseq;
        return false;
    }

    /// <summary>
    /// Shows or hides the hold button on the first card row only.
    /// </summary>
    private void EnableOrDisableCardHold(bool isable)
    {
        for (int i = 0; i < 5; i++)
        {
            fiveHold[i].transform.Find("Button").gameObject.SetActive(isable);
        }
    }
    
    
    /// <summary>
    /// Writes the new balance to the account before updating the table display.
    /// </summary>
    private void RefreshBalanceCallback(JokerPokerProto.SC_SUBS_REFRESH_BALANCE message)
    {
        MonoSingleton<LoginManager>.GetInstance().SetAccountCoin(message.allPacketJetton);
        ChangeJokerFogotPost(message.allPacketJetton);
    }

    /// <summary>
    /// Removes the queued code at the tapped slot and redraws all five slots from what remains.
    /// Empty slots return to the blank image, and a tap past the end of the queue only redraws.
    /// </summary>
    private void ReceiveClickCard(int index)
    {
        if (sendCard.Count == 0)
            return;

        if(sendCard.Count > index)
            sendCard.RemoveAt(index);
        string showValue = null;
        for (int i = 0; i < 5; i++)
        {
            if (i < sendCard.Count)
            {

                if (sendCard[i] == 66)
                {
                    clickCard[i].sprite = smlCard[52];
                }
                else
                {
                    // Small sprites use the big-card formula less one, so code 35 maps to
                    // smlCard[28].
                    clickCard[i].sprite = smlCard[sendCard[i] / 16 * 13 + sendCard[i] % 16-1];
                }
                showValue = showValue + " " + sendCard[i];
            }
            else
            {
                clickCard[i].sprite = btnCirlImag[0];
            }
        }

        sendTxt.text = "Send : /n" + showValue;
    }

    /// <summary>
    /// KillJumpTween and Kill match the single-tween delegate shape, so they can be passed directly
    /// to List.ForEach, as RevertGameScene does.
    /// </summary>
    private static void KillJumpTween(Tween a)
    {
        a.Kill(false);
    }
    private static void Kill(Tween a)
    {
        a.Kill(false);
    }

    /// <summary>
    /// Reapplies the cached jackpot values, which only ChangeJokerpot sets.
    /// </summary>
    private void ResetReSetScreem()
    {
        Debug.Log("切换到横版了 当前的本地大奖为: "+localStart+ " 在线大奖为：" +onlineStart );
        ChangeJokerpot(localStart,onlineStart);
    }

    /// <summary>
    /// Besides updating the display, this caches both values in localStart and onlineStart so
    /// ResetReSetScreem can show them again.
    /// </summary>
    private void ChangeJokerpot(int localJackpot, int online)
    {
        JokerpotBounS.OnRefreshNormal(localJackpot);
        JokerpotBounS.OnRefreshImportant(online);
        localStart = localJackpot;
        onlineStart = online;
    }

    /// <summary>
    /// musicD true means muted. Sprite 1 is the muted icon on both control sets, sprite 0 the
    /// unmuted one.
    /// </summary>
    private void ChangeMusicState()
    {
        musicD = !musicD;
        mEffectAudioSource.mute = musicD;
        if(musicD)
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

    /// <summary>
    /// The result is dropped when no gamble panel exists; otherwise the gamble count is stored
    /// before the panel shows the result.
    /// </summary>
    private void SelectGambleResult(JokerPokerProto.SC_SUBS_GAMBLE_SELECT message)
    {
        Debug.Log("接收Gamble选择的结果+++++++++++++");
        if(mGamble != null)
        {
            var mgamble = mGamble.GetComponent<UIGame30Gamble>();
            myGambleCount = message.GambleAmount;
            mgamble.ShowResult(message);
        }
    }

    /// <summary>
    /// Stores this component as the shared instance when the object first loads.
    /// </summary>
    private void Awake()
    {
        _instance = this;
    }

    /// <summary>
    /// Same joining rule as SetTextValue: all pieces but the last, then ": " and money.
    /// </summary>
    private void SetMoneyText(string[] text, Text textBox, string money)
    {
        if (text.Length != 1)
        {
            textBox.text = string.Empty;
            for (int i = 0; i < text.Length - 1; i++)
            {
                textBox.text += text[i];
            }
            textBox.text = textBox.text + ": " + money;
        }
        else
        {
            textBox.text = money;
        }
    }
    /// <summary>
    /// 设置牌型赔率
    /// </summary>
    private void SetCardTypeOdds()
    {
        // Refreshes every payout row on both control sets from Ratio and the current bet, so it is
        // needed after any change to myOdds.
        for (int i = 0; i < Ratio.Length ; i++)
        {
            cardTypeOdds[i].transform.Find("num").GetComponent<Text>().text = Ratio[i] * myOdds + "";
            cardTypeOddsS[i].transform.Find("num").GetComponent<Text>().text = Ratio[i] * myOdds + "";
        }
    }
    /// <summary>
    /// 清空所有手牌
    /// </summary>
    private void CleanAllHoldCard()
    {
        // Forgets held positions and, on the second card row only, resets each card to y = -26,
        // hides its hold marker and hides its image.
        myCard.Clear();
        for (int i = 0; i < 5; i++)
        {
            fiveHoldS[i].GetComponent<RectTransform>().anchoredPosition = new Vector2(fiveHoldS[i].GetComponent<RectTransform>().anchoredPosition.x, -26f);

            fiveHoldS[i].transform.Find("ImageC").gameObject.SetActive(false);

            fiveHoldS[i].GetComponent<Image>().enabled = false;

        }
    }
    
    
    
    /// <summary>
    /// Same sizing as SchemeBtn. Both share openOdd with ChangeOdds, so one toggle's open state
    /// decides whether another opens or closes.
    /// </summary>
    private void ChangeOddsS()
    {
        MonoSingleton<SoundManager>.GetInstance().PlayEffect(SoundType.FivePoker_CLICK);
        if (!openOdd)
        {
            oddsScrollS.SetActive(true);
            var betArryHeight = Math.Ceiling((float)betArry.Count) * 60;
            betArryHeight = betArryHeight > 565 ? 565 : Math.Ceiling((float)betArry.Count) * 90;
            
            (oddsScrollS.transform as RectTransform).DOSizeDelta(new Vector2(200,(int)betArryHeight),0.2f);
            openOdd = true;
            changeOddsS.transform.Find("UIarrow").localRotation = Quaternion.Euler(0,0,180);
        }
        else
        {
            (oddsScrollS.transform as RectTransform).DOSizeDelta(new Vector2(200,0),0.2f).OnComplete(DisableOddContainerS);
            openOdd = false;
            changeOddsS.transform.Find("UIarrow").localRotation = Quaternion.Euler(0,0,0);

        }
    }

}
