// Protocol messages of Joker Poker (game "30"): JSON bodies of the game message (client -> server
// privatedata, server -> client body), the room's TableInfo (fixRoomPrivate) and the room history
// (single-game global message 302, sub-message 15). Cards are suit * 16 + rank (rank 1-13), the
// joker is 66.
using System;

namespace JokerPokerProto
{
	/// <summary>
	/// Same names and numbers as UIGame30Root.GameState, so a cast between the two by value keeps
	/// the meaning; reordering either one breaks that.
	/// </summary>
	public enum GameState
	{
		Gaming = 0,
		WaitingGameOpen = 1,
		GameEnd = 2,
	}

	[Serializable] public partial class TableInfo
	{
		/// <summary>
		/// gameStatus is the GameState above; localJackpotScore and onlineJackpotScore also arrive
		/// in SC_SUBS_GAME_START and SC_SUBS_QUERY_JACKPOT.
		/// </summary>
		public int logicSeq; public int roomType; public int[] betArry; public int betCnt; public int[] gameOddsList; public GameState gameStatus;
		public int gameUniqueId; public long localJackpotScore; public long onlineJackpotScore; public bool bIsReset; public string sceneInfo;
	}
	[Serializable] public partial class Gamble_Scene { public long GambleAmount; }

	[Serializable] public partial class CS_SUBS_GAME_START { public int iBet; }
	[Serializable] public partial class SC_SUBS_GAME_START
	{
		/// <summary>
		/// cardList uses the header's encoding: suit 2 with rank 13 is 2 * 16 + 13 = 45, and any 66
		/// is the joker.
		/// </summary>
		public int iBet; public long allPacketJetton; public int[] cardList; public int periode; public long localJackpotScore; public long onlineJackpotScore; public int logicSeq;
	}
	[Serializable] public partial class CS_SUBS_HOLD_CARD { public int[] holdCardIndexList; }
	[Serializable] public partial class SC_SUBS_HOLD_CARD
	{
		/// <summary>
		/// cardList and keyCardList use the same suit * 16 + rank encoding; iWinScore and
		/// allPacketJetton are long like the other money fields.
		/// </summary>
		public long allPacketJetton; public int[] cardList; public int[] clientHoldSeq; public int[] gambleButton; public int iBet; public long iWinScore; public int winCardType; public int[] keyCardList; public int logicSeq;
	}
	[Serializable] public partial class SC_SUBS_GAMBLE_SELECT_START { public long GambleAmount; public int logicSeq; }
	[Serializable] public partial class SC_SUBS_GAMBLE_SELECT { public long GambleAmount; public int logicSeq; }
	[Serializable] public partial class SC_SUBS_LEAVE { public bool result; public string levelPlayerId; public long jetton; public string reason; }
	[Serializable] public partial class SC_SUBS_QUERY_JACKPOT { public long localJackpotScore; public long onlineJackpotScore; }
	[Serializable] public partial class CS_SUBS_GM_MESSAGE { public int[] wantCardList; }
	[Serializable] public partial class SC_SUBS_GM_MESSAGE { public int[] keyCardList; public int cardType; }
	[Serializable] public partial class SC_SUBS_REFRESH_BALANCE { public long allPacketJetton; public int logicSeq; }

	[Serializable] public partial class CS_SUBS_QUERY_ROOM_HISTROY_DETAIL { public int roomId; }
	[Serializable] public partial class HistoryDetail
	{
		/// <summary>
		/// cardList and WinCardList use the same card encoding; Bet and score are long, while
		/// periode and timeStamp are plain ints.
		/// </summary>
		public int roomId; public string nickName; public int cardType; public long Bet; public long score; public int[] cardList; public int[] WinCardList; public int periode; public int timeStamp;
	}
	[Serializable] public partial class SC_SUBS_QUERY_ROOM_HISTROY_DETAIL { public int cmd; public int roomId; public HistoryDetail[] histroyList; }

	// The room list of Joker Poker (FiveJokerRoomPage): rooms with their last hands, the room
	// types and the jackpot of each type.
	[Serializable] public partial class HistorySnapshotNew { public int cardType; public long winJetton; }
	[Serializable] public partial class RoomSnapshot { public int roomId; public string playerName; public long localJackPotScore; public HistorySnapshotNew[] history; }
	[Serializable] public partial class JackpotRoomType { public int roomType; public int[] jackpotList; }
	[Serializable] public partial class SC_SUBS_QUERY_ROOMLIST
	{
		/// <summary>
		/// Each RoomSnapshot holds its own localJackPotScore and a history of cardType and
		/// winJetton pairs.
		/// </summary>
		public RoomSnapshot[] roomList;
		public int roomType;
		public int[] roomTypeList;
		/// <summary>
		/// One entry per room type, pairing roomType with its jackpotList; roomTypeList lists the
		/// types on their own.
		/// </summary>
		public JackpotRoomType[] jackpotRoomType;
		/// <summary>
		/// A single online jackpot for the whole list, unlike the per-room local jackpots; the JSON
		/// key has to match this exact spelling and case, JackPot included.
		/// </summary>
		public long OnlineJackPotScore;
		public string willShowMessage;
	}
}
