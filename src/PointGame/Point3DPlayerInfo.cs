/*
 * Renders one seat at a 3D table: head texture, name, chip text, chair number, an invite or
 * sit-down prompt for an empty seat, a black head mask, a countdown ring and a replay result. The
 * setters that fill the seat first call ReleaseJointGos, which hides the prompts and the head and
 * resets the texts to "-", and then show what the new data calls for. The current RoomMember and
 * PlayerMode are kept so that a mode change repaints the same member. Clicks route by them: an
 * occupied seat opens the detail page, and an empty one invites in Game mode or otherwise starts
 * the sit-down flow. That flow checks the room's minimum gold before it opens the take-coin page.
 */
using System;
using System.Text;
using UnityEngine;
using PointGame;
using ClientProto;
using DominoProto;

namespace PointGame
{
    /// <summary>
    /// Values compared with hisMemberInfo.betState in the replay setters; only PBT_FOLD changes the
    /// display.
    /// </summary>
    enum PLAYER_BET_TYPE
    {
        PBT_NULL = 0,
        PBT_FOLD = 1,   //放弃
    }
    /// <summary>
    /// 默认坐着从玩家信息 最简化版本 只显示头像和名字 以及为空时 的邀请和坐下按钮
    /// </summary>
    internal sealed class Point3DPlayerInfo : MonoBehaviour
    {
        /// <summary>
        /// The head texture is set on this material, so the change reaches every renderer that
        /// shares it.
        /// </summary>
        [SerializeField]
        Material m_HeadMaterial = null;

        //坐下组件
        [SerializeField]
        TextMesh m_NameText = null;
        [SerializeField]
        TextMesh m_ChipText = null;
        [SerializeField]
        TextMesh m_ChairText = null;

        //304 新增 用于显示 玩家状态 跟过 放弃 等
        [SerializeField]
        TextMesh m_SpecialForHistoryText = null;


        [SerializeField]
        GameObject m_SitdownGo = null;
        [SerializeField]
        GameObject m_InviteGo = null;
        //为空时显示
        [SerializeField]
        GameObject m_HeadGo = null;

        [SerializeField]
        GameObject m_DGo = null;

        [SerializeField]
        GameObject m_HeadBlackMaskGo = null;

        /// <summary>
        /// Toggled together with the seat's own GameObject by TurnInfoOn, TurnInfoOff and Shutdown.
        /// </summary>
        [SerializeField]
        GameObject m_ClickInUIRootGo = null;

        /// <summary>
        /// Countdown ring for this seat: TurnOnForHeadMask and StartHeadMaskCountdown forward to
        /// its Init, and HideHeadMaskScp and CloseHeadMaskScp forward to its Hide.
        /// </summary>
        [SerializeField]
        Point3DPlayerHeadMask m_HeadMaskScp = null;

        //新增结果 304
        [SerializeField]
        UIPointPlayerResult m_SpecialForHisResult = null;

        /// <summary>
        /// _playerMode decides which prompt an empty seat shows and what a click on it does.
        /// _chairId stays -1 until Init(int) or a seated member sets it, and it is sent with the
        /// sit-down request.
        /// </summary>
        PlayerMode _playerMode;
        int _chairId = -1;

        /// <summary>
        /// Current occupant, or null for an empty seat; it is passed to the detail page on click.
        /// </summary>
        RoomMember _playerInfo = null;

        /// <summary>
        /// 预备倒计时
        /// </summary>
        /// <param name="a"></param>
        /// <param name="b"></param>
        internal void TurnOnForHeadMask(int a, int b)
        {
            // a is the remaining and b the total countdown in milliseconds, as
            // Point3DPlayerHeadMask.Init expects.
            if (m_HeadMaskScp != null)
            {
                m_HeadMaskScp.Init(a, b);
            }

        }

        internal void Init(PlayerMode a)
        {
            // Repaints the stored member so that the empty-seat prompt follows the new mode.
            _playerMode = a;
            SetPlayerInfo(_playerInfo);
        }

        internal void TurnInfoOn()
        {
            gameObject.SetActive(true);

            if (m_ClickInUIRootGo != null)
            {
                m_ClickInUIRootGo.SetActive(true);
            }

        }

        internal void SetPlayerMode(PlayerMode a)
        {
            _playerMode = a;
            SetPlayerInfo(_playerInfo);
        }

        /// <summary>
        /// 仅设置玩家信息 两个作用 1：只用于UI界面的显示 2：用于自己入座后的信息显示
        /// </summary>
        internal void SetPlayerInfo(RoomMember playerInfo)
        {
            _playerInfo = playerInfo;
            //先关闭再说
            ReleaseJointGos();

            // Occupied seat: the chair comes from the member, and the black mask is shown while
            // the member is not ready.
            if (playerInfo != null)
            {
                _chairId = playerInfo.chair;

                if (m_HeadGo != null)
                {
                    m_HeadGo.SetActive(true);
                }

                if (m_HeadMaterial != null)
                {
                    m_HeadMaterial.mainTexture = GetTexByUrl(playerInfo.icon);
                }

                if (m_NameText != null)
                {
                    m_NameText.text = playerInfo.name;
                }
                SetChips(playerInfo.jetton);

                SetHeadBlackMask(!playerInfo.bReady);

            }
            else
            {
                // Empty seat: Game mode offers an invite, while Watch and any other mode offer
                // sit-down. The black mask is cleared so that the empty seat is not dimmed.
                if (_playerMode == PlayerMode.enPlayerMode_Game)
                {
                    if (m_InviteGo != null)
                    {
                        m_InviteGo.SetActive(true);
                    }
                }
                else if (_playerMode == PlayerMode.enPlayerMode_Watch)
                {
                    if (m_SitdownGo != null)
                    {
                        m_SitdownGo.SetActive(true);
                    }
                }
                else
                {
                    if (m_SitdownGo != null)
                    {
                        m_SitdownGo.SetActive(true);
                    }
                }

                SetHeadBlackMask(false);
            }

        }



        internal void Shutdown()
        {
            // This hides the seat and its click object, the same as TurnInfoOff.
            gameObject.SetActive(false);

            if (m_ClickInUIRootGo != null)
            {
                m_ClickInUIRootGo.SetActive(false);
            }

        }

        internal void SetChairStatus(ChairStatus chairStatus)
        {
            // A null status leaves the seat untouched. Unlike the other setters this one does not
            // call ReleaseJointGos, so the prompts and the head stay as they were.
            if (chairStatus == null) return;
            if (m_NameText != null)
            {
                m_NameText.text = chairStatus.bIsSet ? chairStatus.playerNickName : "-";
            }
            if (m_ChipText != null)
            {
                m_ChipText.text = chairStatus.bIsSet ? MoneyFormat.Format(chairStatus.totalJetton) : "-";
            }
            // For an unset chair the black mask keeps its previous state.
            if (chairStatus.bIsSet)
            {
                SetHeadBlackMask(!chairStatus.isPlaying);
            }
        }

        internal void RefreshChairStatus(ChairStatus chairStatus)
        {
            SetChairStatus(chairStatus);
        }

        void OnInviteIPInfoClicked()
        {
            MonoSingleton<SoundManager>.GetInstance().PlayEffect(MonoSingleton<LocManager>.GetInstance().GetSoundName(DominoSoundId.DOMINO_CLICK));
            // If the detail page is already on top, matched by prefab name, it is reused and only
            // slid to the right. Otherwise a new page is opened and each InfoDetailForPointGame
            // inside it receives this seat's member.
            if (UIManager.GetTopPageName().Equals(MonoSingleton<UGUIHelper>.GetInstance().GetInfoDetailPrefab().name))
            {
                GameObject Panelinfo = UIManager.GetTopPage();
                if (Panelinfo != null)
                {
                    InfoDetailForPointGame w = Panelinfo.GetComponent<InfoDetailForPointGame>();
                    if (w != null)
                    {
                        w.ShowDetailToRight();
                    }
                }
            }
            else
            {
                GameObject Panelinfo = UGUIHelper.OpenPage(MonoSingleton<UGUIHelper>.GetInstance().GetInfoDetailPrefab());
                if (Panelinfo != null)
                {
                    var reporteds = Panelinfo.GetComponentsInChildren<InfoDetailForPointGame>();
                    if (reporteds != null)
                    {
                        foreach (var report in reporteds)
                        {
                            if (report != null)
                            {
                                report.SetPlayerDetail(_playerInfo);
                            }
                        }
                    }
                }
            }
        }

        void OnPlayerInfoClicked()
        {
            OnInviteIPInfoClicked();
        }


        /// <summary>
        /// 设置复盘时历史玩家信息
        /// </summary>
        internal void SetHistoryInfo(hisMemberInfo hisMemberInfo)
        {
            // Replay view: clears the seat, then shows the 1-based chair number, so an iChairId of
            // 0 shows "1".
            ReleaseJointGos();

            if (m_ChairText != null)
            {
                m_ChairText.text = (hisMemberInfo.iChairId + 1).ToString();
            }

            // A folded player gets the FOLD label; any other state empties the label so that an
            // earlier hand's text does not linger.
            if (hisMemberInfo.betState == (int)PLAYER_BET_TYPE.PBT_FOLD)
            {
                SetHeadBlackMask(true);
                if (m_SpecialForHistoryText != null)
                {
                    m_SpecialForHistoryText.text = "FOLD";
                }
            }
            else
            {
                if (m_SpecialForHistoryText != null)
                {
                    m_SpecialForHistoryText.text = string.Empty;
                }
            }
            SetHeadBlackMask(false);

            // An unset history seat shows only the invite prompt and keeps the "-" texts that
            // ReleaseJointGos wrote.
            if (!hisMemberInfo.bIsSet)
            {
                if (m_InviteGo != null)
                {
                    m_InviteGo.SetActive(true);
                }
                return;
            }

            if (m_NameText != null)
            {
                m_NameText.text = hisMemberInfo.name;
            }

            //输赢的钱 和 扣税额 需要叠加显示
            if (m_ChipText != null)
            {
                // The win amount goes on the first line. Only when a fee was taken does a second
                // line follow, holding the localized fee text with {MONEY} replaced by the raw fee
                // number. For example, winJetton 1500 and feeJetton 30 give the formatted 1500, a
                // newline, and the template filled with 30.
                StringBuilder text = new StringBuilder();

                text.Append(MoneyFormat.Format(hisMemberInfo.winJetton));

                if (hisMemberInfo.feeJetton > 0)
                {
                    text.Append("\n");
                    text.Append(MonoSingleton<LocManager>.GetInstance().GetText(LanguageId.KEY_GAME5_FEE).Replace("{MONEY}", hisMemberInfo.feeJetton.ToString()));
                }

                m_ChipText.text = text.ToString();
            }

            if (m_HeadMaterial != null)
            {
                m_HeadMaterial.mainTexture = GetTexByUrl(hisMemberInfo.icon);
            }

            if (m_HeadGo != null)
            {
                m_HeadGo.SetActive(true);
            }

            //播放动画表示 拿到结果了
            if (m_SpecialForHisResult != null)
            {
                // The result animation with the hand's type name plays only for a positive win;
                // zero or a loss leaves it as it was.
                if (hisMemberInfo.winJetton > 0)
                {
                    var textType = CardTypeJudgeLogic.GetCardTypeName(hisMemberInfo.handCards);
                    m_SpecialForHisResult.ShowWinResult(true, textType);
                }
            }
        }

        /// <summary>
        /// 设置筹码变化
        /// </summary>
        /// <param name="chips"></param>
        internal void SetChips(long chips)
        {
            if (m_ChipText != null)
            {
                m_ChipText.text = MoneyFormat.Format(chips);
            }
        }
        /// <summary>
        /// Resets the seat to empty for chairId: clears the member, hides the countdown and the
        /// black mask, writes the 1-based chair label and shows the mode's prompt. Unlike
        /// SetPlayerInfo, a mode other than Game or Watch shows no prompt here.
        /// </summary>
        internal void Init(int chairId)
        {
            _chairId = chairId;
            _playerInfo = null;
            ReleaseJointGos();
            HideHeadMaskScp();
            SetHeadBlackMask(false);
            if (m_ChairText != null)
            {
                m_ChairText.text = (chairId + 1).ToString();
            }
            if (_playerMode == PlayerMode.enPlayerMode_Game)
            {
                if (m_InviteGo != null)
                {
                    m_InviteGo.SetActive(true);
                }
            }
            else if (_playerMode == PlayerMode.enPlayerMode_Watch)
            {
                if (m_SitdownGo != null)
                {
                    m_SitdownGo.SetActive(true);
                }
            }
        }

        internal void ResetChair(int chairId)
        {
            Init(chairId);
        }

        internal void OnChipsChange(long a, long b, long c)
        {
            if (m_ChipText != null)
            {
                // Writes three lines: the balance a, then "+" with the formatted gain b, then the
                // fee template filled with the formatted c. The fee line is written even when c is
                // 0, unlike in the replay setters.
                StringBuilder text = new StringBuilder();

                text.Append(MoneyFormat.Format(a));
                text.Append("\n");
                text.Append("+");
                text.Append(MoneyFormat.Format(b));
                text.Append("\n");
                string fee = MoneyFormat.Format(c);
                text.Append(MonoSingleton<LocManager>.GetInstance().GetText(LanguageId.KEY_GAME5_FEE).Replace("{MONEY}", fee));
                m_ChipText.text = text.ToString();
            }
        }

        internal void ShowChipsChange(long a, long b, long c)
        {
            OnChipsChange(a, b, c);
        }

        private void OnInviteClick()
        {
            MonoSingleton<SoundManager>.GetInstance().PlayEffect(MonoSingleton<LocManager>.GetInstance().GetSoundName(DominoSoundId.DOMINO_CLICK));
            Debug.Log("邀请好友");
        }

        private void OnInviteFriendClick()
        {
            OnInviteClick();
        }

        public void OnInfoClick()
        {
            // An occupied seat opens the detail page; an empty seat invites in Game mode and
            // starts the sit-down flow in every other mode.
            if (_playerInfo != null)
            {
                OnInviteIPInfoClicked();
            }
            else
            {
                if (_playerMode == PlayerMode.enPlayerMode_Game)
                {
                    OnInviteClick();
                }
                else
                {
                    OnSitDownClick();
                }
            }
        }

        public void OnHeadClick()
        {
            OnInfoClick();
        }

        /// <summary>
        /// 仅隐藏玩家信息 不摧毁整个界面 因为还会显示预备界面
        /// </summary>
        internal void TurnInfoOff()
        {
            gameObject.SetActive(false);
            if (m_ClickInUIRootGo != null)
            {
                m_ClickInUIRootGo.SetActive(false);
            }
        }

        internal void HideInfo()
        {
            TurnInfoOff();
        }

        internal void HidePlayerInfo()
        {
            // Clearing the member and repainting through SetPlayerMode turns the seat back into an
            // empty one with its mode's prompt.
            _playerInfo = null;
            SetPlayerMode(_playerMode);
        }

        internal void ClearPlayerInfo()
        {
            HidePlayerInfo();
        }

        /// <summary>
        /// Produces the same display as SetHistoryInfo for the same hisMemberInfo.
        /// </summary>
        internal void SetResult(DominoProto.hisMemberInfo hisMemberInfo)
        {
            ReleaseJointGos();

            if (m_ChairText != null)
            {
                m_ChairText.text = (hisMemberInfo.iChairId + 1).ToString();
            }

            if (hisMemberInfo.betState == (int)PLAYER_BET_TYPE.PBT_FOLD)
            {
                SetHeadBlackMask(true);
                if (m_SpecialForHistoryText != null)
                {
                    m_SpecialForHistoryText.text = "FOLD";
                }
            }
            else
            {
                if (m_SpecialForHistoryText != null)
                {
                    m_SpecialForHistoryText.text = string.Empty;
                }
            }
            SetHeadBlackMask(false);

            if (!hisMemberInfo.bIsSet)
            {
                if (m_InviteGo != null)
                {
                    m_InviteGo.SetActive(true);
                }
                return;
            }

            if (m_NameText != null)
            {
                m_NameText.text = hisMemberInfo.name;
            }

            //输赢的钱 和 扣税额 需要叠加显示
            if (m_ChipText != null)
            {
                StringBuilder text = new StringBuilder();

                text.Append(MoneyFormat.Format(hisMemberInfo.winJetton));

                if (hisMemberInfo.feeJetton > 0)
                {
                    text.Append("\n");
                    text.Append(MonoSingleton<LocManager>.GetInstance().GetText(LanguageId.KEY_GAME5_FEE).Replace("{MONEY}", hisMemberInfo.feeJetton.ToString()));
                }

                m_ChipText.text = text.ToString();
            }

            if (m_HeadMaterial != null)
            {
                m_HeadMaterial.mainTexture = GetTexByUrl(hisMemberInfo.icon);
            }

            if (m_HeadGo != null)
            {
                m_HeadGo.SetActive(true);
            }

            //播放动画表示 拿到结果了
            if (m_SpecialForHisResult != null)
            {
                if (hisMemberInfo.winJetton > 0)
                {
                    var textType = CardTypeJudgeLogic.GetCardTypeName(hisMemberInfo.handCards);
                    m_SpecialForHisResult.ShowWinResult(true, textType);
                }
            }
        }

        private void OnSitDownClick()
        {
            // Room limits come from the JSON in roomInfo.fixRoomPrivate. A coin balance below
            // minGold shows a tip and returns before any sound plays or any page opens.
            SC_CMD_ROOM_ENTER_body body = MonoSingleton<LobbyManager>.GetInstance().GetEnterRoomBody();
            FixRoomTexasInfo body2 = JsonUtility.FromJson<FixRoomTexasInfo>(body.roomInfo.fixRoomPrivate);
            if (MonoSingleton<LoginManager>.GetInstance().GetAccountBaseInfo().coin < body2.minGold)
            {
                RootForPointGame.GetInstance().ShowTip(MonoSingleton<LocManager>.GetInstance().GetText(LanguageId.KEY_GAME5_SITDOWN_MONEY_NOT_ENOUGH));
                return;
            }
            Debug.Log("坐下:" + _chairId);
            MonoSingleton<SoundManager>.GetInstance().PlayEffect(MonoSingleton<LocManager>.GetInstance().GetSoundName(DominoSoundId.DOMINO_CLICK));
            long coin = MonoSingleton<LoginManager>.GetInstance().GetAccountBaseInfo().coin;
            // The take-coin page receives the balance, the room's min and max gold, the game and
            // room ids, and this seat's _chairId.
            GameObject obj = UIManager.OpenPage(UIManager.GetTakeCoinPagePath(), false);
            if (obj != null)
            {
                UITakeCoinPage component = obj.GetComponent<UITakeCoinPage>();
                if (component != null)
                {
                    component.OpenTakeCoinPage(coin, body2.minGold, body2.maxGold, body.gameid, RootForPointGame.GetInstance().GetRoomId(), 1, _chairId, true, 0L);
                }
            }
            // The seat GameObject's name is parsed as the sitting number. If the name is not an
            // integer, TryParse still writes 0 into mCurSitNum.
            if (int.TryParse(base.gameObject.name, out RootForPointGame.GetInstance().mCurSitNum))
            {
                MonoBehaviour.print("cur Click is " + RootForPointGame.GetInstance().mCurSitNum);
            }
        }

        private void OnTakeSeatClick()
        {
            OnSitDownClick();
        }

        internal void RefreshPlayerInfo(RoomMember a)
        {
            // Repeats SetPlayerInfo's steps for member a, including the mode-based prompt for an
            // empty seat.
            _playerInfo = a;
            ReleaseJointGos();
            if (a != null)
            {
                _chairId = a.chair;
                if (m_HeadGo != null)
                {
                    m_HeadGo.SetActive(true);
                }
                if (m_HeadMaterial != null)
                {
                    m_HeadMaterial.mainTexture = GetTexByUrl(a.icon);
                }
                if (m_NameText != null)
                {
                    m_NameText.text = a.name;
                }
                SetChips(a.jetton);
                SetHeadBlackMask(!a.bReady);
            }
            else
            {
                if (_playerMode == PlayerMode.enPlayerMode_Game)
                {
                    if (m_InviteGo != null)
                    {
                        m_InviteGo.SetActive(true);
                    }
                }
                else if (_playerMode == PlayerMode.enPlayerMode_Watch)
                {
                    if (m_SitdownGo != null)
                    {
                        m_SitdownGo.SetActive(true);
                    }
                }
                else if (m_SitdownGo != null)
                {
                    m_SitdownGo.SetActive(true);
                }
                SetHeadBlackMask(false);
            }
        }

        internal void RefreshChip(long a)
        {
            if (m_ChipText != null)
            {
                m_ChipText.text = MoneyFormat.Format(a);
            }
        }

        /// <summary>
        /// Clears what a previous state may have shown: the prompts and the head go off, and the
        /// name and chips become "-". The chair label, black mask, history text and result are left
        /// to the caller.
        /// </summary>
        private void ReleaseJointGos()
        {
            if (m_InviteGo != null)
            {
                m_InviteGo.SetActive(false);
            }

            if (m_SitdownGo != null)
            {
                m_SitdownGo.SetActive(false);
            }

            if (m_HeadGo != null)
            {
                m_HeadGo.SetActive(false);
            }

            if (m_NameText != null)
            {
                m_NameText.text = "-";
            }

            if (m_ChipText != null)
            {
                m_ChipText.text = "-";
            }
        }

        private void ResetJointGos()
        {
            ReleaseJointGos();
        }

        /// <summary>
        /// Head textures are looked up by icon URL through RootForPointGame.
        /// </summary>
        Texture GetTexByUrl(string url)
        {
            return RootForPointGame.GetInstance().GetHeadTexture(url);
        }

        Texture GetHeadTexture(string url)
        {
            return GetTexByUrl(url);
        }

        internal void HideHeadMaskScp()
        {
            if (m_HeadMaskScp != null)
            {
                m_HeadMaskScp.Hide();
            }
        }

        private void Start()
        {
        }

        private void Update()
        {
        }

        private void OnSitDownForHistoryClick()
        {
        }

        private void OnInviteForHistoryClick()
        {
        }

        internal void StartHeadMaskCountdown(int a, int b)
        {
            if (m_HeadMaskScp != null)
            {
                m_HeadMaskScp.Init(a, b);
            }
        }

        /// <summary>
        /// SetSelfBgPos and SetSelfBackLightPos both toggle m_DGo.
        /// </summary>
        internal void SetSelfBgPos(bool a)
        {
            if (m_DGo != null)
            {
                m_DGo.SetActive(a);
            }
        }

        /// <summary>
        /// 设置头像黑色遮罩显示
        /// </summary>
        /// <param name="isShow"></param>
        internal void SetHeadBlackMask(bool isShow)
        {
            // Shown while a seated member is not ready or not playing, per SetPlayerInfo and
            // SetChairStatus.
            if (m_HeadBlackMaskGo != null)
            {
                m_HeadBlackMaskGo.SetActive(isShow);
            }
        }

        internal void ShowHeadBlackMask(bool isShow)
        {
            SetHeadBlackMask(isShow);
        }

        /// <summary>
        /// 关闭脸谱遮罩
        /// </summary>
        internal void CloseHeadMaskScp()
        {
            if (m_HeadMaskScp != null)
            {
                m_HeadMaskScp.Hide();
            }
        }


        /// <summary>
        /// 设置自己背光位置
        /// </summary>
        internal void SetSelfBackLightPos(bool isShow)
        {
            if (m_DGo != null)
            {
                m_DGo.SetActive(isShow);
            }
        }

        /// <summary>
        /// 隐藏结果显示
        /// </summary>
        internal void HideResult()
        {
            if (m_SpecialForHisResult != null)
            {
                m_SpecialForHisResult.HideResult();
            }
        }

        internal void ClearResult()
        {
            HideResult();
        }

        /// <summary>
        /// 获取背光对象位置
        /// </summary>
        /// <returns></returns>
        internal Vector3 GetRightCloseBtnTrans()
        {
            // Returns the world position of m_DGo, or Vector3.zero when it is not assigned.
            if (m_DGo != null)
            {
                return m_DGo.transform.position;
            }
            return Vector3.zero;
        }

        internal Vector3 GetSelfBgPosition()
        {
            return GetRightCloseBtnTrans();
        }
    
        [SerializeField]
        private GameObject m_ThinkPanel;

        [SerializeField]
        private Transform m_DFlagPoint;

        /// <summary>Shows that the seat is thinking over its turn.</summary>
        internal void ShowThinkPanel(bool isShow)
        {
            if (m_ThinkPanel != null)
            {
                m_ThinkPanel.SetActive(isShow);
            }
        }

        /// <summary>Shows the seat's info again after the table was laid out anew.</summary>
        internal void RefreshBatch()
        {
            // Only a seat that is already active is turned on again, which re-enables its click
            // object; a hidden seat stays hidden.
            if (gameObject.activeSelf)
            {
                TurnInfoOn();
            }
        }

        /// <summary>Where the dealer flag stands beside this seat.</summary>
        internal Vector3 GetDPosition()
        {
            // Falls back to the seat's own position when no flag point is assigned.
            return m_DFlagPoint != null ? m_DFlagPoint.position : transform.position;
        }

        /// <summary>Turns the head panel to face the camera.</summary>
        internal void SetHeadDir()
        {
            if (Camera.main != null)
            {
                // Copying the camera's rotation keeps the panel parallel to the view plane, so its
                // text reads straight on.
                transform.rotation = Camera.main.transform.rotation;
            }
        }
    }
}
