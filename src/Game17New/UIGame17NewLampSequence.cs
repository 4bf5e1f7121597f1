using UnityEngine;

namespace Game17New
{
	/// <summary>
	/// The colours the jackpot lamps light in, one a lamp in turn.
	/// </summary>
	internal static class UIGame17NewLampSequence
	{
		internal static readonly Color[] icColorGrops = new Color[]
		{
			Color.red,
			Color.yellow,
			Color.green,
			Color.blue,
			Color.white,
		};
	}
}
