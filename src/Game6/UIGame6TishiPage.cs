/*
 * A message box dialog. ShowMessageBox or OpenMessageBox stores a callback, fills in the title and
 * body, and picks which buttons are visible from the MessageBoxType. The OK and Cancel handlers
 * play a sound and pass MessageBoxResult.OK or CANCEL to the stored callback. The close button
 * instead asks UIManager to close the page. Button listeners are bound in OnEnable and unbound in
 * OnDisable, so repeated enable and disable cycles do not stack duplicate handlers.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Game6
{
    public class UIGame6TishiPage : UIGame6DialogBase
    {
        private void OnEnable() {
            mCloseButton.onClick.AddListener(HandleCloseEvent);
            mOkButton.onClick.AddListener(HandleOkEvent);
            mSingleOkButton.onClick.AddListener(HandleSingleOkEvent);
            mCancelButton.onClick.AddListener(HandleCancelEvent);
        }

        private void OnDisable() {
            mCloseButton.onClick.RemoveListener(HandleCloseEvent);
            mOkButton.onClick.RemoveListener(HandleOkEvent);
            mSingleOkButton.onClick.RemoveListener(HandleSingleOkEvent);
            mCancelButton.onClick.RemoveListener(HandleCancelEvent);
        }

        /// <summary>
        /// OK shows only the single OK button, and OK_CANCEL shows the paired OK and Cancel
        /// buttons. OK_NO_CLOSE works like OK but also hides the close button. Any other type
        /// leaves the buttons as they were. No branch reactivates the close button, so once
        /// OK_NO_CLOSE hides it, it stays hidden on this instance for later calls.
        /// </summary>
        public void ShowMessageBox(MessageBoxType type, string title, string desc, MessageOnCallBack callback) {
            mCallback = callback;
            mTitleText.text = title;
            mContentText.text = desc;
            if (type == MessageBoxType.enMessageBoxType_OK) {
                mOkButton.gameObject.SetActive(false);
                mCancelButton.gameObject.SetActive(false);
                mSingleOkButton.gameObject.SetActive(true);
            } else if (type == MessageBoxType.enMessageBoxType_OK_CANCEL) {
                mOkButton.gameObject.SetActive(true);
                mCancelButton.gameObject.SetActive(true);
                mSingleOkButton.gameObject.SetActive(false);
            } else if (type == MessageBoxType.enMessageBoxType_OK_NO_CLOSE) {
                mOkButton.gameObject.SetActive(false);
                mCancelButton.gameObject.SetActive(false);
                mSingleOkButton.gameObject.SetActive(true);
                mCloseButton.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// The page closes without invoking mCallback, so the caller gets no result when the box is
        /// dismissed this way.
        /// </summary>
        private void HandleCloseEvent() {
            MonoSingleton<SoundManager>.GetInstance().PlayEffect(SoundType.xu);
            UIManager.ClosePage(UIGame6Config.S_GAME6_TISHIPAGE);
        }

        /// <summary>
        /// Runs the same steps as ShowMessageBox, with the same button rules for each type.
        /// </summary>
        public void OpenMessageBox(MessageBoxType type, string title, string desc, MessageOnCallBack callback) {
            mCallback = callback;
            mTitleText.text = title;
            mContentText.text = desc;

            if (type == MessageBoxType.enMessageBoxType_OK) {
                mOkButton.gameObject.SetActive(false);
                mCancelButton.gameObject.SetActive(false);
                mSingleOkButton.gameObject.SetActive(true);
            } else if (type == MessageBoxType.enMessageBoxType_OK_CANCEL) {
                mOkButton.gameObject.SetActive(true);
                mCancelButton.gameObject.SetActive(true);
                mSingleOkButton.gameObject.SetActive(false);
            } else if (type == MessageBoxType.enMessageBoxType_OK_NO_CLOSE) {
                mOkButton.gameObject.SetActive(false);
                mCancelButton.gameObject.SetActive(false);
                mSingleOkButton.gameObject.SetActive(true);
                mCloseButton.gameObject.SetActive(false);
            }
        }

        [SerializeField]
        private Button mCloseButton;

        [SerializeField]
        private Button mOkButton;

        [SerializeField]
        public Button mSingleOkButton;

        [SerializeField]
        private Button mCancelButton;

        [SerializeField]
        private Text mTitleText;

        [SerializeField]
        private Text mContentText;


        /// <summary>
        /// This field is public, so it can be replaced after the box opens. When it is null, the
        /// button clicks only play the sound.
        /// </summary>
        public MessageOnCallBack mCallback;

        /// <summary>
        /// Calls base cleanup first and then drops every reference, the callback included.
        /// </summary>
        private void OnDestroy() {
            base.OnDestroy();
            mCloseButton = null;
            mOkButton = null;
            mSingleOkButton = null;
            mCancelButton = null;
            mTitleText = null;
            mContentText = null;
            mCallback = null;
        }

        /// <summary>
        /// Reports the same OK result as the paired OK button. Neither handler closes the page
        /// itself.
        /// </summary>
        private void HandleSingleOkEvent() {
            MonoSingleton<SoundManager>.GetInstance().PlayEffect(SoundType.xu);
            if (mCallback != null) {
                mCallback.Invoke(MessageBoxResult.OK);
            }
        }

        private void HandleOkEvent() {
            MonoSingleton<SoundManager>.GetInstance().PlayEffect(SoundType.xu);
            if (mCallback != null) {
                mCallback.Invoke(MessageBoxResult.OK);
            }
        }

        private void Start() {
            base.Start();
        }
        /// <summary>
        /// Reports CANCEL and, like the OK handlers, leaves the page open.
        /// </summary>
        private void HandleCancelEvent() {
            MonoSingleton<SoundManager>.GetInstance().PlayEffect(SoundType.xu);
            if (mCallback != null) {
                mCallback.Invoke(MessageBoxResult.CANCEL);
            }
        }
    }
}
