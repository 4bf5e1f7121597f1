// Stand-in for the game server: a WebSocket server on 127.0.0.1 (port from its argument) speaking the
// client's JSON text frames. It answers each request with the reply the client's handler reads,
// computed from the request and a little state (accounts, coins, rooms, mail, one round of each game).
// Each file registers its handlers (a `partial class Server` with a Register* method).
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Net.WebSockets;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;

namespace GameServer
{
    public delegate void Handler(Session session, JsonElement request);

    /// <summary>One connected client.</summary>
    public sealed class Session
    {
        readonly WebSocket socket;
        readonly SemaphoreSlim sendLock = new SemaphoreSlim(1, 1);
        public readonly Server Server;
        public Account Account;
        public Session(Server server, WebSocket socket) { Server = server; this.socket = socket; }

        /// <summary>Sends one protocol object (serialised as the client reads it, with JsonUtility).</summary>
        public void Send(object message) => SendJson(UnityEngine.JsonUtility.ToJson(message));
        public void SendJson(string json)
        {
            sendLock.Wait();
            try { socket.SendAsync(Encoding.UTF8.GetBytes(json), WebSocketMessageType.Text, true, CancellationToken.None).Wait(); }
            catch (Exception) { }
            finally { sendLock.Release(); }
        }
        /// <summary>Sends a game message: {"cmd":GAME_MESSAGE,"gameid":..,"subcmd":..,"body":{payload}}.</summary>
        public void SendGame(string gameId, int subCmd, object payload)
        {
            var body = payload == null ? "{}" : payload as string ?? UnityEngine.JsonUtility.ToJson(payload);
            SendJson("{\"cmd\":" + Server.GameMessageCmd + ",\"gameid\":" + JsonSerializer.Serialize(gameId) + ",\"subcmd\":" + subCmd + ",\"body\":" + body + "}");
        }
        public void Close() { try { socket.Abort(); } catch (Exception) { } }
    }

    /// <summary>A player: made on first login, kept while the server runs.</summary>
    public sealed class Account
    {
        public long Id;
        public string Name, Password, Token;
        public long Coins = 100000;
        public int Head;
        public Session Session;
        public readonly Dictionary<string, object> Data = new Dictionary<string, object>();
    }

    public sealed partial class Server
    {
        readonly TcpListener listener;
        readonly Dictionary<int, Handler> handlers = new Dictionary<int, Handler>();
        readonly Dictionary<(string, int), Handler> gameHandlers = new Dictionary<(string, int), Handler>();
        public readonly ConcurrentDictionary<string, Account> Accounts = new ConcurrentDictionary<string, Account>();
        public readonly System.Random Random;
        public readonly object Gate = new object();
        long nextId = 10000;
        public int Port => ((IPEndPoint)listener.LocalEndpoint).Port;
        /// <summary>The cmd number of the game-message wrapper (CS_CMD_GAME_MESSAGE); set by RegisterCore.</summary>
        public int GameMessageCmd = -1;
        /// <summary>Called when a client's link has closed.</summary>
        public event Action<Session> SessionClosed;

        public static void Main(string[] args)
        {
            int port = args.Length > 0 ? int.Parse(args[0]) : 8800;
            // "--seed N": the deals follow the seed N (the same script plays the same cards)
            int at = Array.IndexOf(args, "--seed");
            var s = Start(port, at >= 0 && at + 1 < args.Length ? int.Parse(args[at + 1]) : 0);
            // "--cash": the logins are cash accounts (mail, jackpot, records, cashier), not chips accounts
            s.ChipsAccounts = !args.Contains("--cash");
            Console.WriteLine("game server stand-in on ws://127.0.0.1:" + s.Port);
            Thread.Sleep(Timeout.Infinite);
        }

        /// <summary>Starts listening on 127.0.0.1 at the port (0: a free one).</summary>
        public static Server Start(int port, int seed = 0)
        {
            var s = new Server(port, seed);
            foreach (var m in typeof(Server).GetMethods(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public)
                         .Where(m => m.Name.StartsWith("Register") && m.GetParameters().Length == 0).OrderBy(m => m.Name))
                m.Invoke(s, null);
            s.listener.Start();
            Task.Run(s.AcceptLoop);
            return s;
        }
        Server(int port, int seed)
        {
            listener = new TcpListener(IPAddress.Loopback, port);
            Random = seed == 0 ? new System.Random() : new System.Random(seed);
        }
        public void Stop() { try { listener.Stop(); } catch (Exception) { } }

        public void On(int cmd, Handler h) => handlers[cmd] = h;
        public void OnGame(string gameId, int subCmd, Handler h) => gameHandlers[(gameId, subCmd)] = h;
        public long NextId() => Interlocked.Increment(ref nextId);

        async Task AcceptLoop()
        {
            while (true)
            {
                TcpClient client;
                try { client = await listener.AcceptTcpClientAsync(); } catch (Exception) { return; }
                _ = Task.Run(() => Serve(client));
            }
        }

        async Task Serve(TcpClient client)
        {
            var stream = client.GetStream();
            // HTTP upgrade handshake (RFC 6455)
            var header = new StringBuilder();
            var one = new byte[1];
            while (!header.ToString().EndsWith("\r\n\r\n"))
            {
                if (await stream.ReadAsync(one, 0, 1) <= 0) { client.Close(); return; }
                header.Append((char)one[0]);
            }
            var key = header.ToString().Split("\r\n").Select(l => l.Split(':', 2))
                .Where(p => p.Length == 2 && p[0].Trim().Equals("Sec-WebSocket-Key", StringComparison.OrdinalIgnoreCase))
                .Select(p => p[1].Trim()).FirstOrDefault();
            if (key == null) { client.Close(); return; }
            var accept = Convert.ToBase64String(SHA1.HashData(Encoding.ASCII.GetBytes(key + "258EAFA5-E914-47DA-95CA-C5AB0DC85B11")));
            var reply = "HTTP/1.1 101 Switching Protocols\r\nUpgrade: websocket\r\nConnection: Upgrade\r\nSec-WebSocket-Accept: " + accept + "\r\n\r\n";
            await stream.WriteAsync(Encoding.ASCII.GetBytes(reply));
            var ws = WebSocket.CreateFromStream(stream, true, null, TimeSpan.FromSeconds(30));
            var session = new Session(this, ws);
            var buffer = new byte[1 << 16];
            var message = new List<byte>();
            try
            {
                while (ws.State == WebSocketState.Open)
                {
                    var r = await ws.ReceiveAsync(buffer, CancellationToken.None);
                    if (r.MessageType == WebSocketMessageType.Close) break;
                    message.AddRange(buffer.Take(r.Count));
                    if (!r.EndOfMessage) continue;
                    var text = Encoding.UTF8.GetString(message.ToArray());
                    message.Clear();
                    Dispatch(session, text);
                }
            }
            catch (Exception) { }
            if (session.Account != null && session.Account.Session == session) session.Account.Session = null;
            SessionClosed?.Invoke(session);
            client.Close();
        }

        void Dispatch(Session session, string text)
        {
            JsonDocument doc;
            try { doc = JsonDocument.Parse(text); } catch (JsonException) { return; }
            using (doc)
            {
                var root = doc.RootElement;
                if (!root.TryGetProperty("cmd", out var c) || c.ValueKind != JsonValueKind.Number) return;
                int cmd = c.GetInt32();
                Handler h;
                lock (Gate)
                {
                    if (cmd == GameMessageCmd && root.TryGetProperty("gameid", out var g) && root.TryGetProperty("subcmd", out var sc)
                        && gameHandlers.TryGetValue((g.GetString(), sc.GetInt32()), out h)) { }
                    else if (!handlers.TryGetValue(cmd, out h)) { Console.WriteLine("no handler for " + text); return; }
                    try { h(session, root); }
                    catch (Exception e) { Console.Error.WriteLine("handler for " + cmd + " failed: " + e); }
                }
            }
        }

        /// <summary>The private JSON of a game message (body.privatedata), parsed.</summary>
        public static JsonElement Private(JsonElement request)
        {
            var s = request.GetProperty("body").GetProperty("privatedata").GetString();
            return JsonDocument.Parse(string.IsNullOrEmpty(s) ? "{}" : s).RootElement.Clone();
        }
        /// <summary>Reads a request into the client's own protocol class.</summary>
        public static T Read<T>(JsonElement request) => UnityEngine.JsonUtility.FromJson<T>(request.GetRawText());
    }
}
