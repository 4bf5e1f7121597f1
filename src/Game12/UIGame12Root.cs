using UnityEngine;
using UnityEngine.UI;
using Game7;

namespace Game12
{
    /// <summary>Layout of the game-12 table when horizontal (H) or vertical (V).</summary>
    public static class UIGame12Const
    {
        public static Vector2 TableHPos = new Vector2(0, 0);
        public static Vector2 TableVPos = new Vector2(0, 0);
        public static Vector3 TableHRotation = new Vector3(0, 0, 90);
        public static Vector3 TableHLocalScale = Vector3.one;
        public static Vector3 TableVLocalScale = Vector3.one;
        public static float TableTweenTime = 0.3f;
    }

    /// <summary>
    /// The table of game 12: owns its chips table and keypad, keeps the chip values and the picked
    /// chip (a chip button or the keypad), sends a bet for a tapped area (0-37) and shows the tip and
    /// the floating limit box; the leave button or Escape asks in the leave box, and OK leaves to the
    /// number-game page. Null while no game-12 table is loaded. The table speaks roulette's messages
    /// (Game7.NetWorkData).
    /// </summary>
    public class UIGame12Root : MonoBehaviour
    {
        private static UIGame12Root _instance;

        [SerializeField] private UIGame12TableChips mTableChips;
        [SerializeField] private UIGame12TableInputChips mInputChips;
        [SerializeField] private UIGame7Prompt mTips;
        [SerializeField] private UIGame7FloatingBox m_FloatingBox;
        [SerializeField] private Button[] mBetChipsButtons;
        [SerializeField] private Button mLeaveButton;
        [SerializeField] private UIGame7Box mBoxInfoScp;

        private long[] mBetChipValues;
        private long mCurChipValue;
        private int mLogicSeq;
        private long mMinBet;
        private long mMaxBet;
        private float mOdds = -1;
        private readonly long[] mAreaBets = new long[38];

        public static UIGame12Root GetInstance() { return _instance; }

        public static UIGame12Root eug() { return _instance; }

        void Awake()
        {
            _instance = this;
        }

        void OnDestroy()
        {
            if (MonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate())
            {
                MonoSingleton<GlobalEventNotify>.GetInstance().RemoveEventListener(GlobalEventNotify.GAME_EVENT_KEY.GAME_MESSAGE, HandleGameMessage);
            }
            if (_instance == this)
            {
                _instance = null;
            }
        }

        /// <summary>Started by CStateGame: the room's chips, limits, sequence and the player's bets from the room entered.</summary>
        internal void MyStart()
        {
            RouletteProto.PveRoomRouletteInfo room = JsonUtility.FromJson<RouletteProto.PveRoomRouletteInfo>(MonoSingleton<LobbyManager>.GetInstance().GetEnterRoomBody().roomInfo.fixRoomPrivate);
            SetRoom(room.blindShow, room.blindMin, room.blindMax, room.odds != null && room.odds.Length > 0 ? room.odds[0] : -1, room.gameStatus.logicSeq);
            foreach (RouletteProto.oneBet bet in room.gameStatus.nowPlayer.notSureBetList ?? new RouletteProto.oneBet[0])
            {
                ShowAreaBet(bet);
            }
            MonoSingleton<GlobalEventNotify>.GetInstance().AddEventListener(GlobalEventNotify.GAME_EVENT_KEY.GAME_MESSAGE, HandleGameMessage);
            mLeaveButton.onClick.AddListener(OpenLeaveBox);
        }

        void Update()
        {
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                if (mBoxInfoScp.IsOpen)
                {
                    mBoxInfoScp.CloseBox();
                }
                else
                {
                    OpenLeaveBox();
                }
            }
        }

        void OpenLeaveBox()
        {
            mBoxInfoScp.OpenBox(MonoSingleton<LocManager>.GetInstance().GetText(LocInfo.KEY_GAME7_BOX_TITLE_LEAVE), MonoSingleton<LocManager>.GetInstance().GetText(LocInfo.KEY_GAME7_BOX_CONTENT_LEAVE), SendLeave);
        }

        /// <summary>Asks to leave the room; the lobby then opens the number-game page, as roulette's leave does.</summary>
        void SendLeave()
        {
            MonoSingleton<GameManager>.GetInstance().SetLobbyFunction(LobbyFunction.enFunc_NumbergamePage);
            MonoSingleton<GameManager>.GetInstance().SetLastGameServerId("12");
            UIManager.OpenPage(UIManager.WaitTipsPage, false);
            LMNetManager.SendRequest(JsonUtility.ToJson(new ClientProto.CS_CMD_ROOM_BACKLOBBY { cmd = 32 }), false);
        }

        /// <summary>The server's leave reply: the coins it gives back and the lobby, or its reason as a tip.</summary>
        void ProcessLeave(RouletteProto.SC_SUBS_ROOM_BACKLOBBY reply)
        {
            if (reply.levelPlayerId != MonoSingleton<LoginManager>.GetInstance().mAccountBaseInfo.id)
            {
                return;
            }
            if (!reply.result)
            {
                ShowTip(reply.reason, 2f);
                return;
            }
            MonoSingleton<LoginManager>.GetInstance().SetAccountCoin(reply.jetton);
            if (StateMachineManager.GetStateName() == "CStateGame")
            {
                StateMachineManager.ChangeState("CStateHome", false);
                MonoSingleton<LobbyManager>.GetInstance().SetBackReason(string.Empty);
            }
        }

        /// <summary>The area's stake grows by the bet: its total shows as the score, the count text stays empty.</summary>
        void ShowAreaBet(RouletteProto.oneBet bet)
        {
            mAreaBets[bet.betStart] += bet.betCount;
            mTableChips.UpdatePlayerBetValue(bet.betStart, 0, mAreaBets[bet.betStart], mMaxBet);
        }

        /// <summary>A bet the server took shows on its area; a refused one shows its reason.</summary>
        void HandleGameMessage(int eventId, object data)
        {
            NetWorkData message = data as NetWorkData;
            if (message == null)
            {
                return;
            }
            if (message.Command == 1 && message.SC_SUBS_SEND_BET.bet != null)
            {
                mLogicSeq = message.SC_SUBS_SEND_BET.logicSeq;
                ShowAreaBet(message.SC_SUBS_SEND_BET.bet);
            }
            else if (message.Command == 16)
            {
                mLogicSeq = message.SC_SUBS_BET_ERROR.logicSeq;
                ShowTip(message.SC_SUBS_BET_ERROR.errorMsg, 2f);
            }
            else if (message.Command == 12)
            {
                ProcessLeave(message.SC_SUBS_ROOM_BACKLOBBY);
            }
        }

        /// <summary>The table's keypad button (wired in the view): opens the keypad, whose amount becomes the chip.</summary>
        public void OpenInputChips()
        {
            mInputChips.ResetInput();
            mInputChips.gameObject.SetActive(true);
        }

        /// <summary>Sets up the table for a room: chip values (ascending), limits, odds, sequence.</summary>
        public void SetRoom(long[] chipValues, long minBet, long maxBet, float odds, int logicSeq)
        {
            mBetChipValues = chipValues;
            mCurChipValue = chipValues != null && chipValues.Length > 0 ? chipValues[0] : 0;
            mMinBet = minBet;
            mMaxBet = maxBet;
            mOdds = odds;
            mLogicSeq = logicSeq;
            mTableChips.Init();
            mInputChips.Init();
            mInputChips.onInputOk = SetCurChipValue;
            // a chip button for each of the room's chips, in order; the rest stay hidden
            for (int i = 0; i < mBetChipsButtons.Length; i++)
            {
                long value = chipValues != null && i < chipValues.Length ? chipValues[i] : 0;
                mBetChipsButtons[i].gameObject.SetActive(value > 0);
                mBetChipsButtons[i].onClick.RemoveAllListeners();
                mBetChipsButtons[i].onClick.AddListener(() => SetCurChipValue(value));
                Text label = mBetChipsButtons[i].GetComponentInChildren<Text>(true);
                if (label != null)
                {
                    label.text = value > 0 ? UIGame7Config.GetKg(value) : string.Empty;
                }
            }
        }

        public int GetLogicSeq() { return mLogicSeq; }

        public long[] GetBetChipValues() { return mBetChipValues; }

        public long GetCurChipValue() { return mCurChipValue; }

        public void SetCurChipValue(long value) { mCurChipValue = value; }

        /// <summary>Bets the picked chip on an area; a chip outside the room's limits is refused with a tip.</summary>
        public void OnTableBet(int areaIndex)
        {
            if (mCurChipValue <= 0 || mCurChipValue < mMinBet || (mMaxBet > 0 && mCurChipValue > mMaxBet))
            {
                ShowTip(MoneyFormat.Format(mMinBet) + " - " + MoneyFormat.Format(mMaxBet), 2f);
                return;
            }
            RouletteProto.CS_SUBS_SEND_BET bet = new RouletteProto.CS_SUBS_SEND_BET { betType = 0, betStart = areaIndex, betCount = mCurChipValue };
            UIManager.SendGameMessage(enMSGID.CMD_GAME_MESSAGE, "12", 1, JsonUtility.ToJson(bet));
        }

        /// <summary>Shows a tip for some seconds.</summary>
        public void ShowTip(string text, float seconds)
        {
            if (mTips != null)
            {
                mTips.Show(text, seconds);
            }
        }

        /// <summary>Press-down on an area: the floating box with the area's limits and odds.</summary>
        public void ShowFloatingBox(int areaIndex, bool isOutLine, bool isSpecial, Vector3 worldPos)
        {
            if (m_FloatingBox)
            {
                m_FloatingBox.Show(worldPos, mMinBet, mMaxBet, mOdds, isSpecial);
            }
        }

        /// <summary>Press-up: closes the floating box.</summary>
        public void CloseFloatingBox()
        {
            if (m_FloatingBox)
            {
                m_FloatingBox.Close();
            }
        }
    }

    /// <summary>The detail card of one history entry of the table games (bets and balls).</summary>
    public class UIGame12DataHistroyItem : MonoBehaviour
    {
        [SerializeField] private UIGame7DataHistroyItem mItem;

        public void AddNewCard(RouletteProto.HistoryBet[] betLists, int[] ball, string gameId)
        {
            gameObject.SetActive(true);
            mItem.SetData(betLists, ball);
        }

        public void ShowAnimation(int index, string period)
        {
            gameObject.SetActive(true);
        }

        public void ForceAllClose()
        {
            gameObject.SetActive(false);
        }
    }
}
