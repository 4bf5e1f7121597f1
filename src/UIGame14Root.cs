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
		LMNetManager.AddEventListener(enMSGID.CMD_CHAT, OnChat);
		RenteZo<GlobalEventNotify>.GetInstance().AddEventListener(12, OnSeatChanged);
		RenteZo<GlobalEventNotify>.GetInstance().AddEventListener(13, OnSeatChanged);
		RenteZo<GlobalEventNotify>.GetInstance().AddEventListener(9, OnGameMessage);
		if (mChatButton != null) mChatButton.onClick.AddListener(() => mn.bax(mn.uv));
		if (mHistoryButton != null) mHistoryButton.onClick.AddListener(() => mn.bax(mn.uw).GetComponent<UIGame14HistoryPage>().openHistoryPage());
		if (mSeatButton != null) mSeatButton.onClick.AddListener(() => mn.bax(mn.ur).GetComponent<UIGame14SeatPage>().OpenQuickSeatPage("14"));
		if (mBackButton != null) mBackButton.onClick.AddListener(() => mEscapeMessageBox = RenteZo<LobbyManager>.GetInstance().AskBackLobby());
	}

	/// <summary>Escape asks whether to leave the table, as the back button does, while no leave box is open.</summary>
	private void Update()
	{
		if (Input.GetKeyDown(KeyCode.Escape) && mEscapeMessageBox == null)
		{
			mEscapeMessageBox = RenteZo<LobbyManager>.GetInstance().AskBackLobby();
		}
	}

	/// <summary>The own hand dealt: the hand shows, and the card manager takes the cards into it, sorted.</summary>
	private void OnGameMessage(int id, object data)
	{
		GameEvent evt = data as GameEvent;
		if (evt == null || evt.gameid != "14" || evt.subcmd != Big2Proto.SubCmd.SEND_HAND_CARD || cardManager == null)
		{
			return;
		}
		Big2Proto.SC_SUBS_SEND_HAND_CARD hand = JsonUtility.FromJson<Big2Proto.SC_SUBS_SEND_HAND_CARD>(evt.json);
		mLogicSeq = hand.logicSeq;
		cardManager.gameObject.SetActive(true);
		cardManager.SetHandCards(new List<int>(hand.cardList));
		cardManager.SortHand();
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
			RenteZo<LobbyManager>.GetInstance().UpdateRoomMember(reply.body.member);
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
		foreach (ClientProto.RoomMember member in RenteZo<LobbyManager>.GetInstance().GetCurrentMemberList())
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
		RenteZo<GlobalEventNotify>.GetInstance().RemoveEventListener(12, OnSeatChanged);
		RenteZo<GlobalEventNotify>.GetInstance().RemoveEventListener(13, OnSeatChanged);
		RenteZo<GlobalEventNotify>.GetInstance().RemoveEventListener(9, OnGameMessage);
		if (instance == this)
		{
			instance = null;
		}
	}

	public int GetLogicSeq()
	{
		return mLogicSeq;
	}

	public Sprite ejs(int cardIndex)
	{
		if (cardIndex < 0 || cardIndex >= mCardSprites.Length)
		{
			return null;
		}
		return mCardSprites[cardIndex];
	}
}
