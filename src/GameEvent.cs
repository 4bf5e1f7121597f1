using UnityEngine;

/// <summary>
/// A Texas Hold'em (game 4) or Big Two (game 14) message as the table and its pages read it from
/// event 9: the sub-command and its payload JSON.
/// </summary>
public class GameEvent
{
	public string gameid;
	public int subcmd;
	public string json;

	/// <summary>Reads the message in the server's wrapper form (body.privatedata holds the payload).</summary>
	public T Parse<T>()
	{
		string privatedata = "\"" + json.Replace("\\", "\\\\").Replace("\"", "\\\"") + "\"";
		return JsonUtility.FromJson<T>("{\"gameid\":\"" + gameid + "\",\"subcmd\":" + subcmd + ",\"body\":{\"privatedata\":" + privatedata + "}}");
	}

	[System.Runtime.CompilerServices.ModuleInitializer]
	internal static void RegisterGame4Reader()
	{
		LobbyManager.GameMessageReaders[UIGame4Root.GAME_ID] = (sub, json) => new GameEvent { gameid = UIGame4Root.GAME_ID, subcmd = sub, json = json };
		LobbyManager.GameMessageReaders["14"] = (sub, json) => new GameEvent { gameid = "14", subcmd = sub, json = json };
	}
}
