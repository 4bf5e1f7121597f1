using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The room list reply (event 42) as the game's room page reads it: a game with a reader gets its
/// own object, the others the message itself.
/// </summary>
public partial class LobbyManager
{
	/// <summary>game id → (body json) → the object posted on event 42.</summary>
	public static readonly Dictionary<string, Func<string, object>> RoomListReaders = new Dictionary<string, Func<string, object>>();

	private static object RoomListOf(MNetMsg msg)
	{
		string body = BodyJson(msg.msgData);
		RoomListHead head = JsonUtility.FromJson<RoomListHead>(body);
		Func<string, object> reader;
		if (head != null && head.gameid != null && RoomListReaders.TryGetValue(head.gameid, out reader))
		{
			return reader(body);
		}
		return msg;
	}

	[Serializable]
	private class RoomListHead
	{
		public string gameid;
	}

	/// <summary>Joker Poker's room page (UIRoomFivePage) reads its list as Query_RoomList_Result.</summary>
	[System.Runtime.CompilerServices.ModuleInitializer]
	internal static void RegisterGame30RoomList()
	{
		RoomListReaders["30"] = (string body) => new Query_RoomList_Result { param = JsonUtility.FromJson<JokerPokerProto.SC_SUBS_QUERY_ROOMLIST>(body) };
	}
}
