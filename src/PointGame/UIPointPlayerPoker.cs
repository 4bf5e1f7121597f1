/*
 * Drives one seat at the point-game table: it shows the name, head icon, chip count and banker
 * marker, the dealt and opened cards, the point totals and the card-type or fee text. InitLayout
 * and SetBaseInfo (or SetHistoryInfo for replays) set up a seat, and Reset clears it between
 * rounds. CalculatePoint fills mNewPoint, which ResetPoint then shows. The fourth-card reveal runs
 * as chained coroutines: NotifyShowSecondCoroutine or StartPaiZhuoZi/NotifyShowFourthCard, then
 * ClosingCardCoroutine and ShowCardResultAni, which ends in ForceStopCheckCard. enCurHandleType is
 * the shared phase flag that both StopCheckCard and OnCheckCardHandle read. Update applies text
 * that SetCardTypeAndFee queued with a delay.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using ClientProto;
using DominoProto;

namespace PointGame
{
    public class UIPointPlayerPoker : MonoBehaviour
    {
        Color mColorCardGray = new Color(0.49019608f, 0.49019608f, 0.49019608f, 1f);
        Color mColorCardWhite = new Color(1, 1, 1, 1);
        Color mColorHeadGray = new Color(0.31372549f,0.31372549f, 0.31372549f, 1f);

        /// <summary>
        /// Text waiting to be shown once mCardTypeAndFeeShowTime passes; Update copies it into
        /// mCardTypeAndFee.
        /// </summary>
        string mCardTypeAndFeeShowStr = string.Empty;
        /// <summary>
        /// Card-type name worked out at the end of the closing flow; ShowResult reuses it as the
        /// special-win text.
        /// </summary>
        string mSpecialWinText = string.Empty;
        /// <summary>
        /// Time.time at which the pending text appears; -1 means nothing is pending.
        /// </summary>
        float mCardTypeAndFeeShowTime = -1;

        public string nickName;

        [SerializeField]
        private bool mNeedToBig;//切换为横板彩色底

        [SerializeField]
        
        private Image mHeadImage;

        [SerializeField]
        private Text mNickName;

        [SerializeField]
        private Text mCardTypeAndFee;

        [SerializeField]
        private Image mZhangJiaImage;

        [SerializeField]
        private GameObject mWaitText;

        [SerializeField]
        private Text mChipsText;

        [SerializeField]
        private UIPointPlayerTimeCutdown mTimeCutdown;

        [SerializeField]
        private GameObject mHandCardRoot;

        [SerializeField]
        private Image[] mOpenPokerArray;

        [SerializeField]
        private Image[] mUnOpenPokerArray;

        [SerializeField]
        private Image[] mOpenPokerMaskArray;

        [SerializeField]
        private Button mHeadButton;

        [SerializeField]
        private UIPointPlayerResult mPlayerResult;

        [SerializeField]
        private Animator[] mAnimator;

        [SerializeField]
        private UIPointPlayerChip mPlayerChip;

        [SerializeField]
        private UIPointGetChipsAnimation mGetChipsAnimation;

        [SerializeField]
        private UIPointSendCardAnimation mSendCardAnimation;

        [SerializeField]
        private Text[] mCardPointText;//点数

        /// <summary>
        /// Member data for this seat; UpdateChips writes jetton back into it, so GetChips reports
        /// the latest value.
        /// </summary>
        ClientProto.RoomMember mRoomMember;

        public bool isTest = false;
        public int testChips = 0;

        public float testStartTime = -1;

        /// <summary>
        /// Point totals: index 0 is the first two cards mod 10, index 1 is the remaining cards mod
        /// 10.
        /// </summary>
        int[] mNewPoint = new int[2];

        /// <summary>
        /// Cards in the order they are currently laid out on screen; ShowCardResultAni compares it
        /// with the server order.
        /// </summary>
        [SerializeField]
        List<int> mCurHandCard;

        /// <summary>
        /// Local positions of the unopened card slots, recorded in OnEnable for the local player
        /// only and used to snap cards back.
        /// </summary>
        [SerializeField]
        Vector3[] mOriginCardPostion;

        /// <summary>
        /// Hand as the server sent it; its count decides which point labels show and whether
        /// ResetPorkerLoc runs.
        /// </summary>
        [SerializeField]
        List<int> mHandCardFromServer;
        [SerializeField]
        int mExternCardIndex = -1;

        [SerializeField]
        GameObject mCuopaiGo;

        [SerializeField]
        GameObject mPaizhuoziGo;

        [SerializeField]
        GameObject mBigCardGo;

        [SerializeField]
        GameObject mFourthCard;

        [SerializeField]
        GameObject mCuopai2D;

        [SerializeField]
        GameObject mDragCard;

        [SerializeField]
        GameObject mHand2D;

        [SerializeField]
        GameObject mThumb2D;

        Coroutine mFanpaiCor;

        Coroutine mCheckCardCor;

        Coroutine mClosingCardCor;

        Coroutine mPaizhuoziCor;

        Coroutine mCuopaiCor;

        bool mIsCuoPai;

        bool mIsPaizhuozi;

        bool mIsShowFourthCard;

        float mOnclickTimeFirst;

        float mOnclickTimeSecond;

        /// <summary>
        /// Phase of the fourth-card reveal: cuopai and paizhuozi are active phases, and temp is
        /// idle, which makes StopCheckCard do nothing.
        /// </summary>
        enum CheckCardHandleType
        {
            cuopai,
            paizhuozi,
            temp,
        }

        CheckCardHandleType enCurHandleType;

        /// <summary>
        /// Indexes into mAnimator: slot 0 plays the opening animation and slot 1 the fourth-card
        /// animation.
        /// </summary>
        enum AnimationType
        {
            fanpai = 0,
            disizhangpai = 1,
        }

        /// <summary>
        /// ClosingCardCoroutine passes these names through ToString as animator state names, so
        /// each name must match a state in the animator.
        /// </summary>
        enum HandleType
        {
            disizhangpai = 1,
            paizhuozi = 2,
            shuaipai = 3,
            disipai = 4
        }

        private string dominokaipaiAnimationStr = "dominokaipai";

        private string disizhangpaiAnimationStr = "disizhangpai";

        private string paizhuoziAnimationStr = "Take 001";

        /// <summary>
        /// True only when this object is named "PokerGame"; it gates the position saving and
        /// restoring that applies to the local player's cards.
        /// </summary>
        bool mIsPlayer;

        [SerializeField]
        GameObject mPsRootGo;

        /// <summary>
        /// Anchor where the surprise card starts; InitLayout picks it by seat count 5 or 7.
        /// </summary>
        Transform mCurSpCardTf;

        /// <summary>
        /// Start and end transforms of the particle flight in NotifyShowFourthCard, taken from
        /// index 0 or 1 of mStartTf/mEndTf.
        /// </summary>
        Transform mRpStartTf;
        Transform mRpEndTf;

        [SerializeField]
        Vector3 mBigCardOriginPostion;

        Vector3 mFourthCardScale = new Vector3(1, 1, 1);

        [SerializeField]
        Transform[] mCuopaiFromTrans;

        [SerializeField]
        Transform[] mCuopaiToTrans;

        [SerializeField]
        Transform[] mStartTf;

        [SerializeField]
        Transform[] mEndTf;

        [SerializeField]
        Transform mSurpriseCardPtn5;

        [SerializeField]
        Transform mSurpriseCardPtn7;

        [SerializeField]
        Image mSurpriseCardImg;

        /// <summary>
        /// Value of the newly added fourth card, set by AddNewHandCard; -1 after Reset.
        /// </summary>
        int mFourthCardCount = -1;

        float mShowCuopaiTime = 1.5f;

        /// <summary>
        /// Wait times in whole seconds; mWaitCuopaiTime is split into 4 s of dragging plus 1 s of
        /// hiding in NotifyShowSecondCoroutine.
        /// </summary>
        int mWaitSurpriseCardTime = 2;
        int mWaitPaizhuoziTime = 1;
        int mWaitCuopaiTime = 5;

        long curIChips;

        Vector3 mInitPos = Vector3.zero;

        /// <summary>
        /// Move tweens started by ShowCardResultAni, so StopCheckCard and Reset can complete or
        /// drop them early.
        /// </summary>
        List<Tweener> mTweeners;

        /// <summary>
        /// Two tweens that fly the surprise card to the fourth open slot; StopCheckCard kills them
        /// when set.
        /// </summary>
        Tweener[] mFlyCardTween;

        /// <summary>
        /// Creates the lists before OnEnable, which runs next and writes into mOriginCardPostion.
        /// </summary>
        void Awake()
        {
            mCurHandCard = new List<int>();
            mHandCardFromServer = new List<int>();
            // Four entries, one per card slot; the OnEnable loop and ResetPorkerLoc index it by
            // slot.
            mOriginCardPostion = new Vector3[4];
            mTweeners = new List<Tweener>();
            if (transform.name == "PokerGame")
                mIsPlayer = true;
            // Saves the big fourth card's start position so Reset and NotifyShowSecondCoroutine
            // can put it back after the drag.
            if (mFourthCard != null)
                mBigCardOriginPostion = mFourthCard.transform.localPosition;
        }

        /// <summary>
        /// Subscribes the head click and, for the local player, records each unopened card's
        /// resting position for later restores.
        /// </summary>
        void OnEnable()
        {
            if (mHeadButton != null)
            {
                mHeadButton.onClick.AddListener(OnClickForUser);
            }
            mIsPaizhuozi = false;
            for (int i = 0; i < mUnOpenPokerArray.Length && mIsPlayer; i++)
            {
                mOriginCardPostion[i] = mUnOpenPokerArray[i].transform.localPosition;
            }
        }

        /// <summary>
        /// Undoes OnEnable's listener and stops any running card coroutines, so a disabled seat
        /// does not resume a half-played reveal.
        /// </summary>
        void OnDisable()
        {
            if (mHeadButton != null)
            {
                mHeadButton.onClick.RemoveListener(OnClickForUser);
            }
            mCurHandCard.Clear();
            mHandCardFromServer.Clear();
            mTweeners.Clear();
            if (mCheckCardCor != null)
            {
                StopCoroutine(mCheckCardCor);
                mCheckCardCor = null;
            }
            if (mClosingCardCor != null)
            {
                StopCoroutine(mClosingCardCor);
                mClosingCardCor = null;
            }
            if (mPaizhuoziCor != null)
            {
                StopCoroutine(mPaizhuoziCor);
                mPaizhuoziCor = null;
            }
            if (mFanpaiCor != null)
            {
                StopCoroutine(mFanpaiCor);
                mFanpaiCor = null;
            }
            if (mCuopaiGo != null && mCuopaiGo.activeSelf)
            {
                mCuopaiGo.SetActive(false);
            }
            if (mBigCardGo != null && mBigCardGo.activeSelf)
            {
                mBigCardGo.SetActive(false);
            }
        }

        /// <summary>
        /// 按人数调整位置
        /// </summary>
        public void InitLayout(int ptn, bool refresh = false)
        {
            // Puts the banker marker back at its rest spot (-53, -104), the same spot SetZhuang
            // tweens toward.
            mZhangJiaImage.transform.localPosition = new Vector3(-53, -104);
            mPlayerChip.setSeatPosition(ptn);
            // Only the seat whose parent has this exact name gets its card rows moved; all other
            // seats keep their prefab layout.
            if (transform.parent.gameObject.name == "PlayerInfo_1 (3)")
            {
                // ptn 5 shifts the rows to the left. For example, the open cards then sit at x =
                // -328, -298, -268 and -238 with 30 units between them, and the send-card
                // animation starts from the first one.
                float startX = ptn == 5 ? -328 : 60;
                for (int i = 0; i < mOpenPokerArray.Length; i++)
                {
                    mOpenPokerArray[i].transform.localPosition = new Vector3(startX + 30 * i, 20, 0);
                }
                mSendCardAnimation.SetBasePosition(new Vector3(startX, mOpenPokerArray[0].transform.localPosition.y, 0));
                // mNeedToBig uses anchored positions with wider spacing (133 per card, 270 per
                // point label); the other branch uses local positions with spacing 100 and 190.
                if (mNeedToBig)
                {
                    startX = ptn == 5 ? -806f : 100f;
                    for (int i = 0; i < mUnOpenPokerArray.Length; i++)
                    {
                        mUnOpenPokerArray[i].GetComponent<RectTransform>().anchoredPosition = new Vector2(startX + 133 * i, -131);
                        mOpenPokerMaskArray[i].GetComponent<RectTransform>().anchoredPosition = new Vector2(startX + 133 * i, -131);
                    }
                    startX = ptn == 5 ? -736f : 170f;
                    for (int i = 0; i < mCardPointText.Length; i++)
                    {
                        mCardPointText[i].transform.parent.GetComponent<RectTransform>().anchoredPosition = new Vector2(startX + 270 * i, 56);
                    }
                }
                else
                {
                    startX = ptn == 5 ? -595 : 60;
                    for (int i = 0; i < mUnOpenPokerArray.Length; i++)
                    {
                        mUnOpenPokerArray[i].transform.localPosition = new Vector3(startX + 100 * i, 0, 0);
                        mOpenPokerMaskArray[i].transform.localPosition = new Vector3(startX + 100 * i, 0, 0);
                    }
                    startX = ptn == 5 ? -550 : 105;
                    for (int i = 0; i < mCardPointText.Length; i++)
                    {
                        mCardPointText[i].transform.parent.localPosition = new Vector3(startX + 190 * i, 135, 0);
                    }
                }
            }

            // Seat count 5 or 7 picks index 0 or 1 of the particle start/end pairs and the
            // matching surprise-card anchor; any other count leaves them unchanged.
            switch (ptn)
            {
                case 5:
                    if (mSurpriseCardPtn5 != null)
                        mSurpriseCardImg.transform.position = mSurpriseCardPtn5.position;
                    // The pair is used only when exactly two entries are set, which keeps index 1
                    // in range.
                    if (mStartTf != null && mStartTf.Length == 2)
                        mRpStartTf = mStartTf[0];
                    if (mEndTf != null && mEndTf.Length == 2)
                        mRpEndTf = mEndTf[0];
                    if (mSurpriseCardPtn5 != null)
                        mCurSpCardTf = mSurpriseCardPtn5;
                    break;
                case 7:
                    if (mSurpriseCardPtn7 != null)
                        mSurpriseCardImg.transform.position = mSurpriseCardPtn7.position;
                    if (mStartTf != null && mStartTf.Length == 2)
                        mRpStartTf = mStartTf[1];
                    if (mEndTf != null && mEndTf.Length == 2)
                        mRpEndTf = mEndTf[1];
                    if (mSurpriseCardPtn7 != null)
                        mCurSpCardTf = mSurpriseCardPtn7;
                    break;
                default:
                    break;
            }

            if (mSurpriseCardImg != null)
                mSurpriseCardImg.gameObject.SetActive(false);
            if (mPsRootGo != null)
                mPsRootGo.SetActive(false);
        }

        /// <summary>
        /// Tries font size 24 first and drops to 20 when the name would be wider than 150 units.
        /// </summary>
        public void SetNickName(string name)
        {
            if (mNickName == null)
                return;
            mNickName.fontSize = 24;
            mNickName.text = name;
            if (mNickName.preferredWidth > 150)
                mNickName.fontSize = 20;
            nickName = name;
        }

        /// <summary>
        /// Without animation it writes the formatted amount. With animation, a nonzero amount
        /// counts up and then resizes, while zero shows the all-in text instead.
        /// </summary>
        public void SetChips(long chips, bool isAni = false)
        {
            if (!isAni)
            {
                string chipsStr = MoneyFormat.Format(chips);
                mChipsText.text = chipsStr;
                ResizeChipsText();
            }
            else if (chips != 0)
            {
                RootForPointGame.GetInstance().PlayNumberAnimation(chips, mChipsText, false, true, () => { ResizeChipsText(); }, 0.5f);
            }
            else
            {
                mChipsText.text = MonoSingleton<LocManager>.GetInstance().GetText(LanguageId.KEY_GAME5_USER_GOLD_ALLIN);
            }
        }

        public void ClearChip()
        {
            mPlayerChip.initState();
        }

        /// <summary>
        /// 展示头部和金额
        /// </summary>
        /// <param name="roomInfo">Room info.</param>
        public void SetBaseInfo(ClientProto.RoomMember roomInfo)
        {
            mRoomMember = roomInfo;
            SetNickName(roomInfo.name);
            SetChips(roomInfo.jetton);
            int headIndex = 0;
            // An empty or missing icon falls back to head sprite 0; any other value is read as a
            // head index.
            if (roomInfo.icon == null || (roomInfo.icon != null && roomInfo.icon.Length == 0))
            {
                headIndex = 0;
            }
            else
            {
                // int.Parse expects the icon string to be a number.
                headIndex = int.Parse(roomInfo.icon);
            }
            mHeadImage.sprite = UIManager.GetHeadSprite(headIndex);
            if (mZhangJiaImage != null)
            {
                bool show = RootForPointGame.GetInstance().IsBanker(mRoomMember.chair) ? true : false;
            }

            // Sprite 0 from GetOpenPoker is used as the face-down back; StopCheckCard compares
            // against it to tell whether slot 3 was given a face.
            Sprite poker = RootForPointGame.GetInstance().GetOpenPoker(0);
            for (int i = 0; i < mOpenPokerArray.Length; i++)
            {
                mOpenPokerArray[i].sprite = poker;
                mOpenPokerArray[i].gameObject.SetActive(false);
            }

            for (int i = 0; i < mUnOpenPokerArray.Length; i++)
            {
                mUnOpenPokerArray[i].sprite = poker;
                mUnOpenPokerArray[i].gameObject.SetActive(false);
            }
            for (int i = 0; i < mOpenPokerMaskArray.Length; i++)
            {
                mOpenPokerMaskArray[i].sprite = poker;
                mOpenPokerMaskArray[i].gameObject.SetActive(false);
            }

            mTimeCutdown.gameObject.SetActive(false);

            // Cancels any delayed card-type text left from before, so Update will not overwrite
            // the cleared label.
            mCardTypeAndFeeShowTime = -1;
            if (mCardTypeAndFee != null)
            {
                mCardTypeAndFee.text = string.Empty;
            }
        }

        /// <summary>
        /// 回放时展示玩家信息
        /// </summary>
        public void SetHistoryInfo(DominoProto.hisMemberInfo info, bool isBanker, bool showResult = true)
        {
            int[] handCards = info.handCards;
            string icon = info.icon;
            long winJetton = info.winJetton;
            bool isSet = info.bIsSet;
            bool isPlay = info.bIsPlay;
            Debug.LogError("SetNickName;" + info.name);
            SetNickName(info.name);
            // In replays the chip label shows the round's win amount rather than the stack.
            SetChips(winJetton, false);
            ResetPoint(false, 0);
            if (!isSet)
                return;

            SetOnLookersState(false);
            if (mPlayerChip != null)
                mPlayerChip.Init(false);
            SetCardTypeAndFee(string.Empty, -1);
            if (info.feeJetton > 0)
            {
                SetCardTypeAndFee(MonoSingleton<LocManager>.GetInstance().GetText(LanguageId.KEY_GAME5_FEE).Replace("{MONEY}", info.feeJetton.ToString()), -1);
            }
            if (showResult)
            {
                string specialText = CardTypeJudgeLogic.GetCardTypeName(handCards);
                // The win banner shows only for a positive win by a seat that did not fold.
                mPlayerResult.ShowWinResult(winJetton > 0 && !(info.betState == 1), specialText);
            }

            int headIndex = 0;
            if (icon == null || (icon != null && icon.Length == 0))
            {
                headIndex = 0;
            }
            else
            {
                headIndex = int.Parse(icon);
            }
            mHeadImage.sprite = UIManager.GetHeadSprite(headIndex);
            if (mZhangJiaImage != null)
            {
                mZhangJiaImage.gameObject.SetActive(isBanker);
            }
            if (mTimeCutdown != null)
            {
                mTimeCutdown.gameObject.SetActive(false);
            }

            if (info.betState == 1)
            {
                for (int i = 0; i < mUnOpenPokerArray.Length; i++)
                {
                    mUnOpenPokerArray[i].gameObject.SetActive(false);
                }
                SetOnLookersState(true);
                if (mPlayerChip != null)
                    mPlayerChip.changeChipsImgWithFold(PointPokerType.FOLD);
            }
            else if (isPlay)
            {
                for (int i = 0; i < mUnOpenPokerArray.Length; i++)
                {
                    // Slots beyond the recorded hand stay hidden. For example, a 3-card hand
                    // leaves slot 3 hidden and shows both point labels because 3 > 2.
                    if (i < handCards.Length)
                    {
                        SetPorkerPoint(mUnOpenPokerArray[i], handCards[i]);
                        mUnOpenPokerArray[i].gameObject.SetActive(true);
                        CalculatePoint(handCards);
                        ResetPoint(true, handCards.Length);
                    }
                    else
                    {
                        mUnOpenPokerArray[i].gameObject.SetActive(false);
                    }
                }
            }
            else
            {
                for (int i = 0; i < mUnOpenPokerArray.Length; i++)
                {
                    mUnOpenPokerArray[i].gameObject.SetActive(false);
                }
                SetOnLookersState(true);
            }
        }

        /// <summary>
        /// 重置
        /// </summary>
        public void Reset()
        {
            if (mSurpriseCardImg != null)
            {
                mSurpriseCardImg.gameObject.SetActive(false);
            }
            for (int i = 0; i < mAnimator.Length; i++)
            {
                if (mAnimator[i] != null)
                    mAnimator[i].enabled = false;
            }
            if (mTweeners != null)
            {
                // For the local player, running tweens are completed with Kill(true) so their end
                // positions apply before the slots are reset below.
                for (int i = 0; i < mTweeners.Count && mIsPlayer; i++)
                {
                    if (mTweeners[i] != null)
                    {
                        if (mTweeners[i].IsPlaying())
                            mTweeners[i].Kill(true);
                        mTweeners[i] = null;
                    }
                }
            }
            // Runs before the lists are cleared, while it can still check
            // mHandCardFromServer.Count == 4.
            StopCheckCard();

            mHandCardFromServer.Clear();
            mCurHandCard.Clear();

            if (mFanpaiCor != null)
            {
                StopCoroutine(mFanpaiCor);
                mFanpaiCor = null;
            }
            if (mCuopaiGo != null && mCuopaiGo.activeSelf)
            {
                mCuopaiGo.SetActive(false);
            }
            mFourthCardCount = -1;

            //发牌显示
            Sprite poker = RootForPointGame.GetInstance().GetOpenPoker(0);
            for (int i = 0; i < mOpenPokerArray.Length; i++)
            {
                mOpenPokerArray[i].sprite = poker;
                mOpenPokerArray[i].gameObject.SetActive(false);
                mOpenPokerArray[i].color = mColorCardWhite;
            }
            // Turns off slot 3's face parts (children 0-2), so it looks blank until SetPorkerPoint
            // is called on it again.
            mOpenPokerArray[3].transform.GetChild(0).GetComponent<Image>().enabled = false;
            mOpenPokerArray[3].transform.GetChild(1).GetComponent<Image>().enabled = false;
            mOpenPokerArray[3].transform.GetChild(2).GetComponent<Image>().enabled = false;

            //牌型
            mCardTypeAndFeeShowTime = -1;
            if (mCardTypeAndFee != null)
            {
                mCardTypeAndFee.text = string.Empty;
            }
            //牌点
            ResetPoint(false, 0);

            for (int i = 0; i < mUnOpenPokerArray.Length; i++)
            {
                mUnOpenPokerArray[i].sprite = poker;
                mUnOpenPokerArray[i].gameObject.SetActive(false);
                mUnOpenPokerArray[i].color = mColorCardWhite;
                // Each unopened card is expected to have a "SelectPoker" child; SetCompareResult
                // turns the same frame on.
                Transform select = mUnOpenPokerArray[i].transform.Find("SelectPoker");
                select.gameObject.SetActive(false);
            }
            for (int i = 0; i < mOpenPokerMaskArray.Length; i++)
            {
                mOpenPokerMaskArray[i].sprite = poker;
                mOpenPokerMaskArray[i].gameObject.SetActive(false);
            }

            if (mHandCardRoot != null)
            {
                Animator animator = mHandCardRoot.GetComponent<Animator>();
                if (animator != null)
                    animator.enabled = false;
            }

            mSendCardAnimation.StopAll();

            //头像置灰
            SetOnLookersState(false);
            //可下注提示
            SetWaitTextEnable(false);

            //重置动画
            for (int i = 0; mIsPlayer && i < mUnOpenPokerArray.Length; i++)
            {
                mUnOpenPokerArray[i].transform.localPosition = mOriginCardPostion[i];
            }
            if (mFourthCard != null && mFourthCard.activeSelf)
            {
                mFourthCard.SetActive(false);
                mFourthCard.transform.localPosition = mBigCardOriginPostion;
                mFourthCard.transform.localScale = mFourthCardScale;
            }

            mIsPaizhuozi = false;
        }

        /// <summary>
        /// Keeps mRoomMember.jetton in step with the label. With checkAllIn, a zero balance
        /// replaces the label with the all-in text and turns on the head's "touxiang" child.
        /// </summary>
        public void UpdateChips(long chips, bool checkAllIn, bool isAni = false)
        {
            if (mRoomMember != null)
                mRoomMember.jetton = chips;
            if (mChipsText != null)
            {
                SetChips(chips, isAni);
                if (checkAllIn && chips == 0)
                {
                    mChipsText.text = MonoSingleton<LocManager>.GetInstance().GetText(LanguageId.KEY_GAME5_USER_GOLD_ALLIN);
                    ResizeChipsText();
                    mHeadImage.transform.Find("touxiang").gameObject.SetActive(true);
                }
            }
        }

        public void HideZhuang()
        {
            if (mZhangJiaImage != null)
                mZhangJiaImage.gameObject.SetActive(false);
        }

        /// <summary>
        /// 头像置灰
        /// </summary>
        void SetOnLookersState(bool isGray)
        {
            if (isGray)
                mHeadImage.color = mColorHeadGray;
            else
                mHeadImage.color = mColorCardWhite;
        }

        /// <summary>
        /// First sets a width of 24 units per character with a minimum of 6 characters, so "1,234"
        /// gets 144. It then replaces that width with the text's preferred width plus one unit.
        /// </summary>
        void ResizeChipsText()
        {
            RectTransform rectTransform = mChipsText.GetComponent<RectTransform>();
            int length = mChipsText.text.Length < 6 ? 6 : mChipsText.text.Length;
            rectTransform.sizeDelta = new Vector2(24 * length, rectTransform.sizeDelta.y);
            rectTransform.sizeDelta = new Vector2(mChipsText.preferredWidth + 1, rectTransform.sizeDelta.y);
        }

        /// <summary>
        /// 计算前两张和后面牌的点数
        /// </summary>
        public void CalculatePoint(int[] cards)
        {
            int firstPoint = 0;
            int secondPoint = 0;
            // Reads cards[0] and cards[1] without a check, so the array must hold at least two
            // cards.
            for (int i = 0; i < 2; i++)
            {
                int down = cards[i] % 10;
                int up = cards[i] / 10 % 10;
                firstPoint += up == 0 ? 10 : up;
                firstPoint += down == 0 ? 10 : down;
            }
            for (int i = 2; i < cards.Length; i++)
            {
                int down = cards[i] % 10;
                int up = cards[i] / 10 % 10;
                secondPoint += up == 0 ? 10 : up;
                secondPoint += down == 0 ? 10 : down;
            }
            firstPoint %= 10;
            secondPoint %= 10;
            mNewPoint[0] = firstPoint;
            mNewPoint[1] = secondPoint;
        }

        public void ShowPoint()
        {
            if (mHandCardFromServer != null)
                ResetPoint(true, mHandCardFromServer.Count);
        }

        /// <summary>
        /// The first label shows from two cards and the second only from three or more; a total of
        /// 9 is drawn in the highlight color and any other total in white.
        /// </summary>
        public void ResetPoint(bool show, int cardCount)
        {
            // A false show hides both labels whatever the count; the text is refreshed only when
            // showing.
            mCardPointText[0].transform.parent.gameObject.SetActive(cardCount >= 2 ? show : false);
            mCardPointText[1].transform.parent.gameObject.SetActive(cardCount > 2 ? show : false);
            if (!show)
                return;
            mCardPointText[0].text = mNewPoint[0].ToString();
            mCardPointText[1].text = mNewPoint[1].ToString();
            Color nineColor = new Color(0.98039216f, 0.7647059f, 0.1882353f);
            mCardPointText[0].color = mNewPoint[0] == 9 ? nineColor : Color.white;
            mCardPointText[1].color = mNewPoint[1] == 9 ? nineColor : Color.white;
        }

        /// <summary>
        /// 玩家状态
        /// </summary>
        /// <param name="isFold">If set to <c>true</c> is fold.</param>
        public void SetPlayerState(bool isFold)
        {
            //头像置灰
            SetOnLookersState(isFold);
        }

        public void RefreshCards()
        {
        }

        public void SetWaitTextEnable(bool enable)
        {
            if (mWaitText == null)
                return;
            mWaitText.SetActive(enable);
        }

        public long GetChips()
        {
            if (mRoomMember != null)
                return mRoomMember.jetton;
            Debug.LogError("mRoomMember is NULL!!!!");
            return 0;
        }

        public string GetUserId()
        {
            if (mRoomMember != null)
                return mRoomMember.id;
            return string.Empty;
        }

        /// <summary>
        /// A positive delay queues the text for Update to show later. Otherwise the text is set at
        /// once and any pending delayed text is cancelled, so it cannot overwrite the new text.
        /// </summary>
        public void SetCardTypeAndFee(string text, float delay = -1f)
        {
            if (mCardTypeAndFee == null)
                return;
            if (delay > 0)
            {
                mCardTypeAndFeeShowStr = text;
                mCardTypeAndFeeShowTime = Time.time + delay;
            }
            else
            {
                mCardTypeAndFee.text = text;
                mCardTypeAndFeeShowTime = -1;
            }
        }

        /// <summary>
        /// 按服务器顺序重新排列手牌
        /// </summary>
        void ShowCardResultAni()
        {
            print("mHandCardFromServer : " + mHandCardFromServer.Count + " mCurHandCard :" + mCurHandCard.Count);
            // Nothing moves if nothing was laid out yet.
            if (mCurHandCard.Count == 0)
                return;

            int[] targetIndex = new int[mHandCardFromServer.Count];
            // Works on a copy so matched entries can be marked -1; then a repeated card value maps
            // to the next free slot instead of the same one twice.
            List<int> serverCards = new List<int>();
            mHandCardFromServer.ForEach(card => serverCards.Add(card));
            for (int i = 0; i < targetIndex.Length; i++)
            {
                if (i < mCurHandCard.Count)
                    targetIndex[i] = serverCards.FindIndex(card => card == mCurHandCard[i]);
                else
                    targetIndex[i] = mCurHandCard.Count - 1;
                if (targetIndex[i] < serverCards.Count)
                    serverCards[targetIndex[i]] = -1;
            }

            int index = 0;
            // The last card gets its own tween after the loop. Its completion shows the point
            // labels and calls ForceStopCheckCard, which closes the reveal phase.
            for (index = 0; index < mHandCardFromServer.Count - 1; index++)
            {
                Tweener tweener = null;
                tweener = mUnOpenPokerArray[index].rectTransform.DOLocalMove(mOriginCardPostion[targetIndex[index]], 0.5f).OnComplete(() =>
                {
                    mUnOpenPokerArray[index].rectTransform.localPosition = mOriginCardPostion[targetIndex[index]];
                    mTweeners.Remove(tweener);
                    tweener = null;
                }).SetEase(Ease.OutQuad);
                mTweeners.Add(tweener);
            }
            mTweeners.Add(mUnOpenPokerArray[index].rectTransform.DOLocalMove(mOriginCardPostion[targetIndex[index]], 0.5f).SetEase(Ease.OutQuad).OnComplete(() =>
            {
                mUnOpenPokerArray[index].rectTransform.localPosition = mOriginCardPostion[targetIndex[index]];
                ResetPoint(true, mHandCardFromServer.Count);
                ForceStopCheckCard();
            }));

            // Afterwards the displayed order is the server order, except that a 4-card hand leaves
            // mCurHandCard empty.
            mCurHandCard.Clear();
            serverCards.Clear();
            if (mHandCardFromServer.Count != 4)
                mHandCardFromServer.ForEach(card => mCurHandCard.Add(card));
        }

        public int GetHandCardCount()
        {
            if (mHandCardFromServer == null)
                return 0;
            return mHandCardFromServer.Count;
        }

        /// <summary>
        /// Sets an active phase first, because StopCheckCard returns at once while the phase is
        /// temp.
        /// </summary>
        public void ForceStopCheckCard()
        {
            enCurHandleType = CheckCardHandleType.cuopai;
            StopCheckCard();
        }

        /// <summary>
        /// Tears down the fourth-card phase: it turns off animators, ends tweens and coroutines,
        /// hides the drag card, the big card and the surprise card, and sets the phase back to temp
        /// so later calls do nothing.
        /// </summary>
        public void StopCheckCard()
        {
            if (enCurHandleType == CheckCardHandleType.temp)
                return;

            for (int i = 0; i < mAnimator.Length; i++)
            {
                if (mAnimator[i] != null)
                    mAnimator[i].enabled = false;
            }
            if (mTweeners != null)
            {
                for (int i = 0; i < mTweeners.Count && mIsPlayer; i++)
                {
                    if (mTweeners[i] != null)
                    {
                        if (mTweeners[i].IsPlaying())
                            mTweeners[i].Kill(true);
                        mTweeners[i] = null;
                    }
                }
            }
            for (int i = 0; mTweeners != null && i < mTweeners.Count; i++)
            {
                mTweeners[i].Kill(true);
            }
            mIsShowFourthCard = false;
            if (mCheckCardCor != null)
            {
                StopCoroutine(mCheckCardCor);
                mCheckCardCor = null;
            }
            if (mClosingCardCor != null)
            {
                StopCoroutine(mClosingCardCor);
                mClosingCardCor = null;
            }
            if (mPaizhuoziCor != null)
            {
                StopCoroutine(mPaizhuoziCor);
                mPaizhuoziCor = null;
            }
            if (mAnimator != null && mAnimator.Length > 1 && mAnimator[1] != null)
            {
                mAnimator[1].enabled = false;
            }
            enCurHandleType = CheckCardHandleType.temp;
            if (mCuopai2D != null)
                mCuopai2D.SetActive(false);
            if (mFourthCard != null)
                mFourthCard.SetActive(false);
            if (mFlyCardTween != null)
            {
                mFlyCardTween[0].Kill(false);
                mFlyCardTween[1].Kill(false);
                if (mOpenPokerArray[3] != null)
                    mOpenPokerArray[3].gameObject.SetActive(false);
            }
            if (mSurpriseCardImg != null)
                mSurpriseCardImg.gameObject.SetActive(false);
            // Slot 3 reappears only if it was given a face sprite, meaning a fourth card was
            // already drawn on it.
            if (mOpenPokerArray.Length == 4 && mOpenPokerArray[3] != null && mOpenPokerArray[3].sprite != RootForPointGame.GetInstance().GetOpenPoker(0))
            {
                mOpenPokerArray[3].gameObject.SetActive(true);
            }
            if (mPsRootGo != null)
                mPsRootGo.SetActive(false);
            // With a full 4-card hand, the open row is rebuilt from the server cards at the saved
            // positions.
            if (mHandCardFromServer != null && mHandCardFromServer.Count == 4)
            {
                ResetPorkerLoc();
            }
        }

        /// <summary>
        /// Shows a card face on a UI image: sprite 1 is the blank face, and each half uses sprite
        /// digit+1. For example, card 35 uses sprites 4 and 6, while a zero digit hides that half.
        /// </summary>
        void SetPorkerPoint(Image poker, int point)
        {
            // For the local player, each call also snaps every unopened slot back to its saved
            // position.
            for (int i = 0; i < mUnOpenPokerArray.Length && mIsPlayer; i++)
            {
                mUnOpenPokerArray[i].transform.localPosition = mOriginCardPostion[i];
            }
            int down = point % 10;
            int up = point / 10 % 10;
            poker.sprite = RootForPointGame.GetInstance().GetOpenPoker(1);

            Image upImage = poker.gameObject.transform.Find("PokerUp").GetComponent<Image>();
            if (up > 0)
            {
                upImage.enabled = true;
                upImage.sprite = RootForPointGame.GetInstance().GetOpenPoker(up + 1);
            }
            else
            {
                upImage.enabled = false;
            }

            Image downImage = poker.gameObject.transform.Find("PokerDown").GetComponent<Image>();
            if (down > 0)
            {
                downImage.enabled = true;
                downImage.sprite = RootForPointGame.GetInstance().GetOpenPoker(down + 1);
            }
            else
            {
                downImage.enabled = false;
            }

            poker.gameObject.transform.Find("FrontLine").GetComponent<Image>().enabled = true;
        }

        /// <summary>
        /// 3D version of the card face: each half's material gets mesh texture digit+1, and a zero
        /// digit uses texture 8 instead of being hidden.
        /// </summary>
        void SetPorkerPoint(GameObject poker, int point)
        {
            int down = point % 10;
            int up = point / 10 % 10;
            Renderer upRenderer = poker.transform.GetChild(0).GetComponent<Renderer>();
            upRenderer.materials[0].mainTexture = RootForPointGame.GetInstance().GetOpenMesh(up > 0 ? up + 1 : 8);
            Renderer downRenderer = poker.transform.GetChild(1).GetComponent<Renderer>();
            downRenderer.materials[0].mainTexture = RootForPointGame.GetInstance().GetOpenMesh(down > 0 ? down + 1 : 8);
        }

        public void StartFanpai()
        {
            mFanpaiCor = StartCoroutine(FanpaiCoroutine());
        }

        /// <summary>
        /// Plays the opening animation from its first frame, waits one second, then turns the
        /// animator off and shows every unopened card.
        /// </summary>
        IEnumerator FanpaiCoroutine()
        {
            // Checks that slot 0 exists before the first use, but the access after the wait reads
            // mAnimator[0] directly.
            if (mAnimator.Length > 0 && mAnimator[(int)AnimationType.fanpai] != null)
            {
                mAnimator[(int)AnimationType.fanpai].enabled = true;
                mAnimator[(int)AnimationType.fanpai].Play(dominokaipaiAnimationStr, 0, 0);
            }
            yield return new WaitForSeconds(1);

            if (mAnimator[(int)AnimationType.fanpai] != null)
                mAnimator[(int)AnimationType.fanpai].enabled = false;
            for (int i = 0; i < mUnOpenPokerArray.Length; i++)
            {
                mUnOpenPokerArray[i].gameObject.SetActive(true);
            }
        }

        public void StartTimeCutdown(int time, int totalTime)
        {
            if (mTimeCutdown != null)
                mTimeCutdown.startCutTime(time, totalTime);
        }

        public UIPointSendCardAnimation GetSendCardAnimation()
        {
            return mSendCardAnimation;
        }

        public void StopTimeCutdown()
        {
            if (mTimeCutdown != null)
                mTimeCutdown.forceEnd();
        }

        /// <summary>
        /// 弃牌显示
        /// </summary>
        public void SetFoldState()
        {
            if (mCurHandCard.Count > 0)
            {
                for (int i = 0; i < mCurHandCard.Count; i++)
                {
                    SetPorkerPoint(mUnOpenPokerArray[i], mCurHandCard[i]);
                }
            }
            mHandCardFromServer.Clear();
            mCurHandCard.Clear();
            SetOnLookersState(true);
            for (int i = 0; i < mOpenPokerArray.Length; i++)
            {
                mOpenPokerArray[i].color = mColorCardGray;
            }
        }

        public void SetBet(PointPokerType type, long chips, bool isAni = false)
        {
        }

        public void ShowWinChips(UIPointPlayerChip.FlyingCallBack callback, bool show)
        {
        }

        public void PlayWinEffect()
        {
        }

        /// <summary>
        /// Reads only the first compared player's card type, with the special text cached by the
        /// closing flow.
        /// </summary>
        public void ShowResult(DominoProto.PotCmpRes result)
        {
            if (mPlayerResult != null)
                mPlayerResult.ShowResult(result.CmpPlayerList[0].cardType, mSpecialWinText);
        }

        public void HideResult()
        {
            if (mPlayerResult != null)
                mPlayerResult.HideResult();
        }

        /// <summary>
        /// Returns null while the banker marker is hidden, so callers can tell whether this seat is
        /// the banker.
        /// </summary>
        public Transform GetZhuangTransform()
        {
            if (mZhangJiaImage.gameObject.activeSelf)
                return mZhangJiaImage.transform;
            return null;
        }

        /// <summary>
        /// 设置抢庄状态
        /// </summary>
        /// <param name="isZhuang">If set to <c>true</c> is zhuang.</param>
        public Tween SetZhuang(bool isZhuang, Transform from, bool isFast = false)
        {
            if (isZhuang)
            {
                mZhangJiaImage.gameObject.SetActive(true);
                // A zero position is read as not set yet, and the fixed rest spot is filled in.
                if (mInitPos == Vector3.zero)
                    mInitPos = new Vector3(-53, -104, 0);
                if (from != null)
                    mZhangJiaImage.transform.localPosition = transform.parent.InverseTransformPoint(from.position);
                else
                    mZhangJiaImage.transform.localPosition = new Vector3(-53, -104);

                if (isFast)
                {
                    return mZhangJiaImage.transform.DOLocalMove(mInitPos, 0.1f).OnComplete(() =>
                    {
                        mZhangJiaImage.transform.localPosition = new Vector3(-53, -104);
                    });
                }
                return mZhangJiaImage.transform.DOLocalMove(mInitPos, 0.6f).OnComplete(() =>
                {
                    mZhangJiaImage.transform.localPosition = new Vector3(-53, -104);
                });
            }
            mZhangJiaImage.gameObject.SetActive(false);
            return null;
        }

        public void SetCardsGray()
        {
            for (int i = 0; i < mUnOpenPokerArray.Length; i++)
            {
                mUnOpenPokerArray[i].color = mColorCardGray;
            }
        }

        /// <summary>
        /// 比牌结果：参与组合的牌高亮，选中的牌加框
        /// </summary>
        public void SetCompareResult(DominoProto.CmpPlayer player, int[] selectCards)
        {
            int[] cardList = player.cardList;
            for (int i = 0; i < mUnOpenPokerArray.Length; i++)
            {
                bool inList = false;
                for (int j = 0; j < cardList.Length; j++)
                {
                    if (cardList[j] == player.holeCards[i])
                    {
                        inList = true;
                        break;
                    }
                }
                mUnOpenPokerArray[i].color = inList ? mColorCardWhite : mColorCardGray;
            }
            for (int i = 0; i < mUnOpenPokerArray.Length; i++)
            {
                bool selected = false;
                for (int j = 0; j < selectCards.Length; j++)
                {
                    if (selectCards[j] == player.holeCards[i])
                    {
                        selected = true;
                        break;
                    }
                }
                if (selected)
                {
                    Transform select = mUnOpenPokerArray[i].transform.Find("SelectPoker");
                    select.gameObject.SetActive(true);
                }
            }
        }

        public void ShowGameOverChips(long winChips, long chips, long fee)
        {
            // The chip flight runs only when a get-chips animation is assigned; its callback then
            // counts the label up to the final balance.
            if (mGetChipsAnimation != null)
            {
                print("--------------------------游戏结束--------------");
                mPlayerChip.FlyToTableChips(true, winChips, () => { SetChips(chips, true); }, true);
            }
            // The fee text is queued for 1.5 s so it appears after the chip flight starts.
            SetCardTypeAndFee(MonoSingleton<LocManager>.GetInstance().GetText(LanguageId.KEY_GAME5_FEE).Replace("{MONEY}", fee.ToString()), 1.5f);
        }

        void OnClickForUser()
        {
            MonoSingleton<SoundManager>.GetInstance().PlayEffect(MonoSingleton<LocManager>.GetInstance().GetSoundName(DominoSoundId.DOMINO_CLICK));
            // Works as a toggle: if the info-detail page is already on top, a click closes it and
            // shows nothing new.
            if (MonoSingleton<UGUIHelper>.GetInstance().GetInfoDetailPrefab().name.Equals(UIManager.GetTopPage().name))
            {
                var otherInfoUIMediator = RootForPointGame.GetOtherInfoUIMediator();
                if (otherInfoUIMediator!=null)
                {
                    InfoDetailForPointGame infoDetail = otherInfoUIMediator.GetComponent<InfoDetailForPointGame>();
                    if (infoDetail != null)
                    {
                        infoDetail.Destroy();
                    }
                }
                return;
            }
            GameObject panel = UIManager.GetTopPage();
            if (panel != null)
            {
                // Otherwise every info-detail component under the top page is given this seat's
                // member data.
                InfoDetailForPointGame[] info = panel.GetComponentsInChildren<InfoDetailForPointGame>();
                if (info != null)
                {
                    foreach (InfoDetailForPointGame item in info)
                    {
                        if (item != null)
                        {
                            item.ShowPlayerDetail(mRoomMember);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Timeline of the drag reveal: 1 s with the big card shown, then the 2D drag card for 4 s,
        /// 1 s to hide it, then the fourth card placed at its rest spot for mWaitPaizhuoziTime. The
        /// phase moves from cuopai to paizhuozi to temp along the way.
        /// </summary>
        IEnumerator NotifyShowSecondCoroutine(bool show, float waitTime = 2f)
        {
            mIsShowFourthCard = true;
            mBigCardGo.SetActive(true);
            enCurHandleType = CheckCardHandleType.cuopai;
            yield return new WaitForSeconds(1);

            if (mCuopai2D != null)
            {
                //开始抢牌
                mCuopai2D.SetActive(true);

                SetPorkerPoint(mCuopai2D.transform.Find("Card").GetComponent<Image>(), mFourthCardCount);
                mBigCardGo.GetComponent<UIPointDragCard>().Init();
                yield return new WaitForSeconds(mWaitCuopaiTime - 1);//4
                mBigCardGo.GetComponent<UIPointDragCard>().HideCard();
                yield return new WaitForSeconds(1);//1
                mCuopai2D.SetActive(false);
            }

            //结束抢牌
            if (mFourthCard != null)
            {
                mFourthCard.transform.localPosition = mBigCardOriginPostion;
                mFourthCard.transform.localScale = mFourthCardScale;
                // An all-zero quaternion is set as the rotation here.
                mFourthCard.transform.localRotation = new Quaternion(0, 0, 0, 0);

                mFourthCard.GetComponent<Image>().enabled = true;
                mFourthCard.transform.GetChild(0).GetComponent<Image>().enabled = true;
                mFourthCard.transform.GetChild(1).GetComponent<Image>().enabled = true;
                mFourthCard.transform.GetChild(2).GetComponent<Image>().enabled = true;
                SetPorkerPoint(mFourthCard.GetComponent<Image>(), mFourthCardCount);
                mFourthCard.SetActive(true);
            }

            enCurHandleType = CheckCardHandleType.paizhuozi;

            //开始拍桌子
            yield return new WaitForSeconds(mWaitPaizhuoziTime);
            mBigCardGo.SetActive(false);

            //开始摔牌
            if (!mIsPaizhuozi)
                mClosingCardCor = StartCoroutine(ClosingCardCoroutine(HandleType.disizhangpai, 2f, 0.3f));

            enCurHandleType = CheckCardHandleType.temp;
            // Clears its own handle so StopCheckCard will not try to stop a finished coroutine.
            mCheckCardCor = null;
            yield break;
        }

        /// <summary>
        /// Stops any running slap or closing coroutine and starts the fourth-card reveal.
        /// _NeedReCut hides the drag visuals and runs the full version, which moves the card into
        /// the hand and shows the result; otherwise the card flies to the open row.
        /// </summary>
        public void StartPaiZhuoZi(bool _NeedReCut, int tempFourthCard)
        {
            mIsShowFourthCard = true;

            // The old handles are stopped but not cleared; the new coroutine replaces
            // mPaizhuoziCor right after.
            if (mPaizhuoziCor != null)
            {
                StopCoroutine(mPaizhuoziCor);
            }
            if (mClosingCardCor != null)
            {
                StopCoroutine(mClosingCardCor);
            }

            if (_NeedReCut)
            {
                mBigCardGo.SetActive(false);
                mCuopai2D.SetActive(false);
                mFourthCard.SetActive(false);
                mPaizhuoziCor = StartCoroutine(NotifyShowFourthCard(false, tempFourthCard));
            }
            else
            {
                mPaizhuoziCor = StartCoroutine(NotifyShowFourthCard(true, tempFourthCard));
            }
            enCurHandleType = CheckCardHandleType.paizhuozi;
        }

        /// <summary>
        /// Plays the throw effect. A particle trail flies from mRpStartTf to mRpEndTf in 0.3 s,
        /// then the surprise card pops in with a short scale bounce. preCuopai picks where the card
        /// goes next, and the phase ends as temp.
        /// </summary>
        IEnumerator NotifyShowFourthCard(bool preCuopai, int fourthCard = 0)
        {
            MonoSingleton<SoundManager>.GetInstance().PlayEffect(MonoSingleton<LocManager>.GetInstance().GetSoundName(DominoSoundId.DOMINO_THROW_CARD));
            if (mPsRootGo != null)
                mPsRootGo.SetActive(false);

            if (mSurpriseCardImg != null)
            {
                mSurpriseCardImg.gameObject.SetActive(false);
                mSurpriseCardImg.transform.position = mCurSpCardTf.position;
                mSurpriseCardImg.rectTransform.rotation = Quaternion.Euler(mCurSpCardTf.rotation.eulerAngles);
            }

            mOpenPokerArray[3].gameObject.SetActive(false);
            // Slot 3 gets its face now but stays hidden until the card lands.
            SetPorkerPoint(mOpenPokerArray[3], fourthCard);

            if (mPsRootGo != null)
            {
                mPsRootGo.transform.position = mRpStartTf.position;
                // The particle root's starting size is 1.5 times the end transform's x scale, and
                // it shrinks to the end scale after the 0.3 s flight.
                mPsRootGo.transform.localRotation = new Quaternion(mRpStartTf.localRotation.eulerAngles.x, 0, 0, 0);
                mPsRootGo.transform.localScale = new Vector3(mRpEndTf.localScale.x * 1.5f, mRpEndTf.localScale.x * 1.5f, mRpEndTf.localScale.x * 1.5f);
                mPsRootGo.gameObject.SetActive(true);

                mPsRootGo.transform.GetChild(0).GetComponent<ParticleSystem>().Stop();
                mPsRootGo.transform.GetChild(1).GetComponent<ParticleSystem>().Stop();

                mPsRootGo.transform.GetChild(1).gameObject.SetActive(true);
                mPsRootGo.transform.GetChild(1).GetComponent<ParticleSystem>().Play();

                mPsRootGo.transform.DOMove(mRpEndTf.position, 0.3f);
                mPsRootGo.transform.DOLocalRotate(mRpEndTf.localRotation.eulerAngles, 0.3f);
                mPsRootGo.transform.DOScale(new Vector3(mRpEndTf.localScale.x * 1.0f, mRpEndTf.localScale.y * 1.0f, mRpEndTf.localScale.z * 1), 0.15f).SetDelay(0.30f);

                yield return new WaitForSeconds(0.3f);
                mPsRootGo.transform.GetChild(0).gameObject.SetActive(true);
                mPsRootGo.transform.GetChild(0).GetComponent<ParticleSystem>().Play();
                yield return new WaitForSeconds(0.1f);

                mPsRootGo.transform.GetChild(1).GetComponent<ParticleSystem>().Stop();
                mPsRootGo.transform.GetChild(1).gameObject.SetActive(false);

                if (mSurpriseCardImg != null)
                {
                    SetPorkerPoint(mSurpriseCardImg, fourthCard);
                    mSurpriseCardImg.gameObject.SetActive(true);
                    mSurpriseCardImg.transform.GetChild(3).gameObject.SetActive(true);
                }
                // The scale is reset to 1 first, so each DOScale target below is effectively
                // absolute: 0.85, 1.1, 0.95 and then 1 on x and y.
                mSurpriseCardImg.transform.localScale = new Vector3(1.0f, 1f, 1f);
                mSurpriseCardImg.transform.DOScale(new Vector3(mSurpriseCardImg.transform.localScale.x * 0.85f, mSurpriseCardImg.transform.localScale.y * 0.85f, mSurpriseCardImg.transform.localScale.z * 0.70f), 0.10f);
                mSurpriseCardImg.transform.DOScale(new Vector3(mSurpriseCardImg.transform.localScale.x * 1.10f, mSurpriseCardImg.transform.localScale.y * 1.1f, mSurpriseCardImg.transform.localScale.z * 1.20f), 0.12f).SetDelay(0.10f);
                mSurpriseCardImg.transform.DOScale(new Vector3(mSurpriseCardImg.transform.localScale.x * 0.95f, mSurpriseCardImg.transform.localScale.y * 0.95f, mSurpriseCardImg.transform.localScale.z * 0.85f), 0.15f).SetDelay(0.12f);
                mSurpriseCardImg.transform.DOScale(new Vector3(mSurpriseCardImg.transform.localScale.x * 1.00f, mSurpriseCardImg.transform.localScale.y * 1f, mSurpriseCardImg.transform.localScale.z * 1), 0.16f);
                yield return new WaitForSeconds(0.30f);
                mPsRootGo.transform.GetChild(0).GetComponent<ParticleSystem>().Stop();
                mPsRootGo.transform.GetChild(0).gameObject.SetActive(false);
            }

            // Full version: after 1 s the card moves onto unopened slot 3 in 0.5 s. The hand is
            // then shown, its type name queued for 2 s, the cards reordered, and the coroutine
            // waits 3 s.
            if (!preCuopai)
            {
                yield return new WaitForSeconds(1f);

                mSurpriseCardImg.transform.GetChild(3).gameObject.SetActive(false);
                mSurpriseCardImg.transform.DOLocalMove(mUnOpenPokerArray[3].transform.localPosition, 0.5f);
                mSurpriseCardImg.transform.DOScale(mUnOpenPokerArray[3].transform.localScale, 0.5f);
                mSurpriseCardImg.transform.DOLocalRotate(mUnOpenPokerArray[3].transform.localRotation.eulerAngles, 0.5f);
                yield return new WaitForSeconds(1);

                if (mBigCardGo != null)
                    mBigCardGo.SetActive(false);
                mSurpriseCardImg.gameObject.SetActive(false);
                mUnOpenPokerArray[3].gameObject.SetActive(true);

                mSpecialWinText = CardTypeJudgeLogic.GetCardTypeName(mHandCardFromServer.ToArray());
                SetCardTypeAndFee(mSpecialWinText, 2);

                ShowCardResultAni();

                yield return new WaitForSeconds(3f);
            }

            yield return new WaitForSeconds(0.8f);

            // Short version: after waiting mWaitSurpriseCardTime - 1 seconds, the card flies for 1
            // s to open slot 3, which is then shown in its place.
            if (preCuopai && mSurpriseCardImg != null)
            {
                yield return new WaitForSeconds(mWaitSurpriseCardTime - 1);

                //小牌飞到底部
                if (mFlyCardTween == null)
                {
                    mFlyCardTween = new Tweener[2];
                }
                mFlyCardTween[0] = mSurpriseCardImg.transform.DOLocalMove(mOpenPokerArray[3].transform.localPosition, 1);
                // The completion clears both tween entries, so StopCheckCard will not kill tweens
                // that already finished.
                mFlyCardTween[1] = mSurpriseCardImg.transform.DOLocalRotate(mOpenPokerArray[3].transform.localRotation.eulerAngles, 1).OnComplete(() =>
                {
                    mFlyCardTween[0] = null;
                    mFlyCardTween[1] = null;
                });
                yield return new WaitForSeconds(1);

                mSurpriseCardImg.gameObject.SetActive(false);
                mOpenPokerArray[3].gameObject.SetActive(true);
            }
            enCurHandleType = CheckCardHandleType.temp;
        }

        /// <summary>
        /// Asks the server to show the last card. In the cuopai phase it takes two clicks with 0 to
        /// 2 seconds between them; in the paizhuozi phase one click is enough. Every click becomes
        /// the reference time for the next one.
        /// </summary>
        void OnCheckCardHandle()
        {
            mOnclickTimeSecond = Time.realtimeSinceStartup;
            if (enCurHandleType == CheckCardHandleType.cuopai)
            {
                if ((mOnclickTimeSecond - mOnclickTimeFirst) <= 2 && (mOnclickTimeSecond - mOnclickTimeFirst) > 0)
                {
                    // Stops the drag reveal before the request, so the server's reply drives the
                    // next step.
                    StopCoroutine(mCheckCardCor);
                    CS_SUBS_SHOW_LAST_CARD showCardMsg = new DominoProto.CS_SUBS_SHOW_LAST_CARD();
                    string cs = JsonUtility.ToJson(showCardMsg);
                    print("send message :" + cs);
                    // Sends the empty request serialized as JSON, with sub-command 16, to the
                    // current game.
                    UIManager.SendGameMessage(enMSGID.CMD_GAME_MESSAGE, RootForPointGame.GetInstance().mGameID, 16, cs);
                }
            }
            else if (enCurHandleType == CheckCardHandleType.paizhuozi)
            {
                CS_SUBS_SHOW_LAST_CARD showCardMsg = new CS_SUBS_SHOW_LAST_CARD();
                string cs = JsonUtility.ToJson(showCardMsg);
                print("send message :" + cs);
                UIManager.SendGameMessage(enMSGID.CMD_GAME_MESSAGE, RootForPointGame.GetInstance().mGameID, 16, cs);
            }

            mOnclickTimeFirst = mOnclickTimeSecond;
        }

        /// <summary>
        /// Plays the named fourth-card animation. After AnimationWaitTime it shows unopened slot 3,
        /// and after ClosingCardWaitTime it hides the big card views. It then queues the hand's
        /// type name for 2 s and reorders the cards by server order.
        /// </summary>
        IEnumerator ClosingCardCoroutine(HandleType curEn, float AnimationWaitTime, float ClosingCardWaitTime)
        {
            if (mAnimator[(int)AnimationType.disizhangpai] != null)
            {
                mAnimator[(int)AnimationType.disizhangpai].enabled = true;
                mAnimator[(int)AnimationType.disizhangpai].Play(curEn.ToString(), 0, 0);
            }
            // NotifyShowSecondCoroutine passes 2 s here and 0.3 s for the second wait.
            yield return new WaitForSeconds(AnimationWaitTime);

            mUnOpenPokerArray[3].gameObject.SetActive(true);
            yield return new WaitForSeconds(ClosingCardWaitTime);

            print("动画播放完毕");
            if (mFourthCard != null)
            {
                mFourthCard.SetActive(false);
            }

            if (mAnimator[(int)AnimationType.disizhangpai] != null)
            {
                mAnimator[(int)AnimationType.disizhangpai].enabled = false;
            }
            if (mBigCardGo != null)
            {
                mBigCardGo.SetActive(false);

            }

            //最后的时候加入特殊牌型提示
            mSpecialWinText = CardTypeJudgeLogic.GetCardTypeName(mHandCardFromServer.ToArray());
            SetCardTypeAndFee(mSpecialWinText, 2);

            ShowCardResultAni();

            yield return new WaitForSeconds(3);
            mClosingCardCor = null;
        }

        /// <summary>
        /// Appends the first card from cards that is not yet displayed and records it as the fourth
        /// card. It returns that card's index, or -1 if all are present. For example, on screen
        /// {12, 34, 56} and cards {12, 34, 56, 23} return 3 and set mFourthCardCount to 23.
        /// </summary>
        int AddNewHandCard(int[] cards)
        {
            int index = -1;
            for (int i = 0; i < cards.Length; i++)
            {
                if (mCurHandCard.FindIndex(card => card == cards[i]) == -1)
                {
                    index = i;
                    mCurHandCard.Add(cards[i]);
                    mFourthCardCount = cards[i];
                    break;
                }
            }
            return index;
        }

        /// <summary>
        /// Moves the open cards to the saved slot positions and shows every server card face up
        /// there with its mask hidden; it needs exactly four saved positions.
        /// </summary>
        void ResetPorkerLoc()
        {
            if (mOriginCardPostion.Length != 4)
                return;
            for (int i = 0; i < mOriginCardPostion.Length; i++)
            {
                mOpenPokerArray[i].transform.localPosition = mOriginCardPostion[i];
            }
            if (mHandCardFromServer != null)
            {
                for (int i = 0; i < mHandCardFromServer.Count; i++)
                {
                    SetPorkerPoint(mOpenPokerArray[i], mHandCardFromServer[i]);
                    mOpenPokerArray[i].gameObject.SetActive(true);
                    mOpenPokerMaskArray[i].gameObject.SetActive(false);
                }
            }
        }

        /// <summary>
        /// Applies delayed card-type/fee text once its time passes, then clears the timer so it is
        /// applied only once.
        /// </summary>
        void Update()
        {
            if (mCardTypeAndFeeShowTime > 0 && Time.time > mCardTypeAndFeeShowTime)
            {
                mCardTypeAndFeeShowTime = -1;
                mCardTypeAndFee.text = mCardTypeAndFeeShowStr;
            }
        }

        /// <summary>
        /// Stops the card coroutines and drops the references held by this seat; mTweeners is read
        /// here, so it must still exist.
        /// </summary>
        void OnDestroy()
        {
            mHeadImage = null;
            mZhangJiaImage = null;
            mChipsText = null;
            mTimeCutdown = null;
            mHandCardRoot = null;
            mOpenPokerArray = null;
            mUnOpenPokerArray = null;
            mOpenPokerMaskArray = null;
            mHeadButton = null;
            mPlayerResult = null;
            mAnimator = null;
            mPlayerChip = null;
            mGetChipsAnimation = null;
            mCuopai2D = null;
            if (mCurHandCard != null)
            {
                mCurHandCard.Clear();
                mCurHandCard = null;
            }
            if (mHandCardFromServer != null)
            {
                mHandCardFromServer.Clear();
                mHandCardFromServer = null;
            }
            mOriginCardPostion = null;
            if (mCheckCardCor != null)
            {
                StopCoroutine(mCheckCardCor);
                mCheckCardCor = null;
            }
            if (mClosingCardCor != null)
            {
                StopCoroutine(mClosingCardCor);
                mClosingCardCor = null;
            }
            if (mPaizhuoziCor != null)
            {
                StopCoroutine(mPaizhuoziCor);
                mPaizhuoziCor = null;
            }
            if (mFanpaiCor != null)
            {
                StopCoroutine(mFanpaiCor);
                mFanpaiCor = null;
            }
            // The cuopai and big-card references are dropped only if those objects are still
            // active.
            if (mCuopaiGo != null && mCuopaiGo.activeSelf)
            {
                mCuopaiGo.SetActive(false);
                mCuopaiGo = null;
            }
            if (mBigCardGo != null && mBigCardGo.activeSelf)
            {
                mBigCardGo.SetActive(false);
                mBigCardGo = null;
            }

            if (mTweeners.Count != 0)
            {
                mTweeners.Clear();
            }
            mTweeners = null;

            mCuopaiToTrans = null;
            mCuopaiFromTrans = null;

            mRpStartTf = null;
            mRpEndTf = null;
        }
    }
}
