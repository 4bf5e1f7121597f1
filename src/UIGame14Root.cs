using UnityEngine;

/// <summary>
/// The Big Two table (gameid "14"): holds the hand's card manager, the card and head sprites, and
/// the table's logic sequence that the heartbeat reports.
/// </summary>
public class UIGame14Root : MonoBehaviour
{
	public static UIGame14Root instance;

	public CardDataManager cardManager;

	/// <summary>Card faces: the card's rank (value % 100) plus 0, 16, 32 or 48 for its suit.</summary>
	[SerializeField]
	private Sprite[] mCardSprites;

	private int mLogicSeq;

	public static UIGame14Root GetInstance()
	{
		return instance;
	}

	public static UIGame14Root ehq()
	{
		return instance;
	}

	private void Awake()
	{
		instance = this;
		if (cardManager == null)
		{
			cardManager = GetComponentInChildren<CardDataManager>();
		}
	}

	private void OnDestroy()
	{
		if (instance == this)
		{
			instance = null;
		}
	}

	public int GetLogicSeq()
	{
		return mLogicSeq;
	}

	public Sprite ejs(int cardIndex)
	{
		if (cardIndex < 0 || cardIndex >= mCardSprites.Length)
		{
			return null;
		}
		return mCardSprites[cardIndex];
	}
}
