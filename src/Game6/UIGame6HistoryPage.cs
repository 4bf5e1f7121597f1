/*
 * Shows a history popup for one room: OpenHistoryPage or QueryHistory hides both panels, shows the
 * room number and sends a JSON history query over LMNetManager. When the global
 * RECV_GAMEHISTORY_POKER7 event arrives, HandleQueryHistoryEvent turns each JSON entry into a
 * HistoryItem and rebuilds the list. It then labels the left-hand buttons and sizes the scroll
 * content in CreateItemButton, and shows the first entry's details on the right. Clicking a
 * left-hand button highlights it and calls SetHistoryItem, which fills the texts and card images.
 * historyItemsLst is the shared state between the event handler and the click handlers, so a click
 * before any reply has arrived finds it null.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Game6
{
    public class UIGame6HistoryPage : MonoBehaviour
    {
        #region SerializeField
        [SerializeField]
        private Button mCloseButton;
        [SerializeField]
        private Button mMaskButton;
        [SerializeField]
        private Button[] mLeftButtonArray;
        [SerializeField]
        private GameObject mItemButtonObj;
        [SerializeField]
        private GameObject mLeftRootObj;
        [SerializeField]
        private GameObject mRightRootObj;
        [SerializeField]
        private RectTransform mContenRect;
        [SerializeField]
        private Image[] mCardImage;
        [SerializeField]
        private Text mPlayerText;
        [SerializeField]
        private Text mTypeText;
        [SerializeField]
        private Text mBetText;
        [SerializeField]
        private Text mScoreText;
        [SerializeField]
        private Text mDateText;
        [SerializeField]
        private Text mHistoryIdText;
        [SerializeField]
        private Text mPeriodeText;

        #endregion

        /// <summary>
        /// One row of history as displayed: Card holds the card codes drawn in the card slots, and
        /// KeyCard holds the codes shown at full brightness.
        /// </summary>
        public struct HistoryItem
        {
            public int Periode;
            public string PlayerName;
            public string Tipe;
            public long Bet;
            public long Score;
            public string Date;
            public int[] Card;
            public int[] KeyCard;
        }
        /// <summary>
        /// Rebuilt on every history reply, ordered from the last entry of the server list to the
        /// first; index i matches mLeftButtonArray[i].
        /// </summary>
        private List<HistoryItem> historyItemsLst;

        private void OnDestroy()
        {
            RemoveButtonListener();
            mMaskButton = null;
            mHistoryIdText = null;
            mCardImage = null;
            mItemButtonObj = null;
            mLeftRootObj = null;
            mRightRootObj = null;
            mPlayerText = null;
            mTypeText = null;
            mBetText = null;
            mScoreText = null;
            mDateText = null;
            mPeriodeText = null;
            // The global notifier is looked up with GetInstanceWithoutCreate first, and the
            // listener is removed only when an instance already exists.
            if (GlobalEventNotify.GetInstanceWithoutCreate() !=null)
            {
                GlobalEventNotify.GetInstance().RemoveEventListener(GlobalEventType.RECV_GAMEHISTORY_POKER7, HandleQueryHistoryEvent);
            }
        }

        

        void HandleHitstoryItemShowEvent(int index)
        {
            if (historyItemsLst.Count == 0)
            {
                return;
            }
            // Only the first child Image of the chosen button is enabled, and the same child is
            // disabled on every other button, so one row is marked at a time.
            for (int i = 0; i < mLeftButtonArray.Length; i++)
            {
                if (i == index)
                {
                    mLeftButtonArray[i].transform.GetChild(0).GetComponent<Image>().enabled = true;
                }
                else
                {
                    mLeftButtonArray[i].transform.GetChild(0).GetComponent<Image>().enabled = false;

                }
            }
            SetHistoryItem(historyItemsLst[Mathf.Clamp(index, 0, historyItemsLst.Count)]);
        }

        private void AddButtonListener()
        {
            mCloseButton.onClick.AddListener(HandleCloseEvent);
            mMaskButton.onClick.AddListener(HandleCloseEvent);
            for (int i = 0; i < mLeftButtonArray.Length; i++)
            {
                int index = i;
                mLeftButtonArray[index].onClick.AddListener(
                  () =>
                  {
                      HandleHitstoryItemShowEvent(index);
                  });
            }
        }


        void SetHistoryItem(HistoryItem _item)
        {
            // The period text is optional; the Unity object check skips it when it is unassigned
            // or destroyed.
            if (mPeriodeText)
            {
                mPeriodeText.text = UIGame6Config.GetPeriodeStr(_item.Periode);
            }
            mPlayerText.text = _item.PlayerName;

            mBetText.text = LocManager.GetInstance().GetText(Game6TextId.KEY_GAME6_HISTORYPAGE_BET) + MoneyFormat.Format(_item.Bet); ;
            mScoreText.text = LocManager.GetInstance().GetText(Game6TextId.KEY_GAME6_HISTORYPAGE_SCORE) + MoneyFormat.Format(_item.Score); ;

            mDateText.text = LocManager.GetInstance().GetText(Game6TextId.KEY_GAME6_HISTORYPAGE_DATE) + _item.Date;

            // Widens the player name RectTransform to the text's preferred width while keeping its
            // height.
            mPlayerText.GetComponent<RectTransform>().sizeDelta = new Vector2(mPlayerText.preferredWidth, mPlayerText.GetComponent<RectTransform>().sizeDelta.y);
            // Any type other than these seven codes is wrapped in a red rich-text color tag; the
            // seven listed codes are shown in the default color.
            if (_item.Tipe.CompareTo("m4K") != 0 && _item.Tipe.CompareTo("m4Kf") != 0
                    && _item.Tipe.CompareTo("4K") != 0 && _item.Tipe.CompareTo("4Kf") != 0
                    && _item.Tipe.CompareTo("FUL") != 0 && _item.Tipe.CompareTo("JP4K") != 0 && _item.Tipe.CompareTo("JP4Kf") != 0)
            {
                mTypeText.text = LocManager.GetInstance().GetText(Game6TextId.KEY_GAME6_HISTORYPAGE_TIPE) + "<color=#FF0000FF>" + _item.Tipe + "</color>";
            }
            else
            {
                mTypeText.text = LocManager.GetInstance().GetText(Game6TextId.KEY_GAME6_HISTORYPAGE_TIPE) + _item.Tipe;
            }

            // KeyCard is sorted in place because SelectIndex is a binary search that only works on
            // ascending data.
            Array.Sort(_item.KeyCard);
            if (_item.Card != null)
            {
                for (int i = 0; i < mCardImage.Length; ++i)
                {
                    if (i < _item.Card.Length)
                    {
                        mCardImage[i].gameObject.SetActive(true);
                        mCardImage[i].sprite = UIGame6Config.GetPokerSprite(_item.Card[i]);
                        // A card found in KeyCard is drawn white and any other is gray; for
                        // example, with Card {5,9,20} and KeyCard {9,20}, only the first image is
                        // gray.
                        mCardImage[i].color = SelectIndex(_item.KeyCard, _item.Card[i]) == -1 ? Color.gray : Color.white;
                    }
                    else
                    {
                        mCardImage[i].gameObject.SetActive(false);
                    }
                }
            }
            else
            {
                // With no card list, every card slot is hidden.
                for (int i = 0; i < mCardImage.Length; ++i)
                {
                    mCardImage[i].gameObject.SetActive(false);
                }
            }
        }

        public void QueryHistory(int _gameID, int _rootDI)
        {
            mLeftRootObj.SetActive(false);
            mRightRootObj.SetActive(false);
            // Pads the room number to three digits, for example 7 becomes "007" and 1234 stays
            // "1234".
            mHistoryIdText.text = _rootDI.ToString().PadLeft(3, '0');
            // The handler is removed before it is added, so repeated opens leave only one
            // registration and one reply is handled once.
            GlobalEventNotify.GetInstance().RemoveEventListener(GlobalEventType.RECV_GAMEHISTORY_POKER7, HandleQueryHistoryEvent);
            GlobalEventNotify.GetInstance().AddEventListener(GlobalEventType.RECV_GAMEHISTORY_POKER7, HandleQueryHistoryEvent);

            ClientProto.CS_CMD_QUERY_GAMEHISTORY_POKER7 query = new ClientProto.CS_CMD_QUERY_GAMEHISTORY_POKER7()
            {
                cmd = (int)enMSGID.CMD_QUERY_GAMEHISTORY_POKER7,
                gameid = _gameID.ToString(),
                roomid = _rootDI
            };

            // The request is serialized with JsonUtility and sent; the reply comes back later
            // through the global event rather than as a return value.
            string content = JsonUtility.ToJson(query);
            LMNetManager.SendRequest(content);


        }
        // Use this for initialization
        void Start()
        {
            AddButtonListener();
        }

        void CreateItemButton()
        {
            if (historyItemsLst != null || historyItemsLst.Count > 0)
            {
                // Buttons are reused rather than created: those with a matching entry are shown
                // and labelled with its Tipe, and the rest are hidden.
                for (int i = 0; i < mLeftButtonArray.Length; i++)
                {
                    if (i < historyItemsLst.Count)
                    {
                        mLeftButtonArray[i].gameObject.SetActive(true);
                        mLeftButtonArray[i].GetComponentInChildren<Text>().text = historyItemsLst[i].Tipe;
                    }
                    else
                    {
                        mLeftButtonArray[i].gameObject.SetActive(false);
                    }
                }

                // The content height is the first button's height times the entry count, but never
                // less than ten rows; with 60-unit buttons, 4 entries give 600 and 15 give 900.
                // The anchored y is minus half that height, for example -300 for 600.
                if (historyItemsLst.Count > 10)
                {
                    mContenRect.sizeDelta = new Vector2(mContenRect.sizeDelta.x, mLeftButtonArray[0].GetComponent<RectTransform>().sizeDelta.y * historyItemsLst.Count);
                    mContenRect.anchoredPosition = new Vector2(0, -(mContenRect.sizeDelta.y / 2));
                }
                else
                {
                    mContenRect.sizeDelta = new Vector2(mContenRect.sizeDelta.x, mLeftButtonArray[0].GetComponent<RectTransform>().sizeDelta.y * 10);
                    mContenRect.anchoredPosition = new Vector2(0, -(mContenRect.sizeDelta.y / 2));
                }
            }
        }

        void HandleQueryHistoryEvent(int eventid, object data)
        {
            UIManager.ClosePage(UIGame6Config.S_GAME6_LOADING);
            // The event payload is cast directly to SC_CMD_QUERY_GAMEHISTORY.
            ClientProto.SC_CMD_QUERY_GAMEHISTORY msgData = (ClientProto.SC_CMD_QUERY_GAMEHISTORY)data;

            historyItemsLst = new List<HistoryItem>();
            if (msgData.lst == null)
            {
                Debug.LogError("empty history");
                return;
            }
            int roomid = 0;
            // Walks the server list backwards, so the server's last entry becomes item 0 and is
            // the one shown first.
            for (int i = msgData.lst.Count - 1; i >= 0; --i)
            {
                Poker7Proto.GameHistory history = JsonUtility.FromJson<Poker7Proto.GameHistory>(msgData.lst[i]);
                // roomid ends up holding the room of msgData.lst[0], the last entry processed.
                roomid = history.roomId;
                // Each entry is a separate JSON string; its time is read as Unix seconds, shifted
                // by a fixed seven hours and formatted, so time 0 becomes "01-01-1970    07:00".
                historyItemsLst.Add(new HistoryItem()
                {
                    Periode = history.uniqueId,
                    Tipe = history.tipe,
                    PlayerName = history.name,
                    Bet = history.bet,
                    Score = history.score,
                    Card = history.cardList,
                    KeyCard = history.ShowKeyCard,
                    Date = new DateTime(1970, 1, 1).AddSeconds(history.time).AddHours(7).ToString("dd-MM-yyyy    HH:mm")
                });
            }

            // With no entries, both panels stay hidden from the earlier open call.
            if (historyItemsLst.Count == 0)
            {
                return;
            }
            // The room number shown is replaced by the one in the reply, padded the same way as in
            // the request.
            mHistoryIdText.text = roomid.ToString().PadLeft(3, '0');
            CreateItemButton();
            // Shows and highlights entry 0 before both panels are made visible.
            HandleHitstoryItemShowEvent(0);
            mLeftRootObj.SetActive(true);
            mRightRootObj.SetActive(true);
        }

        /// <summary>
        /// Performs the same steps as QueryHistory: hide both panels, show the padded room number,
        /// re-register the reply handler and send the query.
        /// </summary>
        public void OpenHistoryPage(int _gameID, int _rootDI)
        {
            mLeftRootObj.SetActive(false);
            mRightRootObj.SetActive(false);
            mHistoryIdText.text = _rootDI.ToString().PadLeft(3, '0');
            GlobalEventNotify.GetInstance().RemoveEventListener(GlobalEventType.RECV_GAMEHISTORY_POKER7, HandleQueryHistoryEvent);
            GlobalEventNotify.GetInstance().AddEventListener(GlobalEventType.RECV_GAMEHISTORY_POKER7, HandleQueryHistoryEvent);

            ClientProto.CS_CMD_QUERY_GAMEHISTORY_POKER7 query = new ClientProto.CS_CMD_QUERY_GAMEHISTORY_POKER7()
            {
                cmd = (int)enMSGID.CMD_QUERY_GAMEHISTORY_POKER7,
                gameid = _gameID.ToString(),
                roomid = _rootDI
            };

            string content = JsonUtility.ToJson(query);
            LMNetManager.SendRequest(content);
        }

        private void HandleCloseEvent()
        {
            SoundManager.GetInstance().PlayEffect(LocManager.GetInstance().GetSoundName(SoundType.SevenPoker_CLOSE));
            UIManager.ClosePage(UIGame6Config.S_GAME6_HISTORYPAGE);
        }

        /// <summary>
        /// Binary search over an ascending array that returns the index of b or -1. For a =
        /// {3,8,12} and b = 8 the first midpoint is 1 and matches at once; for b = 5, high drops to
        /// 0, then low rises to 1 and the loop ends with -1. An empty array gives high = -1 and
        /// returns -1 at once.
        /// </summary>
        int SelectIndex(int[] a, int b)
        {
            int low = 0;
            int high = a.Length - 1;
            int mid = a.Length / 2;

            while (low <= high)
            {
                mid = (low + high) / 2;
                if (a[mid] < b)
                {
                    low = mid + 1;
                }
                else if (a[mid] > b)
                {
                    high = mid - 1;
                }
                else
                {
                    return mid;
                }
            }
            return -1;
        }
        private void RemoveButtonListener()
        {
            mCloseButton.onClick.RemoveListener(HandleCloseEvent);
            mCloseButton = null;

            mMaskButton.onClick.RemoveListener(HandleCloseEvent);
            mMaskButton = null;

            for (int i = 0; i < mLeftButtonArray.Length; i++)
            {
                int index = i;
                // The left buttons use lambdas, so all of their listeners are cleared instead of
                // removing one delegate.
                mLeftButtonArray[index].onClick.RemoveAllListeners();
                mLeftButtonArray[index] = null;
            }
            mLeftButtonArray = null;
        }
    }

}
