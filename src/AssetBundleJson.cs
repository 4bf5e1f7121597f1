using System;

namespace ZyGames.Framework.Model { }

namespace ZyGames.Framework.AssetBundles { }

/// <summary>
/// 资源包信息 (only stored by GameManager)
/// </summary>
[Serializable]
public class AssetBundleJson
{
}
