/*
 * Represents one option on the action bar, holding a selected flag and tinting its mark, button
 * image and text to match it: opaque white when unselected and RGB 253, 222, 15 when selected.
 * Each graphic and the animator are optional and skipped when null. The Immediately variants do
 * exactly what their plain counterparts do.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 游戏4  用户 操作栏选项
/// </summary>
public class UIGame4UserBarItem : MonoBehaviour
{
    [SerializeField]
    private Image mButtonImage;
    [SerializeField]
    private Text mButtonText;
    [SerializeField]
    private Image mMarkImage;

    [SerializeField]
    private Animator mAnimator;

    /// <summary>
    /// The state the bar's click handler reads to decide between select and unselect; only the
    /// select and unselect methods change it, together with the colours.
    /// </summary>
    private bool mIsSelected;

    // Use this for initialization
    void Start()
    {
    }

    public void ItemUnSelect()
    {
        // Flag and colours are reset together; each channel is 255 / 255 = 1, i.e. fully opaque
        // white.
        mIsSelected = false;
        if (mMarkImage != null)
        {
            mMarkImage.color = new Color(255 / 255.0f, 255 / 255.0f, 255 / 255.0f, 255 / 255.0f);
        }
        if (mButtonImage != null)
        {
            mButtonImage.color = new Color(255 / 255.0f, 255 / 255.0f, 255 / 255.0f, 255 / 255.0f);
        }
        if (mButtonText != null)
        {
            mButtonText.color = new Color(255 / 255.0f, 255 / 255.0f, 255 / 255.0f, 255 / 255.0f);
        }
    }

    /// <summary>
    /// Identical to ItemUnSelect.
    /// </summary>
    public void ItemUnSelectImmediately()
    {
        mIsSelected = false;
        if (mMarkImage != null)
        {
            mMarkImage.color = new Color(255 / 255.0f, 255 / 255.0f, 255 / 255.0f, 255 / 255.0f);
        }
        if (mButtonImage != null)
        {
            mButtonImage.color = new Color(255 / 255.0f, 255 / 255.0f, 255 / 255.0f, 255 / 255.0f);
        }
        if (mButtonText != null)
        {
            mButtonText.color = new Color(255 / 255.0f, 255 / 255.0f, 255 / 255.0f, 255 / 255.0f);
        }
    }

    public void PlayAnimator()
    {
        if (mAnimator != null)
        {
            // Restarts the "ui_quan" state on layer 0 at normalized time 0, so repeated clicks
            // replay it from the start.
            mAnimator.Play("ui_quan", 0, 0f);
        }
    }
    /// <summary>
    /// Identical to PlayAnimator.
    /// </summary>
    public void PlayAnimatorImmediately()
    {
        if (mAnimator != null)
        {
            mAnimator.Play("ui_quan", 0, 0f);
        }
    }

    /// <summary>
    /// Read by the bar's click handler to decide whether a click selects or clears this option.
    /// </summary>
    public bool GetIsSelcet()
    {
        return mIsSelected;
    }

    public void ItemSelect()
    {
        // Sets the flag and applies the 253, 222, 15 tint at full alpha to every graphic present.
        mIsSelected = true;
        if (mMarkImage != null)
        {
            mMarkImage.color = new Color(253 / 255.0f, 222 / 255.0f, 15 / 255.0f, 255 / 255.0f);
        }
        if (mButtonImage != null)
        {
            mButtonImage.color = new Color(253 / 255.0f, 222 / 255.0f, 15 / 255.0f, 255 / 255.0f);
        }
        if (mButtonText != null)
        {
            mButtonText.color = new Color(253 / 255.0f, 222 / 255.0f, 15 / 255.0f, 255 / 255.0f);
        }
    }

    /// <summary>
    /// Identical to GetIsSelcet.
    /// </summary>
    public bool GetIsSelcetImmediately()
    {
        return mIsSelected;
    }

    /// <summary>
    /// Drops the serialized references on destroy.
    /// </summary>
    void OnDestroy()
    {
        mButtonImage = null;
        mButtonText = null;
        mMarkImage = null;
        mAnimator = null;
    }

    /// <summary>
    /// Identical to ItemSelect.
    /// </summary>
    public void ItemSelectImmediately()
    {
        mIsSelected = true;
        if (mMarkImage != null)
        {
            mMarkImage.color = new Color(253 / 255.0f, 222 / 255.0f, 15 / 255.0f, 255 / 255.0f);
        }
        if (mButtonImage != null)
        {
            mButtonImage.color = new Color(253 / 255.0f, 222 / 255.0f, 15 / 255.0f, 255 / 255.0f);
        }
        if (mButtonText != null)
        {
            mButtonText.color = new Color(253 / 255.0f, 222 / 255.0f, 15 / 255.0f, 255 / 255.0f);
        }
    }
}
