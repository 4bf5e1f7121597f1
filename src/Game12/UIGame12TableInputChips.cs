/*
 * Numeric keypad panel that builds a bet amount one digit at a time and hands it to subscribed
 * listeners. Init must run first to wire the digit, OK, delete and close buttons. Each digit or
 * delete changes mNowNum and redraws mNumText through RefreshNumText. OK hides the panel and
 * passes the amount to onInputOk, close hides it and passes 0 to onInputClose, and ResetInput
 * clears the amount between uses.
 */
using UnityEngine;
using UnityEngine.Assertions;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Game12 {
    /// <summary>
    /// 12点押注输入筹码
    /// </summary>
    public class UIGame12TableInputChips : MonoBehaviour {

        public UIGame12TableInputChips.InputHandler onInputOk;

        public UIGame12TableInputChips.InputHandler onInputClose;

        [SerializeField]
        private Button mCloseBtn;

        [SerializeField]
        private Button mOkBtn;

        [SerializeField]
        private Button mDeleteBtn;

        [SerializeField]
        private Button[] mNumberButton;

        [SerializeField]
        private Text mNumText;

        private long mNowNum;

        private void RefreshNumText()
        {
            // Zero shows as an empty field rather than a formatted 0, so the field looks blank
            // before the first digit and after every digit is deleted.
            if (this.mNowNum == 0) {
                this.mNumText.text = string.Empty;
            } else {
                this.mNumText.text = MoneyFormat.Format(this.mNowNum);
            }
        }

        private void OnOkClick() {
            MonoSingleton<SoundManager>.GetInstance().PlayEffect(MonoSingleton<LocManager>.GetInstance().GetSoundName(SoundType.OGLOK_CLICK));
            // Zero is rejected here, so onInputOk only receives a positive amount; the panel stays
            // open and the tip shows for two seconds.
            if (this.mNowNum > 0) {
                base.gameObject.SetActive(false);
                if (this.onInputOk != null) {
                    this.onInputOk(this.mNowNum);
                }
            } else {
               UIGame12Root.GetInstance().ShowTip(MonoSingleton<LocManager>.GetInstance().GetText(LanguageId.KEY_GAME12_PROMPT_INPUT_ERROR), 2f);
            }
        }

        private void Start() {
        }

        /// <summary>
        /// 重置
        /// </summary>
        public void ResetInput()
        {
            this.mNowNum = 0;
            this.RefreshNumText();
        }

        private void Update() {
        }

        private void OnCloseClick() {
            MonoSingleton<SoundManager>.GetInstance().PlayEffect(MonoSingleton<LocManager>.GetInstance().GetSoundName(SoundType.OGLOK_CLICK));
            base.gameObject.SetActive(false);
            if (this.onInputClose != null) {
                this.onInputClose(0L);
            }
        }

        /// <summary>
        /// Init
        /// </summary>
        public void Init() {
            for (int i = 0; i < this.mNumberButton.Length; i++) {
                EventTriggerListener.Get(this.mNumberButton[i].gameObject).onClick += new EventTriggerListener.VoidDelegate(this.OnNumberClick);
            }

            this.mCloseBtn.onClick.AddListener(new UnityAction(this.OnCloseClick));
            this.mOkBtn.onClick.AddListener(new UnityAction(this.OnOkClick));
            this.mDeleteBtn.onClick.AddListener(new UnityAction(this.OnDeleteClick));
            this.mNumText.text = string.Empty;
        }

        private void OnNumberClick(GameObject button, PointerEventData eventData) {
            MonoSingleton<SoundManager>.GetInstance().PlayEffect(MonoSingleton<LocManager>.GetInstance().GetSoundName(SoundType.OGLOK_CLICK));
            // The cap is on the formatted text length, not the digit count, so any characters
            // MoneyFormat adds use up part of the 18.
            if (this.mNumText.text.Length < 18) {
                // The digit comes from the button's GameObject name, so each number button must be
                // named with its digit.
                int num = int.Parse(button.name);
                // Appends the new lowest digit: with 12 entered, pressing 3 gives 12*10+3 = 123.
                this.mNowNum = this.mNowNum * 10 + num;
                this.RefreshNumText();
            }
        }

        private void OnDeleteClick() {
            MonoSingleton<SoundManager>.GetInstance().PlayEffect(MonoSingleton<LocManager>.GetInstance().GetSoundName(SoundType.OGLOK_CLICK));
            // Integer division drops the last digit: 123 becomes 12, and 0 stays 0.
            this.mNowNum /= 10L;
            this.RefreshNumText();
        }

        private void OnDestroy() {
            this.mCloseBtn.onClick.RemoveAllListeners();
            this.mOkBtn.onClick.RemoveAllListeners();
            this.mDeleteBtn.onClick.RemoveAllListeners();
            for (int i = 0; i < this.mNumberButton.Length; i++) {
                // Assigning null drops every handler on that listener, not only the one Init
                // added.
                EventTriggerListener.Get(this.mNumberButton[i].gameObject).onClick = null;
            }
            this.onInputOk = null;
            this.onInputClose = null;
            this.mCloseBtn = null;
            this.mOkBtn = null;
            this.mDeleteBtn = null;
            this.mNumberButton = null;
            this.mNumText = null;
        }

        public delegate void InputHandler(long num);
    }
}
