/*
 * One button of the user bar, holding its selected flag and switching its mark, background and
 * label between a select and an unselect colour. UIPointUserBar drives it through Select, off,
 * IsSelect and Ripple.
 */
using UnityEngine;
using UnityEngine.UI;

namespace PointGame
{
    public class UIPointUserBarItem : MonoBehaviour
    {
        [SerializeField]
        private Image mButtonImage;
        [SerializeField]
        private Text mButtonText;
        [SerializeField]
        private Image mMarkImage;
        [SerializeField]
        private UnityEngine.Animator mAnimator;
        /// <summary>
        /// The default select tint is RGB 253, 222, 15 on a 0–255 scale, fully opaque, and the
        /// unselect tint is opaque white; both are serialized, so values set in the inspector
        /// override them.
        /// </summary>
        [SerializeField]
        private Color m_SelectCol = new Color(253 / 255.0f, 222 / 255.0f, 15 / 255.0f, 1);
        [SerializeField]
        private Color m_UnSelectCol = new Color(1, 1, 1, 1);

        private void Start()
        {

        }

        public bool IsSelect()
        {
            return mIsSelected;
        }

        /// <summary>
        /// Only Select and off change this flag, and IsSelect reports it.
        /// </summary>
        private bool mIsSelected = false;

        //选中
        public void Select()
        {
            // Each visual part is optional, and a null reference is skipped.
            mIsSelected = true;
            if (mMarkImage != null)
            {
                mMarkImage.color = m_SelectCol;
            }
            if (mButtonImage != null)
            {
                mButtonImage.color = m_SelectCol;
            }
            if (mButtonText != null)
            {
                mButtonText.color = m_SelectCol;
            }
        }

        //取消
        public void off()
        {
            mIsSelected = false;
            if (mMarkImage != null)
            {
                mMarkImage.color = m_UnSelectCol;
            }
            if (mButtonImage != null)
            {
                mButtonImage.color = m_UnSelectCol;
            }
            if (mButtonText != null)
            {
                mButtonText.color = m_UnSelectCol;
            }

            // Also hides the ripple effect by zeroing the alpha of the first child of the
            // animator's object, which therefore needs to carry an Image.
            if (mAnimator != null)
            {
                Image effectImage = mAnimator.gameObject.transform.GetChild(0).GetComponent<Image>();
                effectImage.color = new Color(1, 1, 1, 0);
            }
        }

        private void OnDisable()
        {

        }

        private void OnDestroy()
        {
            mButtonImage = null;
            mButtonText = null;
            mMarkImage = null;
            mAnimator = null;
        }

        //播放特效
        public void Ripple()
        {
            if (mAnimator != null)
            {
                // Restarts the state at time 0 on layer 0, so repeated clicks replay the ripple
                // from the beginning.
                mAnimator.Play("ui_quan", 0, 0);
            }

        }

        private void OnEnable()
        {
        }
    }
}
