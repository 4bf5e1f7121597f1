using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using DominoProto;
using Game5;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The Domino QiuQiu table (gameid "5"), the rest of the class: its fields, the accessors its
/// seats and pages call, and the handlers of the game messages (Game5MessageArg on event 9).
/// </summary>
public partial class UIGame5Root
{
	public const string MOVEHIS_KEY_NAME = "{name}";

	/// <summary>[maxPlayer, seat]: 1 where the seat is open at a table of that size (5 or 7).</summary>
	public static int[,] mSetOpenSet = new int[10, 9]
	{
		{ 0, 0, 0, 0, 0, 0, 0, 0, 0 },
		{ 1, 0, 0, 0, 0, 0, 0, 0, 0 },
		{ 1, 0, 0, 1, 0, 0, 0, 0, 0 },
		{ 1, 0, 1, 0, 1, 0, 0, 0, 0 },
		{ 1, 1, 0, 1, 1, 0, 0, 0, 0 },
		{ 1, 1, 1, 1, 1, 0, 0, 0, 0 },
		{ 1, 1, 1, 1, 1, 1, 0, 0, 0 },
		{ 1, 1, 1, 1, 1, 1, 1, 0, 0 },
		{ 1, 1, 1, 1, 1, 1, 1, 1, 0 },
		{ 1, 1, 1, 1, 1, 1, 1, 1, 1 }
	};

	private static UIGame5Root sInstance;

	public string mGameID = "5";
	public int mCurSitNum;

	[SerializeField]
	private Sprite[] cardFornt;
	[SerializeField]
	private Sprite[] mChipsImage;
	[SerializeField]
	private Texture[] mPokerTextures;
	[SerializeField]
	private GameObject[] mGame5AllinChipsRoot;
	[SerializeField]
	private Text[] mGame5AllinChipsText;
	[SerializeField]
	private UIGame5Player[] mGame4PlayerArray;
	[SerializeField]
	private GameObject[] mPlayerFivePtn;
	[SerializeField]
	private GameObject[] mPlayerSevenPtn;
	[SerializeField]
	private UIGame5ResultControl mGameResultControl;
	[SerializeField]
	private Spine.Unity.SkeletonGraphic mGrilAni;
	[SerializeField]
	private UIGame5ConfirmPage mUserBar;
	[SerializeField]
	private UIGame5ConfirmPage mTurnBar;
	[SerializeField]
	private Button mAddChipsButton;
	[SerializeField]
	private Button mHistoryButton;
	[SerializeField]
	private Button mChatButton;
	[SerializeField]
	private Button mBackButton;
	[SerializeField]
	private PointGame.UIGamePointBuyJackpot mBuyJackpot;
	[SerializeField]
	private Sprite[] mEmotionSprites;
	[SerializeField]
	private GameObject mTablePKGo;
	[SerializeField]
	private Text mTableJackPotText;
	[SerializeField]
	private Text mValueText;
	[SerializeField]
	private Text mNoticeText;
	[SerializeField]
	private Text mHistoryText;
	[SerializeField]
	private GameObject mSitDownMask;
	[SerializeField]
	private GameObject mCounter;

	private readonly List<UIGame5Player> mGamePlayerList = new List<UIGame5Player>();
	private readonly List<int> mPublicPokerList = new List<int>();
	private readonly List<Tween> mJumpTweenerLst = new List<Tween>();
	private readonly List<string> mHistory = new List<string>();
	private readonly HashSet<int> mSitdownBusy = new HashSet<int>();
	private SC_SUBS_SEND_HAND_CARD mSendHandCard;
	private int mLogicSeq;
	private int mMaxPlayer = 5;
	private long mMaxGold;
	private long mSmallBlind;
	private string mRoomID;
	private int mButton = -1;
	private int mTurnChair = -1;
	private long mAllGameChip;
	private int mCurChipsCount;
	private long mCurJumpValue;
	private long mToJumpValue;
	private long mJumpSpeed;
	private float mJumpTime = 0.3f;
	private Coroutine mJumpCor;
	private Coroutine chipsCoroutine;
	private Coroutine pkCoroutine;
	private bool mIsGameStart;
	private bool mIsRoomPositionChange;
	private bool mIsStartPlayResult;
	private float mNextQueryJeackPotTime;
	private int mPreSelectIndex;
	private int grilAniDoMost;
	private int grilAniDoTimes;
	private bool mNowIsFaPaiAni;
	private bool mNowIsRandomDoAni;
	private bool mNowIsTableAni;
	private bool mIsGrilRandomDo;
	private float mCurRandomDoStartTime;
	private string mGrilStandAniName = "stand";
	private string mGrilTableAniName = "table";
	private string mGrilSendCardAniName = "fapai";
	private GameObject mEscapeMessageBox;
	/// <summary>What each seat shows (the mode and the member's id): a seat is drawn again only when that changes.</summary>
	private readonly Dictionary<int, string> mSeatShown = new Dictionary<int, string>();

	public static UIGame5Root GetInstance()
	{
		return sInstance;
	}

	public static UIGame5Root Instance
	{
		get { return sInstance; }
	}

	private void Awake()
	{
		sInstance = this;
		if (this.mHistoryButton != null)
		{
			this.mHistoryButton.onClick.AddListener(this.OpenHistoryPage);
		}
		if (this.mChatButton != null)
		{
			this.mChatButton.onClick.AddListener(this.OpenChatPage);
		}
		if (this.mBackButton != null)
		{
			this.mBackButton.onClick.AddListener(() => this.mEscapeMessageBox = MonoSingleton<LobbyManager>.GetInstance().AskBackLobby());
		}
		this.mAddChipsButton.onClick.AddListener(this.OnBtnTop);
		LMNetManager.AddEventListener(enMSGID.CMD_CHAT, this.OnChat);
	}

	/// <summary>Escape asks whether to leave the table, as the back button does, while no leave box is open.</summary>
	private void Update()
	{
		if (Input.GetKeyDown(KeyCode.Escape) && this.mEscapeMessageBox == null)
		{
			this.mEscapeMessageBox = MonoSingleton<LobbyManager>.GetInstance().AskBackLobby();
		}
	}

	/// <summary>A table chat line or emoji (type 3) shows in its sender's (player id) talk bubble.</summary>
	private void OnChat(MNetMsg msg)
	{
		ClientProto.SC_CMD_CHAT chat = msg.Parse<ClientProto.SC_CMD_CHAT>();
		if (chat.body == null || chat.body.content == null || chat.body.gameid != this.mGameID)
		{
			return;
		}
		foreach (ClientProto.RoomMember member in MonoSingleton<LobbyManager>.GetInstance().GetCurrentMemberList())
		{
			if (member.id == chat.body.playerId.ToString() && member.chair >= 0 && member.chair < this.mGamePlayerList.Count)
			{
				this.mGamePlayerList[member.chair].ShowPlayerChat(chat.body.content.type == 3, chat.body.content.tent, this.mEmotionSprites);
			}
		}
	}

	/// <summary>The table's history button: the hand history page asks the server for the hands.</summary>
	private void OpenHistoryPage()
	{
		this.PlayActionSound();
		GameObject page = UIManager.OpenPage(UIManager.Game5HistoryPage);
		if (page != null && page.GetComponent<UIGame5HistoryPage>() != null)
		{
			page.GetComponent<UIGame5HistoryPage>().open();
		}
	}

	/// <summary>The table's chat button: the chat page (emoji and quick phrases) sends to the table.</summary>
	private void OpenChatPage()
	{
		this.PlayActionSound();
		UIManager.OpenPage(UIManager.GetGame5ChatPagePath());
	}

	private void OnDestroy()
	{
		GlobalEventNotify notify = MonoSingleton<GlobalEventNotify>.GetInstance();
		notify.RemoveEventListener(6, this.HandleMessage);
		notify.RemoveEventListener(9, this.HandleGroupMessage);
		notify.RemoveEventListener(10, this.OnPlayerExit);
		notify.RemoveEventListener(12, this.UpdateFaceScore);
		notify.RemoveEventListener(13, this.HandleJackpotMessage);
		notify.RemoveEventListener(14, this.OnChangeTurn);
		notify.RemoveEventListener(4, this.OnGameEnd);
		notify.RemoveEventListener(16, this.OnGameEnd);
		LMNetManager.RemoveEventListener(enMSGID.CMD_CHAT, this.OnChat);
		// the confirm page of a turn still open goes with the table it was opened for
		UIManager.ClosePage(UIManager.Game5ConfirmPage);
		if (sInstance == this)
		{
			sInstance = null;
		}
	}

	// ---------------- accessors for seats and pages ----------------

	public int GetLogicSeq()
	{
		return this.mLogicSeq;
	}

	public int GetSmallBind()
	{
		return (int)this.mSmallBlind;
	}

	public long GetBasicChips()
	{
		return this.mSmallBlind * 2L;
	}

	public int GetRoomCount()
	{
		return this.mMaxPlayer > 5 ? 7 : 5;
	}

	public GameObject GetOtherPlayer(int index)
	{
		return this.GetPlayerFourInstance(index);
	}

	public GameObject GetOtherPlayerSeven(int index)
	{
		return this.GetPlayerFiveInstance(index);
	}

	public bool IsBanker(int chair)
	{
		return chair == this.mButton;
	}

	public bool IsSitdownBusy(int chair)
	{
		return this.mSitdownBusy.Contains(chair);
	}

	public void ShowNotice(string notice)
	{
		this.GameMessageDisplay(notice);
	}

	public void GameMessageDisplay(string message)
	{
		if (this.mNoticeText != null)
		{
			this.mNoticeText.text = message;
			this.mNoticeText.gameObject.SetActive(true);
		}
	}

	public void ShowSitDownMask(bool show)
	{
		if (this.mSitDownMask != null)
		{
			this.mSitDownMask.SetActive(show);
		}
	}

	public Text GetValueText()
	{
		return this.mValueText;
	}

	public void ShowChipsValue(long value, Text text)
	{
		if (text != null)
		{
			text.text = value.ToString("N0");
		}
	}

	/// <summary>Counts a value up or down on a text over the given time, then calls back.</summary>
	public void ShowNumberScroll(long value, Text text, bool isTable, bool isPlayer, Action onEnd, float duration)
	{
		this.UpdateGoldJump(value, text, isTable, isPlayer, onEnd, duration);
	}

	public void UpdateGradientText(long value, Text text, bool isTable, bool isPlayer, Action onEnd, float duration)
	{
		this.UpdateGoldJump(value, text, isTable, isPlayer, onEnd, duration);
	}

	public void UpdateGoldJump(long value, Text text, bool isTable, bool isPlayer, Action onEnd, float duration)
	{
		if (text == null)
		{
			if (onEnd != null) onEnd();
			return;
		}
		long from;
		long.TryParse(text.text.Replace(",", string.Empty), out from);
		Tween tween = DOTween.To(() => from, delegate(float x)
		{
			text.text = ((long)x).ToString("N0");
		}, value, duration).OnComplete(delegate
		{
			text.text = value.ToString("N0");
			if (onEnd != null) onEnd();
		});
		this.mJumpTweenerLst.Add(tween);
	}

	/// <summary>The chip picture of an amount: 1 to 3 by quarter of the room's maximum buy-in.</summary>
	public int ConvertCountToChips(long count)
	{
		return this.GetChipImageIndex(count);
	}

	public Sprite GetChipSprite(int index)
	{
		return this.GetChipSpriteByIndex(index);
	}

	public Sprite GetPokerImage(int cardId)
	{
		return this.GetCardSprByIndex(cardId);
	}

	public Texture GetPokerTexture(int cardId)
	{
		if (cardId < 0 || cardId >= this.mPokerTextures.Length)
		{
			return this.mPokerTextures[0];
		}
		return this.mPokerTextures[cardId];
	}

	public void PlayActionSound()
	{
		MonoSingleton<SoundManager>.GetInstance().PlayEffect(MonoSingleton<LocManager>.GetInstance().GetSoundName(DominoSoundId.DOMINO_CLICK));
	}

	public int GetChipCount(long count)
	{
		return Mathf.Clamp(this.GetChipImageIndex(count) * 2 + 2, 1, 8);
	}

	// ---------------- room ----------------

	/// <summary>Reads the room (size, buy-in, blind) and seats its members.</summary>
	private void UpdateSelfInfo()
	{
		ClientProto.SC_CMD_ROOM_ENTER_body roomInfo = MonoSingleton<LobbyManager>.GetInstance().GetEnterRoomBody();
		if (roomInfo == null || roomInfo.roomInfo == null)
		{
			return;
		}
		this.mRoomID = roomInfo.roomInfo.roomId;
		this.mMaxPlayer = roomInfo.roomInfo.maxmember > 5 ? 7 : 5;
		FixRoomTexasInfo fix = string.IsNullOrEmpty(roomInfo.roomInfo.fixRoomPrivate) ? null : JsonUtility.FromJson<FixRoomTexasInfo>(roomInfo.roomInfo.fixRoomPrivate);
		if (fix != null)
		{
			this.mMaxGold = fix.maxGold;
			this.mSmallBlind = fix.smallBlind;
		}
		this.mGamePlayerList.Clear();
		for (int i = 0; i < this.mGame4PlayerArray.Length; i++)
		{
			if (mSetOpenSet[this.mMaxPlayer, i] == 1 && this.mGame4PlayerArray[i] != null)
			{
				this.mGamePlayerList.Add(this.mGame4PlayerArray[i]);
			}
		}
		if (fix != null && fix.buyJackpotList != null && fix.buyJackpotList.Length == 3 && this.mBuyJackpot != null)
		{
			this.mBuyJackpot.SetJackpotValues(fix.buyJackpotList[0], fix.buyJackpotList[1], fix.buyJackpotList[2]);
		}
		// the seats stand where the room's size puts them (once, when the table is entered)
		if (this.mIsRoomPositionChange)
		{
			this.mIsRoomPositionChange = false;
			for (int i = 0; i < this.mGamePlayerList.Count; i++)
			{
				this.mGamePlayerList[i].ResetPlayerPosition(-1, this.GetRoomCount());
			}
		}
		this.mSitdownBusy.Clear();
		string selfId = MonoSingleton<LoginManager>.GetInstance().GetAccountBaseInfo().id;
		MonoSingleton<LobbyManager>.GetInstance().SetSelfChair(-1);
		// a seated player sees the table in game mode (empty seats invite), a spectator in watch mode (empty seats offer a sit-down)
		PlayerMode mode = Array.Exists(roomInfo.memberlist ?? new ClientProto.RoomMember[0], m => m.id == selfId && m.chair >= 0) ? PlayerMode.enPlayerMode_Game : PlayerMode.enPlayerMode_Watch;
		for (int i = 0; roomInfo.memberlist != null && i < roomInfo.memberlist.Length; i++)
		{
			ClientProto.RoomMember member = roomInfo.memberlist[i];
			if (member.chair < 0 || member.chair >= this.mGamePlayerList.Count)
			{
				continue;
			}
			this.mSitdownBusy.Add(member.chair);
			if (member.id == selfId)
			{
				MonoSingleton<LobbyManager>.GetInstance().SetSelfChair(member.chair);
			}
			if (LobbyManager.SeatChanged(this.mSeatShown, member.chair, mode, member))
			{
				this.mGamePlayerList[member.chair].ResetPlayerMode(mode, true);
				this.mGamePlayerList[member.chair].ResetPlayer(member, member.chair, this.mRoomID);
			}
		}
		// an empty seat keeps its chair and room for the sit-down it offers
		for (int chair = 0; chair < this.mGamePlayerList.Count; chair++)
		{
			if (!this.mSitdownBusy.Contains(chair) && LobbyManager.SeatChanged(this.mSeatShown, chair, mode, null))
			{
				this.mGamePlayerList[chair].ResetPlayerMode(mode, true);
				this.mGamePlayerList[chair].ResetPlayer(null, chair, this.mRoomID);
			}
		}
	}

	/// <summary>A message of this table's room (it was left to one player) asks in the "new table?" banner.</summary>
	private void HandleMessage(int type, object arg)
	{
		this.UpdateSelfInfo();
		string message = ClientProto.SC_CMD_ROOM_INFO_UPDATE.MessageFor(arg, this.mGameID);
		if (message != null)
		{
			UIManager.OpenPage(UIManager.Game5TopTipsPage).GetComponent<Game5.UIGame5TopTipsPage>().Show(message);
		}
	}

	private void OnPlayerExit(int type, object arg)
	{
		this.UpdateSelfInfo();
	}

	private void OnChangeTurn(int type, object arg)
	{
		this.UpdateSelfInfo();
	}

	private void UpdateFaceScore(int type, object arg)
	{
		this.TakeSeatReply(arg);
		this.UpdateSelfInfo();
	}

	/// <summary>
	/// A sit-down or stand-up reply (posted on 12 and 13) joins the room's member list; a refused
	/// one shows its message.
	/// </summary>
	private void TakeSeatReply(object arg)
	{
		MNetMsg msg = arg as MNetMsg;
		if (msg == null || (msg.msgId != enMSGID.CMD_ROOM_SITDOWN && msg.msgId != enMSGID.CMD_ROOM_STANDUP))
		{
			return;
		}
		ClientProto.SC_CMD_ROOM_SITDOWN reply = msg.Parse<ClientProto.SC_CMD_ROOM_SITDOWN>();
		if (reply.body == null || !reply.body.result)
		{
			this.ShowNotice(reply.body == null ? string.Empty : reply.body.errmsg);
			return;
		}
		this.ShowSitDownMask(false);
		MonoSingleton<LobbyManager>.GetInstance().UpdateRoomMember(reply.body.member);
		this.UpdateSelfInfo();
		// the member's chips as the reply gives them (an add-chips reply changes no more than that, so its seat is not drawn again)
		if (reply.body.member != null && reply.body.member.chair >= 0 && reply.body.member.chair < this.mGamePlayerList.Count)
		{
			this.mGamePlayerList[reply.body.member.chair].SetPlayerNum(reply.body.member.jetton);
		}
	}

	private void HandleJackpotMessage(int type, object arg)
	{
		this.TakeSeatReply(arg);
		ClientProto.SC_CMD_JACKPOT_PUSH_body push = arg as ClientProto.SC_CMD_JACKPOT_PUSH_body;
		if (push != null)
		{
			this.CheckJackpot(push.coin);
		}
	}

	private void OnGameEnd(int type, object arg)
	{
		this.FinishResult();
	}

	// ---------------- game messages ----------------

	private void OnGameEnableChip(SC_SUBS_ENABLE_CHIP enable)
	{
		this.mTurnChair = enable.iCharId;
	}

	/// <summary>A player's turn: on the own turn the confirm page opens with the bet limits.</summary>
	private void OnGameAskForChip(SC_SUBS_NOTICE_BET notice)
	{
		this.mTurnChair = notice.iCharId;
		this.mIsGameStart = true;
		int selfChair = MonoSingleton<LobbyManager>.GetInstance().GetSelfChair();
		if (notice.iCharId != selfChair)
		{
			return;
		}
		this.TurnOnTexasCunter();
		// the confirm page opens as a page of its own for this turn (it closes itself when the turn ends)
		UIManager.ClosePage(UIManager.Game5ConfirmPage);
		GameObject page = UIManager.OpenPage(UIManager.Game5ConfirmPage);
		this.mUserBar = page == null ? null : page.GetComponent<UIGame5ConfirmPage>();
		if (this.mUserBar != null)
		{
			this.mUserBar.ShowPage(notice.callValue > 0 ? "RaiseButton" : "BetButton", notice);
		}
	}

	/// <summary>The fourth card shown (the own reveal answered with the card): it turns face up on its seat.</summary>
	private void ShowLastCard(SC_SUBS_SHOW_LAST_CARD show)
	{
		if (show.iCharId >= 0 && show.iCharId < this.mGamePlayerList.Count)
		{
			this.mGamePlayerList[show.iCharId].ShowFourthCard(show.card);
		}
	}

	private void ProcessGameAllFace(SC_SUBS_ALL_FACE allFace)
	{
		for (int i = 0; allFace.players != null && i < allFace.players.Length; i++)
		{
			CmpPlayer player = allFace.players[i];
			if (player.CharId >= 0 && player.CharId < this.mGamePlayerList.Count)
			{
				this.mGamePlayerList[player.CharId].GameCompareResult(player, player.cardList);
			}
		}
	}

	private void WarmUpdateFaceScore(SC_SUBS_FACE_SCORE faceScore)
	{
	}

	private void ProcessNewTurn(SC_SUBS_NEW_TURN newTurn)
	{
		this.mAllGameChip = newTurn.pot;
		this.UpdateGoldJump(this.mAllGameChip, this.mTableJackPotText, true, false, null, 0.3f);
	}

	private void UpdateJackPotChange(SC_SUBS_JACKPOT_CHANGE change)
	{
		this.CheckJackpot(change.jackpot);
	}

	private void UpdateJackpotMsgCom(string message)
	{
		this.GameMessageDisplay(message);
	}

	public void InsertNewHistory(string text)
	{
		this.mHistory.Add(text);
		if (this.mHistoryText != null)
		{
			this.mHistoryText.text = string.Join("\n", this.mHistory.ToArray());
		}
	}

	public List<string> GetHistory()
	{
		return this.mHistory;
	}

	private void PlayGameSendCardAni(int[] cardList, int delayMs, bool isFirstTurn)
	{
		this.grilAniDoMost = cardList == null ? 1 : cardList.Length + 1;
		this.grilAniDoTimes = 0;
		this.mNowIsFaPaiAni = true;
		if (this.mGrilAni != null)
		{
			this.mGrilAni.AnimationState.SetAnimation(0, this.mGrilSendCardAniName, true);
		}
		// each seat in the hand gets its tiles face down: the first ones with the first deal, the fourth with the fourth
		for (int i = 0; cardList != null && i < this.mGamePlayerList.Count; i++)
		{
			UIGame5SendCardAnimation sendCards = this.mGamePlayerList[i].IsPlaying() ? this.mGamePlayerList[i].GetSendCards() : null;
			for (int k = isFirstTurn ? 0 : cardList.Length - 1; sendCards != null && k < cardList.Length; k++)
			{
				sendCards.PlayCard(k, k);
			}
		}
	}

	/// <summary>A hand starts: the chairs that play it are the seats in the hand.</summary>
	private void ProcessGameStart(SC_SUBS_GAME_START gameStart)
	{
		for (int i = 0; i < this.mGamePlayerList.Count; i++)
		{
			this.mGamePlayerList[i].SetPlayerPlaying(Array.IndexOf(gameStart.playerChairs, i) >= 0);
		}
	}

	private void PlayChipPipeAni(Vector3 from, int chipType, long count)
	{
		this.mAllGameChip += count;
		this.UpdateGoldJump(this.mAllGameChip, this.mTableJackPotText, true, false, null, this.mJumpTime);
	}

	private IEnumerator PipeOut(int count, bool isIn, GameObject chipRoot, long gold, float clearDelay, bool reverseClear)
	{
		Text text = chipRoot.transform.Find("Text") != null ? chipRoot.transform.Find("Text").GetComponent<Text>() : null;
		for (int i = 0; i < count && i < 8; i++)
		{
			Transform chip = chipRoot.transform.Find(i == 0 ? "Chips" : "Chips (" + i + ")");
			if (chip != null)
			{
				chip.gameObject.SetActive(isIn);
			}
			yield return new WaitForSeconds(0.02f);
		}
		if (text != null)
		{
			this.ShowChipsValue(gold, text);
		}
	}

	private void OnAllinChipJumpEnd(int index)
	{
		if (this.mGame5AllinChipsText[index].text == "0")
		{
			this.mGame5AllinChipsRoot[index].SetActive(false);
		}
	}

	private IEnumerator CheckJackpotDeay()
	{
		while (this.mCurJumpValue != this.mToJumpValue)
		{
			long step = Math.Max(1L, Math.Abs(this.mToJumpValue - this.mCurJumpValue) / 10L);
			this.mCurJumpValue += this.mJumpSpeed * step;
			if ((this.mJumpSpeed > 0 && this.mCurJumpValue > this.mToJumpValue) || (this.mJumpSpeed < 0 && this.mCurJumpValue < this.mToJumpValue))
			{
				this.mCurJumpValue = this.mToJumpValue;
			}
			if (this.mTableJackPotText != null)
			{
				this.mTableJackPotText.text = this.mCurJumpValue.ToString("N0");
			}
			yield return null;
		}
		this.mJumpCor = null;
	}

	/// <summary>Plays the result: each pot's players, then the totals, then the end.</summary>
	private IEnumerator PKAniOrder(SC_SUBS_COMP_CARDS_RES res)
	{
		if (this.mTablePKGo != null)
		{
			this.mTablePKGo.SetActive(true);
		}
		this.mGameResultControl.Play(res);
		yield return null;
	}

	private void ShowPlayerFinalCard(CmpPlayer player, int[] keyCards)
	{
		UIGame5Player seat = this.GetPlayerByUserId(player.playerid);
		if (seat != null)
		{
			// the hand turns face up on its seat (the house's too), all four at once, its best tiles marked
			seat.SetCardShowState(player.cardList, true);
			seat.GameCompareResult(player, keyCards);
		}
		int[] cards = player.cardList;
		this.AppendHistory(seat != null ? seat.GetPlayerName() : player.nickName, cards, player.cardType <= 1 ? 1 : player.cardType);
	}

	private void ShowPotResultTable(PotCmpRes pot, int index)
	{
		this.UpdatePlayerResultInfo(pot, 0f, index == 0);
	}

	private void SetResultFinalJetton(CmpPlayer player)
	{
		if (player.CharId >= 0 && player.CharId < this.mGamePlayerList.Count)
		{
			this.mGamePlayerList[player.CharId].SetPlayerNum(player.totalJetton);
		}
	}

	private void FinishResult()
	{
		this.mIsStartPlayResult = false;
		this.mIsGameStart = false;
		if (this.mTablePKGo != null)
		{
			this.mTablePKGo.SetActive(false);
		}
		this.mAllGameChip = 0L;
		if (this.mTableJackPotText != null)
		{
			this.mTableJackPotText.text = "0";
		}
	}

	private void RefreshTableMark()
	{
		for (int i = 0; i < this.mJumpTweenerLst.Count; i++)
		{
			this.mJumpTweenerLst[i].Kill(true);
		}
		this.mJumpTweenerLst.Clear();
	}

	private void ReleaseFinalTagMark()
	{
		for (int i = 0; i < this.mGamePlayerList.Count; i++)
		{
			this.mGamePlayerList[i].ShowResultText(string.Empty);
		}
	}

	private void ReleaseSendCard()
	{
		this.mSendHandCard = null;
		this.mNowIsFaPaiAni = false;
	}

	private void TurnOnTexasCunter()
	{
		if (this.mCounter != null)
		{
			this.mCounter.SetActive(true);
		}
	}

	private void TurnOffTexasCounter(bool keep)
	{
		if (this.mCounter != null && !keep)
		{
			this.mCounter.SetActive(false);
		}
	}
}
