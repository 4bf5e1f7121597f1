/*
 * Moves the game UI between a horizontal and a vertical screen layout with DOTween animations. The
 * target layout is held by two template hierarchies, mHorizontalTf and mVerticalTf, whose children
 * 0, 1 and 2 hold the Top, Mid and Down groups; each live element found by path under this object
 * is matched by child index to one template element. A switch first completes and clears any
 * running tweens, then moves Top, Mid and Down in turn and fires onWhirlEvent. The change button
 * flips between the two layouts, and a request for the current layout does nothing.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using DG.Tweening.Core;
using Game6;
using UnityEngine.UI;
namespace Game6
{
    public class UIGame6PositionChange : MonoSingleton<UIGame6PositionChange>
    {
        /// <summary>
        /// Local anchor of the first repositioned jackpot row (child 5 of JackpotText); the other
        /// rows are laid out from it.
        /// </summary>
        private const int FIRST_JACKPOT_TEXT_POSITION_X = -156;
        private const int FIRST_JACKPOT_TEXT_POSITION_Y = 95;
        private const float TIME_DOTWEEN = 0.5f;
        [SerializeField]
        Button mChangeButton;
        [SerializeField]
        Transform mHorizontalTf;
        /// <summary>
        /// Each template root must keep Top, Mid and Down as children 0, 1 and 2, in the child
        /// order the region methods index.
        /// </summary>
        [SerializeField]
        Transform mVerticalTf;
        public HandleUIWhirlDelegate onWhirlEvent;
        /// <summary>
        /// Starts at the enum default HorizontalScreen, so a first request for HorizontalScreen
        /// returns early and animates nothing.
        /// </summary>
        enPositionType curPositionType;
        public enPositionType CurPositionType { get { return curPositionType; } }
        public float DotweenTime{ get { return TIME_DOTWEEN; } }
        /// <summary>
        /// Tweens a local position and is used for the jackpot rows. The OnComplete sets the exact
        /// target once the tween ends, and the tweener is stored so StopTween can cut it short.
        /// </summary>
        private void DoLocalPositionChange(Transform curTransform, Vector3 targetLocalPosition)
        {
            tweenerLst.Add(curTransform.DOLocalMove(targetLocalPosition, TIME_DOTWEEN).OnComplete(() => curTransform.localPosition = targetLocalPosition)); //位置
        }
        /// <summary>
        /// Matches a live element, found by path relative to this object, to a template element. A
        /// path that finds nothing is skipped without error.
        /// </summary>
        private void DoPositionChange(string curPath, Transform targetTransform)
        {
            Transform curTransform = transform.Find(curPath);
            if (curTransform == null)
            {
                return;
            }
             //位置
            tweenerLst.Add(curTransform.DOMove(targetTransform.position, TIME_DOTWEEN).OnComplete(() => curTransform.position = targetTransform.position));
            tweenerLst.Add(curTransform.DORotate(targetTransform.rotation.eulerAngles, TIME_DOTWEEN).OnComplete(()=> curTransform.rotation = targetTransform.rotation));
            // Size and scale are not tweened and jump at once, while position and rotation animate
            // over TIME_DOTWEEN.
            curTransform.GetComponent<RectTransform>().sizeDelta = targetTransform.GetComponent<RectTransform>().sizeDelta;
            curTransform.localScale = targetTransform.localScale;
        }
        /// <summary>
        /// Repositions JackpotText children 5 to 9 as one column of rows spaced by the background
        /// height. Children 0 to 4 are not moved here.
        /// </summary>
        void ResetJackpotTextColumn()
        {
            Transform jackpotText = transform.Find("Mid/BetAndJackpotText/JackpotText");
            // Child 0's size is taken as the size of one row.
            Vector2 textBgSize = jackpotText.GetChild(0).GetComponent<RectTransform>().sizeDelta;
            Vector3 StartPos;
            if (curPositionType == enPositionType.VerticalScreen)
            {
                // Vertical: with a row height of 30, child 5 goes to (-156, -55), five rows below
                // the anchor, and children 6 to 9 continue below it.
                StartPos = new Vector3(FIRST_JACKPOT_TEXT_POSITION_X, FIRST_JACKPOT_TEXT_POSITION_Y - textBgSize.y * 5);
            }
            else
            {
                // Horizontal: the column shifts right by one row width and starts at the anchor
                // height. With a width of 200, child 5 goes to (44, 95).
                StartPos = new Vector3(FIRST_JACKPOT_TEXT_POSITION_X + textBgSize.x, FIRST_JACKPOT_TEXT_POSITION_Y);
            }
            
            DoLocalPositionChange(jackpotText.GetChild(5), StartPos);
            for (int i = 6; i < 10; i++)
            {
                int index = i;
                // Row k (k = index - 5) sits k row heights below the start. With a height of 30,
                // child 7 is 60 units lower.
                DoLocalPositionChange(jackpotText.GetChild(index), StartPos - new Vector3(0, textBgSize.y * (index - 5)));
            }
        }
        void UITopPositionChange(Transform curPositionTransformRoot)
        {
            Transform Top = curPositionTransformRoot.GetChild(0);
            DoPositionChange("Top", Top.GetChild(0));
            DoPositionChange("Top/Broadcast/Icon", Top.GetChild(1));
        }
        void UIMidPositionChange(Transform curPositionTransformRoot)
        {
            Transform Mid = curPositionTransformRoot.GetChild(1);
            DoPositionChange("Mid/BetAndJackpotText/BetText", Mid.GetChild(0));
            DoPositionChange("Mid/BetAndJackpotText/JackpotText", Mid.GetChild(1));
            // Runs after JackpotText gets its tween and uses curPositionType, which
            // UIPositionChange has already set.
            ResetJackpotTextColumn();
            DoPositionChange("Mid/Center", Mid.GetChild(2));
        }
        void UIDownPositionChange(Transform curPositionTransformRoot)
        {
            Transform Down = curPositionTransformRoot.GetChild(2);
            DoPositionChange("Down/DoubleButton", Down.GetChild(0));
            DoPositionChange("Down/CoinButton", Down.GetChild(1));
            DoPositionChange("Down/DownBar/DownBg", Down.GetChild(2));
            DoPositionChange("Down/DownBar/RoomIdText", Down.GetChild(3));
            DoPositionChange("Down/DownBar/PlayerNameText", Down.GetChild(4));
            DoPositionChange("Down/DownBar/CashText", Down.GetChild(5));
            DoPositionChange("Down/DownBar/RoomUniqueIdText", Down.GetChild(6));
            DoPositionChange("Down/GameButton", Down.GetChild(7));
        }
        /// <summary>
        /// Holds every tween started by the current layout change so the next change can finish
        /// them first.
        /// </summary>
        List<Tweener> tweenerLst = new List<Tweener>();
        void StopTween()
        {
            if (tweenerLst.Count > 0)
            {
                for (int i = 0; i < tweenerLst.Count; i++)
                {
                    // Kill(true) completes each tween before killing it, so its OnComplete snaps
                    // the element to its old target before new tweens start.
                    tweenerLst[i].Kill(true);
                }
                tweenerLst.Clear();
            }
        }
        void Start ()
        {
            
        }
        public void UIPositionChange(enPositionType curPositionType)
        {
            if (curPositionType == this.curPositionType)
            {
                return;
            }
            StopTween();
            Transform curPositionTransformRoot = null;
            // Must be set before the region methods run, because ResetJackpotTextColumn reads it
            // to pick the column shape.
            this.curPositionType = curPositionType;
            switch (curPositionType)
            {
                case enPositionType.HorizontalScreen:
                    curPositionTransformRoot = mHorizontalTf;
                    break;
                case enPositionType.VerticalScreen:
                    curPositionTransformRoot = mVerticalTf;
                    break;
                default:
                    // An unknown value falls back to the horizontal template but is still stored
                    // as the current type.
                    curPositionTransformRoot = mHorizontalTf;
                    Debug.LogError("positon change error! cur position tye is "+ curPositionType);
                    break;
            }
            UITopPositionChange(curPositionTransformRoot);
            UIMidPositionChange(curPositionTransformRoot);
            UIDownPositionChange(curPositionTransformRoot);
            // Fires as soon as the tweens have started, not when they finish. DotweenTime gives
            // their length.
            if (onWhirlEvent != null)
            {
                onWhirlEvent();
            }
        }

        void OnEnable()
        {
            mChangeButton.onClick.AddListener(HandleChangeButtonClick);
            // Finishes any tweens left running from before the object was disabled.
            StopTween();
        }

        void OnDisable()
        {
            mChangeButton.onClick.RemoveListener(HandleChangeButtonClick);
        }

        void OnDestroy()
        {
            mChangeButton = null;
            mHorizontalTf = null;
            mVerticalTf = null;
            onWhirlEvent = null;
        }

        /// <summary>
        /// Toggles the layout. Any value other than VerticalScreen counts as horizontal.
        /// </summary>
        void HandleChangeButtonClick()
        {
            if (curPositionType == enPositionType.VerticalScreen)
            {
                UIPositionChange(enPositionType.HorizontalScreen);
            }
            else
            {
                UIPositionChange(enPositionType.VerticalScreen);
            }
        }
        public enum enPositionType
        {
            HorizontalScreen,//横屏
            VerticalScreen,//竖屏
        }

        public delegate void HandleUIWhirlDelegate();
    }
}
