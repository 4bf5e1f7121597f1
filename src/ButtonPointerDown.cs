/*
 * Forwards Unity pointer-down, drag and pointer-up events on this object to optional delegate
 * fields that other code assigns, passing the PointerEventData through unchanged. Each forwarder
 * does nothing while its delegate is null. PointUp, K_PointDown and K_PointUp invoke the same
 * callbacks, so other code can raise them directly without an event-system event.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class ButtonPointerDown : MonoBehaviour, IPointerDownHandler , IDragHandler , IPointerUpHandler
{
    public delegate void Callback(PointerEventData eventData);
    public Callback onPointDown;
    public Callback onDrag;
    public Callback onPointUp;    

    public void PointUp(PointerEventData data)
    {
        if (onPointUp != null)
        {
            onPointUp(data);
        }
    }

    public void OnPointerDown(PointerEventData data)
    {
        if (onPointDown != null)
        {
            onPointDown(data);
        }
    }


    public void OnDrag(PointerEventData eventData)
    {
        if (onDrag != null)
        {
            onDrag(eventData);
        }
    }

    /// <summary>
    /// Raises the same onPointDown callback as OnPointerDown, so a caller can simulate a press.
    /// </summary>
    public void K_PointDown(PointerEventData data)
    {
        if (onPointDown != null)
        {
            onPointDown(data);
        }
    }
    public void OnPointerUp(PointerEventData data)
    {
        if (onPointUp != null)
        {
            onPointUp(data);
        }
    }
    public void K_PointUp(PointerEventData data)
    {
        if (onPointUp != null)
        {
            onPointUp(data);
        }
    }

}
