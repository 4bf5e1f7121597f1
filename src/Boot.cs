/*
 * Boots the client from one object that survives scene loads. Awake feeds the bundled JSON config
 * to GameManager. Start initializes GameManager and the network, hooks the connection events,
 * registers the six states and enters CStateLaunch. Update then pumps the network and the state
 * machine each frame. Restart and OnReconnectLogin bring the flow back after a dropped link,
 * leading to launch, to login or to a restored game.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 启动: 读配置, 初始化各管理器和网络, 注册状态并进入 CStateLaunch; 每帧驱动网络和状态机
/// </summary>
public class Boot : MonoSingleton<Boot>
{
	/// <summary>
	/// 客户端配置文件 (Resources)
	/// </summary>
	public const string ConfigPath = "Config/JosnConfig";

	/// <summary>
	/// 欢迎图 (资源检查结束时显示)
	/// </summary>
	GameObject mWellCome;

	public static Boot sb()
	{
		return GetInstance();
	}

	/// <summary>
	/// 设备标识
	/// </summary>
	public string GetDeviceId()
	{
		return SystemInfo.deviceUniqueIdentifier;
	}

	void Awake()
	{
		DontDestroyOnLoad(gameObject);
		TextAsset config = Resources.Load<TextAsset>(ConfigPath);
		// Without the config asset, GameManager gets no config, yet Start still calls its Init.
		if (config != null)
		{
			MonoSingleton<GameManager>.GetInstance().SetJsonConfig(JsonUtility.FromJson<JosnConfigData>(config.text));
		}
	}

	void Start()
	{
		MonoSingleton<GameManager>.GetInstance().Init();
		LMNetManager.Init();
		LMNetManager.OnConnected += OnConnected;
		LMNetManager.OnClosed += OnClosed;
		LMNetManager.AddEventListener(enMSGID.CMD_RECONNECT_LOGIN, OnReconnectLogin);

		// States must be registered before EnterStateByName can find them by name.
		StateMachineManager.RegistState("CStateLaunch", new CStateLaunch());
		StateMachineManager.RegistState("CStateLogo", new CStateLogo());
		StateMachineManager.RegistState("CStateDownload", new CStateDownload());
		StateMachineManager.RegistState("CStateLogin", new CStateLogin());
		StateMachineManager.RegistState("CStateHome", new CStateHome());
		StateMachineManager.RegistState("CStateGame", new CStateGame());
		StateMachineManager.EnterStateByName("CStateLaunch");
	}

	void Update()
	{
		LMNetManager.Update();
		LMNetManager.UpdateRevert();
		StateMachineManager.Update();
	}

	void OnDestroy()
	{
		// The events are static, so without unhooking they would keep calling into a destroyed
		// Boot.
		LMNetManager.OnConnected -= OnConnected;
		LMNetManager.OnClosed -= OnClosed;
	}

	/// <summary>
	/// 关闭连接, 回到启动状态
	/// </summary>
	public void Restart()
	{
		LMNetManager.CloseWebSocket();
		StateMachineManager.ClearStates();
		StateMachineManager.EnterStateByName("CStateLaunch");
	}

	void OnConnected(bool bSuccess)
	{
		Debug.Log("connected: " + bSuccess);
		// A failed connect closes the tips page only when no reconnect is under way, so the page
		// stays up between reconnect attempts.
		if (bSuccess || !LMNetManager.IsReconnecting)
			UIManager.ClosePage(UIManager.NetTipsPage);
	}

	void OnClosed(string msg)
	{
		Debug.Log("connection closed: " + msg);
	}

	/// <summary>
	/// 重连登录的结果: 成功时在游戏里恢复牌局, 失败回到登录
	/// </summary>
	void OnReconnectLogin(MNetMsg message)
	{
		LMNetManager.StopWaitReconnectLogin();
		UIManager.ClosePage(UIManager.NetTipsPage);
		ClientProto.SC_CMD_RECONNECT_LOGIN ret = message.Parse<ClientProto.SC_CMD_RECONNECT_LOGIN>();
		// A missing body counts as a failure with an empty reason.
		if (ret.body == null || !ret.body.result)
		{
			MonoSingleton<LoginManager>.GetInstance().mBackLoginReason = ret.body == null ? string.Empty : ret.body.errmsg;
			StateMachineManager.ChangeState("CStateLogin");
			return;
		}
		if (ret.body.data != null && MonoSingleton<LoginManager>.GetInstance().mAccountBaseInfo != null)
		{
			MonoSingleton<LoginManager>.GetInstance().SetAccountCoin(ret.body.data.coin);
		}
		// Only the game state asks to restore its hand; other states just keep the refreshed coin.
		if (StateMachineManager.GetStateName() == "CStateGame")
		{
			LMNetManager.SendRevertAction(Time.realtimeSinceStartup);
		}
	}

	/// <summary>
	/// 显示欢迎图
	/// </summary>
	public void ShowWellCome()
	{
		if (mWellCome == null)
		{
			mWellCome = new GameObject("WellCome");
			mWellCome.transform.SetParent(transform, false);
			mWellCome.AddComponent<Image>().sprite = Resources.Load<Sprite>("Textures/gameui_close");
		}
		mWellCome.SetActive(true);
	}

	/// <summary>
	/// 游戏的换图: 背景, 桌 0, 桌 1, 椅子, 直式背景
	/// </summary>
	public Sprite[] ShowChangeImg(string gameId)
	{
		// The array order is the index callers get: 0 bg, 1 table0, 2 table1, 3 chair, 4 bgV. Any
		// sprite not found stays null.
		string[] names = { "bg", "table0", "table1", "chair", "bgV" };
		Sprite[] sprites = new Sprite[names.Length];
		for (int i = 0; i < names.Length; i++)
		{
			sprites[i] = Resources.Load<Sprite>("ChangeImg/" + gameId + "/" + names[i]);
		}
		return sprites;
	}
}
