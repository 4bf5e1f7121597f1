using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using PointGame;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The point game's table, the part the message handlers (RootForPointGame.cs) work on: the seats,
/// the 3D table, the action bars and pages, the pot animations, the squeeze timer and the move
/// history the chat page lists.
/// </summary>
public partial class RootForPointGame
{
	[SerializeField]
	private Point3DController m_3DController;

	[SerializeField]
	private UIPointUserBar mUserBar;

	[SerializeField]
	private UIPointConfirmPage mTurnBar;

	[SerializeField]
	private UIGame5ResultControl mGameResultControl;

	[SerializeField]
	private UIGamePointBuyJackpot mGame4BuyJackpot;

	[SerializeField]
	private UIPointPlayer[] mGame4PlayerArray;

	[SerializeField]
	private GameObject[] mGame5AllinChipsRoot;

	[SerializeField]
	private GameObject mTablePKGo;

	[SerializeField]
	private GameObject mTablePkTxt;

	[SerializeField]
	private Transform[] mPkGoTf;

	[SerializeField]
	private Transform[] mPkTxtTf;

	[SerializeField]
	private Button mAddChipsButton;

	[SerializeField]
	private Button mChatButton;

	[SerializeField]
	private Text mCheckCardTimeText;

	[SerializeField]
	private Sprite[] mEmojAllSpriteLists;

	private readonly List<UIPointPlayer> mGamePlayerList = new List<UIPointPlayer>();

	/// <summary>The move history of the round, listed by the chat page.</summary>
	private readonly List<string> mGameMoveList = new List<string>();

	private Tweener mPkGoTweener;

	private Tweener mPkTxtTweener;

	private Coroutine pkCoroutine;

	private Coroutine chipsCoroutine;

	private Coroutine mChipTextChangeCor;

	private long mMaxGold;

	private float mCheckCardEndTime = -1f;

	private float mCountAllTime;

	private float mCountSubTime;

	private float mCountTableTime;

	private float mNextQueryJeackPotTime;

	private int mPreSelectIndex;

	private bool mChatPageIsChat;

	private GameObject mEscapeMessageBox;

	private DominoProto.FixRoomTexasInfo mFixRoomTexasInfoCache;

	private DominoProto.SC_SUBS_SEND_HAND_CARD mSendHandCard;

	private void PrintMessageList(string line)
	{
		this.mGameMoveList.Add(line);
	}

	/// <summary>One history line for a seat's action: its name, the action and the amount.</summary>
	private void ShowActionName(string name, int betType, long betCount)
	{
		this.PrintMessageList(name + " " + ((PointPokerType)betType).ToString() + " " + MoneyFormat.Format(betCount));
	}

	private void SetAddChipsButtonState(Button button, bool enable)
	{
		if (button != null)
		{
			button.interactable = enable;
		}
	}

	private void SetJackpotPanelState(bool show)
	{
		if (this.mGame4BuyJackpot != null)
		{
			this.mGame4BuyJackpot.gameObject.SetActive(show);
		}
	}

	/// <summary>Keeps the entered room's table info: its stakes and seat count.</summary>
	private void CacheRoomInfo()
	{
		ClientProto.SC_CMD_ROOM_ENTER_body room = MonoSingleton<LobbyManager>.GetInstance().GetEnterRoomBody();
		if (room == null || string.IsNullOrEmpty(room.roomInfo.fixRoomPrivate))
		{
			return;
		}
		this.mFixRoomTexasInfoCache = JsonUtility.FromJson<DominoProto.FixRoomTexasInfo>(room.roomInfo.fixRoomPrivate);
		this.mMaxGold = this.mFixRoomTexasInfoCache.maxGold;
		this.mMaxPlayer = room.roomInfo.maxmember > 5 ? 7 : 5;
		// the room's three jackpot stakes on the buy panel's buttons
		int[] jackpots = this.mFixRoomTexasInfoCache.buyJackpotList;
		if (jackpots != null && jackpots.Length == 3)
		{
			this.mGame4BuyJackpot.SetJackpotValues(jackpots[0], jackpots[1], jackpots[2]);
		}
	}

	/// <summary>
	/// Started by CStateGame once the table is made: the room's stakes, its table of 5 or 7 seats
	/// (2D seats and the 3D table), and the room's members on their chairs.
	/// </summary>
	private void MyStart()
	{
		this.InitCompent();
		this.CacheRoomInfo();
		this.SetVirtualPlayerEnable();
		this.mGamePlayerList.Clear();
		for (int i = 0; i < this.mGame4PlayerArray.Length; i++)
		{
			if (mSetOpenSet[this.mMaxPlayer, i] == 1)
			{
				this.mGamePlayerList.Add(this.mGame4PlayerArray[i]);
			}
		}
		this.m_3DController.Init(this.mMaxPlayer);
		this.SeatMembers();
		this.mChatButton.onClick.AddListener(this.OpenChatPage);
		this.mAddChipsButton.onClick.AddListener(this.OpenAddChipsPage);
		LMNetManager.AddEventListener(enMSGID.CMD_CHAT, this.OnChat);
	}

	/// <summary>The chat page: short messages and emotions to send, and the round's moves.</summary>
	private void OpenChatPage()
	{
		MonoSingleton<SoundManager>.GetInstance().PlayEffect(MonoSingleton<LocManager>.GetInstance().GetSoundName(DominoSoundId.DOMINO_CLICK));
		GameObject page = PointGame.UGUIHelper.OpenPage(MonoSingleton<PointGame.UGUIHelper>.GetInstance().ChatPagePrefab);
		if (page != null)
		{
			page.SetActive(true);
			page.GetComponent<UIPointChatPage>().InitPageInfo(this.mGameMoveList, this.mChatPageIsChat);
		}
	}

	/// <summary>Add chips: the take-coin page adds to the own chips on the table, up to the room's maximum.</summary>
	private void OpenAddChipsPage()
	{
		int selfChair = MonoSingleton<LobbyManager>.GetInstance().GetSelfChair();
		ClientProto.SC_CMD_ROOM_ENTER_body room = MonoSingleton<LobbyManager>.GetInstance().GetEnterRoomBody();
		if (selfChair < 0 || room == null || this.mFixRoomTexasInfoCache == null)
		{
			return;
		}
		MonoSingleton<SoundManager>.GetInstance().PlayEffect(MonoSingleton<LocManager>.GetInstance().GetSoundName(DominoSoundId.DOMINO_CLICK));
		GameObject page = UIManager.OpenPage(UIManager.GetTakeCoinPagePath(), false);
		if (page != null)
		{
			page.GetComponent<UITakeCoinPage>().OpenTakeCoinPage(MonoSingleton<LoginManager>.GetInstance().GetAccountBaseInfo().coin, this.mFixRoomTexasInfoCache.minGold, this.mFixRoomTexasInfoCache.maxGold, room.gameid, room.roomInfo.roomId, UITakeCoinPage.OPENTYPE_ADDCHIPS, -1, false, this.mGamePlayerList[selfChair].GetChips());
		}
	}

	/// <summary>A chat line or emotion of this table shows at its sender's seat: the seats are found by chair, the reply names the sender's player id.</summary>
	private void OnChat(MNetMsg msg)
	{
		ClientProto.SC_CMD_CHAT chat = msg.Parse<ClientProto.SC_CMD_CHAT>();
		if (chat.body == null || chat.body.content == null || chat.body.gameid != this.mGameID)
		{
			return;
		}
		foreach (ClientProto.RoomMember member in MonoSingleton<LobbyManager>.GetInstance().GetCurrentMemberList())
		{
			if (member.id == chat.body.playerId.ToString())
			{
				chat.body.playerId = member.chair;
				this.UpdatePlayerSendChat(chat);
				return;
			}
		}
	}

	private void Update()
	{
		this.UpdateTableState();
	}

	/// <summary>
	/// Each chair shows its member of the room's list, or stays empty; the own chair is kept in
	/// LobbyManager. Seated, the table plays (empty seats invite); else it watches (they offer a seat).
	/// </summary>
	private void SeatMembers()
	{
		ClientProto.SC_CMD_ROOM_ENTER_body room = MonoSingleton<LobbyManager>.GetInstance().GetEnterRoomBody();
		string selfId = MonoSingleton<LoginManager>.GetInstance().GetAccountBaseInfo().id;
		List<ClientProto.RoomMember> members = MonoSingleton<LobbyManager>.GetInstance().GetCurrentMemberList();
		ClientProto.RoomMember self = members.Find((ClientProto.RoomMember m) => m.id == selfId);
		MonoSingleton<LobbyManager>.GetInstance().SetSelfChair(self == null ? -1 : self.chair);
		PlayerMode mode = MonoSingleton<LobbyManager>.GetInstance().GetSelfChair() >= 0 ? PlayerMode.enPlayerMode_Game : PlayerMode.enPlayerMode_Watch;
		this.m_3DController.SetPlayerInfoMode(mode);
		for (int i = 0; i < this.mGamePlayerList.Count; i++)
		{
			ClientProto.RoomMember member = members.Find((ClientProto.RoomMember m) => m.chair == i);
			this.mGamePlayerList[i].SetMode(mode, true);
			this.mGamePlayerList[i].SetPlayerInfo(member, i, room.roomInfo.roomId);
		}
		this.Seat3DMembers(MonoSingleton<LobbyManager>.GetInstance().GetSelfChair());
		this.RefreshBuyJackpotState();
	}

	/// <summary>
	/// The 3D table turned by the own chair (GetDistanceByiChar): seated, the own chair is place 0,
	/// where the own cards are dealt face up; unseated, each chair is its own place. Each place is
	/// cleared for its chair (number, chips, cards to the middle), then shows the chair's member.
	/// </summary>
	private void Seat3DMembers(int selfChair)
	{
		List<ClientProto.RoomMember> members = MonoSingleton<LobbyManager>.GetInstance().GetCurrentMemberList();
		this.m_3DController.SetTableChairMap(this.GetDistanceByiChar(Mathf.Max(selfChair, 0)));
		for (int i = 0; i < this.mGamePlayerList.Count; i++)
		{
			ClientProto.RoomMember member = members.Find((ClientProto.RoomMember m) => m.chair == i);
			this.m_3DController.BlackCar_ChairChange(i);
			this.m_3DController.SetPlayerMember(member);
		}
	}

	/// <summary>
	/// A sit-down (event 12) joins the room's member list and takes its seat; the own sit turns the
	/// table from watching to playing, every seat again.
	/// </summary>
	private void HandleSitDownEvent(int id, object data)
	{
		SitDownNotify notify = data as SitDownNotify;
		if (notify == null || notify.chairId < 0 || notify.chairId >= this.mGamePlayerList.Count)
		{
			return;
		}
		MonoSingleton<LobbyManager>.GetInstance().UpdateRoomMember(notify.body.member);
		if (notify.body.member.id == MonoSingleton<LoginManager>.GetInstance().GetAccountBaseInfo().id)
		{
			this.SeatMembers();
			return;
		}
		this.mGamePlayerList[notify.chairId].SetPlayerInfo(notify.body.member, notify.chairId, this.GetRoomId());
		this.m_3DController.SetPlayerMember(notify.body.member);
	}

	/// <summary>A round starts: the dealer's chair, and the chairs that play it.</summary>
	private void ProcessGameStart(DominoProto.SC_SUBS_GAME_START gameStart)
	{
		this.mZhuangJiaChair = gameStart.button;
		this.mGameMoveList.Clear();
		for (int i = 0; i < this.mGamePlayerList.Count; i++)
		{
			this.mGamePlayerList[i].SetPlaying(System.Array.IndexOf(gameStart.playerChairs, i) >= 0);
		}
	}

	/// <summary>
	/// The own turn: a pre-selected action of the user bar answers it at once (fold, check or
	/// fold, check, call any, call, all-in); else the turn bar opens with the bet limits.
	/// </summary>
	private void ProcessNoticeBet(DominoProto.SC_SUBS_NOTICE_BET notice)
	{
		if (notice.iCharId != MonoSingleton<LobbyManager>.GetInstance().GetSelfChair())
		{
			return;
		}
		int pre = this.cUserBarIndex;
		this.SetuserBarIndex(0);
		if (this.mUserBar != null)
		{
			this.mUserBar.OnBarClose();
		}
		LobbyManager lobby = MonoSingleton<LobbyManager>.GetInstance();
		if (pre == 1 || (pre == 2 && notice.callValue > 0))
		{
			lobby.dominoActionRequest(1, 0);
		}
		else if ((pre == 2 || pre == 3 || pre == 4) && notice.callValue == 0)
		{
			lobby.dominoActionRequest(2, 0);
		}
		else if ((pre == 4 || pre == 5) && notice.callValue > 0)
		{
			lobby.dominoActionRequest(4, notice.callValue);
		}
		else if (pre == 6)
		{
			lobby.dominoActionRequest((int)TPBetState.enTPBetState_ALLIN, notice.iMyJetton);
		}
		else
		{
			this.mTurnBar.gameObject.SetActive(true);
			this.mTurnBar.Init(notice.callValue > 0 ? "RaiseButton" : "BetButton", notice);
		}
	}

	/// <summary>True for a logicSeq the table has already applied (a repeat); a new one is kept.</summary>
	private bool isSameLogicSeq(int logicSeq)
	{
		if (logicSeq == this.mLogicSeq)
		{
			return true;
		}
		this.mLogicSeq = logicSeq;
		return false;
	}

	private void OnEnable()
	{
		GlobalEventNotify notify = MonoSingleton<GlobalEventNotify>.GetInstance();
		notify.AddEventListener(GlobalEventNotify.GAME_EVENT_KEY.GAME_MESSAGE, this.OnGameMessage);
		notify.AddEventListener(GlobalEventNotify.GAME_EVENT_KEY.ROOM_SITDOWN, this.HandleSitDownEvent);
		notify.AddEventListener(GlobalEventNotify.GAME_EVENT_KEY.ROOM_STANDUP, this.HandleStandUpEvent);
		notify.AddEventListener(GlobalEventNotify.GAME_EVENT_KEY.ROOM_MESSAGE, this.HandleUpdateRoomDataEvent);
		notify.AddEventListener(GlobalEventNotify.GAME_EVENT_KEY.ROOM_MESSAGE, this.HandleNewTableTips);
		notify.AddEventListener(GlobalEventNotify.GAME_EVENT_KEY.ROOM_ENTER, this.HandleNotifyBuyJackpot);
	}

	private void OnDisable()
	{
		LMNetManager.RemoveEventListener(enMSGID.CMD_CHAT, this.OnChat);
		GlobalEventNotify notify = MonoSingleton<GlobalEventNotify>.GetInstance();
		notify.RemoveEventListener(GlobalEventNotify.GAME_EVENT_KEY.GAME_MESSAGE, this.OnGameMessage);
		notify.RemoveEventListener(GlobalEventNotify.GAME_EVENT_KEY.ROOM_SITDOWN, this.HandleSitDownEvent);
		notify.RemoveEventListener(GlobalEventNotify.GAME_EVENT_KEY.ROOM_STANDUP, this.HandleStandUpEvent);
		notify.RemoveEventListener(GlobalEventNotify.GAME_EVENT_KEY.ROOM_MESSAGE, this.HandleUpdateRoomDataEvent);
		notify.RemoveEventListener(GlobalEventNotify.GAME_EVENT_KEY.ROOM_MESSAGE, this.HandleNewTableTips);
		notify.RemoveEventListener(GlobalEventNotify.GAME_EVENT_KEY.ROOM_ENTER, this.HandleNotifyBuyJackpot);
	}

	/// <summary>A message of this table's room (it was left to one player) asks in the top tips page whether to change table.</summary>
	private void HandleNewTableTips(int miaHint, object oData)
	{
		string message = ClientProto.SC_CMD_ROOM_INFO_UPDATE.MessageFor(oData, this.mGameID);
		if (message != null)
		{
			PointGame.UGUIHelper.OpenPage(MonoSingleton<PointGame.UGUIHelper>.GetInstance().TopTipPagePrefab).GetComponent<PointGame.UIPointTopTipsPage>().Show(message);
		}
	}

	/// <summary>
	/// The Domino messages of game 5 (event 9, read into Game5MessageArg): each goes to its handler;
	/// the ones the reader keeps only as JSON are read here.
	/// </summary>
	private void OnGameMessage(int id, object data)
	{
		Game5MessageArg arg = data as Game5MessageArg;
		if (arg == null)
		{
			return;
		}
		switch (arg.msgType)
		{
			case DominoProto.SubCmd.GAME_START:
				this.mLogicSeq = arg.gameStart.logicSeq;
				this.ProcessGameStart(arg.gameStart);
				break;
			case DominoProto.SubCmd.ASK_FOR_CHIP:
				this.mLogicSeq = arg.askForChip.logicSeq;
				this.ProcessNoticeBet(arg.askForChip);
				break;
			case DominoProto.SubCmd.SEND_BET:
				this.mLogicSeq = arg.sendBet.logicSeq;
				this.ProcessSubsPlayerBet(arg.sendBet);
				break;
			case DominoProto.SubCmd.SEND_HAND_CARD:
				this.mSendHandCard = arg.sendHandCard;
				this.ProcessSendHandCard(arg.sendHandCard);
				break;
			case DominoProto.SubCmd.COMP_CARDS:
				this.mLogicSeq = arg.compCards.logicSeq;
				this.ShowTableResult(arg.compCards);
				this.ShowRoundResult(arg.compCards);
				// the round is over: a seated player may buy into the next round's jackpot
				this.RefreshBuyJackpotState();
				break;
			case DominoProto.SubCmd.SHOW_LAST_CARD_RES:
				this.ProcessSubsShowLastCard(JsonUtility.FromJson<DominoProto.SC_SUBS_SHOW_LAST_CARD>(arg.json));
				break;
			case DominoProto.SubCmd.ADD_CHIPS:
				this.ProcessSubsAddChips(JsonUtility.FromJson<DominoProto.SC_SUBS_ADD_CHIPS>(arg.json));
				break;
			case DominoProto.SubCmd.PRE_SELECTION:
				this.ProcessPreSelection(JsonUtility.FromJson<DominoProto.SC_SUBS_PRE_SELECTION>(arg.json));
				break;
			case DominoProto.SubCmd.GAME_STATUS:
				this.RestorePlayersCardBacks(JsonUtility.FromJson<DominoProto.SC_SUBS_GAME_STATUS>(arg.json));
				break;
		}
	}

	/// <summary>
	/// The round's end: each pot's compare result (the winners' hand on their seats, a line in the
	/// moves), and every player's chips as the server paid them, on the 2D seat and the 3D chair.
	/// </summary>
	private void ShowRoundResult(DominoProto.SC_SUBS_COMP_CARDS_RES res)
	{
		int self = MonoSingleton<LobbyManager>.GetInstance().GetSelfChair();
		foreach (DominoProto.PotCmpRes pot in res.GameResult ?? new DominoProto.PotCmpRes[0])
		{
			if (pot.CmpPlayerList == null || pot.CmpPlayerList.Length == 0)
			{
				continue;
			}
			int[] winners = pot.WinnerList ?? new int[0];
			this.ProcessPotCompareResult(pot, System.Array.IndexOf(winners, self) < 0);
			foreach (int chair in winners)
			{
				if (chair >= 0 && chair < this.mGamePlayerList.Count)
				{
					this.mGamePlayerList[chair].ShowResult(pot);
				}
			}
		}
		foreach (DominoProto.CmpPlayer player in res.AllPlayerCmpRes ?? new DominoProto.CmpPlayer[0])
		{
			if (player.CharId >= 0 && player.CharId < this.mGamePlayerList.Count)
			{
				this.mGamePlayerList[player.CharId].UpdateChips(player.totalJetton, true);
				this.m_3DController.SetPlayerChips(player.CharId, player.totalJetton);
			}
		}
	}

	/// <summary>Each pot's compare result on the seats of its players (a pot won as the others folded shows no hands).</summary>
	private void ShowPotCmpResult(DominoProto.PotCmpRes potCmpRes, float showTime, bool isLose)
	{
		foreach (DominoProto.CmpPlayer player in potCmpRes.CmpPlayerList)
		{
			if (!player.directOver && player.CharId >= 0 && player.CharId < this.mGamePlayerList.Count)
			{
				this.mGamePlayerList[player.CharId].ShowCompareResult(player, player.cardList);
			}
		}
	}

	/// <summary>A seat turned to watching: the action bar follows the seat's new state.</summary>
	private void ClientUpdateEnergySkill()
	{
		this.UpdateRegularsButtonState();
	}

	/// <summary>Asks whether to leave the table; OK goes back to the lobby.</summary>
	private void OnReturnBackToLobby()
	{
		this.mEscapeMessageBox = UIManager.OpenPage(UIManager.GetMessageBoxPagePath());
		if (this.mEscapeMessageBox != null)
		{
			this.mEscapeMessageBox.GetComponent<UIMessageBoxPage>().Init(MessageBoxType.enMessageBoxType_OK_CACNEL, string.Empty, MonoSingleton<LocManager>.GetInstance().GetText(LanguageId.KEY_ESCAPE_TABLE), new MessageOnCallBack(this.HandleHandTableYesOrNoDialog));
		}
	}

	/// <summary>The pot's chips fly in after the wait, counting the pot text up to the amount.</summary>
	private IEnumerator DelayFlyChips(int serie, bool show, GameObject effectRoot, long goldNumber, float waitTime, bool isPlayer)
	{
		yield return new WaitForSeconds(waitTime);
		effectRoot.SetActive(show);
		this.countChipsTween(goldNumber, this.getMainPotValueLink(false), false, true, null, 0.5f);
		this.chipsCoroutine = null;
	}
}
