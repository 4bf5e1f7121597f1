/*
 * Runs a card-flip bonus board drawn in two parallel layouts, H and V, mirrored by index. MyStart
 * must run first: it sizes every per-item array from m_ItemRootH, finds each item's named children
 * and hooks its button. A click sends a turn request through UIGame17NewRoot and locks input until
 * SetOpendCard (animated) or ShowZhuan (immediate) records the card's jackpot in _positionWithOpen
 * and reveals it. ShowWillWinEffect then lights particles on matching positions. SetJackpotWillWin
 * prepares the win banner and blocks clicks, and ResetUI and ResetGame clear the round.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;
using UnityEngine.UI;
using ixrinia.Seattle.common;
using System.Collections.Generic;
namespace Game17New
{
    internal sealed partial class UIGame17NewJackpot : MonoBehaviour
    {
        #region Res
        [Header("Res")]
        [SerializeField]
        private Sprite[] m_JackpotSpts;
        [SerializeField]
        private Sprite[] m_WinTitleTextSpt;
        /// <summary>
        /// -1 means no winning jackpot is set; SetJackpotWillWin assigns it and
        /// ShowWillWinDragonEffect reads it.
        /// </summary>
        private int _iWillWinDragon = -1;
        #endregion
        #region Item
        [Header("Item")]
        [SerializeField]
        private GameObject[] m_ItemRootH;
        /// <summary>
        /// Needs at least as many items as m_ItemRootH, because the V loop in MyStart uses that
        /// length.
        /// </summary>
        [SerializeField]
        private GameObject[] m_ItemRootV;

        private int _totalChoice;
        private Image[] m_JackpotImgsH;
        private Button[] m_JackpotBtnH;
        private ParticleSystem[] m_SelectPSH;
        private UISpriteAnimation[] m_TurnAniH;

        private Image[] m_JackpotImgsV;
        private Button[] m_JackpotBtnV;
        private ParticleSystem[] m_SelectPSV;

        private UISpriteAnimation[] m_TurnAniV;

        private int[] _curJackpotValue;

        /// <summary>
        /// Cards revealed this round, capped at 12; each turn request sends this value plus one.
        /// </summary>
        private int _iCurHaveBeenTurnedCard;

        private float _WAITE_CARD_TURN_TIME_ = 1.0f;
        private string _TURN_ANIMATION_NAME_ = "DragonsTurnCard";
        #endregion
        #region win
        [Header("win")]
        [SerializeField]
        private GameObject m_WinRootH;
        [SerializeField]
        private Image m_WinTitleTextImgH;
        [SerializeField]
        private Image m_WinLeftIconImgH;

        [SerializeField]
        private GameObject m_WinRootV;
        [SerializeField]
        private Image m_WinTitleTextImgV;
        [SerializeField]
        private Image m_WinLeftIconImgV;
        #endregion
        internal void MyStart()
        {
            _totalChoice = m_ItemRootH.Length;
            m_JackpotBtnH = new Button[_totalChoice];
            m_TurnAniH = new UISpriteAnimation[_totalChoice];
            m_JackpotImgsH = new Image[_totalChoice];
            m_SelectPSH = new ParticleSystem[_totalChoice];

            for (int i = 0; i < _totalChoice; ++i)
            {
                // Copies the loop variable so each listener keeps its own index; a for loop shares
                // one i, so capturing it directly would give every button the final value.
                var index = i;
                m_JackpotBtnH[i] = m_ItemRootH[i].GetComponent<Button>();
                m_JackpotBtnH[i].onClick.AddListener(() => { WhileClickedItem(index); });
                m_TurnAniH[i] = m_ItemRootH[i].transform.Find("image_mask").GetComponent<UISpriteAnimation>();
                m_JackpotImgsH[i] = m_ItemRootH[i].transform.Find("image_show").GetComponent<Image>();
                m_SelectPSH[i] = m_ItemRootH[i].transform.Find("select_particle").GetComponent<ParticleSystem>();
            }

            m_JackpotBtnV = new Button[_totalChoice];
            m_TurnAniV = new UISpriteAnimation[_totalChoice];
            m_JackpotImgsV = new Image[_totalChoice];
            m_SelectPSV = new ParticleSystem[_totalChoice];

            for (int j = 0; j < _totalChoice; ++j)
            {
                var index = j;
                m_JackpotBtnV[j] = m_ItemRootV[j].GetComponent<Button>();
                m_JackpotBtnV[j].onClick.AddListener(() => { WhileClickedItem(index); });
                m_TurnAniV[j] = m_ItemRootV[j].transform.Find("image_mask").GetComponent<UISpriteAnimation>();
                m_JackpotImgsV[j] = m_ItemRootV[j].transform.Find("image_show").GetComponent<Image>();
                m_SelectPSV[j] = m_ItemRootV[j].transform.Find("select_particle").GetComponent<ParticleSystem>();
            }

            // Win banners stay hidden until ShowWinRoot.
            m_WinRootH.SetActive(false);
            m_WinRootV.SetActive(false);
            _iCurHaveBeenTurnedCard = 0;
        }

        private void OnEnable()
        {
        }

        private void Update()
        {
        }

        /// <summary>
        /// 已经翻开的牌,id=position
        /// </summary>
        internal void SetOpendCard(int id, int position, int jackpot)
        {
            // Ignores ids outside the board. If the stored value already equals jackpot, the card
            // is only made visible again, so a repeated report neither replays the sound nor
            // counts twice.
            if (id < 0 || id >= _totalChoice) return;
            if (_positionWithOpen[id] == jackpot)
            {
                m_JackpotImgsH[id].gameObject.SetActive(true);
                m_JackpotImgsV[id].gameObject.SetActive(true);
                return;
            }
            _positionWithOpen[id] = jackpot;
            _bCurIsWinAndCanNotClick = false;
            MonoSingleton<SoundManager>.GetInstance().StopSound(EGame17_0_New_Sounds.FIVEDRAGON_GAMBLE_TURN);
            // Stopping before playing restarts the turn sound even while an earlier flip is still
            // sounding.
            MonoSingleton<SoundManager>.GetInstance().PlayEffect(EGame17_0_New_Sounds.FIVEDRAGON_GAMBLE_TURN);
            // Re-enables the clicks that WhileClickedItem locked when it sent the request.
            _bIsClickAndWait = false;

            _iCurHaveBeenTurnedCard = Mathf.Clamp(_iCurHaveBeenTurnedCard + 1, 0, 12);
            // Only the latest flip coroutine is kept here for StopWatingSelect to cancel.
            _curShowSelectCor = StartCoroutine(ShowJackpotCoroutine(id, jackpot));
        }
        /// <summary>
        /// 正在等卡片数据
        /// </summary>
        /// <param name="id"></param>
        private void WhileClickedItem(int id)
        {
            if (_bIsClickAndWait) return;
            // Drops the click while a reply is pending, after a win is set, or on a position with
            // a nonzero stored jackpot, since zero marks a position as unopened.
            if (_bCurIsWinAndCanNotClick || _positionWithOpen[id] != 0)
            {
                return;
            }
            // Sends the number of the card being requested, e.g. 3 after two reveals. The lock is
            // set only when the send succeeds, so a failed send leaves the board clickable.
            if (UIGame17NewRoot.Instance.SendTurnOverDragon(_iCurHaveBeenTurnedCard + 1, id))
            {
                _bIsClickAndWait = true;
            }
        }

        internal void ShowWinRoot()
        {
            m_WinRootH.SetActive(true);
            m_WinRootV.SetActive(true);
        }

        internal void ShowZhuan(int id, int position, int jackpot)
        {
            if (id < 0 || id >= _totalChoice) return;
            // Reveals with no flip animation or sound; jackpot isn't range-checked, so it must be
            // a valid index into m_JackpotSpts.
            m_JackpotImgsH[id].gameObject.SetActive(true);
            m_JackpotImgsH[id].sprite = m_JackpotSpts[jackpot];
            m_JackpotImgsV[id].gameObject.SetActive(true);
            m_JackpotImgsV[id].sprite = m_JackpotSpts[jackpot];

            _positionWithOpen[id] = jackpot;
            _iCurHaveBeenTurnedCard = Mathf.Clamp(_iCurHaveBeenTurnedCard + 1, 0, 12);
            ShowWillWinEffect(jackpot);
        }

        internal void ShowWillWinSelect()
        {
            // Hides every selection particle in both layouts; StopWatingSelect calls this to clear
            // highlights.
            foreach (ParticleSystem itemp in m_SelectPSH)
            {
                itemp.gameObject.SetActive(false);
            }
            foreach (ParticleSystem itemp in m_SelectPSV)
            {
                itemp.gameObject.SetActive(false);
            }
        }

        private void WhileWhiteClickedItem(int id)
        {
            // Same guard and request as WhileClickedItem.
            if (_bIsClickAndWait) return;

            if (_bCurIsWinAndCanNotClick || _positionWithOpen[id] != 0)
            {
                return;
            }
            if (UIGame17NewRoot.Instance.SendTurnOverDragon(_iCurHaveBeenTurnedCard + 1, id))
            {
                _bIsClickAndWait = true;
            }

        }

        /// <summary>
        /// 回合结束，回到空白状态
        /// </summary>
        internal void ResetUI()
        {
            // Reactivates and stops the masks so every card shows its back. _positionWithOpen is
            // reallocated at board size, which zeroes every position.
            StopWatingSelect();
            m_WinRootH.SetActive(false);
            m_WinRootV.SetActive(false);

            for (int i = 0; i < _totalChoice; i++)
            {
                m_TurnAniH[i].gameObject.SetActive(true);
                m_TurnAniH[i].Stop();
                m_SelectPSH[i].gameObject.SetActive(false);
                m_JackpotImgsH[i].gameObject.SetActive(false);

                m_TurnAniV[i].gameObject.SetActive(true);
                m_TurnAniV[i].Stop();
                m_SelectPSV[i].gameObject.SetActive(false);
                m_JackpotImgsV[i].gameObject.SetActive(false);
            }
            _iWillWinDragon = -1;
            _iCurHaveBeenTurnedCard = 0;
            _bIsClickAndWait = false;
            _bCurIsWinAndCanNotClick = false;
            _positionWithOpen = new int[_totalChoice];
        }

        internal void SetJackpotWillWin(int jackpot)
        {
            // Only the title array bounds the index, so m_JackpotSpts needs at least as many
            // entries for the icon lookup.
            if (jackpot < 0 || jackpot >= m_WinTitleTextSpt.Length) return;
            // Blocks clicks until ResetUI, ResetGame or the next SetOpendCard clears the flag.
            _bCurIsWinAndCanNotClick = true;
            m_WinTitleTextImgH.sprite = m_WinTitleTextSpt[jackpot];
            m_WinTitleTextImgV.sprite = m_WinTitleTextSpt[jackpot];
            m_WinLeftIconImgH.sprite = m_JackpotSpts[jackpot];
            m_WinLeftIconImgV.sprite = m_JackpotSpts[jackpot];
            _iWillWinDragon = jackpot;
        }
        #region 动画表演
        private Coroutine _curShowWinCor;
        private Coroutine _curShowSelectCor;
        private bool _bCurIsWinAndCanNotClick;
        #endregion

        private bool _bIsClickAndWait;
        private IEnumerator ShowJackpotCoroutine(int id, int jackpot)
        {
            // Hides the revealed image while the mask plays its turn animation. After 0.8 seconds
            // the image is shown and matching cards are highlighted.
            m_JackpotImgsH[id].gameObject.SetActive(false);
            m_JackpotImgsH[id].sprite = m_JackpotSpts[jackpot];
            m_JackpotImgsV[id].gameObject.SetActive(false);
            m_JackpotImgsV[id].sprite = m_JackpotSpts[jackpot];

            m_TurnAniH[id].Play(true);
            m_TurnAniV[id].Play(true);

            yield return new WaitForSeconds(0.8f);

            m_JackpotImgsH[id].gameObject.SetActive(true);
            m_JackpotImgsV[id].gameObject.SetActive(true);
            ShowWillWinEffect(jackpot);
        }

        private IEnumerator ShowJackpotCoroutine_1(int id, int jackpot)
        {
            // Same flip sequence as ShowJackpotCoroutine.
            m_JackpotImgsH[id].gameObject.SetActive(false);
            m_JackpotImgsH[id].sprite = m_JackpotSpts[jackpot];
            m_JackpotImgsV[id].gameObject.SetActive(false);
            m_JackpotImgsV[id].sprite = m_JackpotSpts[jackpot];

            m_TurnAniH[id].Play(true);
            m_TurnAniV[id].Play(true);

            yield return new WaitForSeconds(0.8f);

            m_JackpotImgsH[id].gameObject.SetActive(true);
            m_JackpotImgsV[id].gameObject.SetActive(true);
            ShowWillWinEffect(jackpot);
        }

        void OnDestroy()
        {
        }

        internal void StopWatingSelect()
        {
            // Stops any running coroutines, then hides all highlights. _curShowSelectCor keeps its
            // reference here, and ResetGame sets it to null.
            if (_curShowWinCor != null)
            {
                StopCoroutine(_curShowWinCor);
                _curShowWinCor = null;
            }
            if (_curShowSelectCor != null)
            {
                StopCoroutine(_curShowSelectCor);
            }
            ShowWillWinSelect();
        }

        /// <summary>
        /// 游戏开始
        /// </summary>
        internal void ResetGame()
        {
            // Clears round state and highlights but leaves card images, masks and win banners as
            // they are; ResetUI restores those.
            StopWatingSelect();

            _bCurIsWinAndCanNotClick = false;
            _positionWithOpen = new int[_totalChoice];
            _curJackpotValue = null;

            _iCurHaveBeenTurnedCard = 0;
            _iWillWinDragon = -1;
            _curShowWinCor = null;
            _curShowSelectCor = null;
        }


        /// <summary>
        /// 设置最终结果
        /// </summary>
        /// <param name="value">Value.</param>
        internal void SetFinalResult(int[] value)
        {
            _curJackpotValue = value;
        }
        private int[] _positionWithOpen = new int[12];

        /// <summary>
        /// 显示将要开出的将
        /// </summary>
        /// <param name="id"></param>
        private void ShowWillWinEffect(int id)
        {
            // Collects every position whose stored jackpot equals id, including the card just
            // revealed. Highlights appear only when two or more match, e.g. stored {2,0,2,1} with
            // id 2 lights positions 0 and 2.
            List<int> sameJackpotPositions = new List<int>();
            for (int i = 0; i < _totalChoice; i++)
            {
                if (_positionWithOpen[i] == id)
                {
                    sameJackpotPositions.Add(i);
                }
            }
            if (sameJackpotPositions.Count > 1)
            {
                sameJackpotPositions.ForEach(position => ShowSelectEffect(position, id));
            }
        }

        internal void ShowWillWinDragonEffect()
        {
            for (int i = 0; i < _totalChoice; i++)
            {
                // Lights every position holding the jackpot chosen by SetJackpotWillWin.
                if (_positionWithOpen[i] == _iWillWinDragon)
                {
                    ShowSelectEffect(i, _iWillWinDragon);
                }
            }
        }

        private void ShowSelectEffect(int i, int id)
        {
            // Only the H particle is checked, so a repeated call for an already lit position does
            // nothing rather than restarting it.
            if (m_SelectPSH[i].gameObject.activeSelf && m_SelectPSH[i].isPlaying)
            {
                return;
            }

            // The color is looked up by jackpot index in the shared lamp color table.
            Color color = UIGame17NewLampSequence.icColorGrops[id];
            ParticleSystem.MainModule _mainPS = m_SelectPSH[i].main;
            _mainPS.startColor = color;
            // With playOnAwake set, the system starts again whenever its object is reactivated.
            _mainPS.playOnAwake = true;

            _mainPS = m_SelectPSV[i].main;
            _mainPS.startColor = color;
            _mainPS.playOnAwake = true;

            m_SelectPSH[i].gameObject.SetActive(true);
            m_SelectPSH[i].Play();

            m_SelectPSV[i].gameObject.SetActive(true);
            m_SelectPSV[i].Play();
        }

        private void ShowWillWin_Zhu(int id)
        {
            // Same banner setup and click block as SetJackpotWillWin.
            if (id < 0 || id >= m_WinTitleTextSpt.Length) return;
            _bCurIsWinAndCanNotClick = true;
            m_WinTitleTextImgH.sprite = m_WinTitleTextSpt[id];
            m_WinTitleTextImgV.sprite = m_WinTitleTextSpt[id];
            m_WinLeftIconImgH.sprite = m_JackpotSpts[id];
            m_WinLeftIconImgV.sprite = m_JackpotSpts[id];
            _iWillWinDragon = id;
        }
    }
}
