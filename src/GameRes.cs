using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

/// <summary>
/// Reads the protobuf-net data tables (Resources/Tables/&lt;name&gt;) and keeps each one's rows by row
/// type, so GetTable&lt;TItem&gt; returns what LoadTable&lt;TContainer,TItem&gt; read.
/// </summary>
public partial class GameRes : MonoSingleton<GameRes>
{
	public static readonly string TablePath = "Tables/";

	private Dictionary<Type, object> mTables = new Dictionary<Type, object>();

	/// <summary>
	/// Starts the table store afresh: tables loaded before are dropped.
	/// </summary>
	public static void Init()
	{
		MonoSingleton<GameRes>.GetInstance().mTables.Clear();
	}

	/// <summary>
	/// Reads the table file into its container and keeps the container's rows (mSzDataList). A
	/// missing file keeps an empty table. The two flags choose asset-bundle loading in the engine
	/// build; here every table comes from Resources.
	/// </summary>
	public void LoadTable<TContainer, TItem>(string name, bool fromBundle, bool async)
	{
		List<TItem> items = new List<TItem>();
		TextAsset asset = Resources.Load<TextAsset>(TablePath + name);
		if (asset != null)
		{
			TContainer container;
			using (MemoryStream stream = new MemoryStream(asset.bytes))
			{
				container = ProtoBuf.Serializer.Deserialize<TContainer>(stream);
			}
			items = (List<TItem>)typeof(TContainer).GetProperty("mSzDataList").GetValue(container);
		}
		else
		{
			Debug.LogWarning("GameRes: no table " + name);
		}
		this.mTables[typeof(TItem)] = items;
	}

	/// <summary>
	/// The rows of the table of that row type, or null when it was never loaded.
	/// </summary>
	public List<TItem> GetTable<TItem>()
	{
		object items;
		if (this.mTables.TryGetValue(typeof(TItem), out items))
		{
			return (List<TItem>)items;
		}
		return null;
	}
}
