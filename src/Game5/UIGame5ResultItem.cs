/*
 * Shows one result hand. It sets card texts from card ids, plays the attached particle effect,
 * sets the flush sprite from the first card, then activates the item.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Game5
{
	public class UIGame5ResultItem : MonoBehaviour
	{
		[SerializeField]
		private Text[] mPokerArray;
		[SerializeField]
		private Image mFlushImage;
		[SerializeField]
		private GameObject mPaticObj;

		public void SetData(int[] mCards, int type)
		{
			// If there are fewer cards than text slots, each missing slot logs an error and keeps
			// its old text.
			for (int i = 0; i < mPokerArray.Length; i++)
			{
				if (i < mCards.Length)
				{
					mPokerArray[i].text = PokerHelper.GetPokerOriBottomTextById(mCards[i]);
				}
				else
				{
					Debug.LogError("数据不一致 ！！！");
				}
			}
			if (mPaticObj != null)
			{
				mPaticObj.SetActive(true);
				ParticleSystem component = mPaticObj.GetComponent<ParticleSystem>();
				if (component != null)
				{
					component.Play();
				}
			}
			if (mFlushImage != null)
			{
				// The flush sprite comes from the first card, so mCards must not be empty here.
				mFlushImage.sprite = PokerHelper.GetPokerOriBottomFlushById(mCards[0]);
			}
			gameObject.SetActive(true);
		}

		private void Start()
		{
		}

		private void OnEnable()
		{
		}

		private void OnDisable()
		{
		}

		private void OnDestroy()
		{
			mPokerArray = null;
			mFlushImage = null;
			mPaticObj = null;
		}
	}
}
