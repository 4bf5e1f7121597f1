/*
 * One row of a five-dragon room list. SetItem or SetRoomData fills the room number, the bzg name
 * and two money values, and keeps the room ID for the click handler. The play button shows PLAY
 * when bzg is empty and VIEW otherwise. Start subscribes OnPlayButtonClick to the button and
 * OnDestroy removes it again; a click stores a PlayerPrefs flag, plays the click sound and asks
 * LobbyManager to enter the stored room. The sprite helpers fill a root's child Images from a
 * sprite array, cloning the first child when there are too few.
 */
namespace Game17New
{
    using UnityEngine;
    using UnityEngine.Events;
    using UnityEngine.UI;

    internal sealed class UIRoomDragonNewPageItem : MonoBehaviour
    {
        [SerializeField]
        private Text m_NumText;
        [SerializeField]
        private Text m_NickNameText;
        [SerializeField]
        private Text m_PlayBtnText;
        [SerializeField]
        private Text m_MinorText;
        [SerializeField]
        private Text m_MiniText;
        [SerializeField]
        private Image m_BkgImage;
        [SerializeField]
        private Image m_PlayBtnOnImage;
        [SerializeField]
        private Button m_PlayButton;
        [SerializeField]
        private GameObject m_MinorRoot;
        [SerializeField]
        private GameObject m_MiniRoot;
        /// <summary>
        /// Room number copied from the data by the fill methods; the click handler sends it to
        /// EnterRoom as a string, so a click before any fill sends "0".
        /// </summary>
        private int _roomId;
        /// <summary>
        /// Stays -1 until a fill call sets it; Index and ItemIndex both read and write this same
        /// field.
        /// </summary>
        private int _index = -1;

        /// <summary>
        /// Label colour for the PLAY state; m_ButtonViewColor below is used for VIEW.
        /// </summary>
        [SerializeField]
        private Color m_ButtonPlayColor = Color.black;
        [SerializeField]
        private Color m_ButtonViewColor = Color.white;

        /// <summary>
        /// Fills the row for position index; returns false when the row's GameObject name already
        /// equals index, but still refreshes the fields so changed room data is shown.
        /// </summary>
        internal bool SetItem(int index, UIRoomDragonNewPage.a room)
        {
            base.gameObject.SetActive(true);
            // The old name is compared before the next line overwrites it, and that comparison
            // alone decides the return value: a row already named "3" and refilled for index 3
            // returns false.
            bool sameIndex = base.gameObject.name.CompareTo(index.ToString()) == 0;
            base.name = index.ToString();
            // Only even rows show the background, giving stripes: rows 0, 2 and 4 on, rows 1 and 3
            // off.
            this.m_BkgImage.enabled = (index % 2) == 0;
            this.m_NumText.text = room.roomId.ToString();
            this.m_NickNameText.text = room.bzg;
            this.m_MinorText.text = MoneyFormat.Format(room.bzh);
            this.m_MiniText.text = MoneyFormat.Format(room.bzi);
            // An empty or null bzg makes the button PLAY; any nonempty bzg shows VIEW.
            this.SetPlayButtonState(string.IsNullOrEmpty(room.bzg));
            this._roomId = room.roomId;
            this._index = index;
            return !sameIndex;
        }

        /// <summary>
        /// Same body as SetItem, including the name-based return value; a change to one must be mirrored in
        /// the other to keep both callers consistent.
        /// </summary>
        internal bool SetRoomData(int index, UIRoomDragonNewPage.a room)
        {
            base.gameObject.SetActive(true);
            bool sameIndex = base.gameObject.name.CompareTo(index.ToString()) == 0;
            base.name = index.ToString();
            this.m_BkgImage.enabled = (index % 2) == 0;
            this.m_NumText.text = room.roomId.ToString();
            this.m_NickNameText.text = room.bzg;
            this.m_MinorText.text = MoneyFormat.Format(room.bzh);
            this.m_MiniText.text = MoneyFormat.Format(room.bzi);
            this.SetPlayButtonState(string.IsNullOrEmpty(room.bzg));
            this._roomId = room.roomId;
            this._index = index;
            return !sameIndex;
        }

        /// <summary>
        /// Enables the highlight image and switches the label text and colour between PLAY and
        /// VIEW; SetPlayButtonState has the same body and is the one the fill methods call.
        /// </summary>
        private void SetPlayState(bool canPlay)
        {
            this.m_PlayBtnOnImage.enabled = canPlay;
            this.m_PlayBtnText.text = canPlay ? "PLAY" : "VIEW";

            this.m_PlayBtnText.color = canPlay ? m_ButtonPlayColor : m_ButtonViewColor;
        }

        /// <summary>
        /// Matches the child Images of root, inactive ones included because of the true argument,
        /// one to one with sprites. A null array hides every child. Missing Images are cloned from
        /// the first child, and Images beyond the sprite count are hidden. With 2 children and 4
        /// sprites it clones 2 and shows all 4. With 5 children and 3 sprites it shows 3 and hides
        /// 2.
        /// </summary>
        private void SetSprites(GameObject root, Sprite[] sprites)
        {
            Image[] imageArray = root.GetComponentsInChildren<Image>(true);
            if (sprites == null)
            {
                for (int i = 0; i < imageArray.Length; i++)
                {
                    imageArray[i].gameObject.SetActive(false);
                }
                return;
            }
            if (imageArray.Length < sprites.Length)
            {
                // The first child is the clone template, so root needs at least one child Image
                // whenever there are more sprites than Images.
                Image[] imageArray2 = this.CreateImages(imageArray[0].gameObject, sprites.Length - imageArray.Length);
                // Old Images come first and clones after them, so position j lines up with
                // sprites[j].
                Image[] destinationArray = new Image[sprites.Length];
                imageArray.CopyTo(destinationArray, 0);
                imageArray2.CopyTo(destinationArray, imageArray.Length);
                imageArray = destinationArray;
            }
            for (int j = 0; j < imageArray.Length; j++)
            {
                if (j < sprites.Length)
                {
                    imageArray[j].sprite = sprites[j];
                    imageArray[j].gameObject.SetActive(true);
                }
                else
                {
                    imageArray[j].gameObject.SetActive(false);
                }
            }
        }

        /// <summary>
        /// Instantiates count copies of template under the template's parent, activates them and
        /// returns their Image components; CreateImages has the same body and is the one the sprite
        /// methods call.
        /// </summary>
        private UnityEngine.UI.Image[] CloneImages(GameObject template, int count)
        {
            Image[] imageArray = new Image[count];
            for (int i = 0; i < count; i++)
            {
                GameObject gameObject = UnityEngine.Object.Instantiate<GameObject>(template, template.transform.parent);
                // Each clone starts at its parent's origin with unit scale, whatever the
                // template's own transform was.
                gameObject.transform.localScale = Vector3.one;
                gameObject.transform.localPosition = Vector3.zero;
                gameObject.SetActive(true);
                imageArray[i] = gameObject.GetComponent<Image>();
            }
            return imageArray;
        }

        /// <summary>
        /// Index and ItemIndex are two names for the same _index field.
        /// </summary>
        public int Index
        {
            get { return this._index; }
            set { this._index = value; }
        }

        /// <summary>
        /// Subscribes the click handler the same way Start does.
        /// </summary>
        private void AddPlayListener()
        {
            if (this.m_PlayButton != null)
            {
                this.m_PlayButton.onClick.AddListener(new UnityAction(this.OnPlayButtonClick));
            }
        }

        /// <summary>
        /// Same steps as OnDestroy: unsubscribe the click handler, then drop the references.
        /// m_NickNameText, m_MinorText and m_MiniText are left set.
        /// </summary>
        private void ReleaseReferences()
        {
            if (this.m_PlayButton != null)
            {
                // A new delegate for the same instance method compares equal to the one added, so
                // this removes that subscription.
                this.m_PlayButton.onClick.RemoveListener(new UnityAction(this.OnPlayButtonClick));
                this.m_PlayButton = null;
            }
            this.m_NumText = null;
            this.m_PlayBtnText = null;
            this.m_BkgImage = null;
            this.m_PlayBtnOnImage = null;
            this.m_MinorRoot = null;
            this.m_MiniRoot = null;
            this.m_PlayButton = null;
        }

        /// <summary>
        /// Does what OnPlayButtonClick does, except that it does not write the guide flag to
        /// PlayerPrefs.
        /// </summary>
        private void OnPlayClick()
        {
            print("enter room : " + base.name);
            MonoSingleton<SoundManager>.GetInstance().PlayEffect(MonoSingleton<LocManager>.GetInstance().GetSoundName(SoundType.SevenPoker_CLICK));
            MonoSingleton<LobbyManager>.GetInstance().EnterRoom(UIRoomSlotMachine.GameDragonId, this._roomId.ToString(), -1L);
        }

        public int ItemIndex
        {
            get { return this._index; }
            set { this._index = value; }
        }

        private void SetPlayButtonState(bool canPlay)
        {
            this.m_PlayBtnOnImage.enabled = canPlay;
            this.m_PlayBtnText.text = canPlay ? "PLAY" : "VIEW";
            this.m_PlayBtnText.color = canPlay ? m_ButtonPlayColor : m_ButtonViewColor;
        }

        private void ApplySprites(GameObject root, Sprite[] sprites)
        {
            Image[] imageArray = root.GetComponentsInChildren<Image>(true);
            if (sprites == null)
            {
                for (int i = 0; i < imageArray.Length; i++)
                {
                    imageArray[i].gameObject.SetActive(false);
                }
                return;
            }
            if (imageArray.Length < sprites.Length)
            {
                Image[] imageArray2 = this.CreateImages(imageArray[0].gameObject, sprites.Length - imageArray.Length);
                Image[] destinationArray = new Image[sprites.Length];
                imageArray.CopyTo(destinationArray, 0);
                imageArray2.CopyTo(destinationArray, imageArray.Length);
                imageArray = destinationArray;
            }
            for (int j = 0; j < imageArray.Length; j++)
            {
                if (j < sprites.Length)
                {
                    imageArray[j].sprite = sprites[j];
                    imageArray[j].gameObject.SetActive(true);
                }
                else
                {
                    imageArray[j].gameObject.SetActive(false);
                }
            }
        }

        private UnityEngine.UI.Image[] CreateImages(GameObject template, int count)
        {
            Image[] imageArray = new Image[count];
            for (int i = 0; i < count; i++)
            {
                GameObject gameObject = UnityEngine.Object.Instantiate<GameObject>(template, template.transform.parent);
                gameObject.transform.localScale = Vector3.one;
                gameObject.transform.localPosition = Vector3.zero;
                gameObject.SetActive(true);
                imageArray[i] = gameObject.GetComponent<Image>();
            }
            return imageArray;
        }

        /// <summary>
        /// Plays the click sound, then asks the lobby to enter this row's room; -1 is passed as the
        /// third argument unchanged. A room entered ends the five-dragon guide: the table and the hub
        /// are the new five-dragon's from then on.
        /// </summary>
        private void OnPlayButtonClick()
        {
            print("enter room : " + base.name);
            PlayerPrefs.SetInt(LobbySlotScrollView.FiveDragonGuideKey, 1);
            MonoSingleton<SoundManager>.GetInstance().PlayEffect(MonoSingleton<LocManager>.GetInstance().GetSoundName(SoundType.SevenPoker_CLICK));
            // The game is identified by UIRoomSlotMachine.GameDragonId and the room by the ID
            // stored at the last fill.
            MonoSingleton<LobbyManager>.GetInstance().EnterRoom(UIRoomSlotMachine.GameDragonId, this._roomId.ToString(), -1L);
        }

        /// <summary>
        /// Removes the listener Start added and clears the references so the destroyed row keeps no
        /// links to its UI objects.
        /// </summary>
        private void OnDestroy()
        {
            if (this.m_PlayButton != null)
            {
                this.m_PlayButton.onClick.RemoveListener(this.OnPlayButtonClick);
                this.m_PlayButton = null;
            }
            this.m_NumText = null;
            this.m_PlayBtnText = null;
            this.m_BkgImage = null;
            this.m_PlayBtnOnImage = null;
            this.m_MinorRoot = null;
            this.m_MiniRoot = null;
            this.m_PlayButton = null;
        }

        /// <summary>
        /// Subscribes the click handler once when the row starts; OnDestroy removes it.
        /// </summary>
        private void Start()
        {
            if (this.m_PlayButton != null)
            {
                this.m_PlayButton.onClick.AddListener(this.OnPlayButtonClick);
            }
        }
    }
}
