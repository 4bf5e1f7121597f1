/*
 * Chip button pointer handler: pressing fires onTableChipsPress with this button's index and asks
 * the root UI to open a floating box at the pointer's world position. Releasing fires
 * onTableChipsExit and closes the box. The index and both flags are set from outside and passed
 * through unchanged.
 */
using Game7;
using UnityEngine;
using UnityEngine.EventSystems;

public class UIGame7TableChipsPress : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IEventSystemHandler
{
    public delegate void TableChipsDelegate(int index);

    public int mBtnChipsIndex { get; set; } = 0;

    internal bool mPressFlag { get; set; } = false;

    internal bool mPressAltFlag { get; set; } = false;

    public void SetIndex(int index) { mBtnChipsIndex = index; }

    public void SetIsExternal(bool isExternal) { mPressFlag = isExternal; }

    public void SetIsVertical(bool isVertical) { mPressAltFlag = isVertical; }

    public TableChipsDelegate onTableChipsPress;

    public TableChipsDelegate onTableChipsExit;

    private bool bLongPress;

    public void OnPointerDown(PointerEventData eventData)
    {
        // The flag limits the press callback to once until OnPointerUp clears it, while the
        // floating box request still runs on every down event.
        if (!bLongPress)
        {
            if (onTableChipsPress != null)
            {
                onTableChipsPress(mBtnChipsIndex);
            }
            bLongPress = true;
        }
        if ((bool)UIGame7Root.Instance)
        {
            Vector3 result = new Vector3();
            // Projects the screen point onto the parent's rect plane; if that fails, no box is
            // opened.
            if (RectTransformUtility.ScreenPointToWorldPointInRectangle(base.transform.parent.gameObject.GetComponent<RectTransform>(), eventData.position, eventData.enterEventCamera, out result))
            {
                UIGame7Root.Instance.OpenFLoatBoxWillChipsPressDown(mBtnChipsIndex, mPressFlag, mPressAltFlag, result);
            }
        }
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        // Cleared here so the next pointer down fires onTableChipsPress again.
        bLongPress = false;
        if (onTableChipsExit != null)
        {
            onTableChipsExit(mBtnChipsIndex);
        }
        if ((bool)UIGame7Root.Instance)
        {
            UIGame7Root.Instance.CloseFLoatBoxWillChipsPressUp();
        }
    }
}
