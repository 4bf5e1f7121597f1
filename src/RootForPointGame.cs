/*
 * Turns server messages for a point-scoring tile game into client table updates. Bets, added
 * chips, dealt and last cards, comparison results, stand-ups and chat each update the seat list,
 * the 3D table controller, sounds and localized move-history lines. Many handlers read the
 * entered-room body from LobbyManager and the local chair from GetSelfChair, where a negative
 * chair means the local account has no seat. History text comes from a localized template whose
 * placeholder keys are replaced before it goes to PrintMessageList. Dealing orders players from
 * the seat after mZhuangJiaChair round to it, and UpdateTableState polls escape, jackpot queries
 * and the check-card countdown.
 */
using System.Collections.Generic;
using ClientProto;
using DG.Tweening;
using DominoProto;
using PointGame;
using UnityEngine;
using UnityEngine.UI;

public partial class RootForPointGame : MonoBehaviour
{
	/// <summary>
	/// Inserts the raw addChips value with ToString, while result lines pass amounts through
	/// MoneyFormat.
	/// </summary>
	private void ProcessClientNotifyAddChips(string name, long addChips)
	{
		string format = MonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_GAME5_MOVEHISTORY_ADDCHIPS);
		format = format.Replace(MOVEHIS_KEY_NAME, name);
		format = format.Replace(MOVEHIS_KEY_MONEY, addChips.ToString());
		PrintMessageList(format);
	}

	/// <summary>
	/// True only for a non-negative chair equal to mZhuangJiaChair, so a chair of -1 never matches
	/// even when mZhuangJiaChair is also -1.
	/// </summary>
	public bool IsRightMove(int useiChair)
	{
		if (useiChair < 0)
		{
			return false;
		}
		if (useiChair == mZhuangJiaChair)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Reads the row of mSetOpenSet chosen by mMaxPlayer, one column per seat; with mMaxPlayer 4,
	/// row 4 decides each seat, and a 0 there hides it. The row needs at least
	/// mGame4PlayerArray.Length columns.
	/// </summary>
	private void SetVirtualPlayerEnable()
	{
		for (int i = 0; i < mGame4PlayerArray.Length; i++)
		{
			if (mSetOpenSet[mMaxPlayer, i] == 0)
			{
				mGame4PlayerArray[i].gameObject.SetActive(false);
			}
			else
			{
				mGame4PlayerArray[i].gameObject.SetActive(true);
			}
		}
	}

	/// <summary>
	/// The message box is closed for every result; only OK leaves the table.
	/// </summary>
	private void HandleHandTableYesOrNoDialog(MessageBoxResult cmd)
	{
		UIManager.ClosePage(UIManager.GetMessageBoxPagePath());
		if (cmd == MessageBoxResult.OK)
		{
			MonoSingleton<GameManager>.GetInstance().SetLobbyFunction(LobbyFunction.enFunc_DominoPage);
			MonoSingleton<LobbyManager>.GetInstance().SetGameID(mGameID);
			// Clearing mEscapeMessageBox lets UpdateTableState react to the escape key again.
			mEscapeMessageBox = null;
			string tempStr = JsonUtility.ToJson(new ClientProto.CS_CMD_ROOM_BACKLOBBY
			{
				cmd = 32
			});
			LMNetManager.SendRequest(tempStr, false);
		}
	}

	/// <summary>
	/// Applies one player's bet: history action, chip animation, sounds, seat chips, turn bet and
	/// pot move, then refreshes the local action buttons.
	/// </summary>
	private void ProcessSubsPlayerBet(DominoProto.SC_SUBS_SEND_BET betInfo, bool bIsPlayingStatus = true)
	{
		StopWinAnim();

		PointGame.UGUIHelper.SetPointCardPanelOpen(MonoSingleton<PointGame.UGUIHelper>.GetInstance().GetPointCardPanel());

		long jetton = betInfo.betCount;
		int betType = betInfo.betType;
		int betCharId = betInfo.iCharId;
		long totalJetton = betInfo.totalJetton;
		int selfChairId = MonoSingleton<LobbyManager>.GetInstance().GetSelfChair();
		if (bIsPlayingStatus)
		{
			// Action type 3 is shown whenever the bettor has no chips left, overriding betType.
			ShowActionName(mGamePlayerList[betCharId].GetPlayerName(), betInfo.totalJetton <= 0 ? 3 : betInfo.betType, betInfo.betCount);
		}
		m_3DController.DealChipsToPile(betCharId);
		if (selfChairId == betCharId)
		{
			if (mTurnBar != null)
			{
				mTurnBar.Hide();
			}

			MonoSingleton<LoginManager>.GetInstance().SetAccountCoin(betInfo.allPacketJetton);
			// For the local player with betType 1, the add-chips button comes back when the room's
			// maxGold is above the chips still held, read from the room's JSON.
			if (betType == 1)
			{
				DominoProto.FixRoomTexasInfo roomText = JsonUtility.FromJson<DominoProto.FixRoomTexasInfo>(MonoSingleton<LobbyManager>.GetInstance().GetEnterRoomBody().roomInfo.fixRoomPrivate);
				if (roomText.maxGold > betInfo.totalJetton)
				{
					SetAddChipsButtonState(mAddChipsButton, true);
				}
			}
		}
		// betType 1 plays the fold sound, marks the seat as acting automatically and clears its
		// turn chip.
		if (betType == 1)
		{
			MonoSingleton<SoundManager>.GetInstance().PlayEffect(MonoSingleton<LocManager>.GetInstance().GetSoundName(DominoSoundId.DOMINO_FOLD));
			m_3DController.PlayerBeAutoAction(betCharId, true);
			mGamePlayerList[betCharId].ClearTurnChip();
		}
		// Type 2 has its own sound; types 4 to 8 share the add-chips sound; other types play none
		// here.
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
		// An empty stack adds the all-in sound, so it can play on top of the type's sound.
		if (totalJetton == 0)
		{
			MonoSingleton<SoundManager>.GetInstance().PlayEffect(MonoSingleton<LocManager>.GetInstance().GetSoundName(DominoSoundId.DOMINO_ALL_IN));
		}
		// The same int betType is cast to both PointPokerType and TPBetState, so both enums must
		// share its numbering.
		mGamePlayerList[betCharId].UpdateChips(totalJetton, true);
		mGamePlayerList[betCharId].AddTurnBet((PointPokerType)betType, jetton, false);
		m_3DController.SetPlayerBetMoveToPool((TPBetState)betType, betCharId, totalJetton, jetton, true);
		// Only runs when the local player is seated, still active and not at bet state 1, and the
		// bet was not type 7.
		if (betInfo.betType != 7 && selfChairId >= 0 && mGamePlayerList[selfChairId].IsActivePlaying() && mGamePlayerList[selfChairId].GetBetState() != 1)
		{
			UpdateRegularsButtonState();
		}
		// Opens the pre-select timer on the local bar when the bettor, not necessarily the local
		// player, is active and bet type 8.
		if (mGamePlayerList[betCharId].IsActivePlaying() && betType == 8)
		{
			mUserBar.OnOpenPreSelcetTime();
		}
	}

	/// <summary>
	/// Builds a result line; card points are the ones and tens digits of each card int, a zero
	/// digit counting as 10, summed mod 10.
	/// </summary>
	private void ProcessClientNotifyResult(string name, int textKey, long winJetton, long fee, int cardType, int[] cardList)
	{
		string format = MonoSingleton<LocManager>.GetInstance().GetText((LocKey)textKey);
		format = format.Replace(MOVEHIS_KEY_NAME, name);
		format = format.Replace(MOVEHIS_KEY_MONEY, MoneyFormat.Format(winJetton));
		string cardPoints = string.Empty;
		if (cardList != null)
		{
			int headPoint = 0;
			int tailPoint = 0;
			// Example: {23, 45, 60} gives head 2+3+4+5 = 14, so 4, and tail 6+10 = 16, so 6,
			// printed as "4/6". A one-card list prints "0/0"; a null list leaves the card part
			// empty.
			if (cardList.Length >= 2)
			{
				for (int i = 0; i < 2; i++)
				{
					int low = cardList[i] % 10;
					int high = cardList[i] / 10 % 10;
					headPoint += high == 0 ? 10 : high;
					headPoint += low == 0 ? 10 : low;
				}
			}
			if (cardList.Length >= 3)
			{
				for (int j = 2; j < cardList.Length; j++)
				{
					int low = cardList[j] % 10;
					int high = cardList[j] / 10 % 10;
					tailPoint += high == 0 ? 10 : high;
					tailPoint += low == 0 ? 10 : low;
				}
			}
			headPoint %= 10;
			tailPoint %= 10;
			cardPoints = headPoint + "/" + tailPoint;
		}
		format = format.Replace(MOVEHIS_KEY_CARD, cardPoints);
		format = format.Replace(MOVEHIS_KEY_CARDTYPE, CardTypeJudgeLogic.GetCardTypeName(cardList));
		format = format.Replace(MOVEHIS_KEY_FEE, MoneyFormat.Format(fee));
		PrintMessageList(format);
	}

	/// <summary>
	/// Reports the first entry of CmpPlayerList as the winner, so the list must not be empty; key
	/// 75 is used when isLose is set, 74 otherwise.
	/// </summary>
	public void ProcessPotCompareResult(DominoProto.PotCmpRes potCmpRes, bool isLose)
	{
		ShowPotCmpResult(potCmpRes, 4f, isLose);
		int textKey = isLose ? 75 : 74;
		DominoProto.CmpPlayer winner = potCmpRes.CmpPlayerList[0];
		ProcessClientNotifyResult(winner.nickName, textKey, winner.winJetton, winner.feeJetton, winner.cardType, winner.cardList);
	}

	/// <summary>
	/// Redraws face-down cards for other seated players after a status restore, skipping the local
	/// seat and seats at betType 1.
	/// </summary>
	private void RestorePlayersCardBacks(DominoProto.SC_SUBS_GAME_STATUS gameStatus)
	{
		int selfCharId = MonoSingleton<LobbyManager>.GetInstance().GetSelfChair();
		for (int i = 0; i < gameStatus.chairStatusList.Length; i++)
		{
			var chairStatus = gameStatus.chairStatusList[i];
			if (chairStatus.charId == selfCharId || !chairStatus.isPlaying || chairStatus.betType == 1)
			{
				continue;
			}
			// Statuses 2 and 3 pass a count of 3 with null cards, 4 and 9 pass 4; any other status
			// draws nothing.
			if (gameStatus.gamePlayingStatus == 2 || gameStatus.gamePlayingStatus == 3)
			{
				m_3DController.SetPlayerCards(chairStatus.charId, null, 3);
			}
			else if (gameStatus.gamePlayingStatus == 4 || gameStatus.gamePlayingStatus == 9)
			{
				m_3DController.SetPlayerCards(chairStatus.charId, null, 4);
			}
		}
	}

	/// <summary>
	/// Calls ogg on every entry of mGame4PlayerArray; ChangeAllPlayerMode calls ogb on the same
	/// entries.
	/// </summary>
	private void ResetAllPlayerMode()
	{
		for (int i = 0; i < mGame4PlayerArray.Length; i++)
		{
			mGame4PlayerArray[i].ogg();
		}
	}

	/// <summary>
	/// On a reconnect whose stored logicSeq is non-zero and equals mLogicSeq, this is a repeat and
	/// nothing is reset.
	/// Else the entered room (a new table too) is taken again and its members seated, as MyStart does.
	/// </summary>
	private void HandleNotifyBuyJackpot(int miaHint, object oData)
	{
		ClientProto.SC_CMD_ROOM_ENTER_body roomBody = MonoSingleton<LobbyManager>.GetInstance().GetEnterRoomBody();
		// Without an entered-room body nothing is reset or seated.
		if (roomBody == null)
		{
			return;
		}
		if (roomBody.isReconnect)
		{
			ClientProto.FixRoomInfo fixRoomInfo = roomBody.roomInfo;
			// The logicSeq compared here comes from the room's fixRoomPrivate JSON, not from
			// oData.
			DominoProto.FixRoomTexasInfo roomTexasData = JsonUtility.FromJson<DominoProto.FixRoomTexasInfo>(fixRoomInfo.fixRoomPrivate);
			if (roomTexasData.gameStatus.logicSeq != 0 && roomTexasData.gameStatus.logicSeq == mLogicSeq)
			{
				return;
			}
		}
		// Every all-in chip root gets its first chip sprite reset to mChipsImage[0] and all eight
		// chip children and the root hidden; each named child must exist, as Transform.Find
		// returns null otherwise.
		for (int i = 0; i < mGame5AllinChipsRoot.Length; i++)
		{
			mGame5AllinChipsRoot[i].transform.Find("Chips").GetComponent<Image>().sprite = mChipsImage[0];
			mGame5AllinChipsRoot[i].transform.Find("Chips").gameObject.SetActive(false);
			mGame5AllinChipsRoot[i].transform.Find("Chips (1)").gameObject.SetActive(false);
			mGame5AllinChipsRoot[i].transform.Find("Chips (2)").gameObject.SetActive(false);
			mGame5AllinChipsRoot[i].transform.Find("Chips (3)").gameObject.SetActive(false);
			mGame5AllinChipsRoot[i].transform.Find("Chips (4)").gameObject.SetActive(false);
			mGame5AllinChipsRoot[i].transform.Find("Chips (5)").gameObject.SetActive(false);
			mGame5AllinChipsRoot[i].transform.Find("Chips (6)").gameObject.SetActive(false);
			mGame5AllinChipsRoot[i].transform.Find("Chips (7)").gameObject.SetActive(false);
			mGame5AllinChipsRoot[i].SetActive(false);
		}
		// Room info is cached before seating, so SeatMembers works on the fresh room data.
		CacheRoomInfo();
		SeatMembers();
	}

	/// <summary>
	/// Both arguments are ignored; only a fixed localized tip is shown.
	/// </summary>
	private void Handle_LackOfJackpot(int miaHint, object oData)
	{
		string tips = MonoSingleton<LocManager>.GetInstance().GetText(LanguageId.KEY_GAME4_BUY_JACKPOT_TIPS_3);
		ShowTip(tips);
	}

	/// <summary>
	/// Hands the pre-selection message to the user bar when one exists; otherwise it is only
	/// logged.
	/// </summary>
	private void ProcessPreSelection(DominoProto.SC_SUBS_PRE_SELECTION scPrePicker)
	{
		UnityEngine.Debug.Log("==== ProcessPreSelection ====");
		if (mUserBar != null)
		{
			mUserBar.ActivePreSelection(scPrePicker);
		}
	}

	private void ProcessSubsShowLastCard(DominoProto.SC_SUBS_SHOW_LAST_CARD scShowLastCard)
	{
		int selfCharId = MonoSingleton<LobbyManager>.GetInstance().GetSelfChair();
		// The isSelf flag lets the controller treat the local player's last card apart from
		// others'.
		bool isSelf = selfCharId == scShowLastCard.iCharId;
		m_3DController.SetPlayerCardShow(scShowLastCard.iCharId, scShowLastCard.card, true, true, isSelf);
	}

	/// <summary>
	/// The buy-jackpot and chat buttons are shown together, and only while the local account has a
	/// chair.
	/// </summary>
	private void RefreshBuyJackpotState()
	{
		int iSelfChairId = MonoSingleton<LobbyManager>.GetInstance().GetSelfChair();
		if (iSelfChairId < 0)
		{
			mGame4BuyJackpot.gameObject.SetActive(false);
			mChatButton.gameObject.SetActive(false);
		}
		else
		{
			mGame4BuyJackpot.gameObject.SetActive(true);
			mChatButton.gameObject.SetActive(true);
		}
	}

	/// <summary>
	/// Re-caches room info from the current entered-room body; event arguments are not used.
	/// </summary>
	private void HandleUpdateRoomDataEvent(int miaHint, object oData)
	{
		Debug.Log("==========HandleUpdateRoomDataEvent=========");
		CacheRoomInfo();
	}

	private void ChangeAllPlayerMode()
	{
		for (int i = 0; i < mGame4PlayerArray.Length; i++)
		{
			mGame4PlayerArray[i].ogb();
		}
	}

	/// <summary>
	/// Moves the PK object and its text to the spot for the given pot, copying scale only for the
	/// object; the index must exist in mPkGoTf and mPkTxtTf, and both objects end inactive.
	/// </summary>
	private void ShowTablePKAni(int useiPotIndex)
	{
		mTablePKGo.transform.position = mPkGoTf[useiPotIndex].position;
		mTablePKGo.transform.localScale = mPkGoTf[useiPotIndex].localScale;
		if (mTablePkTxt != null)
		{
			mTablePkTxt.transform.position = mPkTxtTf[useiPotIndex].position;
		}
		mTablePKGo.SetActive(false);
		mTablePkTxt.SetActive(false);
	}

	private static void test()
	{
	}

	/// <summary>
	/// Writes a stand-up line with only the name placeholder filled in.
	/// </summary>
	private void ProcessClientNotifyStandUp(string name)
	{
		string format = MonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_GAME5_MOVEHISTORY_STANDUP);
		format = format.Replace(MOVEHIS_KEY_NAME, name);
		PrintMessageList(format);
	}

	/// <summary>
	/// Chooses which action bar to open from the highest turn chip among the other active players.
	/// </summary>
	private void UpdateRegularsButtonState()
	{
		int userSeat = MonoSingleton<LobbyManager>.GetInstance().GetSelfChair();
		if (userSeat < 0)
		{
			return;
		}
		long addOnJetton = 0L;
		for (int i = 0; i < mGamePlayerList.Count; i++)
		{
			if (mGamePlayerList[i].IsActivePlaying() && i != userSeat && mGamePlayerList[i].GetTurnChip() > addOnJetton)
			{
				addOnJetton = mGamePlayerList[i].GetTurnChip();
			}
		}
		// Example: chips 100, turn chip 20, highest other 150 gives 120 ≤ 150, so Open(2); highest
		// 50 gives 20 < 50, so Open(1); highest 20 gives Open(0). With no chips the bar is closed.
		if (mGamePlayerList[userSeat].GetChips() > 0L)
		{
			if (mUserBar != null)
			{
				if (mGamePlayerList[userSeat].GetChips() + mGamePlayerList[userSeat].GetTurnChip() <= addOnJetton)
				{
					mUserBar.Open(2);
				}
				else if (mGamePlayerList[userSeat].GetTurnChip() < addOnJetton)
				{
					mUserBar.Open(1);
				}
				else
				{
					mUserBar.Open(0);
				}
			}
		}
		else if (mUserBar != null)
		{
			mUserBar.OnBarClose();
		}
	}

	/// <summary>
	/// Only closes the message box, whatever the result.
	/// </summary>
	private void HandlePreSelection(MessageBoxResult cmd)
	{
		UIManager.ClosePage(UIManager.GetMessageBoxPagePath());
	}

	/// <summary>
	/// Maps a pot amount to a level 1 to 3 by quarters of mMaxGold, with integer division. With
	/// mMaxGold 1000: 100 gives 1, 300 gives 2, 600 and anything above 500 give 3.
	/// </summary>
	public int GetSerieTrendByTableJetton(long iTableTotalJetton)
	{
		int iSerie = 1;
		if (iTableTotalJetton < mMaxGold / 4L)
		{
			iSerie = 1;
		}
		else if (mMaxGold / 4L < iTableTotalJetton && iTableTotalJetton <= mMaxGold / 2L)
		{
			iSerie = 2;
		}
		else if (mMaxGold / 2L < iTableTotalJetton && iTableTotalJetton <= mMaxGold / 4L * 3L)
		{
			iSerie = 3;
		}
		else
		{
			iSerie = 3;
		}
		return iSerie;
	}

	/// <summary>
	/// Matches active seats by chair ID against body.playerId; content type 3 passes true as the
	/// first ShowTalk argument, along with the emoji sprite lists.
	/// </summary>
	public void UpdatePlayerSendChat(ClientProto.SC_CMD_CHAT data)
	{
		for (int i = 0; i < mGamePlayerList.Count; i++)
		{
			if (mGamePlayerList[i].gameObject.activeSelf && mGamePlayerList[i].GetChairID() == data.body.playerId)
			{
				mGamePlayerList[i].ShowTalk(data.body.content.type == 3 ? true : false, data.body.content.tent, mEmojAllSpriteLists);
			}
		}
	}

	private void HandleSubsPreSelection(DominoProto.SC_SUBS_PRE_SELECTION scPrePicker)
	{
		Debug.Log("==== ProcessPreSelection ====");
		if (mUserBar != null)
		{
			mUserBar.ActivePreSelection(scPrePicker);
		}
	}

	/// <summary>
	/// Chair 0 gives 0, others mMaxPlayer minus the chair; with mMaxPlayer 5, chair 2 gives 3.
	/// </summary>
	private int GetDistanceByiChar(int iChair)
	{
		if (iChair == 0)
		{
			return 0;
		}
		return mMaxPlayer - iChair;
	}

	/// <summary>
	/// Same repositioning as ShowTablePKAni; StopWinAnim calls it with pot 0.
	/// </summary>
	private void ResetTablePKAni(int usePotIndex)
	{
		mTablePKGo.transform.position = mPkGoTf[usePotIndex].position;
		mTablePKGo.transform.localScale = mPkGoTf[usePotIndex].localScale;
		if (mTablePkTxt != null)
		{
			mTablePkTxt.transform.position = mPkTxtTf[usePotIndex].position;
		}
		mTablePKGo.SetActive(false);
		mTablePkTxt.SetActive(false);
	}

	/// <summary>
	/// A null card list prints nothing. Hint 1 prints head and tail points, with zero digits
	/// counted as 0.
	/// </summary>
	private void PrintMessageList(string cardType, int[] cardList, int miaHint)
	{
		string context = string.Empty;
		if (cardList == null)
		{
			return;
		}
		if (miaHint == 1)
		{
			int num = 0;
			int num2 = 0;
			if (cardList.Length >= 2)
			{
				// Example: {23, 45, 60} gives (2+3+4+5) % 10 = 4 and tail 6 % 10 = 6, so "4/6";
				// fewer than two cards prints "0/0".
				num = (cardList[0] % 10 + cardList[0] / 10 % 10 + (cardList[1] % 10 + cardList[1] / 10 % 10)) % 10;
				for (int i = 2; i < cardList.Length; i++)
				{
					num2 += cardList[i] % 10 + cardList[i] / 10 % 10;
				}
				num2 %= 10;
			}
			context = "<color=#ffffff>  " + cardType + " : </color>" + num + "/" + num2;
			PrintMessageList(context);
			return;
		}
		// The prefix uses Unity rich-text color tags; hints 2 to 5 append a localized win type.
		context = "<color=#ffffff>  " + cardType + " : </color>";
		switch (miaHint)
		{
		case 2:
			context += MonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_GAME5_WIN_TYPE_BIG_SERIES);
			break;
		case 5:
			context += MonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_GAME5_WIN_TYPE_SIX_GOD);
			break;
		case 3:
			context += MonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_GAME5_WIN_TYPE_SMALL_SERIES);
			break;
		case 4:
			context += MonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_GAME5_WIN_TYPE_TWIN_SERIES);
			break;
		}
		// Hint 0 prints nothing; other unlisted hints print just the prefix.
		if (miaHint != 0)
		{
			PrintMessageList(context);
		}
	}

	/// <summary>
	/// Closes the message box only when the local account holds a chair.
	/// </summary>
	private void PreSelectionFlag()
	{
		int iSelfChairId = MonoSingleton<LobbyManager>.GetInstance().GetSelfChair();
		if (iSelfChairId >= 0)
		{
			UIManager.ClosePage(UIManager.GetMessageBoxPagePath());
		}
	}

	/// <summary>
	/// Seat order starts after mZhuangJiaChair and wraps to it, so the banker is dealt last; it
	/// assumes list index order matches chairs.
	/// </summary>
	private void ChangeActionButton(int[] useCardArray, int totalJetton, bool useIsFirstTurn)
	{
		// Integer division: totalJetton 1000 gives 4, 499 gives 1.
		int cardTime = totalJetton / 250;
		List<int> playerCharIds = new System.Collections.Generic.List<int>();
		for (int j = this.mZhuangJiaChair + 1; j < this.mGamePlayerList.Count; j++)
		{
			if (this.mGamePlayerList[j].IsPlaying() && !this.mGamePlayerList[j].IsFolded())
			{
				playerCharIds.Add(this.mGamePlayerList[j].GetChairID());
			}
		}
		for (int i = 0; i < this.mZhuangJiaChair + 1; i++)
		{
			if (this.mGamePlayerList[i].IsPlaying() && !this.mGamePlayerList[i].IsFolded())
			{
				playerCharIds.Add(this.mGamePlayerList[i].GetChairID());
			}
		}

		int cardMoveState = 0;
		int cardCountPerPlayer = 0;
		int cardCountPerTime = 3;

		// Later turns deal one card at a time after three already held, and the countdown window
		// is mCountTableTime. The first turn deals three at a time from none.
		if (!useIsFirstTurn)
		{
			cardMoveState = playerCharIds.Count;
			cardCountPerPlayer = 3;
			cardCountPerTime = 1;

			this.mCountAllTime = this.mCountTableTime;
			this.mCountSubTime = 0;
		}
		else
		{
			cardMoveState = playerCharIds.Count * 3;
			cardCountPerPlayer = 0;
			cardCountPerTime = 3;

			this.mCountAllTime = 0;
			this.mCountSubTime = 0;
		}
		// Example: cardTime 4 and mCountTableTime 5 put the end 4/4f + 0.5 + 5 = 6.5 seconds from
		// now.
		this.mCheckCardEndTime = cardTime / 4f + 0.5f + this.mCountTableTime + Time.realtimeSinceStartup;
		if (useIsFirstTurn)
		{
			// A negative end time turns off the countdown in UpdateTableState, which only runs it
			// above 0.
			this.mCheckCardEndTime = -1;
		}
		// Example: four players on a later turn with cardTime 4 give 4 − 4 = 0 cards left; three
		// players on a first turn with totalJetton 500 give 9 − 2 = 7.
		int leftCardCount = cardMoveState - cardTime;
		this.m_3DController.SetPlayerCards(playerCharIds.ToArray(), useCardArray, cardCountPerPlayer, cardCountPerTime, leftCardCount, useIsFirstTurn);
	}

	private void OnUpdateRoomDataEvent(int miaHint, object oData)
	{
		UnityEngine.Debug.Log("==========HandleUpdateRoomDataEvent=========");
		CacheRoomInfo();
	}

	/// <summary>
	/// Resets every seat's bet state, then reveals hole cards for all compared players except the
	/// local one; ShowTableResult does the same with foreach.
	/// </summary>
	public void ProcessTableResult(DominoProto.SC_SUBS_COMP_CARDS_RES botCmpRes)
	{
		DominoProto.CmpPlayer[] cmpRes = botCmpRes.AllPlayerCmpRes;
		int selfCharId = MonoSingleton<LobbyManager>.GetInstance().GetSelfChair();
		for (int i = 0; i < mGamePlayerList.Count; i++)
		{
			mGamePlayerList[i].ResetBetState();
		}
		for (int j = 0; j < cmpRes.Length; j++)
		{
			if (selfCharId != cmpRes[j].CharId)
			{
				m_3DController.Player_ShowCards(cmpRes[j].CharId, cmpRes[j].holeCards, true);
			}
		}
	}

	/// <summary>
	/// The click sound plays even when there is no cached room info to show.
	/// </summary>
	private void HandleChatButtonClick()
	{
		MonoSingleton<SoundManager>.GetInstance().PlayEffect(MonoSingleton<LocManager>.GetInstance().GetSoundName(DominoSoundId.DOMINO_CLICK));
		if (mFixRoomTexasInfoCache == null)
		{
			return;
		}
		// Opens the jackpot page and fills it from mFixRoomTexasInfoCache when the page and its
		// component exist.
		GameObject gameObject = PointGame.UGUIHelper.OpenPage(MonoSingleton<PointGame.UGUIHelper>.GetInstance().JackpotPagePrefab);
		if (gameObject != null)
		{
			PointGame.UIPointJackpotPage component = gameObject.GetComponent<PointGame.UIPointJackpotPage>();
			if (component != null)
			{
				component.SetUI(mFixRoomTexasInfoCache);
			}
		}
	}

	/// <summary>
	/// Only stores the pot index in mPreSelectIndex; nothing is redrawn here.
	/// </summary>
	public void ProcessUpdateForcePot(int useiPotIndex)
	{
		mPreSelectIndex = useiPotIndex;
	}

	/// <summary>
	/// Sets every seat in mGame4PlayerArray to not playing.
	/// </summary>
	private void SetVirtualPlayerTable()
	{
		for (int i = 0; i < mGame4PlayerArray.Length; i++)
		{
			mGame4PlayerArray[i].SetPlaying(false);
		}
	}

	/// <summary>
	/// Used by HandleStandUpEvent; it writes the same stand-up line as ProcessClientNotifyStandUp.
	/// </summary>
	private void ClientAutoStandUp(string name)
	{
		string format = MonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_GAME5_MOVEHISTORY_STANDUP);
		format = format.Replace(MOVEHIS_KEY_NAME, name);
		PrintMessageList(format);
	}

	private void UpdateTableState()
	{
		// Escape is ignored while mEscapeMessageBox is set.
		if (Input.GetKeyDown(KeyCode.Escape) && mEscapeMessageBox == null)
		{
			OnReturnBackToLobby();
		}
		// The jackpot query is skipped when the object's name ends in "v" in any case, and
		// otherwise repeats every 10 seconds of Time.time.
		if (Time.time > mNextQueryJeackPotTime && !gameObject.name.ToLower().EndsWith("v"))
		{
			mNextQueryJeackPotTime = Time.time + 10f;
			MonoSingleton<LobbyManager>.GetInstance().QueryJackPotInfo();
		}
		if (mCheckCardEndTime > 0f)
		{
			// Uses real time, so the timescale does not slow it. Text shows while the end is ahead
			// and the remainder minus mCountSubTime fits in mCountAllTime; a remainder of 2.3
			// seconds shows "3".
			if (mCheckCardEndTime > Time.realtimeSinceStartup && mCheckCardEndTime - Time.realtimeSinceStartup - mCountSubTime <= mCountAllTime)
			{
				string szContent = MonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_GAME5_CHECK_CARD_TIME);
				mCheckCardTimeText.text = szContent.Replace(CHECK_CARD_KEY_TIME, Mathf.Ceil(mCheckCardEndTime - Time.realtimeSinceStartup).ToString());
			}
			else
			{
				mCheckCardTimeText.text = string.Empty;
			}
		}
	}

	/// <summary>
	/// useIsSelfLeft becomes true when the local account id is in the room member list, and each
	/// seat's chat display is then set to closed.
	/// </summary>
	private void ShowMoveMessagesAllChats()
	{
		ClientProto.SC_CMD_ROOM_ENTER_body enterBody = MonoSingleton<LobbyManager>.GetInstance().GetEnterRoomBody();
		ClientProto.RoomMember[] memberList = enterBody.memberlist;
		bool useIsSelfLeft = false;
		string selfPlayerId = MonoSingleton<LoginManager>.GetInstance().GetAccountBaseInfo().id;
		for (int i = 0; i < memberList.Length; i++)
		{
			if (memberList[i].id == selfPlayerId)
			{
				useIsSelfLeft = true;
				break;
			}
		}
		for (int j = 0; j < mGamePlayerList.Count; j++)
		{
			mGamePlayerList[j].SetChatShowOpen(!useIsSelfLeft);
		}
	}

	public GameObject GetPlayerSevenPtn(int patternIndex)
	{
		// Indexes outside 0 to 6 fall back to 0, so mPlayerSevenPtn needs seven entries.
		if (patternIndex < 0 || patternIndex > 6)
		{
			patternIndex = 0;
		}
		return mPlayerSevenPtn[patternIndex];
	}

	/// <summary>
	/// Room types not listed give an empty name.
	/// </summary>
	private string GetRoomName(RoomType roomType)
	{
		string result = string.Empty;
		switch (roomType)
		{
		case RoomType.enRoomType_Smallest:
			result = MonoSingleton<LocManager>.GetInstance().GetText(LanguageId.KEY_ROOMLIST_TAP_SAMLLEST);
			break;
		case RoomType.enRoomType_Small:
			result = MonoSingleton<LocManager>.GetInstance().GetText(LanguageId.KEY_ROOMLIST_TAP_SAMLL);
			break;
		case RoomType.enRoomType_Medium:
			result = MonoSingleton<LocManager>.GetInstance().GetText(LanguageId.KEY_ROOMLIST_TAP_MEDIUM);
			break;
		case RoomType.enRoomType_Large:
			result = MonoSingleton<LocManager>.GetInstance().GetText(LanguageId.KEY_ROOMLIST_TAP_LARGE);
			break;
		case RoomType.enRoomType_VIP:
			result = MonoSingleton<LocManager>.GetInstance().GetText(LanguageId.KEY_ROOMLIST_TAP_VIP);
			break;
		}
		return result;
	}

	/// <summary>
	/// Applies chips a player added: history line, jackpot panel hidden, chip animation, then the
	/// seat's and 3D table's chip counts.
	/// </summary>
	private void ProcessSubsAddChips(DominoProto.SC_SUBS_ADD_CHIPS scAddChips)
	{
		int fromSeatId = scAddChips.iCharId;
		int selfSeat = MonoSingleton<LobbyManager>.GetInstance().GetSelfChair();
		ProcessClientNotifyAddChips(mGamePlayerList[fromSeatId].GetPlayerName(), scAddChips.addToJetton);
		SetJackpotPanelState(false);
		m_3DController.DealChipsToPile(fromSeatId);
		if (selfSeat == fromSeatId)
		{
			DominoProto.FixRoomTexasInfo roomText = JsonUtility.FromJson<DominoProto.FixRoomTexasInfo>(MonoSingleton<LobbyManager>.GetInstance().GetEnterRoomBody().roomInfo.fixRoomPrivate);
			// Once the added amount reaches the room's maxGold, the local add-chips button turns
			// off and any open message box closes.
			if (roomText.maxGold <= scAddChips.addToJetton)
			{
				SetAddChipsButtonState(mAddChipsButton, false);
				UIManager.ClosePage(UIManager.GetMessageBoxPagePath());
			}
			MonoSingleton<LoginManager>.GetInstance().SetAccountCoin(scAddChips.allPacketJetton);
		}
		// Passes false to UpdateChips, where ProcessSubsPlayerBet passes true.
		mGamePlayerList[fromSeatId].UpdateChips(scAddChips.addToJetton, false);
		m_3DController.SetPlayerChips(fromSeatId, scAddChips.allPacketJetton);
	}

	public void ClickChatPageIsChat(bool bOK)
	{
		mChatPageIsChat = bOK;
	}

	private void HandleStandUpEvent(int miaHint, object oData)
	{
		Debug.Log(" ========================== HandleUpdateStandUpEvent ==========================");
		int selfCharId = MonoSingleton<LobbyManager>.GetInstance().GetSelfChair();
		StandUpNotify cancelStandResponse = (StandUpNotify)oData;
		// A message with an already seen logic sequence is dropped before anything changes.
		if (isSameLogicSeq(cancelStandResponse.body.logicSeq))
		{
			return;
		}
		int ichair = cancelStandResponse.chairId;
		ClientAutoStandUp(mGamePlayerList[ichair].GetPlayerName());
		// The turn chip is read before the seat is emptied, then passed to both EmptySeat and
		// PlayerExitRoom.
		long mAddOnGold = mGamePlayerList[ichair].GetTurnChip();
		// When the local account stands, the seat and 3D view go to watch mode, the 3D seating is
		// redone with -1, and the turn bar and add-chips button are turned off.
		if (mGamePlayerList[ichair].GetPlayerID() == MonoSingleton<LoginManager>.GetInstance().GetAccountBaseInfo().id)
		{
			mGamePlayerList[ichair].SetMode(PlayerMode.enPlayerMode_Watch, true);
			m_3DController.SetPlayerInfoMode(PlayerMode.enPlayerMode_Watch);
			Seat3DMembers(-1);
			mTurnBar.Hide();
			ClientUpdateEnergySkill();
			SetAddChipsButtonState(mAddChipsButton, false);
		}
		ClientProto.SC_CMD_ROOM_ENTER_body enterBody = MonoSingleton<LobbyManager>.GetInstance().GetEnterRoomBody();
		ClientProto.RoomMember[] roomMemberArray = enterBody.memberlist;
		// Rebuilds memberlist on the entered-room body without the chair; the new array is one
		// shorter, so at most one member may sit at that chair.
		for (int i = 0; i < roomMemberArray.Length; i++)
		{
			if (roomMemberArray[i].chair == ichair)
			{
				enterBody.memberlist = new ClientProto.RoomMember[roomMemberArray.Length - 1];
				int num = 0;
				for (int j = 0; j < roomMemberArray.Length; j++)
				{
					if (roomMemberArray[j].chair != ichair)
					{
						enterBody.memberlist[num] = roomMemberArray[j];
						num++;
					}
				}
				break;
			}
		}
		if (mUserBar != null)
		{
			mUserBar.OnBarClose();
		}
		mGamePlayerList[ichair].EmptySeat(mAddOnGold);
		m_3DController.PlayerExitRoom(ichair, mAddOnGold);
		RefreshBuyJackpotState();
		// A notice is shown only to the local chair, and only when reason is a numeric string
		// above 0; the reason string itself is shown.
		if (cancelStandResponse.body.reason != null && cancelStandResponse.body.reason.Length > 0 && cancelStandResponse.body.chair == selfCharId && int.Parse(cancelStandResponse.body.reason) > 0)
		{
			GameManager.ShowNotice(cancelStandResponse.body.reason, GameManager.BOXTIPTYPE.enType_Tip, string.Empty);
		}
	}

	/// <summary>
	/// Stops coroutines and tweens from a win display so a new bet or deal starts clean; each
	/// stopped coroutine resets the PK spot to pot 0.
	/// </summary>
	private void StopWinAnim()
	{
		if (mChipTextChangeCor != null)
		{
			StopCoroutine(mChipTextChangeCor);
			mChipTextChangeCor = null;
			ResetTablePKAni(0);
		}
		if (mPkGoTweener != null)
		{
			// Kill(true) completes each tween before killing it, so the objects land at their end
			// values.
			mPkGoTweener.Kill(true);
			mPkTxtTweener.Kill(true);
		}
		if (pkCoroutine != null)
		{
			StopCoroutine(pkCoroutine);
			pkCoroutine = null;
			ResetTablePKAni(0);
		}
		mGameResultControl.Stop();
	}

	/// <summary>
	/// Both branches do nothing without a 3D controller.
	/// </summary>
	private void SwitchTableHighlight(bool isOn)
	{
		if (isOn)
		{
			if (m_3DController != null)
			{
				m_3DController.ShowHighlight();
			}
		}
		else if (m_3DController != null)
		{
			m_3DController.HideHighlight();
		}
	}

	/// <summary>
	/// Uses the same banker-after order as ChangeActionButton but with no countdown and no cards
	/// left over; the message is kept in mSendHandCard.
	/// </summary>
	private void ProcessSendHandCard(DominoProto.SC_SUBS_SEND_HAND_CARD sendHandCard)
	{
		StopWinAnim();
		if (sendHandCard.isFirstTurn)
		{
			SetJackpotPanelState(false);
		}
		mSendHandCard = sendHandCard;
		List<int> playerCharIds = new List<int>();
		for (int j = mZhuangJiaChair + 1; j < mGamePlayerList.Count; j++)
		{
			if (mGamePlayerList[j].IsPlaying() && !mGamePlayerList[j].IsFolded())
			{
				playerCharIds.Add(mGamePlayerList[j].GetChairID());
			}
		}
		for (int i = 0; i < mZhuangJiaChair + 1; i++)
		{
			if (mGamePlayerList[i].IsPlaying() && !mGamePlayerList[i].IsFolded())
			{
				playerCharIds.Add(mGamePlayerList[i].GetChairID());
			}
		}
		// First turn: three cards dealt at once from none; later turns: one card after three held.
		int cardCountPerPlayer = sendHandCard.isFirstTurn ? 0 : 3;
		int cardCountPerTime = sendHandCard.isFirstTurn ? 3 : 1;
		m_3DController.SetPlayerCards(playerCharIds.ToArray(), sendHandCard.cardList, cardCountPerPlayer, cardCountPerTime, 0, sendHandCard.isFirstTurn);
	}

	private void FlyGoldChips(long goldNumber, GameObject effectRoot = null, bool isLose = false, float waitTime = 0.1f, bool isPlayer = false)
	{
		if (effectRoot == null)
		{
			// Defaults to the parent of the main pot value display.
			effectRoot = getMainPotValueLink(false).transform.parent.gameObject;
		}
		RectTransform rootTransform = effectRoot.GetComponent<RectTransform>();
		// A root flattened to y scale 0 is restored to full scale so the chips can be seen.
		if (rootTransform.localScale == new Vector3(1f, 0f, 1f))
		{
			rootTransform.localScale = new Vector3(1f, 1f, 1f);
		}
		int serie = GetSerieTrendByTableJetton(goldNumber);
		// The chip level comes from the amount's share of mMaxGold; the started coroutine is kept
		// in chipsCoroutine.
		chipsCoroutine = StartCoroutine(DelayFlyChips(serie, true, effectRoot, goldNumber, waitTime, isPlayer));
	}

	public void ShowTableResult(DominoProto.SC_SUBS_COMP_CARDS_RES compCardsRes)
	{
		DominoProto.CmpPlayer[] cmpRes = compCardsRes.AllPlayerCmpRes;
		int selfCharId = MonoSingleton<LobbyManager>.GetInstance().GetSelfChair();
		foreach (var player in mGamePlayerList)
		{
			player.ResetBetState();
		}
		foreach (DominoProto.CmpPlayer cmpPlayer in cmpRes)
		{
			if (cmpPlayer.CharId != selfCharId)
			{
				m_3DController.Player_ShowCards(cmpPlayer.CharId, cmpPlayer.holeCards, true);
			}
		}
	}

	/// <summary>
	/// Returns the texture at index, or entry 0 when that slot is null; the index must be in range.
	/// </summary>
	public Texture GetCardFrontTexture(int index)
	{
		return cardForntTexture[index] ?? cardForntTexture[0];
	}

	public bool IsZhuangJiaChair(int chair)
	{
		return chair >= 0 && chair == mZhuangJiaChair;
	}

	/// <summary>
	/// True unless the local account id is in the member list; also true when account or room info
	/// is missing.
	/// </summary>
	private bool CheckWatchMode()
	{
		bool result = true;
		ClientProto.AccountBaseInfo mLocalBaseInfo = MonoSingleton<LoginManager>.GetInstance().GetAccountBaseInfo();
		ClientProto.SC_CMD_ROOM_ENTER_body enterBody = MonoSingleton<LobbyManager>.GetInstance().GetEnterRoomBody();
		if (mLocalBaseInfo != null && enterBody != null)
		{
			string mSelfUid = mLocalBaseInfo.id;
			for (int i = 0; i < enterBody.memberlist.Length; i++)
			{
				ClientProto.RoomMember member = enterBody.memberlist[i];
				if (member.id == mSelfUid)
				{
					result = false;
					break;
				}
			}
		}
		return result;
	}

	/// <summary>
	/// Sets the static _instance and locks the screen to landscape, allowing rotation only between
	/// the two landscape sides.
	/// </summary>
	private void InitCompent()
	{
		_instance = this;
		Screen.orientation = ScreenOrientation.LandscapeLeft;
		Screen.autorotateToPortrait = false;
		Screen.autorotateToLandscapeLeft = true;
		Screen.autorotateToLandscapeRight = true;
		Screen.autorotateToPortraitUpsideDown = false;
	}
}
