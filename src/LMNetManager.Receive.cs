using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 网络管理模块: 收到消息的分发, 按配置连接, 恢复牌局
/// </summary>
public static partial class LMNetManager
{
	/// <summary>
	/// 每条消息的头: cmd, 游戏消息另有 gameid/subcmd
	/// </summary>
	[Serializable]
	private class MsgHead
	{
		public int cmd;
		public string gameid;
		public int subcmd;
	}

	/// <summary>
	/// 恢复牌局请求的发送时间点, -1 表示没有
	/// </summary>
	static float revertTime = -1;

	/// <summary>
	/// 网络加载页 (UIManager.NetTipsPage) 打开后的名字
	/// </summary>
	static readonly string LoadingPageName = System.IO.Path.GetFileName(UIManager.NetTipsPage);

	/// <summary>
	/// 解析收到的 JSON, 交给按消息编号和按模块/命令号注册的回调
	/// </summary>
	static void ParseReceiveData(string strMsg)
	{
		MsgHead head = JsonUtility.FromJson<MsgHead>(strMsg);
		if (head == null)
		{
			Debug.LogError("ParseReceiveData bad msg: " + strMsg);
			return;
		}
		MNetMsg msg = new MNetMsg();
		msg.msgId = (enMSGID)head.cmd;
		msg.msgData = strMsg;

		dMessageHandler handler;
		if (topicMsgHandler.TryGetValue(msg.msgId, out handler) && handler != null)
		{
			handler(msg);
		}
		Dictionary<int, dMessageHandler> module;
		if (!string.IsNullOrEmpty(head.gameid) && moduleMsgHandler.TryGetValue(head.gameid, out module)
			&& module.TryGetValue(head.subcmd, out handler) && handler != null)
		{
			handler(msg);
		}
	}

	/// <summary>
	/// 连接配置里的第一个服务器
	/// </summary>
	public static void ConnectWebSocket()
	{
		JosnConfigData config = MonoSingleton<GameManager>.GetInstance().GetJsonConfig();
		if (config == null || config.ip_data == null || config.ip_data.Count == 0)
		{
			ConnectWebSocket(null, 0);
			return;
		}
		ConnectWebSocket(config.ip_data[0].ip, config.ip_data[0].port);
	}

	/// <summary>
	/// 在 time (realtimeSinceStartup) 之后, 连接可用时发送恢复牌局请求
	/// </summary>
	public static void SendRevertAction(float time)
	{
		revertTime = time;
	}

	/// <summary>
	/// 断开连接; 心跳超时后重连并重新登录
	/// </summary>
	public static void SendDisconnect()
	{
		CloseWebSocket();
	}

	/// <summary>
	/// 每帧: 到时且已连接、不在等待重连登录时发送恢复牌局请求
	/// </summary>
	public static void UpdateRevert()
	{
		if (revertTime > 0 && !mbWaitReconnectLogin && GetSocketStatus() == lm_NetStatusDef.enConnectStatus_Connected
			&& Time.realtimeSinceStartup >= revertTime)
		{
			revertTime = -1;
			SendRevertGame();
		}
	}
}
