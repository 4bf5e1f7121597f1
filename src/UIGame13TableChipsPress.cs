/*
 * Handles presses on a table chip. Pressing reports chipsValue through onTableChipsPress and asks
 * UIGame13Root to show a floating box at the pointer. Releasing reports through onTableChipsExit
 * and closes the box. ChipsValue and PlayAnimation are set from outside and passed along
 * unchanged.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class UIGame13TableChipsPress : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
    private int chipsValue;
    private bool isPlayAnimation;

    public delegate void ChipsChange(int value);
    public ChipsChange onTableChipsPress; //按下
    public ChipsChange onTableChipsExit; //按上

    private bool mPressing = false;

    public void OnPointerDown(PointerEventData data)
	{
        // mPressing lets the press callback fire once per press; OnPointerUp clears it.
        if (!mPressing)
        {
            if (onTableChipsPress != null)
            {
                this.onTableChipsPress(this.chipsValue);
            }
            mPressing = true;
        }

        // The floating box is requested on every pointer down, even when the press callback was
        // skipped.
        if (Game13.UIGame13Root.Instance)
        {
            Vector3 worldPos = new Vector3();
            // Projects the screen position onto the parent RectTransform's plane using the press
            // camera; the box appears only when that projection succeeds.
            if (RectTransformUtility.ScreenPointToWorldPointInRectangle(transform.parent.gameObject.GetComponent<RectTransform>(), data.position, data.enterEventCamera, out worldPos))
            {
                Game13.UIGame13Root.Instance.ShowFloatingBox(this.chipsValue, false, this.isPlayAnimation, worldPos);
            }
        }
    }

    public int ChipsValue
    {
        get { return chipsValue; }
        set { chipsValue = value; }
    }

    internal bool PlayAnimation
    {
        get
        {
            return isPlayAnimation;
        }
        set
        {
            isPlayAnimation = value;
        }
    }

    public void OnPointerUp (PointerEventData data)
	{
        // Release always clears the flag and fires the exit callback, whether or not a press was
        // recorded.
        mPressing = false;
        if (onTableChipsExit != null)
        {
            this.onTableChipsExit(this.chipsValue);
        }

        if (Game13.UIGame13Root.Instance)
        {
            Game13.UIGame13Root.Instance.CloseFloatingBox();
        }
    }
}
