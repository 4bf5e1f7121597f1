// Stand-in for the native websocket plugin NYWSNative. It hands on to
// System.Net.WebSockets.ClientWebSocket: WsLib_Connect opens the socket on a background task, text
// and binary frames go out and come in, and the events (connect with an empty error on success or
// the error text on failure, string message, binary message, close) are queued on the socket's
// tasks and fired only inside WsLib_Update, which the game calls from its frame loop. A socket
// closed by WsLib_Close, or replaced by a new WsLib_Connect, fires nothing more.
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Net.WebSockets;
using System.Text;
using System.Threading;
using System.Threading.Channels;
using System.Threading.Tasks;

public static class NYWSNative
{
    sealed class Connection
    {
        public readonly ClientWebSocket socket = new ClientWebSocket();
        public readonly CancellationTokenSource cancel = new CancellationTokenSource();
        public readonly Channel<(byte[] data, WebSocketMessageType type)> outgoing =
            Channel.CreateUnbounded<(byte[], WebSocketMessageType)>(new UnboundedChannelOptions { SingleReader = true });
    }

    static Action<string> onConnect, onClose, onString;
    static Action<byte[]> onBinary;
    static readonly ConcurrentQueue<(Connection from, Action fire)> events = new ConcurrentQueue<(Connection, Action)>();
    static volatile Connection current;

    public static void SetOnConnectHandler(Action<string> handler) => onConnect = handler;
    public static void SetOnCloseHandler(Action<string> handler) => onClose = handler;
    public static void SetOnBinaryHandler(Action<byte[]> handler) => onBinary = handler;
    public static void SetOnStringHandler(Action<string> handler) => onString = handler;

    /// <summary>Opens a connection to url on a background task; the result comes through the connect handler.
    /// The flag is not read: the url's scheme (ws/wss) decides.</summary>
    public static void WsLib_Connect(string url, bool flag)
    {
        WsLib_Close();
        var c = new Connection();
        current = c;
        Task.Run(() => Run(c, url));
    }

    /// <summary>Closes the current connection; it fires no more events.</summary>
    public static void WsLib_Close()
    {
        var c = current;
        current = null;
        if (c == null) return;
        c.outgoing.Writer.TryComplete();
        Task.Run(async () =>
        {
            try
            {
                if (c.socket.State == WebSocketState.Open)
                    await c.socket.CloseOutputAsync(WebSocketCloseStatus.NormalClosure, "", CancellationToken.None).WaitAsync(TimeSpan.FromSeconds(2));
            }
            catch (Exception) { }
            c.cancel.Cancel();
            c.socket.Dispose();
        });
    }

    public static void WsLib_sendMsg(string msg) => Send(Encoding.UTF8.GetBytes(msg ?? ""), WebSocketMessageType.Text);
    public static void WsLib_sendMsg(byte[] msg) => Send(msg ?? new byte[0], WebSocketMessageType.Binary);

    /// <summary>Fires the queued events of the current connection, in order, on the caller's thread.</summary>
    public static void WsLib_Update()
    {
        while (events.TryDequeue(out var e))
            if (e.from == current) e.fire();
    }

    static void Send(byte[] data, WebSocketMessageType type)
    {
        var c = current;
        if (c == null || !c.outgoing.Writer.TryWrite((data, type)))
            throw new InvalidOperationException("websocket is not connected");
    }

    static async Task Run(Connection c, string url)
    {
        try
        {
            await c.socket.ConnectAsync(new Uri(url), c.cancel.Token);
        }
        catch (Exception e)
        {
            string err = string.IsNullOrEmpty(e.Message) ? "connect failed" : e.Message;
            c.outgoing.Writer.TryComplete();
            Queue(c, () => onConnect?.Invoke(err));
            c.socket.Dispose();
            return;
        }
        Queue(c, () => onConnect?.Invoke(""));
        _ = Task.Run(() => SendLoop(c));
        string reason = "";
        try
        {
            var buffer = new byte[64 * 1024];
            var message = new MemoryStream();
            while (true)
            {
                var r = await c.socket.ReceiveAsync(new ArraySegment<byte>(buffer), c.cancel.Token);
                if (r.MessageType == WebSocketMessageType.Close)
                {
                    reason = c.socket.CloseStatusDescription ?? "";
                    try { await c.socket.CloseOutputAsync(WebSocketCloseStatus.NormalClosure, "", CancellationToken.None); }
                    catch (Exception) { }
                    break;
                }
                message.Write(buffer, 0, r.Count);
                if (!r.EndOfMessage) continue;
                var bytes = message.ToArray();
                message.SetLength(0);
                if (r.MessageType == WebSocketMessageType.Text)
                {
                    var text = Encoding.UTF8.GetString(bytes);
                    Queue(c, () => onString?.Invoke(text));
                }
                else Queue(c, () => onBinary?.Invoke(bytes));
            }
        }
        catch (Exception e)
        {
            reason = e.Message;
        }
        c.outgoing.Writer.TryComplete();
        Queue(c, () => onClose?.Invoke(reason));
    }

    static async Task SendLoop(Connection c)
    {
        try
        {
            await foreach (var (data, type) in c.outgoing.Reader.ReadAllAsync(c.cancel.Token))
                await c.socket.SendAsync(new ArraySegment<byte>(data), type, true, c.cancel.Token);
        }
        catch (Exception e)
        {
            if (!c.cancel.IsCancellationRequested) Queue(c, () => UnityEngine.Debug.LogError("websocket send failed: " + e.Message));
        }
    }

    static void Queue(Connection c, Action fire) => events.Enqueue((c, fire));
}
