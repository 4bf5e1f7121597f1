/*
 * Shows a jackpot win. ShowWin, or the identical ozo, sets a count-up window and amount, plays
 * mPiaodaiPS and schedules the page to close. Update then redraws the number each frame, counting
 * from zero toward the amount over real time, and a click on the close mask jumps straight to the
 * final amount.
 */
using System.Collections;
using UnityEngine.UI;

namespace PointGame
{
    using UnityEngine;

    public class UIPointWinJackpotPage : MonoBehaviour
    {
        [SerializeField] private Text mContentText;
        [SerializeField] private GameObject mAnimatorGameObject;
        [SerializeField] private Button mCloseMask;
        [SerializeField] private ParticleSystem mPiaodaiPS;
        private float mShowNumberEndTime = 0.0f;
        private float mShowNumberStartTime;
        private int mShowMoney;
        private int mClosetTouchTime;

        /// <summary>
        /// Works only while the count runs or within 0.2 s after it ends. It moves the end time one
        /// second into the past so RefreshNumberText shows the full amount, then hides the animator
        /// object. The scheduled close is unaffected.
        /// </summary>
        private void OnCloseMaskClick()
        {
            if (mClosetTouchTime == 0 && Time.realtimeSinceStartup < mShowNumberEndTime + 0.2f)
            {
                mShowNumberEndTime = Time.realtimeSinceStartup - 1;
                RefreshNumberText();
                mAnimatorGameObject.SetActive(false);
            }
        }

        private void OnDestroy()
        {
            mContentText = null;
            mAnimatorGameObject = null;
            mPiaodaiPS = null;
        }

        public void ShowWin(int amount, float duration)
        {
            // The count ends two seconds before the page closes. For example, with duration 5 it
            // counts for 3 s and holds the final amount for 2 s.
            mShowNumberEndTime = duration - 2f + Time.realtimeSinceStartup;
            mShowNumberStartTime = Time.realtimeSinceStartup;
            mShowMoney = amount;
            RefreshNumberText();
            if (mPiaodaiPS != null)
            {
                mPiaodaiPS.Play();
            }

            StartCoroutine(FinishAfterDelay(duration));
        }

        public void ozo(int amount, float duration)
        {
            mShowNumberEndTime = duration - 2f + Time.realtimeSinceStartup;
            mShowNumberStartTime = Time.realtimeSinceStartup;
            mShowMoney = amount;
            RefreshNumberText();
            if (mPiaodaiPS != null)
            {
                mPiaodaiPS.Play();
            }

            StartCoroutine(FinishAfterDelay(duration));
        }

        private void RefreshNumberText()
        {
            // Mathf.Lerp clamps the fraction to 0..1. For example, amount 12345 at halfway gives
            // 6172, padded to 06172.
            var num = (int)Mathf.Lerp(0, mShowMoney,
                (Time.realtimeSinceStartup - mShowNumberStartTime) / (mShowNumberEndTime - mShowNumberStartTime));
            // Forces the exact amount once time is up, so the int cast never leaves the final
            // value short.
            if (Time.realtimeSinceStartup >= mShowNumberEndTime)
            {
                num = mShowMoney;
            }

            var totalLen = mShowMoney.ToString().Length;
            mContentText.text = num.ToString().PadLeft(totalLen, '0');
        }

        private void Update()
        {
            RefreshNumberText();
        }

        private void OnDisable()
        {
        }

        private void Start()
        {
            mCloseMask.onClick.AddListener(OnCloseMaskClick);
        }

        private IEnumerator FinishAfterDelay(float delay)
        {
            yield return new WaitForSeconds(delay);
            UIManager.ClosePage(UIManager.Game5JackpotPage);
        }

        private void OnEnable()
        {
        }
    }
}
