/*
 * Animates one item in a selectable row of UI items toward its resting pose each frame and reports
 * clicks on it by index. Init must run first: it stores the index and callback and captures the
 * item's starting anchored position, which UpdateFocus then pulls the item back toward. The owner
 * is expected to call UpdateFocus repeatedly with the currently selected index.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
namespace Game17
{
    internal sealed class ViewForDragonsItem : MonoBehaviour, IPointerClickHandler, IEventSystemHandler
    {
        internal delegate void ClickHandler(int index);

        private ViewForDragonsItem.ClickHandler mClickCallback;

        private int mIndex;

        public bool IsChangeQuaternion = true;

        private RectTransform mRectTransform;

        private Vector2 mOriginPos = Vector2.zero;

        private float mLerpSpeed = 4f;

        public void OnPointerClick(PointerEventData eventData)
        {
            // The callback fires only when the object that received the press has exactly this
            // GameObject's name and Init has supplied a callback.
            if (eventData.pointerPress.name.CompareTo(base.gameObject.name) == 0 && this.mClickCallback != null)
            {
                this.mClickCallback(this.mIndex);
            }
        }

        internal void Init(int index, ViewForDragonsItem.ClickHandler callback)
        {
            this.mClickCallback = callback;
            this.mIndex = index;
            this.mRectTransform = base.GetComponent<RectTransform>();
            // The position at Init time becomes the fixed target for every later UpdateFocus.
            this.mOriginPos = this.mRectTransform.anchoredPosition;
        }

        internal void UpdateFocus(int selectedIndex, float unused)
        {
            float z = (Mathf.Abs((float)(selectedIndex - this.mIndex)) <= 1f) ? 0f : -50f;
            // Yaw target is 0 for the selected item, 8 degrees when the selection is at or before
            // this item, and -8 when it is after; for example, selected 3 and item 5 gives 8.
            float num = (selectedIndex == this.mIndex) ? 0 : ((selectedIndex <= this.mIndex) ? 8 : -8);
            if (!this.IsChangeQuaternion)
            {
                z = 0f;
                num = 0f;
            }
            // Each call covers mLerpSpeed * deltaTime of the remaining gap, about 0.064 at 4 and
            // 60 fps, so the motion eases in only if the call repeats every frame.
            Vector2 anchoredPosition = Vector2.Lerp(this.mRectTransform.anchoredPosition, new Vector3(this.mOriginPos.x, this.mOriginPos.y, z), this.mLerpSpeed * Time.deltaTime);
            Quaternion localRotation = Quaternion.Lerp(this.mRectTransform.localRotation, Quaternion.Euler(0f, num, 0f), this.mLerpSpeed * Time.deltaTime);
            this.mRectTransform.anchoredPosition = anchoredPosition;
            this.mRectTransform.localRotation = localRotation;
        }
    }
}
