/*
 * Shows one preset chat message and sends it to the chat page when clicked. SetItem (or
 * SetCommonItem) stores the item and shows its localized text; a click passes this GameObject and
 * the shown text to mFather.OnShortMsgOnClick.
 */
using UnityEngine;
using UnityEngine.UI;
using FenbeNex;

namespace PointGame
{
    public class UIPointChatShortMsgItem : MonoBehaviour
    {
        [SerializeField]
        private Text mItemText;
        [SerializeField]
        private Button mItemButton;

        private ChatCommonItem mChatCommonItem;
        public UIPointChatPage mFather;

        void OnDisable()
        {
            mItemButton.onClick.RemoveListener(onClickRes);
        }
        public void SetItem(ChatCommonItem item)
        {
            mChatCommonItem = item;

            // mLocID is cast directly to LanguageId for the localization lookup.
            string content = LocManager.GetInstance().GetText((LanguageId)mChatCommonItem.mLocID);

            mItemText.text = content;
        }

        public void SetCommonItem(ChatCommonItem item)
        {
            SetItem(item);
        }


        void Start()
        {
        }
        private void OnEnable()
        {
            // The listener is added on every enable and removed in OnDisable, so a click
            // sends the message once.
            mItemButton.onClick.AddListener(onClickRes);
        }

        private void OnDestroy()
        {
        }

        void onClickRes()
        {
            // Clicks before SetItem has run, or with no mFather assigned, do nothing.
            if (mChatCommonItem != null)
            {
                if (mFather != null)
                {
                    mFather.OnShortMsgOnClick(this.gameObject, mItemText.text);
                }
            }
        }
    }
}
