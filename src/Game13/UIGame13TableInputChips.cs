/*
 * Runs a numeric keypad panel for typing a bet amount. Init must be called first: it hooks the
 * digit buttons through EventTriggerListener and the close, OK and delete buttons through their
 * onClick events. Digits build up mNowNum, delete removes its last digit, and UpdateText redraws
 * the display after each change. OK hides the panel and passes the amount to onInputOk only when
 * it is positive. Close hides the panel and passes 0 to onInputClose. OnDestroy removes all of
 * these hooks.
 */
using Game13;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Game13
{
public class UIGame13TableInputChips : MonoBehaviour {

    public delegate void OnInputBet(long value);
    public OnInputBet onInputOk; //选择下注时候完成触发
    public OnInputBet onInputClose;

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

    private long mNowNum = 0;

    public void Init()
    {
        for (int i = 0; i < mNumberButton.Length; i++)
        {
            EventTriggerListener.Get(mNumberButton[i].gameObject).onClick += OnNumberButtonClick;
        }
        
        mCloseBtn.onClick.AddListener(OnButtonCloseClick);
        mOkBtn.onClick.AddListener(OnButtonOkClick);
        mDeleteBtn.onClick.AddListener(OnDeleteButtonClick);

        mNumText.text = string.Empty;
    }

    private void UpdateText()
    {
        // Zero is shown as a blank field rather than "0", so pressing 0 first leaves the display
        // empty.
        if (mNowNum == 0)
        {
            mNumText.text = string.Empty;
        }
        else
        {
            mNumText.text = mNowNum.ToString("N0");
        }
    }
    private void OnNumberButtonClick(GameObject go, PointerEventData eventData)
    {
        MonoSingleton<SoundManager>.GetInstance().PlayEffect(MonoSingleton<LocManager>.GetInstance().GetSoundName(Loc_Audio.SICBO_CLICK));
        // The limit counts displayed characters, group separators included. With one-character
        // separators every three digits, 13 digits show as 17 characters, so one more digit is
        // accepted; the resulting 14 digits fill 18 characters and block further input.
        if (mNumText.text.Length < 18)
        {
            // The digit is read from the button's GameObject name, so each digit button must be
            // named with a single number.
            int num = int.Parse(go.name);
            // Appends the digit on the right, e.g. 12 followed by 3 gives 123.
            mNowNum = mNowNum * 10 + num;
            UpdateText();
        }
    }

    /// <summary>
    /// Clears the amount and the display but leaves the panel's visibility unchanged.
    /// </summary>
    public void Reset()
    {
        mNowNum = 0;
        UpdateText();
    }
    private void OnButtonCloseClick()
    {
        MonoSingleton<SoundManager>.GetInstance().PlayEffect(MonoSingleton<LocManager>.GetInstance().GetSoundName(Loc_Audio.SICBO_CLICK));

        gameObject.SetActive(false);
        if (onInputClose != null)
        {
            this.onInputClose(0);
        }
    }

    private void OnDeleteButtonClick()
    {
        MonoSingleton<SoundManager>.GetInstance().PlayEffect(MonoSingleton<LocManager>.GetInstance().GetSoundName(Loc_Audio.SICBO_CLICK));

        // Integer division drops the last digit, e.g. 123 becomes 12, and 0 stays 0.
        mNowNum = mNowNum / 10;

        UpdateText();
    }

    private void OnButtonOkClick()
    {
        MonoSingleton<SoundManager>.GetInstance().PlayEffect(MonoSingleton<LocManager>.GetInstance().GetSoundName(Loc_Audio.SICBO_CLICK));

        // A zero amount is rejected: the panel stays open, the typed value is kept and a tip shows
        // for 2 seconds.
        if (mNowNum > 0)
        {
            gameObject.SetActive(false);
            if (onInputOk != null)
            {
                this.onInputOk(mNowNum);
            }
        }
        else
        {
            UIGame13Root.Instance.PopTipInfo(MonoSingleton<LocManager>.GetInstance().GetText(LanguageId.KEY_GAME13_PROMPT_INPUT_ERROR), 2f);
        }
    }

    private void OnDestroy()
    {
        mCloseBtn.onClick.RemoveAllListeners();
        mOkBtn.onClick.RemoveAllListeners();
        mDeleteBtn.onClick.RemoveAllListeners();

        for (int i = 0; i < mNumberButton.Length; i++)
        {
            // Assigning null clears every subscriber on these digit listeners, not only the
            // handler added in Init.
            EventTriggerListener.Get(mNumberButton[i].gameObject).onClick = null;
        }

        onInputOk = null;
        onInputClose = null;

        mCloseBtn = null;
        mOkBtn = null;
        mDeleteBtn = null;
        mNumberButton = null;
        mNumText = null;
    }
}
}
