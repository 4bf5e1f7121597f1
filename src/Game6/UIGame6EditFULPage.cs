/*
 * Runs a selection dialog in which one button of the serialized array is marked as chosen by
 * swapping its Image sprite between two sprites, and Confirm sends the chosen button's GameObject
 * name, parsed as an integer, to UIGame6Root.SendFullVal. The caller must first pick the starting
 * button with OpenEidtFULPage or SelectRoomButton, which takes a 1-based index. Clicks then move
 * the mark through HandleSelectEvent, which keeps mSelectBtn as the single marked button. Start
 * wires the click handlers, and OnDestroy removes them and clears the references.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Game6
{
    public class UIGame6EditFULPage : UIGame6DialogBase
    {
        #region SerializeField
        [SerializeField]
        private GameObject mUIRootObj;
        [SerializeField]
        private Button mCloseButton;
        [SerializeField]
        private Button mBkgButton;
        [SerializeField]
        private Button[] mSelectButton;
        [SerializeField]
        private Button mConfirmButton;
        [SerializeField]
        private Sprite mSelectSp;
        [SerializeField]
        private Sprite mUnSelectSp;
        #endregion


        /// <summary>
        /// The button currently showing mSelectSp; HandleConfirmEvent reads its name, so it must be
        /// set before Confirm is pressed.
        /// </summary>
        private Button mSelectBtn;

        private void RemoveButtonListener()
        {
            mCloseButton.onClick.RemoveListener(HandleCloseEvent);
            mCloseButton = null;

            mBkgButton.onClick.RemoveListener(HandleCloseEvent);
            mBkgButton = null;

            for (int i = 0; i < mSelectButton.Length; i++)
            {
                int index = i;
                mSelectButton[i].onClick.RemoveListener(() =>
                {
                    HandleSelectEvent(mSelectButton[index]);
                });
                mSelectButton[i] = null;
            }
            mSelectButton = null;
            mConfirmButton.onClick.RemoveListener(HandleConfirmEvent);
            mConfirmButton = null;
        }

        private void HandleConfirmEvent()
        {
            SoundManager.GetInstance().PlayEffect(LocManager.GetInstance().GetSoundName(SoundType.SevenPoker_CLICK));
            HandleCloseEvent();
            // The selected button's GameObject name must be a plain integer string such as "3", or
            // int.Parse throws; the page is closed before the value is sent, and the selection is
            // cleared afterwards.
            UIGame6Root.GetInstance().SendFullVal(int.Parse(mSelectBtn.name));
            mSelectBtn = null;
        }
        private void OnDestroy()
        {
            base.OnDestroy();
            RemoveButtonListener();
        }

        public void SelectRoomButton(int _gameID)
        {
            // The index is 1-based, so 1 maps to mSelectButton[0]; because ChangeButtonSelect
            // toggles rather than sets, the button is expected to start with the unselected
            // sprite.
            mSelectBtn = mSelectButton[_gameID - 1];
            ChangeButtonSelect(mSelectButton[_gameID - 1]);
        }


        void ChangeButtonSelect(Button _btn)
        {
            if (_btn != null)
            {
                Image Img = _btn.gameObject.GetComponent<Image>();
                // Toggles rather than assigns: a button already showing mSelectSp gets
                // mUnSelectSp, and any other sprite becomes mSelectSp.
                if (Img.sprite == mSelectSp) Img.sprite = mUnSelectSp;
                else Img.sprite = mSelectSp;
            }
        }
        public void OpenEidtFULPage(int _index)
        {
            mSelectBtn = mSelectButton[_index - 1];
            ChangeButtonSelect(mSelectButton[_index - 1]);
        }
        // Use this for initialization
        void Start()
        {
            base.Start();
            AddButtonListener();
        }

        private void HandleSelectEvent(Button _btn)
        {
            SoundManager.GetInstance().PlayEffect(LocManager.GetInstance().GetSoundName(SoundType.SevenPoker_CLICK));
            // The previous button is toggled off first and the clicked one toggled on; clicking
            // the already selected button toggles it twice, so it stays selected, and a null
            // mSelectBtn is skipped by ChangeButtonSelect.
            ChangeButtonSelect(mSelectBtn);
            ChangeButtonSelect(_btn);
            mSelectBtn = _btn;
        }

        private void HandleCloseEvent()
        {
            SoundManager.GetInstance().PlayEffect(LocManager.GetInstance().GetSoundName(SoundType.SevenPoker_CLOSE));
            UIManager.ClosePage(UIGame6Config.S_GAME6_EDITFULPAGE);
        }

        private void AddButtonListener()
        {
            mCloseButton.onClick.AddListener(HandleCloseEvent);
            mBkgButton.onClick.AddListener(HandleCloseEvent);

            for (int i = 0; i < mSelectButton.Length; i++)
            {
                int index = i;
                mSelectButton[i].onClick.AddListener(() =>
                {
                    HandleSelectEvent(mSelectButton[index]);
                });
            }
            mConfirmButton.onClick.AddListener(HandleConfirmEvent);
        }
    }
}
