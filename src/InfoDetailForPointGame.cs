/*
 * Fills a player-profile panel from a room member and slides it in and out. ShowPlayerDetail (or
 * SetPlayerDetail, which forwards to it) sets the icon, name and chip text, then tweens the panel
 * to anchored position 0. The close button and the mask both play a click sound and slide the
 * panel out, as Destroy does. When a slide-out finishes, OnMoveToRight closes the page through
 * UGUIHelper.ClosePage. The GameObject's name decides on each call whether the panel moves on Y or
 * on X.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class InfoDetailForPointGame : MonoBehaviour
{
    [SerializeField]
    private Image mRootImage;
    [SerializeField]
    private Button mCloseButton;
    [SerializeField]
    private Button mCloseMask;
    [SerializeField]
    private Image mHeadIconImage;
    [SerializeField]
    private Text mNameText;
    [SerializeField]
    private Text mChips;
    [SerializeField]
    private Text mChipsAll;

    void Start()
    {
    }

    void OnDisable()
    {
        // Removes the listeners OnEnable added, so each enable and disable cycle leaves one
        // handler per button and a click does not close twice.
        mCloseMask.onClick.RemoveListener(OnCloseButton);
        mCloseButton.onClick.RemoveListener(OnCloseButton);
    }

    void OnMoveToRight()
    {
        PointGame.UGUIHelper.ClosePage(base.gameObject);
    }

    void OnMoveFinished()
    {
    }

    public void ShowDetailToRight()
    {
        // The slide-out distance is the panel's own size: a full width to the right, or a full
        // height downwards; e.g. a 600-wide panel ends at anchored x 600.
        float rootwidth = mRootImage.rectTransform.sizeDelta.x;
        float rootheight = mRootImage.rectTransform.sizeDelta.y;
        // A name ending in "v" or "V" selects vertical movement, since ToLower makes the check
        // case-insensitive; any other name slides horizontally.
        if (this.gameObject.name.ToLower().EndsWith("v"))
        {
            mRootImage.rectTransform.DOAnchorPosY(-rootheight, 0.4f).SetDelay(0.1f).SetEase(Ease.OutQuad).OnComplete(OnMoveToRight);
        }
        else
        {
            mRootImage.rectTransform.DOAnchorPosX(rootwidth, 0.4f).SetDelay(0.1f).SetEase(Ease.OutQuad).OnComplete(OnMoveToRight);
        }
    }

    void OnCloseButton()
    {
        SoundManager.GetInstance().PlayEffect(SoundType.SOUND_COMMON_CLICK);
        ShowDetailToRight();
    }

    private void OnDestroy()
    {
        mCloseMask = null;
        mRootImage = null;
        mCloseButton = null;
        mHeadIconImage = null;
        mNameText = null;
        mChips = null;
    }

    public void ShowPlayerDetail(ClientProto.RoomMember data)
    {
        int iconId = 0;
        // A null or empty icon falls back to icon id 0; any other value goes through int.Parse,
        // which throws on text that is not an integer.
        if (data.icon == null || (data.icon != null && data.icon.Length == 0))
        {
            iconId = 0;
        }
        else
        {
            iconId = int.Parse(data.icon);
        }
        mHeadIconImage.sprite = UIManager.GetHeadSprite(iconId);

        // Only the viewer's own profile shows the total line, which is account coin minus chips at
        // the table; e.g. coin 5000 and jetton 1200 show 3800.
        if (data.id == LoginManager.GetInstance().GetAccountBaseInfo().id)
        {
            mChipsAll.gameObject.SetActive(true);
            mChipsAll.text = LocManager.GetInstance().GetText(LanguageId.KEY_GAME4_PROFILE_ALLMONEY_PRE) + MoneyFormat.Format(LoginManager.GetInstance().GetAccountBaseInfo().coin - data.jetton);
        }
        else
        {
            mChipsAll.gameObject.SetActive(false);
        }

        mChips.text = MoneyFormat.Format(data.jetton);
        mNameText.text = data.name;
        if (this.gameObject.name.ToLower().EndsWith("v"))
        {
            mRootImage.rectTransform.DOAnchorPosY(0, 0.4f).SetDelay(0.1f).SetEase(Ease.OutQuad).OnComplete(OnMoveFinished);
        }
        else
        {
            mRootImage.rectTransform.DOAnchorPosX(0, 0.4f).SetDelay(0.1f).SetEase(Ease.OutQuad).OnComplete(OnMoveFinished);
        }
    }

    public void SetPlayerDetail(ClientProto.RoomMember data)
    {
        ShowPlayerDetail(data);
    }

    public void Destroy()
    {
        float rootwidth = mRootImage.rectTransform.sizeDelta.x;
        float rootheight = mRootImage.rectTransform.sizeDelta.y;
        if (this.gameObject.name.ToLower().EndsWith("v"))
        {
            mRootImage.rectTransform.DOAnchorPosY(-rootheight, 0.4f).SetDelay(0.1f).SetEase(Ease.OutQuad).OnComplete(OnMoveToRight);
        }
        else
        {
            mRootImage.rectTransform.DOAnchorPosX(rootwidth, 0.4f).SetDelay(0.1f).SetEase(Ease.OutQuad).OnComplete(OnMoveToRight);
        }
    }

    void OnEnable()
    {
        mCloseMask.onClick.AddListener(OnCloseButton);
        mCloseButton.onClick.AddListener(OnCloseButton);
    }
}
