using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// The SaKong squeeze (both layouts): the player's third card lies face down; dragging it far
/// enough from where the drag began turns it face up, as squeezing a real card would.
/// </summary>
public class PuKeCuoManager : MonoBehaviour, IBeginDragHandler, IDragHandler
{
	[SerializeField]
	private Image mCardImage;

	[SerializeField]
	private GameObject mCardBack;

	public float mRevealDistance = 120f;

	private int mCard;

	private Vector2 mDragStart;

	public bool IsRevealed { get; private set; }

	public void SetCard(int card)
	{
		this.mCard = card;
		this.IsRevealed = false;
		this.mCardImage.sprite = UIGame11Root.GetInstance().GetSprite(card);
		this.mCardBack.SetActive(true);
	}

	public void OnBeginDrag(PointerEventData eventData)
	{
		this.mDragStart = eventData.position;
	}

	public void OnDrag(PointerEventData eventData)
	{
		if (!this.IsRevealed && Vector2.Distance(this.mDragStart, eventData.position) >= this.mRevealDistance)
		{
			this.IsRevealed = true;
			this.mCardBack.SetActive(false);
		}
	}
}
