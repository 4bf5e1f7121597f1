using UnityEngine;
using UnityEngine.UI;

/// <summary>Picking and dropping cards of the Big Two hand, called by each card's CardMove, and the taps on its saved groups.</summary>
public partial class CardDataManager
{
	/// <summary>True while a press raises cards, false while it lowers them; drags repeat it.</summary>
	private bool mPickRaises = true;

	/// <summary>A press on a card: raises it when it was down, drops it when it was raised.</summary>
	public void CancleCardMove(Transform card)
	{
		int position;
		if (!int.TryParse(card.name, out position))
		{
			return;
		}
		mPickRaises = !cardIndex.Contains(position - 1);
		ToggleCard(card, position - 1);
	}

	/// <summary>The pointer entering a card while pressed gives it the same move as the pressed one.</summary>
	public void ChooseCardMove(Transform card)
	{
		int position;
		if (!Input.GetMouseButton(0) || !int.TryParse(card.name, out position))
		{
			return;
		}
		if (cardIndex.Contains(position - 1) != mPickRaises)
		{
			ToggleCard(card, position - 1);
		}
	}

	private void ToggleCard(Transform card, int index)
	{
		OnClickCard(card.gameObject);
		if (cardIndex.Contains(index))
		{
			cardIndex.Remove(index);
		}
		else
		{
			cardIndex.Add(index);
		}
		setCard(new System.Collections.Generic.List<int>(cardIndex));
	}

	/// <summary>The saved groups' slots (both layouts): a tap raises or drops the group and chooses it for play.</summary>
	public void JoinGroupSlots()
	{
		foreach (Transform holder in new[] { groupCard, groupCardS })
		{
			foreach (Transform slot in holder)
			{
				GameObject group = slot.gameObject;
				Button button = group.GetComponent<Button>();
				if (button != null)
				{
					button.onClick.AddListener(() => { OnGroupCardClick(group); AddGroup(int.Parse(group.name)); });
				}
			}
		}
	}
}
