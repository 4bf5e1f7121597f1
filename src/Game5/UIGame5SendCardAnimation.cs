/*
 * Animates the dealing of up to four card images for one seat: each card flies from a shared
 * target image to its own slot, and can be sent back to that target. Callers schedule a card with
 * Play or PlayCard, which store a due time in mWillMoveTime. Update starts the fly-in once that
 * time passes and tags the DOTween sequence with one of four ids reserved for this instance. The
 * reset methods share one clearing routine that cancels pending times, those sequences and the
 * tweens held in moveTweener. ResetMove and Reset2 then send the cards back, while Init and
 * InitCards lay them out again in slots taken from the cards' starting local positions or from
 * ChangePos/SetPositions.
 */
using DG.Tweening;

using UnityEngine;
using UnityEngine.UI;

namespace Game5
{
    public class UIGame5SendCardAnimation : MonoBehaviour
    {
        /// <summary>
        /// Card images are addressed by the indices 0 to 3 directly, so at least four entries are
        /// needed.
        /// </summary>
        [SerializeField]
        private Image[] mPokerImage;

        /// <summary>
        /// Shared world-space point the cards fly in from when dealt and fly back to in
        /// ResetMove/Reset2.
        /// </summary>
        [SerializeField]
        private Image mTargetPokerImage;

        /// <summary>
        /// Process-wide counter handing out blocks of four sequence ids; each instance's initUI
        /// takes the current value and advances it by 4, e.g. the first instance gets 1-4 and the
        /// second 5-8.
        /// </summary>
        public static int seqId = 1;
        /// <summary>
        /// Resting local position of each card slot, filled by initUI or by ChangePos/SetPositions.
        /// </summary>
        private Vector3[] mPosArray = new Vector3[4];
        /// <summary>
        /// Slots 0-3 hold the move tweens and slots 4-7 the scale tweens created by
        /// ResetMove/Reset2, kept so that later clears can kill them.
        /// </summary>
        private Tweener[] moveTweener = new Tweener[8];
        private bool isInit;
        private bool isChange;
        /// <summary>
        /// First id of this instance's block; sequence ids are "seq" plus mSeqId plus the card
        /// index.
        /// </summary>
        private int mSeqId;
        /// <summary>
        /// Time.time at which each card should start flying in; -1 marks no pending deal, and
        /// Update acts only on positive values that have already passed.
        /// </summary>
        private float[] mWillMoveTime = new float[4];
        /// <summary>
        /// Index of the card scheduled most recently; Update uses it to choose between the batch of
        /// cards 0-2 and card 3.
        /// </summary>
        private int curCardCount;

        /// <summary>
        /// Cancels everything in progress without moving the cards: pending deal times, this
        /// instance's four sequences and any live tweens in moveTweener.
        /// </summary>
        public void Clear()
        {
            initUI();
            mWillMoveTime[0] = -1f;
            mWillMoveTime[1] = -1f;
            mWillMoveTime[2] = -1f;
            mWillMoveTime[3] = -1f;
            // Sequences are killed by string id, so this reaches only the sequences that Update
            // tagged for this instance.
            DOTween.Kill("seq" + mSeqId);
            DOTween.Kill("seq" + (mSeqId + 1));
            DOTween.Kill("seq" + (mSeqId + 2));
            DOTween.Kill("seq" + (mSeqId + 3));
            for (int i = 0; i < moveTweener.Length; i++)
            {
                // Only active tweens are killed and cleared; a finished tween stays in its slot
                // until it is overwritten.
                if (moveTweener[i] != null && moveTweener[i].IsActive())
                {
                    moveTweener[i].Kill();
                    moveTweener[i] = null;
                }
            }
        }

        private void Awake()
        {
            initUI();
        }

        /// <summary>Shows the dealt cards where they lie.</summary>
        public void ShowCards()
        {
            // Visibility only; scale and position stay as the last animation left them.
            for (int i = 0; i < mPokerImage.Length; i++)
            {
                mPokerImage[i].gameObject.SetActive(true);
            }
        }

        /// <summary>Hides the dealt cards and stops their flights.</summary>
        public void HideCards()
        {
            // Clear runs first so that a pending deal in Update or a running fly-in cannot
            // reactivate a card after it is hidden.
            Clear();
            for (int i = 0; i < mPokerImage.Length; i++)
            {
                mPokerImage[i].gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Same clearing steps as Clear, leaving the cards visible and where they are.
        /// </summary>
        public void ResetCards()
        {
            initUI();
            mWillMoveTime[0] = -1f;
            mWillMoveTime[1] = -1f;
            mWillMoveTime[2] = -1f;
            mWillMoveTime[3] = -1f;
            DOTween.Kill("seq" + mSeqId);
            DOTween.Kill("seq" + (mSeqId + 1));
            DOTween.Kill("seq" + (mSeqId + 2));
            DOTween.Kill("seq" + (mSeqId + 3));
            for (int i = 0; i < moveTweener.Length; i++)
            {
                if (moveTweener[i] != null && moveTweener[i].IsActive())
                {
                    moveTweener[i].Kill();
                    moveTweener[i] = null;
                }
            }
        }

        /// <summary>
        /// Clears, then sends all four cards from their current positions back to the target.
        /// </summary>
        public void ResetMove()
        {
            initUI();
            mWillMoveTime[0] = -1f;
            mWillMoveTime[1] = -1f;
            mWillMoveTime[2] = -1f;
            mWillMoveTime[3] = -1f;
            DOTween.Kill("seq" + mSeqId);
            DOTween.Kill("seq" + (mSeqId + 1));
            DOTween.Kill("seq" + (mSeqId + 2));
            DOTween.Kill("seq" + (mSeqId + 3));
            for (int i = 0; i < moveTweener.Length; i++)
            {
                if (moveTweener[i] != null && moveTweener[i].IsActive())
                {
                    moveTweener[i].Kill();
                    moveTweener[i] = null;
                }
            }
            for (int i = 0; i < 4; i++)
            {
                // Copied so that each OnComplete closure hides its own card rather than the loop's
                // final index.
                int index = i;
                // The move lasts 1s and deactivates the card on arrival; the scale tween to half
                // size finishes earlier, at 0.4s, and is stored in slot index + 4.
                moveTweener[index] = mPokerImage[index].rectTransform.DOMove(mTargetPokerImage.transform.position, 1f).SetEase(Ease.OutQuad).OnComplete(delegate
                {
                    mPokerImage[index].gameObject.SetActive(false);
                });
                moveTweener[index + 4] = mPokerImage[index].rectTransform.DOScale(new Vector3(0.5f, 0.5f, 0.5f), 0.4f).SetEase(Ease.OutQuad);
            }
        }

        void Start()
        {
        }

        /// <summary>
        /// Same steps as ResetMove.
        /// </summary>
        public void Reset2()
        {
            initUI();
            mWillMoveTime[0] = -1f;
            mWillMoveTime[1] = -1f;
            mWillMoveTime[2] = -1f;
            mWillMoveTime[3] = -1f;
            DOTween.Kill("seq" + mSeqId);
            DOTween.Kill("seq" + (mSeqId + 1));
            DOTween.Kill("seq" + (mSeqId + 2));
            DOTween.Kill("seq" + (mSeqId + 3));
            for (int i = 0; i < moveTweener.Length; i++)
            {
                if (moveTweener[i] != null && moveTweener[i].IsActive())
                {
                    moveTweener[i].Kill();
                    moveTweener[i] = null;
                }
            }
            for (int i = 0; i < 4; i++)
            {
                int index = i;
                moveTweener[index] = mPokerImage[index].rectTransform.DOMove(mTargetPokerImage.transform.position, 1f).SetEase(Ease.OutQuad).OnComplete(delegate
                {
                    mPokerImage[index].gameObject.SetActive(false);
                });
                moveTweener[index + 4] = mPokerImage[index].rectTransform.DOScale(new Vector3(0.5f, 0.5f, 0.5f), 0.4f).SetEase(Ease.OutQuad);
            }
        }

        /// <summary>
        /// 初始化UI对象
        /// </summary>
        private void initUI()
        {

            // The body runs once per instance, on the first call from Awake or any public method,
            // so the id block and the captured positions never change afterwards.
            if (!isInit)
            {
                mSeqId = seqId;
                seqId += 4;
                isInit = true;
                // Positions set by ChangePos/SetPositions before this first run are kept instead
                // of the editor layout.
                if (!isChange)
                {
                    mPosArray[0] = mPokerImage[0].transform.localPosition;
                    mPosArray[1] = mPokerImage[1].transform.localPosition;
                    mPosArray[2] = mPokerImage[2].transform.localPosition;
                    mPosArray[3] = mPokerImage[3].transform.localPosition;
                }
            }
        }

        /// <summary>
        /// Clears, then shows the first num cards at full size in their slots; num must not exceed
        /// 4, and passing inited as false skips the layout.
        /// </summary>
        public void Init(int num = 3, bool inited = true)
        {
            initUI();
            mWillMoveTime[0] = -1f;
            mWillMoveTime[1] = -1f;
            mWillMoveTime[2] = -1f;
            mWillMoveTime[3] = -1f;
            DOTween.Kill("seq" + mSeqId);
            DOTween.Kill("seq" + (mSeqId + 1));
            DOTween.Kill("seq" + (mSeqId + 2));
            DOTween.Kill("seq" + (mSeqId + 3));
            for (int i = 0; i < moveTweener.Length; i++)
            {
                if (moveTweener[i] != null && moveTweener[i].IsActive())
                {
                    moveTweener[i].Kill();
                    moveTweener[i] = null;
                }
            }
            // Under a parent named PokerGame the method stops after clearing and leaves card
            // visibility untouched.
            if (gameObject.transform.parent.gameObject.name == "PokerGame")
            {
                return;
            }
            for (int i = 0; i < num && inited; i++)
            {
                mPokerImage[i].gameObject.SetActive(true);
                mPokerImage[i].transform.localScale = new Vector3(1f, 1f, 1f);
                // A stored zero vector counts as no recorded slot, so such a card keeps its
                // current position.
                if (mPosArray[i] != Vector3.zero)
                {
                    mPokerImage[i].rectTransform.localPosition = mPosArray[i];
                }
            }
        }


        /// <summary>
        /// Completion handler of card 3's fly-in: hides that card again when the UIGame5Player two
        /// levels up reports isMe().
        /// </summary>
        private void HidePlayer4()
        {
            if (transform.parent.parent.GetComponent<UIGame5Player>().isMe())
            {
                mPokerImage[3].gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Schedules card type (0-3) to fly in after time/4 seconds, e.g. time 2 gives Time.time +
        /// 0.5, and hides the card until Update starts it. All four of this instance's sequences
        /// are killed, so any cards still flying stop where they are.
        /// </summary>
        public void Play(int type, float time)
        {

            curCardCount = type;
            initUI();
            DOTween.Kill("seq" + mSeqId);
            DOTween.Kill("seq" + (mSeqId + 1));
            DOTween.Kill("seq" + (mSeqId + 2));
            DOTween.Kill("seq" + (mSeqId + 3));
            // Only this card's move tween is killed; the scale tweens in slots 4-7 keep running.
            if (moveTweener[type] != null && moveTweener[type].IsActive())
            {
                moveTweener[type].Kill();
                moveTweener[type] = null;
            }
            mWillMoveTime[type] = Time.time + time / 4f;
            mPokerImage[type].gameObject.SetActive(false);
        }

        /// <summary>
        /// Polls due times each frame: while curCardCount is below 3 only cards 0-2 are checked,
        /// and when it is 3 only card 3 is. A pending time for another card waits until
        /// curCardCount moves into its range.
        /// </summary>
        void Update()
        {
            if (curCardCount < 3)
            {
                // One sequence per frame collects every card that became due in that frame; each
                // appended move runs after the previous one, while the scale tweens are all
                // inserted at time 0.
                Sequence sequence = DOTween.Sequence();
                for (int i = 0; i < 3; i++)
                {
                    int index = i;
                    if (mWillMoveTime[index] > 0f && mWillMoveTime[index] < Time.time)
                    {
                        // The id is set again for each due card, so a sequence holding several
                        // cards ends up tagged with the highest due index.
                        sequence.SetId("seq" + (mSeqId + i));
                        // Reset to -1 so that each deal starts only once.
                        mWillMoveTime[index] = -1f;
                        // The card is placed on the target at half size before it flies to its
                        // slot over 0.5s and grows back to full size over 0.4s.
                        mPokerImage[index].transform.position = mTargetPokerImage.transform.position;
                        mPokerImage[index].gameObject.SetActive(true);
                        mPokerImage[index].transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
                        sequence.Append(mPokerImage[index].rectTransform.DOLocalMove(mPosArray[index], 0.5f).SetEase(Ease.OutQuad));
                        sequence.Insert(0f, mPokerImage[index].rectTransform.DOScale(new Vector3(1f, 1f, 1f), 0.4f).SetEase(Ease.OutQuad));
                    }
                }
            }
            else if (curCardCount == 3)
            {
                if (mWillMoveTime[3] > 0f && mWillMoveTime[3] < Time.time)
                {
                    mWillMoveTime[3] = -1f;
                    mPokerImage[3].transform.position = mTargetPokerImage.transform.position;
                    mPokerImage[3].gameObject.SetActive(true);
                    mPokerImage[3].transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
                    Sequence sequence = DOTween.Sequence().SetId("seq" + (mSeqId + 3));
                    // Card 3 gets a sequence of its own and calls HidePlayer4 when it lands.
                    sequence.Append(mPokerImage[3].rectTransform.DOLocalMove(mPosArray[3], 0.5f).SetEase(Ease.OutQuad).OnComplete(HidePlayer4));
                    sequence.Insert(0f, mPokerImage[3].rectTransform.DOScale(new Vector3(1f, 1f, 1f), 0.4f).SetEase(Ease.OutQuad));
                }
            }
        }

        /// <summary>
        /// Lays the four slots out in a fan from trans: x steps by 30 and y shifts by +7, +4 and
        /// -4, so trans (100,50) gives (100,50), (130,57), (160,54) and (190,46), all with z 0.
        /// </summary>
        public void ChangePos(Vector3 trans)
        {
            mPosArray[0] = new Vector3(trans.x, trans.y, 0);
            mPosArray[1] = new Vector3(trans.x + 30, trans.y + 7, 0);
            mPosArray[2] = new Vector3(trans.x + 60, trans.y + 4, 0);
            mPosArray[3] = new Vector3(trans.x + 90, trans.y - 4, 0);
            isChange = true;
        }

        /// <summary>
        /// Like Play, but kills only the sequence tagged with this card's id and leaves sequences
        /// tagged with other ids running.
        /// </summary>
        public void PlayCard(int type, float time)
        {
            curCardCount = type;
            initUI();
            DOTween.Kill("seq" + (mSeqId + type));
            if (moveTweener[type] != null && moveTweener[type].IsActive())
            {
                moveTweener[type].Kill();
                moveTweener[type] = null;
            }
            mWillMoveTime[type] = Time.time + time / 4f;
            mPokerImage[type].gameObject.SetActive(false);
        }

        /// <summary>
        /// Same steps as Init.
        /// </summary>
        public void InitCards(int num = 3, bool inited = true)
        {
            initUI();
            mWillMoveTime[0] = -1f;
            mWillMoveTime[1] = -1f;
            mWillMoveTime[2] = -1f;
            mWillMoveTime[3] = -1f;
            DOTween.Kill("seq" + mSeqId);
            DOTween.Kill("seq" + (mSeqId + 1));
            DOTween.Kill("seq" + (mSeqId + 2));
            DOTween.Kill("seq" + (mSeqId + 3));
            for (int i = 0; i < moveTweener.Length; i++)
            {
                if (moveTweener[i] != null && moveTweener[i].IsActive())
                {
                    moveTweener[i].Kill();
                    moveTweener[i] = null;
                }
            }
            if (gameObject.transform.parent.gameObject.name == "PokerGame")
            {
                return;
            }
            for (int i = 0; i < num && inited; i++)
            {
                mPokerImage[i].gameObject.SetActive(true);
                mPokerImage[i].transform.localScale = new Vector3(1f, 1f, 1f);
                if (mPosArray[i] != Vector3.zero)
                {
                    mPokerImage[i].rectTransform.localPosition = mPosArray[i];
                }
            }
        }

        /// <summary>
        /// Same layout as ChangePos.
        /// </summary>
        public void SetPositions(Vector3 trans)
        {
            mPosArray[0] = new Vector3(trans.x, trans.y, 0);
            mPosArray[1] = new Vector3(trans.x + 30, trans.y + 7, 0);
            mPosArray[2] = new Vector3(trans.x + 60, trans.y + 4, 0);
            mPosArray[3] = new Vector3(trans.x + 90, trans.y - 4, 0);
            isChange = true;
        }
    }
}
