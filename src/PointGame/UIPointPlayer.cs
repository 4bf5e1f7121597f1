/*
 * Drives one seat of a card-table UI. The component holds two poker sub-views, one for Game mode
 * and one for Watch mode, and sends chip, bet, countdown, result and dealer-marker calls to
 * whichever view matches mMode. A seat is bound through SetPlayerInfo or its twin, which first
 * clears the previous occupant with ClearSeatViews and then shows either the player or an invite
 * or sit-down prompt; EmptySeat undoes the binding when the player leaves. SetSeatPosition places
 * the seat on a five- or seven-seat anchor taken from the RootForPointGame singleton. The sit-down
 * button checks the account's coins against the room's minGold before opening the take-coin page.
 * Most public methods have a short-named twin with the same body, and the turn bet total, bet
 * state, playing flag and fold flag are kept in this component rather than in the views.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using ClientProto;
using DG.Tweening;
using DominoProto;
using UnityEngine;
using UnityEngine.UI;

namespace PointGame
{
    /// <summary>
    /// Each instance is one seat, and its GameObject name matters: IsLocalPlayer compares it to a
    /// fixed seat name, and the sit-down handlers parse a seat number from its second
    /// space-separated token.
    /// </summary>
    public class UIPointPlayer : MonoBehaviour
    {
        #region Members

        /// <summary>
        /// View used when mMode is Game. It is also the only view used by ShowHistoryInfo,
        /// StopCheckCard and ShowCardTypeAndFee, whatever the mode.
        /// </summary>
        [SerializeField] private UIPointPlayerPoker mUIGame4PlayerPokerGame = null;

        /// <summary>
        /// View used when mMode is Watch. It may be the same object as the game view, so the reset
        /// code and HasSeparateWatchView compare the two references to avoid resetting a shared
        /// view twice.
        /// </summary>
        [SerializeField] private UIPointPlayerPoker mUIGame4PlayerPokerWatch = null;

        /// <summary>
        /// Parent of the player display. It is shown while a member is bound and hidden when the
        /// seat is empty.
        /// </summary>
        [SerializeField] private GameObject mPokerRootObj = null;

        /// <summary>
        /// Invite prompt. It is shown for an empty seat in Game mode and for an unset seat in
        /// history views.
        /// </summary>
        [SerializeField] private GameObject mInviteRootObj = null;

        /// <summary>
        /// Sit-down prompt. It is shown for an empty seat in Watch mode, through ShowSitDown.
        /// </summary>
        [SerializeField] private GameObject mSitdownRootObj = null;

        [SerializeField] private Button mInviteButton = null;

        [SerializeField] private Button mSitdownButton = null;

        /// <summary>
        /// Chat bubble. ShowTalk and bnxo call it without a null check, so it must be assigned
        /// before chat arrives; SetChatShowOpen tolerates null.
        /// </summary>
        [SerializeField] private UIPointTalk mTalk = null;

        [SerializeField] private UIPointPlayerChip mPlayerStartUpChip = null;

        /// <summary>
        /// Decides which view receives forwarded calls. Only Game and Watch are handled: any other
        /// value makes the forwarders do nothing and the getters return null or zero.
        /// </summary>
        [SerializeField] private PlayerMode mMode = PlayerMode.enPlayerMode_Game;

        /// <summary>
        /// Room ID stored at binding and passed to the take-coin page when the player sits down.
        /// </summary>
        private string mRoomID;

        /// <summary>
        /// Chair bound by SetPlayerInfo; -1 means no chair has been bound. EmptySeat leaves it
        /// unchanged, and only ResetChairID or ClearChairID restore -1.
        /// </summary>
        private int mChairID = -1;

        /// <summary>
        /// Player ID copied from the bound RoomMember; ResetPlayerData sets it back to empty.
        /// </summary>
        private string mID = string.Empty;

        /// <summary>
        /// Player name copied from the bound RoomMember; ResetPlayerData sets it back to empty.
        /// </summary>
        private string mName = string.Empty;

        /// <summary>
        /// Running total of this seat's bets in the current turn. AddTurnBet and bnxc add to it,
        /// SetTurnChip overwrites it, and ClearTurnChip, ogs and ResetPlayerData zero it.
        /// </summary>
        private long mTurnAllChip = 0L;

        /// <summary>
        /// Last bet type, stored as the PointPokerType cast to int by AddTurnBet, or as a raw int
        /// by SetBetState; it is 0 after ResetBetState.
        /// </summary>
        private int mBetState = 0;

        /// <summary>
        /// Whether the seat takes part in the current hand. It is passed to InitLayout and
        /// UpdateChips and read by IsActivePlaying, and ResetPlayerData clears it, so SetMode and
        /// EmptySeat both drop it.
        /// </summary>
        [SerializeField] private bool mIsPlaying = false;

        /// <summary>
        /// Fold flag kept in this component rather than in the views. Binding a member in Game mode
        /// clears it; MarkFolded and ShowFolded set it.
        /// </summary>
        [SerializeField] private bool isPlayerFold = false;

        /// <summary>
        /// Seat count resolved by the last SetSeatPosition call; -1 until that method has run.
        /// </summary>
        private int mCurRoomCount = -1;
        /// <summary>
        /// Anchor index from the last SetSeatPosition call; -1 means the seat sits on its own
        /// anchor transform.
        /// </summary>
        private int mCurPosition = -1;

        /// <summary>
        /// Own anchor used in a five-seat room when no index is given. If it is null,
        /// SetSeatPosition hides the whole seat in a five-seat room.
        /// </summary>
        [SerializeField] private Transform playerFivePosition = null;

        /// <summary>
        /// Own anchor used in a seven-seat room when no index is given. If it is null,
        /// SetSeatPosition hides the whole seat in a seven-seat room.
        /// </summary>
        [SerializeField] private Transform playerSevenPosition = null;

        private float PLAYER_MOVE_TIME = 0.5f;

        /// <summary>
        /// Coroutine handle that ClearSeatViews and bnwe stop when it is set.
        /// </summary>
        private Coroutine mPlayerMoveCor = null;

        #endregion





        #region FrameWork

        /// <summary>
        /// Listeners are added here and removed in OnDisable, which keeps one registration per
        /// enable cycle. The two methods must stay paired, or a button click runs its handler more
        /// than once.
        /// </summary>
        private void OnEnable()
        {
            if (mInviteButton != null) mInviteButton.onClick.AddListener(OnClickInviteButton);

            if (mSitdownButton != null) mSitdownButton.onClick.AddListener(OnClickSitdownButton);
        }

        /// <summary>
        /// Removes the same method groups that OnEnable added, so renaming a handler means changing
        /// both places.
        /// </summary>
        private void OnDisable()
        {
            if (mInviteButton != null) mInviteButton.onClick.RemoveListener(OnClickInviteButton);

            if (mSitdownButton != null) mSitdownButton.onClick.RemoveListener(OnClickSitdownButton);
        }

        /// <summary>
        /// Drops the serialized references on destroy. After this, every null-checked forwarder
        /// sees missing views and does nothing.
        /// </summary>
        private void OnDestroy()
        {
            mUIGame4PlayerPokerGame = null;
            mUIGame4PlayerPokerWatch = null;
            mPokerRootObj = null;
            mInviteRootObj = null;
            mSitdownRootObj = null;
            mInviteButton = null;
            mSitdownButton = null;
            mPlayerMoveCor = null;
        }

        private void Start() { }

        #endregion


        #region Publish Mehtod

        /// <summary>
        /// Reads the fold flag. SetFolded, MarkFolded and ShowFolded set it, and binding a member
        /// in Game mode clears it.
        /// </summary>
        public bool IsFolded()
        {
            return isPlayerFold;
        }

        /// <summary>
        /// Returns the same fold flag as IsFolded.
        /// </summary>
        public bool bnvl()
        {
            return isPlayerFold;
        }

        /// <summary>
        /// Sets only the flag. The view's folded display is changed by ShowFolded, which also calls
        /// SetPlayerState.
        /// </summary>
        public void SetFolded(bool isFold)
        {
            isPlayerFold = isFold;
        }

        /// <summary>
        /// Writes the same fold flag as SetFolded.
        /// </summary>
        public void bnvm(bool isFold)
        {
            isPlayerFold = isFold;
        }

        /// <summary>
        /// Chair index from the last binding, or -1 when no chair has been bound or after
        /// ResetChairID.
        /// </summary>
        public int GetChairID()
        {
            return mChairID;
        }

        /// <summary>
        /// Returns the same chair index as GetChairID.
        /// </summary>
        public int bnvo()
        {
            return mChairID;
        }

        /// <summary>
        /// Sets the chip figure on the view for the current mode. Unlike UpdateChips, it passes
        /// neither the playing flag nor an animation choice.
        /// </summary>
        public void SetChips(long chip)
        {
            if (mMode == PlayerMode.enPlayerMode_Game)
            {
                if (mUIGame4PlayerPokerGame != null)
                {
                    mUIGame4PlayerPokerGame.SetChips(chip);
                }
            }
            else if (mMode == PlayerMode.enPlayerMode_Watch)
            {
                if (mUIGame4PlayerPokerWatch != null)
                {
                    mUIGame4PlayerPokerWatch.SetChips(chip);
                }
            }
        }

        /// <summary>
        /// Same mode-routed chip set as SetChips.
        /// </summary>
        public void bnwg(long chip)
        {
            if (mMode == PlayerMode.enPlayerMode_Game)
            {
                if (mUIGame4PlayerPokerGame != null)
                {
                    mUIGame4PlayerPokerGame.SetChips(chip);
                }
            }
            else if (mMode == PlayerMode.enPlayerMode_Watch)
            {
                if (mUIGame4PlayerPokerWatch != null)
                {
                    mUIGame4PlayerPokerWatch.SetChips(chip);
                }
            }
        }

        /// <summary>
        /// Stops the countdown on the view for the current mode only; a countdown on the other view
        /// is left running.
        /// </summary>
        public void StopTimeCountdown()
        {
            if (mMode == PlayerMode.enPlayerMode_Game)
            {
                if (mUIGame4PlayerPokerGame != null)
                {
                    mUIGame4PlayerPokerGame.StopTimeCutdown();
                }
            }
            else if (mMode == PlayerMode.enPlayerMode_Watch)
            {
                if (mUIGame4PlayerPokerWatch != null)
                {
                    mUIGame4PlayerPokerWatch.StopTimeCutdown();
                }
            }
        }

        /// <summary>
        /// 设置玩家出现的位置
        /// </summary>
        public void SetSeatPosition(int curPosition = -1, int curRoomCount = -1)
        {
            // Passing -1 asks the root for the room's seat count. For example, SetSeatPosition()
            // in a seven-seat room resolves mCurRoomCount to 7.
            mCurRoomCount = (curRoomCount == -1 ? RootForPointGame.GetInstance().GetRoomSeatCount() : curRoomCount);
            mCurPosition = curPosition;

            // Only five and seven seats are laid out. Any other count logs an error and leaves the
            // position as it was.
            switch (mCurRoomCount)
            {
                case 5:
                    // A seat with no anchor for this layout is hidden instead of placed. The break
                    // leaves only the switch, so the relayout below still runs.
                    if (playerFivePosition == null)
                    {
                        this.gameObject.SetActive(false);
                        break;
                    }
                    // With no index, the seat sits on its own anchor. Otherwise it moves to the
                    // root's anchor for that index; for example, SetSeatPosition(2, 5) uses
                    // GetFiveSeatAnchor(2).
                    this.transform.position = (curPosition == -1 ?
                        playerFivePosition.position :
                        RootForPointGame.GetInstance().GetFiveSeatAnchor(curPosition).transform.position
                    );
                    break;
                case 7:
                    // The seven-seat case follows the same rules, using the seven-seat anchors.
                    if (playerSevenPosition == null)
                    {
                        this.gameObject.SetActive(false);
                        break;
                    }
                    this.transform.position = (curPosition == -1 ?
                        playerSevenPosition.position :
                        RootForPointGame.GetInstance().GetSevenSeatAnchor(curPosition).transform.position
                    );
                    break;

                default:
                    Debug.LogError("error player postion count :" + mCurRoomCount);
                    break;
            }
            
            // Views are re-laid out only when the seat is on its own anchor; moving to an indexed
            // anchor keeps the current layout. InitLayout receives the resolved count and
            // mIsPlaying, so the playing flag must be set before this call.
            if (curPosition == -1)
            {
                if (mUIGame4PlayerPokerGame != null)
                {
                    mUIGame4PlayerPokerGame.InitLayout(mCurRoomCount, mIsPlaying);
                }

                if (mUIGame4PlayerPokerWatch != null)
                {
                    mUIGame4PlayerPokerWatch.InitLayout(mCurRoomCount, mIsPlaying);
                }
            }
        }

        /// <summary>
        /// 设置玩家出现的位置
        /// </summary>
        public void bnvw(int curPosition = -1, int curRoomCount = -1)
        {
            // Resolves the seat count the same way SetSeatPosition does, asking the root when -1
            // is passed.
            mCurRoomCount = (curRoomCount == -1 ? RootForPointGame.GetInstance().GetRoomSeatCount() : curRoomCount);
            mCurPosition = curPosition;

            // Handles five and seven seats only. A missing anchor hides the seat, and other counts
            // log an error without moving it.
            switch (mCurRoomCount)
            {
                case 5:
                    if (playerFivePosition == null)
                    {
                        this.gameObject.SetActive(false);
                        break;
                    }
                    this.transform.position = (curPosition == -1 ?
                        playerFivePosition.position :
                        RootForPointGame.GetInstance().GetFiveSeatAnchor(curPosition).transform.position
                    );
                    break;
                case 7:
                    if (playerSevenPosition == null)
                    {
                        this.gameObject.SetActive(false);
                        break;
                    }
                    this.transform.position = (curPosition == -1 ?
                        playerSevenPosition.position :
                        RootForPointGame.GetInstance().GetSevenSeatAnchor(curPosition).transform.position
                    );
                    break;
                default:
                    Debug.LogError("error player postion count :" + mCurRoomCount);
                    break;
            }
            
            // The views are re-laid out only when placed on the own anchor, matching SetSeatPosition.
            if (curPosition == -1)
            {
                if (mUIGame4PlayerPokerGame != null)
                {
                    mUIGame4PlayerPokerGame.InitLayout(mCurRoomCount, mIsPlaying);
                }

                if (mUIGame4PlayerPokerWatch != null)
                {
                    mUIGame4PlayerPokerWatch.InitLayout(mCurRoomCount, mIsPlaying);
                }
            }
        }

        public void ohm() { }

        public void ogg() { }

        /// <summary>
        /// Clears both views, stops any running seat-move coroutine, and then resets the chip
        /// displays through ClearChips.
        /// </summary>
        public void ClearSeatViews()
        {
            ogg();

            // The game view is reset first. The watch view is reset only when it is a different
            // object, so a shared view is not reset twice.
            if (mUIGame4PlayerPokerGame != null)
            {
                mUIGame4PlayerPokerGame.Reset();
            }

            if (mUIGame4PlayerPokerWatch != mUIGame4PlayerPokerGame && mUIGame4PlayerPokerWatch != null)
            {
                mUIGame4PlayerPokerWatch.Reset();
            }

            // The coroutine is stopped here, but the handle is not cleared.
            if (mPlayerMoveCor != null)
            {
                StopCoroutine(mPlayerMoveCor);
            }

            // ClearChips works on both views, whatever the mode.
            ClearChips();
        }

        /// <summary>
        /// Same clearing as ClearSeatViews: both views, the move coroutine, and the chip displays.
        /// </summary>
        public void bnwe()
        {
            ogg();

            if (mUIGame4PlayerPokerGame != null)
            {
                mUIGame4PlayerPokerGame.Reset();
            }

            // Uses the same shared-view check as ClearSeatViews before resetting the watch view.
            if (mUIGame4PlayerPokerWatch != mUIGame4PlayerPokerGame && mUIGame4PlayerPokerWatch != null)
            {
                mUIGame4PlayerPokerWatch.Reset();
            }

            if (mPlayerMoveCor != null)
            {
                StopCoroutine(mPlayerMoveCor);
            }

            ClearChips();
        }

        /// <summary>
        /// Shows or hides the wait text on the view for the current mode only.
        /// </summary>
        public void bnwm(bool vnc)
        {
            if (mMode == PlayerMode.enPlayerMode_Game)
            {
                if (mUIGame4PlayerPokerGame != null)
                {
                    mUIGame4PlayerPokerGame.SetWaitTextEnable(vnc);
                }
            }
            else if (mMode == PlayerMode.enPlayerMode_Watch)
            {
                if (mUIGame4PlayerPokerWatch != null)
                {
                    mUIGame4PlayerPokerWatch.SetWaitTextEnable(vnc);
                }
            }
        }

        /// <summary>
        /// Same leave handling as EmptySeat: the playing flag is cleared, the prompt is chosen by mode,
        /// and the player data and both views are reset. The watch view ends up hidden.
        /// </summary>
        public void bnwa(long turnJetton)
        {
            this.mIsPlaying = false;
            
            if (mPokerRootObj != null)
            {
                mPokerRootObj.gameObject.SetActive(false);
            }

            if (this.mMode == PlayerMode.enPlayerMode_Game)
            {
                if (mInviteRootObj != null)
                {
                    mInviteRootObj.gameObject.SetActive(true);
                }

                if (mSitdownRootObj != null)
                {
                    mSitdownRootObj.gameObject.SetActive(false);
                }
            }
            else if (this.mMode == PlayerMode.enPlayerMode_Watch)
            {
                if (mInviteRootObj != null)
                {
                    mInviteRootObj.gameObject.SetActive(false);
                }

                if (mSitdownRootObj != null)
                {
                    this.ShowSitDown();
                }
            }

            // Chips are cleared before ResetPlayerData zeroes the turn total and the playing flag;
            // the chair and room stay set.
            ClearChips();
            ResetPlayerData();
            
			// The turn amount is only written to the log.
			Debug.LogError("iTurnJetton:" + turnJetton);

            if (mUIGame4PlayerPokerWatch != null)
            {
                mUIGame4PlayerPokerWatch.Reset();
            }

            // The game view's reset is skipped when it is the same object as the watch view, which
            // was just reset.
            if (mUIGame4PlayerPokerGame != mUIGame4PlayerPokerWatch)
            {
                mUIGame4PlayerPokerGame.Reset();
            }
					
            // The watch view is hidden last, after its reset, in both modes.
            if (mUIGame4PlayerPokerWatch != null)
            {
                mUIGame4PlayerPokerWatch.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Sends the pot comparison result to the view for the current mode; the other view keeps
        /// whatever it was showing.
        /// </summary>
        public void ShowResult(DominoProto.PotCmpRes result)
        {
            if (mMode == PlayerMode.enPlayerMode_Game)
            {
                if (mUIGame4PlayerPokerGame != null)
                {
                    mUIGame4PlayerPokerGame.ShowResult(result);
                }
            }
            else if (mMode == PlayerMode.enPlayerMode_Watch)
            {
                if (mUIGame4PlayerPokerWatch != null)
                {
                    mUIGame4PlayerPokerWatch.ShowResult(result);
                }
            }
        }

        /// <summary>Shows or hides the seat's chat bubble.</summary>
        public void SetChatShowOpen(bool open)
        {
            if (mTalk != null)
            {
                mTalk.gameObject.SetActive(open);
            }
        }

        /// <summary>
        /// Passes the text and emoji sprites straight to the chat bubble with no null check, so
        /// mTalk must be assigned.
        /// </summary>
        public void ShowTalk(bool isTalkRight, string content, Sprite[] emojis)
        {
            mTalk.ShowTalk(isTalkRight, content, emojis);
        }

        /// <summary>
        /// Sets the fold flag only when the view for the current mode exists. Unlike ShowFolded, it
        /// leaves the view's state display unchanged.
        /// </summary>
        public void MarkFolded()
        {
            if (this.mMode == PlayerMode.enPlayerMode_Game)
            {
                if (mUIGame4PlayerPokerGame != null)
                {
                    this.SetFolded(true);
                }
            }
            else if (this.mMode == PlayerMode.enPlayerMode_Watch)
            {
                if (mUIGame4PlayerPokerWatch != null)
                {
                    this.SetFolded(true);
                }
            }
        }

        /// <summary>
        /// Returns the GetZhuangTransform result from the view for the current mode. It returns
        /// null when that view is missing or the mode is neither Game nor Watch, so callers must
        /// check for null.
        /// </summary>
        public Transform GetZhuangTransform()
        {
            if (mMode == PlayerMode.enPlayerMode_Game)
            {
                if (mUIGame4PlayerPokerGame != null)
                {
                    return mUIGame4PlayerPokerGame.GetZhuangTransform();
                }
            }
            else if (mMode == PlayerMode.enPlayerMode_Watch)
            {
                if (this.mUIGame4PlayerPokerWatch != null)
                {
                    return this.mUIGame4PlayerPokerWatch.GetZhuangTransform();
                }
            }

            return null;
        }

        /// <summary>
        /// Same lookup as GetZhuangTransform, including the null result when the view is missing.
        /// </summary>
        public Transform ogp()
        {
            if (mMode == PlayerMode.enPlayerMode_Game)
            {
                if (mUIGame4PlayerPokerGame != null)
                {
                    return mUIGame4PlayerPokerGame.GetZhuangTransform();
                }
            }
            else if (mMode == PlayerMode.enPlayerMode_Watch)
            {
                if (this.mUIGame4PlayerPokerWatch != null)
                {
                    return this.mUIGame4PlayerPokerWatch.GetZhuangTransform();
                }
            }

            return null;
        }

        /// <summary>
        /// StopSendCardAnimation and CollectCards use this lookup. It returns null when the view is
        /// missing, and both callers check for that.
        /// </summary>
        public UIPointSendCardAnimation GetSendCardAnimation()
        {
            if (mMode == PlayerMode.enPlayerMode_Game)
            {
                if (mUIGame4PlayerPokerGame != null)
                {
                    return mUIGame4PlayerPokerGame.GetSendCardAnimation();
                }
            }
            else if (mMode == PlayerMode.enPlayerMode_Watch)
            {
                if (mUIGame4PlayerPokerWatch != null)
                {
                    return mUIGame4PlayerPokerWatch.GetSendCardAnimation();
                }
            }

            return null;
        }
        /// <summary>
        /// 查找当前的ui
        /// </summary>
        /// <param name="cardNum"></param>
        internal void StartSlapReveal(int cardNum)
        {
            // The view is chosen by which one is active, not by mMode, and the game view wins when
            // both are active. Only the game view can be told the seat is local; the watch view
            // always receives false.
            if (mUIGame4PlayerPokerGame != null && mUIGame4PlayerPokerGame.gameObject.activeSelf)
            {
                mUIGame4PlayerPokerGame.StartPaiZhuoZi(IsLocalPlayer(), cardNum);
            }
            else if (mUIGame4PlayerPokerWatch != null && mUIGame4PlayerPokerWatch.gameObject.activeSelf)
            {
                mUIGame4PlayerPokerWatch.StartPaiZhuoZi(false, cardNum);
            }
        }
        /// <summary>
        /// 玩家是否为自己
        /// </summary>
        public bool IsLocalPlayer() { return mMode == PlayerMode.enPlayerMode_Game && this.gameObject.name == "PlayerInfo_0 (0)"; }

        /// <summary>
        /// 玩家是否为自己
        /// </summary>
        public bool bnvn() { return this.mMode == PlayerMode.enPlayerMode_Game && this.gameObject.name == "PlayerInfo_0 (0)"; }

		/// <summary>
		/// Binds a room member to a chair. ClearSeatViews runs first so cards, animations and chip displays
		/// from the previous occupant are cleared before new data is drawn. A null member turns the
		/// seat empty: Game mode offers an invite and Watch mode offers a sit-down.
		/// </summary>
		public void SetPlayerInfo(RoomMember member, int chairID, string roomID)
        {
            // The chair and room are stored before clearing and stay set even when member is null,
            // so an empty seat still carries the chair ID that a sit-down click sends.
            mChairID = chairID;
            mRoomID = roomID;
            ClearSeatViews();

            if (member != null)
            {
                // These are copied only for a non-null member. With a null member, the earlier ID
                // and name remain, since neither ClearSeatViews nor the empty branch clears them.
                mID = member.id;
                mName = member.name;

                if (mPokerRootObj != null)
                {
                    mPokerRootObj.gameObject.SetActive(true);
                }

                if (mInviteRootObj != null)
                {
                    mInviteRootObj.gameObject.SetActive(false);
                }

                if (mSitdownRootObj != null)
                {
                    mSitdownRootObj.gameObject.SetActive(false);
                }

                // Game mode shows the game view and clears the fold flag; Watch mode shows the
                // watch view and leaves the flag as it was. If both fields hold one object, the
                // later SetActive(true) wins, so a shared view ends up active in either mode.
                if (mMode == PlayerMode.enPlayerMode_Game)
                {
                    if (mUIGame4PlayerPokerWatch != null)
                    {
                        mUIGame4PlayerPokerWatch.gameObject.SetActive(false);
                    }

                    if (mUIGame4PlayerPokerGame != null)
                    {
                        mUIGame4PlayerPokerGame.gameObject.SetActive(true);
                        mUIGame4PlayerPokerGame.SetBaseInfo(member);
                        this.SetFolded(false);
                    }
                }
                else if (mMode == PlayerMode.enPlayerMode_Watch)
                {
                    if (mUIGame4PlayerPokerGame != null)
                    {
                        mUIGame4PlayerPokerGame.gameObject.SetActive(false);
                    }

                    if (mUIGame4PlayerPokerWatch != null)
                    {
                        mUIGame4PlayerPokerWatch.gameObject.SetActive(true);
                        mUIGame4PlayerPokerWatch.SetBaseInfo(member);
                    }
                }
            }
            else
            {
                // For an empty seat, the player root and both views are hidden before the prompt
                // for the current mode appears.
                if (mPokerRootObj != null)
                {
                    mPokerRootObj.gameObject.SetActive(false);
                }

                if (mUIGame4PlayerPokerGame != null)
                {
                    mUIGame4PlayerPokerGame.gameObject.SetActive(false);
                }

                if (mUIGame4PlayerPokerWatch != null)
                {
                    mUIGame4PlayerPokerWatch.gameObject.SetActive(false);
                }

                if (mMode == PlayerMode.enPlayerMode_Game)
                {
                    if (mInviteRootObj != null)
                    {
                        mInviteRootObj.gameObject.SetActive(true);
                    }

                    if (mSitdownRootObj != null)
                    {
                        mSitdownRootObj.gameObject.SetActive(false);
                    }
                }
                else if (mMode == PlayerMode.enPlayerMode_Watch)
                {
                    if (mInviteRootObj != null)
                    {
                        mInviteRootObj.gameObject.SetActive(false);
                    }

                    if (mSitdownRootObj != null)
                    {
                        // Goes through ShowSitDown, which activates the sit-down root and sets up
                        // its button.
                        this.ShowSitDown();
                    }
                }
            }
        }

        /// <summary>
        /// Uses activeSelf, so a seat under an inactive parent still counts as active when its own
        /// flag is set and mIsPlaying is true.
        /// </summary>
        public bool IsActivePlaying()
        {
            bool result = false;
            if (this.gameObject.activeSelf && mIsPlaying)
            {
                result = true;
            }

            return result;
        }

        /// <summary>
        /// Uses the same test as IsActivePlaying.
        /// </summary>
        public bool bnwv()
        {
            bool result = false;
            if (this.gameObject.activeSelf && mIsPlaying)
            {
                result = true;
            }

            return result;
        }

        /// <summary>
        /// Passes the compared player and the card array to the view for the current mode.
        /// </summary>
        public void ShowCompareResult(DominoProto.CmpPlayer player, int[] cards)
        {
            if (mMode == PlayerMode.enPlayerMode_Game)
            {
                if (mUIGame4PlayerPokerGame != null)
                {
                    mUIGame4PlayerPokerGame.SetCompareResult(player, cards);
                }
            }
            else if (mMode == PlayerMode.enPlayerMode_Watch)
            {
                if (mUIGame4PlayerPokerWatch != null)
                {
                    mUIGame4PlayerPokerWatch.SetCompareResult(player, cards);
                }
            }
        }

        /// <summary>
        /// Overwrites the turn total instead of adding to it, and logs the value through the error
        /// log.
        /// </summary>
        public void SetTurnChip(long chip)
        {
            Debug.LogError("SetTurnChip：" + chip);
            mTurnAllChip = chip;
        }

        /// <summary>
        /// Overwrites the turn total the same way SetTurnChip does.
        /// </summary>
        public void bnwq(long chip)
        {
            Debug.LogError("SetTurnChip：" + chip);
            mTurnAllChip = chip;
        }

        /// <summary>
        /// Refreshes both views regardless of mode, so a hidden view is refreshed as well.
        /// </summary>
        public void RefreshCards()
        {
            if (mUIGame4PlayerPokerGame != null)
            {
                mUIGame4PlayerPokerGame.RefreshCards();
            }

            if (mUIGame4PlayerPokerWatch != null)
            {
                mUIGame4PlayerPokerWatch.RefreshCards();
            }
        }

        public void ohh(PointPokerType chipType, bool isPlaying = false)
        {
        }

        /// <summary>
        /// Stops every animation on the send-card component of the current mode's view, when the
        /// lookup finds one.
        /// </summary>
        public void StopSendCardAnimation()
        {
            UIPointSendCardAnimation sendCardAnimation = this.GetSendCardAnimation();
            if (sendCardAnimation != null)
            {
                sendCardAnimation.StopAll();
            }
        }
        
        /// <summary>
        /// The name is empty before any member is bound and after ResetPlayerData.
        /// </summary>
        public string GetPlayerName() { return mName; }

        /// <summary>
        /// Acts only for the local seat with an active game view; watch views and other seats are
        /// skipped.
        /// </summary>
        public void StopCheckCard()
        {
            if (mUIGame4PlayerPokerGame != null && mUIGame4PlayerPokerGame.gameObject.activeSelf && IsLocalPlayer())
            {
                mUIGame4PlayerPokerGame.StopCheckCard();
            }
        }

        public void ogb()
        {
        }

        public void bnvx()
        {
        }

        /// <summary>
        /// True when the two view references differ, including when only one is assigned. False
        /// when both are null or both point to the same object.
        /// </summary>
        public bool HasSeparateWatchView()
        {
            if (mUIGame4PlayerPokerWatch != mUIGame4PlayerPokerGame) { return true; }
            return false;
        }

        /// <summary>
        /// Uses the same reference comparison as HasSeparateWatchView.
        /// </summary>
        public bool bnxs()
        {
            if (mUIGame4PlayerPokerWatch != mUIGame4PlayerPokerGame) { return true; }
            return false;
        }

        /// <summary>
        /// Activates the sit-down root. mSitdownButton is then used without a null check, so it
        /// must be assigned whenever the root is.
        /// </summary>
        public void ShowSitDown()
        {
            if (mSitdownRootObj != null)
            {
                mSitdownRootObj.gameObject.SetActive(true);

                // The threshold is twice the value from the root's GetRoomSmallBlind. With GetRoomSmallBlind = 50, coins under
                // 100 take the first branch.
                if (MonoSingleton<LoginManager>.GetInstance().GetAccountBaseInfo().coin < RootForPointGame.GetInstance().GetRoomSmallBlind() * 2)
                {
                    mSitdownButton.enabled = true;
                }
                else
                {
                    mSitdownButton.enabled = true;
                }
            }
        }

        /// <summary>
        /// Same activation as ShowSitDown; the button must be assigned along with the root.
        /// </summary>
        public void bnwb()
        {
            if (mSitdownRootObj != null)
            {
                mSitdownRootObj.gameObject.SetActive(true);

                // The threshold is twice the root's GetRoomSmallBlind value. For example, GetRoomSmallBlind = 50 gives 100.
                if (MonoSingleton<LoginManager>.GetInstance().GetAccountBaseInfo().coin < RootForPointGame.GetInstance().GetRoomSmallBlind() * 2)
                {
                    mSitdownButton.enabled = true;
                }
                else
                {
                    mSitdownButton.enabled = true;
                }
            }
        }

        /// <summary>
        /// Clears chips on both views regardless of mode. ClearSeatViews and EmptySeat both call
        /// it.
        /// </summary>
        public void ClearChips()
        {
            if (mUIGame4PlayerPokerGame != null)
            {
                mUIGame4PlayerPokerGame.ClearChip();
            }

            if (mUIGame4PlayerPokerWatch != null)
            {
                mUIGame4PlayerPokerWatch.ClearChip();
            }
        }

        /// <summary>
        /// Replay display: the game view is shown and used whatever mMode is, and the watch view is
        /// hidden. memberInfo and the game view must be non-null, since bIsSet and SetHistoryInfo
        /// are reached without checks.
        /// </summary>
        public void ShowHistoryInfo(DominoProto.hisMemberInfo memberInfo, bool isSelf, bool isAnimate = true)
        {
            if (mUIGame4PlayerPokerWatch != null)
            {
                mUIGame4PlayerPokerWatch.gameObject.SetActive(false);
            }

            if (mUIGame4PlayerPokerGame != null)
            {
                mUIGame4PlayerPokerGame.gameObject.SetActive(true);
            }

            // bIsSet chooses between drawing the recorded player and showing the invite prompt;
            // the sit-down prompt is hidden in both cases.
            if (memberInfo.bIsSet)
            {
                if (mPokerRootObj != null)
                {
                    mPokerRootObj.gameObject.SetActive(true);
                }

                if (mInviteRootObj != null)
                {
                    mInviteRootObj.gameObject.SetActive(false);
                }

                if (mSitdownRootObj != null)
                {
                    mSitdownRootObj.gameObject.SetActive(false);
                }

                mUIGame4PlayerPokerGame.SetHistoryInfo(memberInfo, isSelf, isAnimate);
            }
            else
            {
                if (mPokerRootObj != null)
                {
                    mPokerRootObj.gameObject.SetActive(false);
                }

                if (mInviteRootObj != null)
                {
                    mInviteRootObj.gameObject.SetActive(true);
                }

                if (mSitdownRootObj != null)
                {
                    mSitdownRootObj.gameObject.SetActive(false);
                }

                // For an unset seat, only HideZhuang is called on the game view; its cards and
                // chips are not cleared here.
                mUIGame4PlayerPokerGame.HideZhuang();
            }
        }

        /// <summary>
        /// Same as ShowHistoryInfo: the game view is always used regardless of mode, and bIsSet chooses between
        /// the player and the invite prompt. The game view must be assigned.
        /// </summary>
        public void bnvt(DominoProto.hisMemberInfo memberInfo, bool isSelf, bool isAnimate = true)
        {
            if (mUIGame4PlayerPokerWatch != null)
            {
                mUIGame4PlayerPokerWatch.gameObject.SetActive(false);
            }

            if (mUIGame4PlayerPokerGame != null)
            {
                mUIGame4PlayerPokerGame.gameObject.SetActive(true);
            }

            if (memberInfo.bIsSet)
            {
                if (mPokerRootObj != null)
                {
                    mPokerRootObj.gameObject.SetActive(true);
                }

                if (mInviteRootObj != null)
                {
                    mInviteRootObj.gameObject.SetActive(false);
                }

                if (mSitdownRootObj != null)
                {
                    mSitdownRootObj.gameObject.SetActive(false);
                }

                mUIGame4PlayerPokerGame.SetHistoryInfo(memberInfo, isSelf, isAnimate);
            }
            else
            {
                if (mPokerRootObj != null)
                {
                    mPokerRootObj.gameObject.SetActive(false);
                }

                if (mInviteRootObj != null)
                {
                    mInviteRootObj.gameObject.SetActive(true);
                }

                if (mSitdownRootObj != null)
                {
                    mSitdownRootObj.gameObject.SetActive(false);
                }

                mUIGame4PlayerPokerGame.HideZhuang();
            }
        }
        #endregion


        #region Private Method

        /// <summary>
        /// Adds the same listeners as OnEnable. Calling it while the component is enabled registers
        /// each handler a second time.
        /// </summary>
        private void AddButtonListeners()
        {
            if (mInviteButton != null) mInviteButton.onClick.AddListener(OnClickInviteButton);

            if (mSitdownButton != null) mSitdownButton.onClick.AddListener(OnClickSitdownButton);
        }

        /// <summary>
        /// Removes the listeners added by OnEnable or AddButtonListeners.
        /// </summary>
        private void RemoveButtonListeners()
        {
            if (mInviteButton != null) mInviteButton.onClick.RemoveListener(OnClickInviteButton);

            if (mSitdownButton != null) mSitdownButton.onClick.RemoveListener(OnClickSitdownButton);
        }

        /// <summary>
        /// Clears the same references as OnDestroy, which leaves every null-checked forwarder
        /// inactive.
        /// </summary>
        private void ReleaseReferences()
        {
            mUIGame4PlayerPokerGame = null;
            mUIGame4PlayerPokerWatch = null;
            mPokerRootObj = null;
            mInviteRootObj = null;
            mSitdownRootObj = null;
            mInviteButton = null;
            mSitdownButton = null;
            mPlayerMoveCor = null;
        }

        private void Initialize() { }

        private IEnumerator BeginPlayerMoveTime()
        {
            yield return new WaitForSeconds(1);
        }

        private IEnumerator WaitPlayerMoveTime()
        {
            yield return new WaitForSeconds(1);
        }

        /// <summary>
        /// Clears the identity, the turn total and the playing flag. It leaves the chair, room, bet
        /// state and fold flag unchanged.
        /// </summary>
        private void ResetPlayerData()
        {
            mID = string.Empty;
            mName = string.Empty;
            mTurnAllChip = 0L;
            mIsPlaying = false;
        }

        /// <summary>
        /// Clears the same four fields as ResetPlayerData.
        /// </summary>
        private void ClearPlayerData()
        {
            mID = string.Empty;
            mName = string.Empty;
            mTurnAllChip = 0L;
            mIsPlaying = false;
        }

        /// <summary>
        /// Restores the unbound chair value of -1.
        /// </summary>
        private void ResetChairID()
        {
            mChairID = -1;
        }

        /// <summary>
        /// Restores -1, the same as ResetChairID.
        /// </summary>
        private void ClearChairID()
        {
            mChairID = -1;
        }

        #endregion





        /// <summary>
        /// Kills tweens by the string IDs Move0 to Move6. DOTween IDs are global, so this stops
        /// tweens with these IDs on every seat, not only this one, and tweens with other IDs keep
        /// running.
        /// </summary>
        public void KillMoveTweens()
        {
            DOTween.Kill("Move1");

            DOTween.Kill("Move2");

            DOTween.Kill("Move3");

            DOTween.Kill("Move4");

            DOTween.Kill("Move5");

            DOTween.Kill("Move6");

            DOTween.Kill("Move0");
        }

        /// <summary>
        /// Kills the same seven tween IDs as KillMoveTweens.
        /// </summary>
        public void bnvz()
        {
            DOTween.Kill("Move1");

            DOTween.Kill("Move2");

            DOTween.Kill("Move3");

            DOTween.Kill("Move4");

            DOTween.Kill("Move5");

            DOTween.Kill("Move6");

            DOTween.Kill("Move0");
        }

        /// <summary>
        /// Same binding as SetPlayerInfo: state from the previous occupant is cleared first, a null member
        /// makes the seat empty, and mode picks between the invite and sit-down prompts.
        /// </summary>
        public void bnwi(RoomMember vmy, int vmz, string vna)
        {
            // Stores the chair and room before clearing, as SetPlayerInfo does, so they stay set
            // for an empty seat.
            mChairID = vmz;
            mRoomID = vna;
            ClearSeatViews();

            if (vmy != null)
            {
                mID = vmy.id;
                mName = vmy.name;

                if (mPokerRootObj != null)
                {
                    mPokerRootObj.gameObject.SetActive(true);
                }

                if (mInviteRootObj != null)
                {
                    mInviteRootObj.gameObject.SetActive(false);
                }

                if (mSitdownRootObj != null)
                {
                    mSitdownRootObj.gameObject.SetActive(false);
                }

                // The mode chooses the visible view, and only Game mode clears the fold flag.
                if (mMode == PlayerMode.enPlayerMode_Game)
                {
                    if (mUIGame4PlayerPokerWatch != null)
                    {
                        mUIGame4PlayerPokerWatch.gameObject.SetActive(false);
                    }

                    if (mUIGame4PlayerPokerGame != null)
                    {
                        mUIGame4PlayerPokerGame.gameObject.SetActive(true);
                        mUIGame4PlayerPokerGame.SetBaseInfo(vmy);
                        this.SetFolded(false);
                    }
                }
                else if (mMode == PlayerMode.enPlayerMode_Watch)
                {
                    if (mUIGame4PlayerPokerGame != null)
                    {
                        mUIGame4PlayerPokerGame.gameObject.SetActive(false);
                    }

                    if (mUIGame4PlayerPokerWatch != null)
                    {
                        mUIGame4PlayerPokerWatch.gameObject.SetActive(true);
                        mUIGame4PlayerPokerWatch.SetBaseInfo(vmy);
                    }
                }
            }
            else
            {
                if (mPokerRootObj != null)
                {
                    mPokerRootObj.gameObject.SetActive(false);
                }

                if (mUIGame4PlayerPokerGame != null)
                {
                    mUIGame4PlayerPokerGame.gameObject.SetActive(false);
                }

                if (mUIGame4PlayerPokerWatch != null)
                {
                    mUIGame4PlayerPokerWatch.gameObject.SetActive(false);
                }

                if (mMode == PlayerMode.enPlayerMode_Game)
                {
                    if (mInviteRootObj != null)
                    {
                        mInviteRootObj.gameObject.SetActive(true);
                    }

                    if (mSitdownRootObj != null)
                    {
                        mSitdownRootObj.gameObject.SetActive(false);
                    }
                }
                else if (mMode == PlayerMode.enPlayerMode_Watch)
                {
                    if (mInviteRootObj != null)
                    {
                        mInviteRootObj.gameObject.SetActive(false);
                    }

                    if (mSitdownRootObj != null)
                    {
                        this.ShowSitDown();
                    }
                }
            }
        }

        /// <summary>
        /// Turns the seat empty after a player leaves. The playing flag drops first, the player
        /// root is hidden, and the prompt for the current mode appears: invite in Game mode,
        /// sit-down in Watch mode.
        /// </summary>
        public void EmptySeat(long turnJetton)
        {
            this.mIsPlaying = false;
            
            if (mPokerRootObj != null)
            {
                mPokerRootObj.gameObject.SetActive(false);
            }

            if (this.mMode == PlayerMode.enPlayerMode_Game)
            {
                if (mInviteRootObj != null)
                {
                    mInviteRootObj.gameObject.SetActive(true);
                }

                if (mSitdownRootObj != null)
                {
                    mSitdownRootObj.gameObject.SetActive(false);
                }
            }
            else if (this.mMode == PlayerMode.enPlayerMode_Watch)
            {
                if (mInviteRootObj != null)
                {
                    mInviteRootObj.gameObject.SetActive(false);
                }

                if (mSitdownRootObj != null)
                {
                    this.ShowSitDown();
                }
            }

            // Chip displays are cleared before ResetPlayerData clears the ID, name, turn total and
            // playing flag; the chair and room stay set.
            ClearChips();
            ResetPlayerData();
            
			// turnJetton is only written to the log and changes no state.
			Debug.LogError("iTurnJetton:" + turnJetton);

            // The watch view is reset first; the game view is reset only when it is a different
            // object.
            if (mUIGame4PlayerPokerWatch != null)
            {
                mUIGame4PlayerPokerWatch.Reset();
            }

            if (mUIGame4PlayerPokerGame != mUIGame4PlayerPokerWatch)
            {
                mUIGame4PlayerPokerGame.Reset();
            }
					
            // Hiding the watch view is the last step in both modes; the game view's active state
            // is left as it was.
            if (mUIGame4PlayerPokerWatch != null)
            {
                mUIGame4PlayerPokerWatch.gameObject.SetActive(false);
            }
        }

        public void ohr(long first, long second, long third)
        {
        }

        /// <summary>
        /// Same as SetMode: the player data is reset, the mode stored, and then the seat activated
        /// or deactivated.
        /// </summary>
        public void bnwf(PlayerMode vmu, bool vmv)
        {
            ResetPlayerData();
            mMode = vmu;
            this.gameObject.SetActive(vmv);
        }

        /// <summary>
        /// Clears the playing flag, the turn total and the identity before the mode changes. The
        /// visible view is not swapped here; a later SetPlayerInfo shows the view that matches the
        /// new mode.
        /// </summary>
        public void SetMode(PlayerMode mode, bool isActive)
        {
            ResetPlayerData();
            mMode = mode;
            this.gameObject.SetActive(isActive);
        }

        /// <summary>
        /// Calls StartFanpai on the view for the current mode only.
        /// </summary>
        public void StartFlipCards()
        {
            if (mMode == PlayerMode.enPlayerMode_Game)
            {
                if (mUIGame4PlayerPokerGame != null)
                {
                    mUIGame4PlayerPokerGame.StartFanpai();
                }
            }
            else if (mMode == PlayerMode.enPlayerMode_Watch)
            {
                if (mUIGame4PlayerPokerWatch != null)
                {
                    mUIGame4PlayerPokerWatch.StartFanpai();
                }
            }
        }

        /// <summary>
        /// Calls ohh with isPlaying set to true only when the turn total is nonzero, so a seat with
        /// no bet this turn is skipped.
        /// </summary>
        public void ohk(PointPokerType chipType)
        {
            if (mTurnAllChip != 0)
            {
                this.ohh(chipType, isPlaying: true);
            }
        }

        /// <summary>
        /// Same StartFanpai routing as StartFlipCards.
        /// </summary>
        public void ohl()
        {
            if (mMode == PlayerMode.enPlayerMode_Game)
            {
                if (mUIGame4PlayerPokerGame != null)
                {
                    mUIGame4PlayerPokerGame.StartFanpai();
                }
            }
            else if (mMode == PlayerMode.enPlayerMode_Watch)
            {
                if (mUIGame4PlayerPokerWatch != null)
                {
                    mUIGame4PlayerPokerWatch.StartFanpai();
                }
            }
        }

        /// <summary>
        /// Same chip lookup as GetChips, with 0 when the view is missing.
        /// </summary>
        public long bnxa()
        {
            if (mMode == PlayerMode.enPlayerMode_Game)
            {
                if (mUIGame4PlayerPokerGame != null)
                {
                    return mUIGame4PlayerPokerGame.GetChips();
                }
            }
            else if (mMode == PlayerMode.enPlayerMode_Watch)
            {
                if (this.mUIGame4PlayerPokerWatch != null)
                {
                    return this.mUIGame4PlayerPokerWatch.GetChips();
                }
            }

            return 0L;
        }

        /// <summary>
        /// Reads the chips from the view for the current mode. It returns 0 when that view is
        /// missing, which a caller cannot tell apart from a real zero.
        /// </summary>
        public long GetChips()
        {
            if (mMode == PlayerMode.enPlayerMode_Game)
            {
                if (mUIGame4PlayerPokerGame != null)
                {
                    return this.mUIGame4PlayerPokerGame.GetChips();
                }
            }
            else if (mMode == PlayerMode.enPlayerMode_Watch)
            {
                if (this.mUIGame4PlayerPokerWatch != null)
                {
                    return this.mUIGame4PlayerPokerWatch.GetChips();
                }
            }

            return 0L;
        }

        /// <summary>
        /// Zeroes the turn total. AddTurnBet keeps adding to it until this method or
        /// ResetPlayerData runs.
        /// </summary>
        public void ClearTurnChip()
        {
            mTurnAllChip = 0L;
        }

        /// <summary>
        /// Sets the bet state back to 0, its value before any bet this turn.
        /// </summary>
        public void ResetBetState()
        {
            this.mBetState = 0;
        }

        /// <summary>
        /// Returns the same playing flag as IsPlaying.
        /// </summary>
        public bool bnwn()
        {
            return mIsPlaying;
        }

        /// <summary>
        /// Returns the raw flag; IsActivePlaying also checks the seat's own active state.
        /// </summary>
        public bool IsPlaying()
        {
            return mIsPlaying;
        }

        /// <summary>
        /// Stores the raw int. AddTurnBet stores the PointPokerType cast to int instead.
        /// </summary>
        public void SetBetState(int vne)
        {
            mBetState = vne;
        }

        /// <summary>
        /// Set this before calling UpdateChips or SetSeatPosition, since both read the flag at call
        /// time.
        /// </summary>
        public void SetPlaying(bool isPlaying)
        {
            mIsPlaying = isPlaying;
        }

        /// <summary>
        /// Returns the value last written by SetBetState, ogv, AddTurnBet or bnxc.
        /// </summary>
        public int GetBetState()
        {
            return mBetState;
        }

        /// <summary>
        /// Total of the bets added this turn, not the player's chip stack.
        /// </summary>
        public long GetTurnChip()
        {
            return mTurnAllChip;
        }

        public void bnwc()
        {
        }

        public void bnxi()
        {
        }

        /// <summary>
        /// Showing the marker targets only the view for the current mode and returns that view's
        /// tween. Hiding it clears both views and returns null. Null is also returned when the
        /// mode's view is missing, so callers must check before using the tween.
        /// </summary>
        public DG.Tweening.Tween SetZhuang(bool isShow, Transform target, bool isAnimate = false)
        {
            if (isShow)
            {
                if (mMode == PlayerMode.enPlayerMode_Game)
                {
                    if (mUIGame4PlayerPokerGame != null)
                    {
                        return mUIGame4PlayerPokerGame.SetZhuang(true, target, isAnimate);
                    }
                }
                else if (mMode == PlayerMode.enPlayerMode_Watch)
                {
                    if (mUIGame4PlayerPokerWatch != null)
                    {
                        return mUIGame4PlayerPokerWatch.SetZhuang(true, target, isAnimate);
                    }
                }
            }
            else
            {
                if (mUIGame4PlayerPokerGame != null)
                {
                    mUIGame4PlayerPokerGame.SetZhuang(false, null);
                }

                if (mUIGame4PlayerPokerWatch != null)
                {
                    mUIGame4PlayerPokerWatch.SetZhuang(false, null);
                }
            }

            return null;
        }

        /// <summary>
        /// Same show and hide rules as SetZhuang, including the null return.
        /// </summary>
        public DG.Tweening.Tween oha(bool isShow, Transform target, bool isAnimate = false)
        {
            if (isShow)
            {
                if (mMode == PlayerMode.enPlayerMode_Game)
                {
                    if (mUIGame4PlayerPokerGame != null)
                    {
                        return mUIGame4PlayerPokerGame.SetZhuang(true, target, isAnimate);
                    }
                }
                else if (mMode == PlayerMode.enPlayerMode_Watch)
                {
                    if (mUIGame4PlayerPokerWatch != null)
                    {
                        return mUIGame4PlayerPokerWatch.SetZhuang(true, target, isAnimate);
                    }
                }
            }
            else
            {
                if (mUIGame4PlayerPokerGame != null)
                {
                    mUIGame4PlayerPokerGame.SetZhuang(false, null);
                }

                if (mUIGame4PlayerPokerWatch != null)
                {
                    mUIGame4PlayerPokerWatch.SetZhuang(false, null);
                }
            }

            return null;
        }

        /// <summary>
        /// Passes the amount, the current mIsPlaying and the animation flag to the view for the
        /// current mode, so the playing flag should be set first.
        /// </summary>
        public void UpdateChips(long chip, bool isAnimate = false)
        {
            if (mMode == PlayerMode.enPlayerMode_Game)
            {
                if (mUIGame4PlayerPokerGame != null)
                {
                    mUIGame4PlayerPokerGame.UpdateChips(chip, mIsPlaying, isAnimate);
                }
            }
            else if (mMode == PlayerMode.enPlayerMode_Watch)
            {
                if (mUIGame4PlayerPokerWatch != null)
                {
                    mUIGame4PlayerPokerWatch.UpdateChips(chip, mIsPlaying, isAnimate);
                }
            }
        }

        public bool bnwx()
        {
            return false;
        }

        public bool ohb()
        {
            return false;
        }

        /// <summary>
        /// Asks the current mode's send-card animation to collect the cards; nothing happens when
        /// the lookup returns null.
        /// </summary>
        public void CollectCards()
        {
            UIPointSendCardAnimation sendCardAnimation = this.GetSendCardAnimation();
            if (sendCardAnimation != null)
            {
                sendCardAnimation.CollectCards();
            }
        }

        /// <summary>
        /// Uses the same nonzero turn-total check as ohk before calling ohh.
        /// </summary>
        public void bnxg(PointPokerType chipType)
        {
            if (mTurnAllChip != 0)
            {
                this.ohh(chipType, isPlaying: true);
            }
        }

        /// <summary>
        /// Same result routing as ShowResult.
        /// </summary>
        public void bnxj(DominoProto.PotCmpRes vns)
        {
            if (mMode == PlayerMode.enPlayerMode_Game)
            {
                if (mUIGame4PlayerPokerGame != null)
                {
                    mUIGame4PlayerPokerGame.ShowResult(vns);
                }
            }
            else if (mMode == PlayerMode.enPlayerMode_Watch)
            {
                if (mUIGame4PlayerPokerWatch != null)
                {
                    mUIGame4PlayerPokerWatch.ShowResult(vns);
                }
            }
        }

        /// <summary>
        /// Same mode-routed countdown stop as StopTimeCountdown.
        /// </summary>
        public void bnxk()
        {
            if (mMode == PlayerMode.enPlayerMode_Game)
            {
                if (mUIGame4PlayerPokerGame != null)
                {
                    mUIGame4PlayerPokerGame.StopTimeCutdown();
                }
            }
            else if (mMode == PlayerMode.enPlayerMode_Watch)
            {
                if (mUIGame4PlayerPokerWatch != null)
                {
                    mUIGame4PlayerPokerWatch.StopTimeCutdown();
                }
            }
        }

        /// <summary>
        /// Same compare-result routing as ShowCompareResult.
        /// </summary>
        public void bnxl(DominoProto.CmpPlayer vnt, int[] vnu)
        {
            if (mMode == PlayerMode.enPlayerMode_Game)
            {
                if (mUIGame4PlayerPokerGame != null)
                {
                    mUIGame4PlayerPokerGame.SetCompareResult(vnt, vnu);
                }
            }
            else if (mMode == PlayerMode.enPlayerMode_Watch)
            {
                if (mUIGame4PlayerPokerWatch != null)
                {
                    mUIGame4PlayerPokerWatch.SetCompareResult(vnt, vnu);
                }
            }
        }

        /// <summary>
        /// Clears chips on both views, like ClearChips.
        /// </summary>
        public void bnxm()
        {
            if (mUIGame4PlayerPokerGame != null)
            {
                mUIGame4PlayerPokerGame.ClearChip();
            }

            if (mUIGame4PlayerPokerWatch != null)
            {
                mUIGame4PlayerPokerWatch.ClearChip();
            }
        }

        public void bnxn(long first, long second, long third)
        {
        }

        /// <summary>
        /// Same as ShowTalk; mTalk must be assigned.
        /// </summary>
        public void bnxo(bool vny, string vnz, UnityEngine.Sprite[] voa)
        {
            mTalk.ShowTalk(vny, vnz, voa);
        }

        /// <summary>
        /// Returns the same name as GetPlayerName.
        /// </summary>
        public string bnxq()
        {
            return mName;
        }

        /// <summary>
        /// Same local-seat and active-view checks as StopCheckCard.
        /// </summary>
        public void bnxt()
        {
            if (mUIGame4PlayerPokerGame != null && mUIGame4PlayerPokerGame.gameObject.activeSelf && IsLocalPlayer())
            {
                mUIGame4PlayerPokerGame.StopCheckCard();
            }
        }
        
        #region __UIPointPlayerNEW__

        /// <summary>
        /// Writes the same playing flag as SetPlaying.
        /// </summary>
        public void ogn(bool isPlaying)
        {
            mIsPlaying = isPlaying;
        }

        /// <summary>
        /// Same as MarkFolded: sets the flag only when the mode's view exists.
        /// </summary>
        public void ohf()
        {
            if (mMode == PlayerMode.enPlayerMode_Game)
            {
                if (mUIGame4PlayerPokerGame != null)
                {
                    this.SetFolded(true);
                }
            }
            else if (mMode == PlayerMode.enPlayerMode_Watch)
            {
                if (mUIGame4PlayerPokerWatch != null)
                {
                    this.SetFolded(true);
                }
            }
        }

        /// <summary>
        /// Refreshes both views, like RefreshCards.
        /// </summary>
        public void ogh()
        {
            if (mUIGame4PlayerPokerGame != null)
            {
                mUIGame4PlayerPokerGame.RefreshCards();
            }

            if (mUIGame4PlayerPokerWatch != null)
            {
                mUIGame4PlayerPokerWatch.RefreshCards();
            }
        }

        /// <summary>
        /// Same card collection as CollectCards.
        /// </summary>
        public void ohi()
        {
            UIPointSendCardAnimation sendCardAnimation = this.GetSendCardAnimation();
            if (sendCardAnimation != null)
            {
                sendCardAnimation.CollectCards();
            }
        }

        /// <summary>
        /// The ID is empty until a member is bound and after ResetPlayerData.
        /// </summary>
        public string GetPlayerID() { return mID; }

        /// <summary>
        /// The text is shown only in Game mode and only when the two view references differ; the
        /// game view is then used without a null check. The duration, -1 by default, is passed on
        /// unchanged.
        /// </summary>
        public void ShowCardTypeAndFee(string content, float duration = -1)
        {
            if (mUIGame4PlayerPokerGame != mUIGame4PlayerPokerWatch && 
                mMode == PlayerMode.enPlayerMode_Game)
            {
                mUIGame4PlayerPokerGame.SetCardTypeAndFee(content, duration);
            }
        }

        /// <summary>
        /// Same wait-text routing as bnwm.
        /// </summary>
        public void ogq(bool isShow)
        {
            if (mMode == PlayerMode.enPlayerMode_Game)
            {
                if (mUIGame4PlayerPokerGame != null)
                {
                    mUIGame4PlayerPokerGame.SetWaitTextEnable(isShow);
                }
            }
            else if (mMode == PlayerMode.enPlayerMode_Watch)
            {
                if (mUIGame4PlayerPokerWatch != null)
                {
                    mUIGame4PlayerPokerWatch.SetWaitTextEnable(isShow);
                }
            }
        }

        /// <summary>
        /// Unlike MarkFolded, this also calls SetPlayerState(true) on the current mode's view
        /// before setting the flag. When that view is missing, neither step happens.
        /// </summary>
        public void ShowFolded()
        {
            if (mMode == PlayerMode.enPlayerMode_Game)
            {
                if (this.mUIGame4PlayerPokerGame != null)
                {
                    this.mUIGame4PlayerPokerGame.SetPlayerState(true);
                    this.SetFolded(true);
                }
            }
            else if (mMode == PlayerMode.enPlayerMode_Watch)
            {
                if (this.mUIGame4PlayerPokerWatch != null)
                {
                    this.mUIGame4PlayerPokerWatch.SetPlayerState(true);
                    this.SetFolded(true);
                }
            }
        }

        /// <summary>
        /// Same view state change and fold flag as ShowFolded.
        /// </summary>
        public void bnwk()
        {
            if (mMode == PlayerMode.enPlayerMode_Game)
            {
                if (this.mUIGame4PlayerPokerGame != null)
                {
                    this.mUIGame4PlayerPokerGame.SetPlayerState(true);
                    this.SetFolded(true);
                }
            }
            else if (mMode == PlayerMode.enPlayerMode_Watch)
            {
                if (this.mUIGame4PlayerPokerWatch != null)
                {
                    this.mUIGame4PlayerPokerWatch.SetPlayerState(true);
                    this.SetFolded(true);
                }
            }
        }

        /// <summary>
        /// Zeroes the turn total, like ClearTurnChip.
        /// </summary>
        public void ogs()
        {
            mTurnAllChip = 0L;
        }

        /// <summary>
        /// Sets the bet state to 0, like ResetBetState.
        /// </summary>
        public void ogt()
        {
            this.mBetState = 0;
        }

        /// <summary>
        /// Stores the raw bet state, like SetBetState.
        /// </summary>
        public void ogv(int betState)
        {
            this.mBetState = betState;
        }

        /// <summary>
        /// Returns the bet state, like GetBetState.
        /// </summary>
        public int ogx()
        {
            return mBetState;
        }

        /// <summary>
        /// Returns the turn total, like GetTurnChip.
        /// </summary>
        public long ogw()
        {
            return mTurnAllChip;
        }

        /// <summary>
        /// Swaps between the invite and sit-down prompts, but only when the one being replaced is
        /// currently showing. An empty seat that shows neither stays unchanged. Showing the
        /// sit-down prompt goes through ShowSitDown so the coin check runs.
        /// </summary>
        public void ToggleSitDownPrompt(bool isShow)
        {
            if (isShow)//显示界面
            {
                if (mInviteRootObj != null && mInviteRootObj.gameObject.activeSelf)
                {
                    mInviteRootObj.gameObject.SetActive(false);

                    if (mSitdownRootObj != null)
                    {
                        this.ShowSitDown();
                    }
                }
            }
            else
            {
                if (mSitdownRootObj != null && mSitdownRootObj.gameObject.activeSelf)
                {
                    mSitdownRootObj.gameObject.SetActive(false);

                    if (mInviteRootObj != null)
                    {
                        mInviteRootObj.gameObject.SetActive(true);
                    }
                }
            }
        }

        /// <summary>
        /// Same swap as ToggleSitDownPrompt: it only acts when the prompt being replaced is currently active.
        /// </summary>
        public void bnwh(bool isShow)
        {
            if (isShow)
            {
                if (mInviteRootObj != null && mInviteRootObj.gameObject.activeSelf)
                {
                    mInviteRootObj.gameObject.SetActive(false);

                    if (mSitdownRootObj != null)
                    {
                        this.ShowSitDown();
                    }
                }
            }
            else
            {
                if (mSitdownRootObj != null && mSitdownRootObj.gameObject.activeSelf)
                {
                    mSitdownRootObj.gameObject.SetActive(false);

                    if (mInviteRootObj != null)
                    {
                        mInviteRootObj.gameObject.SetActive(true);
                    }
                }
            }
        }

        /// <summary>
        /// Same as UpdateChips; the current mIsPlaying goes to the view with the amount.
        /// </summary>
        public void ogy(long chip, bool isAnimate = false)
        {
            if (mMode == PlayerMode.enPlayerMode_Game)
            {
                if (mUIGame4PlayerPokerGame != null)
                {
                    mUIGame4PlayerPokerGame.UpdateChips(chip, mIsPlaying, isAnimate);
                }
            }
            else if (mMode == PlayerMode.enPlayerMode_Watch)
            {
                if (mUIGame4PlayerPokerWatch != null)
                {
                    mUIGame4PlayerPokerWatch.UpdateChips(chip, mIsPlaying, isAnimate);
                }
            }
        }

        #endregion








        /// <summary>
        /// Same lookup as GetSendCardAnimation, with null when the view is missing.
        /// </summary>
        public UIPointSendCardAnimation bnwy()
        {
            if (mMode == PlayerMode.enPlayerMode_Game)
            {
                if (mUIGame4PlayerPokerGame != null)
                {
                    return mUIGame4PlayerPokerGame.GetSendCardAnimation();
                }
            }
            else if (mMode == PlayerMode.enPlayerMode_Watch)
            {
                if (mUIGame4PlayerPokerWatch != null)
                {
                    return mUIGame4PlayerPokerWatch.GetSendCardAnimation();
                }
            }

            return null;
        }

        /// <summary>
        /// Passes both ints unchanged to StartTimeCutdown on the view for the current mode;
        /// StopTimeCountdown ends the countdown.
        /// </summary>
        public void StartTimeCountdown(int vnk, int vnl)
        {
            if (mMode == PlayerMode.enPlayerMode_Game)
            {
                if (mUIGame4PlayerPokerGame != null)
                {
                    mUIGame4PlayerPokerGame.StartTimeCutdown(vnk, vnl);
                }
            }
            else if (mMode == PlayerMode.enPlayerMode_Watch)
            {
                if (mUIGame4PlayerPokerWatch != null)
                {
                    mUIGame4PlayerPokerWatch.StartTimeCutdown(vnk, vnl);
                }
            }
        }

        /// <summary>
        /// Same countdown start as StartTimeCountdown.
        /// </summary>
        public void ohd(int first, int second)
        {
            if (mMode == PlayerMode.enPlayerMode_Game)
            {
                if (mUIGame4PlayerPokerGame != null)
                {
                    mUIGame4PlayerPokerGame.StartTimeCutdown(first, second);
                }
            }
            else if (mMode == PlayerMode.enPlayerMode_Watch)
            {
                if (mUIGame4PlayerPokerWatch != null)
                {
                    mUIGame4PlayerPokerWatch.StartTimeCutdown(first, second);
                }
            }
        }

        /// <summary>
        /// Same accumulation as AddTurnBet: the view receives the running sum rather than this
        /// single amount, and the bet type is stored as an int.
        /// </summary>
        public void bnxc(PointPokerType vnm, long vnn, bool vno = false)
        {
            mTurnAllChip += vnn;
            this.mBetState = (int)vnm;

            if (mMode == PlayerMode.enPlayerMode_Game)
            {
                if (mUIGame4PlayerPokerGame != null)
                {
                    mUIGame4PlayerPokerGame.SetBet(vnm, mTurnAllChip, vno);
                }
            }
            else if (mMode == PlayerMode.enPlayerMode_Watch)
            {
                if (mUIGame4PlayerPokerWatch != null)
                {
                    mUIGame4PlayerPokerWatch.SetBet(vnm, mTurnAllChip, vno);
                }
            }
        }

        public void AddTurnBet(PointPokerType betType, long chip, bool isAnimate = false)
        {
            // The chip value adds to mTurnAllChip, so the view receives the total for the turn,
            // not this single bet. For example, 200 followed by 300 shows 500. Clear the total
            // with ogs or ClearTurnChip at turn start, or it carries over.
            mTurnAllChip += chip;
            // The bet type is stored whether or not a view is present, so GetBetState changes even
            // when no view is updated.
            this.mBetState = (int)betType;

            if (mMode == PlayerMode.enPlayerMode_Game)
            {
                if (mUIGame4PlayerPokerGame != null)
                {
                    mUIGame4PlayerPokerGame.SetBet(betType, mTurnAllChip, isAnimate);
                }
            }
            else if (mMode == PlayerMode.enPlayerMode_Watch)
            {
                if (mUIGame4PlayerPokerWatch != null)
                {
                    mUIGame4PlayerPokerWatch.SetBet(betType, mTurnAllChip, isAnimate);
                }
            }
        }

        /// <summary>
        /// 查找当前的ui
        /// </summary>
        /// <param name="cardNum"></param>
        internal void bnxw(int cardNum)
        {
            if (mUIGame4PlayerPokerGame != null && mUIGame4PlayerPokerGame.gameObject.activeSelf)
            {
                mUIGame4PlayerPokerGame.StartPaiZhuoZi(this.IsLocalPlayer(), cardNum);
            }
            else if (mUIGame4PlayerPokerWatch != null && mUIGame4PlayerPokerWatch.gameObject.activeSelf)
            {
                mUIGame4PlayerPokerWatch.StartPaiZhuoZi(false, cardNum);
            }
        }

        public void bnxd(PointPokerType vnp, bool vnq = false)
        {
        }

        /// <summary>
        /// Stops the send-card animations, like StopSendCardAnimation.
        /// </summary>
        public void bnxf()
        {
            UIPointSendCardAnimation sendCardAnimation = this.GetSendCardAnimation();
            if (sendCardAnimation != null)
            {
                sendCardAnimation.StopAll();
            }
        }

        /// <summary>
        /// Returns the same ID as GetPlayerID.
        /// </summary>
        public string bnxp()
        {
            return mID;
        }

        /// <summary>
        /// Same Game-mode and separate-view checks as ShowCardTypeAndFee.
        /// </summary>
        public void bnxr(string vob, float voc = -1f)
        {
            if (mUIGame4PlayerPokerGame != mUIGame4PlayerPokerWatch && 
                mMode == PlayerMode.enPlayerMode_Game)
            {
                mUIGame4PlayerPokerGame.SetCardTypeAndFee(vob, voc);
            }
        }

        /// <summary>
        /// Same sit-down flow as OnClickSitdownButton: the coin gate, the click sound, the
        /// take-coin page and the seat-number parse.
        /// </summary>
        private void RequestSitdown()
        {
            // Room limits come from the lobby's enter-room body, whose fixRoomPrivate string is
            // parsed as JSON on each call.
            ClientProto.SC_CMD_ROOM_ENTER_body enterBody = MonoSingleton<LobbyManager>.GetInstance().GetEnterRoomBody();
            DominoProto.FixRoomTexasInfo roomInfo = JsonUtility.FromJson<DominoProto.FixRoomTexasInfo>(enterBody
                .roomInfo.fixRoomPrivate);

            // Coins below minGold show the tip, and nothing else runs.
            if (MonoSingleton<LoginManager>.GetInstance().GetAccountBaseInfo().coin < roomInfo.minGold)
            {
                RootForPointGame.GetInstance().ShowTip(MonoSingleton<LocManager>.GetInstance().GetText(LanguageId.KEY_GAME5_SITDOWN_MONEY_NOT_ENOUGH));
                return;
            }

            Debug.Log("坐下:" + mChairID);

            MonoSingleton<SoundManager>.GetInstance()
                .PlayEffect(MonoSingleton<LocManager>.GetInstance().GetSoundName(DominoSoundId.DOMINO_CLICK));

            long coin = MonoSingleton<LoginManager>.GetInstance().GetAccountBaseInfo().coin;
            GameObject pageObj = UIManager.OpenPage(UIManager.GetTakeCoinPagePath());
            if (pageObj != null)
            {
                UITakeCoinPage takeCoinPage = pageObj.GetComponent<UITakeCoinPage>();
                if (takeCoinPage != null)
                    takeCoinPage.OpenTakeCoinPage(coin, roomInfo.minGold, roomInfo.maxGold, enterBody.gameid, mRoomID, 1, mChairID);
            }

            // Parses the seat number from the GameObject name, as OnClickSitdownButton does.
            if (int.TryParse(this.gameObject.name.Split(' ')[1].Replace("(", string.Empty).Replace(")", string.Empty),
                    out RootForPointGame.GetInstance().mCurSitNum))
            {
                print("cur Click is " + RootForPointGame.GetInstance().mCurSitNum);
            }
        }

        /// <summary>
        /// Plays the same click sound and log line as OnClickInviteButton.
        /// </summary>
        private void RequestInvite()
        {
            MonoSingleton<SoundManager>.GetInstance()
                .PlayEffect(MonoSingleton<LocManager>.GetInstance().GetSoundName(DominoSoundId.DOMINO_CLICK));

            Debug.Log("邀请好友");
        }

        /// <summary>
        /// Handles the sit-down button. It checks the account's coins against the room's minGold,
        /// plays the click sound, and opens the take-coin page with the room limits, room and
        /// chair. It then stores the clicked seat's number on the root.
        /// </summary>
        private void OnClickSitdownButton()
        {
            // fixRoomPrivate is parsed as JSON on every click to read minGold and maxGold.
            ClientProto.SC_CMD_ROOM_ENTER_body enterBody = MonoSingleton<LobbyManager>.GetInstance().GetEnterRoomBody();
            DominoProto.FixRoomTexasInfo roomInfo = JsonUtility.FromJson<DominoProto.FixRoomTexasInfo>(enterBody
                .roomInfo.fixRoomPrivate);

            // Coins below minGold show the not-enough-money tip and stop there, so the page does
            // not open and mCurSitNum is not updated. Coins equal to minGold pass.
            if (MonoSingleton<LoginManager>.GetInstance().GetAccountBaseInfo().coin < roomInfo.minGold)
            {
                RootForPointGame.GetInstance().ShowTip(MonoSingleton<LocManager>.GetInstance().GetText(LanguageId.KEY_GAME5_SITDOWN_MONEY_NOT_ENOUGH));
                return;
            }

            Debug.Log("坐下:" + this.mChairID);

            MonoSingleton<SoundManager>.GetInstance()
                .PlayEffect(MonoSingleton<LocManager>.GetInstance().GetSoundName(DominoSoundId.DOMINO_CLICK));

            // The coin balance is read again for the page. The page and its component are each
            // checked for null, and a missing one skips only the page setup.
            long coin = MonoSingleton<LoginManager>.GetInstance().GetAccountBaseInfo().coin;
            GameObject pageObj = UIManager.OpenPage(UIManager.GetTakeCoinPagePath());
            if (pageObj != null)
            {
                UITakeCoinPage takeCoinPage = pageObj.GetComponent<UITakeCoinPage>();
                if (takeCoinPage != null)
                    takeCoinPage.OpenTakeCoinPage(coin, roomInfo.minGold, roomInfo.maxGold, enterBody.gameid, this.mRoomID, 1, this.mChairID);
            }

            // The seat number is the second space-separated token of the GameObject name with its
            // parentheses removed: "PlayerInfo_0 (0)" gives "(0)", then 0. The name must contain a
            // space. If the token is not a number, TryParse still writes 0 into mCurSitNum.
            if (int.TryParse(this.gameObject.name.Split(' ')[1].Replace("(", string.Empty).Replace(")", string.Empty),
                    out RootForPointGame.GetInstance().mCurSitNum))
            {
                print("cur Click is " + RootForPointGame.GetInstance().mCurSitNum);
            }
        }

        /// <summary>
        /// Plays the click sound and writes a log line; it changes no seat state.
        /// </summary>
        private void OnClickInviteButton()
        {
            MonoSingleton<SoundManager>.GetInstance()
                .PlayEffect(MonoSingleton<LocManager>.GetInstance().GetSoundName(DominoSoundId.DOMINO_CLICK));

            Debug.Log("邀请好友");
        }
    }
}
