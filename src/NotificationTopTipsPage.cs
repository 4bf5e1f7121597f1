/*
 * Shows a top banner with the given text, slides it into view, and closes the page either when the
 * close button is clicked or five real-time seconds after it was shown. Both ways of closing tween
 * the root back to anchor Y 0 and then close the page through UIManager. closeTime is the shared
 * state between OnShowContext and Update, and -1 means no close is pending.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using SprotoType;
using Sproto;
using UnityEngine.Events;


public class NotificationTopTipsPage : MonoBehaviour
{
    [SerializeField]
    Button mCloseButton;
    [SerializeField]
    Text mContentText;
    [SerializeField]
    Image mRootImage;

    void Start()
    {
    }

    private void OnEnable()
    {
        mCloseButton.onClick.AddListener(new UnityAction(OnCloseButtonClick));
    }

    private void OnCloseButtonClick()
    {
        MonoSingleton<SoundManager>.GetInstance().PlayEffect(SOUND_TYPE.BUTTON_COMMON_CLICK);
        Tweener mAnchorTween = mRootImage.rectTransform.DOAnchorPosY(0, 0.4f).SetDelay(0.1f).SetEase(Ease.OutQuad).OnComplete(() =>
        {
            UIManager.ClosePage(UIManager.NotificationTopTipsPagePath);
        });
    }

    void OnDestroy()
    {
        mCloseButton = null;
        mContentText = null;
        mRootImage = null;
    }

    void OnDisable()
    {
        mCloseButton.onClick.RemoveListener(new UnityAction(OnCloseButtonClick));
    }

    public void OnShowContext(string strAnouncementContext)
    {
        // realtimeSinceStartup ignores Time.timeScale, so the five seconds pass even while the
        // game is paused; calling this again restarts the countdown.
        closeTime = Time.realtimeSinceStartup + 5f;
        mContentText.text = strAnouncementContext;

        // The target is minus the root's height, so a height of 120 moves the anchor to Y -120;
        // both close paths tween back to 0.
        float startAnchorY = mRootImage.rectTransform.sizeDelta.y * -1;

        Tweener mAnchorTween = mRootImage.rectTransform.DOAnchorPosY(startAnchorY, 0.4f).SetDelay(0.1f).SetEase(Ease.OutQuad).OnComplete(() =>
        {
        });
    }

    private float closeTime = -1f;

    private void Update()
    {
        if (closeTime >= 0 && Time.realtimeSinceStartup > closeTime)
        {
            // The timer is disarmed before the tween starts, so later frames do not start it
            // again.
            closeTime = -1;

            Tweener mAnchorTween = mRootImage.rectTransform.DOAnchorPosY(0, 0.4f).SetDelay(0.1f).SetEase(Ease.OutQuad).OnComplete(() =>
            {
                UIManager.ClosePage(UIManager.NotificationTopTipsPagePath);
            });
        }
    }
}
