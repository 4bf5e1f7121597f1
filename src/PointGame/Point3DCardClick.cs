/*
 * Detects a double click on the object: Unity's event system calls OnPointerClick for each click,
 * and two clicks no more than doubleTime seconds apart invoke onDoubleClick. Counting happens only
 * while noClick is true, which the Enable/Unlock methods set and the Disable/Lock methods clear,
 * each also discarding any pending first click.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;

namespace PointGame
{
    internal sealed class Point3DCardClick : MonoBehaviour, IPointerClickHandler
    {
        internal Action onDoubleClick;

        private bool noClick;

        /// <summary>
        /// Maximum gap in seconds, measured with Time.time, between two clicks that still count as
        /// a double click.
        /// </summary>
        private float doubleTime = 0.2f;

        /// <summary>
        /// The value -1 means no first click is pending.
        /// </summary>
        private float lastClickTime = -1f;

        private void OnClick()
        {
            if (this.onDoubleClick != null)
            {
                this.onDoubleClick();
            }
        }

        public void OnPointerClick(PointerEventData a)
        {
            if (noClick)
            {
                if (this.lastClickTime == -1f)
                {
                    this.lastClickTime = Time.time;
                }
                else if (Time.time - this.lastClickTime <= this.doubleTime)
                {
                    // Example: a click at 1.0 then one at 1.15 gives a gap of 0.15, which is
                    // within 0.2, so this fires.
                    this.OnClick();
                    // Resetting here means a third quick click starts a new pair and does not fire
                    // again.
                    this.lastClickTime = -1f;
                }
                else
                {
                    // Example: a click at 1.0 then one at 1.3 gives a gap of 0.3, so the later
                    // click becomes the new first click.
                    this.lastClickTime = Time.time;
                }
            }
        }

        public void HandlePointerClick(PointerEventData eventData)
        {
            // Follows the same steps as OnPointerClick, so a click routed through both methods is
            // counted twice.
            if (noClick)
            {
                if (this.lastClickTime == -1f)
                {
                    this.lastClickTime = Time.time;
                }
                else if (Time.time - this.lastClickTime <= this.doubleTime)
                {
                    this.OnClick();
                    this.lastClickTime = -1f;
                }
                else
                {
                    this.lastClickTime = Time.time;
                }
            }
        }

        /// <summary>
        /// Clearing noClick stops clicks from being counted until EnableClick or UnlockClick runs.
        /// </summary>
        internal void DisableClick()
        {
            this.noClick = false;
            this.lastClickTime = -1f;
        }

        internal void LockClick()
        {
            this.noClick = false;
            this.lastClickTime = -1f;
        }

        internal void EnableClick()
        {
            this.noClick = true;
            this.lastClickTime = -1f;
        }

        internal void UnlockClick()
        {
            this.noClick = true;
            this.lastClickTime = -1f;
        }

        private void RaiseClick()
        {
            if (this.onDoubleClick != null)
            {
                this.onDoubleClick();
            }
        }
    }
}
