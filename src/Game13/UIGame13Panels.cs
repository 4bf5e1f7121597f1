using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Game13
{
    /// <summary>Dice history: count rows of three dice and their periods.</summary>
    public class DiceHistoryData
    {
        public int count;
        public int[,] dices;
        public int[] periods;
    }

    /// <summary>Record page: the last sums and the big/even lists.</summary>
    public class DiceRecordData
    {
        public int[] balls;
        public int[] bigLists;
        public int[] evenLists;
    }

    public static class SicboHelper
    {
        public static int MaxDicePoint() { return 6; }

        /// <summary>Amount with thousands separators.</summary>
        public static string TransOddPrecision(long value) { return value.ToString("N0"); }
    }

    /// <summary>Table rotation: the chips table's pose when horizontal and vertical.</summary>
    public static class UIGame13Config
    {
        public static Vector2 TableRotatePosH = new Vector2(0, 0);
        public static Vector2 TableRotatePosV = new Vector2(0, 0);
        public static Vector3 TableRotateEulerH = new Vector3(0, 0, 90);
        public static Vector3 TableRotateScaleH = Vector3.one;
        public static Vector3 TableRotateScaleV = Vector3.one;
        public static float TableRotateTime = 0.3f;
    }

    /// <summary>Sicbo's text bar, as Roulette's UIGame7TextInfo.</summary>
    public class UIGame13TextInfo : MonoBehaviour
    {
        [SerializeField] private Text mTitleText;
        [SerializeField] private Text mPeriodeText;
        [SerializeField] private Text mPlayerNameText;
        [SerializeField] private Text mPlayerCoinText;
        [SerializeField] private Text mTotalBetText;
        [SerializeField] private Text mLimitText;
        [SerializeField] private Text mWinLoseText;
        [SerializeField] private Text mStateText;
        [SerializeField] private Text mCountText;

        public void SetTitle(string title) { mTitleText.text = title; }
        public void SetGameUniqueId(string id) { mPeriodeText.text = id.ToString(); }
        public void SetPlayerGold(string name, long gold, bool ani, float delay) { mPlayerNameText.text = name; mPlayerCoinText.text = MoneyFormat.Format(gold); }
        public void SetTotalBet(long bet, bool ani, float delay) { mTotalBetText.text = MoneyFormat.Format(bet); }
        public void SetBlindRange(long min, long max) { mLimitText.text = MoneyFormat.Format(min) + " - " + MoneyFormat.Format(max); }
        public void SetWinLose(long winLose) { mWinLoseText.text = MoneyFormat.Format(winLose); }
        public void ShowBetCountDown(int all, int remain) { mStateText.text = "BET"; mCountText.text = remain.ToString(); }
        public void ShowWaitStart(int all, int remain) { mStateText.text = "WAIT"; mCountText.text = remain.ToString(); }
        public void ShowDealing() { mStateText.text = "DEALING"; mCountText.text = string.Empty; }
        public void ShowWaitDealing() { mStateText.text = "STOP"; mCountText.text = string.Empty; }
        public void ShowResult() { mStateText.text = string.Empty; mCountText.text = string.Empty; }
        public void ResetAnim() { }
    }

    public class UIGame13WhirlManager : MonoBehaviour
    {
        private ScreenType mScreen = ScreenType.HorizontalScreen;

        public void SetScreen(ScreenType type) { mScreen = type; }

        /// <summary>False when already in that orientation.</summary>
        public bool TryRotate(ScreenType type)
        {
            if (mScreen == type) return false;
            mScreen = type;
            return true;
        }

        public ScreenType GetScreenType() { return mScreen; }
    }

    /// <summary>Chip buttons and the confirm/undo/clear/2x/same row, shown by bet state.</summary>
    public class UIGame13TableButtons : MonoBehaviour
    {
        [SerializeField] private GameObject mBetRoot;
        [SerializeField] private GameObject mStopRoot;
        [SerializeField] private GameObject mConfirmButtons;
        [SerializeField] private GameObject mUndoButtons;
        [SerializeField] private GameObject mSameButtons;
        [SerializeField] private Button[] mBetChipsButtons;
        [SerializeField] private Button mConfirmButton;
        [SerializeField] private Button mUndoButton;
        [SerializeField] private Button mClearButton;
        [SerializeField] private Button mSameButton;
        [SerializeField] private Button mBet2xButton;
        [SerializeField] private Button mLeaveButton;
        [SerializeField] private Button mHistoryButton;
        [SerializeField] private Button mRecordButton;
        [SerializeField] private Button mRuleButton;
        [SerializeField] private Button mPaymentButton;
        private int[] mBlindShow;
        private PanelType mPanel = PanelType.CloseAll;

        /// <summary>The room's chips; the first is picked, as Game 7's buttons pick the room's first chip.</summary>
        public void Init(int[] blindShow)
        {
            mBlindShow = blindShow;
            if (blindShow != null && blindShow.Length > 0)
            {
                UIGame13Root.Instance.SetOneChip(blindShow[0]);
            }
        }

        /// <summary>
        /// Wires the chip buttons (the room's chip values in order), the bet row and the data pages
        /// (dice history, records, payment; the rule page opens over them and closes on a second tap)
        /// to the root, as Game 7's buttons are.
        /// </summary>
        public void MyStart()
        {
            for (int i = 0; i < mBetChipsButtons.Length; i++)
            {
                int index = i;
                mBetChipsButtons[i].onClick.AddListener(() => { if (mBlindShow != null && index < mBlindShow.Length) UIGame13Root.Instance.SetOneChip(mBlindShow[index]); });
            }
            mConfirmButton.onClick.AddListener(() => UIGame13Root.Instance.ConfirmBet());
            mUndoButton.onClick.AddListener(() => UIGame13Root.Instance.BetUndo());
            mClearButton.onClick.AddListener(() => UIGame13Root.Instance.BetClear());
            mSameButton.onClick.AddListener(() => UIGame13Root.Instance.AlreadyRepeatBet());
            mBet2xButton.onClick.AddListener(() => UIGame13Root.Instance.Send2XBet());
            mLeaveButton.onClick.AddListener(() => UIGame13Root.Instance.OpenOperateDialog());
            mHistoryButton.onClick.AddListener(() => UIGame13Root.Instance.QueryPanelData(PanelType.History));
            mRecordButton.onClick.AddListener(() => UIGame13Root.Instance.QueryPanelData(PanelType.Record));
            mPaymentButton.onClick.AddListener(() => UIGame13Root.Instance.QueryPanelData(PanelType.Payment));
            mRuleButton.onClick.AddListener(() => { if (!UIGame13Root.Instance.ShowPanel(PanelType.Rule)) UIGame13Root.Instance.ShowPanel(PanelType.CloseAll); });
        }
        public void SelectPanel(PanelType type) { mPanel = type; }
        public void SetBetState(bool ani) { mBetRoot.SetActive(true); mStopRoot.SetActive(false); }
        public void SetStopState(bool ani) { mBetRoot.SetActive(false); mStopRoot.SetActive(true); }
        public void ShowEmptyButtons() { mConfirmButtons.SetActive(false); mUndoButtons.SetActive(false); mSameButtons.SetActive(true); }
        public void ShowUnConfirmButtons() { mConfirmButtons.SetActive(true); mUndoButtons.SetActive(true); mSameButtons.SetActive(false); }
        public void ShowConfirmedButtons() { mConfirmButtons.SetActive(false); mUndoButtons.SetActive(false); mSameButtons.SetActive(false); }
    }

    public class UIGame13Resulet : MonoBehaviour
    {
        [SerializeField] private Text mDiceText;
        [SerializeField] private Text mWinLoseText;
        [SerializeField] private GameObject mWinEffect;

        public void Hide() { gameObject.SetActive(false); }

        public void ShowResult(bool win, int[] dice, long winLose, bool hadBet)
        {
            gameObject.SetActive(true);
            mDiceText.text = string.Join(" ", dice);
            mWinLoseText.text = hadBet ? MoneyFormat.Format(winLose) : string.Empty;
        }

        public void ShowWinEffect(bool show) { mWinEffect.SetActive(show); }
    }

    /// <summary>Base of Sicbo's data pages: shown in the vertical or horizontal layout.</summary>
    public class UIGame13DataPanel : MonoBehaviour
    {
        public bool Show(bool vertical)
        {
            bool wasShown = gameObject.activeSelf;
            gameObject.SetActive(true);
            return !wasShown;
        }

        public void Hide() { gameObject.SetActive(false); }
    }

    public class UIGame13DataHistory : UIGame13DataPanel
    {
        [SerializeField] private Text mDiceText;
        [SerializeField] private Text mLimitText;

        public void SetData(DiceHistoryData data)
        {
            List<string> rows = new List<string>();
            for (int i = 0; i < data.count; i++)
            {
                rows.Add(data.periods[i] + ": " + data.dices[i, 0] + " " + data.dices[i, 1] + " " + data.dices[i, 2]);
            }
            mDiceText.text = string.Join("\n", rows);
        }

        public void SetBlindRange(long min, long max, long min2, long max2) { mLimitText.text = MoneyFormat.Format(min) + " - " + MoneyFormat.Format(max); }
    }

    public class UIGame13DataRecord : UIGame13DataPanel
    {
        [SerializeField] private Text mRecordText;

        public void Init() { }

        public void SetData(DiceRecordData data)
        {
            mRecordText.text = data.balls == null ? string.Empty : string.Join(",", data.balls);
        }
    }

    public class UIGame13DataRule : UIGame13DataPanel
    {
    }

    /// <summary>Payment page: the player's rows of bets and results, one a round; a tap on a row opens its pay detail.</summary>
    public class UIGame13Payment : UIGame13DataPanel
    {
        [SerializeField] private Button mRowPrefab;
        [SerializeField] private Transform mRowContent;

        public void SetData(RouletteProto.RowHistory[] his)
        {
            for (int i = 0; i < mRowContent.childCount; i++)
            {
                Destroy(mRowContent.GetChild(i).gameObject);
            }
            for (int i = 0; his != null && i < his.Length; i++)
            {
                RouletteProto.RowHistory one = his[i];
                Button row = Instantiate(mRowPrefab, mRowContent);
                row.name = one.periode.ToString();
                row.GetComponentInChildren<Text>(true).text = one.periode + " " + one.type + " " + MoneyFormat.Format(one.amount) + " " + MoneyFormat.Format(one.finalJetton);
                row.onClick.AddListener(() => UIGame13Root.Instance.QueryHistoryDetail(one.periode, one.gameId, one.historyUniqueId));
                row.gameObject.SetActive(true);
            }
        }
    }

    /// <summary>
    /// The dice table's areas, as Game 7's table cells: the own bet on each (pending and confirmed),
    /// the light over the table while bets are taken, and the frames of the winning areas.
    /// </summary>
    public class UIGame13TableChipsItem : MonoBehaviour
    {
        [SerializeField] private RectTransform mTableChipsRect;
        [SerializeField] private RectTransform mTableChipsRect1;
        [SerializeField] private Text[] mMyBetTexts;
        [SerializeField] private Button[] mAreaButtons;
        [SerializeField] private GameObject mTableLightGo;
        [SerializeField] private GameObject[] mBuyingFrames;
        // per area: all players' confirmed total, own pending, own confirmed
        private Dictionary<int, long[]> mMyBets = new Dictionary<int, long[]>();

        public System.Action<int> onTableClickEvent;

        /// <summary>Clears the own bets; a tap on area i reports i (0-1 big/small ... 46-51 single faces).</summary>
        public void Init()
        {
            mMyBets.Clear();
            for (int i = 0; i < mAreaButtons.Length; i++)
            {
                int index = i;
                mAreaButtons[i].onClick.RemoveAllListeners();
                mAreaButtons[i].onClick.AddListener(() => { if (onTableClickEvent != null) onTableClickEvent(index); });
                // the press's area is not a saved field: it is set here, as game 12's item sets its presses
                UIGame13TableChipsPress press = mAreaButtons[i].GetComponent<UIGame13TableChipsPress>();
                if (press != null) press.ChipsValue = index;
            }
        }
        public void TableChipsShow(bool horizontal) { mTableChipsRect.gameObject.SetActive(horizontal); mTableChipsRect1.gameObject.SetActive(!horizontal); }
        public RectTransform GetTableChipsRect() { return mTableChipsRect; }
        public RectTransform GetTableChipsRect1() { return mTableChipsRect1; }
        /// <summary>Bets are taken: the table is lit.</summary>
        public void ShowTableLightBuying() { mTableLightGo.SetActive(true); }

        /// <summary>Bets are closed or the round is reset: the light and every win frame go off.</summary>
        public void HideTableLightBuying()
        {
            mTableLightGo.SetActive(false);
            for (int i = 0; i < mBuyingFrames.Length; i++)
            {
                ShowBuyingFrame(i, false);
            }
        }

        public void ShowBuyingFrame(int index, bool show)
        {
            if (index >= 0 && index < mBuyingFrames.Length)
            {
                mBuyingFrames[index].SetActive(show);
            }
        }

        /// <summary>Keeps the win frames only on the areas that hold the player's own bets.</summary>
        public void ShowWinMyHighLight()
        {
            for (int i = 0; i < mBuyingFrames.Length; i++)
            {
                if (OwnBet(i) <= 0)
                {
                    ShowBuyingFrame(i, false);
                }
            }
        }

        public void ShowOwnBet(bool show)
        {
            for (int i = 0; i < mMyBetTexts.Length; i++)
            {
                mMyBetTexts[i].gameObject.SetActive(show);
            }
        }

        /// <summary>The chips layer starts shown and empty, as Game 7's cells are reset on Init.</summary>
        public void ShowChipsAnimSkeleton()
        {
            mMyBets.Clear();
            for (int i = 0; i < mMyBetTexts.Length; i++)
            {
                mMyBetTexts[i].text = string.Empty;
            }
            ShowOwnBet(true);
        }

        long OwnBet(int index)
        {
            return mMyBets.TryGetValue(index, out long[] bets) ? bets[1] + bets[2] : 0;
        }

        /// <summary>
        /// As Game 7's SetOneBetCount: all players' confirmed total, own pending and own confirmed
        /// stake of an area; -1 leaves a value as it is, 0 clears it. The area shows the own stake.
        /// </summary>
        public void SetMyBetNum(int index, long total, long pending, long confirmed, bool isError = false)
        {
            if (!mMyBets.TryGetValue(index, out long[] bets))
            {
                mMyBets[index] = bets = new long[3];
            }
            long[] values = { total, pending, confirmed };
            for (int i = 0; i < 3; i++)
            {
                if (values[i] >= 0)
                {
                    bets[i] = values[i];
                }
            }
            if (index >= 0 && index < mMyBetTexts.Length)
            {
                mMyBetTexts[index].text = OwnBet(index) > 0 ? MoneyFormat.Format(OwnBet(index)) : string.Empty;
            }
        }
    }
}
