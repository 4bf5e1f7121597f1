// Test helper: starts the game server stand-in in this process on a free loopback port, starts the
// program the way the host does (DyUIRoot, Camera, Boot, the settings' port replaced by the
// server's), and runs frames until a condition holds; a second player plays on a raw connection of its own.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class Harness
{
    /// <summary>Starts the server stand-in on 127.0.0.1 at a free port.</summary>
    public static GameServer.Server StartServer(int seed = 1) => GameServer.Server.Start(0, seed);

    /// <summary>Starts the program against the server: a fresh scene, the link and the states reset.</summary>
    public static Boot StartProgram(GameServer.Server server)
    {
        LMNetManager.CloseWebSocket();
        EngineLoop.ClearScene(true);
        StateMachineManager.ClearStates();
        // what a new process starts with
        var net = typeof(LMNetManager);
        foreach (var (name, value) in new (string, object)[] {
            ("lastGetHeartBeatTime", -1f), ("lastSendHeartBeatTime", -1f), ("reConnectCount", 0), ("reConnectTime", -1f),
            ("mbWaitReconnectLogin", false), ("mbContinueGetHeartBeat", false), ("revertTime", -1f) })
            net.GetField(name, BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, value);
        ((System.Collections.IList)typeof(UIManager).GetField("openPages", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null)).Clear();
        LMNetManager.IsReconnecting = false;
        LMNetManager.ReconnectHost = string.Empty;
        LMNetManager.ReconnectPort = 0;

        new GameObject("DyUIRoot").AddComponent<Canvas>();
        new GameObject("Camera").AddComponent<Camera>();
        Boot boot = new GameObject("Boot").AddComponent<Boot>();
        foreach (IPData ip in MonoSingleton<GameManager>.GetInstance().GetJsonConfig().ip_data) ip.port = server.Port;
        return boot;
    }

    /// <summary>The messages of the exceptions logged while it lives (a using declaration).</summary>
    public sealed class LoggedExceptions : System.Collections.Generic.List<string>, IDisposable
    {
        public LoggedExceptions() => Application.logMessageReceived += Log;
        void Log(string message, string stack, LogType type) { if (type == LogType.Exception) Add(message); }
        public void Dispose() => Application.logMessageReceived -= Log;
    }

    /// <summary>Runs frames until the condition holds; false when the time is up first.</summary>
    public static bool RunUntil(Func<bool> condition, float seconds = 15f) => EngineLoop.RunUntil(condition, seconds);

    /// <summary>Runs frames until the state machine is in the state.</summary>
    public static bool RunUntilState(string state, float seconds = 15f) => RunUntil(() => StateMachineManager.GetStateName() == state, seconds);

    /// <summary>The active object at a path from a scene root.</summary>
    public static GameObject Find(string path)
    {
        string[] names = path.Split('/');
        foreach (GameObject root in UnityEngine.Object.FindObjectsOfType<GameObject>())
        {
            if (root.transform.parent != null || root.name != names[0]) continue;
            Transform child = names.Length == 1 ? root.transform : root.transform.Find(string.Join("/", names.Skip(1)));
            if (child != null && child.gameObject.activeInHierarchy) return child.gameObject;
        }
        return null;
    }

    /// <summary>Types into an InputField and ends its editing, as the host's "type".</summary>
    public static void Type(string path, string text)
    {
        InputField field = Find(path).GetComponent<InputField>();
        field.text = text;
        field.onEndEdit.Invoke(text);
    }

    /// <summary>Taps the object, as the host's "tap"; true when something took the click.</summary>
    public static bool Tap(string path) => EventSystem.Tap(Find(path));

    /// <summary>True when an active Text shows exactly this.</summary>
    public static bool Shows(string text) =>
        UnityEngine.Object.FindObjectsOfType<Text>().Any(t => t.gameObject.activeInHierarchy && t.text == text);

    /// <summary>Waits for the connected login page, types the account and password and taps login.</summary>
    public static bool Login(string account, string password)
    {
        if (!RunUntil(() => Find(LoginPage + "/mLoginButton") != null && LMNetManager.GetSocketStatus() == lm_NetStatusDef.enConnectStatus_Connected)) return false;
        Type(LoginPage + "/mUserNameInputField", account);
        Type(LoginPage + "/mPasswordInputField", password);
        return Tap(LoginPage + "/mLoginButton");
    }

    /// <summary>Logs in through the login page; true when the lobby is reached.</summary>
    public static bool LoginToLobby(string account, string password) =>
        Login(account, password) && RunUntilState("CStateHome") && RunUntil(() => Find(LobbyPage) != null, 5f);

    /// <summary>From the lobby, its settings' logout confirmed in the box (each tapped once shown); runs frames until the login state.</summary>
    public static bool LogOutFromTheLobby() =>
        new[] { LobbyPage + "/mSettingButtonV", "DyUIRoot/SettingPageVertical/mLogoutButton", "DyUIRoot/MessageBoxPageVertical/mOkButton" }
            .All(path => RunUntil(() => Find(path) != null, 5f) && Tap(path)) && RunUntilState("CStateLogin");

    /// <summary>Runs frames until the lobby's chips text shows the coins (those a table left gave back).</summary>
    public static bool LobbyShowsChips(string chips, float seconds = 5f) =>
        RunUntil(() => Find(LobbyPage + "/PlayerInfo/mChipsText")?.GetComponent<Text>().text == chips, seconds);

    /// <summary>
    /// A second player on its own connection sits at a room of the game, then leaves for the lobby; runs frames until
    /// the table shows it (its connection open until then).
    /// </summary>
    public static bool AnotherPlayerSitsAndLeaves(GameServer.Server server, string gameId, string roomId, Func<bool> shown)
    {
        using var ws = new System.Net.WebSockets.ClientWebSocket();
        ws.ConnectAsync(new Uri("ws://127.0.0.1:" + server.Port), default).Wait();
        foreach (string json in new[] {
            "{\"cmd\":" + (int)enMSGID.CMD_LOGIN + ",\"body\":{\"account\":\"other\",\"password\":\"secret\"}}",
            "{\"cmd\":" + (int)enMSGID.CMD_ROOM_ENTER + ",\"body\":{\"gameid\":\"" + gameId + "\",\"roomid\":\"" + roomId + "\"}}",
            "{\"cmd\":" + (int)enMSGID.CMD_ROOM_SITDOWN + ",\"body\":{\"chair\":-1,\"roomid\":\"" + roomId + "\",\"takeInJetton\":5000}}",
            "{\"cmd\":" + (int)enMSGID.CMD_ROOM_BACKLOBBY + ",\"body\":{\"gameid\":\"" + gameId + "\",\"roomid\":\"" + roomId + "\"}}" })
            ws.SendAsync(System.Text.Encoding.UTF8.GetBytes(json), System.Net.WebSockets.WebSocketMessageType.Text, true, default).Wait();
        return RunUntil(shown, 5f);
    }

    public const string LoginPage = "DyUIRoot/LoginPage";
    public const string LobbyPage = "DyUIRoot/LobbyPageVertical";
}
