/*
 * Drives one seat's chip badge on a card-table UI: DOTween moves small chip sprites between the
 * seat, its bet badge and the central pot, then updates the badge's type icon, coloured amount
 * text and scale. ShowSelfState records a bet, clears running animations through
 * SetTransformOnZero, and either sets the badge directly or flies chips in first. ShowFrontChip
 * later flies the bet toward the pot and resets the seat. Fly fans out over mFlyingChips through
 * MoveTo, which stores each tweener in mTweeners so later resets can kill it. Chip sprites and
 * number scrolls come from UIGame5Root.Instance.
 */
using DG.Tweening;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Game5
{
    public class UIGame5PlayerChip : MonoBehaviour
    {
        /// <summary>
        /// Completion hook passed through ShowFrontChip, Fly and MoveTo; null is allowed everywhere
        /// it is invoked.
        /// </summary>
        public delegate void CallBackFunc();

        /// <summary>Called when a chip flight of ShowCoinFlow lands.</summary>
        public delegate void CoinFlowCallback();

        /// <summary>Where a chip flight starts: the seat, the turn bet or the table pot.</summary>
        public enum CoinBeginPosType
        {
            Player,
            Turn,
            Table
        }

        /// <summary>
        /// Indexed by (int)PLAYER_CHIP_TYPE, so the element order in the inspector must follow the
        /// enum's values.
        /// </summary>
        [SerializeField] GameObject[] mTypeArray;
        [SerializeField] Text mValueText;
        [SerializeField] Transform mTableChipRootTrans;
        [SerializeField] Image mPlayerChipRootImage;
        [SerializeField] GameObject[] mFlyingChips;
        [SerializeField] Transform chipsFivePosition;
        [SerializeField] Transform chipsSevenPosition;
        [SerializeField] Transform mChipsAniFather;
        [SerializeField] UIGame5Root mGameRoot;

        /// <summary>
        /// Six text colours, also indexed by (int)PLAYER_CHIP_TYPE in StartUp, SetRealChips and
        /// SetGetChipState; an enum value of 6 or more would throw IndexOutOfRangeException.
        /// </summary>
        Color[] mTypeColor = { new Color(29 / 255f, 199 / 255f, 189 / 255f), new Color(250 / 255f, 195 / 255f, 48 / 255f),  new Color(29 / 255f, 199 / 255f, 189 / 255f),
           new Color(255 / 255f, 71 / 255f, 71 / 255f), new Color(29 / 255f, 199 / 255f, 189 / 255f), new Color(250 / 255f, 195 / 255f, 48 / 255f)  };
        Tween chipTween;   //小的过程动画
        private int textInt = -1;

        /// <summary>
        /// Each flying chip's layout anchor, captured once by Init; it stays all zero until then,
        /// so flights that snap chips back to their origins would snap them to the anchor origin.
        /// </summary>
        private Vector3[] mChipsOriginPostion = new Vector3[3]; //筹码飞行动画的起始点
        /// <summary>
        /// Every tweener started by MoveTo lands here so SetTransformOnZero can kill them all and
        /// clear the list.
        /// </summary>
        List<Tweener> mTweeners = new List<Tweener>();

        private PLAYER_CHIP_TYPE mChipType;
        /// <summary>
        /// Last amount passed to ShowSelfState; ShowFrontChip sends it to the pot when its own
        /// noticeChipsCount is 0.
        /// </summary>
        private long mChipCount;
        private const int mFlyingChipsCount = 3;
        /// <summary>
        /// Vector3.zero means not yet captured; once set, the value is reused rather than re-read.
        /// </summary>
        private Vector3 mCachePos = Vector3.zero;
        [SerializeField] private int mTweenCount;
        [SerializeField]
        private long curTurnChips;                      //当前轮次的筹码
        void OnDestroy()
        {
            mTypeArray = null; mValueText = null; mTableChipRootTrans = null; mPlayerChipRootImage = null;
            chipTween = null; mFlyingChips = null; chipsFivePosition = null; chipsSevenPosition = null; mChipsOriginPostion = null;
            mTweeners = null; mGameRoot = null; mChipsAniFather = null;
        }

        void Start()
        {

        }
        private Tween mChipsImgTween;

        /// <summary>
        /// Each activation shows "0" until a bet or scroll sets the amount.
        /// </summary>
        void OnEnable()
        {
            mValueText.text = "0";
        }

        /// <summary>
        /// The text object's active state is the test for the current player; only then are all
        /// icons hidden, the badge collapsed to zero height and nearly transparent, and the Partake
        /// icon shown in its colour.
        /// </summary>
        public void StartUp()
        {
            Debug.LogError("StartUp:" + mValueText.gameObject.activeSelf);
            if (mValueText.gameObject.activeSelf)//是当前玩家
            {
                for (int i = 0; i < mTypeArray.Length; i++)
                {
                    mTypeArray[i].gameObject.SetActive(false);
                }
                mPlayerChipRootImage.transform.localScale = new Vector3(1, 0, 1);
                mPlayerChipRootImage.color = new Color(1, 1, 1, 1 / 255f);
                mTypeArray[(int)PLAYER_CHIP_TYPE.Partake].gameObject.SetActive(true);
                mValueText.color = mTypeColor[(int)PLAYER_CHIP_TYPE.Partake];
            }
        }
        /// <summary>
        /// Adds the icon for type without hiding others, restores full badge height and turns off
        /// the badge image's rendering.
        /// </summary>
        public void SetRaise(PLAYER_CHIP_TYPE type)
        {
            mTypeArray[(int)type].gameObject.SetActive(true);
            mPlayerChipRootImage.transform.localScale = new Vector3(1, 1, 1);
            mPlayerChipRootImage.enabled = false;
        }


        #region 筹码前后台的表现
        /// <summary>
        /// Sends the seat's bet toward the pot along one of three paths chosen by alwaysShow and
        /// isNoticeCenter; callbackFunc runs when the last chip lands.
        /// </summary>
        public void ShowFrontChip(bool alwaysShow = false, long noticeChipsCount = 0, CallBackFunc callBackFunc = null, bool isNoticeCenter = true)
        {
            float timer = 0.6f;

            // InitChipSituation collapses the whole object to this scale, so a seat already
            // cleared is skipped unless alwaysShow forces the flight.
            if (transform.localScale == new Vector3(1, 0, 1) && !alwaysShow)
            {
                return;
            }

            // Passing false resets icons, text and badge without recapturing the origin anchors.
            Init(false);
            if (mCachePos == Vector3.zero)
            {
                mCachePos = mPlayerChipRootImage.transform.position;
            }
            // Check, all-in, or fold with nothing bet, when both alwaysShow and isNoticeCenter are
            // false: nothing flies, and the badge stays as Init left it.
            if ((mChipType == PLAYER_CHIP_TYPE.CHECK || (mChipCount == 0 && mChipType == PLAYER_CHIP_TYPE.FOLD) || mChipType == PLAYER_CHIP_TYPE.ALLIN) && (!alwaysShow && !isNoticeCenter))   // 过牌/弃牌/全下不显示筹码  
            {
            }
            else if (!alwaysShow)    //如果是轮次结束了，筹码不再飞行了
            {
                // Chips are stacked on the badge first, so the flight starts at the seat's bet and
                // ends at the pot.
                for (int i = 0; i < mFlyingChips.Length; i++)
                {
                    mFlyingChips[i].transform.position = mPlayerChipRootImage.transform.position;
                }
                Vector3 pos = Vector3.zero;
                if (mGameRoot != null)
                    pos = mGameRoot.GetValueText().transform.parent.position;
                else
                    pos = UIGame5Root.Instance.GetValueText().transform.parent.position;

                // noticeChipsCount of 0 falls back to mChipCount, e.g. a 200 bet picks the sprite
                // for 200; on landing the seat is cleared and, when isNoticeCenter is false, its
                // number scrolls down to 0.
                Fly(pos, alwaysShow, noticeChipsCount == 0 ? mChipCount : noticeChipsCount, () =>
                {
                    if (callBackFunc != null)
                    {
                        callBackFunc();
                    }
                    InitChipSituation();
                    if (!isNoticeCenter)
                    {
                        UIGame5Root.Instance.ShowNumberScroll(0, mValueText, false, true, () =>
                        {
                            ValueTextPos();

                        }, 0.5f);
                    }
                }, false, timer);//实际中心池子的位置是在UIGameRoot下，其坐标和筹码池是一样的
            }
            else                                        //轮次结束直接飞出
            {
                Text mPotText = null;
                if (mGameRoot != null)
                    mPotText = mGameRoot.GetValueText();
                else
                    mPotText = UIGame5Root.Instance.GetValueText();
                if (mPotText != null)
                {
                    // Any positive count is turned into 0, e.g. 500 becomes 0, so the sprite is
                    // chosen from 0 or a negative value.
                    noticeChipsCount = noticeChipsCount > 0 ? 0 : noticeChipsCount;
                    // With alwaysShow true, Fly places the chips at the pot and tweens them out to
                    // their origin anchors; this path does not call InitChipSituation.
                    Fly(mPotText.transform.parent.position, alwaysShow, noticeChipsCount, () =>
                    {
                        if (callBackFunc != null)
                        {
                            callBackFunc();
                        }
                        if (!isNoticeCenter)
                        {
                            UIGame5Root.Instance.ShowNumberScroll(0, mValueText, false, true, () =>
                            {
                                ValueTextPos();

                            }, 0.5f);
                        }
                    }, false, timer);//实际中心池子的位置是在UIGameRoot下，其坐标和筹码池是一样的
                }
            }
        }
        #endregion

        #region 筹码飞行的动画

        /// <summary>
        /// startPos holds each chip's target, not its start. Without underOriginPosition every chip
        /// tweens from where it is to destinition; with it, the chip is parked at destinition and
        /// tweens to its origin anchor, reversing the direction.
        /// </summary>
        private void Fly(Vector3 destinition, bool underOriginPosition, long destChipsCount, CallBackFunc callback = null, bool isBroadcast = false, float time = 0.6f)
        {
            Vector3[] startPos = new Vector3[mFlyingChips.Length];
            for (int i = 0; i < mFlyingChips.Length; i++)
            {
                startPos[i] = destinition;
                // Broadcast flights first snap each chip to its stored anchor, so they leave from
                // the seat layout, not from wherever the last flight stopped.
                if (isBroadcast)
                {
                    (mFlyingChips[i].transform as RectTransform).anchoredPosition = mChipsOriginPostion[i];
                }
            }
            if (underOriginPosition)
            {
                for (int i = 0; i < mFlyingChips.Length; i++)
                {
                    RectTransform rectTransform = (mFlyingChips[i].transform as RectTransform);
                    rectTransform.anchoredPosition = mChipsOriginPostion[i];
                    startPos[i] = rectTransform.position;
                    mFlyingChips[i].transform.position = destinition;
                }
            }

            // Only the last chip carries the callback, so it runs once; all chips share time and
            // ease, so they land together. An empty mFlyingChips array would make the index -1 and
            // throw.
            for (int i = 0; i < mFlyingChips.Length - 1; i++)
            {
                MoveTo(mFlyingChips[i], destChipsCount, startPos[i], time, null);
            }

            MoveTo(mFlyingChips[mFlyingChips.Length - 1], destChipsCount, startPos[mFlyingChips.Length - 1], time, callback);

        }
        //复位
        private void SetTransformOnZero()
        {
            // Killing the small tween also puts the badge back at the cached position when one
            // exists.
            if (chipTween != null)
            {
                chipTween.Kill();
                if (mCachePos != Vector3.zero)
                {
                    mPlayerChipRootImage.transform.position = mCachePos;
                }
            }
            // Killed tweeners do not run OnComplete, so their chips would stay visible; they are
            // hidden here by hand.
            if (mTweeners.Count != 0)    //存储已经运行着的动画
            {
                for (int i = 0; i < mTweeners.Count; i++)
                {
                    if (mTweeners[i] != null)
                    {
                        mTweeners[i].Kill();
                    }
                }
                mTweeners.Clear();
                for (int i = 0; i < mFlyingChips.Length; i++)
                {
                    mFlyingChips[i].SetActive(false);
                }
            }
            // A scale tween killed midway leaves the badge partly scaled, so full scale is forced.
            if (mChipsImgTween != null)
            {
                mChipsImgTween.Kill();
                mPlayerChipRootImage.rectTransform.localScale = new Vector3(1, 1, 1);
            }
        }
        #region 飞到中心池子
        /// <summary>
        /// Clears running animations, then flies sendChipsCount toward this seat's value text; when
        /// the last chip lands, UIGame5Root shows the amount in that text.
        /// </summary>
        private void SetChipsPosition(long sendChipsCount, bool isSplashPot = false)
        {
            SetTransformOnZero();
            Text mPotText = mValueText;
            CallBackFunc callback = () =>
            {
                UIGame5Root.Instance.ShowChipsValue(sendChipsCount, mPotText);
            };

            // With a round total pending, a cloned chip also flies curTurnChips; on landing it
            // restores badge scale and destroys itself.
            if (curTurnChips != 0) //启动一个小的飞行动画
            {
                GameObject obj = GameObject.Instantiate(mFlyingChips[0]);
                obj.transform.position = mFlyingChips[0].transform.position;
                // Assigning transform.parent keeps world position, so the clone stays where the
                // source chip is.
                obj.transform.parent = mFlyingChips[0].transform.parent;
                MoveTo(obj, curTurnChips, mPotText.transform.parent.position, .6f, () =>
                {
                    mPlayerChipRootImage.transform.localScale = new Vector3(1, 1, 1); UnityEngine.Object.Destroy(obj);
                });
            }
            Fly(mPotText.transform.parent.position, false, sendChipsCount, callback, true);//实际中心池子的位置是在UIGameRoot下，其坐标和筹码池是一样的

        }
        #endregion

        /// <summary>
        /// Text wider than 66 widens both rects, e.g. preferredWidth 80 gives text 125 and root
        /// 124; anything narrower resets them to 66 and 100.
        /// </summary>
        private void ValueTextPos()
        {
            if (mValueText.preferredWidth > 66)
            {
                mValueText.GetComponent<RectTransform>().sizeDelta = new Vector2(44 + mValueText.preferredWidth + 1, mValueText.GetComponent<RectTransform>().sizeDelta.y);
                transform.GetComponent<RectTransform>().sizeDelta = new Vector2(44 + mValueText.preferredWidth, transform.GetComponent<RectTransform>().sizeDelta.y);
            }
            else
            {
                mValueText.GetComponent<RectTransform>().sizeDelta = new Vector2(66, mValueText.GetComponent<RectTransform>().sizeDelta.y);
                transform.GetComponent<RectTransform>().sizeDelta = new Vector2(100, transform.GetComponent<RectTransform>().sizeDelta.y);
            }
        }

        #endregion

        #region 手机端
        /// <summary>
        /// 玩家下注显示界面
        /// </summary>
        /// <param name="type">个人下注状态</param>
        /// <param name="chipValue">个人下注筹码</param>
        /// <param name="alwaysShow">服务器筹码展示-true展示撤回筹码</param>
        public void ShowSelfState(PLAYER_CHIP_TYPE type, long chipValue, bool alwaysShow = false)
        {
            // Records a seat's bet or status and shows it, animated unless alwaysShow.
            mChipType = type;
            mChipCount = chipValue;

            // Accumulates across calls in a round, e.g. 100 then 200 leave 300.
            curTurnChips += chipValue;

            //每次刷新的时候保险都关闭动画
            SetTransformOnZero();
            // Undoes the collapse left by InitChipSituation, so ShowFrontChip no longer skips this
            // seat.
            transform.localScale = new Vector3(1, 1, 1);

            if (alwaysShow)   //结算的时候直接设置属性
            {
                mValueText.text = MoneyFormat.Format(chipValue);
                ValueTextPos();
                SetRealChips(type, chipValue, true);
            }
            else if (mChipType != PLAYER_CHIP_TYPE.FOLD && mChipType != PLAYER_CHIP_TYPE.CHECK && chipValue != 0)  //判断玩家是否下注,下注的话开动画
            {

                // Broadcast flight: chips snap to their anchors and tween to this object's
                // position; on landing the badge is set and the number scrolls to chipValue, then
                // the rects are resized.
                Fly(transform.position, false, chipValue, () =>
                {
                    SetRealChips(type, chipValue, false);
                    UIGame5Root.Instance.ShowNumberScroll(chipValue, mValueText, false, true, () =>
                    {
                        ValueTextPos();
                    }, 0.5f);
                }, true);

            }
            else//过牌、弃牌状态
            {
                mValueText.text = MoneyFormat.Format(chipValue);
                ValueTextPos();
                SetRealChips(type, chipValue, false);
            }
        }

        /// <summary>
        /// Blinds with 0 return before anything changes, so the badge keeps its previous state.
        /// </summary>
        private void SetRealChips(PLAYER_CHIP_TYPE type, long chipCount, bool alwaysShow = false)
        {
            if (type == PLAYER_CHIP_TYPE.BIG_BLIND || type == PLAYER_CHIP_TYPE.SMALL_BLIND)
            {
                if (chipCount == 0)
                {//第一轮不显示筹码
                    return;
                }
            }
            for (int i = 0; i < mTypeArray.Length; i++)
            {
                mTypeArray[i].gameObject.SetActive(false);
            }
            mTypeArray[(int)type].gameObject.SetActive(true);
            if (chipCount == 0)
            {
                mValueText.gameObject.SetActive(false);
            }
            else
            {
                mValueText.color = mTypeColor[(int)type];
                mValueText.gameObject.SetActive(true);
            }
            if (chipCount == 0)
            {
                // With no amount the icon sits a quarter of the root's width left of centre and
                // the badge is near transparent; e.g. width 100 gives -25, while an amount gives
                // -50 and an opaque badge.
                Vector2 pos = mTypeArray[(int)type].GetComponent<RectTransform>().anchoredPosition;
                pos.x = -1 * transform.GetComponent<RectTransform>().sizeDelta.x / 4;
                mTypeArray[(int)type].GetComponent<RectTransform>().anchoredPosition = pos;
                mPlayerChipRootImage.color = new Color(1, 1, 1, 1 / 255f);
            }
            else
            {
                Vector2 posi = mTypeArray[(int)type].GetComponent<RectTransform>().anchoredPosition;
                posi.x = -1 * transform.GetComponent<RectTransform>().sizeDelta.x / 2;
                mTypeArray[(int)type].GetComponent<RectTransform>().anchoredPosition = posi;
                mPlayerChipRootImage.color = new Color(1, 1, 1, 1);
            }
            if (alwaysShow)
            {
                mPlayerChipRootImage.transform.localScale = new Vector3(1, (1), 1);
            }
            else
            {
                // The scale tween is stored so a later reset can kill it and force full scale.
                mChipsImgTween = mPlayerChipRootImage.rectTransform.DOScaleY(1, 0.4f);
            }
        }

        /// <summary>
        /// Supports 5- and 7-seat layouts: copies the matching anchor's position and pivot, hides
        /// the object when that anchor is unassigned, and for any other count logs an error and
        /// stays active where it is.
        /// </summary>
        public void SetChipsRootPosition(int playerCount)
        {
            gameObject.SetActive(true);
            switch (playerCount)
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
                    Debug.LogError("error player postion count :" + playerCount);
                    break;
            }
        }

        /// <summary>The chip badge sits beside the hand; a hand of 4 cards pushes it further out.</summary>
        public void SetImagePos(int cardNum)
        {
            // The first call caches the resting position, and each offset is applied to the cache,
            // so repeated calls do not add up: cardNum 4 gives +20 on x, 3 gives 0.
            if (mCachePos == Vector3.zero)
            {
                mCachePos = mPlayerChipRootImage.rectTransform.anchoredPosition3D;
            }
            mPlayerChipRootImage.rectTransform.anchoredPosition3D = mCachePos + new Vector3(cardNum >= 4 ? 20f : 0f, 0f, 0f);
        }

        /// <summary>
        /// Chips fly between the seat and the table: in to the seat when isGet (showing the amount),
        /// out of it otherwise; the callback runs when they land.
        /// </summary>
        public void ShowCoinFlow(bool isGet, long count, CoinFlowCallback callBack, bool isWin)
        {
            // Kills any running scale tween and applies the Partake colour before the new tween
            // starts.
            SetGetChipState();
            mValueText.text = MoneyFormat.Format(count);
            // The amount shows only when chips come in and count is above 0; the text is set even
            // when hidden.
            mValueText.gameObject.SetActive(isGet && count > 0);
            // Grows the badge to full height when isGet, shrinks it to zero otherwise, over 0.4 s;
            // the callback waits for that tween.
            mChipsImgTween = mPlayerChipRootImage.rectTransform.DOScaleY(isGet ? 1 : 0, 0.4f).OnComplete(() =>
            {
                if (callBack != null)
                {
                    callBack();
                }
            });
        }

        /// <summary>The badge turns to the winner's colour to take chips in.</summary>
        public void SetGetChipState()
        {
            // Killing here stops a pending ShowCoinFlow callback from firing, since a killed tween
            // does not complete.
            if (mChipsImgTween != null)
            {
                mChipsImgTween.Kill();
            }
            mPlayerChipRootImage.color = mTypeColor[(int)PLAYER_CHIP_TYPE.Partake];
        }

        /// <summary>
        /// Collapses the badge at once without a tween, so no completion callback follows.
        /// </summary>
        public void HideTableChips()
        {
            if (mChipsImgTween != null)
            {
                mChipsImgTween.Kill();
            }
            mPlayerChipRootImage.rectTransform.localScale = new Vector3(1, 0, 1);
        }

        /// <summary>
        /// 初始化:清除筹码,隐藏玩家身上筹码节点
        /// </summary>
        public void InitChipSituation()
        {
            //清除上局最后的筹码
            SetTransformOnZero();
            //清除筹码状态
            transform.localScale = new Vector3(1, 0, 1);
            // Alpha 1/255 keeps the badge nearly invisible until SetRealChips makes it opaque.
            mPlayerChipRootImage.color = new Color(1, 1, 1, 1 / 255f);
            //关闭筹码数
            mValueText.gameObject.SetActive(false);
            mValueText.text = "0";
            // The round total restarts here, so ShowSelfState sums from zero in the next round.
            curTurnChips = 0;
        }
        /// <summary>
        /// 初始化筹码
        /// </summary>
        /// <param name="isNowAutoHand"></param>
        public void Init(bool isNowAutoHand = true)
        {
            //清除上局最后的筹码
            SetTransformOnZero();
            for (int i = 0; i < mTypeArray.Length; i++)
            {
                mTypeArray[i].gameObject.SetActive(false);
            }
            mPlayerChipRootImage.rectTransform.localScale = new Vector3(1, 0, 1);
            mPlayerChipRootImage.color = new Color(1, 1, 1, 1 / 255f);
            mValueText.gameObject.SetActive(false);
            mValueText.text = "0";
            curTurnChips = 0;
            // Anchors are captured only while the first slot is still zero and isNowAutoHand is
            // true, so ShowFrontChip's Init(false) never overwrites them.
            if (mChipsOriginPostion[0] == new Vector3(0, 0, 0) && isNowAutoHand)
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
                        // Each flying chip takes the name of this object's grandparent.
                        mFlyingChips[i].transform.name = transform.parent.parent.name;
                    }
                }
            }
        }
        
        #endregion

        #region 将筹码移动到玩家个人下注

        /// <summary>
        /// Picks the sprite for destChipsCount through UIGame5Root, shows the chip and tweens it to
        /// destPos with OutQuad; on landing it hides the chip, then calls back.
        /// </summary>
        private void MoveTo(GameObject chipObject, long destChipsCount, Vector3 destPos, float time, CallBackFunc callBack)
        {

            Image nodeImage = chipObject.GetComponent<Image>();
            int index = UIGame5Root.Instance.ConvertCountToChips(destChipsCount);
            nodeImage.sprite = UIGame5Root.Instance.GetChipSprite(index);
            chipObject.SetActive(true);
            mTweeners.Add(chipObject.transform.DOMove(destPos, time).SetEase(Ease.OutQuad).OnComplete(() =>
            {
                chipObject.SetActive(false);
                if (callBack != null)
                {
                    callBack();
                }
            }));
        }
        #endregion
    }
}
