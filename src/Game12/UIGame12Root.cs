using UnityEngine;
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
    /// chip, sends a bet for a tapped area (0-37) and shows the tip and the floating limit box.
    /// Null while no game-12 table is loaded.
    /// </summary>
    public class UIGame12Root : MonoBehaviour
    {
        private static UIGame12Root _instance;

        [SerializeField] private UIGame12TableChips mTableChips;
        [SerializeField] private UIGame12TableInputChips mInputChips;
        [SerializeField] private UIGame7Prompt mTips;
        [SerializeField] private UIGame7FloatingBox m_FloatingBox;

        private long[] mBetChipValues;
        private long mCurChipValue;
        private int mLogicSeq;
        private long mMinBet;
        private long mMaxBet;
        private float mOdds = -1;

        public static UIGame12Root GetInstance() { return _instance; }

        public static UIGame12Root eug() { return _instance; }

        void Awake()
        {
            _instance = this;
        }

        void OnDestroy()
        {
            if (_instance == this)
            {
                _instance = null;
            }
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
                exq(mp.bds(mMinBet) + " - " + mp.bds(mMaxBet), 2f);
                return;
            }
            RouletteProto.CS_SUBS_SEND_BET bet = new RouletteProto.CS_SUBS_SEND_BET { betType = 0, betStart = areaIndex, betCount = mCurChipValue };
            mn.bbb(enMSGID.CMD_GAME_MESSAGE, "12", 1, JsonUtility.ToJson(bet));
        }

        /// <summary>Shows a tip for some seconds.</summary>
        public void exq(string text, float seconds)
        {
            if (mTips != null)
            {
                mTips.Show(text, seconds);
            }
        }

        /// <summary>Press-down on an area: the floating box with the area's limits and odds.</summary>
        public void ewl(int areaIndex, bool isOutLine, bool isSpecial, Vector3 worldPos)
        {
            if (m_FloatingBox)
            {
                m_FloatingBox.Show(worldPos, mMinBet, mMaxBet, mOdds, isSpecial);
            }
        }

        /// <summary>Press-up: closes the floating box.</summary>
        public void ewm()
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
