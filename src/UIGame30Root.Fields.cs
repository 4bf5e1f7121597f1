/*
 * Declares the shared fields of UIGame30Root and no behaviour; the serialized references are set
 * in the Unity inspector. The private round fields start at C# defaults: GameState.Gaming, zero,
 * false and null, except wantCardType and mCountJumpTweenLst, which are created here. State,
 * GameState and PlayerInfo are nested, so outside code names them as UIGame30Root.State and so on.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The fields of the Joker Poker root the four pieces share: the view's objects (landscape, and
/// portrait with an S) and the round's state.
/// </summary>
public partial class UIGame30Root : MonoBehaviour
{
    /// <summary>The local player's seat: playing, or watching.</summary>
    public enum State
    {
        /// <summary>
        /// None is 0, so a State field holds None until it is set.
        /// </summary>
        None = 0,
        mePlayer = 1,
        meAudience = 2,
    }

    /// <summary>The round: cards dealt and open, waiting for a deal, or ended.</summary>
    public enum GameState
    {
        /// <summary>
        /// Same names and numbers as JokerPokerProto.GameState; casting the server value by number
        /// keeps its meaning only while the two stay aligned.
        /// </summary>
        Gaming = 0,
        WaitingGameOpen = 1,
        GameEnd = 2,
    }

    /// <summary>The local player at the table: balance, name, head, and the gamble choices of the last draw.</summary>
    public struct PlayerInfo
    {
        /// <summary>
        /// PlayerInfo is a struct but this field is a reference: copies of a PlayerInfo share one
        /// list, and a default PlayerInfo has it null.
        /// </summary>
        public List<int> gambleButtons;
        public long jetton;
        public long playerWinCoin;
        public string playerName;
        public string icon;
    }

    /// <summary>
    /// Static, so it is one slot shared by every UIGame30Root.
    /// </summary>
    private static UIGame30Root _instance;

    // cards: five held slots and their hold buttons, the GM test slots, the odds table rows
    [SerializeField] private Button[] fiveHold;
    [SerializeField] private Button[] fiveHoldS;
    [SerializeField] private Button[] fiveHoldBtn;
    [SerializeField] private Button[] fiveHoldBtnS;
    [SerializeField] private Image[] clickCard;
    [SerializeField] private Image[] reciveCard;
    [SerializeField] private Image[] winCardList;
    [SerializeField] private GameObject[] cardArry;
    [SerializeField] private GameObject[] cardTypeOdds;
    [SerializeField] private GameObject[] cardTypeOddsS;
    [SerializeField] private Sprite[] txtType;
    [SerializeField] private Sprite[] bigCard;
    [SerializeField] private Sprite[] smlCard;
    [SerializeField] private Sprite[] btnCirlImag;
    [SerializeField] private Sprite[] musicImg;
    [SerializeField] private Sprite[] dealOrDraw;

    // buttons
    [SerializeField] private Button lobby;
    [SerializeField] private Button lobbyS;
    [SerializeField] private Button cashier;
    [SerializeField] private Button cashierS;
    [SerializeField] private Button dealOrDrw;
    [SerializeField] private Button dealOrDrwS;
    [SerializeField] private Button btnGmable;
    [SerializeField] private Button btnGmableS;
    [SerializeField] private Button saveBtn;
    [SerializeField] private Button saveBtnS;
    [SerializeField] private Button openRule;
    [SerializeField] private Button openRuleS;
    [SerializeField] private Button openBtnMusic;
    [SerializeField] private Button openBtnMusicS;
    [SerializeField] private Button refreshCoin;
    [SerializeField] private Button refreshCoinS;
    [SerializeField] private Button changeOdds;
    [SerializeField] private Button changeOddsS;
    [SerializeField] private Button maxOddsS;
    [SerializeField] private Button send;
    [SerializeField] private Button openBtn;
    [SerializeField] private Button emptyBtn;
    [SerializeField] private Button closeBtn;

    // texts and images
    [SerializeField] private Text textMoney;
    [SerializeField] private Text textMoneyS;
    [SerializeField] private Text textName;
    [SerializeField] private Text textNameS;
    [SerializeField] private Text roomP;
    [SerializeField] private Text roomPS;
    [SerializeField] private Text roomId;
    [SerializeField] private Text roomIdS;
    [SerializeField] private Text sendTxt;
    [SerializeField] private Text reciveTxt;
    [SerializeField] private Text cardTypeTxt;
    [SerializeField] private Image headImg;
    [SerializeField] private Image headImgS;

    // panels and effects
    [SerializeField] private GameObject winCardType;
    [SerializeField] private GameObject winCardTypeS;
    [SerializeField] private GameObject changeTitle;
    [SerializeField] private GameObject changeTitleS;
    [SerializeField] private GameObject animMask;
    [SerializeField] private GameObject animMaskS;
    [SerializeField] private GameObject oddsScroll;
    [SerializeField] private GameObject oddsScrollS;
    [SerializeField] private GameObject oddsContainer;
    [SerializeField] private GameObject oddsContainerS;
    [SerializeField] private GameObject betOddsPerfbe;
    [SerializeField] private GameObject betOddsPerfbeS;
    [SerializeField] private GameObject BigBouns;
    [SerializeField] private GameObject BigBounsS;
    [SerializeField] private GameObject HappyRoyalObj;
    [SerializeField] private GameObject HappyRoyalNormal;
    [SerializeField] private GameObject winRayol;
    [SerializeField] private GameObject winRayolS;
    [SerializeField] private GameObject openHandAnim;
    [SerializeField] private GameObject viewMode;
    [SerializeField] private GameObject viewModeS;
    [SerializeField] private GameObject testObj;
    [SerializeField] private GameObject poker;
    [SerializeField] private Animator myAnim;
    [SerializeField] private Animator RoyalFulshAnim;
    [SerializeField] private AudioSource mEffectAudioSource;
    [SerializeField] private AudioClip m4kAudioClip;
    [SerializeField] private AudioClip m5kAudioClip;
    [SerializeField] private AudioClip mStrFlushAudioClip;
    [SerializeField] private AudioClip mRoyalFlushAudioClip;
    [SerializeField] private AudioClip mHappyRoyalAudioClip;

    // the round
    private GameObject mGamble;
    /// <summary>
    /// Starts as Gaming, value 0, until it is assigned.
    /// </summary>
    private GameState mGameState;
    private int mLogicSeq;
    private int cardWinType;
    /// <summary>
    /// myMoney and myWinCoin are long, like the protocol's jetton fields, so balances beyond the
    /// int range fit.
    /// </summary>
    private long myMoney;
    private long myWinCoin;
    private long myGambleCount;
    private int localStart;
    /// <summary>
    /// localStart and onlineStart are int, while the jackpot scores in JokerPokerProto are long.
    /// </summary>
    private int onlineStart;
    /// <summary>
    /// Starts as an empty array, not null, so it can be looped over before any assignment without a
    /// null check.
    /// </summary>
    private int[] wantCardType = new int[0];
    private bool isDeal;
    private bool openOdd;
    private bool cardRot;
    private bool isAnimScend;
    private bool musicD;
    private bool judge5joker;
    private bool animaEnd;
    private bool isCtrlGame;
    private bool NoWin;
    private float CalcNoPersonWaitTime;
    private Vector3 _temporaryPos;
    /// <summary>
    /// Created here, so tweens can be added at once; the list only tracks them, and clearing it
    /// does not kill them.
    /// </summary>
    private List<Tween> mCountJumpTweenLst = new List<Tween>();
    /// <summary>
    /// Starts null and has to be checked before use; replacing the reference does not stop the
    /// tween it held.
    /// </summary>
    private Tween mTablePotChange;
}
