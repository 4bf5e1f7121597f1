using System;
using System.Collections.Generic;

/// <summary>
/// 客户端配置 (src/Resources/Config/JosnConfig.json): the game server addresses. Boot loads it into
/// GameManager (SetJsonConfig); LMNetManager connects to the first address.
/// </summary>
[Serializable]
public class JosnConfigData
{
	public List<IPData> ip_data;
}
