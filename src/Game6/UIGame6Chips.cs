/*
 * Drives the chip, credit, bonus and jackpot-table texts of a poker table panel, turning status
 * messages and win results into formatted numbers, counting animations and alpha-flashing tweens.
 * SetChipsInfo and SetChipsCount fill the panel from a status message. The End* win methods count
 * a prize text down and count the credit value up by the same amount, returning the duration so
 * callers can wait. Counting and flashing go through LetNumberJump, OnlyWinTextJump and
 * ControlTextFlashing, which read the start number back out of the displayed text and keep their
 * DOTween tweens in lists that StopTweens and Init kill. The jackpot table is one child per row
 * under mJackPotRoot, indexed by enJoppyType, and each row holds a Mask image that the highlight
 * animation lights in turn.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace Game6
{
    /// <summary>
    /// Expects every serialized Text, array and mJackPotRoot to be assigned, since most methods
    /// index them without null checks.
    /// </summary>
    public class UIGame6Chips : MonoBehaviour
    {
        /// <summary>
        /// The numeric values double as child indices under mJackPotRoot and as indices into
        /// mJappyValueTexts, so RoyalFlush (0) is the first row and AcePair (9) the last;
        /// reordering members changes which row each hand drives.
        /// </summary>
        public enum enJoppyType
        {
            RoyalFlush = 0,
            FiveOfKind,
            StraightFlush,
            FourOfKind,
            FullHouse,
            Flush,
            Straight,
            ThreeOfKind,
            TwoPair,
            AcePair
        }

        #region 曇샙꽃섞긍陋
        [SerializeField]
        private Text mTFFULText;

        [SerializeField]
        private Text mTFCrditText;

        [SerializeField]
        private Text mTFBetText;

        [SerializeField]
        private Text mBonusShadowText;

        [SerializeField]
        private Text mCashText;

        [SerializeField]
        private Text mBonusCountText;

        [SerializeField]
        private Text mCurCardTypeText;

        [SerializeField]
        private Text mJappyPointText;

        /// <summary>
        /// SetChipsPrize fills this in reversed order, and the Murin win methods address it as 10 -
        /// sec. ResetColor walks mChipsValueTexts in parallel using this array's length.
        /// </summary>
        [SerializeField]
        private Text[] mChipsCountTexts;

        [SerializeField]
        private Text[] mChipsValueTexts;

        /// <summary>
        /// One amount text per jackpot row, indexed by enJoppyType; SetJappyText writes index i
        /// from source element 10 - i, so source arrays need at least 11 entries and element 0 is
        /// not shown.
        /// </summary>
        [SerializeField]
        private Text[] mJappyValueTexts;

        /// <summary>
        /// Each child is a row label Text whose first child Text holds its amount and which has a
        /// child named Mask with an Image; rows are looked up by index and by that name.
        /// </summary>
        [SerializeField]
        private GameObject mJackPotRoot;

        /// <summary>
        /// Even-numbered jackpot rows use this colour and odd rows white, giving alternating row
        /// colours.
        /// </summary>
        private Color TextColor_Yellow = new Color(1f, 0.8f, 0.2f, 1f);

        /// <summary>
        /// Handle of the running highlight coroutine, so that StopJappyTween and StopCor can stop
        /// it before another run starts.
        /// </summary>
        private Coroutine mJappyAniCor;

        private Coroutine mJpTextAniCor;

        private Coroutine FullAniCor;

        /// <summary>
        /// Flash tweens from ControlTextFlashing; a finished single fade removes itself, and
        /// endless flashes stay until StopTweens kills them.
        /// </summary>
        private List<Tween> mTextFlashingTweenLst;

        private List<Tween> mImgFlashingTweenLst;

        /// <summary>
        /// Counting tweens from LetNumberJump and OnlyWinTextJump; entries stay until StopTweens
        /// clears the whole list.
        /// </summary>
        private List<Tween> mCountJumpTweenLst;

        /// <summary>
        /// Slot 0 holds the JP text flash, slots 1 and 2 the start row's label and amount flashes,
        /// and slots 3 and 4 the target row's flashes.
        /// </summary>
        private Tween[] mJappyTween;

        /// <summary>
        /// Flash on the shadow bonus text, kept so that setting the shadow value to 0 can stop it.
        /// </summary>
        private Tween mFullWinTween;

        private int mDefaultBlind = 0;

        private int mCurBonusCount = 0;

        #endregion


        #region Mono圈랙변鑒
        void Start()
        {

        }
        
        void Update()
        {

        }

        /// <summary>
        /// StopTweens must run before the references are nulled, because it reaches StopJappyTween,
        /// which walks mJackPotRoot's children and writes mJappyPointText.
        /// </summary>
        void OnDestroy()
        {
            StopTweens();
            DestroyText();
            DestroyGameObject();
            StopCor();
        }
        #endregion

        #region 늪뇜럽窟변鑒

        #region Init

        /// <summary>
        /// Clearing first stops any earlier highlight coroutine and completes its flashes, so an
        /// earlier run does not keep lighting masks alongside this one. The JP text flash then goes
        /// into slot 0 of mJappyTween.
        /// </summary>
        public void PlayJappyBonusAnimation(enJoppyType startType, enJoppyType jappyType, long jappyCount, Action soundAction)
        {
            StopJappyTween();

            mJappyAniCor = StartCoroutine(JappyBonusAnimation(startType, jappyType, jappyCount, soundAction));
            OnlyJPTextFlash();
        }

        public void PlayJappyBonus(enJoppyType startType, enJoppyType jappyType, long jappyCount, Action soundAction)
        {
            PlayJappyBonusAnimation(startType, jappyType, jappyCount, soundAction);
        }


        /// <summary>
        /// Steps a lit Mask from startType toward lower indices, wrapping from RoyalFlush to
        /// AcePair. It runs TWEEN_JAPPY_COUNT full laps of ten rows, then a partial lap that stops
        /// on jappyType and leaves that row lit. Afterwards it stops the start row's flashes,
        /// counts the start row's amount up to jappyCount and asks the root to refresh.
        /// </summary>
        private IEnumerator JappyBonusAnimation(enJoppyType startType, enJoppyType jappyType, long jappyCount, Action soundAction)
        {
            // The step delay spreads the configured total time over a divisor of TWEEN_JAPPY_COUNT
            // * 10 plus an offset from the two types; for example, startType 3 and jappyType 1
            // divide by TWEEN_JAPPY_COUNT * 10 + 8.
            float tweenTime = UIGame6Config.TWEEN_JAPPY_TIME_ALL / (UIGame6Config.TWEEN_JAPPY_COUNT * 10f + (10 - (int)startType) + (int)jappyType);

            // Slots 3 and 4 are reset so that they only ever hold the target-row flashes created
            // at the end of this run.
            mJappyTween = mJappyTween ?? new Tween[5];

            Text olayerBonus = mJackPotRoot.transform.GetChild((int)startType).GetComponent<Text>();
            Text jappyValueTo = mJackPotRoot.transform.GetChild((int)jappyType).GetComponent<Text>();
            mJappyTween[1] = ControlTextFlashing(olayerBonus);
            mJappyTween[2] = ControlTextFlashing(olayerBonus.transform.GetChild(0).GetComponent<Text>());
            mJappyTween[3] = null;
            mJappyTween[4] = null;

            MonoSingleton<SoundManager>.GetInstance().PlayEffect(MonoSingleton<LocManager>.GetInstance().GetSoundName(SoundType.SevenPoker_JIPPY_LOOP));

            bool isEnd = false;
            // The index runs up to TWEEN_JAPPY_COUNT inclusive; the last pass is the partial lap,
            // so a count of 0 gives just that one lap.
            for (int i = 0; i <= UIGame6Config.TWEEN_JAPPY_COUNT; i++)
            {
                isEnd = (i == UIGame6Config.TWEEN_JAPPY_COUNT);
                enJoppyType tempType = startType;
                // Each step lights one row's Mask at half alpha, waits tweenTime, then dims it
                // again.
                do
                {
                    mJackPotRoot.transform.GetChild((int)tempType)
                        .transform.Find("Mask").GetComponent<Image>().color = new Color(1f, 1f, 1f, 0.5f);
                    yield return new WaitForSeconds(tweenTime);

                    mJackPotRoot.transform.GetChild((int)tempType)
                        .transform.Find("Mask").GetComponent<Image>().color = new Color(1f, 1f, 1f, 0);
                    if (isEnd)
                    {
                        // On the final lap the target row is relit and left at half alpha. When
                        // start and target are the same, the first step already stops here, and no
                        // extra flashes are made because both Text references match.
                        if (tempType == jappyType)
                        {
                            mJackPotRoot.transform.GetChild((int)tempType)
                                .transform.Find("Mask").GetComponent<Image>().color = new Color(1f, 1f, 1f, 0.5f);
                            if (olayerBonus != jappyValueTo)
                            {
                                mJappyTween[3] = ControlTextFlashing(jappyValueTo);
                                mJappyTween[4] = ControlTextFlashing(jappyValueTo.transform.GetChild(0).GetComponent<Text>());
                            }
                            break;
                        }
                    }
                    else
                    {
                        // A full lap stops after lighting the row just above startType, with
                        // AcePair wrapping to RoyalFlush, which is the tenth step; from 3 the lap
                        // runs 3, 2, 1, 0, 9 down to 4.
                        if (tempType == (startType == enJoppyType.AcePair ? enJoppyType.RoyalFlush : (enJoppyType)((int)startType + 1)))
                        {
                            break;
                        }
                    }
                    tempType = tempType == enJoppyType.RoyalFlush ? enJoppyType.AcePair : (enJoppyType)((int)tempType - 1);
                } while (true);

                if (isEnd)
                {
                    break;
                }
            }

            // Kill(true) completes the start-row flashes before they leave the shared list. Alpha
            // is forced back to 1 so the label ends fully visible wherever the loop stopped.
            if (mJappyTween[1] != null)
            {
                mJappyTween[1].Kill(true);
                mTextFlashingTweenLst.Remove(mJappyTween[1]);
                olayerBonus.color = new Color(olayerBonus.color.r, olayerBonus.color.g, olayerBonus.color.b, 1f);
            }
            if (mJappyTween[2] != null)
            {
                mJappyTween[2].Kill(true);
                mTextFlashingTweenLst.Remove(mJappyTween[2]);
                olayerBonus.transform.GetChild(0).GetComponent<Text>().color = new Color(olayerBonus.transform.GetChild(0).GetComponent<Text>().color.r, olayerBonus.transform.GetChild(0).GetComponent<Text>().color.g, olayerBonus.transform.GetChild(0).GetComponent<Text>().color.b, 1f);
            } 
            mJappyTween[1] = null;
            mJappyTween[2] = null;
            long nowCount = 0;

            // The amount is only counted if the target row's first child text parses once commas
            // are removed. Otherwise the sound and the callback are skipped, but the refresh below
            // still happens.
            if (long.TryParse(mJackPotRoot.transform.GetChild((int)jappyType).GetChild(0).GetComponent<Text>().text.Replace(",", string.Empty), out nowCount))
            {
                Text tempBonusText = olayerBonus.transform.GetChild(0).GetComponent<Text>();
                Color tempColor = tempBonusText.color;

                tempBonusText.color = Color.red;

                // The count goes into the start row's amount text, turned red first, and starts
                // from whatever number that text currently shows.
                LetNumberJump(jappyCount, tempBonusText, true, false, null);

                MonoSingleton<SoundManager>.GetInstance().PlayEffect(MonoSingleton<LocManager>.GetInstance().GetSoundName(SoundType.SevenPoker_JIPPY_WIN));
                if (soundAction != null)
                {
                    soundAction();
                }
            }

            UIGame6Root.GetInstance().GameRefreshRequest();
        }

        #endregion

        #region 暠눙윱
        /// <summary>
        /// Shows the amount with commas and starts endless flashes on the label and the amount;
        /// these are tracked only through mTextFlashingTweenLst, so StopTweens or Init ends them.
        /// </summary>
        public void SetFullWin(long a)
        {
            SetTextFormat(a, mBonusCountText, true, false, null);
            ControlTextFlashing(mTFFULText); ControlTextFlashing(mBonusCountText);
        }
        
        /// <summary>
        /// Writes a, reads it back and counts down to the shown value minus a, clamped at 0, which
        /// is 0 right after the write. The credit then counts up by a. Both counts cover the same
        /// difference, so a = 1500 gives two 6-second counts, and 6 is returned.
        /// </summary>
        public float EndFullWIn(long a)
        {
            SetTextFormat(a, mBonusCountText, true, false, null);
            float seconds = 0;
            ControlTextFlashing(mBonusCountText);
            long currShowCount = long.Parse(mBonusCountText.text.Replace(",", string.Empty));
            currShowCount = currShowCount - a < 0 ? 0 : currShowCount - a;
            seconds = OnlyWinTextJump(currShowCount, mBonusCountText, true, false, null);
            SetTFCrditValue(a, true, true, true, 0, seconds, true);
            return seconds;
        }

        /// <summary>
        /// Counts the bonus amount down by a, clamped at 0, after a one-second delay; no duration
        /// is returned.
        /// </summary>
        public void SetFulWinAni(long a)
        {
            // long.Parse throws on an empty or non-numeric bonus text, so a number must already be
            // shown.
            long currShowCount = long.Parse(mBonusCountText.text.Replace(",", string.Empty));
            currShowCount = currShowCount - a < 0 ? 0 : currShowCount - a;
            OnlyWinTextJump(currShowCount, mBonusCountText, true, false, null, 1f);
        }

        /// <summary>
        /// The index maps to a row as 10 - index, so 1 is AcePair and 10 is RoyalFlush. The range
        /// check guards only the label flash; SetJappyWin still indexes with 10 - index, so index
        /// must be within 1 to 10 there.
        /// </summary>
        public float EndOnlyWin(long a, int index)
        {
            if ((10 - index) >= (int)enJoppyType.RoyalFlush && (10 - index) <= (int)enJoppyType.AcePair)
            {
                SetCardType((enJoppyType)(10 - index), a);
            }

            float seconds = SetJappyWin(a, 10 - index);

            SetTFCrditValue(a, true, true, true, 0, seconds, true);
            return seconds;
        }

        /// <summary>
        /// Only flashes the row label and shows the win in red, with no counting and no credit
        /// change.
        /// </summary>
        public void SetOnlyWin(long givsWinValue, int jpIndex)
        {
            if ((10 - jpIndex) >= (int)enJoppyType.RoyalFlush && (10 - jpIndex) <= (int)enJoppyType.AcePair)
            {
                SetCardType((enJoppyType)(10 - jpIndex), givsWinValue);
            }
        }

        /// <summary>
        /// Reverses the order before display, so {10, 20, 30} shows 30, 20, 10 from the first count
        /// text. Numbers are shown without commas, and texts beyond the array's length are cleared.
        /// </summary>
        public void SetChipsPrize(params int[] chips)
        {

            int[] tempValue = new int[chips.Length];
            for (int i = 0; i < tempValue.Length; i++)
            {
                tempValue[tempValue.Length - 1 - i] = chips[i];
            }
            SetChipsShow(tempValue, mChipsCountTexts, false);
        }


        /// <summary>
        /// Counts the chip count at index down by a, clamped at 0, and returns the duration. The
        /// credit label is rewritten, but the credit amount is left to the caller.
        /// </summary>
        public float SetChipsPrizeWin(long a, int index)
        {

            long cur = long.Parse(mChipsCountTexts[index].text.Replace(",", string.Empty));
            cur = cur - a < 0 ? 0 : cur - a;
            mTFCrditText.text = MonoSingleton<LocManager>.GetInstance().GetText(LanguageId.KEY_GAME6_TEXT_CRDIT);
            float showTime = OnlyWinTextJump(cur, mChipsCountTexts[index], true, false, null);
            return showTime;
        }

        public void SetShadowWin(long a)
        {
            print("shadow bonus win");
            SetShadowBonusValue(a);
        }

        /// <summary>
        /// Shows a in the shadow text, which starts its flash when a is non-zero, and counts it to
        /// 0 without commas to match the plain number written there. The credit counts up by a over
        /// the same duration.
        /// </summary>
        public float EndShadowWin(long a)
        {
            float seconds = 0;
            SetShadowBonusValue(a);
            seconds = OnlyWinTextJump(0, mBonusShadowText, false);
            SetTFCrditValue(a, true, true, true, 0, seconds, true);
            return seconds;
        }

        /// <summary>
        /// Shows the value for 1.5 seconds, then clears it; the zero branch also stops the shadow
        /// flash.
        /// </summary>
        private IEnumerator ENShadowWin(long value)
        {
            SetShadowBonusValue(value);
            yield return new WaitForSeconds(1.5f);
            SetShadowBonusValue(0);
        }
        #endregion

        #region 洸딸
        public void SetCash(long a, bool b)
        {
            SetPlayerCash(a, b);
        }

        public void ShowCash()
        {
            mCashText.gameObject.SetActive(true);
        }

        public void HideCash()
        {
            mCashText.gameObject.SetActive(false);
        }

        #endregion

        #region 돨뒷
        /// <summary>
        /// The amount is the second Text from GetComponentsInChildren, because the label's own Text
        /// comes first. isHave false blanks the amount. isLerp picks counting (OnlyWinTextJump when
        /// IsOnlyValue, else LetNumberJump) over writing at once. seconds is passed as the start
        /// delay and showTime as the duration argument.
        /// </summary>
        public void SetTFCrditValue(long a, bool isLerp, bool isHave, bool isAdd = false, float seconds = 0, float showTime = -1f, bool IsOnlyValue = false)
        {
            if (isAdd)
            {
                // With isAdd, a becomes a delta on the shown credit; parsing throws if the amount
                // was blanked, for example by an isHave false call.
                a += long.Parse(mTFCrditText.GetComponentsInChildren<Text>()[1].text.Replace(",", string.Empty));
            }
            mTFCrditText.text = MonoSingleton<LocManager>.GetInstance().GetText(LanguageId.KEY_GAME6_TEXT_CRDIT);
            if (isHave)
            {
                if (isLerp)
                {
                    if (IsOnlyValue)
                    {
                        OnlyWinTextJump(a, mTFCrditText.GetComponentsInChildren<Text>()[1], true, false, null, seconds, showTime);
                    }
                    else
                    {
                        LetNumberJump(a, mTFCrditText.GetComponentsInChildren<Text>()[1], true, false, null, seconds, showTime);
                    }

                }
                else
                {
                    SetTextFormat(a, mTFCrditText.GetComponentsInChildren<Text>()[1], true, false, null);
                }
            }
            else
            {
                mTFCrditText.GetComponentsInChildren<Text>()[1].text = string.Empty;
            }
        }
        #endregion

        #region 躍롸몹茄셥
        /// <summary>
        /// Scales every base jackpot value from the root by curBlind * index, or by 1 when index is
        /// -1; three bets with a last bet of 100 multiply by 300.
        /// </summary>
        public void SetJappyValue(int index, enJoppyType type, bool isTween, int curBlind)
        {
            int[] cards = new int[UIGame6Root.GetInstance().CurJappyValue.Length];
            int mutile = index == -1 ? 1 : curBlind * index;
            for (int i = 0; i < cards.Length; i++)
            {
                cards[i] = (UIGame6Root.GetInstance().CurJappyValue[i] * mutile);
            }
            if (isTween)
            {
                SetJappyTextWithAni(cards);
            }
            else
            {
                SetJappyText(cards);
            }
        }

        /// <summary>
        /// Writes the values unscaled; at least 11 elements are needed because SetJappyText reads
        /// up to index 10.
        /// </summary>
        public void SetJappyValue(params int[] jappyValue)
        {
            SetJappyText(jappyValue);
        }

        /// <summary>
        /// Starts the JP text flash and turns one amount red; 10 is folded onto 9, so both reach
        /// the AcePair row.
        /// </summary>
        public void SetJappyValue(int a)
        {
            OnlyJPTextFlash();
            a = a == 10 ? 9 : a;
            mJappyValueTexts[a].color = Color.red;
        }

        /// <summary>
        /// Flashes needVanash's label, lights its Mask and shows needValue in red on needEnd's
        /// amount; the text copied from needVanash is overwritten by that formatted value in the
        /// same call. If needEnd's first child text parses, it counts down to its value minus
        /// needValue (or 0 if it is not larger), and the credit counts up by needValue. Otherwise 0
        /// is returned and nothing counts.
        /// </summary>
        public float EndJappyWin(enJoppyType needEnd, enJoppyType needVanash, long needValue)
        {
            float seconds = 0;
            Text firstText = mJackPotRoot.transform.GetChild((int)needEnd).GetComponent<Text>();
            Text secondText = mJackPotRoot.transform.GetChild((int)needVanash).GetComponent<Text>();
            mJappyValueTexts[(int)needEnd].text = mJappyValueTexts[(int)needVanash].text;
            mJappyValueTexts[(int)needEnd].color = Color.red;
            ControlTextFlashing(secondText);
            mJackPotRoot.transform.GetChild((int)needVanash).transform.Find("Mask").GetComponent<Image>().color = new Color(1, 1, 1, 0.5f);
            SetTextFormat(needValue, mJappyValueTexts[(int)needEnd], true, false, null);
            long cur = needValue;
            if (long.TryParse(mJackPotRoot.transform.GetChild((int)needEnd).GetChild(0).GetComponent<Text>().text.Replace(",", string.Empty), out cur))
            {
                Text bonusText = firstText.transform.GetChild(0).GetComponent<Text>();
                Color tempColor = bonusText.color;
                bonusText.color = Color.red;
                seconds = OnlyWinTextJump(cur > needValue ? cur - needValue : 0, mJappyValueTexts[(int)needEnd], true, false, null);

                SetTFCrditValue(needValue, true, true, true, 0, seconds, true);
                bonusText.color = tempColor;
            }
            
            return seconds;
        }

        /// <summary>
        /// Folds 10 onto 9 like SetJappyValue(int), then shows the value in red with commas.
        /// </summary>
        public void SetValueRed(int a, long value)
        {
            a = a == 10 ? 9 : a;
            mJappyValueTexts[a].color = Color.red;
            SetTextFormat(value, mJappyValueTexts[a], true, false, null);
        }

        /// <summary>
        /// b is used directly as an array index here, not as 10 minus an index. Counts that amount
        /// down by a, clamped at 0, in red; the credit amount is not changed.
        /// </summary>
        public float SetJappyWin(long a, int b)
        {
            long cur = long.Parse(mJappyValueTexts[b].text.Replace(",", string.Empty));
            cur = cur - a < 0 ? 0 : cur - a;
            mTFCrditText.text = MonoSingleton<LocManager>.GetInstance().GetText(LanguageId.KEY_GAME6_TEXT_CRDIT);
            mJappyValueTexts[b].color = Color.red;
            float showTime = OnlyWinTextJump(cur, mJappyValueTexts[b], true, false, null);
            return showTime;
        }


        /// <summary>
        /// sec maps to index 10 - sec for both the chip count and the jackpot amount. The chip
        /// count counts down by win and the credit up by win. GetComponentsInParent returns the
        /// amount Text itself first and its parent label second, so the label turns red when the
        /// amount equals maxValue / 2 (integer division: 2001 gives 1000).
        /// </summary>
        public float EndMurinWin(long win, int sec, long maxValue)
        {
            float seconds = 0;
            print("murni win" + win);
            seconds = SetChipsPrizeWin(win, (10 - sec));
            SetTFCrditValue(win, true, true, true, 0, seconds, true);

            long value = long.Parse(mJappyValueTexts[10 - sec].GetComponentsInParent<Text>()[0].text.Replace(",", string.Empty));
            if (value == maxValue / 2)
            {
                mJappyValueTexts[10 - sec].GetComponentsInParent<Text>()[1].color = Color.red;
            }

            ControlTextFlashing(mChipsCountTexts[10 - sec]);
            return seconds;
        }

        
        /// <summary>
        /// Same label highlight and chip flash as EndMurinWin, without counting chips or credit.
        /// </summary>
        public void SetMurinWin(long win, int sec, long maxValue)
        {
            print("murni win" + win);
            
            long value = long.Parse(mJappyValueTexts[10 - sec].GetComponentsInParent<Text>()[0].text.Replace(",", string.Empty));
            if (value == maxValue / 2)
            {
                mJappyValueTexts[10 - sec].GetComponentsInParent<Text>()[1].color = Color.red;
            }

            ControlTextFlashing(mChipsCountTexts[10 - sec]);
        }


        #endregion

        #region 왵틱暠呵겨껌품쥬뒷
        /// <summary>
        /// Maps a card number to a rank with a % 13: 1 shows A, 11 J, 12 Q and 0 K, so 14 shows A
        /// and 26 shows K. Other remainders show as digits, and a negative a gives a negative
        /// remainder that matches no case.
        /// </summary>
        public void SetFulShow(int a)
        {
            string typeTemp = (a % 13).ToString();
            switch (typeTemp)
            {
                case "1":
                    typeTemp = "A";
                    break;
                case "11":
                    typeTemp = "J";
                    break;
                case "12":
                    typeTemp = "Q";
                    break;
                case "0":
                    typeTemp = "K";
                    break;
                default:
                    break;
            }

            SetTFFulValue(typeTemp);
        }

        /// <summary>
        /// A null or empty rank shows the literal text error in place of the localized label.
        /// </summary>
        public void SetTFFulValue(string a)
        {
            if (!string.IsNullOrEmpty(a))
            {
                mTFFULText.text = MonoSingleton<LocManager>.GetInstance().GetText(LanguageId.KEY_GAME6_TEXT_FUL) + " " + a;
            }
            else
            {
                mTFFULText.text = "error";
            }
        }

        public void SetBonus(int number, bool isTween, float showTime)
        {
            SetBonusText(number, isTween, showTime);
        }

        /// <summary>
        /// -1 and 0 both blank the bonus text; other values show without commas.
        /// </summary>
        private void SetBonusText(int number, bool isTween, float showTime)
        {
            if (number == -1 || number == 0)
            {
                mBonusCountText.text = string.Empty;
            }
            else
            {
                if (isTween)
                {
                    // An empty text is seeded with 0 because LetNumberJump reads its start value
                    // from the text and does nothing when that read fails.
                    if (mBonusCountText.text.CompareTo(string.Empty) == 0)
                    {
                        mBonusCountText.text = "0";
                    }
                    // showTime sits in LetNumberJump's delay position, so it delays the start
                    // while the count lasts the default TWEEN_PLAY_TIME.
                    LetNumberJump(number, mBonusCountText,false,false,null,showTime);
                    
                }
                else
                {
                    SetTextFormat(number, mBonusCountText, false, false, null);
                }
            }
        }

        /// <summary>
        /// The multiplier goes into the second Text under the label with an X suffix; null or empty
        /// shows error.
        /// </summary>
        public void SetTFBetValue(string a)
        {
            mTFBetText.text = MonoSingleton<LocManager>.GetInstance().GetText(LanguageId.KEY_GAME6_BUTTON_BET);
            mTFBetText.GetComponentsInChildren<Text>()[1].text = string.IsNullOrEmpty(a) ? "error" : a + "X";
        }
        #endregion

        #region 넋든겨껌품쥬뒷
        public void SetShadowBonusValue(long a)
        {
            PriSetShadowBonusValue(a);
        }

        /// <summary>
        /// Zero kills the stored flash and blanks the text; any other value is written as a plain
        /// number, and a new flash is stored in mFullWinTween.
        /// </summary>
        private void PriSetShadowBonusValue(long a)
        {
            if (a == 0)
            {
                if (mFullWinTween != null)
                {
                    mFullWinTween.Kill();
                }
                mBonusShadowText.text = string.Empty;
            }
            else
            {
                mBonusShadowText.text = a + string.Empty;

                mFullWinTween = ControlTextFlashing(mBonusShadowText);
            }
        }

        #endregion

        #region 좔痰변鑒

        /// <summary>
        /// Fades the Mask in from transparent as a yoyo: 2 loops end transparent and 3 end opaque.
        /// OnKill, which DOTween also fires when a finished tween is auto-killed, pins alpha to
        /// that same end value and drops the tween from mImgFlashingTweenLst.
        /// </summary>
        private void ControlImageFlashing(GameObject gameObject, bool isHide = false)
        {
            mImgFlashingTweenLst = mImgFlashingTweenLst ?? new List<Tween>();

            Image targetImg = gameObject.transform.Find("Mask").GetComponent<Image>();
            targetImg.enabled = true;
            Color tempColor = targetImg.color;
            targetImg.color = new Color(tempColor.r, tempColor.g, tempColor.b, 0);
            Tween tempTween = null;
            tempTween = DOTween.ToAlpha(() => targetImg.color, x => targetImg.color = x, 1, UIGame6Config.TWEEN_FLASHING_TIME_IMG).SetLoops(isHide ? 2 : 3, LoopType.Yoyo).OnKill(
                   () =>
                   {
                       targetImg.color = new Color(targetImg.color.r, targetImg.color.g, targetImg.color.b, (isHide ? 0 : 1));
                       mImgFlashingTweenLst.Remove(tempTween);
                       tempTween = null;
                   });
        }
        

        /// <summary>
        /// Text i gets a[10 - i]. Both the label and the amount are then coloured by row parity:
        /// even rows yellow, odd rows white.
        /// </summary>
        private void SetJappyText(int[] a)
        {
            mJappyValueTexts[0].text = MoneyFormat.Format(a[10]);
            mJappyValueTexts[1].text = MoneyFormat.Format(a[9]);
            mJappyValueTexts[2].text = MoneyFormat.Format(a[8]);
            mJappyValueTexts[3].text = MoneyFormat.Format(a[7]);
            mJappyValueTexts[4].text = MoneyFormat.Format(a[6]);
            mJappyValueTexts[5].text = MoneyFormat.Format(a[5]);
            mJappyValueTexts[6].text = MoneyFormat.Format(a[4]);
            mJappyValueTexts[7].text = MoneyFormat.Format(a[3]);
            mJappyValueTexts[8].text = MoneyFormat.Format(a[2]);
            mJappyValueTexts[9].text = MoneyFormat.Format(a[1]);
            for (int i = 0; i < mJappyValueTexts.Length; i++)
            {
                if (i % 2 == 0)
                {
                    mJackPotRoot.transform.GetChild(i).GetComponent<Text>().color = TextColor_Yellow;
                    mJappyValueTexts[i].color = TextColor_Yellow;
                }
                else
                {
                    mJappyValueTexts[i].color = Color.white;
                    mJackPotRoot.transform.GetChild(i).GetComponent<Text>().color = Color.white;
                }
            }
        }

        /// <summary>
        /// Same mapping as SetJappyText, but counted from the number each text shows; only the
        /// amount colours are reset, and row labels keep theirs.
        /// </summary>
        private void SetJappyTextWithAni(int[] a)
        {
            for (int i = 0; i < mJappyValueTexts.Length; i++)
            {
                if (i % 2 == 0)
                {
                    mJappyValueTexts[i].color = TextColor_Yellow;
                }
                else
                {
                    mJappyValueTexts[i].color = Color.white;
                }
            }
            for (int i = 0; i < 10; i++)
            {
                LetNumberJump(a[10 - i], mJappyValueTexts[i], true, false, null);
            }
        }

        /// <summary>
        /// Rebuilds a prefix-colon-value text from pieces split on ':'. Every piece but the last is
        /// joined, so colons inside the prefix are dropped, and the old value is discarded. One
        /// piece means only the value is written. Pieces CASH and " 1,200" with value 1,500 give
        /// "CASH: 1,500".
        /// </summary>
        private void SetTargetTextLetfValue(string[] targetName, Text targetText, string value)
        {
            if (targetName.Length != 1)
            {
                targetText.text = string.Empty;
                for (int i = 0; i < targetName.Length - 1; i++)
                {
                    targetText.text += targetName[i];
                }
                targetText.text = targetText.text + ": " + value;
            }
            else
            {
                targetText.text = value;
            }
        }

        /// <summary>
        /// Negative cash shows as 0. The counting path keeps the CASH prefix because LetNumberJump
        /// splits it off the current text, and it needs the text to end in a number already.
        /// </summary>
        private void SetPlayerCash(long a, bool isTween)
        {
            a = a > 0 ? a : 0;
            if (isTween)
            {

                LetNumberJump(a, mCashText, true, false, null);
            }
            else
            {
                mCashText.text = "CASH: " + MoneyFormat.Format(a);
            }
        }

        /// <summary>
        /// null clears every text; otherwise texts beyond the array's length are blanked, so a
        /// shorter array clears the trailing slots.
        /// </summary>
        private void SetChipsShow(int[] value, Text[] targetTexts, bool isNeedComma)
        {
            if (value == null)
            {
                for (int i = 0; i < targetTexts.Length; i++)
                {
                    targetTexts[i].text = string.Empty;
                }
                return;
            }

            for (int i = 0; i < targetTexts.Length; i++)
            {
                if (i < value.Length)
                {
                    SetTextFormat(value[i], targetTexts[i], isNeedComma, false, null);
                }
                else
                {
                    targetTexts[i].text = string.Empty;
                }
            }
        }
        #endregion

        #region 됴胶겨깃肯충

        /// <summary>
        /// Shows the value in red on the row's amount and starts an endless flash on the row label.
        /// </summary>
        public void SetCardType(enJoppyType type, long value)
        {
            Text text = mJackPotRoot.transform.GetChild((int)type).GetComponent<Text>();
            SetTextFormat(value, mJappyValueTexts[(int)type], true, false, null);
            mJappyValueTexts[(int)type].color = Color.red;
            ControlTextFlashing(text);
        }
        #endregion

        #region Private변鑒

        /// <summary>
        /// Nine-digit zero padding takes priority over commas, so 42 becomes 000000042. With
        /// targetName pieces, the prefix before the colon is kept.
        /// </summary>
        private void SetTextFormat(long number, Text bonusText, bool isNeedComma, bool isNeedLeftZero, string[] targetName)
        {
            string a = string.Empty;
            if (isNeedLeftZero)
            {
                a = number.ToString().PadLeft(9, '0');
            }
            else if (isNeedComma)
            {
                a = MoneyFormat.Format(number);
            }
            else
            {
                a = number.ToString();
            }
            if (targetName != null && targetName.Length > 0)
            {
                SetTargetTextLetfValue(targetName, bonusText, a);
            }
            else
            {
                bonusText.text = a;
            }
        }

        /// <summary>
        /// Keeping this flash in slot 0 lets StopJappyTween end it together with the other jackpot
        /// tweens.
        /// </summary>
        private void OnlyJPTextFlash()
        {
            mJappyTween = mJappyTween ?? new Tween[5];
            mJappyTween[0] = ControlTextFlashing(mJappyPointText, true, UIGame6Config.TWEEN_JPTEXT_TIME);
        }

        /// <summary>
        /// Fades the text from transparent to full alpha over showTime (the config default when
        /// -1), as an endless yoyo when isLoop is set or a single fade otherwise. OnComplete
        /// restores the captured colour at alpha 1 and removes the tween from the list. An endless
        /// loop has no natural end, so it stays listed until it is killed.
        /// </summary>
        private Tween ControlTextFlashing(Text targetText, bool isLoop = true, float showTime = -1)
        {
            mTextFlashingTweenLst = mTextFlashingTweenLst ?? new List<Tween>();
            showTime = showTime == -1 ? UIGame6Config.TWEEN_FLASHING_TIME_TEXT : showTime;
            
            // The colour is captured before alpha is zeroed, so the completion callback can
            // restore the original RGB.
            Color tempColor = targetText.GetComponent<Text>().color;
            targetText.GetComponent<Text>().color = new Color(tempColor.r, tempColor.g, tempColor.b, 0);
            Tween flashTween = null;
            flashTween = DOTween.ToAlpha(() => targetText.GetComponent<Text>().color, x => targetText.GetComponent<Text>().color = x, 1, showTime).SetLoops(isLoop ? -1 : 1, LoopType.Yoyo).OnComplete(
                  () =>
                  {
                      targetText.GetComponent<Text>().color = new Color(tempColor.r, tempColor.g, tempColor.b, 1);

                      if (mTextFlashingTweenLst != null)
                      {
                          if (mTextFlashingTweenLst.Contains(flashTween))
                          {
                              mTextFlashingTweenLst.Remove(flashTween);
                              flashTween = null;
                          }
                      }
                  });
            mTextFlashingTweenLst.Add(flashTween);
            return flashTween;
        }

        /// <summary>
        /// Reads the start value from the text after its last colon, with commas stripped, and
        /// tweens a float from there to targetCount over showTime after delayTime. Each update
        /// floors the value and rewrites the text with the same prefix. OnComplete writes
        /// targetCount exactly, so flooring cannot leave it short. If the text holds no number, no
        /// tween starts and the text is left unchanged.
        /// </summary>
        private void LetNumberJump(long targetCount, Text targetText, bool isAddComma = false, bool isAddLeftZero = false, UIGame6Config.CountJumpDelegate onCountJumpEvent = null, float delayTime = 0, float showTime = -1)
        {
            if (showTime == -1)
            {
                showTime = UIGame6Config.TWEEN_PLAY_TIME;
            }

            long curCount = -1;
            string[] strs = targetText.text.Split(':');
            if (long.TryParse(strs[strs.Length - 1].Replace(",", string.Empty), out curCount))
            {
                
                mCountJumpTweenLst = mCountJumpTweenLst ?? new List<Tween>();

                Tween tween = DOTween.To(x =>
                {
                    long tempX = (long)Mathf.Floor(x);
                    SetTextFormat(tempX, targetText, isAddComma, isAddLeftZero, strs);
                    
                    if (onCountJumpEvent != null)
                    {
                        onCountJumpEvent();
                    }
                }, curCount, targetCount, showTime).SetDelay(delayTime).OnComplete(() =>
                {
                    SetTextFormat(targetCount, targetText, isAddComma, isAddLeftZero, strs);
                });

                mCountJumpTweenLst.Add(tween);
            }
        }

        /// <summary>
        /// Counts from the shown number to targetCount one digit group at a time, so larger
        /// differences do not take proportionally longer. The returned time is the sum of the
        /// segment lengths. The move sound starts immediately and stops on completion. A difference
        /// of 0 writes the target and returns 0; an unparsable text returns 0 without changes.
        /// </summary>
        private float OnlyWinTextJump(long targetCount, Text targetText, bool isAddComma = false, bool isAddLeftZero = false, UIGame6Config.CountJumpDelegate onCountJumpEvent = null, float delayTime = 0, float allShowTime = -1)
        {
            MonoSingleton<SoundManager>.GetInstance().PlayEffect(MonoSingleton<LocManager>.GetInstance().GetSoundName(SoundType.SevenPoker_CHIPS_MOVETO_TABLE));
            float returnShowTime = 0;
            long curCount = -1;
            string[] strs = targetText.text.Split(':');
            if (long.TryParse(strs[strs.Length - 1].Replace(",", string.Empty), out curCount))
            {
                long maxNum = curCount - targetCount > 0 ? curCount - targetCount : targetCount - curCount;
                List<float> tempList = new List<float>();
                // Splits the difference into one segment per power of ten. Each pass takes the
                // value modulo 1000; a remainder under 100 is raised by 1000 if more digits follow
                // or dropped otherwise, and is then removed before dividing by 10. 1500 gives 500
                // (5 s) then 100 (1 s), 6 s in total. Any difference under 100 gives zero-length
                // segments, so the count lands on the target at once.
                while (maxNum > 0)
                {
                    long valueTemp = maxNum % 1000;
                    if (valueTemp < 100)
                    {
                        long newValue = maxNum >= 1000 ? valueTemp + 1000 : 0;
                        valueTemp = newValue;
                    }
                    returnShowTime += valueTemp / 100f;
                    tempList.Add(valueTemp / 100f);
                    maxNum = (maxNum - valueTemp) / 10;
                }
                // Only a zero difference leaves the list empty, since every pass over a positive
                // value adds a segment.
                if (tempList.Count <= 0)
                {
                    SetTextFormat(targetCount, targetText, isAddComma, isAddLeftZero, strs);
                    return 0;
                }

                print("all time is " + returnShowTime);

                mCountJumpTweenLst = mCountJumpTweenLst ?? new List<Tween>();

                long nowCurCount = 0;
                Tween tween = DOTween.To(x =>
                {
                    float timeFloat = x;
                    // x is elapsed seconds. The first segment counts 100 per second; after it,
                    // segment j adds its elapsed part times 100 * 10^j, capped at its full length.
                    // So at x = 6 for 1500, 500 + 1000 = 1500.
                    if (timeFloat <= tempList[0])
                    {
                        nowCurCount = (long)(timeFloat * 100);
                    }
                    else
                    {
                        timeFloat -= tempList[0];
                        nowCurCount = (long)(tempList[0] * 100);
                        int j = 1;
                        while (timeFloat > 0 && j < tempList.Count)
                        {
                            float newTime = tempList[j] - timeFloat;
                            if (newTime > 0)
                            {
                                nowCurCount += (long)(timeFloat * Mathf.Pow(10, j) * 100);
                            }
                            else
                            {
                                nowCurCount += (long)(tempList[j] * Mathf.Pow(10, j) * 100);
                            }
                            timeFloat -= tempList[j];
                            j++;
                        }
                    }

                    // The accumulated amount is applied in the target's direction and clamped so
                    // it cannot pass targetCount.
                    if (curCount > targetCount)
                    {
                        nowCurCount = curCount - nowCurCount;
                        if (nowCurCount < targetCount)
                        {
                            nowCurCount = targetCount;
                        }
                    }
                    else if (curCount < targetCount)
                    {
                        nowCurCount = curCount + nowCurCount;
                        if (nowCurCount > targetCount)
                        {
                            nowCurCount = targetCount;
                        }
                    }

                    SetTextFormat(nowCurCount, targetText, isAddComma, isAddLeftZero, strs);

                    if (onCountJumpEvent != null)
                    {
                        onCountJumpEvent();
                    }

                }, 0, returnShowTime, returnShowTime).SetDelay(delayTime).SetEase(Ease.Linear).OnComplete(() => { SetTextFormat(targetCount, targetText, isAddComma, isAddLeftZero, strs); MonoSingleton<SoundManager>.GetInstance().StopEffectSound(); });
                mCountJumpTweenLst.Add(tween);
            }
            return returnShowTime;
        }
        #endregion

        #endregion

        /// <summary>
        /// Sums the bets and keeps the last one: bets {100, 200} give a bonus of 3000 (sum times
        /// 10) and a jackpot multiplier of 2 * 200 = 400. Bet texts show with commas, and a null
        /// array clears them.
        /// </summary>
        public void SetChipsCount(Game6.GameStatus gameState, bool isTween, int[] betLists)
        {
            int bonusCount = 0;
            int lastBet = 0;
            if (betLists != null)
            {
                for (int i = 0; i < betLists.Length; i++)
                {
                    bonusCount += betLists[i];
                    lastBet = betLists[i];
                }
            }
            bonusCount *= 10;
            // The listed states read betLists.Length, so they need a non-null array; the two
            // groups differ only in the row type they pass. Any other state shows unscaled jackpot
            // values and blanks the bonus.
            switch (gameState)
            {
                case Game6.GameStatus.enGameState_sendCard_1:
                case Game6.GameStatus.enGameState_waitBet_2:
                    SetChipsShow(betLists, mChipsValueTexts, true);
                    SetBonus(bonusCount, isTween, 0);
                    SetJappyValue(betLists.Length, enJoppyType.FourOfKind, isTween, lastBet);
                    break;
                case Game6.GameStatus.enGameState_sendCard_2:
                case Game6.GameStatus.enGameState_waitBet_3:
                case Game6.GameStatus.enGameState_sendCard_3:
                case Game6.GameStatus.enGameState_waitBet_4:
                case Game6.GameStatus.enGameState_sendCard_4:
                case Game6.GameStatus.enGameState_waitCompareCard:
                    SetChipsShow(betLists, mChipsValueTexts, true);
                    SetBonus(bonusCount, isTween, 0);
                    SetJappyValue(betLists.Length, enJoppyType.FullHouse, isTween, lastBet);
                    break;
                default:
                    SetJappyValue(-1, enJoppyType.FullHouse, isTween, 1);
                    SetChipsShow(betLists, mChipsValueTexts, true);
                    SetBonus(-1, false, 0);
                    break;
            }
        }
        
        /// <summary>
        /// Rebuilds the panel from a status message without animation: the credit from totalJetton,
        /// the rank label fixed at A, prize counts, bets, bonus and jackpot for the state, a
        /// cleared shadow bonus and the cash amount.
        /// </summary>
        public void SetChipsInfo(Poker7Proto.SC_SUBS_GAME_STATUS request)
        {
            SetTFCrditValue(request.nowPlayer.totalJetton, false, true, false);
            SetFulShow(1);
            SetChipsPrize(request.bBet);
            SetChipsCount(request.gameStatus, false, request.nowPlayer.betLists);
            SetShadowBonusValue(0);
            SetCash(request.nowPlayer.allPacketJetton, false);
        }

        /// <summary>
        /// Coroutines and tweens are stopped before masks and the JP text are hidden, so no running
        /// animation lights them again. resetChipCount passes a state outside the bet cases, which
        /// takes SetChipsCount's default branch; ResetColor runs last.
        /// </summary>
        public void Init(bool resetChipCount = true)
        {
            mCurBonusCount = 0;
            mDefaultBlind = 0;
            StopCor();
            StopTweens();
            HideAllChipsMask();
            mJappyPointText.color = new Color(mJappyPointText.color.r, mJappyPointText.color.g, mJappyPointText.color.b, 0);
            if (resetChipCount)
            {
                SetChipsCount(Game6.GameStatus.enGameState_noStart, false, null);
            }
            ResetColor();
        }

        #region 獨覃督
        private void DestroyText()
        {
            mBonusShadowText = null;
            mCashText = null;
            mBonusCountText = null;
        }

        private void DestroyGameObject()
        {
            mJackPotRoot = null;
        }

        /// <summary>
        /// Count tweens are killed with completion, so texts land on their final values and
        /// OnlyWinTextJump's sound stop runs. Flash tweens are killed without completion, so their
        /// OnComplete does not remove entries while the list is walked. Both lists are then nulled
        /// and recreated on next use.
        /// </summary>
        private void StopTweens()
        {
            
            if (mCountJumpTweenLst != null)
            {
                for (int i = 0; i < mCountJumpTweenLst.Count; i++)
                {
                    mCountJumpTweenLst[i].Kill(true);
                }
                mCountJumpTweenLst.Clear();
                mCountJumpTweenLst = null;
            }

            if (mTextFlashingTweenLst != null)
            {
                for (int i = 0; i < mTextFlashingTweenLst.Count; i++)
                {
                    mTextFlashingTweenLst[i].Kill();
                }
                mTextFlashingTweenLst.Clear();
                mTextFlashingTweenLst = null;
            }

            StopJappyTween();

        }

        /// <summary>
        /// Stops and clears each stored coroutine handle that is set.
        /// </summary>
        private void StopCor()
        {
            if (mJappyAniCor != null)
            {
                StopCoroutine(mJappyAniCor);
                mJappyAniCor = null;
            }
            if (mJpTextAniCor != null)
            {
                StopCoroutine(mJpTextAniCor);
                mJpTextAniCor = null;
            }
            if (FullAniCor != null)
            {
                StopCoroutine(FullAniCor);
                FullAniCor = null;
            }
        }

        /// <summary>
        /// Stops the highlight coroutines but keeps their handles, then completes and clears every
        /// mJappyTween slot. Finally it hides every Mask and the JP text, returning the table to
        /// its idle look.
        /// </summary>
        private void StopJappyTween()
        {
            if (mJappyAniCor != null)
            {
                StopCoroutine(mJappyAniCor);
            }
            if (mJpTextAniCor != null)
            {
                StopCoroutine(mJpTextAniCor);
            }
            if (mJappyTween != null)
            {
                for (int i = 0; i < mJappyTween.Length; i++)
                {
                    if (mJappyTween[i] != null)
                    {
                        mJappyTween[i].Kill(true);
                        mJappyTween[i] = null;
                    }
                }
            }
            HideAllChipsMask();
            mJappyPointText.color = new Color(mJappyPointText.color.r, mJappyPointText.color.g, mJappyPointText.color.b, 0);
        }


        #endregion
        

        #region 렷luck
        /// <summary>
        /// Both chip arrays are walked by mChipsCountTexts.Length, so mChipsValueTexts must be at
        /// least that long.
        /// </summary>
        private void ResetColor()
        {
            for (int i = 0; i < mChipsCountTexts.Length; i++)
            {
                mChipsCountTexts[i].color = new Color(0, 238/255f, 0, 1);
                mChipsValueTexts[i].color = new Color(233/255f, 179/255f, 5/255f, 1);
            }
            mTFFULText.color = Color.white;

            mBonusCountText.color = Color.red;
        }
        /// <summary>
        /// Each child of mJackPotRoot must have a Mask child with an Image, or the lookup fails.
        /// </summary>
        private void HideAllChipsMask()
        {
            for (int i = 0; i < mJackPotRoot.transform.childCount; i++)
            {
                mJackPotRoot.transform.GetChild(i).transform.Find("Mask").GetComponent<Image>().color = new Color(1, 1, 1, 0f);
            }
        }

        #endregion
    }
}
