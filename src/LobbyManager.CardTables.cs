using System.Collections.Generic;
using ClientProto;
using UnityEngine;

/// <summary>
/// The card tables' part of the lobby service: the own chair in the entered room, stand up, back
/// to lobby, the Domino action and the table chat.
/// </summary>
public partial class LobbyManager
{
	private int mSelfChair = -1;

	public int GetSelfChair()
	{
		return this.mSelfChair;
	}

	public void SetSelfChair(int chair)
	{
		this.mSelfChair = chair;
	}

	/// <summary>The members of the entered room, kept in the room-enter reply.</summary>
	public List<RoomMember> GetCurrentMemberList()
	{
		SC_CMD_ROOM_ENTER_body room = this.GetEnterRoomBody();
		List<RoomMember> members = new List<RoomMember>();
		if (room != null && room.memberlist != null)
		{
			members.AddRange(room.memberlist);
		}
		return members;
	}

	/// <summary>
	/// Takes a sit-down reply into the entered room's member list (a chair of -1 stands up), so the
	/// tables read the seats from one place.
	/// </summary>
	public void UpdateRoomMember(RoomMember member)
	{
		SC_CMD_ROOM_ENTER_body room = this.GetEnterRoomBody();
		if (room == null || member == null)
		{
			return;
		}
		List<RoomMember> members = this.GetCurrentMemberList();
		members.RemoveAll((RoomMember m) => m.id == member.id);
		members.Add(member);
		room.memberlist = members.ToArray();
	}

	/// <summary>
	/// True when a table's chair now shows another member or mode than it did (kept in shown); the
	/// table then draws that seat again, and the others keep their hands.
	/// </summary>
	public static bool SeatChanged(Dictionary<int, string> shown, int chair, PlayerMode mode, RoomMember member)
	{
		string now = mode + "/" + (member == null ? string.Empty : member.id);
		string was;
		if (shown.TryGetValue(chair, out was) && was == now)
		{
			return false;
		}
		shown[chair] = now;
		return true;
	}

	public void SendStandUp()
	{
		SC_CMD_ROOM_ENTER_body room = this.GetEnterRoomBody();
		CS_CMD_ROOM_BACKLOBBY request = new CS_CMD_ROOM_BACKLOBBY();
		request.cmd = (int)enMSGID.CMD_ROOM_STANDUP;
		request.body = new CS_CMD_ROOM_BACKLOBBY_body();
		request.body.gameid = room == null ? string.Empty : room.gameid;
		request.body.roomid = room == null || room.roomInfo == null ? string.Empty : room.roomInfo.roomId;
		Send(request);
	}

	public void SendBackLobby()
	{
		SC_CMD_ROOM_ENTER_body room = this.GetEnterRoomBody();
		CS_CMD_ROOM_BACKLOBBY request = new CS_CMD_ROOM_BACKLOBBY();
		request.cmd = (int)enMSGID.CMD_ROOM_BACKLOBBY;
		request.body = new CS_CMD_ROOM_BACKLOBBY_body();
		request.body.gameid = room == null ? string.Empty : room.gameid;
		request.body.roomid = room == null || room.roomInfo == null ? string.Empty : room.roomInfo.roomId;
		Send(request);
	}

	/// <summary>
	/// The leave box of a table (Escape or its back button), as the point game asks: OK sends the
	/// back-to-lobby request, both answers close the box. Returns the box.
	/// </summary>
	public GameObject AskBackLobby()
	{
		GameObject box = UIManager.OpenPage(UIManager.GetMessageBoxPagePath());
		box.GetComponent<UIMessageBoxPage>().Init(MessageBoxType.enMessageBoxType_OK_CANCEL, string.Empty, MonoSingleton<LocManager>.GetInstance().GetText(LanguageId.KEY_ESCAPE_TABLE), delegate(MessageBoxResult result)
		{
			UIManager.ClosePage(UIManager.GetMessageBoxPagePath());
			if (result == MessageBoxResult.OK)
			{
				this.SendBackLobby();
			}
		});
		return box;
	}

	/// <summary>The own Domino action of this turn (bet type as TPBetState, amount).</summary>
	public void dominoActionRequest(int betType, long amount)
	{
		DominoProto.CS_SUBS_SEND_BET bet = new DominoProto.CS_SUBS_SEND_BET();
		bet.betType = betType;
		bet.betCount = amount;
		UIManager.SendGameMessage(enMSGID.CMD_GAME_MESSAGE, "5", DominoProto.SubCmd.SEND_BET, JsonUtility.ToJson(bet));
	}

	/// <summary>The emoji rows of the chat page (table ChatEmoj, read once).</summary>
	public List<FenbeNex.ChatEmojItem> GetEmotionData(string gameId)
	{
		if (MonoSingleton<GameRes>.GetInstance().GetTable<FenbeNex.ChatEmojItem>() == null)
		{
			MonoSingleton<GameRes>.GetInstance().LoadTable<FenbeNex.ChatEmoj, FenbeNex.ChatEmojItem>("ChatEmoj", false, false);
		}
		return MonoSingleton<GameRes>.GetInstance().GetTable<FenbeNex.ChatEmojItem>();
	}

	/// <summary>The quick chat rows of the chat page (table ChatCommon, read once).</summary>
	public List<FenbeNex.ChatCommonItem> GetCommonChatData(string gameId)
	{
		if (MonoSingleton<GameRes>.GetInstance().GetTable<FenbeNex.ChatCommonItem>() == null)
		{
			MonoSingleton<GameRes>.GetInstance().LoadTable<FenbeNex.ChatCommon, FenbeNex.ChatCommonItem>("ChatCommon", false, false);
		}
		return MonoSingleton<GameRes>.GetInstance().GetTable<FenbeNex.ChatCommonItem>();
	}

	/// <summary>A chat line or an emoji (content type 3) to the table of the entered room.</summary>
	public void SendChatDataToServer(bool isEmoji, string content)
	{
		SC_CMD_ROOM_ENTER_body room = this.GetEnterRoomBody();
		CS_CMD_CHAT request = new CS_CMD_CHAT();
		request.cmd = (int)enMSGID.CMD_CHAT;
		request.body = new CS_CMD_CHAT_body();
		request.body.gameid = room == null ? string.Empty : room.gameid;
		request.body.content = new ChatContent();
		request.body.content.type = isEmoji ? 3 : 1;
		request.body.content.tent = content;
		Send(request);
	}
}
