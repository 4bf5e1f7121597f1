/*
 * Runs a lottery betting panel made of rows, each a Game12Item on an objItem entry, with ItemId
 * marking the selected row. init(oneRoom) gives every row its index, the room multiple and the
 * odds table, and stores the room's bet limits and discount. Balance input goes into the selected
 * row, and SetAllMoney then refreshes the three totals under objAllMoney. Submit4D checks every
 * row and collects the bets. After the player confirms, DealOnResult calls OnToShouZhu, which
 * serialises the bets to JSON and sends them. The mask button's click listener is attached in
 * OnEnable and detached in OnDisable.
 */
using System.Collections.Generic;
using LotteryProto;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class Game1250 : GameIDManager
{
	private void Update()
	{
	}

	/// <summary>
	/// Switching rows closes the row that was selected before. Picking the row that is already
	/// selected leaves it open. ItemId defaults to 0, so row 0 counts as selected before any click.
	/// </summary>
	public override void SelectWhichItem(int item_id)
	{
		if (this.ItemId != item_id)
		{
			this.objItem[this.ItemId].GetComponent<Game12Item>().close();
			this.ItemId = item_id;
		}
		Debug.Log("当前点击的item为" + item_id);
	}

	/// <summary>
	/// The room discount goes into the selected row before the amount does, so the row's discounted
	/// values are current when SetAllMoney adds them up.
	/// </summary>
	public override void SetAllCoin(int balanceScore)
	{
		this.objItem[this.ItemId].GetComponent<Game12Item>().setDisCurrent(this.curRoomList.disc);
		this.objItem[this.ItemId].GetComponent<Game12Item>().InputItem(balanceScore);
		this.SetAllMoney();
	}

	public override void init(int ops)
	{
		this.curRoomType = ops;
	}

	public virtual void IntiSetMultiple(int itemID)
	{
	}

	/// <summary>
	/// Rows raise this through the writeOdds event wired in OnInit. An untyped row only refreshes
	/// its discount display. A typed row calls UpdateDissShow only when the room's odds list holds
	/// an entry with the same betType. The totals are recomputed in either case.
	/// </summary>
	private void WriteOdds()
	{
		if (this.objItem[this.ItemId].GetComponent<Game12Item>().getCurType() <= 0)
		{
			this.objItem[this.ItemId].GetComponent<Game12Item>().updateDisShow();
			this.SetAllMoney();
		}
		else
		{
			for (int i = 0; i < this.curRoomList.odds.Length; i++)
			{
				if (this.curRoomList.odds[i].betType == this.objItem[this.ItemId].GetComponent<Game12Item>().getCurType())
				{
					this.objItem[this.ItemId].GetComponent<Game12Item>().UpdateDissShow();
					break;
				}
			}
			this.SetAllMoney();
		}
	}

	/// <summary>
	/// Sends whatever Submit4D left in bets, wrapped as betLists, and opens the wait page while the
	/// "40" game message goes out.
	/// </summary>
	private void OnToShouZhu()
	{
		SoundManager.GetInstance().PlayEffect("pai_ui_raw_music_uiclick");
		string json = JsonUtility.ToJson(new LotteryProto.CS_SUBS_SEND_BET
		{
			betLists = this.bets.ToArray()
		});
		UIManager.OpenPage(UIManager.WaitTipsPage, false);
		UIManager.SendGameMessage(enMSGID.CMD_GAME_MESSAGE, "40", 1, json);
	}

	public virtual void OnSendCurrentTouzhuClick(bool opw)
	{
	}

	public virtual void ClearInput()
	{
	}

	/// <summary>
	/// A click on the mask dismisses the bet page and closes the selected row.
	/// </summary>
	public override void btnMask()
	{
		UIGame40Root.GetInstance().CancelCurrentShouzhuPage();
		this.objItem[this.ItemId].GetComponent<Game12Item>().close();
	}

	public virtual void InitOnClickCurrentItemId(int opv)
	{
		if (this.ItemId != opv)
		{
			this.objItem[this.ItemId].GetComponent<Game12Item>().close();
			this.ItemId = opv;
		}
		Debug.Log("当前点击的item为" + opv);
	}

	/// <summary>
	/// The index tells each row its position. The WriteOdds subscription lets any row trigger a
	/// totals refresh. The totals start as "-".
	/// </summary>
	private void OnInit()
	{
		for (int i = 0; i < this.objItem.Length; i++)
		{
			this.objItem[i].GetComponent<Game12Item>().setItemIndex(i);
			this.objItem[i].GetComponent<Game12Item>().writeOdds += new Game12Item.WriteOddsHandler(this.WriteOdds);
		}
		this.objAllMoney.Find("TextNum").GetComponent<Text>().text = "-";
		this.objAllMoney.Find("TextDis").GetComponent<Text>().text = "-";
		this.objAllMoney.Find("TextSubtotal").GetComponent<Text>().text = "-";
	}

	public virtual void InitOnClickOneNumber(int opx)
	{
	}

	public virtual void ExitEvent()
	{
		UIGame40Root.GetInstance().CancelCurrentShouzhuPage();
		this.objItem[this.ItemId].GetComponent<Game12Item>().close();
	}

	/// <summary>
	/// OnInit runs before the room is stored. Each row receives the multiple first and then the
	/// odds table. minCoin and maxCoin are the inclusive limits Submit4D checks.
	/// </summary>
	public override void init(LotteryProto.oneRoom oneroomlist)
	{
		this.OnInit();
		this.curRoomList = oneroomlist;
		this.txtMultiple.text = "(x" + oneroomlist.multiple.ToString() + ")";
		this.minCoin = oneroomlist.minBet;
		this.maxCoin = oneroomlist.maxBet;
		for (int i = 0; i < this.objItem.Length; i++)
		{
			this.objItem[i].GetComponent<Game12Item>().SetOdds(oneroomlist.multiple);
			this.objItem[i].GetComponent<Game12Item>().SetOdds(this.curRoomList.odds);
		}
	}

	/// <summary>
	/// Every row is cleared, not just the selected one. The totals go back to "-".
	/// </summary>
	public override void ClearBet()
	{
		for (int i = 0; i < this.objItem.Length; i++)
		{
			this.objItem[i].GetComponent<Game12Item>().cleanAll();
		}
		this.objAllMoney.Find("TextNum").GetComponent<Text>().text = "-";
		this.objAllMoney.Find("TextDis").GetComponent<Text>().text = "-";
		this.objAllMoney.Find("TextSubtotal").GetComponent<Text>().text = "-";
	}

	public virtual void QuitOnBackButtonClick(int opt)
	{
	}

	/// <summary>
	/// RemoveListener finds the listener added in OnEnable because delegates to the same method on
	/// the same instance compare equal.
	/// </summary>
	private void OnDisable()
	{
		this.maskObj.onClick.RemoveListener(new UnityAction(this.btnMask));
	}

	/// <summary>
	/// Only rows with a positive amount and a positive type count. For example, typed rows holding
	/// 100 and 50 give TextNum 150, while an amount on an untyped row is ignored. The amount total
	/// is an int, and the discount and subtotal totals are longs.
	/// </summary>
	private void SetAllMoney()
	{
		int num = 0;
		long num2 = 0L;
		long num3 = 0L;
		for (int i = 0; i < this.objItem.Length; i++)
		{
			if (this.objItem[i].GetComponent<Game12Item>().getNowAmount() > 0 && this.objItem[i].GetComponent<Game12Item>().getCurType() > 0)
			{
				num += this.objItem[i].GetComponent<Game12Item>().getNowAmount();
				num2 += this.objItem[i].GetComponent<Game12Item>().getDiscounMoney();
				num3 += this.objItem[i].GetComponent<Game12Item>().getSubtotal();
			}
		}
		// With no counting row, all three texts show "-" and the discount and subtotal are not
		// written.
		if (num > 0)
		{
			this.objAllMoney.Find("TextNum").GetComponent<Text>().text = MoneyFormat.Format(num);
		}
		else
		{
			this.objAllMoney.Find("TextNum").GetComponent<Text>().text = "-";
			this.objAllMoney.Find("TextDis").GetComponent<Text>().text = "-";
			this.objAllMoney.Find("TextSubtotal").GetComponent<Text>().text = "-";
			return;
		}
		this.objAllMoney.Find("TextDis").GetComponent<Text>().text = MoneyFormat.Format(num2);
		this.objAllMoney.Find("TextSubtotal").GetComponent<Text>().text = MoneyFormat.Format(num3);
	}

	public virtual void InitOnSetBalanceScore(int balanceScore)
	{
		this.objItem[this.ItemId].GetComponent<Game12Item>().setDisCurrent(this.curRoomList.disc);
		this.objItem[this.ItemId].GetComponent<Game12Item>().InputItem(balanceScore);
		this.SetAllMoney();
	}

	private void Start()
	{
	}

	public virtual void OnSetTouzhuState(bool a)
	{
	}

	public virtual void InitResetGameDisc()
	{
		this.ClearBet();
	}

	public virtual void CloseEvent()
	{
	}

	private void OnEnable()
	{
		this.maskObj.onClick.AddListener(new UnityAction(this.btnMask));
	}

	public virtual void GameButtonSoundDeal(int a)
	{
	}

	/// <summary>
	/// bets is rebuilt from empty on each call. A row is skipped only when both its amount and its
	/// type are zero or less. The first bad row stops the whole submit with a prompt, so nothing is
	/// sent.
	/// </summary>
	public override void Submit4D()
	{
		this.bets.Clear();
		for (int i = 0; i < this.objItem.Length; i++)
		{
			Debug.Log("当前第" + (i + 1) + "行：钱数为" + this.objItem[i].GetComponent<Game12Item>().getNowAmount() + " 类型为：" + this.objItem[i].GetComponent<Game12Item>().getCurType());
			// A row with an amount but no type fails here. A row with a type and zero amount goes
			// on to the range check.
			if (this.objItem[i].GetComponent<Game12Item>().getNowAmount() > 0 || this.objItem[i].GetComponent<Game12Item>().getCurType() > 0)
			{
				if (this.objItem[i].GetComponent<Game12Item>().getCurType() <= 0)
				{
					string text = "Line " + (i + 1) + " has the wrong type";
					UIGame40Root.GetInstance().ShowPromptBoxContent(text);
					return;
				}
				Debug.Log("当前为第 ：" + (i + 1) + "行  钱数为" + this.objItem[i].GetComponent<Game12Item>().getNowAmount());
				// With minCoin 10 and maxCoin 500, amounts of 10 and 500 pass, while 5 or 501 show
				// the range prompt with the row number.
				if (this.objItem[i].GetComponent<Game12Item>().getNowAmount() >= this.minCoin && this.objItem[i].GetComponent<Game12Item>().getNowAmount() <= this.maxCoin)
				{
					this.bets.Add(this.objItem[i].GetComponent<Game12Item>().getCurDisBet());
				}
				else
				{
					int num2 = i + 1;
					string text2 = string.Concat(new object[]
					{
						"The bet Number must be >= ",
						this.minCoin,
						" and <= ",
						this.maxCoin,
						" in row",
						num2
					});
					UIGame40Root.GetInstance().ShowPromptBoxContent(text2);
					return;
				}
			}
		}
		// The message box opens in both branches. With bets collected it asks OK or Cancel through
		// DealOnResult. With none, it shows a notice that closes itself on OK.
		GameObject gameObject = UIManager.OpenPage(UIManager.GetMessageBoxPagePath(), false);
		if (this.bets.Count != 0)
		{
			Debug.Log("没有不合法的 押注");
			if (gameObject != null)
			{
				UIMessageBoxPage component = gameObject.GetComponent<UIMessageBoxPage>();
				if (component != null)
				{
					component.Init(enMessageBoxType.enMessageBoxType_OK_CACNEL, "Confirm", UIGame40Root.GetInstance().sendText, new MessageOnCallBack(this.DealOnResult));
				}
			}
		}
		else
		{
			string str = ",";
			if (gameObject != null)
			{
				UIMessageBoxPage component2 = gameObject.GetComponent<UIMessageBoxPage>();
				if (component2 != null)
				{
					component2.Init(enMessageBoxType.enMessageBoxType_OK, "Title", "Please check again the detail ", delegate(MessageBoxResult a)
					{
						if (a == MessageBoxResult.OK)
						{
							UIManager.ClosePage(UIManager.GetMessageBoxPagePath());
						}
					});
				}
			}
			Debug.Log("不合法的押注为：" + str);
		}
	}

	/// <summary>
	/// Does the same as init(oneRoom) but through a virtual entry point.
	/// </summary>
	public virtual void InitOnNotSetBalanceScore(LotteryProto.oneRoom itemid)
	{
		this.OnInit();
		this.curRoomList = itemid;
		this.txtMultiple.text = "(x" + itemid.multiple.ToString() + ")";
		this.minCoin = itemid.minBet;
		this.maxCoin = itemid.maxBet;
		for (int i = 0; i < this.objItem.Length; i++)
		{
			this.objItem[i].GetComponent<Game12Item>().SetOdds(itemid.multiple);
			this.objItem[i].GetComponent<Game12Item>().SetOdds(this.curRoomList.odds);
		}
	}

	public virtual void InitQueryAddOrChaseClick()
	{
		this.Submit4D();
	}

	/// <summary>
	/// The box closes whatever the answer. Only OK sends the bets.
	/// </summary>
	private void DealOnResult(MessageBoxResult result)
	{
		UIManager.ClosePage(UIManager.GetMessageBoxPagePath());
		if (result == MessageBoxResult.OK)
		{
			Debug.Log("向服务器发送 赌注信息");
			this.OnToShouZhu();
		}
	}

	public virtual void SetCurrentRoomType(int a)
	{
		this.curRoomType = a;
	}

	/// <summary>
	/// This holds an empty room until init replaces it, so disc and odds come from that empty
	/// object until then.
	/// </summary>
	private LotteryProto.oneRoom curRoomList = new LotteryProto.oneRoom();

	[SerializeField]
	private Button Conbet;

	[SerializeField]
	private Button maskObj;

	[SerializeField]
	private GameObject[] objItem;

	[SerializeField]
	private Text txtMultiple;

	[SerializeField]
	private Transform objAllMoney;

	/// <summary>
	/// Holds the bets built by Submit4D and read by OnToShouZhu.
	/// </summary>
	private List<LotteryProto.oneBet> bets = new List<LotteryProto.oneBet>();

	private int minCoin;

	private int maxCoin;

	/// <summary>
	/// Indexes objItem, so it must stay within its bounds.
	/// </summary>
	private int ItemId;
}
