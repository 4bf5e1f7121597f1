/*
 * Drives the bet-table button bar: a row of chip buttons that pick the stake, bet-editing buttons
 * (undo, clear, same, 2x, confirm), four info buttons and a leave button, each forwarding its
 * click to UIGame7Root.Instance and playing a click sound. The selected chip is shown by raising
 * it BetJumpY above the row, tracked by CurJumpedChipsBtnIndex and PreJumpedChipsBtnIndex. The
 * last chip button opens mInputChips for a custom amount, whose callbacks update or undo that
 * selection. MyStart must run first to wire listeners. Init then fills chip labels, and
 * ShowButtons/HideButtons slide the panels in or out with DOTween tweens collected in
 * BtnTweenerLst.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

using DG.Tweening;
using System;
namespace Game7
{
    public class UIGame7TableButtons : MonoBehaviour
    {
        /// <summary>
        /// Chip buttons in display order; index i uses OneChips[i], and the last button is always
        /// the custom-amount button labelled "?" until a value is entered.
        /// </summary>
        [SerializeField] Button[] mBetChipsButtonsK;
        /// <summary>
        /// Every bet action has an H and a V button bound to the same handler, so both are enabled,
        /// disabled and dimmed together.
        /// </summary>
        [SerializeField] Button mUndoButtonH;
        [SerializeField] Button mUndoButtonV;
        [SerializeField] Button mClearButtonH;
        [SerializeField] Button mClearButtonV;
        [SerializeField] Button mSameButtonH;
        [SerializeField] Button mSameButtonV;
        [SerializeField] Button mBet2xButtonH;
        [SerializeField] Button mBet2xButtonV;
        [SerializeField] Button mConfirmButtonH;
        [SerializeField] Button mConfirmButtonV;
        [SerializeField] Button mHistoryButton;
        [SerializeField] Button mStatisticButton;
        [SerializeField] Button mPayoutButton;
        [SerializeField] Button mLimitButton;
        [SerializeField] Button mLeaveButton;
        [SerializeField] UIGame7TableInputChips mInputChips;



        /// <summary>
        /// Swapped onto the info buttons by ShowDataClickImg: mOnClickSprite marks the selected
        /// one, mNoClickSprite all others.
        /// </summary>
        [SerializeField] Sprite mOnClickSprite;
        [SerializeField] Sprite mNoClickSprite;

        /// <summary>
        /// Panels moved as a group by ShowButtons/HideButtons; their shown position is local zero
        /// and their hidden offsets come from UIGame7Config.
        /// </summary>
        [SerializeField] RectTransform mMoveTfBgH;
        [SerializeField] RectTransform mMoveTfBgV;
        [SerializeField] RectTransform mMoveTfBtnBetH;
        [SerializeField] RectTransform mMoveTfBtnBetV;
        [SerializeField] RectTransform mMoveTfBtnChip;


        /// <summary>
        /// Chip values per button index, replaced by Init when it gets non-null data; the final
        /// entry is never shown as a chip, because Init labels only indices below OneChips.Length -
        /// 1.
        /// </summary>
        private long[] OneChips = new long[] { 1000, 5000, 10000, 50000, 100000, 500000, -1 };

        /// <summary>
        /// The raised chip sits at local y 15, unraised chips at 0, and each raise or lower tweens
        /// over 0.01 seconds.
        /// </summary>
        float BetJumpY = 15.0f;
        float BetJumpTime = 0.01f;

        /// <summary>
        /// -1 means no chip is raised yet; PreJumpedChipsBtnIndex keeps the previous choice so
        /// InputChipsClose can restore it when the custom input is dismissed.
        /// </summary>
        int CurJumpedChipsBtnIndex = -1;
        int PreJumpedChipsBtnIndex = -1;

        /// <summary>
        /// True after HideButtons and false after ShowButtons, recording which of the two ran last.
        /// </summary>
        bool IsHideButton;

        void HandlePayoutButtonClick()
        {
            UIGame7Root.Instance.HandlePayoutClick();
            MonoSingleton<SoundManager>.GetInstance().PlayEffect(MonoSingleton<LocManager>.GetInstance().GetSoundName(SoundType.ROULETTE_CLICK2));
        }

        /// <summary>
        /// End-of-betting state: the bet-editing buttons and the same-bet button are all disabled
        /// and dimmed.
        /// </summary>
        public void SetEndBetButtonShow()
        {
            SetButtonShowWithoutSameButton(false);
            SetSameGameButtonShow(false);
        }

        /// <summary>
        /// Listeners are removed before the references are nulled, since RemoveClickListener reads
        /// every button field.
        /// </summary>
        void OnDestroy()
        {

            RemoveClickListener();

            mBetChipsButtonsK = null;

            mUndoButtonH = null;
            mUndoButtonV = null;
            mClearButtonH = null;
            mClearButtonV = null;
            mSameButtonH = null;
            mSameButtonV = null;
            mBet2xButtonH = null;
            mBet2xButtonV = null;
            mConfirmButtonH = null;
            mConfirmButtonV = null;
            mHistoryButton = null;
            mStatisticButton = null;
            mPayoutButton = null;
            mLimitButton = null;
            mInputChips = null;


            mOnClickSprite = null;
            mNoClickSprite = null;

            mMoveTfBgH = null;
            mMoveTfBgV = null;
            mMoveTfBtnBetH = null;
            mMoveTfBtnBetV = null;
            mMoveTfBtnChip = null;

            BtnTweenerLst = null;
        }
        /// <summary>
        /// Call once before use: each call adds every click listener again, so a second call would
        /// make each click fire twice.
        /// </summary>
        public void MyStart()
        {
            mInputChips.Init();
            mInputChips.onInputOk = InputChipsCount;
            mInputChips.onInputClose = InputChipsClose;
            mInputChips.gameObject.SetActive(false);

            AddClickListener();


        }

        /// <summary>
        /// Chip and bet-action buttons use RemoveAllListeners because the chip handlers are
        /// anonymous delegates that cannot be removed by reference; RemoveAllListeners leaves
        /// inspector-assigned listeners in place.
        /// </summary>
        void RemoveClickListener()
        {
            mHistoryButton.onClick.RemoveListener(HanldeHistoryButtonClick);
            mStatisticButton.onClick.RemoveListener(HandleStatisticButtonClick);
            mPayoutButton.onClick.RemoveListener(HandlePayoutButtonClick);
            mLimitButton.onClick.RemoveListener(HandleLimitButtonClick);
            for (int i = 0; i < mBetChipsButtonsK.Length; i++)
            {
                mBetChipsButtonsK[i].onClick.RemoveAllListeners();
            }
            mConfirmButtonH.onClick.RemoveAllListeners();
            mConfirmButtonV.onClick.RemoveAllListeners();
            mClearButtonH.onClick.RemoveAllListeners();
            mClearButtonV.onClick.RemoveAllListeners();
            mBet2xButtonH.onClick.RemoveAllListeners();
            mBet2xButtonV.onClick.RemoveAllListeners();
            mSameButtonH.onClick.RemoveAllListeners();
            mSameButtonV.onClick.RemoveAllListeners();
            mUndoButtonH.onClick.RemoveAllListeners();
            mUndoButtonV.onClick.RemoveAllListeners();
            mLeaveButton.onClick.RemoveAllListeners();

        }
        void AddClickListener()
        {
            mHistoryButton.onClick.AddListener(HanldeHistoryButtonClick);
            mStatisticButton.onClick.AddListener(HandleStatisticButtonClick);
            mPayoutButton.onClick.AddListener(HandlePayoutButtonClick);
            mLimitButton.onClick.AddListener(HandleLimitButtonClick);
            for (int i = 0; i < mBetChipsButtonsK.Length; i++)
            {
                int index = i;
                // index is copied per iteration so each delegate keeps its own value; OneChips is
                // read at click time, so a later Init with new data is picked up, and indices past
                // the array pass -1.
                mBetChipsButtonsK[index].onClick.AddListener(delegate { OnBetChipsButtonClick(true, mBetChipsButtonsK[index], index < OneChips.Length ? OneChips[index] : -1, index); });
            }
            mConfirmButtonH.onClick.AddListener(HandleConfirmButtonClick);
            mConfirmButtonV.onClick.AddListener(HandleConfirmButtonClick);
            mClearButtonH.onClick.AddListener(HandleClearButtonClick);
            mClearButtonV.onClick.AddListener(HandleClearButtonClick);
            mSameButtonH.onClick.AddListener(HanldleSameButtonClick);
            mSameButtonV.onClick.AddListener(HanldleSameButtonClick);
            mUndoButtonH.onClick.AddListener(HandleUndoButtonClick);
            mUndoButtonV.onClick.AddListener(HandleUndoButtonClick);
            mBet2xButtonH.onClick.AddListener(Handle2XButtonClick);
            mBet2xButtonV.onClick.AddListener(Handle2XButtonClick);
            mLeaveButton.onClick.AddListener(HandleLeaveButtonClick);

        }



        /// <summary>
        /// Disabling the Button component stops clicks but leaves it visible; SetAllButtonsAlpha
        /// then turns on the child at index 1 of each button, and showing reverses both.
        /// </summary>
        void SetButtonShowWithoutSameButton(bool show)
        {

            if (!show)
            {
                mConfirmButtonH.enabled = false;
                mConfirmButtonV.enabled = false;
                mClearButtonH.enabled = false;
                mClearButtonV.enabled = false;
                mUndoButtonH.enabled = false;
                mUndoButtonV.enabled = false;
                mBet2xButtonH.enabled = false;
                mBet2xButtonV.enabled = false;
                SetAllButtonsAlpha(true);
            }
            else
            {
                mConfirmButtonH.enabled = true;
                mConfirmButtonV.enabled = true;
                mClearButtonH.enabled = true;
                mClearButtonV.enabled = true;
                mUndoButtonH.enabled = true;
                mUndoButtonV.enabled = true;
                mBet2xButtonH.enabled = true;
                mBet2xButtonV.enabled = true;
                SetAllButtonsAlpha(false);
            }
        }

        /// <summary>
        /// Callback for a confirmed custom amount: the value goes to UIGame7Root, then the last
        /// chip's label is rewritten and refitted.
        /// </summary>
        void InputChipsCount(long count)
        {
            UIGame7Root.Instance.SetOneChips(count);
            // Values of 1000 or more are formatted with UIGame7Config.GetKg; smaller ones are
            // shown as plain digits, for example 500 shows "500".
            if (count >= 1000)
            {
                mBetChipsButtonsK[mBetChipsButtonsK.Length - 1].GetComponentInChildren<Text>().text = UIGame7Config.GetKg(count);
                UIGame7Config.AutoFixTextSize(mBetChipsButtonsK[mBetChipsButtonsK.Length - 1].GetComponentInChildren<Text>(), 18);
            }
            else
            {
                mBetChipsButtonsK[mBetChipsButtonsK.Length - 1].GetComponentInChildren<Text>().text = count + string.Empty;
                UIGame7Config.AutoFixTextSize(mBetChipsButtonsK[mBetChipsButtonsK.Length - 1].GetComponentInChildren<Text>(), 18);
            }
        }

        private Tweener LetTfMove(RectTransform tf, Vector2 finalPos)
        {
            // t starts as null so the completion lambda can capture the variable and remove this
            // tween from BtnTweenerLst after it finishes.
            Tweener t = null;
            t = tf.DOLocalMove(finalPos, UIGame7Config.TweenTime).OnComplete(delegate
            {
                BtnTweenerLst.Remove(t);
            });
            BtnTweenerLst.Add(t);
            return t;

        }
        /// <summary>
        /// Live button tweens; each removes itself on completion unless a caller replaces its
        /// OnComplete, and StopTween kills and clears whatever is left.
        /// </summary>
        private List<Tweener> BtnTweenerLst = new List<Tweener>();
        /// <summary>
        /// Resets the chip row for a table: clears tweens, lowers chips, relabels them, disables
        /// those below the minimum blind, puts all bet buttons into their end state and selects the
        /// first usable chip without animation.
        /// </summary>
        public void Init(long[] data)
        {
            if (data != null)
            {
                OneChips = data;
            }
            StopTween();
            CurJumpedChipsBtnIndex = -1;
            // Starts at 1: button 0 is lowered instead by the clamp in the non-animated path of
            // OnBetChipsButtonClick, which turns CurJumpedChipsBtnIndex -1 into 0.
            for (int i = 1; i < mBetChipsButtonsK.Length; i++)
            {
                Vector3 pos = mBetChipsButtonsK[i].GetComponent<RectTransform>().localPosition;
                mBetChipsButtonsK[i].GetComponent<RectTransform>().localPosition = new Vector3(pos.x, 0);
            }
            mBetChipsButtonsK[mBetChipsButtonsK.Length - 1].GetComponentInChildren<Text>().text = "?";
            UIGame7Config.AutoFixTextSize(mBetChipsButtonsK[mBetChipsButtonsK.Length - 1].GetComponentInChildren<Text>(), 18);

            SetButtonShowWithoutSameButton(false);
            SetSameGameButtonShow(false);
            int min = 0;
            // Buttons below OneChips.Length - 1 get values; any remaining button, including the
            // last, becomes a "?" custom button that stays enabled.
            for (int i = 0; i < mBetChipsButtonsK.Length; i++)
            {
                if (i < OneChips.Length - 1)
                {
                    if (OneChips[i] >= 1000)
                    {
                        mBetChipsButtonsK[i].GetComponentInChildren<Text>().text = UIGame7Config.GetKg(OneChips[i]);
                        mBetChipsButtonsK[i].GetComponentInChildren<Image>().color = Color.white;
                        mBetChipsButtonsK[i].enabled = true;
                        UIGame7Config.AutoFixTextSize(mBetChipsButtonsK[i].GetComponentInChildren<Text>(), 18);
                    }
                    else
                    {
                        mBetChipsButtonsK[i].GetComponentInChildren<Text>().text = OneChips[i] + string.Empty;
                        mBetChipsButtonsK[i].GetComponentInChildren<Image>().color = Color.white;
                        mBetChipsButtonsK[i].enabled = true;
                        UIGame7Config.AutoFixTextSize(mBetChipsButtonsK[i].GetComponentInChildren<Text>(), 18);
                    }
                    // Chips under the current minimum blind are tinted gray and disabled; min
                    // counts them, so with the default chips and a minimum of 5000 only the 1000
                    // chip is grayed and min ends at 1.
                    if (OneChips[i] < UIGame7Root.Instance.CurMinBlindForChips)
                    {
                        mBetChipsButtonsK[i].GetComponentInChildren<Image>().color = new Color(116 / 255.0f, 116 / 255.0f, 116 / 255.0f);
                        mBetChipsButtonsK[i].enabled = false;
                        min++;
                    }
                }
                else
                {
                    mBetChipsButtonsK[i].GetComponentInChildren<Text>().text = "?";
                    mBetChipsButtonsK[i].enabled = true;
                    UIGame7Config.AutoFixTextSize(mBetChipsButtonsK[i].GetComponentInChildren<Text>(), 18);
                }
            }
            // Selects the button at index min, which is the first enabled chip when OneChips
            // ascends, and sends its value to UIGame7Root without playing a tween.
            OnBetChipsButtonClick(false, mBetChipsButtonsK[min], OneChips[min], min);
        }
        /// <summary>
        /// The action handlers below share one pattern: forward to UIGame7Root.Instance, then play
        /// the click sound.
        /// </summary>
        void HandleClearButtonClick()
        {
            UIGame7Root.Instance.SendClearBet();
            MonoSingleton<SoundManager>.GetInstance().PlayEffect(MonoSingleton<LocManager>.GetInstance().GetSoundName(SoundType.ROULETTE_CLICK2));
        }
        void HandleConfirmButtonClick()
        {
            UIGame7Root.Instance.SendConfirmBet();
            MonoSingleton<SoundManager>.GetInstance().PlayEffect(MonoSingleton<LocManager>.GetInstance().GetSoundName(SoundType.ROULETTE_CLICK2));
        }

        /// <summary>
        /// s true hides every moving panel and false shows them, which ShowButtons and HideButtons
        /// call around their tweens.
        /// </summary>
        void SetButtonHide(bool s)
        {
            mMoveTfBgH.gameObject.SetActive(!s);
            mMoveTfBgV.gameObject.SetActive(!s);
            mMoveTfBtnBetH.gameObject.SetActive(!s);
            mMoveTfBtnBetV.gameObject.SetActive(!s);
            mMoveTfBtnChip.gameObject.SetActive(!s);

        }

        void HandleStatisticButtonClick()
        {
            // The string passed here matches a case in ShowDataClickImg; the same holds for the
            // history handler.
            UIGame7Root.Instance.SendDataRequest("统计", true);
            MonoSingleton<SoundManager>.GetInstance().PlayEffect(MonoSingleton<LocManager>.GetInstance().GetSoundName(SoundType.ROULETTE_CLICK2));
        }
        void Update()
        {
        }

        /// <summary>
        /// The same-bet button is handled apart from the others, with its child at index 1 shown
        /// while it is disabled.
        /// </summary>
        void SetSameGameButtonShow(bool show)
        {
            mSameButtonH.enabled = show;
            mSameButtonV.enabled = show;
            mSameButtonH.transform.GetChild(1).gameObject.SetActive(!show);
            mSameButtonV.transform.GetChild(1).gameObject.SetActive(!show);

        }

        /// <summary>
        /// Mid-betting state: undo, clear, 2x and confirm are usable, same-bet is not.
        /// </summary>
        public void SetMidBetButtonShow()
        {
            SetButtonShowWithoutSameButton(true);
            SetSameGameButtonShow(false);
        }
        void HandleUndoButtonClick()
        {
            UIGame7Root.Instance.SendUndoBet();
            MonoSingleton<SoundManager>.GetInstance().PlayEffect(MonoSingleton<LocManager>.GetInstance().GetSoundName(SoundType.ROULETTE_CLICK2));
        }
        /// <summary>
        /// Slides the panels from their hidden offsets to zero; isAni false jumps straight to the
        /// final state.
        /// </summary>
        public void ShowButtons(bool isAni = true)
        {
            IsHideButton = false;
            StopTween();
            if (isAni)
            {
                // Passing false places the panels at the UIGame7Config offsets, the start point
                // for the slide in.
                SetMoveRectransformPst(false);
                SetButtonHide(false);
                // This OnComplete replaces the removal callback set by LetTfMove, so this tween
                // stays in BtnTweenerLst until the next StopTween; the other tweens use the same
                // duration and finish together.
                LetTfMove(mMoveTfBgH, Vector2.zero).OnComplete(delegate
                {
                    SetMoveRectransformPst(true);
                    SetButtonHide(false);
                });

                LetTfMove(mMoveTfBgV, Vector2.zero);

                LetTfMove(mMoveTfBtnBetH, Vector2.zero);
                LetTfMove(mMoveTfBtnBetV, Vector2.zero);
                LetTfMove(mMoveTfBtnChip, Vector2.zero);

            }
            else
            {
                SetMoveRectransformPst(true);
                SetButtonHide(false);
            }
        }
        /// <summary>
        /// false puts each panel at its UIGame7Config offset (the last two along their own axes),
        /// true puts all of them at local zero.
        /// </summary>
        void SetMoveRectransformPst(bool hide)
        {
            if (!hide)
            {
                mMoveTfBgH.localPosition = new Vector2(0, UIGame7Config.MoveBgYH);
                mMoveTfBgV.localPosition = new Vector2(0, UIGame7Config.MoveBGYV);
                mMoveTfBtnBetH.localPosition = new Vector2(0, UIGame7Config.MoveBtnBetYH);
                mMoveTfBtnBetV.localPosition = new Vector2(UIGame7Config.MoveBtnBetXV, 0);

                mMoveTfBtnChip.localPosition = new Vector2(0, UIGame7Config.MoveBtnChips);
            }
            else
            {
                mMoveTfBgH.localPosition = Vector2.zero;
                mMoveTfBgV.localPosition = Vector2.zero;
                mMoveTfBtnBetH.localPosition = Vector2.zero;
                mMoveTfBtnBetV.localPosition = Vector2.zero;
                mMoveTfBtnChip.localPosition = Vector2.zero;
            }

        }
        /// <summary>
        /// Start-of-betting state: only the same-bet button is enabled, the bet-editing buttons are
        /// disabled and dimmed.
        /// </summary>
        public void SetStartBetButtonShow()
        {
            SetButtonShowWithoutSameButton(false);
            SetSameGameButtonShow(true);
        }

        /// <summary>
        /// Mirror of ShowButtons: the panels slide from zero to their offsets and are deactivated
        /// when the tween finishes; the custom-amount input is closed first.
        /// </summary>
        public void HideButtons(bool isAni = true)
        {
            mInputChips.gameObject.SetActive(false);
            IsHideButton = true;
            StopTween();
            if (isAni)
            {
                // Panels are snapped to zero and kept active so the tween starts from the shown
                // layout even if a show animation was cut short by StopTween.
                SetMoveRectransformPst(true);
                SetButtonHide(false);
                LetTfMove(mMoveTfBgH, new Vector2(0, UIGame7Config.MoveBgYH)).OnComplete(delegate
                {
                    SetMoveRectransformPst(false);
                    SetButtonHide(true);
                });
                LetTfMove(mMoveTfBgV, new Vector2(0, UIGame7Config.MoveBGYV));
                LetTfMove(mMoveTfBtnBetV, new Vector2(UIGame7Config.MoveBtnBetXV, 0));
                LetTfMove(mMoveTfBtnBetH, new Vector2(0, UIGame7Config.MoveBgYH));

                LetTfMove(mMoveTfBtnChip, new Vector2(0, UIGame7Config.MoveBtnChips));
            }
            else
            {
                SetMoveRectransformPst(false);
                SetButtonHide(true);
            }
        }
        /// <summary>
        /// 停止所有按钮动画
        /// </summary>
        private void StopTween()
        {
            // Kill(false) does not complete the tweens, so their OnComplete callbacks do not run
            // and cannot edit the list during this loop; the list is cleared afterwards.
            foreach (Tweener t in BtnTweenerLst)
            {
                t.Kill(false);
            }
            BtnTweenerLst.Clear();
        }

        /// <summary>
        /// isMove true is a user click, animated with tweens; false is the Init path, which sets
        /// positions directly. The value sent to UIGame7Root is read from OneChips[curIndex].
        /// </summary>
        private void OnBetChipsButtonClick(bool isMove, Button target, long moveCount, int curIndex)
        {
            if (isMove)
            {
                // Clicking the chip already raised changes nothing, except that the custom button
                // reopens its input page.
                if (CurJumpedChipsBtnIndex == curIndex)
                {
                    if (curIndex == mBetChipsButtonsK.Length - 1)
                    {
                        mInputChips.OpenPage();
                        mInputChips.gameObject.SetActive(true);
                    }
                }
                else
                {
                    LetBetChipMoveY(target, BetJumpY);
                    // With no chip raised the indices update at once; otherwise they update only
                    // once the previous chip has finished lowering.
                    if (CurJumpedChipsBtnIndex == -1)
                    {
                        PreJumpedChipsBtnIndex = CurJumpedChipsBtnIndex;
                        CurJumpedChipsBtnIndex = curIndex;
                    }
                    else
                    {
                        // This OnComplete replaces the one set in LetBetChipMoveY, so that tween
                        // keeps its entry in BtnTweenerLst and its final position is left to the
                        // tween itself.
                        LetBetChipMoveY(mBetChipsButtonsK[CurJumpedChipsBtnIndex], 0).OnComplete(delegate
                        {
                            // Still refers to the chip being lowered, because the index is updated
                            // after this check; a lowered custom button goes back to "?".
                            if (CurJumpedChipsBtnIndex == mBetChipsButtonsK.Length - 1)
                            {
                                mBetChipsButtonsK[mBetChipsButtonsK.Length - 1].GetComponentInChildren<Text>().text = "?";
                            }
                            UIGame7Config.AutoFixTextSize(mBetChipsButtonsK[mBetChipsButtonsK.Length - 1].GetComponentInChildren<Text>(), 18);
                            PreJumpedChipsBtnIndex = CurJumpedChipsBtnIndex;
                            CurJumpedChipsBtnIndex = curIndex;
                        });
                    }
                    // The custom button waits for the input callbacks; a regular chip sends its
                    // value immediately, and indices beyond OneChips send nothing.
                    if (curIndex == mBetChipsButtonsK.Length - 1)
                    {
                        mInputChips.OpenPage();
                        mInputChips.gameObject.SetActive(true);

                    }
                    else if (curIndex < OneChips.Length)
                    {
                        UIGame7Root.Instance.SetOneChips(OneChips[curIndex]);
                    }
                }
            }
            else
            {
                // Selecting the already selected chip does nothing; otherwise the old chip drops
                // to y 0 and the target jumps to BetJumpY without a tween.
                if (CurJumpedChipsBtnIndex != curIndex)
                {
                    // Clamping turns the initial -1 into 0, so the first Init call lowers button
                    // 0.
                    CurJumpedChipsBtnIndex = Mathf.Clamp(CurJumpedChipsBtnIndex, 0, mBetChipsButtonsK.Length - 1);
                    Vector3 pos = mBetChipsButtonsK[CurJumpedChipsBtnIndex].GetComponent<RectTransform>().localPosition;
                    mBetChipsButtonsK[CurJumpedChipsBtnIndex].GetComponent<RectTransform>().localPosition = new Vector3(pos.x, 0);
                    pos = target.GetComponent<RectTransform>().localPosition;
                    target.GetComponent<RectTransform>().localPosition = new Vector3(pos.x, BetJumpY);


                    PreJumpedChipsBtnIndex = CurJumpedChipsBtnIndex;
                    CurJumpedChipsBtnIndex = curIndex;
                    if (curIndex != mBetChipsButtonsK.Length - 1)
                    {
                        UIGame7Root.Instance.SetOneChips(OneChips[curIndex]);
                    }
                }
            }
            MonoSingleton<SoundManager>.GetInstance().PlayEffect(MonoSingleton<LocManager>.GetInstance().GetSoundName(SoundType.ROULETTE_CHIPS));
        }

        /// <summary>
        /// Callback for dismissing the custom input: if the custom button is raised but its label
        /// is still "?", no amount was set, so the previous chip is raised again and becomes the
        /// selection.
        /// </summary>
        void InputChipsClose(long count)
        {
            if (CurJumpedChipsBtnIndex == mBetChipsButtonsK.Length - 1)
            {
                Text t = mBetChipsButtonsK[CurJumpedChipsBtnIndex].GetComponentInChildren<Text>();
                if (t.text.CompareTo("?") == 0)
                {
                    LetBetChipMoveY(mBetChipsButtonsK[CurJumpedChipsBtnIndex], 0);
                    LetBetChipMoveY(mBetChipsButtonsK[PreJumpedChipsBtnIndex], BetJumpY);
                    CurJumpedChipsBtnIndex = PreJumpedChipsBtnIndex;
                }
            }
        }
        /// <summary>
        /// After the tween, the y value is set exactly to moveY, and the tween is removed from
        /// BtnTweenerLst.
        /// </summary>
        Tweener LetBetChipMoveY(Button target, float moveY)
        {
            Tweener tr = null;
            tr = target.transform.DOLocalMoveY(moveY, BetJumpTime).OnComplete(delegate
            {
                target.transform.localPosition = new Vector3(target.transform.localPosition.x, moveY);
                BtnTweenerLst.Remove(tr);
            });
            BtnTweenerLst.Add(tr);
            return tr;
        }

        void Handle2XButtonClick()
        {
            UIGame7Root.Instance.Send2XBet();
            MonoSingleton<SoundManager>.GetInstance().PlayEffect(MonoSingleton<LocManager>.GetInstance().GetSoundName(SoundType.ROULETTE_CLICK2));
        }
        void HandleLimitButtonClick()
        {
            UIGame7Root.Instance.HandleLimitClick();
            MonoSingleton<SoundManager>.GetInstance().PlayEffect(MonoSingleton<LocManager>.GetInstance().GetSoundName(SoundType.ROULETTE_CLICK2));
        }

        void HanldeHistoryButtonClick()
        {
            UIGame7Root.Instance.SendDataRequest("历史", true);
            MonoSingleton<SoundManager>.GetInstance().PlayEffect(MonoSingleton<LocManager>.GetInstance().GetSoundName(SoundType.ROULETTE_CLICK2));
        }
        /// <summary>
        /// flag true shows the child at index 1 of each bet-editing button, which is the dimmed
        /// state set by SetButtonShowWithoutSameButton(false).
        /// </summary>
        void SetAllButtonsAlpha(bool flag)
        {

            mUndoButtonH.transform.GetChild(1).gameObject.SetActive(flag);
            mUndoButtonV.transform.GetChild(1).gameObject.SetActive(flag);
            mClearButtonH.transform.GetChild(1).gameObject.SetActive(flag);
            mClearButtonV.transform.GetChild(1).gameObject.SetActive(flag);
            mBet2xButtonH.transform.GetChild(1).gameObject.SetActive(flag);
            mBet2xButtonV.transform.GetChild(1).gameObject.SetActive(flag);
            mConfirmButtonH.transform.GetChild(1).gameObject.SetActive(flag);
            mConfirmButtonV.transform.GetChild(1).gameObject.SetActive(flag);

        }
        /// <summary>
        /// 设置点击按钮显示
        /// </summary>
        public void ShowDataClickImg(string name)
        {
            // Index 1 skips the first Image in the button's hierarchy, which is the button's own
            // Image when it has one; all four are reset so that at most one stays highlighted.
            mHistoryButton.GetComponentsInChildren<Image>()[1].sprite = mNoClickSprite;
            mPayoutButton.GetComponentsInChildren<Image>()[1].sprite = mNoClickSprite;
            mLimitButton.GetComponentsInChildren<Image>()[1].sprite = mNoClickSprite;
            mStatisticButton.GetComponentsInChildren<Image>()[1].sprite = mNoClickSprite;
            // A name matching no case leaves all four buttons with mNoClickSprite.
            switch (name)
            {
                case "历史":
                    mHistoryButton.GetComponentsInChildren<Image>()[1].sprite = mOnClickSprite;
                    break;
                case "统计":
                    mStatisticButton.GetComponentsInChildren<Image>()[1].sprite = mOnClickSprite;
                    break;
                case "赔率":
                    mPayoutButton.GetComponentsInChildren<Image>()[1].sprite = mOnClickSprite;
                    break;
                case "限制":
                    mLimitButton.GetComponentsInChildren<Image>()[1].sprite = mOnClickSprite;
                    break;
            }
        }


        void HanldleSameButtonClick()
        {
            UIGame7Root.Instance.SendSameBet();
            MonoSingleton<SoundManager>.GetInstance().PlayEffect(MonoSingleton<LocManager>.GetInstance().GetSoundName(SoundType.ROULETTE_CLICK2));
        }
        void HandleLeaveButtonClick()
        {
            UIGame7Root.Instance.SendLeaveRequest();
            MonoSingleton<SoundManager>.GetInstance().PlayEffect(MonoSingleton<LocManager>.GetInstance().GetSoundName(SoundType.ROULETTE_CLICK2));
        }

    }
}
