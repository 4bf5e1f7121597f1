/*
 * Shows one player's bet next to their seat on a poker table UI: an action-type badge, a
 * background strip and an amount label, plus small chip images that DOTween moves between the seat
 * and the main pot. PlaceChips and PlaceChips_Anim record the action, call stop to kill running
 * tweens, and either fly the chips in or show the result at once. When the last chip lands, the
 * strip is revealed and the label counts up. FlyToTableChips sends the chips to the pot, or back
 * from it for a buff, and then collapses the display. mTweeners, mChipsOriginPostion, mCachePos
 * and curTurnChips are shared state, and Init or initState must run before any flight that uses
 * isInit.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
namespace PointGame
{
    /// <summary>
    /// 玩家身上的筹码
    /// </summary>
    public class UIPointPlayerChip : MonoBehaviour
    {
        /// <summary>
        /// When this is assigned, changeChipsImgWithTween writes the type name here, hides the
        /// amount label and returns before any badge, layout or strip reveal happens.
        /// </summary>
        [UnityEngine.SerializeField]
        private UnityEngine.UI.Text m_ChipsFor3DText;
        /// <summary>
        /// Holds one badge per PointPokerType and is indexed by (int)type, so the array order must
        /// follow the enum order. changeChipsImgWithBlind always uses index 3.
        /// </summary>
        [SerializeField]
        private UnityEngine.GameObject[] mTypeArray;
        /// <summary>
        /// Shows the bet amount. Its preferredWidth drives showValue's resizing, and its parent's
        /// world position is the flight target in ChipsFlyingWithTween2 and ChipsFlyingWithTween3.
        /// </summary>
        [SerializeField]
        private UnityEngine.UI.Text mValueText;
        [SerializeField]
        private Transform mTableChipRootTrans;
        /// <summary>
        /// The background strip is hidden by Y scale 0 and alpha 1/255 rather than by deactivation.
        /// This lets a DOScaleY tween from 0 to 1 reveal it later.
        /// </summary>
        [SerializeField]
        private UnityEngine.UI.Image mPlayerChipRootImage;
        /// <summary>
        /// These chip images are tweened by runChipsBack. The flight code indexes them without null
        /// checks, needs at least one element, and needs no more than the three slots in
        /// mChipsOriginPostion.
        /// </summary>
        [SerializeField]
        private GameObject[] mFlyingChips;
        /// <summary>
        /// Anchor for seat position 5. setSeatPosition copies both its world position and its pivot
        /// onto this object.
        /// </summary>
        [SerializeField]
        private Transform chipsFivePosition;
        /// <summary>
        /// Anchor for seat position 7, used the same way as chipsFivePosition.
        /// </summary>
        [SerializeField]
        private Transform chipsSevenPosition;
        [SerializeField]
        private Transform mChipsAniFather;//动画父节点
        /// <summary>
        /// 筹码类型对应的颜色
        /// </summary>
        private Color[] mTypeColor = new Color[] {
        new Color(29f/255f,199f/255f,189f/255),//0--绿
        new Color(250f/255f,195f/255f,48f/255),//1--黄
        new Color(29f/255f,199f/255f,189f/255),//2--绿
        new Color(1f,71f/255,71f/255),//3--红
        new Color(29f/255f,199f/255f,189f/255),//4--绿
        new Color(250f/255f,195f/255f,48f/255),//5--黄
        };
        /// <summary>
        /// Anchored start positions of the flying chips, captured once by Init or initState. A zero
        /// first slot means "not captured yet", so a first chip whose real anchored position is
        /// (0,0) is captured again on every reset.
        /// </summary>
        private Vector3[] mChipsOriginPostion = new Vector3[3];
        private int textInt = -1;
        /// <summary>
        /// stop kills this tween and moves the strip back to mCachePos.
        /// </summary>
        private Tween chipTween;
        /// <summary>
        /// Every flight tween created by runChipsBack is added here. stop kills them all and clears
        /// the list, so an interrupted flight never runs its completion callback.
        /// </summary>
        private List<Tweener> mTweeners = new List<Tweener>();

        [SerializeField]
        private RootForPointGame mGameRoot;
        /// <summary>
        /// The last action type and amount placed. FlyToTableChips uses them to choose whether
        /// chips fly and, when buffCount is 0, how many chips the flight shows.
        /// </summary>
        private PointPokerType mChipType;
        private long mChipCount;

        /// <summary>
        /// World position of the strip, captured before its first flight to the pot. Vector3.zero
        /// means it has not been captured yet.
        /// </summary>
        private Vector3 mCachePos = Vector3.zero;
        /// <summary>
        /// 飞爆的筹码
        /// </summary>
        private const int mFlyingChipsCount = 3;
        [SerializeField]
        private int mTweenCount;
        /// <summary>
        /// Running total of this turn's bets. For example, PlaceChips with 100 and then with 200
        /// leaves 300. Init, initState and recycleChips set it back to 0.
        /// </summary>
        [SerializeField]
        private long curTurnChips;
        /// <summary>
        /// The strip's Y-scale reveal tween. This field is never set back to null, so after the
        /// first reveal every later stop forces the strip scale to 1.
        /// </summary>
        private Tween mChipsImgTween;

        /// <summary>
        /// Puts the display back in its hidden, zero-amount state and captures the flying chips'
        /// origin positions if they are missing. FlyToTableChips calls it with false, which resets
        /// the display but keeps the origins already captured.
        /// </summary>
        public void Init(bool isResetPosition = true)
        {
            // stop must run first. It kills any tween that could still change the display, and it
            // can force the strip scale to 1, which the next lines overwrite with 0.
            stop();

            for (int i = 0; i < mTypeArray.Length; i++)
            {
                mTypeArray[i].gameObject.SetActive(false);
            }
            // Y scale 0 and near-zero alpha hide the strip while it stays active, so
            // changeChipsImgWithTween can reveal it by tweening the scale back to 1.
            mPlayerChipRootImage.rectTransform.localScale = new Vector3(1, 0, 1);
            mPlayerChipRootImage.color = new Color(1, 1, 1, 1f / 255);
            mValueText.gameObject.SetActive(false);
            mValueText.text = "0";
            curTurnChips = 0;

            // Capture happens only while the first cached slot is still zero and the caller allows
            // it. The loop writes slot i for each flying chip, so a fourth chip would overflow the
            // three-slot array.
            if (mChipsOriginPostion[0] == new Vector3(0, 0, 0) && isResetPosition)
            {
                if (mChipsAniFather == null)
                {
                    // Lookup by path from the root transform; the result stays null if that path
                    // does not exist.
                    mChipsAniFather = transform.root.Find("Canvas/PlayerRoot/ChipAniFather");
                }
                for (int i = 0; i < mFlyingChips.Length; i++)
                {
                    if (mFlyingChips[i] != null)
                    {
                        mChipsOriginPostion[i] = (mFlyingChips[i].transform as RectTransform).anchoredPosition;
                        // Each flying chip is renamed after this object's grandparent.
                        mFlyingChips[i].transform.name = transform.parent.parent.name;
                    }
                }
            }
        }
        /// <summary>
        /// Only resets the label text. Visibility, layout and running tweens are left as they are.
        /// </summary>
        void OnEnable()
        {
            mValueText.text = "0";
        }
        /// <summary>
        /// Drops every serialized and cached reference, including the tween list. After this runs,
        /// stop, Init and the flight methods throw on their first field access.
        /// </summary>
        void reset()
        {
            mTypeArray = null;
            mValueText = null;
            mTableChipRootTrans = null;
            mPlayerChipRootImage = null;
            chipTween = null;
            mFlyingChips = null;
            chipsFivePosition = null;
            chipsSevenPosition = null;
            mChipsOriginPostion = null;
            mTweeners = null;
            mGameRoot = null;
            mChipsAniFather = null;
        }
        /// <summary>
        /// Clears the same references as reset when Unity destroys the component.
        /// </summary>
        private void OnDestroy()
        {
            mTypeArray = null;
            mValueText = null;
            mTableChipRootTrans = null;
            mPlayerChipRootImage = null;
            chipTween = null;
            mFlyingChips = null;
            chipsFivePosition = null;
            chipsSevenPosition = null;
            mChipsOriginPostion = null;
            mTweeners = null;
            mGameRoot = null;
            mChipsAniFather = null;
        }
        /// <summary>
        /// 使用 PlaceChips_Anim 代替
        /// 带筹码的动画  结束后掉用起动画 全部弃牌时没有此动画
        /// </summary>
        /// <param name="type"></param>
        public void PlaceChips(PointPokerType type, long count, bool isDelay = false)
        {
            // Stored for FlyToTableChips, which later decides from these values whether chips fly
            // to the pot.
            mChipType = type;
            mChipCount = count;

            // Adds to the turn total instead of replacing it, while the label below shows only
            // this call's count.
            curTurnChips += count;
            // Kills the previous bet's flights before starting new ones, so a stale completion
            // callback cannot reveal an old amount over this one.
            stop();
            // isDelay shows the final state at once: the label is filled and sized, and the strip
            // is snapped to full scale with no flight or tween.
            if (isDelay)
            {
                mValueText.text = MoneyFormat.Format(count);
                showValue();

                changeChipsImgWithTween(type, count, true);
            }
            else
            {
                // Runs once, when the last flying chip lands. It reveals the badge and strip with
                // the 0.4s scale tween, then passes count, the label and showValue to
                // countChipsTween with a 0.5s duration.
                System.Action callBack = () =>
                {
                    changeChipsImgWithTween(type, count, false);
                    RootForPointGame.GetInstance().countChipsTween(count, mValueText, false, true, showValue, 0.5f);
                };
                // Only a real bet flies. For FOLD, CHECK or a zero count, the label and badge are
                // set straight away and only the strip scale is tweened.
                if (mChipType != PointPokerType.FOLD && mChipType != PointPokerType.CHECK && count != 0)
                {
                    // With isInit true, each chip jumps back to its cached anchored origin and
                    // then moves to this object's world position.
                    ChipsFlyingWithTween(transform.position, false, count, new FlyingCallBack(callBack), true);
                }
                else
                {
                    mValueText.text = MoneyFormat.Format(count);
                    showValue();

                    changeChipsImgWithTween(type, count, false);
                }
            }
        }
        /// <summary>
        /// 初始化头像比例鎏金
        /// </summary>
        public void initHeadRadio()
        {
            // Kills the reveal tween directly instead of calling stop, so the strip is not forced
            // to scale 1 and stays collapsed at Y 0.
            if (mChipsImgTween != null)
            {
                TweenExtensions.Kill(mChipsImgTween);
            }
            mPlayerChipRootImage.rectTransform.localScale = new Vector3(1, 0, 1);
        }
        void Start()
        {

        }


        /// <summary>
        /// 带筹码飞行的下注动画
        /// </summary>
        /// <param name="type"></param>
        /// <param name="count"></param>
        /// <param name="isDelay"></param>
        public void PlaceChips_Anim(PointPokerType type, long count, bool isDelay = false)
        {
            // Runs the same steps as PlaceChips: record the action, add to curTurnChips, stop
            // running tweens, then either show at once or fly first.
            mChipType = type;
            mChipCount = count;

            curTurnChips += count;

            stop();
            if (isDelay)
            {
                mValueText.text = MoneyFormat.Format(count);
                showValue();

                changeChipsImgWithTween(type, count, true);
            }
            else
            {
                System.Action callBack = () =>
                {
                    changeChipsImgWithTween(type, count, false);
                    RootForPointGame.GetInstance().countChipsTween(count, mValueText, false, true, showValue, 0.5f);
                };
                // Same rule as PlaceChips: FOLD, CHECK and zero amounts skip the flight.
                if (mChipType != PointPokerType.FOLD && mChipType != PointPokerType.CHECK && count != 0)
                {
                    ChipsFlyingWithTween(transform.position, false, count, new FlyingCallBack(callBack), true);
                }
                else
                {
                    mValueText.text = MoneyFormat.Format(count);
                    showValue();
                    changeChipsImgWithTween(type, count, false);
                }
            }

        }

        /// <summary>
        /// 改变筹码图和值
        /// </summary>
        /// <param name="type">Type.</param>
        /// <param name="count">Count.</param>
        private void changeChipsImgWithTween(PointPokerType type, long count, bool isInit = false)
        {
            // A blind with a zero amount leaves the display exactly as it was.
            if (type == PointPokerType.BIG_BLIND || type == PointPokerType.SMALL_BLIND)
            {
                if (count == 0)
                {
                    return;
                }
            }

            // Hides every badge so that at most one is visible after this call.
            for (int i = 0; i < mTypeArray.Length; i++)
            {
                mTypeArray[i].gameObject.SetActive(false);
            }
            if (m_ChipsFor3DText != null)
            {
                m_ChipsFor3DText.text = type.ToString();
                mValueText.gameObject.SetActive(false);
                return;
            }
            // (int)type must be a valid index into both mTypeArray and the six-entry mTypeColor,
            // otherwise this line throws.
            mTypeArray[(int)type].gameObject.SetActive(true);

            // A zero amount shows the badge alone; a non-zero amount also shows the label in that
            // type's color.
            if (count == 0)
                mValueText.gameObject.SetActive(false);
            else
            {
                mValueText.color = mTypeColor[(int)type];
                mValueText.gameObject.SetActive(true);
            }

            // Zero amount: the badge moves to x = -width/4 and the strip stays transparent.
            // Non-zero: x = -width/2 and the strip is opaque. For a width of 100, that is -25
            // versus -50.
            if (count == 0)
            {
                var pos = mTypeArray[(int)type].GetComponent<RectTransform>().anchoredPosition;
                pos.x = -1 * transform.GetComponent<RectTransform>().sizeDelta.x / 4;
                mTypeArray[(int)type].GetComponent<RectTransform>().anchoredPosition = pos;
                mPlayerChipRootImage.color = new Color(1, 1, 1, 1f / 255);
            }
            else
            {
                var pos = mTypeArray[(int)type].GetComponent<RectTransform>().anchoredPosition;
                pos.x = -1 * transform.GetComponent<RectTransform>().sizeDelta.x / 2;
                mTypeArray[(int)type].GetComponent<RectTransform>().anchoredPosition = pos;
                mPlayerChipRootImage.color = new Color(1, 1, 1, 1);
            }


            // isInit snaps the strip open. Otherwise it tweens from its current Y scale, which is
            // 0 after Init, to 1 over 0.4s, and keeps the tween so stop can end it.
            if (isInit)
            {
                mPlayerChipRootImage.transform.localScale = new Vector3(1, 1, 1);
            }
            else
            {
                mChipsImgTween = mPlayerChipRootImage.rectTransform.DOScaleY(1, 0.4f);
            }
        }


        /// <summary>
        /// Acts only while the amount label is visible. It collapses the strip and switches to
        /// badge 3 and color 3, and leaves the label text alone.
        /// </summary>
        public void changeChipsImgWithBlind()
        {
            Debug.LogError("StartUp:" + mValueText.gameObject.activeSelf);
            if (mValueText.gameObject.activeSelf)
            {
                for (int i = 0; i < mTypeArray.Length; i++)
                {
                    mTypeArray[i].gameObject.SetActive(false);
                }
                mPlayerChipRootImage.transform.localScale = new Vector3(1, 0, 1);
                mPlayerChipRootImage.color = new Color(1, 1, 1, 1f / 255);
                mTypeArray[3].gameObject.SetActive(true);
                mValueText.color = mTypeColor[3];
            }
        }

        /// <summary>
        /// Disables the strip's Image component. Init, initState and recycleChips never turn it
        /// back on; they only change its color and scale.
        /// </summary>
        public void changeChipsImgWithFold(PointPokerType chipsType)
        {
            mTypeArray[(int)chipsType].gameObject.SetActive(true);
            mPlayerChipRootImage.transform.localScale = new Vector3(1, 1, 1);
            mPlayerChipRootImage.enabled = false;
        }

        /// <summary>
        /// Collapses this whole object to Y scale 0, not just the strip. FlyToTableChips checks for
        /// exactly (1,0,1) to skip, and no method in this class sets this scale back to (1,1,1).
        /// </summary>
        public void recycleChips()
        {
            stop();

            transform.localScale = new Vector3(1, 0, 1);
            mPlayerChipRootImage.color = new Color(1, 1, 1, 1f / 255);
            mValueText.gameObject.SetActive(false);
            mValueText.text = "0";
            curTurnChips = 0;
        }

        /// <summary>
        /// 停止补间动画
        /// </summary>
        private void stop()
        {
            // Returns the strip to the position cached before the first pot flight, unless none
            // has been cached yet.
            if (chipTween != null)
            {
                TweenExtensions.Kill(chipTween);
                if (mCachePos != Vector3.zero)
                {
                    mPlayerChipRootImage.transform.position = mCachePos;
                }
            }
            // Killing a tween does not fire its OnComplete handler, so the flying chips are hidden
            // here by hand and their pending callbacks never run.
            if (mTweeners.Count != 0)
            {
                for (int i = 0; i < mTweeners.Count; i++)
                {
                    if (mTweeners[i] != null)
                    {
                        TweenExtensions.Kill(mTweeners[i]);
                    }
                }
                mTweeners.Clear();

                for (int i = 0; i < mFlyingChips.Length; i++)
                {
                    mFlyingChips[i].SetActive(false);
                }
            }
            // Snaps the strip open so an interrupted reveal does not leave it half-scaled. Callers
            // that want it hidden must set the scale after calling stop.
            if (mChipsImgTween != null)
            {
                TweenExtensions.Kill(mChipsImgTween);
                mPlayerChipRootImage.rectTransform.localScale = new Vector3(1, 1, 1);
            }
        }

        /// <summary>
        /// 筹码飞行回调
        /// </summary>
        public delegate void FlyingCallBack();

        /// <summary>
        /// 筹码飞行 backDelay 多长时间后回收筹码
        /// </summary>
        /// <param name="endPosition">End position.</param>
        /// <param name="isRecycle">If set to <c>true</c> is recycle.</param>
        /// <param name="count">Count.</param>
        /// <param name="act">Act.</param>
        /// <param name="isInit">If set to <c>true</c> is init.</param>
        private void ChipsFlyingWithTween(Vector3 endPosition, bool isRecycle, long count, FlyingCallBack act = null, bool isInit = false, float backDelay = 0.6f)
        {
            // 缓存起始位置
            Vector3[] startPointArray = new Vector3[mFlyingChips.Length];
            // By default every chip moves to endPosition. With isInit, each chip first jumps back
            // to its cached anchored origin.
            for (int i = 0; i < mFlyingChips.Length; i++)
            {
                startPointArray[i] = endPosition;
                if (isInit)
                {
                    (mFlyingChips[i].transform as RectTransform).anchoredPosition = mChipsOriginPostion[i];
                }
            }
            // isRecycle reverses the flight: each chip starts at endPosition and returns to the
            // world point of its cached origin, so a buff flies from the pot back to the seat.
            if (isRecycle)
            {
                for (int i = 0; i < mFlyingChips.Length; i++)
                {
                    RectTransform recTrans = mFlyingChips[i].transform as RectTransform;
                    recTrans.anchoredPosition = mChipsOriginPostion[i];
                    startPointArray[i] = recTrans.position;
                    mFlyingChips[i].transform.position = endPosition;
                }
            }
            // Only the last chip carries act. All chips start in the same frame with the same
            // duration, so act runs once, as the final chip lands. An empty mFlyingChips makes j
            // equal 0 and fails on the index.
            int j = 0;
            for (; j < mFlyingChips.Length - 1; j++)
            {
                runChipsBack(mFlyingChips[j], count, startPointArray[j], backDelay);
            }
            runChipsBack(mFlyingChips[j], count, startPointArray[j], backDelay, act);
        }

        /// <summary>
        /// Runs the same steps as ChipsFlyingWithTween, with the same callback placement on the
        /// last chip.
        /// </summary>
        private void ChipsFlyingWithTween1(Vector3 endPosition, bool isRecycle, long count, FlyingCallBack act = null, bool isInit = false, float backDelay = 0.6f)
        {
            // 缓存起始位置
            Vector3[] startPointArray = new Vector3[mFlyingChips.Length];
            for (int i = 0; i < mFlyingChips.Length; i++)
            {
                startPointArray[i] = endPosition;
                if (isInit)
                {
                    (mFlyingChips[i].transform as RectTransform).anchoredPosition = mChipsOriginPostion[i];
                }
            }
            if (isRecycle)
            {
                for (int i = 0; i < mFlyingChips.Length; i++)
                {
                    RectTransform recTrans = mFlyingChips[i].transform as RectTransform;
                    recTrans.anchoredPosition = mChipsOriginPostion[i];
                    startPointArray[i] = recTrans.position;
                    mFlyingChips[i].transform.position = endPosition;
                }
            }
            int j = 0;
            for (; j < mFlyingChips.Length - 1; j++)
            {
                runChipsBack(mFlyingChips[j], count, startPointArray[j], backDelay);
            }
            runChipsBack(mFlyingChips[j], count, startPointArray[j], backDelay, act);
        }

        /// <summary>
        /// 次级筹码飞行
        /// </summary>
        /// <param name="count"></param>
        /// <param name="isInit"></param>
        private void ChipsFlyingWithTween2(long count, bool isInit = false)
        {
            // The flight target is the world position of the amount label's parent.
            stop();
            Text valueText = mValueText;
            Vector3 translateOffset = valueText.transform.parent.position;

            // When bets already exist this turn, a clone of the first chip flies too, with a
            // sprite chosen from curTurnChips. When it lands, it opens the strip and destroys
            // itself. Setting parent keeps the clone's world position.
            if (curTurnChips != 0)
            {
                GameObject go1 = GameObject.Instantiate(mFlyingChips[0]);
                go1.transform.position = mFlyingChips[0].transform.position;
                go1.transform.parent = mFlyingChips[0].transform.parent;
                Action chipsFlyingCallBack = () =>
                {
                    mPlayerChipRootImage.transform.localScale = new Vector3(1, 1, 1);
                    GameObject.Destroy(go1);
                };
                runChipsBack(go1, curTurnChips, translateOffset, 0.6f, new FlyingCallBack(chipsFlyingCallBack));
            }

            // Once the regular chips land, the label is set through setChipsText with this call's
            // count.
            FlyingCallBack act1 = () =>
            {
                RootForPointGame.GetInstance().setChipsText(count, valueText);
            };
            ChipsFlyingWithTween(translateOffset, false, count, act1, true);
        }

        /// <summary>
        /// 是否包含buff的筹码飞行
        /// </summary>
        /// <param name="isBuff"></param>
        /// <param name="buffCount"></param>
        /// <param name="callBack"></param>
        public void FlyToTableChips(bool isBuff = false, long buffCount = 0, FlyingCallBack callBack = null, bool needAnim = true)
        {
            // Duration in seconds of each chip flight to or from the pot.
            float value = 0.6f;
            // A display already collapsed by recycleChips has nothing to send, unless this is a
            // buff flight.
            if (transform.localScale == new Vector3(1, 0, 1) && !isBuff)
            {
                return;
            }
            // Resets the display and kills tweens but keeps the cached origins. curTurnChips is
            // zeroed and the label is hidden before any chip moves.
            Init(false);

            // Used for a normal flight to the pot: runs the caller's callback, collapses this
            // object, and counts the label to 0 when needAnim is false.
            System.Action ChipsEndFlyingMethod1 = () =>
            {
                if (callBack != null)
                {
                    callBack();
                }
                recycleChips();
                if (!needAnim)
                    RootForPointGame.GetInstance().countChipsTween(0, mValueText, false, true, showValue, 0.5f);
            };
            // Used for buff flights: runs the same callback and optional count-down but does not
            // collapse this object.
            System.Action ChipsEndFlyingMethod2 = () =>
            {
                if (callBack != null)
                {
                    callBack();
                }
                if (!needAnim)
                    RootForPointGame.GetInstance().countChipsTween(0, mValueText, false, true, showValue, 0.5f);
            };

            if (mCachePos == Vector3.zero)
            {
                mCachePos = mPlayerChipRootImage.transform.position;
            }
            // && binds tighter than ||, so this reads CHECK, or FOLD with a zero amount, or ALLIN,
            // with no buff and no animation. In that case nothing flies and callBack is never
            // called.
            if ((mChipType == PointPokerType.CHECK || mChipCount == 0 && mChipType == PointPokerType.FOLD || mChipType == PointPokerType.ALLIN) && !isBuff && !needAnim)
            {
            }
            else if (isBuff == false)
            {
                // The chips start at the strip, fly to the pot label's parent, and show buffCount
                // if it is non-zero, otherwise mChipCount.
                for (int i = 0; i < mFlyingChips.Length; i++)
                {
                    mFlyingChips[i].transform.position = mPlayerChipRootImage.transform.position;
                }

                Vector3 centPosition = Vector3.zero;
                if (mGameRoot != null)
                {
                    centPosition = this.mGameRoot.getMainPotValueLink(false).transform.parent.position;
                }
                else
                {

                    centPosition = RootForPointGame.GetInstance().getMainPotValueLink(false).transform.parent.position;
                }
                ChipsFlyingWithTween(centPosition, isBuff, buffCount == 0 ? mChipCount : buffCount, new FlyingCallBack(ChipsEndFlyingMethod1), false, value);
            }
            else
            {
                // For a buff, chips fly from the pot back to their seat origins. With no pot
                // label, nothing flies and callBack is never called.
                Text countText = null;
                if (mGameRoot != null)
                {
                    countText = this.mGameRoot.getMainPotValueLink(false);
                }
                else
                {
                    countText = RootForPointGame.GetInstance().getMainPotValueLink(false);
                }
                if (countText != null)
                {
                    // A positive buffCount becomes 0, while zero or negative values are kept. For
                    // example, 500 becomes 0 and -200 stays -200; the value only picks the chip
                    // sprite.
                    buffCount = buffCount > 0 ? 0 : buffCount;
                    ChipsFlyingWithTween(countText.transform.parent.position, isBuff, buffCount, new FlyingCallBack(ChipsEndFlyingMethod2), false, value);
                }
            }
        }

        /// <summary>
        /// 筹码向卡池飞行
        /// </summary>
        /// <param name="count"></param>
        /// <param name="isInit"></param>
        private void ChipsFlyingWithTween3(long count, bool isInit = false)
        {
            // Runs the same steps as ChipsFlyingWithTween2: the current chips fly to the label's
            // parent, plus a clone when curTurnChips is non-zero.
            stop();
            Text valueText = mValueText;
            Vector3 translateOffset = valueText.transform.parent.position;

            if (curTurnChips != 0)
            {
                GameObject go1 = GameObject.Instantiate(mFlyingChips[0]);
                go1.transform.position = mFlyingChips[0].transform.position;
                go1.transform.parent = mFlyingChips[0].transform.parent;
                Action chipsFlyingCallBack = () =>
                {
                    mPlayerChipRootImage.transform.localScale = new Vector3(1, 1, 1);
                    GameObject.Destroy(go1);
                };
                runChipsBack(go1, curTurnChips, translateOffset, 0.6f, new FlyingCallBack(chipsFlyingCallBack));
            }

            FlyingCallBack countChipsCallBack = () =>
            {
                RootForPointGame.GetInstance().setChipsText(count, valueText);
            };
            ChipsFlyingWithTween(translateOffset, false, count, countChipsCallBack, true);
        }

        /// <summary>
        /// backDelay 筹码回退用时
        /// </summary>
        /// <param name="chipObj"></param>
        /// <param name="count"></param>
        /// <param name="startPoint"></param>
        /// <param name="backDelay"></param>
        /// <param name="act"></param>
        private void runChipsBack(GameObject chipObj, long count, Vector3 startPoint, float backDelay, FlyingCallBack act = null)
        {
            // The chip's sprite is picked by the main pot's index for this amount, so bigger bets
            // can show a different chip image.
            chipObj.GetComponent<Image>().sprite = RootForPointGame.GetInstance().getMainPotChipImg(RootForPointGame.GetInstance().getMainPotChipIndex(count));

            // The chip must be active before the move starts, or it would travel unseen.
            chipObj.SetActive(true);
            // startPoint is the destination of the move, reached over backDelay seconds with an
            // OutQuad ease.
            Tweener tweener = chipObj.transform.DOMove(startPoint, backDelay).SetEase(Ease.OutQuad);
            // When the move finishes, the chip is hidden and the optional callback runs. A killed
            // tween skips this handler entirely.
            tweener.OnComplete(() =>
            {
                chipObj.SetActive(false);
                if (act != null)
                {
                    act();
                }
            });
            // Registered so stop can kill the move and hide the chip.
            mTweeners.Add(tweener);
        }

        /// <summary>
        /// Runs the same reset steps as Init: stop, hide badges, collapse the strip, zero the label
        /// and curTurnChips, and capture origins once.
        /// </summary>
        public void initState(bool isResetPosition = true)
        {
            stop();

            for (int i = 0; i < mTypeArray.Length; i++)
            {
                mTypeArray[i].gameObject.SetActive(false);
            }
            mPlayerChipRootImage.rectTransform.localScale = new Vector3(1, 0, 1);
            mPlayerChipRootImage.color = new Color(1, 1, 1, 1f / 255);
            mValueText.gameObject.SetActive(false);
            mValueText.text = "0";
            curTurnChips = 0;

            if (mChipsOriginPostion[0] == new Vector3(0, 0, 0) && isResetPosition)
            {
                if (mChipsAniFather == null)
                {
                    mChipsAniFather = transform.root.Find("Canvas/PlayerRoot/ChipAniFather");
                }
                for (int i = 0; i < mFlyingChips.Length; i++)
                {
                    if (mFlyingChips[i] != null)
                    {
                        mChipsOriginPostion[i] = (mFlyingChips[i].transform as RectTransform).anchoredPosition;
                        mFlyingChips[i].transform.name = transform.parent.parent.name;
                    }
                }
            }
        }

        /// <summary>
        /// 指定玩家座位
        /// </summary>
        /// <param name="position">Position.</param>
        public void setSeatPosition(int position)
        {
            // The object is activated first. It is hidden again only when seat 5 or 7 has no
            // anchor; any other seat number logs an error and leaves it active and where it was.
            gameObject.SetActive(true);
            switch (position)
            {
                case 5:
                    if (chipsFivePosition == null)
                    {
                        gameObject.SetActive(false);
                    }
                    else
                    {
                        // Copying the pivot along with the position makes the chip display grow
                        // away from the anchor in the anchor's own direction.
                        transform.position = chipsFivePosition.position;
                        GetComponent<RectTransform>().pivot = (chipsFivePosition as RectTransform).pivot;
                    }
                    break;
                case 7:
                    if (chipsSevenPosition == null)
                    {
                        gameObject.SetActive(false);
                    }
                    else
                    {
                        transform.position = chipsSevenPosition.position;
                        GetComponent<RectTransform>().pivot = (chipsSevenPosition as RectTransform).pivot;
                    }
                    break;
                default:
                    Debug.LogError("error player postion count :" + position);
                    break;
            }
        }

        /// <summary>
        /// Runs the same steps as changeChipsImgWithBlind, including the early exit while the label
        /// is hidden.
        /// </summary>
        public void changeChipsImgWithBlind1()
        {
            Debug.LogError("StartUp:" + mValueText.gameObject.activeSelf);
            if (mValueText.gameObject.activeSelf)
            {
                for (int i = 0; i < mTypeArray.Length; i++)
                {
                    mTypeArray[i].gameObject.SetActive(false);
                }
                mPlayerChipRootImage.transform.localScale = new Vector3(1, 0, 1);
                mPlayerChipRootImage.color = new Color(1, 1, 1, 1f / 255);
                mTypeArray[3].gameObject.SetActive(true);
                mValueText.color = mTypeColor[3];
            }
        }

        private void clearBetNumber()
        {
            mValueText.text = "0";
        }

        private void initSize()
        {
            
        }

        /// <summary>
        /// 筹码飞行
        /// </summary>
        /// <param name="chipObj"></param>
        /// <param name="count"></param>
        /// <param name="endP"></param>
        /// <param name="backDelay"></param>
        /// <param name="act"></param>
        private void runChipsBack1(GameObject chipObj, long count, Vector3 endP, float backDelay, FlyingCallBack act = null)
        {
            // Runs the same steps as runChipsBack: set the sprite by amount, activate, move, then
            // hide and call back.
            chipObj.GetComponent<Image>().sprite = RootForPointGame.GetInstance().getMainPotChipImg(RootForPointGame.GetInstance().getMainPotChipIndex(count));

            chipObj.SetActive(true);
            Tweener tweener = chipObj.transform.DOMove(endP, backDelay).SetEase(Ease.OutQuad);
            tweener.OnComplete(() =>
            {
                chipObj.SetActive(false);
                if (act != null)
                {
                    act();
                }
            });
            mTweeners.Add(tweener);
        }

        /// <summary>
        /// 是否包含buff的筹码飞行
        /// </summary>
        /// <param name="isBuff"></param>
        /// <param name="buffCount"></param>
        /// <param name="callBack"></param>
        public void FlyToTableChips1(bool isBuff = false, long buffCount = 0, FlyingCallBack callBack = null, bool isFlying = true)
        {
            // Runs the same steps as FlyToTableChips, with isFlying playing the part of needAnim
            // in the skip rule and the count-down to 0.
            float value = 0.6f;
            if (transform.localScale == new Vector3(1, 0, 1) && !isBuff)
            {
                return;
            }
            Init(false);

            System.Action ChipsEndFlyingMethod1 = () =>
            {
                if (callBack != null)
                {
                    callBack();
                }
                recycleChips();
                if (!isFlying)
                    RootForPointGame.GetInstance().countChipsTween(0, mValueText, false, true, showValue, 0.5f);
            };
            System.Action ChipsEndFlyingMethod2 = () =>
            {
                if (callBack != null)
                {
                    callBack();
                }
                if (!isFlying)
                    RootForPointGame.GetInstance().countChipsTween(0, mValueText, false, true, showValue, 0.5f);

            };

            if (mCachePos == Vector3.zero)
            {
                mCachePos = mPlayerChipRootImage.transform.position;
            }
            // Same precedence as in FlyToTableChips: CHECK, or zero-amount FOLD, or ALLIN, with no
            // buff and no animation, means no flight and no callback.
            if ((mChipType == PointPokerType.CHECK || mChipCount == 0 && mChipType == PointPokerType.FOLD || mChipType == PointPokerType.ALLIN) && !isBuff && !isFlying)
            {
            }
            else if (isBuff == false)
            {
                for (int i = 0; i < mFlyingChips.Length; i++)
                {
                    mFlyingChips[i].transform.position = mPlayerChipRootImage.transform.position;
                }

                Vector3 centPosition = Vector3.zero;
                if (mGameRoot != null)
                {
                    centPosition = this.mGameRoot.getMainPotValueLink(false).transform.parent.position;
                }
                else
                {

                    centPosition = RootForPointGame.GetInstance().getMainPotValueLink(false).transform.parent.position;
                }
                ChipsFlyingWithTween(centPosition, isBuff, buffCount == 0 ? mChipCount : buffCount, new FlyingCallBack(ChipsEndFlyingMethod1), false, value);
            }
            else
            {
                Text countText = null;
                if (mGameRoot != null)
                {
                    countText = this.mGameRoot.getMainPotValueLink(false);
                }
                else
                {
                    countText = RootForPointGame.GetInstance().getMainPotValueLink(false);
                }
                if (countText != null)
                {
                    // A positive buffCount becomes 0 here too, before the reverse flight from the
                    // pot.
                    buffCount = buffCount > 0 ? 0 : buffCount;
                    ChipsFlyingWithTween(countText.transform.parent.position, isBuff, buffCount, new FlyingCallBack(ChipsEndFlyingMethod2), false, value);
                }
            }
        }

        /// <summary>
        /// Runs the same steps as changeChipsImgWithTween: the blind early return, the 3D text
        /// branch, the badge offsets of width/4 or width/2, and the snap or 0.4s reveal.
        /// </summary>
        private void changeChipsImgWithTween1(PointPokerType type, long count, bool isInit = false)
        {
            if (type == PointPokerType.BIG_BLIND || type == PointPokerType.SMALL_BLIND)
            {
                if (count == 0)
                {
                    return;
                }
            }

            for (int i = 0; i < mTypeArray.Length; i++)
            {
                mTypeArray[i].gameObject.SetActive(false);
            }
            if (m_ChipsFor3DText != null)
            {
                m_ChipsFor3DText.text = type.ToString();
                mValueText.gameObject.SetActive(false);
                return;
            }
            mTypeArray[(int)type].gameObject.SetActive(true);

            if (count == 0)
                mValueText.gameObject.SetActive(false);
            else
            {
                mValueText.color = mTypeColor[(int)type];
                mValueText.gameObject.SetActive(true);
            }

            if (count == 0)
            {
                var pos = mTypeArray[(int)type].GetComponent<RectTransform>().anchoredPosition;
                pos.x = -1 * transform.GetComponent<RectTransform>().sizeDelta.x / 4;
                mTypeArray[(int)type].GetComponent<RectTransform>().anchoredPosition = pos;
                mPlayerChipRootImage.color = new Color(1, 1, 1, 1f / 255);
            }
            else
            {
                var pos = mTypeArray[(int)type].GetComponent<RectTransform>().anchoredPosition;
                pos.x = -1 * transform.GetComponent<RectTransform>().sizeDelta.x / 2;
                mTypeArray[(int)type].GetComponent<RectTransform>().anchoredPosition = pos;
                mPlayerChipRootImage.color = new Color(1, 1, 1, 1);
            }


            if (isInit)
            {
                mPlayerChipRootImage.transform.localScale = new Vector3(1, 1, 1);
            }
            else
            {
                mChipsImgTween = mPlayerChipRootImage.rectTransform.DOScaleY(1, 0.4f);
            }
        }

        /// <summary>
        /// Runs the same steps as changeChipsImgWithFold, leaving the strip's Image disabled.
        /// </summary>
        public void changeChipsImgWithFold1(PointPokerType chipsType)
        {
            mTypeArray[(int)chipsType].gameObject.SetActive(true);
            mPlayerChipRootImage.transform.localScale = new Vector3(1, 1, 1);
            mPlayerChipRootImage.enabled = false;
        }

        /// <summary>
        /// Runs the same steps as recycleChips, collapsing the whole object to Y scale 0.
        /// </summary>
        public void recycleChips1()
        {
            stop();

            transform.localScale = new Vector3(1, 0, 1);
            mPlayerChipRootImage.color = new Color(1, 1, 1, 1f / 255);
            mValueText.gameObject.SetActive(false);
            mValueText.text = "0";
            curTurnChips = 0;
        }

        /// <summary>
        /// 停止补间动画
        /// </summary>
        private void stop1()
        {
            // Runs the same steps as stop: restore the cached strip position, kill and clear
            // flights, hide the chips, and snap the strip open.
            if (chipTween != null)
            {
                TweenExtensions.Kill(chipTween);
                if (mCachePos != Vector3.zero)
                {
                    mPlayerChipRootImage.transform.position = mCachePos;
                }
            }
            if (mTweeners.Count != 0)
            {
                for (int i = 0; i < mTweeners.Count; i++)
                {
                    if (mTweeners[i] != null)
                    {
                        TweenExtensions.Kill(mTweeners[i]);
                    }
                }
                mTweeners.Clear();

                for (int i = 0; i < mFlyingChips.Length; i++)
                {
                    mFlyingChips[i].SetActive(false);
                }
            }
            if (mChipsImgTween != null)
            {
                TweenExtensions.Kill(mChipsImgTween);
                mPlayerChipRootImage.rectTransform.localScale = new Vector3(1, 1, 1);
            }
        }

        /// <summary>
        /// Runs the same steps as setSeatPosition, for seats 5 and 7 only.
        /// </summary>
        public void setSeatPosition1(int position)
        {
            gameObject.SetActive(true);
            switch (position)
            {
                case 5:
                    if (chipsFivePosition == null)
                    {
                        gameObject.SetActive(false);
                    }
                    else
                    {
                        transform.position = chipsFivePosition.position;
                        GetComponent<RectTransform>().pivot = (chipsFivePosition as RectTransform).pivot;
                    }
                    break;
                case 7:
                    if (chipsSevenPosition == null)
                    {
                        gameObject.SetActive(false);
                    }
                    else
                    {
                        transform.position = chipsSevenPosition.position;
                        GetComponent<RectTransform>().pivot = (chipsSevenPosition as RectTransform).pivot;
                    }
                    break;
                default:
                    Debug.LogError("error player postion count :" + position);
                    break;
            }
        }

        /// <summary>
        /// 比例动画值初始化 如稍后不进行比例动画为了确保比例问题，因比例动画开始时Y值已经归零
        /// </summary>
        public void initHeadRadio1()
        {
            // Kills the reveal tween but keeps the strip at Y 0, so a later reveal tween starts
            // from a collapsed strip.
            if (mChipsImgTween != null)
            {
                TweenExtensions.Kill(mChipsImgTween);
            }
            mPlayerChipRootImage.rectTransform.localScale = new Vector3(1, 0, 1);
        }

        /// <summary>
        /// 为了动态调整预制体大小
        /// </summary>
        private void showValue1()
        {
            // Runs the same sizing rule as showValue, with the same 66 threshold and 44 padding.
            if (this.mValueText.preferredWidth > 66f)
            {
                this.mValueText.GetComponent<RectTransform>().sizeDelta = new Vector2(44f + this.mValueText.preferredWidth + 1, this.mValueText.GetComponent<RectTransform>().sizeDelta.y);
                this.GetComponent<RectTransform>().sizeDelta = new Vector2(44f + this.mValueText.preferredWidth, this.GetComponent<RectTransform>().sizeDelta.y);
            }
            else
            {
                this.mValueText.GetComponent<RectTransform>().sizeDelta = new Vector2(66, this.mValueText.GetComponent<RectTransform>().sizeDelta.y);
                this.GetComponent<RectTransform>().sizeDelta = new Vector2(100, this.GetComponent<RectTransform>().sizeDelta.y);
            }
        }

        /// <summary>
        /// 为了动态调整预制体大小
        /// </summary>
        private void showValue()
        {
            // A label wider than 66 grows to 44 + width + 1 and this object to 44 + width. For a
            // preferred width of 80, that is 125 and 124. Otherwise the sizes are fixed at 66 and
            // 100, and heights are kept.
            if (this.mValueText.preferredWidth > 66f)
            {
                this.mValueText.GetComponent<RectTransform>().sizeDelta = new Vector2(44f + this.mValueText.preferredWidth + 1 /*1号为兼容因文本渲染问题导致计算的2位数宽度小于显示的2位数宽度*/, this.mValueText.GetComponent<RectTransform>().sizeDelta.y);
                this.GetComponent<RectTransform>().sizeDelta = new Vector2(44f + this.mValueText.preferredWidth, this.GetComponent<RectTransform>().sizeDelta.y);
            }
            else
            {
                this.mValueText.GetComponent<RectTransform>().sizeDelta = new Vector2(66, this.mValueText.GetComponent<RectTransform>().sizeDelta.y);
                this.GetComponent<RectTransform>().sizeDelta = new Vector2(100, this.GetComponent<RectTransform>().sizeDelta.y);
            }
        }
    }
}
