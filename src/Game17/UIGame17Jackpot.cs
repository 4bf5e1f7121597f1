/*
 * Runs a board of clickable card buttons whose slot state lives in 12-slot arrays:
 * _positionWithOpen holds each slot's face code (0 means face-down) and _positionWithSelectShow
 * marks slots whose matching-code particles should show. MyStart wires the click listeners. A
 * reset (NoActiveInitCards, InitJackpotUI or InitJackpotUIWithoutReSetValue) clears the board.
 * Clicks ask UIGame17Root.CanBeOpen. Faces change only through TurnCardAni or
 * TurnCardAniWithoutSound, which record codes and highlight slots that share one. SetWhoIsWin
 * stores the winning code and blocks clicks, RedPointFrenzy highlights the winner's cards, and
 * ShowWinRootAndBkg reveals the win panel.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Game17
{
    internal sealed class UIGame17Jackpot : MonoBehaviour
    {
        [SerializeField]
        UIWhirlScp m_whirlScp;

        /// <summary>
        /// Indexed by face code in the turn methods and by winning code in SetWhoIsWin, so both
        /// kinds of code share one index space.
        /// </summary>
        [SerializeField]
        Sprite[] m_JackpotSpts;
        /// <summary>
        /// m_JackpotImgs, m_JackpotBtn, m_SelectPS and m_LightAni are parallel arrays indexed by
        /// board slot.
        /// </summary>
        [SerializeField]
        Image[] m_JackpotImgs;
        [SerializeField]
        Button[] m_JackpotBtn;
        [SerializeField]
        ParticleSystem[] m_SelectPS;
        [SerializeField]
        UISpriteAnimation[] m_LightAni;

        [Header("win")]
        [SerializeField]
        Image m_WinTitleTextImg;
        [SerializeField]
        Image m_WinLeftIconImg;
        [SerializeField]
        RectTransform m_WinValueBkgImgTF;
        [SerializeField]
        Text m_WinValueText;
        [SerializeField]
        GameObject m_WinRoot;
        /// <summary>
        /// Indexed by the winning code passed to SetWhoIsWin.
        /// </summary>
        [SerializeField]
        Sprite[] m_WinTitleTextSpt;

        int[] _curJackpotValue;
        /// <summary>
        /// Count of cards turned so far, clamped to 0..12; a click asks CanBeOpen with this count
        /// plus one.
        /// </summary>
        int _iCurHaveBeenTurnedCard;

        /// <summary>
        /// Face code per slot, with 0 meaning face-down; it decides which back lights are lit and
        /// which slots still accept clicks.
        /// </summary>
        int[] _positionWithOpen = new int[12];
         
        /// <summary>
        /// -1 means no winner is set; since slot codes start at 0, RedPointFrenzy then flags
        /// nothing.
        /// </summary>
        int _iWillWinDragon = -1;
        bool[] _positionWithSelectShow = new bool[12];
         
        /// <summary>
        /// Seconds ShowSelectRightNow waits before showing the flagged particles.
        /// </summary>
        float _WAITE_CARD_TURN_TIME_ = 1;
        string _TURN_ANIMATION_NAME_ = "DragonsTurnCard";

        Coroutine _curShowWinCor;
        Coroutine _curShowSelectCor;
        /// <summary>
        /// Set by SetWhoIsWin and cleared by the turn and reset methods; while true, _OnBtnClick
        /// ignores every click.
        /// </summary>
        bool _bCurIsWinAndCanNotClick = false;
         
        /// <summary>
        /// Only activates and plays particles that are inactive, so running effects are not
        /// restarted; unflagged slots are left as they are. m_SelectPS needs an entry for every
        /// flagged slot.
        /// </summary>
        void ShowSelectParticle()
        {
            if (_positionWithSelectShow != null)
            {
                for (int i = 0; i < _positionWithSelectShow.Length; i++)
                {
                    if (_positionWithSelectShow[i] == true)
                    {
                        if (!m_SelectPS[i].gameObject.activeSelf)
                        {
                            m_SelectPS[i].gameObject.SetActive(true);
                            m_SelectPS[i].Play();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Deactivating every particle means the next ShowSelectParticle call starts them all again
        /// from the beginning.
        /// </summary>
        void HideSelectParticle()
        {
            if (m_SelectPS != null)
            {
                for (int i = 0; i < m_SelectPS.Length; i++)
                {
                    m_SelectPS[i].gameObject.SetActive(false);
                }
            }
        }

        #region API

        /// <summary>
        /// Replaces the pair-match flags with flags for the winning code only. If the winner is 3
        /// and slots 2 and 7 hold 3, only those two slots glow once the delay has passed.
        /// </summary>
        internal void RedPointFrenzy()
        {
            _fastStopLightThings();
            _positionWithSelectShow = new bool[12];
            for (int i = 0; _positionWithOpen != null && i < _positionWithOpen.Length; i++)
            {
                if (_positionWithOpen[i] == _iWillWinDragon)
                {
                    _positionWithSelectShow[i] = true;
                }
            }
            // _fastStopLightThings has already hidden all particles, so the delayed show starts
            // from a blank board.
            _curShowSelectCor =  StartCoroutine(ShowSelectRightNow());
        }

        void OnEnable()
        { 
        }

        /// <summary>
        /// Brings each button's animator back in line with _positionWithOpen, showing the back for
        /// a slot holding 0 and the turned state otherwise.
        /// </summary>
        internal void ShowJackpotBackCircle()
        {
            if (m_JackpotBtn != null)
            {
                for (int i = 0; i < m_JackpotBtn.Length; i++)
                {
                    m_JackpotBtn[i].GetComponent<Animator>().SetBool("BackDefalut", _positionWithOpen[i] == 0);
                    m_JackpotBtn[i].GetComponent<Animator>().SetBool("StartTurn", _positionWithOpen[i] != 0);
                }
            }
        }

        /// <summary>
        /// Stops both delayed routines, turns off every back light and hides every particle.
        /// </summary>
        internal void _fastStopLightThings()
        {
            if (_curShowWinCor != null)
            {
                StopCoroutine(_curShowWinCor);
                _curShowWinCor = null;
            }
            if (_curShowSelectCor != null)
            {
                StopCoroutine(_curShowSelectCor);
            }
            for (int i = 0; i < m_LightAni.Length; i++)
            {
                _TurnOffCardBackLigth(i);
            }
            HideSelectParticle();
        }

        IEnumerator ShowSelectRightNow()
        {
            yield return new WaitForSeconds(_WAITE_CARD_TURN_TIME_);
            ShowSelectParticle();
        }

        /// <summary>
        /// First flushes any pending highlight so earlier matches appear at once, then shows the
        /// new face. For a new code it records the code, flags pairs that share it, relights only
        /// face-down slots and schedules the delayed highlight. Example: slot 4 gets code 2 while
        /// slot 9 already holds 2, so both are flagged.
        /// </summary>
        internal void TurnCardAni(int selectBtnIndex, int whoCountOpenMe, int jocpotCode)
        {
            if (m_JackpotImgs == null || m_JackpotBtn == null)
            {
                return;
            }
            if (selectBtnIndex < 0 || selectBtnIndex >= m_JackpotBtn.Length)
            {
                return;
            }
            if (m_WinRoot != null)
            {
                m_WinRoot.SetActive(false);
            }
            _bCurIsWinAndCanNotClick = false;
            MonoSingleton<SoundManager>.GetInstance().PlayEffect(MonoSingleton<LocManager>.GetInstance().GetSoundName(SoundType.FIVEDRAGON_GAMBLE_TURN));
            MonoSingleton<SoundManager>.GetInstance().PlayEffect(MonoSingleton<LocManager>.GetInstance().GetSoundName(SoundType.FIVEDRAGON_GAMBLE_TURN), true);
            // Cancels the pending delayed show and shows the current flags immediately.
            _fastStopAll();

            m_JackpotImgs[selectBtnIndex].sprite = m_JackpotSpts[jocpotCode];
            m_JackpotBtn[selectBtnIndex].GetComponent<Animator>().SetBool("BackDefalut", false);
            m_JackpotBtn[selectBtnIndex].GetComponent<Animator>().SetBool("StartTurn", true); 

            // Turning a slot to the code it already holds only replays the animation; no flags,
            // lights or delayed show change.
            if (_positionWithOpen[selectBtnIndex] != jocpotCode)
            {
                _positionWithOpen[selectBtnIndex] = jocpotCode;
                // When m_SelectPS is null the loop does not run, so neither flags nor back lights
                // are updated.
                for (int i = 0; i < _positionWithOpen.Length && m_SelectPS != null; i++)
                {
                    if (i != selectBtnIndex && _positionWithOpen[i] == jocpotCode)
                    {
                        _positionWithSelectShow[selectBtnIndex] = true;
                        _positionWithSelectShow[i] = true;
                    }
                    if (_positionWithOpen[i] != 0)
                    {
                        _TurnOffCardBackLigth(i);
                    }
                    else
                    {
                        _TurnOnCardBackLigth(i);
                    }
                }


                _curShowSelectCor = StartCoroutine(ShowSelectRightNow());
            }
        }

        /// <summary>
        /// 清空资料的初始化
        /// </summary>
        internal void InitJackpotUIWithoutReSetValue() {
            // Resets only the stored state and stops effects; the card animators and sprites keep
            // their current look.
            _fastStopLightThings();
            _positionWithSelectShow = new bool[12];
            _bCurIsWinAndCanNotClick = false;
            _positionWithOpen = new int[12];

            _curJackpotValue = null;
            _iCurHaveBeenTurnedCard = 0;
            _iWillWinDragon = -1;
            _curShowWinCor = null;
            _curShowSelectCor = null;
        }

        /// <summary>
        /// 开一些牌
        /// </summary>
        /// <param name="p"></param>
        internal void NoActiveInitCards(int[] p)
        {
            // Loads the sprite for p[i] onto each image while every card is set face-down with its
            // back light on. Images past p.Length keep their old sprite. _positionWithOpen stays
            // all zero, so every slot can still be clicked.
            if (m_JackpotImgs == null || m_JackpotSpts == null)
            {
                return;
            }
            if(p == null )
            {
                return;
            }
            if (m_WinRoot != null)
            {
                m_WinRoot.SetActive(false);
            }
            _fastStopLightThings();
            _positionWithSelectShow = new bool[12];
            _bCurIsWinAndCanNotClick = false;
            _positionWithOpen = new int[12];
            if (m_JackpotBtn != null)
            {
                for (int i = 0; i < m_JackpotBtn.Length; i++)
                {
                    m_JackpotBtn[i].GetComponent<Animator>().SetBool("BackDefalut", true);
                    m_JackpotBtn[i].GetComponent<Animator>().SetBool("StartTurn", false);
                    _TurnOnCardBackLigth(i);
                }
            }

            _curJackpotValue = p;
            for (int i = 0; i < m_JackpotImgs.Length; i++)
            {
                if (i < p.Length)
                {
                    m_JackpotImgs[i].sprite = m_JackpotSpts[p[i]];
                } 
            }

            _iCurHaveBeenTurnedCard = 0;
        }

        /// <summary>
        /// Unlike _fastStopLightThings, this leaves the lights alone and shows the flagged
        /// particles right away instead of hiding them.
        /// </summary>
        void _fastStopAll()
        {
            if (_curShowSelectCor != null)
            {
                StopCoroutine(_curShowSelectCor);
            }
            ShowSelectParticle();
        }

        /// <summary>
        /// Silent variant that shows matches at once rather than after the delay and does not touch
        /// _positionWithSelectShow. turnedCardCount of -1 adds one to the count; any other value
        /// replaces it before clamping, so 15 becomes 12. Only the chosen slot's back light is
        /// turned off.
        /// </summary>
        internal void TurnCardAniWithoutSound(int selectBtnIndex, int turnedCardCount, int jocpotCode)
        {
            if (m_JackpotImgs == null || m_JackpotBtn == null)
            {
                return;
            }
            if (selectBtnIndex < 0 || selectBtnIndex >= m_JackpotBtn.Length)
            {
                return;
            }
            if (m_WinRoot != null)
            {
                m_WinRoot.SetActive(false);
            }

            m_JackpotImgs[selectBtnIndex].sprite = m_JackpotSpts[jocpotCode];
            m_JackpotBtn[selectBtnIndex].GetComponent<Animator>().SetBool("BackDefalut", false);
            m_JackpotBtn[selectBtnIndex].GetComponent<Animator>().SetBool("StartTurn", true);

            _TurnOffCardBackLigth(selectBtnIndex);

            if (_positionWithOpen[selectBtnIndex] != jocpotCode)
            {
                if (turnedCardCount == -1)
                {
                    _iCurHaveBeenTurnedCard++;
                }
                else
                {
                    _iCurHaveBeenTurnedCard = turnedCardCount;
                }
                _iCurHaveBeenTurnedCard = Mathf.Clamp(_iCurHaveBeenTurnedCard, 0, 12);

                _positionWithOpen[selectBtnIndex] = jocpotCode;
                  
                for (int i = 0; i < _positionWithOpen.Length && m_SelectPS != null; i++)
                {
                    if (i != selectBtnIndex && _positionWithOpen[i] == jocpotCode)
                    {
                        if (!m_SelectPS[i].gameObject.activeSelf)
                        {
                            m_SelectPS[i].gameObject.SetActive(true);
                            m_SelectPS[i].Play();
                        }

                        if (!m_SelectPS[selectBtnIndex].gameObject.activeSelf)
                        {
                            m_SelectPS[selectBtnIndex].gameObject.SetActive(true);
                            m_SelectPS[selectBtnIndex].Play();
                        }
                    }
                } 
            }
        }

        /// <summary>
        /// A negative code is ignored. Each sprite is set only when the code is within its array.
        /// The panel stays hidden until ShowWinRootAndBkg is called.
        /// </summary>
        internal void SetWhoIsWin(int v)
        {
            if (v < 0)
                return;
            if (m_WinRoot != null)
            {
                m_WinRoot.SetActive(false);
            }
            _bCurIsWinAndCanNotClick = true;
            if (m_WinTitleTextImg != null && m_WinTitleTextSpt != null && v < m_WinTitleTextSpt.Length)
            {
                m_WinTitleTextImg.sprite = m_WinTitleTextSpt[v];
            }
            if (m_WinLeftIconImg != null && m_JackpotSpts != null && v < m_JackpotSpts.Length)
            {
                m_WinLeftIconImg.sprite = m_JackpotSpts[v];
            }
            _iWillWinDragon = v;
        }

        #endregion

        void Update()
        { 
        }

        #region 卡牌翻动逻辑
        /// <summary>
        /// Checks the guards in order: index range, the win lock, then whether the slot is already
        /// open. If the root allows opening, the count goes up and every back light goes off; the
        /// face is not changed here.
        /// </summary>
        void _OnBtnClick(int index)
        {
            if (m_JackpotImgs == null || index < 0 || index >= m_JackpotImgs.Length)
                return;

            if (_bCurIsWinAndCanNotClick)
                return;
            if (_positionWithOpen[index] != 0)
                return;

            if (UIGame17Root.GetInstance().CanBeOpen(_iCurHaveBeenTurnedCard + 1, index))
            {
                _iCurHaveBeenTurnedCard+=1;
                _iCurHaveBeenTurnedCard = Mathf.Clamp(_iCurHaveBeenTurnedCard, 0, 12);  
                for (int i = 0; i < m_LightAni.Length; i++)
                {
                    _TurnOffCardBackLigth(i);
                }
            }
        }

        /// <summary>
        /// Slot 0 also writes a debug log line.
        /// </summary>
        private void _TurnOnCardBackLigth(int i)
        {
            m_LightAni[i].Play(true);
            if (!m_LightAni[i].gameObject.activeSelf)
            {
                m_LightAni[i].gameObject.SetActive(true);
            }
            if (i == 0)
            {
                Debug.Log("---play light " + i + gameObject.name);
            }
        }

        /// <summary>
        /// Each call adds another listener per button, so it needs to run once. Copying k into
        /// index gives every lambda its own slot, because a for-loop variable is shared across
        /// iterations.
        /// </summary>
        internal void MyStart()
        { 
            if (m_JackpotBtn != null)
            {
                for (int k = 0; k < m_JackpotBtn.Length; k++)
                {
                    int index = k;
                    m_JackpotBtn[k].onClick.AddListener(() => { _OnBtnClick(index); });
                }
            }
            if (m_WinRoot != null)
            {
                m_WinRoot.SetActive(false);
            }
             
            _iCurHaveBeenTurnedCard = 0;
        }

        /// <summary>
        /// Removes all listeners, including any added by other code.
        /// </summary>
        void OnDestroy()
        {
            if (m_JackpotBtn != null)
            {
                for (int i = 0; i < m_JackpotBtn.Length; i++)
                {
                    m_JackpotBtn[i].onClick.RemoveAllListeners();
                }
            }
        }

        /// <summary>
        /// Stops the animation and then deactivates the object; slot 0 logs as well.
        /// </summary>
        void _TurnOffCardBackLigth(int i)
        {
            m_LightAni[i].Stop();
            if (m_LightAni[i].gameObject.activeSelf)
            {
                m_LightAni[i].gameObject.SetActive(false);
            }
            if (i == 0)
            {
                Debug.Log("---stop light " + i + gameObject.name);
            }
        }

        internal void ShowWinRootAndBkg()
        {
            if (m_WinRoot != null)
            {
                m_WinRoot.SetActive(true);
            }
        }

        /// <summary>
        /// Resets only the visuals; _positionWithOpen keeps its codes, so slots already opened
        /// still refuse clicks.
        /// </summary>
        internal void InitJackpotUI() {
            _fastStopLightThings();
            if (m_WinRoot != null)
            {
                m_WinRoot.SetActive(false);
            }
            if (m_JackpotBtn != null)
            {
                for (int i = 0; i < m_JackpotBtn.Length; i++)
                {
                    m_JackpotBtn[i].GetComponent<Animator>().SetBool("BackDefalut", true);
                    m_JackpotBtn[i].GetComponent<Animator>().SetBool("StartTurn", false);
                    _TurnOnCardBackLigth(i);
                }
            }
        }

        #endregion
    }
}
