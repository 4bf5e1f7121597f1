using System;

/// <summary>
/// 一个服务器地址
/// </summary>
[Serializable]
public class IPData
{
	public string ip;
	public int port;
}
