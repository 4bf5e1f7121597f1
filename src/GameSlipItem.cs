/*
 * Fills one bet-slip row from a LotteryProto.oneBet, showing the stake, the amount actually
 * charged, the discount, one to three odds lines, and the bet digits or labels. A caller passes a
 * layout id to RefreshSelectAllWday, which dispatches to one private refresh method. Each refresh
 * method writes the shared serialized Text and GameObject fields and then activates the row.
 * SetIndex stores the row id. When the clear button is clicked, the handler asks UIGame40Root to
 * send a clear request and then passes that id to DClear subscribers.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameSlipItem : MonoBehaviour
{

	/// <summary>
	/// Digit slots. Each slot needs a child named "TextNum", because Transform.Find returns null
	/// for a missing child and the next call on it would throw.
	/// </summary>
	[SerializeField]
	private GameObject[] itemNum;
	/// <summary>
	/// Odds lines. Methods that touch index 2 need at least three entries here.
	/// </summary>
	[SerializeField]
	private Text[] oddsText;
	[SerializeField]
	private Text betText;
	[SerializeField]
	private Text disCountText;
	[SerializeField]
	private Text subText;
	[SerializeField]
	private Text typeText;
	[SerializeField]
	private Button clear;
	/// <summary>
	/// Set by SetIndex and handed to DClear subscribers, so the owner can tell which row was
	/// cleared.
	/// </summary>
	[HideInInspector]
	public int curItemId;
	public delegate void ClearHandler(int itemId);

	public event ClearHandler DClear;

	string[] typeA = new string[] { "AS", "KOP", "KEPALA", "EKOR" };

	string[] typeB = new string[] { "SMALL", "ODD", "EVEN", "BIG" };

	void RefreshWday4(LotteryProto.oneBet old)
	{
		typeText.gameObject.SetActive(false);
		gameObject.SetActive(true);
		// The stake is shown divided by 1000, while subText and disCountText show raw values. A
		// raw stake of 1,500,000 reaches the 1,000,000 threshold below, so the smaller 30-point
		// font is used.
		betText.text = MoneyFormat.Format(old.betJetton / 1000);
		if (old.betJetton >= 1000000)
		{
			betText.fontSize = 30;
		}
		else
		{
			betText.fontSize = 40;
		}
		subText.text = MoneyFormat.Format(old.betActualJetton);
		// The discount is the stake minus the amount charged. For example, 10000 and 9000 give
		// 1000.
		disCountText.text = MoneyFormat.Format(old.betJetton - old.betActualJetton);
		// Odds arrive scaled by 10000, so 25000 is shown as "2D 2.5x".
		oddsText[0].text = "2D " + old.odds / 10000f + "x";
		// The 3D and 4D lines use room odds fetched from UIGame40Root, not odds carried by the
		// bet.
		LotteryProto.roomOdds roomOdds = UIGame40Root.GetInstance().getOdds(302, 5);
		LotteryProto.roomOdds roomOdds1 = UIGame40Root.GetInstance().getOdds(303, 5);
		oddsText[1].text = "3D " + roomOdds.odds / 10000f + "x";
		oddsText[2].text = "4D " + roomOdds1.odds / 10000f + "x";
		oddsText[1].gameObject.SetActive(true);
		oddsText[2].gameObject.SetActive(true);
		for (int i = 0; i < itemNum.Length; i++)
		{
			itemNum[i].transform.Find("TextNum").gameObject.SetActive(true);
			// betNumber needs at least itemNum.Length characters, or the index throws.
			itemNum[i].transform.Find("TextNum").GetComponent<Text>().text = old.betNumber.ToCharArray()[i].ToString();
		}
	}

	void RefreshSelectAllWday2(LotteryProto.oneBet old)
	{
		// Slots are blanked first because the switch below refills only some of them.
		for (int i = 0; i < itemNum.Length; i++)
		{
			itemNum[i].transform.Find("TextNum").GetComponent<Text>().text = string.Empty;
		}
		typeText.gameObject.SetActive(false);
		gameObject.SetActive(true);
		betText.text = MoneyFormat.Format(old.betJetton / 1000);
		if (old.betJetton >= 1000000)
		{
			betText.fontSize = 30;
		}
		else
		{
			betText.fontSize = 40;
		}
		subText.text = MoneyFormat.Format(old.betActualJetton);
		disCountText.text = MoneyFormat.Format(old.betJetton - old.betActualJetton);
		WriteAllCoinData.WriteToMulTiple(oddsText[0], old.odds);
		// For betType 20 and above, every slot is hidden and the switch re-enables only the ones
		// it fills. Types 21 and 22 show three odds lines with the first raised to y 32. All other
		// types show a single line at y -6.
		if (old.betType >= 20)
		{
			oddsText[0].GetComponent<RectTransform>().anchoredPosition = new Vector2(-64f, 32f);
			for (int i = 0; i < itemNum.Length; i++)
			{
				itemNum[i].transform.Find("TextNum").gameObject.SetActive(false);
			}
			if (old.betType == 21 || old.betType == 22)
			{
				WriteAllCoinData.WriteToMulTiple(oddsText[1], old.odds_1);
				WriteAllCoinData.WriteToMulTiple(oddsText[2], old.odds_2);
				oddsText[1].gameObject.SetActive(true);
				oddsText[2].gameObject.SetActive(true);
			}
			else
			{
				oddsText[1].gameObject.SetActive(false);
				oddsText[2].gameObject.SetActive(false);
				oddsText[0].GetComponent<RectTransform>().anchoredPosition = new Vector2(-64f, -6f);
			}
		}
		else
		{
			oddsText[1].gameObject.SetActive(false);
			oddsText[2].gameObject.SetActive(false);
			oddsText[0].GetComponent<RectTransform>().anchoredPosition = new Vector2(-64f, -6f);
		}
		typeText.gameObject.SetActive(true);
		// The two-digit types place betNumber characters into adjacent slots. For example, betType
		// 25 with "47" puts "4" in slot 2 and "7" in slot 3. An unlisted betType leaves typeText
		// visible with its previous text.
		switch (old.betType)
		{
			case 1:
			case 21:
				typeText.text = "4D";
				typeText.fontSize = 60;
				for (int j = 0; j < itemNum.Length; j++)
				{
					itemNum[j].transform.Find("TextNum").gameObject.SetActive(true);
					itemNum[j].transform.Find("TextNum").GetComponent<Text>().text = old.betNumber[j].ToString();
				}
				break;
			case 2:
			case 22:
				typeText.text = "3D";
				typeText.fontSize = 60;
				// The 3D layout leaves slot 0 empty and shifts betNumber right by one slot.
				for (int j = 1; j < itemNum.Length; j++)
				{
					itemNum[j].transform.Find("TextNum").gameObject.SetActive(true);
					itemNum[j].transform.Find("TextNum").GetComponent<Text>().text = old.betNumber[j - 1].ToString();
				}
				break;
			case 3:
			case 23:
				typeText.text = MonoSingleton<LocManager>.GetInstance().GetText(LanguageKey.KEY_GAMETYPE_2DFRONT);
				typeText.fontSize = 35;
				for (int j = 0; j < 2; j++)
				{
					itemNum[j].transform.Find("TextNum").gameObject.SetActive(true);
					itemNum[j].transform.Find("TextNum").GetComponent<Text>().text = old.betNumber[j].ToString();
				}
				break;
			case 4:
			case 24:
				typeText.text = MonoSingleton<LocManager>.GetInstance().GetText(LanguageKey.KEY_GAMETYPE_2DMIDDLE);
				typeText.fontSize = 35;
				for (int j = 1; j < 3; j++)
				{
					itemNum[j].transform.Find("TextNum").gameObject.SetActive(true);
					itemNum[j].transform.Find("TextNum").GetComponent<Text>().text = old.betNumber[j - 1].ToString();
				}
				break;
			case 5:
			case 25:
				typeText.text = MonoSingleton<LocManager>.GetInstance().GetText(LanguageKey.KEY_GAMETYPE_2DREAR);
				typeText.fontSize = 35;
				for (int j = 2; j < 4; j++)
				{
					itemNum[j].transform.Find("TextNum").gameObject.SetActive(true);
					itemNum[j].transform.Find("TextNum").GetComponent<Text>().text = old.betNumber[j - 2].ToString();
				}
				break;
		}
	}

	/// <summary>
	/// The bet's own odds are shown as 3D, and the 4D line comes from the room. oddsText[2] is left
	/// in its previous state.
	/// </summary>
	void RefreshSelectAllWday4(LotteryProto.oneBet old)
	{
		for (int i = 0; i < itemNum.Length; i++)
		{
			itemNum[i].transform.Find("TextNum").GetComponent<Text>().text = string.Empty;
		}
		typeText.gameObject.SetActive(false);
		gameObject.SetActive(true);
		betText.text = MoneyFormat.Format(old.betJetton / 1000);
		if (old.betJetton >= 1000000)
		{
			betText.fontSize = 30;
		}
		else
		{
			betText.fontSize = 40;
		}
		subText.text = MoneyFormat.Format(old.betActualJetton);
		LotteryProto.roomOdds roomOdds = UIGame40Root.GetInstance().getOdds(402, 6);
		disCountText.text = MoneyFormat.Format(old.betJetton - old.betActualJetton);
		oddsText[0].text = "3D " + old.odds / 10000f + "x";
		oddsText[1].text = "4D " + roomOdds.odds / 10000f + "x";
		oddsText[1].gameObject.SetActive(true);
		for (int i = 0; i < itemNum.Length; i++)
		{
			itemNum[i].transform.Find("TextNum").gameObject.SetActive(true);
			itemNum[i].transform.Find("TextNum").GetComponent<Text>().text = old.betNumber[i].ToString();
		}
	}

	/// <summary>
	/// Paired with OnDisable so the button holds only one listener. Without the removal, each
	/// re-enable would add another listener and a click would clear more than once.
	/// </summary>
	void OnEnable()
	{
		clear.onClick.AddListener(OnClearClick);
	}

	void RefreshSelectAllWday1(LotteryProto.oneBet old)
	{
		for (int i = 0; i < itemNum.Length; i++)
		{
			itemNum[i].transform.Find("TextNum").GetComponent<Text>().text = string.Empty;
		}
		typeText.gameObject.SetActive(false);
		gameObject.SetActive(true);
		betText.text = MoneyFormat.Format(old.betJetton / 1000);
		if (old.betJetton >= 1000000)
		{
			betText.fontSize = 30;
		}
		else
		{
			betText.fontSize = 40;
		}
		subText.text = MoneyFormat.Format(old.betActualJetton);
		disCountText.text = MoneyFormat.Format(old.betJetton - old.betActualJetton);
		WriteAllCoinData.WriteToMulTiple(oddsText[0], old.odds);
		typeText.gameObject.SetActive(true);
		typeText.fontSize = 40;
		// The slot index comes from the type. betType 103 writes the whole betNumber string into
		// slot 2. Types outside 101 to 100+itemNum.Length throw.
		itemNum[old.betType - 101].transform.Find("TextNum").gameObject.SetActive(true);
		itemNum[old.betType - 101].transform.Find("TextNum").GetComponent<Text>().text = old.betNumber;
		switch (old.betType)
		{
			case 101:
				typeText.text = "As";
				break;
			case 102:
				typeText.text = "Kop";
				break;
			case 103:
				typeText.text = MonoSingleton<LocManager>.GetInstance().GetText(LanguageKey.KEY_GAMETYPE_Head);
				break;
			case 104:
				typeText.text = MonoSingleton<LocManager>.GetInstance().GetText(LanguageKey.KEY_GAMETYPE_Tail);
				break;
		}
	}

	void OnDisable()
	{
		clear.onClick.RemoveListener(OnClearClick);
	}

	void RefreshWday6(LotteryProto.oneBet old)
	{
		typeText.gameObject.SetActive(false);
		gameObject.SetActive(true);
		betText.text = MoneyFormat.Format(old.betJetton / 1000);
		if (old.betJetton >= 1000000)
		{
			betText.fontSize = 30;
		}
		else
		{
			betText.fontSize = 40;
		}
		subText.text = MoneyFormat.Format(old.betActualJetton);
		disCountText.text = MoneyFormat.Format(old.betJetton - old.betActualJetton);
		WriteAllCoinData.WriteToMulTiple(oddsText[0], old.odds);
		// Types from 501 upward index the animal sprites from 0 and language keys from value 43
		// upward. For example, 503 selects sprite 2 and key value 45.
		itemNum[0].GetComponent<Image>().sprite = UIGame40Root.GetInstance().animalSprite[old.betType - 501];
		itemNum[0].transform.Find("TextName").GetComponent<Text>().text = MonoSingleton<LocManager>.GetInstance().GetText((LanguageKey)(old.betType - 501 + 43));
	}

	/// <summary>
	/// Maps 0 to 3 to a label. Any other id yields an empty string.
	/// </summary>
	string GetTypeA(int id)
	{
		string str = string.Empty;
		switch (id)
		{
			case 0:
				str = "As";
				break;
			case 1:
				str = "Kop";
				break;
			case 2:
				str = MonoSingleton<LocManager>.GetInstance().GetText(LanguageKey.KEY_GAMETYPE_Head);
				break;
			case 3:
				str = MonoSingleton<LocManager>.GetInstance().GetText(LanguageKey.KEY_GAMETYPE_Tail);
				break;
		}
		return str;
	}

	/// <summary>
	/// The order here is Big, Small, Odd, Even. Any other id yields an empty string.
	/// </summary>
	string GetTypeB(int id)
	{
		string str = string.Empty;
		switch (id)
		{
			case 0:
				str = MonoSingleton<LocManager>.GetInstance().GetText(LanguageKey.KEY_GAMETYPE_Big);
				break;
			case 1:
				str = MonoSingleton<LocManager>.GetInstance().GetText(LanguageKey.KEY_GAMETYPE_Small);
				break;
			case 2:
				str = MonoSingleton<LocManager>.GetInstance().GetText(LanguageKey.KEY_GAMETYPE_ODD);
				break;
			case 3:
				str = MonoSingleton<LocManager>.GetInstance().GetText(LanguageKey.KEY_GAMETYPE_Even);
				break;
		}
		return str;
	}

	void OnClearClick()
	{
		//发送清除记录
		UIGame40Root.GetInstance().reqClearOneSlip();
		// The null check matters because raising an event with no subscribers would throw. The
		// request above is sent even when nobody listens.
		if (DClear != null)
		{
			DClear(curItemId);
		}
	}

	public void SetIndex(int _id)
	{
		curItemId = _id;
		// Odd indices get opaque white. Even indices keep the prefab's colour, which alternates
		// the row backgrounds.
		if (_id % 2 != 0)
		{
			transform.GetComponent<Image>().color = new Color(1, 1, 1, 1);
		}
	}

	void Update()
	{

	}

	public void RefreshSelectAllWday(LotteryProto.oneBet curOneBet, int id)
	{
		// Ids 1 and 2 share one layout. Unlisted ids do nothing, so the row stays in whatever
		// state it had and is not activated.
		switch (id)
		{
			case 1:
			case 2:
				RefreshSelectAllWday2(curOneBet);
				break;
			case 3:
				RefreshSelectAllWday1(curOneBet);
				break;
			case 5:
				RefreshWday4(curOneBet);
				break;
			case 7:
				RefreshWday6(curOneBet);
				break;
			case 6:
				RefreshSelectAllWday4(curOneBet);
				break;
			case 13:
				RefreshHarmony(curOneBet);
				break;
		}
	}

	void Start()
	{

	}

	void RefreshHarmony(LotteryProto.oneBet old)
	{
		typeText.gameObject.SetActive(false);
		gameObject.SetActive(true);
		betText.text = MoneyFormat.Format(old.betJetton / 1000);
		if (old.betJetton >= 1000000)
		{
			betText.fontSize = 30;
		}
		else
		{
			betText.fontSize = 40;
		}
		subText.text = MoneyFormat.Format(old.betActualJetton);
		disCountText.text = MoneyFormat.Format(old.betJetton - old.betActualJetton);
		WriteAllCoinData.WriteToMulTiple(oddsText[0], old.odds);
		// Each type encodes two choices as 2001 + 4·a + b. For example, 2007 gives 6/4 = 1, which
		// is Kop, and 6%4 = 2, which is the Odd label. Slots 0 and 1 show betType, and slots 2 and
		// 3 show betType_2.
		itemNum[0].transform.Find("TextNum").GetComponent<Text>().text = GetTypeA((old.betType - 2001) / 4);
		itemNum[1].transform.Find("TextNum").GetComponent<Text>().text = GetTypeB((old.betType - 2001) % 4);
		itemNum[2].transform.Find("TextNum").GetComponent<Text>().text = GetTypeA((old.betType_2 - 2001) / 4);
		itemNum[3].transform.Find("TextNum").GetComponent<Text>().text = GetTypeB((old.betType_2 - 2001) % 4);
	}
}
