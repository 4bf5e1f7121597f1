/*
 * Runs a four-page rules panel. Each arrow button's handler plays the click sound and shows
 * exactly one of the four page objects through ShowPages. When a second panel is linked in
 * mAnotherRulePageForVertical, the handler moves that panel to the same page, so both stay in
 * step. Listeners are attached in Start and removed in OnDestroy, and the close button dismisses
 * the prefab through UGUIHelper.
 */
using UnityEngine.UI;

namespace PointGame
{
    using UnityEngine;

    public class UIPointRulesPage : MonoBehaviour
    {
        [SerializeField] private Button mPage1RightBtn;
        [SerializeField] private Button mPage2LeftBtn;
        [SerializeField] private Button mPage2RightBtn;
        [SerializeField] private Button mPage3LeftBtn;
        [SerializeField] private Button mPage3RightBtn;
        [SerializeField] private Button mPage4LeftBtn;
        [SerializeField] private Button mCloseButton;
        [SerializeField] private GameObject mPg1;
        [SerializeField] private GameObject mPg2;
        [SerializeField] private GameObject mPg3;
        [SerializeField] private GameObject mPg4;
        /// <summary>
        /// Optional. When set, every navigation click also calls its ShowPages with the same flags.
        /// Only ShowPages is called on it, and ShowPages does not forward further, so two panels
        /// linked to each other cannot loop.
        /// </summary>
        [SerializeField] private UIPointRulesPage mAnotherRulePageForVertical;

        /// <summary>
        /// Connects each arrow to the handler for its target page; OnDestroy removes the same seven
        /// listeners.
        /// </summary>
        private void Start()
        {
            mPage1RightBtn.onClick.AddListener(OnPage1RightClick);
            mPage2LeftBtn.onClick.AddListener(OnPage2LeftClick);
            mPage2RightBtn.onClick.AddListener(OnPage2RightClick);
            mPage3LeftBtn.onClick.AddListener(OnPage3LeftClick);
            mPage3RightBtn.onClick.AddListener(OnPage3RightClick);
            mPage4LeftBtn.onClick.AddListener(OnPage4LeftClick);
            mCloseButton.onClick.AddListener(OnCloseClick);
        }

        /// <summary>
        /// Sets the four page objects exactly as ShowPages does, one flag per page in order.
        /// </summary>
        internal void bouj(bool showPage1, bool showPage2, bool showPage3, bool showPage4)
        {
            mPg1.SetActive(showPage1);
            mPg2.SetActive(showPage2);
            mPg3.SetActive(showPage3);
            mPg4.SetActive(showPage4);
        }

        /// <summary>
        /// Moves forward from page 2 to page 3; the linked panel is skipped when it is not
        /// assigned.
        /// </summary>
        private void OnPage2RightClick()
        {
            SoundManager.GetInstance().PlayEffect(LocManager.GetInstance().GetSoundName(DominoSoundId.DOMINO_CLICK));
            ShowPages(false, false, true, false);
            if (mAnotherRulePageForVertical != null)
            {
                mAnotherRulePageForVertical.ShowPages(false, false, true, false);
            }
        }

        /// <summary>
        /// Moves forward from page 3 to page 4, the last page, which has only a left button.
        /// </summary>
        private void OnPage3RightClick()
        {
            SoundManager.GetInstance().PlayEffect(LocManager.GetInstance().GetSoundName(DominoSoundId.DOMINO_CLICK));
            ShowPages(false, false, false, true);
            if (mAnotherRulePageForVertical != null)
            {
                mAnotherRulePageForVertical.ShowPages(false, false, false, true);
            }
        }

        /// <summary>
        /// Moves back from page 3 to page 2.
        /// </summary>
        private void OnPage3LeftClick()
        {
            SoundManager.GetInstance().PlayEffect(LocManager.GetInstance().GetSoundName(DominoSoundId.DOMINO_CLICK));
            ShowPages(false, true, false, false);
            if (mAnotherRulePageForVertical != null)
            {
                mAnotherRulePageForVertical.ShowPages(false, true, false, false);
            }
        }

        /// <summary>
        /// Closes through UGUIHelper using its RulesPagePrefab; the linked panel is not touched
        /// here.
        /// </summary>
        private void OnCloseClick()
        {
            SoundManager.GetInstance().PlayEffect(LocManager.GetInstance().GetSoundName(DominoSoundId.DOMINO_CLICK));
            UGUIHelper.ClosePage(UGUIHelper.GetInstance().RulesPagePrefab);
        }

        /// <summary>
        /// Moves back from page 2 to page 1, the first page, which has only a right button.
        /// </summary>
        private void OnPage2LeftClick()
        {
            SoundManager.GetInstance().PlayEffect(LocManager.GetInstance().GetSoundName(DominoSoundId.DOMINO_CLICK));
            ShowPages(true, false, false, false);
            if (mAnotherRulePageForVertical != null)
            {
                mAnotherRulePageForVertical.ShowPages(true, false, false, false);
            }
        }

        private void OnDestroy()
        {
            mPage1RightBtn.onClick.RemoveListener(OnPage1RightClick);
            mPage2LeftBtn.onClick.RemoveListener(OnPage2LeftClick);
            mPage2RightBtn.onClick.RemoveListener(OnPage2RightClick);
            mPage3LeftBtn.onClick.RemoveListener(OnPage3LeftClick);
            mPage3RightBtn.onClick.RemoveListener(OnPage3RightClick);
            mPage4LeftBtn.onClick.RemoveListener(OnPage4LeftClick);
            mCloseButton.onClick.RemoveListener(OnCloseClick);
        }

        /// <summary>
        /// Each flag maps to one page object, and the handlers pass exactly one true so a single
        /// page shows. For example, (false, true, false, false) leaves only mPg2 active; all false
        /// hides every page.
        /// </summary>
        internal void ShowPages(bool showPage1, bool showPage2, bool showPage3, bool showPage4)
        {
            mPg1.SetActive(showPage1);
            mPg2.SetActive(showPage2);
            mPg3.SetActive(showPage3);
            mPg4.SetActive(showPage4);
        }

        /// <summary>
        /// Moves forward from page 1 to page 2.
        /// </summary>
        private void OnPage1RightClick()
        {
            SoundManager.GetInstance().PlayEffect(LocManager.GetInstance().GetSoundName(DominoSoundId.DOMINO_CLICK));
            ShowPages(false, true, false, false);
            if (mAnotherRulePageForVertical != null)
            {
                mAnotherRulePageForVertical.ShowPages(false, true, false, false);
            }
        }

        /// <summary>
        /// Moves back from page 4 to page 3.
        /// </summary>
        private void OnPage4LeftClick()
        {
            SoundManager.GetInstance().PlayEffect(LocManager.GetInstance().GetSoundName(DominoSoundId.DOMINO_CLICK));
            ShowPages(false, false, true, false);
            if (mAnotherRulePageForVertical != null)
            {
                mAnotherRulePageForVertical.ShowPages(false, false, true, false);
            }
        }
    }
}
