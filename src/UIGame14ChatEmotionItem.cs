/*
 * Shows a chat emotion button whose icon is the sprite matching an emoji name, and while enabled
 * passes clicks with that name to its parent chat page.
 */
using DG.Tweening;
using FenbeNex;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UIGame14ChatEmotionItem : MonoBehaviour
{
    [SerializeField]
    private Image mIconImage;

    [SerializeField]
    private Button mItemButton;

    public UIGame14ChatPage mFather;

    /// <summary>
    /// 大的SpriteName
    /// </summary>
    private string mSpriteName;

    /// <summary>
    /// 子物体没显示完的，表情列表
    /// </summary>
    private List<Sprite> mEmotionLists = new List<Sprite>();

    #region MonoBehaviour

    void Start()
    {

    }

    void OnDestroy()
    {
        mIconImage = null;
        mItemButton = null;
    }

    #endregion

    public void Init(ChatEmojItem mChatEmojItem, Sprite[] mSprites)
    {
        // This local hides the field, which is set at the next assignment whether or not a sprite
        // matches, so clicks still report the name.
        string mSpriteName = mChatEmojItem.mEmojName;

        Sprite mIconSprite = null;

        for(int i = 0; i < mSprites.Length; i++)
        {
            if(mSprites[i].name == mSpriteName)
            {
                mIconSprite = mSprites[i];
                break;
            }
        }

        this.mSpriteName = mSpriteName;

        // If no sprite has that name, the image keeps its current sprite.
        if (mIconSprite != null)
        {
            mIconImage.sprite = mIconSprite;
        }
    }

    void OnDisable()
    {
        mItemButton.onClick.RemoveListener(OnClickChatItemEmotion);
    }

    /// <summary>
    /// The handler is added here and removed in OnDisable, so disabling and re-enabling never
    /// registers it twice.
    /// </summary>
    void OnEnable()
    {
        mItemButton.onClick.AddListener(OnClickChatItemEmotion);
    }

    void OnClickChatItemEmotion()
    {
        if(mFather != null)
        {
            mFather.OnChatEmotionItemBtnClicked(gameObject, mSpriteName);
        }
    }
}
