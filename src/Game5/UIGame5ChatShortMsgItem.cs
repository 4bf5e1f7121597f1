/*
 * A preset chat phrase button. SetData stores the item and shows its text, localized through
 * LocManager by mLocID. A click sends that shown text and this GameObject to
 * mFather.SetShowChatText.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Game5
{
    public class UIGame5ChatShortMsgItem : MonoBehaviour
    {
        [SerializeField]
        Text mItemText;
        [SerializeField]
        Button mItemButton;

        FenbeNex.ChatCommonItem mChatCommonItem;

        /// <summary>
        /// 父节点
        /// </summary>
        public UIGame5ChatPage mFather;
        #region mono
        void Start()
        {

        }

        private void OnDestroy()
        {
            
        }
        #endregion

        public void SetData(FenbeNex.ChatCommonItem p_commonItem)
        {
            mChatCommonItem = p_commonItem;

            string p_shortText = MonoSingleton<LocManager>.GetInstance().GetText((LanguageId)mChatCommonItem.mLocID);
            mItemText.text = p_shortText;
        }

        void OnClickBtn()
        {
            // Clicks are ignored until SetData has run and a parent is assigned.
            if(mChatCommonItem!=null&&mFather!=null)
            {
                mFather.SetShowChatText(gameObject, mItemText.text);
            }
        }

        private void OnEnable()
        {
            // Paired with OnDisable, so repeated enabling keeps a single listener.
            mItemButton.onClick.AddListener(OnClickBtn);
        }

        private void OnDisable()
        {
            mItemButton.onClick.RemoveListener(OnClickBtn);
        }
    }
}
