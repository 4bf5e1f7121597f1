using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using DG.Tweening;

/// <summary>
/// 网络管理模块
/// </summary>
public static partial class LMNetManager
{
	/// <summary>
	/// 重连间隔
	/// </summary>
	public const float RECONNECT_SEPARATE_TIME = 3f;
	/// <summary>
	/// 心跳发送间隔
	/// </summary>
	public const float HEARTBEAT_INTERVAL = 2.5f;
	/// <summary>
	/// 心跳超时时间
	/// </summary>
	public const float HEARTBEAT_TIMEOUT = 5f;

	#region
	//网络消息事件回调
	/// <summary>
	/// 要先将数据解码静态方法返回
	/// </summary>
	public delegate void dMessageHandler(MNetMsg msg);
	/// <summary>
	/// 网络消息事件回调变量
	/// </summary>
	private static Dictionary<enMSGID, dMessageHandler> topicMsgHandler = new Dictionary<enMSGID, dMessageHandler>();

	/// <summary>
	/// 按模块和命令号注册的消息回调
	/// </summary>
	private static Dictionary<string, Dictionary<int, dMessageHandler>> moduleMsgHandler = new Dictionary<string, Dictionary<int, dMessageHandler>>();

	/// <summary>
	/// Receives whether the native connect succeeded; raised through OnConnected by
	/// OnWebSocketConnected.
	/// </summary>
	public delegate void doSocketHandler(bool bSuccess);

	/// <summary>
	/// Receives the text given to the native close callback; raised through OnClosed.
	/// </summary>
	public delegate void doSocketCloseHandler(string msg);

	/// <summary>
	/// 连接结果的回调
	/// </summary>
	public static event doSocketHandler OnConnected;

	/// <summary>
	/// 连接关闭的回调
	/// </summary>
	public static event doSocketCloseHandler OnClosed;

	/// <summary>
	/// 获取当前游戏逻辑序号的回调
	/// </summary>
	private static Func<int> logicSeqGetter;

	#endregion //网络连接事件回调

	/// <summary>
	/// Makes Init register the native callbacks only on its first call; later calls do nothing.
	/// </summary>
	private static bool initFlag = false; //是否进行网络事件回调初始化过。

	private static Queue<string> _sendDataQueue = new Queue<string>();//发送queue


	/// <summary>
	/// Set to Connecting by the connect methods, to Connected only in OnWebSocketConnected, and
	/// back to DisConnected on failure, close or CloseWebSocket; Update sends heartbeats only while
	/// it is Connected.
	/// </summary>
	static lm_NetStatusDef WebSocketStatus = lm_NetStatusDef.enConnectStatus_DisConnected; //网络状态变量

	/// <summary>
	/// While true, Update runs the retry timer instead of the heartbeat checks.
	/// </summary>
	public static bool IsReconnecting = false; //是否在进行重连的标志

	/// <summary>
	/// Once set, the stored address wins: ConnectWebSocket ignores its arguments when ReconnectHost
	/// is non-empty, and ReconnectWebSocket reuses both fields.
	/// </summary>
	public static string ReconnectHost = string.Empty;
	public static int ReconnectPort = 0;

	/// <summary>
	/// 初始化网络事件回调
	/// </summary>
	public static void Init()
	{
		if (!initFlag)
		{
			initFlag = true;
			// Init must run before connecting for these handlers to be attached.
			NYWSNative.SetOnConnectHandler(OnWebSocketConnected);
			NYWSNative.SetOnCloseHandler(OnWebSocketRcvCloseMsg);
			NYWSNative.SetOnBinaryHandler(OnWebsocketRcvDataMsg);
			NYWSNative.SetOnStringHandler(OnWebSocketRcvStringMsg);
		}
	}

    #region Lua调用
    /// <summary>
    /// 启动重连
    /// </summary>
    /// <param name="needTryCount"></param>
    public static void StartReconnect(bool needTryCount)
    {
        UnityEngine.Debug.LogError("StartReconnect:" + needTryCount);
        // Clears the pause flag so messages are processed again on the new connection.
        mbContinueGetHeartBeat = false;
        CloseWebSocket();

        IsReconnecting = true;

        // With needTryCount the first attempt is made now and counts as attempt 1. Otherwise the
        // counter starts at 0, and Update makes the first attempt once reConnectTime passes.
        // Either way, Update gives up after three attempts made 3 seconds apart.
        if (needTryCount)
        {
            reConnectCount = 1;
            reConnectTime = Time.realtimeSinceStartup + RECONNECT_SEPARATE_TIME;
            ReconnectWebSocket();
        }
        else
        {
            reConnectCount = 0;
            reConnectTime = Time.realtimeSinceStartup + RECONNECT_SEPARATE_TIME;
        }

    }
    /// <summary>
    /// 连接服务器
    /// </summary>
	public static void ConnectWebSocket(string host, int port)
	{
		//登录信息不能为空
		if (ReconnectHost == null || ReconnectHost == string.Empty) 
		{
			// Reached only when no address is stored; with an empty host as well there is nothing
			// to connect to, so the boot flow restarts.
			if (host == null || host == string.Empty)
			{
				BackToBoot();
				return;
			}
			ReconnectHost = host;
			ReconnectPort = port;
		}

        // IsReconnecting is cleared so Update treats this as a fresh connection rather than a
        // retry.
        WebSocketStatus = lm_NetStatusDef.enConnectStatus_DisConnected;
        IsReconnecting = false;
        string strUrl = "ws://" + ReconnectHost + ":" + ReconnectPort;
        UnityEngine.Debug.LogError("strUrl:" + strUrl);

        NYWSNative.WsLib_Connect(strUrl, false);

        WebSocketStatus = lm_NetStatusDef.enConnectStatus_Connecting;
    }

    /// <summary>
    /// 没有服务器地址时回到启动流程
    /// </summary>
    public static void BackToBoot()
    {
        Boot.GetInstance().Restart();
    }

    /// <summary>
    /// 断线重连
    /// </summary>
    public static void ReconnectWebSocket()
	{
		// Without a stored address it returns silently and leaves the status as it is; Update
		// still counts the attempt toward its login fallback.
		if (ReconnectHost == null || string.Empty.Equals(ReconnectHost)) 
		{
			return;
		}

		CloseWebSocket ();

		string strUrl = "ws://" + ReconnectHost + ":" + ReconnectPort;
		NYWSNative.WsLib_Connect (strUrl, false);

		WebSocketStatus = lm_NetStatusDef.enConnectStatus_Connecting;
	}
    #endregion

    /// <summary>
    ///关闭网络连接
    /// </summary>
    public static void CloseWebSocket()
	{
		WebSocketStatus = lm_NetStatusDef.enConnectStatus_DisConnected;
		NYWSNative.WsLib_Close ();
	}


	/// <summary>
	/// true 表示暂停处理收到的消息，false 反之
	/// </summary>
	private static bool mbContinueGetHeartBeat = false;


	/// <summary>
	/// 最近一次收到消息(心跳)的时间
	/// </summary>
	static float lastGetHeartBeatTime = -1;

	/// <summary>
	/// 最近一次发送心跳的时间
	/// </summary>
	static float lastSendHeartBeatTime = -1; 


	/// <summary>
	/// Attempts in the current reconnect cycle; a successful connect resets it to 0.
	/// </summary>
	static int reConnectCount = 0;
	/// <summary>
	/// Realtime in seconds after which Update may make the next attempt; -1 after a successful
	/// connect.
	/// </summary>
	static float reConnectTime = -1; 

	/// <summary>
	/// 是否在等待重连登录的结果
	/// </summary>
	static bool mbWaitReconnectLogin = false;
	/// <summary>
	/// 重连登录的超时时间点
	/// </summary>
	static float reconnectLoginTimeout = 0;

	/// <summary>
	/// 连接结果的处理，参数为空表示连接成功
	/// </summary>
	/// <param name="errMsg"></param>
	static void OnWebSocketConnected(string errMsg)
	{
		// Status, timers and the reconnect login are updated only when OnConnected has a
		// subscriber; without one the status stays Connecting.
		if (OnConnected != null)
		{
			// Success is reported as a null or empty error text; any other text is a failure.
			bool bSuccess = errMsg == null || errMsg.Length == 0;
			if (bSuccess)
			{
				UnityEngine.Debug.LogError("bSuccess:" + lastGetHeartBeatTime);
				// Gives the new connection a full HEARTBEAT_TIMEOUT before Update would treat it
				// as dead.
				lastGetHeartBeatTime = Time.realtimeSinceStartup;
				reConnectTime = -1;
				reConnectCount = 0;
				WebSocketStatus = lm_NetStatusDef.enConnectStatus_Connected;
				// The reconnect login is sent only in the game or home state, and only when this
				// connect came from a retry, since ConnectWebSocket clears IsReconnecting
				// beforehand.
				if (StateMachineManager.GetStateName() == "CStateGame" || StateMachineManager.GetStateName() == "CStateHome")
				{
					if (IsReconnecting)
					{
						SendReconnectLogin();
					}
					if (StateMachineManager.GetStateName() == "CStateHome")
					{
						UIManager.ClosePage(UIManager.NetTipsPage);
					}
				}
				// Cleared after the check above so Update returns to the heartbeat branch.
				IsReconnecting = false;
			}
			else
			{
				WebSocketStatus = lm_NetStatusDef.enConnectStatus_DisConnected;
			}
			OnConnected(bSuccess);
		}
		else if (StateMachineManager.GetStateName() == "CStateLogin")
		{
			GameObject g = UIManager.OpenPage(UIManager.GetTipsPagePath(), false);

			if (g != null)
			{
				UITipsPage tips = g.GetComponent<UITipsPage>();
				if (tips != null)
				{
					tips.OpenTipsPage(MonoSingleton<LocManager>.GetInstance().GetText(LanguageKey.KEY_LOGINPAGE_CONNECT_ERROR), 1f);
				}
			}
		}
	}

	/// <summary>
	/// 收到文件消息
	/// </summary>
	/// <param name="a">byte数组消息.</param>
	static void OnWebsocketRcvDataMsg(byte[] a) {

	}

	/// <summary>
	/// 收到string类型消息的处理
	/// </summary>
	/// <param name="strMsg"></param>
	static void OnWebSocketRcvStringMsg(string strMsg) 
	{
		// While paused, messages are dropped without refreshing the receive time. After
		// HEARTBEAT_TIMEOUT outside the login state, Update therefore starts a reconnect, and that
		// clears the pause.
		if (mbContinueGetHeartBeat)
		{
			return;
		}

		// Any string message, even an empty one, counts as a sign of life.
		lastGetHeartBeatTime = Time.realtimeSinceStartup;
		if (strMsg != null && strMsg.Length > 0)
		{
			ParseReceiveData (strMsg);

		}
		else
		{
		    Debug.LogError("OnWebSocketRcvStringMsg rev null msg !!!!");
		}
	}

	/// <summary>
	/// 切换是否暂停处理收到的消息
	/// </summary>
	public static void setContinueGetHeartBeat()
	{
		// A toggle, not a setter: two calls restore the previous state.
		mbContinueGetHeartBeat = !mbContinueGetHeartBeat;
	}

	/// <summary>
	/// 将base64字符串按指定编码解码
	/// </summary>
	public static string Base64Decode(Encoding encoding, string base64Str) {
		string result = string.Empty;
		// Invalid base64 throws here, outside the try; only a failure in encoding.GetString yields
		// the empty string.
		byte[] bytes = Convert.FromBase64String (base64Str);
		try
		{
			result = encoding.GetString(bytes);
		}catch 
		{

		}
		return result;
	}

	public static lm_NetStatusDef GetSocketStatus()
	{
		return WebSocketStatus;
	}

	/// <summary>
	/// 停止等待重连登录的结果
	/// </summary>
	public static void StopWaitReconnectLogin()
	{
		// Without this call, Update sends the player to the login state once reconnectLoginTimeout
		// passes.
		mbWaitReconnectLogin = false;
	}

	/// <summary>
	/// 刷新最近一次收到心跳的时间
	/// </summary>
	public static void RefreshHeartBeatTime()
	{
		// Postpones the timeout check in Update by HEARTBEAT_TIMEOUT seconds from now.
		lastGetHeartBeatTime = Time.realtimeSinceStartup;
	}

	/// <summary>
	/// 设置最近一次发送心跳的时间
	/// </summary>
	public static void SetLastSendHeartBeatTime(float time)
	{
		lastSendHeartBeatTime = time;
	}

	/// <summary>
	/// 注册获取当前游戏逻辑序号的函数
	/// </summary>
	public static void AddLogicSeqGetter(Func<int> getter)
	{
		// Getters combine into one multicast delegate, so GetCurrentLogicSeq gets the value of the
		// last one added.
		logicSeqGetter += getter;
	}

	/// <summary>
	/// 注销获取当前游戏逻辑序号的函数
	/// </summary>
	public static void RemoveLogicSeqGetter(Func<int> getter)
	{
		logicSeqGetter -= getter;
	}

	/// <summary>
	/// 发送的基础方法
	/// </summary>
	/// <param name="a"></param>
	/// <param name="b"></param>
	public static void SendRequest(string a, bool b = false)
	{
		UnityEngine.Debug.Log("Send : " +a );

        try
        {

            // With b the text is sent as bytes from Encoding.Default; otherwise the string
            // overload is used.
            if (b)
            {
                byte[] v = Encoding.Default.GetBytes(a);
                NYWSNative.WsLib_sendMsg(v);
            }
            else
                NYWSNative.WsLib_sendMsg(a);
        }
        catch (Exception e)
        {
            // Failures are only logged; the caller gets no signal and nothing is retried.
            UnityEngine.Debug.LogError("Send Fail|" + e);
        }
    }

	/// <summary>
	/// 发送重连登录请求
	/// </summary>
	public static void SendReconnectLogin()
	{
		UnityEngine.Debug.LogError("SendReconnectLogin" + Time.realtimeSinceStartup);
		ClientProto.CS_CMD_RECONNECT_LOGIN request = new ClientProto.CS_CMD_RECONNECT_LOGIN();
		request.cmd = 52;
		request.body = new ClientProto.CS_CMD_RECONNECT_LOGIN_body();
		request.body.gameid = "4";
		request.body.playerId = MonoSingleton<LoginManager>.GetInstance().GetAccountBaseInfo().id;
		request.body.token = MonoSingleton<LoginManager>.GetInstance().GetAccountBaseInfo().token;
		string json = JsonUtility.ToJson(request);
		// The wait flag and a deadline RECONNECT_SEPARATE_TIME seconds ahead are set before
		// sending; until then Update sends no heartbeats.
		mbWaitReconnectLogin = true;
		lastSendHeartBeatTime = Time.realtimeSinceStartup;
		reconnectLoginTimeout = Time.realtimeSinceStartup + RECONNECT_SEPARATE_TIME;
		SendRequest(json, false);
	}

	/// <summary>
	/// 发送恢复牌局请求
	/// </summary>
	public static void SendRevertGame()
	{
		ClientProto.CS_CMD_REVERT_GAME request = new ClientProto.CS_CMD_REVERT_GAME();
		request.cmd = 51;
		SendRequest(JsonUtility.ToJson(request), false);
	}

	/// <summary>
	/// 发送心跳
	/// </summary>
	public static void SendHeartBeat()
	{
		ClientProto.CS_HEARTBEAT heartBeat = new ClientProto.CS_HEARTBEAT();
		heartBeat.cmd = 50;
		heartBeat.logicSeq = GetCurrentLogicSeq();
		// isInRoom is 1 only in the game state.
		heartBeat.isInRoom = StateMachineManager.GetStateName() == "CStateGame" ? 1 : 0;
		UnityEngine.Debug.LogError("heartBeatLogicSeq:" + heartBeat.logicSeq + UIGame4Root.GetInstance());
		string json = JsonUtility.ToJson(heartBeat);
		SendRequest(json, false);
	}

	/// <summary>
	/// 取当前所在游戏的逻辑序号，登录界面为 -1000，没有游戏时为 -1
	/// </summary>
	private static int GetCurrentLogicSeq()
	{
		// Checks run in a fixed order, so if two game roots exist at once the one listed earlier
		// supplies the sequence.
		if (StateMachineManager.GetStateName() == "CStateLogin")
			return -1000;
		if (UIGame4Root.GetInstance() != null)
			return UIGame4Root.GetInstance().GetLogicSeq();
		if (UIGame5Root.GetInstance() != null)
			return UIGame5Root.GetInstance().GetLogicSeq();
		if (UIGame6Root.GetInstance() != null)
			return UIGame6Root.GetInstance().GetLogicSeq();
		if (Game7.UIGame7Root.Instance != null)
			return Game7.UIGame7Root.Instance.LogicSeq;
		if (UIGame8Root.GetInstance() != null)
			return UIGame8Root.GetInstance().GetLogicSeq();
		if (UIGame9Root.GetInstance() != null)
			return UIGame9Root.GetInstance().GetLogicSeq();
		if (UIGame10Root.GetInstance() != null)
			return UIGame10Root.GetInstance().GetLogicSeq();
		if (UIGame11Root.GetInstance() != null)
			return UIGame11Root.GetInstance().GetLogicSeq();
		if (Game12.UIGame12Root.GetInstance() != null)
			return Game12.UIGame12Root.GetInstance().GetLogicSeq();
		if (Game13.UIGame13Root.Instance != null)
			return Game13.UIGame13Root.Instance.LogicSeq;
		if (UIGame14Root.GetInstance() != null)
			return UIGame14Root.GetInstance().GetLogicSeq();
		if (Game17.UIGame17Root.GetInstance() != null)
			return Game17.UIGame17Root.GetInstance().GetLogicSeq();
		if (Game18.UIGame18Root.GetInstance() != null)
			return Game18.UIGame18Root.GetInstance().GetLogicSeq();
		if (Game19.UIGame19Root.Instance != null)
			return Game19.UIGame19Root.Instance.LogicSeq;
		if (Game20.UIGame20Root.GetInstance() != null)
			return Game20.UIGame20Root.GetInstance().GetLogicSeq();
		if (Game21.UIGame21Root.root != null)
			return Game21.UIGame21Root.root.Iseq;
		if (UIGame25Root.GetInstance() != null)
			return UIGame25Root.GetInstance().GetLogicSeq();
		if (UIGame30Root.GetInstance() != null)
			return UIGame30Root.GetInstance().GetLogicSeq();
		if (UIGame40Root.GetInstance() != null)
			return UIGame40Root.GetInstance().GetLogicSeq();
		if (RootForPointGame.GetInstance() != null)
			return RootForPointGame.GetInstance().GetLogicSeq();
		// Registered getters are used only when none of the roots above exists.
		if (logicSeqGetter != null)
			return logicSeqGetter();
		return -1;
	}

	/// <summary>
	/// 每帧调用：处理网络事件、重连登录超时、重连和心跳
	/// </summary>
	public static void Update()
	{
		// Runs the native library's per-frame work before the timer checks below.
		NYWSNative.WsLib_Update();
		// While a reconnect login is pending, the send time is pushed forward each frame so no
		// heartbeat goes out. Outside the login state, the rest of Update is skipped until the
		// wait ends or times out.
		if (mbWaitReconnectLogin)
		{
			lastSendHeartBeatTime = Time.realtimeSinceStartup;
			if (StateMachineManager.GetStateName() != "CStateLogin")
			{
				if (Time.realtimeSinceStartup > reconnectLoginTimeout)
				{
					UnityEngine.Debug.LogError("goToLogin:" + reconnectLoginTimeout + ":" + Time.realtimeSinceStartup);
					mbWaitReconnectLogin = false;
					UIManager.ClosePage(UIManager.NetTipsPage);
					StateMachineManager.ChangeState("CStateLogin", false);
				}
				return;
			}
			// Already in the login state: the pending login is dropped and normal checks run this
			// frame.
			mbWaitReconnectLogin = false;
		}

		if (IsReconnecting)
		{
			// Example with StartReconnect(true) at t=0: attempts at 0, 3 and 6 bring the count to
			// 3; at t=9 the count is above 2, so the player is sent to the login state.
			if (GetSocketStatus() != lm_NetStatusDef.enConnectStatus_Connected && Time.realtimeSinceStartup > reConnectTime)
			{
				reConnectTime = Time.realtimeSinceStartup + RECONNECT_SEPARATE_TIME;
				// If the state is already login, this only pushes reConnectTime forward and
				// IsReconnecting stays set.
				if (reConnectCount > 2)
				{
					if (StateMachineManager.GetStateName() != "CStateLogin")
					{
						//跳转至登录界面
						UIManager.ClosePage(UIManager.NetTipsPage);
						MonoSingleton<LoginManager>.GetInstance().mBackLoginReason = MonoSingleton<LocManager>.GetInstance().GetText(LanguageKey.KEY_RECONNECT_FAIL_TO_LOGIN_PAGE);
						StateMachineManager.ChangeState("CStateLogin", false);
					}
				}
				else
				{
					reConnectCount++;
					ReconnectWebSocket();
					return;
				}
			}
		}
		else
		{
			// lastGetHeartBeatTime starts at -1, so no timeout is checked before the first connect
			// or message. Example: last message at 10.0 and a check at 15.1 (above 15.0) start a
			// reconnect.
			if (lastGetHeartBeatTime > 0 && Time.realtimeSinceStartup > lastGetHeartBeatTime + HEARTBEAT_TIMEOUT && StateMachineManager.GetStateName() != "CStateLogin")
			{
				// The network tip is not opened over the loading page, but the reconnect still
				// starts.
				if (UIManager.GetTopPageName() != LoadingPageName)
				{
					UIManager.OpenPage(UIManager.NetTipsPage, false);
				}
				UnityEngine.Debug.Log("lastGetHeartBeatTime" + lastGetHeartBeatTime + ":" + Time.realtimeSinceStartup);
				StartReconnect(true);
				return;
			}
			// Example: a last send at 20.0 means the next heartbeat goes out on the first frame
			// after 22.5.
			if (GetSocketStatus() == lm_NetStatusDef.enConnectStatus_Connected && Time.realtimeSinceStartup > lastSendHeartBeatTime + HEARTBEAT_INTERVAL)
			{
				lastSendHeartBeatTime = Time.realtimeSinceStartup;
				SendHeartBeat();
			}
		}
	}
	 
	/// <summary>
	/// 连接关闭的处理
	/// </summary>
	/// <param name="strData"></param>
	static void OnWebSocketRcvCloseMsg(string strData)
	{
		// On the login screen every close shows the connect-error tip, whether or not OnClosed has
		// subscribers.
		if (StateMachineManager.GetStateName() == "CStateLogin")
		{
			GameObject g = UIManager.OpenPage(UIManager.GetTipsPagePath(), false);
			
			if (g != null)
			{
                UITipsPage tips = g.GetComponent<UITipsPage>();
				if (tips != null)
				{
					tips.OpenTipsPage(MonoSingleton<LocManager>.GetInstance().GetText (LanguageKey.KEY_LOGINPAGE_CONNECT_ERROR), 1f);
				}
				
			}
		}
		// The status is reset only when OnClosed has a subscriber.
		if (OnClosed != null) 
		{
			WebSocketStatus = lm_NetStatusDef.enConnectStatus_DisConnected;
			OnClosed(strData);
		}
		
	}


	/// <summary>
	/// 注册接受消息
	/// </summary>
	/// <param name="evtID"></param>
	/// <param name="func"></param>
	public static void AddEventListener(enMSGID evtID, dMessageHandler func)
	{
		if (topicMsgHandler != null && func != null)
		{
			// One handler per id: registering again replaces the previous handler.
			topicMsgHandler[evtID] = func;
		}
	}
	/// <summary>
	/// 注销接受消息
	/// </summary>
	/// <param name="evtID"></param>
	/// <param name="func"></param>
	public static void RemoveEventListener(enMSGID evtID, dMessageHandler func)
	{
		if (topicMsgHandler != null && func != null)
		{
			// The entry is set to null, not removed, and func is not compared, so whatever handler
			// is registered for evtID is cleared.
			topicMsgHandler[evtID] = null;
		}
	}

	/// <summary>
	/// 按模块和命令号注册接受消息
	/// </summary>
	/// <param name="module"></param>
	/// <param name="cmd"></param>
	/// <param name="func"></param>
	public static void AddEventListener(string module, int cmd, dMessageHandler func)
	{
		if (moduleMsgHandler != null && func != null)
		{
			// A module's inner dictionary is created on first use; registering the same module and
			// cmd again replaces the handler.
			if (!moduleMsgHandler.ContainsKey(module))
			{
				moduleMsgHandler[module] = new Dictionary<int, dMessageHandler>();
			}
			moduleMsgHandler[module][cmd] = func;
		}
	}

	/// <summary>
	/// 按模块和命令号注销接受消息
	/// </summary>
	/// <param name="module"></param>
	/// <param name="cmd"></param>
	/// <param name="func"></param>
	public static void RemoveEventListener(string module, int cmd, dMessageHandler func)
	{
		if (moduleMsgHandler != null && func != null && moduleMsgHandler.ContainsKey(module))
		{
			// Clears the cmd entry to null without removing the key or comparing func.
			moduleMsgHandler[module][cmd] = null;
		}
	}
}
