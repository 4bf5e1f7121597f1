/*
 * Runs a popup where the player steps a chip amount up or down by one or ten units against a cash
 * balance, then submits it to UIGame6Root. OpenBuyChipPage must run first: it sets the unit size,
 * the ratio, the mode and the starting balance. The buttons wired in Start then call
 * HandleAddChipsEvent, which moves value between the shown balance and the chosen count and
 * refreshes both texts. Confirm sends the count divided by the unit and closes the page. OnDestroy
 * unhooks every button and drops the references.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;


namespace Game6
{
    public class UIGame6ButChipsPage : UIGame6DialogBase
    {
        [SerializeField]
        Button mCloseButton;
        [SerializeField]
        Button mMaskButton;
        [SerializeField]
        Button mConfirmButton;

        [SerializeField]
        Button mAddOneButton;
        [SerializeField]
        Button mAddTenButton;

        [SerializeField]
        Button mReduceOneButton;
        [SerializeField]
        Button mReduceTenButton;

        [SerializeField]
        Text mCashText;
        [SerializeField]
        Text mBuyCountText;
        [SerializeField]
        Text mRatioText;

        
        [SerializeField]
        Text mTitleText;



        /// <summary>
        /// Label put in front of the formatted balance. It stays empty until OpenBuyChipPage picks
        /// the coin or cash label for the mode.
        /// </summary>
        string countText = string.Empty;

        //变化的筹码数量
        int mCurChips;

        //兑换筹码倍数
        int mCurMultipe;

        //筹码比例
        int bili;

        //1元的筹码数量
        int oneCashCoin;

        int beishu;

        /// <summary>
        /// mAllChips is the balance still available and falls as the chosen count rises. AllValue
        /// keeps the opening balance so a reset can restore it.
        /// </summary>
        long mAllChips;
        long AllValue;

        /// <summary>
        /// OpenBuyChipPage maps cur_type 1 to CoinIn, 2 to CoinOut and anything else to Default.
        /// Default takes the same branches as CoinOut in HandleAddChipsEvent and the CallOut branch
        /// on confirm.
        /// </summary>
        enum ENCurType
        {
            Default,
            CoinIn,
            CoinOut
        }

        ENCurType enCurType = ENCurType.Default;

        void HandleCloseEvent ()
        {
            UIManager.ClosePage(UIGame6Config.S_GAME6_CHIPSPAGE);
            MonoSingleton<SoundManager>.GetInstance().PlayEffect(MonoSingleton<LocManager>.GetInstance().GetSoundName(SoundType.SevenPoker_CLOSE));
        }

        void SetCashText(long cash)
        {
            mCashText.text = countText + MoneyFormat.Format(cash);
        }

        /// <summary>
        /// A zero count does nothing, and the page stays open.
        /// </summary>
        void HandleConfirmEvent ()
        {
            if (mCurChips != 0)
            {
                if (enCurType == ENCurType.CoinOut)
                {
                    // Integer division turns the count back into whole units, e.g. a count of 500
                    // with oneCashCoin 100 sends 5.
                    UIGame6Root.GetInstance().CallIn(mCurChips / oneCashCoin); 
                }
                else
                {
                    UIGame6Root.GetInstance().CallOut(mCurChips / oneCashCoin);
                }
                
                HandleCloseEvent();
            }
        }

        /// <summary>
        /// Works out a signed step of oneCashCoin or ten times it, then moves the count and the
        /// balance together so they stay in step. A decrease gives a negative step, which returns
        /// value to the balance.
        /// </summary>
        void HandleAddChipsEvent(int mutNumber, bool isAdd)
        {
            int m_chips = 0;

            // Any value other than 1 or 10 gives a zero step, which only refreshes the texts.
            switch (mutNumber)
            {
                case 1:
                    m_chips = isAdd ? (oneCashCoin) : (-1 * oneCashCoin);
                    break;
                case 10:
                    m_chips = isAdd ? 10 * oneCashCoin : -10 * oneCashCoin;
                    break;
                default:
                    m_chips = 0 * oneCashCoin;
                    break;
            }

            
            // A step that would take the count below zero goes to the reset branch instead.
            if (mCurChips + m_chips > -1)
            {
                if (enCurType == ENCurType.CoinIn)
                {
                    // Callers only pass 1 or 10, so m_chips is never zero here. Both branches
                    // update the count in steps of oneCashCoin; the fallback takes as many whole
                    // steps as the balance allows.
                    if (mAllChips - m_chips * mCurMultipe > -1)
                    {
                        mCurChips += m_chips;
                        mAllChips -= m_chips * mCurMultipe;
                    }
                    else
                    {
                        // Worked case: ratio 10, oneCashCoin 100, balance 5000. Adding ten needs
                        // 10000, so num = 5000 / 1000 = 5. The count rises by 500 and the balance
                        // drops to 0.
                        int num = Mathf.FloorToInt(mAllChips / (oneCashCoin * mCurMultipe));
                        if (num > 0)
                        {  
                            var m = num * oneCashCoin * mCurMultipe;
                            mCurChips += num * oneCashCoin;
                            mAllChips -= m;
                        }
                    }
                }
                else
                {
                    // In this branch the count moves by the same scaled amount as the balance, so
                    // the count is kept in balance units. For example, with ratio 10 and unit 100,
                    // adding one raises the count by 1000 and lowers the balance by 1000.
                    if (mAllChips - m_chips * mCurMultipe > -1)
                    {
                        mCurChips += m_chips * mCurMultipe;
                        mAllChips -= m_chips * mCurMultipe;
                    }
                    else
                    {
                        int num = Mathf.FloorToInt(mAllChips / (oneCashCoin * mCurMultipe));
                        if (num > 0)
                        {  
                            var m = num * oneCashCoin * mCurMultipe;
                            mCurChips += m;
                            mAllChips -= m;
                        }
                    }
                }
            }
            else
            {
                // This resets the whole selection to the opening state rather than stopping at
                // zero.
                mAllChips = AllValue;
                mCurChips = 0;
            }


            // Both texts are rewritten after every click, including when nothing changed.
            mBuyCountText.text = string.Empty + mCurChips;
            SetCashText(mAllChips);
        }

        /// <summary>
        /// The base cleanup runs first. Then the listeners are removed while the button references
        /// are still set, and after that the text fields are cleared.
        /// </summary>
        void OnDestroy ()
        {
            base.OnDestroy();
            RemoveButtonListener();

            DestoryText();
        }

        void DestoryText ()
        {
            mCashText = null;

            mBuyCountText = null;

            mRatioText = null;


            mTitleText = null;
        }

        void AddButtonListener ()
        {
            mCloseButton.onClick.AddListener(HandleCloseEvent);
            mMaskButton.onClick.AddListener(HandleCloseEvent);
            mConfirmButton.onClick.AddListener(HandleConfirmEvent);

            mAddOneButton.onClick.AddListener(OnAddOneClick);
            mAddTenButton.onClick.AddListener(OnAddTenClick);

            mReduceOneButton.onClick.AddListener(OnReduceOneClick);
            mReduceTenButton.onClick.AddListener(OnReduceTenClick);
        }

        /// <summary>
        /// Each listener is removed before its field is nulled, because removing it needs the
        /// reference.
        /// </summary>
        void RemoveButtonListener()
        {
            mCloseButton.onClick.RemoveListener(HandleCloseEvent);
            mCloseButton = null;
            mMaskButton.onClick.RemoveListener(HandleCloseEvent);
            mMaskButton = null;

            mAddOneButton.onClick.RemoveListener(OnAddOneClick);
            mAddOneButton = null;
            mAddTenButton.onClick.RemoveListener(OnAddTenClick);
            mAddTenButton = null;

            mReduceOneButton.onClick.RemoveListener(OnReduceOneClick);
            mReduceOneButton = null;
            mReduceTenButton.onClick.RemoveListener(OnReduceTenClick);
            mReduceTenButton = null;

            mConfirmButton.onClick.RemoveListener(HandleConfirmEvent);
            mConfirmButton = null;
        }

        void OnAddTenClick()
        {
            HandleAddChipsEvent(10, true);
        }
        void OnAddOneClick()
        {
            HandleAddChipsEvent(1, true);
        }

        /// <summary>
        /// Listeners are added once here. The handlers read state that only OpenBuyChipPage sets.
        /// </summary>
        void Start ()
        {
            base.Start();
            AddButtonListener();
        }

        /// <summary>
        /// Call this before the player presses any button. It clears the count and reloads the
        /// balance, so each opening starts from zero.
        /// </summary>
        public void OpenBuyChipPage(int ratio, int oneCashCoinValue, long cashValue, int cur_type)
        {
            bili = ratio;
            oneCashCoin = oneCashCoinValue;

            if (cur_type == 1)
            {
                enCurType = ENCurType.CoinIn;
            }
            else if (cur_type == 2)
            {
                enCurType = ENCurType.CoinOut;
            }
            else
            {
                enCurType = ENCurType.Default;
            }

            if (enCurType == ENCurType.CoinOut)
            {
                mTitleText.text = MonoSingleton<LocManager>.GetInstance().GetText((LanguageId.KEY_GAME6_BUYCHIPS_TITLE_COINOUT));
                countText = MonoSingleton<LocManager>.GetInstance().GetText(LanguageId.KEY_GAME6_BUYCHIPS_COIN);
            }
            else
            {
                mTitleText.text = MonoSingleton<LocManager>.GetInstance().GetText(LanguageId.KEY_GAME6_BUYCHIPS_TITLE_COININ);
                countText = MonoSingleton<LocManager>.GetInstance().GetText(LanguageId.KEY_GAME6_BUYCHIPS_CASH); 
            }

            // 玩家现金数量

            SetCashText(cashValue);

            // 购买数量
            mBuyCountText.text = string.Empty + 0;

            // 比例
            mRatioText.text = MonoSingleton<LocManager>.GetInstance().GetText(LanguageId.KEY_GAME6_BUYCHIPS_COIN)
                                + " = " + ratio + ": 1";

            // 变化的调兑换筹码数量
            mCurChips = 0;

            // 现金数量
            mAllChips = cashValue;
            // Saved copy of the balance that the reset branch of HandleAddChipsEvent restores.
            AllValue = cashValue;

            //倍数
            mCurMultipe = ratio;
        }
        
        void OnReduceOneClick()
        {
            HandleAddChipsEvent(1, false);
        }

        void OnReduceTenClick()
        {
            HandleAddChipsEvent(10, false);
        }
    }
}
