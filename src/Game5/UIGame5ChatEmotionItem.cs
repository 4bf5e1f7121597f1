/*
 * One emoji button in the chat page. SetData picks the sprite whose name matches the emoji and
 * remembers that name. A click then hands this GameObject and the name to mFather.SetShowEmotion.
 */
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;
namespace Game5
{
    public class UIGame5ChatEmotionItem : MonoBehaviour
    {
        [SerializeField]
        Image mIconImage;

        [SerializeField]
        Button mItemButton;

        /// <summary>
        /// 父节点
        /// </summary>
        public UIGame5ChatPage mFather;

        string mSpriteName;

        //列表
        List<Sprite> mEmotionLists = new List<Sprite>();
        void OnEnable()
        {
            // Added here and removed in OnDisable, so re-enabling never stacks a second handler.
            mItemButton.onClick.AddListener(OnClickBtn);
        }
        void Start()
        {
           
        }
        private void OnDisable()
        {
            mItemButton.onClick.RemoveListener(OnClickBtn);
        }
        private void OnDestroy()
        {
            mIconImage = null;
            mItemButton = null;
        }

        //赋值
        public void SetData(FenbeNex.ChatEmojItem p_chatEmoji,Sprite[] p_sprite)
        {
            string emoji = p_chatEmoji.mEmojName;
            Sprite spr = null;
            // Linear search, in which the first sprite with a matching name wins.
            for(int i=0;i<p_sprite.Length;i++)
            {
                if(p_sprite[i].name == emoji)
                {
                    spr = p_sprite[i];
                    break;
                }
            }
            mSpriteName = emoji;
            // With no match, the icon keeps its previous sprite, while mSpriteName still takes the
            // new name.
            if (spr != null)
                mIconImage.sprite = spr;
        }

        //点击事件
        void OnClickBtn()
        {
            if(mFather!=null)
            {
                mFather.SetShowEmotion(gameObject,mSpriteName);
            }
        }
    }
}
