/*
 * Shows a timed prompt that holds either a text message or a sprite, and hides it once a real-time
 * deadline passes. Each Show method activates the object, fills the text or image, sets the
 * deadline from Time.realtimeSinceStartup and raises IsShow. Update then checks that deadline
 * every frame. In text mode, Update resizes the text panel every half second through
 * UpdateTextTransform. In sprite mode, the size is fixed once at show time by shrinking the image
 * until it fits the prompt's width.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Game7 {
    public class UIGame7Prompt : MonoBehaviour {
        [SerializeField]
        private Text mInfoText;

        [SerializeField]
        private Image mInfoImg;
        /// <summary>
        /// Real time after which Update deactivates the prompt.
        /// </summary>
        private float ShowTime;
        /// <summary>
        /// Earliest real time for the next text relayout; the Show methods set it to zero so the
        /// first Update after a show relays out at once.
        /// </summary>
        private float UpdateTime;
        private bool IsShow;
        /// <summary>
        /// True in sprite mode, which makes UpdateTextTransform leave the sizes that the image
        /// fitting set.
        /// </summary>
        private bool IsSprite;
        private void OnDestroy() {
            mInfoText = null;
            mInfoImg  = null;
        }

        private void Update() {
            if (IsShow) {
                // Real time is used, so the timeout and relayouts keep running even when
                // Time.timeScale is zero.
                if (ShowTime > Time.realtimeSinceStartup) {
                    if (UpdateTime <= Time.realtimeSinceStartup) {
                        UpdateTextTransform();
                        UpdateTime = Time.realtimeSinceStartup + 0.5f;
                    }
                } else {
                    // Deadline reached; once the object is inactive Unity stops calling Update
                    // until a Show method reactivates it.
                    gameObject.SetActive(false);
                    IsShow = false;
                }
            }
        }

        public void ShowMessage(string message, float duration = 2f) {
            // Zeroes the text panel's size so nothing stale shows; the first Update then sizes it
            // from the new message.
            mInfoText.GetComponentsInParent<RectTransform>()[1].sizeDelta = new Vector2(0f, 0f);
            gameObject.SetActive(true);
            mInfoText.text = message;
            mInfoImg.gameObject.SetActive(false);
            UpdateTime = 0f;
            ShowTime = Time.realtimeSinceStartup + duration;
            IsShow = true;
            IsSprite = false;
        }

        /// <summary>
        /// Sprite mode: the text is cleared and the image is sized by SetNativeSize, then fitted to
        /// the prompt's width by the loop below.
        /// </summary>
        public void Show(Sprite a, float b = 2f) {
            mInfoText.GetComponentsInParent<RectTransform>()[1].sizeDelta = new Vector2(0f, 0f);
            gameObject.SetActive(true);
            mInfoText.text       = string.Empty;
            mInfoImg.sprite      = a;
            mInfoImg.SetNativeSize();
            mInfoImg.gameObject.SetActive(true);
            UpdateTime           = 0f;
            ShowTime             = Time.realtimeSinceStartup + b;
            IsShow               = true;
            IsSprite             = true;
            // Child 0 of the prompt takes the image's native size before any shrinking.
            RectTransform component = transform.GetChild(0).GetComponent<RectTransform>();
            component.sizeDelta = new Vector2(mInfoImg.rectTransform.sizeDelta.x, mInfoImg.rectTransform.sizeDelta.y);
            float num = 1f;
            // The factor drops by 0.1 each pass and multiplies the current size, so the shrink
            // compounds: a 1000-wide image in a 600-wide prompt goes 1000, 900, 720, 504 and then
            // stops.
            while (component.sizeDelta.x > transform.GetComponent<RectTransform>().sizeDelta.x) {
                num                  -= 0.1f;
                component.sizeDelta  = new Vector2(component.sizeDelta.x * num, component.sizeDelta.y * num);
                mInfoImg.rectTransform.sizeDelta = new Vector2(mInfoImg.rectTransform.sizeDelta.x * num, mInfoImg.rectTransform.sizeDelta.y * num);
            }
        }

        /// <summary>
        /// Stops the timer and deactivates at once, without waiting for the deadline; Close does
        /// the same.
        /// </summary>
        public void Hide() {
            IsShow = false;
            gameObject.SetActive(false);
        }

        /// <summary>
        /// Same steps as ShowMessage; the panel is laid out later by Update.
        /// </summary>
        public void Show(string a, float b = 2f) {
            mInfoText.GetComponentsInParent<RectTransform>()[1].sizeDelta = new Vector2(0f, 0f);
            gameObject.SetActive(true);
            mInfoText.text = a;
            mInfoImg.gameObject.SetActive(false);
            UpdateTime     = 0f;
            ShowTime       = Time.realtimeSinceStartup + b;
            IsShow         = true;
            IsSprite       = false;
        }

        public void Close() {
            IsShow = false;
            gameObject.SetActive(false);
        }

        /// <summary>
        /// Same steps as Show(Sprite, float).
        /// </summary>
        public void ShowImage(Sprite sprite, float duration = 2f) {
            mInfoText.GetComponentsInParent<RectTransform>()[1].sizeDelta = new Vector2(0f, 0f);
            gameObject.SetActive(true);
            mInfoText.text       = string.Empty;
            mInfoImg.sprite      = sprite;
            mInfoImg.SetNativeSize();
            mInfoImg.gameObject.SetActive(true);
            UpdateTime           = 0f;
            ShowTime             = Time.realtimeSinceStartup + duration;
            IsShow               = true;
            IsSprite             = true;
            RectTransform component = transform.GetChild(0).GetComponent<RectTransform>();
            component.sizeDelta = new Vector2(mInfoImg.rectTransform.sizeDelta.x, mInfoImg.rectTransform.sizeDelta.y);
            float num = 1f;
            while (component.sizeDelta.x > transform.GetComponent<RectTransform>().sizeDelta.x) {
                num                  -= 0.1f;
                component.sizeDelta  = new Vector2(component.sizeDelta.x * num, component.sizeDelta.y * num);
                mInfoImg.rectTransform.sizeDelta = new Vector2(mInfoImg.rectTransform.sizeDelta.x * num, mInfoImg.rectTransform.sizeDelta.y * num);
            }
        }

        /// <summary>
        /// Text mode only: the panel width is the text's preferred width plus 100, and the height
        /// is 40 per line, capped at the prompt's width minus 10.
        /// </summary>
        private void UpdateTextTransform() {
            if (!IsSprite) {
                float num  = mInfoText.preferredWidth + 100f;
                float num2 = 40f;
                float num3 = GetComponent<RectTransform>().sizeDelta.x - 10f;
                // Example with a 410-wide prompt (limit 400): a preferred width of 700 gives 800,
                // which is exactly 2 × 400, so the height is 40 × 3 = 120. A preferred width of
                // 750 gives 850, which leaves a remainder, so the height is 40 × 4 = 160. Either
                // way the width becomes 400. Text that fits keeps a height of 40.
                if (num3 < num) {
                    int num4 = (int)(num / num3);
                    if (num % num3 == 0f) {
                        num               = num3;
                        num2             *= num4 + 1;
                    } else {
                        num               = num3;
                        num2             *= num4 + 2;
                    }
                }
                mInfoText.GetComponentsInParent<RectTransform>()[1].sizeDelta = new Vector2(num, num2);
            }
        }
    }
}
