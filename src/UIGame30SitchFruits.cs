using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Joker Poker's card turner: on the first deal of a room it turns the five card backs over and
/// keeps the dealt codes; ResetShow puts the backs up again when the server resets the table.
/// </summary>
public class UIGame30SitchFruits : MonoBehaviour
{
	private static UIGame30SitchFruits _instance;

	[SerializeField] private GameObject[] cardBacks;

	private int[] mCards = new int[0];

	public static UIGame30SitchFruits GetInstance()
	{
		return _instance;
	}

	private void Awake()
	{
		_instance = this;
	}

	public void turnPoker()
	{
		for (int i = 0; i < cardBacks.Length; i++)
		{
			cardBacks[i].SetActive(false);
		}
	}

	public void EventSendSetCards(int[] cards)
	{
		mCards = cards ?? new int[0];
	}

	public void ResetShow()
	{
		mCards = new int[0];
		for (int i = 0; i < cardBacks.Length; i++)
		{
			cardBacks[i].SetActive(true);
		}
	}
}
