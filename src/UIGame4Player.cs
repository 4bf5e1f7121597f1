/*
 * Drives one seat of a Texas poker table UI: it holds the seat's chair, room, member identity,
 * chip total for the round, bet state and playing flag, and shows the seat through one of two
 * poker views picked by mMode (Game or Watch). Most public methods only forward to the view that
 * matches mMode and skip the call when that view reference is null. Empty seats show either the
 * invite root or the sit-down root, and occupied seats show the poker root. A seat is set up with
 * SetMode or SetModeActive first, which clears data and fixes the mode, then filled with
 * SetPlayerPosInto or SetPlayerInfo, fed chips through AddTurnChip, and emptied with OnOut or
 * PlayerOut. Many public methods come in pairs with identical bodies, so a change to one usually
 * has to be made to its twin too.
 */
using DG.Tweening;
using ClientProto;
using TexaspokerProto;
using UnityEngine;
using UnityEngine.UI;

public class UIGame4Player : MonoBehaviour
{
    [SerializeField]
    private UIGame4PlayerPoker mUIGame4PlayerPokerGame;
    [SerializeField]
    private UIGame4PlayerPoker mUIGame4PlayerPokerWatch;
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
    [SerializeField]
    private UIGame4Talk mTalk;
    [SerializeField]
    private UIGame4PlayerChip mPlayerStartUpChip;

    /// <summary>
    /// Stays -1 until SetPlayerPosInto or SetPlayerInfo assigns a chair. ClearData leaves it
    /// unchanged.
    /// </summary>
    int mChairID = -1;
    /// <summary>
    /// Holds the enum default until SetMode or SetModeActive runs. If it is neither Game nor Watch,
    /// every mode-switched method does nothing and the getters return 0 or null.
    /// </summary>
    PlayerMode mMode;
    /// <summary>
    /// Passed to the take-coin page when the local user sits down at this chair.
    /// </summary>
    string mRoomID;
    string mID = string.Empty;
    string mName = string.Empty;
    /// <summary>
    /// Running chip total for the current round. AddTurnChip adds to it, the SetTurnChip pair
    /// overwrites it, and ClearTurnChip, RemoveTurnChip and ClearData set it to zero.
    /// </summary>
    long mTurnAllChip = 0;
    /// <summary>
    /// Holds a TPBetState value cast to int by AddTurnChip. Zero is the reset value used by
    /// ResetBetState and ClearBetState.
    /// </summary>
    int mBetState = 0;
    /// <summary>
    /// Sent to the view by SetCoinPool and read by IsActivePlaying and IsInGame. OnOut and
    /// ClearData reset it to false.
    /// </summary>
    bool mIsPlaying = false;

    #region GET
    //GET
    public string GetID()
    {
        return mID;
    }

    public string GetName()
    {
        return mName;
    }

    public int GetPlayerBetState()
    {
        return mBetState;
    }

    public int GetChairID()
    {
        return mChairID;
    }

    public bool IsPlaying()
    {
        return mIsPlaying;
    }

    public long GetTurnChip()
    {
        return mTurnAllChip;
    }
    #endregion

    #region 公开
    //公开
    void ClearData()
    {
        mID = string.Empty;
        mName = string.Empty;
        mTurnAllChip = 0;
        mIsPlaying = false;
    }

    /// <summary>
    /// Resets the chip display, then both views, then their cards. The inequality check keeps a
    /// view shared by both fields from being reset twice. SetPlayerPosInto and SetPlayerInfo call
    /// this before filling the seat, so the views start blank.
    /// </summary>
    public void Init()
    {
        InitChipPoolSetting();
        if (mUIGame4PlayerPokerGame != null)
        {
            mUIGame4PlayerPokerGame.ResetPlayer();
        }
        if (mUIGame4PlayerPokerWatch != mUIGame4PlayerPokerGame && mUIGame4PlayerPokerWatch != null)
        {
            mUIGame4PlayerPokerWatch.ResetPlayer();
        }
        ClearCardPoker();
    }

    /// <summary>
    /// 初始化玩家状态
    /// </summary>
    public void ShowInitState()
    {
        // Same steps as Init.
        InitChipPoolSetting();
        if (mUIGame4PlayerPokerGame != null)
        {
            mUIGame4PlayerPokerGame.ResetPlayer();
        }
        if (mUIGame4PlayerPokerWatch != mUIGame4PlayerPokerGame && mUIGame4PlayerPokerWatch != null)
        {
            mUIGame4PlayerPokerWatch.ResetPlayer();
        }
        ClearCardPoker();
    }

    /// <summary>
    /// Empties the seat. It clears the playing flag, hides the poker root, shows the empty-seat
    /// block for the current mode, clears cards and data, then shows the chips left behind and
    /// resets and hides the views.
    /// </summary>
    public void OnOut(long iTurnJetton)
    {
        mIsPlaying = false;
        if (mPokerRootObj != null)
        {
            mPokerRootObj.gameObject.SetActive(false);
        }

        // An empty seat shows the invite block in Game mode and the sit-down block in Watch mode.
        // Other modes change neither block.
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
                SitDownActive();
            }
        }

        ClearCardPoker();
        // ClearData has already zeroed mTurnAllChip by this point, so the amount drawn below comes
        // from the parameter and not from the field.
        ClearData();
        Debug.LogError("iTurnJetton:" + iTurnJetton);
        // Leaving with 200 in front draws RefreshChip(FOLD, 200, true). Leaving with 0 or less
        // draws nothing.
        if (iTurnJetton > 0)
        {
            mPlayerStartUpChip.RefreshChip(ChouMaType.FOLD, iTurnJetton, true);
        }

        if (mUIGame4PlayerPokerWatch != null)
        {
            mUIGame4PlayerPokerWatch.ResetPlayer();
        }
        // Resets the game view only when it is a separate object from the watch view, which was
        // reset just above.
        if (mUIGame4PlayerPokerGame != mUIGame4PlayerPokerWatch)
        {
            mUIGame4PlayerPokerGame.ResetPlayer();
        }

        // The watch view is hidden after the reset, which leaves only the game view able to show
        // the empty seat.
        if (mUIGame4PlayerPokerWatch != null)
        {
            mUIGame4PlayerPokerWatch.gameObject.SetActive(false);
        }
    }

    //按钮交互
    void OnInvitePassed()
    {
        SoundManager.GetInstance().PlayEffect(SoundType.BUTTON_CLICK);
        Debug.Log("邀请好友");
    }

    /// <summary>
    /// Click handler for the sit-down button. It reads the minimum and maximum buy-in from the
    /// room's fixRoomPrivate JSON and opens the take-coin page for this chair and room.
    /// </summary>
    void OnSitDown()
    {
        SC_CMD_ROOM_ENTER_body roomInfo = LobbyManager.GetInstance().GetEnterRoomBody();
        FixRoomTexasInfo fixTexasInfo = JsonUtility.FromJson<FixRoomTexasInfo>(roomInfo.roomInfo.fixRoomPrivate);
        // With minGold 1000 and an account coin of 800, the tip is shown and the method returns
        // before the click sound plays or any page opens.
        if (LoginManager.GetInstance().GetAccountBaseInfo().coin < fixTexasInfo.minGold)
        {
            UIGame4Root.GetInstance().SetTips(LocManager.GetInstance().GetText(LanguageId.KEY_GAME4_SITDOWN_MONEY_NOT_ENOUGH));
            return;
        }

        Debug.Log("坐下:" + mChairID);
        SoundManager.GetInstance().PlayEffect(SoundType.BUTTON_CLICK);
        long iCoin = LoginManager.GetInstance().GetAccountBaseInfo().coin;

        // OpenPage may return null and the page may lack the component, so both are checked before
        // OpenTakeCoinPage is called with the account coin and the room limits.
        GameObject uiTake = UIManager.OpenPage(UIManager.GetTakeCoinPagePath(), false);
        if (uiTake != null)
        {
            UITakeCoinPage uTake = uiTake.GetComponent<UITakeCoinPage>();
            if (uTake != null)
            {
                uTake.OpenTakeCoinPage(iCoin, fixTexasInfo.minGold, fixTexasInfo.maxGold, roomInfo.gameid, mRoomID, 1, mChairID, true, 0);
            }
        }
    }

    //外部
    public void SetPlayerBetState(int iBetState)
    {
        mBetState = iBetState;
    }

    /// <summary>
    /// Sets the flag only. SetPlayerPlayingWithBackground has the same body.
    /// </summary>
    public void SetPlayerPlaying(bool bPlaying)
    {
        mIsPlaying = bPlaying;
    }

    public void SetPlayerPlayingWithBackground(bool bPlaying)
    {
        mIsPlaying = bPlaying;
    }

    /// <summary>
    /// Forwards only when the two views are different objects and the mode is Game. In Watch mode,
    /// or with a shared view, the call does nothing. SetTempRotate has the same body.
    /// </summary>
    public void SetTempData(string iID, float fTempRoate)
    {
        if (mUIGame4PlayerPokerGame != mUIGame4PlayerPokerWatch)
        {
            if (mMode == PlayerMode.enPlayerMode_Game)
            {
                mUIGame4PlayerPokerGame.SetPlayerTempRotate(iID, fTempRoate);
            }
        }
    }

    public void SetTempRotate(string iID, float fTempRoate)
    {
        if (mUIGame4PlayerPokerGame != mUIGame4PlayerPokerWatch)
        {
            if (mMode == PlayerMode.enPlayerMode_Game)
            {
                mUIGame4PlayerPokerGame.SetPlayerTempRotate(iID, fTempRoate);
            }
        }
    }

    /// <summary>
    /// Logs an error when both view fields point to one object, but goes on to forward the cards to
    /// the view of the current mode anyway. ShowPlayerCardPokers has the same body.
    /// </summary>
    public void SetPlayerCardPokers(int[] iCardInfo, bool isVertical = false, float angle = 0)
    {
        if (!GetCurWatchState())
        {
            Debug.LogError("该Player不是0的玩家:" + mChairID + ":" + mID + ":");
        }

        if (mMode == PlayerMode.enPlayerMode_Game)
        {
            mUIGame4PlayerPokerGame.SetCardPoker(iCardInfo, isVertical, angle);
        }
        else if (mMode == PlayerMode.enPlayerMode_Watch)
        {
            mUIGame4PlayerPokerWatch.SetCardPoker(iCardInfo, isVertical, angle);
        }
    }

    /// <summary>
    /// Sets the displayed gold on the current mode's view. SetChips has the same body.
    /// </summary>
    public void SetPlayerCoinChip(long iChip)
    {
        Debug.LogError("SetChips:" + GetChairID() + ":" + iChip);
        if (mMode == PlayerMode.enPlayerMode_Game)
        {
            if (mUIGame4PlayerPokerGame != null)
            {
                mUIGame4PlayerPokerGame.SetPlayerGold(iChip);
            }
        }
        else if (mMode == PlayerMode.enPlayerMode_Watch)
        {
            if (mUIGame4PlayerPokerWatch != null)
            {
                mUIGame4PlayerPokerWatch.SetPlayerGold(iChip);
            }
        }
    }

    //获取玩家名称
    public string GetPlayerName()
    {
        return mName;
    }

    //获取ID
    public string GetPlayerID()
    {
        return mID;
    }

    /// <summary>
    /// Overwrites the total without updating any view. A later AddTurnChip adds on top:
    /// SetTurnChip(300) followed by AddTurnChip(state, 100) shows 400.
    /// </summary>
    public void SetTurnChip(long iTurnJetton)
    {
        Debug.LogError("SetTurnChip：" + iTurnJetton);
        mTurnAllChip = iTurnJetton;
    }

    /// <summary>
    /// Adds a bet to the round total, stores the bet state, and pushes both to the current mode's
    /// view. When no poker view is visible, the amount is drawn on the chip display instead.
    /// </summary>
    public void AddTurnChip(TPBetState iBetState, long iChipNum)
    {
        // bHidePoker stays true only when neither view's own GameObject is active; activeSelf
        // ignores the parents' state.
        bool bHidePoker = true;
        if (mUIGame4PlayerPokerGame != null)
        {
            if (mUIGame4PlayerPokerGame.gameObject.activeSelf)
            {
                bHidePoker = false;
            }
        }
        if (mUIGame4PlayerPokerWatch != null)
        {
            if (mUIGame4PlayerPokerWatch.gameObject.activeSelf)
            {
                bHidePoker = false;
            }
        }
        if (bHidePoker)
        {
            // A zero or negative amount draws nothing here, but it is still added to the total and
            // still changes the bet state below.
            if (iChipNum > 0)
            {
                mPlayerStartUpChip.RefreshChip(ChouMaType.FOLD, iChipNum, false);
            }
        }
        Debug.LogError("AddTurnChip：" + iChipNum);

        // With a total of 50 and iChipNum 100, the total becomes 150, and SetPlayerState receives
        // 150 rather than 100.
        mTurnAllChip += iChipNum;
        
        mBetState = (int)iBetState;

        if (mMode == PlayerMode.enPlayerMode_Game)
        {
            if (mUIGame4PlayerPokerGame != null)
            {
                mUIGame4PlayerPokerGame.SetPlayerState(iBetState, mTurnAllChip);
            }
        }
        else if (mMode == PlayerMode.enPlayerMode_Watch)
        {
            if (mUIGame4PlayerPokerWatch != null)
            {
                mUIGame4PlayerPokerWatch.SetPlayerState(iBetState, mTurnAllChip);
            }
        }
    }

    /// <summary>
    /// Zeroes only the chip total. Bet state is kept until ResetBetState is called. RemoveTurnChip
    /// has the same body.
    /// </summary>
    public void ClearTurnChip()
    {
        Debug.LogError("clearTurnChip");
        mTurnAllChip = 0;
    }

    public void ResetBetState()
    {
        mBetState = 0;
    }

    //获取TurnChip
    public long GetAllCoinPool()
    {
        if (mMode == PlayerMode.enPlayerMode_Game)
        {
            if (mUIGame4PlayerPokerGame != null)
            {
                return mUIGame4PlayerPokerGame.GetTurnChip();
            }
        }
        else if (mMode == PlayerMode.enPlayerMode_Watch)
        {
            if (mUIGame4PlayerPokerWatch != null)
            {
                return mUIGame4PlayerPokerWatch.GetTurnChip();
            }
        }

        return 0;
    }

    //隐藏玩家身上的部分
    public void HidePlayerThings()
    {
        if (mMode == PlayerMode.enPlayerMode_Game)
        {
            if (mUIGame4PlayerPokerGame != null)
            {
                mUIGame4PlayerPokerGame.HidePlayerpocker();
            }
        }
        else if (mMode == PlayerMode.enPlayerMode_Watch)
        {
            if (mUIGame4PlayerPokerWatch != null)
            {
                mUIGame4PlayerPokerWatch.HidePlayerpocker();
            }
        }
    }

    /// <summary>
    /// Returns null when the current mode's view is missing or the mode is unset, so callers must
    /// check the result. GetPlayerSendCardAnimation has the same body.
    /// </summary>
    public UIGame4SendCardAnimation GetSendCardAnimation()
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

    //展示玩家自己的牌
    public void ShowPlayerSelfCard()
    {
        if (mMode == PlayerMode.enPlayerMode_Game)
        {
            if (mUIGame4PlayerPokerGame != null)
            {
                mUIGame4PlayerPokerGame.OpenHandCard();
            }
        }
        else if (mMode == PlayerMode.enPlayerMode_Watch)
        {
            if (mUIGame4PlayerPokerWatch != null)
            {
                mUIGame4PlayerPokerWatch.OpenHandCard();
            }
        }
    }

    //从发牌开始
    public void FromStartSendCard()
    {
        UIGame4SendCardAnimation sendCard = GetSendCardAnimation();
        if (sendCard != null)
        {
            sendCard.FromSendCardEvent();
        }
    }

    /// <summary>
    /// 发出效果
    /// </summary>
    public void SetEmitEffect(int iTargetChairID, int Premium9)
    {
        if (mMode == PlayerMode.enPlayerMode_Game)
        {
            if (mUIGame4PlayerPokerGame != null)
            {
                mUIGame4PlayerPokerGame.SetEmitEffect(iTargetChairID, Premium9);
            }
        }
        else if (mMode == PlayerMode.enPlayerMode_Watch)
        {
            if (mUIGame4PlayerPokerWatch != null)
            {
                mUIGame4PlayerPokerWatch.SetEmitEffect(iTargetChairID, Premium9);
            }
        }
    }

    //是否弃牌了
    public bool IsGiveUPPoker()
    {
        return false;
    }

    /// <summary>
    /// ShowWinEft and HideWinEft, further down, have the same bodies as this method and the next.
    /// </summary>
    public void ShowWinEffect()
    {
        if (mMode == PlayerMode.enPlayerMode_Game)
        {
            if (mUIGame4PlayerPokerGame != null)
            {
                mUIGame4PlayerPokerGame.ShowWinEffect();
            }
        }
        else if (mMode == PlayerMode.enPlayerMode_Watch)
        {
            if (mUIGame4PlayerPokerWatch != null)
            {
                mUIGame4PlayerPokerWatch.ShowWinEffect();
            }
        }
    }

    public void HideWinEffect()
    {
        if (mMode == PlayerMode.enPlayerMode_Game)
        {
            if (mUIGame4PlayerPokerGame != null)
            {
                mUIGame4PlayerPokerGame.HideWinEffect();
            }
        }
        else if (mMode == PlayerMode.enPlayerMode_Watch)
        {
            if (mUIGame4PlayerPokerWatch != null)
            {
                mUIGame4PlayerPokerWatch.HideWinEffect();
            }
        }
    }

    //设置最终牌型结果
    public void SetRoundResult(TexaspokerProto.PotCmpRes comppare)
    {
        if (mMode == PlayerMode.enPlayerMode_Game)
        {
            if (mUIGame4PlayerPokerGame != null)
            {
                mUIGame4PlayerPokerGame.ShowPlayerResultType(comppare);
            }
        }
        else if (mMode == PlayerMode.enPlayerMode_Watch)
        {
            if (mUIGame4PlayerPokerWatch != null)
            {
                mUIGame4PlayerPokerWatch.ShowPlayerResultType(comppare);
            }
        }
    }

    /// <summary>
    /// Clears cards on both views regardless of mode, so neither view keeps cards from an earlier
    /// mode. ClearPlayerAction has the same body.
    /// </summary>
    public void ClearCardPoker()
    {
        if (mUIGame4PlayerPokerGame != null)
        {
            mUIGame4PlayerPokerGame.ClearCardPoker();
        }
        if (mUIGame4PlayerPokerWatch != null)
        {
            mUIGame4PlayerPokerWatch.ClearCardPoker();
        }
    }


    public void DealCard()
    {
        UIGame4SendCardAnimation sendCard = GetSendCardAnimation();
        if (sendCard != null)
        {
            sendCard.FromSendCardEvent();
        }
    }

    /// <summary>
    /// The log check here is the reverse of the one in SetPlayerCardPokers: it fires when the two
    /// views are different objects. The cards are forwarded in either case. InitPlayerCardPoker has
    /// the same body.
    /// </summary>
    public void OnInitCardPoker(int[] iCardInfo, bool isVertical)
    {
        if (GetCurWatchState())
        {
            Debug.LogError("该Player是0的玩家:" + mChairID + ":" + mID + ":");
        }

        if (mMode == PlayerMode.enPlayerMode_Game)
        {
            if (mUIGame4PlayerPokerGame != null)
            {
                mUIGame4PlayerPokerGame.InitCardPoker(iCardInfo, isVertical);
            }
        }
        else if (mMode == PlayerMode.enPlayerMode_Watch)
        {
            if (mUIGame4PlayerPokerWatch != null)
            {
                mUIGame4PlayerPokerWatch.InitCardPoker(iCardInfo, isVertical);
            }
        }
    }

    //发牌
    public void OpenLvSePlayerPoker()
    {
        if (mMode == PlayerMode.enPlayerMode_Game)
        {
            if (mUIGame4PlayerPokerGame != null)
            {
                mUIGame4PlayerPokerGame.PlayOpenPokerAnimation();
            }
        }
        else if (mMode == PlayerMode.enPlayerMode_Watch)
        {
            if (mUIGame4PlayerPokerWatch != null)
            {
                mUIGame4PlayerPokerWatch.PlayOpenPokerAnimation();
            }
        }
    }

    //获取扑克位置
    public Transform GetPocker()
    {
        if (mMode == PlayerMode.enPlayerMode_Game)
        {
            if (mUIGame4PlayerPokerGame != null)
            {
                return mUIGame4PlayerPokerGame.GetPokerResult();
            }
        }
        else if (mMode == PlayerMode.enPlayerMode_Watch)
        {
            if (mUIGame4PlayerPokerWatch != null)
            {
                return mUIGame4PlayerPokerWatch.GetPokerResult();
            }
        }
        return null;
    }

    /// <summary>
    /// When active is true, shows the banker mark on the current mode's view and returns its tween,
    /// aimed at posPokerTrans. When active is false, clears the mark on both views and returns
    /// null. The true branch also returns null if the view is missing, so callers should check
    /// before chaining on the tween. OutLvSeTweenAnim has the same body.
    /// </summary>
    public Tween OutLvSeTween(bool active, Transform posPokerTrans, bool freeByPoker = false)
    {
        if (active)
        {
            if (mMode == PlayerMode.enPlayerMode_Game)
            {
                if (mUIGame4PlayerPokerGame != null)
                {
                    return mUIGame4PlayerPokerGame.SetBankerMark(true, posPokerTrans, freeByPoker);
                }
            }
            else if (mMode == PlayerMode.enPlayerMode_Watch)
            {
                if (mUIGame4PlayerPokerWatch != null)
                {
                    return mUIGame4PlayerPokerWatch.SetBankerMark(true, posPokerTrans, freeByPoker);
                }
            }
        }
        else
        {
            if (mUIGame4PlayerPokerGame != null)
            {
                mUIGame4PlayerPokerGame.SetBankerMark(false, null, false);
            }
            if (mUIGame4PlayerPokerWatch != null)
            {
                mUIGame4PlayerPokerWatch.SetBankerMark(false, null, false);
            }
        }
        return null;
    }

    /// <summary>
    /// Grays or ungrays the head on the current mode's view. SetHeaderState has the same body.
    /// </summary>
    public void SetPlayerHeaderState(bool b)
    {
        if (mMode == PlayerMode.enPlayerMode_Game)
        {
            if (mUIGame4PlayerPokerGame != null)
            {
                mUIGame4PlayerPokerGame.SetHeadGray(b);
            }
        }
        else if (mMode == PlayerMode.enPlayerMode_Watch)
        {
            if (mUIGame4PlayerPokerWatch != null)
            {
                mUIGame4PlayerPokerWatch.SetHeadGray(b);
            }
        }
    }

    /// <summary>
    /// Sets up the local player's own seat. It always uses the game view, whatever mMode is, and
    /// hides the watch view first. seat must be non-null because bIsSet is read from it.
    /// </summary>
    public void SetIsMeLocalPlayerState(hisMemberInfo seat, bool b)
    {

        if (mUIGame4PlayerPokerWatch != null)
        {
            mUIGame4PlayerPokerWatch.gameObject.SetActive(false);
        }
        if (mUIGame4PlayerPokerGame != null)
        {
            mUIGame4PlayerPokerGame.gameObject.SetActive(true);
        }

        // A set seat shows the poker root and loads the record into the game view. An unset seat
        // shows the invite block and resets the game view to its local default.
        if (seat.bIsSet)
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
            mUIGame4PlayerPokerGame.UpdateByHisMemberInfo(seat, b);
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
            mUIGame4PlayerPokerGame.InitLocalPlayerState();
        }
    }

    /// <summary>
    /// Forwards to the talk bubble without checking mode or whether the seat is occupied. ShowTalk
    /// has the same body.
    /// </summary>
    public void SendTalk(bool active, string str, Sprite[] emjSptites)
    {
        mTalk.ShowTalk(active, str, emjSptites);
    }

    /// <summary>
    /// 设置是否显示邀请坐下模块
    /// </summary>
    /// <param name="iState"></param>
    public void SetInviteSitDown(bool iState)
    {
        if (iState)
        {
            if (mInviteRootObj != null)
            {
                if (mInviteRootObj.gameObject.activeSelf)
                {
                    mInviteRootObj.gameObject.SetActive(false);
                    if (mSitdownRootObj != null)
                    {
                        SitDownActive();
                    }
                }
            }
        }
        else
        {
            if (mSitdownRootObj != null)
            {
                if (mSitdownRootObj.gameObject.activeSelf)
                {
                    mSitdownRootObj.gameObject.SetActive(false);
                    if (mInviteRootObj != null)
                    {
                        mInviteRootObj.gameObject.SetActive(true);
                    }
                }
            }
        }
    }


    /// <summary>
    /// Binds the seat to a chair and room, resets it through Init, then shows the member or the
    /// empty-seat layout for the current mode. SetPlayerInfo has the same body.
    /// </summary>
    public void SetPlayerPosInto(RoomMember member, int ChairID, string sRoomID)
    {
        mChairID = ChairID;
        mRoomID = sRoomID;
        Init();
        // A non-null member fills ID and name, shows the poker root, hides both empty-seat blocks,
        // activates only the mode's view, and gives it the member.
        if (member != null)
        {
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
            if (mMode == PlayerMode.enPlayerMode_Game)
            {
                if (mUIGame4PlayerPokerWatch != null)
                {
                    mUIGame4PlayerPokerWatch.gameObject.SetActive(false);
                }
                if (mUIGame4PlayerPokerGame != null)
                {
                    mUIGame4PlayerPokerGame.gameObject.SetActive(true);
                    mUIGame4PlayerPokerGame.SetRoomMember(member);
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
                    mUIGame4PlayerPokerWatch.SetRoomMember(member);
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
                mUIGame4PlayerPokerGame.gameObject.SetActive(true);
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
                    SitDownActive();
                }
            }
        }
    }

    /// <summary>
    /// Shows the sit-down block and toggles its child named jiantou by comparing the account's coin
    /// to twice the big blind. The button is enabled in both branches. ShowSitDown has the same
    /// body.
    /// </summary>
    public void SitDownActive()
    {
        if (mSitdownRootObj != null)
        {
            mSitdownRootObj.gameObject.SetActive(true);
            // With a big blind of 50, the threshold is 100: a coin of 80 hides the child, and a
            // coin of 100 or more shows it.
            if (LoginManager.GetInstance().GetAccountBaseInfo().coin < UIGame4Root.GetInstance().GetBigBlind() * 2)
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

    /// <summary>
    /// Forwards the compared player and card array to ShowHandCard. ShowCmpResult has the same
    /// body.
    /// </summary>
    public void ShowCmpPlayer(CmpPlayer cmpPlayer, int[] iCards)
    {
        if (mMode == PlayerMode.enPlayerMode_Game)
        {
            if (mUIGame4PlayerPokerGame != null)
            {
                mUIGame4PlayerPokerGame.ShowHandCard(cmpPlayer, iCards);
            }
        }
        else if (mMode == PlayerMode.enPlayerMode_Watch)
        {
            if (mUIGame4PlayerPokerWatch != null)
            {
                mUIGame4PlayerPokerWatch.ShowHandCard(cmpPlayer, iCards);
            }
        }
    }

    /// <summary>
    /// The three amounts go unchanged to the view's chip animation. ShowResultChip has the same
    /// body.
    /// </summary>
    public void SetResultChip(long iFirst, long iSecond, long iThird)
    {
        if (mMode == PlayerMode.enPlayerMode_Game)
        {
            if (mUIGame4PlayerPokerGame != null)
            {
                mUIGame4PlayerPokerGame.ShowGetChipsAnimation(iFirst, iSecond, iThird);
            }
        }
        else if (mMode == PlayerMode.enPlayerMode_Watch)
        {
            if (mUIGame4PlayerPokerWatch != null)
            {
                mUIGame4PlayerPokerWatch.ShowGetChipsAnimation(iFirst, iSecond, iThird);
            }
        }
    }

    /// <summary>
    /// Forwards the angle to the current mode's view. SetCardRotate has the same body.
    /// </summary>
    public void SetPokerRotate(float angle = 0)
    {
        if (mMode == PlayerMode.enPlayerMode_Game)
        {
            mUIGame4PlayerPokerGame.SetPokerRotate(angle);
        }
        else if (mMode == PlayerMode.enPlayerMode_Watch)
        {
            mUIGame4PlayerPokerWatch.SetPokerRotate(angle);
        }
    }

    /// <summary>
    /// Passes mIsPlaying along with the amount, so SetPlayerPlaying should run before this if the
    /// view is to get the new flag. SetPlayerCoinPool has the same body.
    /// </summary>
    public void SetCoinPool(long iTurnJetton)
    {
        if (mMode == PlayerMode.enPlayerMode_Game)
        {
            if (mUIGame4PlayerPokerGame != null)
            {
                mUIGame4PlayerPokerGame.SetCoinPool(iTurnJetton, mIsPlaying);
            }
        }
        else if (mMode == PlayerMode.enPlayerMode_Watch)
        {
            if (mUIGame4PlayerPokerWatch != null)
            {
                mUIGame4PlayerPokerWatch.SetCoinPool(iTurnJetton, mIsPlaying);
            }
        }
    }

    /// <summary>
    /// True only when this GameObject's own active flag and mIsPlaying are both set. A seat whose
    /// parent is hidden can still return true because activeSelf ignores parents. IsInGame has the
    /// same body.
    /// </summary>
    public bool IsActivePlaying()
    {
        bool bActive = false;
        if (gameObject.activeSelf && mIsPlaying)
        {
            bActive = true;
        }
        return bActive;
    }

    #endregion

    #region 私有
    void Start()
    {

    }

    /// <summary>
    /// Drops the serialized references. After this, methods that null-check do nothing.
    /// </summary>
    void OnDestroy()
    {
        mUIGame4PlayerPokerGame = null;
        mUIGame4PlayerPokerWatch = null;
        mPokerRootObj = null;
        mInviteRootObj = null;
        mSitdownRootObj = null;
        mInviteButton = null;
        mSitdownButton = null;
    }

    /// <summary>
    /// Listeners are added here and removed in OnDisable, so toggling the seat off and on leaves
    /// one listener per button rather than adding another each time.
    /// </summary>
    void OnEnable()
    {
        if (mInviteButton != null)
        {
            mInviteButton.onClick.AddListener(OnInvitePassed);
        }
        if (mSitdownButton != null)
        {
            mSitdownButton.onClick.AddListener(OnSitDown);
        }
    }

    void OnDisable()
    {
        if (mInviteButton != null)
        {
            mInviteButton.onClick.RemoveListener(OnInvitePassed);
        }
        if (mSitdownButton != null)
        {
            mSitdownButton.onClick.RemoveListener(OnSitDown);
        }
    }

    /// <summary>
    /// Clears the seat's data before switching mode, then sets the GameObject's active state.
    /// Activating it runs OnEnable, which adds the button listeners. SetModeActive has the same
    /// body.
    /// </summary>
    public void SetMode(PlayerMode mode, bool active)
    {
        ClearData();

        mMode = mode;
        gameObject.SetActive(active);
    }

    public void SetGame4PokerActive(bool b)
    {
        if (b)
        {
            if (mInviteRootObj != null)
            {
                if (mInviteRootObj.gameObject.activeSelf)
                {
                    mInviteRootObj.gameObject.SetActive(false);
                    if (mSitdownRootObj != null)
                    {
                        SitDownActive();
                    }
                }
            }
        }
        else
        {
            if (mSitdownRootObj != null)
            {
                if (mSitdownRootObj.gameObject.activeSelf)
                {
                    mSitdownRootObj.gameObject.SetActive(false);
                    if (mInviteRootObj != null)
                    {
                        mInviteRootObj.gameObject.SetActive(true);
                    }
                }
            }
        }
    }

    /// <summary>
    /// True when the watch and game fields refer to different objects and false when they share
    /// one. IsWatchPoker has the same body.
    /// </summary>
    public bool GetCurWatchState()
    {
        if (mUIGame4PlayerPokerWatch != mUIGame4PlayerPokerGame)
        {
            return true;
        }
        return false;
    }
    #endregion

    #region old
    //old
    public Tween OutLvSeTweenAnim(bool active, Transform posPokerTrans, bool freeByPoker = false)
    {
        if (active)
        {
            if (mMode == PlayerMode.enPlayerMode_Game)
            {
                if (mUIGame4PlayerPokerGame != null)
                {
                    return mUIGame4PlayerPokerGame.SetBankerMark(true, posPokerTrans, freeByPoker);
                }
            }
            else if (mMode == PlayerMode.enPlayerMode_Watch)
            {
                if (mUIGame4PlayerPokerWatch != null)
                {
                    return mUIGame4PlayerPokerWatch.SetBankerMark(true, posPokerTrans, freeByPoker);
                }
            }
        }
        else
        {
            if (mUIGame4PlayerPokerGame != null)
            {
                mUIGame4PlayerPokerGame.SetBankerMark(false, null, false);
            }
            if (mUIGame4PlayerPokerWatch != null)
            {
                mUIGame4PlayerPokerWatch.SetBankerMark(false, null, false);
            }
        }
        return null;
    }

    /// <summary>
    /// Same as SetPlayerCardPokers. It logs when the two view fields are one object and forwards
    /// the cards in either case.
    /// </summary>
    public void ShowPlayerCardPoker(int[] iCardInfo, bool isVertical = false, float angle = 0)
    {
        if (!GetCurWatchState())
        {
            Debug.LogError("该Player不是0的玩家:" + mChairID + ":" + mID + ":");
        }

        if (mMode == PlayerMode.enPlayerMode_Game)
        {
            mUIGame4PlayerPokerGame.SetCardPoker(iCardInfo, isVertical, angle);
        }
        else if (mMode == PlayerMode.enPlayerMode_Watch)
        {
            mUIGame4PlayerPokerWatch.SetCardPoker(iCardInfo, isVertical, angle);
        }
    }

    /// <summary>
    /// Clears cards on both views regardless of mode, like ClearCardPoker.
    /// </summary>
    public void ClearPlayerAction()
    {
        if (mUIGame4PlayerPokerGame != null)
        {
            mUIGame4PlayerPokerGame.ClearCardPoker();
        }
        if (mUIGame4PlayerPokerWatch != null)
        {
            mUIGame4PlayerPokerWatch.ClearCardPoker();
        }
    }

    public void ShowWinEft()
    {
        if (mMode == PlayerMode.enPlayerMode_Game)
        {
            if (mUIGame4PlayerPokerGame != null)
            {
                mUIGame4PlayerPokerGame.ShowWinEffect();
            }
        }
        else if (mMode == PlayerMode.enPlayerMode_Watch)
        {
            if (mUIGame4PlayerPokerWatch != null)
            {
                mUIGame4PlayerPokerWatch.ShowWinEffect();
            }
        }
    }

    public void HideWinEft()
    {
        if (mMode == PlayerMode.enPlayerMode_Game)
        {
            if (mUIGame4PlayerPokerGame != null)
            {
                mUIGame4PlayerPokerGame.HideWinEffect();
            }
        }
        else if (mMode == PlayerMode.enPlayerMode_Watch)
        {
            if (mUIGame4PlayerPokerWatch != null)
            {
                mUIGame4PlayerPokerWatch.HideWinEffect();
            }
        }
    }

    /// <summary>
    /// Resets bet state to zero without touching the chip total, like ResetBetState.
    /// </summary>
    public void ClearBetState()
    {
        mBetState = 0;
    }

    /// <summary>
    /// Stores a raw bet state with no view update, like SetPlayerBetState.
    /// </summary>
    public void SetPlayerStateType(int iBetState)
    {
        mBetState = iBetState;
    }

    /// <summary>
    /// Reads the view's own chip total, not mTurnAllChip. Returns 0 when no view applies.
    /// </summary>
    public long GetPokerTurnChip()
    {
        if (mMode == PlayerMode.enPlayerMode_Game)
        {
            if (mUIGame4PlayerPokerGame != null)
            {
                return mUIGame4PlayerPokerGame.GetTurnChip();
            }
        }
        else if (mMode == PlayerMode.enPlayerMode_Watch)
        {
            if (mUIGame4PlayerPokerWatch != null)
            {
                return mUIGame4PlayerPokerWatch.GetTurnChip();
            }
        }

        return 0;
    }

    public void ShowEmitEffect(int iTargetChairID, int Premium9)
    {
        if (mMode == PlayerMode.enPlayerMode_Game)
        {
            if (mUIGame4PlayerPokerGame != null)
            {
                mUIGame4PlayerPokerGame.SetEmitEffect(iTargetChairID, Premium9);
            }
        }
        else if (mMode == PlayerMode.enPlayerMode_Watch)
        {
            if (mUIGame4PlayerPokerWatch != null)
            {
                mUIGame4PlayerPokerWatch.SetEmitEffect(iTargetChairID, Premium9);
            }
        }
    }

    public void SetHeaderState(bool b)
    {
        if (mMode == PlayerMode.enPlayerMode_Game)
        {
            if (mUIGame4PlayerPokerGame != null)
            {
                mUIGame4PlayerPokerGame.SetHeadGray(b);
            }
        }
        else if (mMode == PlayerMode.enPlayerMode_Watch)
        {
            if (mUIGame4PlayerPokerWatch != null)
            {
                mUIGame4PlayerPokerWatch.SetHeadGray(b);
            }
        }
    }

    public void HideChips()
    {
        if (mMode == PlayerMode.enPlayerMode_Game)
        {
            if (mUIGame4PlayerPokerGame != null)
            {
                mUIGame4PlayerPokerGame.HidePlayerpocker();
            }
        }
        else if (mMode == PlayerMode.enPlayerMode_Watch)
        {
            if (mUIGame4PlayerPokerWatch != null)
            {
                mUIGame4PlayerPokerWatch.HidePlayerpocker();
            }
        }
    }

    public void ShowCards()
    {
        if (mMode == PlayerMode.enPlayerMode_Game)
        {
            if (mUIGame4PlayerPokerGame != null)
            {
                mUIGame4PlayerPokerGame.OpenHandCard();
            }
        }
        else if (mMode == PlayerMode.enPlayerMode_Watch)
        {
            if (mUIGame4PlayerPokerWatch != null)
            {
                mUIGame4PlayerPokerWatch.OpenHandCard();
            }
        }
    }

    /// <summary>
    /// If the chip display's vertical scale is exactly 1, it is cleared with ShowAllGone. The
    /// current mode's view then clears its own chips. Any other scale leaves the chip display
    /// untouched.
    /// </summary>
    public void OnBetsOutPool()
    {
        if (mPlayerStartUpChip.transform.localScale.y == 1f)
        {
            mPlayerStartUpChip.ShowAllGone();
        }
        if (mMode == PlayerMode.enPlayerMode_Game)
        {
            if (mUIGame4PlayerPokerGame != null)
            {
                mUIGame4PlayerPokerGame.ClearPlayerChip();
            }
        }
        else if (mMode == PlayerMode.enPlayerMode_Watch)
        {
            if (mUIGame4PlayerPokerWatch != null)
            {
                mUIGame4PlayerPokerWatch.ClearPlayerChip();
            }
        }
    }

    /// <summary>
    /// Same steps as OnBetsOutPool.
    /// </summary>
    public void FlyBetsToPool()
    {
        if (mPlayerStartUpChip.transform.localScale.y == 1f)
        {
            mPlayerStartUpChip.ShowAllGone();
        }
        if (mMode == PlayerMode.enPlayerMode_Game)
        {
            if (mUIGame4PlayerPokerGame != null)
            {
                mUIGame4PlayerPokerGame.ClearPlayerChip();
            }
        }
        else if (mMode == PlayerMode.enPlayerMode_Watch)
        {
            if (mUIGame4PlayerPokerWatch != null)
            {
                mUIGame4PlayerPokerWatch.ClearPlayerChip();
            }
        }
    }

    /// <summary>
    /// Re-initialises the chip display. Init and ShowInitState call this first. InitChip has the
    /// same body.
    /// </summary>
    public void InitChipPoolSetting()
    {
        mPlayerStartUpChip.Init();
    }

    public void InitChip()
    {
        mPlayerStartUpChip.Init();
    }

    /// <summary>
    /// Returns false in every case and reads no state.
    /// </summary>
    public bool AIPokerUnBetMoment()
    {
        return false;
    }

    public void RemoveTurnChip()
    {
        Debug.LogError("clearTurnChip");
        mTurnAllChip = 0;
    }

    public int GetBetState()
    {
        return mBetState;
    }

    /// <summary>
    /// Overwrites the round total with no view update, like SetTurnChip.
    /// </summary>
    public void SetPlayerTurnChip(long iTurnJetton)
    {
        Debug.LogError("SetTurnChip：" + iTurnJetton);
        mTurnAllChip = iTurnJetton;
    }

    /// <summary>
    /// Sets gold on the current mode's view, like SetPlayerCoinChip.
    /// </summary>
    public void SetChips(long iChip)
    {
        Debug.LogError("SetChips:" + GetChairID() + ":" + iChip);
        if (mMode == PlayerMode.enPlayerMode_Game)
        {
            if (mUIGame4PlayerPokerGame != null)
            {
                mUIGame4PlayerPokerGame.SetPlayerGold(iChip);
            }
        }
        else if (mMode == PlayerMode.enPlayerMode_Watch)
        {
            if (mUIGame4PlayerPokerWatch != null)
            {
                mUIGame4PlayerPokerWatch.SetPlayerGold(iChip);
            }
        }
    }

    /// <summary>
    /// Clears data, then sets the mode and the GameObject's active state, like SetMode.
    /// </summary>
    public void SetModeActive(PlayerMode mode, bool active)
    {
        ClearData();

        mMode = mode;
        gameObject.SetActive(active);
    }

    public void ShowTalk(bool active, string str, Sprite[] emjSptites)
    {
        mTalk.ShowTalk(active, str, emjSptites);
    }

    public long GetTurnAllChip()
    {
        return mTurnAllChip;
    }

    public bool GetIsPlaying()
    {
        return mIsPlaying;
    }

    public int GetPlayerChairID()
    {
        return mChairID;
    }

    /// <summary>
    /// An active seat whose mIsPlaying is false returns false, and so does a playing seat whose own
    /// GameObject is inactive.
    /// </summary>
    public bool IsInGame()
    {
        bool bActive = false;
        if (gameObject.activeSelf && mIsPlaying)
        {
            bActive = true;
        }
        return bActive;
    }

    public bool IsWatchPoker()
    {
        if (mUIGame4PlayerPokerWatch != mUIGame4PlayerPokerGame)
        {
            return true;
        }
        return false;
    }

    public void ShowCmpResult(CmpPlayer cmpPlayer, int[] iCards)
    {
        if (mMode == PlayerMode.enPlayerMode_Game)
        {
            if (mUIGame4PlayerPokerGame != null)
            {
                mUIGame4PlayerPokerGame.ShowHandCard(cmpPlayer, iCards);
            }
        }
        else if (mMode == PlayerMode.enPlayerMode_Watch)
        {
            if (mUIGame4PlayerPokerWatch != null)
            {
                mUIGame4PlayerPokerWatch.ShowHandCard(cmpPlayer, iCards);
            }
        }
    }

    public void ShowResultChip(long iFirst, long iSecond, long iThird)
    {
        if (mMode == PlayerMode.enPlayerMode_Game)
        {
            if (mUIGame4PlayerPokerGame != null)
            {
                mUIGame4PlayerPokerGame.ShowGetChipsAnimation(iFirst, iSecond, iThird);
            }
        }
        else if (mMode == PlayerMode.enPlayerMode_Watch)
        {
            if (mUIGame4PlayerPokerWatch != null)
            {
                mUIGame4PlayerPokerWatch.ShowGetChipsAnimation(iFirst, iSecond, iThird);
            }
        }
    }

    public void SetCardRotate(float angle = 0)
    {
        if (mMode == PlayerMode.enPlayerMode_Game)
        {
            mUIGame4PlayerPokerGame.SetPokerRotate(angle);
        }
        else if (mMode == PlayerMode.enPlayerMode_Watch)
        {
            mUIGame4PlayerPokerWatch.SetPokerRotate(angle);
        }
    }

    /// <summary>
    /// Forwards the amount together with the current playing flag, like SetCoinPool.
    /// </summary>
    public void SetPlayerCoinPool(long iTurnJetton)
    {
        if (mMode == PlayerMode.enPlayerMode_Game)
        {
            if (mUIGame4PlayerPokerGame != null)
            {
                mUIGame4PlayerPokerGame.SetCoinPool(iTurnJetton, mIsPlaying);
            }
        }
        else if (mMode == PlayerMode.enPlayerMode_Watch)
        {
            if (mUIGame4PlayerPokerWatch != null)
            {
                mUIGame4PlayerPokerWatch.SetCoinPool(iTurnJetton, mIsPlaying);
            }
        }
    }

    public void ShowRoundResult(TexaspokerProto.PotCmpRes comppare)
    {
        if (mMode == PlayerMode.enPlayerMode_Game)
        {
            if (mUIGame4PlayerPokerGame != null)
            {
                mUIGame4PlayerPokerGame.ShowPlayerResultType(comppare);
            }
        }
        else if (mMode == PlayerMode.enPlayerMode_Watch)
        {
            if (mUIGame4PlayerPokerWatch != null)
            {
                mUIGame4PlayerPokerWatch.ShowPlayerResultType(comppare);
            }
        }
    }

    /// <summary>
    /// Returns null when the current mode has no view, so callers must check the result.
    /// </summary>
    public UIGame4SendCardAnimation GetPlayerSendCardAnimation()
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

    public Transform GetPokerTransform()
    {
        if (mMode == PlayerMode.enPlayerMode_Game)
        {
            if (mUIGame4PlayerPokerGame != null)
            {
                return mUIGame4PlayerPokerGame.GetPokerResult();
            }
        }
        else if (mMode == PlayerMode.enPlayerMode_Watch)
        {
            if (mUIGame4PlayerPokerWatch != null)
            {
                return mUIGame4PlayerPokerWatch.GetPokerResult();
            }
        }
        return null;
    }

    public void OpenPlayerPoker()
    {
        if (mMode == PlayerMode.enPlayerMode_Game)
        {
            if (mUIGame4PlayerPokerGame != null)
            {
                mUIGame4PlayerPokerGame.PlayOpenPokerAnimation();
            }
        }
        else if (mMode == PlayerMode.enPlayerMode_Watch)
        {
            if (mUIGame4PlayerPokerWatch != null)
            {
                mUIGame4PlayerPokerWatch.PlayOpenPokerAnimation();
            }
        }
    }

    /// <summary>
    /// Logs when the two view fields differ, then forwards the initial cards to the current mode's
    /// view.
    /// </summary>
    public void InitPlayerCardPoker(int[] iCardInfo, bool isVertical)
    {
        if (GetCurWatchState())
        {
            Debug.LogError("该Player是0的玩家:" + mChairID + ":" + mID + ":");
        }

        if (mMode == PlayerMode.enPlayerMode_Game)
        {
            if (mUIGame4PlayerPokerGame != null)
            {
                mUIGame4PlayerPokerGame.InitCardPoker(iCardInfo, isVertical);
            }
        }
        else if (mMode == PlayerMode.enPlayerMode_Watch)
        {
            if (mUIGame4PlayerPokerWatch != null)
            {
                mUIGame4PlayerPokerWatch.InitCardPoker(iCardInfo, isVertical);
            }
        }
    }

    /// <summary>
    /// Same as AddTurnChip. Starting from 0, calls adding 20 and then 40 push totals of 20 and then
    /// 60 to the view. The second bet state replaces the first.
    /// </summary>
    public void AddPlayerTurnChip(TPBetState iBetState, long iChipNum)
    {
        bool bHidePoker = true;
        if (mUIGame4PlayerPokerGame != null)
        {
            if (mUIGame4PlayerPokerGame.gameObject.activeSelf)
            {
                bHidePoker = false;
            }
        }
        if (mUIGame4PlayerPokerWatch != null)
        {
            if (mUIGame4PlayerPokerWatch.gameObject.activeSelf)
            {
                bHidePoker = false;
            }
        }
        if (bHidePoker)
        {
            if (iChipNum > 0)
            {
                mPlayerStartUpChip.RefreshChip(ChouMaType.FOLD, iChipNum, false);
            }
        }
        Debug.LogError("AddTurnChip：" + iChipNum);

        mTurnAllChip += iChipNum;

        mBetState = (int)iBetState;

        if (mMode == PlayerMode.enPlayerMode_Game)
        {
            if (mUIGame4PlayerPokerGame != null)
            {
                mUIGame4PlayerPokerGame.SetPlayerState(iBetState, mTurnAllChip);
            }
        }
        else if (mMode == PlayerMode.enPlayerMode_Watch)
        {
            if (mUIGame4PlayerPokerWatch != null)
            {
                mUIGame4PlayerPokerWatch.SetPlayerState(iBetState, mTurnAllChip);
            }
        }
    }

    /// <summary>
    /// Same as OnOut. The leaving amount comes from the parameter because ClearData zeroes
    /// mTurnAllChip before the chips are drawn.
    /// </summary>
    public void PlayerOut(long iTurnJetton)
    {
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
                SitDownActive();
            }
        }

        ClearCardPoker();
        ClearData();
        Debug.LogError("iTurnJetton:" + iTurnJetton);
        if (iTurnJetton > 0)
        {
            mPlayerStartUpChip.RefreshChip(ChouMaType.FOLD, iTurnJetton, true);
        }

        if (mUIGame4PlayerPokerWatch != null)
        {
            mUIGame4PlayerPokerWatch.ResetPlayer();
        }
        if (mUIGame4PlayerPokerGame != mUIGame4PlayerPokerWatch)
        {
            mUIGame4PlayerPokerGame.ResetPlayer();
        }

        if (mUIGame4PlayerPokerWatch != null)
        {
            mUIGame4PlayerPokerWatch.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Same as SitDownActive. With a big blind of 25, a coin of 49 hides the jiantou child and 50
    /// shows it.
    /// </summary>
    public void ShowSitDown()
    {
        if (mSitdownRootObj != null)
        {
            mSitdownRootObj.gameObject.SetActive(true);
            if (LoginManager.GetInstance().GetAccountBaseInfo().coin < UIGame4Root.GetInstance().GetBigBlind() * 2)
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

    /// <summary>
    /// Same as SetIsMeLocalPlayerState. It always uses the game view, hides the watch view, and
    /// picks the poker root or the invite block from seat.bIsSet.
    /// </summary>
    public void SetLocalPlayerState(hisMemberInfo seat, bool b)
    {
        if (mUIGame4PlayerPokerWatch != null)
        {
            mUIGame4PlayerPokerWatch.gameObject.SetActive(false);
        }
        if (mUIGame4PlayerPokerGame != null)
        {
            mUIGame4PlayerPokerGame.gameObject.SetActive(true);
        }

        if (seat.bIsSet)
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
            mUIGame4PlayerPokerGame.UpdateByHisMemberInfo(seat, b);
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
            mUIGame4PlayerPokerGame.InitLocalPlayerState();
        }
    }

    /// <summary>
    /// Same as SetPlayerPosInto. It stores chair and room, runs Init, then lays out an occupied or
    /// empty seat for the current mode.
    /// </summary>
    public void SetPlayerInfo(RoomMember member, int ChairID, string sRoomID)
    {
        mChairID = ChairID;
        mRoomID = sRoomID;
        Init();
        if (member != null)
        {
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
            if (mMode == PlayerMode.enPlayerMode_Game)
            {
                if (mUIGame4PlayerPokerWatch != null)
                {
                    mUIGame4PlayerPokerWatch.gameObject.SetActive(false);
                }
                if (mUIGame4PlayerPokerGame != null)
                {
                    mUIGame4PlayerPokerGame.gameObject.SetActive(true);
                    mUIGame4PlayerPokerGame.SetRoomMember(member);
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
                    mUIGame4PlayerPokerWatch.SetRoomMember(member);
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
                mUIGame4PlayerPokerGame.gameObject.SetActive(true);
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
                    SitDownActive();
                }
            }
        }
    }
    #endregion
}
