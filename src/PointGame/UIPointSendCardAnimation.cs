/*
 * Animates up to four card images flying from a shared target image into fanned slots, and back
 * again when collected. Play records a due time for each card, and Update checks these every
 * frame, starting a move-and-grow sequence once the time has passed. Cards 0–2 are checked while
 * curCardCount is below 3, and card 3 only when it equals 3. Each instance reserves four DOTween
 * ids in initUI, which every public method calls first. StopAll, ResetCards and CollectCards first
 * cancel pending deals and running tweens.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace PointGame
{
	public class UIPointSendCardAnimation : MonoBehaviour
	{
		public void StopAll()
		{
			this.initUI();
			// -1 marks a slot as having no pending deal, since Update only acts on positive times.
			this.mWillMoveTime[0] = -1f;
			this.mWillMoveTime[1] = -1f;
			this.mWillMoveTime[2] = -1f;
			this.mWillMoveTime[3] = -1f;
			// These ids match the ones Update gives each card's sequence, so deals already in
			// flight stop here.
			DOTween.Kill("seq" + this.mSeqId, false);
			DOTween.Kill("seq" + (this.mSeqId + 1), false);
			DOTween.Kill("seq" + (this.mSeqId + 2), false);
			DOTween.Kill("seq" + (this.mSeqId + 3), false);
			for (int i = 0; i < this.moveTweener.Length; i++)
			{
				if (this.moveTweener[i] != null && this.moveTweener[i].IsActive())
				{
					this.moveTweener[i].Kill(false);
					this.moveTweener[i] = null;
				}
			}
		}

		[SerializeField]
		private Image[] mPokerImage;

		[SerializeField]
		private Image mTargetPokerImage;

		private bool isInit;

		private bool isChange;

		private Vector3[] mPosArray = new Vector3[4];

		/// <summary>
		/// This is the base of this instance's sequence ids, which run from seq{mSeqId} to
		/// seq{mSeqId+3}.
		/// </summary>
		private int mSeqId;

		/// <summary>
		/// This shared counter moves on by 4 per instance: the first instance to initialise takes 1
		/// (seq1–seq4), the next takes 5.
		/// </summary>
		public static int seqId = 1;

		/// <summary>
		/// Slots 0–3 hold CollectCards' move tweens and slots 4–7 its scale tweens.
		/// </summary>
		private Tweener[] moveTweener = new Tweener[8];

		private float[] mWillMoveTime = new float[4];

		private int curCardCount;

		private void Start()
		{
		}

		/// <summary>
		/// Slots step 30 units right along a slight arc, so for origin (0,0) slot 3 lands at
		/// (90,-4). isChange stops a later first initUI from replacing these.
		/// </summary>
		public void SetBasePosition(Vector3 origin)
		{
			this.mPosArray[0] = new Vector3(origin.x, origin.y, 0f);
			this.mPosArray[1] = new Vector3(origin.x + 30f, origin.y + 7f, 0f);
			this.mPosArray[2] = new Vector3(origin.x + 60f, origin.y + 4f, 0f);
			this.mPosArray[3] = new Vector3(origin.x + 90f, origin.y - 4f, 0f);
			this.isChange = true;
		}

		private void Awake()
		{
			this.initUI();
		}

		/// <summary>
		/// cardIndex must be 0–3. The card stays hidden for a quarter of duration (duration 2 gives
		/// 0.5 s) before Update flies it in.
		/// </summary>
		public void Play(int cardIndex, float duration)
		{
			this.curCardCount = cardIndex;
			this.initUI();
			// This cancels an earlier deal of the same card, so a replay starts over.
			DOTween.Kill("seq" + (this.mSeqId + cardIndex), false);
			if (this.moveTweener[cardIndex] != null && this.moveTweener[cardIndex].IsActive())
			{
				this.moveTweener[cardIndex].Kill(false);
				this.moveTweener[cardIndex] = null;
			}
			this.mWillMoveTime[cardIndex] = Time.time + duration / 4f;
			this.mPokerImage[cardIndex].gameObject.SetActive(false);
		}

		private void Update()
		{
			if (this.curCardCount < 3)
			{
				Sequence sequence = DOTween.Sequence();
				for (int i = 0; i < 3; i++)
				{
					if (this.mWillMoveTime[i] > 0f && this.mWillMoveTime[i] < Time.time)
					{
						sequence.SetId("seq" + (this.mSeqId + i));
						this.mWillMoveTime[i] = -1f;
						// The card starts at the target's world position at half size, moves to
						// its slot in 0.5 s, and grows to full size in 0.4 s.
						this.mPokerImage[i].transform.position = this.mTargetPokerImage.transform.position;
						this.mPokerImage[i].gameObject.SetActive(true);
						this.mPokerImage[i].transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
						sequence.Append(this.mPokerImage[i].rectTransform.DOLocalMove(this.mPosArray[i], 0.5f, false).SetEase(Ease.Linear));
						sequence.Insert(0f, this.mPokerImage[i].rectTransform.DOScale(new Vector3(1f, 1f, 1f), 0.4f).SetEase(Ease.Linear));
					}
				}
				return;
			}
			if (this.curCardCount == 3 && this.mWillMoveTime[3] > 0f && this.mWillMoveTime[3] < Time.time)
			{
				this.mWillMoveTime[3] = -1f;
				this.mPokerImage[3].transform.position = this.mTargetPokerImage.transform.position;
				this.mPokerImage[3].gameObject.SetActive(true);
				this.mPokerImage[3].transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
				Sequence sequence2 = DOTween.Sequence();
				sequence2.SetId("seq" + (this.mSeqId + 3));
				// Only the fourth card's arrival calls OnLastCardArrived.
				sequence2.Append(this.mPokerImage[3].rectTransform.DOLocalMove(this.mPosArray[3], 0.5f, false).SetEase(Ease.Linear).OnComplete(new TweenCallback(this.OnLastCardArrived)));
				sequence2.Insert(0f, this.mPokerImage[3].rectTransform.DOScale(new Vector3(1f, 1f, 1f), 0.4f).SetEase(Ease.Linear));
				return;
			}
		}

		/// <summary>
		/// This runs once per instance; it copies scene positions into the slots unless
		/// SetBasePosition set them first.
		/// </summary>
		private void initUI()
		{
			if (!this.isInit)
			{
				this.mSeqId = UIPointSendCardAnimation.seqId;
				UIPointSendCardAnimation.seqId += 4;
				this.isInit = true;
				if (!this.isChange)
				{
					this.mPosArray[0] = this.mPokerImage[0].transform.localPosition;
					this.mPosArray[1] = this.mPokerImage[1].transform.localPosition;
					this.mPosArray[2] = this.mPokerImage[2].transform.localPosition;
					this.mPosArray[3] = this.mPokerImage[3].transform.localPosition;
				}
			}
		}

		public void ResetCards(int count = 3, bool show = true)
		{
			this.initUI();
			this.mWillMoveTime[0] = -1f;
			this.mWillMoveTime[1] = -1f;
			this.mWillMoveTime[2] = -1f;
			this.mWillMoveTime[3] = -1f;
			DOTween.Kill("seq" + this.mSeqId, false);
			DOTween.Kill("seq" + (this.mSeqId + 1), false);
			DOTween.Kill("seq" + (this.mSeqId + 2), false);
			DOTween.Kill("seq" + (this.mSeqId + 3), false);
			for (int i = 0; i < this.moveTweener.Length; i++)
			{
				if (this.moveTweener[i] != null && this.moveTweener[i].IsActive())
				{
					this.moveTweener[i].Kill(false);
					this.moveTweener[i] = null;
				}
			}
			// The kill above still applies here; only the restoring of cards is skipped.
			if (base.transform.parent.gameObject.name == "PokerGame")
			{
				return;
			}
			for (int i = 0; i < count; i++)
			{
				if (show)
				{
					this.mPokerImage[i].gameObject.SetActive(true);
					this.mPokerImage[i].transform.localScale = new Vector3(1f, 1f, 1f);
					// A slot left at zero leaves the card where it is.
					if (this.mPosArray[i] != Vector3.zero)
					{
						this.mPokerImage[i].rectTransform.localPosition = this.mPosArray[i];
					}
				}
			}
		}

		/// <summary>
		/// This needs a UIPointPlayer on the grandparent object.
		/// </summary>
		private void OnLastCardArrived()
		{
			if (base.transform.parent.parent.GetComponent<UIPointPlayer>().IsLocalPlayer())
			{
				this.mPokerImage[3].gameObject.SetActive(false);
			}
		}

		/// <summary>
		/// All four cards move back to the target over 1 s and shrink to half size in 0.4 s, and
		/// each one is hidden on arrival.
		/// </summary>
		public void CollectCards()
		{
			this.initUI();
			this.mWillMoveTime[0] = -1f;
			this.mWillMoveTime[1] = -1f;
			this.mWillMoveTime[2] = -1f;
			this.mWillMoveTime[3] = -1f;
			DOTween.Kill("seq" + this.mSeqId, false);
			DOTween.Kill("seq" + (this.mSeqId + 1), false);
			DOTween.Kill("seq" + (this.mSeqId + 2), false);
			DOTween.Kill("seq" + (this.mSeqId + 3), false);
			for (int i = 0; i < this.moveTweener.Length; i++)
			{
				if (this.moveTweener[i] != null && this.moveTweener[i].IsActive())
				{
					this.moveTweener[i].Kill(false);
					this.moveTweener[i] = null;
				}
			}
			for (int i = 0; i < 4; i++)
			{
				// The copy gives each OnComplete callback its own index instead of the shared loop
				// variable.
				int index = i;
				this.moveTweener[index] = this.mPokerImage[index].rectTransform.DOMove(this.mTargetPokerImage.transform.position, 1f, false).SetEase(Ease.Linear).OnComplete(delegate
				{
					this.mPokerImage[index].gameObject.SetActive(false);
				});
				this.moveTweener[index + 4] = this.mPokerImage[index].rectTransform.DOScale(new Vector3(0.5f, 0.5f, 0.5f), 0.4f).SetEase(Ease.Linear);
			}
		}
	}
}
