/*
 * Plays a flying chip-award label. It appears at mTargetTrans, shows the formatted award and moves
 * back to its home position over 1.5 seconds. When the move ends the label hides. If the seat
 * still belongs to the player of the latest call, that player's chips are then set to winMoney.
 * Play and SetAwardAnimation run the same steps.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

namespace PointGame
{
    public class UIPointGetChipsAnimation : MonoBehaviour
    {
        [SerializeField]
        Transform mFather;
        [SerializeField]
        Transform mTargetTrans;
        [SerializeField]
        Image mRootImage;
        [SerializeField]
        Text mChipsText;
        [SerializeField]
        Text mRealChipsText;
        /// <summary>
        /// Shared across calls: a second call before the first tween ends overwrites it, so the
        /// first completion compares against the newer id.
        /// </summary>
        string mPlayerId = string.Empty;
        Vector3 mInitPos = Vector3.zero;
        public void SetAwardAnimation(long award, long winMoney, UIPointPlayerPoker playerPoker)
        {
            mPlayerId = playerPoker.GetUserId();

            // Reparents only when this object is not already somewhere under mFather, keeping the
            // label in mFather's hierarchy.
            if (!this.transform.IsChildOf(mFather))
            {
                this.GetComponent<RectTransform>().SetParent(mFather);
            }

            // The home position is read on the first call. A home exactly at the world origin
            // looks unset, so it is read again on every call.
            if (mInitPos == Vector3.zero)
            {
                mInitPos = mRootImage.transform.position;
            }

            mRootImage.transform.position = mTargetTrans.position;

            mChipsText.text = MoneyFormat.Format(award);
            resizeChipsText();
            mRootImage.gameObject.SetActive(true);

            mRootImage.rectTransform.DOMove(mInitPos, 1.5f).SetEase(Ease.OutQuad).OnComplete(
                delegate ()
                {
                    mRootImage.gameObject.SetActive(false);
                    mRootImage.transform.position = mInitPos;

                    if (playerPoker.GetUserId() == mPlayerId)
                    {
                        playerPoker.SetChips(winMoney, false);
                    }
                }
                );
        }
        void resizeChipsText()
        {
            // Widens the text box to its preferred width plus 1 unit so the whole formatted amount
            // fits, and keeps the current height.
            mChipsText.GetComponent<RectTransform>().sizeDelta = new Vector2(mChipsText.preferredWidth + 1f, mChipsText.GetComponent<RectTransform>().sizeDelta.y);
        }
        void OnDestroy()
        {
            mTargetTrans = null;
            mRootImage = null;
            mChipsText = null;
        }


        void Start()
        {
        }
        public void Play(long award, long winMoney, UIPointPlayerPoker playerPoker)
        {
            mPlayerId = playerPoker.GetUserId();

            if (!this.transform.IsChildOf(mFather))
            {
                this.GetComponent<RectTransform>().SetParent(mFather);
            }

            if (mInitPos == Vector3.zero)
            {
                mInitPos = mRootImage.transform.position;
            }

            mRootImage.transform.position = mTargetTrans.position;

            mChipsText.text = MoneyFormat.Format(award);
            resizeChipsText();
            mRootImage.gameObject.SetActive(true);

            mRootImage.rectTransform.DOMove(mInitPos, 1.5f).SetEase(Ease.OutQuad).OnComplete(
                delegate ()
                {
                    mRootImage.gameObject.SetActive(false);
                    mRootImage.transform.position = mInitPos;

                    if (playerPoker.GetUserId() == mPlayerId)
                    {
                        playerPoker.SetChips(winMoney, false);
                    }
                }
                );
        }
    }
}
