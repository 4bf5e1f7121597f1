using UnityEngine;

/// <summary>
/// 网络消息
/// </summary>
public class MNetMsg
{
	/// <summary>
	/// 消息编号
	/// </summary>
	public enMSGID msgId;

	/// <summary>
	/// 消息内容(json)
	/// </summary>
	public string msgData;

	/// <summary>
	/// 将消息内容解析为指定类型
	/// </summary>
	public T Parse<T>()
	{
		// JsonUtility needs msgData to hold a JSON object whose fields match the public
		// serializable fields of T.
		return JsonUtility.FromJson<T>(msgData);
	}
}
