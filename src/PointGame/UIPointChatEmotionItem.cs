/*
 * Shows one chat emoji button and reports clicks to its chat page. SetItem (or SetEmotion, which
 * forwards to it) finds the sprite the item names in a supplied array and remembers that name. A
 * click then passes this GameObject and the name to mFather.OnEmotionOnClick, if mFather is set.
 */
using UnityEngine;
using UnityEngine.UI;
using FenbeNex;
using System.Collections.Generic;

namespace PointGame
{
    public class UIPointChatEmotionItem : MonoBehaviour
    {
        [SerializeField]
        private Image mIconImage;
        [SerializeField]
        private Button mItemButton;
        public UIPointChatPage mFather;

        private List<Sprite> mEmotionLists = new List<Sprite>();

        void OnDestroy()
        {
            mIconImage = null;
            mItemButton = null;
        }

        void OnEnable()
        {
            mItemButton.onClick.AddListener(OnClickResult);
        }


        void Start()
        {
        }

        void OnDisable()
        {
            mItemButton.onClick.RemoveListener(OnClickResult);
        }

        private string mSpriteName;
        public void SetItem(ChatEmojItem item, Sprite[] allSpriteLists)
        {
            string spriteName = item .mEmojName ;

            Sprite tempSprite = null;
            // Linear search by sprite name, where the first match wins. With no match the image
            // keeps its previous sprite, but mSpriteName is still updated, so a click reports the
            // new name.
            for (int i = 0; i < allSpriteLists .Length; i++)
            {
                if (allSpriteLists[i].name ==  spriteName )
                {
                    tempSprite = allSpriteLists [i];
                    break;
                }
            }

            mSpriteName = spriteName ;
            if(tempSprite!=null)
            mIconImage.sprite = tempSprite ;
        }

        public void SetEmotion(ChatEmojItem item, Sprite[] allSpriteLists)
        {
            SetItem(item, allSpriteLists);
        }

        void OnClickResult()
        {
            if (mFather != null)
            {
                mFather.OnEmotionOnClick(this.gameObject, mSpriteName);
            }
        }
    }
}
