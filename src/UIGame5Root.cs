/*
 * Drives the table screen of a card game: Start subscribes to global events and result-control
 * callbacks, and HandleGroupMessage passes each grouped server message through a sequence check
 * before handing it to its handler. The handlers update the seats in mGamePlayerList, the chip
 * stacks in the parallel arrays mGame5AllinChipsRoot and mGame5AllinChipsText, the pot total
 * mAllGameChip, and the player's coin balance. A Spine character animation is driven by flags that
 * OnGrilAniComplete reads and SetGrilAniStand clears. When a sequence number falls outside the
 * accepted window, the message is dropped and a recovery animation runs.
 */
using System;
using DG.Tweening;
using Game5;
using Spine;
using UnityEngine;
using UnityEngine.UI;

public partial class UIGame5Root : MonoBehaviour
{
	/// <summary>
	/// Spine Complete callback hooked up in Start. It counts finished loops. Once grilAniDoTimes
	/// reaches grilAniDoMost and a deal, random or table animation is running, the character
	/// returns to standing and the random-action timer restarts. Example: after GirlShhotTable sets
	/// the limit to 2, the second completion switches to stand. Because SetGrilAniStand sets the
	/// limit to 0, later completions reach the first branch with every flag false and do nothing.
	/// </summary>
	private void OnGrilAniComplete(TrackEntry entry)
	{
		this.grilAniDoTimes++;
		if (this.grilAniDoTimes >= this.grilAniDoMost)
		{
			// The stand switch happens only while one of these animation flags is set.
			if (this.mNowIsFaPaiAni || this.mNowIsRandomDoAni || this.mNowIsTableAni)
			{
				this.SetGrilAniStand();
				this.mIsGrilRandomDo = true;
				this.mCurRandomDoStartTime = Time.realtimeSinceStartup;
			}
		}
		else if (this.mNowIsFaPaiAni)
		{
			// Each deal-animation loop that finishes before the limit plays the send-card sound
			// once.
			MonoSingleton<SoundManager>.GetInstance().PlayEffect(MonoSingleton<LocManager>.GetInstance().GetSoundName(DominoSoundId.DOMINO_SEND_CARD));
		}
	}

	/// <summary>
	/// Returns true unless the player's own account id appears in the room-enter member list. It
	/// also returns true when either the account info or the room body is null.
	/// </summary>
	private bool isSpeReconnect()
	{
		bool flag = true;
		ClientProto.AccountBaseInfo accountBaseInfo = MonoSingleton<LoginManager>.GetInstance().GetAccountBaseInfo();
		ClientProto.SC_CMD_ROOM_ENTER_body roomInfo = MonoSingleton<LobbyManager>.GetInstance().GetEnterRoomBody();
		if (accountBaseInfo != null && roomInfo != null)
		{
			string id = accountBaseInfo.id;
			for (int i = 0; i < roomInfo.memberlist.Length; i++)
			{
				ClientProto.RoomMember roomMember = roomInfo.memberlist[i];
				if (roomMember.id == id)
				{
					flag = false;
					break;
				}
			}
		}
		return flag;
	}

	private bool ProcessNeedRevertGame(int toProcessSeq)
	{
		// Logs every incoming sequence next to the stored one before the window check.
		Debug.LogError(string.Concat(new object[]
		{
			"ISEQ:",
			toProcessSeq,
			":",
			this.mLogicSeq
		}));
		// Accepts an incoming sequence equal to the stored one or one or two above it. Example:
		// stored 10 accepts 10, 11 or 12 and stores the new value; 13 or 9 is rejected. Rejection
		// sets mLogicSeq to -1, schedules a refresh two seconds ahead, starts the recovery
		// animation and returns true so the caller drops the message. With mLogicSeq at -1, this
		// check accepts only -1, 0 or 1.
		if (this.mLogicSeq != toProcessSeq && this.mLogicSeq != toProcessSeq - 1 && this.mLogicSeq != toProcessSeq - 2)
		{
			Debug.LogError(string.Concat(new object[]
			{
				"ProcessNeedRevertGame:",
				toProcessSeq,
				":",
				this.mLogicSeq
			}));
			this.mLogicSeq = -1;
			GameDisplayControl.SetRefreshTime(Time.realtimeSinceStartup + 2f);
			GameDisplayControl.DoRecoverAni();
			return true;
		}
		this.mLogicSeq = toProcessSeq;
		return false;
	}

	public void UpdateShowGold(Text text)
	{
		// Widens the parent of the text by 8 units for each character beyond six, starting from
		// 105. Example: "1,234,567" has 9 characters, giving 105 + 8 × 3 = 129. Texts of six or
		// fewer characters reset the width to 105. The height is always kept. The text must have a
		// parent with a RectTransform.
		if (text.text.Length > 6)
		{
			text.transform.parent.GetComponent<RectTransform>().sizeDelta = new Vector2(105 + 8 * (text.text.Length - 6), text.transform.parent.GetComponent<RectTransform>().sizeDelta.y);
		}
		else
		{
			text.transform.parent.GetComponent<RectTransform>().sizeDelta = new Vector2(105f, text.transform.parent.GetComponent<RectTransform>().sizeDelta.y);
		}
	}

	/// <summary>
	/// Buckets a chip amount against mMaxGold using integer quarters. Example with mMaxGold 1000:
	/// up to 250 gives 1, 251–500 gives 2, and anything larger gives 3, whether or not it is above
	/// 750. If mMaxGold is 0, zero and negative amounts give 1 and every positive amount gives 3.
	/// </summary>
	public int GetChipImageIndex(long jetton)
	{
		int result = 1;
		if (jetton <= this.mMaxGold / 4L)
		{
			result = 1;
		}
		else if (this.mMaxGold / 4L < jetton && jetton <= this.mMaxGold / 2L)
		{
			result = 2;
		}
		else if (this.mMaxGold / 2L < jetton && jetton <= this.mMaxGold / 4L * 3L)
		{
			result = 3;
		}
		else
		{
			result = 3;
		}
		return result;
	}

	private void OnBuyJackPot(int type, object data)
	{
		this.UpdateJackpotMsgCom(MonoSingleton<LocManager>.GetInstance().GetText(LanguageId.KEY_GAME4_BUY_JACKPOT_TIPS_3));
	}

	private void AppendHistory(string name, int[] array, int resultType)
	{
		// Returns without adding history when array is null.
		string text = string.Empty;
		if (array == null)
		{
			return;
		}
		// Type 1 takes only the units and tens digits of each value, so 123 counts as 3 + 2. The
		// first two values form the left number and the rest form the right number, each mod 10.
		// Example: [23, 45, 12, 8] gives (3+2+5+4)%10 = 4 and (2+1+8+0)%10 = 1, so the line shows
		// "4/1". Fewer than two values give "0/0".
		if (resultType == 1)
		{
			int num = 0;
			int num2 = 0;
			if (array.Length >= 2)
			{
				num = (array[0] % 10 + array[0] / 10 % 10 + (array[1] % 10 + array[1] / 10 % 10)) % 10;
				for (int i = 2; i < array.Length; i++)
				{
					num2 += array[i] % 10 + array[i] / 10 % 10;
				}
				num2 %= 10;
			}
			text = "<color=#ffffff>  " + name + " : </color>" + num + "/" + num2;
			this.InsertNewHistory(text);
		}
		else
		{
			text = "<color=#ffffff>  " + name + " : </color>";
			// Types 2 to 5 append a localized label. Any other nonzero type inserts only the
			// colored name prefix, and type 0 inserts nothing.
			switch (resultType)
			{
			case 2:
				text += MonoSingleton<LocManager>.GetInstance().GetText(LanguageId.KEY_GAME5_WIN_TYPE_BIG_SERIES);
				break;
			case 5:
				text += MonoSingleton<LocManager>.GetInstance().GetText(LanguageId.KEY_GAME5_WIN_TYPE_SIX_GOD);
				break;
			case 3:
				text += MonoSingleton<LocManager>.GetInstance().GetText(LanguageId.KEY_GAME5_WIN_TYPE_SMALL_SERIES);
				break;
			case 4:
				text += MonoSingleton<LocManager>.GetInstance().GetText(LanguageId.KEY_GAME5_WIN_TYPE_TWIN_SERIES);
				break;
			}
			if (resultType != 0)
			{
				this.InsertNewHistory(text);
			}
		}
	}

	/// <summary>
	/// Records the target jackpot value and a step direction: +1 when the target is above the
	/// current value, otherwise -1, including when they are equal. Any running count coroutine is
	/// stopped before a new one starts, so only one animates mCurJumpValue at a time.
	/// </summary>
	public void CheckJackpot(long toJumpJackpotValue)
	{
		this.mToJumpValue = toJumpJackpotValue;
		long num = this.mToJumpValue - this.mCurJumpValue;
		this.mJumpSpeed = ((num <= 0L) ? -1 : 1);
		if (this.mJumpCor != null)
		{
			base.StopCoroutine(this.mJumpCor);
		}
		this.mJumpCor = base.StartCoroutine(this.CheckJackpotDeay());
	}

	public Sprite GetChipSpriteByIndex(int nIndex)
	{
		// nIndex is 1-based and must be at least 1. Values above 5 use the fifth sprite, and a
		// null slot falls back to the first sprite.
		nIndex = ((nIndex <= 5) ? nIndex : 5);
		return this.mChipsImage[nIndex - 1] ?? this.mChipsImage[0];
	}

	private void ProcessCompCardsRes(DominoProto.SC_SUBS_COMP_CARDS_RES pRes)
	{
		Debug.LogError("====ProcessCompCardsRes==" + pRes.GameResult.Length);
		// This flag gates TryToFinishResult, so result playback can be ended only after this
		// handler has run.
		this.mIsStartPlayResult = true;
		if (pRes == null)
		{
			Debug.LogError("1.后台数据错误！！！");
		}
		// Clears the round state in this order: close the overlays, stop the dealing and tag
		// visuals and the counter, reset each seat's bets and hand cards, then end both turn bars.
		UIManager.ClosePage(UIManager.GetTopPageName());
		UIManager.ClosePage(UIGame5PlayerPoker.CheckCardPagePath);
		this.mIsGameStart = false;
		this.ReleaseSendCard();
		this.ReleaseFinalTagMark();
		this.TurnOffTexasCounter(false);
		for (int i = 0; i < this.mGamePlayerList.Count; i++)
		{
			this.mGamePlayerList[i].ResetBetState();
			this.mGamePlayerList[i].ResetHandCards();
		}
		if (this.mUserBar != null)
		{
			this.mUserBar.OnTurnEnd();
		}
		if (this.mTurnBar != null)
		{
			this.mTurnBar.OnTurnEnd();
		}
		int selfChair = MonoSingleton<LobbyManager>.GetInstance().GetSelfChair();
		DominoProto.PotCmpRes[] gameResult = pRes.GameResult;
		if (gameResult == null)
		{
			Debug.LogError("2.后台数据错误！！！");
		}
		if (pRes.AllPlayerCmpRes != null)
		{
			// The player's own coin balance comes from the entry whose chair matches the player's
			// seat.
			for (int i = 0; i < pRes.AllPlayerCmpRes.Length; i++)
			{
				if (pRes.AllPlayerCmpRes[i].CharId == selfChair)
				{
					MonoSingleton<LoginManager>.GetInstance().SetAccountCoin(pRes.AllPlayerCmpRes[i].allPacketJetton);
				}
			}
		}
		// The PK coroutine starts only when the table PK object exists. Its handle is kept in
		// pkCoroutine.
		if (this.mTablePKGo != null)
		{
			this.RefreshTableMark();
			this.pkCoroutine = base.StartCoroutine(this.PKAniOrder(pRes));
		}
	}

	private void Start()
	{
		this.mIsRoomPositionChange = true;
		MonoSingleton<SoundManager>.GetInstance().PlayEffect(MonoSingleton<LocManager>.GetInstance().GetSoundName(DominoSoundId.DOMINO_BACKGROUND), true);
		MonoSingleton<SoundManager>.GetInstance().PlayEffect(MonoSingleton<LocManager>.GetInstance().GetSoundName(DominoSoundId.DOMINO_GAME_IN));
		this.mSendHandCard = null;
		this.mGamePlayerList.Clear();
		this.mPublicPokerList.Clear();
		// Event ids 4 and 16 both route to OnGameEnd. Grouped messages arrive through id 9 and go
		// to HandleGroupMessage.
		MonoSingleton<GlobalEventNotify>.GetInstance().AddEventListener(6, new GlobalEventHandler(this.HandleMessage));
		MonoSingleton<GlobalEventNotify>.GetInstance().AddEventListener(9, new GlobalEventHandler(this.HandleGroupMessage));
		MonoSingleton<GlobalEventNotify>.GetInstance().AddEventListener(10, new GlobalEventHandler(this.OnPlayerExit));
		MonoSingleton<GlobalEventNotify>.GetInstance().AddEventListener(12, new GlobalEventHandler(this.UpdateFaceScore));
		MonoSingleton<GlobalEventNotify>.GetInstance().AddEventListener(13, new GlobalEventHandler(this.HandleJackpotMessage));
		MonoSingleton<GlobalEventNotify>.GetInstance().AddEventListener(14, new GlobalEventHandler(this.OnChangeTurn));
		MonoSingleton<GlobalEventNotify>.GetInstance().AddEventListener(4, new GlobalEventHandler(this.OnGameEnd));
		MonoSingleton<GlobalEventNotify>.GetInstance().AddEventListener(16, new GlobalEventHandler(this.OnGameEnd));
		// Hooks the result control's playback callbacks. OnEnd goes to TryToFinishResult, which
		// acts only after a compare result has started.
		this.mGameResultControl.OnShowPlayerCard += new UIGame5ResultControl.PlayerCardHandler(this.ShowPlayerFinalCard);
		this.mGameResultControl.OnShowPot += new UIGame5ResultControl.PotHandler(this.ShowPotResultTable);
		this.mGameResultControl.OnEnd += new UIGame5ResultControl.EndHandler(this.TryToFinishResult);
		this.mGameResultControl.OnShowJackPotWin += new UIGame5ResultControl.JackpotHandler(this.showJackPotWin);
		this.mGameResultControl.OnSetFinalJetton += new UIGame5ResultControl.FinalJettonHandler(this.SetResultFinalJetton);
		// Clears any leftover tracks before subscribing, so the completion counter starts from a
		// clean state.
		this.mGrilAni.AnimationState.ClearTracks();
		Spine.AnimationState animationState = this.mGrilAni.AnimationState;
		animationState.Complete += this.OnGrilAniComplete;
		this.mNextQueryJeackPotTime = -1f;
		// Resets the player's own seat to -1 (not seated) before UpdateSelfInfo, so seat-dependent
		// code treats the player as a watcher until a seat arrives.
		MonoSingleton<LobbyManager>.GetInstance().SetSelfChair(-1);
		this.UpdateSelfInfo();
		MonoSingleton<LobbyManager>.GetInstance().GetCurrentMemberList().Clear();
	}

	/// <summary>
	/// Applies one bet action to the acting seat. iCharId indexes mGamePlayerList directly, so it
	/// must be a valid seat index.
	/// </summary>
	private void ProcessOneActionPlayCmd(DominoProto.SC_SUBS_SEND_BET response, bool playAni = true)
	{
		this.RefreshTableMark();
		UIManager.ClosePage("FacePointChange");
		long betCount = response.betCount;
		int betType = response.betType;
		int iCharId = response.iCharId;
		long totalJetton = response.totalJetton;
		int selfChair = MonoSingleton<LobbyManager>.GetInstance().GetSelfChair();
		if (playAni)
		{
			// A chip flight with a remaining stack of 0 uses visual type 3 instead of the real bet
			// type.
			this.PlayChipPipeAni(this.mGamePlayerList[iCharId].GetSendCardPos().position, (response.totalJetton > 0L) ? response.betType : 3, response.betCount);
		}
		this.mGamePlayerList[iCharId].ResetBetState();
		if (selfChair == iCharId)
		{
			if (this.mTurnBar != null)
			{
				this.mTurnBar.OnTurnEnd();
			}
			MonoSingleton<LoginManager>.GetInstance().SetAccountCoin(response.allPacketJetton);
			// After the player's own fold, the add-chips button appears only if the remaining
			// stack is below the room maximum read from the room's JSON settings.
			if (betType == 1)
			{
				DominoProto.FixRoomTexasInfo fixRoomTexasInfo = JsonUtility.FromJson<DominoProto.FixRoomTexasInfo>(MonoSingleton<LobbyManager>.GetInstance().GetEnterRoomBody().roomInfo.fixRoomPrivate);
				if (fixRoomTexasInfo.maxGold > response.totalJetton)
				{
					this.mAddChipsButton.gameObject.SetActive(true);
				}
			}
		}
		// Type 1 is a fold. Other seats get ActionGiveUp and the player's own seat gets
		// ActionFold.
		if (betType == 1)
		{
			MonoSingleton<SoundManager>.GetInstance().PlayEffect(MonoSingleton<LocManager>.GetInstance().GetSoundName(DominoSoundId.DOMINO_FOLD));
			this.mGamePlayerList[iCharId].HideSendCards();
			if (iCharId != selfChair)
			{
				this.mGamePlayerList[iCharId].ActionGiveUp();
			}
			else
			{
				this.mGamePlayerList[iCharId].ActionFold();
			}
		}
		// Type 2 plays the check sound. Types 4 to 8 play the add-chips sound, and type 3 plays
		// none here.
		if (betType == 2)
		{
			MonoSingleton<SoundManager>.GetInstance().PlayEffect(MonoSingleton<LocManager>.GetInstance().GetSoundName(DominoSoundId.DOMINO_CHECK));
		}
		else if (betType == 4)
		{
			MonoSingleton<SoundManager>.GetInstance().PlayEffect(MonoSingleton<LocManager>.GetInstance().GetSoundName(DominoSoundId.DOMINO_ADD_CHIPS));
		}
		else if (betType == 8)
		{
			MonoSingleton<SoundManager>.GetInstance().PlayEffect(MonoSingleton<LocManager>.GetInstance().GetSoundName(DominoSoundId.DOMINO_ADD_CHIPS));
		}
		else if (betType == 5)
		{
			MonoSingleton<SoundManager>.GetInstance().PlayEffect(MonoSingleton<LocManager>.GetInstance().GetSoundName(DominoSoundId.DOMINO_ADD_CHIPS));
		}
		else if (betType == 7)
		{
			MonoSingleton<SoundManager>.GetInstance().PlayEffect(MonoSingleton<LocManager>.GetInstance().GetSoundName(DominoSoundId.DOMINO_ADD_CHIPS));
		}
		else if (betType == 6)
		{
			MonoSingleton<SoundManager>.GetInstance().PlayEffect(MonoSingleton<LocManager>.GetInstance().GetSoundName(DominoSoundId.DOMINO_ADD_CHIPS));
		}
		// A remaining stack of 0 also plays the all-in sound, on top of any sound for the bet
		// type.
		if (totalJetton == 0L)
		{
			MonoSingleton<SoundManager>.GetInstance().PlayEffect(MonoSingleton<LocManager>.GetInstance().GetSoundName(DominoSoundId.DOMINO_ALL_IN));
		}
		this.mGamePlayerList[iCharId].SetPlayerNum(totalJetton);
		this.mGamePlayerList[iCharId].AddTurnChip((TPBetState)betType, betCount, false);
		// Turns the counter back on only when it is the player's own turn, the action is not type
		// 7, and the player's own bet state is not 1.
		if (response.betType != 7 && selfChair >= 0 && selfChair == this.mTurnChair && this.mGamePlayerList[selfChair].getBetState() != 1)
		{
			this.TurnOnTexasCunter();
		}
		if (iCharId == this.mTurnChair && betType == 8)
		{
			this.mUserBar.OnSelfAllin();
		}
	}

	/// <summary>
	/// Returns the first active seat whose player id matches, or null. Seats that are hidden are
	/// skipped even if their id matches.
	/// </summary>
	private UIGame5Player GetPlayerByUserId(string userId)
	{
		for (int i = 0; i < this.mGamePlayerList.Count; i++)
		{
			if (this.mGamePlayerList[i].gameObject.activeSelf && this.mGamePlayerList[i].GetPlayerId() == userId)
			{
				return this.mGamePlayerList[i];
			}
		}
		return null;
	}

	/// <summary>
	/// Shows one pot's outcome. It resets each seat's bets and result text, pays each compared
	/// player's winnings out of the pot total and the chip stacks, optionally empties every stack,
	/// and then reveals card types unless the hand ended directly.
	/// </summary>
	private void UpdatePlayerResultInfo(DominoProto.PotCmpRes subPotInfo, float delayTime, bool ShouldUpdatePlayerDefaultPic)
	{
		if (subPotInfo == null)
		{
			Debug.LogError("3.后台数据错误！！！");
		}
		DominoProto.CmpPlayer[] cmpPlayerList = subPotInfo.CmpPlayerList;
		if (cmpPlayerList == null)
		{
			Debug.LogError("4.后台数据错误！！！");
		}
		// Diagnostic dumps of the compared players, their cards and the key cards. They do not
		// change any state.
		Debug.LogError(string.Concat(new object[]
		{
			"cmpPlayerList:",
			cmpPlayerList.Length,
			":",
			subPotInfo.winNoticeType,
			":",
			subPotInfo.WinnerList.Length
		}));
		for (int i = 0; i < cmpPlayerList.Length; i++)
		{
			Debug.LogError(string.Concat(new object[]
			{
				"cmp:",
				i,
				":",
				cmpPlayerList[i].CharId,
				":",
				cmpPlayerList[i].winJetton,
				":",
				cmpPlayerList[i].cardList.Length,
				":",
				subPotInfo.ShowKeyCard.Length
			}));
			for (int j = 0; j < cmpPlayerList[i].cardList.Length; j++)
			{
				Debug.LogError(string.Concat(new object[]
				{
					"cmpIn:",
					i,
					":",
					j,
					":",
					cmpPlayerList[i].cardList[j],
					":",
					cmpPlayerList[i].cardType
				}));
			}
		}
		for (int j = 0; j < subPotInfo.ShowKeyCard.Length; j++)
		{
			Debug.LogError(string.Concat(new object[]
			{
				"keyCard:",
				j,
				":",
				subPotInfo.ShowKeyCard[j]
			}));
		}
		for (int j = 0; j < this.mGamePlayerList.Count; j++)
		{
			this.mGamePlayerList[j].ResetBetState();
			this.mGamePlayerList[j].ShowResultText(string.Empty);
		}
		UIGame5Player uIGame5Player = null;
		for (int j = 0; j < cmpPlayerList.Length; j++)
		{
			uIGame5Player = this.GetPlayerByUserId(cmpPlayerList[j].playerid);
			if (uIGame5Player != null)
			{
				// Only players whose chair is in WinnerList get the pot result marked on their
				// seat. Every matched player still gets the chip payout below.
				if (System.Array.IndexOf(subPotInfo.WinnerList, cmpPlayerList[j].CharId) >= 0)
				{
					uIGame5Player.SetPotCmpResult(subPotInfo);
				}
				long winJetton = cmpPlayerList[j].winJetton;
				long totalJetton = cmpPlayerList[j].totalJetton;
				// The pot total never goes below zero. The table pot text animates to the new
				// value.
				this.mAllGameChip -= winJetton;
				if (this.mAllGameChip < 0L)
				{
					this.mAllGameChip = 0L;
				}
				this.UpdateGoldJump(this.mAllGameChip, this.mTableJackPotText, true, false, null, 0.5f);
				long num = winJetton;
				MonoBehaviour.print("------------------cur zhixing -------------------");
				// Pays winJetton out of the stacks from last to first, skipping stacks that are
				// hidden, not at full scale, or whose text does not parse. A stack that is fully
				// covered is emptied and hidden. Otherwise it animates down to its value minus the
				// remainder. Example: 300 to pay, stacks 100 then 500 from the back: the 100 stack
				// is cleared (200 left), the 500 stack animates to 300, and the remainder turns
				// negative, so the next stack breaks the loop. The two arrays are indexed in
				// parallel.
				for (int k = this.mGame5AllinChipsText.Length - 1; k >= 0; k--)
				{
					if (this.mGame5AllinChipsRoot[k].gameObject.activeSelf)
					{
						if (this.mGame5AllinChipsRoot[k].GetComponent<RectTransform>().localScale == new Vector3(1f, 1f, 1f))
						{
							if (num <= 0L)
							{
								break;
							}
							long num2 = 0L;
							if (long.TryParse(this.mGame5AllinChipsText[k].text.Replace(",", string.Empty), out num2))
							{
								if (num2 <= num)
								{
									num -= num2;
									this.mGame5AllinChipsRoot[k].transform.Find("Chips").GetComponent<Image>().sprite = this.mChipsImage[0];
									this.mGame5AllinChipsRoot[k].transform.Find("Chips").gameObject.SetActive(false);
									this.mGame5AllinChipsRoot[k].transform.Find("Chips (1)").gameObject.SetActive(false);
									this.mGame5AllinChipsRoot[k].transform.Find("Chips (2)").gameObject.SetActive(false);
									this.mGame5AllinChipsRoot[k].transform.Find("Chips (3)").gameObject.SetActive(false);
									this.mGame5AllinChipsRoot[k].transform.Find("Chips (4)").gameObject.SetActive(false);
									this.mGame5AllinChipsRoot[k].transform.Find("Chips (5)").gameObject.SetActive(false);
									this.mGame5AllinChipsRoot[k].transform.Find("Chips (6)").gameObject.SetActive(false);
									this.mGame5AllinChipsRoot[k].transform.Find("Chips (7)").gameObject.SetActive(false);
									this.mGame5AllinChipsRoot[k].SetActive(false);
								}
								else
								{
									// Copied into a local so each callback gets its own index. The
									// for variable k is shared across iterations.
									int chipIndex = k;
									this.TurnOnChipPipe(num2 - num, this.mGame5AllinChipsRoot[k], false, 0.1f, true);
									this.UpdateGoldJump(num2 - num, this.mGame5AllinChipsText[k], false, true, delegate
									{
										this.OnAllinChipJumpEnd(chipIndex);
									}, 0.5f);
									num -= num2;
								}
							}
						}
					}
				}
				MonoSingleton<SoundManager>.GetInstance().PlayEffect(MonoSingleton<LocManager>.GetInstance().GetSoundName(DominoSoundId.DOMINO_GET_CHIPS));
				uIGame5Player.SetGetScore(winJetton, totalJetton, cmpPlayerList[j].feeJetton);
			}
		}
		// When requested, every active stack is hidden and every stack text is reset to "0",
		// whatever the payout left in it.
		if (ShouldUpdatePlayerDefaultPic && this.mGame5AllinChipsRoot != null)
		{
			for (int j = 0; j < this.mGame5AllinChipsRoot.Length; j++)
			{
				if (this.mGame5AllinChipsRoot[j] != null && this.mGame5AllinChipsRoot[j].activeSelf)
				{
					this.mGame5AllinChipsRoot[j].transform.Find("Chips").GetComponent<Image>().sprite = this.mChipsImage[0];
					this.mGame5AllinChipsRoot[j].transform.Find("Chips").gameObject.SetActive(false);
					this.mGame5AllinChipsRoot[j].transform.Find("Chips (1)").gameObject.SetActive(false);
					this.mGame5AllinChipsRoot[j].transform.Find("Chips (2)").gameObject.SetActive(false);
					this.mGame5AllinChipsRoot[j].transform.Find("Chips (3)").gameObject.SetActive(false);
					this.mGame5AllinChipsRoot[j].transform.Find("Chips (4)").gameObject.SetActive(false);
					this.mGame5AllinChipsRoot[j].transform.Find("Chips (5)").gameObject.SetActive(false);
					this.mGame5AllinChipsRoot[j].transform.Find("Chips (6)").gameObject.SetActive(false);
					this.mGame5AllinChipsRoot[j].transform.Find("Chips (7)").gameObject.SetActive(false);
					this.mGame5AllinChipsRoot[j].SetActive(false);
				}
				if (this.mGame5AllinChipsText[j] != null)
				{
					this.mGame5AllinChipsText[j].text = "0";
				}
			}
		}
		// A pot won by a single player with directOver set skips the card reveal.
		if (cmpPlayerList.Length == 1 && cmpPlayerList[0].directOver)
		{
			return;
		}
		int[] showKeyCard = subPotInfo.ShowKeyCard;
		for (int j = 0; j < this.mGamePlayerList.Count; j++)
		{
			this.mGamePlayerList[j].ShowResultCardType();
		}
		for (int j = 0; j < cmpPlayerList.Length; j++)
		{
			uIGame5Player = this.GetPlayerByUserId(cmpPlayerList[j].playerid);
			if (uIGame5Player != null)
			{
				uIGame5Player.GameCompareResult(cmpPlayerList[j], showKeyCard);
			}
		}
	}

	public void TryToFinishResult()
	{
		if (this.mIsStartPlayResult)
		{
			this.mGameResultControl.Stop();
			this.FinishResult();
		}
	}

	/// <summary>
	/// A null card sprite falls back to the sprite at index 0.
	/// </summary>
	public Sprite GetCardSprByIndex(int nIndex)
	{
		return this.cardFornt[nIndex] ?? this.cardFornt[0];
	}

	/// <summary>
	/// Loops the table animation at double speed. OnGrilAniComplete returns to standing after two
	/// completions. SetGrilAniStand does not reset TimeScale.
	/// </summary>
	public void GirlShhotTable()
	{
		Debug.LogError("=============girl shoot table===========");
		this.grilAniDoMost = 2;
		this.grilAniDoTimes = 0;
		Spine.AnimationState animationState = this.mGrilAni.AnimationState;
		animationState.TimeScale = 2f;
		animationState.SetAnimation(0, this.mGrilTableAniName, true);
		this.mNowIsTableAni = true;
	}

	private void SetGrilAniStand()
	{
		// The stand animation does not loop. All animation flags are cleared and the loop limit is
		// set to 0.
		Spine.AnimationState animationState = this.mGrilAni.AnimationState;
		animationState.SetAnimation(0, this.mGrilStandAniName, false);
		this.mNowIsRandomDoAni = false;
		this.mNowIsFaPaiAni = false;
		this.mNowIsTableAni = false;
		this.mIsGrilRandomDo = false;
		this.grilAniDoMost = 0;
	}

	public GameObject GetPlayerFiveInstance(int _nPlayNum)
	{
		// Counts outside 0–6 fall back to entry 0.
		_nPlayNum = ((_nPlayNum >= 0 && _nPlayNum <= 6) ? _nPlayNum : 0);
		return this.mPlayerSevenPtn[_nPlayNum];
	}

	public void SetmPreSelectIndex(int nIndex)
	{
		this.mPreSelectIndex = nIndex;
	}

	private void OnBtnTop()
	{
		MonoSingleton<SoundManager>.GetInstance().PlayEffect(MonoSingleton<LocManager>.GetInstance().GetSoundName(DominoSoundId.DOMINO_CLICK));
		long coin = MonoSingleton<LoginManager>.GetInstance().GetAccountBaseInfo().coin;
		ClientProto.SC_CMD_ROOM_ENTER_body roomInfo = MonoSingleton<LobbyManager>.GetInstance().GetEnterRoomBody();
		DominoProto.FixRoomTexasInfo fixRoomTexasInfo = JsonUtility.FromJson<DominoProto.FixRoomTexasInfo>(roomInfo.roomInfo.fixRoomPrivate);
		int selfChair = MonoSingleton<LobbyManager>.GetInstance().GetSelfChair();
		// Players who are not seated return here. The coin balance and room settings have already
		// been read at this point.
		if (selfChair < 0)
		{
			return;
		}
		// The seat's current stack is passed to the take-coin page together with the room's
		// minimum and maximum from its JSON settings.
		long num = this.mGamePlayerList[selfChair].GetPlayerNum();
		GameObject popGO = UIManager.OpenPage(UIManager.GetTakeCoinPagePath(), false);
		if (popGO != null)
		{
			UITakeCoinPage component = popGO.GetComponent<UITakeCoinPage>();
			if (component != null)
			{
				component.OpenTakeCoinPage(coin, fixRoomTexasInfo.minGold, fixRoomTexasInfo.maxGold, roomInfo.gameid, this.mRoomID, 2, -1, false, num);
			}
		}
	}

	private void TurnOnChipPipe(long setGoldNum, GameObject chipRootPipe = null, bool isClearChip = false, float clearDelayTime = 0.1f, bool isNeedReverClearShow = false)
	{
		// With no target, uses the root of the last active stack, found by
		// CreateCurrentBetChipsText(false).
		if (chipRootPipe == null)
		{
			chipRootPipe = this.CreateCurrentBetChipsText(false).transform.parent.gameObject;
		}
		// A stack collapsed to Y scale 0 by CreateCurrentBetChipsText(true) is restored to full
		// scale before chips pipe into it.
		if (chipRootPipe.GetComponent<RectTransform>().localScale == new Vector3(1f, 0f, 1f))
		{
			chipRootPipe.GetComponent<RectTransform>().localScale = new Vector3(1f, 1f, 1f);
		}
		int count = this.GetChipCount(setGoldNum);
		// Each call replaces the stored chipsCoroutine handle without stopping the previous
		// coroutine.
		this.chipsCoroutine = base.StartCoroutine(this.PipeOut(count, true, chipRootPipe, setGoldNum, clearDelayTime, isNeedReverClearShow));
	}

	public GameObject GetPlayerFourInstance(int _nPlayNum)
	{
		// Counts outside 0–4 fall back to entry 0.
		_nPlayNum = ((_nPlayNum >= 0 && _nPlayNum <= 4) ? _nPlayNum : 0);
		return this.mPlayerFivePtn[_nPlayNum];
	}

	private void ProcessSendCards(DominoProto.SC_SUBS_SEND_HAND_CARD response)
	{
		this.RefreshTableMark();
		this.TurnOffTexasCounter(false);
		// Keeps the response so later code can use the dealt cards.
		this.mSendHandCard = response;
		// On the first turn of a round, only seats that are playing have their cards reset before
		// dealing.
		if (response.isFirstTurn)
		{
			for (int i = 0; i < this.mGame4PlayerArray.Length; i++)
			{
				if (this.mGame4PlayerArray[i].IsPlaying())
				{
					this.mGame4PlayerArray[i].ResetPlayerCards();
				}
			}
		}
		this.PlayGameSendCardAni(response.cardList, 5000000, response.isFirstTurn);
		int selfChair = MonoSingleton<LobbyManager>.GetInstance().GetSelfChair();
		// A best-hand evaluation runs only for a seated player who holds more than one card.
		if (selfChair >= 0 && response.cardList != null && response.cardList.Length > 1)
		{
			this.mGamePlayerList[selfChair].GameBestResult(this.mSendHandCard.cardList, false, 0f, false, -1);
		}
	}

	private void onBtnIntro(int id, object nn)
	{
		UIManager.ClosePage(UIManager.GetGame5RulesPagePath());
	}

	/// <summary>
	/// Finds the first inactive stack. With bIsNew false, it returns the text of the stack before
	/// it, which is the last active one, or text 0 if stack 0 is inactive. With bIsNew true, it
	/// activates that stack, hides its chip images and collapses it to Y scale 0. Example: stacks 0
	/// and 1 active: false returns text 1, true opens and returns text 2. When every stack is
	/// active, both modes return null.
	/// </summary>
	public UnityEngine.UI.Text CreateCurrentBetChipsText(bool bIsNew = false)
	{
		for (int i = 0; i < this.mGame5AllinChipsRoot.Length; i++)
		{
			if (!this.mGame5AllinChipsRoot[i].activeSelf)
			{
				if (!bIsNew)
				{
					if (i == 0)
					{
						i++;
					}
					return this.mGame5AllinChipsText[i - 1];
				}
				this.mCurChipsCount++;
				this.mGame5AllinChipsRoot[i].SetActive(true);
				this.mGame5AllinChipsRoot[i].transform.Find("Chips").GetComponent<Image>().sprite = this.mChipsImage[0];
				this.mGame5AllinChipsRoot[i].transform.Find("Chips").gameObject.SetActive(false);
				this.mGame5AllinChipsRoot[i].transform.Find("Chips (1)").gameObject.SetActive(false);
				this.mGame5AllinChipsRoot[i].transform.Find("Chips (2)").gameObject.SetActive(false);
				this.mGame5AllinChipsRoot[i].transform.Find("Chips (3)").gameObject.SetActive(false);
				this.mGame5AllinChipsRoot[i].transform.Find("Chips (4)").gameObject.SetActive(false);
				this.mGame5AllinChipsRoot[i].transform.Find("Chips (5)").gameObject.SetActive(false);
				this.mGame5AllinChipsRoot[i].transform.Find("Chips (6)").gameObject.SetActive(false);
				this.mGame5AllinChipsRoot[i].transform.Find("Chips (7)").gameObject.SetActive(false);
				this.mGame5AllinChipsRoot[i].GetComponent<RectTransform>().localScale = new Vector3(1f, 0f, 1f);
				return this.mGame5AllinChipsText[i];
			}
		}
		return null;
	}

	private Tween DoMoveChipY(UnityEngine.UI.Text t, float posY, float duration)
	{
		// Animates only the Y of the anchored position, over mJumpTime. The tween is added to
		// mJumpTweenerLst so other code can reach it.
		Tweener tweener = DOTween.To(() => t.rectTransform.anchoredPosition, delegate(Vector2 x)
		{
			t.rectTransform.anchoredPosition = x;
		}, new Vector2(t.rectTransform.anchoredPosition.x, posY), this.mJumpTime);
		this.mJumpTweenerLst.Add(tweener);
		return tweener;
	}

	public void showJackPotWin(DominoProto.JackpotRes pResult)
	{
		Debug.LogError("showJackPotWin");
		GameObject gameObject = UIManager.OpenPage(UIManager.Game5WinJackpotPage, false);
		if (gameObject != null)
		{
			UIGame5WinJackpotPage component = gameObject.GetComponent<UIGame5WinJackpotPage>();
			if (component != null)
			{
				MonoSingleton<SoundManager>.GetInstance().PlayEffect(MonoSingleton<LocManager>.GetInstance().GetSoundName(DominoSoundId.DOMINO_JACKPOT));
				component.SetJackpotText(pResult.winJetton, 3f);
			}
		}
	}

	private void OnBtnPlayerInfo(string userName)
	{
		// The MOVEHIS_KEY_NAME placeholder in the localized line is replaced with the user name
		// before the line goes to the history.
		string text = MonoSingleton<LocManager>.GetInstance().GetText(LanguageId.KEY_GAME5_MOVEHISTORY_STANDUP);
		text = text.Replace(MOVEHIS_KEY_NAME, userName);
		this.InsertNewHistory(text);
	}

	/// <summary>
	/// A seat number counts only the open slots of the current layout: mSetOpenSet[mMaxPlayer, i]
	/// == 1 marks slot i as open. Example: if slots 0, 2 and 4 are open, seats 0, 1 and 2 map to
	/// slots 0, 2 and 4, and seat 3 logs an error and returns null.
	/// </summary>
	public UIGame5Player GetPlayerBySeatOrder(int _nSeat)
	{
		int num = 0;
		for (int i = 0; i < this.mGame4PlayerArray.Length; i++)
		{
			if (mSetOpenSet[this.mMaxPlayer, i] == 1)
			{
				if (_nSeat == num)
				{
					return this.mGame4PlayerArray[i];
				}
				num++;
			}
		}
		Debug.LogError(string.Concat(new object[]
		{
			"收到比实际大的iChairId:",
			_nSeat,
			" MaxPlayer:",
			this.mMaxPlayer,
			"当前玩家数量: ",
			this.mGame4PlayerArray.Length,
			" ",
			num
		}));
		return null;
	}

	private void HandleGroupMessage(int type, object arg)
	{
		Game5MessageArg msg = (Game5MessageArg)arg;
		bool flag = false;
		// First pass: the eight types that carry a logicSeq go through the sequence window. Types
		// 8, 9, 10 and 16 skip the check.
		switch (msg.msgType)
		{
		case 1:
			flag = this.ProcessNeedRevertGame(msg.enableChip.logicSeq);
			break;
		case 2:
			flag = this.ProcessNeedRevertGame(msg.gameStart.logicSeq);
			break;
		case 3:
			flag = this.ProcessNeedRevertGame(msg.askForChip.logicSeq);
			break;
		case 4:
			flag = this.ProcessNeedRevertGame(msg.sendBet.logicSeq);
			break;
		case 5:
			flag = this.ProcessNeedRevertGame(msg.compCards.logicSeq);
			break;
		case 7:
			flag = this.ProcessNeedRevertGame(msg.allFace.logicSeq);
			break;
		case 12:
			flag = this.ProcessNeedRevertGame(msg.faceScore.logicSeq);
			break;
		case 14:
			flag = this.ProcessNeedRevertGame(msg.newTurn.logicSeq);
			break;
		}
		// A message outside the window is dropped entirely, and its handler is not called.
		if (flag)
		{
			return;
		}
		switch (msg.msgType)
		{
		case 1:
			this.OnGameEnableChip(msg.enableChip);
			break;
		case 2:
			this.ProcessGameStart(msg.gameStart);
			break;
		case 3:
			this.OnGameAskForChip(msg.askForChip);
			break;
		case 4:
			this.ProcessOneActionPlayCmd(msg.sendBet, true);
			break;
		case 5:
			this.ProcessCompCardsRes(msg.compCards);
			break;
		case 7:
			this.ProcessGameAllFace(msg.allFace);
			break;
		case 8:
			this.ProcessSendCards(msg.sendHandCard);
			break;
		case 9:
			// Type 9 carries its payload as JSON and is parsed here. Type 10 is accepted and
			// ignored.
			this.ShowLastCard(JsonUtility.FromJson<DominoProto.SC_SUBS_SHOW_LAST_CARD>(msg.json));
			break;
		case 10:
			break;
		case 12:
			this.WarmUpdateFaceScore(msg.faceScore);
			break;
		case 14:
			this.ProcessNewTurn(msg.newTurn);
			break;
		case 16:
			this.UpdateJackPotChange(msg.jackpotChange);
			break;
		}
	}

	/// <summary>
	/// If the player's own account is missing from the room member list, every seat shows the watch
	/// marker; otherwise none does. This needs the room body and account info to be non-null.
	/// </summary>
	private void UpdateOtherPlayersReadyStatus()
	{
		ClientProto.SC_CMD_ROOM_ENTER_body roomInfo = MonoSingleton<LobbyManager>.GetInstance().GetEnterRoomBody();
		ClientProto.RoomMember[] memberlist = roomInfo.memberlist;
		bool flag = false;
		string id = MonoSingleton<LoginManager>.GetInstance().GetAccountBaseInfo().id;
		for (int i = 0; i < memberlist.Length; i++)
		{
			if (memberlist[i].id == id)
			{
				flag = true;
				break;
			}
		}
		for (int i = 0; i < this.mGamePlayerList.Count; i++)
		{
			this.mGamePlayerList[i].IsShowWatch(!flag);
		}
	}

	/// <summary>
	/// Returns the ordinal, counted only over open slots of the current layout, of the first open
	/// seat that no member's chair uses. Example: open ordinals 0, 1 and 2 with members in chairs 0
	/// and 2 gives 1. Missing room info or a full table gives 0. The loop scans nine slots, so the
	/// layout table needs at least nine columns.
	/// </summary>
	private int GetCurrentLeftTableIndex()
	{
		int result = 0;
		ClientProto.SC_CMD_ROOM_ENTER_body roomInfo = MonoSingleton<LobbyManager>.GetInstance().GetEnterRoomBody();
		if (roomInfo != null)
		{
			int num = roomInfo.memberlist.Length;
			int num2 = 0;
			for (int i = 0; i < 9; i++)
			{
				if (mSetOpenSet[this.mMaxPlayer, i] == 1)
				{
					bool flag = false;
					for (int j = 0; j < num; j++)
					{
						ClientProto.RoomMember roomMember = roomInfo.memberlist[j];
						int num3 = roomMember.chair;
						if (num2 == num3)
						{
							flag = true;
							break;
						}
					}
					if (!flag)
					{
						result = num2;
						break;
					}
					num2++;
				}
			}
		}
		return result;
	}
}
