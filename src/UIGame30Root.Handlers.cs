/*
 * Event, network and button handlers for a five-card poker table that keeps a horizontal layout
 * and a vertical layout (the fields ending in S) in step. Server replies are handled here: the
 * hold-card result, the gamble start and end, the save-coin step, jackpot refreshes and the
 * leave-room result. Each reply updates shared fields such as myMoney, myWinCoin, cardWinType,
 * myCard, isAnimScend and the cached jackpot values, then redraws both layouts. Outgoing requests
 * are JSON-serialized protocol objects sent under game id "30", with a sub-command number that
 * tells them apart. OnDisable removes the button listeners these handlers are wired to.
 */
using DG.Tweening;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.Linq;
using UnityEngine.UI;

public partial class UIGame30Root : MonoBehaviour
{
    /// <summary>
    /// Shows the big-win amount by passing myMoney plus midValue to ChangeNumDisplay on the
    /// horizontal money text. Types 1 and 2 play different sounds but start the same win animation
    /// on both layouts; any other type only logs.
    /// </summary>
    private void HandleWinBigBoundEvent(int type, long midValue, long bigValue, long totalValue)
    {
        ChangeNumDisplay(myMoney + midValue, textMoney);

        Debug.Log("当前触发大奖的钱数为:+" + midValue);
        Debug.Log("当前我的钱为: " + myMoney);

        switch (type)
        {
            case 1:
                MonoSingleton<SoundManager>.GetInstance().PlayEffect(MonoSingleton<LocManager>.GetInstance().GetSoundName(FivePokerSound.FivePoker_Fulsh));
                StartCoroutine(winBigBouns.DoAnimForWinValue1(midValue.ToString()));
                StartCoroutine(winBigBounsS.DoAnimForWinValue1(midValue.ToString()));
                break;
            case 2:
                MonoSingleton<SoundManager>.GetInstance().PlayEffect(MonoSingleton<LocManager>.GetInstance().GetSoundName(FivePokerSound.FivePoker_Bouns));
                StartCoroutine(winBigBouns.DoAnimForWinValue1(midValue.ToString()));
                StartCoroutine(winBigBounsS.DoAnimForWinValue1(midValue.ToString()));
                break;
            default:
                Debug.Log("当前奖励没有任何触发大奖 奖励类型为 " + type);
                break;
        }
    }
    #region 测试
    /// <summary>
    /// Hides the test panel and the horizontal win-card-type banner; it is wired to closeBtn and
    /// unhooked in OnDisable.
    /// </summary>
    private void HanleTestOpen()
    {
        testObj.SetActive(false);
        winCardType.SetActive(false);
    }
    #endregion
    /// <summary>
    /// 接收到刷新jokerpot的协议
    /// </summary>
    /// <param name="rcvData"></param>
    private void HandleRefreshJokerpot(JokerPokerProto.SC_SUBS_QUERY_JACKPOT rcvData)
    {
        Debug.Log("接收到刷新jokerpot的协议");
        // The server scores are cast to int before use. Sending them to both ChangeJokerpot and
        // APIUpdateJokerForS refreshes both layouts and also caches the values for later
        // orientation switches.
        ChangeJokerpot((int)rcvData.localJackpotScore, (int)rcvData.onlineJackpotScore);
        APIUpdateJokerForS((int)rcvData.localJackpotScore, (int)rcvData.onlineJackpotScore);
    }

    #region Gamble开始/关闭
    /// <summary>
    /// 网络事件：Gamble开始
    /// </summary>
    /// <param name="rcvData"></param>
    private void HandleGambleStart(JokerPokerProto.SC_SUBS_GAMBLE_SELECT_START rcvData)
    {
        Debug.Log("接收Gamble开始+++++++++++++");
        // The page reference is kept in mGamble. All the following UI changes are skipped if the
        // page fails to open.
        mGamble = UIManager.OpenBundlePage(UIManager.FiveJokerGamble, SharedKeys.FiveJokerBundle);
        if (mGamble != null)
        {
            UIGame30Gamble theGamble = mGamble.GetComponent<UIGame30Gamble>();
            // The gamble page gets the server data, the player and this client's role (state), so
            // it can work out its own score display.
            theGamble.SetScoreState(rcvData, myPlayer, state);
            btnGmable.gameObject.SetActive(false);
            btnGmableS.gameObject.SetActive(false);
            saveBtn.gameObject.SetActive(false);
            saveBtnS.gameObject.SetActive(false);
            textMoney.text = MoneyFormat.Format(myMoney);
            // cardTypeOdds is indexed with cardWinType - 1, so this needs cardWinType to be at
            // least 1, which means a win has been recorded. The same rule applies to the vertical
            // table below.
            cardTypeOdds[cardWinType - 1].transform.Find("num").GetComponent<Text>().text = "0";

            textMoneyS.text = MoneyFormat.Format(myMoney);
            cardTypeOddsS[cardWinType - 1].transform.Find("num").GetComponent<Text>().text = "0";

            animMask.SetActive(false);
            animMaskS.SetActive(false);
        }
    }
    #endregion

    /// <summary>
    /// 改变jokerpot奖池的值
    /// </summary>
    private void ChangeJokerValue()
    {
        // Reapplies the cached localStart and onlineStart values to the horizontal jackpot
        // display, since only the vertical display is updated through APIUpdateJokerForS.
        Debug.Log("切换到横版了 当前的本地大奖为: " + localStart + " 在线大奖为：" + onlineStart);
        ChangeJokerpot(localStart, onlineStart);
    }

    /// <summary>
    /// Started by the hold-card handler only when iWinScore is above zero. After a 3-second delay
    /// it stops the hand animation and shows the win as a type 2 big-win event, with iWinScore as
    /// the amount.
    /// </summary>
    private IEnumerator WaitOpenHoldCard(JokerPokerProto.SC_SUBS_HOLD_CARD protocol)
    {
        yield return new WaitForSeconds(3f);
        myAnim.enabled = false;
        openHandAnim.SetActive(false);
        HandleWinBigBoundEvent(2, protocol.iWinScore, 0L, 0L);
    }

    #region SEND  提交
    /// <summary>
    /// Shows the wait page, then sends myWinCoin as iBet with sub-command 18. The long value is
    /// cast to int, so only amounts within int range are sent unchanged.
    /// </summary>
    private void SendSaveMessage()
    {
        MonoSingleton<SoundManager>.GetInstance().PlayEffect(MonoSingleton<LocManager>.GetInstance().GetSoundName(FivePokerSound.FivePoker_CLICK));
        UIManager.OpenPage(UIManager.WaitTipsPage, false);
        JokerPokerProto.CS_SUBS_GAME_START theSendPack = new JokerPokerProto.CS_SUBS_GAME_START();
        theSendPack.iBet = (int)myWinCoin;
        Debug.Log("发送刷新钱币的消息");
        string protocol = JsonUtility.ToJson(theSendPack);
        UIManager.SendGameMessage(enMSGID.CMD_GAME_MESSAGE, "30", 18, protocol);
    }
    #endregion

    /// <summary>
    /// 显示隐藏选牌
    /// </summary>
    /// <param name="show"></param>
    private void ShowHideSelectCard(bool show)
    {
        // Always touches exactly five entries, so fiveHoldS must hold at least five cards.
        for (int i = 0; i < 5; i++)
        {
            fiveHoldS[i].transform.Find("ImageC").gameObject.SetActive(show);
            fiveHoldS[i].GetComponent<Image>().enabled = show;
        }
    }
    /// <summary>
    /// 进入游戏请求
    /// </summary>

    private void OnHTPlayerEnterRoom()
    {
        // Restores the table from the lobby's stored enter-room body. The room's private data is a
        // JSON string that is parsed into TableInfo.
        ClientProto.SC_CMD_ROOM_ENTER_body protoco = MonoSingleton<LobbyManager>.GetInstance().GetEnterRoomBody();
        ClientProto.FixRoomInfo fixData = protoco.roomInfo;
        JokerPokerProto.TableInfo cureste = JsonUtility.FromJson<JokerPokerProto.TableInfo>(fixData.fixRoomPrivate);
        // This local GameState is a different variable from the State-typed field state used
        // elsewhere in the class. It is passed on to OnReConnectSceneParams at the end.
        JokerPokerProto.GameState state = cureste.gameStatus;
        if (cureste.sceneInfo != string.Empty)
        {
            // sceneInfo is only parsed when it is not empty. It restores the pending gamble amount
            // into myPlayer.playerWinCoin.
            JokerPokerProto.Gamble_Scene scenes = JsonUtility.FromJson<JokerPokerProto.Gamble_Scene>(cureste.sceneInfo);
            myPlayer.playerWinCoin = scenes.GambleAmount;
        }
        // The client is treated as a spectator only when the first member is someone else. An
        // empty member list falls through to the player branch.
        if (protoco.memberlist.Length > 0 && protoco.memberlist[0].id != LoginManager.GetInstance().mAccountBaseInfo.id)
        {
            Debug.Log("我是观众");
            cashierS.gameObject.SetActive(false);
            textMoneyS.transform.parent.gameObject.SetActive(false);
            dealOrDrwS.gameObject.SetActive(false);
            viewModeS.SetActive(true);
        }
        else
        {
            Debug.Log("我是玩家");
            viewModeS.SetActive(false);
        }
        winCardTypeS.SetActive(false);
        BigBounsS.gameObject.SetActive(false);
        winRayolS.SetActive(false);
        changeOddsS.transform.parent.Find("TextNum").GetComponent<Text>().text = myOdds.ToString();
        // The room serial label is shown only when gameUniqueId is not zero.
        roomPS.gameObject.SetActive(cureste.gameUniqueId == 0 ? false : true);
        roomPS.text = cureste.gameUniqueId.ToString();
        roomIdS.text = fixData.roomId.ToString();
        if (protoco.memberlist.Length > 0)
        {
            textNameS.text = protoco.memberlist[0].name;
            textMoneyS.text = MoneyFormat.Format(protoco.memberlist[0].jetton);
            // myPlayer.icon must be a numeric string, because int.Parse throws on any other text.
            headImgS.sprite = UIManager.GetHeadSprite(int.Parse(myPlayer.icon));
        }
        ShowHideSelectCard(false);
        ShowHideHoldCardsButtonForS(false);
        ShowHidePokerForS(true);
        ShowBtnS(true);
        ShowCardBacksS(true);
        dealOrDrwS.transform.Find("Image").GetComponent<Image>().sprite = dealOrDraw[0];
        // Runs last, after the vertical layout has been reset to its neutral state, so the
        // reconnect data can override those defaults.
        OnReConnectSceneParams(cureste, state);
    }
    #region Bank现金兑换
    private void OnOpenBank()
    {
        MonoSingleton<SoundManager>.GetInstance().PlayEffect(SoundType.Click);
        Debug.Log("现金兑换");

        // The Windows player always takes the first branch. On other platforms, the app identifier
        // decides whether the store/bank page or the Gartaro bank page opens.
        if (Application.identifier != LoginManager.NORMAL_APP_LIVE_ID ||
            Application.platform == RuntimePlatform.WindowsPlayer)
        {
            GameObject mExchange = UIManager.OpenPage(UIManager.GetStoreOrBankPagePath(), false);
            if (mExchange != null)
            {
                // IsBankRequireRule decides which component the opened page is read as. The
                // vertical bank page takes one extra false argument.
                if (LoginManager.IsBankRequireRule)
                {
                    UIBankPageForVertical mExchangePage = mExchange.GetComponent<UIBankPageForVertical>();
                    if (mExchangePage != null)
                    {
                        mExchangePage.OpenBankPage(true, false, "30", false);
                    }
                }
                else
                {
                    UIBankPage mExchangePage = mExchange.GetComponent<UIBankPage>();
                    if (mExchangePage != null)
                    {
                        mExchangePage.OpenBankPage(true, false, "30");
                    }
                }
            }
        }
        else
        {
            GameObject mExchange = UIManager.OpenPage(UIManager.GetBankGartaroPagePath(), false);
            if (mExchange != null)
            {
                UIBankGartaroPage mExchangePage = mExchange.GetComponent<UIBankGartaroPage>();
                if (mExchangePage != null)
                {
                    mExchangePage.OpenBankPage(true, false, "30");
                }
            }
        }
    }
    #endregion

    /// <summary>
    /// 显示隐藏竖版押注五个按钮
    /// </summary>
    /// <param name="show"></param>
    private void ShowHideNumberViewForS(bool show)
    {
        for (int i = 0; i < fiveHoldS.Length; i++)
        {
            // Card click handlers are added only when the client is the active player. Any other
            // call clears every listener on both the card and its button.
            if (show && state == State.mePlayer)
            {
                // Copying i into num gives each delegate its own index. Capturing the loop
                // variable directly would make every closure see the final value of i.
                int num = i;
                fiveHoldS[i].onClick.AddListener(delegate
                {
                    ClickCard(num);
                });

                fiveHoldBtnS[i].onClick.AddListener(delegate
                {
                    ClickCard(num);
                });
            }
            else
            {
                fiveHoldS[i].onClick.RemoveAllListeners();
                fiveHoldBtnS[i].onClick.RemoveAllListeners();
            }
        }
    }

    private void HideOddsScroll()
    {
        oddsScroll.SetActive(false);
    }

    private void OnScreenDirectionChanged(UIWhirlScp.WindowsMode direction)
    {
        // Only the horizontal and vertical modes are handled. Any other mode leaves both jackpot
        // displays unchanged.
        if (direction == UIWhirlScp.WindowsMode.Horizontal)
        {
            ChangeJokerValue();
        }
        else if (direction == UIWhirlScp.WindowsMode.Vertical)
        {
            ChangeJokerValueForS();
        }
    }

    private void OnMaxBetForS()
    {
        MonoSingleton<SoundManager>.GetInstance().PlayEffect(MonoSingleton<LocManager>.GetInstance().GetSoundName(FivePokerSound.FivePoker_GAME_coinend));
        // Selects the last entry in betArry for both layouts, so betArry must not be empty.
        // OnMaxBet below does the same.
        SetBetIndex(betArry.Count - 1);
        SetBetIndexForS(betArry.Count - 1);
    }

    private void SendQueryJokerpot()
    {
        Debug.Log("发送查询jokerpot的消息");
        // Sends a jackpot query with sub-command 19 and a zero bet.
        string protocol = JsonUtility.ToJson(new JokerPokerProto.CS_SUBS_GAME_START() { iBet = 0 });
        UIManager.SendGameMessage(enMSGID.CMD_GAME_MESSAGE, "30", 19, protocol);
    }

    private void HandleDrawEvent(int eventId, object data)
    {
        Debug.Log("==========HandleUpdateRoomDataEvent=========");
        // Room data is applied before EnableHesitateCard runs, so that call sees the updated
        // state.
        OnUpdateRoomData(eventId, data);
        EnableHesitateCard();
    }


    #region Rule规则
    private void OnOpenRule()
    {
        UIManager.OpenBundlePage(UIManager.UIGame30RulePath, SharedKeys.FiveJokerBundle);
    }
    #endregion

    void OnDisable()
    {
        // RemoveListener only removes the same method delegates that were registered. Lambda
        // listeners are cleared with RemoveAllListeners instead.
        lobby.onClick.RemoveListener(ShowLeaveConfirm);
        cashier.onClick.RemoveListener(OnOpenBank);
        dealOrDrw.onClick.RemoveListener(OnDealOrDrawClick);
        btnGmable.onClick.RemoveListener(OnToGamble);
        saveBtn.onClick.RemoveListener(SendSaveMessage);

        // Every child of oddsContainer must carry a Button, otherwise GetComponent returns null
        // and the call fails.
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
        // Clears exactly five clickCard entries.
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
    /// 根据服务器消息设置换牌显示 （用于换牌）
    /// </summary>
    /// <param name="cardSeq"></param>
    /// <param name="RandSeq"></param>
    private void SetChangedCard(int[] cardSeq, int[] RandSeq)
    {
        int i = 0, j = 0;
        // Each card position i is looked up in RandSeq. A match lifts the card to y = -15 and
        // enables its frame image. If no match is found by the last entry, the card drops to y =
        // -26 and is tinted grey. For example, with cardSeq {4, 9, 2} and RandSeq {9}, only card 1
        // is lifted, and cards 0 and 2 are greyed.
        for (i = 0; i < cardSeq.Length; i++)
        {
            for (j = 0; j < RandSeq.Length; j++)
            {
                if (cardSeq[i] == RandSeq[j])
                {
                    fiveHold[i].transform.GetComponent<RectTransform>().anchoredPosition = new Vector2(fiveHold[i].transform.GetComponent<RectTransform>().anchoredPosition.x, -15f);
                    fiveHold[i].GetComponent<Image>().enabled = true;
                    break;
                }
                // This check is only reached when the last RandSeq entry did not match, because a
                // match breaks out of the loop first. An empty RandSeq leaves the card unchanged.
                if (j == RandSeq.Length - 1 && cardSeq.Length < 6)
                {
                    fiveHold[i].transform.GetComponent<RectTransform>().anchoredPosition = new Vector2(fiveHold[i].transform.GetComponent<RectTransform>().anchoredPosition.x, -26);
                    fiveHold[i].transform.Find("poker").GetComponent<Image>().color = new Color(0.57f, 0.57f, 0.57f, 1);

                }
            }
        }
    }
    #region SelectOdd选择倍率
    private void OnChangeOdd(int index)
    {
        MonoSingleton<SoundManager>.GetInstance().PlayEffect(MonoSingleton<LocManager>.GetInstance().GetSoundName(FivePokerSound.FivePoker_GAME_coinend));
        // index selects the multiplier from betArry. Both layout labels show it before ChangeOdds
        // applies it.
        myOdds = betArry[index];
        changeOdds.transform.parent.Find("TextNum").GetComponent<Text>().text = myOdds.ToString();
        changeOddsS.transform.parent.Find("TextNum").GetComponent<Text>().text = myOdds.ToString();
        openOdd = true;
        ChangeOdds();
    }
    #endregion
    #region Gamble
    /// <summary>
    /// Gamble按钮
    /// </summary>
    private void OnToGamble()
    {
        MonoSingleton<SoundManager>.GetInstance().PlayEffect(MonoSingleton<LocManager>.GetInstance().GetSoundName(FivePokerSound.FivePoker_CLICK));
        JokerPokerProto.CS_SUBS_GAME_START theSendPack = new JokerPokerProto.CS_SUBS_GAME_START();
        // Enters the gamble round with sub-command 12, sending the current win (myWinCoin, cast to
        // int) as the stake.
        theSendPack.iBet = (int)myWinCoin;
        Debug.Log("进入GAMBLE 发送的钱为:" + myWinCoin);
        string protocol = JsonUtility.ToJson(theSendPack);
        UIManager.SendGameMessage(enMSGID.CMD_GAME_MESSAGE, "30", 12, protocol);
    }

    private void HandlerGambleEnd()
    {
        Debug.Log("接收Gamble关闭+++++++++++++");
        // Closes the gamble page, then restores the button effects through OnOpenSchemeBtnEffec.
        UIManager.ClosePage(UIManager.FiveJokerGamble);
        OpenSchemeBtnEffec();
    }

    private void HandleWhenSCSUBSHOLDCARD(JokerPokerProto.SC_SUBS_HOLD_CARD rcvData)
    {
        Debug.Log("接收第二次卡牌+++++同时游戏结束++++++++");
        // Handles the second-deal result, which ends the round. gambleButtons is replaced with a
        // fresh list before being refilled from the reply.
        myPlayer.gambleButtons = new List<int>();
        myPlayer.jetton = rcvData.allPacketJetton;

        mGameState = GameState.GameEnd;

        // The held indices replace myCard only when the reply has some. An empty list keeps the
        // previous myCard. Each index marks the card at that position on both layouts, so the
        // indices must be 0 to 4.
        if (rcvData.clientHoldSeq.Length > 0)
        {
            myCard.Clear();
            for (int i = 0; i < rcvData.clientHoldSeq.Length; i++)
            {
                myCard.Add(rcvData.clientHoldSeq[i]);
                fiveHold[rcvData.clientHoldSeq[i]].transform.Find("ImageC").gameObject.SetActive(true);
                fiveHoldS[rcvData.clientHoldSeq[i]].transform.Find("ImageC").gameObject.SetActive(true);

            }
        }
        isDeal = false;
        changeTitle.SetActive(false);
        changeTitleS.SetActive(false);
        myOdds = rcvData.iBet;
        mCardR = true;
        if (rcvData.gambleButton != null && rcvData.gambleButton.Length > 0)
        {
            for (int i = 0; i < rcvData.gambleButton.Length; i++)
            {
                myPlayer.gambleButtons.Add(rcvData.gambleButton[i]);
            }
        }
        ShowHideDealButton(false);
        ShowHideDrwButton(true);
        ShowHideHoldCardsButton(false);
        // Deals the new cards to both layouts using the same cardRot and cardList.
        StartCoroutine(MoveTheCard(cardRot, rcvData.cardList));
        ShowHideNumberViewForS(false);
        ShowBtnS(true);
        ShowHideHoldCardsButtonForS(false);
        StartCoroutine(SendCardForHead(cardRot, rcvData.cardList));

        // On a win, the payout and card type are stored and the pending SendJokerpotScore invoke
        // is cancelled. The 3-second big-win coroutine and the card-type tween then start in
        // parallel.
        if (rcvData.iWinScore > 0)
        {
            myWinCoin = rcvData.iWinScore;
            Debug.Log("我赢钱了");
            CancelInvoke("SendJokerpotScore");
            cardWinType = rcvData.winCardType;
            StartCoroutine(WaitOpenHoldCard(rcvData));
            StartCoroutine(ShowCardTypeTween(rcvData));
        }
        else
        {
            Debug.Log("我输钱了");
            // On a loss, the select and pay-table coroutines are started with false.
            StartCoroutine(DelayEnableSelect(false));
            StartCoroutine(DelayShowPayTable(false));
        }
    }
    #endregion

    /// <summary>
    /// 显示隐藏换牌按钮
    /// </summary>
    /// <param name="show"></param>
    private void ShowHideHoldCardsButton(bool show)
    {
        // Always toggles exactly five hold buttons on the horizontal cards.
        for (int i = 0; i < 5; i++)
        {
            fiveHold[i].transform.Find("Button").gameObject.SetActive(show);
        }
    }

    public void OnChangeValueTween(long start, Text toChangeValue, bool toUseSeparator, bool toUseZeroFixed, Action func = null, long startFrom = 0, bool onlyAnim = false, float times = 0.5f)
    {
        // Tweens a float from startFrom to start over the given time, casting each step to long.
        // The tween is stored in mTablePotChange so it can be killed elsewhere, and func runs when
        // it completes.
        mTablePotChange = DOTween.To(delegate (float x)
        {
            // With onlyAnim set, only the given Text is written. PadLeft(9, '0') turns 1234 into
            // "000001234", and values with more than nine digits keep their full length.
            if (onlyAnim)
            {
                if (toChangeValue == null)
                    return;

                if (toUseSeparator)
                {
                    toChangeValue.text = MoneyFormat.Format((long)x);
                }
                else
                {
                    if (toUseZeroFixed)
                    {
                        toChangeValue.text = ((long)x).ToString().PadLeft(9, '0');
                    }
                    else
                    {
                        toChangeValue.text = ((long)x).ToString();
                    }
                }
            }
            else
            {
                if (toChangeValue == null)
                    return;
                // Without onlyAnim, each step also writes textMoneyS with separators. When
                // toUseSeparator is set, textMoneyS is the only text written.
                if (toUseSeparator)
                {
                    textMoneyS.text = MoneyFormat.Format((long)x);
                }
                else
                {
                    if (toUseZeroFixed)
                    {
                        toChangeValue.text = ((long)x).ToString().PadLeft(9, '0');

                        textMoneyS.text = MoneyFormat.Format((long)x);
                    }
                    else
                    {
                        toChangeValue.text = ((long)x).ToString();
                        textMoneyS.text = MoneyFormat.Format((long)x);
                    }
                }
            }
        }, startFrom, start, times).OnComplete(delegate ()
        {
            func?.Invoke();
        });
    }

    private void APIUpdateJokerForS(int normal, int important)
    {
        // Pushes the values to the vertical jackpot widget and caches them. ChangeJokerValue and
        // ChangeJokerValueForS reapply this cache when the orientation changes.
        JokerpotBounS.OnRefreshImportant(important);
        JokerpotBounS.OnRefreshNormal(normal);
        localStart = normal;
        onlineStart = important;
    }



    /// <summary>
    /// 显示隐藏押注五个按钮
    /// </summary>
    /// <param name="show"></param>
    private void ShowHideNumberView(bool show)
    {
        for (int i = 0; i < fiveHold.Length; i++)
        {
            // Same as ShowHideNumberViewForS, but for the horizontal cards and their buttons.
            if (show && state == State.mePlayer)
            {
                int num = i;
                fiveHold[i].onClick.AddListener(delegate
                {
                    ClickCard(num);
                });

                fiveHoldBtn[i].onClick.AddListener(delegate
                {
                    ClickCard(num);
                });
            }
            else
            {
                fiveHold[i].onClick.RemoveAllListeners();
                fiveHoldBtn[i].onClick.RemoveAllListeners();
            }
        }
    }
    /// <summary>
    /// 用户请求离开房间返回过来的协议
    /// </summary>
    /// <param name="protocol"></param>
    private void HandlePlayerLeaveRoom(JokerPokerProto.SC_SUBS_LEAVE protocol)
    {
        Debug.Log("收到返回房间的消息");
        // The wait page is opened before the result is checked. A false result returns here with
        // no further change.
        UIManager.OpenPage(UIManager.WaitTipsPage, false);
        if (protocol.result == false)
        {
            return;
        }
        // All of the following applies only when the leaving player is this account. Replies about
        // other players are otherwise ignored.
        if (LoginManager.GetInstance().mAccountBaseInfo.id.CompareTo(protocol.levelPlayerId) == 0)
        {
            // The account coin is updated only when jetton is greater than -999999999.
            if (protocol.jetton > -999999999)
            {
                MonoSingleton<LoginManager>.GetInstance().SetAccountCoin(protocol.jetton);
            }

            // The scene only changes while the game state is active. A numeric reason such as "12"
            // is turned into localized text through LanguageId, a non-numeric reason is shown as
            // sent, and an empty reason or "0" leaves the reason cleared.
            if (StateMachineManager.GetStateName() == "CStateGame")
            {
                StateMachineManager.ChangeState("CStateHome", false);
                LobbyManager.GetInstance().SetBackReason(string.Empty);
                if (!string.IsNullOrEmpty(protocol.reason) && protocol.reason != "0")
                {
                    int err = 0;
                    if (int.TryParse(protocol.reason, out err))
                    {
                        LobbyManager.GetInstance().SetBackReason(MonoSingleton<LocManager>.GetInstance().GetText((LanguageId)err));
                    }
                    else
                    {
                        LobbyManager.GetInstance().SetBackReason(protocol.reason);
                    }
                }
                Debug.LogError("backReason444:" + LobbyManager.GetInstance().GetBackReason() + ":");
            }

            MonoSingleton<SoundManager>.GetInstance().PlayEffect(MonoSingleton<LocManager>.GetInstance().GetSoundName(SevenPokerSoundId.SevenPoker_GAME_OUT));
        }
    }
    #region UpdatePoker for head
    private void UpdatePokerForHead(int[] cardList)
    {
        // A null list is ignored. Otherwise at least five entries are read.
        if (cardList == null)
        {
            return;
        }
        for (int i = 0; i < 5; i++)
        {
            // Positions listed in myCard keep their current sprite, so only the replaced cards are
            // redrawn on the vertical layout.
            if (!myCard.Contains(i))
            {
                if (cardList[i] == 66)
                {
                    Debug.Log("是大王派");
                    fiveHoldS[i].transform.Find("poker").GetComponent<Image>().sprite = bigCard[53];
                }
                else
                {
                    // Maps the card value to a sprite index as (value / 16) * 13 + value % 16. For
                    // example, 35 gives 2 * 13 + 3 = 29. The value 66 is handled separately above
                    // and uses bigCard[53].
                    fiveHoldS[i].transform.Find("poker").GetComponent<Image>().sprite = bigCard[(cardList[i] / 16) * 13 + (cardList[i] % 16)];
                }

            }
        }
    }
    #endregion
    /// <summary>
    /// 杀掉动画
    /// </summary>
    /// <param name="effect"></param>

    private static void OnKillEffect(Tween effect)
    {
        // Kills the given tween. Passing null would throw.
        effect.Kill();
    }

    private void SetCardWinType()
    {
        // Nothing is shown while cardWinType is zero. txtType is indexed with cardWinType
        // directly, while the odds table uses cardWinType - 1.
        if (cardWinType != 0)
        {
            winCardTypeS.transform.Find("WIN").GetComponent<Image>().sprite = txtType[cardWinType];
            // Type 12 hides the banner background and uses an 805 by 212 size. Every other type
            // keeps the background and uses 1043 by 133.
            if (cardWinType == 12)
            {
                winCardTypeS.GetComponent<Image>().enabled = false;
                winCardTypeS.transform.Find("WIN").GetComponent<RectTransform>().sizeDelta = new Vector2(805f, 212f);
            }
            else
            {
                winCardTypeS.GetComponent<Image>().enabled = true;
                winCardTypeS.transform.Find("WIN").GetComponent<RectTransform>().sizeDelta = new Vector2(1043f, 133f);
            }
            // The row for the winning type is highlighted only when isDeal is false.
            cardTypeOddsS[cardWinType - 1].transform.Find("name").GetComponent<Outline>().enabled = !isDeal;
            cardTypeOddsS[cardWinType - 1].transform.Find("num").GetComponent<Outline>().enabled = !isDeal;
            cardTypeOddsS[cardWinType - 1].transform.Find("Image").gameObject.SetActive(!isDeal);
        }
    }
    #region SetVal显示信息

    private void SetVal(long playerMony, Text valText, bool useSep, bool useZeroFixed, string[] prfix)
    {
        string strMoney = string.Empty;
        // Zero padding takes precedence over separators when both flags are set.
        if (useZeroFixed)
        {
            strMoney = playerMony.ToString().PadLeft(9, '0');
        }
        else if (useSep)
        {
            strMoney = MoneyFormat.Format(playerMony);
        }
        else
        {
            strMoney = playerMony.ToString();
        }

        // A non-empty prefix array sends the text through SetTextValue. Otherwise the formatted
        // number is written directly.
        if (prfix != null && prfix.Length != 0)
        {
            SetTextValue(prfix, valText, strMoney);
        }
        else
        {
            valText.text = strMoney;
        }
    }
    #endregion

    private void OnMaxBet()
    {
        MonoSingleton<SoundManager>.GetInstance().PlayEffect(MonoSingleton<LocManager>.GetInstance().GetSoundName(FivePokerSound.FivePoker_GAME_coinend));
        SetBetIndex(betArry.Count - 1);
        SetBetIndexForS(betArry.Count - 1);
    }

    #region To Exit退出游戏
    private void HandleExitTip(MessageBoxResult result)
    {
        // The message box closes on any result. Only OK records the lobby function and last server
        // id "30", then sends the back-to-lobby command 32.
        UIManager.ClosePage(UIManager.GetMessageBoxPagePath());
        if (result == MessageBoxResult.OK)
        {
            UIManager.OpenPage(UIManager.WaitTipsPage, false);
            GameManager.GetInstance().SetLobbyFunction(LobbyFunction.enFunc_5Joker);
            GameManager.GetInstance().SetLastGameServerId("30");
            string protocol = JsonUtility.ToJson(new ClientProto.CS_CMD_ROOM_BACKLOBBY() { cmd = 32 });
            LMNetManager.SendRequest(protocol, false);
        }
    }
    #endregion

    private bool IsNeedRevertGame(int seq)
    {
        Debug.LogError("ISEQ:" + seq + ":" + mLogicSeq);
        // A sequence number is accepted when mLogicSeq equals seq, seq - 1 or seq - 2. For
        // example, with mLogicSeq at 5, seq 5, 6 or 7 passes, but 8 or 4 triggers a revert. A
        // revert resets mLogicSeq to -1 and asks the network layer to revert two seconds from now.
        if (mLogicSeq != seq && mLogicSeq != seq - 1 && mLogicSeq != seq - 2)
        {
            Debug.LogError("ProcessNeedRevertGame:" + seq + ":" + mLogicSeq);
            mLogicSeq = -1;
            LMNetManager.SendRevertAction(Time.realtimeSinceStartup + 2f);
            LMNetManager.UpdateRevert();
            return true;
        }
        mLogicSeq = seq;
        return false;
    }

    private void OnToGambleAgain()
    {
        MonoSingleton<SoundManager>.GetInstance().PlayEffect(MonoSingleton<LocManager>.GetInstance().GetSoundName(FivePokerSound.FivePoker_CLICK));
        JokerPokerProto.CS_SUBS_GAME_START theSendPack = new JokerPokerProto.CS_SUBS_GAME_START();
        theSendPack.iBet = (int)myWinCoin;
        Debug.Log("进入GAMBLE 发送的钱为:" + myWinCoin);
        string protocol = JsonUtility.ToJson(theSendPack);
        // Same payload as OnToGamble, sent with sub-command 14.
        UIManager.SendGameMessage(enMSGID.CMD_GAME_MESSAGE, "30", 14, protocol);
    }

    /// <summary>
    /// 改变竖版jokerpot奖池的值
    /// </summary>
    private void ChangeJokerValueForS()
    {
        // Reapplies the cached jackpot values to the vertical widget. RefreshJokerValueForS below
        // does the same.
        APIUpdateJokerForS(localStart, onlineStart);
    }

    /// <summary>
    /// 显示隐藏竖版换牌按钮
    /// </summary>
    /// <param name="show"></param>
    private void ShowHideHoldCardsButtonForS(bool show)
    {
        // Always toggles exactly five hold buttons on the vertical cards.
        for (int i = 0; i < 5; i++)
        {
            fiveHoldS[i].transform.Find("Button").gameObject.SetActive(show);
        }
    }

    private void RefreshJokerValueForS()
    {
        APIUpdateJokerForS(localStart, onlineStart);
    }

    private void ResetSmallCards()
    {
        // Restores each small card to the sprite at the same index, so smlCard needs at least as
        // many entries as cardArry.
        for (int i = 0; i < cardArry.Length; i++)
        {
            cardArry[i].GetComponent<Image>().sprite = smlCard[i];
        }
    }

    /// <summary>
    /// Read-only view of animaEnd for other components.
    /// </summary>
    public bool IsAnimaEnd
    {
        get { return animaEnd; }
    }

    #region SendOdds换倍率
    private void OnSendOdds()
    {
        ChangeOdds();
    }
    #endregion
    #region SaveSend保存钱币
    private void HandleSaveCoin()
    {
        Debug.Log("接收到保存钱币的消息");
        // Any running count-jump tweens are killed and the list is cleared before either save
        // phase runs.
        if (mCountJumpTweenLst != null)
        {
            mCountJumpTweenLst.ForEach(item => item.Kill());
            mCountJumpTweenLst.Clear();
        }
        btnGmable.gameObject.SetActive(false);
        btnGmableS.gameObject.SetActive(false);
        // isAnimScend switches between two phases. The first call animates the win into the
        // balance. The second call stops that animation and sets the final values at once.
        if (!isAnimScend) // 第一次 保存
        {
            Debug.Log("第一次点击SAVE 保存钱数");
            if (state == State.mePlayer)
            {
                SoundManager.GetInstance().PlayEffect(MonoSingleton<LocManager>.GetInstance().GetSoundName(FivePokerSound.FivePoker_CHIPS_FLY));
            }

            // Both phases read the odds rows at cardWinType - 1, so a winning type of at least 1
            // must be set.
            ChangeNumDisplay(0, cardTypeOdds[cardWinType - 1].transform.Find("num").GetComponent<Text>());
            ChangeNumDisplay(myMoney, textMoney);

            ChangeNumDisplay(0, cardTypeOddsS[cardWinType - 1].transform.Find("num").GetComponent<Text>());
            // ChangeNumDisplay returns the animation time. That time is passed to the StopTextJump
            // coroutine, which is started by name so the second phase can stop it by name.
            float time = ChangeNumDisplay(myMoney, textMoneyS);
            StartCoroutine("StopTextJump", time);
            isAnimScend = true;
        }
        else   // 第二次 保存 
        {
            Debug.Log("第二次点击SAVE 杀掉动画");
            StopCoroutine("StopTextJump");
            MonoSingleton<SoundManager>.GetInstance().StopSound(MonoSingleton<LocManager>.GetInstance().GetSoundName(FivePokerSoundId.FivePoker_CHIPS_FLY));
            isAnimScend = false;

            saveBtn.gameObject.SetActive(false);
            saveBtnS.gameObject.SetActive(false);


            textMoney.text = MoneyFormat.Format(myMoney);
            cardTypeOdds[cardWinType - 1].transform.Find("num").GetComponent<Text>().text = "0";

            textMoneyS.text = MoneyFormat.Format(myMoney);
            cardTypeOddsS[cardWinType - 1].transform.Find("num").GetComponent<Text>().text = "0";
            // After the values are set, the button effects are restored through
            // OpenSchemeBtnEffec.
            OpenSchemeBtnEffec();
        }
        // For the active player, the animation masks stay visible only during the first phase, so
        // input is blocked while the count animates.
        if (state == State.mePlayer)
        {
            animMask.SetActive(isAnimScend);
            animMaskS.SetActive(isAnimScend);
        }
    }
    #endregion
}
