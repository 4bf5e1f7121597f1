/*
 * Shows a scrollable list of past lottery bets in one of two layouts, chosen each frame by the
 * PlayerPrefs key "Screen". The value 1 uses setParent, objItem and allJetton, and any other value
 * uses the S-suffixed fields. QueryBetList clears the old rows, registers OnBetListReceived for
 * event 11 and sends a history request for a country. The reply is flattened into itemBetList: a
 * title row, one row per bet and a totals row for each record, with matching y positions in itemY.
 * Update then runs a visibility pass that takes row objects from itemPool for rows near the
 * viewport and returns rows that move farther away.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using DG.Tweening;
using System.Linq;

public class UIGame40HisBetList : MonoBehaviour
{
	public UIGame40HisBetList()
	{
	}
	/// <summary>
	/// Visibility pass for the layout used when Screen is not 1. The first loop gives an object to
	/// each row that has none and whose edges fall in the add band around parentY. The second loop
	/// returns rows outside the wider delete band to the pool. The gap between the two bands stops
	/// a row near an edge from being created and released on alternate frames.
	/// </summary>
	private void UpdateVisibleItemsS()
	{
		// The content's local y moves as the list scrolls, so every band below is measured
		// relative to it.
		float parentY = this.setParentS.transform.localPosition.y;
		float showTop = parentY + this.notShowTopLenght;
		float showBottom = -1f * (parentY + this.notShowBttomLenght);
		bool inRange = false;
		for (int i = 0; i < this.itemBetList.Count; i++)
		{
			if (this.itemBetList[i].y < showTop && this.itemBetList[i].itemObj == null)
			{
				inRange = false;
				// IsTopInRange and IsBottomInRange both get the bounds parentY + 600 and parentY -
				// 1000, so the row qualifies if either edge passes.
				if (this.itemBetList[i].IsTopInRange(parentY + this.addTopLength, parentY + this.addBottomLength))
				{
					inRange = true;
				}
				if (this.itemBetList[i].IsBottomInRange(parentY + this.addTopLength, parentY + this.addBottomLength))
				{
					inRange = true;
				}
				if (inRange)
				{
					if (this.itemBetList[i].typeIndex == -1)
					{
						// typeIndex -1 is the totals row. When the pool is empty, a new object is
						// instantiated, added to the pool and then taken back out, so every row
						// object goes through itemPool.
						this.perableobj = this.itemPool.GetPoolObject(LotteryItemPool.PoolType.Money);
						if (this.perableobj == null)
						{
							this.perableobj = UnityEngine.Object.Instantiate<GameObject>(this.allJettonS, this.setParentS.transform);
							this.itemPool.AddPool(this.perableobj, LotteryItemPool.PoolType.Money);
							this.perableobj = this.itemPool.GetPoolObject(LotteryItemPool.PoolType.Money);
						}
						// Money rows show the summed stake, the discount and the actually paid
						// total, which the totals-row constructor receives as its second, third
						// and fourth arguments.
						this.perableobj.transform.Find("TextBet").GetComponent<Text>().text = MoneyFormat.Format(this.itemBetList[i].myId);
						this.perableobj.transform.Find("TextDis").GetComponent<Text>().text = MoneyFormat.Format(this.itemBetList[i].opId);
						this.perableobj.transform.Find("TextSub").GetComponent<Text>().text = MoneyFormat.Format(this.itemBetList[i].count);
					}
					else if (this.itemBetList[i].hisBetInfo.roomType > 0)
					{
						this.perableobj = this.itemPool.GetPoolObject(LotteryItemPool.PoolType.Title);
						if (this.perableobj == null)
						{
							this.perableobj = UnityEngine.Object.Instantiate<GameObject>(this.objItemS[0], this.setParentS.transform);
							this.itemPool.AddPool(this.perableobj, LotteryItemPool.PoolType.Title);
							this.perableobj = this.itemPool.GetPoolObject(LotteryItemPool.PoolType.Title);
						}
						// All four icon children are turned off before one is turned on, because a
						// pooled title object may still show an icon from the row it last held.
						for (int j = 0; j < 4; j++)
						{
							this.perableobj.transform.GetChild(j).gameObject.SetActive(false);
						}
						this.perableobj.transform.GetChild(this.GetTitleIconIndex(this.itemBetList[i].hisBetInfo.roomType)).gameObject.SetActive(true);
						this.SetTitleTexts(this.perableobj, this.itemBetList[i].hisBetInfo, 18);
					}
					else
					{
						// Maps typeIndex to a prefab and pool index. Values up to 2 share index 1,
						// and higher values shift down by one: typeIndex 5 gives index 4, and
						// setMove then gets 5 back. typeIndex 2 gives 1, and setMove gets 1.
						this.roomType = ((this.itemBetList[i].typeIndex <= 2) ? 1 : (this.itemBetList[i].typeIndex - 1));
						this.perableobj = this.itemPool.GetPoolObject((LotteryItemPool.PoolType)this.roomType);
						if (this.perableobj == null)
						{
							this.perableobj = UnityEngine.Object.Instantiate<GameObject>(this.objItemS[this.roomType], this.setParentS.transform);
							this.itemPool.AddPool(this.perableobj, (LotteryItemPool.PoolType)this.roomType);
							this.perableobj = this.itemPool.GetPoolObject((LotteryItemPool.PoolType)this.roomType);
						}
						this.perableobj.GetComponent<LotteryDetailsScrollerCellScript>().setMove(this.itemBetList[i].historyLottery, (this.roomType == 1) ? this.roomType : (this.roomType + 1), true, false);
					}
					this.itemBetList[i].itemObj = this.perableobj;
					// The row's y comes from itemY[i], so itemY and itemBetList must stay
					// index-aligned. OnBetListReceived builds both in the same order. The fixed x
					// of 298 belongs to this layout.
					this.perableobj.GetComponent<RectTransform>().anchoredPosition = new Vector2(298f, this.itemY[i]);
					this.perableobj.transform.localScale = new Vector3(1f, 1f, 1f);
					this.perableobj.gameObject.SetActive(true);
				}
			}
			// The loop stops at the first row whose y is above parentY + 1600.
			if (this.itemBetList[i].y * -1f < showBottom)
			{
				break;
			}
		}
		bool remove = false;
		bool foundActive = false;
		// Release loop over the same list, using the delete band of parentY + 800 and parentY -
		// 1200.
		for (int k = 0; k < this.itemBetList.Count; k++)
		{
			if (this.itemBetList[k].itemObj != null)
			{
				foundActive = true;
				remove = true;
				if (this.itemBetList[k].IsTopInRange(parentY + this.deleteTopLenght, parentY + this.deleteBottomLenght))
				{
					remove = false;
				}
				if (this.itemBetList[k].IsBottomInRange(parentY + this.deleteTopLenght, parentY + this.deleteBottomLenght))
				{
					remove = false;
				}
				if (remove)
				{
					this.itemBetList[k].itemObj.SetActive(false);
					// The object goes back to the pool under the row's own itemType, so the next
					// add finds it under that type.
					this.itemPool.AddPool(this.itemBetList[k].itemObj, this.itemBetList[k].itemType);
					this.itemBetList[k].itemObj = null;
				}
			}
			else if (foundActive)
			{
				// Returns at the first row without an object once a row with one has been seen.
				// This assumes the rows that hold objects form one unbroken run in list order.
				return;
			}
		}
	}
	/// <summary>
	/// Same pass as UpdateVisibleItemsS for the layout used when Screen is 1. It differs only in
	/// using setParent, objItem and allJetton, an x of 495 and a title font size of 25.
	/// </summary>
	private void UpdateVisibleItems()
	{
		float parentY = this.setParent.transform.localPosition.y;
		float showTop = parentY + this.notShowTopLenght;
		float showBottom = -1f * (parentY + this.notShowBttomLenght);
		bool inRange = false;
		for (int i = 0; i < this.itemBetList.Count; i++)
		{
			if (this.itemBetList[i].y < showTop && this.itemBetList[i].itemObj == null)
			{
				inRange = false;
				if (this.itemBetList[i].IsTopInRange(parentY + this.addTopLength, parentY + this.addBottomLength))
				{
					inRange = true;
				}
				if (this.itemBetList[i].IsBottomInRange(parentY + this.addTopLength, parentY + this.addBottomLength))
				{
					inRange = true;
				}
				if (inRange)
				{
					if (this.itemBetList[i].typeIndex == -1)
					{
						this.perableobj = this.itemPool.GetPoolObject(LotteryItemPool.PoolType.Money);
						if (this.perableobj == null)
						{
							this.perableobj = UnityEngine.Object.Instantiate<GameObject>(this.allJetton, this.setParent.transform);
							this.itemPool.AddPool(this.perableobj, LotteryItemPool.PoolType.Money);
							this.perableobj = this.itemPool.GetPoolObject(LotteryItemPool.PoolType.Money);
						}
						this.perableobj.transform.Find("TextBet").GetComponent<Text>().text = MoneyFormat.Format(this.itemBetList[i].myId);
						this.perableobj.transform.Find("TextDis").GetComponent<Text>().text = MoneyFormat.Format(this.itemBetList[i].opId);
						this.perableobj.transform.Find("TextSub").GetComponent<Text>().text = MoneyFormat.Format(this.itemBetList[i].count);
					}
					else if (this.itemBetList[i].hisBetInfo.roomType > 0)
					{
						this.perableobj = this.itemPool.GetPoolObject(LotteryItemPool.PoolType.Title);
						if (this.perableobj == null)
						{
							this.perableobj = UnityEngine.Object.Instantiate<GameObject>(this.objItem[0], this.setParent.transform);
							this.itemPool.AddPool(this.perableobj, LotteryItemPool.PoolType.Title);
							this.perableobj = this.itemPool.GetPoolObject(LotteryItemPool.PoolType.Title);
						}
						for (int j = 0; j < 4; j++)
						{
							this.perableobj.transform.GetChild(j).gameObject.SetActive(false);
						}
						this.perableobj.transform.GetChild(this.GetTitleIconIndex(this.itemBetList[i].hisBetInfo.roomType)).gameObject.SetActive(true);
						this.SetTitleTexts(this.perableobj, this.itemBetList[i].hisBetInfo, 25);
					}
					else
					{
						this.roomType = ((this.itemBetList[i].typeIndex <= 2) ? 1 : (this.itemBetList[i].typeIndex - 1));
						this.perableobj = this.itemPool.GetPoolObject((LotteryItemPool.PoolType)this.roomType);
						if (this.perableobj == null)
						{
							this.perableobj = UnityEngine.Object.Instantiate<GameObject>(this.objItem[this.roomType], this.setParent.transform);
							this.itemPool.AddPool(this.perableobj, (LotteryItemPool.PoolType)this.roomType);
							this.perableobj = this.itemPool.GetPoolObject((LotteryItemPool.PoolType)this.roomType);
						}
						this.perableobj.GetComponent<LotteryDetailsScrollerCellScript>().setMove(this.itemBetList[i].historyLottery, (this.roomType == 1) ? this.roomType : (this.roomType + 1), true, false);
					}
					this.itemBetList[i].itemObj = this.perableobj;
					this.perableobj.GetComponent<RectTransform>().anchoredPosition = new Vector2(495f, this.itemY[i]);
					this.perableobj.transform.localScale = new Vector3(1f, 1f, 1f);
					this.perableobj.gameObject.SetActive(true);
				}
			}
			if (this.itemBetList[i].y * -1f < showBottom)
			{
				break;
			}
		}
		bool remove = false;
		bool foundActive = false;
		for (int k = 0; k < this.itemBetList.Count; k++)
		{
			if (this.itemBetList[k].itemObj != null)
			{
				foundActive = true;
				remove = true;
				if (this.itemBetList[k].IsTopInRange(parentY + this.deleteTopLenght, parentY + this.deleteBottomLenght))
				{
					remove = false;
				}
				if (this.itemBetList[k].IsBottomInRange(parentY + this.deleteTopLenght, parentY + this.deleteBottomLenght))
				{
					remove = false;
				}
				if (remove)
				{
					this.itemBetList[k].itemObj.SetActive(false);
					this.itemPool.AddPool(this.itemBetList[k].itemObj, this.itemBetList[k].itemType);
					this.itemBetList[k].itemObj = null;
				}
			}
			else if (foundActive)
			{
				return;
			}
		}
	}
	/// <summary>
	/// Resets the list and requests bet history. When okz is true, both country dropdowns are
	/// hidden and oky is sent as the country. Otherwise curCountr is sent and oky is ignored.
	/// </summary>
	public void QueryBetList(int oky = 0, bool okz = false)
	{
		Debug.Log("查询BETLIST 信息");
		this.itemPool.AddPool();
		// The listener is removed before it is added, so repeated queries do not stack a second
		// OnBetListReceived call for one reply.
		MonoSingleton<GlobalEventNotify>.GetInstance().RemoveEventListener(11, new GlobalEventHandler(this.OnBetListReceived));
		MonoSingleton<GlobalEventNotify>.GetInstance().AddEventListener(11, new GlobalEventHandler(this.OnBetListReceived));
		if (this.itemBetList.Count > 0)
		{
			this.itemBetList.Clear();
			if (this.setParentS.transform.childCount > 0)
			{
				// Object.Destroy takes effect at the end of the frame, so childCount stays fixed
				// while this loop runs and every child is removed. Children are only destroyed
				// when itemBetList had rows.
				for (int i = 0; i < this.setParentS.transform.childCount; i++)
				{
					UnityEngine.Object.Destroy(this.setParentS.transform.GetChild(i).gameObject);
				}
			}
			if (this.setParent.transform.childCount > 0)
			{
				for (int j = 0; j < this.setParent.transform.childCount; j++)
				{
					UnityEngine.Object.Destroy(this.setParent.transform.GetChild(j).gameObject);
				}
			}
			this.itemPool.ClearPool();
		}
		ClientProto.CS_SUBS_QUERY_LOTTERY_HISTORY request = new ClientProto.CS_SUBS_QUERY_LOTTERY_HISTORY();
		request.cmd = 106;
		if (okz)
		{
			this.dpCountry.gameObject.SetActive(false);
			this.dpCountryS.gameObject.SetActive(false);
			request.countryType = oky;
		}
		else
		{
			request.countryType = this.curCountr;
		}
		request.isBetList = true;
		string json = JsonUtility.ToJson(request);
		LMNetManager.SendRequest(json, false);
	}
	/// <summary>
	/// Runs the same steps as QueryBetList, with a and b in place of oky and okz.
	/// </summary>
	public void gng(int a = 0, bool b = false)
	{
		Debug.Log("查询BETLIST 信息");
		this.itemPool.AddPool();
		MonoSingleton<GlobalEventNotify>.GetInstance().RemoveEventListener(11, new GlobalEventHandler(this.OnBetListReceived));
		MonoSingleton<GlobalEventNotify>.GetInstance().AddEventListener(11, new GlobalEventHandler(this.OnBetListReceived));
		if (this.itemBetList.Count > 0)
		{
			this.itemBetList.Clear();
			if (this.setParentS.transform.childCount > 0)
			{
				for (int i = 0; i < this.setParentS.transform.childCount; i++)
				{
					UnityEngine.Object.Destroy(this.setParentS.transform.GetChild(i).gameObject);
				}
			}
			if (this.setParent.transform.childCount > 0)
			{
				for (int j = 0; j < this.setParent.transform.childCount; j++)
				{
					UnityEngine.Object.Destroy(this.setParent.transform.GetChild(j).gameObject);
				}
			}
			this.itemPool.ClearPool();
		}
		ClientProto.CS_SUBS_QUERY_LOTTERY_HISTORY request = new ClientProto.CS_SUBS_QUERY_LOTTERY_HISTORY();
		request.cmd = 106;
		if (b)
		{
			this.dpCountry.gameObject.SetActive(false);
			this.dpCountryS.gameObject.SetActive(false);
			request.countryType = a;
		}
		else
		{
			request.countryType = this.curCountr;
		}
		request.isBetList = true;
		string json = JsonUtility.ToJson(request);
		LMNetManager.SendRequest(json, false);
	}
	/// <summary>
	/// Converts the event 11 payload and rebuilds itemY and itemBetList, walking his.nb from its
	/// last record to its first. It adds to itemBetList without clearing it, so it depends on
	/// QueryBetList having emptied the list first.
	/// </summary>
	private void OnBetListReceived(int eventId, object data)
	{
		Debug.Log("显示当前的betlist");
		this.his = (ClientProto.SC_SUBS_QUERY_LOTTERY_HISTORY)data;
		UIManager.ClosePage(UIManager.WaitTipsPage);
		this.itemY.Clear();
		// Layout trace for one record with two bets. The title sits at -62, the bets at -178 and
		// -278, and the totals row at -378, leaving posY at -478. Each title takes 116 units and
		// every other row takes 100.
		int posY = -62;
		for (int j = this.his.nb.Count - 1; j >= 0; j--)
		{
			this.itemY.Add(posY);
			posY -= 116;
			for (int k = 0; k < this.his.nb[j].betDetail.Length; k++)
			{
				this.itemY.Add(posY);
				posY -= 100;
			}
			this.itemY.Add(posY);
			posY -= 100;
		}
		// Content height is 120 units past the last row. For the trace above, (-478 - 120) * -1
		// gives 598. Both layouts get the same size.
		this.setParentS.GetComponent<RectTransform>().sizeDelta = new Vector2(596f, (posY - 120) * -1);
		this.setParent.GetComponent<RectTransform>().sizeDelta = new Vector2(596f, (posY - 120) * -1);
		// cellY walks the same steps as posY but starts at 0 rather than -62. So a row's y is
		// always its itemY entry plus 62: 0, -116, -216 and -316 in the trace.
		float cellY = 0f;
		for (int l = this.his.nb.Count - 1; l >= 0; l--)
		{
			this.betListOneCell = new HistoryOneBetItem(cellY, this.CreateTitleData(this.his.nb[l]), LotteryItemPool.PoolType.Title);
			cellY -= 116f;
			this.itemBetList.Add(this.betListOneCell);
			long totalBet = 0L;
			float discount = 0f;
			long totalActual = 0L;
			for (int m = 0; m < this.his.nb[l].betDetail.Length; m++)
			{
				// Bet rows with a roomType up to 2 share the D4_D3_D2 pool. Higher room types use
				// the pool whose number is roomType - 1, which matches the index chosen in the
				// visibility pass.
				this.betListOneCell = new HistoryOneBetItem(cellY, this.his.nb[l].betDetail[m], this.his.nb[l].roomType, this.his.nb[l].roomType <= 2 ? LotteryItemPool.PoolType.D4_D3_D2 : ((LotteryItemPool.PoolType)(this.his.nb[l].roomType - 1)));
				totalBet += this.his.nb[l].betDetail[m].betJetton;
				totalActual += this.his.nb[l].betDetail[m].actualBetJetton;
				this.itemBetList.Add(this.betListOneCell);
				cellY -= 100f;
			}
			// totalBet sums betJetton here, while the title row's total sums actualBetJetton. The
			// difference between the two is shown as the discount, converted through float.
			discount = Mathf.Abs(totalBet - totalActual);
			// The -1 marks this cell as the totals row. The visibility pass tests for roomType == -1 to
			// pick the Money layout.
			this.betListOneCell = new HistoryOneBetItem(cellY, totalBet, (long)discount, totalActual, -1, LotteryItemPool.PoolType.Money);
			this.itemBetList.Add(this.betListOneCell);
			cellY -= 100f;
		}
	}
	/// <summary>
	/// Title data copies the header fields and adds up the actually paid stakes of all bets as totalBet.
	/// </summary>
	private UIGame40HisBetList.BetTitleInfo CreateTitleData(ClientProto.oneMoveListHistory_Lottery history)
	{
		UIGame40HisBetList.BetTitleInfo data = new UIGame40HisBetList.BetTitleInfo
		{
			date = history.date,
			strRef = history.strRef,
			countryType = history.countryType,
			roomType = history.roomType,
			periode = history.periode,
			balance = history.balance,
			resultNumber1 = history.resultNumber_1,
			resultNumber2 = history.resultNumber_2,
			resultNumber3 = history.resultNumber_3
		};
		for (int i = 0; i < history.betDetail.Length; i++)
		{
			data.totalBet += history.betDetail[i].actualBetJetton;
		}
		return data;
	}
	/// <summary>
	/// Fills a title object's reference, total and heading text. The heading joins the period text
	/// for the country, the name for the room type, the periode and the date. fontSize lets the two
	/// layouts use different heading sizes.
	/// </summary>
	private void SetTitleTexts(GameObject item, UIGame40HisBetList.BetTitleInfo data, int fontSize)
	{
		item.transform.Find("TextRef").GetComponent<Text>().text = "Ref: " + data.strRef;
		item.transform.Find("TextNo").GetComponent<Text>().text = "Total Bet: " + MoneyFormat.Format(data.totalBet);
		item.transform.Find("TextTitle").GetComponent<Text>().text = string.Concat(new object[]
		{
			WriteAllCoinData.GetTurnNumPeriod(data.countryType),
			" ",
			WriteAllCoinData.GetNamePeriod(data.roomType),
			"-",
			data.periode,
			" ",
			data.date
		});
		item.transform.Find("TextTitle").GetComponent<Text>().fontSize = fontSize;
	}
	/// <summary>
	/// Loads the country choices into both dropdowns. A Dictionary yields Keys and Values in
	/// matching order, so dropdown option i corresponds to cnType[i]. A null argument leaves
	/// everything unchanged. A non-null but empty dictionary makes cnType[0] throw.
	/// </summary>
	public void SetCountries(Dictionary<int, string> olh = null)
	{
		if (olh != null)
		{
			List<string> names = new List<string>();
			foreach (var name in olh.Values)
			{
				names.Add(name);
			}
			// cnType is cleared first, so a second call replaces the keys from the first set.
			this.cnType.Clear();
			foreach (var key in olh.Keys)
			{
				this.cnType.Add(key);
			}
			this.dpCountry.ClearOptions();
			this.dpCountry.AddOptions(names);
			this.dpCountryS.ClearOptions();
			this.dpCountryS.AddOptions(names);
			this.curCountr = this.cnType[0];
		}
	}
	/// <summary>
	/// Runs the same steps as SetCountries, using a as the dictionary.
	/// </summary>
	public void gno(Dictionary<int, string> a = null)
	{
		if (a != null)
		{
			List<string> names = new List<string>();
			foreach (var name in a.Values)
			{
				names.Add(name);
			}
			this.cnType.Clear();
			foreach (var key in a.Keys)
			{
				this.cnType.Add(key);
			}
			this.dpCountry.ClearOptions();
			this.dpCountry.AddOptions(names);
			this.dpCountryS.ClearOptions();
			this.dpCountryS.AddOptions(names);
			this.curCountr = this.cnType[0];
		}
	}
	/// <summary>
	/// Maps a room type to one of the four title icon children. For example, 1 or 2 give 0, 3 gives
	/// 1, 4 to 9 and 13 give 2, and 10 to 12 give 3. Any other value is returned unchanged and is
	/// used directly as a child index.
	/// </summary>
	private int GetTitleIconIndex(int type)
	{
		switch (type)
		{
		case 1:
		case 2:
			type = 0;
			break;
		case 3:
			type = 1;
			break;
		case 4:
		case 5:
		case 6:
		case 7:
		case 8:
		case 9:
		case 13:
			type = 2;
			break;
		case 10:
		case 11:
		case 12:
			type = 3;
			break;
		}
		return type;
	}
	/// <summary>
	/// Each frame, reads the dropdown of the active layout. If its selection maps to a country
	/// other than curCountr, a new query is sent. The visibility pass for the active layout then
	/// runs.
	/// </summary>
	private void Update()
	{
		int changed = 0;
		if (this.cnType.Count > 0)
		{
			if (PlayerPrefs.GetInt("Screen") == 1)
			{
				if (this.curCountr != this.cnType[this.dpCountry.value])
				{
					// curCountr is updated before querying, so the next frame sees no change and
					// does not request again.
					this.curCountr = this.cnType[this.dpCountry.value];
					changed = 1;
				}
			}
			else if (this.curCountr != this.cnType[this.dpCountryS.value])
			{
				this.curCountr = this.cnType[this.dpCountryS.value];
				changed = 1;
			}
		}
		if (changed != 0)
		{
			this.QueryBetList(this.curCountr, false);
		}
		if (PlayerPrefs.GetInt("Screen") == 1)
		{
			this.UpdateVisibleItems();
		}
		else
		{
			this.UpdateVisibleItemsS();
		}
	}
	private void OnDestroy()
	{
		// The handler is removed with a new delegate for the same method, which compares equal to
		// the registered one.
		MonoSingleton<GlobalEventNotify>.GetInstance().RemoveEventListener(11, new GlobalEventHandler(this.OnBetListReceived));
	}
	private void Start()
	{
	}
	private void OnEnable()
	{
		// Close buttons are wired on enable and unwired on disable, so re-enabling the page does
		// not add a second click handler.
		this.close.onClick.AddListener(new UnityAction(this.OnCloseClicked));
		this.closeS.onClick.AddListener(new UnityAction(this.OnCloseClicked));
	}
	private void OnDisable()
	{
		this.close.onClick.RemoveListener(new UnityAction(this.OnCloseClicked));
		this.closeS.onClick.RemoveListener(new UnityAction(this.OnCloseClicked));
	}
	private void OnCloseClicked()
	{
		MonoSingleton<SoundManager>.GetInstance().PlayEffect(MonoSingleton<LocManager>.GetInstance().GetSoundName(LotterySoundId.Lottery_CLICK));
		UIManager.ClosePage(UIManager.LotteryBetList);
	}
	[SerializeField]
	private Dropdown dpCountry;
	[SerializeField]
	public GameObject[] objItem;
	[SerializeField]
	private Button close;
	[SerializeField]
	private GameObject setParent;
	[SerializeField]
	private GameObject allJetton;
	[SerializeField]
	private Dropdown dpCountryS;
	[SerializeField]
	public GameObject[] objItemS;
	[SerializeField]
	private Button closeS;
	[SerializeField]
	private GameObject setParentS;
	[SerializeField]
	private GameObject allJettonS;
	private List<GameObject> gameObjList = new List<GameObject>();
	private GameObject perableobj;
	private int curCountr;
	private HistoryOneBetItem betListOneCell;
	private ClientProto.SC_SUBS_QUERY_LOTTERY_HISTORY his = default(ClientProto.SC_SUBS_QUERY_LOTTERY_HISTORY);
	private List<HistoryOneBetItem> itemBetList = new List<HistoryOneBetItem>();
	/// <summary>
	/// Visibility bands in content units relative to parentY. notShow values limit the add loop.
	/// add values give the band where rows receive objects, and delete values give the wider band
	/// outside which objects are released.
	/// </summary>
	private float notShowTopLenght = 800f;
	private float notShowBttomLenght = 1600f;
	private float addTopLength = 600f;
	private float addBottomLength = -1000f;
	private float deleteTopLenght = 800f;
	private float deleteBottomLenght = -1200f;
	/// <summary>
	/// Anchored y for each row, index-aligned with itemBetList.
	/// </summary>
	private List<int> itemY = new List<int>();
	private List<int> itemIndex = new List<int>();
	private List<GameObject> gameItem = new List<GameObject>();
	/// <summary>
	/// Scratch value reused by the visibility passes for the current row's prefab and pool index.
	/// </summary>
	private int roomType = 1;
	private UIGame40HisBetList.BetTitleInfo title = default(UIGame40HisBetList.BetTitleInfo);
	private LotteryItemPool itemPool = new LotteryItemPool();
	/// <summary>
	/// Country keys in dropdown option order. curCountr holds the key currently selected.
	/// </summary>
	private List<int> cnType = new List<int>();
	public struct a
	{
		public int btm;
		public int btn;
		public long bto;
		public string btp;
		public long btq;
		public int btr;
		public int bts;
		public int btt;
		public int btu;
		public long win;
	}
	/// <summary>
	/// Header data for a title row, built by CreateTitleData. totalBet is the only field that is
	/// computed rather than copied.
	/// </summary>
	public struct BetTitleInfo
	{
		public string date;
		public string strRef;
		public int countryType;
		public int roomType;
		public string periode;
		public long balance;
		public string resultNumber1;
		public string resultNumber2;
		public string resultNumber3;
		public long totalBet;
	}
}
