using UnityEngine;

/// <summary>
/// Recovers the table when its game messages arrive out of order (a gap in logicSeq): the server
/// is asked to send the game again (revert game), at most once until the refresh time passes.
/// </summary>
public static class GameDisplayControl
{
	private static float sRefreshTime = -1f;
	private static float sLastRecoverTime = -1f;

	public static void SetRefreshTime(float time)
	{
		sRefreshTime = time;
	}

	public static void DoRecoverAni()
	{
		if (sLastRecoverTime >= 0f && Time.realtimeSinceStartup < sLastRecoverTime)
		{
			return;
		}
		sLastRecoverTime = sRefreshTime;
		LMNetManager.SendRevertGame();
	}
}
