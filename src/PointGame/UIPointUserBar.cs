/*
 * Shows the player's row of pre-action buttons in the point game, picks which of them are visible
 * for the current betting situation, and keeps one selection in sync with the shared index on
 * RootForPointGame. Open chooses the visible slots from the open type, remaps a stored selection
 * the new set cannot honour, reselects it and slides the bar up. CloseAnim and OnBarClose move the
 * bar back down to local Y -110. Clicks toggle one item at a time and write the chosen slot, or 0
 * for none, to the shared index. Slots map to buttons by GameObject name: 1 Fold, 2 CheckFold, 3
 * Check, 4 CallAny, 5 Call, 6 AllIn.
 */
using DG.Tweening;
using DominoProto;
using System;
using UnityEngine;
using UnityEngine.UI;

namespace PointGame
{
    public class UIPointUserBar : MonoBehaviour
    {
        /// <summary>
        /// Open types passed to Open; each one gives a different set of visible slots.
        /// </summary>
        public const int TYPE_OPEN_BET = 0;
        public const int TYPE_OPEN_CALL = 1;
        public const int TYPE_OPEN_ALLIN = 2;

        /// <summary>
        /// Indexed by slot number, where slot 0 means no selection; the loops skip null entries.
        /// </summary>
        [SerializeField]
        private UIPointUserBarItem[] mUserBarItemArray;

        [SerializeField]
        private Image mRootImage;

        /// <summary>
        /// Holds the running slide tween so OnBarClose can kill it before snapping the bar down.
        /// </summary>
        private Tween mCloseTween;

        private void Start()
        {
        }

        //预选择状态
        public void ActivePreSelection(SC_SUBS_PRE_SELECTION dealCardPacket)
        {
            // Clears every item first, so after the packet at most one item shows as selected; a
            // selectRes of 0 or less leaves them all cleared.
            for (int i = 0; i < mUserBarItemArray.Length; i++)
            {
                if (mUserBarItemArray[i] != null)
                {
                    mUserBarItemArray[i].off();
                }
            }
            int res = dealCardPacket.selectRes;
            if (res > 0)
            {
                mUserBarItemArray[res].Select();
            }
        }

        //打开小条
        public void Open(int iType)
        {
            // Read before any remapping, so the checks below compare against the selection made
            // before this open.
            int preBtnType = RootForPointGame.GetInstance().cUserBarIndex;
            // One flag per slot from 0 to 7; slots 0 and 7 are never set, so those items are
            // always hidden here.
            bool[] res = new bool[8];
            if (iType == TYPE_OPEN_BET)
            {
                // Bet offers Fold, CheckFold, Check and CallAny.
                res[1] = true;
                res[2] = true;
                res[3] = true;
                res[4] = true;
            }
            else if (iType == TYPE_OPEN_CALL)
            {
                // Call offers Fold, CallAny and Call; a stored CheckFold becomes Fold and a stored
                // Check is cleared, since checking is not offered.
                res[1] = true;
                res[4] = true;
                res[5] = true;

                if (preBtnType == 2)
                {
                    RootForPointGame.GetInstance().SetuserBarIndex(1);
                }

                if (preBtnType == 3)
                {
                    RootForPointGame.GetInstance().SetuserBarIndex(0);
                }
            }
            else if (iType == TYPE_OPEN_ALLIN)
            {
                // All-in offers only Fold and AllIn; for example a stored CallAny (4) becomes
                // AllIn (6), CheckFold (2) becomes Fold (1), and Check or Call is cleared to 0.
                res[1] = true;
                res[6] = true;
                if (preBtnType == 2)
                {
                    RootForPointGame.GetInstance().SetuserBarIndex(1);
                }

                if (preBtnType == 3)
                {
                    RootForPointGame.GetInstance().SetuserBarIndex(0);
                }

                if (preBtnType == 4)
                {
                    RootForPointGame.GetInstance().SetuserBarIndex(6);
                }

                if (preBtnType == 5)
                {
                    RootForPointGame.GetInstance().SetuserBarIndex(0);
                }
            }

            // Colours are reset before visibility changes, so hidden items do not keep a selected
            // tint.
            for (int i = 0; i < mUserBarItemArray.Length; i++)
            {
                if (mUserBarItemArray[i] != null)
                {
                    mUserBarItemArray[i].off();
                }
            }

            // Walks all 8 slots against the item array, so the array needs at least 8 entries.
            for (int i = 0; i < res.Length; i++)
            {
                if (mUserBarItemArray[i] != null)
                {
                    if (res[i] == true)
                    {
                        mUserBarItemArray[i].gameObject.SetActive(true);
                    }
                    else
                    {
                        mUserBarItemArray[i].gameObject.SetActive(false);
                    }
                }
            }

            // Reads the index again after remapping, so the highlighted item matches the new
            // button set.
            if (RootForPointGame.GetInstance().cUserBarIndex > 0)
            {
                mUserBarItemArray[RootForPointGame.GetInstance().cUserBarIndex].Select();
            }
            // Slides the bar to local Y 0 over 0.4 s after a 0.1 s delay; unlike CloseAnim, its
            // completion handler leaves mCloseTween set.
            mCloseTween = mRootImage.rectTransform.DOLocalMoveY(0, 0.4f, false).SetDelay(0.1f).SetEase(Ease.OutQuad).
                OnComplete(delegate ()
                {

                });

        }

        /// <summary>
        /// Subscribing here and unsubscribing in OnDisable keeps exactly one click handler per item
        /// across enable cycles.
        /// </summary>
        private void OnEnable()
        {
            for (int i = 0; i < mUserBarItemArray.Length; i++)
            {
                if (mUserBarItemArray[i] != null)
                {
                    EventTriggerListener.Get(mUserBarItemArray[i].gameObject).onClick += OnItemClick;
                }           
            }
        }


        void OnItemClick(GameObject s, UnityEngine.EventSystems.PointerEventData o)
        {
            // The click sound and ripple play on every click, before the selection logic runs.
            MonoSingleton<SoundManager>.GetInstance().PlayEffect(MonoSingleton<LocManager>.GetInstance().GetSoundName(DominoSoundId.DOMINO_CLICK));
            UIPointUserBarItem sItem = s.GetComponent<UIPointUserBarItem>();
            if (sItem != null)
            {
                sItem.Ripple();
            }

            string name = s.name;
            // A name that matches none of the buttons keeps selItem at 0, the no-selection slot.
            int selItem = 0;
            if (name.Equals("FoldButton"))
            {
                selItem = 1;
            }
            else if (name.Equals("CheckFoldButton"))
            {
                selItem = 2;
            }
            else if (name.Equals("CheckButton"))
            {
                selItem = 3;
            }
            else if (name.Equals("CallAnyButton"))
            {
                selItem = 4;
            }
            else if (name.Equals("CallButton"))
            {
                selItem = 5;
            }
            else if (name.Equals("AllInButton"))
            {
                selItem = 6;
            }

            // Starts at 1, so slot 0 is never reset here; the clicked slot is skipped so its
            // current state can be toggled below.
            for (int i = 1; i < mUserBarItemArray.Length; i++)
            {
                if (i != selItem && mUserBarItemArray[i] != null)
                {
                    mUserBarItemArray[i].off();
                }
            }

            if (selItem < mUserBarItemArray.Length)
            {
                // Clicking the selected item deselects it and stores 0; otherwise it becomes the
                // only selection and its slot is stored.
                if (mUserBarItemArray[selItem].IsSelect())
                {
                    UnityEngine.Debug.Log("UnSelcet:" + selItem);
                    mUserBarItemArray[selItem].off();
                    RootForPointGame.GetInstance().SetuserBarIndex(0);
                }
                else
                {
                    mUserBarItemArray[selItem].Select();
                    UnityEngine.Debug.Log("Select:" + selItem);
                    RootForPointGame.GetInstance().SetuserBarIndex(selItem);
                }

            }
        }

        public void CloseAnim()
        {
            // Slides down to -110 with the same timing as Open, and clears mCloseTween when it
            // finishes.
            mCloseTween = mRootImage.rectTransform.DOLocalMoveY(-110, 0.4f, false).SetDelay(0.1f).SetEase(Ease.OutQuad).
               OnComplete(delegate ()
               {
                   mCloseTween = null;
               });
        }

        private void OnDisable()
        {
            for (int i = 0; i < mUserBarItemArray.Length; i++)
            {
                if (mUserBarItemArray[i] != null)
                {
                    EventTriggerListener.Get(mUserBarItemArray[i].gameObject).onClick -= OnItemClick;
                }
            }
        }

        private void OnDestroy()
        {
            mUserBarItemArray = null;
            mRootImage = null;
        }

        /// <summary>
        /// Drops a pending Call preselection (slot 5), both in the shared index and in that item's
        /// look.
        /// </summary>
        public void OnOpenPreSelcetTime()
        {
            if (RootForPointGame.GetInstance().cUserBarIndex == 5)
            {
                RootForPointGame.GetInstance().SetuserBarIndex(0);
                mUserBarItemArray[5].off();
            }
        }

        //关闭小条
        public void OnBarClose()
        {
            // Kills any running slide so it cannot move the bar again after the snap below.
            if (mCloseTween != null)
            {
                mCloseTween.Kill();
                mCloseTween = null;
            }

            // Keeps x and z and sets only y to the hidden position.
            mRootImage.rectTransform.localPosition = new Vector3(mRootImage.rectTransform.localPosition.x, -110, mRootImage.rectTransform.localPosition.z);
        }
    }
}
