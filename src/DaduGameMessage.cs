using UnityEngine;

/// <summary>
/// Bandar DaDu (game 8) message as its root reads it from event 9: the sub-command and the payload
/// of that sub-command (the other fields stay null).
/// </summary>
public class DaduGameMessage
{
	public int nc;
	public DaduProto.SC_SUBS_ADD_CHIPS nn;
	public DaduProto.SC_SUBS_GAME_START ni;
	public DaduProto.SC_SUBS_SEND_HAND_CARD nd;
	public DaduProto.SC_SUBS_GAME_DEALING nz;
	public DaduProto.SC_SUBS_COMP_CARDS_RES nh;
	public DaduProto.SC_SUBS_WILL_LOBBY ns;
	public DaduProto.SC_SUBS_WILL_SAME_GAME ok;
	public DaduProto.SC_SUBS_WILL_STANDUP ol;
	public DaduProto.SC_SUBS_SEND_BET ng;
	public DaduProto.SC_SUBS_GAME_STOP_BET oa;

	public static DaduGameMessage Read(int sub, string json)
	{
		DaduGameMessage message = new DaduGameMessage();
		message.nc = sub;
		switch (sub)
		{
			case 11: message.nn = JsonUtility.FromJson<DaduProto.SC_SUBS_ADD_CHIPS>(json); break;
			case 7: message.ni = JsonUtility.FromJson<DaduProto.SC_SUBS_GAME_START>(json); break;
			case 1: message.nd = JsonUtility.FromJson<DaduProto.SC_SUBS_SEND_HAND_CARD>(json); break;
			case 10: message.nz = JsonUtility.FromJson<DaduProto.SC_SUBS_GAME_DEALING>(json); break;
			case 6: message.nh = JsonUtility.FromJson<DaduProto.SC_SUBS_COMP_CARDS_RES>(json); break;
			case 4: message.ns = JsonUtility.FromJson<DaduProto.SC_SUBS_WILL_LOBBY>(json); break;
			case 3: message.ok = JsonUtility.FromJson<DaduProto.SC_SUBS_WILL_SAME_GAME>(json); break;
			case 5: message.ol = JsonUtility.FromJson<DaduProto.SC_SUBS_WILL_STANDUP>(json); break;
			case 2: message.ng = JsonUtility.FromJson<DaduProto.SC_SUBS_SEND_BET>(json); break;
			case 9: message.oa = JsonUtility.FromJson<DaduProto.SC_SUBS_GAME_STOP_BET>(json); break;
		}
		return message;
	}

	[System.Runtime.CompilerServices.ModuleInitializer]
	internal static void RegisterGame8Reader()
	{
		LobbyManager.GameMessageReaders["8"] = (sub, json) => Read(sub, json);
	}
}
