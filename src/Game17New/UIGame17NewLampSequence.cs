using UnityEngine;

namespace Game17New
{
	/// <summary>
	/// The colours the jackpot lamps light in, one a jackpot id as the board indexes them: 1 White
	/// ... 5 Yellow (Game17Def.vFiveDragonTypes), 0 none.
	/// </summary>
	internal static class UIGame17NewLampSequence
	{
		internal static readonly Color[] icColorGrops = new Color[]
		{
			Color.clear,
			Color.white,
			Color.red,
			Color.black,
			Color.blue,
			Color.yellow,
		};
	}
}
