/*
 * Drives the deal, hold, bet-select and win-save steps of a five-card poker screen that has two
 * mirrored views: the plain fields and the fields ending in S. Server messages such as game start,
 * gamble result and save update the shared fields (myMoney, myOdds, mCardR, cardWinType) and then
 * both views. ChangeNumDisplay animates a Text from its current number to a new one with DOTween
 * and keeps each tween in mCountJumpTweenLst, and PlayCompleted writes the final value.
 * ReceptionCards, EventUpResult and SetGambleEndMoney kill those tweens first, so an older count
 * cannot overwrite a newer value.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using DG.Tweening;
using Object = UnityEngine.Object;

public partial class UIGame30Root : MonoBehaviour
{
	/// <summary>
	/// 用于数字跳动
	/// </summary>
	public float ChangeNumDisplay(long newNum, Text curText, bool isMoney = true, bool otherDispose = false, float delay = 0, float jumpSequence = -1)
	{
		// Only the part after the last ':' is parsed, with thousands commas removed; for
		// "Win:1,250" the start is 1250 and "Win" is kept as a prefix.
		long startNum = -1;
		float endTime = 0;
		string[] sArray = curText.text.Split(':');
		if (!Int64.TryParse(sArray[sArray.Length - 1].Replace(",", ""), out startNum))
		{
			// If the text is not a number, nothing is animated or written and 0 is returned.
			return endTime;
		}

		// The tween counts from the shown value toward newNum (100 a second of the chunked time) and
		// ends on newNum.
		long addNum = startNum - newNum > 0 ? startNum - newNum : newNum - startNum;
		long preNum = 0; //上次记录值
		List<float> cutList = new List<float>();
		// A gap under 100 takes gap/100 seconds, e.g. 45 gives 0.45 s.
		if (addNum < 100)
		{
			//不足一块的金币全部直接计算
			endTime = addNum / 100.00f;
			cutList.Add(endTime);
		}
		else
		{
			//分割
			for (; addNum > 0; addNum = addNum / 10)
			{
				// Each pass takes the last three digits as one chunk of chunk/100 seconds,
				// subtracts it, then divides by 10; e.g. 12345 gives 345, 200 and 100, so 6.45 s
				// in all. The tween then counts 645 in that time, and OnComplete writes the rest.
				long Min_Num = addNum % 1000;
				if (Min_Num < 100)
				{
					// A remainder under 100 borrows a thousand when one is left, so 1050 becomes a
					// single 10.5 s chunk rather than a 0.5 s one.
					Min_Num = addNum >= 1000 ? (1000 + Min_Num) : 0;
				}

				endTime += Min_Num / 100.00f;
				cutList.Add(Min_Num / 100.00f);
				addNum = addNum - Min_Num;
			}
		}

		if (cutList.Count <= 0)
		{
			MonoSingleton<SoundManager>.GetInstance().StopSound(MonoSingleton<LocManager>.GetInstance().GetSoundName(FivePokerSoundId.FivePoker_CHIPS_FLY));
			PlayCompleted(newNum, curText, isMoney, otherDispose, null);
			return 0;
		}
		print("all time is " + endTime);

		// The list is created lazily because the kill loops elsewhere check it for null.
		if (mCountJumpTweenLst == null)
		{
			mCountJumpTweenLst = new List<Tween>();
		}

		long countNum = 0;
		Tween countTween = DOTween.To((v) =>
			{
				// The tween runs v from 0 to endTime over endTime seconds, so with preNum at 0 the
				// shown value moves from startNum toward newNum by 100 per second.
				countNum = newNum > startNum ? Math.Min(newNum, startNum + preNum + (long)(v * 100)) : Math.Max(newNum, startNum - preNum - (long)(v * 100));
				// The frame text is formatted the same way as in PlayCompleted, so the last tween
				// frame and the completion write match.
				string display;
				if (otherDispose)
				{
					// otherDispose pads to nine digits, e.g. 1234 shows as "000001234".
					display = countNum.ToString().PadLeft(9, '0');
				}
				else
				{
					if (isMoney)
					{
						display = MoneyFormat.Format(countNum);
					}
					else
					{
						display = countNum.ToString();
					}
				}

				// With a single prefix, "Win:500" has sArray ["Win","500"], and each frame writes
				// "Win:" before the counted value.
				if (sArray.Length == 1)
				{
					curText.text = display;
				}
				else
				{
					for (int i = 0; i < sArray.Length - 1; i++)
					{
						display = sArray[i] + ":" + display;
					}

					curText.text = display;
				}
			}, 0, endTime, endTime).SetDelay(delay).SetEase(Ease.Linear)
			.OnComplete(() => { PlayCompleted(newNum, curText, isMoney, otherDispose, sArray); });

		// The tween is kept so that a later message can stop the count before it writes a stale
		// value.
		mCountJumpTweenLst.Add(countTween);

		// The tween duration is returned without the delay; EventUpResult uses it to time
		// StopTextJump.
		return endTime;
	}

	void EventUpOdds(JokerPokerProto.SC_SUBS_GAMBLE_SELECT ddz)
	{
		Debug.Log("接收Gamble选择的结果+++++++++++++");
		// The result is ignored when no gamble panel exists; the amount is stored before
		// ShowResult so the panel can use it.
		if (mGamble != null)
		{
			UIGame30Gamble fge = mGamble.GetComponent<UIGame30Gamble>();
			myGambleCount = ddz.GambleAmount;
			fge.ShowResult(ddz);
		}
	}

	void ReceptionCards(JokerPokerProto.SC_SUBS_GAME_START rg)
	{
		Debug.Log("游戏开始++++接收第一次卡牌++++++++");
		// Running counts are killed first, or they would keep writing the previous round's money
		// over the new value.
		if (mCountJumpTweenLst != null)
		{
			mCountJumpTweenLst.ForEach(tween => { tween.Kill(); });
			mCountJumpTweenLst.Clear();
		}
		changeOdds.transform.parent.Find("TextNum").GetComponent<Text>().text = rg.iBet.ToString();
		changeOddsS.transform.parent.Find("TextNum").GetComponent<Text>().text = rg.iBet.ToString();
		mGameState = GameState.Gaming;
		isDeal = true;
		myWinCoin = 0;
		myOdds = rg.iBet;
		myMoney = rg.allPacketJetton;
		mCardR = true;
		BigBouns.gameObject.SetActive(false);
		btnGmable.gameObject.SetActive(false);
		changeTitle.SetActive(true);
		changeTitleS.SetActive(true);
		winCardType.SetActive(false);
		hideFloatCardPool();
		// The tint on all five card slots in both views is reset to opaque white, clearing the
		// previous round.
		for (int i = 0; i < 5; i++)
		{
			fiveHold[i].transform.Find("poker").GetComponent<Image>().color = new Color(1, 1, 1, 1);
			fiveHoldS[i].transform.Find("poker").GetComponent<Image>().color = new Color(1, 1, 1, 1);
		}

		holdBtnDispear(false);
		winCard(false);
		RefreshWinCardType();
		setHold(true);
		appearGamble();
		if (state == State.mePlayer)
		{
			MonoSingleton<SoundManager>.GetInstance().PlayEffect(MonoSingleton<LocManager>.GetInstance().GetSoundName(AudioKeys.FivePoker_CHIPS_FLY), true);
		}

		// The money counts from the shown value up or down to the server's allPacketJetton.
		ChangeNumDisplay(myMoney, textMoney, true, false, 0, -1);

		//房间倍数
		roomP.transform.parent.gameObject.SetActive(rg.periode != 0);
		roomPS.transform.parent.gameObject.SetActive(rg.periode != 0);
		roomP.text = rg.periode.ToString();
		roomPS.text = rg.periode.ToString();

		// cardRot is false only before the first deal, so the card list goes to
		// UIGame30SitchFruits once.
		if (!cardRot)
		{
			UIGame30SitchFruits.GetInstance().turnPoker();
			UIGame30SitchFruits.GetInstance().EventSendSetCards(rg.cardList);
		}

		// judge5joker ends true only if every card equals 66; the first other card sets it false
		// and stops the loop. An empty list leaves it unchanged.
		for (int i = 0; i < rg.cardList.Length; i++)
		{
			if (rg.cardList[i] == 66)
			{
				judge5joker = true;
			}
			else
			{
				judge5joker = false;
				break;
			}
		}

		StartCoroutine(DealCards(cardRot, rg.cardList));
		StartCoroutine(CardPositon(cardRot, rg.cardList));
		StartCoroutine(WeiThePerfabe());

		cardRot = true;

		//奖池
		ChangeJokerpot((int)rg.localJackpotScore, (int)rg.onlineJackpotScore);
		APIUpdateJokerForS((int)rg.localJackpotScore, (int)rg.onlineJackpotScore);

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

		//第二个界面的数值
		ChangeNumDisplay(myMoney, textMoneyS, true, false, 0, -1);

		roomPS.text = rg.periode.ToString();
	}

	public void ShowTips(string message)
	{
		GameObject tipsPage = UIManager.OpenPage(UIManager.GetTipsPagePath(), false);
		if (tipsPage != null)
		{
			UITipsPage tips = tipsPage.GetComponent<UITipsPage>();
			if (tips != null)
			{
				tips.OpenTipsPage(message, 1f);
			}
		}
	}

	//点击卡牌
	void ClickCard(int logicSeq)
	{
		// Clicking toggles the card in myCard. A held card rises to y -10 and hides its hold
		// button, and a released one drops to -26 and shows the button again, in both views.
		if (myCard.Contains(logicSeq))
		{
			myCard.Remove(logicSeq); //点击了蓝色卡牌
			fiveHold[logicSeq].transform.Find("ImageC").gameObject.SetActive(false);
			fiveHold[logicSeq].GetComponent<Image>().enabled = false;
			fiveHold[logicSeq].transform.DOLocalMoveY(-26, 0.1f);
			fiveHoldS[logicSeq].transform.Find("ImageC").gameObject.SetActive(false);
			fiveHoldS[logicSeq].GetComponent<Image>().enabled = false;
			fiveHoldS[logicSeq].transform.DOLocalMoveY(-26, 0.1f);
			Debug.Log("隐藏hold 放下卡牌");
			fiveHoldBtn[logicSeq].gameObject.SetActive(true);
			fiveHoldBtnS[logicSeq].gameObject.SetActive(true);
		}
		else
		{
			myCard.Add(logicSeq);
			fiveHold[logicSeq].transform.Find("ImageC").gameObject.SetActive(true);
			fiveHold[logicSeq].GetComponent<Image>().enabled = true;
			fiveHold[logicSeq].transform.DOLocalMoveY(-10, 0.1f);
			fiveHoldS[logicSeq].transform.Find("ImageC").gameObject.SetActive(true);
			fiveHoldS[logicSeq].GetComponent<Image>().enabled = true;
			fiveHoldS[logicSeq].transform.DOLocalMoveY(-10, 0.1f);
			Debug.Log("显示hold 抬起卡牌");
			fiveHoldBtn[logicSeq].gameObject.SetActive(false);
			fiveHoldBtnS[logicSeq].gameObject.SetActive(false);
		}
	}

	void betOddsControll()
	{
		// For each bet value, one entry is made in each of the two odds lists, named and labelled
		// with that value.
		for (int i = 0; i < betArry.Count; i++)
		{
			// n copies i because a for-loop variable is shared by every closure; without the copy,
			// every button would select betArry.Count.
			int n = i;
			GameObject prefabe = GameObject.Instantiate(betOddsPerfbe);
			GameObject prefabe1 = GameObject.Instantiate(betOddsPerfbeS);
			prefabe.transform.SetParent(oddsContainer.transform);
			prefabe.transform.localPosition = new Vector3(0, 0, 0);
			prefabe.transform.localScale = new Vector3(1, 1, 0);
			prefabe.SetActive(true);
			prefabe.transform.Find("Text").GetComponent<Text>().text = betArry[i].ToString();
			prefabe.name = betArry[i].ToString();
			
			prefabe1.transform.SetParent(oddsContainerS.transform);
			prefabe1.transform.localPosition = new Vector3(0, 0, 0);
			prefabe1.transform.localScale = new Vector3(1, 1, 0);
			prefabe1.SetActive(true);
			prefabe1.transform.Find("Text").GetComponent<Text>().text = betArry[i].ToString();
			prefabe1.name = betArry[i].ToString();

			// Both buttons run the same steps: set the bet index, show myOdds on both labels, then
			// let ChangeOdds act with openOdd true.
			prefabe.GetComponent<Button>().onClick.AddListener(delegate ()
			{
				MonoSingleton<SoundManager>.GetInstance().PlayEffect(SoundType.FivePoker_CLICK);
				SetBetIndex(n);
				changeOdds.transform.parent.Find("TextNum").GetComponent<Text>().text = myOdds.ToString();
				changeOddsS.transform.parent.Find("TextNum").GetComponent<Text>().text = myOdds.ToString();
				openOdd = true;
				ChangeOdds();
			});
			prefabe1.GetComponent<Button>().onClick.AddListener(delegate ()
			{
				MonoSingleton<SoundManager>.GetInstance().PlayEffect(SoundType.FivePoker_CLICK);
				SetBetIndex(n);
				changeOdds.transform.parent.Find("TextNum").GetComponent<Text>().text = myOdds.ToString();
				changeOddsS.transform.parent.Find("TextNum").GetComponent<Text>().text = myOdds.ToString();
				openOdd = true;
				ChangeOdds();
			});
			// Even rows get a faint white tint, giving the list alternating row shading.
			if (i % 2 == 0)
			{
				prefabe.GetComponent<Image>().color = new Color(1, 1, 1, 0.1f);
				prefabe1.GetComponent<Image>().color = new Color(1, 1, 1, 0.1f);
				prefabe.GetComponent<Image>().color = new Color(1, 1, 1, 0.1f);
				prefabe1.GetComponent<Image>().color = new Color(1, 1, 1, 0.1f);
			}
		}
	}

	void setModle(bool isRunning)
	{
		// The S-view bet buttons respond only while running for the local player; otherwise their
		// listeners are removed.
		if (isRunning && (state == State.mePlayer))
		{
			changeOddsS.onClick.AddListener(ChangeOddsS);
			maxOddsS.onClick.AddListener(OnMaxBetForS);
		}
		else
		{
			changeOddsS.onClick.RemoveListener(ChangeOddsS);
			maxOddsS.onClick.RemoveListener(OnMaxBetForS);
		}
	}

	void changeOddsFuncS()
	{
		MonoSingleton<SoundManager>.GetInstance().PlayEffect(MonoSingleton<LocManager>.GetInstance().GetSoundName(AudioKeys.FivePoker_CLICK));
		if (!openOdd)
		{
			oddsScroll.SetActive(true);
			// The dropdown is 60 units tall per bet value, capped at 300; e.g. 3 values give 180
			// and 7 give 300.
			int change = System.Math.Ceiling(betArry.Count * 1F) * 60 > 300 ? 300 : (int)System.Math.Ceiling(betArry.Count * 1F) * 60;
			(oddsScroll.transform as RectTransform).DOSizeDelta(new Vector2(143, change),
				0.2f);
			openOdd = true;
			changeOdds.transform.Find("UIarrow").localRotation = Quaternion.Euler(0, 0, 180);
		}
		else
		{
			(oddsScroll.transform as RectTransform).DOSizeDelta(new Vector2(143, 0), 0.2f).OnComplete(()=> {
				oddsScroll.SetActive(false);
			});
			changeOdds.transform.Find("UIarrow").localRotation = Quaternion.Euler(0, 0, 0);
			openOdd = false;
		}
	}

	public int getMyCardCount()
	{
		return mLogicSeq;
	}

	public void MyStart()
	{
		IsPlayBGEffectSound = true;
		MonoSingleton<SoundManager>.GetInstance().PlayEffect(MonoSingleton<LocManager>.GetInstance().GetSoundName(AudioKeys.FivePoker_BG), true);
		MonoSingleton<SoundManager>.GetInstance().PlayEffect(MonoSingleton<LocManager>.GetInstance().GetSoundName(AudioKeys.FivePoker_GAME_IN));
		// The listeners are added here and not in ChangeNumDisplay's callers, so MyStart has to
		// run before room data, game messages or reconnects can be handled.
		MonoSingleton<GlobalEventNotify>.GetInstance().AddEventListener(6, OnUpdateRoomData);
		MonoSingleton<GlobalEventNotify>.GetInstance().AddEventListener(9, OnGameMessage);
		MonoSingleton<GlobalEventNotify>.GetInstance().AddEventListener(14, OnReconnect);

		initOddsView();
		SetMoney();
		// SendJokerpotScore is called by name every 10 seconds, starting 10 seconds after MyStart.
		InvokeRepeating("SendJokerpotScore", 10, 10);
		initClickCards();
	}

	void PlayCompleted(long num, Text curText, bool isMoney, bool otherDispose, string[] splitParts)
	{
		string display = string.Empty;
		if (otherDispose)
		{
			display = num.ToString().PadLeft(9, '0');
		}
		else if (isMoney)
		{
			display = MoneyFormat.Format(num);
		}
		else
		{
			display = num.ToString();
		}

		// A null or empty prefix array writes the bare value; otherwise SetTextValue puts the
		// value back together with the prefixes.
		if (splitParts != null && splitParts.Length != 0)
		{
			SetTextValue(splitParts, curText, display);
		}
		else
		{
			curText.text = display;
		}
	}

	void removeSendCard(int index)
	{
		if (sendCard.Count == 0)
		{
			return;
		}

		// An index past the end removes nothing, but the five slots are still redrawn.
		if (sendCard.Count > index)
		{
			sendCard.RemoveAt(index);
		}

		string cardsText = null;
		for (int i = 0; i < 5; i++)
		{
			if (i < sendCard.Count)
			{
				// Code 66 uses sprite 52; other codes map as value/16*13 + value%16 - 1, e.g. 35
				// gives 2*13 + 3 - 1 = 28.
				if (sendCard[i] == 66)
				{
					clickCard[i].sprite = smlCard[52];
				}
				else
				{
					clickCard[i].sprite = smlCard[sendCard[i] / 16 * 13 + sendCard[i] % 16 - 1];
				}

				// cardsText starts null, which C# concatenates as empty, so the label reads "Send
				// : \n" followed by " a b ..." with a leading space.
				cardsText = cardsText + " " + sendCard[i];
			}
			else
			{
				// Slots past the remaining cards show the empty circle image.
				clickCard[i].sprite = btnCirlImag[0];
			}
		}

		sendTxt.text = "Send : \n" + cardsText;
	}

	void OnWhirlEnd(UIWhirlScp.WindowsMode direction)
	{
		// The orientation reported by UIWhirlScp picks which view's jackpot figures are refreshed.
		if (direction == UIWhirlScp.WindowsMode.Horizontal)
		{
			ChangeJokerValue();
		}
		else if (direction == UIWhirlScp.WindowsMode.Vertical)
		{
			ChangeJokerValueForS();
		}
	}

	//保存结果
	void EventUpResult()
	{
		UnityEngine.Debug.Log("接收到保存钱币的消息");
		// Killing the running counts lets a save during a count start fresh from the text as it
		// stands.
		if (mCountJumpTweenLst != null)
		{
			//快速领取
			mCountJumpTweenLst.ForEach(tween => { tween.Kill(); });
			mCountJumpTweenLst.Clear();
		}
		btnGmable.gameObject.SetActive(false);
		btnGmableS.gameObject.SetActive(false);
		
	    // The first save counts the win row down to 0 and the money up to myMoney; a second save
	    // while that runs stops it and writes the final values at once.
	    if (!isAnimScend)
	    {
	        UnityEngine.Debug.Log("第一次点击SAVE 保存钱数");
	        if(state == State.mePlayer)
	        {
		        MonoSingleton<SoundManager>.GetInstance().PlayEffect(MonoSingleton<LocManager>.GetInstance().GetSoundName(AudioKeys.FivePoker_CHIPS_FLY), true);
	        }

	        //自己的显示
	        ChangeNumDisplay(0, cardTypeOdds[cardWinType - 1].transform.Find("num").GetComponent<Text>(), true, false,
	            0, -1);
	        //自己的
	        ChangeNumDisplay(myMoney, textMoney, true, false, 0, -1);

	        //第二个界面的显示
	        ChangeNumDisplay(0, cardTypeOddsS[cardWinType - 1].transform.Find("num").GetComponent<Text>(), true,
	            false, 0, -1);
	        float time = ChangeNumDisplay(myMoney, textMoneyS, true, false, 0, -1);
	        // The coroutine is started by name so that StopCoroutine("StopTextJump") on the second
	        // save can stop it.
	        StartCoroutine("StopTextJump", time);
	        isAnimScend = true;
		}
		else
		{
		    UnityEngine.Debug.Log("第二次点击SAVE 杀掉动画");
		    StopCoroutine("StopTextJump");
		    MonoSingleton<SoundManager>.GetInstance().StopSound(MonoSingleton<LocManager>.GetInstance().GetSoundName(FivePokerSoundId.FivePoker_CHIPS_FLY));
		    isAnimScend = false;
		    saveBtn.gameObject.SetActive(false);
		    saveBtnS.gameObject.SetActive(false) ;
		    textMoney.text = MoneyFormat.Format(myMoney);
		    cardTypeOdds[cardWinType - 1].transform.Find("num").GetComponent<Text>().text = "0";
		    textMoneyS.text = MoneyFormat.Format(myMoney);
		    cardTypeOddsS[cardWinType - 1].transform.Find("num").GetComponent<Text>().text = "0";
		}

		// The masks are shown only while the save count is running, so with isAnimScend false they
		// are hidden again.
		if (state == State.mePlayer)
		{
			animMask.SetActive(isAnimScend);
			animMaskS.SetActive(isAnimScend);
		}
	}

	void GameAudioEvent()
	{
		// With no effect audio source, the mute state is not touched.
		if (mEffectAudioSource == null)
			return;
		if (IsPlayBGEffectSound)
		{
			if (mEffectAudioSource.isPlaying)
			{
				if (MonoSingleton<SoundManager>.GetInstance().IsEffectMute())
				{
					MonoSingleton<SoundManager>.GetInstance().MuteEffect();
				}
			}
			else
			{
				if (!MonoSingleton<SoundManager>.GetInstance().IsEffectMute())
				{
					MonoSingleton<SoundManager>.GetInstance().UnMuteEffect();
				}
			}
		}
		else
		{
			if (!MonoSingleton<SoundManager>.GetInstance().IsEffectMute())
			{
				MonoSingleton<SoundManager>.GetInstance().UnMuteEffect();
			}
		}
	}

	long changeRoomTypeToRemote(long num)
	{
		long Num_Remote = 0;
		// Integer division truncates, e.g. 250 with curRoomType 100 gives 2; a curRoomType of 0
		// throws DivideByZeroException.
		Num_Remote = num / curRoomType;
		return Num_Remote;
	}

	//hold变为false
	bool reSendNoCan()
	{
		// ReceptionCards sets mCardR true on each deal, so this returns false right after cards
		// arrive.
		return !mCardR;
	}

	long changeMyMoneyToLocal(long num)
	{
		long Num_Local = 0;
		Num_Local = num / curRoomType;
		return Num_Local;
	}

	void changeOddsNum(int index)
	{
		MonoSingleton<SoundManager>.GetInstance().PlayEffect(MonoSingleton<LocManager>.GetInstance().GetSoundName(AudioKeys.FivePoker_GAME_coinend));
		// The index is not range-checked; betArry[index] throws if it is outside the list.
		myOdds = betArry[index];
		changeOdds.transform.parent.Find("TextNum").GetComponent<Text>().text = myOdds.ToString();
		changeOddsS.transform.parent.Find("TextNum").GetComponent<Text>().text = myOdds.ToString();
		openOdd = true;
		ChangeOdds();
	}

	void OpenHelpPage()
	{
		UIManager.OpenBundlePage(UIManager.UIGame30RulePath, SharedKeys.FiveJokerBundle);
	}

	public void SetGambleEndMoney(long money)
	{
		// Pending counts are killed so they cannot overwrite the money written below.
		if (mCountJumpTweenLst != null)
		{
			mCountJumpTweenLst.ForEach(tween => { tween.Kill(); });
			mCountJumpTweenLst.Clear();
		}

		myMoney = money;
		Debug.Log("gamble结束 我的钱为" + money);
		textMoney.text = MoneyFormat.Format(myMoney);
		textMoneyS.text = MoneyFormat.Format(myMoney);
	}

	void showHoldButtonS(bool isShow)
	{
		for (int i = 0; i < 5; i++)
		{
			fiveHoldS[i].transform.Find("Button").gameObject.SetActive(isShow);
		}
	}


	void showCardBackS(bool isShow)
	{
		for (int i = 0; i < 5; i++)
		{
			fiveHoldS[i].transform.Find("Card_back").gameObject.SetActive(isShow);
		}
	}

	//点击奖励缩放
	void bigClick()
	{
		MonoSingleton<SoundManager>.GetInstance()
			.PlayEffect(MonoSingleton<LocManager>.GetInstance().GetSoundName(AudioKeys.FivePoker_GAME_coinend));
		// The last entry of betArry is selected and applied to both views.
		SetBetIndex(betArry.Count - 1);
		changeOddsNum(betArry.Count - 1);
		openOdd = true;
		ChangeOddsS(); // 更改奖区按钮上文字
	}

	void showCardTypeInfo()
	{
		// cardWinType 0 leaves the banner and the pay table as they are.
		if (cardWinType != 0)
		{
			winCardType.transform.Find("WIN").GetComponent<Image>().sprite = txtType[cardWinType];
			// Type 12 shows a larger 805x212 banner with the frame image off; every other type
			// uses 593x78 with the frame on.
			if (cardWinType == 12)
			{
				winCardType.GetComponent<Image>().enabled = false;
				winCardType.transform.Find("WIN").GetComponent<RectTransform>().sizeDelta = new Vector2(805, 212);
			}
			else
			{
				winCardType.GetComponent<Image>().enabled = true;
				winCardType.transform.Find("WIN").GetComponent<RectTransform>().sizeDelta = new Vector2(593, 78);
			}

			// The outline and highlight on the winning pay row show only when isDeal is false.
			cardTypeOdds[cardWinType - 1].transform.Find("name").GetComponent<Outline>().enabled = !isDeal;
			cardTypeOdds[cardWinType - 1].transform.Find("num").GetComponent<Outline>().enabled = !isDeal;
			cardTypeOdds[cardWinType - 1].transform.Find("Image").gameObject.SetActive(!isDeal);
		}
	}
}
