/*
 * Pointer handler on a table chip spot that reports press and release by ChipsIndex and drives the
 * floating box held by UIGame12Root. A press raises onTableChipsPress once until the next release,
 * while the floating box is requested on every pointer down. Release clears the flag, raises
 * onTableChipsExit and closes the box.
 */
using Game12;
using UnityEngine;
using UnityEngine.Assertions;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using UnityEngine.UI;

public class UIGame12TableChipsPress : MonoBehaviour, IPointerDownHandler, IEventSystemHandler, IPointerUpHandler {
    public UIGame12TableChipsPress.ChipsHandler onTableChipsPress;

    public UIGame12TableChipsPress.ChipsHandler onTableChipsExit;

    private bool mIsPressed;

    public int ChipsIndex { get; set; }

    internal bool IsSpecial { get; set; }

    public void SetIndex(int index) { this.ChipsIndex = index; }

    public void SetIsV(bool isV) { this.IsSpecial = isV; }

    public void OnPointerDown(PointerEventData eventData) {
        if(!this.mIsPressed) {
            if(this.onTableChipsPress != null) {
                this.onTableChipsPress.Invoke(this.ChipsIndex);
            }

            this.mIsPressed = true;
        }

        if(UIGame12Root.GetInstance() != null) {
            Vector3 vector3 = new Vector3();
            // The pointer is mapped into the parent's rectangle with the entering camera; if that
            // conversion fails, no floating box is shown.
            if(RectTransformUtility.ScreenPointToWorldPointInRectangle(this.transform.parent.gameObject.GetComponent<RectTransform>(), eventData.position, eventData.enterEventCamera, out vector3)) {
                UIGame12Root.GetInstance().ShowFloatingBox(this.ChipsIndex, false, this.IsSpecial, vector3);
            }
        }
    }

    public void OnPointerUp(PointerEventData eventData) {
        this.mIsPressed = false;
        if(this.onTableChipsExit != null) {
            this.onTableChipsExit.Invoke(this.ChipsIndex);
        }

        if(UIGame12Root.GetInstance() != null) {
            UIGame12Root.GetInstance().CloseFloatingBox();
        }
    }

    public delegate void ChipsHandler(int index);
}
