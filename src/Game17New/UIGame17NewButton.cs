/*
 * Wires and updates the Game17New control buttons, keeping two parallel copies of each control,
 * suffixed H and V, in step. MyStart must run first. It collapses the menu, hooks the click
 * handlers, sets the mute and bank icons and builds the auto-count picker. OnDestroy unhooks most
 * of those listeners. Most clicks play a click effect and forward to UIGame17NewRoot.Instance.
 * Callers push state back through ChangeSpinButton, SetBetList and the visibility setters. Menu
 * and spin-icon tweens live in two-slot arrays, slot 0 for H and slot 1 for V, so a new tween can
 * kill the old one first.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Game17New
{
    internal sealed partial class UIGame17NewButton : MonoBehaviour
    {
        #region Panel Setting

        /// <summary>
        /// Optional; MyStart and SetBankButtonVisible check it for null before touching it.
        /// </summary>
        [SerializeField] private Button m_RefreshButton;

        [Header("Menu - H")]
        [SerializeField] private GameObject m_MenuRootGoH;
        /// <summary>
        /// Its active state is the menu's open flag: OnShowMenuButtons and OnClick_Menu read the H
        /// mask, and the V mask is set alongside it.
        /// </summary>
        [SerializeField] private GameObject m_MenuBtnMaskGoH;
        [SerializeField] private Button m_MenuBtnH;
        [SerializeField] private Button m_LeaveButtonH;
        [SerializeField] private Button m_MusicButtonH;
        [SerializeField] private Button m_BankButtonH;
        [SerializeField] private Button m_RuleBtnH;

        [Header("Menu - V")]
        [SerializeField] private GameObject m_MenuRootGoV;
        [SerializeField] private GameObject m_MenuBtnMaskGoV;
        [SerializeField] private Button m_MenuBtnV;
        [SerializeField] private Button m_LeaveButtonV;
        [SerializeField] private Button m_MusicButtonV;
        [SerializeField] private Button m_BankButtonV;
        [SerializeField] private Button m_RuleBtnV;

        [Header("Gamble")]
        [SerializeField] private Button m_GambleButtonH;
        [SerializeField] private Button m_GambleButtonV;

        [Header("Bet - H")]
        [SerializeField] private Button m_BetAddButtonH;
        [SerializeField] private Button m_BetCutButtonH;

        [SerializeField] private Button m_BetMenuButtonH;
        /// <summary>
        /// ToggleBetMenu reads its activeSelf as whether the bet menu is open; the bet menu exists
        /// only in the H layout here.
        /// </summary>
        [SerializeField] private GameObject m_BetMenuRootH;
        /// <summary>
        /// Cloned once per new bet value by SetBetList through CreateBetMenu.
        /// </summary>
        [SerializeField] private GameObject m_BetMenuButtonPrefabH;

        [Header("Bet - V")]
        [SerializeField] private Button m_BetAddButtonV;
        [SerializeField] private Button m_BetCutButtonV;

        /// <summary>
        /// Indexed like the value array given to SetBetList; slots stay null until a button is made
        /// there, and the arrays only grow.
        /// </summary>
        private Button[] _BetMenuButtonsH;
        private Button[] _BetMenuButtonsV;

        [Header("Auto - H")]
        [SerializeField] private Button m_AutoButtonH;
        [SerializeField] private Text m_AutoTimesTxtH;

        /// <summary>
        /// Parent of the auto-count items, shown and hidden as a whole by ToggleAutoSelect; the H
        /// root's state decides toggling for both layouts.
        /// </summary>
        [SerializeField] private GameObject m_AutoSelectRootGoH;

        [SerializeField] private GameObject m_AutoSelectItemPrefabH;

        [Header("Auto - V")]
        [SerializeField] private Button m_AutoButtonV;
        [SerializeField] private Text m_AutoTimesTxtV;

        [SerializeField] private GameObject m_AutoSelectRootGoV;

        [SerializeField] private GameObject m_AutoSelectItemPrefabV;
                

        [Header("Trubo")]
        [SerializeField] private Button m_TurboH;
        [SerializeField] private Button m_TurboV;

        [Header("Spin")]
        [SerializeField] private Button m_SpinButtonH;
        [SerializeField] private Button m_SpinButtonV;

        [Header("Free")]
        [SerializeField] private Button m_FreeGameButtonH;
        [SerializeField] private Button m_FreeGameButtonV;

        [Header("Special")]
        [SerializeField] private Button m_SpecialForSkipAniButtonH;
        [SerializeField] private Button m_SpecialForSkipAniButtonV;

        /// <summary>
        /// Slot 0 holds the H menu scale tween and slot 1 the V one; each completion handler nulls
        /// its slot, so a non-null slot means that tween may still be running.
        /// </summary>
        private Tweener[] _menuTw = new Tweener[2];

        /// <summary>
        /// Scale targets for the menu: y goes from 0 to 1 on open and back on close, folding the
        /// menu vertically while x and z stay at 1.
        /// </summary>
        private Vector3 _menuShow = new Vector3(1, 1, 1);
        private Vector3 _menuHide = new Vector3(1, 0, 1);

        /// <summary>
        /// Auto-spin counts offered by the picker, in display order; CreateAutoSelectItems fills
        /// each picker up to this many items, so changing the array changes the item count.
        /// </summary>
        private int[] _spinCnt = new[] { 999, 500, 200, 100, 50 };
        /// <summary>
        /// Label that CreateAutoSelectItems shows for an entry of -1 in place of a number.
        /// </summary>
        private string _spinInfinity = "∞";

        /// <summary>
        /// Instances made for each layout's picker; kept across calls so CreateAutoSelectItems
        /// clones only what is missing.
        /// </summary>
        private List<GameObject> _autoSelectItemCacheH = new List<GameObject>();
        private List<GameObject> _autoSelectItemCacheV = new List<GameObject>();

        /// <summary>
        /// Spin button faces chosen by position in SetSpinButtonImage: 0 cannot spin, 1 normal, 2
        /// turbo, 3 auto, 4 auto with turbo, so each list needs five entries, each with icon_spin
        /// and icon_stop children.
        /// </summary>
        [SerializeField]
        private List<GameObject> m_SpinImgGoLstH = new List<GameObject>();
        [SerializeField]
        private List<GameObject> m_SpinImgGoLstV = new List<GameObject>();

        /// <summary>
        /// Rotation tweens on the stop icon during auto play, slot 0 for H and 1 for V; completed
        /// and cleared at the start of every SetSpinButtonImage call.
        /// </summary>
        private Tweener[] _spinTurnTW = new Tweener[2];

        #endregion

        #region Callback

        /// <summary>
        /// Queried by OnAutoClick: true makes the click stop auto play, false opens or closes the
        /// count picker; if unset, the click only plays its sound.
        /// </summary>
        internal Func<bool> onAutoClickCheck;
        /// <summary>
        /// Raised by OnTurboClick only after the root allows a turbo change.
        /// </summary>
        internal Action onTurboClick;
        /// <summary>
        /// Receives the chosen spin count itself, for example 500, not the item's position in the
        /// picker.
        /// </summary>
        internal Action<int> onAutoSelectClick;

        #endregion

        #region Game Mehtod

        /// <summary>
        /// Enable bet buttons.
        /// </summary>
        internal void EnableBetButtons()
        {
            BasePanel(true);
        }

        /// <summary>
        /// Set Panel Base.
        /// </summary>
        /// <param name="inter"></param>
        private void BasePanel(bool inter)
        {
            // Only the H layout has a bet menu button, so the V side gets the add and cut buttons
            // alone.
            m_BetMenuButtonH.interactable = inter;
            m_BetCutButtonH.interactable = inter;
            m_BetCutButtonV.interactable = inter;
            m_BetAddButtonH.interactable = inter;
            m_BetAddButtonV.interactable = inter;
        }

        /// <summary>
        /// Disable bet buttons.
        /// </summary>
        internal void DisableBetButtons()
        {
            BasePanel(false);
        }

        internal void CloseBetMenu()
        {
            this.ToggleBetMenu(true);
        }

        private void ToggleBetMenu(bool forceClose = false)
        {
            // Closes on a second click or when forced; CloseBetMenu passes true, so it can never
            // open the menu.
            if (this.m_BetMenuRootH.activeSelf || forceClose)
            {
                this.m_BetMenuRootH.SetActive(false);
                return;
            }

            // The root may veto opening, in which case nothing changes.
            if (!UIGame17NewRoot.Instance.CanOpenBetMenu())
                return;

            this.m_BetMenuRootH.SetActive(true);

            // Highlights the current bet by comparing each button's object name, which
            // CreateBetMenu sets to its label, with the truncated integer text of the current bet.
            string selectTile = GetBetText(UIGame17NewRoot.Instance.CurGameBetCount);
            for (int z = 0; z < this._BetMenuButtonsH.Length; z++)
            {
                this._BetMenuButtonsH[z].transform.Find("img_on")
                    .gameObject.SetActive(this._BetMenuButtonsH[z].gameObject.name == selectTile);
            }

        }

        private void OnSpinClick()
        {
            UIGame17NewRoot.Instance.Spin();
        }

        /// <summary>
        /// Hides both pickers before forwarding, so any choice closes them.
        /// </summary>
        private void OnAutoSelectItemClick(int index)
        {
            MonoSingleton<SoundManager>.GetInstance().PlayEffect(SE.FIVEDRAGON_CLICK);

            m_AutoSelectRootGoH.SetActive(false);
            m_AutoSelectRootGoV.SetActive(false);

            onAutoSelectClick?.Invoke(index);
        }

        private void OnBetMenuButtonClick()
        {
            MonoSingleton<SoundManager>.GetInstance().PlayEffect(SE.FIVEDRAGON_CLICK);

            this.ToggleBetMenu(false);
        }

        /// <summary>
        /// Clearing the slot on completion lets OnShowMenuButtons skip the Kill call next time.
        /// </summary>
        private void OnMenuShowCompleteH()
        {
            _menuTw[0] = null;
        }

        private void OnMenuShowCompleteV()
        {
            _menuTw[1] = null;
        }

        private void OnMenuHideCompleteH()
        {
            _menuTw[0] = null;
        }

        private void OnMenuHideCompleteV()
        {
            _menuTw[1] = null;
        }

        /// <summary>
        /// Opens or closes both menus with a 0.1 second vertical scale tween, killing any tween
        /// still in its slot so a quick second click restarts from the new state instead of two
        /// tweens fighting.
        /// </summary>
        private void OnShowMenuButtons(bool menuShow)
        {
            if (menuShow)
            {
                // Already open, so the call is ignored and the running tween is not restarted.
                if (m_MenuBtnMaskGoH.activeSelf)
                    return;
                m_MenuBtnMaskGoH.SetActive(true);
                m_MenuBtnMaskGoV.SetActive(true);

                // Roots must be active before they scale in; on close they stay active and the
                // collapsed y scale is what hides them.
                m_MenuRootGoH.SetActive(true);
                m_MenuRootGoV.SetActive(true);

                if (_menuTw[0] != null)
                    _menuTw[0].Kill();

                _menuTw[0] = UIHelper.GetScaleTween(m_MenuRootGoH.transform as RectTransform, _menuHide, _menuShow, 0.1f)
                    .OnComplete(OnMenuShowCompleteH);

                if (_menuTw[1] != null)
                    _menuTw[1].Kill();

                _menuTw[1] = UIHelper.GetScaleTween(m_MenuRootGoV.transform as RectTransform, _menuHide, _menuShow, 0.1f)
                    .OnComplete(OnMenuShowCompleteV);
            }
            else
            {
                if (!m_MenuBtnMaskGoH.activeSelf)
                    return;
                m_MenuBtnMaskGoH.SetActive(false);
                m_MenuBtnMaskGoV.SetActive(false);

                if (_menuTw[0] != null)
                    _menuTw[0].Kill();

                _menuTw[0] = UIHelper.GetScaleTween(m_MenuRootGoH.transform as RectTransform, _menuShow, _menuHide, 0.1f)
                    .OnComplete(OnMenuHideCompleteH);


                if (_menuTw[1] != null)
                    _menuTw[1].Kill();
                _menuTw[1] = UIHelper.GetScaleTween(m_MenuRootGoV.transform as RectTransform, _menuShow, _menuHide, 0.1f)
                    .OnComplete(OnMenuHideCompleteV);


            }

        }

        /// <summary>
        /// Fills root o2 with clones of prefab o1, recorded in list, until there is one item per
        /// _spinCnt entry, then labels each item and hooks its click. Example: an empty list gets
        /// five clones labeled 999, 500, 200, 100 and 50.
        /// </summary>
        private void CreateAutoSelectItems(GameObject o1,
            GameObject o2,
            List<GameObject> list)
        {

            // find object.
            if (o2 == null) return;

            // disable item to cache.
            o2.SetActive(false);

            // A list already at full size returns here, with no relabeling or new listeners.
            if (this._spinCnt.Length == list.Count)
                return;

            // A list longer than _spinCnt skips growth, and only its first _spinCnt items are
            // relabeled.
            if (this._spinCnt.Length > list.Count)
            {

                // A missing prefab stops here, before any labeling.
                if (o1 == null) return;

                int _needAddCnt = this._spinCnt.Length - list.Count;
                GameObject _addGo = null;

                for (int z = 0; z < _needAddCnt; z++)
                {
                    // Scale is reset to one and each clone moved to the end, so new items follow
                    // those already under the root.
                    _addGo = Instantiate(o1, o2.transform);
                    // parent node.
                    _addGo.transform.localScale = Vector3.one;
                    _addGo.transform.SetAsLastSibling();

                    list.Add(_addGo);
                }

            }

            // set list value.
            for (int z = 0; z < this._spinCnt.Length; z++)
            {
                // Copied into a loop-local so each delegate captures its own count rather than the
                // shared loop variable.
                int _cnt = this._spinCnt[z];

                list[z].transform.GetComponentInChildren<Text>().text =
                        _cnt == -1 ? this._spinInfinity : _cnt.ToString();

                list[z].transform.GetComponent<Button>().onClick.AddListener(
                                                                             delegate ()
                                                                             {
                                                                                 this.OnAutoSelectItemClick(_cnt);
                                                                             });
                list[z].SetActive(true);
            }


        }

        /// <summary>
        /// Builds or relabels the H bet list from value, walking from the last entry to the first.
        /// Null or empty input, or a missing prefab or root, leaves the list untouched. The arrays
        /// grow when a later call brings more values, and keep the buttons already made.
        /// </summary>
        internal void SetBetList(int[] value)
        {
            if (value == null || value.Length == 0)
                return;

            if (m_BetMenuButtonPrefabH == null || m_BetMenuRootH == null)
                return;

            // Array.Resize on a null array creates one; growth keeps existing buttons and leaves
            // the new slots null, so the loop below creates them.
            if (this._BetMenuButtonsH == null || this._BetMenuButtonsH.Length < value.Length) Array.Resize(ref this._BetMenuButtonsH, value.Length);
            if (this._BetMenuButtonsV == null || this._BetMenuButtonsV.Length < value.Length) Array.Resize(ref this._BetMenuButtonsV, value.Length);
            for (int z = value.Length - 1; z >= 0; z--)
            {
                // Stored values are divided by 10 and truncated: 25 becomes 2.5 and shows "2", 100
                // shows "10".
                string _text = this.GetBetText(value[z] / 10f);

                if (this._BetMenuButtonsH[z] != null)
                {
                    this._BetMenuButtonsH[z].GetComponentInChildren<Text>(true).text = _text;
                    this._BetMenuButtonsH[z].gameObject.SetActive(true);
                }
                else
                {
                    // Order value.Length - z moves later values toward the front: with five
                    // values, value[4] requests sibling index 1 and value[0] index 5, so the list
                    // reads in reverse of the array. A null result leaves the slot empty, and the
                    // next call tries again.
                    this._BetMenuButtonsH[z] = CreateBetMenu(m_BetMenuButtonPrefabH, m_BetMenuRootH,
                                                             value.Length - z, z, _text);
                }
            }

            // disable other menu item
            for (int z = value.Length; z < this._BetMenuButtonsH.Length; z++)
            {
                this._BetMenuButtonsH[z].gameObject.SetActive(false);
                if (this._BetMenuButtonsV[z] != null)
                    this._BetMenuButtonsV[z].gameObject.SetActive(false);
            }

        }

        /// <summary>
        /// Get Text By Float
        /// </summary>
        /// <param name="toStr"></param>
        private string GetBetText(float toStr)
        {
            // The cast truncates toward zero: 2.9 gives "2" and -2.9 gives "-2".
            return ((int)toStr).ToString();
        }

        private void OnSpecialForSkipAniClick()
        {
            // The sound plays only when the root lets the game scroll; otherwise the click does
            // nothing.
            if (UIGame17NewRoot.Instance.CanScrollGame())
            {
                MonoSingleton<SoundManager>.GetInstance().PlayEffect(SE.FIVEDRAGON_CLICK);

                UIGame17NewRoot.Instance.Spin();
            }
        }

        private void InitBankButton()
        {
            // The bank button ends up visible only when the cashier is open and the account is not
            // a guest; the second call ANDs the first result through activeSelf.
            m_BankButtonH.gameObject.SetActive(MonoSingleton<LoginManager>.GetInstance().IsCashierButtonOpen());
            m_BankButtonH.gameObject.SetActive(m_BankButtonH.gameObject.activeSelf && !MonoSingleton<LoginManager>.GetInstance().IfGuestAccount());
            m_BankButtonV.gameObject.SetActive(MonoSingleton<LoginManager>.GetInstance().IsCashierButtonOpen());
            m_BankButtonV.gameObject.SetActive(m_BankButtonV.gameObject.activeSelf && !MonoSingleton<LoginManager>.GetInstance().IfGuestAccount());
        }

        private void OnClick_Bank()
        {
            MonoSingleton<SoundManager>.GetInstance().PlayEffect(SE.FIVEDRAGON_CLICK);

            //open bank.
            { 
                 // Closes the menu before the bank page opens.
                 OnShowMenuButtons(false); 
                 OriginalExtend.OpenBankPage(true); 
            }
        }

        /// <summary>
        /// Change spin button.
        /// </summary>
        /// <param name="canSpin"></param>
        /// <param name="isSpin"></param>
        /// <param name="isTurbo"></param>
        /// <param name="isAuto"></param>
        /// <param name="autoCnt"></param>
        /// <param name="needTurn"></param>
        private void SetSpinButtonImage(bool canSpin, bool isSpin, bool isTurbo, bool isAuto,
            int autoCnt, bool needTurn)
        {
            // Any failure, such as a face list shorter than five or a face missing an icon child,
            // is logged and stops the rest of the update.
            try
            {

                // Kill(true) jumps each rotation to its end before dropping it, so no stale tween
                // keeps driving an icon.
                for (int z = 0; z < this._spinTurnTW.Length; z++)
                {
                    if (this._spinTurnTW[z] != null)
                    {
                        this._spinTurnTW[z].Kill(true);
                        this._spinTurnTW[z] = null;
                    }
                }

                // clear all active item first.
                this.m_SpinImgGoLstH.ForEach(_ => _.SetActive(false));
                this.m_SpinImgGoLstV.ForEach(_ => _.SetActive(false));

                // Auto with turbo wins, then turbo, then auto, and all of them beat the canSpin
                // check: isAuto and isTurbo with canSpin false still pick face 4.
                int _activeObjIndex = 0;
                // control spin button UI.
                if (isAuto && isTurbo) // auto + turbo
                {
                    _activeObjIndex = 4;
                }
                else if (isTurbo) // turbo
                {
                    _activeObjIndex = 2;
                }
                else if (isAuto)  // auto
                {
                    _activeObjIndex = 3;
                }
                else if (!canSpin)
                {
                    _activeObjIndex = 0;
                }
                else
                {
                    _activeObjIndex = 1;
                }

                this.m_SpinImgGoLstH[_activeObjIndex].SetActive(true);
                // While a spin runs, the stop icon replaces the spin icon on the chosen face.
                this.m_SpinImgGoLstH[_activeObjIndex].transform.Find("icon_spin").gameObject.SetActive(!isSpin);
                this.m_SpinImgGoLstH[_activeObjIndex].transform.Find("icon_stop").gameObject.SetActive(isSpin);

                this.m_SpinImgGoLstV[_activeObjIndex].SetActive(true);
                this.m_SpinImgGoLstV[_activeObjIndex].transform.Find("icon_spin").gameObject.SetActive(!isSpin);
                this.m_SpinImgGoLstV[_activeObjIndex].transform.Find("icon_stop").gameObject.SetActive(isSpin);

                // setting raycast switch.
                this.m_SpinButtonH.enabled = canSpin;
                this.m_SpinButtonV.enabled = canSpin;

                this.m_SpecialForSkipAniButtonH.enabled = canSpin;
                this.m_SpecialForSkipAniButtonV.enabled = canSpin;

                // change and turn
                if (needTurn && isAuto)
                {
                    this._spinTurnTW[0] = UIHelper.GetRotateTween(
                                                           this.m_SpinImgGoLstH[_activeObjIndex].transform.Find(
                                                                                                                "icon_stop") as
                                                               RectTransform, null);
                                                                                                                
                    this._spinTurnTW[1] = UIHelper.GetRotateTween(
                                                           this.m_SpinImgGoLstV[_activeObjIndex].transform.Find(
                                                                                                                "icon_stop") as
                                                               RectTransform, null);
                }
            }
            catch (Exception e)
            {
                Debug.LogError("set spain button error! " + e.Message);
            }
        }

        /// <summary>
        /// Index is the position in SetBetList's value array, captured when the button was created.
        /// </summary>
        private void OnBetMenuItemClick(int index)
        {
            UIGame17NewRoot.Instance.ChangeCol(index);
        }

        /// <summary>
        /// Refresh item and create if need. 
        /// </summary>
        private void InitAutoSelectItems()
        {
            // Both layouts share the same counts, but each keeps its own cache of items.
            this.CreateAutoSelectItems(this.m_AutoSelectItemPrefabH, this.m_AutoSelectRootGoH, this._autoSelectItemCacheH);
            this.CreateAutoSelectItems(this.m_AutoSelectItemPrefabV, this.m_AutoSelectRootGoV, this._autoSelectItemCacheV);
        }

        private void OnRulerClick()
        {
            MonoSingleton<SoundManager>.GetInstance().PlayEffect(SE.FIVEDRAGON_CLICK);

            // Closes the menu before the rules page opens.
            this.OnShowMenuButtons(false);

            // open the ruler page.
            UIGame17NewRoot.Instance.OnClickeRuleBtn();

        }

        /// <summary>
        /// Opens both pickers when the H picker is closed; isSelf true closes both regardless.
        /// </summary>
        internal void ToggleAutoSelect(bool isSelf = false)
        {
            if (this.m_AutoSelectRootGoH.activeSelf || isSelf)
            {
                this.m_AutoSelectRootGoH.SetActive(false);
                this.m_AutoSelectRootGoV.SetActive(false);
                return;
            }
            else
            {
                this.m_AutoSelectRootGoH.SetActive(true);
                this.m_AutoSelectRootGoV.SetActive(true);
            }
        }

        private void OnTurboClick()
        {
            // Sound and callback happen only when the root allows a turbo change; otherwise the
            // click is silent.
            if (!UIGame17NewRoot.Instance.GetCanChangeTurbo())
            {
                return;
            }

            MonoSingleton<SoundManager>.GetInstance().PlayEffect(SE.FIVEDRAGON_CLICK);

            // update data!
            this.onTurboClick?.Invoke();
        }

        /// <summary>
        /// Each call adds every listener again, so it is meant to run once before the panel is
        /// used; the menu starts collapsed with its masks off.
        /// </summary>
        internal void MyStart()
        {
            this.m_MenuRootGoH.SetActive(false);
            this.m_MenuRootGoV.SetActive(false);
            m_MenuBtnMaskGoH.SetActive(false);
            m_MenuBtnMaskGoV.SetActive(false);

            this.m_MenuBtnH.onClick.AddListener(OnClick_Menu);
            this.m_MenuBtnV.onClick.AddListener(OnClick_Menu);

            this.m_LeaveButtonH.onClick.AddListener(OnLeaveClick);
            this.m_LeaveButtonV.onClick.AddListener(OnLeaveClick);

            //get mute status
            this.ChangeMuteIcon(!MonoSingleton<SoundManager>.GetInstance().IsMusicOn());

            this.m_MusicButtonH.onClick.AddListener(OnMusicClick);
            this.m_MusicButtonV.onClick.AddListener(OnMusicClick);

            // Bank visibility is set from login state here; SetBankButtonVisible can override it
            // later.
            this.InitBankButton();

            this.m_BankButtonH.onClick.AddListener(OnClick_Bank);
            this.m_BankButtonV.onClick.AddListener(OnClick_Bank);

            this.m_RuleBtnH.onClick.AddListener(OnRulerClick);
            this.m_RuleBtnV.onClick.AddListener(OnRulerClick);

            this.m_GambleButtonH.onClick.AddListener(OnGambleClick);
            this.m_GambleButtonV.onClick.AddListener(OnGambleClick);
            //Gamble End

            this.m_BetAddButtonH.onClick.AddListener(this.OnClick_BetAddButtonH);
            this.m_BetAddButtonV.onClick.AddListener(this.OnClick_BetAddButtonV);

            this.m_BetCutButtonH.onClick.AddListener(this.OnClick_BetCutButtonH);
            this.m_BetCutButtonV.onClick.AddListener(this.OnClick_BetCutButtonV);

            this.m_BetMenuButtonH.onClick.AddListener(this.OnBetMenuButtonClick);

            // Pickers are built here and start hidden.
            this.InitAutoSelectItems();

            this.m_AutoButtonH.onClick.AddListener(this.OnAutoClick);
            this.m_AutoButtonV.onClick.AddListener(this.OnAutoClick);

            this.m_TurboH.onClick.AddListener(this.OnTurboClick);
            this.m_TurboV.onClick.AddListener(this.OnTurboClick);

            this.m_SpinButtonH.onClick.AddListener(this.OnSpinClick);
            this.m_SpinButtonV.onClick.AddListener(this.OnSpinClick);

            this.m_FreeGameButtonH.onClick.AddListener(this.OnFreeGameClick);
            this.m_FreeGameButtonV.onClick.AddListener(this.OnFreeGameClick);

            this.m_SpecialForSkipAniButtonH.onClick.AddListener(this.OnSpecialForSkipAniClick);
            this.m_SpecialForSkipAniButtonV.onClick.AddListener(this.OnSpecialForSkipAniClick);

            // The refresh button is optional in the scene.
            if (this.m_RefreshButton != null)
            {
                this.m_RefreshButton.onClick.AddListener(this.OnClick_Refresh);
            }
        }

        private void OnAutoClick()
        {
            // Blocked changes are ignored entirely, without sound.
            if (!UIGame17NewRoot.Instance.GetCanChangeAuto())
            {
                return;
            }

            MonoSingleton<SoundManager>.GetInstance().PlayEffect(SE.FIVEDRAGON_CLICK);

            if (this.onAutoClickCheck != null)
            {
                if (!this.onAutoClickCheck())
                {
                    this.ToggleAutoSelect(false);
                }
                else
                {
                    UIGame17NewRoot.Instance.onAutoStop();
                    // -1 is written to the counter text, which is hidden at the same time.
                    this.SetAutoButton(false, -1);
                }
            }
        }

        /// <summary>
        /// Add and cut buttons in both layouts map to the same +1 and -1 steps through ModifyBet.
        /// </summary>
        private void OnClick_BetAddButtonH()
        {
            ModifyBet(1);
        }

        private void OnClick_BetAddButtonV()
        {
            ModifyBet(1);
        }

        private void OnClick_BetCutButtonH()
        {
            ModifyBet(-1);
        }

        private void OnClick_BetCutButtonV()
        {
            ModifyBet(-1);
        }

        /// <summary>
        /// True means muted: shows ic_off and hides ic_on on both music buttons; a missing child is
        /// logged rather than thrown.
        /// </summary>
        internal void ChangeMuteIcon(bool value)
        {
            try
            {
                m_MusicButtonH.transform.Find("ic_on").gameObject.SetActive(!value);
                m_MusicButtonH.transform.Find("ic_off").gameObject.SetActive(value);

                m_MusicButtonV.transform.Find("ic_on").gameObject.SetActive(!value);
                m_MusicButtonV.transform.Find("ic_off").gameObject.SetActive(value);
            }
            catch (Exception e)
            {
                Debug.LogError("change mute button image error ." + e.Message);
            }
        }

        /// <summary>
        /// Returns the new button, or null after logging and destroying a half-built clone if any
        /// step throws; the object name set to showText is what ToggleBetMenu matches against.
        /// </summary>
        private Button CreateBetMenu(GameObject prefab,
            GameObject parent,
            int order,
            int index,
            string showText)
        {
            GameObject _instance = null;
            try
            {
                _instance = Instantiate(prefab, parent.transform);
                _instance.name = showText;
                _instance.SetActive(true);
                _instance.transform.localScale = Vector3.one;
                _instance.transform.SetSiblingIndex(order);

                var _btn = _instance.GetComponent<Button>();
                // Index is captured as a parameter, so each button reports its own position.
                _btn.onClick.AddListener(delegate () { OnBetMenuItemClick(index); });
                _btn.GetComponentInChildren<Text>(true).text = showText;

                return _btn;
            }
            catch (Exception e)
            {
                Debug.LogError("error : " + e.Message);

                if (_instance != null)
                    Destroy(_instance);
            }

            return null;
        }

        /// <summary>
        /// Change turbo button color.
        /// </summary>
        /// <param name="canUse"></param>
        private void BaseTurboButton(bool canUse)
        {
            // Turbo on shows plain white; off tints each channel to 200/255 at half alpha.
            Color _imgColor = canUse ? Color.white : new Color(200f / 255, 200f / 255, 200f / 255, 0.5f);

            m_TurboH.GetComponent<Image>().color = _imgColor;
            m_TurboV.GetComponent<Image>().color = _imgColor;
        }

        /// <summary>
        /// Applies one spin state to all related controls. Auto stays clickable during a spin only
        /// when auto is on, so a running auto can be stopped. Turbo can change only between spins,
        /// and its tint shows whether turbo is on.
        /// </summary>
        internal void ChangeSpinButton(bool canSpin, bool isSpin, bool isTurbo, bool isAuto,
            int autoCnt, bool needTurn)
        {
            this.SetSpinButtonImage(canSpin, isSpin, isTurbo, isAuto, autoCnt, needTurn);
            this.SetAutoButton(isAuto, autoCnt);
            this.SetAutoButtonInteractable(isAuto | !isSpin);
            this.BaseTurboButton(isTurbo);
            this.SetTurboInteractable(!isSpin);
        }

        /// <summary>
        /// Switch gamble button visible.
        /// </summary>
        /// <param name="show"></param>
        internal void SetGambleButtonVisible(bool show)
        {
            // A root with gamble closed forces the buttons hidden; with no root the request is
            // applied as given.
            if (UIGame17NewRoot.Instance != null)
            {
                if (!UIGame17NewRoot.Instance.IsOpenGamble)
                    show = false;
            }
            m_GambleButtonH.gameObject.SetActive(show);
            m_GambleButtonV.gameObject.SetActive(show);
        }

        /// <summary>
        /// Switch bet menu button visible.
        /// </summary>
        /// <param name="active"></param>
        internal void SetBetMenuButtonVisible(bool active)
        {
            m_BetMenuButtonH.gameObject.SetActive(active);
        }

        private void SetAutoButtonInteractable(bool inter)
        {
            m_AutoButtonH.interactable = inter;
            m_AutoButtonV.interactable = inter;
        }

        private void ModifyBet(int opcode)
        {
            MonoSingleton<SoundManager>.GetInstance().PlayEffect(SE.FIVEDRAGON_CLICK);
            // Opcode is passed straight to the root: +1 from the add buttons, -1 from the cut
            // buttons.
            UIGame17NewRoot.Instance.SetBet(opcode);
        }

        private void SetTurboInteractable(bool inter)
        {
            m_TurboH.interactable = inter;
            m_TurboV.interactable = inter;
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="isAutoTimes"></param>
        /// <param name="num"></param>
        private void SetAutoButton(bool isAutoTimes, int num = -1)
        {
            // isAutoTimes shows the on overlay and counter in both layouts; num is written as
            // text, -1 when called without a count.
            try
            {
                m_AutoButtonH.transform.Find("img_auto_on").gameObject.SetActive(isAutoTimes);
                m_AutoButtonV.transform.Find("img_auto_on").gameObject.SetActive(isAutoTimes);

                m_AutoTimesTxtH.gameObject.SetActive(isAutoTimes);
                m_AutoTimesTxtH.text = num.ToString();
                m_AutoTimesTxtV.gameObject.SetActive(isAutoTimes);
                m_AutoTimesTxtV.text = num.ToString();
            }
            catch (Exception e)
            {
                Debug.LogError("set auto button error! " + e.Message);
            }


        }

        private void OnFreeGameClick()
        {
            // Forwards the click only when the root lets the game scroll; otherwise it plays no
            // sound either.
            if (UIGame17NewRoot.Instance.CanScrollGame())
            {
                MonoSingleton<SoundManager>.GetInstance().PlayEffect(SE.FIVEDRAGON_CLICK);

                UIGame17NewRoot.Instance.OnClickeMoneyIcon();
            }
        }

        private void OnMusicClick()
        {
            // Toggles from the sound manager's current state rather than a local flag, then syncs
            // both icons.
            if (MonoSingleton<SoundManager>.GetInstance().IsMusicOn())
            {
                MonoSingleton<SoundManager>.GetInstance().MuteMusic();
                this.ChangeMuteIcon(true);
            }
            else
            {
                MonoSingleton<SoundManager>.GetInstance().UnMuteMusic();
                this.ChangeMuteIcon(false);
            }
        }

        private void OnLeaveClick()
        {
            MonoSingleton<SoundManager>.GetInstance().PlayEffect(SE.FIVEDRAGON_CLICK);

            // Closes the menu before handing the leave request to the root.
            this.OnShowMenuButtons(false);

            UIGame17NewRoot.Instance.OnClickeBackBtn();
        }

        /// <summary>
        /// Overrides the cashier and guest check made by InitBankButton, and drives the optional
        /// refresh button the same way.
        /// </summary>
        internal void SetBankButtonVisible(bool needShow)
        {
            m_BankButtonH.gameObject.SetActive(needShow);
            m_BankButtonV.gameObject.SetActive(needShow);

            if (this.m_RefreshButton != null)
            {
                this.m_RefreshButton.gameObject.SetActive(needShow);
            }

        }

        private void OnClick_Menu()
        {
            MonoSingleton<SoundManager>.GetInstance().PlayEffect(SE.FIVEDRAGON_CLICK);
            // The H mask's state is the open flag, so this flips the menu.
            OnShowMenuButtons(!m_MenuBtnMaskGoH.activeSelf);
        }

        private void OnClick_Refresh()
        {
            MonoSingleton<SoundManager>.GetInstance().PlayEffect(SE.FIVEDRAGON_CLICK);

            UIGame17NewRoot.Instance.RefreshPage();
        }

        private void OnGambleClick()
        {
            // Gamble starts only when the root lets the game scroll.
            if (UIGame17NewRoot.Instance.CanScrollGame())
            {
                MonoSingleton<SoundManager>.GetInstance().PlayEffect(SE.FIVEDRAGON_CLICK);

                UIGame17NewRoot.Instance.OnClickGambleStartBtn();
            }


        }

        /// <summary>
        /// Removes listeners added in MyStart: some one by one by delegate, others by clearing the
        /// button's whole listener list.
        /// </summary>
        void OnDestroy()
        {
            this.m_MenuBtnH.onClick.RemoveListener(this.OnClick_Menu);
            this.m_MenuBtnV.onClick.RemoveListener(this.OnClick_Menu);

            this.m_LeaveButtonH.onClick.RemoveListener(this.OnLeaveClick);
            this.m_LeaveButtonV.onClick.RemoveListener(this.OnLeaveClick);

            this.m_MusicButtonH.onClick.RemoveListener(this.OnMusicClick);
            this.m_MusicButtonV.onClick.RemoveListener(this.OnMusicClick);

            this.m_BankButtonH.onClick.RemoveListener(this.OnClick_Bank);
            this.m_BankButtonV.onClick.RemoveListener(this.OnClick_Bank);

            this.m_RuleBtnH.onClick.RemoveListener(this.OnRulerClick);
            this.m_RuleBtnV.onClick.RemoveListener(this.OnRulerClick);

            this.m_GambleButtonH.onClick.RemoveListener(this.OnGambleClick);
            this.m_GambleButtonV.onClick.RemoveListener(this.OnGambleClick);

            this.m_BetAddButtonH.onClick.RemoveAllListeners();
            this.m_BetAddButtonV.onClick.RemoveAllListeners();
            this.m_BetCutButtonH.onClick.RemoveAllListeners();
            this.m_BetCutButtonV.onClick.RemoveAllListeners();
            this.m_BetMenuButtonH.onClick.RemoveAllListeners();

            this.m_TurboH.onClick.RemoveAllListeners();
            this.m_TurboV.onClick.RemoveAllListeners();

            this.m_SpinButtonH.onClick.RemoveAllListeners();
            this.m_SpinButtonV.onClick.RemoveAllListeners();

            this.m_SpecialForSkipAniButtonH.onClick.RemoveAllListeners();
            this.m_SpecialForSkipAniButtonV.onClick.RemoveAllListeners();

            this.m_FreeGameButtonH.onClick.RemoveAllListeners();
            this.m_FreeGameButtonV.onClick.RemoveAllListeners();
        }

        #endregion
    }
}
