/*
 * Shows a hand of up to seven card slots, revealing cards face-down or face-up, with a dealing
 * animation, a flip animation, and gray highlighting of the winning cards. Each slot has a face
 * image, a mask image drawn over it as a card back, and a parent object whose Animator plays the
 * flip. Init creates mCurHandCard and passes a card array to GetPokerFromServer, which sets
 * sprites through SetHandCard and then, depending on the array length, masks some slots and
 * reveals others, either at once or through a coroutine. mCurHandCard keeps the values of the hand
 * last applied; ShowCardAni2 and SelectWinCard read it, so Init must run first. StopCardAnimator
 * stops the coroutine stored in mCardAniCor before a reveal starts, so only one reveal runs at a
 * time.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
namespace Game6
{
	public class UIGame6Poker : MonoBehaviour
	{
		/// <summary>
		/// Slot images are indexed by slot number. mPokerMaskImg uses the same indices, and code
		/// addresses slots up to 6 directly.
		/// </summary>
		[SerializeField]
		Image[] mPokerHandImg;
		[SerializeField]
		Image[] mPokerMaskImg;
		[SerializeField]
		Image[] mPokerGrayImg;
		[SerializeField]
		Image mLogoImg;
		[SerializeField]
		Image mWinImg;
		[SerializeField]
		Image mFulImg;
		[SerializeField]
		Sprite mDefaultPokerImg;

		/// <summary>
		/// Picks how a card value becomes a sprite: Normal uses UIGame6Config.GetPokerSprite, other
		/// types use ShowSportInfoByCout, which also supplies a corner icon and its color.
		/// </summary>
		[SerializeField]
		UIGame6Root.E_GameType mCurGameType = UIGame6Root.E_GameType.Normal;

		List<Animator> mTweenLst;
		/// <summary>
		/// Handle of the running reveal coroutine, kept so StopCardAnimator can halt it.
		/// </summary>
		Coroutine mCardAniCor;
		/// <summary>
		/// Index i holds the value shown in slot i.
		/// </summary>
		List<int> mCurHandCard;

		bool mIsShouldHideThreeCard = true;

		/// <summary>
		/// Opaque gray at about 0.49 per channel; the image color multiplies the sprite, so this
		/// darkens losing cards.
		/// </summary>
		Color colorCardGray = new Color(125.0f / 255.0f, 125.0f / 255.0f, 125.0f / 255.0f, 255.0f / 255.0f);

		void Start()
		{
		}

		/// <summary>
		/// The tweened path reveals slots 6, 1 and 3, the ones GetPokerFromServer leaves masked.
		/// The instant path unmasks every slot.
		/// </summary>
		public void ShowLastThreeCard(bool isTween = true)
		{
			StopCardAnimator();

			if (isTween)
			{
				mCardAniCor = StartCoroutine(ENShowLastCard());
			}
			else
			{
				for (int i = 0; i < mPokerHandImg.Length; i++)
				{
					mPokerMaskImg[i].gameObject.SetActive(false);
					mPokerHandImg[i].gameObject.SetActive(true);
				}
			}
		}

		IEnumerator ENShowLastCard()
		{
			mPokerHandImg[6].gameObject.SetActive(true);
			mPokerMaskImg[6].gameObject.SetActive(false);
			// The reveals are TWEEN_SHOWCARD_TIME apart. Clearing the handle at the end marks that
			// no coroutine is running.
			yield return new WaitForSeconds(UIGame6Config.TWEEN_SHOWCARD_TIME);
			mPokerHandImg[1].gameObject.SetActive(true);
			mPokerMaskImg[1].gameObject.SetActive(false);
			yield return new WaitForSeconds(UIGame6Config.TWEEN_SHOWCARD_TIME);
			mPokerHandImg[3].gameObject.SetActive(true);
			mPokerMaskImg[3].gameObject.SetActive(false);
			mCardAniCor = null;
		}

		/// <summary>
		/// Applies the hand and shows only its newest card, in slot a.Length - 1. For 2 or 4 cards
		/// that slot is 1 or 3, so it stays masked, matching ShowCardAni2.
		/// </summary>
		public void ShowPokerAni(int[] a)
		{
			ShowLogo(false);
			SetHandCard(a);
			if (a != null && a.Length != 0)
			{
				mPokerHandImg[a.Length - 1].gameObject.SetActive(true);
				if (a.Length == 2||a.Length ==4)
					mPokerMaskImg[a.Length - 1].gameObject.SetActive(true);
				else
					mPokerMaskImg[a.Length - 1].gameObject.SetActive(false);
			}

		}

		//洗牌动画
		public IEnumerator ShowCardAni2(int[] pokers,float speed = 1,System.Action finish = null)
		{
			// Deals one card every 1/speed seconds; for example, speed 2 gives 0.5 s. The
			// coroutine is not stored in mCardAniCor, so StopCardAnimator does not stop it.
			ShowLogo(false);
			SetAllCardWhite();

			// Resets the masks so slots 1 and 3 are face-down and the rest are face-up.
			for (int j = 0; j < mPokerHandImg.Length; j++)
			{
					if(j == 1 || j == 3)
					{
						mPokerMaskImg[j].gameObject.SetActive(true);
					}
					else
					{
						mPokerMaskImg[j].gameObject.SetActive(false);
					}
				

			}

			for(int i = pokers.Length;i< mPokerHandImg.Length;i++)
			{
				mPokerHandImg[i].transform.parent.gameObject.SetActive(false);
			}

			// Starts after the cards already recorded: with 3 recorded and 5 given, only slots 3
			// and 4 are dealt. A value of 0 deals the card face-down, with no sprite.
			for (int i = mCurHandCard.Count; i < pokers.Length; i++)
			{
				mPokerHandImg[i].transform.parent.gameObject.SetActive(true);
				if (pokers[i] == 0)
				{
					mPokerMaskImg[i].gameObject.SetActive(true);
					MonoSingleton<SoundManager>.GetInstance().PlayEffect(MonoSingleton<LocManager>.GetInstance().GetSoundName(SoundKey.SevenPoker_CARD_DEALER));
					yield return new WaitForSeconds(1 / speed);
					continue;
				}
				// A null sprite skips the sound, but the wait below still runs.
				if (mCurGameType == UIGame6Root.E_GameType.Normal)
				{
					Sprite pkSprite = UIGame6Config.GetPokerSprite(pokers[i]);
					if (pkSprite != null)
					{
						mPokerHandImg[i].sprite = pkSprite;
						mPokerHandImg[i].gameObject.SetActive(true);
						if (i == 1 || i == 3)
						{
							mPokerMaskImg[i].gameObject.SetActive(true);
						}
						else
						{
							mPokerMaskImg[i].gameObject.SetActive(false);
						}
						MonoSingleton<SoundManager>.GetInstance().PlayEffect(MonoSingleton<LocManager>.GetInstance().GetSoundName(SoundKey.SevenPoker_CARD_DEALER));
					}

				}
				else if (mCurGameType == UIGame6Root.E_GameType.SPROT)
				{
					Sprite pkSprite;
					Sprite cornerSpr;
					Color color;
					UIGame6Root.GetInstance().ShowSportInfoByCout(pokers[i], out pkSprite, out cornerSpr, out color);
					if (pkSprite != null)
					{
						mPokerHandImg[i].sprite = pkSprite;
						mPokerHandImg[i].gameObject.SetActive(true);
						// GetComponentsInChildren lists this Image first, so element 1 is a child
						// image, used as the corner icon.
						if (mPokerHandImg[i].GetComponentsInChildren<Image>().Length >= 2)
						{
							if (cornerSpr != null)
							{
								mPokerHandImg[i].GetComponentsInChildren<Image>()[1].enabled = true;
								mPokerHandImg[i].GetComponentsInChildren<Image>()[1].sprite = cornerSpr;
								mPokerHandImg[i].GetComponentsInChildren<Image>()[1].color = color;
							}
							else
							{
								mPokerHandImg[i].GetComponentsInChildren<Image>()[1].enabled = false;
							}
						}
						if (i == 1 || i == 3)
						{
							mPokerMaskImg[i].gameObject.SetActive(true);
						}
						else
						{
							mPokerMaskImg[i].gameObject.SetActive(false);
						}

						MonoSingleton<SoundManager>.GetInstance().PlayEffect(MonoSingleton<LocManager>.GetInstance().GetSoundName(SoundKey.SevenPoker_CARD_DEALER));
					}

				}
				yield return new WaitForSeconds(1 / speed);

			}
			// The record is updated only after the loop finishes, so a run cut short redeals from
			// the same point next time.
			mCurHandCard.Clear();
			for (int i = 0; i < pokers.Length; i++)
			{
				mCurHandCard.Add(pokers[i]);
			}
			if (finish != null)
				finish();
			finish = null;
		}

		/// <summary>
		/// Showing the logo clears the slots through SetHandCard(null) but keeps mCurHandCard. The
		/// win and full images are hidden either way.
		/// </summary>
		public void ShowLogo(bool isShow)
		{
			mLogoImg.gameObject.SetActive(isShow);
			if (isShow)
				SetHandCard(null);
			mWinImg.gameObject.SetActive(false);
			mFulImg.gameObject.SetActive(false);
		}

		/// <summary>
		/// cardIndex holds slot numbers. A later instant call does not undo an earlier instant
		/// reveal; it only stops a running coroutine.
		/// </summary>
		public void ShowHandCard(bool isTween = true, params int[] cardIndex)
		{
			StopCardAnimator();

			mTweenLst = mTweenLst ?? new List<Animator>();
			if (isTween)
			{
				mCardAniCor = StartCoroutine(ENShowHandCard(cardIndex));

			}
			else
			{
				for (int i = 0; i < cardIndex.Length; i++)
				{
					mPokerMaskImg[cardIndex[i]].gameObject.SetActive(false);
					mPokerHandImg[cardIndex[i]].gameObject.SetActive(true);
				}
			}
		}

		/// <summary>
		/// For each slot, finds the child named by its number, such as "4", plays state "Card4"
		/// from the start at double speed, then waits 0.6 s before leaving the card flat and
		/// unmasked.
		/// </summary>
		IEnumerator ENShowHandCard(params int[] cardIndex)
		{
			int i = 0;
			for (; i < cardIndex.Length; i++)
			{
				Animator item;
				item = transform.Find(cardIndex[i] + "").GetComponent<Animator>();
				item.enabled = true;
				item.SetBool("HideCard", false);
				item.Play("Card" + cardIndex[i], 0, 0);
				item.speed = 2;
				mTweenLst.Add(item);
				MonoSingleton<SoundManager>.GetInstance().PlayEffect(MonoSingleton<LocManager>.GetInstance().GetSoundName(SoundKey.SevenPoker_CARD_FLIPPING));
				yield return new WaitForSeconds(0.6f);
				// Turning the Animator off stops it from driving the transforms, so the zeroed
				// rotations hold.
				item.enabled = false;
				mPokerHandImg[cardIndex[i]].gameObject.transform.localEulerAngles = Vector3.zero;
				mPokerMaskImg[cardIndex[i]].gameObject.transform.localEulerAngles = Vector3.zero;
				mPokerMaskImg[cardIndex[i]].gameObject.SetActive(false);
				mPokerHandImg[cardIndex[i]].gameObject.SetActive(true);

			}
		}
		/// <summary>
		/// Also turns off every slot's Animator and zeroes rotations, so a half-flipped card ends
		/// upright. Mask states are left unchanged.
		/// </summary>
		public void StopCardAnimator()
		{
			if (mCardAniCor != null)
			{
				StopCoroutine(mCardAniCor);
				mCardAniCor = null;

			}
			for (int i = 0; i < mPokerHandImg.Length; i++)
			{
				Animator anim = mPokerHandImg[i].transform.parent.GetComponent<Animator>();
				if (anim != null)
					anim.enabled = false;
			}
			InitCardRoatate();
		}

		/// <summary>
		/// Only shows the masks; the face images stay as they are.
		/// </summary>
		void HideHandCard(params int[] cardIndex)
		{
			for (int i = 0; i < cardIndex.Length; i++)
			{
				mPokerMaskImg[cardIndex[i]].gameObject.SetActive(true);
			}
		}

		void InitCardRoatate()
		{
			for (int i = 0; i < mPokerHandImg.Length; i++)
			{
				mPokerHandImg[i].transform.localEulerAngles = Vector3.zero;
				mPokerMaskImg[i].transform.localEulerAngles = Vector3.zero;
			}
		}

		/// <summary>
		/// Masks every recorded slot with the default sprite and makes its face and parent active.
		/// </summary>
		void SetCardMask()
		{
			if (mCurHandCard != null)
			{
				for (int i = 0; i < mCurHandCard.Count; i++)
				{
					mPokerMaskImg[i].gameObject.SetActive(true);
					mPokerMaskImg[i].sprite = mDefaultPokerImg;
					mPokerHandImg[i].gameObject.gameObject.SetActive(true);
					mPokerHandImg[i].gameObject.transform.parent.gameObject.SetActive(true);
				}
			}

		}

		/// <summary>
		/// Resets colors, writes sprites for a's slots, records a, and hides the slots after it. A
		/// null a hides every slot and keeps the record. A null sprite keeps the slot's previous
		/// sprite.
		/// </summary>
		public void SetHandCard(int[] a)
		{
			SetAllCardWhite();
			int j = 0;
			if (a != null)
			{
				for (; j < a.Length; j++)
				{
					mPokerHandImg[j].transform.parent.gameObject.SetActive(true);
					if (mCurGameType == UIGame6Root.E_GameType.Normal)
					{
						Sprite pkSprite = UIGame6Config.GetPokerSprite(a[j]);
						if (pkSprite != null)
						{
							mPokerHandImg[j].sprite = pkSprite;
						}

					}
					else
					{
						Sprite pkSprite;
						Sprite cornerSpr;
						Color color;
						UIGame6Root.GetInstance().ShowSportInfoByCout(a[j], out pkSprite, out cornerSpr, out color);
						if (pkSprite != null)
						{
							mPokerHandImg[j].sprite = pkSprite;
							if (mPokerHandImg[j].GetComponentsInChildren<Image>().Length >= 2)
							{
								if (cornerSpr != null)
								{
									mPokerHandImg[j].GetComponentsInChildren<Image>()[1].enabled = true;
									mPokerHandImg[j].GetComponentsInChildren<Image>()[1].sprite = cornerSpr;
									mPokerHandImg[j].GetComponentsInChildren<Image>()[1].color = color;
								}
								else
								{
									mPokerHandImg[j].GetComponentsInChildren<Image>()[1].enabled = false;
								}
							}
						}

					}
				}
				mCurHandCard.Clear();
				for (int i = 0; i < a.Length; i++)
				{
					mCurHandCard.Add(a[i]);
				}
			}
			// For example, with 3 cards, slots 3 to 6 are hidden, and the masks are cleared only
			// on slots 3 and 5.
			for (int i = j; i < mPokerHandImg.Length; i++)
			{
				mPokerHandImg[i].transform.parent.gameObject.SetActive(false);
				if (i % 2 != 0 || i == 5)
					mPokerMaskImg[i].gameObject.SetActive(false);
			}
			
		}

		public void SetAllCardWhite()
		{
			for (int i = 0; i < mPokerHandImg.Length; i++)
			{
				mPokerHandImg[i].color = Color.white;
			}
		}

		public void ShowWinImg()
		{
			mWinImg.gameObject.SetActive(true);
		}

		public void ShowFulWin()
		{
			mFulImg.gameObject.SetActive(true);
		}

		#region Returnpoker相關參數設定
		/// <summary>
		/// Creates the list that SetHandCard and the other methods depend on, then applies a.
		/// </summary>
		public void Init(int[] a = null,bool isTween = false)
		{
			mCurHandCard = new List<int>();
			StopCardAnimator();
			GetPokerFromServer(a, isTween);
			SetAllCardWhite();
		}
		#endregion

		/// <summary>
		/// 3 cards: mask all slots and reveal 0 and 2. 5 cards: show 0 and 2, reveal 4. 6 cards:
		/// show 0, 2 and 4, reveal 5. 7 cards: show 0, 2, 4 and 5. Any other length masks all
		/// slots. Slots 1, 3 and 6 are left for ShowLastThreeCard.
		/// </summary>
		public void GetPokerFromServer(int[] a, bool isTween = true)
		{
			ShowLogo(false);
			SetHandCard(a);

			if (a != null)
			{
				if (a.Length == 3)
				{
					HideHandCard(0, 1, 2, 3, 4, 5, 6);
					ShowHandCard(isTween, 0, 2);
				}
				else if (a.Length == 5)
				{
					ShowHandCard(false, 0, 2);
					HideHandCard(1, 3, 4, 5, 6);
					ShowHandCard(isTween, 4);
				}
				else if (a.Length == 6)
				{
					ShowHandCard(false, 0, 2, 4);
					HideHandCard(1, 3, 5, 6);
					ShowHandCard(isTween, 5);
				}
				else if (a.Length == 7)
				{
					ShowHandCard(false, 0, 2, 4, 5);
				}
				else
				{
					HideHandCard(0, 1, 2, 3, 4, 5, 6);
				}
			}
		}

		/// <summary>
		/// Grays every slot, then whitens each slot whose value is among the winners. IndexOf finds
		/// the first match, so a repeated value brightens only its first slot. For example, hand
		/// [5,9,12] with winners [9] leaves slot 1 white.
		/// </summary>
		public IEnumerator SelectWinCard(int[] a)
		{
			yield return new WaitForSeconds(UIGame6Config.TWEEN_SELECT_WITE_TIME);

			if (a.Length > mCurHandCard.Count)
			{
				Debug.LogError("error win card from server");
			}
			else
			{

				for (int i = 0; i < mPokerHandImg.Length; i++)
				{
					mPokerHandImg[i].color = colorCardGray;
				}

				for (int i = 0; i < a.Length; i++)
				{
					int temp = mCurHandCard.IndexOf(a[i]);
					if (temp != -1)
					{
						mPokerHandImg[temp].color = Color.white;
					}
				}
			}

		}

		/// <summary>
		/// Stops the stored coroutine so it does not touch the released images.
		/// </summary>
		void OnDestroy()
		{
			mPokerHandImg = null;
			mDefaultPokerImg = null;
			mCurHandCard = null;
			mWinImg = null;
			mFulImg = null;
			if (mTweenLst != null)
			{
				mTweenLst.Clear();
				mTweenLst = null;
			}
			if (mCardAniCor != null)
			{
				StopCoroutine(mCardAniCor);
				mCardAniCor = null;
			}
		}
	}
}
