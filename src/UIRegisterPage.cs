using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Register box of the login page: account, password (twice), e-mail and phone go to
/// LoginManager's register request; LoginManager closes the box and logs in on success.
/// </summary>
public class UIRegisterPage : MonoBehaviour
{
    [SerializeField] private InputField mAccountInput;
    [SerializeField] private InputField mPasswordInput;
    [SerializeField] private InputField mConfirmInput;
    [SerializeField] private InputField mEmailInput;
    [SerializeField] private InputField mPhoneInput;
    [SerializeField] private Button mRegisterButton;
    [SerializeField] private Button mCloseButton;

    private Action mOnClose;

    void OnEnable()
    {
        mRegisterButton.onClick.AddListener(OnRegisterClick);
        mCloseButton.onClick.AddListener(OnCloseClick);
    }

    void OnDisable()
    {
        mRegisterButton.onClick.RemoveListener(OnRegisterClick);
        mCloseButton.onClick.RemoveListener(OnCloseClick);
    }

    /// <summary>Shows the box empty; onClose runs when the box is closed (null: the box closes itself).</summary>
    public void OpenPage(Action onClose)
    {
        mOnClose = onClose;
        mAccountInput.text = string.Empty;
        mPasswordInput.text = string.Empty;
        mConfirmInput.text = string.Empty;
        mEmailInput.text = string.Empty;
        mPhoneInput.text = string.Empty;
    }

    public void Close()
    {
        gameObject.SetActive(false);
    }

    /// <summary>Sends only a filled account with two equal passwords.</summary>
    private void OnRegisterClick()
    {
        string account = mAccountInput.text.Trim();
        string password = mPasswordInput.text;
        if (account.Length == 0 || password.Length == 0 || password != mConfirmInput.text)
            return;
        MonoSingleton<LoginManager>.GetInstance().RequestRegister(account, password, mEmailInput.text, mPhoneInput.text);
    }

    private void OnCloseClick()
    {
        if (mOnClose != null)
            mOnClose();
        else
            UIManager.ClosePage(UIManager.RegisterPage);
    }
}
