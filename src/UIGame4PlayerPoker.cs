/*
 * A per-seat poker player widget for Unity UI that draws one player's name, chip count, head
 * image, a marker image, hand cards, bet-action chip, countdown and result badge. Live seat data
 * arrives as a RoomMember through UpdateByRoomMember or SetRoomMember and is cached in
 * mRoomMember, which GetPlayerId, GetPlayerJetton and the head-button handler later read and
 * ResetPlayerGoldFast or ShowJetton overwrite. History rows arrive as hisMemberInfo and are drawn
 * without caching. Card ids become sprites through PokerHelper, and a delayed card-type or fee
 * text is queued by SetCardType and published by Update. Most public methods have a twin with a
 * different name that performs the same steps.
 */
using UnityEngine;
using UnityEngine.UI;
using ClientProto;
using DG.Tweening;
using TexaspokerProto;
using LM;

public partial class UIGame4PlayerPoker : MonoBehaviour
{
    [SerializeField]
    private UnityEngine.UI.Image mHeadImage = null;
    [SerializeField]
    private UnityEngine.UI.Text mNickName = null;
    [SerializeField]
    private Text mCardTypeAndFee = null;
    [SerializeField]
    private UnityEngine.UI.Image mZhangJiaImage = null;
    [SerializeField]
    private GameObject mWaitText = null;
    [SerializeField]
    private UnityEngine.UI.Text mChipsText = null;
    [SerializeField]
    private UIGame4PlayerTimeCutdown mTimeCutdown = null;
    [SerializeField]
    private GameObject mHandCardRoot = null;
    /// <summary>
    /// The three card-image arrays are sized in the Inspector; loops walk them by slot index
    /// against caller-supplied card-id arrays, so slot counts, not input lengths, bound each loop.
    /// </summary>
    [SerializeField]
    private Image[] mOpenPokerArray = null;
    [SerializeField]
    private Image[] mUnOpenPokerArray = null;
    [SerializeField]
    private UnityEngine.UI.Image[] mOpenPokerMaskArray = null;
    [SerializeField]
    private UnityEngine.UI.Button mHeadButton = null;
    [SerializeField]
    private UIGame4PlayerResult mPlayerResult = null;
    [SerializeField]
    private Animator mAnimator = null;
    [SerializeField]
    private Transform mTargetTransform = null;
    [SerializeField]
    private UIGame4PlayerChip mPlayerChip = null;
    [SerializeField]
    private UIGame4GetChipsAnimation mGetChipsAnimation = null;
    [SerializeField]
    private UIGame4SendCardAnimation mSendCardAnimation = null;

    /// <summary>
    /// Null until a binding call; the getters then fall back to 0 or an empty string, and the head
    /// button shows a profile for a null member.
    /// </summary>
    private RoomMember mRoomMember = null;

    /// <summary>
    /// Image colour multiplies the sprite, so 125/255 (about 0.49) dims a card to roughly half
    /// brightness, 80/255 (about 0.31) darkens the head further, and full white leaves sprites
    /// unchanged.
    /// </summary>
    private Color mColorCardGray = new Color(125.0f / 255.0f, 125.0f / 255.0f, 125.0f / 255.0f, 1.0f);
    private Color mColorCardWhite = new Color(255.0f / 255.0f, 255.0f / 255.0f, 255.0f / 255.0f, 1.0f);
    private Color mColorHeadGray = new Color(80.0f / 255.0f, 80.0f / 255.0f, 80.0f / 255.0f, 1.0f);
    /// <summary>
    /// Pending text and the Time.time deadline at which Update publishes it; -1 means nothing is
    /// pending.
    /// </summary>
    private string mCardTypeAndFeeShowStr = string.Empty;
    private float mCardTypeAndFeeShowTime = -1.0f;


    /// <summary>
    /// Ticking isTest in the Inspector makes the next Update show testChips, reveal the open cards,
    /// restart the hand animation and log card transforms for 0.7 s of real time.
    /// </summary>
    public bool isTest = false;
    public int testChips = 0;
    public float testStartTime = -1.0f;

    /// <summary>
    /// Vector3.zero marks the marker's rest position as not yet captured; a marker that really
    /// rests at the world origin is re-read on every SetBankerMark call.
    /// </summary>
    private Vector3 mInitPos = Vector3.zero;

    /// <summary>
    /// The size is reset to 24 first so a short name after a long one grows back; width is measured
    /// only at 24, and anything wider than 150 units drops to 20 without a second measurement.
    /// </summary>
    public void SetNickName(string nickName)
    {
        mNickName.fontSize = 24;
        mNickName.text = nickName;
        if (mNickName.preferredWidth > 150.0f)
        {
            mNickName.fontSize = 20;
        }
    }

    public void ReShowZhuangImage()
    {
        mZhangJiaImage.gameObject.SetActive(false);
    }

    /// <summary>
    /// Non-gray uses the white card colour, which restores the head sprite's own colours because
    /// Image colour multiplies.
    /// </summary>
    private void SetTouXiangGray(bool gray)
    {
        if(gray)
        {
            mHeadImage.color = mColorHeadGray;
        }
        else
        {
            mHeadImage.color = mColorCardWhite;
        }
    }
       
    /// <summary>
    /// Drops the serialized references; mNickName, mCardTypeAndFee, mWaitText and
    /// mSendCardAnimation are left as they are, and any later call that reaches mHeadImage, the
    /// card arrays or mTimeCutdown throws.
    /// </summary>
    private void OnDestroy()
    {
        this.mHeadImage = null;
        this.mZhangJiaImage = null;
        this.mChipsText = null;
        this.mTimeCutdown = null;
        this.mHandCardRoot = null;
        this.mOpenPokerArray = null;
        this.mUnOpenPokerArray = null;
        this.mOpenPokerMaskArray = null;
        this.mHeadButton = null;
        this.mPlayerResult = null;
        this.mAnimator = null;
        this.mTargetTransform = null;
        this.mPlayerChip = null;
        this.mGetChipsAnimation = null;
    }

    private void ClearReferences()
    {
        OnDestroy();
    }

    /// <summary>
    /// Runs the delayed-text publisher and the Inspector-triggered transform logging once per
    /// frame.
    /// </summary>
    void Update()
    {
        // Example: SetCardType("x", 1.5f) at Time.time 10 sets the deadline to 11.5; the first
        // frame past 11.5 writes "x" and resets to -1 so it is written only once. Time.time
        // follows timeScale, so pausing delays the text.
        if (mCardTypeAndFeeShowTime > 0.0f)
        {
            if (Time.time > mCardTypeAndFeeShowTime)
            {
                mCardTypeAndFeeShowTime = -1.0f;
                mCardTypeAndFee.text = mCardTypeAndFeeShowStr;
            }
        }
        // The flag is cleared at once so the trigger runs a single frame; testStartTime then opens
        // a 0.7 s logging window measured in unscaled real time.
        if (true == isTest)
        {
            isTest = false;
            ResetPlayerGold(testChips);
            testStartTime = Time.realtimeSinceStartup;
            // Activates every open-card image so the restarted animation has visible targets.
            for (int i = 0; i < mOpenPokerArray.Length; ++i)
            {
                mOpenPokerArray[i].gameObject.SetActive(true);
            }
            Animator animator = mHandCardRoot.GetComponent<Animator>();
            if (animator != null)
            {
                // Restarts the state on layer 0 from normalized time 0, so a retrigger replays
                // from the start.
                animator.Play("chuxian", 0, 0.0f);
            }
            // Requires children named Poker0 and Poker1 directly under mHandCardRoot; Find returns
            // null otherwise and the log line throws.
            Transform trans = mHandCardRoot.transform.Find("Poker0");
            Debug.LogError("chuxian:" + trans.transform.localPosition.x + ":" + trans.transform.localPosition.y + ":" + trans.transform.localScale.x + ":" + trans.transform.localScale.y + ":" + (Time.realtimeSinceStartup - testStartTime));
            trans = mHandCardRoot.transform.Find("Poker1");
            Debug.LogError("chuxian2:" + trans.transform.localPosition.x + ":" + trans.transform.localPosition.y + ":" + trans.transform.localScale.x + ":" + trans.transform.localScale.y + ":" + (Time.realtimeSinceStartup - testStartTime));
        }
        else if (Time.realtimeSinceStartup - testStartTime < 0.7f)
        {
            Transform trans = mHandCardRoot.transform.Find("Poker0");
            Debug.LogError("chuxian:" + trans.transform.localPosition.x + ":" + trans.transform.localPosition.y + ":" + trans.transform.localScale.x + ":" + trans.transform.localScale.y + ":" + (Time.realtimeSinceStartup - testStartTime));
            trans = mHandCardRoot.transform.Find("Poker1");
            Debug.LogError("chuxian2:" + trans.transform.localPosition.x + ":" + trans.transform.localPosition.y + ":" + trans.transform.localScale.x + ":" + trans.transform.localScale.y + ":" + (Time.realtimeSinceStartup - testStartTime));
        }
    }

    /// <summary>
    /// Calling this in addition to Unity's own Update processes the delayed text and logging twice
    /// in that frame.
    /// </summary>
    private void UpdateNew()
    {
        Update();
    }

    /// <summary>
    /// activeSelf reads only the marker's own flag, so a transform can be returned while a hidden
    /// parent keeps the marker off screen.
    /// </summary>
    public Transform GetZhuangTransform()
    {
        if (mZhangJiaImage.gameObject.activeSelf)
        {
            return mZhangJiaImage.transform;
        }
        return null;
    }

    /// <summary>
    /// potCmpRes must be non-null whenever mPlayerResult is assigned; only its winNoticeType is
    /// forwarded.
    /// </summary>
    public void ShowPlayerResultType(PotCmpRes potCmpRes)
    {
        if (mPlayerResult != null)
        {
            mPlayerResult.SetType(potCmpRes.winNoticeType);
        }
    }

    public void ShowPlayerResultTypeNew(PotCmpRes potCmpRes)
    {
        if (mPlayerResult != null)
        {
            mPlayerResult.SetType(potCmpRes.winNoticeType);
        }
    }

    /// <summary>
    /// Example: five open slots and index {12, 40} set sprites on slots 0 and 1 only; slots 2 to 4
    /// keep their previous sprites. These images are not activated here, and animtime is passed on
    /// but ShowHandCard does not read it.
    /// </summary>
    public void SetTouXiang(int[] index, bool needanim = false, float animtime = 0.0f)
    {
        SetTouXiangGray(false);
        for (int i = 0; i < mOpenPokerArray.Length; ++i)
        {
            if(i < index.Length)
                mOpenPokerArray[i].sprite = PokerHelper.GetPokerSpriteById(index[i]);
        }
        if(null != mHandCardRoot && true == needanim)
        {
            ShowHandCard(animtime);
        }
    }

    /// <summary>
    /// Formats through MoneyFormat and writes the label only; mRoomMember.jetton is not touched, so
    /// GetPlayerJetton can differ from what is shown.
    /// </summary>
    public void ResetPlayerGold(long chips)
    {
        string value = MoneyFormat.Format(chips);
        mChipsText.text = value;

        SetSmallFontSize();
    }

    /// <summary>
    /// Same steps as ResetPlayerGold.
    /// </summary>
    public void SetPlayerGold(long chips)
    {
        string value = MoneyFormat.Format(chips);
        mChipsText.text = value;

        SetSmallFontSize();
    }

    void Start()
    {
        
    }

    private void StartNew()
    {
    }

    private void InitNew()
    {
    }

    /// <summary>
    /// Hides the "touxiang" child of the head image that the all-in display turns on; the child
    /// must exist or Find returns null and this throws.
    /// </summary>
    public void ReShowTouXiang()
    {
        mHeadImage.transform.Find("touxiang").gameObject.SetActive(false);
    }

    public UIGame4SendCardAnimation GetSendCardAnimation()
    {
        return mSendCardAnimation;
    }

    /// <summary>
    /// Dims every unopened-card image; ResetPlayer and the CmpPlayer overload of ShowHandCard set
    /// these colours again.
    /// </summary>
    public void ResetCardGray()
    {
        for (int i = 0; i < mUnOpenPokerArray.Length; ++i)
        {
            mUnOpenPokerArray[i].color = mColorCardGray;
        }
    }

    /// <summary>
    /// A positive rTime queues the text for later and leaves the current label alone; zero or
    /// negative writes at once and cancels any queued text. Example: SetCardType("A", 2) then
    /// SetCardType("B") shows B now and A never appears.
    /// </summary>
    public void SetCardType(string itemp, float rTime = -1)
    {
        if (rTime > 0)
        {
            mCardTypeAndFeeShowStr = itemp;
            mCardTypeAndFeeShowTime = Time.time + rTime;
        }
        else
        {
            mCardTypeAndFee.text = itemp;
            mCardTypeAndFeeShowTime = -1.0f;
        }
    }

    /// <summary>
    /// animTime is not read; the body activates every unopened-card image and hides every mask
    /// image, logging through LogError on each call.
    /// </summary>
    public void ShowHandCard(float animTime = 0)
    {
        Debug.LogError("showHandCard");
        for (int i = 0; i < mUnOpenPokerArray.Length; ++i)
        {
            mUnOpenPokerArray[i].gameObject.SetActive(true);
        }

        for (int i = 0; i < mOpenPokerMaskArray.Length; ++i)
        {
            mOpenPokerMaskArray[i].gameObject.SetActive(false);
        }
    }

    public void OpenHandCard(float animTime = 0)
    {
        ShowHandCard(animTime);
    }

    /// <summary>
    /// The fee is inserted with plain ToString, not MoneyFormat: a fee of 200 replaces {MONEY} with
    /// "200", and the text appears 1.5 s later through Update.
    /// </summary>
    public void ShowGetChipsAnimation(long from , long to, long fee)
    {
        if (mGetChipsAnimation != null)
        {
            mGetChipsAnimation.Play(from, to, this);
        }
        SetCardType(LocManager.GetInstance().GetText(LanguageId.KEY_GAME4_FEE).Replace("{MONEY}", fee.ToString()), 1.5f);
    }

    /// <summary>
    /// Binds the live member, then shows name, chips and head sprite and returns every card image
    /// to a hidden card back, so this suits seating a player before a hand.
    /// </summary>
    public void UpdateByRoomMember(RoomMember roomMember)
    {
        mRoomMember = roomMember;
        SetNickName(roomMember.name);
        ResetPlayerGold(roomMember.jetton);

        int iconId = 0;
        // A null or empty icon maps to head 0; any other string goes to int.Parse, which throws
        // FormatException on non-numeric text and OverflowException outside the int range.
        if (roomMember.icon == null || (roomMember.icon != null && roomMember.icon.Length == 0))
        {
            iconId = 0;
        }
        else
        {
            iconId = int.Parse(roomMember.icon);
        }
        mHeadImage.sprite = UIManager.GetHeadSprite(iconId);

        if (mZhangJiaImage != null)
        {
            bool isBanker = UIGame4Root.GetInstance().GetBankerByChairId(mRoomMember.chair);
        }
        // Resources.Load yields null when the asset is missing, which leaves the images with no
        // sprite.
        Sprite backSprite = Resources.Load("Poker/card_back", typeof(Sprite)) as Sprite;
        for (int i = 0; i < mOpenPokerArray.Length; ++i)
        {
            mOpenPokerArray[i].sprite = backSprite;
            mOpenPokerArray[i].gameObject.SetActive(false);
        }
        for (int i = 0; i < mUnOpenPokerArray.Length; ++i)
        {
            mUnOpenPokerArray[i].sprite = backSprite;
            mUnOpenPokerArray[i].gameObject.SetActive(false);
        }
        for (int i = 0; i < mOpenPokerMaskArray.Length; ++i)
        {
            mOpenPokerMaskArray[i].sprite = backSprite;
            mOpenPokerMaskArray[i].gameObject.SetActive(false);
        }

        // Hides the countdown and, below, cancels queued text so a stale fee from the previous
        // occupant cannot appear later.
        mTimeCutdown.gameObject.SetActive(false);

        mCardTypeAndFeeShowTime = -1.0f;

        if (mCardTypeAndFee != null)
        {
            mCardTypeAndFee.text = string.Empty;
        }
    }

    /// <summary>
    /// Draws a history record without binding mRoomMember, so GetPlayerId and the head button keep
    /// pointing at whatever live member was bound before.
    /// </summary>
    public void UpdateByHisMemberInfo(hisMemberInfo member, bool isBanker)
    {
        int[] handCard = member.handCards;
        string icon = member.icon;
        long winJetton = member.winJetton;
        int chairId = member.iChairId;
        bool isSet = member.bIsSet;
        bool isPlay = member.bIsPlay;
        Debug.LogError("SetNickName;" + member.name);
        SetNickName(member.name);
        // The chip label shows winJetton, the record's win amount, and is set even when isSet is
        // false.
        ResetPlayerGold(winJetton);
        // When isSet is false only name and chips change; head tint, cards, marker and chip widget
        // keep their previous state.
        if (isSet)
        {
            SetTouXiangGray(false);
            if (mPlayerChip != null)
            {
                mPlayerChip.Init();
            }
            // Clears the label and cancels any queued text before the fee, so a record without a
            // fee leaves the label empty; the fee text is written at once.
            SetCardType(string.Empty);
            if (member.feeJetton > 0)
            {
                SetCardType(LocManager.GetInstance().GetText(LanguageId.KEY_GAME4_FEE).Replace("{MONEY}", member.feeJetton.ToString()));
            }

            // mPlayerResult is dereferenced without a check here, so the prefab must assign it;
            // zero and negative wins both count as not winning.
            mPlayerResult.SetIsWinner(winJetton > 0);

            int iconId = 0;
            if (icon == null || (icon != null && icon.Length == 0))
            {
                iconId = 0;
            }
            else
            {
                iconId = int.Parse(icon);
            }
            mHeadImage.sprite = UIManager.GetHeadSprite(iconId);

            if (mZhangJiaImage != null)
            {
                if (isBanker)
                {
                    mZhangJiaImage.gameObject.SetActive(true);
                }
                else
                {
                    mZhangJiaImage.gameObject.SetActive(false);
                }
            }
            mTimeCutdown.gameObject.SetActive(false);
            // betState 1 is handled before isPlay, so a record with both set shows the hidden
            // cards, gray head and fold icon.
            if (member.betState == 1)
            {
                for (int i = 0; i < mUnOpenPokerArray.Length; ++i)
                {
                    mUnOpenPokerArray[i].gameObject.SetActive(false);
                }
                SetTouXiangGray(true);
                if (mPlayerChip != null)
                {
                    mPlayerChip.OnlyActionIcon(ChouMaType.FOLD);
                }
            }
            else if (isPlay == true)
            {
                // Example: two unopened slots and handCards {12, 40} show both faces; with a
                // single id, slot 1 is hidden rather than left showing an old card.
                for (int i = 0; i < mUnOpenPokerArray.Length; ++i)
                {
                    if (i < handCard.Length)
                    {
                        mUnOpenPokerArray[i].sprite = PokerHelper.GetPokerSpriteById(handCard[i]);
                        mUnOpenPokerArray[i].gameObject.SetActive(true);
                    }
                    else
                    {
                        mUnOpenPokerArray[i].gameObject.SetActive(false);
                    }
                }
            }
            else
            {
                for (int i = 0; i < mUnOpenPokerArray.Length; ++i)
                {
                    mUnOpenPokerArray[i].gameObject.SetActive(false);
                }
                SetTouXiangGray(true);
            }
        }
    }

    /// <summary>
    /// The value is stored as the new total, not added: passing 500 sets jetton to 500. mRoomMember
    /// is updated even when the label is missing.
    /// </summary>
    public void ResetPlayerGoldFast(long incr , bool isAllin)
    {
        if (null != mRoomMember)
        {
            mRoomMember.jetton = incr;
        }
        if (mChipsText != null)
        {
            ResetPlayerGold(incr);
            // Only zero chips with the all-in flag replaces the number with the localized all-in
            // text and shows the "touxiang" child; zero without the flag shows the formatted zero.
            if (true == isAllin && 0 == incr)
            {
                mChipsText.text = LocManager.GetInstance().GetText(LanguageId.KEY_GAME4_USER_GOLD_ALLIN);
                SetSmallFontSize();
                mHeadImage.transform.Find("touxiang").gameObject.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Compares the bound member's id with the logged-in account id; an unbound seat yields an
    /// empty id, which takes the other-player branch.
    /// </summary>
    private void OnHeadButtonClick()
    {
        SoundManager.GetInstance().PlayEffect(SoundType.BUTTON_CLICK);
        
        // 弹出玩家信息
        if (GetPlayerId().Equals(MonoSingleton<LoginManager>.GetInstance().GetAccountBaseInfo().id))
        {
            // The own-profile path opens the page with default arguments and expects the component
            // on the page root.
            GameObject profilePage = UIManager.OpenPage(UIManager.GetGame4ProfilePagePath());
            if (profilePage != null)
            {
                UIGame4ProfilePage page = profilePage.GetComponent<UIGame4ProfilePage>();
                if (page != null)
                {
                    page.Show(mRoomMember);
                }
            }
        }
        else
        {
            // The other-player path passes false as the second OpenPage argument and calls Show on
            // every profile component found on the root and its active children.
            GameObject profilePage = UIManager.OpenPage(UIManager.GetGame4ProfilePagePath(), false);
            if (profilePage != null)
            {
                UIGame4ProfilePage[] pages = profilePage.GetComponentsInChildren<UIGame4ProfilePage>();
                if(null != pages)
                {
                    foreach (UIGame4ProfilePage tmpPage in pages)
                    {
                        if(null != tmpPage)
                            tmpPage.Show(mRoomMember);
                    }
                }
            }
        }
    }

    private void OnHeadButtonClickNew()
    {
        OnHeadButtonClick();
    }

    /// <summary>
    /// Paired with OnDisable so each enable/disable cycle leaves one registration; AddHeadListener
    /// used while enabled would add a second one and the click would run twice.
    /// </summary>
    private void OnEnable()
    {
        if (mHeadButton != null)
        {
            mHeadButton.onClick.AddListener(OnHeadButtonClick);
        }
    }

    private void AddHeadListener()
    {
        if (mHeadButton != null)
        {
            mHeadButton.onClick.AddListener(OnHeadButtonClick);
        }
    }

    private void OnDisable()
    {
        if (mHeadButton != null)
        {
            mHeadButton.onClick.RemoveListener(OnHeadButtonClick);
        }

    }

    private void RemoveHeadListener()
    {
        if (mHeadButton != null)
        {
            mHeadButton.onClick.RemoveListener(OnHeadButtonClick);
        }
    }

    /// <summary>
    /// Empty body, so the calls to it from the chip-label setters currently do nothing.
    /// </summary>
    private void SetSmallFontSize()
    {
    }

    /// <summary>
    /// Returns the cached chip count; an unbound seat logs an error and returns 0, which callers
    /// cannot tell apart from a real empty stack.
    /// </summary>
    public long GetPlayerJetton()
    {
        if (null != mRoomMember)
        {
            return mRoomMember.jetton;
        }
        else
        {
            Debug.LogError("mRoomMember is NULL!!!!");
        }
        return 0;
    }

    #region NewExternal
    /// <summary>
    /// Only tints the head image; no button state is touched.
    /// </summary>
    public void ResetButton(bool gray)
    {
        SetTouXiangGray(gray);
    }

    public void SetHeadGray(bool gray)
    {
        SetTouXiangGray(gray);
    }

    /// <summary>
    /// Same steps as SetTouXiang: sprites for the first min(slots, ids) open slots, then
    /// ShowHandCard only when needanim is true and mHandCardRoot is assigned.
    /// </summary>
    public void ShowHandCardNew(int[] index, bool needanim = false, float animtime = 0.0f)
    {
        SetTouXiangGray(false);
        for (int i = 0; i < mOpenPokerArray.Length; ++i)
        {
            if (i < index.Length)
            {
                mOpenPokerArray[i].sprite = PokerHelper.GetPokerSpriteById(index[i]);
            }
        }
        if (null != mHandCardRoot && true == needanim)
        {
            ShowHandCard(animtime);
        }
    }

    public void ReShowTouXiangNew()
    {
        mHeadImage.transform.Find("touxiang").gameObject.SetActive(false);
    }

    private void SetTouXiangGrayNew(bool gray)
    {
        if (gray)
        {
            mHeadImage.color = mColorHeadGray;
        }
        else
        {
            mHeadImage.color = mColorCardWhite;
        }
    }

    public void FastBackPlayPokerToEffect()
    {

    }

    /// <summary>
    /// The null guard makes this a no-op on prefabs without the wait object; ResetPlayer relies on
    /// it when hiding.
    /// </summary>
    public void ShowWait(bool isShow)
    {
        if (null == mWaitText)
        {
            return;
        }
        mWaitText.SetActive(isShow);
    }

    public void ShowWaitNew(bool isShow)
    {
        if (null == mWaitText)
        {
            return;
        }
        mWaitText.SetActive(isShow);
    }

    /// <summary>
    /// Same steps in the same order as UpdateByHisMemberInfo, so a record with isSet false changes
    /// only name and chip label.
    /// </summary>
    public void UpdateByHisMemberInfoNew(hisMemberInfo member, bool isBanker)
    {
        int[] handCard = member.handCards;
        string icon = member.icon;
        long winJetton = member.winJetton;
        int chairId = member.iChairId;
        bool isSet = member.bIsSet;
        bool isPlay = member.bIsPlay;
        Debug.LogError("SetNickName;" + member.name);
        SetNickName(member.name);
        ResetPlayerGold(winJetton);
        if (isSet)
        {
            SetTouXiangGray(false);
            if (mPlayerChip != null)
            {
                mPlayerChip.Init();
            }
            SetCardType(string.Empty);
            if (member.feeJetton > 0)
            {
                SetCardType(LocManager.GetInstance().GetText(LanguageId.KEY_GAME4_FEE).Replace("{MONEY}", member.feeJetton.ToString()));
            }

            mPlayerResult.SetIsWinner(winJetton > 0);

            int iconId = 0;
            if (icon == null || (icon != null && icon.Length == 0))
            {
                iconId = 0;
            }
            else
            {
                iconId = int.Parse(icon);
            }
            mHeadImage.sprite = UIManager.GetHeadSprite(iconId);

            if (mZhangJiaImage != null)
            {
                if (isBanker)
                {
                    mZhangJiaImage.gameObject.SetActive(true);
                }
                else
                {
                    mZhangJiaImage.gameObject.SetActive(false);
                }
            }

            mTimeCutdown.gameObject.SetActive(false);

            // As in the other overload, the fold branch wins over isPlay.
            if (member.betState == 1)
            {
                for (int i = 0; i < mUnOpenPokerArray.Length; ++i)
                {
                    mUnOpenPokerArray[i].gameObject.SetActive(false);
                }
                SetTouXiangGray(true);
                if (mPlayerChip != null)
                {
                    mPlayerChip.OnlyActionIcon(ChouMaType.FOLD);
                }
            }
            else if (isPlay == true)
            {
                // Slots past the end of handCards are hidden, so a shorter record never shows a
                // leftover card.
                for (int i = 0; i < mUnOpenPokerArray.Length; ++i)
                {
                    if (i < handCard.Length)
                    {
                        mUnOpenPokerArray[i].sprite = PokerHelper.GetPokerSpriteById(handCard[i]);
                        mUnOpenPokerArray[i].gameObject.SetActive(true);
                    }
                    else
                    {
                        mUnOpenPokerArray[i].gameObject.SetActive(false);
                    }
                }
            }
            else
            {
                for (int i = 0; i < mUnOpenPokerArray.Length; ++i)
                {
                    mUnOpenPokerArray[i].gameObject.SetActive(false);
                }
                SetTouXiangGray(true);
            }
        }
    }

    #endregion

    /// <summary>
    /// Same sizing rule as SetNickName: 24, dropping to 20 when wider than 150 units at 24.
    /// </summary>
    public void SetPlayerName(string nickname)
    {
        mNickName.fontSize = 24;
        mNickName.text = nickname;
        if (mNickName.preferredWidth > 150.0f)
        {
            mNickName.fontSize = 20;
        }
    }

    /// <summary>
    /// Returns the bound member's id, the same value as GetPlayerId, or an empty string when
    /// unbound.
    /// </summary>
    public string GetPlayerJettonStr()
    {
        if (null != mRoomMember)
        {
            return mRoomMember.id;
        }
        return string.Empty;
    }

    public string GetPlayerId()
    {
        if (null != mRoomMember)
        {
            return mRoomMember.id;
        }
        return string.Empty;
    }

    /// <summary>
    /// Same queuing rule as SetCardType.
    /// </summary>
    public void SetCardTypeNew(string cardstr, float rTime = -1)
    {
        if (rTime > 0)
        {
            mCardTypeAndFeeShowStr = cardstr;
            mCardTypeAndFeeShowTime = Time.time + rTime;
        }
        else
        {
            mCardTypeAndFee.text = cardstr;
            mCardTypeAndFeeShowTime = -1.0f;
        }
    }

    /// <summary>
    /// Maps a server bet state to a chip icon: all-in, bet and raise share the raise icon, the
    /// new-player big blind shares the big blind, and any state not listed keeps the BIG_BLIND
    /// starting value. Example: CALL with 50 becomes RefreshChip(CALL, 50, false).
    /// </summary>
    public void SetPlayerState(TPBetState eType, long amount)
    {
        ChouMaType chipType = ChouMaType.BIG_BLIND;
        switch (eType)
        {
            case TPBetState.enTPBetState_ALLIN:
            case TPBetState.enTPBetState_BET:
            case TPBetState.enTPBetState_RAISE:
                chipType = ChouMaType.RIASE;
                break;
            case TPBetState.enTPBetState_BIGBLIND:
                chipType = ChouMaType.BIG_BLIND;
                break;
            case TPBetState.enTPBetState_SMALLBLIND:
                chipType = ChouMaType.MIN_BLIND;
                break;
            case TPBetState.enTPBetState_CHECK:
                chipType = ChouMaType.CHECK;
                break;
            case TPBetState.enTPBetState_CALL:
                chipType = ChouMaType.CALL;
                break;
            case TPBetState.enTPBetState_FOLD:
                chipType = ChouMaType.FOLD;
                break;
            case TPBetState.enTPBetState_BIGBLIND_NEWPLAYER:
                chipType = ChouMaType.BIG_BLIND;
                break;
        }
        if (mPlayerChip != null)
        {
            mPlayerChip.RefreshChip(chipType, amount, false);
        }
    }

    public void SetPlayerStateNew(TPBetState eType, long amount)
    {
        SetPlayerState(eType, amount);
    }

    /// <summary>
    /// Forwards both values unchanged; nothing happens when the countdown widget is not assigned.
    /// </summary>
    public void StartTimeCutdown(int time, int totalTime)
    {
        if (mTimeCutdown != null)
        {
            mTimeCutdown.GameTimeSet(time, totalTime);
        }
    }

    public void StartTimeCutdownNew(int time, int totalTime)
    {
        if (mTimeCutdown != null)
        {
            mTimeCutdown.GameTimeSet(time, totalTime);
        }
    }

    public void StopTimeCutdown()
    {
        if (mTimeCutdown != null)
        {
            mTimeCutdown.GameKillTime();
        }
    }

    public void StopTimeCutdownNew()
    {
        if (mTimeCutdown != null)
        {
            mTimeCutdown.GameKillTime();
        }
    }

    /// <summary>
    /// Resets the chip widget through Init, the same call the history and reset paths make.
    /// </summary>
    public void ClearPlayerChip()
    {
        if (mPlayerChip != null)
        {
            mPlayerChip.Init();
        }
    }

    public void ClearPlayerChipNew()
    {
        if (mPlayerChip != null)
        {
            mPlayerChip.Init();
        }
    }

    /// <summary>
    /// First pass: slot i turns white when player.holeCards[i] appears anywhere in player.cardList,
    /// otherwise gray. Example: holeCards {12, 40} and cardList {12, 3, 7, 21, 33} leave slot 0
    /// white and slot 1 gray. holeCards needs at least one entry per unopened slot or indexing
    /// throws.
    /// </summary>
    public void ShowHandCard(CmpPlayer player, int[] otherSelectCard)
    {
        int[] handCard = player.cardList;
        for (int i = 0; i < mUnOpenPokerArray.Length; ++i)
        {
            int currentSelect = -1;
            for (int j = 0; j < handCard.Length; ++j)
            {
                if (handCard[j] == player.holeCards[i])
                {
                    currentSelect = i;
                    break;
                }
            }

            if (currentSelect != -1)
            {
                mUnOpenPokerArray[i].color = mColorCardWhite;
            }
            else
            {
                mUnOpenPokerArray[i].color = mColorCardGray;
            }
        }

        // Second pass turns on the "SelectPoker" child of each slot whose hole card is in
        // otherSelectCard; it only switches children on, and ResetPlayer switches them off.
        // Example: otherSelectCard {40} marks slot 1.
        for (int i = 0; i < mUnOpenPokerArray.Length; ++i)
        {
            int otherSelect = -1;
            for (int j = 0; j < otherSelectCard.Length; ++j)
            {
                if (otherSelectCard[j] == player.holeCards[i])
                {
                    otherSelect = i;
                    break;
                }
            }
            if (otherSelect >= 0)
            {
                Transform tmp = mUnOpenPokerArray[i].transform.Find("SelectPoker");
                tmp.gameObject.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Hides the open images, puts faces on the unopened images and activates all of them; slots
    /// past cardArr stay active with their previous sprite. openWithAnim is not read, and the flip
    /// animation plays on every call.
    /// </summary>
    public void ShowOpenCardAnimation(int[] cardArr, bool openWithAnim)
    {
        for (int i = 0; i < mOpenPokerArray.Length; ++i)
        {
            mOpenPokerArray[i].gameObject.SetActive(false);
        }

        for (int i = 0; i < mUnOpenPokerArray.Length; ++i)
        {
            if (i < cardArr.Length)
            {
                mUnOpenPokerArray[i].sprite = PokerHelper.GetPokerSpriteById(cardArr[i]);
            }

            mUnOpenPokerArray[i].gameObject.SetActive(true);
        }

        IsOpenCardShowPlayAnim();
        // Cancels queued text and clears the label so a delayed fee does not land on top of the
        // revealed hand.
        mCardTypeAndFeeShowTime = -1.0f;

        if (mCardTypeAndFee != null)
        {
            mCardTypeAndFee.text = string.Empty;
        }
    }

    /// <summary>
    /// Re-enables the Animator that ResetPlayer disables, then restarts the flip state on layer 0
    /// from normalized time 0.
    /// </summary>
    public void PlayOpenPokerAnimation()
    {
        if (null != mAnimator)
        {
            mAnimator.enabled = true;
            mAnimator.Play("kaipaifanpai", 0, 0.0f);
        }
    }

    /// <summary>
    /// Same steps as ShowGetChipsAnimation, including the 1.5 s delayed fee text.
    /// </summary>
    public void ShowGetChipAnimation(long fromchip, long tochip, long fee)
    {
        if (mGetChipsAnimation != null)
        {
            mGetChipsAnimation.Play(fromchip, tochip, this);
        }
        SetCardType(LocManager.GetInstance().GetText(LanguageId.KEY_GAME4_FEE).Replace("{MONEY}", fee.ToString()), 1.5f);
    }

    /// <summary>
    /// Same activeSelf check as GetZhuangTransform.
    /// </summary>
    public Transform GetBankerTransform()
    {
        if (mZhangJiaImage.gameObject.activeSelf)
        {
            return mZhangJiaImage.transform;
        }
        return null;
    }

    /// <summary>
    /// Returns the seat to an empty-hand state between rounds; name, chip label, marker and
    /// mRoomMember are left unchanged.
    /// </summary>
    public void ResetPlayer()
    {
        if (null != mAnimator)
        {
            // Disabling the Animator stops it writing card transforms and colours, so the resets
            // below stick until the flip animation re-enables it.
            mAnimator.enabled = false;
        }
        Sprite backImg = Resources.Load("Poker/card_back", typeof(Sprite)) as Sprite;
        for (int i = 0; i < mOpenPokerArray.Length; ++i)
        {
            mOpenPokerArray[i].sprite = backImg;
            mOpenPokerArray[i].gameObject.SetActive(false);
            mOpenPokerArray[i].color = mColorCardWhite;
        }

        mCardTypeAndFeeShowTime = -1.0f;
        if (mCardTypeAndFee != null)
        {
            mCardTypeAndFee.text = string.Empty;
        }

        for (int i = 0; i < mUnOpenPokerArray.Length; ++i)
        {
            mUnOpenPokerArray[i].sprite = backImg;
            mUnOpenPokerArray[i].gameObject.SetActive(false);
            mUnOpenPokerArray[i].color = mColorCardWhite;
            // Each unopened-card image must have a "SelectPoker" child, or Find returns null and
            // the reset throws.
            Transform tmp = mUnOpenPokerArray[i].transform.Find("SelectPoker");
            tmp.gameObject.SetActive(false);
        }

        for (int i = 0; i < mOpenPokerMaskArray.Length; ++i)
        {
            mOpenPokerMaskArray[i].sprite = backImg;
            mOpenPokerMaskArray[i].gameObject.SetActive(false);
        }

        if (null != mHandCardRoot)
        {
            // The Animator on mHandCardRoot is used without a null check, so the root must carry
            // one; mSendCardAnimation below must also be assigned.
            Animator animator = mHandCardRoot.GetComponent<Animator>();
            animator.enabled = false;
        }
        mSendCardAnimation.StopAnimation();
        SetTouXiangGray(false);

        ShowWait(false);

        mHeadImage.transform.Find("touxiang").gameObject.SetActive(false);

        if (mPlayerChip != null)
        {
            mPlayerChip.Init();
        }
    }

    public void ResetPlayerNew()
    {
        ResetPlayer();
    }

    /// <summary>
    /// Same as GetPlayerJetton, including the logged error and 0 for an unbound seat.
    /// </summary>
    public long GetPlayerJettonLong()
    {
        if (null != mRoomMember)
        {
            return mRoomMember.jetton;
        }
        else
        {
            Debug.LogError("mRoomMember is NULL!!!!");
        }
        return 0;
    }

    /// <summary>
    /// Dims the head and the open-card images; ResetCardGray dims the unopened images instead.
    /// </summary>
    public void SetAllHandCardMask()
    {
        SetTouXiangGray(true);
        for (int i = 0; i < mOpenPokerArray.Length; ++i)
        {
            mOpenPokerArray[i].color = mColorCardGray;
        }
    }

    public void SetAllHandCardMaskNew()
    {
        SetTouXiangGray(true);
        for (int i = 0; i < mOpenPokerArray.Length; ++i)
        {
            mOpenPokerArray[i].color = mColorCardGray;
        }
    }

    public UIGame4SendCardAnimation GetSendAnimation()
    {
        return mSendCardAnimation;
    }

    /// <summary>
    /// Same binding and reset steps as UpdateByRoomMember, including the int.Parse rule for the
    /// icon.
    /// </summary>
    public void SetRoomMember(RoomMember tmp)
    {
        mRoomMember = tmp;
        SetNickName(tmp.name);
        ResetPlayerGold(tmp.jetton);

        int iconId = 0;
        if (tmp.icon == null || (tmp.icon != null && tmp.icon.Length == 0))
        {
            iconId = 0;
        }
        else
        {
            iconId = int.Parse(tmp.icon);
        }
        mHeadImage.sprite = UIManager.GetHeadSprite(iconId);

        if (mZhangJiaImage != null)
        {
            bool isBanker = UIGame4Root.GetInstance().GetBankerByChairId(mRoomMember.chair);
        }
        Sprite backSprite = Resources.Load("Poker/card_back", typeof(Sprite)) as Sprite;
        for (int i = 0; i < mOpenPokerArray.Length; ++i)
        {
            mOpenPokerArray[i].sprite = backSprite;
            mOpenPokerArray[i].gameObject.SetActive(false);
        }
        for (int i = 0; i < mUnOpenPokerArray.Length; ++i)
        {
            mUnOpenPokerArray[i].sprite = backSprite;
            mUnOpenPokerArray[i].gameObject.SetActive(false);
        }
        for (int i = 0; i < mOpenPokerMaskArray.Length; ++i)
        {
            mOpenPokerMaskArray[i].sprite = backSprite;
            mOpenPokerMaskArray[i].gameObject.SetActive(false);
        }

        mTimeCutdown.gameObject.SetActive(false);

        mCardTypeAndFeeShowTime = -1.0f;

        if (mCardTypeAndFee != null)
        {
            mCardTypeAndFee.text = string.Empty;
        }
    }

    /// <summary>
    /// Despite the name it sets the gray tint, the same as ResetCardGray.
    /// </summary>
    public void ResetCardColor()
    {
        for (int i = 0; i < mUnOpenPokerArray.Length; ++i)
        {
            mUnOpenPokerArray[i].color = mColorCardGray;
        }
    }

    public void ShowChuXianAnimation()
    {
    }

    /// <summary>
    /// Same as ResetPlayerGoldFast: the value replaces the cached total, and zero with the all-in
    /// flag shows the all-in text and the "touxiang" child.
    /// </summary>
    public void ShowJetton(long value ,bool isallin)
    {
        if (null != mRoomMember)
        {
            mRoomMember.jetton = value;
        }
        if (mChipsText != null)
        {
            ResetPlayerGold(value);
            if (true == isallin && 0 == value)
            {
                mChipsText.text = LocManager.GetInstance().GetText(LanguageId.KEY_GAME4_USER_GOLD_ALLIN);
                SetSmallFontSize();
                mHeadImage.transform.Find("touxiang").gameObject.SetActive(true);
            }
        }    
    }

    /// <summary>
    /// Same steps as ShowOpenCardAnimation; openWithAnim is not read and the flip animation always
    /// plays.
    /// </summary>
    public void ShowOpenHandCardAnimation(int [] pokerarray,bool openWithAnim)
    {
        for (int i = 0; i < mOpenPokerArray.Length; ++i)
        {
            mOpenPokerArray[i].gameObject.SetActive(false);
        }

        for (int i = 0; i < mUnOpenPokerArray.Length; ++i)
        {
            if (i < pokerarray.Length)
            {
                mUnOpenPokerArray[i].sprite = PokerHelper.GetPokerSpriteById(pokerarray[i]);
            }

            mUnOpenPokerArray[i].gameObject.SetActive(true);
        }

        IsOpenCardShowPlayAnim();
        mCardTypeAndFeeShowTime = -1.0f;

        if (mCardTypeAndFee != null)
        {
            mCardTypeAndFee.text = string.Empty;
        }
    }

    /// <summary>
    /// Same steps as PlayOpenPokerAnimation, and the name of the call both reveal methods make.
    /// </summary>
    public void IsOpenCardShowPlayAnim()
    {
        if (null != mAnimator)
        {
            mAnimator.enabled = true;
            mAnimator.Play("kaipaifanpai", 0, 0.0f);
        }
    }

    /// <summary>
    /// Hides the result badge and leaves cards and chips as they are; ResetPlayerSetContent does
    /// the same.
    /// </summary>
    public void ResetPlayerFastResult()
    {
        if (mPlayerResult != null)
        {
            mPlayerResult.Hide();
        }
    }

    /// <summary>
    /// Shows the marker, jumps it to t's world position (or its rest position when t is null) and
    /// tweens it back to rest over 0.6 s, or 0.1 s when fast. The tween is returned for sequencing;
    /// hiding returns null, so callers must check.
    /// </summary>
    public Tween SetBankerMark(bool isSendBanker, Transform t, bool isFast = false)
    {
        if (true == isSendBanker)
        {
            mZhangJiaImage.gameObject.SetActive(true);

            // Rest position is captured on the first show only, because later calls move the
            // marker away before tweening it back.
            if (mInitPos == Vector3.zero)
            {
                mInitPos = mZhangJiaImage.transform.position;
            }
            if (t != null)
            {
                mZhangJiaImage.transform.position = t.position;
            }
            else
            {
                mZhangJiaImage.transform.position = mInitPos;
            }
            if (isFast)
            {
                return mZhangJiaImage.rectTransform.DOMove(mInitPos, 0.1f, false);
            }
            return mZhangJiaImage.rectTransform.DOMove(mInitPos, 0.6f, false);
        }
        else
        {
            mZhangJiaImage.gameObject.SetActive(false);
        }
        return null;
    }

    public Tween SetBankerMarkNew(bool isSendBanker, Transform t, bool isFast = false)
    {
        return SetBankerMark(isSendBanker, t, isFast);
    }

    /// <summary>
    /// Hides the marker without touching a running tween, which keeps moving the hidden transform
    /// until it ends.
    /// </summary>
    public void ResetZhuang()
    {

        mZhangJiaImage.gameObject.SetActive(false);
    }

    public void ResetPlayerSetContent()
    {
        if (mPlayerResult != null)
        {
            mPlayerResult.Hide();
        }
    }

    /// <summary>
    /// Same two passes as the CmpPlayer overload of ShowHandCard: white or gray by membership in
    /// cardList, then "SelectPoker" switched on for cards in otherSelectCard.
    /// </summary>
    public void SetShowHandCard(CmpPlayer player, int[] otherSelectCard)
    {
        int[] handCard = player.cardList;
        for (int i = 0; i < mUnOpenPokerArray.Length; ++i)
        {
            int currentSelect = -1;
            for (int j = 0; j < handCard.Length; ++j)
            {
                if (handCard[j] == player.holeCards[i])
                {
                    currentSelect = i;
                    break;
                }
            }

            if (currentSelect != -1)
            {
                mUnOpenPokerArray[i].color = mColorCardWhite;
            }
            else
            {
                mUnOpenPokerArray[i].color = mColorCardGray;
            }
        }

        for (int i = 0; i < mUnOpenPokerArray.Length; ++i)
        {
            int otherSelect = -1;
            for (int j = 0; j < otherSelectCard.Length; ++j)
            {
                if (otherSelectCard[j] == player.holeCards[i])
                {
                    otherSelect = i;
                    break;
                }
            }
            if (otherSelect >= 0)
            {
                Transform tmp = mUnOpenPokerArray[i].transform.Find("SelectPoker");
                tmp.gameObject.SetActive(true);
            }
        }
    }

}
