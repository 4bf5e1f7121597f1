/*
 * Shows a player's profile panel in the point game: avatar, name, chips in play and, for the
 * logged-in account, the coin left outside the table. SetMember and InitMember fill the image and
 * texts, resize each chip label to fit its number, then slide the root image in to anchored x 0. A
 * click on the close button or the mask plays a close sound and slides the panel out by its own
 * width. When that slide ends, the point-game page is refreshed through UGUIHelper. Button
 * listeners are added in OnEnable and removed in OnDisable.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace PointGame
{
  public class UIPointProfilePage : MonoBehaviour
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

    /// <summary>
    /// Adds the same two OnClosePage listeners that OnEnable adds; RemoveBtnListen removes them.
    /// </summary>
    private void AddBtnListen()
    {
      mCloseMask.onClick.AddListener(new UnityEngine.Events.UnityAction(OnClosePage));
      mCloseButton.onClick.AddListener(new UnityEngine.Events.UnityAction(OnClosePage));
    }

    public void Close()
    {
      // The target x is the panel's own width, the opposite of the 0 it slides in to, so it moves
      // out by one width; a 400-wide panel ends at x = 400.
      float x = mRootImage.rectTransform.sizeDelta.x;
      mRootImage.rectTransform.DOAnchorPosX(x, 0.3f).SetEase(Ease.OutQuad).OnComplete(OnDestory);
    }

    /// <summary>
    /// Runs when the slide-out tween completes; it refreshes the point-game page and does not
    /// destroy this object.
    /// </summary>
    private static void OnDestory()
    {
      UGUIHelper.RefreshPage(MonoSingleton<UGUIHelper>.GetInstance().GetPointGamePage());
    }

    /// <summary>
    /// Uses the same sizing rule as adjustPokerWith, which is the method SetMember and InitMember
    /// call.
    /// </summary>
    private void adjustPokerWidthWithNum(Text t)
    {
      if (t.preferredWidth > 66.0)
      {
        t.GetComponent<RectTransform>().sizeDelta = new Vector2(44f + t.preferredWidth + 1f, t.GetComponent<RectTransform>().sizeDelta.y);
        t.transform.parent.Find("bkg").GetComponent<RectTransform>().sizeDelta = new Vector2(44f + t.preferredWidth, t.transform.parent.Find("Image").GetComponent<RectTransform>().sizeDelta.y);
      }
      else
      {
        t.GetComponent<RectTransform>().sizeDelta = new Vector2(66f, t.GetComponent<RectTransform>().sizeDelta.y);
        t.transform.parent.Find("bkg").GetComponent<RectTransform>().sizeDelta = new Vector2(100f, t.transform.parent.Find("Image").GetComponent<RectTransform>().sizeDelta.y);
      }
    }

    private void OnEnable()
    {
      mCloseMask.onClick.AddListener(new UnityEngine.Events.UnityAction(OnClosePage));
      mCloseButton.onClick.AddListener(new UnityEngine.Events.UnityAction(OnClosePage));
    }

    /// <summary>
    /// Does the same page refresh as OnDestory and registers no listener.
    /// </summary>
    private static void AddListener()
    {
      UGUIHelper.RefreshPage(MonoSingleton<UGUIHelper>.GetInstance().GetPointGamePage());
    }

    public void ShowClose()
    {
      float x = mRootImage.rectTransform.sizeDelta.x;
      mRootImage.rectTransform.DOAnchorPosX(x, 0.3f).SetEase(Ease.OutQuad).OnComplete(OnDestory);
    }

    public void SetMember(ClientProto.RoomMember loginID)
    {
      int avatarId = 0;
      // A null or empty icon falls back to avatar 0; any other value must be numeric, because
      // int.Parse throws on text such as "a1".
      if (loginID.icon == null || (loginID.icon != null && loginID.icon.Length == 0))
      {
        avatarId = 0;
      }
      else
      {
        avatarId = int.Parse(loginID.icon);
      }
      mHeadIconImage.sprite = UIManager.GetHeadSprite(avatarId);
      // Only the local account sees the second chip line: coin minus jetton, e.g. coin 1000 and
      // jetton 300 show 700; for other players its parent object is hidden.
      if (loginID.id == MonoSingleton<LoginManager>.GetInstance().GetAccountBaseInfo().id)
      {
        mChipsAll.transform.parent.gameObject.SetActive(true);
        mChipsAll.text = MoneyFormat.Format(MonoSingleton<LoginManager>.GetInstance().GetAccountBaseInfo().coin - loginID.jetton);
        adjustPokerWith(mChipsAll);
      }
      else
      {
        mChipsAll.transform.parent.gameObject.SetActive(false);
      }
      mChips.text = MoneyFormat.Format(loginID.jetton);
      adjustPokerWith(mChips);
      mNameText.text = loginID.name;
      // Slides in over 0.4 s after a 0.1 s delay; the ChangeLayer callback has an empty body.
      mRootImage.rectTransform.DOAnchorPosX(0f, 0.4f).SetDelay(0.1f).SetEase(Ease.OutQuad).OnComplete(ChangeLayer);
    }

    private void Init()
    {
    }

    private static void ChangeLayer()
    {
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

    /// <summary>
    /// Plays the close sound before starting the slide-out, so the sound is heard while the panel
    /// moves.
    /// </summary>
    private void OnClosePage()
    {
      MonoSingleton<SoundManager>.GetInstance().PlayEffect(MonoSingleton<LocManager>.GetInstance().GetSoundName(DominoSoundId.DOMINO_CLOSE));
      ShowClose();
    }

    /// <summary>
    /// The label is never narrower than 66. Above that, it becomes 44 + preferred width + 1, and
    /// the sibling "bkg" becomes 44 + preferred width; e.g. 80 gives 125 and 124, while 50 gives 66
    /// and 100. The bkg height is taken from the sibling "Image", so the parent needs both
    /// children, or Find returns null and this throws.
    /// </summary>
    private void adjustPokerWith(Text t)
    {
      if (t.preferredWidth > 66.0)
      {
        t.GetComponent<RectTransform>().sizeDelta = new Vector2(44f + t.preferredWidth + 1f, t.GetComponent<RectTransform>().sizeDelta.y);
        t.transform.parent.Find("bkg").GetComponent<RectTransform>().sizeDelta = new Vector2(44f + t.preferredWidth, t.transform.parent.Find("Image").GetComponent<RectTransform>().sizeDelta.y);
      }
      else
      {
        t.GetComponent<RectTransform>().sizeDelta = new Vector2(66f, t.GetComponent<RectTransform>().sizeDelta.y);
        t.transform.parent.Find("bkg").GetComponent<RectTransform>().sizeDelta = new Vector2(100f, t.transform.parent.Find("Image").GetComponent<RectTransform>().sizeDelta.y);
      }
    }

    private void Unload()
    {
      mCloseMask = null;
      mRootImage = null;
      mCloseButton = null;
      mHeadIconImage = null;
      mNameText = null;
      mChips = null;
    }

    private static void OnFilpDone()
    {
    }

    /// <summary>
    /// Repeats SetMember step for step, so either entry point gives the same panel and the same
    /// slide-in.
    /// </summary>
    public void InitMember(ClientProto.RoomMember member)
    {
      int iconId = 0;
      if (member.icon == null || (member.icon != null && member.icon.Length == 0))
      {
        iconId = 0;
      }
      else
      {
        iconId = int.Parse(member.icon);
      }
      mHeadIconImage.sprite = UIManager.GetHeadSprite(iconId);
      bool isSelf = member.id == MonoSingleton<LoginManager>.GetInstance().GetAccountBaseInfo().id;
      if (isSelf)
      {
        mChipsAll.transform.parent.gameObject.SetActive(true);
        mChipsAll.text = MoneyFormat.Format(MonoSingleton<LoginManager>.GetInstance().GetAccountBaseInfo().coin - member.jetton);
        adjustPokerWith(mChipsAll);
      }
      else
      {
        mChipsAll.transform.parent.gameObject.SetActive(false);
      }
      mChips.text = MoneyFormat.Format(member.jetton);
      adjustPokerWith(mChips);
      mNameText.text = member.name;
      RectTransform rootRect = mRootImage.rectTransform;
      rootRect.DOAnchorPosX(0f, 0.4f).SetDelay(0.1f).SetEase(Ease.OutQuad).OnComplete(ChangeLayer);
    }

    /// <summary>
    /// A new UnityAction over the same method on this instance compares equal to the one added in
    /// OnEnable, so this removes that registration.
    /// </summary>
    private void OnDisable()
    {
      mCloseMask.onClick.RemoveListener(new UnityEngine.Events.UnityAction(OnClosePage));
      mCloseButton.onClick.RemoveListener(new UnityEngine.Events.UnityAction(OnClosePage));
    }

    /// <summary>
    /// Gives the same sound and slide-out as OnClosePage.
    /// </summary>
    private void OnCloseClick()
    {
      MonoSingleton<SoundManager>.GetInstance().PlayEffect(MonoSingleton<LocManager>.GetInstance().GetSoundName(DominoSoundId.DOMINO_CLOSE));
      ShowClose();
    }

    private void RemoveBtnListen()
    {
      mCloseMask.onClick.RemoveListener(new UnityEngine.Events.UnityAction(OnClosePage));
      mCloseButton.onClick.RemoveListener(new UnityEngine.Events.UnityAction(OnClosePage));
    }

    private void Start()
    {
    }
  }
}
