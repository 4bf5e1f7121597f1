/*
 * Shows a short tip whose background image widens to fit the text. The tip then closes itself
 * through UIManager a fixed number of seconds after Start runs.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

namespace Game6
{
    public class UIGame6TipsPage : UIGame6DialogBase
    {
        public void SetTipsText(string text) {
            mContentText.text = text;
            // The new width is the text's preferred width plus mInitialLength, and the height
            // stays as it was. For example, a preferred width of 200 gives 200 + 140 = 340.
            mContentImage.rectTransform.sizeDelta = new Vector2(mContentText.preferredWidth + mInitialLength, mContentImage.rectTransform.sizeDelta.y);
            mContentImage.rectTransform.DOScaleY(1, 0.25f).SetEase(Ease.OutQuad);
        }

        [SerializeField]
        private Text mContentText;

        [SerializeField]
        private Image mContentImage;

        private float mStartPlayTime;
        private float mCloseCD = 2;
        private int mInitialLength = 140;

        private void OnDestroy() {
            base.OnDestroy();
            mContentText = null;
            mContentImage = null;
        }

        public void OpenTipsPage(string str) {
            mContentText.text = str;
            mContentImage.rectTransform.sizeDelta = new Vector2(mContentText.preferredWidth + mInitialLength, mContentImage.rectTransform.sizeDelta.y);
            mContentImage.rectTransform.DOScaleY(1, 0.25f).SetEase(Ease.OutQuad);
        }

        private void Update() {
            // Checked every frame. With mCloseCD at 2 and a start time of 10, the close request is
            // made on the first frame after time passes 12.
            if (Time.time - mStartPlayTime > mCloseCD) {
                UIManager.ClosePage(UIGame6Config.S_GAME6_TIPSPAGE);
            }
        }

        private void Start() {
            base.Start();
            // The countdown starts here, not when text is set, so setting new text does not extend
            // the display time.
            mStartPlayTime = Time.time;
        }
    }
}
