/*
 * Holds the roulette table's small view pieces. Plain data classes carry the history, statistics
 * and payout pages' data. MonoBehaviours drive the text bar, the orientation state, the result
 * banner and the statistics page. UIGame7TextInfo runs at most one countdown coroutine and
 * restarts it on each phase change. UIGame7DataStatistic falls back to UIGame7Root's ball list
 * when it is given no StatisticData.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

namespace Game7
{
    /// <summary>One row of the roulette history page.</summary>
    public class HistoryData
    {
        public string periode;
        public string type;
        public string game;
        public long amount;
        public long balance;
        public int roomId;
        public bool isAdd;
    }

    /// <summary>The statistics page's data: last balls and the big/even counts.</summary>
    public class StatisticData
    {
        public int[] evenLst;
        public int[] bigLst;
        public int[] historys;
    }

    /// <summary>Payout page: per bet kind, {1, odds} or {min, max}.</summary>
    public class PayoutData
    {
        public float[] straight;
        public float[] smallbig;
        public float[] evenodd;
        public float[] redblack;
        public float[] dozen;
        public float[] head;
        public float[] evenoddbig;
        public float[] evenoddsmall;
    }

    /// <summary>
    /// The roulette table's text bar: title, periode, player and coins, bets, limits, win/lose and
    /// the round countdown.
    /// </summary>
    public class UIGame7TextInfo : MonoBehaviour
    {
        [SerializeField] private Text mTitleText;
        [SerializeField] private Text mPeriodeText;
        [SerializeField] private Text mPlayerNameText;
        [SerializeField] private Text mPlayerCoinText;
        [SerializeField] private Text mTotalBetText;
        [SerializeField] private Text mConfirmBetText;
        [SerializeField] private Text mLimitText;
        [SerializeField] private Text mWinLoseText;
        [SerializeField] private Text mStateText;
        [SerializeField] private Text mCountText;
        /// <summary>
        /// The running countdown. It is null when none has been started or after StopCount.
        /// </summary>
        private Coroutine mCountCor;

        public void SetTitle(string title) { mTitleText.text = title; }
        public void SetPeriodeText(int periode) { mPeriodeText.text = periode.ToString(); }
        public void SetPeriodeText(string periode) { mPeriodeText.text = periode; }

        public void SetPlayerInfoText(string name, long coin, bool ani = false, float time = 0f)
        {
            mPlayerNameText.text = name;
            mPlayerCoinText.text = MoneyFormat.Format(coin);
        }

        public void SetTotalBetText(long bet, bool ani = false, float time = 0f) { mTotalBetText.text = MoneyFormat.Format(bet); }
        public void SetConfirmBetText(long bet, bool ani, float time) { mConfirmBetText.text = MoneyFormat.Format(bet); }
        public void SetLimitText(long min, long max) { mLimitText.text = MoneyFormat.Format(min) + " - " + MoneyFormat.Format(max); }
        /// <summary>
        /// Only positive values get a leading "+". For example, 1500 gives "+" followed by
        /// Format(1500), while 0 and losses pass straight to MoneyFormat.
        /// </summary>
        public void SetWinLose(long winLose) { mWinLoseText.text = (winLose > 0 ? "+" : string.Empty) + MoneyFormat.Format(winLose); }

        /// <summary>
        /// Counts down from remain under the state WAIT. With remain 3 the bar shows 3, 2, 1, 0,
        /// one second apart.
        /// </summary>
        public void CountForWaite(int all, int remain) { StartCount("WAIT", remain); }
        public void CountForStart(int all, int remain) { StartCount("BET", remain); }
        /// <summary>
        /// Dealing and result both stop the countdown and blank the number before setting the state
        /// text.
        /// </summary>
        public void StartDealing() { StopCount(); mStateText.text = "DEALING"; }
        public void HideForResult() { StopCount(); mStateText.text = string.Empty; }
        public void StopTween() { }

        /// <summary>
        /// Works with no countdown running, and it always blanks the number.
        /// </summary>
        public void StopCount()
        {
            if (mCountCor != null)
            {
                StopCoroutine(mCountCor);
                mCountCor = null;
            }
            mCountText.text = string.Empty;
        }

        private void StartCount(string state, int remain)
        {
            // Stopping first keeps a single coroutine writing mCountText; two would overwrite each
            // other every second.
            StopCount();
            mStateText.text = state;
            mCountCor = StartCoroutine(Count(remain));
        }

        private System.Collections.IEnumerator Count(int remain)
        {
            // The loop includes 0, so remain plus one numbers show. A negative remain shows
            // nothing. After 0 the text stays "0", and mCountCor still holds the finished
            // coroutine until StopCount.
            for (int i = remain; i >= 0; i--)
            {
                mCountText.text = i.ToString();
                yield return new WaitForSeconds(1f);
            }
        }
    }

    /// <summary>Keeps the table's orientation (horizontal or vertical) and switches it on request.</summary>
    public class UIGame7WhirlManager : MonoBehaviour
    {
        /// <summary>
        /// Starts horizontal until InitWhirl sets the real value.
        /// </summary>
        private enSceneStatus mCurStatus = enSceneStatus.HorizontalScreen;
        private enTableType mTableType;

        public void InitWhirl(enTableType type, enSceneStatus status)
        {
            mTableType = type;
            mCurStatus = status;
        }

        /// <summary>False when already in that orientation.</summary>
        public bool ChangeWhirl(enSceneStatus status)
        {
            // Only the stored value changes here; a caller has to do the layout switch itself when
            // this returns true.
            if (mCurStatus == status)
            {
                return false;
            }
            mCurStatus = status;
            return true;
        }

        public enSceneStatus GetCurScenceStatus() { return mCurStatus; }
    }

    /// <summary>The result banner: ball, win or lose, amount.</summary>
    public class UIGame7Resulet : MonoBehaviour
    {
        [SerializeField] private GameObject mWinRoot;
        [SerializeField] private GameObject mLoseRoot;
        [SerializeField] private Text mBallText;
        [SerializeField] private Text mWinLoseText;

        public void Hide() { gameObject.SetActive(false); }

        /// <summary>
        /// With hadBet false, both roots hide and the amount is blank, so only the ball shows. win
        /// only picks which root appears.
        /// </summary>
        public void SetResult(bool win, int ball, long winLose, bool hadBet)
        {
            mBallText.text = ball.ToString();
            mWinLoseText.text = hadBet ? MoneyFormat.Format(winLose) : string.Empty;
            mWinRoot.SetActive(hadBet && win);
            mLoseRoot.SetActive(hadBet && !win);
        }

        public void Show(bool showWin) { gameObject.SetActive(true); }
    }

    /// <summary>Statistics page: last balls and big/even lists.</summary>
    public class UIGame7DataStatistic : UIGame7DataBase
    {
        [SerializeField] private Text mHistoryText;
        [SerializeField] private Text mBigText;
        [SerializeField] private Text mEvenText;

        public void Init() { }
        public void Close() { gameObject.SetActive(false); }

        /// <summary>
        /// Because of new, this only hides UIGame7DataBase.SetData. A call made through a
        /// UIGame7DataBase reference runs the base method, not this one.
        /// </summary>
        public new void SetData(object data)
        {
            // with null (on entering a room and on each result) the page shows the root's ball list
            RouletteProto.historyBallLists balls = UIGame7Root.Instance == null ? null : UIGame7Root.Instance.BigballList;
            // Any data that is not a StatisticData also falls back, not just null. With no root or
            // no ball list, an empty StatisticData blanks all three texts.
            StatisticData s = data as StatisticData ?? (balls == null ? new StatisticData() : new StatisticData { historys = balls.balls, bigLst = balls.bigLists, evenLst = balls.evenLists });
            // Each int array becomes a comma list; for example, balls {12, 5} give "12,5", and a
            // null array gives an empty text.
            mHistoryText.text = s.historys == null ? string.Empty : string.Join(",", s.historys);
            mBigText.text = s.bigLst == null ? string.Empty : string.Join(",", s.bigLst);
            mEvenText.text = s.evenLst == null ? string.Empty : string.Join(",", s.evenLst);
        }
    }
}
