/*
 * Three table widgets drive card-game UI with DOTween. One writes a hand's card labels and a flush
 * sprite into fixed slots and plays a particle effect. One deals two card images from a deck image
 * to their resting spots, starting each on a delay that Update polls, and can send them back or
 * stop. A tips panel slides down into view; its buttons slide it back up, then either close the
 * page or request a quick start into a new table before closing.
 */
using System.Security.Cryptography;
using System.Linq;
using UnityEngine;
using DG.Tweening;
using lm.Utils;
using UnityEngine.Events;
using UnityEngine.UI;

public class UIGame4ResultItem : MonoBehaviour
{

    [SerializeField]
    Text[] mPokerArray;

    [SerializeField]
    Image mFlushImage;

   

    [SerializeField]
    GameObject mPaticObj;

    void Start()
    {

    }

    void OnDestroy()
    {
        mPokerArray = null;
        mFlushImage = null;
        mPaticObj = null;
    }

    void OnEnable()
    {
        
    }

    /// <summary>
    /// Labels are filled by index from cards. If cards is shorter than mPokerArray, the extra slots
    /// keep their old text and an error is logged once per slot. For example, 5 slots and 3 cards
    /// leave slots 3 and 4 unchanged and log twice. The flush sprite comes from the first card
    /// only, so empty input leaves it unchanged.
    /// </summary>
    public void ShowResult(int[] cards, int type)
    {
        for (int i = 0; i < mPokerArray.Length; ++i)
        {
            if (i < cards.Length)
            {
                mPokerArray[i].text = PokerHelper.GetPokerOriBottomTextById(cards[i]);
            }
            else
            {
                Debug.LogError("数据不一致 ！！！");
            }
        }

        if (mPaticObj != null)
        {
            mPaticObj.SetActive(true);
            ParticleSystem particle = mPaticObj.GetComponent<ParticleSystem>();
            if (particle != null)
            {
                particle.Play();
            }
        }

        if (mFlushImage != null && cards.Length > 0)
        {
            mFlushImage.sprite = PokerHelper.GetPokerOriBottomFlushById(cards[0]);
        }

        gameObject.SetActive(true);
    }

void OnDisable()
{
}

}
public class UIGame4SendCardAnimation : MonoBehaviour
{

    /// <summary>
    /// This counter is shared by every instance. Each instance claims two consecutive ids in
    /// initUI, so the first gets 1 and 2 and the next gets 3 and 4, and DOTween.Kill by id stops
    /// only its own cards.
    /// </summary>
    public static int seqId = 1;

    [SerializeField]
    Image[] mPokerImage;
    [SerializeField]
    Image mTargetPokerImage;

    /// <summary>
    /// Resting local positions of the two cards, captured once in initUI and used as deal targets
    /// and restore positions.
    /// </summary>
    Vector3[] mPosArray = new Vector3[2];
    /// <summary>
    /// Per-card return tweens from RecycleCards, kept so later calls can kill them.
    /// </summary>
    Tweener[] moveTweener = new Tweener[2];

    bool isInit = false;
    int mSeqId;

    /// <summary>
    /// Per-card game time at which the deal starts; -1 means nothing is pending.
    /// </summary>
    float[] mWillMoveTime = new float[2];

    void Start()
    {

    }

    void Update()
    {
        // The slot is reset to -1 first, so each scheduled deal fires once. The card snaps to the
        // deck at half scale, then moves and grows together, because Insert at 0 runs the scale
        // alongside the move. The scale ends 0.1s before the move.
        if(mWillMoveTime[0] > 0 && mWillMoveTime[0]  < Time.time)
        {
            mWillMoveTime[0] = -1;
            mPokerImage[0].transform.position = mTargetPokerImage.transform.position;
            mPokerImage[0].gameObject.SetActive(true);
            mPokerImage[0].transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);

            DG.Tweening.Sequence seq0 = DOTween.Sequence();
            
            seq0.SetId("seq" + mSeqId);
            seq0.Append(mPokerImage[0].rectTransform.DOLocalMove(mPosArray[0], 0.5f).SetEase(Ease.OutQuad));
            seq0.Insert(0,mPokerImage[0].rectTransform.DOScale(Vector3.one, 0.4f).SetEase(Ease.OutQuad));
        }

        if (mWillMoveTime[1] > 0 && mWillMoveTime[1] < Time.time)
        {
            mWillMoveTime[1] = -1;
            mPokerImage[1].transform.position = mTargetPokerImage.transform.position;
            mPokerImage[1].gameObject.SetActive(true);
            mPokerImage[1].transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);

            DG.Tweening.Sequence seq1 = DOTween.Sequence();
            seq1.SetId("seq" + (mSeqId + 1));
            Debug.LogError("seq:" + seq1.id);
            seq1.Append(mPokerImage[1].rectTransform.DOLocalMove(mPosArray[1], 0.5f).SetEase(Ease.OutQuad));
            seq1.Insert(0, mPokerImage[1].rectTransform.DOScale(Vector3.one, 0.4f).SetEase(Ease.OutQuad));
        }
    }

    /// <summary>
    /// Cancels pending and running animations, then puts both cards at full scale on their resting
    /// spots. A captured position of exactly zero is treated as unset and is not applied.
    /// </summary>
    public void ShowCards()
    {

        initUI();

        mWillMoveTime[0] = -1;
        mWillMoveTime[1] = -1;

        DOTween.Kill("seq" + mSeqId );
        DOTween.Kill("seq" + (mSeqId + 1));

        for (int i = 0; i < moveTweener.Length; ++i)
        {
            if (moveTweener[i] != null && moveTweener[i].IsActive())
            {
                moveTweener[i].Kill();
                moveTweener[i] = null;
            }
        }

        mPokerImage[0].gameObject.SetActive(true);
        mPokerImage[0].transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
        if (mPosArray[0] != Vector3.zero)
        {
            mPokerImage[0].rectTransform.localPosition = mPosArray[0];
        }
        mPokerImage[1].gameObject.SetActive(true);
        mPokerImage[1].transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
        if (mPosArray[1] != Vector3.zero)
        {
            mPokerImage[1].rectTransform.localPosition = mPosArray[1];
        }
    }

    void HideImage0()
    {
        mPokerImage[0].gameObject.SetActive(false);
    }


    void Awake()
    {
        initUI();
    }

    /// <summary>
    /// Clears any pending deals, then flies both cards to the deck in world space over one second.
    /// Each card is hidden when its tween completes.
    /// </summary>
    public void RecycleCards()
    {

        initUI();

        mWillMoveTime[0] = -1;
        mWillMoveTime[1] = -1;

        DOTween.Kill("seq" + mSeqId);
        DOTween.Kill("seq" + (mSeqId + 1));

        for (int i = 0; i < moveTweener.Length; ++i)
        {
            if (moveTweener[i] != null && moveTweener[i].IsActive())
            {
                moveTweener[i].Kill();
                moveTweener[i] = null;
            }
        }

        moveTweener[0] = mPokerImage[0].rectTransform.DOMove(mTargetPokerImage.transform.position, 1).SetEase(Ease.OutQuad).OnComplete(HideImage0);
        moveTweener[1] = mPokerImage[1].rectTransform.DOMove(mTargetPokerImage.transform.position, 1).SetEase(Ease.OutQuad).OnComplete(HideImage1);
    }

    /// <summary>
    /// idx must be 0 or 1. The card hides now and Update shows it after time/4 seconds, so Play(1,
    /// 1) starts 0.25s later. Only this card's sequence and tween are cancelled.
    /// </summary>
    public void Play(int idx,float time)
    {

        initUI();

        DOTween.Kill("seq" + (mSeqId + idx));

        if (moveTweener[idx] != null && moveTweener[idx].IsActive())
        {
            moveTweener[idx].Kill();
            moveTweener[idx] = null;
        }
        
        mWillMoveTime[idx] = Time.time + time / 4;
        mPokerImage[idx].gameObject.SetActive(false);
    }

    void HideImage1()
    {
        mPokerImage[1].gameObject.SetActive(false);
    }


    /// <summary>
    /// Every public entry and Awake call this, and it runs its body once. The resting positions it
    /// reads are the positions at that moment, before any animation moves the cards.
    /// </summary>
    void initUI()
    {
        if(!isInit)
        {
            mSeqId = seqId;
            seqId += 2;
            isInit = true;
            mPosArray[0] = mPokerImage[0].transform.localPosition;
            mPosArray[1] = mPokerImage[1].transform.localPosition;
        }
    }

    /// <summary>The deal from its start: both cards fly in, the second a moment after the first.</summary>
    public void FromSendCardEvent()
    {
        Play(0, 0);
        Play(1, 1);
    }

    /// <summary>
    /// Cancels everything but leaves the cards wherever the animations stopped them.
    /// </summary>
    public void StopAnimation()
    {

        initUI();

        mWillMoveTime[0] = -1;
        mWillMoveTime[1] = -1;

        DOTween.Kill("seq" + mSeqId);
        DOTween.Kill("seq" + (mSeqId + 1));

        for (int i = 0; i < moveTweener.Length; ++i)
        {
            if (moveTweener[i] != null && moveTweener[i].IsActive())
            {
                moveTweener[i].Kill();
                moveTweener[i] = null;
            }
        }
    }
}
public class UIGame4TopTipsPage : MonoBehaviour
{
    [SerializeField]
    Button mNewTableButton;
    [SerializeField]
    Button mCloseButton;
    [SerializeField]
    Text mContentText;
    [SerializeField]
    Image mRootImage;

    void Start()
    {
    }

    /// <summary>
    /// Listeners are added on enable and removed on disable, so re-enabling the panel does not
    /// stack duplicate handlers.
    /// </summary>
    void OnEnable()
    {
        mNewTableButton.onClick.AddListener(OnNewTable);
        mCloseButton.onClick.AddListener(CloseButtonDown);
    }

    void OnDisable()
    {
        mNewTableButton.onClick.RemoveListener(OnNewTable);
        mCloseButton.onClick.RemoveListener(CloseButtonDown);
    }
    void OnDestroy()
    {
        mNewTableButton = null;
        mCloseButton = null;
        mContentText = null;
        mRootImage = null;
    }

    /// <summary>
    /// After a 0.1s delay, slides the panel to local y 278 over 0.4s.
    /// </summary>
    public void Show(string content)
    {
        mContentText.text = content;
        Tweener tweener = mRootImage.rectTransform.DOLocalMoveY(278f, 0.4f).SetDelay(0.1f).SetEase(Ease.OutQuad);
        tweener.OnComplete(OnShowComplete);
    }

    /// <summary>
    /// DOKill stops a show slide that may still be running, so it cannot fight this slide up to y
    /// 368.
    /// </summary>
    void OnNewTable()
    {
        MonoSingleton<SoundManager>.GetInstance().PlayEffect(SoundType.xu);
        mRootImage.rectTransform.DOKill();
        Tweener tweener = mRootImage.rectTransform.DOLocalMoveY(368f, 0.4f).SetDelay(0.1f).SetEase(Ease.OutQuad);
        tweener.OnComplete(OnNewTableHidden);
    }

    void CloseButtonDown()
    {
        MonoSingleton<SoundManager>.GetInstance().PlayEffect(SoundType.xu);
        Tweener tweener = mRootImage.rectTransform.DOLocalMoveY(368f, 0.4f).SetDelay(0.1f).SetEase(Ease.OutQuad);
        tweener.OnComplete(OnCloseHidden);
    }

    static void OnShowComplete()
    {
    }

    /// <summary>
    /// Resets the small-game type to -1, then requests a quick start for "4" with the current
    /// room's type. This reads GetEnterRoomBody().roomInfo, so it needs room data to exist.
    /// </summary>
    static void OnNewTableHidden()
    {
        MonoSingleton<LobbyManager>.GetInstance().SetSmallGameType(-1);
        MonoSingleton<LobbyManager>.GetInstance().RequestQuickStart("4", MonoSingleton<LobbyManager>.GetInstance().GetEnterRoomBody().roomInfo.roomtype, -1, -1);
        UIManager.ClosePage(UIManager.Game4TopTipsPage);
    }

    static void OnCloseHidden()
    {
        UIManager.ClosePage(UIManager.Game4TopTipsPage);
    }

}
