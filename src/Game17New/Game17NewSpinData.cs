using UnityEngine;

/// <summary>
/// The pay lines of the five-dragon games (17 and 1017): line n holds, for each of the five reels
/// left to right, the row (0 top, 1 middle, 2 bottom) it passes. The server stand-in pays the
/// same lines. LineBoxImgColorAry holds the colours the win lines are drawn in, in turn.
/// </summary>
internal static class Game17NewSpinData
{
	internal static readonly int[][] LineIndexAry = new int[][]
	{
		new int[] { 1, 1, 1, 1, 1 },
		new int[] { 0, 0, 0, 0, 0 },
		new int[] { 2, 2, 2, 2, 2 },
		new int[] { 0, 1, 2, 1, 0 },
		new int[] { 2, 1, 0, 1, 2 },
		new int[] { 0, 0, 1, 2, 2 },
		new int[] { 2, 2, 1, 0, 0 },
		new int[] { 1, 0, 1, 2, 1 },
		new int[] { 1, 2, 1, 0, 1 },
		new int[] { 0, 1, 1, 1, 0 },
		new int[] { 2, 1, 1, 1, 2 },
		new int[] { 1, 0, 0, 0, 1 },
		new int[] { 1, 2, 2, 2, 1 },
		new int[] { 0, 1, 0, 1, 0 },
		new int[] { 2, 1, 2, 1, 2 },
		new int[] { 1, 1, 0, 1, 1 },
		new int[] { 1, 1, 2, 1, 1 },
		new int[] { 0, 0, 2, 0, 0 },
		new int[] { 2, 2, 0, 2, 2 },
		new int[] { 0, 2, 2, 2, 0 },
		new int[] { 2, 0, 0, 0, 2 },
		new int[] { 1, 0, 2, 0, 1 },
		new int[] { 1, 2, 0, 2, 1 },
		new int[] { 0, 2, 0, 2, 0 },
		new int[] { 2, 0, 2, 0, 2 },
	};

	internal static readonly Color[] LineBoxImgColorAry = new Color[]
	{
		Color.red,
		Color.yellow,
		Color.green,
		Color.cyan,
		Color.blue,
		Color.magenta,
		Color.white,
	};
}
