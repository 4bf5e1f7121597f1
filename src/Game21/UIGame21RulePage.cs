/*
 * Runs a rules page with two paged views, one per screen orientation, and close buttons that play
 * a click sound and then close the page through UIManager. On enable, the close listeners are
 * attached, both views are started and reset to page 0, and an orientation listener is registered.
 * On disable, the close-button listeners are removed. When the orientation changes, the view
 * becoming active jumps to the page index the other view is showing, so the reader keeps their
 * place.
 */
using Game17;
using UnityEngine;
using UnityEngine.UI;

namespace Game21
{
    internal sealed class UIGame21RulePage : MonoBehaviour
    {
        [SerializeField]
        private Button m_RuleCloseButton;

        [SerializeField]
        private ViewForDragons m_ViewForDragon;

        [SerializeField]
        private Button m_RuleCloseButtonV;

        [SerializeField]
        private ViewForDragons m_ViewForDragonV;

        [SerializeField]
        private UIWhirlScp m_whirlScp;

        private void MyAwake()
        {
            if (m_RuleCloseButton != null)
            {
                m_RuleCloseButton.onClick.RemoveAllListeners();
            }
        }

        private void CloseAction()
        {
            MonoSingleton<SoundManager>.GetInstance().PlayEffect(MonoSingleton<LocManager>.GetInstance().GetSoundName(SFX.BIRDSPARTY_BUTTON_CLICL));
            UIManager.ClosePage(UIManager.UIGame21RulePagePath);
        }

        /// <summary>
        /// Plays the button click effect first, then asks UIManager to close this page by its
        /// registered path.
        /// </summary>
        private void OnCloseAction()
        {
            MonoSingleton<SoundManager>.GetInstance().PlayEffect(MonoSingleton<LocManager>.GetInstance().GetSoundName(SFX.BIRDSPARTY_BUTTON_CLICL));
            UIManager.ClosePage(UIManager.UIGame21RulePagePath);
        }

        /// <summary>
        /// Removing all listeners here pairs with the AddListener calls in OnEnable, so re-enabling
        /// the page does not stack extra close handlers on each button.
        /// </summary>
        private void OnDisable()
        {
            if (m_RuleCloseButton != null)
            {
                m_RuleCloseButton.onClick.RemoveAllListeners();
            }
            if (m_RuleCloseButtonV != null)
            {
                m_RuleCloseButtonV.onClick.RemoveAllListeners();
            }
        }

        public UIGame21RulePage()
        {
        }

        /// <summary>
        /// Copies the page index across views: switching to Horizontal moves the horizontal view to
        /// the vertical view's current index, and Vertical does the reverse; any other mode changes
        /// nothing.
        /// </summary>
        private void OnHViewChangeAction(UIWhirlScp.WindowsMode viewType)
        {
            if (viewType == UIWhirlScp.WindowsMode.Horizontal)
            {
                m_ViewForDragon.GoToPage(m_ViewForDragonV.GetCurrentIndex());
            }
            else if (viewType == UIWhirlScp.WindowsMode.Vertical)
            {
                m_ViewForDragonV.GoToPage(m_ViewForDragon.GetCurrentIndex());
            }
        }

        private void OnViewChangeAction(UIWhirlScp.WindowsMode viewType)
        {
            if (viewType == UIWhirlScp.WindowsMode.Horizontal)
            {
                m_ViewForDragon.GoToPage(m_ViewForDragonV.GetCurrentIndex());
            }
            else if (viewType == UIWhirlScp.WindowsMode.Vertical)
            {
                m_ViewForDragonV.GoToPage(m_ViewForDragon.GetCurrentIndex());
            }
        }

        /// <summary>
        /// Each serialized reference is null-checked, so a prefab that wires only one layout still
        /// enables without errors.
        /// </summary>
        private void OnEnable()
        {
            if (m_RuleCloseButton != null)
            {
                m_RuleCloseButton.onClick.AddListener(OnCloseAction);
            }
            if (m_RuleCloseButtonV != null)
            {
                m_RuleCloseButtonV.onClick.AddListener(OnCloseAction);
            }
            if (m_ViewForDragon != null)
            {
                // Start the view, then reset it to page 0 so each opening of the page begins at
                // the first rules page.
                m_ViewForDragon.MyStart();
                m_ViewForDragon.GoToPage(0);
            }
            if (m_ViewForDragonV != null)
            {
                m_ViewForDragonV.MyStart();
                m_ViewForDragonV.GoToPage(0);
            }
            if (m_whirlScp != null)
            {
                m_whirlScp.AddOrientationChangeListener(OnHViewChangeAction);
            }
        }

        private void MyStart()
        {
            if (m_RuleCloseButton != null)
            {
                m_RuleCloseButton.onClick.AddListener(OnCloseAction);
            }
            if (m_RuleCloseButtonV != null)
            {
                m_RuleCloseButtonV.onClick.AddListener(OnCloseAction);
            }
            if (m_ViewForDragon != null)
            {
                m_ViewForDragon.MyStart();
                m_ViewForDragon.GoToPage(0);
            }
            if (m_ViewForDragonV != null)
            {
                m_ViewForDragonV.MyStart();
                m_ViewForDragonV.GoToPage(0);
            }
            if (m_whirlScp != null)
            {
                m_whirlScp.AddOrientationChangeListener(OnHViewChangeAction);
            }
        }
    }
}
