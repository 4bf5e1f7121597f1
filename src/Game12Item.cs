/*
 * Drives one row of a betting panel: the player picks one of two play types, types a stake digit
 * by digit, and sees the discount and subtotal for it. The type buttons set typeLast and, through
 * the item index, the numeric bet code in typeNum. Digit input builds the curBet string, and each
 * change feeds setDisAmount, which derives discN and subtoN from curBet, multiple and the discount
 * rate in curDisNum. Odds arrive per row through SetOdds(roomOdds[]), matched by the same
 * item-index-to-code mapping that setCurType uses. Selection and pay-button state are shared with
 * the UIGame40Root singleton, and getCurDis packages the result as a oneBet.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Game12Item : MonoBehaviour
{
	/// <summary>
	/// Callback invoked after every type-button click so an outside owner can recompute odds or
	/// discounts. It is called without a null check, so it must be assigned before the first click.
	/// </summary>
	public delegate void WriteOddsHandler();
	public WriteOddsHandler writeOdds;

	//类型选择按钮
	[SerializeField]
	private Button[] toogleType;
	//赔率显示
	[SerializeField]
	private Text[] txtOdds;
	//折扣
	[SerializeField]
	private Text txtDiscount;
	//小计输赢
	[SerializeField]
	private Text txtSubtotal;
	//点击下注的按钮
	[SerializeField]
	private Button payBet;
	//下注的物品ID
	[HideInInspector]
	public int curItemId;
	//当前点击的是哪级折扣下注
	private int curDisNum;
	/// <summary>
	/// Button whose prompt is flashing and which receives typed digits. Null means no input target,
	/// so InputItem changes curBet without touching any display.
	/// </summary>
	private GameObject curBtn;//当前选择的下注按钮
	/// <summary>
	/// Stake typed so far: digits only, never starting with 0, at most betCount characters long.
	/// Empty means no stake.
	/// </summary>
	private string curBet = string.Empty;//当前的下注数值
	/// <summary>
	/// Index of the selected type button: -1 for none, 0 or 1 otherwise.
	/// </summary>
	private int typeLast = -1;//当前下注是单还是双
	/// <summary>
	/// Bet code from 801 to 816 computed by setCurType, or 0 when no type is selected.
	/// </summary>
	private int typeNum = 0;//当前点击的是按钮类型

	//下注倍数
	private int multiple = 0;
	//赔率
	private float oddsN = 0;
	/// <summary>
	/// oddsN holds the rate for the odd code of this row's pair and oddsO the rate for the even
	/// code, both as the server value divided by 10000.
	/// </summary>
	private float oddsO = 0;
	//折扣数值
	private float discN = 0;
	//小计 = 下注金额-折扣数值
	private float subtoN = 0;


	/// <summary>
	/// Sets the stake multiplier; setInputValue does the same.
	/// </summary>
	public void SetOdds(int i)
    {
		this.multiple = i;
    }

	/// <summary>
	///关闭当前选择
	/// </summary>
	public void close()
    {
        // Nothing to undo when no button is selected.
        if (curBtn != null)
        {
			// Stopped before curBtn is touched and later set to null, since the flashing coroutine
			// reads curBtn and would fail once it is null.
			StopCoroutine("LoopFlash");
			curBtn.transform.Find("ImageBg").gameObject.SetActive(false);
			// With no stake typed, the placeholder text is put back in place of the flashing
			// prompt.
			if(curBet == string.Empty && curBtn.name == "ButtonBet")
            {
				//取消Say功能
				curBtn.transform.Find("TextS").gameObject.SetActive(false);
				//显示写号
				curBtn.transform.Find("Texth").gameObject.SetActive(true);
			}
            curBtn = null;
        }
    }

	void Start()
    {
		//初始化下注UI
		setDefaultUI();
	}

    /// <summary>
    /// 当物品选择
    /// </summary>
    /// <param name="obj">点击的物体</param>
    void onItemClick(Transform obj)
    {
		//当前为下注界面
		UIGame40Root.GetInstance().btnData = UIGame40Root.BtnMode.bet;
		// onPay runs first, so any earlier flash is stopped before a new one may start below.
		onPay(obj);
		//保存当前下注按钮
		curBtn = obj.gameObject;
		// curBtn is assigned before StartCoroutine because LoopFlash reads curBtn right away,
		// running up to its first yield inside the StartCoroutine call.
		if (curBet != string.Empty)
		{
			// A stake already exists, so it is shown instead of the prompt.
			obj.Find("TextS").gameObject.SetActive(false);
			obj.Find("TextNum").gameObject.SetActive(true);
		}
		else
		{
			// No stake yet, so the prompt flashes until a digit arrives.
			StartCoroutine("LoopFlash");
			obj.Find("TextNum").gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// 下注
	/// </summary>
	void onPay(Transform obj)
	{
		// Every click first stops the flash and clears the pay button's prompt. It then asks the
		// root to close its bottom buttons and call RecoverCoin for this row.
		StopCoroutine("LoopFlash");
		payBet.transform.Find("TextS").gameObject.SetActive(false);
		UIGame40Root.GetInstance().closeBottomBtn();
		UIGame40Root.GetInstance().RecoverCoin(curItemId);
		// Objects named ButtonBet get the selected highlight. Null (from a type click) or any
		// other object takes the else branch, which reopens the pay buttons and shows the
		// placeholder if no stake is typed.
		if (obj != null && obj.name == "ButtonBet")
		{
			//当选择号码时，判断其它下注状态
			UIGame40Root.GetInstance().closePayBtn();
			//显示选择状态
			obj.Find("ImageBg").gameObject.SetActive(true);
			obj.Find("Texth").gameObject.SetActive(false);
		}
		else
		{
			//当点击下注按钮，判断其它选择状态
			UIGame40Root.GetInstance().openPayBtn();
			//显示说
			payBet.transform.Find("ImageBg").gameObject.SetActive(false);
			if (curBet == string.Empty)
			{
				payBet.transform.Find("Texth").gameObject.SetActive(true);
			}
		}
	}

	void OnDisable()
    {
		// Removes every listener, including those added in OnEnable, so re-enabling does not
		// register each handler twice.
		for (int i = 0; i < toogleType.Length; i++) {
			toogleType[i].onClick.RemoveAllListeners ();
		}
		payBet.onClick.RemoveAllListeners ();
	}

    /// <summary>
    /// 获取折扣金额
    /// </summary>
    /// <returns></returns>
    public long getDiscounMoney()
    {
        // The cast truncates toward zero: 10.9 becomes 10.
        return (long)discN;
    }
    /// <summary>
    /// 默认折扣显示
    /// </summary>
    public void resetDisUI()
    {
		// Shows the placeholder children (Texth) instead of the real discount and subtotal texts.
		base.transform.Find("TextDis").GetComponent<Text>().enabled = false;
		base.transform.Find("TextSubtotal").GetComponent<Text>().enabled = false;
		base.transform.Find("TextDis/Texth").GetComponent<Text>().enabled = true;
		base.transform.Find("TextSubtotal/Texth").GetComponent<Text>().enabled = true;
		SetDisShow (false);
	}
	/// <summary>
	/// 设置当前有效折扣
	/// </summary>
	/// <param name="da"></param>
	public void setDisCurrent(LotteryProto.roomDisc da)
    {
		// setDisAmount reads disc_normal as a rate in ten-thousandths: 300 means 3%.
		curDisNum = da.disc_normal;
	}

	/// <summary>
	/// 设置折扣界面
	/// </summary>
	void SetDisShow(bool ishow, double val = 0)
    {
		// When the Screen preference is 1, this whole block is skipped and the type, odds and
		// discount labels keep their state.
		if (PlayerPrefs.GetInt("Screen") != 1)
		{
			txtDiscount.gameObject.SetActive(ishow);
			txtOdds[0].gameObject.SetActive(ishow);
			base.transform.Find("TextType").gameObject.SetActive(ishow);
			// Overwrites the money text that setDisAmount wrote just before: val 5 shows "5%".
			txtDiscount.text = val + "%";
			//计算赔率
			int k = UIGame40Root.GetInstance().getOdds(this.getCurType(), 10).odds;
			WriteAllCoinData.WriteToMulTiple(txtOdds[0], k);
			// Maps the code to a type label. 806 gives (806-801)%4 = 1, the Small text; 0, 801 and
			// any code below 801 give 0, the Big text.
			base.transform.Find("TextType").GetComponent<Text>().text = getTypeStr((typeNum - 801 <= 0 ? 0 : typeNum - 801) % 4);
		}
	}

	/// <summary>
	/// 设置折扣显示
	/// </summary>
	void SetDisView(bool ishow, double val = 0)
	{
		// Same steps as SetDisShow.
		if (PlayerPrefs.GetInt("Screen") != 1)
		{
			txtDiscount.gameObject.SetActive(ishow);
			txtOdds[0].gameObject.SetActive(ishow);
			base.transform.Find("TextType").gameObject.SetActive(ishow);
			txtDiscount.text = val + "%";
			//计算赔率
			int k = UIGame40Root.GetInstance().getOdds(getCurType(), 10).odds;
			WriteAllCoinData.WriteToMulTiple(txtOdds[0], k);
			base.transform.Find("TextType").GetComponent<Text>().text = getTypeStr((typeNum - 801 <= 0 ? 0 : typeNum - 801) % 4);
		}
	}

	/// <summary>
	/// 设置当前类型内容
	/// </summary>
	/// <returns></returns>
	public int setCurType()
    {
		// Codes come in pairs. curItemId % 4 picks the group, a curItemId below 4 picks the higher
		// pair of the group, and typeLast 0 picks the odd code of the pair. Example: item 5 gives
		// 5 % 4 = 1 and is not below 4, so typeLast 0 gives 805 and typeLast 1 gives 806; item 1
		// gives 807 or 808.
		Debug.Log("当前的itemid为: " + curItemId);
		switch (curItemId % 4)
		{
			case 0:
				if (curItemId < 4)
				{
					// Any typeLast other than 0, including -1, gives the even code.
					if (typeLast == 0)
					{
						typeNum = 803;
					}
					else
					{
						typeNum = 804;
					}
				}
				else if (typeLast == 0)
				{
					typeNum = 801;
				}
				else
				{
					typeNum = 802;
				}
				break;
			case 1:
				if (curItemId < 4)
				{
					if (typeLast == 0)
					{
						typeNum = 807;
					}
					else
					{
						typeNum = 808;
					}
				}
				else if (typeLast == 0)
				{
					typeNum = 805;
				}
				else
				{
					typeNum = 806;
				}
				break;
			case 2:
				if (curItemId < 4)
				{
					if (typeLast == 0)
					{
						typeNum = 811;
					}
					else
					{
						typeNum = 812;
					}
				}
				else if (typeLast == 0)
				{
					typeNum = 809;
				}
				else
				{
					typeNum = 810;
				}
				break;
			case 3:
				if (curItemId < 4)
				{
					if (typeLast == 0)
					{
						typeNum = 815;
					}
					else
					{
						typeNum = 816;
					}
				}
				else if (typeLast == 0)
				{
					typeNum = 813;
				}
				else
				{
					typeNum = 814;
				}
				break;
		}
		// A negative curItemId matches no case, because C# % keeps the sign, so typeNum stays
		// unchanged.
		return typeNum;
	}

	/// <summary>
	/// 关闭界面
	/// </summary>
	public void stopUI()
    {
		// stopUI does the same as close.
		if (curBtn != null)
		{
			StopCoroutine("LoopFlash");
			curBtn.transform.Find("ImageBg").gameObject.SetActive(false);
			if (curBet == string.Empty && curBtn.name == "ButtonBet")
			{
				//取消Say功能
				curBtn.transform.Find("TextS").gameObject.SetActive(false);
				//显示写号
				curBtn.transform.Find("Texth").gameObject.SetActive(true);
			}
			curBtn = null;
		}
	}

	/// <summary>
	/// 获取当前折扣值
	/// </summary>
	/// <returns></returns>
	public LotteryProto.oneBet getCurDis()
    {
		LotteryProto.oneBet oneBet = new LotteryProto.oneBet();
		oneBet.countryType = UIGame40Root.GetInstance().curCountryId;
		// Game ids of 4 and above are sent as the room type; lower ids send speace4D from the
		// root.
		if (UIGame40Root.GetInstance().curGameId >= 4)
		{
			oneBet.roomType = UIGame40Root.GetInstance().curGameId;
		}
		else
		{
			oneBet.roomType = UIGame40Root.GetInstance().speace4D;
		}
		oneBet.betType = getCurType();
		oneBet.betNumber = "0";
		// long.Parse needs a non-empty curBet, so call this only after a stake is typed. betJetton
		// is stake times multiple: "30" with multiple 10 gives 300.
		oneBet.betJetton = long.Parse(curBet) * multiple;
		oneBet.betType_2 = 0;
		return oneBet;

	}

	void setClickData()
    {
		for (int i = 0; i < toogleType.Length; i++) {
			// Each listener captures its own copy k. Capturing i would give every button the final
			// loop value, since a for loop shares one variable.
			int k = i;
			toogleType [k].onClick.AddListener(delegate {
				onMyClick (k);
			});
		}
		// Same registration as OnEnable; calling both adds each listener twice.
		payBet.onClick.AddListener(onPayBetClick);
	}

	/// <summary>
	/// 下注按钮状态
	/// </summary>
	void onPayItem(Transform obj)
	{
		// Same steps as onPay.
		StopCoroutine("LoopFlash");
		payBet.transform.Find("TextS").gameObject.SetActive(false);
		UIGame40Root.GetInstance().closeBottomBtn();
		UIGame40Root.GetInstance().RecoverCoin(curItemId);
		if (obj != null && obj.name == "ButtonBet")
		{
			UIGame40Root.GetInstance().closePayBtn();
			obj.Find("ImageBg").gameObject.SetActive(true);
			obj.Find("Texth").gameObject.SetActive(false);
		}
		else
		{
			UIGame40Root.GetInstance().openPayBtn();
			payBet.transform.Find("ImageBg").gameObject.SetActive(false);
			if (curBet == string.Empty)
			{
				payBet.transform.Find("Texth").gameObject.SetActive(true);
			}
		}
	}

	/// <summary>
	/// 选择下注按钮
	/// </summary>
	/// <param name="obj">点击的物体</param>
	void onSelectItem(Transform obj)
	{
		// Same steps as onItemClick.
		UIGame40Root.GetInstance().btnData = UIGame40Root.BtnMode.bet;
		onPay(obj);
		curBtn = obj.gameObject;
		if (curBet != string.Empty)
		{
			obj.Find("TextS").gameObject.SetActive(false);
			obj.Find("TextNum").gameObject.SetActive(true);
		}
		else
		{
			StartCoroutine("LoopFlash");
			obj.Find("TextNum").gameObject.SetActive(false);
		}
	}

	
	/// <summary>
	/// 设置折扣值
	/// </summary>
	/// <param name="da"></param>
	public void setDisOdds(LotteryProto.roomDisc da)
    {
		// Same as setDisCurrent.
		curDisNum = da.disc_normal;
	}

	/// <summary>
	/// 获取当前下注折扣值
	/// </summary>
	/// <returns></returns>
	public LotteryProto.oneBet getCurDisBet()
    {
		// Same result as getCurDis, with the same need for a non-empty curBet.
		LotteryProto.oneBet oneBet = new LotteryProto.oneBet();
		oneBet.countryType = UIGame40Root.GetInstance().curCountryId;
		if (UIGame40Root.GetInstance().curGameId >= 4)
		{
			oneBet.roomType = UIGame40Root.GetInstance().curGameId;
		}
		else
		{
			oneBet.roomType = UIGame40Root.GetInstance().speace4D;
		}
		oneBet.betType = getCurType();
		oneBet.betNumber = "0";
		oneBet.betJetton = long.Parse(curBet) * multiple;
		oneBet.betType_2 = 0;
		return oneBet;
	}

	/// <summary>
	/// 更新显示界面折扣值
	/// </summary>
	public void updateDisShow()
    {
		// An empty stake resets discount and subtotal to zero and hides them.
		if (curBet != string.Empty)
		{
			setDisAmount(curDisNum, int.Parse(curBet));
		}
		else
		{
			setDisAmount(0, 0);
		}
	}

	/// <summary>
	/// 获取下注折扣值
	/// </summary>
	/// <returns></returns>
	public long getDiscounMoneyBet()
    {
		// Same as getDiscounMoney.
		return (long)discN;
	}

	/// <summary>
	/// 获取输入框金额
	/// </summary>
	/// <returns></returns>
	public int getNowAmount()
    {
		// Gross stake before discount: "25" with multiple 4 gives 100.
		if (curBet == string.Empty)
		{
			return 0;
		}
		else
		{
			return int.Parse(curBet) * multiple;
		}
	}

	/// <summary>
	/// 获取下注金额
	/// </summary>
	/// <returns></returns>
	public int getBetAmount()
	{
		// Same result as getNowAmount.
		if (curBet == string.Empty)
		{
			return 0;
		}
		return int.Parse(curBet) * multiple;
	}

	/// <summary>
	/// 类型选择
	/// </summary>
	/// <param name="num"></param>
	void onTypeClick(int num)
	{
		// Only the first two type buttons take part. Clicking the selected one clears the
		// selection; clicking the other selects it and hides the rest.
		for (int i = 0; i < 2; i++)
		{
			if (num == i)
			{
				if (typeLast == num)
				{
					typeLast = -1;
					typeNum = 0;
					toogleType[num].transform.Find("Image").gameObject.SetActive(false);
				}
				else
				{
					typeLast = num;
					toogleType[num].transform.Find("Image").gameObject.SetActive(true);
					setCurType();
				}
			}
			else
			{
				toogleType[i].transform.Find("Image").gameObject.SetActive(false);
			}
		}
		// Passing null sends onPay to the branch that reopens the pay buttons.
		onPay(null);
		//计算折扣值
		writeOdds();
	}

	/// <summary>
	/// 设置当前选择标记
	/// </summary>
	public void setItemIndex(int i)
    {
		// The title is 1-based: item 0 shows "1.".
		curItemId = i;
		//设置多少
		base.transform.Find("TextTitle").GetComponent<Text>().text = (curItemId + 1) + ".";
	}

	/// <summary>
	/// Shows the prompt for 0.7 s, hides it for 0.7 s, then starts a new copy of itself by name.
	/// The cycle ends only through StopCoroutine("LoopFlash"), which stops every coroutine of this
	/// component started under that name.
	/// </summary>
	IEnumerator LoopFlash()
	{
		// Needs curBtn to stay non-null for as long as the loop runs.
		curBtn.transform.Find("TextS").gameObject.SetActive(true);
		yield return new WaitForSeconds(0.7f);
		curBtn.transform.Find("TextS").gameObject.SetActive(false);
		yield return new WaitForSeconds(0.7f);
		StartCoroutine("LoopFlash");
	}

	/// <summary>
	/// Removes the same listeners as OnDisable.
	/// </summary>
	void setClickEvent()
    {
		for (int i = 0; i < toogleType.Length; i++) {
			toogleType [i].onClick.RemoveAllListeners ();
		}
		payBet.onClick.RemoveAllListeners ();
	}

	/// <summary>
	/// 更新折扣显示
	/// </summary>
	/// <param name="odds">折扣百分比</param>
	/// <param name="betNum">下注数值</param>
	void setDisAmount(float odds,int betNum)
    {
		// Example: odds 500, betNum 20 and multiple 10 give nowAmount 200, rate 0.05, discN 10 and
		// subtoN 190.
		long nowAmount = betNum * multiple;
		//赔率100分之一
		discN = odds / 10000;
		subtoN = 0;
		// Even codes check oddsO and odd codes check oddsN; both start at 0 and pass. A negative
		// rate leaves discN at the bare rate and subtoN at 0.
		if (typeNum % 2 == 0)
		{
			//单
			if (oddsO >= 0)
			{
				discN = nowAmount * discN;
				subtoN = nowAmount - discN;
			}
		}
		else
		{
			//双
			if (oddsN >= 0)
			{
				discN = nowAmount * discN;
				subtoN = nowAmount - discN;
			}
		}
		//显示
		txtSubtotal.text = MoneyFormat.Format ((long)subtoN);
		txtDiscount.text = MoneyFormat.Format ((long)discN);

		// Real values are shown only when a type is selected and the stake is nonzero; otherwise
		// the placeholders return.
		if (typeLast == -1 || betNum == 0)
		{
			base.transform.Find("TextDis").GetComponent<Text>().enabled = false;
			base.transform.Find("TextSubtotal").GetComponent<Text>().enabled = false;
			base.transform.Find("TextDis/Texth").GetComponent<Text>().enabled = true;
			base.transform.Find("TextSubtotal/Texth").GetComponent<Text>().enabled = true;
			SetDisShow (false);
		}
		else
		{
			base.transform.Find("TextDis").GetComponent<Text>().enabled = true;
			base.transform.Find("TextSubtotal").GetComponent<Text>().enabled = true;
			base.transform.Find("TextDis/Texth").GetComponent<Text>().enabled = false;
			base.transform.Find("TextSubtotal/Texth").GetComponent<Text>().enabled = false;
			// odds / 100 turns the ten-thousandths rate into a percent: 500 becomes 5.
			SetDisShow (true, odds / 100);
		}
	}
	void Update()
	{
	}

	/// <summary>
	/// 根据编号获取对应玩法说明
	/// </summary>
	/// <param name="i"></param>
	/// <returns></returns>
	string getTypeStr(int i)
	{
		string str = string.Empty;
		// Indices 0 to 3 map to Big, Small, Odd and Even; any other index returns an empty string.
		switch (i)
		{
			case 0:
				str = MonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_GAMETYPE_Big);
				break;

			case 1:
				str = MonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_GAMETYPE_Small);
				break;
			case 2:
				str = MonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_GAMETYPE_ODD);
				break;
			case 3:
				str = MonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_GAMETYPE_Even);
				break;
		}
		return str;
	}

	/// <summary>
	/// 根据编号获取玩法名称
	/// </summary>
	/// <param name="i"></param>
	/// <returns></returns>
	string getTypeName(int i)
	{
		string str = string.Empty;
		// Same mapping as getTypeStr.
		switch (i)
		{
			case 0:
				str = MonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_GAMETYPE_Big);
				break;
			case 1:
				str = MonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_GAMETYPE_Small);
				break;
			case 2:
				str = MonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_GAMETYPE_ODD);
				break;
			case 3:
				str = MonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_GAMETYPE_Even);
				break;
		}
		return str;
	}
	/// <summary>
	/// 设置默认下注界面
	/// </summary>
	public void setDefaultUI()
	{
		// The reset step used by Start, cleanAll and closeAllAction.
		base.transform.Find("TextDis").GetComponent<Text>().enabled = false;
		base.transform.Find("TextSubtotal").GetComponent<Text>().enabled = false;
		base.transform.Find("TextDis/Texth").GetComponent<Text>().enabled = true;
		base.transform.Find("TextSubtotal/Texth").GetComponent<Text>().enabled = true;
		SetDisShow (false);
	}

	void initUI()
	{
		setDefaultUI();
	}

	/// <summary>
	/// Runs one show-and-hide cycle, then hands over to LoopFlash.
	/// </summary>
	IEnumerator startTimeS()
	{
		curBtn.transform.Find("TextS").gameObject.SetActive(true);
		yield return new WaitForSeconds(0.7f);
		curBtn.transform.Find("TextS").gameObject.SetActive(false);
		yield return new WaitForSeconds(0.7f);
		StartCoroutine("LoopFlash");
	}
	void OnEnable()
	{
		// Listeners added here are removed in OnDisable, so each enable adds one set that the next
		// disable clears.
		for (int i = 0; i < toogleType.Length; i++)
		{
			int k = i;
			toogleType[k].onClick.AddListener(delegate {
				onMyClick(k);
			});
		}
		payBet.onClick.AddListener(onPayBetClick);
	}

	//点击下注按钮
	void onPayBetClick()
	{
		// Treats the pay button as the clicked item; its highlight depends on whether it is named
		// ButtonBet.
		onItemClick(payBet.transform);
	}

	void onSelectPayBet()
	{
		onItemClick(payBet.transform);
	}

	//设置赔率
	public void SetOdds(LotteryProto.roomOdds[] odds)
	{
		// Uses the same group and pair mapping as setCurType. The odd code of the pair goes to
		// oddsN and txtOdds[0], the even code to oddsO and txtOdds[1]. Example: item 2 matches 811
		// and 812, and a value of 19500 becomes 1.95.
		switch (curItemId % 4)
		{
			case 0:
				if (curItemId < 4)
				{
					// If a code appears twice, the last match wins; if it is absent, the previous
					// rate and text stay.
					for (int i = 0; i < odds.Length; i++)
					{
						if (odds[i].betType == 803)
						{
							oddsN = odds[i].odds / 10000f;
							WriteAllCoinData.WriteToMulTiple(txtOdds[0], odds[i].odds);
						}
						else if (odds[i].betType == 804)
						{
							oddsO = odds[i].odds / 10000f;
							WriteAllCoinData.WriteToMulTiple(txtOdds[1], odds[i].odds);
						}
					}
				}
				else
				{
					for (int i = 0; i < odds.Length; i++)
					{
						if (odds[i].betType == 801)
						{
							oddsN = odds[i].odds / 10000f;
							WriteAllCoinData.WriteToMulTiple(txtOdds[0], odds[i].odds);
						}
						else if (odds[i].betType == 802)
						{
							oddsO = odds[i].odds / 10000f;
							WriteAllCoinData.WriteToMulTiple(txtOdds[1], odds[i].odds);
						}
					}
				}
				break;
			case 1:
				if (curItemId < 4)
				{
					for (int i = 0; i < odds.Length; i++)
					{
						if (odds[i].betType == 807)
						{
							WriteAllCoinData.WriteToMulTiple(txtOdds[0], odds[i].odds);
							oddsN = odds[i].odds / 10000f;
						}
						else if (odds[i].betType == 808)
						{
							WriteAllCoinData.WriteToMulTiple(txtOdds[1], odds[i].odds);
							oddsO = odds[i].odds / 10000f;
						}
					}
				}
				else
				{
					for (int i = 0; i < odds.Length; i++)
					{
						if (odds[i].betType == 805)
						{
							WriteAllCoinData.WriteToMulTiple(txtOdds[0], odds[i].odds);
							oddsN = odds[i].odds / 10000f;
						}
						else if (odds[i].betType == 806)
						{
							WriteAllCoinData.WriteToMulTiple(txtOdds[1], odds[i].odds);
							oddsO = odds[i].odds / 10000f;
						}
					}
				}
				break;
			case 2:
				if (curItemId < 4)
				{
					for (int i = 0; i < odds.Length; i++)
					{
						if (odds[i].betType == 811)
						{
							WriteAllCoinData.WriteToMulTiple(txtOdds[0], odds[i].odds);
							oddsN = odds[i].odds / 10000f;
						}
						else if (odds[i].betType == 812)
						{
							WriteAllCoinData.WriteToMulTiple(txtOdds[1], odds[i].odds);
							oddsO = odds[i].odds / 10000f;
						}
					}
				}
				else
				{
					for (int i = 0; i < odds.Length; i++)
					{
						if (odds[i].betType == 809)
						{
							WriteAllCoinData.WriteToMulTiple(txtOdds[0], odds[i].odds);
							oddsN = odds[i].odds / 10000f;
						}
						else if (odds[i].betType == 810)
						{
							WriteAllCoinData.WriteToMulTiple(txtOdds[1], odds[i].odds);
							oddsO = odds[i].odds / 10000f;
						}
					}
				}
				break;
			case 3:
				if (curItemId < 4)
				{
					for (int i = 0; i < odds.Length; i++)
					{
						if (odds[i].betType == 815)
						{
							WriteAllCoinData.WriteToMulTiple(txtOdds[0], odds[i].odds);
							oddsN = odds[i].odds / 10000f;
						}
						else if (odds[i].betType == 816)
						{
							WriteAllCoinData.WriteToMulTiple(txtOdds[1], odds[i].odds);
							oddsO = odds[i].odds / 10000f;
						}
					}
				}
				else
				{
					for (int i = 0; i < odds.Length; i++)
					{
						if (odds[i].betType == 813)
						{
							WriteAllCoinData.WriteToMulTiple(txtOdds[0], odds[i].odds);
							oddsN = odds[i].odds / 10000f;
						}
						else if (odds[i].betType == 814)
						{
							WriteAllCoinData.WriteToMulTiple(txtOdds[1], odds[i].odds);
							oddsO = odds[i].odds / 10000f;
						}
					}
				}
				break;
		}
		// In the Screen 1 layout the odds texts shrink to 25; resetUI sets them back to 68 and
		// shows "-".
		if (PlayerPrefs.GetInt("Screen") == 1)
		{
			txtOdds[0].fontSize = 25;
			txtOdds[1].fontSize = 25;
		}
	}

	//设置赔率数据
	public void setOddsData(LotteryProto.roomOdds[] odds)
	{
		SetOdds(odds);
	}

	//获取玩法类型
	public int getCurType()
	{
		// Returns 0 when no type is selected.
		return typeNum;
	}

	//获取下注类型
	public int getBetType()
	{
		return typeNum;
	}
	//玩法类型
	void onMyClick(int num)
	{
		// Same toggle logic as onTypeClick; this is the handler the buttons are wired to.
		for (int i = 0; i < 2; i++)
		{
			if (num == i)
			{
				if (typeLast == num)
				{
					typeLast = -1;
					typeNum = 0;
					toogleType[num].transform.Find("Image").gameObject.SetActive(false);
				}
				else
				{
					typeLast = num;
					toogleType[num].transform.Find("Image").gameObject.SetActive(true);
					setCurType();
				}
			}
			else
			{
				toogleType[i].transform.Find("Image").gameObject.SetActive(false);
			}
		}
		// Resets the pay-button state before the writeOdds callback runs.
		onPay(null);
		//计算折扣值
		writeOdds();
	}
	
	/// <summary>
	/// 获取输入框精确金额
	/// </summary>
	/// <returns></returns>
	public long getTheNowAmount()
	{
		// Net subtotal after discount, truncated.
		return (long)subtoN;
	}

	/// <summary>
	/// 获取小计金额
	/// </summary>
	/// <returns></returns>
	public long getSubtotal()
	{
		return (long)subtoN;
	}
	
	/// <summary>
	/// 更新折扣显示界面
	/// </summary>
	public void UpdateDissShow()
	{
		// Same as updateDisShow.
		if (curBet != string.Empty)
		{
			setDisAmount(curDisNum, int.Parse(curBet));
		}
		else
		{
			setDisAmount(0, 0);
		}
	}

	/// <summary>
	/// 下注的金钱
	/// </summary>
	void setDisOdds(float a, int b)
	{
		// Same computation as setDisAmount, with a as the rate in ten-thousandths and b as the
		// typed stake.
		long nowAmount = b * multiple;
		//赔率100分之一
		discN = a / 10000;
		subtoN = 0;
		if (typeNum % 2 == 0)
		{
			//单
			if (oddsO >= 0)
			{
				discN = nowAmount * discN;
				subtoN = nowAmount - discN;
			}
		}
		else
		{
			//双
			if (oddsN >= 0)
			{
				discN = nowAmount * discN;
				subtoN = nowAmount - discN;
			}
		}
		//显示
		txtSubtotal.text = MoneyFormat.Format((long)subtoN);
		txtDiscount.text = MoneyFormat.Format((long)discN);

		if (typeLast == -1 || b == 0)
		{
			base.transform.Find("TextDis").GetComponent<Text>().enabled = false;
			base.transform.Find("TextSubtotal").GetComponent<Text>().enabled = false;
			base.transform.Find("TextDis/Texth").GetComponent<Text>().enabled = true;
			base.transform.Find("TextSubtotal/Texth").GetComponent<Text>().enabled = true;
			SetDisShow(false);
		}
		else
		{
			base.transform.Find("TextDis").GetComponent<Text>().enabled = true;
			base.transform.Find("TextSubtotal").GetComponent<Text>().enabled = true;
			base.transform.Find("TextDis/Texth").GetComponent<Text>().enabled = false;
			base.transform.Find("TextSubtotal/Texth").GetComponent<Text>().enabled = false;
			SetDisShow(true, a / 100);
		}
	}

	/// <summary>
	/// 获取当前下注类型
	/// </summary>
	/// <returns></returns>
	public int refreshCurType()
	{
		// Same mapping as setCurType.
		Debug.Log("当前的itemid为: " + curItemId);
		switch (curItemId % 4)
		{
			case 0:
				if (curItemId < 4)
				{
					if (typeLast == 0)
					{
						typeNum = 803;
					}
					else
					{
						typeNum = 804;
					}
				}
				else if (typeLast == 0)
				{
					typeNum = 801;
				}
				else
				{
					typeNum = 802;
				}
				break;
			case 1:
				if (curItemId < 4)
				{
					if (typeLast == 0)
					{
						typeNum = 807;
					}
					else
					{
						typeNum = 808;
					}
				}
				else if (typeLast == 0)
				{
					typeNum = 805;
				}
				else
				{
					typeNum = 806;
				}
				break;
			case 2:
				if (curItemId < 4)
				{
					if (typeLast == 0)
					{
						typeNum = 811;
					}
					else
					{
						typeNum = 812;
					}
				}
				else if (typeLast == 0)
				{
					typeNum = 809;
				}
				else
				{
					typeNum = 810;
				}
				break;
			case 3:
				if (curItemId < 4)
				{
					if (typeLast == 0)
					{
						typeNum = 815;
					}
					else
					{
						typeNum = 816;
					}
				}
				else if (typeLast == 0)
				{
					typeNum = 813;
				}
				else
				{
					typeNum = 814;
				}
				break;
		}
		return typeNum;
	}
	
	/// <summary>
	/// 一键下注清除按钮
	/// </summary>
	public void cleanAll()
	{
		// Stopped before curBtn becomes null below, since LoopFlash reads curBtn.
		StopCoroutine("LoopFlash");
		for (int i = 0; i < toogleType.Length; i++)
		{
			toogleType[i].transform.Find("Image").gameObject.SetActive(false);
		}
		payBet.transform.Find("ImageBg").gameObject.SetActive(false);
		payBet.transform.Find("TextS").gameObject.SetActive(false);
		// The pay button returns to its placeholder look.
		payBet.transform.Find("TextNum").gameObject.SetActive(false);
		payBet.transform.Find("Texth").gameObject.SetActive(true);
		setDefaultUI();
		curBtn = null;
		// Clearing curBet, typeLast and typeNum returns the row to no stake and no type, so
		// getNowAmount then returns 0.
		curBet = string.Empty;
		typeLast = -1;
		typeNum = 0;
		discN = 0;
		subtoN = 0;
	}
	
	/// <summary>
	/// 设置物品ID
	/// </summary>
	/// <param name="i"></param>
	public void setItemId(int i)
	{
		curItemId = i;
		//设置多少
		base.transform.Find("TextTitle").GetComponent<Text>().text = (curItemId + 1) + ".";
	}
	/// <summary>
	/// 设置输入框金额
	/// </summary>
	/// <param name="i"></param>
	public void setInputValue(int i)
	{
		multiple = i;
	}
	
	public void InputItem(int num)
    {
		// -1 acts as backspace and does nothing on an empty stake.
		if (num == -1)
		{
			if (curBet != string.Empty)
			{
				curBet = curBet.Substring(0, curBet.Length - 1);
			}
		}
		else if (curBet == string.Empty && num != 0 && curBet.Length < UIGame40Root.GetInstance().betCount)
		{
			// A first digit of 0 is dropped, so the stake never has a leading zero: digits 0, 3, 0
			// give "30". Both branches stop adding once the length reaches betCount.
			curBet += num;
		}
		else if (curBet != string.Empty && curBet.Length < UIGame40Root.GetInstance().betCount)
		{
			curBet += num;
		}
		// Without a selected button the stake changes but nothing is redisplayed.
		if (curBtn != null)
		{
			if (curBet != string.Empty)
			{
				// Flashing stops once a digit exists; deleting the last digit restarts it below.
				StopCoroutine("LoopFlash");
				setDisAmount(curDisNum, int.Parse(curBet));
				curBtn.transform.Find("TextNum").GetComponent<Text>().text = curBet;
				curBtn.transform.Find("TextS").gameObject.SetActive(false);
				curBtn.transform.Find("TextNum").gameObject.SetActive(true);
			}
			else
			{
				StartCoroutine("LoopFlash");
				curBtn.transform.Find("TextNum").gameObject.SetActive(false);
				setDisAmount(0, 0);
			}
		}
	}

	/// <summary>
	/// 输入下注数字
	/// </summary>
	/// <param name="num"></param>
	public void inputNum(int num)
	{
		InputItem(num);
	}

	//关闭下注
	public void closeAllAction()
	{
		// Same reset as cleanAll.
		StopCoroutine("LoopFlash");
		for (int i = 0; i < toogleType.Length; i++)
		{
			toogleType[i].transform.Find("Image").gameObject.SetActive(false);
		}
		payBet.transform.Find("ImageBg").gameObject.SetActive(false);
		payBet.transform.Find("TextS").gameObject.SetActive(false);
		payBet.transform.Find("TextNum").gameObject.SetActive(false);
		payBet.transform.Find("Texth").gameObject.SetActive(true);
		setDefaultUI();
		curBtn = null;
		curBet = string.Empty;
		typeLast = -1;
		typeNum = 0;
		discN = 0;
		subtoN = 0;
	}
	public void resetUI()
	{
		// Only the Screen 1 layout resets the odds texts.
		if (PlayerPrefs.GetInt("Screen") == 1)
		{
			txtOdds[0].text = "-";
			txtOdds[1].text = "-";
			txtOdds[0].fontSize = 68;
			txtOdds[1].fontSize = 68;
		}
	}

	public void resetOddsUI()
	{
		if (PlayerPrefs.GetInt("Screen") == 1)
		{
			// Same as resetUI.
			txtOdds[0].text = "-";
			txtOdds[1].text = "-";
			txtOdds[0].fontSize = 68;
			txtOdds[1].fontSize = 68;
		}
	}
}
