/*
 * Shows a rules panel made of three page objects, of which the buttons keep only one visible at a
 * time. Start attaches a handler to each of the five serialized buttons, and OnDestroy detaches
 * those same handlers. Every page switch goes through SetPgAct, which plays the click sound and
 * then sets the active state of all three pages together. The close button hands the page back to
 * UIManager through its rules page key.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Game6
{
    public class UIGame6RulesPage : MonoBehaviour
    {
        private void P1ToP2() {
            SetPgAct(false, true, false, false);
        }
        private void P4ToP3() {
            SetPgAct(false, false, true, false);
        }
        private void P2ToP1() {
            SetPgAct(true, false, false, false);
        }
        private void P2ToP3() {
            SetPgAct(false, false, true, false);
        }

        [SerializeField]
        private Button mPage1RightBtn;
        [SerializeField]
        private Button mPage2LeftBtn;
        [SerializeField]
        private Button mPage2RightBtn;
        [SerializeField]
        private Button mPage3LeftBtn;
        [SerializeField]
        private Button mCloseButton;

        [SerializeField]
        private GameObject mPg1;
        [SerializeField]
        private GameObject mPg2;
        [SerializeField]
        private GameObject mPg3;

        /// <summary>
        /// Each RemoveListener passes the same method that Start added for that button, so the
        /// delegates match and the buttons hold no handlers that point at a destroyed page.
        /// </summary>
        private void OnDestroy() {
            mPage1RightBtn.onClick.RemoveListener(P1ToP2);
            mPage2LeftBtn.onClick.RemoveListener(P2ToP1);
            mPage2RightBtn.onClick.RemoveListener(P2ToP3);
            mPage3LeftBtn.onClick.RemoveListener(P3ToP2);
            mCloseButton.onClick.RemoveListener(Close);
        }

        /// <summary>
        /// The sound plays before the pages change, so each switch is audible. Parameters a, b and
        /// c map in order to pages 1, 2 and 3, so a call with (false, true, false, false) leaves
        /// only page 2 active.
        /// </summary>
        private void SetPgAct(bool a, bool b, bool c, bool d) {
            MonoSingleton<SoundManager>.GetInstance().PlayEffect(MonoSingleton<LocManager>.GetInstance().GetSoundName(SoundType.SevenPoker_CLICK));
            mPg1.SetActive(a);
            mPg2.SetActive(b);
            mPg3.SetActive(c);
        }

        /// <summary>
        /// Closing goes through UIManager.ClosePage with the rules page key rather than deactivating this object
        /// directly.
        /// </summary>
        private void Close() {
            MonoSingleton<SoundManager>.GetInstance().PlayEffect(MonoSingleton<LocManager>.GetInstance().GetSoundName(SoundType.SevenPoker_CLICK));
            UIManager.ClosePage(UIGame6Config.S_GAME6_RULERPAGE);
        }
      
        private void P3ToP4() {
            SetPgAct(false, false, false, true);
        }
        /// <summary>
        /// Page 3 gets only a left button here, so page 3 is the last page the buttons can reach.
        /// </summary>
        private void Start() {
            mPage1RightBtn.onClick.AddListener(P1ToP2);
            mPage2LeftBtn.onClick.AddListener(P2ToP1);
            mPage2RightBtn.onClick.AddListener(P2ToP3);
            mPage3LeftBtn.onClick.AddListener(P3ToP2);
            mCloseButton.onClick.AddListener(Close);
        }

        private void P3ToP2() {
            SetPgAct(false, true, false, false);
        }
    }
}
