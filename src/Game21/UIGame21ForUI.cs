/*
 * Drives a game screen's interface in a landscape ("Horizontal") and a portrait ("Vertical")
 * layout at once, and nearly every method applies the same change to both copies of a widget. An
 * owner calls Init to wire the buttons, then pushes state in through the setters and
 * ResetUiByState, and gets user actions back through onBackEvent and the two bet-change delegates.
 * The level background switch and the free-game trigger and win screens are coroutines: they start
 * DOTween tweens, store them in the shared _aniTwLst, and wait fixed times. StopAndHideFreeAni
 * kills what that list and the win-counter tween still hold. ShowWinTextAni reads its start value
 * back from the text that SetWinText writes, so that format must stay parseable.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using DG.Tweening.Core;
using System;
using System.Text;
using Game18;

namespace Game21
{
    /// <summary>
    /// Each serialized landscape field has a portrait twin with a "V" suffix. Methods that index
    /// the portrait arrays and lists use the landscape index or count, so each portrait collection
    /// needs at least as many entries as its landscape one.
    /// </summary>
    class UIGame21ForUI : MonoBehaviour
    {
        /// <summary>
        /// 水平布局的特效
        /// </summary>
        [HeaderAttribute("Horizontal")]
        [SerializeField]
        UISpriteAnimation m_LevelEliminateAni;

        [SerializeField]
        UISpriteAnimation m_FreeTriggerAni;

        /// <summary>
        /// 显示玩家模式的物体
        /// </summary>
        [SerializeField]
        GameObject[] m_RootForPlayerMode;

        /// <summary>
        /// 显示观察者模式的物体
        /// </summary>
        [SerializeField]
        GameObject[] m_RootForViewMode;

        /// <summary>
        /// Shown by ShowFreeTriggerUi and hidden again when it ends, by ResetUiByState and by
        /// StopAndHideFreeAni.
        /// </summary>
        [SerializeField]
        GameObject m_RootForFreeTrigger;

        /// <summary>
        /// Shown only in the small-game state of ResetUiByState, which hides it for every other
        /// state.
        /// </summary>
        [SerializeField]
        GameObject m_RootForFreeGame;

        /// <summary>
        /// Shown and hidden only by ShowFreeWinUi, and also hidden by StopAndHideFreeAni.
        /// </summary>
        [SerializeField]
        GameObject m_RootForFreeGameWin;

        /// <summary>
        /// Opened and closed as a pair with m_BetMenuRootV. OnBetMenuRootClick reads only this
        /// one's active state.
        /// </summary>
        [SerializeField]
        GameObject m_BetMenuRoot;
        [SerializeField]
        GameObject m_BetMenuButtonPrefab;
        /// <summary>
        /// The object holding the menu toggle. SetPlayerMode hides it in viewer mode.
        /// </summary>
        [SerializeField]
        GameObject m_BetMenuButtonGo;

        [SerializeField]
        Text m_PeriodeIdText;
        [SerializeField]
        Text m_RoomIdText;
        [SerializeField]
        Text m_WinText;
        [SerializeField]
        Text m_LevelInfoText;
        [SerializeField]
        Text m_BetText;

        /// <summary>
        /// Displays the free count passed to ShowFreeTriggerUi once the fly-in finishes.
        /// </summary>
        [SerializeField]
        UIGame18ImageNumberText m_FreeTriggerText;
        [SerializeField]
        UIGame18ImageNumberText m_FreeMultiText;
        [SerializeField]
        UIGame18ImageNumberText m_FreeGameCurText;
        [SerializeField]
        UIGame18ImageNumberText m_FreeGameTotalText;
        [SerializeField]
        UIGame18ImageNumberText m_FreeGameWinText;

        [SerializeField]
        UnityEngine.UI.Button m_BackBtn;
        [SerializeField]
        UnityEngine.UI.Button m_MusicBtn;
        [SerializeField]
        UnityEngine.UI.Button m_RuleBtn;
        [SerializeField]
        UnityEngine.UI.Button m_BetMenuRootBtn;
        [SerializeField]
        UnityEngine.UI.Button m_BetReduceBtn;
        [SerializeField]
        UnityEngine.UI.Button m_BetRaiseBtn;

        /// <summary>
        /// Placed at the caller's world start position, then tweened to _freemoveEndPst at scale
        /// _freemoveEndScale. It is hidden when the move ends.
        /// </summary>
        [SerializeField]
        RectTransform m_FreeTriggerMoveRt;
        /// <summary>
        /// Placed at the same start position as the moving rect and left active there. Only its
        /// parent root is hidden afterwards.
        /// </summary>
        [SerializeField]
        RectTransform m_FreeTriggerGrayRt;
        /// <summary>
        /// Scaled from zero to one to pop in the free-game win panel.
        /// </summary>
        [SerializeField]
        RectTransform m_FreeWinScaleRootRt;
        /// <summary>
        /// Spun endlessly while the small game runs. The tween is stored in _freeMultiLightTw[0].
        /// </summary>
        [SerializeField]
        RectTransform m_FreeMulitTextLightRt;

        /// <summary>
        /// 竖直布局的特效
        /// </summary>
        [SpaceAttribute(10f)]
        [HeaderAttribute("Vertical")]
        [SerializeField]
        UISpriteAnimation m_LevelEliminateAniV;

        [SerializeField]
        UISpriteAnimation m_FreeTriggerAniV;

        [SerializeField]
        GameObject[] m_RootForPlayerModeV;

        [SerializeField]
        GameObject[] m_RootForViewModeV;

        [SerializeField]
        GameObject m_RootForFreeTriggerV;

        [SerializeField]
        GameObject m_RootForFreeGameV;

        [SerializeField]
        GameObject m_RootForFreeGameWinV;

        [SerializeField]
        GameObject m_BetMenuRootV;
        [SerializeField]
        GameObject m_BetMenuButtonPrefabV;
        [SerializeField]
        GameObject m_BetMenuButtonGoV;

        [SerializeField]
        Text m_PeriodeIdTextV;
        [SerializeField]
        Text m_RoomIdTextV;
        [SerializeField]
        Text m_WinTextV;
        [SerializeField]
        Text m_LevelInfoTextV;
        [SerializeField]
        Text m_BetTextV;

        [SerializeField]
        UIGame18ImageNumberText m_FreeTriggerTextV;
        [SerializeField]
        UIGame18ImageNumberText m_FreeMultiTextV;
        [SerializeField]
        UIGame18ImageNumberText m_FreeGameCurTextV;
        [SerializeField]
        UIGame18ImageNumberText m_FreeGameTotalTextV;
        [SerializeField]
        UIGame18ImageNumberText m_FreeGameWinTextV;

        [SerializeField]
        UnityEngine.UI.Button m_BackBtnV;
        [SerializeField]
        UnityEngine.UI.Button m_MusicBtnV;
        [SerializeField]
        UnityEngine.UI.Button m_RuleBtnV;
        [SerializeField]
        UnityEngine.UI.Button m_BetMenuRootBtnV;
        [SerializeField]
        UnityEngine.UI.Button m_BetReduceBtnV;
        [SerializeField]
        UnityEngine.UI.Button m_BetRaiseBtnV;

        [SerializeField]
        RectTransform m_FreeTriggerMoveRtV;
        [SerializeField]
        RectTransform m_FreeTriggerGrayRtV;
        [SerializeField]
        RectTransform m_FreeWinScaleRootRtV;
        [SerializeField]
        RectTransform m_FreeMulitTextLightRtV;


        /// <summary>
        /// 背景颜色。
        /// </summary>
        [HeaderAttribute("Resource")]
        [SerializeField]
        Color m_BGShowCol = Color.white;
        /// <summary>
        /// The default is white with zero alpha, so a hidden background stays in place but is fully
        /// transparent.
        /// </summary>
        [SerializeField]
        Color m_BGHideCol = new Color(1f, 1f, 1f, 0f);

        /// <summary>
        /// One entry per level in level order. Methods that take a 1-based level use entry level -
        /// 1.
        /// </summary>
        [SerializeField]
        List<ImageShowForLevel> m_ImageForLevel = new List<ImageShowForLevel>();

        [SerializeField]
        List<ImageShowForLevel> m_ImageForLevelV = new List<ImageShowForLevel>();

        /// <summary>
        /// Raised by the back button. Nothing happens when no handler is set.
        /// </summary>
        internal Action onBackEvent;
        /// <summary>
        /// Receives the position of the pressed menu button in the bets array last passed to
        /// CreateBetMenuButtons.
        /// </summary>
        internal Action<int> onBetChangeByMenuEvent;
        /// <summary>
        /// Receives -1 from the reduce button and +1 from the raise button. Applying the change is
        /// left to the handler.
        /// </summary>
        internal Action<int> onBetChangeBySideBtnEvent;

        /// <summary>
        /// The running win-counter tween, or null. OnWinTextTweenKill resets it to null whenever
        /// the tween is killed or completes.
        /// </summary>
        Tweener _winTextTw;

        /// <summary>
        /// The visual parts of one level: background images plus an optional root, sprite and
        /// light. A null root, sprite or light is skipped, but m_BgImg must not be null because
        /// every method iterates it.
        /// </summary>
        [Serializable]
        public class ImageShowForLevel
        {
            public List<Image> m_BgImg;
            public GameObject m_LevelRootGo;
            public GameObject m_LevelSpriteGo;
            public GameObject m_LevelLightGo;
            /// <summary>
            /// Only recolors the backgrounds. The level root's active state is left unchanged.
            /// </summary>
            public void SetBGImgColor(Color col)
            {
                m_BgImg.ForEach(a => a.color = col);
            }
            /// <summary>
            /// Puts the level in its ready state: root and sprite active, sprite at scale one,
            /// light unrotated and at scale zero. LevelShowAni then grows the light from nothing.
            /// </summary>
            public void TigetImageShow()
            {
                if (m_LevelRootGo != null)
                {
                    m_LevelRootGo.gameObject.SetActive(true);
                }
                if (m_LevelSpriteGo != null)
                {
                    m_LevelSpriteGo.SetActive(true);
                    m_LevelSpriteGo.transform.localScale = Vector3.one;
                }
                if (m_LevelLightGo != null)
                {
                    m_LevelLightGo.transform.localRotation = Quaternion.Euler(Vector3.zero);
                    m_LevelLightGo.transform.localScale = Vector3.zero;
                }
            }
            /// <summary>
            /// Recolors the backgrounds and deactivates the level root. The sprite and light keep
            /// their transforms until the next TigetImageShow.
            /// </summary>
            public void TigetImageHide(Color col)
            {
                m_BgImg.ForEach(a => a.color = col);
                if (m_LevelRootGo != null)
                {
                    m_LevelRootGo.gameObject.SetActive(false);
                }
            }
            /// <summary>
            /// Snaps every background to startCol, then starts one color tween per image toward
            /// endCol. The returned array lines up with m_BgImg, so the caller can track and kill
            /// the tweens.
            /// </summary>
            public Tweener[] TigetImageShowDo(Color startCol,Color endCol)
            {
                Tweener[] ret = new Tweener[m_BgImg.Count];
                for (int i = 0; i < m_BgImg.Count; i++)
                {
                    m_BgImg[i].color = startCol;
                    ret[i] = m_BgImg[i].DOColor(endCol, Game21Helper.ANI_BG_SHOW_HIDE_TIME);
                }
                return ret;
            }
        }


        /// <summary>
        /// 游戏级倍数按钮布局
        /// </summary>
        UnityEngine.UI.Button[] _BetMenuButtons = new UnityEngine.UI.Button[0];
        /// <summary>
        /// Both arrays are rebuilt by CreateBetMenuButtons. They are null after ClearBetMenuButtons
        /// or OnDestroy, and CreateBetMenuButtons returns early for empty bets or a missing prefab,
        /// so read them with care.
        /// </summary>
        UnityEngine.UI.Button[] _BetMenuButtonsV = new UnityEngine.UI.Button[0];

        /// <summary>
        /// Must run once before the buttons respond. Listeners added again by a second call would
        /// fire twice per click.
        /// </summary>
        internal void Init()
        {
            // Gives the win text its "WIN " prefix right away, which ShowWinTextAni strips before
            // parsing.
            SetWinText(0L);
            // The mute overlay shows when sound is off, so the icon matches the stored sound
            // setting from the first frame.
            SetMuteImage(!OriginalExtend.IsSoundOn());
            m_LevelEliminateAni.gameObject.SetActive(false);
            m_LevelEliminateAniV.gameObject.SetActive(false);
            m_BackBtn.onClick.AddListener(OnBackClick);
            m_BackBtnV.onClick.AddListener(OnBackClick);
            m_MusicBtn.onClick.AddListener(OnMusicClick);
            m_MusicBtnV.onClick.AddListener(OnMusicClick);
            m_RuleBtn.onClick.AddListener(OnRuleClick);
            m_RuleBtnV.onClick.AddListener(OnRuleClick);
            m_BetReduceBtn.onClick.AddListener(OnBetReduceClick);
            m_BetReduceBtnV.onClick.AddListener(OnBetReduceClick);
            m_BetRaiseBtn.onClick.AddListener(OnBetRaiseClick);
            m_BetRaiseBtnV.onClick.AddListener(OnBetRaiseClick);
            m_BetMenuRootBtn.onClick.AddListener(OnBetMenuRootClick);
            m_BetMenuRootBtnV.onClick.AddListener(OnBetMenuRootClick);
        }

        /// <summary>
        /// Listeners added in Init are removed by reference. The side and menu-toggle buttons are
        /// cleared with RemoveAllListeners, which also drops listeners other code may have added.
        /// </summary>
        void OnDestroy()
        {
            m_BackBtn.onClick.RemoveListener(OnBackClick);
            m_BackBtnV.onClick.RemoveListener(OnBackClick);
            m_MusicBtn.onClick.RemoveListener(OnMusicClick);
            m_MusicBtnV.onClick.RemoveListener(OnMusicClick);
            m_RuleBtn.onClick.RemoveListener(OnRuleClick);
            m_RuleBtnV.onClick.RemoveListener(OnRuleClick);
            _BetMenuButtons = null;
            _BetMenuButtonsV = null;
            m_BetReduceBtn.onClick.RemoveAllListeners();
            m_BetReduceBtnV.onClick.RemoveAllListeners();
            m_BetRaiseBtn.onClick.RemoveAllListeners();
            m_BetRaiseBtnV.onClick.RemoveAllListeners();
            m_BetMenuRootBtn.onClick.RemoveAllListeners();
            m_BetMenuRootBtnV.onClick.RemoveAllListeners();
        }

        //返回按钮
        void OnBackClick()
        {
            if (onBackEvent != null)
            {
                onBackEvent.Invoke();
            }
        }

        //音乐按钮
        void OnMusicClick()
        {
            if (OriginalExtend.IsSoundOn())
            {
                OriginalExtend.SetSoundMuted(true);
                SetMuteImage(true);
            }
            else
            {
                OriginalExtend.SetSoundMuted(false);
                SetMuteImage(false);
            }
        }

        /// <summary>
        /// Child 1 of each music button is the mute overlay. If a button has fewer than two
        /// children, GetChild throws, the error is logged and the remaining button is not updated.
        /// </summary>
        void SetMuteImage(bool mute)
        {
            try
            {
                m_MusicBtn.transform.GetChild(1).gameObject.SetActive(mute);
                m_MusicBtnV.transform.GetChild(1).gameObject.SetActive(mute);
            }
            catch (Exception e)
            {
                Debug.LogError("change mute button image error ." + e.Message);
            }
        }

        //规则按钮
        void OnRuleClick()
        {
            // Plays the click sound before the rule page opens.
            MonoSingleton<SoundManager>.GetInstance().PlayEffect(MonoSingleton<LocManager>.GetInstance().GetSoundName(enAudioKey.BIRDSPARTY_BUTTON_CLICL));
            UIManager.OpenPage(UIManager.UIGame21RulePagePath);
        }

        void OnBetReduceClick()
        {
            OnBetChangeBySideBtn(-1);
        }

        void OnBetRaiseClick()
        {
            OnBetChangeBySideBtn(1);
        }

        /// <summary>
        /// Only relays the step. Range checks on the bet are up to the handler.
        /// </summary>
        void OnBetChangeBySideBtn(int change)
        {
            if (onBetChangeBySideBtnEvent != null)
            {
                onBetChangeBySideBtnEvent.Invoke(change);
            }
        }

        void OnBetChangeByMenu(int index)
        {
            if (onBetChangeByMenuEvent != null)
            {
                onBetChangeByMenuEvent.Invoke(index);
            }
        }

        /// <summary>
        /// The landscape menu's state decides the new state for both, so if the two ever differ,
        /// the portrait menu is forced into line with the landscape one.
        /// </summary>
        void OnBetMenuRootClick()
        {
            bool isActive = m_BetMenuRoot.activeSelf;
            m_BetMenuRoot.SetActive(!isActive);
            m_BetMenuRootV.SetActive(!isActive);
        }

        internal void HideBetMenu()
        {
            m_BetMenuRoot.gameObject.SetActive(false);
            m_BetMenuRootV.gameObject.SetActive(false);
        }

        /// <summary>
        /// Disabling the bet controls also closes both open menus, so no menu choice can be made
        /// while the controls are locked.
        /// </summary>
        void SetBetInteractable(bool interactable)
        {
            m_BetMenuRootBtn.interactable = interactable;
            m_BetMenuRootBtnV.interactable = interactable;
            if (!interactable)
            {
                m_BetMenuRoot.SetActive(false);
                m_BetMenuRootV.SetActive(false);
            }
            m_BetReduceBtn.interactable = interactable;
            m_BetReduceBtnV.interactable = interactable;
            m_BetRaiseBtn.interactable = interactable;
            m_BetRaiseBtnV.interactable = interactable;
        }

        /// <summary>
        /// Collects every Button under each menu root and destroys its GameObject. Unity destroys
        /// objects at the end of the frame, so they are still children for the rest of this frame.
        /// </summary>
        void ClearBetMenuButtons()
        {
            _BetMenuButtons = m_BetMenuRoot.GetComponentsInChildren<UnityEngine.UI.Button>();
            if (_BetMenuButtons != null)
            {
                for (int i = 0; i < _BetMenuButtons.Length; i++)
                {
                    Destroy(_BetMenuButtons[i].gameObject);
                }
            }
            _BetMenuButtons = null;

            _BetMenuButtonsV = m_BetMenuRootV.GetComponentsInChildren<UnityEngine.UI.Button>();
            if (_BetMenuButtonsV != null)
            {
                for (int i = 0; i < _BetMenuButtonsV.Length; i++)
                {
                    Destroy(_BetMenuButtonsV[i].gameObject);
                }
            }
            _BetMenuButtonsV = null;
        }

        //创建倍数菜单按钮
        internal void CreateBetMenuButtons(int[] bets)
        {
            // Old buttons go first, so an empty or null bets array leaves both menus without
            // buttons.
            ClearBetMenuButtons();
            if (bets == null || bets.Length == 0)
            {
                return;
            }
            // With no landscape prefab, no portrait buttons are built either, because the portrait
            // copies are made inside the landscape branch.
            if (m_BetMenuButtonPrefab == null)
            {
                return;
            }
            _BetMenuButtons = new UnityEngine.UI.Button[bets.Length];
            _BetMenuButtonsV = new UnityEngine.UI.Button[bets.Length];
            // Iterates from the last bet down. Each button asks for sibling index bets.Length - i.
            // With 3 bets: bets[2] asks for 1, bets[1] for 2, and bets[0] for 3, so the lowest bet
            // lands last.
            for (int i = bets.Length - 1; i >= 0; i--)
            {
                // A per-iteration copy, so each click lambda keeps its own index instead of the
                // shared loop variable.
                int index = i;
                GameObject go = Instantiate<GameObject>(m_BetMenuButtonPrefab, m_BetMenuRoot.transform);
                go.name = i.ToString();
                go.SetActive(true);
                go.transform.localScale = Vector3.one;
                go.transform.SetSiblingIndex(bets.Length - i);
                UnityEngine.UI.Button btn = go.GetComponent<UnityEngine.UI.Button>();
                if (btn == null)
                {
                    Destroy(go);
                }
                else
                {
                    btn.onClick.AddListener(() => OnBetChangeByMenu(index));
                    // The prefab needs a Text in its children, or this line throws a
                    // NullReferenceException.
                    btn.GetComponentInChildren<Text>().text = bets[i].ToString();
                    _BetMenuButtons[i] = btn;
                    // Portrait buttons are made only when a portrait prefab is set, so
                    // _BetMenuButtonsV can keep null slots.
                    if (m_BetMenuButtonPrefabV != null)
                    {
                        // The portrait menu is filled with copies of the portrait prefab.
                        go = Instantiate<GameObject>(m_BetMenuButtonPrefabV, m_BetMenuRootV.transform);
                        go.name = i.ToString();
                        go.SetActive(true);
                        go.transform.localScale = Vector3.one;
                        go.transform.SetSiblingIndex(bets.Length - i);
                        btn = go.GetComponent<UnityEngine.UI.Button>();
                        if (btn == null)
                        {
                            Destroy(btn);
                        }
                        else
                        {
                            btn.onClick.AddListener(() => OnBetChangeByMenu(index));
                            btn.GetComponentInChildren<Text>().text = bets[i].ToString();
                            _BetMenuButtonsV[i] = btn;
                        }
                    }
                }
            }
        }

        //玩家模式或观察者模式
        internal void SetPlayerMode(bool isPlayer)
        {
            // Shows one set of roots and hides the other. The portrait arrays are read at the
            // landscape indices.
            for (int i = 0; i < m_RootForPlayerMode.Length; i++)
            {
                m_RootForPlayerMode[i].SetActive(isPlayer);
                m_RootForPlayerModeV[i].SetActive(isPlayer);
            }
            for (int i = 0; i < m_RootForViewMode.Length; i++)
            {
                m_RootForViewMode[i].SetActive(!isPlayer);
                m_RootForViewModeV[i].SetActive(!isPlayer);
            }
            // In viewer mode the menu toggle object and the side bet buttons are off. The menu
            // itself is not closed here.
            m_BetMenuButtonGo.SetActive(isPlayer);
            m_BetMenuButtonGoV.SetActive(isPlayer);
            m_BetReduceBtn.interactable = isPlayer;
            m_BetReduceBtnV.interactable = isPlayer;
            m_BetRaiseBtn.interactable = isPlayer;
            m_BetRaiseBtnV.interactable = isPlayer;
        }

        /// <summary>
        /// Writes the text as "cur / total". For example, 2 and 5 give "2 / 5".
        /// </summary>
        internal void SetLevelInfo(int cur, int total)
        {
            string info = string.Format("{0} / {1}", cur, total);
            m_LevelInfoText.text = info;
            m_LevelInfoTextV.text = info;
        }

        /// <summary>
        /// Cached by SetRoomId and SetPeriodeId for OpenRecordPage. Until those run, they are the
        /// empty string and 0.
        /// </summary>
        string _roomId = string.Empty;
        long _periodeId;

        /// <summary>The periode's button: the record page of that round of the room.</summary>
        internal void OpenRecordPage()
        {
            // The opened page must carry a UIGame21RecordPage component, or the SetInfo call
            // throws. A null page skips SetInfo.
            GameObject page = UIManager.OpenPage(UIManager.UIGame21RecordPagePath);
            if (page != null)
            {
                page.GetComponent<UIGame21RecordPage>().SetInfo(_roomId, _periodeId.ToString());
            }
        }

        internal void SetRoomId(string roomId)
        {
            _roomId = roomId;
            m_RoomIdText.text = "Room: " + roomId;
            m_RoomIdTextV.text = m_RoomIdText.text;
        }

        /// <summary>
        /// Stores the raw number for the record page and shows "Periode: " plus its decimal text in
        /// both layouts.
        /// </summary>
        internal void SetPeriodeId(long periodeId)
        {
            _periodeId = periodeId;
            m_PeriodeIdText.text = "Periode: " + periodeId.ToString();
            m_PeriodeIdTextV.text = m_PeriodeIdText.text;
        }

        internal void SetBetText(float bet)
        {
            m_BetText.text = bet.ToString();
            m_BetTextV.text = m_BetText.text;
        }

        internal void SetFreeMultiText(int multi)
        {
            m_FreeMultiText.text = multi.ToString();
            m_FreeMultiTextV.text = multi.ToString();
        }

        internal void SetFreeGameCount(int cur, int total)
        {
            m_FreeGameCurText.text = cur.ToString();
            m_FreeGameCurTextV.text = cur.ToString();
            m_FreeGameTotalText.text = total.ToString();
            m_FreeGameTotalTextV.text = total.ToString();
        }

        /// <summary>
        /// The "WIN " prefix is four characters, which ShowWinTextAni removes with Remove(0, 4).
        /// </summary>
        internal void SetWinText(long winGold)
        {
            m_WinText.text = "WIN " + MoneyFormat.Format(winGold);
            m_WinTextV.text = m_WinText.text;
        }

        //赢分数字滚动
        internal void ShowWinTextAni(long winGold)
        {
            if (_winTextTw != null)
            {
                _winTextTw.Kill(false);
            }
            // Rebuilds the number now on screen so the counter starts from it. For example, "WIN
            // 1,250" becomes "1,250" and then "1250".
            StringBuilder sb = new StringBuilder(m_WinText.text);
            sb.Remove(0, 4);
            sb.Replace(",", string.Empty);
            long curGold = 0L;
            // If the formatted text holds anything besides digits and commas, TryParse fails,
            // curGold is 0 and the counter starts from zero.
            long.TryParse(sb.ToString(), out curGold);
            // Tweens a float from the shown value to winGold over WIN_TEXT_JUMP_TIME. Each step is
            // written back through SetWinText, and OnKill clears the field when the tween ends or
            // is killed.
            _winTextTw = DOTween.To(new DOSetter<float>(OnWinTextTweenUpdate), curGold, winGold, Game21Helper.WIN_TEXT_JUMP_TIME).OnKill(OnWinTextTweenKill);
        }

        void OnWinTextTweenUpdate(float value)
        {
            // Converts each float step to long before formatting, so only whole amounts are shown.
            SetWinText(OriginalExtend.FloatToLong(value));
        }

        void OnWinTextTweenKill()
        {
            _winTextTw = null;
        }

        //根据游戏状态重置界面
        internal void ResetUiByState(enGameState state, int level)
        {
            // Hides every level first, so only the background chosen below gets the show color.
            m_ImageForLevel.ForEach(a => a.TigetImageHide(m_BGHideCol));
            m_ImageForLevelV.ForEach(a => a.TigetImageHide(m_BGHideCol));
            m_RootForFreeTrigger.SetActive(false);
            m_RootForFreeTriggerV.SetActive(false);
            m_RootForFreeGame.SetActive(false);
            m_RootForFreeGameV.SetActive(false);
            // Stops the endless light spins of a previous small game. Kill(false) leaves the
            // rotation where it stopped, and the small-game branch resets it to zero.
            if (_freeMultiLightTw[0] != null)
            {
                _freeMultiLightTw[0].Kill(false);
                _freeMultiLightTw[0] = null;
            }
            if (_freeMultiLightTw[1] != null)
            {
                _freeMultiLightTw[1].Kill(false);
                _freeMultiLightTw[1] = null;
            }
            // Activates only the current level's root, sprite and light. Every other level root is
            // turned off.
            ReSetBgImageColorForLeve(level);
            switch (state)
            {
                case enGameState.enGameState_Init:
                case enGameState.enGameState_In_CommonGame:
                    // level is 1-based and must be between 1 and the list count here, or the index
                    // throws.
                    m_ImageForLevel[level - 1].SetBGImgColor(m_BGShowCol);
                    m_ImageForLevelV[level - 1].SetBGImgColor(m_BGShowCol);
                    SetBetInteractable(true);
                    break;
                case enGameState.enGameState_In_SmallGame:
                    // FREE_GAME_LEVEL_INDEX is used as a 0-based index directly, with no
                    // subtraction.
                    m_ImageForLevel[Game21Helper.FREE_GAME_LEVEL_INDEX].SetBGImgColor(m_BGShowCol);
                    m_ImageForLevelV[Game21Helper.FREE_GAME_LEVEL_INDEX].SetBGImgColor(m_BGShowCol);
                    SetBetInteractable(false);
                    m_RootForFreeGame.SetActive(true);
                    m_RootForFreeGameV.SetActive(true);
                    // The lights turn from 0 to 180 degrees in 3 seconds at linear speed.
                    // SetLoops(-1) repeats forever, restarting each loop at 0.
                    Vector3 endRotate = new Vector3(0f, 0f, 180f);
                    m_FreeMulitTextLightRt.localRotation = Quaternion.Euler(Vector3.zero);
                    m_FreeMulitTextLightRtV.localRotation = Quaternion.Euler(Vector3.zero);
                    _freeMultiLightTw[0] = m_FreeMulitTextLightRt.DORotate(endRotate, 3f, RotateMode.Fast).SetEase(Ease.Linear).SetLoops(-1);
                    _freeMultiLightTw[1] = m_FreeMulitTextLightRtV.DORotate(endRotate, 3f, RotateMode.Fast).SetEase(Ease.Linear).SetLoops(-1);
                    break;
                default:
                    break;
            }
        }

        //设置背景的颜色
        internal void ReSetBgImageColorForLeve(int level)
        {
            // Converts to 0-based. A level of 0 or one past the count matches no entry, and every
            // level is hidden.
            level--;
            for (int i = 0; i < m_ImageForLevel.Count; i++)
            {
                if (i == level)
                {
                    m_ImageForLevel[i].TigetImageShow();
                    m_ImageForLevelV[i].TigetImageShow();
                }
                else
                {
                    m_ImageForLevel[i].TigetImageHide(m_BGHideCol);
                    m_ImageForLevelV[i].TigetImageHide(m_BGHideCol);
                }
            }
        }


        /// <summary>
        /// Plays the level's highlight over totalTime seconds, with S = ANI_LIGHT_SHOW_HIDE_TIME
        /// and H = ANI_LIGHT_HOLD_TIME. The light spins 180 degrees for the whole time, and the
        /// light and sprite grow to 1.2 in S. After a hold of H, they shrink to zero as the
        /// eliminate animation plays for the rest of the time.
        /// </summary>
        internal System.Collections.IEnumerator LevelShowAni(int index, float totalTime)
        {

            // index is 1-based from the caller. The level's light and sprite must not be null,
            // because they are read without checks.
            index -= 1;
            float leftTime = totalTime;

            //光 下面第图.
            _aniTwLst.Add(m_ImageForLevel[index].m_LevelLightGo.transform.DOLocalRotate(new Vector3(0, 0, 180), totalTime, RotateMode.Fast));
            // The spin runs for the whole totalTime. The scale tweens below use only the short
            // show/hide time.
            _aniTwLst.Add(m_ImageForLevelV[index].m_LevelLightGo.transform.DOLocalRotate(new Vector3(0, 0, 180), totalTime, RotateMode.Fast));
            _aniTwLst.Add(m_ImageForLevel[index].m_LevelLightGo.transform.DOScale(_lightMaxBig, Game21Helper.ANI_LIGHT_SHOW_HIDE_TIME));
            _aniTwLst.Add(m_ImageForLevelV[index].m_LevelLightGo.transform.DOScale(_lightMaxBig, Game21Helper.ANI_LIGHT_SHOW_HIDE_TIME));
            _aniTwLst.Add(m_ImageForLevel[index].m_LevelSpriteGo.transform.DOScale(_lightMaxBig, Game21Helper.ANI_LIGHT_SHOW_HIDE_TIME));
            _aniTwLst.Add(m_ImageForLevelV[index].m_LevelSpriteGo.transform.DOScale(_lightMaxBig, Game21Helper.ANI_LIGHT_SHOW_HIDE_TIME));

            // leftTime tracks what remains of totalTime. For example, totalTime 3 with S 0.3 and H
            // 0.5 leaves 2.2 seconds for the eliminate animation.
            leftTime = leftTime - Game21Helper.ANI_LIGHT_SHOW_HIDE_TIME;

            yield return new WaitForSeconds(Game21Helper.ANI_LIGHT_SHOW_HIDE_TIME);

            //光.下面十几帧
            leftTime = leftTime - Game21Helper.ANI_LIGHT_HOLD_TIME;
            yield return new WaitForSeconds(Game21Helper.ANI_LIGHT_HOLD_TIME);
            // The shrink tweens are not waited on separately. They run during the final wait,
            // which must be at least S long for them to finish.
            _aniTwLst.Add(m_ImageForLevel[index].m_LevelLightGo.transform.DOScale(Vector3.zero, Game21Helper.ANI_LIGHT_SHOW_HIDE_TIME));
            _aniTwLst.Add(m_ImageForLevelV[index].m_LevelLightGo.transform.DOScale(Vector3.zero, Game21Helper.ANI_LIGHT_SHOW_HIDE_TIME));
            _aniTwLst.Add(m_ImageForLevel[index].m_LevelSpriteGo.transform.DOScale(Vector3.zero, Game21Helper.ANI_LIGHT_SHOW_HIDE_TIME));
            _aniTwLst.Add(m_ImageForLevelV[index].m_LevelSpriteGo.transform.DOScale(Vector3.zero, Game21Helper.ANI_LIGHT_SHOW_HIDE_TIME));
            m_LevelEliminateAni.gameObject.SetActive(true);
            m_LevelEliminateAniV.gameObject.SetActive(true);
            m_LevelEliminateAni.Play(true);
            m_LevelEliminateAniV.Play(true);
            // If totalTime is less than S + H, leftTime is negative and this wait ends on the next
            // frame.
            yield return new WaitForSeconds(leftTime);
            m_LevelEliminateAni.Stop();
            m_LevelEliminateAniV.Stop();
            m_LevelEliminateAni.gameObject.SetActive(false);
            m_LevelEliminateAniV.gameObject.SetActive(false);

        }

        /// <summary>
        /// The peak scale of a level's light and sprite during LevelShowAni.
        /// </summary>
        Vector3 _lightMaxBig = new Vector3(1.2f, 1.2f, 1.2f);

        /// <summary>
        /// Slot 0 holds the landscape light spin and slot 1 the portrait one. ResetUiByState kills
        /// and nulls both.
        /// </summary>
        Tweener[] _freeMultiLightTw = new Tweener[2];


        internal System.Collections.IEnumerator ChangeImageLevelAni(int last, int cur)
        {

            // Both level numbers are 1-based.
            last = last - 1;
            cur = cur - 1;

            // Fades the old level's backgrounds from the show color to the hide color, while the
            // next two lines fade the new level's from hide to show. Only colors change; level
            // roots stay as they were.
            _aniTwLst.AddRange(m_ImageForLevel[last].TigetImageShowDo(m_BGShowCol, m_BGHideCol));
            _aniTwLst.AddRange(m_ImageForLevelV[last].TigetImageShowDo(m_BGShowCol, m_BGHideCol));
            _aniTwLst.AddRange(m_ImageForLevel[cur].TigetImageShowDo(m_BGHideCol, m_BGShowCol));
            _aniTwLst.AddRange(m_ImageForLevelV[cur].TigetImageShowDo(m_BGHideCol, m_BGShowCol));

            // Waits exactly as long as the fade tweens last.
            yield return new WaitForSeconds(Game21Helper.ANI_BG_SHOW_HIDE_TIME);
            // Clear drops the references without killing anything. Any other tweens still in the
            // list, such as LevelShowAni's spin, keep running, but StopAndHideFreeAni can no
            // longer stop them.
            _aniTwLst.Clear();
        }

        //停止所有动画
        internal void StopAndHideFreeAni()
        {
            // Kill(false) freezes each tween where it is and skips completion callbacks. The list
            // is then emptied for the next animation.
            _aniTwLst.ForEach(a => a.Kill(false));
            _aniTwLst.Clear();
            // Kills the win counter too. Its OnKill also nulls the field, so setting null here is
            // harmless.
            if (_winTextTw != null)
            {
                _winTextTw.Kill(false);
                _winTextTw = null;
            }
            // Leaves the small-game root and the _freeMultiLightTw spins alone. ResetUiByState
            // handles those.
            m_LevelEliminateAni.Stop();
            m_LevelEliminateAniV.Stop();
            m_LevelEliminateAni.gameObject.SetActive(false);
            m_LevelEliminateAniV.gameObject.SetActive(false);
            m_RootForFreeTrigger.SetActive(false);
            m_RootForFreeTriggerV.SetActive(false);
            m_RootForFreeGameWin.SetActive(false);
            m_RootForFreeGameWinV.SetActive(false);
        }

        //--------------------其他界面表现－－－－－－－－－－－－－－－－－－
        /// <summary>
        /// 免费转轮的背景
        /// </summary>
        Vector2 _freemoveEndPst = new Vector2(3f, 52f);
        /// <summary>
        /// The moving trigger graphic ends at two and a half times its size.
        /// </summary>
        Vector3 _freemoveEndScale = new Vector3(2.5f, 2.5f, 2.5f);
        /// <summary>
        /// The fly-in time, which ShowFreeTriggerUi also waits before showing the count.
        /// </summary>
        float _freeMoveTime = 1f;

        /// <summary>
        /// Shared by the level and free-game coroutines. If one coroutine overlaps another, its
        /// Clear also drops the other's tweens from tracking.
        /// </summary>
        List<Tweener> _aniTwLst = new List<Tweener>();

        //显示转轮触发免费的界面.
        internal IEnumerator ShowFreeTriggerUi(int freeCount, Vector3 worldStartPos, Vector3 worldStartPosV)
        {
            // Shows the trigger roots first so the child rects below are visible while they are
            // placed.
            m_RootForFreeTrigger.SetActive(true);
            m_RootForFreeTriggerV.SetActive(true);
            // The start positions are world positions, while the move targets an anchored
            // position. The tween therefore travels from the caller's point to a fixed spot in the
            // parent.
            m_FreeTriggerGrayRt.position = worldStartPos;
            m_FreeTriggerGrayRt.gameObject.SetActive(true);
            m_FreeTriggerGrayRtV.position = worldStartPosV;
            m_FreeTriggerGrayRtV.gameObject.SetActive(true);

            m_FreeTriggerMoveRt.position = worldStartPos;
            m_FreeTriggerMoveRt.localScale = Vector3.one;
            m_FreeTriggerMoveRt.gameObject.SetActive(true);
            m_FreeTriggerMoveRtV.position = worldStartPosV;
            m_FreeTriggerMoveRtV.localScale = Vector3.one;
            m_FreeTriggerMoveRtV.gameObject.SetActive(true);

            // The looping animation and the count stay hidden until the fly-in ends.
            m_FreeTriggerAni.gameObject.SetActive(false);
            m_FreeTriggerAniV.gameObject.SetActive(false);
            m_FreeTriggerText.gameObject.SetActive(false);
            m_FreeTriggerTextV.gameObject.SetActive(false);


            // Four tweens start together and all last _freeMoveTime: position and scale for each
            // layout.
            _aniTwLst.Add(m_FreeTriggerMoveRt.DOAnchorPos(_freemoveEndPst, _freeMoveTime));
            _aniTwLst.Add(m_FreeTriggerMoveRt.DOScale(_freemoveEndScale, _freeMoveTime));
            _aniTwLst.Add(m_FreeTriggerMoveRtV.DOAnchorPos(_freemoveEndPst, _freeMoveTime));
            _aniTwLst.Add(m_FreeTriggerMoveRtV.DOScale(_freemoveEndScale, _freeMoveTime));
            // The wait matches the tween length, so the moving graphic is hidden right when it
            // arrives.
            yield return new WaitForSeconds(_freeMoveTime);
            m_FreeTriggerMoveRt.gameObject.SetActive(false);
            m_FreeTriggerMoveRtV.gameObject.SetActive(false);
            m_FreeTriggerAni.gameObject.SetActive(true);
            m_FreeTriggerAni.Play(true);
            m_FreeTriggerAniV.gameObject.SetActive(true);
            m_FreeTriggerAniV.Play(true);
            // Both layouts show the same count text. The portrait one copies the landscape string.
            m_FreeTriggerText.text = freeCount.ToString();
            m_FreeTriggerTextV.text = m_FreeTriggerText.text;
            m_FreeTriggerText.gameObject.SetActive(true);
            m_FreeTriggerTextV.gameObject.SetActive(true);

            // The free count is also written into the multiplier display shown during the free
            // game.
            m_FreeMultiText.text = m_FreeTriggerText.text;
            m_FreeMultiTextV.text = m_FreeTriggerText.text;
            // The trigger screen stays up for 3 seconds, so the whole coroutine takes about 4
            // seconds.
            yield return new WaitForSeconds(3f);
            // The move tweens have ended by now, so clearing only forgets finished tweens.
            _aniTwLst.Clear();
            m_RootForFreeTrigger.SetActive(false);
            m_RootForFreeTriggerV.SetActive(false);
        }


        /// <summary>
        /// How long the free-game win number counts up, and also how long ShowFreeWinUi waits for
        /// it.
        /// </summary>
        float _freeWinTextJumpTime = 2f;

        //显示免费胜利界面.
        internal IEnumerator ShowFreeWinUi(long winGold)
        {
            // Starts from a clean state. This also hides the win root, which is shown again on the
            // next lines.
            StopAndHideFreeAni();
            m_RootForFreeGameWin.SetActive(true);
            m_RootForFreeGameWinV.SetActive(true);
            m_FreeGameWinText.gameObject.SetActive(false);
            m_FreeGameWinTextV.gameObject.SetActive(false);
            // The panel starts at zero scale and grows to full size in 1 second, before the number
            // appears.
            m_FreeWinScaleRootRt.localScale = Vector3.zero;
            m_FreeWinScaleRootRtV.localScale = Vector3.zero;
            _aniTwLst.Add(m_FreeWinScaleRootRt.DOScale(Vector3.one, 1f));
            _aniTwLst.Add(m_FreeWinScaleRootRtV.DOScale(Vector3.one, 1f));
            yield return new WaitForSeconds(1f);
            // The numbers are shown only after the pop-in, starting at "0" so the count-up begins
            // from zero.
            m_FreeGameWinText.gameObject.SetActive(true);
            m_FreeGameWinTextV.gameObject.SetActive(true);
            m_FreeGameWinText.text = "0";
            m_FreeGameWinTextV.text = "0";

            // Each call returns a tween counting from 0 to winGold over _freeWinTextJumpTime. It
            // is tracked so StopAndHideFreeAni can cut it short.
            _aniTwLst.Add(OriginalExtend.TweenImageNumberText(m_FreeGameWinText, 0, winGold, _freeWinTextJumpTime));
            _aniTwLst.Add(OriginalExtend.TweenImageNumberText(m_FreeGameWinTextV, 0, winGold, _freeWinTextJumpTime));
            yield return new WaitForSeconds(_freeWinTextJumpTime);
            _aniTwLst.Clear();
            // Holds the final amount for 3 seconds before hiding. The whole win screen lasts about
            // 1 + 2 + 3 = 6 seconds.
            yield return new WaitForSeconds(3);
            m_RootForFreeGameWin.SetActive(false);
            m_RootForFreeGameWinV.SetActive(false);
        }
    }
}
