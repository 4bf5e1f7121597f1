/*
 * Runs the player's action bar in a poker table UI. It binds the bet, fold, save, full-house, coin
 * and refresh buttons to calls on the UIGame6Root singleton. It also shows or hides the bar by
 * game mode and slides the coin buttons sideways with DOTween. ShowBetFoldButton is the central
 * step: it clears every listener on the bet, fold and card buttons, then re-adds them and sets
 * their alpha from the flags IsShowBet and IsShowFold. Update and ENAfterClick read those same
 * flags. Running button tweens are tracked by GameObject name so Init can kill them, and OnDestroy
 * unbinds listeners before it nulls the references.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using System.Collections;
using System.Linq;
using System.Collections.Generic;
using DG.Tweening;

namespace Game6
{
    public class UIGame6UserBar : MonoBehaviour
    {
        /// <summary>
        /// The cards double as bet or save triggers; their listeners are always replaced as a group
        /// through ChangeCardAsBetBtnClick.
        /// </summary>
        [SerializeField]
        private Button[] mCardAsBetButton;
        [SerializeField]
        private Button mCrditAsCoinButton;
        [SerializeField]
        private Button mLogoAsBetButton;
        [SerializeField]
        private Button mFullHouseBtn;
        [SerializeField]
        private Button mBetButton;
        [SerializeField]
        private Button mFoldButton;
        [SerializeField]
        private Button mConvertButton;
        [SerializeField]
        private Button mCoinInButton;
        [SerializeField]
        private Button mCoinOutButton;
        [SerializeField]
        private Button mCashRefreshButton;

        [SerializeField]
        private Animator mBetAni;
        [SerializeField]
        private Animator mFoldAni;
        [SerializeField]
        private GameObject mCoinBtnRoot;
        [SerializeField]
        private GameObject mBetFoldRoot;
        [SerializeField]
        private GameObject mFullCahRoot;
        [SerializeField]
        private Sprite mFULBtnSprite;
        [SerializeField]
        private Sprite mGrayBtnSprite;
        [SerializeField]
        private Text mCashText;

        /// <summary>
        /// Negated, this is the local X that ShowCoinButton slides the non-featured coin buttons
        /// to, while featured ones go to X = 0.
        /// </summary>
        private int mOffsetCount = 600;
        /// <summary>
        /// Keyed by GameObject name, so two buttons with the same name would share one tween slot.
        /// </summary>
        private Dictionary<string, Tween> mButtonFlyDic;
        private Color fulTextColor = new Color(0, 0, 0, 1);
        private bool IsShowSave;

        /// <summary>
        /// Only drops the references; the objects themselves are not destroyed here.
        /// </summary>
        private void DestoryGameObject()
        {
            mCoinBtnRoot = null;
            mBetFoldRoot = null;
            mFullCahRoot = null;
        }

        private delegate void OnCompleteDo();

        private event OnCompleteDo onCompletDo;

        /// <summary>
        /// Each button is dereferenced before it is nulled, so this must run before any other code
        /// clears these fields.
        /// </summary>
        private void RemoveButtonListener()
        {
            mFullHouseBtn.onClick.RemoveListener(HandleFullHouseOpenEvent);
            mFullHouseBtn = null;
            mBetButton.onClick.RemoveAllListeners();
            mBetButton = null;
            mFoldButton.onClick.RemoveListener(HandleFlodEvent);
            mFoldButton = null;
            mConvertButton.onClick.RemoveListener(HandleConvertEvent);
            mConvertButton = null;
            mCoinInButton.onClick.RemoveListener(HandleConvertEvent);
            mCoinInButton = null;
            mCrditAsCoinButton.onClick.RemoveAllListeners();
            mCrditAsCoinButton = null;
            mCoinOutButton.onClick.RemoveListener(HandleCoinOutEvent);
            mCoinOutButton = null;
            // Must run before mCardAsBetButton is nulled, because it loops over that array.
            ChangeCardAsBetBtnClick(null);
            mCardAsBetButton = null;
            mLogoAsBetButton = null;
            mCashRefreshButton.onClick.RemoveAllListeners();
            mCashRefreshButton = null;

        }

        /// <summary>
        /// Listeners are removed first because RemoveButtonListener dereferences the buttons;
        /// DestoryGameObject only touches other fields.
        /// </summary>
        private void OnDestroy()
        {

            RemoveButtonListener();
            DestoryGameObject();

        }

        // Use this for initialization
        private void Start()
        {
            // Bet, fold and card buttons get no listener here; they are bound later through
            // ShowBetFoldButton or ChangeBetButtonEvent.
            AddButtonListener();

        }

        private void AddButtonListener()
        {

            mConvertButton.onClick.AddListener(HandleConvertEvent);

            mCoinInButton.onClick.AddListener(HandleConvertEvent);

            mCrditAsCoinButton.onClick.AddListener(HandleConvertEvent);

            mCoinOutButton.onClick.AddListener(HandleCoinOutEvent);

            mLogoAsBetButton.onClick.AddListener(HandleBetEvent);

            // Binds straight to the root's method, so the UIGame6Root singleton must already exist
            // when Start runs.
            mCashRefreshButton.onClick.AddListener(UIGame6Root.GetInstance().GameRefreshRequest);

        }

        /// <summary>
        /// The convert, coin-in and credit buttons all share this handler, and all open the
        /// withdraw panel.
        /// </summary>
        private void HandleConvertEvent()
        {

            MonoSingleton<SoundManager>.GetInstance().PlayEffect(
                MonoSingleton<LocManager>.GetInstance().GetSoundName(SoundType.SevenPoker_CHIPS_REDEEM));
            UIGame6Root.GetInstance().ShowCoinPanel(UIGame6Root.ConverType.WithdrawPanel);
        }

        private void DestoryAnimator()
        {

            mBetAni = null;
            mFoldAni = null;
        }

        /// <summary>
        /// True wires the bet handler and false the save handler. The main button and every card
        /// button change together, and RemoveAllListeners first keeps handlers from stacking across
        /// calls.
        /// </summary>
        private void ChangeBetButtonEvent(bool a)
        {
            mBetButton.onClick.RemoveAllListeners();
            if (a)
            {
                mBetButton.onClick.AddListener(HandleBetEvent);
                ChangeCardAsBetBtnClick(HandleBetEvent);
            }
            else
            {
                mBetButton.onClick.AddListener(HandleSaveEvent);
                ChangeCardAsBetBtnClick(this.HandleSaveEvent);
            }
        }

        Coroutine ShowBetBtnCor;

        /// <summary>
        /// Any ENAfterClick still running is stopped first, so only one dim-then-restore cycle is
        /// active at a time.
        /// </summary>
        private void AfterClick()
        {

            if (ShowBetBtnCor != null)
            {
                StopCoroutine(ShowBetBtnCor);
                ShowBetBtnCor = null;
            }
            ShowBetBtnCor = StartCoroutine(ENAfterClick());
        }

        private void HandleFullHouseOpenEvent()
        {

            MonoSingleton<SoundManager>.GetInstance().PlayEffect(
                MonoSingleton<LocManager>.GetInstance().GetSoundName(SoundType.SevenPoker_CLICK));

            UIGame6Root.GetInstance().ShowEditFul();

        }

        /// <summary>
        /// Visibility is set before moving, which matters because tweened moves skip inactive
        /// objects. For example, type 2 slides convert to -600 and coin-in/coin-out to 0. Type 0 or
        /// any unlisted value snaps all three to 0 with no tween.
        /// </summary>
        public void ShowCoinButton(bool isNeedAni, bool isNeedMove, int type)
        {

            //	隐藏兑换币按钮 0 隐藏兑换按钮
            //	只显示兑换币按钮 1
            //显示兑换币之外按钮（带币按钮）2
            //购买筹码入口（游客）3
            mConvertButton.gameObject.SetActive(type != 0);
            mCoinInButton.gameObject.SetActive(type != 0);
            mCoinOutButton.gameObject.SetActive(type != 0);

            if (type == 1)
            {
                DoButtonLocalMovexX(0, isNeedMove, 0, mConvertButton.gameObject);
                DoButtonLocalMovexX(-mOffsetCount, isNeedMove, 0, mCoinInButton.gameObject, mCoinOutButton.gameObject);
            }
            else if (type == 2)
            {
                DoButtonLocalMovexX(-mOffsetCount, isNeedMove, 0, mConvertButton.gameObject);
                DoButtonLocalMovexX(0, isNeedMove, 0, mCoinInButton.gameObject, mCoinOutButton.gameObject);

            }
            else if (type == 3)
            {

                DoButtonLocalMovexX(-mOffsetCount, isNeedMove, 0, mConvertButton.gameObject);
                DoButtonLocalMovexX(0, isNeedMove, 0, mCoinInButton.gameObject, mCoinOutButton.gameObject);

                // Hidden only after the move so coin-out is still sent to X = 0 alongside coin-in.
                mCoinOutButton.gameObject.SetActive(false);

            }
            else
            {
                DoButtonLocalMovexX(0, false, 0, mConvertButton.gameObject, mCoinInButton.gameObject, mCoinOutButton.gameObject);
            }
        }

        public void HideBFButton()
        {

            ShowBetFoldButton(false, false, false, false);
        }

        private void HandleCoinOutEvent()
        {

            MonoSingleton<SoundManager>.GetInstance().PlayEffect(
                MonoSingleton<LocManager>.GetInstance().GetSoundName(SoundType.SevenPoker_CLICK));
            UIGame6Root.GetInstance().ShowCoinPanel(UIGame6Root.ConverType.PurchasePanel);
        }

        /// <summary>
        /// ChangeBetButtonEvent runs after ShowBetFoldButton because the latter clears all bet
        /// listeners. Rebinding afterwards also stops HandleBetEvent from being added twice.
        /// </summary>
        public void ShowBFButton()
        {

            this.mBetButton.GetComponentInChildren<Text>().text =
                MonoSingleton<LocManager>.GetInstance().GetText(LocalizeEnum.KEY_GAME6_BUTTON_BET);
            ShowBetFoldButton(false, true, true, IsShowFold);
            ChangeBetButtonEvent(true);
        }

        public void SetGameStart()
        {


        }

        bool IsShowBet = true;
        bool IsShowFold = true;
        float WillShowBetTime = -1f;
        /// <summary>
        /// WillShowBetTime of -1 means nothing is pending. If it is set at t = 10.2, the first
        /// frame with realtime of at least 11.2 enables bet and fold. Real time ignores
        /// Time.timeScale. While IsShowBet is false the request stays pending rather than being
        /// dropped.
        /// </summary>
        void Update()
        {
            if (WillShowBetTime != -1f && IsShowBet && Time.realtimeSinceStartup >= WillShowBetTime + 1f)
            {
                WillShowBetTime = -1f;
                ShowBetFoldButton(false, true, true, true);
            }
        }

        /// <summary>
        /// StopAllTween completes any running slides and stops the dim coroutine before visibility
        /// changes. Watcher mode hides bet, fold, the coin root, the full-house root and, when
        /// isShowText is set, the cash text.
        /// </summary>
        public void Init(UIGame6Root.GameMode state, bool isShowText = true)
        {
            StopAllTween();
            mBetButton.gameObject.SetActive(state != UIGame6Root.GameMode.Watcher);
            mFoldButton.gameObject.SetActive(state != UIGame6Root.GameMode.Watcher);
            mCoinBtnRoot.SetActive(state != UIGame6Root.GameMode.Watcher);
            mFullCahRoot.SetActive(state != UIGame6Root.GameMode.Watcher);
            if (isShowText)
            {
                mCashText.gameObject.SetActive(state != UIGame6Root.GameMode.Watcher);
            }
            // The true argument searches inactive children too, so the label is set even when the
            // button is hidden in Watcher mode.
            this.mBetButton.GetComponentInChildren<Text>(true).text =
                MonoSingleton<LocManager>.GetInstance().GetText(LocalizeEnum.KEY_GAME6_BUTTON_BET);
        }
        #region 补充协同

        /// <summary>
        /// Only records the time; Update shows the buttons one second later.
        /// </summary>
        public void ShowBetFoldButtonAfterSendCard()
        {
            IsShowBet = true;
            WillShowBetTime =  Time.realtimeSinceStartup;
        }

        /// <summary>
        /// The label is swapped to the save text, and bet and fold are dimmed with no listeners.
        /// ChangeBetButtonEvent(false) must come afterwards, or ShowBetFoldButton's listener
        /// clearing would remove the save handler.
        /// </summary>
        public void ShowSaveButton()
        {
            this.mBetButton.GetComponentInChildren<Text>().text =
                MonoSingleton<LocManager>.GetInstance().GetText(LocalizeEnum.KEY_GAME6_BUTTON_SAVE);
            ShowBetFoldButton(false, false, true, false);
            ChangeBetButtonEvent(false);
        }

        private void HandleSaveEvent()
        {
            MonoSingleton<SoundManager>.GetInstance().PlayEffect(
                MonoSingleton<LocManager>.GetInstance().GetSoundName(SoundType.SevenPoker_CLICK));

            UIGame6Root.GetInstance().SendSave();
        }

        public void HideBetButton()
        {
        }

        /// <summary>
        /// Toggles the full-house button between its grey sprite with no handler and its normal
        /// sprite with the open handler, and shows or hides coin-out to match.
        /// </summary>
        public void ShowFulButton(bool isCanShow)
        {

            if (!isCanShow)
            {
                mFullHouseBtn.GetComponent<Image>().sprite = mGrayBtnSprite;
                mFullHouseBtn.onClick.RemoveListener(HandleFullHouseOpenEvent);
            }
            else
            {
                mFullHouseBtn.GetComponent<Image>().sprite = mFULBtnSprite;
                mFullHouseBtn.onClick.AddListener(HandleFullHouseOpenEvent);
            }
            mCoinOutButton.gameObject.SetActive(isCanShow);
        }

        /// <summary>
        /// Values are copied to a list first because killing with complete = true fires each
        /// tween's OnComplete. That callback removes its own entry from mButtonFlyDic, which would
        /// break a live enumeration. The coroutine is stopped as well, so dimmed buttons are not
        /// restored by a late ENAfterClick.
        /// </summary>
        private void StopAllTween(bool complete = true)
        {
            if (mButtonFlyDic != null && mButtonFlyDic.Count > 0)
            {
                List<Tween> tweens = mButtonFlyDic.Values.ToList();
                for (int i = 0; i < tweens.Count; i++)
                {
                    tweens[i].Kill(complete);
                }
                mButtonFlyDic.Clear();
            }

            if (ShowBetBtnCor != null)
            {
                StopCoroutine(ShowBetBtnCor);
                ShowBetBtnCor = null;
            }
        }

        /// <summary>
        /// The chip sound plays only when SendBet reports success; a false return shows the
        /// no-chips tip instead.
        /// </summary>
        private void HandleBetEvent()
        {
            if (UIGame6Root.GetInstance().SendBet(5))
            {
                MonoSingleton<SoundManager>.GetInstance().PlayEffect(
                    MonoSingleton<LocManager>.GetInstance().GetSoundName(SoundType.SevenPoker_GAME_BET));
            }
            else
            {
                UIGame6Root.GetInstance().ShowTips(
                    MonoSingleton<LocManager>.GetInstance().GetText(LocalizeEnum.KEY_GAME6_INFO_NOCHIPS));
            }
        }

        /// <summary>
        /// Same pattern as betting, using SendBetDirect: sound on success, otherwise the no-chips
        /// tip.
        /// </summary>
        private void HandleFlodEvent()
        {
            if (UIGame6Root.GetInstance().SendBetDirect(1))
            {
                MonoSingleton<SoundManager>.GetInstance().PlayEffect(
                    MonoSingleton<LocManager>.GetInstance().GetSoundName(SoundType.SevenPoker_GAME_FOLD));
            }
            else
            {
                UIGame6Root.GetInstance().ShowTips(
                    MonoSingleton<LocManager>.GetInstance().GetText(LocalizeEnum.KEY_GAME6_INFO_NOCHIPS));
            }
        }

        /// <summary>
        /// Dims both buttons and strips their listeners, then restores them one second of scaled
        /// time later with the flags as they stand at that moment.
        /// </summary>
        IEnumerator ENAfterClick()
        {
            ShowBetFoldButton(true, false, IsShowBet, IsShowFold);
            yield return new WaitForSeconds(1);
            ShowBetFoldButton(false, false, IsShowBet, IsShowFold);
        }

        /// <summary>
        /// Null only clears the card buttons; any other action replaces all their listeners with
        /// that one.
        /// </summary>
        void ChangeCardAsBetBtnClick(UnityAction _a)
        {
            for (int i = 0; i < mCardAsBetButton.Length; i++)
            {
                mCardAsBetButton[i].onClick.RemoveAllListeners();
            }

            if (_a != null)
            {
                for (int i = 0; i < mCardAsBetButton.Length; i++)
                {
                    mCardAsBetButton[i].onClick.AddListener(_a);
                }
            }
        }
        #endregion

        /// <summary>
        /// Tweened mode skips inactive objects and kills any running tween for the same name
        /// without completing it, so the new slide starts from the current X. Immediate mode sets X
        /// on every object, active or not. Both paths keep Y.
        /// </summary>
        private void DoButtonLocalMovexX(float targetOffset, bool isNeedTween, float delayTime, params GameObject[] targetGo)
        {
            mButtonFlyDic = mButtonFlyDic ?? new Dictionary<string, Tween>();

            Tween tempTween = null;
            if (isNeedTween)
            {
                for (int i = 0; i < targetGo.Length; i++)
                {
                    // A per-iteration copy of i is captured, so each OnComplete lambda refers to
                    // its own button.
                    int index = i;
					if (!targetGo [i].activeSelf) {
						continue;
					}
                    if (mButtonFlyDic.ContainsKey(targetGo[i].name))
                    {
                        // Kill(false) leaves the button where it is and skips the old OnComplete,
                        // so that callback cannot remove the entry being replaced.
                        mButtonFlyDic[targetGo[i].name].Kill(false);
                        mButtonFlyDic[targetGo[i].name] = null;
                    }

                    tempTween = targetGo[i].transform.DOLocalMoveX(targetOffset, UIGame6Config.TWEEN_BUTTON_FLY_TIME)
                        .SetDelay(delayTime).OnComplete(() =>
                    {
                        // The finished tween removes its own entry and snaps X exactly to the
                        // target. The two-argument Vector3 also sets Z to 0.
                        mButtonFlyDic.Remove(targetGo[index].name);
                        tempTween = null;
                        targetGo[index].transform.localPosition = new Vector3(targetOffset, targetGo[index].transform.localPosition.y);

                    });
                    // Plays the tween six times faster than TWEEN_BUTTON_FLY_TIME, so a duration
                    // of 0.6 would finish in 0.1 seconds.
                    tempTween.timeScale = 6;
                    if (mButtonFlyDic.ContainsKey(targetGo[i].name))
                    {
                        mButtonFlyDic[targetGo[i].name] = tempTween;
                    }
                    else
                    {
                        mButtonFlyDic.Add(targetGo[index].name, tempTween);
                    }

                }
            }
            else
            {
                for (int i = 0; i < targetGo.Length; i++)
                {
                    targetGo[i].transform.localPosition = new Vector3(targetOffset, targetGo[i].transform.localPosition.y);
                }
            }
        }

        /// <summary>
        /// Every call starts by stripping all bet, fold and card listeners. isDown dims both
        /// buttons to half alpha and leaves them without handlers. Otherwise handlers are re-added
        /// only for the enabled actions, and alpha is 1 for enabled and 0.5 for disabled. The flags
        /// stored here are read later by Update and ENAfterClick.
        /// </summary>
        public void ShowBetFoldButton(bool isDown, bool isNeedTween, bool isCanBet = true, bool isCanFold = true)
        {
            this.mBetButton.onClick.RemoveAllListeners();
            this.mFoldButton.onClick.RemoveAllListeners();
            ChangeCardAsBetBtnClick(null);
            IsShowBet = isCanBet;
            IsShowFold = isCanFold;

            if (isDown)
            {
                Color a = mBetButton.GetComponent<Image>().color;
                Color b = mBetButton.GetComponentInChildren<Text>().color;

                mBetButton.GetComponent<Image>().color = new Color(a.r, a.g, a.b, 0.5f);
                mBetButton.GetComponentInChildren<Text>().color = new Color(b.r, b.g, b.b, 0.5f);

                a = mFoldButton.GetComponent<Image>().color;
                b = mFoldButton.GetComponentInChildren<Text>().color;

                mFoldButton.GetComponent<Image>().color = new Color(a.r, a.g, a.b, 0.5f);
                mFoldButton.GetComponentInChildren<Text>().color = new Color(b.r, b.g, b.b, 0.5f);
            }
            else
            {
                if (IsShowBet)
                {
                    mBetButton.onClick.AddListener(HandleBetEvent);
                    ChangeCardAsBetBtnClick(HandleBetEvent);
                }
                if (IsShowFold)
                {
                    mFoldButton.onClick.AddListener(HandleFlodEvent);
                }

                Color a = mBetButton.GetComponent<Image>().color;
                Color b = mBetButton.GetComponentInChildren<Text>(true).color;

                mBetButton.GetComponent<Image>().color = new Color(a.r, a.g, a.b, isCanBet ? 1f : 0.5f);
                mBetButton.GetComponentInChildren<Text>(true).color = new Color(b.r, b.g, b.b, isCanBet ? 1f : 0.5f);

                a = mFoldButton.GetComponent<Image>().color;
                b = mFoldButton.GetComponentInChildren<Text>(true).color;

                mFoldButton.GetComponent<Image>().color = new Color(a.r, a.g, a.b, isCanFold ? 1f : 0.5f);
                mFoldButton.GetComponentInChildren<Text>(true).color = new Color(b.r, b.g, b.b, isCanFold ? 1f : 0.5f);
            }

        }
    }
}
