/*
 * Drives the betting panel of a table game: ShowPage receives the server's bet notice, works out
 * the lowest and highest amount the player may put in, and slides the panel in. The chosen amount
 * lives in mConfirmValue and is changed by the pot buttons, the all-in button and dragging over a
 * vertical bar of lit images. Each of those paths goes through one of the two HandleUpdateView
 * overloads, which clamp the amount, redraw the bar and the total, and toggle the all-in effect.
 * Fold, check, call and confirm each send one action request to the lobby manager and then slide
 * the panel out and close it through RawCancelEvent. The confirm and pot handlers read the notice
 * that ShowPage stores, so ShowPage must run before they are clicked.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using DominoProto;
using Game5;
using UnityEngine.EventSystems;
using DG.Tweening;

namespace Game5
{
    /// <summary>
    /// The root image slides horizontally and an inner bar slides vertically, as DOTween tweens
    /// chained through completion callbacks.
    /// </summary>
    public class UIGame5ConfirmPage : MonoBehaviour
    {
        [SerializeField]
        private Image mRootImage = null;
        [SerializeField]
        private GameObject mBarObj = null;

        [SerializeField]
        private Button mFoldButton = null;
        [SerializeField]
        private Button mCheckButton = null;
        [SerializeField]
        private Button mCallButton = null;
        [SerializeField]
        private Button mConfirmButton = null;
        [SerializeField]
        private Text mCallText = null;
        [SerializeField]
        private Text mTotalText = null;
        [SerializeField]
        private Button mAllInButton = null;
        [SerializeField]
        private Button mFivePotButton = null;
        [SerializeField]
        private Button mThreePotButton = null;
        [SerializeField]
        private Button mOnePotButton = null;
        /// <summary>
        /// 滑动条显示位置title
        /// </summary>
        [SerializeField]
        private UGUIGame5LocText mSliderTitle = null;
        /// <summary>
        /// 滑动条的亮位置
        /// </summary>
        [SerializeField]
        private Image[] mSliderShowImage = null;
        /// <summary>
        /// 全下特效
        /// </summary>
        [SerializeField]
        private GameObject mAllInEffect = null;
        /// <summary>
        /// allin特效文字
        /// </summary>
        [SerializeField]
        private GameObject mAllInText = null;
        /// <summary>
        /// 滑动条按钮
        /// </summary>
        [SerializeField]
        private ButtonPointerDown mSlideButton = null;
        /// <summary>
        /// 90%的文字
        /// </summary>
        [SerializeField]
        private Text mNumPercent9 = null;
        /// <summary>
        /// 7成的文字
        /// </summary>
        [SerializeField]
        private Text mNumPercent7 = null;
        /// <summary>
        /// 40%的文字
        /// </summary>
        [SerializeField]
        private Text mNumPercent4 = null;
        /// <summary>
        /// 点点的父级
        /// </summary>
        [SerializeField]
        private Transform mDianDianFather = null;

        /// <summary>
        /// Amount currently selected. In raise mode it is the new turn total, and Confirm turns it
        /// into the extra amount to send.
        /// </summary>
        private long mConfirmValue;
        /// <summary>
        /// Call amount copied from the notice in ShowPage and sent unchanged by the call button.
        /// </summary>
        private long mCallValue;

        /// <summary>
        /// Colours for enabled and disabled pot buttons. The two image colours are both white and
        /// differ only in alpha, so a disabled button keeps its sprite but is drawn at 100/255
        /// opacity.
        /// </summary>
        private Color mColorTextGray = new Color(160f / 255, 160f / 255, 160f / 255, 255f / 255);
        private Color mColorTextYellow = new Color(250f / 255, 195f / 255, 48f / 255, 255f / 255);
        private Color mColorImageGray = new Color(255f / 255, 255f / 255, 255f / 255, 100f / 255);
        private Color mColorImageYellow = new Color(255f / 255, 255f / 255, 255f / 255, 255f / 255);

        /// <summary>
        /// Last notice passed to ShowPage. The pot buttons read iPot from it, and the all-in
        /// display compares its iAllInMost with iMyJetton.
        /// </summary>
        private SC_SUBS_NOTICE_BET mNoticeBet;
        /// <summary>
        /// Lowest selectable amount, set in ShowPage from the notice.
        /// </summary>
        private long mLessRaiseValue;

        /// <summary>
        /// Small blind from the game root. Amounts snap to multiples of twice this value, so it
        /// must not be zero when GetValue divides by it.
        /// </summary>
        private int mSmallBlind;

        /// <summary>
        /// Highest selectable amount: the player's own chips or iAllInMost, whichever is smaller.
        /// </summary>
        private long mMaxRaiseValue;

        private long mMyJetton;
        /// <summary>
        /// Chips already put in during this turn, taken from iTurnJetton and subtracted from the
        /// total when a raise is confirmed.
        /// </summary>
        private long mTurnBet;

        /// <summary>
        /// True in bet mode (check shown, Confirm sends the amount as is), false in raise mode
        /// (call shown, Confirm sends the amount minus mTurnBet).
        /// </summary>
        private bool mIsBet;//区分下注和加注

        private void Start()
        {
        }

        /// <summary>
        /// 确认
        /// </summary>
        private void HandleConfirmEvent()
        {
            MonoSingleton<SoundManager>.GetInstance().PlayEffect(MonoSingleton<LocManager>.GetInstance().GetSoundName(DominoSoundId.DOMINO_CLICK));
            // The action code depends only on the notice's bShowBet flag: 8 when it is false, 5
            // when it is true.
            int roundState = 0;
            if (!mNoticeBet.bShowBet)
            {
                roundState = 8;
            }
            else
            {
                roundState = 5;
            }
            // In raise mode the slider holds the new turn total, so the chips already in this turn
            // are taken off: raising to 300 with 50 already in sends 250.
            MonoSingleton<LobbyManager>.GetInstance().dominoActionRequest(roundState, mIsBet ? mConfirmValue : mConfirmValue - mTurnBet);

            // The panel starts closing right after the request and does not wait for a reply.
            RawCancelEvent();
        }

        /// <summary>
        /// 弃牌
        /// </summary>
        private void HandleFoldEvent()
        {
            MonoSingleton<SoundManager>.GetInstance().PlayEffect(MonoSingleton<LocManager>.GetInstance().GetSoundName(DominoSoundId.DOMINO_CLICK));

            // Fold sends code 1 with no amount.
            MonoSingleton<LobbyManager>.GetInstance().dominoActionRequest(1, 0);
            RawCancelEvent();
        }

        /// <summary>
        /// 关注
        /// </summary>
        private void HandleCallEvent()
        {
            MonoSingleton<SoundManager>.GetInstance().PlayEffect(MonoSingleton<LocManager>.GetInstance().GetSoundName(DominoSoundId.DOMINO_CLICK));
            // Call sends code 4 with the call value from the notice, not the slider amount.
            MonoSingleton<LobbyManager>.GetInstance().dominoActionRequest(4, mCallValue);
            RawCancelEvent();
        }

        /// <summary>
        /// 过牌
        /// </summary>
        private void HandleCheckEvent()
        {
            MonoSingleton<SoundManager>.GetInstance().PlayEffect(MonoSingleton<LocManager>.GetInstance().GetSoundName(DominoSoundId.DOMINO_CLICK));

            // Check sends code 2 with no amount.
            MonoSingleton<LobbyManager>.GetInstance().dominoActionRequest(2, 0);
            RawCancelEvent();
        }

        private void HandleAddEvent()
        {
            MonoSingleton<SoundManager>.GetInstance().PlayEffect(MonoSingleton<LocManager>.GetInstance().GetSoundName(DominoSoundId.DOMINO_CLICK));
            Debug.LogError("HandleAddEvent");
            // The drag sound plays only when the amount was below the maximum before the step,
            // that is, when the step can still move it.
            if (mConfirmValue < mMaxRaiseValue)
            {
                MonoSingleton<SoundManager>.GetInstance().PlayEffect(MonoSingleton<LocManager>.GetInstance().GetSoundName(DominoSoundId.DOMINO_DRAGE_CHIPS));
            }
            // Steps by twice the small blind. HandleUpdateView then clamps the result, so at the
            // maximum the amount stays where it is.
            mConfirmValue += mSmallBlind * 2;
            HandleUpdateView(mConfirmValue);
            Debug.LogError("HandleAddEvent222");
        }

        private void HandleMinusEvent()
        {
            MonoSingleton<SoundManager>.GetInstance().PlayEffect(MonoSingleton<LocManager>.GetInstance().GetSoundName(DominoSoundId.DOMINO_CLICK));
            // The drag sound plays only when the amount was above the minimum. After the step,
            // HandleUpdateView lifts the result back to the minimum if needed.
            if (mConfirmValue > mLessRaiseValue)
            {
                MonoSingleton<SoundManager>.GetInstance().PlayEffect(MonoSingleton<LocManager>.GetInstance().GetSoundName(DominoSoundId.DOMINO_DRAGE_CHIPS));
            }
            mConfirmValue -= mSmallBlind * 2;
            HandleUpdateView(mConfirmValue);
        }

        /// <summary>
        /// 全押事件
        /// </summary>
        private void HandleAllInEvent()
        {
            MonoSingleton<SoundManager>.GetInstance().PlayEffect(MonoSingleton<LocManager>.GetInstance().GetSoundName(DominoSoundId.DOMINO_CLICK));
            // Selects the maximum, which makes HandleADJustAllInHand show the all-in effect
            // because the amount reaches mMaxRaiseValue.
            HandleUpdateView(mMaxRaiseValue);
        }

        /// <summary>
        /// 1倍底池
        /// </summary>
        private void HandleOnePotEvent()
        {
            MonoSingleton<SoundManager>.GetInstance().PlayEffect(MonoSingleton<LocManager>.GetInstance().GetSoundName(DominoSoundId.DOMINO_CLICK));
            // The drag sound plays only when the selection changes. The pot amount is then clamped
            // like any other, so a pot above the maximum selects the maximum.
            if (mConfirmValue != mNoticeBet.iPot)
            {
                MonoSingleton<SoundManager>.GetInstance().PlayEffect(MonoSingleton<LocManager>.GetInstance().GetSoundName(DominoSoundId.DOMINO_DRAGE_CHIPS));
            }
            HandleUpdateView(mNoticeBet.iPot);
        }

        /// <summary>
        /// 3倍底池
        /// </summary>
        private void HandleThreePotEvent()
        {
            MonoSingleton<SoundManager>.GetInstance().PlayEffect(MonoSingleton<LocManager>.GetInstance().GetSoundName(DominoSoundId.DOMINO_CLICK));
            // Same as the one-pot button with three times the pot: a pot of 200 selects 600, or
            // the maximum if that is lower.
            if (mConfirmValue != mNoticeBet.iPot * 3)
            {
                MonoSingleton<SoundManager>.GetInstance().PlayEffect(MonoSingleton<LocManager>.GetInstance().GetSoundName(DominoSoundId.DOMINO_DRAGE_CHIPS));
            }
            HandleUpdateView(mNoticeBet.iPot * 3);
        }

        /// <summary>
        /// 5倍底池
        /// </summary>
        private void HandleFivePotEvent()
        {
            MonoSingleton<SoundManager>.GetInstance().PlayEffect(MonoSingleton<LocManager>.GetInstance().GetSoundName(DominoSoundId.DOMINO_CLICK));
            // Same as the one-pot button with five times the pot: a pot of 200 selects 1000, or
            // the maximum if that is lower.
            if (mConfirmValue != mNoticeBet.iPot * 5)
            {
                MonoSingleton<SoundManager>.GetInstance().PlayEffect(MonoSingleton<LocManager>.GetInstance().GetSoundName(DominoSoundId.DOMINO_DRAGE_CHIPS));
            }
            HandleUpdateView(mNoticeBet.iPot * 5);
        }
        /// <summary>
        /// Re-enables all three pot buttons before ShowPage sets each one from the notice's bCanPot
        /// flags.
        /// </summary>
        private void EnablePotButtons()
        {
            mFivePotButton.enabled = true;
            mThreePotButton.enabled = true;
            mOnePotButton.enabled = true;
        }
        /// <summary>
        /// Enables or disables one pot button and recolours it. The button image and its first
        /// child's Text or Image become opaque, with yellow text, when enabled, and dimmed with
        /// gray text when disabled. The button needs at least one child, since GetChild(0) throws
        /// otherwise.
        /// </summary>
        private void IntFivePotButtonState(bool state, Button button)
        {
            button.enabled = state;
            Transform textTran = button.transform.GetChild(0);
            if (state)
            {
                button.GetComponent<Image>().color = mColorImageYellow;
                if (textTran != null)
                {
                    if (textTran.GetComponent<Text>() != null)
                    {
                        textTran.GetComponent<Text>().color = mColorTextYellow;
                    }
                    if (textTran.GetComponent<Image>() != null)
                    {
                        textTran.GetComponent<Image>().color = mColorImageYellow;
                    }
                }
            }
            else
            {
                button.GetComponent<Image>().color = mColorImageGray;
                if (textTran != null)
                {
                    if (textTran.GetComponent<Text>() != null)
                    {
                        textTran.GetComponent<Text>().color = mColorTextGray;
                    }
                    if (textTran.GetComponent<Image>() != null)
                    {
                        textTran.GetComponent<Image>().color = mColorImageGray;
                    }
                }
            }
        }
        /// <summary>
        /// Snaps an amount to the raise grid. Below the maximum it is rounded down to a multiple of
        /// twice the small blind, then held within the minimum and maximum. With small blind 10,
        /// minimum 100 and maximum 500: 95 gives 80 and then 100, 470 gives 460, and 500 or more is
        /// returned unchanged.
        /// </summary>
        private long GetValue(long value)
        {
            if (value >= mMaxRaiseValue)
            {
                return value;
            }
            // Integer division truncates, so this rounds toward zero.
            long loop = value / (mSmallBlind * 2);
            value = loop * mSmallBlind * 2;
            if (value < mLessRaiseValue)
            {
                value = mLessRaiseValue;
            }
            if (value > mMaxRaiseValue)
            {
                value = mMaxRaiseValue;
            }
            return value;
        }

        /// <summary>
        /// 设置过牌/加注面板的显示
        /// </summary>
        public void ShowPage(string actionType, SC_SUBS_NOTICE_BET bettingInfo)
        {
            EnablePotButtons();
            mNoticeBet = bettingInfo;
            mMyJetton = bettingInfo.iMyJetton;
            mTurnBet = bettingInfo.iTurnJetton;
            mSmallBlind = UIGame5Root.GetInstance().GetSmallBind();

            // When iAllInMost covers all the player's chips, the limit is the chips and the labels
            // read as all-in. Otherwise the limit is iAllInMost and the max-bet labels are used.
            // For example, 800 chips with iAllInMost 1200 give a maximum of 800.
            if (bettingInfo.iAllInMost >= bettingInfo.iMyJetton)
            {
                // Needs a child named Text that carries a UGUIGame5LocText component.
                mAllInButton.transform.Find("Text").GetComponent<UGUIGame5LocText>().SetLocType(LanguageId.KEY_GAME5_SLIDER_ALLIN_BTN);
                mSliderTitle.SetLocType(LanguageId.KEY_GAME5_SLIDER_ALLIN_TITLE);
                mMaxRaiseValue = bettingInfo.iMyJetton;
            }
            else
            {
                mAllInButton.transform.Find("Text").GetComponent<UGUIGame5LocText>().SetLocType(LanguageId.KEY_GAME5_SLIDER_ALLIN_MAX_BTN);
                mSliderTitle.SetLocType(LanguageId.KEY_GAME5_SLIDER_ALLIN_MAX);
                mMaxRaiseValue = bettingInfo.iAllInMost;
            }
            // Only the exact string "RaiseButton" opens raise mode; any other string opens bet
            // mode.
            if (actionType.Equals("RaiseButton"))
            {
                mIsBet = false;
                mCheckButton.gameObject.SetActive(false);
                mCallButton.gameObject.SetActive(true);
                mCallText.text = MoneyFormat.Format(bettingInfo.callValue);
                mCallValue = bettingInfo.callValue;
                // In raise mode the minimum is the highest total this turn plus the least raise,
                // for example 200 + 100 = 300, and the slider starts there.
                mLessRaiseValue = bettingInfo.iCurTurnMaxJetton + bettingInfo.iRaiseLeast;
                mConfirmValue = bettingInfo.iCurTurnMaxJetton + bettingInfo.iRaiseLeast;
            }
            else
            {
                mIsBet = true;
                mCheckButton.gameObject.SetActive(true);
                mCallButton.gameObject.SetActive(false);
                // In bet mode both the minimum and the starting amount are just the least raise.
                mLessRaiseValue = bettingInfo.iRaiseLeast;
                mConfirmValue = bettingInfo.iRaiseLeast;
            }
            // Marker labels show 90, 70 and 40 percent of the maximum, cut to whole units by the
            // int cast: a maximum of 800 shows 720, 560 and 320.
            mNumPercent9.text = MoneyFormat.Format((int)(mMaxRaiseValue * 0.9f));
            mNumPercent7.text = MoneyFormat.Format((int)(mMaxRaiseValue * 0.7f));
            mNumPercent4.text = MoneyFormat.Format((int)(mMaxRaiseValue * 0.4f));
            IntFivePotButtonState(bettingInfo.bCanPot5, mFivePotButton);
            IntFivePotButtonState(bettingInfo.bCanPot3, mThreePotButton);
            IntFivePotButtonState(bettingInfo.bCanPot1, mOnePotButton);
            // When the player cannot afford the minimum, the starting amount drops to the maximum,
            // so the slider opens at all-in.
            long currentMaxAmount = mMaxRaiseValue;
            if (mConfirmValue > currentMaxAmount)
            {
                mConfirmValue = currentMaxAmount;
            }
            // HandleUpdateView also writes the shown amount back into mConfirmValue.
            HandleUpdateView(mConfirmValue);
            // The panel slides to anchored x 0 first; only when that finishes does the bar rise in
            // HandleAnimatorStart.
            mRootImage.rectTransform.DOAnchorPosX(0, 0.2f).SetEase(Ease.OutQuad).OnComplete((() =>
            {
                HandleAnimatorStart();
            }));
        }

        private void HandleAnimatorStart()
        {
            if (mBarObj != null)
            {
                // Moves the bar to local y 318 over 0.2 seconds. The attached completion callback
                // is empty.
                Tweener tweener = mBarObj.GetComponent<Image>().rectTransform.DOLocalMoveY(318, 0.2f).SetEase(Ease.OutQuad);
                tweener.OnComplete(() =>
                {
                });
            }
        }

        /// <summary>
        /// 界面关闭
        /// </summary>
        public void RawCancelEvent()
        {
            // Exit runs in the reverse order of entry. The bar drops to local y 208, then the root
            // slides right by its scaled width plus 33, and only after that is the page closed
            // through UIManager. With mBarObj null, nothing moves and the page stays open.
            if (mBarObj != null)
            {
                // The width is read before the tweens start, so the slide distance is fixed at
                // that moment.
                float width = mRootImage.rectTransform.sizeDelta.x * mRootImage.rectTransform.localScale.x + 33;
                Tweener tweener = mBarObj.GetComponent<Image>().rectTransform.DOLocalMoveY(208, 0.2f).SetEase(Ease.OutQuad);
                tweener.OnComplete(() =>
                {
                    mRootImage.rectTransform.DOAnchorPosX(width, 0.2f).SetEase(Ease.OutQuad).OnComplete((() =>
                    {
                        UIManager.ClosePage(UIManager.Game5ConfirmPage);
                    }));
                });
            }
        }

        /// <summary>The turn ended (own action sent or the result began): the page slides away.</summary>
        public void OnTurnEnd()
        {
            RawCancelEvent();
        }

        /// <summary>The own all-in: nothing is left to bet this round.</summary>
        public void OnSelfAllin()
        {
            RawCancelEvent();
        }

        /// <summary>
        /// Clears most serialized references on destroy; other references, such as the slider title
        /// and effects, stay set.
        /// </summary>
        private void OnDestroy()
        {
            mRootImage = null;
            mFoldButton = null;
            mCheckButton = null;
            mCallButton = null;
            mConfirmButton = null;
            mCallText = null;
            mTotalText = null;
            mAllInButton = null;
            mFivePotButton = null;
            mThreePotButton = null;
            mOnePotButton = null;
            mSliderShowImage = null;
        }

        #region 滑动条数据处理
        /// <summary>
        /// Clamps an amount and lights the bar in proportion to amount / maximum: 400 of 800 lights
        /// ceil(0.5 × 33) = 17 images. Unlike the float overload, it does not snap the amount to
        /// the grid, and it plays no sound.
        /// </summary>
        private void HandleUpdateView(long amount)
        {
            if (amount < mLessRaiseValue)
            {
                amount = mLessRaiseValue;
            }
            if (amount > mMaxRaiseValue)
            {
                amount = mMaxRaiseValue;
            }
            float value = (float)((double)amount / mMaxRaiseValue);
            UpdateSliderShow(value);
            if (mTotalText != null)
            {
                mTotalText.text = MoneyFormat.Format(amount);
            }
            ResetTotalText();
            // mConfirmValue holds only the clamped amount, so Confirm never sends more than the
            // maximum, nor less than the minimum unless the maximum is below it.
            mConfirmValue = amount;
            HandleADJustAllInHand(amount);
        }
        /// <summary>
        /// 拖拽事件
        /// </summary>
        public void OnPointDown(PointerEventData pInfo)
        {
            // Pointer-down and drag both map the pointer onto the bar, so a tap jumps the amount
            // the same way a drag does.
            Vector3 worldPosition = pInfo.position;
            ScreenPointToUguiPoint(worldPosition);
        }
        public void OnDrag(PointerEventData pDrag)
        {
            Vector3 worldPosition = pDrag.position;
            ScreenPointToUguiPoint(worldPosition);
        }
        /// <summary>
        /// Converts a screen point into the local space of mDianDianFather, using the camera of the
        /// Canvas on this same object. It then turns the local y into a 0..1 fraction: y of -125
        /// gives 0, y of 204 gives 1, and values outside that range are clamped.
        /// </summary>
        void ScreenPointToUguiPoint(Vector3 pWorld)
        {
            Vector2 vecWord;//最主要的就是这句话
            if (RectTransformUtility.ScreenPointToLocalPointInRectangle(mDianDianFather.GetComponent<RectTransform>(), new Vector2(pWorld.x, pWorld.y), gameObject.GetComponent<Canvas>().worldCamera, out vecWord))
            {
                //这里将获取的鼠标屏幕坐标转化为 ugui坐标系下的 坐标
            }
            else
            {
                // When the conversion fails, the pointer is ignored and the amount stays
                // unchanged.
                Debug.LogError("Can not Get Screen point to Ugui point!!!vecword=" + vecWord);
                return;
            }
            float value = (vecWord.y - (-125f)) / 329f;
            if (value < 0)
            {
                value = 0;
            }
            if (value > 1)
            {
                value = 1;
            }
            HandleUpdateView(value);
        }

        /// <summary>
        /// Turns a 0..1 bar fraction into an amount: fraction × maximum, snapped by GetValue. If
        /// snapping changed the amount, the fraction is recomputed from the snapped amount, rounded
        /// up to whole 33rds, so the lit images match it. With maximum 1000 and small blind 10,
        /// 0.47 gives 470, which snaps to 460, and the bar shows ceil(0.46 × 33) = 16 steps.
        /// </summary>
        private void HandleUpdateView(float value)
        {
            int loop = (int)(value * 33);
            long maxValue = mMaxRaiseValue;
            long loopValue = (long)((double)value * maxValue);
            long rawLoopValue = loopValue;
            loopValue = GetValue(loopValue);
            if (rawLoopValue != loopValue)
            {
                loop = (int)Mathf.Ceil(loopValue / ((float)maxValue) * 33);
                value = loop / 33.0f;
            }
            // A result still below the minimum is lifted to it while the bar is not full, and the
            // fraction is redrawn from the lifted amount.
            if (loopValue < mLessRaiseValue && loop < 33)
            {
                loopValue = mLessRaiseValue;
                loop = (int)Mathf.Ceil(loopValue / ((float)maxValue) * 33);
                value = loop / 33.0f;
            }
            UpdateSliderShow(value);
            // Caps the amount after the bar is drawn. GetValue returns amounts at or above the
            // maximum unchanged, so a full bar would otherwise keep them as they are.
            if (loopValue > maxValue)
            {
                loopValue = maxValue;
            }
            if (mTotalText != null)
            {
                mTotalText.text = MoneyFormat.Format(loopValue);
            }
            ResetTotalText();
            // The drag sound plays only when the amount changes, so dragging within one grid step
            // is silent.
            if (mConfirmValue != loopValue)
            {
                MonoSingleton<SoundManager>.GetInstance().PlayEffect(MonoSingleton<LocManager>.GetInstance().GetSoundName(DominoSoundId.DOMINO_DRAGE_CHIPS));
            }
            mConfirmValue = loopValue;
            HandleADJustAllInHand(loopValue);
        }

        /// <summary>
        /// Shows the all-in effect once the amount reaches the maximum. The all-in text appears
        /// only when that maximum is the player's whole stack (iAllInMost ≥ iMyJetton), not when it
        /// is the iAllInMost cap. Both get a sorting order one above this page's Canvas, so their
        /// renderers draw over it.
        /// </summary>
        private void HandleADJustAllInHand(long loopValue)
        {
            long maxValue = mMaxRaiseValue;
            if (maxValue <= loopValue)
            {
                if (mNoticeBet.iAllInMost >= mNoticeBet.iMyJetton)
                {
                    mAllInText.SetActive(true);
                }
                else
                {
                    mAllInText.SetActive(false);
                }
                mAllInEffect.SetActive(true);
                int sortOrder = gameObject.GetComponent<Canvas>().sortingOrder + 1;
                SetActiveSortOrder(mAllInEffect, sortOrder);
                SetActiveSortOrder(mAllInText, sortOrder);
            }
            else
            {
                mAllInEffect.SetActive(false);
                mAllInText.SetActive(false);
            }
        }
        //调整总额text的宽度
        private void ResetTotalText()
        {
            // Sets the width to the text's preferred width plus one and keeps the height, so the
            // box fits the current amount. It must run after the text is set.
            mTotalText.GetComponent<RectTransform>().sizeDelta = new Vector2(mTotalText.preferredWidth + 1, mTotalText.GetComponent<RectTransform>().sizeDelta.y);
        }


        /// <summary>
        /// slider传入值 0-1 这里的传入值是指滑动条滑动过的距离 
        /// </summary>
        private void UpdateSliderShow(float value)
        {
            // Lights the first ceil(value × 33) images in mSliderShowImage and hides the rest. At
            // least one image stays lit, even at 0.
            int showNum = (int)Mathf.Ceil(value * 33);
            if (showNum < 1)
            {
                showNum = 1;
            }
            for (int i = 0; i < mSliderShowImage.Length; i++)
            {
                if (i < showNum)
                {
                    mSliderShowImage[i].gameObject.SetActive(true);
                }
                else
                {
                    mSliderShowImage[i].gameObject.SetActive(false);
                }
            }
        }
        #endregion

        /// <summary>
        /// 重複設置UI排序，以达到界面显示的優先顺序。
        /// </summary>
        private void SetActiveSortOrder(GameObject g, int sortIndex)
        {
            // Sets the order on the object's own Renderer and on every Renderer below it.
            // GetComponentsInChildren includes the object itself, so its own renderer receives the
            // same value twice.
            Renderer renderer = g.GetComponent<Renderer>();
            if (renderer != null)
            {
                renderer.sortingOrder = sortIndex;
            }
            Renderer[] renderers = g.GetComponentsInChildren<Renderer>();
            if (renderers != null)
            {
                for (int i = 0; i < renderers.Length; i++)
                {
                    renderers[i].sortingOrder = sortIndex;
                }
            }
        }
        private void OnDisable()
        {
            // Removes exactly the handlers OnEnable adds, so each enable leaves one listener per
            // button. The slider delegates are plain assignments and are left in place.
            mFoldButton.onClick.RemoveListener(HandleFoldEvent);
            mCheckButton.onClick.RemoveListener(HandleCheckEvent);
            mCallButton.onClick.RemoveListener(HandleCallEvent);
            mConfirmButton.onClick.RemoveListener(HandleConfirmEvent);
            mAllInButton.onClick.RemoveListener(HandleAllInEvent);
            mFivePotButton.onClick.RemoveListener(HandleFivePotEvent);
            mThreePotButton.onClick.RemoveListener(HandleThreePotEvent);
            mOnePotButton.onClick.RemoveListener(HandleOnePotEvent);
        }
        private void OnEnable()
        {
            // Handlers are registered on every enable, so they work again after the page is hidden
            // and shown.
            mFoldButton.onClick.AddListener(HandleFoldEvent);
            mCheckButton.onClick.AddListener(HandleCheckEvent);
            mCallButton.onClick.AddListener(HandleCallEvent);
            mConfirmButton.onClick.AddListener(HandleConfirmEvent);
            mAllInButton.onClick.AddListener(HandleAllInEvent);
            mThreePotButton.onClick.AddListener(HandleThreePotEvent);
            mFivePotButton.onClick.AddListener(HandleFivePotEvent);
            mOnePotButton.onClick.AddListener(HandleOnePotEvent);
            // These callbacks are assigned rather than added, so they replace any earlier ones on
            // the slide button.
            mSlideButton.onPointDown = OnPointDown;
            mSlideButton.onDrag = OnDrag;
        }
    }
}
