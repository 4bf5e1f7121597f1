/*
 * Drives one seat's view in a domino-style card game: seat info, chip text, banker marker, bet
 * state, and the face images and animations of a hand of up to four cards. Cards arrive as
 * two-digit numbers whose tens and ones digits pick the upper and lower half sprites. ShowImage
 * stores the server hand in mHandCardFromServer and a display order in mCurHandCard, shuffled for
 * the own seat. ShowAnimation then either slides the cards into server order through
 * ClosingCardFunc or, for the fourth card, starts the CheckCard peek sequence, which SetPaizhuozi
 * can interrupt with a slam animation. enCurHandleType records which phase clicks and
 * EndHandleState apply to, SetCardRootDisplay must pick the mode anchors before a slam plays, and
 * ResetCard returns everything to its start state between rounds.
 */
using System.Collections.Generic;
using System.Collections;
using System;
using Protocol;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using DominoProto;
using ClientProto;
namespace Game5
{
    public partial class UIGame5PlayerPoker : MonoBehaviour
    {
        enum FanpaiType { fanpai, disizhangpai, };
        /// <summary>
        /// Member names go through ToString into Animator.Play in PlayTeShuPokerAnimation, so each
        /// must match an animator state name; renaming a member breaks that lookup. Explicit values
        /// start at 1.
        /// </summary>
        enum PokerAnimState { disizhangpai = 1, paizhuozi, shuaipai, disipai };
        /// <summary>
        /// Phase of the fourth-card handling. In cuopai a double click asks for the card, in
        /// paizhuozi a single click does, and temp is idle, which also makes EndHandleState return
        /// without doing anything.
        /// </summary>
        enum HandleType
        {
            cuopai,
            paizhuozi,
            temp,
        };
        public string nickName;
		#region 关联对象
		[SerializeField]
        bool mNeedToBig = false;
		[SerializeField]
		Image mHeadImage = null;
		[SerializeField]
		Text mNickName = null;
		[SerializeField]
		Text mCardTypeAndFee = null;
		[SerializeField]
		Image mZhangJiaImage = null;
		[SerializeField]
		GameObject mWaitText = null;
		[SerializeField]
		Text mChipsText = null;
		[SerializeField]
		UIGame5PlayerTimeCutdown mTimeCutdown = null;
		[SerializeField]
		GameObject mHandCardRoot = null;
		/// <summary>
		/// Small face images. Index 3 is used for the fourth card by ShowHoleCard, ResetCard,
		/// EndHandleState and the slam animation, so at least four entries are needed.
		/// </summary>
		[SerializeField]
		Image[] mOpenPokerArray = null;
		/// <summary>
		/// Large hand images, revealed and rearranged by ShowAnimation, SetCardShowState and
		/// ClosingCardFunc; OnEnable records their resting positions for the own seat.
		/// </summary>
		[SerializeField]
		Image[] mUnOpenPokerArray = null;
		/// <summary>
		/// Parallel to mUnOpenPokerArray: the mask at index i belongs to the card at index i and is
		/// hidden when that card is revealed.
		/// </summary>
		[SerializeField]
		Image[] mOpenPokerMaskArray = null;
		[SerializeField]
		Button mHeadButton = null;
		[SerializeField]
		UIGame5PlayerResult mPlayerResult = null;
		/// <summary>
		/// Index 0 plays the reveal state in ShowFanpaiAnimation and index 1 the fourth-card state
		/// in PlayTeShuPokerAnimation; both indexes are read directly.
		/// </summary>
		[SerializeField]
		Animator[] mAnimator = null;
		[SerializeField]
		UIGame5PlayerChip mPlayerChip = null;
		[SerializeField]
		UIGame5GetChipsAnimation mGetChipsAnimation = null; 
		[SerializeField]
		UIGame5SendCardAnimation mSendCardAnimation = null;
		/// <summary>
		/// Two point labels: [0] for the total of the first two cards and [1] for the rest. Their
		/// parents are what get shown, hidden and positioned.
		/// </summary>
		[SerializeField]
		Text[] mCardPointText = null;
		#endregion
		#region 属性
		private ClientProto.RoomMember mRoomMember = null;         //对应的座位信息
		string mCardTypeAndFeeShowStr = string.Empty;
        /// <summary>
        /// Card type name of a four-card hand, handed to the result display in
        /// ShowPokerResultAnimation.
        /// </summary>
        string mSpecialWinText = string.Empty;
        /// <summary>
        /// Time.time at which Update copies mCardTypeAndFeeShowStr into the label; -1 means nothing
        /// is pending.
        /// </summary>
        float mCardTypeAndFeeShowTime = -1.0f;
        public bool isTest = false;
        public int testChips = 0;       //test座位上筹码数据
		public float testStartTime = -1.0f;
		
        Coroutine mFanpaiCor = null;
        Coroutine mCheckCardCor = null;
        Coroutine mClosingCardCor = null;
        Coroutine mPaizhuoziCor = null;
        Coroutine mCuopaiCor = null;

        /// <summary>
        /// Order in which the cards are currently drawn, left to right. It can differ from
        /// mHandCardFromServer until ClosingCardFunc moves the cards into server order.
        /// </summary>
        [SerializeField]
        List<int> mCurHandCard = null;      //当前的手牌【从左至右】
        /// <summary>
        /// Four resting local positions of the unopened cards, captured in OnEnable for the own
        /// seat. ClosingCardFunc moves a card to the entry of its server slot, and several methods
        /// snap cards back to these entries.
        /// </summary>
        [SerializeField]
        Vector3[] mOriginCardPostion = null; //当前座位手牌移动时的索引位置
		[SerializeField]
		List<int> mHandCardFromServer = null;     //服务器返回的真实的手牌
        /// <summary>
        /// Index within the new server hand returned by TeshuPokerData, or -1 when no new value was
        /// found.
        /// </summary>
        [SerializeField]
        int mExternCardIndex = -1;      //第4张手牌对应的正确索引

        [SerializeField]
        GameObject mCuopaiGo = null;         //搓牌的预制体
        [SerializeField]
        GameObject mPaizhuoziGo = null; //砸桌子的预制体

        [SerializeField]
        GameObject mBigCardGo = null;
        [SerializeField]
        GameObject mFourthCard = null;
        /// <summary>
        /// Scale restored on the fourth card by ResetCard and CheckCard.
        /// </summary>
        Vector3 mFourthCardScale = new Vector3(1.0f, 1.0f, 1.0f);
        [SerializeField]
        GameObject mCuopai2D = null;
        [SerializeField]
        GameObject mDragCard = null;

        [SerializeField]
        GameObject mHand2D = null;
        [SerializeField]
        GameObject mThumb2D = null;
        [SerializeField]
        GameObject mPsRootGo = null;

        bool mIsCuoPai = false;
        /// <summary>
        /// Set by SetPaizhuozi; CheckCard reads it to skip the default fourth-card animation once a
        /// slam has started. Only OnEnable and ResetCard clear it.
        /// </summary>
        bool mIsPaizhuozi = false;
        /// <summary>
        /// Set when the peek or the slam begins and cleared by EndHandleState.
        /// </summary>
        bool mIsShowFourthCard = false;       //第4张牌是否已经显示出来

        /// <summary>
        /// Gray tint for folded or unused cards; the head uses the darker gray below.
        /// </summary>
        Color mColorCardGray = new Color(125.0f / 255, 125.0f / 255, 125.0f / 255.0f, 1.0f);
        Color mColorCardWhite = new Color(1.0f, 1.0f, 1.0f, 1.0f);
        Color mColorHeadGray = new Color(80.0f / 255, 80.0f / 255, 80.0f / 255.0f, 1.0f);
        string dominokaipaiAnimationStr = "dominokaipai";
        string disizhangpaiAnimationStr = "disizhangpai";
        string paizhuoziAnimationStr = "Take 001";
        /// <summary>
        /// Totals from ChangePokerPoint, each 0 to 9: [0] for cards 0 and 1, [1] for card 2 onward.
        /// </summary>
        int[] mNewPoint = new int[2];

        /// <summary>
        /// realtimeSinceStartup of the previous and current drag-card click, compared in
        /// OnDragBackCallBack to detect a double click.
        /// </summary>
        float mOnclickTimeFirst = 0.0f;
        float mOnclickTimeSecond = 0.0f;
        [SerializeField]
        Vector3 mBigCardOriginPostion;
        float mShowCuopaiTime = 1.5f;
        /// <summary>
        /// Seconds CheckCard spends in the paizhuozi phase, during which one click asks for the
        /// card.
        /// </summary>
        int mWaitPaizhuoziTime = 1;
        /// <summary>
        /// CheckCard keeps the peek view open for this value minus 1, i.e. 4 s.
        /// </summary>
        int mWaitCuopaiTime = 5;
        /// <summary>
        /// Holds the card value that TeshuPokerData found new in the hand; the peek views draw it.
        /// ResetCard sets it back to -1.
        /// </summary>
        int mFourthCardCount = -1;
        [SerializeField]
        Transform[] mCuopaiFromTrans;
        [SerializeField]
        Transform[] mCuopaiToTrans;
        /// <summary>
        /// PlayPaizhuoziAnimation waits this value minus 1, i.e. 1 s, before flying the card to
        /// open slot 3.
        /// </summary>
        int mWaitSurpriseCardTime = 2;

        /// <summary>
        /// Starts as cuopai, so the first EndHandleState call, e.g. from ResetCard, runs its full
        /// cleanup.
        /// </summary>
        HandleType enCurHandleType = HandleType.cuopai;


        /// <summary>
        /// Set in Awake from the object name; it gates the position snapshot, the random shuffle,
        /// the restore loops and the peek sequence.
        /// </summary>
        bool mIsPlayer = false;     //是否是自己

        /// <summary>
        /// mStartTf and mEndTf each hold two anchors: SetCardRootDisplay takes index 0 for mode 5
        /// and index 1 for mode 7 and stores the picks in mRpStartTf, mRpEndTf and mCurSpCardTf,
        /// which PlayPaizhuoziAnimation reads.
        /// </summary>
        [SerializeField]
        Transform[] mStartTf;
        [SerializeField]
        Transform[] mEndTf;
        [SerializeField]
        Transform mSurpriseCardPtn5;
        [SerializeField]
        Transform mSurpriseCardPtn7;
        Transform mCurSpCardTf;
        Transform mRpStartTf;
        Transform mRpEndTf;
        [SerializeField]
        Image mSurpriseCardImg;
        private long curIChips = 0;

        /// <summary>
        /// Move tweens of the hand cards. ClosingCardFunc adds to it, and ShowAnimation,
        /// EndHandleState and ResetCard kill the entries.
        /// </summary>
        List<Tweener> mTweeners = null; //手牌的tween动画
        /// <summary>
        /// Created the first time the slam animation flies a card to open slot 3. Its completion
        /// nulls both entries, and EndHandleState kills them.
        /// </summary>
        private Tweener[] mFlyCardTween = null;
        /// <summary>
        /// Target of the banker icon tween; ShowZhuang fills it on first use while it is still
        /// zero.
        /// </summary>
        Vector3 mInitPos = Vector3.zero;
		#endregion
		#region 方法
		/// <summary>
		/// Creates the hand lists and the four-slot position table. Only an object named PokerGame
		/// is treated as the own seat. The fourth card's starting local position is remembered here
		/// so ResetCard and CheckCard can put it back.
		/// </summary>
		void Awake()
        {
            mCurHandCard = new List<int>();
            mHandCardFromServer = new List<int>();
            mOriginCardPostion = new Vector3[4];
            mTweeners = new List<Tweener>();
            if (transform.name == "PokerGame")
            {
                mIsPlayer = true;
            }
            if (mFourthCard != null)
            {
                mBigCardOriginPostion = mFourthCard.transform.localPosition;
            }
        }

        /// <summary>
        /// Polls the delayed label set by ShowPokerTypeAndFee and shows the text once, resetting
        /// the sentinel to -1. Example: a call at Time.time 10 with a delay of 1.5 shows the text
        /// on the first frame after 11.5.
        /// </summary>
        void Update()
        {
            if (mCardTypeAndFeeShowTime > 0f && Time.time > mCardTypeAndFeeShowTime)
            {
                mCardTypeAndFeeShowTime = -1f;
                mCardTypeAndFee.text = mCardTypeAndFeeShowStr;
            }
        }

        #region publicFunc
        //玩家准备开始的时候重置
        public void StartInit() {
            // Grays every unopened card image at the start of a round.
            for (int j = 0; j < this.mUnOpenPokerArray.Length; ++j)
            {
                mUnOpenPokerArray[j].color = mColorCardGray;
            }
        }

        /// <summary>
        /// The default of -1 means no card and changes nothing; any other value is drawn on open
        /// slot 3.
        /// </summary>
        public void ShowHoleCard(int iIndex = -1) {
            if (iIndex != -1) {
                ShowPokerImage(mOpenPokerArray[3], iIndex);
            }
        }
        #endregion

        #region 获取本座位上剩余的手牌数量
        /// <summary>
        /// Counts the server hand, returning 0 if the list has been released by OnDestroy.
        /// </summary>
        public int GetCurHandCardCount() {
            if (this.mHandCardFromServer == null) return 0;
            return this.mHandCardFromServer.Count;
        }
        #endregion

        /// <summary>
        /// Clears the slam flag and, for the own seat, snapshots each unopened card's local
        /// position into mOriginCardPostion. Later restore loops rely on this snapshot, so the
        /// cards must be at rest when the object is enabled.
        /// </summary>
        void OnEnable()
        {
            //注册监听
            if (mHeadButton != null)
            {
                mHeadButton.onClick.AddListener(OnClickSelfInfo);
            }
            mIsPaizhuozi = false;
            for (int j = 0; j < this.mUnOpenPokerArray.Length && mIsPlayer; ++j)
            {
                mOriginCardPostion[j] = mUnOpenPokerArray[j].transform.localPosition;
            }
        }


        /// <summary>
        /// Removes the listener added in OnEnable, clears both hand lists and the tween list, stops
        /// the running coroutines, and hides the peek and big-card objects.
        /// </summary>
        void OnDisable()
        {
            if (mHeadButton != null)
            {
                mHeadButton.onClick.RemoveListener(OnClickSelfInfo);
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
        /// Drops references and stops the coroutines. The peek and big-card objects are hidden and
        /// released only if they are active at this point.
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
            if (mCurHandCard != null) { 
            mCurHandCard.Clear();
            mCurHandCard = null;
            }
            if(mHandCardFromServer!=null){ 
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

            if (mCuopaiGo != null && mCuopaiGo.activeSelf)
            {
                mCuopaiGo.SetActive(false);
                mCuopaiGo = null;
            }
            if (mBigCardGo != null && mBigCardGo.activeSelf) {
                mBigCardGo.SetActive(false);
                mBigCardGo = null;
            }

            if (mTweeners.Count != 0) {
                mTweeners.Clear();
            }
            mTweeners = null;
            mCuopaiToTrans = null;
            mCuopaiFromTrans  = null;
            mRpStartTf= null;
            mRpEndTf = null;

        }

        //设置灰色头像
        void SetHeadImageGray(bool isGray)
        {
            // Gray tints the head; false restores full white.
            if (isGray) {
                this.mHeadImage.color = mColorHeadGray;
            } else {
                this.mHeadImage.color = mColorCardWhite;
            }
        }

        public void SetHeadGray(bool isGray)
        {
            SetHeadImageGray(isGray);
        }

        #endregion

        #region 座位信息
        /// <summary>
        /// Starts at font size 24 and drops to 20 when the rendered name is wider than 150 units.
        /// preferredWidth is read after the text is set, so it measures the new name.
        /// </summary>
        public void SetNickName(string _name)
        {
            if (mNickName == null) return;
            mNickName.fontSize = 24;
            mNickName.text = _name;
            if (mNickName.preferredWidth > 150f)
            {
                mNickName.fontSize = 20;
            }
            nickName = _name;
        }

        /// <summary>
        /// Returns an empty string while no member is bound to the seat.
        /// </summary>
        public string GetMemberId()
        {
            if (mRoomMember != null)
            {
                return mRoomMember.id;
            }
            return string.Empty;
        }

        public UIGame5SendCardAnimation GetSendCardAnimation()
        {
            return mSendCardAnimation;
        }

        //设置座位玩家信息
        public void SetRoomMember(ClientProto.RoomMember _member)
        {
            // Binds the seat to a member: name, chip text without animation, head sprite. It then
            // resets every card image to the back sprite and hides it, hides the timer and clears
            // the fee label.
            mRoomMember = _member;
            SetNickName(_member.name);
            UpdateUserChips(_member.jetton, false);
            int iconIndex = 0;
            // A null or empty icon falls back to head 0; any other value must be a decimal integer
            // or int.Parse throws.
            if (_member.icon == null || _member.icon != null && _member.icon.Length == 0)
            {
                iconIndex = 0;
            }
            else
            {
                iconIndex = int.Parse(_member.icon);
            }
            mHeadImage.sprite = UIManager.GetHeadSprite(iconIndex);
            if (mZhangJiaImage != null)
            {
                UIGame5Root.Instance.IsBanker(mRoomMember.chair);
            }
            Sprite backSprite = UIGame5Root.Instance.GetPokerImage(0);
            for (int i = 0; i < mOpenPokerArray.Length; ++i)
            {
                mOpenPokerArray[i].sprite = backSprite;
                mOpenPokerArray[i].gameObject.SetActive(false);
            }
            for (int i = 0; i < mUnOpenPokerArray.Length; ++i)
            {
                mUnOpenPokerArray[i].sprite = backSprite;
                mUnOpenPokerArray[i].gameObject.SetActive(false);
            }
            for (int i = 0; i < mOpenPokerMaskArray.Length; ++i)
            {
                mOpenPokerMaskArray[i].sprite = backSprite;
                mOpenPokerMaskArray[i].gameObject.SetActive(false);
            }
            mTimeCutdown.gameObject.SetActive(false);
            mCardTypeAndFeeShowTime = -1.0f;
            if (mCardTypeAndFee != null)
                mCardTypeAndFee.text = string.Empty;
        }

        //历史记录中的座位信息
        public void SetHisMemberInfo(DominoProto.hisMemberInfo _info, bool _isZhuang, bool _showResult = true)
        {
            // Replays a seat from a history record. The chip label shows the record's winJetton.
            // Beyond the name, the chip text and hiding the point labels, everything else happens
            // only when bIsSet is true.
            int[] handCards = _info.handCards;
            string icon = _info.icon;
            long winJetton = _info.winJetton;
            bool isSet = _info.bIsSet;
            bool isPlay = _info.bIsPlay;
            Debug.LogError("SetNickName;" + _info.name);
            SetNickName(_info.name);
            UpdateUserChips(winJetton, false);
            ShowPokerTypeAndPoint(false, 0);
            if (isSet)
            {
                SetHeadImageGray(false);
                if (mPlayerChip != null)
                    mPlayerChip.Init(false);
                ShowPokerTypeAndFee(string.Empty, -1f);
                // The fee line appears only for a positive fee, with the {MONEY} placeholder of
                // the localized text replaced by the amount.
                if (_info.feeJetton > 0)
                {
                    ShowPokerTypeAndFee(MonoSingleton<LocManager>.GetInstance().GetText(LanguageId.KEY_GAME5_FEE).Replace("{MONEY}", _info.feeJetton.ToString()), -1f);
                }
                if (_showResult)
                {
                    string winText = CardTypeJudgeLogic.GetCardTypeName(handCards);
                    // The winner highlight needs winJetton above 0 and betState other than 1.
                    // betState 1 is handled below as a fold: cards hidden, head gray, FOLD chip
                    // state.
                    mPlayerResult.ShowWinner(winJetton > 0 && !(_info.betState == 1), winText);
                }
                int iconIndex = 0;
                if (icon == null || icon != null && icon.Length == 0)
                {
                    iconIndex = 0;
                }
                else
                {
                    iconIndex = int.Parse(icon);
                }
                mHeadImage.sprite = UIManager.GetHeadSprite(iconIndex);
                if (mZhangJiaImage != null)
                {
                    if (_isZhuang)
                    {
                        mZhangJiaImage.gameObject.SetActive(true);
                    }
                    else
                    {
                        mZhangJiaImage.gameObject.SetActive(false);
                    }
                }
                if (mTimeCutdown != null)
                {
                    mTimeCutdown.gameObject.SetActive(false);
                }
                if (_info.betState == 1)
                {
                    for (int i = 0; i < mUnOpenPokerArray.Length; ++i)
                    {
                        mUnOpenPokerArray[i].gameObject.SetActive(false);
                    }
                    SetHeadImageGray(true);
                    if (mPlayerChip != null)
                        mPlayerChip.ShowSelfState(PLAYER_CHIP_TYPE.FOLD, 0, true);
                }
                else if (isPlay)
                {
                    // A played hand shows each card face up in its slot and hides slots past the
                    // card count. The point totals come from the whole hand.
                    for (int i = 0; i < mUnOpenPokerArray.Length; ++i)
                    {
                        if (i < handCards.Length)
                        {
                            ShowPokerImage(mUnOpenPokerArray[i], handCards[i]);
                            mUnOpenPokerArray[i].gameObject.SetActive(true);
                            ChangePokerPoint(handCards);
                            ShowPokerTypeAndPoint(true, handCards.Length);
                        }
                        else
                        {
                            mUnOpenPokerArray[i].gameObject.SetActive(false);
                        }
                    }
                }
                else
                {
                    // A seat that neither folded nor played shows no cards and a gray head.
                    for (int i = 0; i < mUnOpenPokerArray.Length; ++i)
                    {
                        mUnOpenPokerArray[i].gameObject.SetActive(false);
                    }
                    SetHeadImageGray(true);
                }
            }
        }

        //下注状态
        public void SetBetState(TPBetState _state, long _chips, bool _animation = false)
        {
            // Starts at BIG_BLIND, so any state not listed in the switch is shown as big blind.
            // ALLIN, BET, RAISE and CALL all map to Partake.
            PLAYER_CHIP_TYPE showType = PLAYER_CHIP_TYPE.BIG_BLIND;
            switch (_state)
            {
                case TPBetState.enTPBetState_ALLIN:
                case TPBetState.enTPBetState_BET:
                case TPBetState.enTPBetState_RAISE:
                    showType = PLAYER_CHIP_TYPE.Partake;
                    break;
                case TPBetState.enTPBetState_BIGBLIND:
                    showType = PLAYER_CHIP_TYPE.BIG_BLIND;
                    break;
                case TPBetState.enTPBetState_SMALLBLIND:
                    showType = PLAYER_CHIP_TYPE.SMALL_BLIND;
                    break;
                case TPBetState.enTPBetState_CHECK:
                    showType = PLAYER_CHIP_TYPE.CHECK;
                    break;
                case TPBetState.enTPBetState_CALL:
                    showType = PLAYER_CHIP_TYPE.Partake;
                    break;
                case TPBetState.enTPBetState_FOLD:
                    showType = PLAYER_CHIP_TYPE.FOLD;
                    break;
            }
            if (mPlayerChip != null)
            {
                // ShowSelfState receives the inverse of _animation as its last argument.
                mPlayerChip.ShowSelfState(showType, _chips, !_animation);
            }
        }
        #endregion

        #region 手牌表现相关
        // 重置牌   ----- 新的一局开始的时候调用
        public void ResetCard()
        {
            // Per-round reset. It kills the hand tweens, runs EndHandleState (a no-op when idle),
            // clears both hand lists, stops the reveal coroutine, and returns every image, label,
            // marker and position to its start state. It needs at least four open images, a
            // SelectPoker child on each unopened image and a touxiang child on the head image.
            if (mSurpriseCardImg != null)
            {
                mSurpriseCardImg.gameObject.SetActive(false);
            }
			for (int i = 0; i < mAnimator.Length; ++i)
			{
				if (mAnimator[i] != null) mAnimator[i].enabled = false;
			}
			if (mTweeners != null)
			{
				for (int i = 0; i < mTweeners.Count && mIsPlayer; ++i)
				{
					if (mTweeners[i] != null)
					{
						if (mTweeners[i].IsPlaying())
							mTweeners[i].Kill(true);
						mTweeners[i] = null;
					}
				}
			}
            // With four server cards still listed, EndHandleState redraws them through
            // ShowAllOpenCard; the loops below then hide them again.
            EndHandleState();
			mHandCardFromServer.Clear();
            mCurHandCard.Clear();

            if(this.mFanpaiCor != null) {
                StopCoroutine(this.mFanpaiCor);
                this.mFanpaiCor = null;
            }
            if (this.mCuopaiGo != null && this.mCuopaiGo.activeSelf)
                this.mCuopaiGo.SetActive(false);

            this.mFourthCardCount = -1;
            Sprite backSprite = UIGame5Root.Instance.GetPokerImage(0);
            for (int i = 0; i < mOpenPokerArray.Length; ++i)
            {
                mOpenPokerArray[i].sprite = backSprite;
                mOpenPokerArray[i].gameObject.SetActive(false);
                mOpenPokerArray[i].color= mColorCardWhite;
            }
            // Hides the first three child images of open slot 3, so no face from the last round
            // shows on it.
            mOpenPokerArray[3].transform.GetChild(0).GetComponent<Image>().enabled = false;
            mOpenPokerArray[3].transform.GetChild(1).GetComponent<Image>().enabled = false;
            mOpenPokerArray[3].transform.GetChild(2).GetComponent<Image>().enabled = false;
            mCardTypeAndFeeShowTime = -1.0f;
            if (mCardTypeAndFee != null)
                mCardTypeAndFee.text = string.Empty;
            mSpecialWinText = string.Empty;

            ShowPokerTypeAndPoint(false, 0);
            for (int i = 0; i < mUnOpenPokerArray.Length; ++i)
            {
                mUnOpenPokerArray[i].sprite = backSprite;
                mUnOpenPokerArray[i].gameObject.SetActive(false);
                mUnOpenPokerArray[i].color = mColorCardWhite;
                var pok = mUnOpenPokerArray[i].transform.Find("SelectPoker");
                pok.gameObject.SetActive(false);
            }
                for (int i = 0; i < mOpenPokerMaskArray.Length; ++i) { 
                mOpenPokerMaskArray[i].sprite = backSprite;
                mOpenPokerMaskArray[i].gameObject.SetActive(false);
                }
                if (mHandCardRoot != null)
            {
                Animator an = mHandCardRoot.GetComponent<Animator>();
                if (an != null) an.enabled = false;
            }
            mSendCardAnimation.Clear();

            SetHeadImageGray(false);
            //隐藏准备标志
            SetWaitMessage(false);
            //隐藏头像锁
            mHeadImage.transform.Find("touxiang").gameObject.SetActive(false);

            if (mPlayerChip != null)
                mPlayerChip.Init(true);
            // Only the own seat has a captured position table, so only it snaps its cards back.
            for (int i = 0; i < this.mUnOpenPokerArray.Length && mIsPlayer; ++i)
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

        //结束当前的搓牌/砸牌状态
        public void EndHandleState()
        {
            // Does nothing while enCurHandleType is temp; callers that need the cleanup set
            // another phase first, as CuoPai does. Otherwise it stops the animators, the hand
            // tweens and the peek, closing and slam coroutines, hides the peek objects, and sets
            // temp, so a second call is a no-op.
            if (enCurHandleType != HandleType.temp)
            {
                for (int i = 0; i < mAnimator.Length; ++i)
                {
                    if (mAnimator[i] != null) mAnimator[i].enabled = false;
                }
                if (mTweeners != null)
                {
                    // Kill(true) completes a playing tween before killing it, so the card jumps to
                    // its end position and the completion callback runs.
                    for (int i = 0; i < mTweeners.Count && mIsPlayer; ++i)
                    {
                        if (mTweeners[i] != null)
                        {
                            if (mTweeners[i].IsPlaying())
                                mTweeners[i].Kill(true);
                            mTweeners[i] = null;
                        }
                    }
                }
                for (int i = 0; mTweeners != null && i < mTweeners.Count; ++i)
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
                enCurHandleType = HandleType.temp;
                if (mCuopai2D != null)
                {
                    mCuopai2D.SetActive(false);
                }
                if (mFourthCard != null)
                {
                    mFourthCard.SetActive(false);
                }
                if (mBigCardGo != null)
                {
                    // The drag component gets the same ShowPeekedState and StartPeek calls that
                    // CheckCard uses, before the big card is hidden.
                    mBigCardGo.GetComponent<UIGame5DragCard>().ShowPeekedState();
                    mBigCardGo.GetComponent<UIGame5DragCard>().StartPeek();
                    mBigCardGo.SetActive(false);
                }
                // Stops any card flying to open slot 3 and hides that slot; the sprite check below
                // may show it again.
                if (mFlyCardTween != null)
                {
                    mFlyCardTween[0].Kill(false);
                    mFlyCardTween[1].Kill(false);
                    if (mOpenPokerArray[3] != null)
                    {
                        mOpenPokerArray[3].gameObject.SetActive(false);
                    }
                }
                if (mSurpriseCardImg != null)
                {
                    mSurpriseCardImg.gameObject.SetActive(false);
                }
                // Open slot 3 comes back only if it carries something other than the back sprite,
                // that is a face set by ShowHoleCard, ShowImage or the slam animation.
                if (mOpenPokerArray.Length == 4 && mOpenPokerArray[3] != null && mOpenPokerArray[3].sprite != UIGame5Root.Instance.GetPokerImage(0))
                {
                    mOpenPokerArray[3].gameObject.SetActive(true);
                }
                if (mPsRootGo != null)
                {
                    mPsRootGo.SetActive(false);
                }
                // A complete four-card hand is redrawn on the open images in server order.
                if (mHandCardFromServer != null && mHandCardFromServer.Count == 4)
                {
                    ShowAllOpenCard();
                }
            }
        }

        //把服务器手牌全部显示在原位置
        void ShowAllOpenCard()
        {
            // Returns early unless the position table has four entries. It places the open images
            // on the unopened cards' resting positions, draws the server hand in server order and
            // hides the matching masks, so the open and mask arrays need at least as many entries
            // as the hand.
            if (mOriginCardPostion.Length != 4)
                return;
            for (int i = 0; i < mOriginCardPostion.Length; ++i)
            {
                mOpenPokerArray[i].transform.localPosition = mOriginCardPostion[i];
            }
            if (mHandCardFromServer != null)
            {
                for (int i = 0; i < mHandCardFromServer.Count; ++i)
                {
                    ShowPokerImage(mOpenPokerArray[i], mHandCardFromServer[i]);
                    mOpenPokerArray[i].gameObject.SetActive(true);
                    mOpenPokerMaskArray[i].gameObject.SetActive(false);
                }
            }
        }

        //设置手排显示    -----  开始摸的时候调用
        public void SetCardRootDisplay(int _cardnum, bool _refresh = false)
        {
            // Lays out the seat for a mode given as 5 or 7. The banker icon and chip image are
            // always positioned. Only the seat whose parent is named PlayerInfo_1 (3) has its card
            // and point-label positions rewritten.
            mZhangJiaImage.transform.localPosition = new Vector3(-53.0f, -104.0f);
            this.mPlayerChip.SetImagePos(_cardnum);
            if (this.gameObject.transform.parent.gameObject.name == "PlayerInfo_1 (3)")  //pos by poker cnt
            {
                // Example: with 5 the open images sit at x = -328, -298, -268, -238 and y 20. Any
                // other value starts them at 60.
                float x = _cardnum == 5 ? -328 : 60;
                for (int j = 0; j < this.mOpenPokerArray.Length; ++j)
                {
                    mOpenPokerArray[j].transform.localPosition = new Vector3(x + 30 * j, 20.0f, 0f);
                }
                this.mSendCardAnimation.SetPositions(new Vector3(x, mOpenPokerArray[0].transform.localPosition.y, 0.0f));
                if (mNeedToBig)
                {
                    // Large layout: cards and masks are 133 apart by anchoredPosition at y -131,
                    // and point labels are 270 apart at y 56.
                    x = _cardnum == 5 ? -806f : 100f;
                    for (int j = 0; j < this.mUnOpenPokerArray.Length; ++j)
                    {
                        this.mUnOpenPokerArray[j].GetComponent<RectTransform>().anchoredPosition = new Vector2(x + 133 * j, -131f);
                        this.mOpenPokerMaskArray[j].GetComponent<RectTransform>().anchoredPosition = new Vector2(x + 133 * j, -131f);
                    }
                    x = _cardnum == 5 ? -736f : 170f;
                    for (int j = 0; j < mCardPointText.Length; ++j)
                    {
                        var par = this.mCardPointText[j].transform.parent;
                        par.GetComponent<RectTransform>().anchoredPosition = new Vector2(x + 270 * j, 56f);
                    }
                }
                else
                {
                    // Example with 5: unopened cards and masks at x = -595, -495, -395, -295, and
                    // point-label parents at -550 and -360 with y 135.
                    x = _cardnum == 5 ? -595 : 60;
                    for (int j = 0; j < this.mUnOpenPokerArray.Length; ++j)
                    {
                        this.mUnOpenPokerArray[j].transform.localPosition = new Vector3(x + 100 * j, 0f, 0f);
                        this.mOpenPokerMaskArray[j].transform.localPosition = new Vector3(x + 100 * j, 0f, 0f);
                    }
                    x = _cardnum == 5 ? -550 : 105;
                    for (int j = 0; j < this.mCardPointText.Length; ++j)
                    {
                        var par = this.mCardPointText[j].transform.parent;
                        par.transform.localPosition = new Vector3(x + 190 * j, 135f, 0f);
                    }
                }
            }
            // Picks the surprise-card anchor and the slam particle start and end transforms for
            // this mode. Other values keep the previous picks, which PlayPaizhuoziAnimation then
            // uses.
            switch (_cardnum)
            {
                case 5:
                    if (mSurpriseCardPtn5 != null)
                    {
                        mSurpriseCardImg.transform.position = mSurpriseCardPtn5.position;
                    }
                    if (mStartTf != null && mStartTf.Length == 2)
                    {
                        mRpStartTf = mStartTf[0];
                    }
                    if (mEndTf != null && mEndTf.Length == 2)
                    {
                        mRpEndTf = mEndTf[0];
                    }
                    if (mSurpriseCardPtn5 != null)
                    {
                        mCurSpCardTf = mSurpriseCardPtn5;
                    }
                    break;
                case 7:
                    if (mSurpriseCardPtn7 != null)
                    {
                        mSurpriseCardImg.transform.position = mSurpriseCardPtn7.position;
                    }
                    if (mStartTf != null && mStartTf.Length == 2)
                    {
                        mRpStartTf = mStartTf[1];
                    }
                    if (mEndTf != null && mEndTf.Length == 2)
                    {
                        mRpEndTf = mEndTf[1];
                    }
                    if (mSurpriseCardPtn7 != null)
                    {
                        mCurSpCardTf = mSurpriseCardPtn7;
                    }
                    break;
            }
            if (mSurpriseCardImg != null)
            {
                mSurpriseCardImg.gameObject.SetActive(false);
            }
            if (mPsRootGo != null)
            {
                mPsRootGo.SetActive(false);
            }
        }


        //翻开牌 -------- 显示牌的形状和大小
        public void ShowImage(int[] _cardnum, bool _openState = false, float startTime = 0.0f, bool needResetFirst = false)
        {
            // Stores the server hand and draws it. With needResetFirst the display order is
            // dropped and EndHandleState runs first, so the order is rebuilt below without
            // shuffling.
            if (needResetFirst)
            {
                this.mCurHandCard.Clear();
                EndHandleState();
            }
            SetHeadImageGray(false);   //开始的时候取消头像置灰
            this.mHandCardFromServer.Clear();
            for (int j = 0; j < _cardnum.Length; ++j)
            {
                mHandCardFromServer.Add(_cardnum[j]);
            }
            // Work copy, so the shuffle below leaves the caller's array and mHandCardFromServer in
            // server order.
            var _deepcopyCard = (int[])_cardnum.Clone();

            if (_deepcopyCard != null)
            {
                mHandCardFromServer.Clear();
                for (int i = 0; i < _deepcopyCard.Length; ++i)
                {
                    mHandCardFromServer.Add(_deepcopyCard[i]);
                }
                // Up to three cards hides all unopened images and masks. Exactly four hides only
                // slot 3, so the fourth card stays hidden until it is revealed.
                if (_deepcopyCard.Length <= 3)
                {
                    for (int i = 0; i < this.mUnOpenPokerArray.Length; ++i)
                    {
                        mUnOpenPokerArray[i].gameObject.SetActive(false);
                        mOpenPokerMaskArray[i].gameObject.SetActive(false);
                    }

                }
                else if (_deepcopyCard.Length == 4)
                {
                    mUnOpenPokerArray[3].gameObject.SetActive(false);
                    mOpenPokerMaskArray[3].gameObject.SetActive(false);
                }
            }
            // With no display order yet, the own seat swaps its first three entries at random, so
            // the drawn order differs from the server order until ClosingCardFunc slides the cards
            // back. This needs at least three cards. Example: random indexes 2, 2, 2 turn {12, 36,
            // 40} into {40, 12, 36}.
            if (this.mCurHandCard.Count == 0)
            {
                for (int i = 0; i < 3 && (mIsPlayer && needResetFirst == false); ++i)            //如果是自己换牌随机交换3个
                {
                    int rand = UnityEngine.Random.Range(0, 3);
                    int tmp = _deepcopyCard[rand];
                    _deepcopyCard[rand] = _deepcopyCard[i];
                    _deepcopyCard[i] = tmp;
                    Debug.Log("card change ok");
                }

                for (int i = 0; i < _deepcopyCard.Length; ++i)
                {
                    mCurHandCard.Add(_deepcopyCard[i]);
                }
                for (int i = 0; i < mUnOpenPokerArray.Length; ++i)
                {
                    mUnOpenPokerArray[i].transform.localPosition = mOriginCardPostion[i];
                }
            }
            else
            {
                // A display order already exists, so only the new card is appended, behind the
                // cards already shown.
                this.mExternCardIndex = TeshuPokerData(_deepcopyCard);
            }

            // The open images show the display order, not the server order.
            for (int i = 0; i < mOpenPokerArray.Length && i < _deepcopyCard.Length; ++i)
            {//当前手上是这些牌
                if (i < _deepcopyCard.Length)
                {
                    ShowPokerImage(mOpenPokerArray[i], mCurHandCard[i]);
                }
            }
            // Totals use the caller's server order, so the first two server cards form the first
            // total whatever the shuffled display shows.
            ChangePokerPoint(_cardnum);

            if (this.mHandCardRoot != null && _openState)
            {
                // The start time is moved back one unit for each card below four. checkCard and
                // cuopai are passed as true, so four cards on the own seat start the peek
                // sequence.
                ShowAnimation(startTime - (4 - _deepcopyCard.Length), _deepcopyCard.Length, true, true);
                ShowPokerTypeAndPoint(true, _deepcopyCard.Length);
            }
        }

        //找出新加入的那张牌，返回它的索引
        int TeshuPokerData(int[] _card)
        {
            // Returns the index of the first card in _card whose value is not yet in mCurHandCard,
            // appends that value and stores it in mFourthCardCount; returns -1 when every value is
            // present. A repeated value counts as present. Example: current {12, 36, 40} and new
            // {36, 12, 40, 55} give 3 and store 55.
            int index = -1;
            for (int i = 0; i < _card.Length; ++i)
            {
                if (mCurHandCard.FindIndex(a => a == _card[i]) == -1)
                {
                    index = i;
                    mCurHandCard.Add(_card[i]);
                    mFourthCardCount = _card[i];
                    break;
                }
            }
            return index;
        }

        //更改扑克正确点数和牌型
        public void ChangePokerPoint(int[] _card)
        {
            // Points of the first two cards: each card number holds two pip digits, tens for the
            // upper half and ones for the lower, and a zero digit counts as 10. Example: card 36
            // gives 3 + 6 = 9, card 40 gives 4 + 10 = 14.
            int ciirPoint = 0; ;
            int bigPoint = 0;
            // Indexes 0 and 1 are read unconditionally, so at least two cards are required; with
            // exactly two the second total stays 0.
            for (int i = 0; i < 2; ++i)
            {
                int point = _card[i] % 10;
                int cirlce = (_card[i] / 10) % 10;
                // The upper half is tested on its own digit, so a zero tens digit counts as 10.
                // Example: card 40 gives 4 here, and card 04 gives 10 because its tens digit is 0.
                ciirPoint += cirlce == 0 ? 10 : cirlce;
                ciirPoint += (point == 0 ? 10 : point);
            }

            for (int i = 2; i < _card.Length; ++i)
            {
                int point = _card[i] % 10;
                int cirPoint = (_card[i] / 10) % 10;
                bigPoint += cirPoint == 0 ? 10 : cirPoint;
                bigPoint += point == 0 ? 10 : point;
            }
            // Each total keeps only its last digit. Example: cards {36, 40, 12, 55}: the first
            // pair gives 3+6+4+10 = 23, so 3, and the rest give 1+2+5+5 = 13, so 3.
            ciirPoint = ciirPoint % 10;
            bigPoint = bigPoint % 10;
            mNewPoint[0] = ciirPoint;
            mNewPoint[1] = bigPoint;
        }
        //显示扑克点数
        public void ShowPokerTypeAndPoint(bool isShow, int cardLen)
        {
            // The first label shows for two or more cards and the second only for three or more;
            // SetActive runs only when the state actually changes. Text and color update only when
            // showing, and a total of 9 gets a highlight color. It reads mNewPoint, so
            // ChangePokerPoint must run first.
            if (this.mCardPointText[0].transform.parent.gameObject.activeSelf != (cardLen >= 2 ? isShow : false))
                this.mCardPointText[0].transform.parent.gameObject.SetActive(cardLen >= 2 ? isShow : false);
            if (this.mCardPointText[1].transform.parent.gameObject.activeSelf != (cardLen > 2 ? isShow : false))
                this.mCardPointText[1].transform.parent.gameObject.SetActive(cardLen > 2 ? isShow : false);
            if (!isShow) { return; }

            mCardPointText[0].text = mNewPoint[0].ToString();
            mCardPointText[1].text = mNewPoint[1].ToString();
            mCardPointText[0].color = mNewPoint[0] == 9 ? new Color(250.0f / 255.0f, 195.0f / 255.0f, 48.0f / 255.0f) : Color.white;
            mCardPointText[1].color = mNewPoint[1] == 9 ? new Color(250.0f / 255.0f, 195.0f / 255.0f, 48.0f / 255.0f) : Color.white;
        }

        public void RefreshPokerPoint()
        {
            // Redisplays the stored totals for the current server hand size without recomputing
            // them.
            if (mHandCardFromServer != null)
            {
                ShowPokerTypeAndPoint(true, mHandCardFromServer.Count);
            }
        }

        /// <summary>
        /// Sets the face base sprite and the two half sprites from the digits: a nonzero digit d
        /// shows sprite index d + 1, and a zero digit hides that half. Example: 36 shows index 4 on
        /// PokerUp and 7 on PokerDown, and 40 hides PokerDown. The image needs PokerUp, PokerDown
        /// and FrontLine children. On the own seat each call also snaps every unopened card back to
        /// rest.
        /// </summary>
        void ShowPokerImage(Image _pokerImage, int _number)
        {
            for (int i = 0; i < mUnOpenPokerArray.Length && mIsPlayer; ++i)
            {
                mUnOpenPokerArray[i].transform.localPosition = mOriginCardPostion[i];
            }
            int point = _number % 10;                    /*个位数*/
            int circlePoint = (_number / 10) % 10;       /*十位数*/

            _pokerImage.sprite = UIGame5Root.Instance.GetPokerImage(1);
            if (circlePoint > 0)
            {
                _pokerImage.gameObject.transform.Find("PokerUp").GetComponent<Image>().enabled = true;
                _pokerImage.gameObject.transform.Find("PokerUp").GetComponent<Image>().sprite = UIGame5Root.Instance.GetPokerImage(circlePoint + 1);
            }
            else
            {
                _pokerImage.gameObject.transform.Find("PokerUp").GetComponent<Image>().enabled = false;
            }
            if (point > 0)
            {
                _pokerImage.gameObject.transform.Find("PokerDown").GetComponent<Image>().enabled = true;
                _pokerImage.gameObject.transform.Find("PokerDown").GetComponent<Image>().sprite = UIGame5Root.Instance.GetPokerImage(point + 1);
            }
            else
            {
                _pokerImage.gameObject.transform.Find("PokerDown").GetComponent<Image>().enabled = false;
            }
            _pokerImage.gameObject.transform.Find("FrontLine").GetComponent<Image>().enabled = true;
        }

        //3D牌的贴图
        void ShowPokerTexture(GameObject _card, int _number)
        {
            // Uses the same digit mapping as ShowPokerImage on a 3D card's first two child
            // renderers, except that a zero digit gets texture index 8 instead of being hidden.
            int point = _number % 10;
            int circlePoint = (_number / 10) % 10;
            if (circlePoint > 0)
            {
                _card.transform.GetChild(0).GetComponent<Renderer>().materials[0].mainTexture = UIGame5Root.Instance.GetPokerTexture(circlePoint + 1);
            }
            else
            {
                _card.transform.GetChild(0).GetComponent<Renderer>().materials[0].mainTexture = UIGame5Root.Instance.GetPokerTexture(8);
            }
            if (point > 0)
            {
                _card.transform.GetChild(1).GetComponent<Renderer>().materials[0].mainTexture = UIGame5Root.Instance.GetPokerTexture(point + 1);
            }
            else
            {
                _card.transform.GetChild(1).GetComponent<Renderer>().materials[0].mainTexture = UIGame5Root.Instance.GetPokerTexture(8);
            }
        }

        //显示弃牌状态
        public void ShowPokerCuoPaiState()
        {
            // Draws the display order onto the unopened images, then clears both lists and grays
            // the head and every open image.
            if (this.mCurHandCard.Count > 0)
            {
                for (int i = 0; i < this.mCurHandCard.Count; ++i)
                {
                    this.ShowPokerImage(this.mUnOpenPokerArray[i], this.mCurHandCard[i]);
                }
            }
            this.mHandCardFromServer.Clear();
            this.mCurHandCard.Clear();
            SetHeadImageGray(true);
            for (int i = 0; i < this.mOpenPokerArray.Length; ++i)
            {
                this.mOpenPokerArray[i].color = this.mColorCardGray;
            }
        }

        //玩家打开自己的牌
        public void SetCardShowState(int[] _card, bool _IsCompareCard)
        {
            // Hides the small open images and shows every unopened slot; slots past the card count
            // keep their previous sprite. It computes and shows the totals, starts the reveal
            // animation and, for four cards, stores the type name for the result display. Any
            // pending delayed fee text is cancelled.
            for (int i = 0; i < mOpenPokerArray.Length; ++i)
            {
                mOpenPokerArray[i].gameObject.SetActive(false);
            }
            for (int i = 0; i < mUnOpenPokerArray.Length; ++i)
            {
                if (i < _card.Length)
                {
                    ShowPokerImage(mUnOpenPokerArray[i], _card[i]);
                }
                mUnOpenPokerArray[i].gameObject.SetActive(true);
            }
                ChangePokerPoint(_card);

                ShowPokerTypeAndPoint(true, _card.Length);

                ShowPokerAnimation();

            if (_card.Length == 4)
            {
                mSpecialWinText = CardTypeJudgeLogic.GetCardTypeName(_card);
            }
            mCardTypeAndFeeShowTime = -1.0f;
            if (mCardTypeAndFee != null)
                mCardTypeAndFee.text = string.Empty;
        }

        //比牌时标记参与比较和选中的牌
        public void SetCompareCardState(DominoProto.CmpPlayer _player, int[] _selectCards)
        {
            // Grays each unopened card whose hole-card value is not in the compared list and
            // whitens the rest, then shows the SelectPoker marker on cards listed in _selectCards.
            // holeCards needs at least as many entries as there are unopened images, and markers
            // stay on until ResetCard hides them.
            int[] cardList = _player.cardList;
            for (int i = 0; i < mUnOpenPokerArray.Length; ++i)
            {
                int find = -1;
                for (int j = 0; j < cardList.Length; ++j)
                {
                    if (cardList[j] == _player.holeCards[i])
                    {
                        find = i;
                        break;
                    }
                }
                if (find == -1)
                {
                    mUnOpenPokerArray[i].color = mColorCardGray;
                }
                else
                {
                    mUnOpenPokerArray[i].color = mColorCardWhite;
                }
            }
            for (int i = 0; i < mUnOpenPokerArray.Length; ++i)
            {
                int find = -1;
                for (int j = 0; j < _selectCards.Length; ++j)
                {
                    if (_selectCards[j] == _player.holeCards[i])
                    {
                        find = i;
                        break;
                    }
                }
                if (find >= 0)
                {
                    var pok = mUnOpenPokerArray[i].transform.Find("SelectPoker");
                    pok.gameObject.SetActive(true);
                }
            }
        }

        //每个座位亮牌
        public void ShowPokerAnimation()
        {
            // The handle is kept so OnDisable, OnDestroy and ResetCard can stop the reveal.
            mFanpaiCor = StartCoroutine(ShowFanpaiAnimation());
        }

        /// <summary>
        /// Plays the reveal state from its start, waits one second, disables the animator and shows
        /// every unopened image. mAnimator[0] is read after the wait, so the array needs at least
        /// one entry.
        /// </summary>
        IEnumerator ShowFanpaiAnimation()
        {
            if (mAnimator.Length > 0 && mAnimator[0] != null)
            {
                mAnimator[0].enabled = true;
                mAnimator[0].Play(dominokaipaiAnimationStr, 0, 0.0f);
            }
            yield return new WaitForSeconds(1.0f);
            if (mAnimator[0] != null) mAnimator[0].enabled = false;
            for (int i = 0; i < mUnOpenPokerArray.Length; ++i)
            {
                mUnOpenPokerArray[i].gameObject.SetActive(true);
            }
        }

        /// <summary>
        /// 显示筹码
        /// </summary>
        public void SetChipNum(long _chipsNum, bool _checkAllin, bool _animation = false)
        {
            // Keeps the member's jetton in step with the label. With _checkAllin and zero chips,
            // the all-in text replaces the amount and the head lock icon appears.
            if (mRoomMember != null)
            {
                this.mRoomMember.jetton = _chipsNum;
            }
            if (mChipsText != null)
            {
                UpdateUserChips(_chipsNum, _animation);
                if (_checkAllin && _chipsNum == 0)
                {
                    mChipsText.text = MonoSingleton<LocManager>.GetInstance().GetText(LanguageId.KEY_GAME5_USER_GOLD_ALLIN);
                    UpdateChipsTextBorder();
                    mHeadImage.transform.Find("touxiang").gameObject.SetActive(true);
                }
            }
        }

        /// <summary>
        /// Without show, the formatted amount appears at once and the border is resized. With show,
        /// a nonzero amount animates through UIGame5Root over 0.5 s and SetChipsTextSize resizes
        /// when it ends, while zero shows the all-in text.
        /// </summary>
        public void UpdateUserChips(long cur, bool show = false)
        {
            if (!show)
            {
                string tmp = MoneyFormat.Format(cur);
                mChipsText.text = tmp;
                UpdateChipsTextBorder();
            }
            else
            {
                if (cur != 0)
                    UIGame5Root.Instance.UpdateGradientText(cur, mChipsText, false, true, SetChipsTextSize, 0.5f);
                else
                    mChipsText.text = MonoSingleton<LocManager>.GetInstance().GetText(LanguageId.KEY_GAME5_USER_GOLD_ALLIN);
            }
        }

        void UpdateChipsTextBorder()
        {
            // The width is first set to 24 per character with a floor of six characters, then
            // replaced by the preferred width plus 1. Example: a five-character text first gets 24
            // * 6 = 144.
            mChipsText.GetComponent<RectTransform>().sizeDelta = new Vector2(24 * (mChipsText.text.Length < 6 ? 6 : mChipsText.text.Length), mChipsText.GetComponent<RectTransform>().sizeDelta.y);
            mChipsText.GetComponent<RectTransform>().sizeDelta = new Vector2(mChipsText.preferredWidth + 1, mChipsText.GetComponent<RectTransform>().sizeDelta.y);
        }

        //文本跳动结束后修改文本边界
        void SetChipsTextSize()
        {
            UpdateChipsTextBorder();
        }

        public void SetQiangZhuangState()
        {

        }
        /// <summary>
        /// 获取本座位上玩家剩余筹码数量
        /// </summary>
        public long GetCurJumpChips()
        {
            // Logs an error and returns 0 while no member is bound.
            if (mRoomMember != null)
            {
                return mRoomMember.jetton;
            }
            Debug.LogError("mRoomMember is NULL!!!!");
            return 0;
        }
        #endregion

        #region 下注表现相关

        /// <summary>
        /// Returns null while the banker icon is hidden.
        /// </summary>
        public Transform GetZhuangTrans()
        {
            if (mZhangJiaImage.gameObject.activeSelf)
                return mZhangJiaImage.transform;
            return null;
        }

        //设置庄家动画
        public Tween ShowZhuang(bool mIsShow, Transform _comparePoker, bool dontAnim = false)
        {
            // Shows the banker icon, starting at _comparePoker's position converted into the
            // parent's local space or at the fixed offset, and tweens it to mInitPos in 0.1 s with
            // dontAnim, otherwise 0.6 s. The tween is returned so callers can chain on it; hiding
            // returns null. Both completion handlers snap to the same fixed offset.
            if (mIsShow)
            {
                mZhangJiaImage.gameObject.SetActive(true);
                if (mInitPos == Vector3.zero)
                {
                    mInitPos = new Vector3(-53, -104, 0);
                }
                if (_comparePoker != null)
                {
                    mZhangJiaImage.transform.localPosition = this.transform.parent.InverseTransformPoint(_comparePoker.position);
                }
                else
                {
                    mZhangJiaImage.transform.localPosition = new Vector3(-53f, -104f);
                }
                if (dontAnim)
                {
                    return mZhangJiaImage.transform.DOLocalMove(mInitPos, 0.1f).OnComplete(funcShowZhuang1);
                }
                else
                {
                    return mZhangJiaImage.transform.DOLocalMove(mInitPos, 0.6f).OnComplete(funcShowZhuang2);
                }
            }
            else
            {
                mZhangJiaImage.gameObject.SetActive(false);
            }
            return null;
        }
        void funcShowZhuang1()
        {
            mZhangJiaImage.transform.localPosition = new Vector3(-53f, -104);
        }
        void funcShowZhuang2()
        {
            mZhangJiaImage.transform.localPosition = new Vector3(-53f, -104);
        }

        public void SetChipPlaneState(UIGame5PlayerChip.CoinFlowCallback _callBack, bool _isWin)
        {
            if (mPlayerChip != null)
            {
                // Starts the chip flow with a zero amount and hands _callBack to
                // UIGame5PlayerChip.
                mPlayerChip.ShowCoinFlow(false, 0L, _callBack, _isWin);
            }
        }
        //筹码流动状态
        public void SetGetJettonBg()
        {
            mPlayerChip.SetGetChipState();
        }

        #endregion

        #region 游戏桌通用表现相关

        //头像下方显示牌型和费用，_time > 0 时延迟显示
        public void ShowPokerTypeAndFee(string _str, float _time = -1f)
        {
            // A positive _time defers the text to Update. Otherwise the text shows now and any
            // pending deferred text is cancelled, so an immediate call overrides an earlier
            // delayed one.
            if (mCardTypeAndFee == null) return;
            if (_time > 0f)
            {
                mCardTypeAndFeeShowStr = _str;
                mCardTypeAndFeeShowTime = Time.time + _time;
            }
            else
            {
                mCardTypeAndFee.text = _str;
                mCardTypeAndFeeShowTime = -1f;
            }
        }

        //设置等待标志
        public void SetWaitMessage(bool _enable)
        {
            if (mWaitText == null) return;
            mWaitText.SetActive(_enable);
        }

        //显示滴滴进度
        public void SetDiDiCutdown(int _all, int _cur)
        {
            if (this.mTimeCutdown != null)
            {
                this.mTimeCutdown.SetStartCutime(_all, _cur);
            }
        }

        public void HideDiDiCutdown()
        {
            if (this.mTimeCutdown != null)
            {
                this.mTimeCutdown.HideTimer();
            }
        }

        //头像上消失锁牌标志
        public void HideHeadLock()
        {
            mHeadImage.transform.Find("touxiang").gameObject.SetActive(false);
        }

        #endregion
        #region privateFunc
        public void CloseZhuangImage()
        {
            if (mZhangJiaImage != null)
            {
                mZhangJiaImage.gameObject.SetActive(false);
            }
        }
        //播放牌局结束动画
        public void ShowPokerResultAnimation(DominoProto.PotCmpRes _p)
        {
            if (mPlayerResult != null)
            {
                // Uses the card type of the first compared player together with the stored special
                // text.
                mPlayerResult.ShowNormalResult(_p.CmpPlayerList[0].cardType, mSpecialWinText);
            }
        }
        public void ResetPokerAnimation()
        {
            if (mPlayerResult != null)
            {
                mPlayerResult.ResetResult();
            }
        }

        //游戏结束后增加筹码
        public void GameOverChangeChips(long _changeChipsNum, long _jetton, long _changeChipsNumSub)
        {
            // When the chip animation object is set, plays the coin flow for the change and, once
            // it ends, animates the label to _jetton. The fee text is always scheduled to appear
            // 1.5 s later through the deferred label.
            if (mGetChipsAnimation != null)
            {
                Debug.Log("--------------------------游戏结束--------------");
                mPlayerChip.ShowCoinFlow(true, _changeChipsNum, new UIGame5PlayerChip.CoinFlowCallback(() => UpdateUserChips(_jetton, true)), true);

            }
            ShowPokerTypeAndFee(MonoSingleton<LocManager>.GetInstance().GetText(LanguageId.KEY_GAME5_FEE).Replace("{MONEY}", _changeChipsNumSub.ToString()), 1.5f);
        }
        #endregion
        #region 开始:

        //点击头像显示玩家信息
        void OnClickSelfInfo()
        {
            // Plays the click sound, then refreshes the profile page if it is already on top;
            // otherwise opens it and passes this seat's member to every UIGame5ProfilePage under
            // the opened object. The member is null if SetRoomMember has not run.
            MonoSingleton<SoundManager>.GetInstance().PlayEffect(MonoSingleton<LocManager>.GetInstance().GetSoundName(DominoSoundId.DOMINO_CLICK));
            if (UIManager.GetTopPageName().Equals(UIManager.Game5ProfilePage))
            {
                GameObject m1 = UIManager.GetTopPage();
                if (m1 != null)
                {
                    UIGame5ProfilePage m2 = m1.GetComponent<UIGame5ProfilePage>();
                    if (m2 != null)
                    {
                        m2.SetData(mRoomMember);
                    }
                }
            }
            else
            {
                GameObject m3 = UIManager.OpenPage(UIManager.Game5ProfilePage, false);
                if (m3 != null)
                {
                    UIGame5ProfilePage[] pageList = m3.GetComponentsInChildren<UIGame5ProfilePage>();
                    if (pageList != null)
                    {
                        foreach (UIGame5ProfilePage page in pageList)
                        {
                            if (page != null)
                            {
                                page.SetData(mRoomMember);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 播放摸牌动画
        /// </summary>
        public void ShowAnimation(float _startTime = 0f, int _cardCount = 0, bool _checkCard = true, bool _isCuopai = false)
        {
            // Kill(false) stops the hand tweens without running their completion callbacks. The
            // own seat then snaps its cards back to rest before the reveal is decided.
            if (mTweeners != null)
            {
                foreach (Tweener tweener in mTweeners)
                {
                    tweener.Kill(false);
                }
                for (int i = 0; i < mUnOpenPokerArray.Length && mIsPlayer; ++i)
                {
                    mUnOpenPokerArray[i].transform.localPosition = mOriginCardPostion[i];
                }
            }
            bool needClosing = true;
            int showCount = _cardCount;
            // When the parent UIGame5Player reports the local player, four cards are dealt and a
            // peek is asked for, only three cards are revealed and closing is skipped, leaving
            // slot 3 for CheckCard. The peek start below checks mIsPlayer instead.
            if (showCount == 4 && transform.GetComponentInParent<UIGame5Player>().isMe() && _checkCard)
            {
                showCount--;
                needClosing = false;
            }
            for (int i = 0; i < showCount; ++i)
            {
                mUnOpenPokerArray[i].gameObject.SetActive(true);
            }
            for (int i = 0; i < showCount; ++i)
            {
                mOpenPokerMaskArray[i].gameObject.SetActive(false);
            }
            // A three-card hand slides from its shuffled display order into server order.
            if (needClosing && _cardCount == 3)
            {
                ClosingCardFunc();
            }
            if (mIsPlayer && _checkCard && _cardCount == 4)
            {
                mCheckCardCor = StartCoroutine(CheckCard(_isCuopai, 2f));
            }
        }

        //把手牌移动到正确的位置
        void ClosingCardFunc() {
            // Slides each unopened card from its display slot to the slot its value holds in the
            // server hand, then makes the server order the display order. It returns early when
            // there is no display order.
            Debug.Log("mHandCardFromServer : " + mHandCardFromServer.Count + " mCurHandCard :" + mCurHandCard.Count);

            if (mCurHandCard.Count == 0)
                return ;
            int[] tweenIndex = new int[this.mHandCardFromServer.Count];                //对应的下标
            List<int> tempHandCardFromServer = new List<int>();
            mHandCardFromServer.ForEach(a => tempHandCardFromServer.Add(a));

            // tweenIndex[i] is the server slot of the card drawn at display slot i. A found slot
            // is overwritten with -1 in the copy, so a repeated value maps to a different slot.
            // Display slots past the display order get its last index. Example: server {12, 36,
            // 40} and display {40, 12, 36} give {2, 0, 1}.
            for (int i = 0; i < tweenIndex.Length; ++i)    //服务器真实手牌长度
            {
                if (i < mCurHandCard.Count)
                {
                    tweenIndex[i] = tempHandCardFromServer.FindIndex(a => a == mCurHandCard[i]);
                }
                else
                {
                    tweenIndex[i] = mCurHandCard.Count - 1;
                }

                if (tweenIndex[i] < tempHandCardFromServer.Count) //避免重复的牌找到同一个位置
                {
                    tempHandCardFromServer[tweenIndex[i]] = -1;
                }
            }

            int index = 0;
            // Every card but the last gets a 0.5 s OutQuad move kept in mTweeners, and its
            // completion removes it from the list. At least one server card is required.
            for (; index < mHandCardFromServer.Count - 1; ++index)
            {
                Tweener t = null;
                t = mUnOpenPokerArray[index].rectTransform.DOLocalMove(mOriginCardPostion[tweenIndex[index]], 0.5f)
                 .OnComplete(() =>
                 {
                     mUnOpenPokerArray[index].rectTransform.localPosition = mOriginCardPostion[tweenIndex[index]];
                     mTweeners.Remove(t);
                     t = null;
                 })
                 .SetEase(Ease.OutQuad);
                mTweeners.Add(t);
            }
            // The last card's completion also shows the point labels and calls CuoPai, which runs
            // EndHandleState to end the handling.
            mTweeners.Add(mUnOpenPokerArray[index].rectTransform.DOLocalMove(mOriginCardPostion[tweenIndex[index]], 0.5f)
                 .SetEase(Ease.OutQuad)
                 .OnComplete(() =>
                 {
                     mUnOpenPokerArray[index].rectTransform.localPosition = mOriginCardPostion[tweenIndex[index]];
                     ShowPokerTypeAndPoint(true, mHandCardFromServer.Count);
                     CuoPai();
                 }));

                // After the moves start, the display order becomes the server order, except with
                // four cards, where it is left empty.
                mCurHandCard.Clear();
                tempHandCardFromServer.Clear();
                if (mHandCardFromServer.Count != 4)
                    mHandCardFromServer.ForEach(a => mCurHandCard.Add(a));

        }

        /// <summary>
        /// The phase is moved off temp first, because EndHandleState does nothing while idle; that
        /// call ends by setting temp again.
        /// </summary>
        public void CuoPai()
        {
            this.enCurHandleType = HandleType.cuopai;
            this.EndHandleState();
        }

        #endregion

        //搓第4张牌
        IEnumerator CheckCard(bool _isCuopai, float _waitTime = 2f)
        {
            // With the peek view present: big card shown and click handler set, 1 s, peek view
            // with the fourth card for mWaitCuopaiTime - 1 = 4 s, peek started, 1 s, peek view
            // hidden. The phase stays cuopai throughout, so a double click can ask for the card
            // early. Then the fourth card is reset and shown, paizhuozi lasts mWaitPaizhuoziTime =
            // 1 s, and the big card is hidden: about 7 s in all.
            this.mIsShowFourthCard = true;
            mBigCardGo.SetActive(true);
            mBigCardGo.GetComponent<UIGame5DragCard>().SetOnClick(OnDragBackCallBack);
            enCurHandleType = HandleType.cuopai;
            yield return new WaitForSeconds(1f);
            if (mCuopai2D != null)
            {
                mCuopai2D.SetActive(true);
                ShowPokerImage(mCuopai2D.transform.Find("Card").GetComponent<Image>(), mFourthCardCount);
                mBigCardGo.GetComponent<UIGame5DragCard>().SetHandBtnState();
                yield return new WaitForSeconds(mWaitCuopaiTime - 1);
                mBigCardGo.GetComponent<UIGame5DragCard>().StartPeek();
                yield return new WaitForSeconds(1);
                mCuopai2D.SetActive(false);
            }
            if (mFourthCard != null)
            {
                mFourthCard.transform.localPosition = mBigCardOriginPostion;
                mFourthCard.transform.localScale = mFourthCardScale;
                mFourthCard.transform.localRotation = new Quaternion(0, 0, 0, 0);
                mFourthCard.GetComponent<Image>().enabled = true;
                mFourthCard.transform.GetChild(0).GetComponent<Image>().enabled = true;
                mFourthCard.transform.GetChild(1).GetComponent<Image>().enabled = true;
                mFourthCard.transform.GetChild(2).GetComponent<Image>().enabled = true;
                ShowPokerImage(mFourthCard.GetComponent<Image>(), mFourthCardCount);
                mFourthCard.SetActive(true);
            }
            enCurHandleType = HandleType.paizhuozi;
            yield return new WaitForSeconds(mWaitPaizhuoziTime);
            mBigCardGo.GetComponent<UIGame5DragCard>().ShowPeekedState();
            mBigCardGo.SetActive(false);
            // If SetPaizhuozi has not started a slam, the default fourth-card animation plays
            // instead.
            if (mIsPaizhuozi == false)
            {
                mClosingCardCor = StartCoroutine(PlayTeShuPokerAnimation(PokerAnimState.disizhangpai, 2.0f, 0.3f));
            }
            enCurHandleType = HandleType.temp;
            mCheckCardCor = null;
        }
        /// <summary>
        /// In the cuopai phase the request needs two clicks more than 0 and at most 2 seconds
        /// apart, and the second click also stops CheckCard. In the paizhuozi phase one click is
        /// enough. The request is an empty CS_SUBS_SHOW_LAST_CARD sent as JSON. The click time is
        /// stored in every phase, so the next click measures from this one.
        /// </summary>
        private void OnDragBackCallBack()
        {
            mOnclickTimeSecond = Time.realtimeSinceStartup;
            if (enCurHandleType == HandleType.cuopai)
            {
                if (mOnclickTimeSecond - mOnclickTimeFirst <= 2 && mOnclickTimeSecond - mOnclickTimeFirst > 0)
                {
                    StopCoroutine(mCheckCardCor);
                    mBigCardGo.GetComponent<UIGame5DragCard>().ShowPeekedState();
                    DominoProto.CS_SUBS_SHOW_LAST_CARD mCS_SUBS_SHOW_LAST_CARD = new DominoProto.CS_SUBS_SHOW_LAST_CARD();
                    string _des = UnityEngine.JsonUtility.ToJson(mCS_SUBS_SHOW_LAST_CARD);
                    Debug.Log("send message :" + _des);
                    UIManager.SendGameMessage(enMSGID.CMD_GAME_MESSAGE, UIGame5Root.Instance.mGameID, 16, _des);
                }
            }
            else if (enCurHandleType == HandleType.paizhuozi)
            {
                mBigCardGo.GetComponent<UIGame5DragCard>().ShowPeekedState();
                DominoProto.CS_SUBS_SHOW_LAST_CARD mCS_SUBS_SHOW_LAST_CARD = new DominoProto.CS_SUBS_SHOW_LAST_CARD();
                string _des = UnityEngine.JsonUtility.ToJson(mCS_SUBS_SHOW_LAST_CARD);
                Debug.Log("send message :" + _des);
                UIManager.SendGameMessage(enMSGID.CMD_GAME_MESSAGE, UIGame5Root.Instance.mGameID, 16, _des);
            }
            mOnclickTimeFirst = mOnclickTimeSecond;
        }


        /// <summary>
        /// Handles a slam: marks the fourth card shown and sets mIsPaizhuozi so CheckCard skips its
        /// default animation, stops the peek, closing and any earlier slam coroutine, and starts
        /// PlayPaizhuoziAnimation. With _show the peek objects are hidden and the card ends on
        /// unopened slot 3; otherwise it ends on open slot 3.
        /// </summary>
        public void SetPaizhuozi(bool _show, int _card)
        {
            this.mIsShowFourthCard = true;
            mIsPaizhuozi = true;
            if (mCheckCardCor != null)
            {
                StopCoroutine(mCheckCardCor);
                mCheckCardCor = null;
            }
            if (mPaizhuoziCor != null)
            {
                StopCoroutine(mPaizhuoziCor);
            }
            if (mClosingCardCor != null)
            {
                StopCoroutine(mClosingCardCor);
            }
            if (_show)
            {
                mBigCardGo.SetActive(false);
                mCuopai2D.SetActive(false);
                mFourthCard.SetActive(false);
                mPaizhuoziCor = StartCoroutine(PlayPaizhuoziAnimation(false, _card));
            }
            else
            {
                mPaizhuoziCor = StartCoroutine(PlayPaizhuoziAnimation(true, _card));
            }
            enCurHandleType = HandleType.paizhuozi;
        }

        /// <summary>
        /// The particle root starts at mRpStartTf at 1.5 times the end transform's x scale, then
        /// moves and rotates to mRpEndTf over 0.3 s and shrinks to the end scale. A burst particle
        /// then plays, and 0.1 s later the surprise card appears with a short set of scale tweens.
        /// SetCardRootDisplay must have chosen the anchors for mode 5 or 7.
        /// </summary>
        IEnumerator PlayPaizhuoziAnimation(bool _yinhuan, int _paizCard = 0)
        {
            MonoSingleton<SoundManager>.GetInstance().PlayEffect(MonoSingleton<LocManager>.GetInstance().GetSoundName(DominoSoundId.DOMINO_THROW_CARD));

            if (mPsRootGo != null)
                mPsRootGo.SetActive(false);
            if (mSurpriseCardImg != null)
            {
                mSurpriseCardImg.gameObject.SetActive(false);
                mSurpriseCardImg.transform.position = this.mCurSpCardTf.position;
                mSurpriseCardImg.rectTransform.rotation = Quaternion.Euler(this.mCurSpCardTf.rotation.eulerAngles);
            }

            // Open slot 3 is hidden but already gets the card face, so the later fly and
            // EndHandleState can show it.
            mOpenPokerArray[3].gameObject.SetActive(false);
            ShowPokerImage(mOpenPokerArray[3], _paizCard);
            if (mPsRootGo != null)
            {
                mPsRootGo.transform.position = this.mRpStartTf.position;
                mPsRootGo.transform.localRotation = new Quaternion(this.mRpStartTf.localRotation.eulerAngles.x, 0, 0, 0);
                mPsRootGo.transform.localScale = new Vector3(this.mRpEndTf.localScale.x * 1.5f, this.mRpEndTf.localScale.x * 1.5f, this.mRpEndTf.localScale.x * 1.5f);
                mPsRootGo.SetActive(true);
                mPsRootGo.transform.GetChild(0).GetComponent<ParticleSystem>().Stop();
                mPsRootGo.transform.GetChild(1).GetComponent<ParticleSystem>().Stop();
                mPsRootGo.transform.GetChild(1).gameObject.SetActive(true);
                mPsRootGo.transform.GetChild(1).GetComponent<ParticleSystem>().Play();
                mPsRootGo.transform.DOMove(this.mRpEndTf.position, 0.3f);
                mPsRootGo.transform.DOLocalRotate(this.mRpEndTf.localRotation.eulerAngles, 0.3f);
                mPsRootGo.transform.DOScale(new Vector3(this.mRpEndTf.localScale.x * 1, this.mRpEndTf.localScale.y * 1, this.mRpEndTf.localScale.z * 1), 0.15f).SetDelay(0.3f);

                yield return new WaitForSeconds(0.3f);
                mPsRootGo.transform.GetChild(0).gameObject.SetActive(true);
                mPsRootGo.transform.GetChild(0).GetComponent<ParticleSystem>().Play();
                yield return new WaitForSeconds(0.1f);
                mPsRootGo.transform.GetChild(1).GetComponent<ParticleSystem>().Stop();
                mPsRootGo.transform.GetChild(1).gameObject.SetActive(false);
                if (mSurpriseCardImg != null)
                {
                    ShowPokerImage(mSurpriseCardImg, _paizCard);
                    mSurpriseCardImg.gameObject.SetActive(true);
                    mSurpriseCardImg.transform.GetChild(3).gameObject.SetActive(true);
                }

                // The scale is reset to 1 before the tweens, so each target is computed from 1;
                // the first aims at (0.85, 0.85, 0.70).
                mSurpriseCardImg.transform.localScale = new Vector3(1, 1, 1);
                mSurpriseCardImg.transform.DOScale(new Vector3(mSurpriseCardImg.transform.localScale.x * 0.85f, mSurpriseCardImg.transform.localScale.y * 0.85f, mSurpriseCardImg.transform.localScale.z * 0.70f), 0.1f);
                mSurpriseCardImg.transform.DOScale(new Vector3(mSurpriseCardImg.transform.localScale.x * 1.10f, mSurpriseCardImg.transform.localScale.y * 1.10f, mSurpriseCardImg.transform.localScale.z * 1.20f), 0.12f).SetDelay(0.1f);
                mSurpriseCardImg.transform.DOScale(new Vector3(mSurpriseCardImg.transform.localScale.x * 0.95f, mSurpriseCardImg.transform.localScale.y * 0.95f, mSurpriseCardImg.transform.localScale.z * 0.85f), 0.15f).SetDelay(0.12f);
                mSurpriseCardImg.transform.DOScale(new Vector3(mSurpriseCardImg.transform.localScale.x * 1, mSurpriseCardImg.transform.localScale.y, mSurpriseCardImg.transform.localScale.z), 0.16f);

                yield return new WaitForSeconds(0.3f);

                mPsRootGo.transform.GetChild(0).GetComponent<ParticleSystem>().Stop();
                mPsRootGo.transform.GetChild(0).gameObject.SetActive(false);
            }

            // After 1 s the card flies over 0.5 s onto unopened slot 3. After another 1 s the slot
            // is shown, the type name is scheduled 2 s ahead and ClosingCardFunc sorts the hand,
            // followed by a 3 s hold.
            if (!_yinhuan)
            {
                yield return new WaitForSeconds(1);
                //飞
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
                ShowPokerTypeAndFee(mSpecialWinText, 2.0f);

                ClosingCardFunc();

                yield return new WaitForSeconds(3);
            }
            yield return new WaitForSeconds(0.8f);
            // After mWaitSurpriseCardTime - 1 more seconds the card flies over 1 s to open slot 3.
            // The tweens are kept in mFlyCardTween so EndHandleState can stop them mid-flight.
            if (_yinhuan && mSurpriseCardImg != null)
            {
                yield return new WaitForSeconds(mWaitSurpriseCardTime - 1);
                if (mFlyCardTween == null)
                {
                    mFlyCardTween = new Tweener[2];
                }
                mFlyCardTween[0] = mSurpriseCardImg.transform.DOLocalMove(mOpenPokerArray[3].transform.localPosition, 1f);
                mFlyCardTween[1] = mSurpriseCardImg.transform.DOLocalRotate(mOpenPokerArray[3].transform.localRotation.eulerAngles, 1f).OnComplete(() =>
                {
                    mFlyCardTween[0] = null;
                    mFlyCardTween[1] = null;
                });
                yield return new WaitForSeconds(1);
                mSurpriseCardImg.gameObject.SetActive(false);
                mOpenPokerArray[3].gameObject.SetActive(true);
            }
            // Back to idle, so a later EndHandleState does nothing until a phase is set again.
            enCurHandleType = HandleType.temp;

        }

        /// <summary>
        /// 第4张牌的动画
        /// </summary>
        IEnumerator PlayTeShuPokerAnimation(PokerAnimState _state, float _firstTime, float _secondTime)
        {
            // Default fourth-card reveal: plays _state on mAnimator[1] from its start, shows
            // unopened slot 3 after _firstTime, and after _secondTime hides the fourth and big
            // cards and stops the animator. It then schedules the type name 2 s ahead and sorts
            // the hand with ClosingCardFunc. CheckCard passes 2 s and 0.3 s, and the handle is
            // cleared only after a further 3 s hold.
            if (mAnimator[1] != null)
            {
                mAnimator[1].enabled = true;
                mAnimator[1].Play(_state.ToString(), 0, 0.0f);
            }
            yield return new WaitForSeconds(_firstTime);
            mUnOpenPokerArray[3].gameObject.SetActive(true);
            yield return new WaitForSeconds(_secondTime);
            Debug.Log("动画播放完毕");
            if (mFourthCard != null)
            {
                mFourthCard.SetActive(false);
            }
            if (mAnimator[1] != null)
            {
                mAnimator[1].enabled = false;
            }
            if (mBigCardGo != null)
            {
                mBigCardGo.SetActive(false);
            }
            mSpecialWinText = CardTypeJudgeLogic.GetCardTypeName(mHandCardFromServer.ToArray());
            ShowPokerTypeAndFee(mSpecialWinText, 2.0f);

            ClosingCardFunc();
            yield return new WaitForSeconds(3.0f);

            mClosingCardCor = null;
        }
    }
}
