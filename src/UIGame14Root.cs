using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The Big Two table (gameid "14"): holds the hand's card manager (the dealt hand), the card and
/// head sprites, the table's logic sequence that the heartbeat reports, and its buttons: chat,
/// hand history, quick seat search and back to the lobby (as Escape).
/// </summary>
public class UIGame14Root : MonoBehaviour
{
	public static UIGame14Root instance;

	public CardDataManager cardManager;

	/// <summary>Card faces: the card's rank (value % 100) plus 0, 16, 32 or 48 for its suit.</summary>
	[SerializeField]
	private Sprite[] mCardSprites;

	/// <summary>The seats' talk bubbles, by chair.</summary>
	[SerializeField]
	private UIGame14Talk[] mTalks;

	[SerializeField]
	private Sprite[] mEmotionSprites;

	/// <summary>On the own turn the play bar plays the raised cards (or the chosen group) when the card manager finds they beat the last play, or passes.</summary>
	[SerializeField]
	private GameObject mPlayBar;

	[SerializeField]
	private Button mPlayButton;

	[SerializeField]
	private Button mPassButton;

	/// <summary>The hand's move list: a row a play or pass, from the row template.</summary>
	[SerializeField]
	private Transform mMoveRoot;

	[SerializeField]
	private UIBig2GameMoveItem mMoveItem;

	private Big2HandType mLastType;

	private List<int> mLastCards = new List<int>();

	private int mMustCard;

	private int mMoveCount;

	/// <summary>The suit blocks of the server's card codes by the local suit digit (1 diamond, 2 club, 3 heart, 4 spade).</summary>
	private static readonly int[] SuitBlock = { 0, 32, 16, 48 };

	/// <summary>The suits by the server's suit block (code / 16): diamond, heart, club, spade.</summary>
	private static readonly string[] SuitName = { "\u2666", "\u2665", "\u2663", "\u2660" };

	[SerializeField]
	private Button mChatButton;

	[SerializeField]
	private Button mHistoryButton;

	[SerializeField]
	private Button mSeatButton;

	[SerializeField]
	private Button mBackButton;

	private int mLogicSeq;

	private GameObject mEscapeMessageBox;

	public static UIGame14Root GetInstance()
	{
		return instance;
	}

	public static UIGame14Root ehq()
	{
		return instance;
	}

	private void Awake()
	{
		instance = this;
		if (cardManager == null)
		{
			cardManager = GetComponentInChildren<CardDataManager>();
		}
		mPlayButton.onClick.AddListener(OnPlay);
		mPassButton.onClick.AddListener(() => SendCards(new int[0], Big2HandType.zero));
		if (cardManager != null) cardManager.JoinGroupSlots();
		LMNetManager.AddEventListener(enMSGID.CMD_CHAT, OnChat);
		MonoSingleton<GlobalEventNotify>.GetInstance().AddEventListener(12, OnSeatChanged);
		MonoSingleton<GlobalEventNotify>.GetInstance().AddEventListener(13, OnSeatChanged);
		MonoSingleton<GlobalEventNotify>.GetInstance().AddEventListener(9, OnGameMessage);
		if (mChatButton != null) mChatButton.onClick.AddListener(() => UIManager.OpenPage(UIManager.Game14ChatPage));
		if (mHistoryButton != null) mHistoryButton.onClick.AddListener(() => UIManager.OpenPage(UIManager.Game14HistoryPage).GetComponent<UIGame14HistoryPage>().openHistoryPage());
		if (mSeatButton != null) mSeatButton.onClick.AddListener(() => UIManager.OpenPage(UIManager.Big2Seat).GetComponent<UIGame14SeatPage>().OpenQuickSeatPage("14"));
		if (mBackButton != null) mBackButton.onClick.AddListener(() => mEscapeMessageBox = MonoSingleton<LobbyManager>.GetInstance().AskBackLobby());
	}

	/// <summary>Escape asks whether to leave the table, as the back button does, while no leave box is open.</summary>
	private void Update()
	{
		if (Input.GetKeyDown(KeyCode.Escape) && mEscapeMessageBox == null)
		{
			mEscapeMessageBox = MonoSingleton<LobbyManager>.GetInstance().AskBackLobby();
		}
	}

	/// <summary>The own hand dealt: the hand shows, and the card manager takes the cards into it, sorted.</summary>
	/// <remarks>
	/// The deal also closes the seat search page and starts the move list over. A turn puts the play
	/// bar up on the own turn (pass only when there is a play to beat), the first lead's card raised;
	/// a play takes its cards out of the own hand; each play or pass and the result join the move list.
	/// </remarks>
	private void OnGameMessage(int id, object data)
	{
		GameEvent evt = data as GameEvent;
		if (evt == null || evt.gameid != "14" || cardManager == null)
		{
			return;
		}
		if (evt.subcmd == Big2Proto.SubCmd.SEND_HAND_CARD)
		{
			Big2Proto.SC_SUBS_SEND_HAND_CARD hand = JsonUtility.FromJson<Big2Proto.SC_SUBS_SEND_HAND_CARD>(evt.json);
			mLogicSeq = hand.logicSeq;
			cardManager.gameObject.SetActive(true);
			cardManager.SetHandCards(new List<int>(hand.cardList));
			cardManager.SortHand();
			UIManager.ClosePage(UIManager.Big2Seat);
			for (int i = mMoveRoot.childCount - 1; i >= 0; i--)
			{
				Destroy(mMoveRoot.GetChild(i).gameObject);
			}
			mMoveCount = 0;
		}
		else if (evt.subcmd == Big2Proto.SubCmd.NOTICE_TURN)
		{
			Big2Proto.SC_SUBS_NOTICE_TURN turn = JsonUtility.FromJson<Big2Proto.SC_SUBS_NOTICE_TURN>(evt.json);
			mLogicSeq = turn.logicSeq;
			mLastType = (Big2HandType)turn.lastType;
			mLastCards = new List<int>(turn.lastCards ?? new int[0]);
			mMustCard = turn.mustCard > 0 ? cardManager.Server2LocalValue(turn.mustCard) : 0;
			bool mine = IsSelf(GetMember(turn.iCharId));
			mPlayBar.SetActive(mine);
			mPassButton.gameObject.SetActive(mLastCards.Count > 0);
			if (mine && mMustCard > 0)
			{
				cardManager.MarkMustHaveCard(mMustCard);
				cardManager.setCard(new List<int>(cardManager.cardIndex));
			}
		}
		else if (evt.subcmd == Big2Proto.SubCmd.SEND_CARD)
		{
			Big2Proto.SC_SUBS_SEND_CARD play = JsonUtility.FromJson<Big2Proto.SC_SUBS_SEND_CARD>(evt.json);
			mLogicSeq = play.logicSeq;
			ClientProto.RoomMember member = GetMember(play.iCharId);
			bool mine = IsSelf(member);
			if (mine)
			{
				mPlayBar.SetActive(false);
			}
			if (mine && play.cardList.Length > 0)
			{
				cardManager.ResetCard(play.cardList);
				cardManager.setCard(new List<int>());
			}
			string cards = string.Empty;
			foreach (int card in play.cardList)
			{
				cards += CardImage.GetCardLabelTextByIdx(card) + SuitName[card / 16] + " ";
			}
			AddMove((member == null ? "0" : member.icon) + "/" + (member == null ? "house" : member.name) + ": " + (play.cardList.Length > 0 ? cards + "(" + play.leftCount + ")" : "pass"));
		}
		else if (evt.subcmd == Big2Proto.SubCmd.GAME_RESULT)
		{
			Big2Proto.SC_SUBS_GAME_RESULT result = JsonUtility.FromJson<Big2Proto.SC_SUBS_GAME_RESULT>(evt.json);
			mLogicSeq = result.logicSeq;
			mPlayBar.SetActive(false);
			foreach (Big2Proto.hisMemberInfo seat in result.memList)
			{
				AddMove("*/" + seat.name + " " + (seat.winJetton > 0 ? "+" : string.Empty) + MoneyFormat.Format(seat.winJetton) + "  " + MoneyFormat.Format(seat.totalJetton));
			}
		}
	}

	/// <summary>The play button: the raised cards (or the chosen group) go when they beat the last play (and hold the first lead's card).</summary>
	private void OnPlay()
	{
		List<int> cards = cardManager.getCardIndex();
		if (cards == null)
		{
			return;
		}
		cardManager.CheckCanPlay(mLastType, mLastCards, mMustCard);
		if (!cardManager.isOutOfLastCard)
		{
			return;
		}
		int[] codes = new int[cards.Count];
		for (int i = 0; i < cards.Count; i++)
		{
			int rank = cards[i] % 100 > 13 ? cards[i] % 100 - 13 : cards[i] % 100;
			codes[i] = rank + SuitBlock[cards[i] / 100 - 1];
		}
		SendCards(codes, cardManager.handCType);
	}

	private void SendCards(int[] cards, Big2HandType type)
	{
		UIManager.SendGameMessage(enMSGID.CMD_GAME_MESSAGE, "14", Big2Proto.SubCmd.SEND_CARD, JsonUtility.ToJson(new Big2Proto.CS_SUBS_SEND_CARD { cardList = cards, cardType = (int)type }));
	}

	/// <summary>The room member on the chair (null: the house, or nobody).</summary>
	private ClientProto.RoomMember GetMember(int chair)
	{
		return MonoSingleton<LobbyManager>.GetInstance().GetCurrentMemberList().Find((ClientProto.RoomMember m) => m.chair == chair);
	}

	/// <summary>True when the member is the player's own.</summary>
	private bool IsSelf(ClientProto.RoomMember member)
	{
		return member != null && member.id == MonoSingleton<LoginManager>.GetInstance().GetAccountBaseInfo().id;
	}

	/// <summary>A row of the move list: "head/text" for a seat's move, "*/text" for a notice.</summary>
	private void AddMove(string info)
	{
		UIBig2GameMoveItem row = Instantiate(mMoveItem, mMoveRoot);
		row.gameObject.SetActive(true);
		row.SetMoveInfo(info, ++mMoveCount);
	}

	/// <summary>A sit-down or stand-up reply (posted on 12 and 13) joins the room's member list.</summary>
	private void OnSeatChanged(int id, object arg)
	{
		MNetMsg msg = arg as MNetMsg;
		if (msg == null || (msg.msgId != enMSGID.CMD_ROOM_SITDOWN && msg.msgId != enMSGID.CMD_ROOM_STANDUP))
		{
			return;
		}
		ClientProto.SC_CMD_ROOM_SITDOWN reply = msg.Parse<ClientProto.SC_CMD_ROOM_SITDOWN>();
		if (reply.body != null && reply.body.result)
		{
			MonoSingleton<LobbyManager>.GetInstance().UpdateRoomMember(reply.body.member);
		}
	}

	/// <summary>A table chat line or emoji (type 3) shows in its sender's (player id) talk bubble.</summary>
	private void OnChat(MNetMsg msg)
	{
		ClientProto.SC_CMD_CHAT chat = msg.Parse<ClientProto.SC_CMD_CHAT>();
		if (chat.body == null || chat.body.content == null || chat.body.gameid != "14" || mTalks == null)
		{
			return;
		}
		foreach (ClientProto.RoomMember member in MonoSingleton<LobbyManager>.GetInstance().GetCurrentMemberList())
		{
			if (member.id == chat.body.playerId.ToString() && member.chair >= 0 && member.chair < mTalks.Length)
			{
				mTalks[member.chair].ShowTalk(chat.body.content.type == 3, chat.body.content.tent, mEmotionSprites);
			}
		}
	}

	private void OnDestroy()
	{
		LMNetManager.RemoveEventListener(enMSGID.CMD_CHAT, OnChat);
		MonoSingleton<GlobalEventNotify>.GetInstance().RemoveEventListener(12, OnSeatChanged);
		MonoSingleton<GlobalEventNotify>.GetInstance().RemoveEventListener(13, OnSeatChanged);
		MonoSingleton<GlobalEventNotify>.GetInstance().RemoveEventListener(9, OnGameMessage);
		if (instance == this)
		{
			instance = null;
		}
	}

	public int GetLogicSeq()
	{
		return mLogicSeq;
	}

	public Sprite GetCardSprite(int cardIndex)
	{
		if (cardIndex < 0 || cardIndex >= mCardSprites.Length)
		{
			return null;
		}
		return mCardSprites[cardIndex];
	}
}
