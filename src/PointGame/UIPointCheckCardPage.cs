/*
 * Drives a two-card peek page where the player drags upward to bend the cards open by scrubbing a
 * paused "checkCard" animation by hand. Pointer handlers convert screen positions to local points
 * in this object's RectTransform and turn the upward distance from the press point into a 0–1
 * progress. That progress enlarges and lowers the root and sets the animation time. After release,
 * Update eases the animation back to closed, or, past half progress, forward to its end while
 * ignoring further input. Start must run first to freeze the animator and capture the root's
 * starting pose, and the show methods reset state and load the two card textures.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using DG.Tweening;

namespace PointGame
{
    public class UIPointCheckCardPage : MonoBehaviour
    {

        /// <summary>
        /// Release progress strictly above this commits the page to playing forward; exactly 0.5
        /// still springs back.
        /// </summary>
        public const float CLOSE_PAGE_SHOW_NORMALIZEDTIME = 0.5f;
        [SerializeField]
        Animator ani;
        [SerializeField]
        GameObject mRoot;
        /// <summary>
        /// Local point where the current press began; drags measure only its y distance.
        /// </summary>
        [SerializeField]
        Vector2 mTouchPoint;

        [SerializeField]
        Material mCard1;
        [SerializeField]
        Material mCard2;

        /// <summary>
        /// Drag progress clamped to 0..1, also the starting point of the release animation.
        /// </summary>
        float mMoveNormalizedTime;
        /// <summary>
        /// Real time of the last release; -1 means no release animation runs, and every press, drag
        /// and show puts it back to -1.
        /// </summary>
        float mStopSeeTime = -1;

        /// <summary>
        /// Once set, every pointer handler returns early until a show method clears it.
        /// </summary>
        bool isWillClosePage = false;
        float mTouchTime;

        Vector3 mStartLocalPosition;

        Vector3 mStartLocalScale;

        float mRootHeight;

        float mCloseTime;

        /// <summary>
        /// Maps progress to clip time, so a full drag reaches only 75% of "checkCard"; progress 1 /
        /// OPEN_A (about 1.33) reaches the clip's end.
        /// </summary>
        public const float OPEN_A = 0.75f;

        public void OnDrag(PointerEventData eventData)
        {
            if (isWillClosePage)
            {
                return;
            }
            Vector2 vecWord = Vector2.zero;
            if (!RectTransformUtility.ScreenPointToLocalPointInRectangle(gameObject.GetComponent<RectTransform>(), new Vector2(eventData.position.x, eventData.position.y), gameObject.GetComponent<Canvas>().worldCamera, out vecWord))
            {
                Debug.LogError("Can not Get Screen point to Ugui point!!!vecword=" + vecWord);
                return;
            }

            // Only upward movement counts: 150 units up gives 0.5, any downward move gives 0, and
            // more than 300 caps at 1.
            float moveRate = vecWord.y - mTouchPoint.y;
            if (moveRate < 0)
            {
                mMoveNormalizedTime = 0;
            }
            else if (moveRate > 300)
            {
                mMoveNormalizedTime = 1;
            }
            else
            {
                mMoveNormalizedTime = moveRate / 300;
            }
            mStopSeeTime = -1;
            // Each axis grows by progress / 10, so a full drag adds 0.1 to the start scale.
            mRoot.transform.localScale = new Vector3(mStartLocalScale.x + mMoveNormalizedTime / 10, mStartLocalScale.y + mMoveNormalizedTime / 10, mStartLocalScale.z + mMoveNormalizedTime / 10);
            // Lowers the root by half the added height relative to the start scale; with start
            // scale 1, progress 1 and height 1000, y drops by 50.
            mRoot.transform.localPosition = new Vector3(mRoot.transform.localPosition.x, mStartLocalPosition.y - (mRootHeight * (mMoveNormalizedTime / 10 / mStartLocalScale.y / 2)), mRoot.transform.localPosition.z);
            // With animator speed 0, Play only poses the frame at this normalized time.
            ani.Play("checkCard", 0, mMoveNormalizedTime * OPEN_A);
        }

        public void showDelayPage(int[] cardlist, int timeMs)
        {
            // Deadline in real seconds; 2500 ms gives now plus 2.5.
            mCloseTime = Time.realtimeSinceStartup + (timeMs / 1000.0f);
            // cardlist must hold at least two entries.
            mCard1.mainTexture = PokerCardUtil.LoadCardTexture(cardlist[0]);
            mCard2.mainTexture = PokerCardUtil.LoadCardTexture(cardlist[1]);
            mStopSeeTime = -1;
            isWillClosePage = false;
            // Raises this panel above the others.
            UGUIHelper.SetTopPanelDepth(MonoSingleton<UGUIHelper>.GetInstance().getPintuPanel());
        }

        public void showCardPage(int[] cards, int delayMs)
        {
            // Same steps as showDelayPage, with the delay named delayMs.
            mCloseTime = Time.realtimeSinceStartup + (delayMs / 1000.0f);
            mCard1.mainTexture = PokerCardUtil.LoadCardTexture(cards[0]);
            mCard2.mainTexture = PokerCardUtil.LoadCardTexture(cards[1]);
            mStopSeeTime = -1;
            isWillClosePage = false;
            UGUIHelper.SetTopPanelDepth(MonoSingleton<UGUIHelper>.GetInstance().getPintuPanel());
        }

        public void OnTouchDown(PointerEventData eventData)
        {
            if (isWillClosePage)
            {
                return;
            }
            Vector2 vecWord = Vector2.zero;
            if (!RectTransformUtility.ScreenPointToLocalPointInRectangle(gameObject.GetComponent<RectTransform>(), new Vector2(eventData.position.x, eventData.position.y), gameObject.GetComponent<Canvas>().worldCamera, out vecWord))
            {
                Debug.LogError("Can not Get Screen point to Ugui point!!!vecword=" + vecWord);
                return;
            }
            Debug.LogError("toucDown:" + vecWord);

            mTouchTime = Time.realtimeSinceStartup;
            mStopSeeTime = -1;
            // Later drag events measure from this point.
            mTouchPoint = vecWord;
        }

        /// <summary>
        /// This is the press handler Start wires to the root's ButtonPointerDown.
        /// </summary>
        public void OnPointDown(PointerEventData eventData)
        {
            if (isWillClosePage)
            {
                return;
            }
            Vector2 vecWord = Vector2.zero;
            if (!RectTransformUtility.ScreenPointToLocalPointInRectangle(gameObject.GetComponent<RectTransform>(), new Vector2(eventData.position.x, eventData.position.y), gameObject.GetComponent<Canvas>().worldCamera, out vecWord))
            {
                Debug.LogError("Can not Get Screen point to Ugui point!!!vecword=" + vecWord);
                return;
            }
            Debug.LogError("toucDown:" + vecWord);

            mTouchTime = Time.realtimeSinceStartup;
            mStopSeeTime = -1;
            mTouchPoint = vecWord;
        }

        /// <summary>
        /// Same logic as OnPointUp; Start wires OnPointUp, not this method.
        /// </summary>
        public void OnTouchUp(PointerEventData eventData)
        {
            if (isWillClosePage)
            {
                return;
            }
            //滑动结束
            mStopSeeTime = Time.realtimeSinceStartup;
            if (mMoveNormalizedTime > CLOSE_PAGE_SHOW_NORMALIZEDTIME)
            {
                isWillClosePage = true;
            }
            Debug.LogError("mMoveNormalizedTime:" + mMoveNormalizedTime);
        }

        // Use this for initialization
        void Start()
        {
            mStartLocalPosition = mRoot.transform.localPosition;
            mStartLocalScale = mRoot.transform.localScale;
            mMoveNormalizedTime = 0;
            // Freezes the animator so the pose changes only through Play calls.
            ani.speed = 0;
            ani.Play("checkCard", 0, mMoveNormalizedTime);
            Debug.LogError("width:" + Screen.width + ":" + Screen.height);
            // Height of a 1136-wide layout at the screen's aspect; a 1080x1920 screen gives 1136 ×
            // 1.778 + 1, about 2020.6.
            mRootHeight = (1.0f* Screen.height / Screen.width) * 1136 + 1;
            // OnDrag, OnPointDown and OnPointUp get the root's events; OnDragMove and OnTouchUp
            // are not wired here.
            mRoot.GetComponent<ButtonPointerDown>().onDrag = this.OnDrag;
            mRoot.GetComponent<ButtonPointerDown>().onPointDown = this.OnPointDown;

            mRoot.GetComponent<ButtonPointerDown>().onPointUp = this.OnPointUp;
        }

        void updateCardAnimation()
        {
            // Runs only after a release has stamped mStopSeeTime.
            if (mStopSeeTime > 0)
            {
                //倒计时
                //这里必须是真实时间
                float elapsedTime = Time.realtimeSinceStartup - mStopSeeTime;
                float targetTime = 0;
                if (isWillClosePage)
                {
                    // Closing plays forward from where the finger left off at one normalized unit
                    // per real second up to 1 / OPEN_A, so the scaled clip reaches its end; a
                    // release at 0.6 reaches the end after about 0.73 s.
                    targetTime = elapsedTime + mMoveNormalizedTime;
                    if (targetTime > 1 / OPEN_A)
                    {
                        targetTime = 1 / OPEN_A;
                    }
                }
                else
                {
                    // Springing back loses one progress unit per real second, so a release at 0.4
                    // is closed after 0.4 s.
                    targetTime = mMoveNormalizedTime - elapsedTime;
                    if (targetTime < 0)
                    {
                        targetTime = 0;
                    }
                }
                // Scale and position stay where the last drag left them; only the animation pose
                // moves here.
                ani.Play("checkCard", 0, targetTime * OPEN_A);
            }
        }

        public void OnPointUp(PointerEventData eventData)
        {
            if (isWillClosePage)
            {
                return;
            }
            //滑动结束
            mStopSeeTime = Time.realtimeSinceStartup;
            // A committed release keeps isWillClosePage set, so later presses and drags are
            // ignored.
            if (mMoveNormalizedTime > CLOSE_PAGE_SHOW_NORMALIZEDTIME)
            {
                isWillClosePage = true;
            }
            Debug.LogError("mMoveNormalizedTime:" + mMoveNormalizedTime);
        }

        /// <summary>
        /// Same logic as OnDrag; Start does not wire this method.
        /// </summary>
        public void OnDragMove(PointerEventData eventData)
        {
            if (isWillClosePage)
            {
                return;
            }
            Vector2 vecWord = Vector2.zero;
            if (!RectTransformUtility.ScreenPointToLocalPointInRectangle(gameObject.GetComponent<RectTransform>(), new Vector2(eventData.position.x, eventData.position.y), gameObject.GetComponent<Canvas>().worldCamera, out vecWord))
            {
                Debug.LogError("Can not Get Screen point to Ugui point!!!vecword=" + vecWord);
                return;
            }
            float moveRate = vecWord.y - mTouchPoint.y;
            if (moveRate < 0)
            {
                mMoveNormalizedTime = 0;
            }
            else if (moveRate > 300)
            {
                mMoveNormalizedTime = 1;
            }
            else
            {
                mMoveNormalizedTime = moveRate / 300;
            }
            mStopSeeTime = -1;
            mRoot.transform.localScale = new Vector3(mStartLocalScale.x + mMoveNormalizedTime / 10, mStartLocalScale.y + mMoveNormalizedTime / 10, mStartLocalScale.z + mMoveNormalizedTime / 10);
            mRoot.transform.localPosition = new Vector3(mRoot.transform.localPosition.x, mStartLocalPosition.y - (mRootHeight * (mMoveNormalizedTime / 10 / mStartLocalScale.y / 2)), mRoot.transform.localPosition.z);
            ani.Play("checkCard", 0, mMoveNormalizedTime * OPEN_A);
        }

        // Update is called once per frame
        void Update()
        {
            // Each frame advances the release animation, doing nothing while a press or drag is in
            // progress.
            updateCardAnimation();
        }
    }
}
