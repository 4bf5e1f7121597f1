/*
 * Runs a raise/bet panel for the point game. Init takes the server bet notice and sets the minimum
 * and maximum raise, whether the call or check button shows, and which pot-multiple buttons are
 * enabled. The player then picks an amount with the pot buttons, the all-in button or by dragging
 * on the slanted slider. Those paths go through UpdateConfirmValue or HandleDragSlideButton, which
 * clamp mConfirmValue and refresh the amount text, the 33-step segment images and the all-in
 * effect. Fold, check, call and confirm send a dominoActionRequest with an action code and then
 * call Hide to slide the panel out. Init must run before any handler, because they read mNoticeBet
 * and the limits it sets.
 */
using DG.Tweening;
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace PointGame
{
    /// <summary>
    /// 加注界面
    /// </summary>
    public class UIPointConfirmPage : MonoBehaviour
    {
        /// <summary>
        /// Panel that slides horizontally: Init animates its anchored X to 0, and Hide moves it off
        /// by its scaled width plus 33.
        /// </summary>
        [SerializeField] private Image mRootImage;
        /// <summary>
        /// Bar moved vertically between local Y 318 (shown) and 208 (hidden); every use is
        /// null-checked, and when it is null Hide does nothing at all.
        /// </summary>
        [SerializeField] private GameObject mBarObj;
        [SerializeField] private Button mFoldButton;     //弃牌
        [SerializeField] private Button mCheckButton;    //check
        [SerializeField] private Button mCallButton;     //跟注
        [SerializeField] private Button mConfirmButton;   //确认
        [SerializeField] private Text mCallText;
        [SerializeField] private Text mTotalText;

        [SerializeField] private Button mAllInButton;
        [SerializeField] private Button mFivePotButton;
        [SerializeField] private Button mThreePotButton;
        [SerializeField] private Button mOnePotButton;

        [SerializeField] private UGUIGame5LocText mSliderTitle;
        /// <summary>
        /// Segment images lit from the first index upward; showSliderImage maps a 0..1 fraction
        /// onto 33 steps, so the array is expected to hold that many.
        /// </summary>
        [SerializeField] private Image[] mSliderShowImage;       //斜边图片
        [SerializeField] private GameObject mAllInEffect;
        [SerializeField] private GameObject mAllInText;          //aLL In 文字
        /// <summary>
        /// Its pointer-down and drag callbacks both feed screen positions into
        /// RefreshSlideButtonAndText.
        /// </summary>
        [SerializeField] private ButtonPointerDown mSlideButton; //斜边按钮
        [SerializeField] private Text mNumPercent9;
        [SerializeField] private Text mNumPercent7;
        [SerializeField] private Text mNumPercent4;
        /// <summary>
        /// Pointer positions are converted into this rect's local space; the drag mapping assumes
        /// its slider spans local Y from -125 over 329 units.
        /// </summary>
        [SerializeField] private Transform mDianDianFather;      //点点父物体

        /// <summary>
        /// Tints for the pot-multiple buttons: the text colors differ in RGB, while the two image
        /// colors differ only in alpha (100 disabled, 255 enabled).
        /// </summary>
        private Color mColorTextGray = new Color32(160, 160, 160, 255);
        private Color mColorTextYellow = new Color32(250, 195, 48, 255);
        private Color mColorImageGray = new Color32(255, 255, 255, 100);
        private Color mColorImageYellow = new Color32(255, 255, 255, 255);


        /// <summary>
        /// Amount currently shown in the panel; confirm sends it whole in bet mode, or minus
        /// mTurnBet in raise mode.
        /// </summary>
        private long mConfirmValue;  // 当前选择的筹码
        private long mCallValue;
        /// <summary>
        /// Stored by Init; the handlers read bShowBet, iPot, iAllInMost and iMyJetton from it.
        /// </summary>
        private DominoProto.SC_SUBS_NOTICE_BET mNoticeBet;

        /// <summary>
        /// Lower bound for every clamp in UpdateConfirmValue, ToolCalculate and
        /// HandleDragSlideButton.
        /// </summary>
        private long mLessRaiseValue;      //最小加注值	
        private int mSmallBlind;           //小盲注
        /// <summary>
        /// The smaller of the player's chips and iAllInMost; it is the upper clamp and the
        /// denominator for the slider fraction.
        /// </summary>
        private long mMaxRaiseValue;   //最大加注值
        private long mMyJetton;
        private long mTurnBet;
        /// <summary>
        /// True when Init was not called with "RaiseButton"; it decides whether confirm subtracts
        /// mTurnBet.
        /// </summary>
        private bool mIsBet;               // 是否是下注界面

        void Start()
        {
        }

        /// <summary>
        /// onClick listeners are added here and removed in OnDisable, so repeated enable/disable
        /// cycles do not stack them; the pointer callbacks are assigned rather than added, so they
        /// are replaced each time.
        /// </summary>
        void OnEnable()
        {
            mFoldButton.onClick.AddListener(HandleFoldEvent);
            mCheckButton.onClick.AddListener(HandleCheckEvent);
            mCallButton.onClick.AddListener(HandleCallEvent);
            mConfirmButton.onClick.AddListener(HandleConfirmEvent);
            mAllInButton.onClick.AddListener(HandleAllInEvent);
            mThreePotButton.onClick.AddListener(ONClickThreeButtonHandler);
            mFivePotButton.onClick.AddListener(ONClickFiveButtonHandler);
            mOnePotButton.onClick.AddListener(ONClickOneButtonHandler);
            mSlideButton.onPointDown = OnPointDown;
            mSlideButton.onDrag = OnDrag;
        }

        void OnDisable()
        {
            mFoldButton.onClick.RemoveListener(HandleFoldEvent);
            mCheckButton.onClick.RemoveListener(HandleCheckEvent);
            mCallButton.onClick.RemoveListener(HandleCallEvent);
            mConfirmButton.onClick.RemoveListener(HandleConfirmEvent);
            mAllInButton.onClick.RemoveListener(HandleAllInEvent);
            mFivePotButton.onClick.RemoveListener(ONClickFiveButtonHandler);
            mThreePotButton.onClick.RemoveListener(ONClickThreeButtonHandler);
            mOnePotButton.onClick.RemoveListener(ONClickOneButtonHandler);
        }

        /// <summary>
        /// Steps the amount up by two small blinds. The drag sound plays only when the value was
        /// below the maximum, and UpdateConfirmValue caps any overshoot.
        /// </summary>
        private void HandleAddEvent()
        {
            //增加小筹码
            MonoSingleton<SoundManager>.GetInstance().PlayEffect(MonoSingleton<LocManager>.GetInstance().GetSoundName(DominoSoundId.DOMINO_CLICK));
            Debug.LogError("HandleAddEvent");
            if (mConfirmValue < mMaxRaiseValue)
            {
                MonoSingleton<SoundManager>.GetInstance().PlayEffect(MonoSingleton<LocManager>.GetInstance().GetSoundName(DominoSoundId.DOMINO_DRAGE_CHIPS));
            }
            // Example: small blind 50 gives a step of 100; with 900 and a maximum of 950 the
            // result is 1000, which is clamped to 950.
            mConfirmValue += mSmallBlind * 2;
            UpdateConfirmValue(mConfirmValue);
            Debug.LogError("HandleAddEvent222");
        }

        private void HandleSubEvent()
        {
            //减少小筹码
            MonoSingleton<SoundManager>.GetInstance().PlayEffect(MonoSingleton<LocManager>.GetInstance().GetSoundName(DominoSoundId.DOMINO_CLICK));
            // The drag sound plays only when the value was above the minimum; UpdateConfirmValue
            // raises any undershoot back to mLessRaiseValue.
            if (mConfirmValue > mLessRaiseValue)
            {
                MonoSingleton<SoundManager>.GetInstance().PlayEffect(MonoSingleton<LocManager>.GetInstance().GetSoundName(DominoSoundId.DOMINO_DRAGE_CHIPS));
            }
            mConfirmValue -= mSmallBlind * 2;
            UpdateConfirmValue(mConfirmValue);
        }

        private void HandleConfirmEvent()
        {
            MonoSingleton<SoundManager>.GetInstance().PlayEffect(MonoSingleton<LocManager>.GetInstance().GetSoundName(DominoSoundId.DOMINO_CLICK));
            // Action code is 5 when the notice has bShowBet set, otherwise 8.
            int mDoType = 0;
            if (mNoticeBet.bShowBet)
            {
                mDoType = 5;
            }
            else
            {
                mDoType = 8;
            }

            // In raise mode the sent amount is the shown total less mTurnBet: a total of 600 with
            // a turn bet of 200 sends 400.
            if (mIsBet == true)
                MonoSingleton<LobbyManager>.GetInstance().dominoActionRequest(mDoType, mConfirmValue);
            else
                MonoSingleton<LobbyManager>.GetInstance().dominoActionRequest(mDoType, mConfirmValue - mTurnBet);
            Hide();
        }

        // 初始化加注界面
        public void Init(string callType, DominoProto.SC_SUBS_NOTICE_BET msg)
        {
            // Re-enables all three pot buttons before SetPercentBtnActive sets each from the new
            // message.
            ResetPercentBtnGray();
            mNoticeBet = msg;
            mMyJetton = msg.iMyJetton;
            mTurnBet = msg.iTurnJetton;
            // Read again on every Init; two small blinds is the step size used by ToolCalculate
            // and the add/sub handlers.
            mSmallBlind = RootForPointGame.GetInstance().GetSmallBlind();
            //是否为ALLIN
            if (msg.iAllInMost >= msg.iMyJetton)
            {
                // When iAllInMost covers the player's whole stack, the maximum is iMyJetton and
                // all-in labels are used; otherwise it is iAllInMost with the max labels. Example:
                // chips 1000, iAllInMost 1500 gives 1000; iAllInMost 800 gives 800.
                mAllInButton.transform.Find("Text").GetComponent<UGUIGame5LocText>().SetLocType(LanguageId.KEY_GAME5_SLIDER_ALLIN_BTN);
                mSliderTitle.SetLocType(LanguageId.KEY_GAME5_SLIDER_ALLIN_TITLE);
                mMaxRaiseValue = msg.iMyJetton;
            }
            else
            {
                mAllInButton.transform.Find("Text").GetComponent<UGUIGame5LocText>().SetLocType(LanguageId.KEY_GAME5_SLIDER_ALLIN_MAX_BTN);
                mSliderTitle.SetLocType(LanguageId.KEY_GAME5_SLIDER_ALLIN_MAX);
                mMaxRaiseValue = msg.iAllInMost;
            }

            // Exact string match; any other callType takes the bet branch with the check button
            // shown.
            if (callType.Equals("RaiseButton") == true)
            {
                mIsBet = false;
                mCheckButton.gameObject.SetActive(false);
                mCallButton.gameObject.SetActive(true);
                mCallText.text = MoneyFormat.Format(msg.callValue);
                mCallValue = msg.callValue;
                // Minimum raise is the highest bet this turn plus the least raise: 200 + 200 =
                // 400, and the panel starts there.
                mLessRaiseValue = msg.iCurTurnMaxJetton + msg.iRaiseLeast;
                mConfirmValue = msg.iCurTurnMaxJetton + msg.iRaiseLeast;
            }
            else
            {
                mIsBet = true;
                mCheckButton.gameObject.SetActive(true);
                mCallButton.gameObject.SetActive(false);
                mLessRaiseValue = msg.iRaiseLeast;
                mConfirmValue = msg.iRaiseLeast;
            }

            //设置百分比加注Text文本
            mNumPercent9.text = MoneyFormat.Format(((int)(mMaxRaiseValue * 0.9f)));
            // The three labels are only text, truncated to int after a float multiply: a maximum
            // of 1000 shows 900, 700 and 400.
            mNumPercent7.text = MoneyFormat.Format(((int)(mMaxRaiseValue * 0.7f)));
            mNumPercent4.text = MoneyFormat.Format(((int)(mMaxRaiseValue * 0.4f)));

            //设置百分比加注按钮是否可以使用
            SetPercentBtnActive(msg.bCanPot5, mFivePotButton);
            // Each flag enables or greys its button; disabled buttons stay visible but ignore
            // clicks.
            SetPercentBtnActive(msg.bCanPot3, mThreePotButton);
            SetPercentBtnActive(msg.bCanPot1, mOnePotButton);

            // When the minimum raise exceeds the maximum (min 400, max 300), start at the maximum;
            // UpdateConfirmValue also applies the upper clamp last, so the maximum wins.
            long maxValue = mMaxRaiseValue;
            if (mConfirmValue > maxValue)
            {
                mConfirmValue = maxValue;
            }
            UpdateConfirmValue(mConfirmValue);

            // The chained OnComplete slides the panel in first and only then raises the bar to
            // 318.
            mRootImage.rectTransform.DOAnchorPosX(0, 0.2f).SetEase(Ease.OutQuad).OnComplete(() =>
            {
                if (mBarObj != null)
                {
                    mBarObj.GetComponent<Image>().rectTransform.DOLocalMoveY(318, 0.2f).SetEase(Ease.OutQuad).OnComplete(delegate ()
                    {
                    });
                }

            });


        }


        /// <summary>
        /// Reverses Init's animation: the bar drops to 208, then the panel slides right by its
        /// scaled width plus 33 (width 400 at scale 1 gives 433), then raycasts are restored on the
        /// game panel.
        /// </summary>
        public void Hide()
        {
            if (mBarObj != null)
            {

                float barDiffValue = mRootImage.rectTransform.sizeDelta.x * mRootImage.rectTransform.localScale.x + 33;

                mBarObj.GetComponent<Image>().rectTransform.DOLocalMoveY(208, 0.2f).SetEase(Ease.OutQuad).OnComplete(() =>
                {
                    mRootImage.rectTransform.DOAnchorPosX(barDiffValue, 0.2f).SetEase(Ease.OutQuad).OnComplete(() =>
                    {
                        UGUIHelper.SetRaycast(MonoSingleton<UGUIHelper>.GetInstance().GetGamePanel());
                    });

                });
            }
        }

        //工具类函数:工具计算值
        private long ToolCalculate(long inputValue)
        {
            // Values at or above the maximum pass through unchanged. Anything lower is floored to
            // a multiple of two small blinds and clamped. With small blind 50, 730 becomes 700;
            // 150 with a minimum of 400 becomes 400.
            if (inputValue >= mMaxRaiseValue)
            {
                return inputValue;
            }
            long ret = inputValue / (mSmallBlind * 2);
            ret = ret * mSmallBlind * 2;

            if (ret < mLessRaiseValue)
            {
                ret = mLessRaiseValue;
            }
            if (ret > mMaxRaiseValue)
            {
                ret = mMaxRaiseValue;
            }
            return ret;
        }

        //刷新AllInEffect的大小
        private void RefreshAllInEffect(long inputValue)
        {
            long maxValue = mMaxRaiseValue;
            // The effect shows once the value reaches the maximum; the all-in text shows only when
            // that maximum is the player's own stack.
            if (maxValue <= inputValue)
            {
                if (mNoticeBet.iAllInMost >= mNoticeBet.iMyJetton)
                {
                    if (mAllInText != null)
                    {
                        mAllInText.SetActive(true);
                    }
                }
                else
                {
                    if (mAllInText != null)
                    {
                        mAllInText.SetActive(false);
                    }
                }
                if (mAllInEffect != null)
                {
                    mAllInEffect.SetActive(true);
                }

                // One above this panel's Canvas order so the effect's renderers draw over the UI;
                // it needs a Canvas on this same object.
                int zindex = gameObject.GetComponent<Canvas>().sortingOrder + 1;

                if (mAllInEffect != null)
                {
                    SetRendererSortingOrder(mAllInEffect, zindex);
                }
                if (mAllInText != null)
                {
                    SetRendererSortingOrder(mAllInText, zindex);
                }
            }
            else
            {
                if (mAllInEffect != null)
                {
                    mAllInEffect.SetActive(false);
                }
                if (mAllInText != null)
                {

                    mAllInText.SetActive(false);
                }
            }
        }

        /// <summary>
        /// Applies the sorting order to every Renderer under inst; GetComponentsInChildren also
        /// returns the root's own Renderer, so the root is set twice with the same value.
        /// </summary>
        void SetRendererSortingOrder(GameObject inst, int sortingOrder)
        {

            var renderer = inst.GetComponent<Renderer>();
            if (renderer != null)
            {
                renderer.sortingOrder = sortingOrder;
            }
            var renderers = inst.GetComponentsInChildren<Renderer>();
            if (renderers != null)
            {
                for (int i = 0; i < renderers.Length; i++)
                {
                    renderers[i].sortingOrder = sortingOrder;
                }
            }
        }


        //工具类函数:点击按钮,set 百分比加注按钮状态
        private void ResetPercentBtnGray()
        {
            // Only the Button components are re-enabled here; colors are left for
            // SetPercentBtnActive.
            mFivePotButton.enabled = true;
            mThreePotButton.enabled = true;
            mOnePotButton.enabled = true;
        }
        /// <summary>
        /// Toggling Button.enabled blocks clicks without hiding the button; the first child is
        /// treated as its label and tinted with Text or Image colors.
        /// </summary>
        private void SetPercentBtnActive(bool isActive, Button thisBtn)
        {
            thisBtn.enabled = isActive;
            Transform thisText = thisBtn.transform.GetChild(0);
            if (isActive)
            {
                thisBtn.GetComponent<Image>().color = mColorImageYellow;
                if (thisText != null)
                {
                    if (thisText.GetComponent<Text>() != null)
                    {
                        thisText.GetComponent<Text>().color = mColorTextYellow;
                    }
                    if (thisText.GetComponent<Image>() != null)
                    {
                        thisText.GetComponent<Image>().color = mColorImageYellow;
                    }
                }
            }
            else
            {
                thisBtn.GetComponent<Image>().color = mColorImageGray;
                if (thisText != null)
                {
                    if (thisText.GetComponent<Text>() != null)
                    {
                        thisText.GetComponent<Text>().color = mColorTextGray;
                    }
                    if (thisText.GetComponent<Image>() != null)
                    {
                        thisText.GetComponent<Image>().color = mColorImageGray;
                    }
                }
            }

        }


        //工具类函数:循环播放img
        void showSliderImage(float mNumPercent)
        {
            //随滑动条移动更新图片数量
            int value = (int)Mathf.Ceil(mNumPercent * 33);
            // The count is ceil(fraction × 33) with a floor of 1, so even the minimum shows one
            // segment; 0.5 gives ceil(16.5) = 17 images.
            if (value < 1)
            {
                value = 1;
            }
            for (int count = 0; count < mSliderShowImage.Length; count++)
            {
                if (count < value)
                {
                    mSliderShowImage[count].gameObject.SetActive(true);
                }
                else
                {
                    mSliderShowImage[count].gameObject.SetActive(false);
                }
            }
        }

        //处理btn事件
        private void HandleFoldEvent()
        {
            MonoSingleton<SoundManager>.GetInstance().PlayEffect(MonoSingleton<LocManager>.GetInstance().GetSoundName(DominoSoundId.DOMINO_CLICK));
            // Fold sends action code 1 with amount 0.
            MonoSingleton<LobbyManager>.GetInstance().dominoActionRequest(1, 0);
            Hide();
        }
        // 处理全押事件
        private void HandleAllInEvent()
        {
            MonoSingleton<SoundManager>.GetInstance().PlayEffect(MonoSingleton<LocManager>.GetInstance().GetSoundName(DominoSoundId.DOMINO_CLICK));
            // Sets the amount to mMaxRaiseValue, which also turns on the all-in effect through
            // RefreshAllInEffect.
            UpdateConfirmValue(mMaxRaiseValue);
        }

        // 处理check事事件
        private void HandleCheckEvent()
        {
            MonoSingleton<SoundManager>.GetInstance().PlayEffect(MonoSingleton<LocManager>.GetInstance().GetSoundName(DominoSoundId.DOMINO_CLICK));
            // Check sends action code 2 with amount 0.
            MonoSingleton<LobbyManager>.GetInstance().dominoActionRequest(2, 0);
            Hide();
        }
        // 处理跟注事件
        private void HandleCallEvent()
        {
            MonoSingleton<SoundManager>.GetInstance().PlayEffect(MonoSingleton<LocManager>.GetInstance().GetSoundName(DominoSoundId.DOMINO_CLICK));
            // Call sends action code 4 with the callValue stored by Init.
            MonoSingleton<LobbyManager>.GetInstance().dominoActionRequest(4, mCallValue);
            Hide();
        }

        // 处理5石底池
        private void ONClickFiveButtonHandler()
        {
            MonoSingleton<SoundManager>.GetInstance().PlayEffect(MonoSingleton<LocManager>.GetInstance().GetSoundName(DominoSoundId.DOMINO_CLICK));
            // The comparison uses the unclamped pot multiple, so the drag sound can play even when
            // clamping leaves the value unchanged.
            if (mConfirmValue != mNoticeBet.iPot * 5L)
            {
                MonoSingleton<SoundManager>.GetInstance().PlayEffect(MonoSingleton<LocManager>.GetInstance().GetSoundName(DominoSoundId.DOMINO_DRAGE_CHIPS));
            }
            // Five times the pot, widened to long before multiplying, then clamped to the raise
            // range.
            UpdateConfirmValue(mNoticeBet.iPot * 5L);

        }

        // 处理3石底池
        private void ONClickThreeButtonHandler()
        {
            MonoSingleton<SoundManager>.GetInstance().PlayEffect(MonoSingleton<LocManager>.GetInstance().GetSoundName(DominoSoundId.DOMINO_CLICK));
            if (mConfirmValue != mNoticeBet.iPot * 3L)
            {
                MonoSingleton<SoundManager>.GetInstance().PlayEffect(MonoSingleton<LocManager>.GetInstance().GetSoundName(DominoSoundId.DOMINO_DRAGE_CHIPS));
            }
            UpdateConfirmValue(mNoticeBet.iPot * 3L);
        }

        // 处理1石底池
        private void ONClickOneButtonHandler()
        {
            MonoSingleton<SoundManager>.GetInstance().PlayEffect(MonoSingleton<LocManager>.GetInstance().GetSoundName(DominoSoundId.DOMINO_CLICK));
            if (mConfirmValue != mNoticeBet.iPot)
            {
                MonoSingleton<SoundManager>.GetInstance().PlayEffect(MonoSingleton<LocManager>.GetInstance().GetSoundName(DominoSoundId.DOMINO_DRAGE_CHIPS));
            }
            UpdateConfirmValue(mNoticeBet.iPot);
        }

        // 更新筹码值
        private void UpdateConfirmValue(long inputValue)
        {
            // The lower clamp is applied first and the upper last, so when the minimum exceeds the
            // maximum the result is the maximum.
            if (inputValue < mLessRaiseValue)
            {
                inputValue = mLessRaiseValue;
            }

            if (inputValue > mMaxRaiseValue)
            {
                inputValue = mMaxRaiseValue;
            }

            // The fraction of the maximum drives the segment count: 250 of 1000 gives 0.25, which
            // lights ceil(8.25) = 9 images.
            float NumPercent = (float)(inputValue / (double)mMaxRaiseValue);
            showSliderImage(NumPercent);
            if (mTotalText != null)
            {
                mTotalText.text = MoneyFormat.Format(inputValue);
            }
            // Runs after the text is assigned so that preferredWidth measures the new amount.
            OnRefreshTotalText();
            mConfirmValue = inputValue;
            RefreshAllInEffect(inputValue);
        }

        private void OnRefreshTotalText()
        {
            // Resizes the label to its text width plus 1 and keeps its height.
            mTotalText.GetComponent<RectTransform>().sizeDelta = new Vector2(mTotalText.preferredWidth + 1, mTotalText.GetComponent<RectTransform>().sizeDelta.y);
        }


        /// <summary>
        /// Drag and pointer-down use the same mapping, so a tap jumps to a value and a drag tracks
        /// continuously.
        /// </summary>
        public void OnDrag(PointerEventData a)
        {
            Vector3 mPosition = new Vector3(a.position.x, a.position.y, 0);
            RefreshSlideButtonAndText(mPosition);
        }

        private void RefreshSlideButtonAndText(Vector3 a)
        {
            Vector2 out1;
            // Uses the Canvas's world camera; if the conversion fails, the error is logged and the
            // current amount is left unchanged.
            if (!RectTransformUtility.ScreenPointToLocalPointInRectangle(
          mDianDianFather.GetComponent<RectTransform>(),
          new Vector2(a.x, a.y),
          GetComponent<Canvas>().worldCamera,
          out out1))
            {
                Debug.LogError("Can not Get Screen point to Ugui point!!!vecword=" + out1);
                return;
            }
            //触摸点y - 最底部y
            float aim = out1.y - (-125f);
            //最左端标签top 与最底部标签buttom之间的y绝对值距离
            float sumValue = 329;
            //最终矫正的百分比
            float aimPercent = aim / sumValue;
            // Example: local y -125 gives 0, y 39.5 gives 164.5/329 = 0.5, and y 204 or above is
            // capped at 1.
            if (aimPercent < 0)
                aimPercent = 0;
            if (aimPercent > 1)
                aimPercent = 1;

            HandleDragSlideButton(aimPercent);
        }

        //让拖动条滑动factor比例的长度
        private void HandleDragSlideButton(float inputNumPercent)
        {
            // Turns the fraction into a raw amount, then snaps it with ToolCalculate. If snapping
            // changed it, the segment count is recomputed from the snapped amount so the images
            // match. Max 1000, small blind 50 and fraction 0.53 give 530, then 500, then
            // ceil(16.5) = 17 segments.
            int aim = (int)(inputNumPercent * 33);
            long raiseMax = mMaxRaiseValue;
            long confirmValue = (long)((double)inputNumPercent * raiseMax);
            long temp = confirmValue;
            confirmValue = ToolCalculate(confirmValue);
            if (temp != confirmValue)
            {
                aim = (int)Mathf.Ceil(confirmValue / (float)raiseMax * 33);
                inputNumPercent = aim / 33f;
            }

            // Forces the minimum when the amount is still below it and the slider is not full, and
            // realigns the segments to that amount.
            if ((confirmValue < mLessRaiseValue) && (aim < 33))
            {
                confirmValue = mLessRaiseValue;
                aim = (int)Mathf.Ceil(confirmValue / (float)raiseMax * 33);
                inputNumPercent = aim / 33f;
            }
            showSliderImage(inputNumPercent);

            // Final cap so the shown and stored amount never exceeds the maximum.
            if (confirmValue > raiseMax)
            {
                confirmValue = raiseMax;
            }


            if (mTotalText != null)
            {
                mTotalText.text = MoneyFormat.Format(confirmValue);
            }
            OnRefreshTotalText();
            // The drag sound plays only when the amount actually changes, so dragging within one
            // step stays silent.
            if (mConfirmValue != confirmValue)
            {
                MonoSingleton<SoundManager>.GetInstance().PlayEffect(MonoSingleton<LocManager>.GetInstance().GetSoundName(DominoSoundId.DOMINO_DRAGE_CHIPS));
            }
            mConfirmValue = confirmValue;

            RefreshAllInEffect(confirmValue);
        }


        public void OnPointDown(PointerEventData a)
        {
            Vector3 mPosition = new Vector3(a.position.x, a.position.y, 0);
            RefreshSlideButtonAndText(mPosition);
        }

        /// <summary>
        /// Drops the references to the serialized UI objects.
        /// </summary>
        void OnDestroy()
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
    }
}
