/*
 * Drives a Unity page for two-digit lottery bets. The player picks a bet type, optional odd/even
 * and low/high filters, and a stake typed digit by digit. Generating turns the filters into a list
 * of matching numbers from 0 to 99 and opens an item page. There, while openUp is true, Update
 * redraws each frame: pooled rows for the visible numbers, plus totals, with the layout chosen by
 * the "Screen" player pref. Room data passed to init sets the multiple, the bet limits and the
 * discount. Submit4D asks for confirmation, and ClickBetCallBack then sends one bet per listed
 * number as JSON.
 */
using LotteryProto;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class Game4DDCOMBINATIONS : GameIDManager
{
	/// <summary>
	/// Child objects TextNum, ImageBg, TextS and Texth show the typed stake, a selected background,
	/// a flashing prompt and a placeholder.
	/// </summary>
	[SerializeField]
	private UnityEngine.UI.Button betNums;

	[SerializeField]
	private UnityEngine.UI.Button Generate;

	/// <summary>
	/// Bet-type buttons; the chosen index goes to typeLast, and QuChuoPing walks indexes 0 to 2.
	/// </summary>
	[SerializeField]
	private UnityEngine.UI.Button[] toogleType;

	/// <summary>
	/// Two filter buttons; in SetMyNumsBet index 0 keeps odd numbers and index 1 keeps even
	/// numbers.
	/// </summary>
	[SerializeField]
	private UnityEngine.UI.Button[] oddEvent;

	/// <summary>
	/// Two range buttons; in SetMyNumsBetBay index 0 limits numbers to 0–49 and index 1 to 50–99.
	/// </summary>
	[SerializeField]
	private UnityEngine.UI.Button[] bigSmall;

	[SerializeField]
	private UnityEngine.GameObject mainPage;

	[SerializeField]
	private UnityEngine.UI.Button returnBtn;

	[SerializeField]
	private UnityEngine.GameObject itemPage;

	/// <summary>
	/// Pool of row objects carrying Game4Item; LowerPart reuses inactive ones for the numbers
	/// scrolled into view.
	/// </summary>
	[SerializeField]
	private UnityEngine.GameObject[] objItem;

	/// <summary>
	/// Scroll content; its local y is read as the scroll offset, and its height is resized to fit
	/// every row.
	/// </summary>
	[SerializeField]
	private UnityEngine.GameObject mContent;

	[SerializeField]
	private UnityEngine.UI.Text txtMultiple;

	/// <summary>
	/// Totals panel, reparented under mContent and placed just below the last row.
	/// </summary>
	[SerializeField]
	private UnityEngine.GameObject allMoney;

	/// <summary>
	/// Fetched from UIGame40Root in OnEnable; ChangeBetCompent shows it only while bets are
	/// generated.
	/// </summary>
	private UnityEngine.GameObject btnConbet;

	private UnityEngine.GameObject btnConbetS;

	/// <summary>
	/// Copied from room data; stake times multiple is the amount bet on each number.
	/// </summary>
	private int multiple;

	private int minCoin;

	private int maxCoin;

	/// <summary>
	/// -1 means no bet type is selected, and GenerateAction refuses to run in that state.
	/// </summary>
	private int typeLast = -1;

	private int oELast = -1;

	private int bSLast = -1;

	private UnityEngine.GameObject curBtn;

	/// <summary>
	/// Digits typed so far; SetAllCoin never lets it start with 0, so when non-empty it parses to a
	/// positive value.
	/// </summary>
	private string curBetNum = string.Empty;

	/// <summary>
	/// Generated numbers stored without a leading zero; the list index is the curItemId of the row
	/// that shows it.
	/// </summary>
	private List<string> myNumsBet = new List<string>();

	/// <summary>
	/// True while the item page is open; this gates the per-frame redraw in Update.
	/// </summary>
	private bool openUp;

	private LotteryProto.oneRoom curRoomList = new LotteryProto.oneRoom();

	/// <summary>
	/// Reused buffer, cleared at the start of every send.
	/// </summary>
	private List<LotteryProto.oneBet> onebtes = new List<LotteryProto.oneBet>();

	public override void EnterSmallPage()
	{
	}

	private void Start()
	{
	}

	/// <summary>
	/// Resets every selection, the stake text and the filter state, then returns to the main page;
	/// it does the same work as ClearBet.
	/// </summary>
	public virtual void befk()
	{
		for (int i = 0; i < toogleType.Length;i++)
		{
			toogleType[i].transform.Find("Image").gameObject.SetActive(false);
			toogleType[i].transform.Find("Checkmark").gameObject.SetActive(false);
		}
		for (int j = 0; j < oddEvent.Length; j++)
		{
			oddEvent[j].transform.Find("Image").gameObject.SetActive(false);
		}
		for (int k = 0; k < bigSmall.Length; k++)
		{
			bigSmall[k].transform.Find("Image").gameObject.SetActive(false);
		}
		for (int m = 0; m < objItem.Length; m++)
		{
			objItem[m].SetActive(false);
		}
		betNums.transform.Find("TextNum").gameObject.SetActive(false);
		betNums.transform.Find("ImageBg").gameObject.SetActive(false);
		betNums.transform.Find("TextS").gameObject.SetActive(false);
		betNums.transform.Find("Texth").gameObject.SetActive(true);
		typeLast = -1;
		oELast = -1;
		bSLast = -1;
		curBetNum = string.Empty;
		curBtn = null;
		show_main_ui();
	}

	private void GenerateAction()
	{
		string text = "has the wrong type or amount";
		returnBtn.gameObject.SetActive(true);
		// Needs a bet type and a stake. Example: stake "5" with multiple 100 gives 500, which must
		// lie within [minCoin, maxCoin].
		if (typeLast == -1 || curBetNum == string.Empty)
		{
			UIGame40Root.GetInstance().ShowTipsLay(text);
			return;
		}
		if (int.Parse(curBetNum) * multiple < minCoin || int.Parse(curBetNum) * multiple > maxCoin)
		{
			UIGame40Root.GetInstance().ShowTipsLay(text);
			return;
		}
		ChangeBetCompent(true);
		// Cleared first because SetMyNumsBet only appends, so the list would otherwise grow with
		// each press.
		myNumsBet.Clear();
		SetMyNumsBetBay();
		for (int i = 0; i < myNumsBet.Count; i++)
		{
			Debug.Log("当前数字为: " + myNumsBet[i]);
		}
		mainPage.SetActive(false);
		itemPage.SetActive(true);
		// Setting openUp starts the per-frame row drawing in Update.
		openUp = true;
	}

	//区分中间大小按钮
	private void dzAction(int a)
	{
		// Toggles a range button: pressing the selected one clears bSLast to -1, and the other
		// button is always turned off. KeyBoardAction(null) then puts the keyboard back in number
		// mode.
		for (int i = 0; i < 2; i++)
		{
			if (a == i)
			{
				if (bSLast == a)
				{
					bSLast = -1;
					bigSmall[a].transform.Find("Image").gameObject.SetActive(false);
				}
				else
				{
					bSLast = a;
					bigSmall[a].transform.Find("Image").gameObject.SetActive(true);
				}
			}
			else
			{
				bigSmall[i].transform.Find("Image").gameObject.SetActive(false);
			}
		}
		KeyBoardAction(null);
	}

	//初始化房间
	public override void init(int roomId)
	{
		// Only stores the room type. Bet limits and multiple come from the oneRoom overload.
		curRoomType = roomId;
	}

	//区分中间大小按钮
	private void dzAction1(int a)
	{
		// Same toggle as dzAction; this is the handler the range buttons are bound to.
		for (int i = 0; i < 2; i++)
		{
			if (a == i)
			{
				if (bSLast == a)
				{
					bSLast = -1;
					bigSmall[a].transform.Find("Image").gameObject.SetActive(false);
				}
				else
				{
					bSLast = a;
					bigSmall[a].transform.Find("Image").gameObject.SetActive(true);
				}
			}
			else
			{
				bigSmall[i].transform.Find("Image").gameObject.SetActive(false);
			}
		}
		KeyBoardAction(null);
	}

	//区分数字按钮点击
	public override void SetAllCoin(int a)
	{
		// -1 acts as backspace. A leading 0 is ignored, and length is capped at betCount. Example:
		// "" plus 0 stays "", "" plus 7 gives "7", and "7" plus 0 gives "70".
		if (a == -1)
		{
			if (curBetNum != string.Empty)
			{
				curBetNum = curBetNum.Substring(0, curBetNum.Length - 1);
			}
		}
		else if (curBetNum == string.Empty && a != 0)
		{
			curBetNum += a;
		}
		else if (curBetNum != string.Empty && curBetNum.Length < UIGame40Root.GetInstance().betCount)
		{
			curBetNum += a;
		}
		// The prompt flashes only while the stake is empty; otherwise the typed digits are shown.
		if (curBetNum != string.Empty)
		{
			base.StopCoroutine("LoopFlash");
			betNums.transform.Find("TextNum").GetComponent<Text>().text = curBetNum;
			betNums.transform.Find("TextS").gameObject.SetActive(false);
			betNums.transform.Find("TextNum").gameObject.SetActive(true);
		}
		else
		{
			betNums.transform.Find("TextNum").gameObject.SetActive(false);
			base.StartCoroutine("LoopFlash");
		}
	}

	//显示投注界面数字
	private void ShowMoney()
	{
		// Works out which 80-pixel rows are visible. Example: y = 400 gives num = 5 and num2 = 13,
		// so rows 5 to 12. A negative y is treated as 0.
		float y = mContent.transform.localPosition.y;
		int num = (int)((y >= 0f) ? y : 0f) / 80;
		int num2 = num + 8;
		// Hides a pooled row whose item id lies outside the window, freeing it for LowerPart.
		for (int i = 0; i < 8; i++)
		{
			int curItemId = objItem[i].GetComponent<Game4Item>().curItemId;
			if (curItemId < num || curItemId >= num2)
			{
				objItem[i].gameObject.SetActive(false);
				break;
			}
		}
		Game4Item item = null;
		// Passes each visible index to LowerPart, which skips indexes already on screen.
		for (int j = ((num >= 0) ? num : 0); j < myNumsBet.Count && j < num2; j++)
		{
			string text = myNumsBet[j];
			LowerPart(item, j, text, 540);
		}
		// Height is count*80 with a minimum of 438. Five numbers give 400, which rounds up to 438;
		// 100 numbers give 8160.
		mContent.GetComponent<RectTransform>().sizeDelta = new Vector2(300f, (myNumsBet.Count * 80 < 438) ? 438 : (myNumsBet.Count * 80 + 160));
		allMoney.transform.SetParent(mContent.transform);
		allMoney.SetActive(true);
		// Puts the totals panel 60 pixels below the last 80-pixel row.
		allMoney.transform.localPosition = new Vector2(529f, -myNumsBet.Count * 80 - 60);
		// Gross total = stake × multiple × count. Example: stake 5, multiple 100 and 50 numbers
		// give 25000.
		allMoney.transform.Find("TextBet").GetComponent<Text>().text = MoneyFormat.Format(long.Parse(curBetNum) * multiple * myNumsBet.Count);
		// disc_2d is in ten-thousandths, so 500 means 5%. The discount per number is truncated to
		// a long, then multiplied by the count: 500 × 0.05 = 25, and 25 × 50 = 1250.
		allMoney.transform.Find("TextDis").GetComponent<Text>().text = MoneyFormat.Format((long)(long.Parse(curBetNum) * multiple * (curRoomList.disc.disc_2d / 10000f)) * myNumsBet.Count);
		// Net total, truncated once after multiplying by the count. With the same example, 25000 ×
		// 0.95 = 23750.
		allMoney.transform.Find("TextSub").GetComponent<Text>().text = MoneyFormat.Format((long)(int.Parse(curBetNum) * multiple * (1f - curRoomList.disc.disc_2d / 10000f) * myNumsBet.Count));
	}

	public override void SetButtonSelect(bool gi)
	{
	}

	/// <summary>
	/// Chooses 0–99, 0–49 or 50–99 from bSLast, and passes each number through the odd/even filter.
	/// Example: bSLast 1 with oELast 1 yields 50, 52, … 98, which is 25 numbers. Any other bSLast
	/// adds nothing.
	/// </summary>
	private void SetMyNumsBetBay()
	{
		switch (bSLast)
		{
		case -1:
			for (int i = 0; i <= 99; i++)
			{
				SetMyNumsBet(i);
			}
			break;
		case 0:
			for (int j = 0; j <= 49; j++)
			{
				SetMyNumsBet(j);
			}
			break;
		case 1:
			for (int k = 50; k <= 99; k++)
			{
				SetMyNumsBet(k);
			}
			break;
		}
	}

	//返回按钮
	private void Return()
	{
		// Same steps as show_main_ui: back to the main page, with the rows and combined-bet
		// buttons hidden.
		mainPage.SetActive(true);
		itemPage.SetActive(false);
		openUp = false;
		for (int i = 0; i < objItem.Length; i++)
		{
			objItem[i].SetActive(false);
		}
		ChangeBetCompent(false);
		if (returnBtn != null)
		{
			returnBtn.gameObject.SetActive(false);
		}
	}

	private void dsAction(int a)
	{
		// Uses the same odd/even filter as SetMyNumsBet to append one number.
		string text = string.Empty;
		text = a.ToString();
		switch (oELast)
		{
		case -1:
			myNumsBet.Add(text);
			break;
		case 0:
			if (a % 2 != 0)
			{
				myNumsBet.Add(text);
			}
			break;
		case 1:
			if (a % 2 == 0)
			{
				myNumsBet.Add(text);
			}
			break;
		default:
			break;
		}
	}
	public override void btnMask()
	{
	}

	private void ChangeBetCompent(bool visSiable)
	{
		// Null checks are needed because these fields stay null until OnEnable or GetBtnCompent
		// fills them.
		if (btnConbet != null)
		{
			btnConbet.gameObject.SetActive(visSiable);
		}
		if (btnConbetS != null)
		{
			btnConbetS.gameObject.SetActive(visSiable);
		}
	}

	private void BetNumsAction1()
	{
		// Marks the keyboard target as the stake. It then passes betNums' own transform, so the
		// bet-mode branch of KeyBoardAction runs if that object is named ButtonBet.
		UIGame40Root.GetInstance().btnData = UIGame40Root.BtnMode.bet;
		KeyBoardAction(betNums.transform);
		if (curBetNum != string.Empty)
		{
			betNums.transform.Find("TextS").gameObject.SetActive(false);
			betNums.transform.Find("TextNum").gameObject.SetActive(true);
		}
		else
		{
			base.StartCoroutine("LoopFlash");
			betNums.transform.Find("TextNum").gameObject.SetActive(false);
		}
	}

	//re-playing
	public override void ClearBet()
	{
		// Resets the page for a new bet: clears every highlight, the three filters and the stake,
		// and returns to the main page.
		for (int i = 0; i < toogleType.Length; i++)
		{
			toogleType[i].transform.Find("Image").gameObject.SetActive(false);
			toogleType[i].transform.Find("Checkmark").gameObject.SetActive(false);
		}
		for (int j = 0; j < oddEvent.Length; j++)
		{
			oddEvent[j].transform.Find("Image").gameObject.SetActive(false);
		}
		for (int k = 0; k < bigSmall.Length; k++)
		{
			bigSmall[k].transform.Find("Image").gameObject.SetActive(false);
		}
		for (int m = 0; m < objItem.Length; m++)
		{
			objItem[m].SetActive(false);
		}
		betNums.transform.Find("TextNum").gameObject.SetActive(false);
		betNums.transform.Find("ImageBg").gameObject.SetActive(false);
		betNums.transform.Find("TextS").gameObject.SetActive(false);
		betNums.transform.Find("Texth").gameObject.SetActive(true);
		typeLast = -1;
		oELast = -1;
		bSLast = -1;
		curBetNum = string.Empty;
		curBtn = null;
		show_main_ui();
	}

	//删除
	private void deleteMoney(int a)
	{
		// Runs through each row's clearD event with the row index. It removes that number, then
		// hides every active row at or after the index, so the next frame redraws them with
		// shifted numbers.
		myNumsBet.RemoveAt(a);
		for (int i = 0; i < 10; i++)
		{
			if (objItem[i].gameObject.activeSelf && objItem[i].GetComponent<Game4Item>().curItemId >= a)
			{
				objItem[i].gameObject.SetActive(false);
			}
		}
	}

	private void GetBtnCompent()
	{
		// Wires the same handlers as OnEnable.
		btnConbet = UIGame40Root.GetInstance().ButtonConbet.gameObject;
		btnConbetS = UIGame40Root.GetInstance().ButtonConbetS.gameObject;
		for (int i = 0; i < toogleType.Length; i++)
		{
			// Each closure needs its own copy of the index. The for-loop variable is shared across
			// iterations, so without the copy every button would see the final value.
			int temp = i;
			toogleType[i].onClick.AddListener(delegate()
			{
				QuChuoPing(temp);
			});
		}
		for (int i = 0; i < oddEvent.Length; i++)
		{
			int temp = i;
			oddEvent[i].onClick.AddListener(delegate()
			{
				oeAction(temp);
			});
		}
		for (int i = 0; i < bigSmall.Length; i++)
		{
			int temp = i;
			bigSmall[i].onClick.AddListener(delegate()
			{
				dzAction1(temp);
			});
		}
		for (int i = 0; i < objItem.Length; i++)
		{
			objItem[i].GetComponent<Game4Item>().clearD += deleteMoney;
		}
		ChangeBetCompent(false);
		Generate.onClick.AddListener(GenerateAction);
		betNums.onClick.AddListener(BetNumsAction);
		// The "Screen" pref decides which of the two return buttons in UIGame40Root this page
		// uses.
		if (PlayerPrefs.GetInt("Screen") == 1)
		{
			returnBtn = UIGame40Root.GetInstance().btnReturnScend;
		}
		else
		{
			returnBtn = UIGame40Root.GetInstance().btnReturnScendS;
		}
		returnBtn.onClick.AddListener(show_main_ui);
		mainPage.SetActive(true);
		itemPage.SetActive(false);
	}

	private void QuChuoPing(int a)
	{
		// Toggles a bet-type button. Pressing the selected one clears typeLast, and the other two
		// are always turned off.
		for (int i = 0; i < 3; i++)
		{
			if (a == i)
			{
				if (typeLast == a)
				{
					typeLast = -1;
					toogleType[a].transform.Find("Image").gameObject.SetActive(false);
					toogleType[i].transform.Find("Checkmark").gameObject.SetActive(false);
				}
				else
				{
					typeLast = a;
					toogleType[a].transform.Find("Image").gameObject.SetActive(true);
					toogleType[i].transform.Find("Checkmark").gameObject.SetActive(true);
				}
			}
			else
			{
				toogleType[i].transform.Find("Image").gameObject.SetActive(false);
				toogleType[i].transform.Find("Checkmark").gameObject.SetActive(false);
			}
		}
		KeyBoardAction(null);
	}

	//区分单双按钮
	private void oeAction(int a)
	{
		// Toggles the odd/even filter. Pressing the selected one clears oELast to -1, which means
		// no filter.
		for (int i = 0; i < 2; i++)
		{
			if (a == i)
			{
				if (oELast == a)
				{
					oELast = -1;
					oddEvent[a].transform.Find("Image").gameObject.SetActive(false);
				}
				else
				{
					oELast = a;
					oddEvent[a].transform.Find("Image").gameObject.SetActive(true);
				}
			}
			else
			{
				oddEvent[i].transform.Find("Image").gameObject.SetActive(false);
			}
		}
		KeyBoardAction(null);
	}

	private void LowerPart(Game4Item betItem, int i, string bnB, int toR)
	{
		bool flag = false;
		// The incoming betItem is overwritten, so callers' argument has no effect. Numbers below
		// 10 are padded to two digits.
		betItem = null;
		if (int.Parse(bnB) < 10)
		{
			bnB = "0" + bnB;
		}
		// If a row already shows index i, nothing is done; this keeps per-frame redraws from
		// duplicating rows.
		for (int j = 0; j < objItem.Length; j++)
		{
			if (objItem[j].gameObject.activeSelf && objItem[j].GetComponent<Game4Item>().curItemId == i)
			{
				flag = true;
				break;
			}
		}
		if (!flag)
		{
			for (int k = 0; k < objItem.Length; k++)
			{
				if (!objItem[k].gameObject.activeSelf)
				{
					betItem = objItem[k].GetComponent<Game4Item>();
					break;
				}
			}
			// If every pooled row is active, betItem stays null and this index is not drawn this
			// frame.
			if (betItem != null && bnB != string.Empty && bnB != null)
			{
				betItem.gameObject.SetActive(true);
				float y = 0f;
				// Row y depends on the layout. For i = 3, "Screen" 1 gives -280 and the other
				// layout gives -571.
				if (PlayerPrefs.GetInt("Screen") == 1)
				{
					y = i * -80 - 40;
				}
				else
				{
					y = i * -163 - 82;
				}
				betItem.GetComponent<Game4Item>().disPlayGameMessage(i, curBetNum, bnB, typeLast, curRoomList);
				betItem.GetComponent<RectTransform>().anchoredPosition = new Vector2(toR, y);
			}
		}
    }

	//按键
	private void KeyBoardAction(UnityEngine.Transform btn)
	{
		// Always stops the prompt flash and refreshes the payment display. Only a transform named
		// "ButtonBet" puts the keyboard in bet mode; null or any other button returns it to number
		// mode, and the placeholder reappears if the stake is empty.
		base.StopCoroutine("LoopFlash");
		betNums.transform.Find("TextS").gameObject.SetActive(false);
		UIGame40Root.GetInstance().UpdateNowPay();
		if (btn != null && btn.name == "ButtonBet")
		{
			UIGame40Root.GetInstance().SwitchToBetMode();
			btn.Find("ImageBg").gameObject.SetActive(true);
			btn.Find("Texth").gameObject.SetActive(false);
		}
		else
		{
			UIGame40Root.GetInstance().SwitchToNumberMode();
			betNums.transform.Find("ImageBg").gameObject.SetActive(false);
			if (curBetNum == string.Empty)
			{
				betNums.transform.Find("Texth").gameObject.SetActive(true);
			}
		}
	}

	//闪烁协程
	private IEnumerator LoopFlash()
	{
		// One flash cycle: TextS is shown for 0.7 s and hidden for 0.7 s, then a new run is
		// started by name. That lets StopCoroutine("LoopFlash") end the loop.
		betNums.transform.Find("TextS").gameObject.SetActive(true);
		yield return new WaitForSeconds(0.7f);
		betNums.transform.Find("TextS").gameObject.SetActive(false);
		yield return new WaitForSeconds(0.7f);
		base.StartCoroutine("LoopFlash");
	}

	private IEnumerator LoopFlash1()
	{
		return LoopFlash();
	}

	//安装特定的数字
	private void SetMyNumsBet(int a)
	{
		// oELast 0 keeps odd numbers, 1 keeps even numbers, -1 keeps all, and any other value
		// drops the number.
		string text = string.Empty;
		text = a.ToString();
		switch (oELast)
		{
		case -1:
			myNumsBet.Add(text);
			break;
		case 0:
			if (a % 2 != 0)
			{
				myNumsBet.Add(text);
			}
			break;
		case 1:
			if (a % 2 == 0)
			{
				myNumsBet.Add(text);
			}
			break;
		default:
			break;
		}
	}

	public virtual void befc(int curRoomType)
	{
	}
	private void SendBet()
	{
		// Builds one oneBet per generated number, each with the full stake times multiple.
		MonoSingleton<SoundManager>.GetInstance().PlayEffect(MonoSingleton<LocManager>.GetInstance().GetSoundName(SoundType.UI_BUTTONCLICK));
		CS_SUBS_SEND_BET order= new CS_SUBS_SEND_BET();
		onebtes.Clear();
		for (int i = 0; i < myNumsBet.Count; i++)
		{
			LotteryProto.oneBet item = new LotteryProto.oneBet();
			item.countryType = UIGame40Root.GetInstance().curCountryId;
			item.roomType = UIGame40Root.GetInstance().speace4D;
			// Maps typeLast 0 to 3, 1 to 4 and anything else to 5. 20 is added when speace4D is 2;
			// for example typeLast 1 in that room sends 24.
			int num = (typeLast == 0) ? 3 : ((typeLast != 1) ? 5 : 4);
			item.betType = ((UIGame40Root.GetInstance().speace4D == 2) ? (num + 20) : num);
			// Pads one-digit numbers so every bet number is two characters.
			item.betNumber = ((int.Parse(myNumsBet[i]) >= 10) ? myNumsBet[i] : ("0" + myNumsBet[i]));
			item.betJetton = long.Parse(curBetNum) * multiple;
			onebtes.Add(item);
		}
		order.betLists = onebtes.ToArray();
		string sendData = JsonUtility.ToJson(order);
		// Opens the wait page before sending the JSON order as game message "40".
		UIManager.OpenPage(UIManager.WaitTipsPage, false);
		UIManager.SendGameMessage(enMSGID.CMD_GAME_MESSAGE, "40", 1, sendData);
	}

	private void ClickBetCallBack(MessageBoxResult type)
	{
		// Always closes the message box; bets are sent only when OK was chosen.
		UIManager.ClosePage(UIManager.GetMessageBoxPagePath());
		if (type == MessageBoxResult.OK)
		{
			Debug.Log("向服务器发送 赌注信息");
			SendBet();
		}
	}

	public override void showAllBetNum(int index)
	{
	}

	private void show_main_ui()
	{
		// Shows the main page and ends item-page drawing by clearing openUp. It hides pooled rows,
		// the combined-bet buttons and the return button, which is only null-checked because it is
		// assigned in OnEnable.
		mainPage.SetActive(true);
		itemPage.SetActive(false);
		openUp = false;
		for (int i = 0; i < objItem.Length; i++)
		{
			objItem[i].SetActive(false);
		}
		ChangeBetCompent(false);
		if (returnBtn != null)
		{
			returnBtn.gameObject.SetActive(false);
		}
	}

	private void SendBet1()
	{
		// Same request-building as SendBet.
		MonoSingleton<SoundManager>.GetInstance().PlayEffect(MonoSingleton<LocManager>.GetInstance().GetSoundName(SoundType.UI_BUTTONCLICK));
		CS_SUBS_SEND_BET order= new CS_SUBS_SEND_BET();
		onebtes.Clear();
		for (int i = 0; i < myNumsBet.Count; i++)
		{
			LotteryProto.oneBet item = new LotteryProto.oneBet();
			item.countryType = UIGame40Root.GetInstance().curCountryId;
			item.roomType = UIGame40Root.GetInstance().speace4D;
			int num = (typeLast == 0) ? 3 : ((typeLast != 1) ? 5 : 4);
			item.betType = ((UIGame40Root.GetInstance().speace4D == 2) ? (num + 20) : num);
			item.betNumber = ((int.Parse(myNumsBet[i]) >= 10) ? myNumsBet[i] : ("0" + myNumsBet[i]));
			item.betJetton = long.Parse(curBetNum) * multiple;
			onebtes.Add(item);
		}
		order.betLists = onebtes.ToArray();
		string sendData = JsonUtility.ToJson(order);
		UIManager.OpenPage(UIManager.WaitTipsPage, false);
		UIManager.SendGameMessage(enMSGID.CMD_GAME_MESSAGE, "40", 1, sendData);
	}

	private void SignUp()
	{
		// Same layout choice as Update: ShowMoney for "Screen" 1, markNumberS otherwise, and only
		// while openUp.
		if (PlayerPrefs.GetInt("Screen") == 1)
		{
			if (openUp)
			{
				ShowMoney();
			}
		}
		else if (openUp)
		{
			markNumberS();
		}
	}

	//投注界面显示
	private void markNumberT()
	{
		// Same windowing as markNumberS for 163-pixel rows, nine at a time. Example: y = 500 gives
		// rows 3 to 11.
		float y = mContent.transform.localPosition.y;
		int num = (int)((y >= 0f) ? y : 0f) / 163;
		int num2 = num + 9;
		for (int i = 0; i < 9; i++)
		{
			int curItemId = objItem[i].GetComponent<Game4Item>().curItemId;
			if (curItemId < num || curItemId >= num2)
			{
				objItem[i].gameObject.SetActive(false);
				break;
			}
		}
		Game4Item item = null;
		for (int j = ((num >= 0) ? num : 0); j < myNumsBet.Count && j < num2; j++)
		{
			string text = myNumsBet[j];
			LowerPart(item, j, text, 570);
		}
		// Height is count × 163 + 230, with a minimum of 438.
		mContent.GetComponent<RectTransform>().sizeDelta = new Vector2(1100f, (myNumsBet.Count * 163 < 438) ? 438 : (myNumsBet.Count * 163 + 230));
		allMoney.transform.SetParent(mContent.transform);
		allMoney.SetActive(true);
		allMoney.transform.localPosition = new Vector2(571.5f, -myNumsBet.Count * 163 - 80);
		allMoney.transform.Find("TextBet").GetComponent<Text>().text = MoneyFormat.Format(long.Parse(curBetNum) * multiple * myNumsBet.Count);
		allMoney.transform.Find("TextDis").GetComponent<Text>().text = MoneyFormat.Format((long)(long.Parse(curBetNum) * multiple * (curRoomList.disc.disc_2d / 10000f)) * myNumsBet.Count);
		allMoney.transform.Find("TextSub").GetComponent<Text>().text = MoneyFormat.Format((long)(int.Parse(curBetNum) * multiple * (1f - curRoomList.disc.disc_2d / 10000f) * myNumsBet.Count));
	}

	//投注界面显示隐藏
	private void ShowBetCompGC(bool a)
	{
		// Same visibility switch as ChangeBetCompent.
		if (btnConbet != null)
		{
			btnConbet.gameObject.SetActive(a);
		}
		if (btnConbetS != null)
		{
			btnConbetS.gameObject.SetActive(a);
		}
	}

	//投注界面显示
	private void markNumberS()
	{
		// Draws the item page for the layout where "Screen" is not 1. It works like ShowMoney, but
		// with 163-pixel rows, a window of nine, x = 570 and wider content.
		float y = mContent.transform.localPosition.y;
		int num = (int)((y >= 0f) ? y : 0f) / 163;
		int num2 = num + 9;
		for (int i = 0; i < 9; i++)
		{
			int curItemId = objItem[i].GetComponent<Game4Item>().curItemId;
			if (curItemId < num || curItemId >= num2)
			{
				objItem[i].gameObject.SetActive(false);
				break;
			}
		}
		Game4Item item = null;
		for (int j = ((num >= 0) ? num : 0); j < myNumsBet.Count && j < num2; j++)
		{
			string text = myNumsBet[j];
			LowerPart(item, j, text, 570);
		}
		// Height is count × 163 + 230, with a minimum of 438; the totals panel then sits 80 pixels
		// below the last row.
		mContent.GetComponent<RectTransform>().sizeDelta = new Vector2(1100f, (myNumsBet.Count * 163 < 438) ? 438 : (myNumsBet.Count * 163 + 230));
		allMoney.transform.SetParent(mContent.transform);
		allMoney.SetActive(true);
		allMoney.transform.localPosition = new Vector2(571.5f, -myNumsBet.Count * 163 - 80);
		allMoney.transform.Find("TextBet").GetComponent<Text>().text = MoneyFormat.Format(long.Parse(curBetNum) * multiple * myNumsBet.Count);
		allMoney.transform.Find("TextDis").GetComponent<Text>().text = MoneyFormat.Format((long)(long.Parse(curBetNum) * multiple * (curRoomList.disc.disc_2d / 10000f)) * myNumsBet.Count);
		allMoney.transform.Find("TextSub").GetComponent<Text>().text = MoneyFormat.Format((long)(int.Parse(curBetNum) * multiple * (1f - curRoomList.disc.disc_2d / 10000f) * myNumsBet.Count));
	}

	//解绑按钮
	private void UnbindButtons()
	{
		// Undoes the wiring from GetBtnCompent and OnEnable.
		for (int i = 0; i < toogleType.Length; i++)
		{
			toogleType[i].onClick.RemoveAllListeners();
		}
		for (int j = 0; j < oddEvent.Length; j++)
		{
			oddEvent[j].onClick.RemoveAllListeners();
		}
		for (int k = 0; k < bigSmall.Length; k++)
		{
			bigSmall[k].onClick.RemoveAllListeners();
		}
		for (int l = 0; l < objItem.Length; l++)
		{
			objItem[l].GetComponent<Game4Item>().clearD -= deleteMoney;
		}
		ChangeBetCompent(true);
		Generate.onClick.RemoveListener(GenerateAction);
		betNums.onClick.RemoveListener(BetNumsAction);
		returnBtn.onClick.RemoveListener(show_main_ui);
	}

	//失效按钮
	private void OnDisable()
	{
		// RemoveAllListeners is used for the index buttons because their lambdas were never kept
		// and cannot be removed by reference. The named handlers are removed one by one, and the
		// shared combined-bet buttons are set visible again.
		for (int i = 0; i < toogleType.Length; i++)
		{
			toogleType[i].onClick.RemoveAllListeners();
		}
		for (int j = 0; j < oddEvent.Length; j++)
		{
			oddEvent[j].onClick.RemoveAllListeners();
		}
		for (int k = 0; k < bigSmall.Length; k++)
		{
			bigSmall[k].onClick.RemoveAllListeners();
		}
		for (int l = 0; l < objItem.Length; l++)
		{
			objItem[l].GetComponent<Game4Item>().clearD -= deleteMoney;
		}
		ChangeBetCompent(true);
		Generate.onClick.RemoveListener(GenerateAction);
		betNums.onClick.RemoveListener(BetNumsAction);
		returnBtn.onClick.RemoveListener(show_main_ui);
	}

	//区分单双按钮
	private void oeAction1(int a)
	{
		// Same toggle as oeAction.
		for (int i = 0; i < 2; i++)
		{
			if (a == i)
			{
				if (oELast == a)
				{
					oELast = -1;
					oddEvent[a].transform.Find("Image").gameObject.SetActive(false);
				}
				else
				{
					oELast = a;
					oddEvent[a].transform.Find("Image").gameObject.SetActive(true);
				}
			}
			else
			{
				oddEvent[i].transform.Find("Image").gameObject.SetActive(false);
			}
		}
		KeyBoardAction(null);
	}

	//清除数组信息
	private void deleteMoney1(int i)
	{
		// Same removal and row hiding as deleteMoney.
		myNumsBet.RemoveAt(i);
		for (int j = 0; j < 10; j++)
		{
			if (objItem[j].gameObject.activeSelf && objItem[j].GetComponent<Game4Item>().curItemId >= i)
			{
				objItem[j].gameObject.SetActive(false);
			}
		}
	}

	private void SetMyNumsBetB()
	{
		// Same range selection as SetMyNumsBetBay.
		switch (bSLast)
		{
		case -1:
			for (int i = 0; i <= 99; i++)
			{
				SetMyNumsBet(i);
			}
			break;
		case 0:
			for (int j = 0; j <= 49; j++)
			{
				SetMyNumsBet(j);
			}
			break;
		case 1:
			for (int k = 50; k <= 99; k++)
			{
				SetMyNumsBet(k);
			}
			break;
		}
	}

	private void ClickBetCallBack1(MessageBoxResult type)
	{
		// Same confirm handling as ClickBetCallBack; it also calls SendBet.
		UIManager.ClosePage(UIManager.GetMessageBoxPagePath());
		if (type == MessageBoxResult.OK)
		{
			Debug.Log("向服务器发送 赌注信息");
			SendBet();
		}
	}

	//update界面
	private void Update()
	{
		// Redraws the item page every frame while it is open, so scrolling and row deletions take
		// effect without further calls.
		if (PlayerPrefs.GetInt("Screen") == 1)
		{
			if (openUp)
			{
				ShowMoney();
			}
		}
		else if (openUp)
		{
			markNumberS();
		}
	}

	public virtual void befj()
	{
	}

	public override void showallBet(int index)
	{
	}

	private void InitView()
	{
	}

	//敲打数字框
	public virtual void befd(int number)
	{
		// Same digit entry as SetAllCoin: -1 backspaces, a leading 0 is refused, and length is
		// capped at betCount.
		if (number == -1)
		{
			if (curBetNum != string.Empty)
			{
				curBetNum = curBetNum.Substring(0, curBetNum.Length - 1);
			}
		}
		else if (curBetNum == string.Empty && number != 0)
		{
			curBetNum += number;
		}
		else if (curBetNum != string.Empty && curBetNum.Length < UIGame40Root.GetInstance().betCount)
		{
			curBetNum += number;
		}
		if (curBetNum != string.Empty)
		{
			base.StopCoroutine("LoopFlash");
			betNums.transform.Find("TextNum").GetComponent<Text>().text = curBetNum;
			betNums.transform.Find("TextS").gameObject.SetActive(false);
			betNums.transform.Find("TextNum").gameObject.SetActive(true);
		}
		else
		{
			betNums.transform.Find("TextNum").gameObject.SetActive(false);
			base.StartCoroutine("LoopFlash");
		}
	}

	public virtual void befg(int index)
	{
	}

	private void typeAction1(int a)
	{
		// Same toggle as QuChuoPing.
		for (int i = 0; i < 3; i++)
		{
			if (a == i)
			{
				if (typeLast == a)
				{
					typeLast = -1;
					toogleType[a].transform.Find("Image").gameObject.SetActive(false);
					toogleType[i].transform.Find("Checkmark").gameObject.SetActive(false);
				}
				else
				{
					typeLast = a;
					toogleType[a].transform.Find("Image").gameObject.SetActive(true);
					toogleType[i].transform.Find("Checkmark").gameObject.SetActive(true);
				}
			}
			else
			{
				toogleType[i].transform.Find("Image").gameObject.SetActive(false);
				toogleType[i].transform.Find("Checkmark").gameObject.SetActive(false);
			}
		}
		KeyBoardAction(null);
	}

	//赔报数据
	public virtual void befl(LotteryProto.oneRoom curRoomList)
	{
		// Same room setup as init(oneRoom).
		this.curRoomList = curRoomList;
		txtMultiple.text = "(" + curRoomList.multiple + ")";
		minCoin = curRoomList.minBet;
		maxCoin = curRoomList.maxBet;
		multiple = curRoomList.multiple;
	}

	public override void init(LotteryProto.oneRoom roomData)
	{
		// Stores the room used for the discount and shows the multiple in brackets. Until this
		// runs, multiple, minCoin and maxCoin stay 0.
		curRoomList = roomData;
		txtMultiple.text = "(" + roomData.multiple + ")";
		minCoin = roomData.minBet;
		maxCoin = roomData.maxBet;
		multiple = roomData.multiple;
	}
	public virtual void befh()
	{
	}
	public virtual void befi()
	{
		// Same confirmation box as Submit4D.
		GameObject msgObj = UIManager.OpenPage(UIManager.GetMessageBoxPagePath(), false);
		Debug.Log("没有不合法的 押注");
		if (msgObj != null)
		{
			UIMessageBoxPage uiMessageBoxPage21 = msgObj.GetComponent<UIMessageBoxPage>();
			if (uiMessageBoxPage21 != null)
			{
				uiMessageBoxPage21.Init(MessageBoxType.enMessageBoxType_OK_CACNEL, "Confirm", UIGame40Root.GetInstance().sendText, ClickBetCallBack);
			}
		}
	}
	public override void Submit4D()
	{
		// Opens an OK/Cancel box with UIGame40Root's send text. The bets are sent later, from
		// ClickBetCallBack, and only if OK is chosen.
		GameObject msgObj = UIManager.OpenPage(UIManager.GetMessageBoxPagePath(), false);
		Debug.Log("没有不合法的 押注");
		if (msgObj != null)
		{
			UIMessageBoxPage uiMessageBoxPage21 = msgObj.GetComponent<UIMessageBoxPage>();
			if (uiMessageBoxPage21 != null)
			{
				uiMessageBoxPage21.Init(MessageBoxType.enMessageBoxType_OK_CACNEL, "Confirm", UIGame40Root.GetInstance().sendText, ClickBetCallBack);
			}
		}
	}
	public override void SelectWhichItem(int index)
	{
	}
	public virtual void beff(bool gi)
	{
	}
	public virtual void befe(int index)
	{
	}
	public virtual void befb(int roomId)
	{
		// Stores only the room type, as init(int) does.
		curRoomType = roomId;
	}

	//投注界面的数字键盘按钮
	private void KeyBoardAction1(UnityEngine.Transform btn)
	{
		// Same mode switch as KeyBoardAction.
		base.StopCoroutine("LoopFlash");
		betNums.transform.Find("TextS").gameObject.SetActive(false);
		UIGame40Root.GetInstance().UpdateNowPay();
		if (btn != null && btn.name == "ButtonBet")
		{
			UIGame40Root.GetInstance().SwitchToBetMode();
			btn.Find("ImageBg").gameObject.SetActive(true);
			btn.Find("Texth").gameObject.SetActive(false);
		}
		else
		{
			UIGame40Root.GetInstance().SwitchToNumberMode();
			betNums.transform.Find("ImageBg").gameObject.SetActive(false);
			if (curBetNum == string.Empty)
			{
				betNums.transform.Find("Texth").gameObject.SetActive(true);
			}
		}
	}

	private void GenerateAction1()
	{
		// Same validation and list generation as GenerateAction.
		string text = "has the wrong type or amount";
		returnBtn.gameObject.SetActive(true);
		if (typeLast == -1 || curBetNum == string.Empty)
		{
			UIGame40Root.GetInstance().ShowTipsLay(text);
			return;
		}
		if (int.Parse(curBetNum) * multiple < minCoin || int.Parse(curBetNum) * multiple > maxCoin)
		{
			UIGame40Root.GetInstance().ShowTipsLay(text);
			return;
		}
		ChangeBetCompent(true);
		myNumsBet.Clear();
		SetMyNumsBetBay();
		for (int i = 0; i < myNumsBet.Count; i++)
		{
			Debug.Log("当前数字为: " + myNumsBet[i]);
		}
		mainPage.SetActive(false);
		itemPage.SetActive(true);
		openUp = true;
	}

	//显示投注界面数字
	private void ShowMoney1()
	{
		// Same drawing as ShowMoney, for 80-pixel rows with a window of eight.
		float y = mContent.transform.localPosition.y;
		int num = (int)((y >= 0f) ? y : 0f) / 80;
		int num2 = num + 8;
		for (int i = 0; i < 8; i++)
		{
			int curItemId = objItem[i].GetComponent<Game4Item>().curItemId;
			if (curItemId < num || curItemId >= num2)
			{
				objItem[i].gameObject.SetActive(false);
				break;
			}
		}
		Game4Item item = null;
		for (int j = ((num >= 0) ? num : 0); j < myNumsBet.Count && j < num2; j++)
		{
			string text = myNumsBet[j];
			LowerPart(item, j, text, 540);
		}
		mContent.GetComponent<RectTransform>().sizeDelta = new Vector2(300f, (myNumsBet.Count * 80 < 438) ? 438 : (myNumsBet.Count * 80 + 160));
		allMoney.transform.SetParent(mContent.transform);
		allMoney.SetActive(true);
		allMoney.transform.localPosition = new Vector2(529f, -myNumsBet.Count * 80 - 60);
		allMoney.transform.Find("TextBet").GetComponent<Text>().text = MoneyFormat.Format(long.Parse(curBetNum) * multiple * myNumsBet.Count);
		allMoney.transform.Find("TextDis").GetComponent<Text>().text = MoneyFormat.Format((long)(long.Parse(curBetNum) * multiple * (curRoomList.disc.disc_2d / 10000f)) * myNumsBet.Count);
		allMoney.transform.Find("TextSub").GetComponent<Text>().text = MoneyFormat.Format((long)(int.Parse(curBetNum) * multiple * (1f - curRoomList.disc.disc_2d / 10000f) * myNumsBet.Count));
	}

	private void LowerPart1(Game4Item betItem, int i, string bnB, int toR)
	{
		// Same row placement as LowerPart.
		bool flag = false;
		betItem = null;
		if (int.Parse(bnB) < 10)
		{
			bnB = "0" + bnB;
		}
		for (int j = 0; j < objItem.Length; j++)
		{
			if (objItem[j].gameObject.activeSelf && objItem[j].GetComponent<Game4Item>().curItemId == i)
			{
				flag = true;
				break;
			}
		}
		if (!flag)
		{
			for (int k = 0; k < objItem.Length; k++)
			{
				if (!objItem[k].gameObject.activeSelf)
				{
					betItem = objItem[k].GetComponent<Game4Item>();
					break;
				}
			}
			if (betItem != null && bnB != string.Empty && bnB != null)
			{
				betItem.gameObject.SetActive(true);
				float y = 0f;
				if (PlayerPrefs.GetInt("Screen") == 1)
				{
					y = i * -80 - 40;
				}
				else
				{
					y = i * -163 - 82;
				}
				betItem.GetComponent<Game4Item>().disPlayGameMessage(i, curBetNum, bnB, typeLast, curRoomList);
				betItem.GetComponent<RectTransform>().anchoredPosition = new Vector2(toR, y);
			}
		}
	}

	private void BetNumsAction()
	{
		// Handler bound to the stake button. It also starts the flashing prompt when no stake has
		// been typed.
		UIGame40Root.GetInstance().btnData = UIGame40Root.BtnMode.bet;
		KeyBoardAction(betNums.transform);
		if (curBetNum != string.Empty)
		{
			betNums.transform.Find("TextS").gameObject.SetActive(false);
			betNums.transform.Find("TextNum").gameObject.SetActive(true);
		}
		else
		{
			base.StartCoroutine("LoopFlash");
			betNums.transform.Find("TextNum").gameObject.SetActive(false);
		}
	}

	private void OnEnable()
	{
		// Gets the shared buttons, binds every handler and picks the return button for the current
		// layout. The page always starts on the main view.
		btnConbet = UIGame40Root.GetInstance().ButtonConbet.gameObject;
		btnConbetS = UIGame40Root.GetInstance().ButtonConbetS.gameObject;
		for (int i = 0; i < toogleType.Length; i++)
		{
			int temp = i;
			toogleType[i].onClick.AddListener(delegate()
			{
				QuChuoPing(temp);
			});
		}
		for (int i = 0; i < oddEvent.Length; i++)
		{
			int temp = i;
			oddEvent[i].onClick.AddListener(delegate()
			{
				oeAction(temp);
			});
		}
		for (int i = 0; i < bigSmall.Length; i++)
		{
			int temp = i;
			bigSmall[i].onClick.AddListener(delegate()
			{
				dzAction1(temp);
			});
		}
		for (int i = 0; i < objItem.Length; i++)
		{
			// Subscribes to each row's delete event so removing a row updates myNumsBet; OnDisable
			// unsubscribes.
			objItem[i].GetComponent<Game4Item>().clearD += deleteMoney;
		}
		ChangeBetCompent(false);
		Generate.onClick.AddListener(GenerateAction);
		betNums.onClick.AddListener(BetNumsAction);
		if (PlayerPrefs.GetInt("Screen") == 1)
		{
			returnBtn = UIGame40Root.GetInstance().btnReturnScend;
		}
		else
		{
			returnBtn = UIGame40Root.GetInstance().btnReturnScendS;
		}
		returnBtn.onClick.AddListener(show_main_ui);
		mainPage.SetActive(true);
		itemPage.SetActive(false);
	}
}
