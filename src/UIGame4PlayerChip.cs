/*
 * Drives one seat's bet display: an action icon chosen by ChouMaType, the formatted amount, and a
 * chip image that grows into view and can fly to the table. RefreshChip stores the type and
 * amount, sizes the panel to the text and starts a vertical scale tween. StartUp later moves the
 * chip image to the table anchor and hides it. Init and InitOnStart hide everything and flatten
 * the chip image, and every tween is started only after Kill, so chipTween holds at most one
 * tween.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class UIGame4PlayerChip : MonoBehaviour
{
    [SerializeField]
    private GameObject[] mTypeArray;
    [SerializeField]
    private Text mValueText;
    //添加金额，退出台面的筹码
    [SerializeField]
    private Transform mTableChipRootTrans;
    [SerializeField]
    private Image mPlayerChipRootImage;
    Tween chipTween;

    /// <summary>
    /// Rest position of the chip image, captured on the first StartUp; zero means not yet captured,
    /// so a real rest position at the origin would be recaptured each time.
    /// </summary>
    private Vector3 mCachePos = Vector3.zero;

    void resizeText()
    {
        // Text wider than 66 sets the text to 44 + width + 1 and the panel to 44 + width, e.g.
        // width 80 gives 125 and 124; otherwise fixed 66 and 100. Heights are kept.
        if (mValueText.preferredWidth > 66)
        {
            mValueText.GetComponent<RectTransform>().sizeDelta = new Vector2(44 + mValueText.preferredWidth + 1, mValueText.GetComponent<RectTransform>().sizeDelta.y);
            this.transform.GetComponent<RectTransform>().sizeDelta = new Vector2(44 + mValueText.preferredWidth, this.transform.GetComponent<RectTransform>().sizeDelta.y);
        }
        else
        {
            mValueText.GetComponent<RectTransform>().sizeDelta = new Vector2(66, mValueText.GetComponent<RectTransform>().sizeDelta.y);
            this.transform.GetComponent<RectTransform>().sizeDelta = new Vector2(100, this.transform.GetComponent<RectTransform>().sizeDelta.y);
        }
    }

    //此时筹码值为0，action为check
    public void OnlyActionIcon(ChouMaType type)
    {
        // The enum value is the array index, so mTypeArray must follow ChouMaType order; other
        // icons and the panel are left as they are.
        mTypeArray[(int)type].gameObject.SetActive(true);
    }

    //下注的中间过渡动画
    public void StartUp()
    {
        // Killing first snaps any running tween back before the rest position is read.
        Kill();

        if (mCachePos == Vector3.zero)
            mCachePos = mPlayerChipRootImage.rectTransform.anchoredPosition3D;

        //修复check，过牌时有筹码动画的问题
        if (mChipType == ChouMaType.CHECK || (mChipCount == 0 && mChipType == ChouMaType.FOLD))
        {
            // Check, or a fold with nothing bet, has no chip to fly, so the image is hidden at
            // once.
            mPlayerChipRootImage.gameObject.SetActive(false);
            mPlayerChipRootImage.rectTransform.anchoredPosition3D = mCachePos;
        }
        else
        {
            mPlayerChipRootImage.rectTransform.anchoredPosition3D = mCachePos;

            // Moves in world space to the table anchor over 0.6s, then hides the image and
            // restores the cached anchored position for the next bet.
            chipTween = mPlayerChipRootImage.rectTransform.DOMove(mTableChipRootTrans.position, 0.6f).SetEase(Ease.OutQuad).OnComplete(() =>
            {
                mPlayerChipRootImage.gameObject.SetActive(false);
                mPlayerChipRootImage.rectTransform.anchoredPosition3D = mCachePos;
            });
        }
    }

    /// <summary>
    /// Same steps as the StartUp completion callback.
    /// </summary>
    void TweenEnd()
    {
        mPlayerChipRootImage.gameObject.SetActive(false);
        mPlayerChipRootImage.rectTransform.anchoredPosition3D = mCachePos;
    }

    void OnDisable()
    {

    }
    void Start()
    {

    }
    void OnEnable()
    {
        
    }

    //初始化动画
    public void InitOnStart()
    {
        Kill();
        for (int i = 0; i < mTypeArray.Length; ++i)
        {
            mTypeArray[i].gameObject.SetActive(false);
        }
        mPlayerChipRootImage.rectTransform.localScale = new Vector3(1, 0, 1);
        mValueText.gameObject.SetActive(false);
        gameObject.SetActive(false);
    }

    ChouMaType mChipType;
    long mChipCount;

    /// <summary>The amount this seat has out on the table this turn.</summary>
    public long GetChipCount()
    {
        // A hidden panel counts as zero, so Init resets the amount without clearing mChipCount.
        return gameObject.activeSelf ? mChipCount : 0;
    }


    
    #region 清理内存
    void OnDestroy()
    {
        mTypeArray = null;
        mValueText = null;
        mTableChipRootTrans = null;
        mPlayerChipRootImage = null;
    }

    #endregion

    public void RefreshChip(ChouMaType m, long count, bool notUseAnimation = false)
    {
        mChipType = m;
        mChipCount = count;
        for (int i = 0; i < mTypeArray.Length; ++i)
        {
            mTypeArray[i].gameObject.SetActive(false);
        }
        mTypeArray[(int)m].gameObject.SetActive(true);
        if (count == 0)
        {
            mValueText.gameObject.SetActive(false);
        }
        else
        {
            mValueText.gameObject.SetActive(true);
        }
        mValueText.text = MoneyFormat.Format(count);

        gameObject.SetActive(true);

        // Runs after the text is set, since it reads preferredWidth.
        resizeText();
        //设置chip的位置
        if (count == 0)
        {
            // A zero amount centres the icon and makes the chip image almost transparent instead
            // of hiding it.
            mTypeArray[(int)m].transform.transform.localPosition = new Vector3(0, mTypeArray[(int)m].transform.transform.localPosition.y, mTypeArray[(int)m].transform.transform.localPosition.z);
            mPlayerChipRootImage.color = new Color(1, 1, 1, 1f / 255);
            mValueText.gameObject.SetActive(false);
        }
        else
        {
            // Puts the icon at the left edge: a 100-wide panel gives x = -(50 - 6) = -44.
            mTypeArray[(int)m].transform.transform.localPosition = new Vector3(-1 * (this.transform.GetComponent<RectTransform>().sizeDelta.x / 2 - 6), mTypeArray[(int)m].transform.transform.localPosition.y, mTypeArray[(int)m].transform.transform.localPosition.z);
            mPlayerChipRootImage.color = new Color(1, 1, 1, 1);
            mPlayerChipRootImage.gameObject.SetActive(true);
            mValueText.gameObject.SetActive(true);
        }

        // Also returns the chip image to its rest position if a StartUp move was still running.
        Kill();
        if (notUseAnimation)
        {
            mPlayerChipRootImage.transform.localScale = new Vector3(1, 1, 1);
        }
        else
        {
            // After Init the Y scale is 0, so the chip grows from flat to full height over 0.4s.
            chipTween = mPlayerChipRootImage.rectTransform.DOScaleY(1, 0.4f);
        }
    }
    public void Init()
    {
        Kill();
        for (int i = 0; i < mTypeArray.Length; ++i)
        {
            mTypeArray[i].gameObject.SetActive(false);
        }
        mPlayerChipRootImage.rectTransform.localScale = new Vector3(1, 0, 1);
        mValueText.gameObject.SetActive(false);
        gameObject.SetActive(false);
    }

    void Kill()
    {
        if (chipTween != null)
        {
            chipTween.Kill();
            chipTween = null;
            // The position is restored only once StartUp has captured it.
            if (mCachePos != Vector3.zero)
                mPlayerChipRootImage.rectTransform.anchoredPosition3D = mCachePos;
        }
    }

    public void ShowAllGone()
    {
        Debug.LogError("StartUp:" + mValueText.gameObject.activeSelf);
        // Only when an amount is showing, every icon is hidden and the one at index 3 shown.
        if (mValueText.gameObject.activeSelf)
        {
            for (int i = 0; i < mTypeArray.Length; ++i)
            {
                mTypeArray[i].gameObject.SetActive(false);
            }
            mTypeArray[3].gameObject.SetActive(true);
        }
    }
}
