/*
 * Sends pointer input on a card to the game's card manager, passing the card's own transform.
 * Entering the card asks the manager to choose it, and pressing on it asks the manager to cancel.
 * It also shows or hides the card's first child, which is cached the first time it is needed.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;

public class CardMove : MonoBehaviour, IPointerDownHandler, IPointerEnterHandler
{
    Transform child0;

    public void ShowDui(bool isdui)
    {
        // The child is looked up lazily because this can be called before Start has cached it; a
        // card with no children makes GetChild throw.
        if (child0 == null)
        {
            child0 = transform.GetChild(0);
        }
        child0.gameObject.SetActive(isdui);
    }

    public void ImageShow(bool a)
    {
        if (child0 == null)
        {
            child0 = transform.GetChild(0);
        }
        child0.gameObject.SetActive(a);
    }

    public void CancelMove(PointerEventData eventData)
    {
        UIGame14Root.instance.cardManager.CancleCardMove(transform);
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        UIGame14Root.instance.cardManager.ChooseCardMove(transform);
    }

    // Start is called before the first frame update
    void Start()
    {
        child0 = transform.GetChild(0);
    }

    public void ChooseMove(PointerEventData eventData)
    {
        UIGame14Root.instance.cardManager.ChooseCardMove(transform);
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        UIGame14Root.instance.cardManager.CancleCardMove(transform);
    }
}
