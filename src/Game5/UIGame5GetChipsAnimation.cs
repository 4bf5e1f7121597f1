/*
 * Flies a chip-amount badge from mTargetTrans to its resting position with a DOTween move, then
 * credits the player. The badge is reparented under mFather if needed, and its rest position is
 * captured once. On completion the badge is hidden and put back at rest, and the player's chips
 * are updated.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
namespace Game5
{
    public class UIGame5GetChipsAnimation : MonoBehaviour
    {
        [SerializeField]
        Transform mFather;

        [SerializeField]
        Transform mTargetTrans;

        string mPlayerId = string.Empty;
        Vector3 mInitPos = Vector3.zero;

        [SerializeField]
        Image mRootImage;

        [SerializeField]
        Text mChipsText;

        [SerializeField]
        Text mRealChipsText;


        void Start()
        {

        }
        void EndChipsAnimation()
        {
            // Widens the text rect to its preferred width plus one, keeping its height, so the
            // formatted amount fits.
            mChipsText.GetComponent<RectTransform>().sizeDelta = new Vector2(mChipsText.preferredWidth + 1, mChipsText.GetComponent<RectTransform>().sizeDelta.y);
          
        }
       
        public void Play(long num, long real, UIGame5PlayerPoker p_player)
        {
            mPlayerId = p_player.GetMemberId();

            if (!transform.IsChildOf(mFather))
            {
                //绑定父节点
                GetComponent<RectTransform>().SetParent(mFather);
            }
            //初始化坐标
            if (mInitPos == Vector3.zero)
            {
                mInitPos = mRootImage.transform.position;
            }

            mRootImage.transform.position = mTargetTrans.position;
            mChipsText.text = MoneyFormat.Format(num);

            EndChipsAnimation();


            mRootImage.gameObject.SetActive(true);

            //动画
            mRootImage.rectTransform.DOMove(mInitPos, 1.5f).SetEase(Ease.OutQuad).OnComplete(delegate ()
            {
                mRootImage.gameObject.SetActive(false);
                mRootImage.transform.position = mInitPos;
                // Credits only if p_player still reports the member id stored by the latest Play,
                // so a member change during the 1.5 s tween gets no update.
                if (p_player.GetMemberId() == mPlayerId)
                {
                    p_player.UpdateUserChips(real, false);
                }

            });
        }

        private void OnDestroy()
        {
            mTargetTrans = null;
            mRootImage = null;
            mChipsText = null;
        }
    }
}
