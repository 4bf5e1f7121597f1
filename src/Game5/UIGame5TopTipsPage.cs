/*
 * Drives a tip banner that slides down to local Y 278 showing a message and slides back up to 368
 * when either button is pressed. Once the upward slide finishes, it either closes the page or asks
 * the lobby for a quick start at a new table of the same room type.
 */
using DG.Tweening;

using UnityEngine;
using UnityEngine.UI;

namespace Game5
{
    public class UIGame5TopTipsPage : MonoBehaviour
    {
        [SerializeField]
        private Button mNewTableButton;

        [SerializeField]
        private Button mCloseButton;

        [SerializeField]
        private Text mContentText;

        [SerializeField]
        private Image mRootImage;


        /// <summary>
        /// Listeners added in OnEnable are removed here, so re-enabling the page does not register
        /// a second handler for each click.
        /// </summary>
        private void OnDisable()
        {
            mNewTableButton.onClick.RemoveListener(OnNewTableButtonClick);
            mCloseButton.onClick.RemoveListener(OnCloseButtonClick);
        }

        /// <summary>
        /// DOKill stops a show slide that is still running before the upward slide begins;
        /// LoadNewTableUI runs only after the banner has moved up.
        /// </summary>
        private void OnNewTableButtonClick()
        {
            MonoSingleton<SoundManager>.GetInstance().PlayEffect(MonoSingleton<LocManager>.GetInstance().GetSoundName(DominoSoundId.DOMINO_CLOSE));
            mRootImage.rectTransform.DOKill();
            mRootImage.rectTransform.DOLocalMoveY(368, .4f).SetDelay(.1f).
                SetEase(Ease.OutQuad).OnComplete(LoadNewTableUI);
        }

        /// <summary>
        /// Any earlier text is replaced; the slide starts after 0.1s and takes 0.4s.
        /// </summary>
        public void ShowTips(string content)
        {
            mContentText.text = content;
            mRootImage.rectTransform.DOLocalMoveY(278, .4f)
                .SetDelay(.1f).SetEase(Ease.OutQuad).OnComplete(PlayerNewTableBefore);
        }

        private void OnDestroy()
        {
            mNewTableButton = null;
            mCloseButton = null;
            mContentText = null;
            mRootImage = null;
        }
        private static void LoadNewTableUI()
        {
            MonoSingleton<LobbyManager>.GetInstance().SetSmallGameType(-1);
            // The room type is read from the lobby's current enter-room body, so the quick start
            // stays in the same kind of room; the page closes after the request is issued.
            MonoSingleton<LobbyManager>.GetInstance().RequestQuickStart("5", MonoSingleton<LobbyManager>.GetInstance().GetEnterRoomBody().roomInfo.roomtype, -1, -1);
            UIManager.ClosePage(UIManager.Game5TopTipsPage);
        }

        private void OnEnable()
        {
            mNewTableButton.onClick.AddListener(OnNewTableButtonClick);
            mCloseButton.onClick.AddListener(OnCloseButtonClick);
        }

        private static void PlayerNewTableBefore() { }

        private void Start()
        {
        }

        /// <summary>
        /// Same steps as ShowTips.
        /// </summary>
        public void Show(string content)
        {
            mContentText.text = content;
            mRootImage.rectTransform.DOLocalMoveY(278, .4f)
                .SetDelay(.1f).SetEase(Ease.OutQuad).OnComplete(PlayerNewTableBefore);
        }

        private static void ClosePopUI()
        {
            UIManager.ClosePage(UIManager.Game5TopTipsPage);
        }
        /// <summary>
        /// The page closes only after the 0.4s upward slide completes, through ClosePopUI.
        /// </summary>
        private void OnCloseButtonClick()
        {
            MonoSingleton<SoundManager>.GetInstance().PlayEffect(MonoSingleton<LocManager>.GetInstance().GetSoundName(DominoSoundId.DOMINO_CLOSE));
            mRootImage.rectTransform.DOLocalMoveY(368, .4f).SetDelay(.1f).
                SetEase(Ease.OutQuad).OnComplete(ClosePopUI);
        }
    }
}
