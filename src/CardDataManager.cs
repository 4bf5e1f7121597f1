/*
 * Keeps one player's Big Two hand as integers coded suit*100 + rank (rank 1..13), converts server
 * card numbers into that code, and draws it into two parallel card rows (cardNormal/groupCard and
 * their S counterparts), which most methods update together. Loose cards live in originalCard in
 * slot order. originalCopy mirrors it with ranks 1 and 2 lifted to 14 and 15, so ordering by rank
 * puts them on top. Groups the player forms live in cardGroup under keys kept contiguous from 1.
 * Hint searches fill fairType, lastCardType and fiveCardType with positions into originalCopy, and
 * the shared cursors index, start and start2 let repeated calls step to the next candidate.
 * screenCard marks those tables as still valid, so SendCardType rebuilds them only when the
 * reference hand changes. ButtonChange classifies the current selection into handCType, which
 * CheckCanPlay then compares with the previous play to set isOutOfLastCard.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public partial class CardDataManager : MonoBehaviour
{
	/// <summary>
	/// Records whether the current selection came from loose cards or from a stored group;
	/// ButtonChange and RestServerMessage branch on it.
	/// </summary>
	private enum CardType
	{
		normal = 0,
		group = 1
	}

	/// <summary>
	/// Row of loose card slots named "1".."13"; child k shows originalCard[k], and each child has a
	/// "back" object that is switched on while the card is raised.
	/// </summary>
	[SerializeField]
	private Transform cardNormal;

	/// <summary>
	/// Row of group slots named "1".."6"; each slot has five card children with a "back" object,
	/// plus images named Image1..Image5.
	/// </summary>
	[SerializeField]
	private Transform groupCard;

	/// <summary>
	/// Toggle whose sprite and label switch between GROUP and UNGROUP in ButtonChange; it is shown
	/// only when the selection forms a recognised shape of two or more cards.
	/// </summary>
	[SerializeField]
	private Button groupBtn;

	/// <summary>
	/// Index 0 is used for the GROUP state and index 1 for UNGROUP.
	/// </summary>
	[SerializeField]
	private Sprite[] img;

	[SerializeField]
	private GameObject[] gruopButton;

	/// <summary>
	/// Second copy of the loose-card row that most methods move, highlight and redraw alongside
	/// cardNormal.
	/// </summary>
	[SerializeField]
	private Transform cardNormalS;

	[SerializeField]
	private Transform groupCardS;

	[SerializeField]
	private Button groupBtnS;

	[SerializeField]
	private GameObject[] gruopButtonS;

	/// <summary>
	/// Loose cards in slot order, coded as suit*100 + rank with rank 1..13.
	/// </summary>
	private List<int> originalCard = new List<int>();

	/// <summary>
	/// Same cards and order as originalCard, but ranks 1 and 2 become 14 and 15 (202 -&gt; 215).
	/// Search tables store positions in this list, so it has to be rebuilt after originalCard
	/// changes or those positions point at other cards.
	/// </summary>
	private List<int> originalCopy = new List<int>();

	/// <summary>
	/// Positions in originalCard of the raised loose cards; when non-empty it wins over groupIndex
	/// in getCardIndex and CheckCanPlay.
	/// </summary>
	[HideInInspector]
	public List<int> cardIndex = new List<int>();

	/// <summary>
	/// Stored groups keyed 1, 2, 3... with no gaps; the lists hold card codes, not positions.
	/// </summary>
	[HideInInspector]
	public Dictionary<int, List<int>> cardGroup = new Dictionary<int, List<int>>();

	private Vector3 firstCard = new Vector3(-342f, 0f, 0f);

	/// <summary>
	/// Cursor into the current candidate table. -1 means no candidate chosen yet. -2 is set when a
	/// group scan runs out and is turned back to 0 by the next Find call while screenCard is set.
	/// </summary>
	private int index = -1;

	/// <summary>
	/// Next cardGroup key the Select methods will scan, or -1 once the last key has been offered;
	/// FindLowStraight and FindSecondStraight also use it as the rank being sought.
	/// </summary>
	private int start = 1;

	/// <summary>
	/// Run-length counter shared by FindStraightRun, FindTripleRun and FindFourRun; it has to be 1
	/// before any of them starts.
	/// </summary>
	private int start2 = 1;

	/// <summary>
	/// Key of the selected group in cardGroup, 0 when no group is selected.
	/// </summary>
	private int groupIndex;

	/// <summary>
	/// Reference value of the previous SendCardType call; a different value forces the candidate
	/// tables to be rebuilt.
	/// </summary>
	private int lastNum = -1;

	/// <summary>
	/// Scratch list of originalCopy positions gathered while building five-card candidates.
	/// </summary>
	private List<int> copy = new List<int>();

	/// <summary>
	/// True once SendCardType has built candidate tables for the current hand. While it is true,
	/// the Find methods and upDateCard keep their data as it is. ClearGroupData and
	/// RestServerMessage set it back to false.
	/// </summary>
	private bool screenCard;

	/// <summary>
	/// Set by the five-card and four-kind Select methods when neither loose candidates nor stored
	/// groups are left.
	/// </summary>
	[HideInInspector]
	public bool isClickBth;

	/// <summary>
	/// Result of CheckCanPlay/CheckOutCard: true when the selection may be played over the previous
	/// hand.
	/// </summary>
	[HideInInspector]
	public bool isOutOfLastCard;

	/// <summary>
	/// Set by the Select methods when a getMt query finds a candidate that beats the reference;
	/// they only ever set it to true.
	/// </summary>
	[HideInInspector]
	public bool MThanL;

	private CardType type;

	/// <summary>
	/// Hand type of the previous SendCardType call, compared to decide whether cached candidates
	/// can be reused.
	/// </summary>
	private Big2HandType pType;

	/// <summary>
	/// Candidate table keyed from 0 for pairs, triples, quads and straight flushes; values are
	/// originalCopy positions.
	/// </summary>
	private Dictionary<int, List<int>> lastCardType = new Dictionary<int, List<int>>();

	/// <summary>
	/// Holds candidate pairs from FindPairRun, or suit buckets 1..4 from CollectFlushes, depending
	/// on which search last filled it.
	/// </summary>
	private Dictionary<int, List<int>> fairType = new Dictionary<int, List<int>>();

	/// <summary>
	/// Five-card candidates (straights, flushes, full houses, quads with a kicker) as originalCopy
	/// positions, keyed from 0.
	/// </summary>
	private Dictionary<int, List<int>> fiveCardType = new Dictionary<int, List<int>>();

	/// <summary>
	/// Previous player's cards in local code, sorted; separate_Card reads the reference card from
	/// here.
	/// </summary>
	private List<int> acceptCard = new List<int>();

	/// <summary>
	/// Shape of the current selection as found by ButtonChange, or forced to single by Single and
	/// CheckCanPlay.
	/// </summary>
	[HideInInspector]
	public Big2HandType handCType;

	/// <summary>
	/// Assigned in Awake, so the instance that woke last is the one returned.
	/// </summary>
	private static CardDataManager _instence;

	/// <summary>
	/// Card code the player must include; nonzero means the must-have selection is on screen and
	/// the next call clears it.
	/// </summary>
	private int mustHCard;

	/// <summary>
	/// Number of entries of one suit bucket that FindFlushFive slides its window over.
	/// </summary>
	private int Length;

	/// <summary>
	/// Counts loose cards only; cards stored in groups are not included.
	/// </summary>
	public int CardCount
	{
		get
		{
			return originalCard.Count;
		}
	}

	/// <summary>
	/// Same value as CardCount.
	/// </summary>
	public int HandCardCount
	{
		get
		{
			return originalCard.Count;
		}
	}

	/// <summary>
	/// Drops the selection bookkeeping without moving any card on screen.
	/// </summary>
	public void ResortCard()
	{
		cardIndex.Clear();
		groupIndex = 0;
	}

	/// <summary>
	/// Moves each card of rank num that it meets to the end of originalCard by shifting the rest
	/// left. Called with 1 and then 2 after a rank sort, so the hand reads 3..13, then 1s, then 2s.
	/// Example with num 1: 103,101,201,105 becomes 103,105,101,201.
	/// </summary>
	private void softCard(int num)
	{
		for (int i = 0; i < originalCard.Count - 1; i++)
		{
			for (int j = 0; j < originalCard.Count - 1 - i; j++)
			{
				if (originalCard[j] % 100 == num && originalCard[j] / 10 % 10 == 0)
				{
					int num2 = originalCard[j];
					for (int k = j; k < originalCard.Count - 1; k++)
					{
						originalCard[k] = originalCard[k + 1];
					}
					originalCard[originalCard.Count - 1] = num2;
				}
			}
		}
	}

	private void Start()
	{
	}

	/// <summary>
	/// Replaces the raised set with the given originalCard positions and reclassifies it through
	/// ButtonChange; no card is moved on screen.
	/// </summary>
	public void OriginalCard(List<int> list)
	{
		cardIndex.Clear();
		type = CardType.normal;
		for (int i = 0; i < list.Count; i++)
		{
			cardIndex.Add(list[i]);
		}
		ButtonChange(type);
	}

	/// <summary>
	/// Returns the instance stored by Awake, or null before any Awake has run.
	/// </summary>
	public static CardDataManager getInstance()
	{
		return _instence;
	}

	public static CardDataManager GetCurrent()
	{
		return _instence;
	}

	/// <summary>
	/// Reports whether the loose hand holds a shape of kind a: 4 straight, 5 flush, 6 full house, 7
	/// four of a kind, 8 straight flush. Candidate tables are cleared first and searched with
	/// reference 0, so any rank qualifies. The search results stay behind afterwards. Any other
	/// code finds nothing and returns false.
	/// </summary>
	public bool CheckGroupCard(int a)
	{
		ClearGroupData();
		switch (a)
		{
		case 4:
			FindStraightCards(0);
			break;
		case 5:
			FindFlushCards(0);
			break;
		case 6:
			FindFullHouses(0);
			break;
		case 7:
			FindFourKinds(0);
			break;
		// Straight flushes are collected into lastCardType, so this case tests that table instead
		// of fiveCardType.
		case 8:
		{
			Debug.Log("进入同花顺判断");
			FindStraightFlushes(0);
			Debug.Log("当前有多少个同花顺" + lastCardType.Count);
			if (lastCardType.Count > 0)
			{
				return true;
			}
			return false;
		}
		}
		if (fiveCardType.Count > 0)
		{
			Debug.Log("Type为" + a);
			return true;
		}
		return false;
	}

	/// <summary>
	/// Same steps as CheckGroupCard.
	/// </summary>
	public bool HasGroupType(int a)
	{
		ClearGroupData();
		switch (a)
		{
		case 4:
			FindStraightCards(0);
			break;
		case 5:
			FindFlushCards(0);
			break;
		case 6:
			FindFullHouses(0);
			break;
		case 7:
			FindFourKinds(0);
			break;
		case 8:
		{
			Debug.Log("进入同花顺判断");
			FindStraightFlushes(0);
			Debug.Log("当前有多少个同花顺" + lastCardType.Count);
			if (lastCardType.Count > 0)
			{
				return true;
			}
			return false;
		}
		}
		if (fiveCardType.Count > 0)
		{
			Debug.Log("Type为" + a);
			return true;
		}
		return false;
	}

	/// <summary>
	/// Replaces the loose hand with the server cards converted to local code and drops all groups,
	/// selections and candidate tables. The slots and originalCopy stay as they were until
	/// ShowGroup or ResourceCard redraws and rebuilds them.
	/// </summary>
	public void AutoPlay(List<int> value)
	{
		originalCard.Clear();
		ClearGroupData();
		cardGroup.Clear();
		cardIndex.Clear();
		groupIndex = 0;
		for (int i = 0; i < value.Count; i++)
		{
			originalCard.Add(Server2LocalValue(value[i]));
		}
	}

	/// <summary>
	/// Same steps as AutoPlay.
	/// </summary>
	public void SetHandCards(List<int> value)
	{
		originalCard.Clear();
		ClearGroupData();
		cardGroup.Clear();
		cardIndex.Clear();
		groupIndex = 0;
		for (int i = 0; i < value.Count; i++)
		{
			originalCard.Add(Server2LocalValue(value[i]));
		}
	}

	/// <summary>
	/// Works as a toggle. The first call raises the required card: if it sits in a stored group,
	/// the whole group is raised and selected; otherwise the first loose match is raised and added
	/// to cardIndex. The next call lowers everything and forgets the card.
	/// </summary>
	public void MarkMustHaveCard(int isMustHaveCard)
	{
		// A must-have card is already showing, so lower every slot, drop the group selection and
		// clear mustHCard.
		if (mustHCard != 0)
		{
			MyResortGruopCard();
			unGroup();
			mustHCard = 0;
			groupIndex = 0;
			cardIndex.Clear();
			return;
		}
		mustHCard = isMustHaveCard;
		// Keys are walked as 1..Count, which depends on cardGroup having no gaps.
		for (int item = 1; item < cardGroup.Count + 1; item++)
		{
			for (int i = 0; i < cardGroup[item].Count; i++)
			{
				if (isMustHaveCard == cardGroup[item][i])
				{
					groupIndex = item;
					// Raise the whole group by 34 units in both rows and show the back object of
					// each of its cards.
					groupCard.Find(item.ToString()).localPosition = new Vector3(groupCard.Find(item.ToString()).localPosition.x, 34f, 0f);
					groupCardS.Find(item.ToString()).localPosition = new Vector3(groupCardS.Find(item.ToString()).localPosition.x, 34f, 0f);
					for (int j = 0; j < cardGroup[item].Count; j++)
					{
						groupCard.Find(item.ToString()).GetChild(j).Find("back")
							.gameObject.SetActive(value: true);
						groupCardS.Find(item.ToString()).GetChild(j).Find("back")
							.gameObject.SetActive(value: true);
					}
					return;
				}
			}
		}
		// Only reached when no stored group holds the card.
		for (int k = 0; k < originalCard.Count; k++)
		{
			if (isMustHaveCard == originalCard[k])
			{
				cardIndex.Add(k);
				cardNormal.GetChild(k).localPosition = new Vector3(cardNormal.GetChild(k).localPosition.x, 34f, 0f);
				cardNormalS.GetChild(k).localPosition = new Vector3(cardNormalS.GetChild(k).localPosition.x, 34f, 0f);
				cardNormal.GetChild(k).Find("back").gameObject.SetActive(value: true);
				cardNormalS.GetChild(k).Find("back").gameObject.SetActive(value: true);
				break;
			}
		}
	}

	/// <summary>
	/// Redraws the 13 loose slots from the given list, or from originalCard when null. It clears
	/// every highlight, hides slots past the list's end and sets each sprite to rank plus an offset
	/// picked by the hundreds digit: 0 for 1xx, 32 for 2xx, 16 for 3xx, 48 for 4xx. With
	/// Server2LocalValue's mapping this gives back the server number, e.g. 35 -&gt; 203 -&gt;
	/// sprite 35. Hidden slots are not re-shown here; getMyCard does that.
	/// </summary>
	public void ShowGroup(List<int> allCardVector = null)
	{
		if (allCardVector == null)
		{
			allCardVector = originalCard;
		}
		for (int i = 0; i < 6; i++)
		{
			setPackGroupBack(groupCard.Find((i + 1).ToString()).gameObject, false);
			setPackGroupBack(groupCardS.Find((i + 1).ToString()).gameObject, false);
		}
		for (int j = 0; j < 13; j++)
		{
			cardNormal.Find((j + 1).ToString() + "/back").gameObject.SetActive(value: false);
			cardNormalS.Find((j + 1).ToString() + "/back").gameObject.SetActive(value: false);
			if (j >= allCardVector.Count)
			{
				cardNormal.Find((j + 1).ToString()).gameObject.SetActive(value: false);
				cardNormalS.Find((j + 1).ToString()).gameObject.SetActive(value: false);
				continue;
			}
			switch (allCardVector[j] / 100)
			{
			case 1:
				cardNormal.Find((j + 1).ToString()).gameObject.GetComponent<Image>().sprite = UIGame14Root.GetInstance().GetCardSprite(allCardVector[j] % 100);
				cardNormalS.Find((j + 1).ToString()).gameObject.GetComponent<Image>().sprite = UIGame14Root.GetInstance().GetCardSprite(allCardVector[j] % 100);
				break;
			case 2:
				cardNormal.Find((j + 1).ToString()).gameObject.GetComponent<Image>().sprite = UIGame14Root.GetInstance().GetCardSprite(allCardVector[j] % 100 + 32);
				cardNormalS.Find((j + 1).ToString()).gameObject.GetComponent<Image>().sprite = UIGame14Root.GetInstance().GetCardSprite(allCardVector[j] % 100 + 32);
				break;
			case 3:
				cardNormal.Find((j + 1).ToString()).gameObject.GetComponent<Image>().sprite = UIGame14Root.GetInstance().GetCardSprite(allCardVector[j] % 100 + 16);
				cardNormalS.Find((j + 1).ToString()).gameObject.GetComponent<Image>().sprite = UIGame14Root.GetInstance().GetCardSprite(allCardVector[j] % 100 + 16);
				break;
			case 4:
				cardNormal.Find((j + 1).ToString()).gameObject.GetComponent<Image>().sprite = UIGame14Root.GetInstance().GetCardSprite(allCardVector[j] % 100 + 48);
				cardNormalS.Find((j + 1).ToString()).gameObject.GetComponent<Image>().sprite = UIGame14Root.GetInstance().GetCardSprite(allCardVector[j] % 100 + 48);
				break;
			}
		}
		// upDateCard clears cardIndex and, unless screenCard is set, rebuilds originalCopy for the
		// redrawn hand.
		upDateCard();
	}

	/// <summary>
	/// Returns the selected cards as codes. Raised loose cards come first. Otherwise it returns a
	/// copy of the selected group's list, or null when neither a loose card nor a group is selected
	/// or the group is empty.
	/// </summary>
	public List<int> getCardIndex()
	{
		List<int> list = new List<int>();
		if (cardIndex.Count != 0)
		{
			foreach (int item in cardIndex)
			{
				list.Add(originalCard[item]);
			}
			return list;
		}
		if (groupIndex == 0)
		{
			return null;
		}
		for (int i = 0; i < cardGroup[groupIndex].Count; i++)
		{
			list.Add(cardGroup[groupIndex][i]);
		}
		if (list.Count == 0)
		{
			return null;
		}
		return list;
	}

	/// <summary>
	/// Removes cards the player played (given as server numbers) from the hand. A played card found
	/// in a stored group sends that group back into originalCard through deleteGroupCard, which
	/// renumbers later keys; then every slot is lowered and deleteCard removes the played codes and
	/// redraws.
	/// </summary>
	public void ResetCard(int[] getCard)
	{
		bool flag = false;
		List<int> list = new List<int>();
		for (int i = 0; i < getCard.Length; i++)
		{
			list.Add(Server2LocalValue(getCard[i]));
		}
		if (cardGroup.Count > 0)
		{
			for (int j = 0; j < cardGroup.Count; j++)
			{
				for (int k = 0; k < cardGroup[j + 1].Count; k++)
				{
					for (int l = 0; l < getCard.Length; l++)
					{
						if (list[l] == cardGroup[j + 1][k])
						{
							groupIndex = j + 1;
							deleteGroupCard();
							flag = true;
							break;
						}
					}
					if (flag)
					{
						break;
					}
				}
			}
		}
		MyResortGruopCard();
		deleteCard(list);
	}

	/// <summary>
	/// Turns the loose cards at the given originalCard positions into a new group under the lowest
	/// free key 1..6, removes them from originalCard by value and redraws the loose row.
	/// </summary>
	private void ToGroup(List<int> thecards)
	{
		List<int> list = new List<int>();
		// All codes are read before any removal, because each Remove shifts the positions that
		// follow.
		for (int i = 0; i < thecards.Count; i++)
		{
			list.Add(originalCard[thecards[i]]);
		}
		// Five-card groups are stored by rank, highest first, e.g. 105,112,103,107,109 becomes
		// 112,109,107,105,103.
		if (list.Count == 5)
		{
			for (int j = 0; j < list.Count - 1; j++)
			{
				for (int k = 0; k < list.Count - 1 - j; k++)
				{
					if (list[k] % 100 < list[k + 1] % 100)
					{
						int num = list[k];
						list[k] = list[k + 1];
						list[k + 1] = num;
					}
				}
			}
			for (int l = 0; l < list.Count; l++)
			{
				Debug.Log("当前存入的组合卡组为" + list[l]);
			}
		}
		for (int m = 1; m <= 6; m++)
		{
			if (!cardGroup.ContainsKey(m))
			{
				cardGroup.Add(m, list);
				cardIndex.Clear();
				break;
			}
		}
		for (int n = 0; n < list.Count; n++)
		{
			originalCard.Remove(list[n]);
		}
		ResourceCard(originalCard);
	}

	/// <summary>
	/// Recursively walks suit buckets from suit up to 5, adding to fiveCardType every five-card
	/// window of a bucket with at least five entries, keyed from count. The first four collected
	/// entries stay fixed and the fifth is swapped each time, so a bucket a..f yields a,b,c,d,e and
	/// a,b,c,d,f. A bucket of six or more that contains a rank-15 card has its last entry left out
	/// of the walk.
	/// </summary>
	private void FindFlushFive(int suit, int count)
	{
		if (fairType.ContainsKey(suit) && fairType[suit].Count >= 5)
		{
			copy.Clear();
			Length = fairType[suit].Count;
			if (fairType[suit].Count >= 6)
			{
				for (int j = 0; j < fairType[suit].Count; j++)
				{
					if (originalCopy[fairType[suit][j]] % 100 == 15)
					{
						Length = fairType[suit].Count - 1;
						break;
					}
				}
			}
			for (int k = 0; k < Length; k++)
			{
				copy.Add(fairType[suit][k]);
				if (copy.Count == 5)
				{
					List<int> list = new List<int>();
					fiveCardType.Add(count, list);
					fiveCardType[count].Add(copy[0]);
					fiveCardType[count].Add(copy[1]);
					fiveCardType[count].Add(copy[2]);
					fiveCardType[count].Add(copy[3]);
					fiveCardType[count].Add(copy[4]);
					count++;
					copy.RemoveAt(4);
				}
			}
		}
		if (suit > 4)
		{
			return;
		}
		FindFlushFive(suit + 1, count);
	}

	/// <summary>
	/// Looks for the run 2-3-4-5-6, reading ranks 14 and 15 as 1 and 2 and seeking the rank held in
	/// start, which FindLowStraight leaves at 2. Each hit restarts the scan at position 0 (i = -1),
	/// so the first card of each wanted rank is taken. Reaching start 7 stores the five positions,
	/// and AddDuplicateStraights adds variants that use later cards of the top rank. start ends at
	/// 1.
	/// </summary>
	private void FindSecondStraight()
	{
		copy.Clear();
		for (int i = 0; i < originalCopy.Count; i++)
		{
			int num = ((originalCopy[i] % 100 == 14 || originalCopy[i] % 100 == 15) ? (originalCopy[i] % 100 - 13) : (originalCopy[i] % 100));
			if (num != start)
			{
				continue;
			}
			start++;
			copy.Add(i);
			if (start == 7)
			{
				index++;
				List<int> list = new List<int>();
				fiveCardType.Add(index, list);
				fiveCardType[index].Add(copy[0]);
				fiveCardType[index].Add(copy[1]);
				fiveCardType[index].Add(copy[2]);
				fiveCardType[index].Add(copy[3]);
				fiveCardType[index].Add(copy[4]);
				AddDuplicateStraights(ref index, ref i);
				break;
			}
			i = -1;
		}
		copy.Clear();
		start = 1;
	}

	/// <summary>
	/// Lowers the selected group in both rows, hides its highlights and clears groupIndex; same
	/// steps as unGroup.
	/// </summary>
	public void LowerSelectedGroup()
	{
		if (groupIndex != 0)
		{
			groupCard.Find(groupIndex.ToString()).localPosition = new Vector3(groupCard.Find(groupIndex.ToString()).localPosition.x, 0f, 0f);
			setPackGroupBack(groupCard.Find(groupIndex.ToString()).gameObject, false);
			groupCardS.Find(groupIndex.ToString()).localPosition = new Vector3(groupCardS.Find(groupIndex.ToString()).localPosition.x, 0f, 0f);
			setPackGroupBack(groupCardS.Find(groupIndex.ToString()).gameObject, false);
		}
		groupIndex = 0;
	}

	/// <summary>
	/// Raises the current four-of-a-kind candidate from fiveCardType. Once those are used up, it
	/// walks stored groups from key start for a four of a kind whose rank beats cardNum. With
	/// isThan true it only sets MThanL and raises nothing. Running off the last group hides the
	/// group button and resets start, index and groupIndex for a new round.
	/// </summary>
	private void SelectFourKind(int cardNum, bool isThan, Big2HandType lastType)
	{
		// index -1 here means FindFourKinds stepped past the last candidate.
		if (fiveCardType.Count > 0 && index != -1)
		{
			if (isThan)
			{
				MThanL = true;
				return;
			}
			for (int i = 0; i < 5; i++)
			{
				cardIndex.Add(fiveCardType[index][i]);
				cardNormal.GetChild(fiveCardType[index][i]).localPosition = new Vector3(cardNormal.GetChild(fiveCardType[index][i]).localPosition.x, 34f, 0f);
				cardNormalS.GetChild(fiveCardType[index][i]).localPosition = new Vector3(cardNormalS.GetChild(fiveCardType[index][i]).localPosition.x, 34f, 0f);
			}
			type = CardType.normal;
			ButtonChange(type);
		}
		else if (cardGroup.Count > 0 && start > -1)
		{
			for (int j = start; j <= cardGroup.Count; j++)
			{
				// When the previous hand is a different type, the type order alone decides: a
				// weaker previous type is beaten, a stronger one ends the query. Equal types fall
				// through to the rank test.
				if (isThan && isFourKind(cardGroup[j]))
				{
					if (lastType > Big2HandType.fourKind)
					{
						Debug.Log("我有四带一  上家的牌型大于四带一");
						return;
					}
					if (lastType < Big2HandType.fourKind)
					{
						MThanL = true;
						Debug.Log("我有四带一  上家的牌型小于四带一");
						return;
					}
				}
				if (isFourKind(cardGroup[j]))
				{
					// Position 2 of a recognised four-of-a-kind list always belongs to the quad.
					// Ranks 1 and 2 become 14 and 15 through (code + 13) % 100, e.g. 202 -> 215 ->
					// 15.
					int num = ((cardGroup[j][2] % 100 == 1 || cardGroup[j][2] % 100 == 2) ? ((cardGroup[j][2] + 13) % 100) : (cardGroup[j][2] % 100));
					if (num > cardNum % 100)
					{
						if (isThan)
						{
							MThanL = true;
							return;
						}
						OnGroupCardClick(groupCard.Find(j.ToString()).gameObject);
						AddGroup(j);
						// Resume point for the next call; -1 marks that the last group was just
						// offered.
						start = j + 1;
						if (start > cardGroup.Count)
						{
							start = -1;
						}
						break;
					}
				}
				if (j >= cardGroup.Count)
				{
					groupBtn.gameObject.SetActive(value: false);
					groupBtnS.gameObject.SetActive(value: false);
					isClickBth = true;
					start = 1;
					index = -2;
					groupIndex = 0;
				}
			}
		}
		else
		{
			groupBtn.gameObject.SetActive(value: false);
			groupBtnS.gameObject.SetActive(value: false);
			isClickBth = true;
			start = 1;
			index = -2;
			groupIndex = 0;
		}
		Debug.Log("index++++++++++" + index + start);
	}

	/// <summary>
	/// Same redraw as ShowGroup; null also means originalCard.
	/// </summary>
	public void ResourceCard(List<int> value)
	{
		if (value == null)
		{
			value = originalCard;
		}
		for (int i = 0; i < 6; i++)
		{
			setPackGroupBack(groupCard.Find((i + 1).ToString()).gameObject, false);
			setPackGroupBack(groupCardS.Find((i + 1).ToString()).gameObject, false);
		}
		for (int j = 0; j < 13; j++)
		{
			cardNormal.Find((j + 1).ToString() + "/back").gameObject.SetActive(value: false);
			cardNormalS.Find((j + 1).ToString() + "/back").gameObject.SetActive(value: false);
			if (j >= value.Count)
			{
				cardNormal.Find((j + 1).ToString()).gameObject.SetActive(value: false);
				cardNormalS.Find((j + 1).ToString()).gameObject.SetActive(value: false);
				continue;
			}
			switch (value[j] / 100)
			{
			case 1:
				cardNormal.Find((j + 1).ToString()).gameObject.GetComponent<Image>().sprite = UIGame14Root.GetInstance().GetCardSprite(value[j] % 100);
				cardNormalS.Find((j + 1).ToString()).gameObject.GetComponent<Image>().sprite = UIGame14Root.GetInstance().GetCardSprite(value[j] % 100);
				break;
			case 2:
				cardNormal.Find((j + 1).ToString()).gameObject.GetComponent<Image>().sprite = UIGame14Root.GetInstance().GetCardSprite(value[j] % 100 + 32);
				cardNormalS.Find((j + 1).ToString()).gameObject.GetComponent<Image>().sprite = UIGame14Root.GetInstance().GetCardSprite(value[j] % 100 + 32);
				break;
			case 3:
				cardNormal.Find((j + 1).ToString()).gameObject.GetComponent<Image>().sprite = UIGame14Root.GetInstance().GetCardSprite(value[j] % 100 + 16);
				cardNormalS.Find((j + 1).ToString()).gameObject.GetComponent<Image>().sprite = UIGame14Root.GetInstance().GetCardSprite(value[j] % 100 + 16);
				break;
			case 4:
				cardNormal.Find((j + 1).ToString()).gameObject.GetComponent<Image>().sprite = UIGame14Root.GetInstance().GetCardSprite(value[j] % 100 + 48);
				cardNormalS.Find((j + 1).ToString()).gameObject.GetComponent<Image>().sprite = UIGame14Root.GetInstance().GetCardSprite(value[j] % 100 + 48);
				break;
			}
		}
		upDateCard();
	}

	/// <summary>
	/// Recursively compares anchor i with each later position j and records (i, j) in fairType when
	/// their ranks match; a different rank moves the anchor to j. Equal ranks must sit next to each
	/// other. Three cards of one rank at 4, 5 and 6 give (4,5) and (4,6) but not (5,6). Keys
	/// continue from index, which ends at -1.
	/// </summary>
	private void FindPairRun(int i, int j)
	{
		if (j >= originalCopy.Count)
		{
			index = -1;
			return;
		}
		if (originalCopy[i] % 100 == originalCopy[j] % 100)
		{
			List<int> list = new List<int>();
			index++;
			fairType.Add(index, list);
			fairType[index].Add(i);
			fairType[index].Add(j);
		}
		else
		{
			i = j;
		}
		FindPairRun(i, j + 1);
	}

	/// <summary>
	/// Picks the reference card from the sorted acceptCard. Under five cards it takes the last
	/// (highest) one; for a full house or four of a kind it takes the third from the end, which
	/// lies in the triple or quad; otherwise it takes position 4. A reference of rank 1 or 2 is
	/// raised by 13, e.g. 402 -&gt; 415. maxValue 0 with an empty isThan leaves it untouched.
	/// </summary>
	private void separate_Card(Big2HandType getMyCardType, List<int> isThan, ref int maxValue)
	{
		if (maxValue != 0 || isThan.Count != 0)
		{
			if (isThan.Count < 5)
			{
				maxValue = acceptCard[acceptCard.Count - 1];
			}
			else if (getMyCardType == Big2HandType.fullHouse || getMyCardType == Big2HandType.fourKind)
			{
				maxValue = acceptCard[acceptCard.Count - 3];
			}
			else
			{
				maxValue = acceptCard[4];
			}
			if (maxValue % 100 == 1 || maxValue % 100 == 2)
			{
				maxValue += 13;
			}
		}
	}

	/// <summary>
	/// Maps a server number to suit*100 + rank: 1..13 -&gt; 101..113, 17..29 -&gt; 301..313, 33..45
	/// -&gt; 201..213, 49..61 -&gt; 401..413, e.g. 35 -&gt; 203. Any other number is logged and
	/// gives -1.
	/// </summary>
	public int Server2LocalValue(int num)
	{
		int num2 = 0;
		if (num >= 1 && num <= 13)
		{
			num2 = num;
			return num2 + 100;
		}
		if (num >= 17 && num <= 29)
		{
			num2 = num - 16;
			return num2 + 300;
		}
		if (num >= 33 && num <= 45)
		{
			num2 = num - 32;
			return num2 + 200;
		}
		if (num >= 49 && num <= 61)
		{
			num2 = num - 48;
			return num2 + 400;
		}
		Debug.LogError("服务器发送下来的数字为++++++++++++++++++++ " + num);
		return -1;
	}

	/// <summary>
	/// Same mapping as Server2LocalValue.
	/// </summary>
	public int ToLocalValue(int num)
	{
		int num2 = 0;
		if (num >= 1 && num <= 13)
		{
			num2 = num;
			return num2 + 100;
		}
		if (num >= 17 && num <= 29)
		{
			num2 = num - 16;
			return num2 + 300;
		}
		if (num >= 33 && num <= 45)
		{
			num2 = num - 32;
			return num2 + 200;
		}
		if (num >= 49 && num <= 61)
		{
			num2 = num - 48;
			return num2 + 400;
		}
		Debug.LogError("服务器发送下来的数字为++++++++++++++++++++ " + num);
		return -1;
	}

	/// <summary>
	/// Lowers every rank above 13 in the first five entries by 13, e.g. 114 -&gt; 101; the list
	/// needs at least five entries.
	/// </summary>
	private void jiuzhen(List<int> thecards)
	{
		for (int i = 0; i < 5; i++)
		{
			if (thecards[i] % 100 > 13)
			{
				thecards[i] -= 13;
			}
		}
	}

	/// <summary>
	/// Lowers all group slots 1..6 and loose slots 1..13 in both rows and hides every highlight; no
	/// card data is touched.
	/// </summary>
	public void MyResortGruopCard()
	{
		for (int i = 1; i <= 6; i++)
		{
			groupCard.Find(i.ToString()).localPosition = new Vector3(groupCard.Find(i.ToString()).localPosition.x, 0f, 0f);
			setPackGroupBack(groupCard.Find(i.ToString()).gameObject, false);
			groupCardS.Find(i.ToString()).localPosition = new Vector3(groupCardS.Find(i.ToString()).localPosition.x, 0f, 0f);
			setPackGroupBack(groupCardS.Find(i.ToString()).gameObject, false);
		}
		for (int j = 1; j <= 13; j++)
		{
			cardNormal.Find(j.ToString()).localPosition = new Vector3(cardNormal.Find(j.ToString()).localPosition.x, 0f, 0f);
			cardNormal.Find(j + "/back").gameObject.SetActive(value: false);
			cardNormalS.Find(j.ToString()).localPosition = new Vector3(cardNormalS.Find(j.ToString()).localPosition.x, 0f, 0f);
			cardNormalS.Find(j + "/back").gameObject.SetActive(value: false);
		}
	}

	/// <summary>
	/// Same steps as MyResortGruopCard().
	/// </summary>
	public void ResetCardPositions()
	{
		for (int i = 1; i <= 6; i++)
		{
			groupCard.Find(i.ToString()).localPosition = new Vector3(groupCard.Find(i.ToString()).localPosition.x, 0f, 0f);
			setPackGroupBack(groupCard.Find(i.ToString()).gameObject, false);
			groupCardS.Find(i.ToString()).localPosition = new Vector3(groupCardS.Find(i.ToString()).localPosition.x, 0f, 0f);
			setPackGroupBack(groupCardS.Find(i.ToString()).gameObject, false);
		}
		for (int j = 1; j <= 13; j++)
		{
			cardNormal.Find(j.ToString()).localPosition = new Vector3(cardNormal.Find(j.ToString()).localPosition.x, 0f, 0f);
			cardNormal.Find(j + "/back").gameObject.SetActive(value: false);
			cardNormalS.Find(j.ToString()).localPosition = new Vector3(cardNormalS.Find(j.ToString()).localPosition.x, 0f, 0f);
			cardNormalS.Find(j + "/back").gameObject.SetActive(value: false);
		}
	}

	/// <summary>
	/// Same steps as ResetCard.
	/// </summary>
	public void MyResortGruopCard(int[] value)
	{
		bool flag = false;
		List<int> list = new List<int>();
		for (int i = 0; i < value.Length; i++)
		{
			list.Add(Server2LocalValue(value[i]));
		}
		if (cardGroup.Count > 0)
		{
			for (int j = 0; j < cardGroup.Count; j++)
			{
				for (int k = 0; k < cardGroup[j + 1].Count; k++)
				{
					for (int l = 0; l < value.Length; l++)
					{
						if (list[l] == cardGroup[j + 1][k])
						{
							groupIndex = j + 1;
							deleteGroupCard();
							flag = true;
							break;
						}
					}
					if (flag)
					{
						break;
					}
				}
			}
		}
		MyResortGruopCard();
		deleteCard(list);
	}

	/// <summary>
	/// Flips the clicked loose slot between raised and lowered, reading its position as the name
	/// minus 1 and checking it against cardIndex; cardIndex itself is left unchanged here.
	/// </summary>
	public void OnClickCard(GameObject thiscard)
	{
		Debug.Log("点击原始卡组  要把组合卡组归零");
		if (!cardIndex.Contains(int.Parse(thiscard.name) - 1))
		{
			Debug.Log("原始卡组抬起++++++++");
			thiscard.transform.Find("back").gameObject.SetActive(value: true);
			thiscard.transform.localPosition = new Vector3(thiscard.transform.localPosition.x, 34f, 0f);
		}
		else
		{
			Debug.Log("原始卡组放下++++++++++++");
			thiscard.transform.localPosition = new Vector3(thiscard.transform.localPosition.x, 0f, 0f);
			thiscard.transform.Find("back").gameObject.SetActive(value: false);
		}
	}

	/// <summary>
	/// Buckets originalCard positions by hundreds digit into fairType keys 1..4, then lets
	/// FindFlushFive key the windows from index + 1. fairType has to be empty first, since
	/// Dictionary.Add throws on an existing key.
	/// </summary>
	private void CollectFlushes()
	{
		List<int> list = new List<int>();
		List<int> list2 = new List<int>();
		List<int> list3 = new List<int>();
		List<int> list4 = new List<int>();
		fairType.Add(1, list);
		fairType.Add(2, list2);
		fairType.Add(3, list3);
		fairType.Add(4, list4);
		for (int i = 0; i < originalCard.Count; i++)
		{
			switch (originalCard[i] / 100)
			{
			case 1:
				fairType[1].Add(i);
				break;
			case 2:
				fairType[2].Add(i);
				break;
			case 3:
				fairType[3].Add(i);
				break;
			case 4:
				fairType[4].Add(i);
				break;
			}
		}
		FindFlushFive(1, index + 1);
	}

	/// <summary>
	/// Sets isOutOfLastCard when the selection (raised cards, or else the selected group) may be
	/// played over lastCards. When mustCard is given, a selection that lacks it returns early with
	/// the flag false. A selection that holds it still has to pass the comparison below.
	/// handCType must already be set by ButtonChange.
	/// </summary>
	public void CheckCanPlay(Big2HandType lastType, List<int> lastCards, int mustCard = 0)
	{
		int num = 0;
		acceptCard.Clear();
		isOutOfLastCard = false;
		List<int> list = new List<int>();
		if (cardIndex.Count > 0)
		{
			for (int i = 0; i < cardIndex.Count; i++)
			{
				list.Add(originalCard[cardIndex[i]]);
			}
		}
		else if (groupIndex != 0)
		{
			list = new List<int>(cardGroup[groupIndex]);
		}
		if (list.Count == 0)
		{
			return;
		}
		if (mustCard > 0)
		{
			for (int j = 0; j < list.Count; j++)
			{
				if (mustCard == list[j])
				{
					break;
				}
				if (j == list.Count - 1)
				{
					Debug.Log("当前必须包含" + mustCard);
					return;
				}
			}
		}
		if (lastCards.Count > 0)
		{
			for (int k = 0; k < lastCards.Count; k++)
			{
				acceptCard.Add(Server2LocalValue(lastCards[k]));
			}
			// Sorting lifts rank 1 in five-card hands and orders ascending, so separate_Card can
			// index the reference card into num.
			acceptCard = SortCards(acceptCard, lastType);
			Debug.Log("当前上家出的牌最大1的数为" + acceptCard[acceptCard.Count - 1]);
			separate_Card(lastType, lastCards, ref num);
			Debug.Log("当前上家出的牌最大2的数为" + num);
		}
		// When no shape was recognised, this returns without a comparison. If mustCard is set and
		// the selection is one card, handCType is forced to single first.
		if (handCType == Big2HandType.zero)
		{
			if (mustCard > 0 && list.Count == 1)
			{
				handCType = Big2HandType.single;
			}
			return;
		}
		if (lastCards.Count == 5)
		{
			// My five cards are sorted and then put highest rank first before list[0] or list[2]
			// is read.
			list = SortCards(list, handCType);
			list.Sort(CompareRankDescending);
			if (handCType == lastType)
			{
				switch (lastType)
				{
				case Big2HandType.fullHouse:
				case Big2HandType.fourKind:
				{
					// list[2] lies in the triple or quad for these shapes; ranks 2 and 1 count as
					// 15 and 14, e.g. 302 -> 15.
					int num2 = (list[2] % 100 == 2) ? 15 : ((list[2] % 100 == 1) ? 14 : (list[2] % 100));
					if (num % 100 < num2)
					{
						isOutOfLastCard = true;
					}
					break;
				}
				case Big2HandType.straight:
				case Big2HandType.flush:
				case Big2HandType.SFlush:
					Debug.Log("当前我的最大值为：" + list[0]);
					// A higher top rank wins; on equal rank the higher hundreds digit wins, e.g.
					// reference 310 loses to my 410.
					if (num % 100 < list[0] % 100)
					{
						isOutOfLastCard = true;
					}
					else if (num % 100 == list[0] % 100 && num / 100 < list[0] / 100)
					{
						isOutOfLastCard = true;
					}
					break;
				}
			}
			else if (handCType > lastType)
			{
				isOutOfLastCard = true;
			}
		}
		else if (handCType == lastType)
		{
			// Fewer than five cards: the shape has to match, and the first selected card stands
			// for the set, with ranks 2 and 1 counted as 15 and 14.
			int num3 = (list[0] % 100 == 2) ? 15 : ((list[0] % 100 == 1) ? 14 : (list[0] % 100));
			if (num % 100 < num3)
			{
				isOutOfLastCard = true;
			}
			else if (num % 100 == num3 && num / 100 < list[0] / 100)
			{
				isOutOfLastCard = true;
			}
		}
		else if (lastType == Big2HandType.zero && handCType != Big2HandType.zero)
		{
			isOutOfLastCard = true;
		}
	}

	/// <summary>
	/// Raises the current triple from lastCardType. Once those are used up, it walks stored
	/// three-card groups from key start for one whose rank, counting 1 and 2 as 14 and 15, beats
	/// cardNum. With isThan it only sets MThanL. Running out hides the group button and resets
	/// start, index and groupIndex.
	/// </summary>
	private void SelectTriple(int cardNum, bool isThan)
	{
		if (lastCardType.Count > 0 && index != -1)
		{
			if (isThan)
			{
				MThanL = true;
				return;
			}
			for (int i = 0; i < 3; i++)
			{
				cardIndex.Add(lastCardType[index][i]);
				cardNormal.GetChild(lastCardType[index][i]).localPosition = new Vector3(cardNormal.GetChild(lastCardType[index][i]).localPosition.x, 34f, 0f);
				cardNormalS.GetChild(lastCardType[index][i]).localPosition = new Vector3(cardNormalS.GetChild(lastCardType[index][i]).localPosition.x, 34f, 0f);
			}
			type = CardType.normal;
			ButtonChange(type);
		}
		else if (cardGroup.Count > 0 && start > -1)
		{
			for (int j = start; j <= cardGroup.Count; j++)
			{
				if (cardGroup[j].Count == 3)
				{
					int num = ((cardGroup[j][0] % 100 == 1 || cardGroup[j][0] % 100 == 2) ? ((cardGroup[j][0] + 13) % 100) : (cardGroup[j][0] % 100));
					if (num > cardNum % 100)
					{
						if (isThan)
						{
							MThanL = true;
							return;
						}
						OnGroupCardClick(groupCard.Find(j.ToString()).gameObject);
						AddGroup(j);
						start = j + 1;
						if (start > cardGroup.Count)
						{
							start = -1;
						}
						break;
					}
				}
				if (j >= cardGroup.Count)
				{
					groupBtn.gameObject.SetActive(value: false);
					groupBtnS.gameObject.SetActive(value: false);
					start = 1;
					index = -2;
					groupIndex = 0;
				}
			}
		}
		else
		{
			groupBtn.gameObject.SetActive(value: false);
			groupBtnS.gameObject.SetActive(value: false);
			start = 1;
			index = -2;
			groupIndex = 0;
		}
		Debug.Log("index++++++++++" + index + start);
	}

	/// <summary>
	/// When handed the loose row it stores gruopData as a new group through ToGroup. Otherwise it
	/// hides the slot one past the last key, which after a removal is the slot that just lost its
	/// group, and redraws every group slot in both rows.
	/// </summary>
	private void createOrDeleteGVector(GameObject thiscard, List<int> gruopData)
	{
		if (thiscard.name == "CardNormal")
		{
			ToGroup(gruopData);
			return;
		}
		groupCard.Find((cardGroup.Count + 1).ToString()).gameObject.SetActive(value: false);
		groupCardS.Find((cardGroup.Count + 1).ToString()).gameObject.SetActive(value: false);
		foreach (int key in cardGroup.Keys)
		{
			GameObject gameObject = groupCard.Find(key.ToString()).gameObject;
			gameObject.SetActive(value: true);
			if (key > 1)
			{
				// Each slot sits left of the previous one by 21 units per card of the previous
				// group plus 60, e.g. 165 after a five-card group.
				gameObject.transform.localPosition = new Vector3(groupCard.Find((key - 1).ToString()).localPosition.x - (cardGroup[key - 1].Count * 21 + 70) + 10f, 0f, 0f);
			}
			createMyVector(gameObject.transform, cardGroup[key]);
			GameObject gameObject2 = groupCardS.Find(key.ToString()).gameObject;
			gameObject2.SetActive(value: true);
			if (key > 1)
			{
				// The second row uses (count - 2) * 30 + 140, e.g. 230 after a five-card group.
				gameObject2.transform.localPosition = new Vector3(groupCardS.Find((key - 1).ToString()).localPosition.x - ((cardGroup[key - 1].Count - 2) * 30 + 140), 0f, 0f);
			}
			createMyVector(gameObject2.transform, cardGroup[key]);
		}
	}

	/// <summary>
	/// Adds one code per passing test for each five-card group: 4 straight flush, 0 straight, 1
	/// flush, 2 full house, 3 four of a kind, so a straight flush adds 4, 0 and 1. Straight
	/// reorders the group's own list in place.
	/// </summary>
	public List<int> getCardType()
	{
		int num = -1;
		List<int> list = new List<int>();
		if (cardGroup.Count > 0)
		{
			for (int i = 1; i <= cardGroup.Count; i++)
			{
				if (cardGroup[i].Count != 5)
				{
					continue;
				}
				if (Straight(cardGroup[i]) && isFlush(cardGroup[i]))
				{
					num = 4;
					list.Add(num);
				}
				if (Straight(cardGroup[i]))
				{
					num = 0;
					list.Add(num);
				}
				if (isFlush(cardGroup[i]))
				{
					num = 1;
					list.Add(num);
				}
				if (FullHouse(cardGroup[i]))
				{
					num = 2;
					list.Add(num);
				}
				if (isFourKind(cardGroup[i]))
				{
					num = 3;
					list.Add(num);
				}
			}
		}
		return list;
	}

	/// <summary>
	/// For the loose row it re-shows hidden slots 1..originalCard.Count. For the group row it
	/// re-shows each hidden group slot, places it left of the previous slot and redraws its images,
	/// while visible slots stay as they are. The second-row gap here is 27 units per card plus 113,
	/// e.g. 248 after a five-card group.
	/// </summary>
	private void getMyCard(Transform obj)
	{
		if (obj.name == "CardNormal")
		{
			for (int i = 1; i <= originalCard.Count; i++)
			{
				if (!cardNormal.Find(i.ToString()).gameObject.activeSelf)
				{
					cardNormal.Find(i.ToString()).gameObject.SetActive(value: true);
					cardNormalS.Find(i.ToString()).gameObject.SetActive(value: true);
				}
			}
		}
		else
		{
			if (cardGroup.Count == 0)
			{
				return;
			}
			foreach (int key in cardGroup.Keys)
			{
				GameObject gameObject = groupCard.Find(key.ToString()).gameObject;
				if (!gameObject.activeSelf)
				{
					gameObject.SetActive(value: true);
					if (key > 1)
					{
						gameObject.transform.localPosition = new Vector3(groupCard.Find((key - 1).ToString()).localPosition.x - (cardGroup[key - 1].Count * 21 + 70) + 10f, 0f, 0f);
					}
					createMyVector(gameObject.transform, cardGroup[key]);
				}
				GameObject gameObject2 = groupCardS.Find(key.ToString()).gameObject;
				if (!gameObject2.activeSelf)
				{
					gameObject2.SetActive(value: true);
					if (key > 1)
					{
						gameObject2.transform.localPosition = new Vector3(groupCardS.Find((key - 1).ToString()).localPosition.x - (cardGroup[key - 1].Count * 27 + 113), 0f, 0f);
					}
					createMyVector(gameObject2.transform, cardGroup[key]);
				}
			}
		}
	}

	/// <summary>
	/// Builds or reuses hint candidates for answering the previous hand, thecard given as server
	/// numbers. It then raises the next candidate, or with getMt true only records in MThanL
	/// whether one exists. num comes from separate_Card. Tables are rebuilt on the first call or
	/// when the type or num changes; otherwise repeated calls move index to the next candidate.
	/// </summary>
	public void SendCardType(Big2HandType cardType, List<int> thecard, Big2HandType lastType = Big2HandType.zero, bool getMt = false)
	{
		int num = 0;
		acceptCard.Clear();
		if (thecard.Count != 0)
		{
			for (int i = 0; i < thecard.Count; i++)
			{
				acceptCard.Add(Server2LocalValue(thecard[i]));
			}
			acceptCard = SortCards(acceptCard, cardType);
			Debug.Log("当前上家出的牌最大的数为.." + acceptCard[acceptCard.Count - 1]);
			if (acceptCard.Count == 5)
			{
				Debug.Log("修改后上家的牌为：" + acceptCard[0] + acceptCard[1] + acceptCard[2] + acceptCard[3] + acceptCard[4]);
			}
			separate_Card(cardType, thecard, ref num);
			Debug.Log("当前上家最大的数为.." + num);
		}
		// Lower every slot before a new candidate is raised; a getMt query leaves the screen as it
		// is.
		if (!getMt)
		{
			MyResortGruopCard();
		}
		// Any change in type or reference clears the tables and cursors so the Find call below
		// rebuilds them.
		if (!screenCard || pType != cardType || lastNum != num)
		{
			Debug.Log("进入状态重置");
			ClearGroupData();
			pType = cardType;
		}
		lastNum = num;
		Debug.Log("当前牌组类型为  " + cardType + "   当前getMt为" + getMt);
		// A zero type means there is nothing to beat.
		if (cardType == Big2HandType.zero)
		{
			MThanL = true;
			return;
		}
		switch (cardType)
		{
		case Big2HandType.single:
			FindSingle(num);
			Single(getMt);
			break;
		case Big2HandType.pair:
			FindPairs(num);
			SelectPair(num, getMt);
			break;
		case Big2HandType.triple:
			FindTriples(num);
			SelectTriple(num, getMt);
			break;
		case Big2HandType.fullHouse:
			// A weaker previous type is beaten by any full house, so the rank bar drops to 0; the
			// same applies to the next three shapes.
			if (lastType < Big2HandType.fullHouse)
			{
				num = 0;
			}
			FindFullHouses(num);
			FullHouse(num, getMt, lastType);
			break;
		case Big2HandType.fourKind:
			if (lastType < Big2HandType.fourKind)
			{
				num = 0;
			}
			FindFourKinds(num);
			SelectFourKind(num, getMt, lastType);
			break;
		case Big2HandType.straight:
			FindStraightCards(num);
			SelectStraight(num, getMt, lastType);
			break;
		case Big2HandType.flush:
			if (lastType < Big2HandType.flush)
			{
				num = 0;
			}
			FindFlushCards(num);
			SelectFlush(num, getMt, lastType);
			break;
		case Big2HandType.SFlush:
			if (lastType < Big2HandType.SFlush)
			{
				num = 0;
			}
			FindStraightFlushes(num);
			SFlush(num, getMt, lastType);
			break;
		}
		// Marks the tables as built, so the next call with the same type and num only moves index.
		screenCard = true;
	}

	/// <summary>
	/// Same cursor reset as ResetSearch; the candidate tables and screenCard stay.
	/// </summary>
	public void RestCardWhenAutoPlay()
	{
		index = -1;
		start = 1;
		start2 = 1;
	}

	/// <summary>
	/// Orders by rank only, ignoring the hundreds digit.
	/// </summary>
	private static int CompareRank(int a, int b)
	{
		if (a % 100 > b % 100)
		{
			return 1;
		}
		if (a % 100 < b % 100)
		{
			return -1;
		}
		return 0;
	}

	public void unGroup()
	{
		if (groupIndex != 0)
		{
			groupCard.Find(groupIndex.ToString()).localPosition = new Vector3(groupCard.Find(groupIndex.ToString()).localPosition.x, 0f, 0f);
			setPackGroupBack(groupCard.Find(groupIndex.ToString()).gameObject, false);
			groupCardS.Find(groupIndex.ToString()).localPosition = new Vector3(groupCardS.Find(groupIndex.ToString()).localPosition.x, 0f, 0f);
			setPackGroupBack(groupCardS.Find(groupIndex.ToString()).gameObject, false);
		}
		groupIndex = 0;
	}

	/// <summary>
	/// True only for exactly five cards sharing one hundreds digit; any other count gives false.
	/// </summary>
	private bool isFlush(List<int> thecards)
	{
		bool result = false;
		if (thecards.Count == 5)
		{
			for (int i = 0; i < 4; i++)
			{
				if (thecards[i] / 100 == thecards[i + 1] / 100)
				{
					result = true;
					continue;
				}
				result = false;
				break;
			}
		}
		return result;
	}

	/// <summary>
	/// Always clears the raised set. originalCopy is rebuilt from originalCard with ranks 1 and 2
	/// lifted by 13 (202 -&gt; 215) only while screenCard is false; with cached tables in use it
	/// stays as it is.
	/// </summary>
	public void upDateCard()
	{
		cardIndex.Clear();
		if (screenCard)
		{
			return;
		}
		originalCopy.Clear();
		for (int i = 0; i < originalCard.Count; i++)
		{
			originalCopy.Add(originalCard[i]);
		}
		for (int j = 0; j < originalCopy.Count; j++)
		{
			if (originalCopy[j] % 100 <= 2)
			{
				originalCopy[j] += 13;
			}
		}
	}

	/// <summary>
	/// Same steps as upDateCard.
	/// </summary>
	public void RefreshCopy()
	{
		cardIndex.Clear();
		if (screenCard)
		{
			return;
		}
		originalCopy.Clear();
		for (int i = 0; i < originalCard.Count; i++)
		{
			originalCopy.Add(originalCard[i]);
		}
		for (int j = 0; j < originalCopy.Count; j++)
		{
			if (originalCopy[j] % 100 <= 2)
			{
				originalCopy[j] += 13;
			}
		}
	}

	/// <summary>
	/// While screenCard is set it only advances index through the cached triples. Passing the end
	/// gives -1, which SelectTriple takes as the cue to scan stored groups, and a -2 left by an
	/// exhausted group scan becomes 0 so cycling starts over. Otherwise it rebuilds the table and
	/// points index at 0.
	/// </summary>
	private void FindTriples(int cardNum)
	{
		if (index > -1)
		{
			index++;
			if (index >= lastCardType.Count)
			{
				index = -1;
				return;
			}
		}
		Debug.Log("index" + index);
		if (screenCard)
		{
			Debug.Log("手牌没有发生变化 不需要从新筛选");
			if (index == -2)
			{
				index = 0;
			}
			return;
		}
		FindTripleRun(0, 1, cardNum);
		index = 0;
		Debug.Log(lastCardType.Count);
	}

	/// <summary>
	/// Steps index through cached candidates like FindTriples, or rebuilds them. Each triple above
	/// cardNum is joined with each pair whose first position differs from the triple's; both runs
	/// anchor on the first card of a rank, so pairs of the triple's own rank are left out. Pairs
	/// have no rank bar. Keys start at 0 because both runs leave index at -1.
	/// </summary>
	private void FindFullHouses(int cardNum)
	{
		if (index > -1)
		{
			index++;
			if (index >= fiveCardType.Count)
			{
				index = -1;
				return;
			}
		}
		if (screenCard)
		{
			Debug.Log("手牌没有发生变化 不需要从新筛选");
			if (index == -2)
			{
				index = 0;
			}
			return;
		}
		FindTripleRun(0, 1, cardNum);
		FindPairRun(0, 1);
		for (int i = 0; i < lastCardType.Count; i++)
		{
			for (int j = 0; j < fairType.Count; j++)
			{
				if (lastCardType[i][0] != fairType[j][0])
				{
					List<int> list = new List<int>();
					index++;
					fiveCardType.Add(index, list);
					fiveCardType[index].Add(lastCardType[i][0]);
					fiveCardType[index].Add(lastCardType[i][1]);
					fiveCardType[index].Add(lastCardType[i][2]);
					fiveCardType[index].Add(fairType[j][0]);
					fiveCardType[index].Add(fairType[j][1]);
				}
			}
		}
		index = 0;
	}

	/// <summary>
	/// Fills Image1..Image5 of a group slot from gruopData and hides images past its length. Ranks
	/// 14 and 15 are turned back into 1 and 2 inside the list itself, then the sprite offset
	/// follows the same hundreds-digit table as ShowGroup.
	/// </summary>
	private void createMyVector(Transform gruopVector, List<int> gruopData)
	{
		for (int i = 0; i < 5; i++)
		{
			if (i >= gruopData.Count)
			{
				gruopVector.Find("Image" + (i + 1)).gameObject.SetActive(value: false);
				continue;
			}
			gruopVector.Find("Image" + (i + 1)).gameObject.SetActive(value: true);
			if (gruopData[i] % 100 == 14 || gruopData[i] % 100 == 15)
			{
				gruopData[i] -= 13;
			}
			switch (gruopData[i] / 100)
			{
			case 1:
				gruopVector.Find("Image" + (i + 1)).gameObject.GetComponent<Image>().sprite = UIGame14Root.GetInstance().GetCardSprite(gruopData[i] % 100);
				break;
			case 2:
				gruopVector.Find("Image" + (i + 1)).gameObject.GetComponent<Image>().sprite = UIGame14Root.GetInstance().GetCardSprite(gruopData[i] % 100 + 32);
				break;
			case 3:
				gruopVector.Find("Image" + (i + 1)).gameObject.GetComponent<Image>().sprite = UIGame14Root.GetInstance().GetCardSprite(gruopData[i] % 100 + 16);
				break;
			case 4:
				gruopVector.Find("Image" + (i + 1)).gameObject.GetComponent<Image>().sprite = UIGame14Root.GetInstance().GetCardSprite(gruopData[i] % 100 + 48);
				break;
			}
		}
	}

	/// <summary>
	/// Sends the selected group's cards back to originalCard, ranks 14 and 15 lowered first. Later
	/// keys shift down by one to close the gap, e.g. with groups 1..3 and groupIndex 2, group 3
	/// moves to key 2 and key 3 is removed. The hand is then re-sorted and redrawn, loose slots
	/// re-shown and group slots redrawn. groupIndex has to name an existing key.
	/// </summary>
	private void deleteGroupCard()
	{
		Debug.Log("当前要移除的组合数组为 " + groupIndex);
		for (int i = 0; i < cardGroup[groupIndex].Count; i++)
		{
			if (cardGroup[groupIndex][i] % 100 == 14 || cardGroup[groupIndex][i] % 100 == 15)
			{
				cardGroup[groupIndex][i] -= 13;
			}
			originalCard.Add(cardGroup[groupIndex][i]);
		}
		if (groupIndex == cardGroup.Count)
		{
			cardGroup.Remove(groupIndex);
		}
		else
		{
			for (int j = groupIndex; j < cardGroup.Count; j++)
			{
				cardGroup[j] = cardGroup[j + 1];
			}
			cardGroup.Remove(cardGroup.Count);
		}
		softCard1();
		getMyCard(cardNormal);
		// The object passed is a group slot, not the loose row, so createOrDeleteGVector takes its
		// redraw path.
		createOrDeleteGVector(groupCard.Find(groupIndex.ToString()).gameObject, null);
		groupIndex = 0;
	}

	/// <summary>
	/// Carries out the GROUP/UNGROUP button. With a loose selection it forms a group from cardIndex
	/// and re-shows the group slots; with a group selected it dissolves it. screenCard is cleared
	/// first so the redraws rebuild originalCopy for the changed hand.
	/// </summary>
	public void RestServerMessage()
	{
		screenCard = false;
		groupBtn.gameObject.SetActive(value: false);
		groupBtnS.gameObject.SetActive(value: false);
		MyResortGruopCard();
		switch (type)
		{
		case CardType.normal:
			createOrDeleteGVector(cardNormal.gameObject, cardIndex);
			getMyCard(groupCard);
			MonoSingleton<SoundManager>.GetInstance().PlayEffect(MonoSingleton<LocManager>.GetInstance().GetSoundName(BigTwoSoundId.BigTwo_Group));
			break;
		case CardType.group:
			deleteGroupCard();
			MonoSingleton<SoundManager>.GetInstance().PlayEffect(MonoSingleton<LocManager>.GetInstance().GetSoundName(BigTwoSoundId.BigTwo_UnGroup));
			break;
		}
	}

	/// <summary>
	/// Recursively scans originalCopy, ordered by lifted rank, for five consecutive ranks below 15;
	/// copy holds the anchor. A card of rank anchor + start2 is appended and start2 grows. A lower
	/// rank is skipped, and a gap restarts the run at that card. A full run is stored, duplicates
	/// of its top rank are added, and the anchor moves to the next different rank, so overlapping
	/// runs such as 3-7 and 4-8 are both found. A rank-15 card ends the recursion.
	/// </summary>
	private void FindStraightRun(int first, int next)
	{
		if (next >= originalCopy.Count)
		{
			start2 = 1;
			index = -1;
			return;
		}
		if (originalCopy[first] % 100 + start2 == originalCopy[next] % 100 && originalCopy[next] % 100 < 15)
		{
			start2++;
			copy.Add(next);
			if (start2 >= 5)
			{
				List<int> list = new List<int>();
				index++;
				Debug.Log("当前五连的idenx为" + index);
				fiveCardType.Add(index, list);
				fiveCardType[index].Add(copy[0]);
				fiveCardType[index].Add(copy[1]);
				fiveCardType[index].Add(copy[2]);
				fiveCardType[index].Add(copy[3]);
				fiveCardType[index].Add(next);
				start2 = 1;
				AddDuplicateStraights(ref index, ref next);
				for (int i = first + 1; i < originalCopy.Count; i++)
				{
					if (originalCopy[i] % 100 != originalCopy[first] % 100)
					{
						first = i;
						copy.Clear();
						copy.Add(first);
						FindStraightRun(first, first + 1);
						return;
					}
				}
			}
			FindStraightRun(first, next + 1);
		}
		else if (originalCopy[first] % 100 + start2 > originalCopy[next] % 100 && originalCopy[next] % 100 < 15)
		{
			FindStraightRun(first, next + 1);
		}
		else if (originalCopy[next] % 100 < 15)
		{
			start2 = 1;
			first = next;
			copy.Clear();
			copy.Add(first);
			Debug.Log("此时既不相等也不相连");
			FindStraightRun(first, next + 1);
		}
	}

	/// <summary>
	/// Same walk as FindTripleRun, but four equal ranks above cardNum's rank are needed; it records
	/// i, i+1, i+2 and j, which depends on equal ranks sitting next to each other.
	/// </summary>
	private void FindFourRun(int i, int j, int cardNum)
	{
		if (j >= originalCopy.Count)
		{
			start2 = 1;
			index = -1;
			return;
		}
		if (originalCopy[i] % 100 == originalCopy[j] % 100 && originalCopy[j] % 100 > cardNum % 100)
		{
			start2++;
			if (start2 >= 4)
			{
				List<int> list = new List<int>();
				index++;
				lastCardType.Add(index, list);
				lastCardType[index].Add(i);
				lastCardType[index].Add(i + 1);
				lastCardType[index].Add(i + 2);
				lastCardType[index].Add(j);
			}
		}
		else
		{
			start2 = 1;
			i = j;
		}
		FindFourRun(i, j + 1, cardNum);
	}

	/// <summary>
	/// Same flow as SelectFourKind for full houses: raise the current fiveCardType candidate, else
	/// scan stored groups from start, comparing position 2, which lies in the triple, with cardNum.
	/// When the group scan runs out, groupIndex is left as it is.
	/// </summary>
	private void FullHouse(int cardNum, bool isThan, Big2HandType lastType)
	{
		if (fiveCardType.Count > 0 && index != -1)
		{
			if (isThan)
			{
				MThanL = true;
				return;
			}
			for (int i = 0; i < 5; i++)
			{
				cardIndex.Add(fiveCardType[index][i]);
				cardNormal.GetChild(fiveCardType[index][i]).localPosition = new Vector3(cardNormal.GetChild(fiveCardType[index][i]).localPosition.x, 34f, 0f);
				cardNormalS.GetChild(fiveCardType[index][i]).localPosition = new Vector3(cardNormalS.GetChild(fiveCardType[index][i]).localPosition.x, 34f, 0f);
			}
			type = CardType.normal;
			ButtonChange(type);
		}
		else if (cardGroup.Count > 0 && start > -1)
		{
			for (int j = start; j <= cardGroup.Count; j++)
			{
				if (isThan && FullHouse(cardGroup[j]))
				{
					if (lastType > Big2HandType.fullHouse)
					{
						Debug.Log("上家的牌型 大于 三代二");
						return;
					}
					if (lastType < Big2HandType.fullHouse)
					{
						MThanL = true;
						Debug.Log("上家的牌型 小于 三代二");
						return;
					}
				}
				if (FullHouse(cardGroup[j]))
				{
					int num = ((cardGroup[j][2] % 100 == 1 || cardGroup[j][2] % 100 == 2) ? ((cardGroup[j][2] + 13) % 100) : (cardGroup[j][2] % 100));
					if (num > cardNum % 100)
					{
						if (isThan)
						{
							MThanL = true;
							Debug.Log("组合卡组 三代二 能大于上家");
							return;
						}
						OnGroupCardClick(groupCard.Find(j.ToString()).gameObject);
						AddGroup(j);
						start = j + 1;
						if (start > cardGroup.Count)
						{
							start = -1;
						}
						break;
					}
				}
				if (j >= cardGroup.Count)
				{
					groupBtn.gameObject.SetActive(value: false);
					groupBtnS.gameObject.SetActive(value: false);
					isClickBth = true;
					start = 1;
					index = -2;
				}
			}
		}
		else
		{
			groupBtn.gameObject.SetActive(value: false);
			groupBtnS.gameObject.SetActive(value: false);
			isClickBth = true;
			start = 1;
			index = -2;
			groupIndex = 0;
		}
		Debug.Log("index++++++++++" + index + start);
	}

	private void Awake()
	{
		_instence = this;
	}

	public void RecordServerMessage()
	{
		screenCard = false;
		groupBtn.gameObject.SetActive(value: false);
		groupBtnS.gameObject.SetActive(value: false);
		MyResortGruopCard();
		switch (type)
		{
		case CardType.normal:
			createOrDeleteGVector(cardNormal.gameObject, cardIndex);
			getMyCard(groupCard);
			MonoSingleton<SoundManager>.GetInstance().PlayEffect(MonoSingleton<LocManager>.GetInstance().GetSoundName(BigTwoSoundId.BigTwo_Group));
			break;
		case CardType.group:
			deleteGroupCard();
			MonoSingleton<SoundManager>.GetInstance().PlayEffect(MonoSingleton<LocManager>.GetInstance().GetSoundName(BigTwoSoundId.BigTwo_UnGroup));
			break;
		}
	}

	public List<int> getMyCarType()
	{
		int num = -1;
		List<int> list = new List<int>();
		if (cardGroup.Count > 0)
		{
			for (int i = 1; i <= cardGroup.Count; i++)
			{
				if (cardGroup[i].Count != 5)
				{
					continue;
				}
				if (Straight(cardGroup[i]) && isFlush(cardGroup[i]))
				{
					num = 4;
					list.Add(num);
				}
				if (Straight(cardGroup[i]))
				{
					num = 0;
					list.Add(num);
				}
				if (isFlush(cardGroup[i]))
				{
					num = 1;
					list.Add(num);
				}
				if (FullHouse(cardGroup[i]))
				{
					num = 2;
					list.Add(num);
				}
				if (isFourKind(cardGroup[i]))
				{
					num = 3;
					list.Add(num);
				}
			}
		}
		return list;
	}

	/// <summary>
	/// Resets the cursors and empties every candidate table, so the next search rebuilds from the
	/// current hand.
	/// </summary>
	public void ClearGroupData()
	{
		ResetSearch();
		screenCard = false;
		fairType.Clear();
		lastCardType.Clear();
		fiveCardType.Clear();
		copy.Clear();
	}

	/// <summary>
	/// Same steps as ClearGroupData.
	/// </summary>
	public void ResetGroupData()
	{
		ResetSearch();
		screenCard = false;
		fairType.Clear();
		lastCardType.Clear();
		fiveCardType.Clear();
		copy.Clear();
	}

	/// <summary>
	/// Same steps as OnClickCard.
	/// </summary>
	public void OnFindCard(GameObject thiscard)
	{
		Debug.Log("点击原始卡组  要把组合卡组归零");
		if (!cardIndex.Contains(int.Parse(thiscard.name) - 1))
		{
			Debug.Log("原始卡组抬起++++++++");
			thiscard.transform.Find("back").gameObject.SetActive(value: true);
			thiscard.transform.localPosition = new Vector3(thiscard.transform.localPosition.x, 34f, 0f);
		}
		else
		{
			Debug.Log("原始卡组放下++++++++++++");
			thiscard.transform.localPosition = new Vector3(thiscard.transform.localPosition.x, 0f, 0f);
			thiscard.transform.Find("back").gameObject.SetActive(value: false);
		}
	}

	/// <summary>
	/// Same steps as getCardIndex.
	/// </summary>
	public List<int> getSeelctCard()
	{
		List<int> list = new List<int>();
		if (cardIndex.Count != 0)
		{
			foreach (int item in cardIndex)
			{
				list.Add(originalCard[item]);
			}
			return list;
		}
		if (groupIndex == 0)
		{
			return null;
		}
		for (int i = 0; i < cardGroup[groupIndex].Count; i++)
		{
			list.Add(cardGroup[groupIndex][i]);
		}
		if (list.Count == 0)
		{
			return null;
		}
		return list;
	}

	public void ResetSearch()
	{
		index = -1;
		start = 1;
		start2 = 1;
	}

	/// <summary>
	/// Sorts the given list in place by rank and rewrites it. 10-J-Q-K-A is detected by an ace
	/// first, a ten next and a king last. The ace is moved to the end as 14 so the gaps become 1. jiuzhen then
	/// lowers every rank above 13 by 13. Callers pass cardGroup lists directly, so their order
	/// changes after this call.
	/// </summary>
	private bool Straight(List<int> thecards)
	{
		if (thecards.Count != 5)
		{
			return false;
		}
		thecards.Sort(CompareRank);
		Debug.Log("排序后的数组为 ：" + thecards[0] + thecards[1] + thecards[2] + thecards[3] + thecards[4]);
		// Example: 101,110,111,112,113 becomes 110,111,112,113,114.
		if (thecards[0] % 100 == 1 && thecards[1] % 100 == 10 && thecards[4] % 100 == 13)
		{
			int num = thecards[0] + 13;
			for (int i = 0; i < 4; i++)
			{
				thecards[i] = thecards[i + 1];
			}
			thecards[4] = num;
		}
		Debug.Log("如果是10JQKA ：" + thecards[0] + thecards[1] + thecards[2] + thecards[3] + thecards[4]);
		// Every gap between neighbours has to be exactly 1, e.g. 3,4,5,6,7.
		if (Math.Abs(thecards[4] % 100 - thecards[3] % 100) == Math.Abs(thecards[3] % 100 - thecards[2] % 100) && Math.Abs(thecards[3] % 100 - thecards[2] % 100) == Math.Abs(thecards[2] % 100 - thecards[1] % 100) && Math.Abs(thecards[2] % 100 - thecards[1] % 100) == Math.Abs(thecards[1] % 100 - thecards[0] % 100) && Math.Abs(thecards[1] % 100 - thecards[0] % 100) == 1)
		{
			// jiuzhen runs on both paths, so a lifted 114 is back to 101 when the caller reads the
			// list.
			jiuzhen(thecards);
			return true;
		}
		jiuzhen(thecards);
		return false;
	}

	/// <summary>
	/// Reports "a first" only when a has the higher rank and treats every other pair as equal.
	/// </summary>
	private static int CompareRankDescending(int a, int b)
	{
		if (a % 100 > b % 100)
		{
			return -1;
		}
		return 0;
	}

	/// <summary>
	/// Sorts originalCard by rank and then hundreds digit, moves rank 1 and then rank 2 cards to
	/// the end, and redraws.
	/// </summary>
	public void softCard1()
	{
		originalCard = SortCards(originalCard, Big2HandType.zero);
		softCard(1);
		softCard(2);
		ResourceCard(originalCard);
	}

	/// <summary>
	/// Same steps as softCard1.
	/// </summary>
	public void SortHand()
	{
		originalCard = SortCards(originalCard, Big2HandType.zero);
		softCard(1);
		softCard(2);
		ResourceCard(originalCard);
	}

	/// <summary>
	/// Steps index through cached pairs like FindTriples, or rebuilds pairs that beat cardNum. A
	/// pair of cardNum's own rank needs a higher hundreds digit than cardNum, so cardNum must be a
	/// full code such as 407. Any pair of higher rank is taken. num runs one ahead of i.
	/// </summary>
	private void FindPairs(int cardNum)
	{
		if (index > -1)
		{
			index++;
			if (index >= lastCardType.Count)
			{
				index = -1;
				return;
			}
		}
		Debug.Log("index" + index);
		if (screenCard)
		{
			Debug.Log("手牌没有发生变化 不需要从新筛选");
			if (index == -2)
			{
				index = 0;
			}
			return;
		}
		int num = 1;
		for (int i = 0; i < originalCopy.Count - 1; i++)
		{
			if (num >= originalCopy.Count)
			{
				num = originalCopy.Count - 1;
			}
			if (originalCopy[i] % 100 == originalCopy[num] % 100 && originalCopy[num] % 100 == cardNum % 100)
			{
				if (originalCopy[num] / 100 > cardNum / 100)
				{
					List<int> list = new List<int>();
					index++;
					lastCardType.Add(index, list);
					lastCardType[index].Add(i);
					lastCardType[index].Add(num);
				}
			}
			else if (originalCopy[i] % 100 == originalCopy[num] % 100 && originalCopy[num] % 100 > cardNum % 100)
			{
				List<int> list2 = new List<int>();
				index++;
				lastCardType.Add(index, list2);
				lastCardType[index].Add(i);
				lastCardType[index].Add(num);
				if (num + 1 >= originalCopy.Count)
				{
					break;
				}
				// A third card of the same rank keeps the anchor, so (i, i+2) is tried next;
				// otherwise the scan jumps past the pair. Cards at 4, 5 and 6 give (4,5) and
				// (4,6).
				if (originalCopy[i] % 100 == originalCopy[num + 1] % 100)
				{
					i--;
				}
				else
				{
					i = num - 1;
				}
			}
			num++;
		}
		index = 0;
		Debug.Log(lastCardType.Count);
	}

	/// <summary>
	/// Also sets handCType to triple when it matches.
	/// </summary>
	private bool isTriple(List<int> myCardType)
	{
		if (myCardType.Count == 3 && myCardType[0] % 100 == myCardType[1] % 100 && myCardType[2] % 100 == myCardType[1] % 100)
		{
			handCType = Big2HandType.triple;
			Debug.Log("是三条");
			return true;
		}
		return false;
	}

	/// <summary>
	/// When index is -1, picks the first fiveCardType candidate whose position-4 card beats cardNum
	/// by rank, or ties on rank with a higher hundreds digit. It then raises that candidate; if
	/// none is left, it scans stored flush groups from start, comparing cardGroup[k][4] with rank 1
	/// counted as 14. With isThan it only sets MThanL.
	/// </summary>
	private void SelectFlush(int cardNum, bool isThan, Big2HandType lastType)
	{
		Debug.Log("在同花顺中判断同花的 index为:" + index + " 当前的typelast" + lastType);
		if (index == -1)
		{
			for (int i = 0; i < fiveCardType.Count; i++)
			{
				if (originalCopy[fiveCardType[i][4]] % 100 > cardNum % 100)
				{
					index = i;
					break;
				}
				if (originalCopy[fiveCardType[i][4]] % 100 == cardNum % 100 && originalCopy[fiveCardType[i][4]] / 100 > cardNum / 100)
				{
					index = i;
					break;
				}
			}
		}
		if (fiveCardType.Count > 0 && index > -1 && index < fiveCardType.Count)
		{
			if (isThan)
			{
				Debug.Log("手牌同花能大于上家");
				MThanL = true;
				return;
			}
			for (int j = 0; j < 5; j++)
			{
				cardIndex.Add(fiveCardType[index][j]);
				cardNormal.GetChild(fiveCardType[index][j]).localPosition = new Vector3(cardNormal.GetChild(fiveCardType[index][j]).localPosition.x, 34f, 0f);
				cardNormalS.GetChild(fiveCardType[index][j]).localPosition = new Vector3(cardNormalS.GetChild(fiveCardType[index][j]).localPosition.x, 34f, 0f);
			}
			type = CardType.normal;
			ButtonChange(type);
		}
		else if (cardGroup.Count > 0 && start > -1)
		{
			for (int k = start; k <= cardGroup.Count; k++)
			{
				if (isThan && isFlush(cardGroup[k]))
				{
					if (lastType > Big2HandType.flush)
					{
						Debug.Log("我有同花   上家的牌型大于同花");
						return;
					}
					if (lastType < Big2HandType.flush)
					{
						MThanL = true;
						Debug.Log("我有同花   上家的牌型小于同花");
						return;
					}
					Debug.Log("组合牌组  上家的牌型等于同花");
				}
				if (isFlush(cardGroup[k]))
				{
					int num = ((cardGroup[k][4] % 100 == 1) ? ((cardGroup[k][4] + 13) % 100) : (cardGroup[k][4] % 100));
					if (num > cardNum % 100)
					{
						if (isThan)
						{
							Debug.Log("组合卡组 同花 中  数字大于上家");
							MThanL = true;
							return;
						}
						OnGroupCardClick(groupCard.Find(k.ToString()).gameObject);
						AddGroup(k);
						start = k + 1;
						if (start > cardGroup.Count)
						{
							start = -1;
						}
						break;
					}
				}
				// Equal rank is settled by the full code, so a higher hundreds digit wins.
				if (isFlush(cardGroup[k]) && cardGroup[k][4] % 100 == cardNum % 100 && cardGroup[k][4] > cardNum)
				{
					if (isThan)
					{
						Debug.Log("组合卡组 同花 中  花色大于上家");
						MThanL = true;
						return;
					}
					OnGroupCardClick(groupCard.Find(k.ToString()).gameObject);
					AddGroup(k);
					start = k + 1;
					if (start > cardGroup.Count)
					{
						start = -1;
					}
					break;
				}
				if (k >= cardGroup.Count)
				{
					groupBtn.gameObject.SetActive(value: false);
					groupBtnS.gameObject.SetActive(value: false);
					isClickBth = true;
					start = 1;
					index = -1;
					groupIndex = 0;
				}
			}
		}
		else
		{
			groupBtn.gameObject.SetActive(value: false);
			groupBtnS.gameObject.SetActive(value: false);
			isClickBth = true;
			start = 1;
			index = -1;
			groupIndex = 0;
		}
	}

	/// <summary>
	/// Same steps as CheckCanPlay.
	/// </summary>
	public void CheckOutCard(Big2HandType lastType, List<int> lastCards, int mustCard = 0)
	{
		int num = 0;
		acceptCard.Clear();
		isOutOfLastCard = false;
		List<int> list = new List<int>();
		if (cardIndex.Count > 0)
		{
			for (int i = 0; i < cardIndex.Count; i++)
			{
				list.Add(originalCard[cardIndex[i]]);
			}
		}
		else if (groupIndex != 0)
		{
			list = new List<int>(cardGroup[groupIndex]);
		}
		if (list.Count == 0)
		{
			return;
		}
		if (mustCard > 0)
		{
			for (int j = 0; j < list.Count; j++)
			{
				if (mustCard == list[j])
				{
					break;
				}
				if (j == list.Count - 1)
				{
					Debug.Log("当前必须包含" + mustCard);
					return;
				}
			}
		}
		if (lastCards.Count > 0)
		{
			for (int k = 0; k < lastCards.Count; k++)
			{
				acceptCard.Add(Server2LocalValue(lastCards[k]));
			}
			acceptCard = SortCards(acceptCard, lastType);
			Debug.Log("当前上家出的牌最大1的数为" + acceptCard[acceptCard.Count - 1]);
			separate_Card(lastType, lastCards, ref num);
			Debug.Log("当前上家出的牌最大2的数为" + num);
		}
		if (handCType == Big2HandType.zero)
		{
			if (mustCard > 0 && list.Count == 1)
			{
				handCType = Big2HandType.single;
			}
			return;
		}
		if (lastCards.Count == 5)
		{
			list = SortCards(list, handCType);
			list.Sort(CompareRankDescending);
			if (handCType == lastType)
			{
				switch (lastType)
				{
				case Big2HandType.fullHouse:
				case Big2HandType.fourKind:
				{
					int num2 = (list[2] % 100 == 2) ? 15 : ((list[2] % 100 == 1) ? 14 : (list[2] % 100));
					if (num % 100 < num2)
					{
						isOutOfLastCard = true;
					}
					break;
				}
				case Big2HandType.straight:
				case Big2HandType.flush:
				case Big2HandType.SFlush:
					Debug.Log("当前我的最大值为：" + list[0]);
					if (num % 100 < list[0] % 100)
					{
						isOutOfLastCard = true;
					}
					else if (num % 100 == list[0] % 100 && num / 100 < list[0] / 100)
					{
						isOutOfLastCard = true;
					}
					break;
				}
			}
			else if (handCType > lastType)
			{
				isOutOfLastCard = true;
			}
		}
		else if (handCType == lastType)
		{
			int num3 = (list[0] % 100 == 2) ? 15 : ((list[0] % 100 == 1) ? 14 : (list[0] % 100));
			if (num % 100 < num3)
			{
				isOutOfLastCard = true;
			}
			else if (num % 100 == num3 && num / 100 < list[0] / 100)
			{
				isOutOfLastCard = true;
			}
		}
		else if (lastType == Big2HandType.zero && handCType != Big2HandType.zero)
		{
			isOutOfLastCard = true;
		}
	}

	/// <summary>
	/// Picking a group other than the current one reclassifies it through ButtonChange and makes it
	/// current; picking the current group again clears groupIndex. Either way the loose selection
	/// is dropped and type becomes group.
	/// </summary>
	public void SelectGroup(int Num)
	{
		type = CardType.group;
		cardIndex.Clear();
		if (groupIndex == 0 || groupIndex != Num)
		{
			ButtonChange(type, Num.ToString());
			groupIndex = Num;
		}
		else
		{
			groupIndex = 0;
		}
	}

	/// <summary>
	/// While screenCard is set it only advances index. Otherwise it finds all straights into
	/// fiveCardType and copies into lastCardType, keyed from 0, those whose five cards share one
	/// hundreds digit. The lists are the same objects held in fiveCardType. index ends at -1 so
	/// SFlush picks the first candidate that beats cardNum.
	/// </summary>
	private void FindStraightFlushes(int cardNum)
	{
		if (index > -1)
		{
			index++;
		}
		if (screenCard)
		{
			Debug.Log("手牌没有发生变化 不需要从新筛选");
			return;
		}
		FindStraights();
		List<int> list = new List<int>();
		for (int i = 0; i < fiveCardType.Count; i++)
		{
			for (int j = 0; j < fiveCardType[i].Count; j++)
			{
				list.Add(originalCopy[fiveCardType[i][j]]);
			}
			if (isFlush(list))
			{
				if (index == -1)
				{
					index++;
				}
				lastCardType.Add(index, fiveCardType[i]);
				index++;
			}
			list.Clear();
		}
		index = -1;
	}

	/// <summary>
	/// Recognises a full house in a five-card list whose equal ranks sit together: three at the
	/// front with a pair behind, or a pair in front of three, e.g. 105,205,305,109,409.
	/// </summary>
	private bool FullHouse(List<int> cardL)
	{
		if (cardL.Count != 5)
		{
			return false;
		}
		Debug.Log("当前是否是三代二 ：" + cardL[0] + cardL[1] + cardL[2] + cardL[3] + cardL[4]);
		if (cardL[2] % 100 == cardL[0] % 100)
		{
			if (cardL[2] % 100 == cardL[1] % 100 && cardL[3] % 100 == cardL[4] % 100)
			{
				Debug.Log("是三代二");
				return true;
			}
		}
		else if (cardL[2] % 100 == cardL[4] % 100 && cardL[2] % 100 == cardL[3] % 100 && cardL[1] % 100 == cardL[0] % 100)
		{
			Debug.Log("是三代二");
			return true;
		}
		return false;
	}

	/// <summary>
	/// Builds the selection as codes, either the raised loose cards or a copy of the group named by
	/// myname's last character. It then sets handCType by testing shapes in order, so later matches
	/// override earlier ones: pair, triple, straight, flush, both together as straight flush, four
	/// of a kind, full house. The group button is hidden first and shown for any recognised shape
	/// of two or more cards. One card gives single and none gives zero.
	/// </summary>
	private void ButtonChange(CardType type, string myname = null)
	{
		List<int> list = new List<int>();
		groupBtn.gameObject.SetActive(value: false);
		groupBtnS.gameObject.SetActive(value: false);
		if (type == CardType.normal)
		{
			groupBtn.transform.Find("Image").GetComponent<Image>().sprite = img[0];
			groupBtn.transform.Find("Text").GetComponent<Text>().text = "GROUP";
			groupBtnS.transform.Find("Image").GetComponent<Image>().sprite = img[0];
			groupBtnS.transform.Find("Text").GetComponent<Text>().text = "GROUP";
			if (cardIndex.Count >= 2)
			{
				// Positions sorted high to low, so list holds the cards from the rightmost raised
				// slot leftwards.
				cardIndex.Sort(CompareDescending);
			}
			for (int i = 0; i < cardIndex.Count; i++)
			{
				Debug.Log("当前点击起来的数为" + cardIndex[i] + "转换后为" + originalCard[cardIndex[i]]);
				list.Add(originalCard[cardIndex[i]]);
			}
		}
		else
		{
			groupBtn.transform.Find("Image").GetComponent<Image>().sprite = img[1];
			groupBtn.transform.Find("Text").GetComponent<Text>().text = "UNGROUP";
			groupBtnS.transform.Find("Image").GetComponent<Image>().sprite = img[1];
			groupBtnS.transform.Find("Text").GetComponent<Text>().text = "UNGROUP";
			// Only the last character is read, which covers keys 1..9.
			int num4 = int.Parse(myname.Substring(myname.Length - 1, 1));
			for (int j = 0; j < cardGroup[num4].Count; j++)
			{
				list.Add(cardGroup[num4][j]);
			}
		}
		bool flag = false;
		bool flag2 = false;
		handCType = Big2HandType.zero;
		if (list.Count >= 2)
		{
			if (isPair(list))
			{
				groupBtn.gameObject.SetActive(value: true);
				groupBtnS.gameObject.SetActive(value: true);
				Debug.Log("是对子");
			}
			if (isTriple(list))
			{
				groupBtn.gameObject.SetActive(value: true);
				groupBtnS.gameObject.SetActive(value: true);
				Debug.Log("是三条");
			}
			// Straight reorders list in place, so the flush and later tests see the rank-sorted
			// order.
			if (Straight(list))
			{
				handCType = Big2HandType.straight;
				groupBtn.gameObject.SetActive(value: true);
				groupBtnS.gameObject.SetActive(value: true);
				flag2 = true;
				Debug.Log("是顺子");
			}
			if (isFlush(list))
			{
				handCType = Big2HandType.flush;
				groupBtn.gameObject.SetActive(value: true);
				groupBtnS.gameObject.SetActive(value: true);
				flag = true;
				Debug.Log("是同花");
			}
			if (flag2 && flag)
			{
				handCType = Big2HandType.SFlush;
				groupBtn.gameObject.SetActive(value: true);
				groupBtnS.gameObject.SetActive(value: true);
				Debug.Log("是同花顺");
			}
			if (isFourKind(list))
			{
				handCType = Big2HandType.fourKind;
				groupBtn.gameObject.SetActive(value: true);
				groupBtnS.gameObject.SetActive(value: true);
				Debug.Log("是四带一");
			}
			if (FullHouse(list))
			{
				handCType = Big2HandType.fullHouse;
				groupBtn.gameObject.SetActive(value: true);
				groupBtnS.gameObject.SetActive(value: true);
				Debug.Log("是三代二");
			}
		}
		else if (list.Count == 1)
		{
			handCType = Big2HandType.single;
		}
		else
		{
			Debug.Log("什么牌型都不是");
			handCType = Big2HandType.zero;
		}
	}

	/// <summary>
	/// Orders by plain integer value, highest first.
	/// </summary>
	private static int CompareDescending(int i, int j)
	{
		if (i > j)
		{
			return -1;
		}
		if (i < j)
		{
			return 1;
		}
		return 0;
	}

	/// <summary>
	/// Same steps as SendCardType.
	/// </summary>
	public void UpdateServerMessage(Big2HandType cardType, List<int> thecard, Big2HandType lastType = Big2HandType.zero, bool getMt = false)
	{
		int num = 0;
		acceptCard.Clear();
		if (thecard.Count != 0)
		{
			for (int i = 0; i < thecard.Count; i++)
			{
				acceptCard.Add(Server2LocalValue(thecard[i]));
			}
			acceptCard = SortCards(acceptCard, cardType);
			Debug.Log("当前上家出的牌最大的数为.." + acceptCard[acceptCard.Count - 1]);
			if (acceptCard.Count == 5)
			{
				Debug.Log("修改后上家的牌为：" + acceptCard[0] + acceptCard[1] + acceptCard[2] + acceptCard[3] + acceptCard[4]);
			}
			separate_Card(cardType, thecard, ref num);
			Debug.Log("当前上家最大的数为.." + num);
		}
		if (!getMt)
		{
			MyResortGruopCard();
		}
		if (!screenCard || pType != cardType || lastNum != num)
		{
			Debug.Log("进入状态重置");
			ClearGroupData();
			pType = cardType;
		}
		lastNum = num;
		Debug.Log("当前牌组类型为  " + cardType + "   当前getMt为" + getMt);
		if (cardType == Big2HandType.zero)
		{
			MThanL = true;
			return;
		}
		switch (cardType)
		{
		case Big2HandType.single:
			FindSingle(num);
			Single(getMt);
			break;
		case Big2HandType.pair:
			FindPairs(num);
			SelectPair(num, getMt);
			break;
		case Big2HandType.triple:
			FindTriples(num);
			SelectTriple(num, getMt);
			break;
		case Big2HandType.fullHouse:
			if (lastType < Big2HandType.fullHouse)
			{
				num = 0;
			}
			FindFullHouses(num);
			FullHouse(num, getMt, lastType);
			break;
		case Big2HandType.fourKind:
			if (lastType < Big2HandType.fourKind)
			{
				num = 0;
			}
			FindFourKinds(num);
			SelectFourKind(num, getMt, lastType);
			break;
		case Big2HandType.straight:
			FindStraightCards(num);
			SelectStraight(num, getMt, lastType);
			break;
		case Big2HandType.flush:
			if (lastType < Big2HandType.flush)
			{
				num = 0;
			}
			FindFlushCards(num);
			SelectFlush(num, getMt, lastType);
			break;
		case Big2HandType.SFlush:
			if (lastType < Big2HandType.SFlush)
			{
				num = 0;
			}
			FindStraightFlushes(num);
			SFlush(num, getMt, lastType);
			break;
		}
		screenCard = true;
	}

	/// <summary>
	/// Raises the originalCopy position found by FindSingle, which is also the slot index, and
	/// marks the selection as a single. With index -1 nothing happens.
	/// </summary>
	private void Single(bool isThan)
	{
		if (index != -1)
		{
			if (isThan)
			{
				MThanL = true;
				return;
			}
			cardIndex.Add(index);
			cardNormal.GetChild(index).localPosition = new Vector3(cardNormal.GetChild(index).localPosition.x, 34f, 0f);
			groupBtn.gameObject.SetActive(value: false);
			cardNormalS.GetChild(index).localPosition = new Vector3(cardNormalS.GetChild(index).localPosition.x, 34f, 0f);
			groupBtnS.gameObject.SetActive(value: false);
			handCType = Big2HandType.single;
		}
	}

	/// <summary>
	/// Raises the named group slot in both rows with highlights when it is not the selected one,
	/// otherwise lowers it and hides the group button. groupIndex is not changed here, so the
	/// Select methods call this before AddGroup updates it.
	/// </summary>
	public void OnGroupCardClick(GameObject group)
	{
		int num = int.Parse(group.name);
		Debug.Log("当前组合卡组为:" + num + "当前的groupIndex" + groupIndex);
		if (groupIndex == 0 || groupIndex != num)
		{
			Debug.Log("组合卡组抬起");
			groupCard.Find(num.ToString()).localPosition = new Vector3(groupCard.Find(num.ToString()).localPosition.x, 34f, 0f);
			groupCardS.Find(num.ToString()).localPosition = new Vector3(groupCardS.Find(num.ToString()).localPosition.x, 34f, 0f);
			setPackGroupBack(groupCard.Find(num.ToString()).gameObject, true);
			setPackGroupBack(groupCardS.Find(num.ToString()).gameObject, true);
		}
		else if (groupIndex == num)
		{
			Debug.Log("组合卡组放下");
			groupCard.Find(num.ToString()).localPosition = new Vector3(groupCard.Find(num.ToString()).localPosition.x, 0f, 0f);
			groupCardS.Find(num.ToString()).localPosition = new Vector3(groupCardS.Find(num.ToString()).localPosition.x, 0f, 0f);
			setPackGroupBack(groupCard.Find(num.ToString()).gameObject, false);
			setPackGroupBack(groupCardS.Find(num.ToString()).gameObject, false);
			groupBtn.gameObject.SetActive(value: false);
			groupBtnS.gameObject.SetActive(value: false);
		}
	}

	private void Update()
	{
	}

	/// <summary>
	/// When index is -1, picks the first straight flush whose top card, after lowering ranks above
	/// 13 and sorting as SFlush, beats cardNum by rank or ties on rank with a higher full code. It
	/// then raises that candidate; if none is left, it scans stored groups that are both flush and
	/// straight, as SelectStraight does.
	/// </summary>
	private void SFlush(int cardNum, bool isThan, Big2HandType lastType)
	{
		if (index == -1)
		{
			for (int i = 0; i < lastCardType.Count; i++)
			{
				int num = 0;
				List<int> list = new List<int>();
				for (int j = 0; j < 5; j++)
				{
					list.Add((originalCopy[lastCardType[i][j]] % 100 > 13) ? (originalCopy[lastCardType[i][j]] - 13) : originalCopy[lastCardType[i][j]]);
				}
				// For SFlush, SortCards puts one lifted 14 back to 1, so 10-J-Q-K-A reports its 13
				// as the top card.
				num = SortCards(list, Big2HandType.SFlush)[4];
				if (num % 100 > cardNum % 100)
				{
					index = i;
					break;
				}
				if (num % 100 == cardNum % 100 && num > cardNum)
				{
					index = i;
					break;
				}
			}
		}
		if (lastCardType.Count > 0 && index > -1 && index < lastCardType.Count)
		{
			if (isThan)
			{
				MThanL = true;
				return;
			}
			for (int k = 0; k < 5; k++)
			{
				cardIndex.Add(lastCardType[index][k]);
				cardNormal.GetChild(lastCardType[index][k]).localPosition = new Vector3(cardNormal.GetChild(lastCardType[index][k]).localPosition.x, 34f, 0f);
				cardNormalS.GetChild(lastCardType[index][k]).localPosition = new Vector3(cardNormalS.GetChild(lastCardType[index][k]).localPosition.x, 34f, 0f);
			}
			type = CardType.normal;
			ButtonChange(type);
		}
		else if (cardGroup.Count > 0 && start > -1)
		{
			for (int l = start; l <= cardGroup.Count; l++)
			{
				if (isThan && isFlush(cardGroup[l]) && Straight(cardGroup[l]))
				{
					if (lastType > Big2HandType.SFlush)
					{
						Debug.Log("我有同花顺   上家的牌型也不能大于同花");
						return;
					}
					if (lastType < Big2HandType.SFlush)
					{
						MThanL = true;
						Debug.Log("我有同花顺   上家的牌型小于同花顺");
						return;
					}
					Debug.Log("组合牌组  上家的牌型等于同花顺");
				}
				if (isFlush(cardGroup[l]) && Straight(cardGroup[l]))
				{
					int num2 = ((cardGroup[l][4] % 100 == 1) ? ((cardGroup[l][4] + 13) % 100) : (cardGroup[l][4] % 100));
					if (num2 > cardNum % 100)
					{
						if (isThan)
						{
							MThanL = true;
							return;
						}
						OnGroupCardClick(groupCard.Find(l.ToString()).gameObject);
						AddGroup(l);
						start = l + 1;
						if (start > cardGroup.Count)
						{
							start = -1;
						}
						break;
					}
				}
				if (isFlush(cardGroup[l]) && Straight(cardGroup[l]) && cardGroup[l][4] % 100 == cardNum % 100 && cardGroup[l][4] > cardNum)
				{
					if (isThan)
					{
						MThanL = true;
						return;
					}
					OnGroupCardClick(groupCard.Find(l.ToString()).gameObject);
					AddGroup(l);
					start = l + 1;
					if (start > cardGroup.Count)
					{
						start = -1;
					}
					break;
				}
				if (l >= cardGroup.Count)
				{
					groupBtn.gameObject.SetActive(value: false);
					groupBtnS.gameObject.SetActive(value: false);
					isClickBth = true;
					start = 1;
					index = -1;
					groupIndex = 0;
				}
			}
		}
		else
		{
			groupBtn.gameObject.SetActive(value: false);
			groupBtnS.gameObject.SetActive(value: false);
			isClickBth = true;
			start = 1;
			index = -1;
			groupIndex = 0;
		}
		Debug.Log(isClickBth);
	}

	/// <summary>
	/// Also sets handCType to pair when it matches.
	/// </summary>
	private bool isPair(List<int> thecards)
	{
		if (thecards.Count == 2 && thecards[0] % 100 == thecards[1] % 100)
		{
			handCType = Big2HandType.pair;
			Debug.Log("是对子");
			return true;
		}
		return false;
	}

	/// <summary>
	/// Steps index like FindTriples, or rebuilds by pairing each quad with every card of another
	/// rank as the fifth card, so one quad in a 13-card hand gives 9 candidates.
	/// </summary>
	private void FindFourKinds(int cardNum)
	{
		if (index > -1)
		{
			index++;
			if (index >= fiveCardType.Count)
			{
				index = -1;
				return;
			}
		}
		if (screenCard)
		{
			Debug.Log("手牌没有发生变化 不需要从新筛选");
			if (index == -2)
			{
				index = 0;
			}
			return;
		}
		FindFourRun(0, 1, cardNum);
		for (int i = 0; i < lastCardType.Count; i++)
		{
			for (int j = 0; j < originalCopy.Count; j++)
			{
				if (originalCopy[lastCardType[i][0]] % 100 != originalCopy[j] % 100)
				{
					List<int> list = new List<int>();
					index++;
					fiveCardType.Add(index, list);
					fiveCardType[index].Add(lastCardType[i][0]);
					fiveCardType[index].Add(lastCardType[i][1]);
					fiveCardType[index].Add(lastCardType[i][2]);
					fiveCardType[index].Add(lastCardType[i][3]);
					fiveCardType[index].Add(j);
				}
			}
		}
		index = 0;
	}

	/// <summary>
	/// Every group slot needs at least five children, each with a "back" object.
	/// </summary>
	private void setPackGroupBack(GameObject pack, bool showBack)
	{
		for (int i = 0; i < 5; i++)
		{
			pack.transform.GetChild(i).Find("back").gameObject.SetActive(showBack);
		}
	}

	/// <summary>
	/// Same steps as OnGroupCardClick.
	/// </summary>
	public void OnClickGroup(GameObject group)
	{
		int num = int.Parse(group.name);
		Debug.Log("当前组合卡组为:" + num + "当前的groupIndex" + groupIndex);
		if (groupIndex == 0 || groupIndex != num)
		{
			Debug.Log("组合卡组抬起");
			groupCard.Find(num.ToString()).localPosition = new Vector3(groupCard.Find(num.ToString()).localPosition.x, 34f, 0f);
			groupCardS.Find(num.ToString()).localPosition = new Vector3(groupCardS.Find(num.ToString()).localPosition.x, 34f, 0f);
			setPackGroupBack(groupCard.Find(num.ToString()).gameObject, true);
			setPackGroupBack(groupCardS.Find(num.ToString()).gameObject, true);
		}
		else if (groupIndex == num)
		{
			Debug.Log("组合卡组放下");
			groupCard.Find(num.ToString()).localPosition = new Vector3(groupCard.Find(num.ToString()).localPosition.x, 0f, 0f);
			groupCardS.Find(num.ToString()).localPosition = new Vector3(groupCardS.Find(num.ToString()).localPosition.x, 0f, 0f);
			setPackGroupBack(groupCard.Find(num.ToString()).gameObject, false);
			setPackGroupBack(groupCardS.Find(num.ToString()).gameObject, false);
			groupBtn.gameObject.SetActive(value: false);
			groupBtnS.gameObject.SetActive(value: false);
		}
	}

	/// <summary>
	/// Raises the current pair candidate, or walks stored two-card groups from start. A group of
	/// cardNum's rank with a higher hundreds digit is taken first, then any group whose rank,
	/// counting 1 and 2 as 14 and 15, beats cardNum. With isThan it only sets MThanL. Running out
	/// resets start, index and groupIndex.
	/// </summary>
	private void SelectPair(int cardNum, bool isThan)
	{
		if (lastCardType.Count > 0 && index != -1)
		{
			if (isThan)
			{
				MThanL = true;
				return;
			}
			cardNormal.GetChild(lastCardType[index][0]).localPosition = new Vector3(cardNormal.GetChild(lastCardType[index][0]).localPosition.x, 34f, 0f);
			cardNormal.GetChild(lastCardType[index][1]).localPosition = new Vector3(cardNormal.GetChild(lastCardType[index][1]).localPosition.x, 34f, 0f);
			cardNormalS.GetChild(lastCardType[index][0]).localPosition = new Vector3(cardNormalS.GetChild(lastCardType[index][0]).localPosition.x, 34f, 0f);
			cardNormalS.GetChild(lastCardType[index][1]).localPosition = new Vector3(cardNormalS.GetChild(lastCardType[index][1]).localPosition.x, 34f, 0f);
			cardIndex.Add(lastCardType[index][0]);
			cardIndex.Add(lastCardType[index][1]);
			type = CardType.normal;
			Debug.Log("点击对子++++++++++++");
			ButtonChange(type);
		}
		else if (cardGroup.Count > 0 && start > -1)
		{
			int num = 0;
			for (int i = start; i <= cardGroup.Count; i++)
			{
				if (cardGroup[i].Count == 2 && cardGroup[i][0] % 100 == cardNum % 100 && cardGroup[i][0] / 100 > cardNum / 100)
				{
					if (isThan)
					{
						MThanL = true;
						return;
					}
					OnGroupCardClick(groupCard.Find(i.ToString()).gameObject);
					AddGroup(i);
					start = i + 1;
					if (start > cardGroup.Count)
					{
						start = -1;
					}
					break;
				}
				if (cardGroup[i].Count == 2)
				{
					int num2 = ((cardGroup[i][0] % 100 == 1 || cardGroup[i][0] % 100 == 2) ? ((cardGroup[i][0] + 13) % 100) : (cardGroup[i][0] % 100));
					num = num2;
					if (num2 > cardNum % 100)
					{
						if (isThan)
						{
							MThanL = true;
							return;
						}
						OnGroupCardClick(groupCard.Find(i.ToString()).gameObject);
						AddGroup(i);
						start = i + 1;
						if (start > cardGroup.Count)
						{
							start = -1;
						}
						break;
					}
				}
				if (i >= cardGroup.Count)
				{
					Debug.Log("进入pair隐藏组合按钮了");
					groupBtn.gameObject.SetActive(value: false);
					groupBtnS.gameObject.SetActive(value: false);
					start = 1;
					index = -2;
					groupIndex = 0;
				}
			}
		}
		else
		{
			Debug.Log("进入pair隐藏组合按钮了");
			groupBtn.gameObject.SetActive(value: false);
			groupBtnS.gameObject.SetActive(value: false);
			start = 1;
			index = -2;
			groupIndex = 0;
		}
		Debug.Log("index++++++++++" + index + start);
	}

	/// <summary>
	/// Recursively counts equal ranks from anchor i, counting only ranks above cardNum's. When
	/// start2 reaches 3 it records i, i+1 and j, so four equal cards at 2..5 give (2,3,4) and
	/// (2,3,5). Any other card moves the anchor to j. Ends with start2 at 1 and index at -1.
	/// </summary>
	private void FindTripleRun(int i, int j, int cardNum)
	{
		if (j >= originalCopy.Count)
		{
			start2 = 1;
			index = -1;
			return;
		}
		if (originalCopy[i] % 100 == originalCopy[j] % 100 && originalCopy[j] % 100 > cardNum % 100)
		{
			start2++;
			if (start2 >= 3)
			{
				List<int> list = new List<int>();
				index++;
				lastCardType.Add(index, list);
				lastCardType[index].Add(i);
				lastCardType[index].Add(i + 1);
				lastCardType[index].Add(j);
			}
		}
		else
		{
			start2 = 1;
			i = j;
		}
		FindTripleRun(i, j + 1, cardNum);
	}

	/// <summary>
	/// Same steps as ResortCard.
	/// </summary>
	public void upDateCard1()
	{
		cardIndex.Clear();
		groupIndex = 0;
	}

	/// <summary>
	/// Picks the first candidate whose top card beats the reference. Ranks are folded back to 1..13
	/// and sorted as straight so A-2-3-4-5 tops at 5.
	/// </summary>
	private void SelectStraight(int cardNum, bool isThan, Big2HandType lastType)
	{
		Debug.Log("当前原始手牌是否有能大于上家的五连" + fiveCardType.Count);
		if (index == -1)
		{
			for (int i = 0; i < fiveCardType.Count; i++)
			{
				int num = 0;
				List<int> list = new List<int>();
				for (int j = 0; j < 5; j++)
				{
					// Lifted ranks are put back to 1..13 before sorting, so the top card follows
					// straight rules: A-2-3-4-5 tops at 5, 10-J-Q-K-A at 14.
					list.Add((originalCopy[fiveCardType[i][j]] % 100 > 13) ? (originalCopy[fiveCardType[i][j]] - 13) : originalCopy[fiveCardType[i][j]]);
				}
				num = SortCards(list, Big2HandType.straight)[4];
				if (num % 100 > cardNum % 100)
				{
					index = i;
					break;
				}
				if (num % 100 == cardNum % 100 && num > cardNum)
				{
					index = i;
					break;
				}
			}
		}
		if (fiveCardType.Count > 0 && index > -1 && index < fiveCardType.Count)
		{
			if (isThan)
			{
				Debug.Log("手牌五连能大于上家");
				MThanL = true;
				return;
			}
			for (int k = 0; k < 5; k++)
			{
				cardIndex.Add(fiveCardType[index][k]);
				cardNormal.GetChild(fiveCardType[index][k]).localPosition = new Vector3(cardNormal.GetChild(fiveCardType[index][k]).localPosition.x, 34f, 0f);
				cardNormalS.GetChild(fiveCardType[index][k]).localPosition = new Vector3(cardNormalS.GetChild(fiveCardType[index][k]).localPosition.x, 34f, 0f);
			}
			type = CardType.normal;
			ButtonChange(type);
		}
		else if (cardGroup.Count > 0 && start > -1)
		{
			for (int l = start; l <= cardGroup.Count; l++)
			{
				if (Straight(cardGroup[l]))
				{
					Debug.Log("如果我有五连  那么数组中第一个数为" + cardGroup[l][0] + "最后一个数为" + cardGroup[l][4]);
				}
				if (isThan && Straight(cardGroup[l]))
				{
					if (lastType > Big2HandType.straight)
					{
						Debug.Log("我有五连   上家的牌型大于五连");
						return;
					}
					if (lastType < Big2HandType.straight)
					{
						MThanL = true;
						Debug.Log("我有五连   上家的牌型也不会小于五连");
						return;
					}
					Debug.Log("组合牌组  上家的牌型等于五连");
				}
				if (Straight(cardGroup[l]))
				{
					int num2 = ((cardGroup[l][4] % 100 == 1) ? ((cardGroup[l][4] + 13) % 100) : (cardGroup[l][4] % 100));
					if (num2 > cardNum % 100)
					{
						if (isThan)
						{
							Debug.Log("组合牌组五连能大于上家  数字大于上家");
							MThanL = true;
							return;
						}
						OnGroupCardClick(groupCard.Find(l.ToString()).gameObject);
						AddGroup(l);
						start = l + 1;
						if (start > cardGroup.Count)
						{
							start = -1;
						}
						break;
					}
				}
				if (Straight(cardGroup[l]) && cardGroup[l][4] % 100 == cardNum % 100 && cardGroup[l][4] > cardNum)
				{
					if (isThan)
					{
						Debug.Log("组合牌组五连能大于上家  花色大于上家");
						MThanL = true;
						return;
					}
					OnGroupCardClick(groupCard.Find(l.ToString()).gameObject);
					AddGroup(l);
					start = l + 1;
					if (start > cardGroup.Count)
					{
						start = -1;
					}
					break;
				}
				if (l >= cardGroup.Count)
				{
					groupBtn.gameObject.SetActive(value: false);
					groupBtnS.gameObject.SetActive(value: false);
					isClickBth = true;
					start = 1;
					index = -1;
					groupIndex = 0;
				}
			}
		}
		else
		{
			groupBtnS.gameObject.SetActive(value: false);
			groupBtn.gameObject.SetActive(value: false);
			isClickBth = true;
			start = 1;
			index = -1;
			groupIndex = 0;
		}
	}

	/// <summary>
	/// Sorts in place and returns the same list, by rank and then by hundreds digit. For exactly
	/// five cards, rank 1 first becomes 14. The first 14 goes back to 1 for SFlush, or for straight
	/// when a 3 is present, because &amp;&amp; binds tighter than ||. E.g. straight
	/// 101,202,303,404,105 stays 101,202,303,404,105, while 101,110,111,112,113 becomes
	/// 110,111,112,113,114.
	/// </summary>
	private List<int> SortCards(List<int> thecards, Big2HandType type)
	{
		bool flag = false;
		if (thecards.Count == 5)
		{
			for (int i = 0; i < 5; i++)
			{
				if (thecards[i] % 100 == 3)
				{
					flag = true;
				}
				if (thecards[i] % 100 == 1)
				{
					thecards[i] += 13;
				}
			}
		}
		if (flag && type == Big2HandType.straight || type == Big2HandType.SFlush)
		{
			for (int j = 0; j < 5; j++)
			{
				if (thecards[j] % 100 == 14)
				{
					thecards[j] -= 13;
					break;
				}
			}
		}
		for (int k = 0; k < thecards.Count - 1; k++)
		{
			for (int l = 0; l < thecards.Count - 1 - k; l++)
			{
				if (thecards[l] % 100 > thecards[l + 1] % 100)
				{
					int num = thecards[l];
					thecards[l] = thecards[l + 1];
					thecards[l + 1] = num;
				}
			}
		}
		for (int m = 0; m < thecards.Count - 1; m++)
		{
			for (int n = 0; n < thecards.Count - 1 - m; n++)
			{
				if (thecards[n] % 100 == thecards[n + 1] % 100 && thecards[n] / 100 > thecards[n + 1] / 100)
				{
					int num2 = thecards[n];
					thecards[n] = thecards[n + 1];
					thecards[n + 1] = num2;
				}
			}
		}
		return thecards;
	}

	/// <summary>
	/// Moves index one step, then returns the first originalCopy position from there holding a card
	/// that beats cardNum: a higher rank, or the same rank with a higher hundreds digit.
	/// originalCopy is ordered by lifted rank, so the first hit is the lowest winning card. If
	/// index reaches the end it becomes -1 and nothing is searched.
	/// </summary>
	private void FindSingle(int cardNum)
	{
		if (index != -1)
		{
			index++;
			if (index >= originalCopy.Count)
			{
				index = -1;
				return;
			}
		}
		for (int i = ((index == -1) ? 0 : index); i < originalCopy.Count; i++)
		{
			if (originalCopy[i] % 100 == cardNum % 100 && originalCopy[i] / 100 > cardNum / 100)
			{
				index = i;
				return;
			}
			if (originalCopy[i] % 100 > cardNum % 100)
			{
				index = i;
				return;
			}
		}
	}

	/// <summary>
	/// While the card after position b has the same rank, adds another straight made of copy[0..3]
	/// plus that card, e.g. two 7s at positions 8 and 9 give runs ending at 8 and at 9. a and b are
	/// ref, so the caller's key counter and scan position move along.
	/// </summary>
	private void AddDuplicateStraights(ref int a, ref int b)
	{
		if (b + 1 >= originalCopy.Count)
		{
			return;
		}
		if (originalCopy[b] % 100 == originalCopy[b + 1] % 100)
		{
			b++;
			a++;
			List<int> list = new List<int>();
			fiveCardType.Add(a, list);
			fiveCardType[a].Add(copy[0]);
			fiveCardType[a].Add(copy[1]);
			fiveCardType[a].Add(copy[2]);
			fiveCardType[a].Add(copy[3]);
			fiveCardType[a].Add(b);
			AddDuplicateStraights(ref a, ref b);
		}
	}

	/// <summary>
	/// cardNum plays no part in building the table; SelectFlush applies it when choosing.
	/// </summary>
	private void FindFlushCards(int cardNum)
	{
		if (index > -1)
		{
			index++;
		}
		if (screenCard)
		{
			Debug.Log("手牌没有发生变化 不需要从新筛选");
			return;
		}
		CollectFlushes();
	}

	/// <summary>
	/// Removes one matching code per played card, rebuilds originalCopy with the 1/2 lift even
	/// while screenCard is set, clears the selection and redraws.
	/// </summary>
	private void deleteCard(List<int> playedCards)
	{
		for (int i = 0; i < playedCards.Count; i++)
		{
			originalCard.Remove(playedCards[i]);
		}
		originalCopy.Clear();
		for (int j = 0; j < originalCard.Count; j++)
		{
			originalCopy.Add(originalCard[j]);
		}
		for (int k = 0; k < originalCopy.Count; k++)
		{
			if (originalCopy[k] % 100 <= 2)
			{
				originalCopy[k] += 13;
			}
		}
		cardIndex.Clear();
		ResourceCard(originalCard);
	}

	/// <summary>
	/// Same steps as SelectGroup.
	/// </summary>
	public void AddGroup(int Num)
	{
		type = CardType.group;
		cardIndex.Clear();
		if (groupIndex == 0 || groupIndex != Num)
		{
			ButtonChange(type, Num.ToString());
			groupIndex = Num;
		}
		else
		{
			groupIndex = 0;
		}
	}

	/// <summary>
	/// Same steps as OriginalCard.
	/// </summary>
	public void setCard(List<int> value)
	{
		cardIndex.Clear();
		type = CardType.normal;
		for (int i = 0; i < value.Count; i++)
		{
			cardIndex.Add(value[i]);
		}
		ButtonChange(type);
	}

	/// <summary>
	/// Recognises four of a kind in a five-card list whose equal ranks sit together, four at
	/// positions 0..3 or at 1..4, e.g. 104,204,304,404,111.
	/// </summary>
	private bool isFourKind(List<int> theCard)
	{
		if (theCard.Count != 5)
		{
			return false;
		}
		if (theCard[0] % 100 == theCard[2] % 100)
		{
			if (theCard[0] % 100 == theCard[1] % 100 && theCard[2] % 100 == theCard[3] % 100)
			{
				Debug.Log("四带一");
				return true;
			}
		}
		else if (theCard[4] % 100 == theCard[2] % 100 && theCard[4] % 100 == theCard[3] % 100 && theCard[1] % 100 == theCard[2] % 100)
		{
			Debug.Log("四带一");
			return true;
		}
		return false;
	}

	/// <summary>
	/// FindLowStraight and FindSecondStraight cover runs through ranks 1 and 2, which originalCopy
	/// holds as 14 and 15, where FindStraightRun cannot link them to 3. The order matters:
	/// FindLowStraight leaves start at 2 for the second search, and copy needs position 0 as the
	/// anchor before FindStraightRun. Keys continue through index across all three.
	/// </summary>
	private void FindStraights()
	{
		FindLowStraight();
		FindSecondStraight();
		copy.Add(0);
		FindStraightRun(0, 1);
		index = -1;
	}

	/// <summary>
	/// Same scan as FindSecondStraight for ranks 1..5, reading 14 and 15 as 1 and 2; start is set
	/// to 2 on exit whether or not a run was found.
	/// </summary>
	private void FindLowStraight()
	{
		copy.Clear();
		for (int i = 0; i < originalCopy.Count; i++)
		{
			int num = ((originalCopy[i] % 100 == 14 || originalCopy[i] % 100 == 15) ? (originalCopy[i] % 100 - 13) : (originalCopy[i] % 100));
			if (num != start)
			{
				continue;
			}
			start++;
			copy.Add(i);
			if (start == 6)
			{
				index++;
				List<int> list = new List<int>();
				fiveCardType.Add(index, list);
				fiveCardType[index].Add(copy[0]);
				fiveCardType[index].Add(copy[1]);
				fiveCardType[index].Add(copy[2]);
				fiveCardType[index].Add(copy[3]);
				fiveCardType[index].Add(copy[4]);
				AddDuplicateStraights(ref index, ref i);
				break;
			}
			i = -1;
		}
		start = 2;
	}

	/// <summary>
	/// cardNum plays no part in building the table; SelectStraight compares each candidate's top
	/// card.
	/// </summary>
	private void FindStraightCards(int cardNum)
	{
		if (index > -1)
		{
			index++;
		}
		if (screenCard)
		{
			Debug.Log("手牌没有发生变化 不需要从新筛选");
			return;
		}
		FindStraights();
	}

	/// <summary>
	/// Same steps as MarkMustHaveCard.
	/// </summary>
	public void SelectMustHaveCard(int isMustHaveCard)
	{
		if (mustHCard != 0)
		{
			MyResortGruopCard();
			unGroup();
			mustHCard = 0;
			groupIndex = 0;
			cardIndex.Clear();
			return;
		}
		mustHCard = isMustHaveCard;
		for (int item = 1; item < cardGroup.Count + 1; item++)
		{
			for (int i = 0; i < cardGroup[item].Count; i++)
			{
				if (isMustHaveCard == cardGroup[item][i])
				{
					groupIndex = item;
					groupCard.Find(item.ToString()).localPosition = new Vector3(groupCard.Find(item.ToString()).localPosition.x, 34f, 0f);
					groupCardS.Find(item.ToString()).localPosition = new Vector3(groupCardS.Find(item.ToString()).localPosition.x, 34f, 0f);
					for (int j = 0; j < cardGroup[item].Count; j++)
					{
						groupCard.Find(item.ToString()).GetChild(j).Find("back")
							.gameObject.SetActive(value: true);
						groupCardS.Find(item.ToString()).GetChild(j).Find("back")
							.gameObject.SetActive(value: true);
					}
					return;
				}
			}
		}
		for (int k = 0; k < originalCard.Count; k++)
		{
			if (isMustHaveCard == originalCard[k])
			{
				cardIndex.Add(k);
				cardNormal.GetChild(k).localPosition = new Vector3(cardNormal.GetChild(k).localPosition.x, 34f, 0f);
				cardNormalS.GetChild(k).localPosition = new Vector3(cardNormalS.GetChild(k).localPosition.x, 34f, 0f);
				cardNormal.GetChild(k).Find("back").gameObject.SetActive(value: true);
				cardNormalS.GetChild(k).Find("back").gameObject.SetActive(value: true);
				break;
			}
		}
	}
}
