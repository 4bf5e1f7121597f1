/*
 * Drives one seat widget at the card table. It keeps the seat's state: chair, room, id, name,
 * round chip total, bet state, playing flag and fold flag. Most calls pass straight to one of two
 * panel components, the one that matches mMode, and the seat's poker, invite and sit-down nodes
 * are shown or hidden by whether the seat is taken and by the mode. ResetToMove stores the room
 * size and start seat that PlayerMove2Position then uses to walk the widget around the table with
 * a DOTween sequence, so that call must come first. Many public methods are one-line aliases that
 * call a sibling method.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DominoProto;
using ClientProto;
using DG.Tweening;

namespace Game5
{
    /// <summary>
    /// Each reference below is set in the Inspector. Most calls check it for null, but
    /// StartCountDown, ChangeWatchBetStateIcon, GameBestResult, ClearBeginGameChip, CheckSitDown
    /// and PopChat call it directly, so those paths need the field assigned.
    /// </summary>
    public class UIGame5Player : MonoBehaviour
    {
        // 玩家聊天UI
        [SerializeField]
        private UIGame5Talk mTalk;
        // 玩家带入筹码UI
        [SerializeField]
        private UIGame5PlayerChip mPlayerStartUpChip;
        // 操作Player区域的Root节点
        [SerializeField]
        private UIGame5PlayerPoker mUIGame4PlayerPokerGame;
        /// <summary>
        /// The watch panel and the game panel may point at the same component.
        /// IsSelfPlayerPokerGame, ShowResultText, ResetToIdle and resetPlayerFive compare the two
        /// references to tell a seat with one shared panel from a seat with two separate ones.
        /// </summary>
        [SerializeField]
        private UIGame5PlayerPoker mUIGame4PlayerPokerWatch;
        // 这仨都是操作UI用的节点
        [SerializeField]
        private GameObject mPokerRootObj;
        [SerializeField]
        private GameObject mInviteRootObj;
        [SerializeField]
        private GameObject mSitdownRootObj;
        [SerializeField]
        private Button mInviteButton;
        [SerializeField]
        private Button mSitdownButton;
        // 根据房间进场玩家的模式(游戏 or 观看)
        [SerializeField]
        private PlayerMode mMode;          // 玩家的模式(进来的时候是玩家还是观战者)
        /// <summary>
        /// Stays -1 until ResetPlayer sets it from nIndex. isMe compares it with the lobby's self
        /// chair, and SitdownButton passes it to the take-coin page.
        /// </summary>
        private int mChairID = -1;          // 椅子编号
        private string mID = string.Empty;          // 玩家唯一ID
        private string mName = string.Empty;
        /// <summary>
        /// Only read by SitdownButton, which passes it to the take-coin page.
        /// </summary>
        private string mRoomID;
        /// <summary>
        /// The table size that ResetToMove stores, either passed in or read from UIGame5Root. The
        /// move and layout code handles 5 and 7; any other value is logged as an error in
        /// ResetToMove.
        /// </summary>
        private int mCurRoomCount = -1;
        /// <summary>
        /// The seat index the widget starts walking from. At -1 the widget sits at its own resting
        /// point, and PlayerMove2Position returns at once.
        /// </summary>
        int mCurPosition = -1;
        /// <summary>
        /// The sum of the amounts given to AddTurnChip since the last reset. ClearPlayer,
        /// ResetTurnChip and TheEndResetTurnChip set it to 0, and SetTurnChip overwrites it.
        /// PlayTurnCoin only animates while it is not zero.
        /// </summary>
        private long mTurnAllChip;
        /// <summary>
        /// Holds the TPBetState from the last AddTurnChip as an int, or a value set directly.
        /// ResetBetState and ClearBetState set it back to 0.
        /// </summary>
        private int mBetState;
        // 当前玩家是否在账上
        [SerializeField]
        private bool mIsPlaying;
        [SerializeField]
        private bool isPlayerFold;
        [SerializeField]
        private Transform playerFivePosition;
        [SerializeField]
        private Transform playerSevenPosition;
        /// <summary>
        /// The total time, in seconds, for a whole walk. PlayerMove2Position divides it by the
        /// number of seats in the path.
        /// </summary>
        private float PLAYER_MOVE_TIME = 0.5f;
        /// <summary>
        /// ResetToIdle stops this coroutine when the field holds one. OnDestroy drops the
        /// reference.
        /// </summary>
        private Coroutine mPlayerMoveCor;

        private void Start()
        {
        }

        private void OnDestroy()
        {
            // Drops the Inspector references when the component is destroyed, so that later reads
            // through this instance find null.
            mUIGame4PlayerPokerGame = null;
            mUIGame4PlayerPokerWatch = null;
            mPokerRootObj = null;
            mInviteRootObj = null;
            mSitdownRootObj = null;
            mInviteButton = null;
            mSitdownButton = null;
            mPlayerMoveCor = null;
        }

        private void OnDisable()
        {
            // Paired with OnEnable, so that a SetActive(false) / SetActive(true) cycle, such as
            // the one in ResetPlayerMode, leaves each button with one listener instead of stacking
            // duplicates.
            if (mInviteButton != null)
            {
                mInviteButton.onClick.RemoveListener(InviteButton);
            }

            if (mSitdownButton != null)
            {
                mSitdownButton.onClick.RemoveListener(SitdownButton);
            }
        }

        private void OnEnable()
        {
            // Listeners are added each time the object becomes active. The null checks let a seat
            // without invite or sit-down buttons enable without error.
            if (mInviteButton != null)
            {
                mInviteButton.onClick.AddListener(InviteButton);
            }

            if (mSitdownButton != null)
            {
                mSitdownButton.onClick.AddListener(SitdownButton);
            }
        }

        #region Player的公共接口

        /// <summary>
        /// 玩家接收聊天
        /// </summary>
        /// <param name="IsPlayer"></param>
        /// <param name="sChartContent"></param>
        /// <param name="Icon"></param>
        public void PopChat(bool IsPlayer, string sChartContent,Sprite[] Icon)
        {
            // The same call as ShowPlayerChat. mTalk is used without a null check.
            mTalk.SetBubbleContent(IsPlayer, sChartContent, Icon);
        }

        public void ResetPlayer(ClientProto.RoomMember player, int nIndex,string roomId)
        {
            // ResetToIdle runs before any new data is shown, so chips, countdowns, panels and any
            // running coroutine from the previous occupant are cleared first.
            mChairID = nIndex;
            mRoomID = roomId;
            ResetToIdle();
            // Occupied seat: the poker root is shown, invite and sit-down are hidden, and only the
            // panel of the current mode is shown and filled. A null player leaves mID and mName
            // unchanged; ClearPlayer is what empties them.
            if (player != null)
            {
                mID = player.id;
                mName = player.name;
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

                // 刷新UI
                if (mMode == PlayerMode.enPlayerMode_Game)
                {
                    // Game mode: the watch panel is hidden before the game panel is shown, in case
                    // both fields point at one component, which then ends up active.
                    if (mUIGame4PlayerPokerWatch != null)
                    {
                        mUIGame4PlayerPokerWatch.gameObject.SetActive(false);
                    }

                    if (mUIGame4PlayerPokerGame != null)
                    {
                        mUIGame4PlayerPokerGame.gameObject.SetActive(true);
                        mUIGame4PlayerPokerGame.SetRoomMember(player);
                        // A new occupant starts unfolded, in game mode as in watch mode.
                        IsPlayerFold = false;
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
                        mUIGame4PlayerPokerWatch.SetRoomMember(player);
                        IsPlayerFold = false;
                    }
                }
            }
            else
            {
                // Empty seat: the poker root and both panels are hidden. In game mode the invite
                // node is shown; in watch mode CheckSitDown shows the sit-down node. A mode that
                // is neither of these changes only the three hidden objects.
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
                        // CheckSitDown activates the sit-down root itself, so there is no
                        // SetActive(true) here.
                        CheckSitDown();
                    }
                }
            }
        }

        public void ResetSeatPlayer(ClientProto.RoomMember player, int nIndex, string roomId)
        {
            // Alias of ResetPlayer.
            ResetPlayer(player, nIndex, roomId);
        }

        /// <summary>
        /// 显示历史记录中的玩家
        /// </summary>
        public void ResetHistoryPlayer(DominoProto.hisMemberInfo member, bool isSelf, bool isShowCards = true)
        {
            // History replay always uses the game panel, whatever mMode holds. The watch panel is
            // hidden first.
            if (mUIGame4PlayerPokerWatch != null)
            {
                mUIGame4PlayerPokerWatch.gameObject.SetActive(false);
            }

            if (mUIGame4PlayerPokerGame != null)
            {
                mUIGame4PlayerPokerGame.gameObject.SetActive(true);
            }

            // bIsSet marks an occupied seat in the record. An occupied seat shows the poker root
            // and the recorded cards; an empty one shows the invite node and clears the panel.
            if (member.bIsSet)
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

                // This call and ClearHistoryPlayer below are not null-guarded like the SetActive
                // above, so history replay needs the game panel assigned.
                mUIGame4PlayerPokerGame.SetHisMemberInfo(member, isSelf, isShowCards);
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

                mUIGame4PlayerPokerGame.ClearHistoryPlayer();
            }
        }

        public void RefleshHistoryPlayer(DominoProto.hisMemberInfo member, bool isSelf, bool isShowCards = true)
        {
            // Alias of ResetHistoryPlayer.
            ResetHistoryPlayer(member, isSelf, isShowCards);
        }

        /// <summary>
        /// 玩家移动位置
        /// </summary>
        public void PlayerMove2Position()
        {
            // mCurPosition comes from ResetToMove. Without a prior ResetToMove with a seat index
            // of 0 or more, nothing moves.
            if (mCurPosition < 0)
            {
                return;
            }

            // The path runs from mCurPosition up to the last seat, then wraps to 0. It stops right
            // after adding the seat whose position equals this widget's resting point. For
            // example, with 5 seats, mCurPosition 3 and a resting point at seat 1's position, the
            // loop adds 3, 4, then wraps to add 0 and 1 and stops, giving the path [3, 4, 0, 1].
            // If no seat matches, all seats are added.
            var playerMoveToEnd = false;
            List<Transform> playerList = new List<Transform>();
            for (int i = mCurPosition; (i < mCurRoomCount) && !playerMoveToEnd;i++)
            {
                // A room count of 5 reads the 5-seat widgets; any other count reads the 7-seat
                // ones. The comparison uses Unity's Vector3 ==, which treats nearly equal
                // positions as equal.
                playerList.Add(mCurRoomCount == 5 ? UIGame5Root.Instance.GetOtherPlayer(i).transform : UIGame5Root.Instance.GetOtherPlayerSeven(i).transform);
                if(playerList[playerList.Count - 1].position == (mCurRoomCount == 5 ? playerFivePosition.position : playerSevenPosition.position))
                {
                    playerMoveToEnd = true;
                }
            }
            // The wrap-around part of the walk. It is skipped when the first loop already reached
            // the resting seat.
            for(int i = 0; i < mCurPosition && !playerMoveToEnd; i++)
            {
                playerList.Add(mCurRoomCount == 5 ? UIGame5Root.Instance.GetOtherPlayer(i).transform : UIGame5Root.Instance.GetOtherPlayerSeven(i).transform);
                if (playerList[playerList.Count - 1].position == (mCurRoomCount == 5 ? playerFivePosition.position : playerSevenPosition.position))
                {
                    playerMoveToEnd = true;
                }
            }

            // The first entry is the seat the widget already stands on, so its hop takes no time;
            // a path of one entry moves nothing but still ends in the seat data reset.
            if (playerList.Count > 0)
            {
                // Each hop after the first gets an equal share. With 4 entries: 0.5 / 4 = 0.125 s
                // per hop, and the first hop takes 0 s, so the walk lasts 0.375 s.
                var playerMoveTime = PLAYER_MOVE_TIME / playerList.Count;
                var sequence = DOTween.Sequence();
                // The id is tied to the start seat. KillPlayerMove stops the sequence by this id,
                // and its kill list covers ids Move0 to Move6.
                sequence.SetId("Move" + mCurPosition);
                if (playerList.Count > 0)
                {
                    for (int i = 0; i < playerList.Count; i++)
                    {
                        var j = i;
                        var isEnd = j == playerList.Count - 1;
                        // OnComplete is set on the sequence, not on the single hop, and each pass
                        // replaces the last callback. Only the callback from the final pass stays,
                        // and that one has isEnd true, so the seat data is reset once, after the
                        // whole walk, however short.
                        sequence.Append(transform.DOMove(playerList[i].position, i == 0 ? 0 : playerMoveTime, false).SetEase(Ease.Linear)).OnComplete(() =>
                       {
                           // Only the callback for the last path entry acts. It lays out the chip
                           // and card roots for the room size, with card roots passed false, not
                           // mIsPlaying as in ResetToMove.
                           if (isEnd)
                           {
                               if (mPlayerStartUpChip != null)
                               {
                                   mPlayerStartUpChip.SetChipsRootPosition(mCurRoomCount);
                               }

                               if (mUIGame4PlayerPokerGame != null)
                               {
                                   mUIGame4PlayerPokerGame.SetCardRootDisplay(mCurRoomCount, false);
                               }

                               if (mUIGame4PlayerPokerWatch != null)
                               {
                                   mUIGame4PlayerPokerWatch.SetCardRootDisplay(mCurRoomCount, false);
                               }
                           }

                       });
                    }
                }
            }
            // DOMove has already copied each target position, which is a Vector3 value, so
            // clearing the list does not change the queued hops.
            playerList.Clear();
            playerList = null;
        }

        public void PlayerMoveToPosition()
        {
            // Alias of PlayerMove2Position.
            PlayerMove2Position();
        }

        /// <summary>
        /// 停止玩家移动动画
        /// </summary>
        public void KillPlayerMove()
        {
            // Kills with complete set to false, so a stopped walk does not run its OnComplete
            // callback. The widget stays where it was, and the chip and card roots are not laid
            // out again. All seven ids are killed, whichever seat this widget started from.
            DOTween.Kill("Move1", false);
            DOTween.Kill("Move2", false);
            DOTween.Kill("Move3", false);
            DOTween.Kill("Move4", false);
            DOTween.Kill("Move5", false);
            DOTween.Kill("Move6", false);
            DOTween.Kill("Move0", false);
        }

        public void StopPlayerMove()
        {
            // Alias of KillPlayerMove.
            KillPlayerMove();
        }

        /// <summary>
        /// 置空玩家
        /// </summary>
        private void ClearPlayer()
        {
            // Resets identity, round total and the playing flag only. The chair, room, bet state,
            // fold flag and panel contents are kept.
            mID = string.Empty;
            mName = string.Empty;
            mTurnAllChip = 0;
            mIsPlaying = false;
        }
               
        /// <summary>
        /// 刷新玩家赌注。
        /// </summary>
        /// <param name="nBetScores">已下注筹码数量</param>
        /// <param name="isAni">筹码添加是否动画</param>
        public void GameBetScores(long nBetScores, bool isAni = false)
        {
            // Passes mIsPlaying with the amount so the panel can show the bet in a way that
            // depends on whether the seat is in the hand. A mode that is neither game nor watch
            // does nothing.
            if (mMode == PlayerMode.enPlayerMode_Game)
            {
                if (mUIGame4PlayerPokerGame != null)
                {
                    mUIGame4PlayerPokerGame.RefleshBetScores(nBetScores, mIsPlaying, isAni);
                }
            }
            else if (mMode == PlayerMode.enPlayerMode_Watch)
            {
                if (mUIGame4PlayerPokerWatch != null)
                {
                    mUIGame4PlayerPokerWatch.RefleshBetScores(nBetScores, mIsPlaying, isAni);
                }
            }
        }

        public void SetBetScores(long nBetScores, bool isAni = false)
        {
            // Alias of GameBetScores.
            GameBetScores(nBetScores, isAni);
        }

        /// <summary>
        /// 提示玩家行动
        /// </summary>
        /// <param name="isShow"></param>
        /// <param name="target"></param>
        /// <param name="isSelf"></param>
        public Tween GameTip(bool isShow, Transform target, bool isSelf = false)
        {
            // Showing returns the tween from the matching panel so the caller can chain on it.
            // Hiding goes to both panels, whatever the mode, and returns null. Null is also
            // returned when the matching panel is missing or the mode is neither game nor watch.
            if (isShow)
            {
                if (mMode == PlayerMode.enPlayerMode_Game)
                {
                    if (mUIGame4PlayerPokerGame != null)
                    {
                        return mUIGame4PlayerPokerGame.ShowZhuang(true, target, isSelf);
                    }
                }
                else if (mMode == PlayerMode.enPlayerMode_Watch)
                {
                    if (mUIGame4PlayerPokerWatch != null)
                    {
                        return mUIGame4PlayerPokerWatch.ShowZhuang(true, target, isSelf);
                    }
                }
            }
            else
            {
                if (mUIGame4PlayerPokerGame != null)
                {
                    mUIGame4PlayerPokerGame.ShowZhuang(false, null, false);
                }

                if (mUIGame4PlayerPokerWatch != null)
                {
                    mUIGame4PlayerPokerWatch.ShowZhuang(false, null, false);
                }
            }
            return null;
        }

        public Tween ShowGameTip(bool isShow, Transform target, bool isSelf = false)
        {
            // Alias of GameTip.
            return GameTip(isShow, target, isSelf);
        }

        /// <summary>
        /// 关闭Player提示
        /// </summary>
        public void CloseTips()
        {
            // Unlike GameTip(false), this closes the image on the current mode's panel only.
            if (mMode == PlayerMode.enPlayerMode_Game)
            {
                if (mUIGame4PlayerPokerGame != null)
                {
                    mUIGame4PlayerPokerGame.CloseZhuangImage();
                }
            }
            else if (mMode == PlayerMode.enPlayerMode_Watch)
            {
                if (mUIGame4PlayerPokerWatch != null)
                {
                    mUIGame4PlayerPokerWatch.CloseZhuangImage();
                }
            }
        }

        public void ClosePlayerTips()
        {
            // Alias of CloseTips.
            CloseTips();
        }

        /// <summary>
        /// 开始倒计时
        /// </summary>
        public void StartCountDown(float fTime = 0, int cardIndex = 0)
        {
            // The two modes differ only in the last StartTimer argument: true for game, false for
            // watch. No null check, so the panel for the current mode must be assigned.
            if (mMode == PlayerMode.enPlayerMode_Game)
            {
                mUIGame4PlayerPokerGame.StartTimer(fTime, cardIndex, true, true);
            }
            else if (mMode == PlayerMode.enPlayerMode_Watch)
            {
                mUIGame4PlayerPokerWatch.StartTimer(fTime, cardIndex, true, false);
            }
        }

        public void ShowCountDown(float fTime = 0, int cardIndex = 0)
        {
            // Alias of StartCountDown.
            StartCountDown(fTime, cardIndex);
        }

        /// <summary>
        /// 重置押注状态
        /// </summary>
        public void ResetBetState()
        {
            // ResetBetState and ClearBetState do the same thing, as do SetBetState and
            // ChangeBetState.
            mBetState = 0;
        }

        public void ClearBetState()
        {
            mBetState = 0;
        }

        public void SetBetState(int betState)
        {
            mBetState = betState;
        }

        public void ChangeBetState(int betState)
        {
            mBetState = betState;
        }

        /// <summary>
        /// 改变观看者下注状态图标
        /// </summary>
        public void ChangeWatchBetStateIcon(int nBetStatus)
        {
            // Only acts in watch mode; in game mode the call does nothing.
            if (mMode == PlayerMode.enPlayerMode_Watch)
            {
                mUIGame4PlayerPokerWatch.SetPanelEffectImage(nBetStatus);
            }
        }

        public void SetWatchBetStateIcon(int nBetStatus)
        {
            // Alias of ChangeWatchBetStateIcon.
            ChangeWatchBetStateIcon(nBetStatus);
        }

        /// <summary>
        /// 设置底牌的结果(最小牌型)
        /// </summary>
        /// <param name="nBestCards"></param>
        public void GameBestResult(int[] nBestCards, bool isSelf = false, float fTime = 0, bool isGotoChangeClothes = false, int oriCardIndex = -1)
        {
            // Logs an error when the two panel fields point at the same component, then carries
            // on. The check that can stop the call is the fold test right after it.
            if (!IsSelfPlayerPokerGame())
            {
                Debug.LogError("该Player不是0的玩家:" + mChairID + ":" + mID + ":");
            }
            if (IsPlayerFold)
            {
                return;
            }
            if (mMode == PlayerMode.enPlayerMode_Game)
            {
                mUIGame4PlayerPokerGame.GameBestResult(nBestCards, isSelf, fTime, isGotoChangeClothes);
            }
            else if (mMode == PlayerMode.enPlayerMode_Watch)
            {
                mUIGame4PlayerPokerWatch.GameBestResult(nBestCards, isSelf, fTime, isGotoChangeClothes);
            }
        }

        public void SetBestResult(int[] nBestCards, bool isSelf = false, float fTime = 0, bool isGotoChangeClothes = false, int oriCardIndex = -1)
        {
            // Alias of GameBestResult.
            GameBestResult(nBestCards, isSelf, fTime, isGotoChangeClothes, oriCardIndex);
        }

        public void GameCompareResult(CmpPlayer player, int[] myCmpCards)
        {
            // Hands the compare partner and this seat's compare cards to the current mode's panel.
            if (mMode == PlayerMode.enPlayerMode_Game)
            {
                if (mUIGame4PlayerPokerGame != null)
                {
                    mUIGame4PlayerPokerGame.SetCompareCardState(player, myCmpCards);
                }
            }
            else if (mMode == PlayerMode.enPlayerMode_Watch)
            {
                if (mUIGame4PlayerPokerWatch != null)
                {
                    mUIGame4PlayerPokerWatch.SetCompareCardState(player, myCmpCards);
                }
            }
        }

        public void ShowCompareResult(CmpPlayer player, int[] myCmpCards)
        {
            // Alias of GameCompareResult.
            GameCompareResult(player, myCmpCards);
        }

        /// <summary>The result: the seat's cards turn face up at once, with their points.</summary>
        public void SetCardShowState(int[] cards, bool isCompareCard)
        {
            // Same dispatch as the other forwarders: the current mode's panel only, and nothing
            // when it is unassigned.
            if (mMode == PlayerMode.enPlayerMode_Game)
            {
                if (mUIGame4PlayerPokerGame != null)
                {
                    mUIGame4PlayerPokerGame.SetCardShowState(cards, isCompareCard);
                }
            }
            else if (mMode == PlayerMode.enPlayerMode_Watch)
            {
                if (mUIGame4PlayerPokerWatch != null)
                {
                    mUIGame4PlayerPokerWatch.SetCardShowState(cards, isCompareCard);
                }
            }
        }

        /// <summary>The result: the card type of the hand opened (SetCardShowState) shows under the seat's head.</summary>
        public void ShowResultCardType()
        {
            // Expects SetCardShowState to have run first, since the panel shows the type of the
            // hand it opened.
            if (mMode == PlayerMode.enPlayerMode_Game)
            {
                if (mUIGame4PlayerPokerGame != null)
                {
                    mUIGame4PlayerPokerGame.ShowResultCardType();
                }
            }
            else if (mMode == PlayerMode.enPlayerMode_Watch)
            {
                if (mUIGame4PlayerPokerWatch != null)
                {
                    mUIGame4PlayerPokerWatch.ShowResultCardType();
                }
            }
        }

        public void checkSetValue(int fen,int bi)
        {
            // fen and bi go to the panel's setValues unchanged; this class does not read them.
            if (mMode == PlayerMode.enPlayerMode_Game)
            {
                if (mUIGame4PlayerPokerGame != null)
                {
                    mUIGame4PlayerPokerGame.setValues(fen, bi);
                }
            }
            else if (mMode == PlayerMode.enPlayerMode_Watch)
            {
                if (mUIGame4PlayerPokerWatch != null)
                {
                    mUIGame4PlayerPokerWatch.setValues(fen, bi);
                }
            }
        }

        public void SetPlayerValues(int fen, int bi)
        {
            // Alias of checkSetValue.
            checkSetValue(fen, bi);
        }

        public void SetPotCmpResult(PotCmpRes effective)
        {
            // The pot compare result drives the panel's result animation for the current mode.
            if (mMode == PlayerMode.enPlayerMode_Game)
            {
                if (mUIGame4PlayerPokerGame != null)
                {
                    mUIGame4PlayerPokerGame.ShowPokerResultAnimation(effective);
                }
            }
            else if (mMode == PlayerMode.enPlayerMode_Watch)
            {
                if (mUIGame4PlayerPokerWatch != null)
                {
                    mUIGame4PlayerPokerWatch.ShowPokerResultAnimation(effective);
                }
            }
        }

        public void ShowPotCmpResult(PotCmpRes effective)
        {
            // Alias of SetPotCmpResult.
            SetPotCmpResult(effective);
        }

        public void SetPlayerMinBet(long minBet)
        {
            // Makes the same SetChipNum(value, false, true) call as SetPlayerNum; only the value
            // passed differs.
            if (mMode == PlayerMode.enPlayerMode_Game)
            {
                if (mUIGame4PlayerPokerGame != null)
                {
                    mUIGame4PlayerPokerGame.SetChipNum(minBet, false, true);
                }
            }
            else if (mMode == PlayerMode.enPlayerMode_Watch)
            {
                if (mUIGame4PlayerPokerWatch != null)
                {
                    mUIGame4PlayerPokerWatch.SetChipNum(minBet, false, true);
                }
            }
        }

        public string GetPlayerId()
        {
            // Returns the same field as GetId. It is empty before a player is seated and after
            // ClearPlayer.
            return mID;
        }

        #region 玩家聊天
        public void ShowPlayerChat(bool isPlayer, string str, Sprite[] chatEX)
        {
            // The same call as PopChat.
            mTalk.SetBubbleContent(isPlayer, str, chatEX);
        }
        #endregion

        #endregion//Player的公共接口

        #region Player的私有方法

        private void InviteButton()
        {
            // Plays the click sound and logs; no other action is taken here.
            MonoSingleton<SoundManager>.GetInstance().PlayEffect(MonoSingleton<LocManager>.GetInstance().GetSoundName(DominoSoundId.DOMINO_CLICK));

            Debug.Log("邀请好友");
        }

        /// <summary>
        /// 玩家坐下
        /// </summary>
        private void SitdownButton()
        {
            // The room's private settings arrive as JSON in fixRoomPrivate and are read into
            // FixRoomTexasInfo for the buy-in limits.
            var room_info = MonoSingleton<LobbyManager>.GetInstance().GetEnterRoomBody();
            var roominfo = JsonUtility.FromJson<FixRoomTexasInfo>(room_info.roomInfo.fixRoomPrivate);
            // With too few coins, for example 900 against a minGold of 1000, a message shows and
            // the method returns before the click sound or the take-coin page.
            if (MonoSingleton<LoginManager>.GetInstance().GetAccountBaseInfo().coin < roominfo.minGold)
            {
                UIGame5Root.Instance.GameMessageDisplay(MonoSingleton<LocManager>.GetInstance().GetText(LanguageId.KEY_GAME5_SITDOWN_MONEY_NOT_ENOUGH));
                return;
            }

            Debug.Log("坐下:" + mChairID);
            MonoSingleton<SoundManager>.GetInstance().PlayEffect(MonoSingleton<LocManager>.GetInstance().GetSoundName(DominoSoundId.DOMINO_CLICK));

            var totalCoin = MonoSingleton<LoginManager>.GetInstance().GetAccountBaseInfo().coin;
            // The take-coin page gets the account's coin total, the room's min and max buy-in, the
            // game id, mRoomID and mChairID. Nothing is opened if the page or its component is
            // missing.
            var takeCoin = UIManager.OpenPage(UIManager.GetTakeCoinPagePath(), false);

            if (takeCoin != null)
            {
                var uiTakeCoin = takeCoin.GetComponent<UITakeCoinPage>();
                if (uiTakeCoin != null)
                {
                    uiTakeCoin.OpenTakeCoinPage(totalCoin, roominfo.minGold, roominfo.maxGold, room_info.gameid, mRoomID, 1, mChairID, true, 0);
                }
            }

            // Reads the seat number from the object name: split on spaces, take the second piece,
            // strip the parentheses. For example, "PlayerInfo_0 (0)" gives "(0)", then "0", then
            // 0. The name must contain a space or the indexing throws. On a failed parse, TryParse
            // writes 0 into mCurSitNum.
            if (int.TryParse(gameObject.name.Split(' ')[1].Replace("(", string.Empty).Replace(")", string.Empty), out UIGame5Root.Instance.mCurSitNum))
            {
                print("cur Click is " + UIGame5Root.Instance.mCurSitNum);
            }
        }

        /// <summary>
        /// 改变Player的邀请体位拿图标
        /// </summary>
        /// <param name="flag"></param>
        public void ChangeSitState(bool flag)
        {
            if (flag)
            {
                // true swaps invite for sit-down, but only when the invite node is currently
                // showing. false swaps back only when sit-down is showing. An occupied seat, with
                // both nodes hidden, is left unchanged.
                if (mInviteRootObj != null && mInviteRootObj.gameObject.activeSelf)
                {
                    mInviteRootObj.gameObject.SetActive(false);
                    if (mSitdownRootObj != null)
                    {
                        CheckSitDown();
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

        public void SetSitState(bool flag)
        {
            // Alias of ChangeSitState.
            ChangeSitState(flag);
        }

        /// <summary>
        /// 游戏结束Player资源初始化
        /// </summary>
        /// <param name="winnerAddChips"></param>
        public void resetPlayerFive(long winnerAddChips)
        {
            // End-of-game reset. The seat is marked not playing, the poker root is hidden, and
            // invite or sit-down is shown per mode, as for an empty seat in ResetPlayer.
            mIsPlaying = false;

            if (mPokerRootObj != null)
            {
                mPokerRootObj.gameObject.SetActive(false);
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
                    CheckSitDown();
                }
            }

            // Panels are cleared before ClearPlayer, and ClearPlayer zeroes the round chip total
            // too.
            ClearPanel();

            ClearPlayer();

            Debug.LogError("iTurnJetton:" + winnerAddChips);

            // A positive winnerAddChips is shown on the start-up chip in its FOLD state; zero or
            // negative shows nothing. mPlayerStartUpChip is used without a null check.
            if (winnerAddChips > 0)
            {
                mPlayerStartUpChip.ShowSelfState(PLAYER_CHIP_TYPE.FOLD, winnerAddChips, true);
            }

            if (mUIGame4PlayerPokerWatch != null)
            {
                mUIGame4PlayerPokerWatch.HideDiDiCutdown();
            }

            // When both fields point at one component, this skips a second HideDiDiCutdown on it.
            // When they differ, the game panel is called without a null check.
            if (mUIGame4PlayerPokerGame != mUIGame4PlayerPokerWatch)
            {
                mUIGame4PlayerPokerGame.HideDiDiCutdown();
            }
            // Only the watch panel is deactivated here; the game panel keeps its active state.
            if (mUIGame4PlayerPokerWatch != null)
            {
                mUIGame4PlayerPokerWatch.gameObject.SetActive(false);
            }
        }

        public void ResetPlayerEnd(long winnerAddChips)
        {
            // Alias of resetPlayerFive.
            resetPlayerFive(winnerAddChips);
        }

        #endregion//Player的私有方法

        #region Setter
        // 玩家的模式
        public bool IsSelfPlayerPokerWatch()
        {
            // The same test as IsSelfPlayerPokerGame: true whenever the two panel fields refer to
            // different objects, including when only one is null.
            if (mUIGame4PlayerPokerWatch != mUIGame4PlayerPokerGame)
            {
                return true;
            }
            return false;
        }

        public void ResetPlayerMode(PlayerMode mode, bool isActive)
        {
            // ClearPlayer runs before the mode changes. The SetActive that follows triggers
            // OnEnable or OnDisable, which adds or removes the button listeners.
            ClearPlayer();
            mMode = mode;
            gameObject.SetActive(isActive);
        }

        public void SetPlayerMode(PlayerMode mode, bool isActive)
        {
            // Alias of ResetPlayerMode.
            ResetPlayerMode(mode, isActive);
        }

        public bool IsSelfPlayerPokerGame()
        {
            // true when the two panel fields differ. GameBestResult logs when this is false, and
            // MappingCards logs when it is true.
            if (mUIGame4PlayerPokerWatch != mUIGame4PlayerPokerGame)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// 游戏结束初始化TurnChip
        /// </summary>
        public void TheEndResetTurnChip()
        {
            // Does the same as ResetTurnChip.
            mTurnAllChip = 0;
        }

        /// <summary>
        /// 获得本轮积分
        /// </summary>
        /// <returns></returns>
        public long GetTurnChip()
        {
            // Returns the same value as GetMyTurnJetton.
            return mTurnAllChip;
        }

        /// <summary>
        /// 设置获得的分数
        /// </summary>
        /// <param name="score1"></param>
        /// <param name="score2"></param>
        /// <param name="score3"></param>
        public void SetGetScore(long score1, long score2, long score3)
        {
            // The three scores go to the current mode's panel unchanged.
            if (mMode == PlayerMode.enPlayerMode_Game)
            {
                if (mUIGame4PlayerPokerGame != null)
                {
                    mUIGame4PlayerPokerGame.GameOverChangeChips(score1, score2, score3);
                }
            }
            else if (mMode == PlayerMode.enPlayerMode_Watch)
            {
                if (mUIGame4PlayerPokerWatch != null)
                {
                    mUIGame4PlayerPokerWatch.GameOverChangeChips(score1, score2, score3);
                }
            }
        }

        public void SetPlayerScore(long score1, long score2, long score3)
        {
            // Alias of SetGetScore.
            SetGetScore(score1, score2, score3);
        }

        /// <summary>
        /// 播放筹码从玩家动画
        /// </summary>
        public void PlayCoinFromPlayer(UIGame5PlayerChip.CoinBeginPosType coinBeginPosType, bool isDirect = false)
        {
            // A seat not in the hand plays no coin animation. It hides the table chips, but only
            // when the start-up chip's local Y scale is exactly 1, and returns.
            if (!mIsPlaying)
            {
                if (mPlayerStartUpChip.transform.localScale.y == 1)
                {
                    mPlayerStartUpChip.HideTableChips();
                }
                return;
            }
            if (mMode == PlayerMode.enPlayerMode_Game)
            {
                if (mUIGame4PlayerPokerGame != null)
                {
                    mUIGame4PlayerPokerGame.PlayCoinFromPlayer(coinBeginPosType, isDirect);
                }
            }
            else if (mMode == PlayerMode.enPlayerMode_Watch)
            {
                if (mUIGame4PlayerPokerWatch != null)
                {
                    mUIGame4PlayerPokerWatch.PlayCoinFromPlayer(coinBeginPosType, isDirect);
                }
            }
        }

        public void PlayCoinFromPlayerPos(UIGame5PlayerChip.CoinBeginPosType coinBeginPosType, bool isDirect = false)
        {
            // Alias of PlayCoinFromPlayer.
            PlayCoinFromPlayer(coinBeginPosType, isDirect);
        }

        /// <summary>
        /// 本轮有下注时播放筹码动画
        /// </summary>
        public void PlayTurnCoin(UIGame5PlayerChip.CoinBeginPosType coinBeginPosType)
        {
            // Only a round with a non-zero total animates. It goes through PlayCoinFromPlayer, so
            // the seat must also be playing, and it uses the direct form (isDirect true).
            if (mTurnAllChip != 0)
            {
                PlayCoinFromPlayerPos(coinBeginPosType, true);
            }
        }

        public void PlayTurnChipFromPlayer(UIGame5PlayerChip.CoinBeginPosType coinBeginPosType)
        {
            // Alias of PlayTurnCoin.
            PlayTurnCoin(coinBeginPosType);
        }

        /// <summary>
        /// 显示气泡
        /// </summary>
        /// <param name="enable"></param>
        public void SetPanelEffect(bool enable)
        {
            // Makes the same SetWaitMessage call as IsShowWatch.
            if (mMode == PlayerMode.enPlayerMode_Game)
            {
                if (mUIGame4PlayerPokerGame != null)
                {
                    mUIGame4PlayerPokerGame.SetWaitMessage(enable);
                }
            }
            else if (mMode == PlayerMode.enPlayerMode_Watch)
            {
                if (mUIGame4PlayerPokerWatch != null)
                {
                    mUIGame4PlayerPokerWatch.SetWaitMessage(enable);
                }
            }
        }

        public void CheckResetDiscardTimer()
        {
            // Only the seat named as the own seat (see IsSelfPlayer), with its game panel active,
            // resets the discard timer. CheckPanelEffect runs the same test and the same call.
            if (mUIGame4PlayerPokerGame != null && mUIGame4PlayerPokerGame.gameObject.activeSelf)
            {
                if (IsSelfPlayer)
                {
                    mUIGame4PlayerPokerGame.ResetDiscardTimer();
                }
            }
        }

        public void ResetToIdle()
        {
            // ClearBeginGameChip calls mPlayerStartUpChip without a null check. Running DOTween
            // moves are not stopped here; KillPlayerMove does that.
            ClearBeginGameChip();

            if (mUIGame4PlayerPokerGame != null)
            {
                mUIGame4PlayerPokerGame.HideDiDiCutdown();
            }

            // The watch panel's countdown is only hidden when it is a separate, assigned
            // component, so a shared panel is not hidden twice.
            if (mUIGame4PlayerPokerWatch != mUIGame4PlayerPokerGame && mUIGame4PlayerPokerWatch != null)
            {
                mUIGame4PlayerPokerWatch.HideDiDiCutdown();
            }

            if (mPlayerMoveCor != null)
            {
                StopCoroutine(mPlayerMoveCor);
            }

            ClearPanel();
        }

        public void ResetPlayerIdle()
        {
            // Alias of ResetToIdle.
            ResetToIdle();
        }

        public void CheckPanelEffect()
        {
            // The same guard and call as CheckResetDiscardTimer.
            if (mUIGame4PlayerPokerGame != null && mUIGame4PlayerPokerGame.gameObject.activeSelf && IsSelfPlayer)
            {
                mUIGame4PlayerPokerGame.ResetDiscardTimer();
            }
        }

        /// <summary>
        /// 玩家出牌
        /// </summary>
        internal void PlayerDiscard(int cardIndex)
        {
            // Picks the panel by which one is active, not by mMode, and the game panel wins when
            // both are active. The watch panel always plays the discard as not-self.
            if (mUIGame4PlayerPokerGame != null && mUIGame4PlayerPokerGame.gameObject.activeSelf)
            {
                mUIGame4PlayerPokerGame.PlayDiscard(IsSelfPlayer, cardIndex);
            }
            else if (mUIGame4PlayerPokerWatch != null && mUIGame4PlayerPokerWatch.gameObject.activeSelf)
            {
                mUIGame4PlayerPokerWatch.PlayDiscard(false, cardIndex);
            }
        }

        internal void DiscardCard(int cardIndex)
        {
            // Alias of PlayerDiscard.
            PlayerDiscard(cardIndex);
        }

        /// <summary>
        /// 重置当前显示的手牌
        /// </summary>
        public void ResetPlayerCards()
        {
            // Like PlayerDiscard, this picks the active panel and prefers the game panel.
            if (mUIGame4PlayerPokerGame != null && mUIGame4PlayerPokerGame.gameObject.activeSelf)
            {
                mUIGame4PlayerPokerGame.ResetCard();
            }
            else if (mUIGame4PlayerPokerWatch != null && mUIGame4PlayerPokerWatch.gameObject.activeSelf)
            {
                mUIGame4PlayerPokerWatch.ResetCard();
            }
        }

        public void ClearPlayerCards()
        {
            // Alias of ResetPlayerCards.
            ResetPlayerCards();
        }

        /// <summary>
        /// 获得Player身上的UIGame4SendCardAnimation组件
        /// </summary>
        /// <returns></returns>
        public UIGame5SendCardAnimation GetSendCards()
        {
            // Returns the same thing as GetSendCardAnimation: the current mode's panel's
            // component, or null.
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

        public void ShowSendCards()
        {
            // A missing panel or a mode that is neither game nor watch gives null, and then
            // nothing happens.
            var sendCards = GetSendCards();
            if (sendCards != null)
            {
                sendCards.ShowCards();
            }
        }

        public void ShowPlayerCards()
        {
            // Alias of ShowSendCards.
            ShowSendCards();
        }

        public void HideSendCards()
        {
            // Same null handling as ShowSendCards.
            var sendCards = GetSendCards();
            if (sendCards != null)
            {
                sendCards.HideCards();
            }
        }

        public void HidePlayerCards()
        {
            // Alias of HideSendCards.
            HideSendCards();
        }

        /// <summary>
        /// 玩家弃牌
        /// </summary>
        public void ActionFold()
        {
            // Grays the head on the current mode's panel. The fold flag is only set when that
            // panel exists, so with no panel GameBestResult still runs.
            if (mMode == PlayerMode.enPlayerMode_Game)
            {
                if (mUIGame4PlayerPokerGame != null)
                {
                    mUIGame4PlayerPokerGame.SetHeadGray(true);
                    IsPlayerFold = true;
                }
            }
            else if (mMode == PlayerMode.enPlayerMode_Watch)
            {
                if (mUIGame4PlayerPokerWatch != null)
                {
                    mUIGame4PlayerPokerWatch.SetHeadGray(true);
                    IsPlayerFold = true;
                }
            }
        }

        public void PlayerActionFold()
        {
            // Alias of ActionFold.
            ActionFold();
        }

        /// <summary>
        /// 玩家放弃
        /// </summary>
        public void ActionGiveUp()
        {
            // Like ActionFold, but it shows the give-up mark instead of graying the head. It sets
            // the same fold flag.
            if (mMode == PlayerMode.enPlayerMode_Game)
            {
                if (mUIGame4PlayerPokerGame != null)
                {
                    mUIGame4PlayerPokerGame.ShowGiveUp();
                    IsPlayerFold = true;
                }
            }
            else if (mMode == PlayerMode.enPlayerMode_Watch)
            {
                if (mUIGame4PlayerPokerWatch != null)
                {
                    mUIGame4PlayerPokerWatch.ShowGiveUp();
                    IsPlayerFold = true;
                }
            }
        }

        public void PlayerGiveUp()
        {
            // Alias of ActionGiveUp.
            ActionGiveUp();
        }

        public int getBetState()
        {
            // getBetState and getPlayerBetState return the same field.
            return mBetState;
        }

        public int getPlayerBetState()
        {
            return mBetState;
        }

        /// <summary>
        /// 获得玩家ID
        /// </summary>
        /// <returns></returns>
        public string GetId()
        {
            // Same field as GetPlayerId.
            return mID;
        }

        public long GetMyTurnJetton()
        {
            // Same field as GetTurnChip.
            return mTurnAllChip;
        }

        /// <summary>
        /// 座位号
        /// </summary>
        public int ChairId
        {
            // ChairId and PlayerChairId both return mChairID, which is -1 before ResetPlayer.
            get { return mChairID; }
        }

        public int PlayerChairId
        {
            get { return mChairID; }
        }

        public void ResetToMove(int currentPosition = -1, int roomCount = -1)
        {
            // A roomCount of -1 reads the size from UIGame5Root. For example, ResetToMove(2, 7)
            // stores 7 and places the widget on seat 2's 7-layout widget, while ResetToMove()
            // places it on its own resting point for the current room size.
            mCurRoomCount = roomCount == -1 ? UIGame5Root.Instance.GetRoomCount() : roomCount;
            mCurPosition = currentPosition;
            switch (mCurRoomCount)
            {
                case 5:
                    // With no resting point set for this layout, the widget is deactivated instead
                    // of being moved.
                    if (playerFivePosition == null)
                    {
                        gameObject.SetActive(false);
                    }
                    else
                    {
                        transform.position = currentPosition == -1 ? playerFivePosition.position : UIGame5Root.Instance.GetOtherPlayer(currentPosition).transform.position;
                    }
                    break;
                case 7:
                    if(playerSevenPosition == null)
                    {
                        gameObject.SetActive(false);
                    }
                    else
                    {
                        transform.position = currentPosition == -1 ? playerSevenPosition.position : UIGame5Root.Instance.GetOtherPlayerSeven(currentPosition).transform.position;
                    }
                    break;
                default:
                    // For an unsupported count the position is left as it was, but mCurRoomCount
                    // keeps the bad value for later moves.
                    Debug.LogError("error player postion count :" + mCurRoomCount);
                    break;
            }
            // Only a widget placed at rest lays out its chip and card roots now. A widget that
            // starts elsewhere gets its layout from the OnComplete callback at the end of
            // PlayerMove2Position.
            if (currentPosition == -1)
            {
                if (mPlayerStartUpChip != null)
                {
                    mPlayerStartUpChip.SetChipsRootPosition(mCurRoomCount);
                }

                if (mUIGame4PlayerPokerGame != null)
                {
                    mUIGame4PlayerPokerGame.SetCardRootDisplay(mCurRoomCount, mIsPlaying);
                }

                if (mUIGame4PlayerPokerWatch != null)
                {
                    mUIGame4PlayerPokerWatch.SetCardRootDisplay(mCurRoomCount, mIsPlaying);
                }
            }
        }

        public void ResetPlayerPosition(int currentPosition = -1, int roomCount = -1)
        {
            // Alias of ResetToMove.
            ResetToMove(currentPosition, roomCount);
        }

        public void ClearBeginGameChip()
        {
            // ClearBeginGameChip and InitBeginGameChip make the same call.
            mPlayerStartUpChip.Init(true);
        }

        public void InitBeginGameChip()
        {
            mPlayerStartUpChip.Init(true);
        }

        public void CheckBoardOut()
        {
            // Resets both panels' boards and hides the table chips, whatever the mode.
            if (mUIGame4PlayerPokerGame != null)
            {
                mUIGame4PlayerPokerGame.ResetBoard();
            }

            if (mUIGame4PlayerPokerWatch != null)
            {
                mUIGame4PlayerPokerWatch.ResetBoard();
            }

            if (mPlayerStartUpChip != null)
            {
                mPlayerStartUpChip.HideTableChips();
            }
        }

        public void BoardOut()
        {
            // Alias of CheckBoardOut.
            CheckBoardOut();
        }
        #endregion

        /// <summary>
        /// 检查是否坐下
        /// </summary>
        public void CheckSitDown()
        {
            if (mSitdownRootObj != null)
            {
                // The sit-down root is shown and the button enabled in both branches; only the
                // "jiantou" child changes. With basic chips of 50, a coin total of 99 (below 100)
                // hides it and 100 shows it. The root must have a direct child named "jiantou", or
                // Find returns null and the next call throws.
                mSitdownRootObj.gameObject.SetActive(true);
                if (MonoSingleton<LoginManager>.GetInstance().GetAccountBaseInfo().coin < UIGame5Root.Instance.GetBasicChips() * 2)
                {

                    mSitdownButton.enabled = true;
                    mSitdownRootObj.transform.Find("jiantou").gameObject.SetActive(false);
                }
                else
                {
                    mSitdownButton.enabled = true;
                    mSitdownRootObj.transform.Find("jiantou").gameObject.SetActive(true);
                }
            }
        }

        public void RefleshSitDown()
        {
            // Alias of CheckSitDown.
            CheckSitDown();
        }

        public void SetPlayerPlaying(bool bPlayflag)
        {
            // SetPlayerPlaying and SetIsPlaying write the same flag.
            mIsPlaying = bPlayflag;
        }

        public void SetIsPlaying(bool bPlayflag)
        {
            mIsPlaying = bPlayflag;
        }

        public bool IsPlaying()
        {
            // IsPlaying and GetIsPlaying read the same flag.
            return mIsPlaying;
        }

        public bool GetIsPlaying()
        {
            return mIsPlaying;
        }

        public bool IsAutoPlay()
        {
            // Always returns false, as does IsAutoPlaying.
            return false;
        }

        public bool IsAutoPlaying()
        {
            return false;
        }

        public bool IsWatching()
        {
            // true only when this object is active and the seat is in the hand.
            bool isWatching = false;
            if (gameObject.activeSelf && mIsPlaying)
            {
                isWatching = true;
            }
            return isWatching;
        }

        public bool IsPlayerWatching()
        {
            // Alias of IsWatching.
            return IsWatching();
        }

        public void SetTurnChip(long num)
        {
            // Overwrites the round total instead of adding to it, unlike AddTurnChip.
            Debug.LogError("SetTurnChip：" + num);
            mTurnAllChip = num;
        }

        public void UpdateTurnChip(long num)
        {
            // Alias of SetTurnChip.
            SetTurnChip(num);
        }

        /// <summary>
        /// 当游戏还没有开始 玩家的筹码显示
        /// </summary>
        /// <param name="num"></param>
        public void SetPlayerNum(long num)
        {
            // Sets the shown chip count on the current mode's panel with SetChipNum(num, false,
            // true), the same call as SetPlayerMinBet.
            if (mMode == PlayerMode.enPlayerMode_Game)
            {
                if (mUIGame4PlayerPokerGame != null)
                {
                    mUIGame4PlayerPokerGame.SetChipNum(num, false, true);
                }
            }
            else if (mMode == PlayerMode.enPlayerMode_Watch)
            {
                if (mUIGame4PlayerPokerWatch != null)
                {
                    mUIGame4PlayerPokerWatch.SetChipNum(num, false, true);
                }
            }

        }

        /// <summary>
        /// IsPlayerFold and PlayerFold are two names for the same field.
        /// </summary>
        public bool IsPlayerFold
        {
            get { return isPlayerFold; }
            set { isPlayerFold = value; }
        }

        public bool PlayerFold
        {
            get { return isPlayerFold; }
            set { isPlayerFold = value; }
        }

        public void AddTurnChip(TPBetState iBetState, long iTurnJetton, bool isUpdatePanel = false)
        {
            // waitFlag stays true only when neither panel exists or is active. In that case a
            // positive amount is shown on the start-up chip instead, in its FOLD state.
            var waitFlag = true;
            if (mUIGame4PlayerPokerGame != null)
            {
                if (mUIGame4PlayerPokerGame.gameObject.activeSelf)
                {
                    waitFlag = false;
                }
            }
            if (mUIGame4PlayerPokerWatch != null)
            {
                if (mUIGame4PlayerPokerWatch.gameObject.activeSelf)
                {
                    waitFlag = false;
                }
            }
            if (waitFlag && iTurnJetton > 0)
            {
                mPlayerStartUpChip.ShowSelfState(PLAYER_CHIP_TYPE.FOLD, iTurnJetton, false);
            }

            Debug.LogError("AddTurnChip：" + iTurnJetton);
            // The round total accumulates. For example, 200 already bet plus an iTurnJetton of 100
            // gives 300, and that total, not the 100, goes to the panel's SetBetState.
            mTurnAllChip += iTurnJetton;
            // The enum is stored as its int value, so getBetState returns that number.
            mBetState = (int)iBetState;

            if (mMode == PlayerMode.enPlayerMode_Game)
            {
                if (mUIGame4PlayerPokerGame != null)
                {
                    mUIGame4PlayerPokerGame.SetBetState(iBetState, mTurnAllChip, isUpdatePanel);
                }
            }
            else if (mMode == PlayerMode.enPlayerMode_Watch)
            {
                if (mUIGame4PlayerPokerWatch != null)
                {
                    mUIGame4PlayerPokerWatch.SetBetState(iBetState, mTurnAllChip, isUpdatePanel);
                }
            }
        }

        public void AddPlayerTurnChip(TPBetState iBetState, long iTurnJetton, bool isUpdatePanel = false)
        {
            // Alias of AddTurnChip.
            AddTurnChip(iBetState, iTurnJetton, isUpdatePanel);
        }

        public Transform GetSendCardPos()
        {
            // Returns the panel transform of the current mode's panel as a card target, or null
            // when there is none.
            if (mMode == PlayerMode.enPlayerMode_Game)
            {
                if (mUIGame4PlayerPokerGame != null)
                {
                    return mUIGame4PlayerPokerGame.GetPanelTransform();
                }
            }
            else if (mMode == PlayerMode.enPlayerMode_Watch)
            {
                if (mUIGame4PlayerPokerWatch != null)
                {
                    return mUIGame4PlayerPokerWatch.GetPanelTransform();
                }
            }
            return null;
        }

        public Transform GetSendCardTransform()
        {
            // Alias of GetSendCardPos.
            return GetSendCardPos();
        }

        public void MappingCards(int[] cards, bool isAni)
        {
            // Logs an error when the two panel fields differ, the opposite of GameBestResult's
            // check, and still shows the cards.
            if (IsSelfPlayerPokerGame())
            {
                Debug.LogError("该Player是0的玩家:" + mChairID + ":" + mID + ":");
            }
            if (mMode == PlayerMode.enPlayerMode_Game)
            {
                if (mUIGame4PlayerPokerGame != null)
                {
                    mUIGame4PlayerPokerGame.ShowImage(cards, isAni);
                }
            }
            else if (mMode == PlayerMode.enPlayerMode_Watch)
            {
                if (mUIGame4PlayerPokerWatch != null)
                {
                    mUIGame4PlayerPokerWatch.ShowImage(cards, isAni);
                }
            }
        }

        public void SetMappingCards(int[] cards, bool isAni)
        {
            // Alias of MappingCards.
            MappingCards(cards, isAni);
        }

        public long GetPlayerNum()
        {
            // Reads the chip count the current mode's panel is showing. A missing panel or a mode
            // that is neither game nor watch gives 0.
            if (mMode == PlayerMode.enPlayerMode_Game)
            {
                if (mUIGame4PlayerPokerGame != null)
                {
                    return mUIGame4PlayerPokerGame.GetCurJumpChips();
                }
            }
            else if (mMode == PlayerMode.enPlayerMode_Watch)
            {
                if (mUIGame4PlayerPokerWatch != null)
                {
                    return mUIGame4PlayerPokerWatch.GetCurJumpChips();
                }
            }
            return 0;
        }

        public long GetPlayerTotalChips()
        {
            // Alias of GetPlayerNum.
            return GetPlayerNum();
        }

        public UIGame5SendCardAnimation GetSendCardAnimation()
        {
            // The same lookup as GetSendCards.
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

        public void ResetHandCards()
        {
            // SetDiscardPlayerReady on the current mode's panel only.
            if (mMode == PlayerMode.enPlayerMode_Game)
            {
                if (mUIGame4PlayerPokerGame != null)
                {
                    mUIGame4PlayerPokerGame.SetDiscardPlayerReady();
                }
            }
            else if (mMode == PlayerMode.enPlayerMode_Watch)
            {
                if (mUIGame4PlayerPokerWatch != null)
                {
                    mUIGame4PlayerPokerWatch.SetDiscardPlayerReady();
                }
            }
        }

        public void ResetDiscardCards()
        {
            // Alias of ResetHandCards.
            ResetHandCards();
        }

        /// <summary>
        /// 初始化本局筹码下注
        /// </summary>
        public void ResetTurnChip()
        {
            // Zeroes the round total without touching mBetState or the panels.
            mTurnAllChip = 0;
        }

        /// <summary>
        /// 清理两个面板的显示
        /// </summary>
        public void ClearPanel()
        {
            // Clears both panels, whatever the mode. A shared component is cleared twice.
            if (mUIGame4PlayerPokerGame != null)
            {
                mUIGame4PlayerPokerGame.ClearPanel();
            }

            if (mUIGame4PlayerPokerWatch != null)
            {
                mUIGame4PlayerPokerWatch.ClearPanel();
            }
        }

        public void ClearPlayerPanel()
        {
            // Alias of ClearPanel.
            ClearPanel();
        }

        public void IsShowWatch(bool isShow)
        {
            // The same SetWaitMessage dispatch as SetPanelEffect.
            if (mMode == PlayerMode.enPlayerMode_Game)
            {
                if (mUIGame4PlayerPokerGame != null)
                {
                    mUIGame4PlayerPokerGame.SetWaitMessage(isShow);
                }
            }
            else if (mMode == PlayerMode.enPlayerMode_Watch)
            {
                if (mUIGame4PlayerPokerWatch != null)
                {
                    mUIGame4PlayerPokerWatch.SetWaitMessage(isShow);
                }
            }
        }

        public bool IsSelfPlayer
        {
            get
            {
                // Decides "own seat" by game mode plus the exact object name "PlayerInfo_0 (0)".
                // Renaming that object changes the result. IsSelf runs the same test.
                if (mMode == PlayerMode.enPlayerMode_Game && gameObject.name == "PlayerInfo_0 (0)")
                {
                    return true;
                }
                return false;
            }
        }

        public bool IsSelf
        {
            get
            {
                // The same test as IsSelfPlayer.
                if (mMode == PlayerMode.enPlayerMode_Game && gameObject.name == "PlayerInfo_0 (0)")
                {
                    return true;
                }
                return false;
            }
        }

        /// <summary>The seat is the player's own chair (the lobby's self chair), in game mode.</summary>
        public bool isMe()
        {
            // Unlike IsSelfPlayer, this compares the chair number with the lobby's self chair
            // instead of reading the object name.
            return mMode == PlayerMode.enPlayerMode_Game && mChairID == MonoSingleton<LobbyManager>.GetInstance().GetSelfChair();
        }

        /// <summary>
        /// 显示结果文字
        /// </summary>
        public void ShowResultText(string text, float time = -1)
        {
            // Only game mode with two separate panel components shows the text. The game panel is
            // then called without a null check.
            if (mUIGame4PlayerPokerGame != mUIGame4PlayerPokerWatch && mMode == PlayerMode.enPlayerMode_Game)
            {
                mUIGame4PlayerPokerGame.ShowPokerTypeAndFee(text, time);
            }
        }

        public void ShowPlayerResultText(string text, float time = -1)
        {
            // Alias of ShowResultText.
            ShowResultText(text, time);
        }

        public void PlayCoinEndPosAnimation()
        {
            // Plays the coin end-position animation on the current mode's panel.
            if (mMode == PlayerMode.enPlayerMode_Game)
            {
                if (mUIGame4PlayerPokerGame != null)
                {
                    mUIGame4PlayerPokerGame.PlayCoinEndPos();
                }
            }
            else if (mMode == PlayerMode.enPlayerMode_Watch)
            {
                if (mUIGame4PlayerPokerWatch != null)
                {
                    mUIGame4PlayerPokerWatch.PlayCoinEndPos();
                }
            }
        }

        public void PlayPlayerCoinEndPos()
        {
            // Alias of PlayCoinEndPosAnimation.
            PlayCoinEndPosAnimation();
        }

        public string GetPlayerName()
        {
            // GetPlayerName and GetName return the same field, which is empty after ClearPlayer.
            return mName;
        }

        public string GetName()
        {
            return mName;
        }

        /// <summary>The own fourth card shown by the table turns face up on the seat.</summary>
        public void ShowFourthCard(int card)
        {
            // Goes to the game panel only, whatever mMode holds.
            if (mUIGame4PlayerPokerGame != null)
            {
                mUIGame4PlayerPokerGame.ShowFourthCard(card);
            }
        }
    }
}
