/*
 * Drives a three-tier jackpot purchase panel. The owner supplies tier amounts through
 * SetJackpotValues or InitJackpotValues, which also write the labels and hide buttons whose amount
 * is zero or below. A click checks the player's coin balance and then either shows a notice or
 * sends a buy request for that tier's amount. The server reply comes in through the listener
 * registered in OnEnable and becomes a localized notice. It also moves the check mark to the
 * confirmed tier on this panel and on the linked panel. Amounts must be set before clicks or
 * replies arrive, because both are compared against them.
 */
namespace PointGame
{
    using UnityEngine;
    using UnityEngine.UI;
    using DG.Tweening;

    public class UIGamePointBuyJackpot : MonoBehaviour
    {
        /// <summary>
        /// Optional second panel kept in step with this one: after a successful reply, its
        /// UpdateCheck receives the same amount. When it is left null, only this panel changes.
        /// </summary>
        [SerializeField]
        private UIGamePointBuyJackpot mSyncAnotherBuyScript;

        [SerializeField]
        private Button m500Button;

        [SerializeField]
        private Button m1000Button;

        [SerializeField]
        private Button m2000Button;

        [SerializeField]
        private Image m500CheckImg;

        [SerializeField]
        private Image m1000CheckImg;

        [SerializeField]
        private Image m2000CheckImg;

        [SerializeField]
        private Text m500Text;

        [SerializeField]
        private Text m1000Text;

        [SerializeField]
        private Text m2000Text;

        /// <summary>
        /// Amounts for the first, second and third tiers, in button order, and zero until
        /// SetJackpotValues or InitJackpotValues runs. Clicks send these values, and check marks
        /// are matched against them.
        /// </summary>
        private int mBuyJackpotMoney1;

        private int mBuyJackpotMoney2;

        private int mBuyJackpotMoney3;

        /// <summary>
        /// Label colour that Init and ResetState apply to all three tier texts.
        /// </summary>
        private Color mUnChooseColor = new Color(1, 1, 1, 1);
        private Color mChooseColor = new Color(255f / 255f, 214f / 255f, 25f / 255f, 1);

        /// <summary>
        /// Every notice from this panel goes through here as a tip-type box.
        /// </summary>
        private void ShowTips(string message)
        {
            GameManager.ShowNotice(message, GameManager.BOXTIPTYPE.enType_Tip, string.Empty);
        }
        /// <summary>
        /// Plays the click sound, then asks to buy the first tier. The balance check is skipped
        /// while this tier's check mark is showing. With 300 coins and an amount of 500, an
        /// unchecked tier shows the TIPS_0 notice, but a checked one still sends 500. Nothing
        /// happens when no account info is available.
        /// </summary>
        private void On500Click()
        {
            MonoSingleton<SoundManager>.GetInstance().PlayEffect(MonoSingleton<LocManager>.GetInstance().GetSoundName(DominoSoundId.DOMINO_CLICK));
            var accountInfo = MonoSingleton<LoginManager>.GetInstance().GetAccountBaseInfo();
            if (accountInfo != null)
            {
                long coin = accountInfo.coin;
                if (coin < mBuyJackpotMoney1 && !m500CheckImg.gameObject.activeSelf)
                {
                    ShowTips(MonoSingleton<LocManager>.GetInstance().GetText(LanguageId.KEY_GAME5_BUY_JACKPOT_TIPS_0));
                }
                else
                {
                    SendBuyJackpot(mBuyJackpotMoney1);
                }
            }
        }
        /// <summary>
        /// Same flow as On500Click for the third tier, using mBuyJackpotMoney3 and m2000CheckImg.
        /// </summary>
        private void On2000Click()
        {
            MonoSingleton<SoundManager>.GetInstance().PlayEffect(MonoSingleton<LocManager>.GetInstance().GetSoundName(DominoSoundId.DOMINO_CLICK));
            var accountInfo = MonoSingleton<LoginManager>.GetInstance().GetAccountBaseInfo();
            if (accountInfo != null)
            {
                long coin = accountInfo.coin;
                if (coin < mBuyJackpotMoney3 && !m2000CheckImg.gameObject.activeSelf)
                {
                    ShowTips(MonoSingleton<LocManager>.GetInstance().GetText(LanguageId.KEY_GAME5_BUY_JACKPOT_TIPS_0));
                }
                else
                {
                    SendBuyJackpot(mBuyJackpotMoney3);
                }
            }
        }
        /// <summary>
        /// Shows a check mark only on the tier whose amount equals jackpotVal, and a value of zero
        /// or below clears all three. A value matching no tier leaves the marks as they are, and if
        /// two tiers share an amount the earlier one wins. With tiers 500/1000/2000, a value of
        /// 1000 shows only the middle mark and 750 changes nothing. Same result as UpdateCheck.
        /// </summary>
        public void RefreshCheck(int jackpotVal)
        {
            if (jackpotVal <= 0)
            {
                m500CheckImg.gameObject.SetActive(false);
                m1000CheckImg.gameObject.SetActive(false);
                m2000CheckImg.gameObject.SetActive(false);
            }
            else if (jackpotVal == mBuyJackpotMoney1)
            {
                m500CheckImg.gameObject.SetActive(true);
                m1000CheckImg.gameObject.SetActive(false);
                m2000CheckImg.gameObject.SetActive(false);
            }
            else if (jackpotVal == mBuyJackpotMoney2)
            {
                m500CheckImg.gameObject.SetActive(false);
                m1000CheckImg.gameObject.SetActive(true);
                m2000CheckImg.gameObject.SetActive(false);
            }
            else if (jackpotVal == mBuyJackpotMoney3)
            {
                m500CheckImg.gameObject.SetActive(false);
                m1000CheckImg.gameObject.SetActive(false);
                m2000CheckImg.gameObject.SetActive(true);
            }
        }
        private void OnDestroy()
        {
            m500Button = null;
            m1000Button = null;
            m2000Button = null;
            m500Text = null;
            m1000Text = null;
            m2000Text = null;
        }



        private void Start()
        {
        }
        /// <summary>
        /// Stores the three amounts and writes each one to its label with MoneyFormat.Format and a
        /// second argument of 1. A tier whose amount is zero or below has its button deactivated; a
        /// positive amount leaves the button's active state untouched.
        /// </summary>
        public void SetJackpotValues(int money1, int money2, int money3)
        {
            mBuyJackpotMoney1 = money1;
            mBuyJackpotMoney2 = money2;
            mBuyJackpotMoney3 = money3;
            m500Text.text = MoneyFormat.Format(money1, 1);
            m1000Text.text = MoneyFormat.Format(money2, 1);
            m2000Text.text = MoneyFormat.Format(money3, 1);
            if (money1 <= 0)
            {
                m500Button.gameObject.SetActive(false);
            }
            if (money2 <= 0)
            {
                m1000Button.gameObject.SetActive(false);
            }
            if (money3 <= 0)
            {
                m2000Button.gameObject.SetActive(false);
            }
        }
        /// <summary>
        /// Turns every check mark off and sets every label to mUnChooseColor. Amounts and button
        /// visibility are not touched.
        /// </summary>
        public void Init()
        {
            m500CheckImg.gameObject.SetActive(false);
            m1000CheckImg.gameObject.SetActive(false);
            m2000CheckImg.gameObject.SetActive(false);
            m500Text.color = mUnChooseColor;
            m1000Text.color = mUnChooseColor;
            m2000Text.color = mUnChooseColor;
        }
        /// <summary>
        /// Registers the reply handler under "5" with sub-id 6 and hooks the three buttons.
        /// OnDisable removes all four of these, so a disabled panel reacts to neither clicks nor
        /// replies.
        /// </summary>
        private void OnEnable()
        {
            LMNetManager.AddEventListener("5", 6, new LMNetManager.dMessageHandler(OnBuyJackpotResponse));
            m500Button.onClick.AddListener(On500Click);
            m1000Button.onClick.AddListener(On1000Click);
            m2000Button.onClick.AddListener(On2000Click);
        }
        /// <summary>
        /// Parses the reply envelope, then reads its privatedata as JSON. On success, a jackpotVal
        /// of 0 picks the TIPS_4 text and any other value picks TIPS_1 formatted with the amount;
        /// both panels' marks then follow that value, so 0 clears them. On failure, TIPS_2 is
        /// formatted with the returned amount and the marks stay as they were. A null message is
        /// ignored without any notice.
        /// </summary>
        private void OnBuyJackpotResponse(MNetMsg message)
        {
            if (message != null)
            {
                string tips = string.Empty;
                ClientProto.SC_CMD_GAME_MESSAGE gameMessage = message.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();
                DominoProto.SC_SUBS_BUY_JACKPOT response = JsonUtility.FromJson<DominoProto.SC_SUBS_BUY_JACKPOT>(gameMessage.body.privatedata);
                if (response.result)
                {
                    if (response.jackpotVal == 0)
                    {
                        tips = MonoSingleton<LocManager>.GetInstance().GetText(LanguageId.KEY_GAME5_BUY_JACKPOT_TIPS_4);
                    }
                    else
                    {
                        tips = string.Format(MonoSingleton<LocManager>.GetInstance().GetText(LanguageId.KEY_GAME5_BUY_JACKPOT_TIPS_1), response.jackpotVal);
                    }
                    UpdateCheck(response.jackpotVal);
                    if (mSyncAnotherBuyScript != null)
                    {
                        mSyncAnotherBuyScript.UpdateCheck(response.jackpotVal);
                    }
                }
                else
                {
                    tips = string.Format(MonoSingleton<LocManager>.GetInstance().GetText(LanguageId.KEY_GAME5_BUY_JACKPOT_TIPS_2), response.jackpotVal);
                }
                ShowTips(tips);
            }
        }
        /// <summary>
        /// Serializes the chosen amount and sends it as a game message for the current room's game
        /// id, using sub-id 6 as the reply listener does. No local state changes here; check marks
        /// move only when the reply comes back.
        /// </summary>
        private void SendBuyJackpot(int jackpotVal)
        {
            var json = JsonUtility.ToJson(new DominoProto.CS_SUBS_BUY_JACKPOT()
            {
                jackpotVal = jackpotVal,
            });
            UIManager.SendGameMessage(enMSGID.CMD_GAME_MESSAGE, MonoSingleton<LobbyManager>.GetInstance().GetEnterRoomBody().gameid, 6, json);
        }
        /// <summary>
        /// Called on this panel and on the linked one after a successful reply. Zero or below
        /// clears all marks, a matching tier gets the only visible mark, and an unmatched value
        /// (750 against 500/1000/2000) leaves the marks unchanged.
        /// </summary>
        public void UpdateCheck(int jackpotVal)
        {
            if (jackpotVal <= 0)
            {
                m500CheckImg.gameObject.SetActive(false);
                m1000CheckImg.gameObject.SetActive(false);
                m2000CheckImg.gameObject.SetActive(false);
            }
            else if (jackpotVal == mBuyJackpotMoney1)
            {
                m500CheckImg.gameObject.SetActive(true);
                m1000CheckImg.gameObject.SetActive(false);
                m2000CheckImg.gameObject.SetActive(false);
            }
            else if (jackpotVal == mBuyJackpotMoney2)
            {
                m500CheckImg.gameObject.SetActive(false);
                m1000CheckImg.gameObject.SetActive(true);
                m2000CheckImg.gameObject.SetActive(false);
            }
            else if (jackpotVal == mBuyJackpotMoney3)
            {
                m500CheckImg.gameObject.SetActive(false);
                m1000CheckImg.gameObject.SetActive(false);
                m2000CheckImg.gameObject.SetActive(true);
            }
        }
        /// <summary>
        /// The removal passes a new delegate for the same method and instance, which compares equal
        /// to the one added in OnEnable.
        /// </summary>
        private void OnDisable()
        {
            LMNetManager.RemoveEventListener("5", 6, new LMNetManager.dMessageHandler(OnBuyJackpotResponse));
            m500Button.onClick.RemoveListener(On500Click);
            m1000Button.onClick.RemoveListener(On1000Click);
            m2000Button.onClick.RemoveListener(On2000Click);
        }
        /// <summary>
        /// Same steps as SetJackpotValues: store the amounts, format the labels, and hide buttons
        /// whose amount is zero or below.
        /// </summary>
        public void InitJackpotValues(int money1, int money2, int money3)
        {
            mBuyJackpotMoney1 = money1;
            mBuyJackpotMoney2 = money2;
            mBuyJackpotMoney3 = money3;
            m500Text.text = MoneyFormat.Format(money1, 1);
            m1000Text.text = MoneyFormat.Format(money2, 1);
            m2000Text.text = MoneyFormat.Format(money3, 1);
            if (money1 <= 0)
            {
                m500Button.gameObject.SetActive(false);
            }
            if (money2 <= 0)
            {
                m1000Button.gameObject.SetActive(false);
            }
            if (money3 <= 0)
            {
                m2000Button.gameObject.SetActive(false);
            }
        }
        /// <summary>
        /// Same effect as Init: every check mark off and every label back to the unchosen colour.
        /// </summary>
        public void ResetState()
        {
            m500CheckImg.gameObject.SetActive(false);
            m1000CheckImg.gameObject.SetActive(false);
            m2000CheckImg.gameObject.SetActive(false);
            m500Text.color = mUnChooseColor;
            m1000Text.color = mUnChooseColor;
            m2000Text.color = mUnChooseColor;
        }
        /// <summary>
        /// Same flow as On500Click for the second tier, using mBuyJackpotMoney2 and m1000CheckImg.
        /// </summary>
        private void On1000Click()
        {
            MonoSingleton<SoundManager>.GetInstance().PlayEffect(MonoSingleton<LocManager>.GetInstance().GetSoundName(DominoSoundId.DOMINO_CLICK));
            var accountInfo = MonoSingleton<LoginManager>.GetInstance().GetAccountBaseInfo();
            if (accountInfo != null)
            {
                long coin = accountInfo.coin;
                if (coin < mBuyJackpotMoney2 && !m1000CheckImg.gameObject.activeSelf)
                {
                    ShowTips(MonoSingleton<LocManager>.GetInstance().GetText(LanguageId.KEY_GAME5_BUY_JACKPOT_TIPS_0));
                }
                else
                {
                    SendBuyJackpot(mBuyJackpotMoney2);
                }
            }
        }
    }
}
