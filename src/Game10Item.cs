/*
 * A Unity UI row for one bet: the player picks one of two bet types with the toggle buttons, then
 * enters an amount digit by digit through the public DonParamKey, which the keyboard shown through
 * UIGame40Root can drive. The typed string times the play multiple is the stake, and CalDisAndSub
 * turns it into a discount and a subtotal using the room discount rate. UIGame40Root is the shared
 * hub: it clears other rows, shows or hides the keyboard, caps the digit count and supplies the
 * country and room ids that getParam packs into a LotteryProto.oneBet. Button listeners are added
 * in OnEnable and removed in OnDisable. A self-restarting coroutine blinks the "TextS" cursor
 * while the selected button has no amount.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public partial class Game10Item : MonoBehaviour
{
	public delegate void OddsChanged();

	/// <summary>
	/// Invoked after every type toggle with no null check, so it must be assigned before a toggle
	/// is clicked.
	/// </summary>
	public OddsChanged writeOdds;

	[SerializeField]
	private Button[] toogleType;

	[SerializeField]
	private Text[] txtOdds;

	[SerializeField]
	private Text txtDiscount;

	[SerializeField]
	private Text txtSubtotal;

	[SerializeField]
	private Text txtDiscountS;

	[SerializeField]
	private Button payBet;

	[HideInInspector]
	public int curItemId;

	/// <summary>
	/// Digits typed so far; it never starts with 0, and its length is capped by betCount.
	/// </summary>
	private string curBet = string.Empty;

	/// <summary>
	/// Index of the selected toggle, or -1 when none is selected; a second click on the same toggle
	/// deselects it.
	/// </summary>
	private int typeLast = -1;

	private GameObject curBtn;

	private int numType = -1;

	private LotteryProto.roomDisc discT = new LotteryProto.roomDisc();

	/// <summary>
	/// Discount rate on a 10000 scale, taken from disc_normal; for example, 250 means 2.5%.
	/// </summary>
	private float curDisNum;

	private int multiple;

	private double oddsN;

	private double oddsO;

	/// <summary>
	/// Holds the discount amount after CalDisAndSub; subtoN holds the stake minus that discount.
	/// </summary>
	private float discN;

	private float subtoN;

	private void OnDisable()
	{
		payBet.onClick.RemoveAllListeners();
		for (int i = 0; i < toogleType.Length; i++)
		{
			toogleType[i].onClick.RemoveAllListeners();
		}
	}

	private void Start()
	{
		TopSwitch(false);
	}

	private void Update()
	{
	}

	public void InitBetState()
	{
		for (int i = 0; i < toogleType.Length; i++)
		{
			toogleType[i].transform.Find("Image").gameObject.SetActive(false);
		}
		payBet.transform.Find("ImageBg").gameObject.SetActive(false);
		payBet.transform.Find("TextS").gameObject.SetActive(false);
		payBet.transform.Find("TextNum").gameObject.SetActive(false);
		payBet.transform.Find("Texth").gameObject.SetActive(true);
		ResetLbl();
		curBtn = null;
		curBet = string.Empty;
		typeLast = -1;
		discN = 0f;
		subtoN = 0f;
	}

	/// <summary>
	/// Passing -1 deletes the last digit. A leading 0 is ignored, as is any digit past betCount.
	/// For example, 0 then 5 then 0 gives "50".
	/// </summary>
	public void DonParamKey(int num)
	{
		if (num == -1)
		{
			if (curBet != string.Empty)
			{
				curBet = curBet.Substring(0, curBet.Length - 1);
			}
		}
		else if (curBet == string.Empty && num != 0 && curBet.Length < UIGame40Root.GetInstance().betCount)
		{
			curBet += num;
		}
		else if (curBet != string.Empty && curBet.Length < UIGame40Root.GetInstance().betCount)
		{
			curBet += num;
		}
		if (curBtn != null)
		{
			if (curBet != string.Empty)
			{
				// The amount is now visible, so the cursor blink stops.
				StopCoroutine("LoopFlash");
				CalDisAndSub(curDisNum, int.Parse(curBet));
				curBtn.transform.Find("TextNum").GetComponent<Text>().text = curBet;
				curBtn.transform.Find("TextS").gameObject.SetActive(false);
				curBtn.transform.Find("TextNum").gameObject.SetActive(true);
			}
			else
			{
				// With the amount empty, the cursor blinks again and the totals are cleared.
				StartCoroutine("LoopFlash");
				curBtn.transform.Find("TextNum").gameObject.SetActive(false);
				CalDisAndSub(0f, 0);
			}
		}
	}

	public void InitItem(int itemId)
	{
		curItemId = itemId;
		// Shows the 1-based position, so itemId 0 gives "1.".
		base.transform.Find("TextTitle").GetComponent<Text>().text = curItemId + 1 + ".";
	}

	/// <summary>
	/// Recomputes the totals after the multiple or the discount rate changes.
	/// </summary>
	public void RefrenceMoney()
	{
		if (curBet != string.Empty)
		{
			CalDisAndSub(curDisNum, int.Parse(curBet));
		}
		else
		{
			CalDisAndSub(0f, 0);
		}
	}

	private void OnToggleType(int index)
	{
		for (int i = 0; i < 2; i++)
		{
			if (index == i)
			{
				if (typeLast == index)
				{
					typeLast = -1;
					numType = -1;
					toogleType[index].transform.Find("Image").gameObject.SetActive(false);
				}
				else
				{
					typeLast = index;
					// Index 0 gives 601 and index 1 gives 602.
					numType = index + 601;
					toogleType[index].transform.Find("Image").gameObject.SetActive(true);
				}
			}
			else
			{
				toogleType[i].transform.Find("Image").gameObject.SetActive(false);
			}
		}
		setState(null);
		writeOdds();
	}

	/// <summary>
	/// Example: mon 100, multiple 2 and dis 250 give num 200, discN 5 and subtoN 195.
	/// </summary>
	private void CalDisAndSub(float dis, int mon)
	{
		long num = mon * multiple;
		discN = dis / 10000f;
		subtoN = 0f;
		// 602 uses oddsO. 601 and -1 use oddsN, because -1 % 2 is -1 in C#. If the checked odds
		// are negative, the subtotal stays 0.
		if (numType % 2 == 0)
		{
			if (!(oddsO < 0.0))
			{
				discN = num * discN;
				subtoN = num - discN;
			}
		}
		else if (!(oddsN < 0.0))
		{
			discN = num * discN;
			subtoN = num - discN;
		}
		txtSubtotal.text = MoneyFormat.Format((long)subtoN);
		txtDiscount.text = MoneyFormat.Format((long)discN);
		// With no type chosen or a zero amount, the value texts are hidden, the "Texth"
		// placeholders are shown, and the summary is closed.
		if (numType <= 0 || mon == 0)
		{
			base.transform.Find("TextDis").GetComponent<Text>().enabled = false;
			base.transform.Find("TextSubtotal").GetComponent<Text>().enabled = false;
			base.transform.Find("TextDis/Texth").GetComponent<Text>().enabled = true;
			base.transform.Find("TextSubtotal/Texth").GetComponent<Text>().enabled = true;
			TopSwitch(false);
		}
		else
		{
			base.transform.Find("TextDis").GetComponent<Text>().enabled = true;
			base.transform.Find("TextSubtotal").GetComponent<Text>().enabled = true;
			base.transform.Find("TextDis/Texth").GetComponent<Text>().enabled = false;
			base.transform.Find("TextSubtotal/Texth").GetComponent<Text>().enabled = false;
			// Turns the 10000-scale rate into a percentage, so 250 becomes 2.5.
			TopSwitch(true, dis / 100f);
		}
	}

	private void OnEnable()
	{
		for (int i = 0; i < toogleType.Length; i++)
		{
			// The copy gives each lambda its own index; capturing i directly would hand every
			// listener the final value of the loop.
			int ii = i;
			toogleType[i].onClick.AddListener(() => OnToggleType(ii));
		}
		payBet.onClick.AddListener(PayBet);
	}

	private void PayBet()
	{
		setBtnStateTop(payBet.transform);
	}

	public int getNumType()
	{
		return numType;
	}

	public void setDiscType(LotteryProto.roomDisc d)
	{
		discT = d;
		curDisNum = d.disc_normal;
	}

	/// <summary>
	/// Returns the stake before the discount, or 0 when no amount has been entered.
	/// </summary>
	public int getOnceBet()
	{
		if (curBet == string.Empty)
		{
			return 0;
		}
		return int.Parse(curBet) * multiple;
	}

	public long getDis()
	{
		return (long)discN;
	}

	public void ResetLbl()
	{
		base.transform.Find("TextDis").GetComponent<Text>().enabled = false;
		base.transform.Find("TextSubtotal").GetComponent<Text>().enabled = false;
		base.transform.Find("TextDis/Texth").GetComponent<Text>().enabled = true;
		base.transform.Find("TextSubtotal/Texth").GetComponent<Text>().enabled = true;
		TopSwitch(false);
	}

	public long getSubTotal()
	{
		return (long)subtoN;
	}

	public LotteryProto.oneBet getParam()
	{
		LotteryProto.oneBet result = new LotteryProto.oneBet();
		result.countryType = UIGame40Root.GetInstance().curCountryId;
		// Game ids of 4 and above are used directly as the room type; lower ids use speace4D.
		if (UIGame40Root.GetInstance().curGameId >= 4)
		{
			result.roomType = UIGame40Root.GetInstance().curGameId;
		}
		else
		{
			result.roomType = UIGame40Root.GetInstance().speace4D;
		}
		result.betType = numType;
		result.betNumber = "0";
		// long.Parse requires a non-empty amount, so this should only be called after digits have
		// been entered.
		result.betJetton = long.Parse(curBet) * multiple;
		result.betType_2 = 0;
		return result;
	}

	/// <summary>
	/// Puts the root into bet mode, resets the other rows through setState, and makes this button
	/// the target that DonParamKey updates.
	/// </summary>
	private void setBtnStateTop(Transform tr)
	{
		UIGame40Root.GetInstance().btnData = UIGame40Root.BtnMode.bet;
		setState(tr);
		curBtn = tr.gameObject;
		if (curBet != string.Empty)
		{
			tr.Find("TextS").gameObject.SetActive(false);
			tr.Find("TextNum").gameObject.SetActive(true);
		}
		else
		{
			StartCoroutine("LoopFlash");
			tr.Find("TextNum").gameObject.SetActive(false);
		}
	}

	public void changePlayMultiple(int multiple)
	{
		this.multiple = multiple;
	}

	/// <summary>
	/// Deselects the active button and brings back the placeholder if no amount was entered.
	/// </summary>
	public void cleanState()
	{
		if (curBtn != null)
		{
			StopCoroutine("LoopFlash");
			curBtn.transform.Find("ImageBg").gameObject.SetActive(false);
			if (curBet == string.Empty && curBtn.name == "ButtonBet")
			{
				curBtn.transform.Find("TextS").gameObject.SetActive(false);
				curBtn.transform.Find("Texth").gameObject.SetActive(true);
			}
			curBtn = null;
		}
	}

	private void TopSwitch(bool state, double value = 0.0)
	{
		// When the "Screen" preference is 1, the summary is not touched at all.
		if (PlayerPrefs.GetInt("Screen") != 1)
		{
			txtDiscount.gameObject.SetActive(state);
			txtSubtotal.gameObject.SetActive(state);
			txtDiscountS.gameObject.SetActive(state);
			txtOdds[0].gameObject.SetActive(state);
			base.transform.Find("TextType").gameObject.SetActive(state);
			txtDiscount.text = value + "%";
			txtSubtotal.text = "Subtotal: " + MoneyFormat.Format((int)subtoN);
			txtDiscountS.text = "Discount: " + MoneyFormat.Format((int)discN);
			int odds = 0;
			// Any numType other than 601, including -1, shows the edge label and oddsO.
			if (numType == 601)
			{
				base.transform.Find("TextType").GetComponent<Text>().text = MonoSingleton<LocManager>.GetInstance().GetText(LanguageId.KEY_GAMETYPE_MIDDLE);
				// Odds are converted back to the server's 10000 scale for display, rounded to an
				// int.
				odds = (int)System.Math.Round(oddsN * 10000.0);
				WriteAllCoinData.WriteCoinInfo3F(txtOdds[0], odds);
			}
			else
			{
				base.transform.Find("TextType").GetComponent<Text>().text = MonoSingleton<LocManager>.GetInstance().GetText(LanguageId.KEY_GAMETYPE_Edge);
				odds = (int)System.Math.Round(oddsO * 10000.0);
				WriteAllCoinData.WriteCoinInfo3F(txtOdds[0], odds);
			}
		}
	}

	/// <summary>
	/// 601 fills oddsN and txtOdds[0]; every other type fills oddsO and txtOdds[1]. A later entry
	/// overwrites an earlier one.
	/// </summary>
	public void SetOdds(LotteryProto.roomOdds[] odds)
	{
		for (int i = 0; i < odds.Length; i++)
		{
			if (odds[i].betType == 601)
			{
				oddsN = odds[i].odds / 10000f;
				WriteAllCoinData.WriteCoinInfo3F(txtOdds[0], odds[i].odds);
			}
			else
			{
				oddsO = odds[i].odds / 10000f;
				WriteAllCoinData.WriteCoinInfo3F(txtOdds[1], odds[i].odds);
			}
		}
	}

	private IEnumerator LoopFlash()
	{
		curBtn.transform.Find("TextS").gameObject.SetActive(true);
		yield return new WaitForSeconds(0.7f);
		curBtn.transform.Find("TextS").gameObject.SetActive(false);
		yield return new WaitForSeconds(0.7f);
		// Restarting by name keeps the loop stoppable through StopCoroutine("LoopFlash"); each
		// cycle shows the text for 0.7s and hides it for 0.7s.
		StartCoroutine("LoopFlash");
	}

	/// <summary>
	/// Stops the blink, asks the root to clear every row and recover the coins for this item, then
	/// opens the keyboard for "ButtonBet". In every other case it closes the keyboard and restores
	/// the placeholder.
	/// </summary>
	private void setState(Transform tr)
	{
		StopCoroutine("LoopFlash");
		payBet.transform.Find("TextS").gameObject.SetActive(false);
		UIGame40Root.GetInstance().ClearItemsState();
		UIGame40Root.GetInstance().RecoverCoin(curItemId);
		if (tr != null && tr.name == "ButtonBet")
		{
			UIGame40Root.GetInstance().ShowKeyboard();
			tr.Find("ImageBg").gameObject.SetActive(true);
			tr.Find("Texth").gameObject.SetActive(false);
		}
		else
		{
			UIGame40Root.GetInstance().HideKeyboard();
			payBet.transform.Find("ImageBg").gameObject.SetActive(false);
			if (curBet == string.Empty)
			{
				payBet.transform.Find("Texth").gameObject.SetActive(true);
			}
		}
	}
}
