using UnityEngine;

/// <summary>
/// Joker Poker's jackpot board: the room's own (normal) jackpot and the online (important) one,
/// each rolled to its new value by its odometer.
/// </summary>
public class JokerpotBoun : MonoBehaviour
{
	[SerializeField] private TextAnimation normalJackpot;
	[SerializeField] private TextAnimation importantJackpot;

	private int mNormal;
	private int mImportant;

	public void OnRefreshNormal(int value)
	{
		normalJackpot.Setjumpvalue(mNormal, value, 0);
		mNormal = value;
	}

	public void OnRefreshImportant(int value)
	{
		importantJackpot.Setjumpvalue(mImportant, value, 0);
		mImportant = value;
	}
}
