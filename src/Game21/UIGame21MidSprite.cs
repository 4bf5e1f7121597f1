/*
 * Runs a board of symbol cells that drop in, eliminate and refill, then a staggered explosion,
 * leaf (tree) animations and a big-win display. Visual changes go to two parallel object sets: the
 * plain fields and their "V" twins at the same index. After Init and SetShowData, StartDrop runs
 * StartDropCoroutine, then EliminateCoroutine for the delete groups, then EnterSettlement, then
 * BigWinCoroutine when the odds reach the rule. The round ends in OnDropFinished, and each phase
 * is reported through onDropStatusChange. The shared state is _curShowDataCache plus per-cell
 * tween arrays, indexed as column × m_SpriteVerticalMax + row.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using BirdsPartyProto;
using Game18;

namespace Game21
{
    /// <summary>
    /// A scene component whose references are set in the inspector. Init must run before any other
    /// member, because the tween, coroutine and position arrays it builds are used everywhere
    /// without null checks; StopAll, for one, reads _spriteMoveTw.Length.
    /// </summary>
    internal class UIGame21MidSprite : MonoBehaviour
    {
        /// <summary>
        /// The values are powers of two, so a tree level n becomes (FrameAniType)(1 &lt;&lt; n):
        /// level 1 is green, 2 yellow, 3 Level3ForNone and 4 blue. PlayFrameAnimation has no case
        /// for Level3ForNone, and GetTreeSprites treats it as green.
        /// </summary>
        internal enum FrameAniType
        {
            Level1ForGreen = 1 << 1,
            Level2ForYellow = 1 << 2,
            Level3ForNone = 1 << 3,
            Level4ForBlue = 1 << 4,
            Eliminate = 1 << 5,
            Explosion = 1 << 6,
            RightWin = 1 << 7,
        }


        /// <summary>
        /// These phases go out through onDropStatusChange. StartDrop sets Drop, the elimination
        /// phase sets Explosion and EnterSettlement sets Settlement; OnDropFinished and
        /// ClearSprites set Default.
        /// </summary>
        internal enum SpriteStatus
        {
            Default = 1 << 0,
            Drop = 1 << 1,
            Explosion = 1 << 2,
            Settlement = 1 << 3,
        }

        /// <summary>
        /// The distance between rows. Init puts row y at rest at m_SpriteStartYPst + y × this, so
        /// with a start of 0 and 80 here, row 5 rests at 400.
        /// </summary>
        [SerializeField]
        private float m_SpriteSpaceYPst = 80f;

        /// <summary>
        /// Added above a row's resting Y to get the spot a falling sprite starts from. With a start
        /// of 0, spacing 80 and 512 here, row 2 starts at 160 + 512 = 672, plus m_SpriteHalfHeight.
        /// </summary>
        [SerializeField]
        private float m_SpriteDropDistanceYPst = 512f;

        [SerializeField]
        private Vector3 m_SpriteScaleDefualt = Vector3.one;

        /// <summary>
        /// The squash scale the cell's parent reaches once it lands. A two-loop yoyo brings it back
        /// to m_SpriteScaleDefualt, so one squash lasts 2 × m_SpriteDropScaleTime.
        /// </summary>
        [SerializeField]
        private Vector3 m_SpriteScaleDrop = new Vector3(1f, 0.8f, 1f);

        [SerializeField]
        private float m_SpriteDropTime = 0.5f;

        [SerializeField]
        private float m_SpriteDropScaleTime = 0.1f;

        /// <summary>
        /// Extra wait added after every drop phase before the code moves on. With the defaults, 0.5
        /// covers the 0.2-second squash.
        /// </summary>
        [SerializeField]
        private float m_SpriteDropScaleDelayTime = 0.5f;

        /// <summary>
        /// Upper bound of the random gap between starts of successive rows in one column. The gaps
        /// add up, so the sixth row of a column can wait up to 6 × 0.2 = 1.2 seconds.
        /// </summary>
        [SerializeField]
        private float m_SpriteDropSpaceTime = 0.2f;

        [SerializeField]
        private float m_SpriteEliminateTime = 0.1f;

        [SerializeField]
        private float m_SpriteDropAfterEliminateTime = 0.2f;

        [SerializeField]
        private float m_SpriteExplosionTime = 0.4f;

        [SerializeField]
        private float m_SpriteExplosionSpaceTime = 0.05f;

        /// <summary>
        /// The delay before the first refill drop in DropColumn; later rows in that column add
        /// random gaps on top of it.
        /// </summary>
        [SerializeField]
        private float m_SpriteDropAfterExplosionDelayTime = 0.2f;

        [SerializeField]
        private float m_LeavesDropSpaceTime = 0.2f;

        [SerializeField]
        private float m_LeavesDropFromTopTime = 0.5f;

        /// <summary>
        /// Sprites that fall from above the board start with a random z tilt in [-this, this]
        /// degrees and rotate back to zero during the fall.
        /// </summary>
        [SerializeField]
        private float m_SpriteRotateMax = 90f;

        [SerializeField]
        private float m_BigWinTitleChangeTime = 1f;

        [SerializeField]
        private float m_BigWinTextJumpTime = 1.5f;

        [SerializeField]
        private float m_BigWinShowTime = 2f;

        /// <summary>
        /// Together with m_SpriteVerticalMax, sets the cell indexing (column × m_SpriteVerticalMax
        /// + row) and the bounds in IsInGrid. How much of the board shows is set separately by
        /// _sideMax.
        /// </summary>
        [SerializeField]
        private int m_SpriteHorizontalMax = 6;

        [SerializeField]
        private int m_SpriteVerticalMax = 6;

        [SerializeField]
        private int m_FrameFPSEliminate = 15;

        [SerializeField]
        private int m_FrameFPSExplosion = 15;

        [SerializeField]
        private int m_FrameFPSTree = 15;

        [SerializeField]
        private int m_FrameFPSRightWin = 16;

        /// <summary>
        /// Together with m_LeavesHalfCount, sets the leaf layout. The leaves form two halves of
        /// m_LeavesHalfCount rows, and with 30 here leaf i uses row i mod 15.
        /// </summary>
        [SerializeField]
        private int m_LeavesMaxCount = 30;

        /// <summary>
        /// Not serialized, so it stays 15 even if m_LeavesMaxCount is changed in the inspector. The
        /// Init arrays for leaf positions are sized by it.
        /// </summary>
        private int m_LeavesHalfCount = 15;

        [SerializeField]
        private Vector2 m_LeaveRootDefaultPst = new Vector2(0f, 16f);

        [SerializeField]
        private Vector2 m_LeaveRootDefaultPstV = new Vector2(0f, 16f);

        [SerializeField]
        private RectTransform m_LeavesRootRt;

        [SerializeField]
        private RectTransform m_LeavesRootRtV;

        /// <summary>
        /// Cell images indexed column × m_SpriteVerticalMax + row. The parent RectTransform holds
        /// position and the squash or eliminate scale. The Image's own transform holds the drop
        /// tilt and the explosion shrink.
        /// </summary>
        [SerializeField]
        private Image[] m_SpriteImg;

        /// <summary>
        /// Twin of m_SpriteImg at the same indices. Cell writes in this class go to both arrays, so
        /// the two must be the same length.
        /// </summary>
        [SerializeField]
        private Image[] m_SpriteImgV;

        /// <summary>
        /// Animator layout: the first m_SpriteImg.Length entries are per-cell overlays, the next
        /// m_LeavesMaxCount are leaves, and the entry at m_SpriteImg.Length + m_LeavesMaxCount
        /// plays the right-win animation. The V array uses the same indices.
        /// </summary>
        [SerializeField]
        private UISpriteAnimation[] m_SpriteFrameAniScp;

        [SerializeField]
        private UISpriteAnimation[] m_SpriteFrameAniScpV;

        /// <summary>
        /// The right-win panel shows the symbol, an "x" count and the formatted score of the group
        /// just eliminated. ShowRightWin fills it, and EliminateCoroutine hides it again after that
        /// group's wait.
        /// </summary>
        [Header("Right Win")]
        [SerializeField]
        private GameObject m_RightWinRoot;

        [SerializeField]
        private Image m_RightWinSpriteImg;

        [SerializeField]
        private Text m_RightWinCountText;

        [SerializeField]
        private Text m_RightWinScoreText;

        [SerializeField]
        private GameObject m_RightWinRootV;

        [SerializeField]
        private Image m_RightWinSpriteImgV;

        [SerializeField]
        private Text m_RightWinCountTextV;

        [SerializeField]
        private Text m_RightWinScoreTextV;

        /// <summary>
        /// The big-win panel. Its title scales in from zero, then its image-number text is tweened
        /// toward _curRoundWin.
        /// </summary>
        [Header("Big Win")]
        [SerializeField]
        private GameObject m_BigWinRootGo;

        [SerializeField]
        private RectTransform m_BigWinTitleRT;

        [SerializeField]
        private UIGame18ImageNumberText m_BigWinText;

        [SerializeField]
        private GameObject m_BigWinRootGoV;

        [SerializeField]
        private RectTransform m_BigWinTitleRTV;

        [SerializeField]
        private UIGame18ImageNumberText m_BigWinTextV;

        /// <summary>
        /// m_SpriteRes holds the symbol sprites, looked up 1-based by GetSymbolSprite, so element 0
        /// doubles as the fallback.
        /// </summary>
        [Header("Resource")]
        [SerializeField]
        private Sprite[] m_SpriteRes;

        /// <summary>
        /// Clover overlays picked by tree level in GetTreeSprites: index 0 for green, 1 for yellow
        /// and 2 for blue, so at least three are needed.
        /// </summary>
        [SerializeField]
        private Sprite[] m_CloverRes;

        [SerializeField]
        private List<Sprite> m_FrameAniEliminateSpts;

        [SerializeField]
        private List<Sprite> m_FrameAniExplosionSpts;

        /// <summary>
        /// Tree frame sequences. GetTreeSprites also uses their first and last frames as still
        /// images, so each list needs at least one sprite.
        /// </summary>
        [SerializeField]
        private List<Sprite> m_FrameAniTreeGreen;

        [SerializeField]
        private List<Sprite> m_FrameAniTreeYellow;

        [SerializeField]
        private List<Sprite> m_FrameAniTreeBlue;

        [SerializeField]
        private List<Sprite> m_FrameAniRightWin;

        /// <summary>
        /// Resting Y of row 0; each row above it adds m_SpriteSpaceYPst.
        /// </summary>
        [Header("Config")]
        [SerializeField]
        private float m_SpriteStartYPst;

        /// <summary>
        /// Added to the start and target Y used by drops, eliminations and explosions. It is not
        /// part of _spriteRTFDefaultPstY, which ResetSpritesToDefault applies without it.
        /// </summary>
        private float m_SpriteHalfHeight;

        private SpriteStatus _curSpriteStatus = SpriteStatus.Default;

        /// <summary>
        /// Four slots: 0 and 2 hold the main and V title scale tweens, 1 and 3 the main and V
        /// number tweens.
        /// </summary>
        private Tweener[] _bigwinTw;

        /// <summary>
        /// One tween per leaf i, both here and in the V array. ResetLeavesPosition and
        /// LeavesDropCoroutine kill any live one before reusing the slot.
        /// </summary>
        private Tweener[] _leavesRootDropFromTopTw;

        private Tweener[] _leavesRootDropFromTopTwV;

        private Tweener[] _spriteMoveTw;

        private Tweener[] _spriteRotateTw;

        private Tweener[] _spriteScaleTw;

        private Tweener[] _spriteMoveTwV;

        private Tweener[] _spriteRotateTwV;

        private Tweener[] _spriteScaleTwV;

        private Coroutine _startDropCor;

        private Coroutine _bigwinCor;

        private Coroutine[] _spriteDropCor;

        private Coroutine _explosionCor;

        /// <summary>
        /// Resting Y per row, built in Init.
        /// </summary>
        private float[] _spriteRTFDefaultPstY;

        /// <summary>
        /// Start Y per row for a drop from above the board: the resting Y plus
        /// m_SpriteDropDistanceYPst and m_SpriteHalfHeight.
        /// </summary>
        private float[] _spriteRTFWillDropPstY;

        /// <summary>
        /// Leaf rows run from -240 up in steps of 30, so row 0 is at -240 and row 14 at 180. A leaf
        /// starts its drop 600 higher than its row.
        /// </summary>
        private float[] _leavesRTDefaultPstY;

        private float[] _leavesRTWillDropPstY;

        /// <summary>
        /// The column count of the last SetShowData data. RefreshSprite and the elimination code
        /// also use it as the visible row count.
        /// </summary>
        private int _sideMax;

        private int _curGameSymbol;

        private long _curTotalWin;

        /// <summary>
        /// The running total passed to StartDrop. Each eliminated group's winScore is added to it,
        /// and the result is reported through onSpriteExplosion.
        /// </summary>
        private long _curHavenWin;

        /// <summary>
        /// Sum of winScore over the groups eliminated in the current EliminateCoroutine; the
        /// big-win number is tweened toward it.
        /// </summary>
        private long _curRoundWin;

        /// <summary>
        /// The largest winScore / _curBetCount (integer division) among this round's groups.
        /// EnterSettlement compares it with Game21BigWinRule.MinBetTimes.
        /// </summary>
        private long _curRoundWinOdds;

        private long _curBetCount;

        /// <summary>
        /// One list of symbols per column, row 0 (the lowest on screen) first. Entries past the
        /// visible rows act as a refill queue: eliminated cells become -1 and are removed, which
        /// pulls the later entries down.
        /// </summary>
        private List<int>[] _curShowDataCache;

        /// <summary>
        /// The delete groups handed to StartDrop, processed in list order by EliminateCoroutine.
        /// </summary>
        private List<DelSymbolList> _curDelDataCache;

        /// <summary>
        /// Maps a grid coordinate (x, y) to the cell index lit at that spot during
        /// ExplosionCoroutine.
        /// </summary>
        private int[,] _indexCacheForExplosion;

        internal Action onDropOver;

        /// <summary>
        /// Arguments: the updated _curHavenWin, the group's first symbol, and how many of its cells
        /// were eliminated in this step.
        /// </summary>
        internal Action<long, int, int> onSpriteExplosion;

        internal Action<SpriteStatus> onDropStatusChange;

        internal SpriteStatus CurSpriteStatus
        {
            get { return _curSpriteStatus; }
        }

        /// <summary>The pause between two columns starting their drop; the whole board drops in
        /// column count times this.</summary>
        internal float GetDropRollOverPosY()
        {
            // Inside a column, each row's start adds a random share in [0, this), both in
            // StartDropCoroutine and in DropColumn.
            return m_SpriteDropSpaceTime;
        }


        /// <summary>
        /// Sizes the per-cell arrays by m_SpriteImg.Length. SetShowData and the other loops index
        /// up to m_SpriteHorizontalMax × m_SpriteVerticalMax - 1, so the image arrays need at least
        /// that many entries.
        /// </summary>
        internal void Init()
        {
            int count = m_SpriteImg.Length;
            _bigwinTw = new Tweener[4];
            _spriteMoveTw = new Tweener[count];
            _spriteRotateTw = new Tweener[count];
            _spriteScaleTw = new Tweener[count];
            _spriteMoveTwV = new Tweener[count];
            _spriteRotateTwV = new Tweener[count];
            _spriteScaleTwV = new Tweener[count];
            _spriteDropCor = new Coroutine[count];
            _spriteRTFDefaultPstY = new float[m_SpriteVerticalMax];
            _spriteRTFWillDropPstY = new float[m_SpriteVerticalMax];
            _leavesRTDefaultPstY = new float[m_LeavesHalfCount];
            _leavesRTWillDropPstY = new float[m_LeavesHalfCount];
            _leavesRootDropFromTopTw = new Tweener[m_LeavesMaxCount];
            _leavesRootDropFromTopTwV = new Tweener[m_LeavesMaxCount];
            _curDelDataCache = new List<DelSymbolList>();
            _curSpriteStatus = SpriteStatus.Default;

            float posY = m_SpriteStartYPst;
            for (int i = 0; i < m_SpriteVerticalMax; i++)
            {
                _spriteRTFDefaultPstY[i] = posY;
                // With the defaults and a start of 0, row 0 rests at 0 and starts falling from 512
                // + m_SpriteHalfHeight.
                _spriteRTFWillDropPstY[i] = posY + m_SpriteDropDistanceYPst + m_SpriteHalfHeight;
                posY += m_SpriteSpaceYPst;
            }

            // The leaf rows use fixed numbers instead of the serialized sprite spacing.
            posY = -240f;
            for (int i = 0; i < m_LeavesHalfCount; i++)
            {
                _leavesRTDefaultPstY[i] = posY;
                _leavesRTWillDropPstY[i] = posY + 600f;
                posY += 30f;
            }

            // Columns 1 and up take indices 0 onward in order, and column 0 takes the last ones.
            // On a 6 × 6 grid, (1,0) maps to 0, (5,5) to 29, (0,0) to 30 and (0,5) to 35.
            _indexCacheForExplosion = new int[m_SpriteHorizontalMax, m_SpriteVerticalMax];
            int index = 0;
            for (int x = 1; x < m_SpriteHorizontalMax; x++)
            {
                for (int y = 0; y < m_SpriteVerticalMax; y++)
                {
                    _indexCacheForExplosion[x, y] = index++;
                }
            }

            for (int y = 0; y < m_SpriteVerticalMax; y++)
            {
                _indexCacheForExplosion[0, y] = index++;
            }

            // Must come after the allocations above, because ClearSprites calls StopAll, and
            // StopAll walks the tween arrays and leaf position arrays built here.
            ClearSprites();
            HideFrameAnimations();
        }

        /// <summary>
        /// Makes the board look empty by collapsing every cell's parent to scale zero. The sprites
        /// and positions stay as they are until the next drop or reset.
        /// </summary>
        internal void ClearSprites()
        {
            _curSpriteStatus = SpriteStatus.Default;
            if (onDropStatusChange != null)
            {
                onDropStatusChange(_curSpriteStatus);
            }

            if (m_SpriteImg != null)
            {
                StopAll();
                for (int i = 0; i < m_SpriteImg.Length; i++)
                {
                    m_SpriteImg[i].rectTransform.parent.localScale = Vector3.zero;
                }
            }

            if (m_SpriteImgV != null)
            {
                StopAll();
                for (int i = 0; i < m_SpriteImgV.Length; i++)
                {
                    m_SpriteImgV[i].rectTransform.parent.localScale = Vector3.zero;
                }
            }
        }

        /// <summary>
        /// Only the per-cell overlays are hidden without condition. Leaf animators that are not
        /// playing keep their current image on screen, because StopFrameAnimation hides them only
        /// while they play.
        /// </summary>
        internal void HideFrameAnimations()
        {
            if (m_SpriteFrameAniScp != null)
            {
                for (int i = 0; i < m_SpriteFrameAniScp.Length; i++)
                {
                    StopFrameAnimation(i);
                }
            }

            m_RightWinRoot.SetActive(false);
            m_RightWinRootV.SetActive(false);
        }

        /// <summary>
        /// Stops the drop chain and the explosion coroutine, kills every cell tween without
        /// completing it, hides overlays and the right-win panel, returns the leaves to rest and
        /// hides the big win. A running LeavesDropCoroutine is not tracked, so it is not stopped
        /// here, but ResetLeavesPosition kills its tweens.
        /// </summary>
        internal void StopAll()
        {
            if (_startDropCor != null)
            {
                StopCoroutine(_startDropCor);
                _startDropCor = null;
            }

            for (int i = 0; i < _spriteMoveTw.Length; i++)
            {
                StopSpriteTweens(i);
            }

            HideFrameAnimations();
            if (_explosionCor != null)
            {
                StopCoroutine(_explosionCor);
                _explosionCor = null;
            }

            ResetLeavesPosition();
            StopBigWin(true);
        }

        /// <summary>
        /// Called with hide = true from StopAll, so the panels disappear together with their
        /// tweens.
        /// </summary>
        private void StopBigWin(bool hide = true)
        {
            if (_bigwinCor != null)
            {
                StopCoroutine(_bigwinCor);
                _bigwinCor = null;
            }

            for (int i = 0; i < _bigwinTw.Length; i++)
            {
                if (_bigwinTw[i] != null)
                {
                    // Kill(false) does not complete the tween, so the title or number stays at
                    // whatever value it had reached.
                    _bigwinTw[i].Kill(false);
                    _bigwinTw[i] = null;
                }
            }

            if (hide)
            {
                m_BigWinRootGo.gameObject.SetActive(false);
                m_BigWinRootGoV.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Puts every leaf at its resting row. Leaf i goes to animator m_SpriteImg.Length + i; with
        /// 36 cells, leaf 0 is animator 36 and leaf 15 is animator 51, both on row 0.
        /// </summary>
        private void ResetLeavesPosition()
        {
            int index = m_SpriteImg.Length;
            int row = 0;
            Vector2 pos = Vector2.zero;
            for (int i = 0; i < m_LeavesMaxCount; i++)
            {
                // The row wraps after m_LeavesHalfCount, so the two halves of the leaves share the
                // same rows.
                if (row == m_LeavesHalfCount)
                {
                    row = 0;
                }

                if (_leavesRootDropFromTopTw[i] != null)
                {
                    _leavesRootDropFromTopTw[i].Kill(false);
                    _leavesRootDropFromTopTw[i] = null;
                }

                if (_leavesRootDropFromTopTwV[i] != null)
                {
                    _leavesRootDropFromTopTwV[i].Kill(false);
                    _leavesRootDropFromTopTwV[i] = null;
                }

                // Even leaves get x 2 and odd leaves x 1. Leaves i and i + 15 share a row but
                // differ in parity, so their x differs.
                pos.x = i % 2 == 0 ? 2 : 1;
                pos.y = _leavesRTDefaultPstY[row];
                m_SpriteFrameAniScp[index].transform.GetComponent<RectTransform>().anchoredPosition = pos;
                m_SpriteFrameAniScpV[index].transform.GetComponent<RectTransform>().anchoredPosition = pos;
                index++;
                row++;
            }
        }

        /// <summary>
        /// Null data leaves the previous board untouched. The board is treated as square: cells
        /// with x or y at or past the column count are hidden.
        /// </summary>
        internal void SetShowData(int[][] data)
        {
            if (data == null)
            {
                return;
            }

            _sideMax = data.Length;
            _curShowDataCache = new List<int>[_sideMax];
            for (int i = 0; i < _sideMax; i++)
            {
                _curShowDataCache[i] = new List<int>();
                // Each column is copied into a fresh list, so the -1 marks and removals made
                // during elimination do not reach the caller's arrays.
                _curShowDataCache[i].AddRange(data[i]);
            }

            int index = 0;
            for (int x = 0; x < m_SpriteHorizontalMax; x++)
            {
                for (int y = 0; y < m_SpriteVerticalMax; y++)
                {
                    RefreshSprite(index, x, y);
                    index++;
                }
            }
        }

        internal void ResetSpritesToDefault()
        {
            int index = 0;
            Vector2 pos = Vector2.zero;
            Vector3 scale = Vector3.one;
            Quaternion rotation = new Quaternion(0f, 0f, 0f, 0f);
            for (int x = 0; x < m_SpriteHorizontalMax; x++)
            {
                // Each column keeps the x of its first cell, so every cell in that column is lined
                // up at that x.
                pos = (m_SpriteImg[index].rectTransform.parent as RectTransform).anchoredPosition;
                for (int y = 0; y < m_SpriteVerticalMax; y++)
                {
                    RefreshSprite(index, x, y);
                    // Uses the plain resting Y, without m_SpriteHalfHeight, unlike the drop
                    // targets.
                    pos.y = _spriteRTFDefaultPstY[y];
                    (m_SpriteImg[index].rectTransform.parent as RectTransform).anchoredPosition = pos;
                    (m_SpriteImgV[index].rectTransform.parent as RectTransform).anchoredPosition = pos;
                    m_SpriteImg[index].rectTransform.localRotation = rotation;
                    m_SpriteImgV[index].rectTransform.localRotation = rotation;
                    m_SpriteImg[index].rectTransform.parent.localScale = scale;
                    m_SpriteImgV[index].rectTransform.parent.localScale = scale;
                    m_SpriteImg[index].rectTransform.localScale = scale;
                    m_SpriteImgV[index].rectTransform.localScale = scale;
                    index++;
                }
            }
        }

        /// <summary>
        /// Hides a cell when either coordinate is at or past _sideMax. Otherwise it shows the cell
        /// with the sprite for its cached symbol, in both sets.
        /// </summary>
        private void RefreshSprite(int index, int x, int y)
        {
            if (x < _sideMax && y < _sideMax)
            {
                m_SpriteImg[index].sprite = GetSymbolSprite(_curShowDataCache[x][y]);
                m_SpriteImg[index].gameObject.SetActive(true);
                m_SpriteImgV[index].sprite = m_SpriteImg[index].sprite;
                m_SpriteImgV[index].gameObject.SetActive(true);
            }
            else
            {
                m_SpriteImg[index].sprite = null;
                m_SpriteImg[index].gameObject.SetActive(false);
                m_SpriteImgV[index].sprite = null;
                m_SpriteImgV[index].gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Looks for the first 9, scanning columns in order and rows from the bottom, hides that
        /// cell in both sets and returns the world positions as (main, V). SetShowData must have
        /// run, and a 9 must exist. With none, num stays -1 and m_SpriteImg[-1] throws.
        /// </summary>
        internal Tuple<Vector3, Vector3> GetSpecialSymbolPosition()
        {
            int num = -1;
            for (int i = 0; i < _curShowDataCache.Length; i++)
            {
                num = _curShowDataCache[i].IndexOf(9);
                if (num != -1)
                {
                    // For example, column 2, row 3 with 6 rows gives cell 15. A 9 found past row
                    // m_SpriteVerticalMax - 1 would spill into the next column's indices.
                    num = i * m_SpriteVerticalMax + num;
                    break;
                }
            }

            m_SpriteImg[num].gameObject.SetActive(false);
            m_SpriteImgV[num].gameObject.SetActive(false);
            Vector3 vector = new Vector3(0f, 0f, 0f);
            return new Tuple<Vector3, Vector3>(m_SpriteImg[num].transform.position + vector, m_SpriteImgV[num].transform.position + vector);
        }

        /// <summary>
        /// Stores the round's inputs and restarts StartDropCoroutine. Cells that are still tweening
        /// are reset one by one as DropSprite reaches them.
        /// </summary>
        internal void StartDrop(DelSymbolList[] delSymbols, long totalWin, int gameSymbol, long havenWin, long betCount)
        {
            _curDelDataCache.Clear();
            _curDelDataCache.AddRange(delSymbols);
            // Odds start again from zero each round; _curRoundWin is reset inside
            // EliminateCoroutine.
            _curRoundWinOdds = 0L;
            _curTotalWin = totalWin;
            _curHavenWin = havenWin;
            _curGameSymbol = gameSymbol;
            _curBetCount = betCount;
            _curSpriteStatus = SpriteStatus.Drop;
            if (onDropStatusChange != null)
            {
                onDropStatusChange(_curSpriteStatus);
            }
            if (_startDropCor != null)
            {
                StopCoroutine(_startDropCor);
            }

            _startDropCor = StartCoroutine(StartDropCoroutine());
        }

        /// <summary>
        /// Every visible cell falls from above, one column after another in the loop but all
        /// started in the same frame. Within a column, row j waits the sum of j + 1 random gaps, so
        /// rows land bottom first.
        /// </summary>
        private IEnumerator StartDropCoroutine()
        {
            float num = 0f;
            float num2 = 0f;
            for (int i = 0; i < _sideMax; i++)
            {
                num2 = 0f;
                for (int j = 0; j < _sideMax; j++)
                {
                    num2 += UnityEngine.Random.Range(0f, m_SpriteDropSpaceTime);
                    DropSprite(i, j, _spriteRTFWillDropPstY[j], num2, true);
                }

                // num keeps the slowest column's last start. For example, if the largest column
                // sum is 0.9, the wait below is 0.9 + 0.5 + 0.5 = 1.9 seconds with the defaults.
                num = Mathf.Max(num2, num);
            }

            yield return new WaitForSeconds(num + m_SpriteDropTime + m_SpriteDropScaleDelayTime);
            // Init creates this list and StartDrop only clears and refills it, so the branch runs
            // even with no groups. An empty list makes EliminateCoroutine return at once.
            if (_curDelDataCache != null)
            {
                _curSpriteStatus = SpriteStatus.Explosion;
                if (onDropStatusChange != null)
                {
                    onDropStatusChange(_curSpriteStatus);
                }

                // Runs inside this coroutine, so the drop chain waits for all eliminations before
                // settlement.
                yield return EliminateCoroutine();
            }

            EnterSettlement();
            _startDropCor = null;
        }

        /// <summary>
        /// Tweens are killed first so none keeps moving a cell after ResetSpritesToDefault puts it
        /// at rest.
        /// </summary>
        private void EnterSettlement()
        {
            StopAll();
            ResetSpritesToDefault();
            _curSpriteStatus = SpriteStatus.Settlement;
            if (onDropStatusChange != null)
            {
                onDropStatusChange(_curSpriteStatus);
            }

            Debug.Log(SharedKeys.FormatLog(11, " --------------- Odds is " + _curRoundWinOdds.ToString()));
            // For example, a group winning 2500 on a bet of 100 gives odds of 25. The big win
            // plays if 25 reaches MinBetTimes; otherwise the round ends at once.
            if (_curRoundWinOdds >= Game21BigWinRule.MinBetTimes)
            {
                _bigwinCor = StartCoroutine(BigWinCoroutine());
            }
            else
            {
                OnDropFinished();
            }
        }

        /// <summary>
        /// Returns to Default before onDropOver fires, so a handler that starts the next drop sees
        /// the idle status.
        /// </summary>
        private void OnDropFinished()
        {
            _curSpriteStatus = SpriteStatus.Default;
            if (onDropStatusChange != null)
            {
                onDropStatusChange(_curSpriteStatus);
            }

            if (onDropOver != null)
            {
                onDropOver();
            }
        }

        /// <summary>
        /// With the defaults it takes about 1 + 1.5 + 2 = 4.5 seconds before OnDropFinished. The
        /// panels stay active afterwards until StopBigWin hides them.
        /// </summary>
        private IEnumerator BigWinCoroutine()
        {
            MonoSingleton<SoundManager>.GetInstance().PlayEffect(MonoSingleton<LocManager>.GetInstance().GetSoundName(BirdsPartySoundId.BIRDSPARTY_WIN_BIG));
            m_BigWinRootGo.SetActive(true);
            m_BigWinRootGoV.SetActive(true);
            m_BigWinTitleRT.localScale = Vector3.zero;
            m_BigWinTitleRTV.localScale = Vector3.zero;
            m_BigWinText.gameObject.SetActive(false);
            m_BigWinTextV.gameObject.SetActive(false);
            _bigwinTw[0] = m_BigWinTitleRT.DOScale(Vector3.one, m_BigWinTitleChangeTime).SetEase(Ease.OutBack);
            _bigwinTw[2] = m_BigWinTitleRTV.DOScale(Vector3.one, m_BigWinTitleChangeTime).SetEase(Ease.OutBack);
            // Only the main title tween is awaited; the V one has the same duration.
            yield return _bigwinTw[0].WaitForCompletion();

            _bigwinTw[0] = null;
            _bigwinTw[2] = null;
            m_BigWinText.gameObject.SetActive(true);
            m_BigWinTextV.gameObject.SetActive(true);
            m_BigWinText.text = "0";
            m_BigWinTextV.text = "0";
            // Slot 1 holds the main number tween and slot 3 the V one; only slot 1 is awaited
            // below.
            _bigwinTw[1] = OriginalExtend.TweenImageNumberText(m_BigWinText, 0L, _curRoundWin, m_BigWinTextJumpTime);
            _bigwinTw[3] = OriginalExtend.TweenImageNumberText(m_BigWinTextV, 0L, _curRoundWin, m_BigWinTextJumpTime);
            yield return _bigwinTw[1].WaitForCompletion();

            _bigwinTw[1] = null;
            _bigwinTw[3] = null;
            yield return new WaitForSeconds(m_BigWinShowTime);

            _bigwinCor = null;
            OnDropFinished();
        }

        /// <summary>
        /// Cells outside the serialized grid are ignored. The cell is moved to dropPosY, keeping
        /// its column x, its scales are reset, and it is tweened down to its resting Y plus
        /// m_SpriteHalfHeight.
        /// </summary>
        private void DropSprite(int horizontalIndex, int verticalIndex, float dropPosY, float dropDelatTime, bool randomRotate)
        {
            if (!IsInGrid(horizontalIndex, verticalIndex))
            {
                return;
            }
            Quaternion rotation;
            float num;
            float num2;
            RectTransform rectTransform;
            int num3 = horizontalIndex * m_SpriteVerticalMax + verticalIndex;
            StopSpriteTweens(num3);
            num = m_SpriteStartYPst + m_SpriteSpaceYPst * verticalIndex + m_SpriteHalfHeight;
            rectTransform = m_SpriteImg[num3].rectTransform.parent as RectTransform;
            num2 = rectTransform.anchoredPosition.x;
            // A random tilt when coming from above, otherwise upright. Either way TweenSpriteDrop
            // rotates it to zero during the fall.
            rotation = randomRotate ? Quaternion.Euler(0f, 0f, UnityEngine.Random.Range(-m_SpriteRotateMax, m_SpriteRotateMax)) : Quaternion.Euler(Vector3.zero);
            rectTransform.anchoredPosition = new Vector2(num2, dropPosY);
            m_SpriteImg[num3].rectTransform.parent.localScale = m_SpriteScaleDefualt;
            m_SpriteImg[num3].rectTransform.localScale = m_SpriteScaleDefualt;
            m_SpriteImg[num3].rectTransform.localRotation = rotation;
            rectTransform = m_SpriteImgV[num3].rectTransform.parent as RectTransform;
            rectTransform.anchoredPosition = new Vector2(num2, dropPosY);
            m_SpriteImgV[num3].rectTransform.parent.localScale = m_SpriteScaleDefualt;
            m_SpriteImgV[num3].rectTransform.localScale = m_SpriteScaleDefualt;
            m_SpriteImgV[num3].rectTransform.localRotation = rotation;
            // The fourth argument is the plain resting Y for the row.
            TweenSpriteDrop(num3, num, dropDelatTime, _spriteRTFDefaultPstY[verticalIndex]);
        }

        /// <summary>
        /// Timeline: with a delay of 0.3 and defaults, the move and rotate run from 0.3 to 0.8 on
        /// an InQuad ease, then the squash runs from 0.8 to 1.0.
        /// </summary>
        private void TweenSpriteDrop(int index, float posY_ToBottom, float dropDelatTime, float dropDelatTime_ForDraw)
        {
            _spriteMoveTw[index] = (m_SpriteImg[index].rectTransform.parent as RectTransform).DOAnchorPosY(posY_ToBottom, m_SpriteDropTime).SetEase(Ease.InQuad).SetDelay(dropDelatTime).OnComplete(delegate
            {
                // Clearing the slot when the tween completes keeps StopSpriteTweens from touching
                // a finished tween.
                _spriteMoveTw[index] = null;
            });
            _spriteRotateTw[index] = m_SpriteImg[index].rectTransform.DORotate(Vector3.zero, m_SpriteDropTime).SetEase(Ease.InQuad).SetDelay(dropDelatTime)
                .OnComplete(delegate
                {
                    _spriteRotateTw[index] = null;
                });
            _spriteMoveTwV[index] = (m_SpriteImgV[index].rectTransform.parent as RectTransform).DOAnchorPosY(posY_ToBottom, m_SpriteDropTime).SetEase(Ease.InQuad).SetDelay(dropDelatTime)
                .OnComplete(delegate
                {
                    _spriteMoveTwV[index] = null;
                });
            _spriteRotateTwV[index] = m_SpriteImgV[index].rectTransform.DORotate(Vector3.zero, m_SpriteDropTime).SetEase(Ease.InQuad).SetDelay(dropDelatTime)
                .OnComplete(delegate
                {
                    _spriteRotateTwV[index] = null;
                });
            // Delayed by the fall time plus the start delay, so the squash begins as the cell
            // lands. Two yoyo loops return it to its start scale.
            _spriteScaleTw[index] = m_SpriteImg[index].rectTransform.parent.DOScale(m_SpriteScaleDrop, m_SpriteDropScaleTime).SetLoops(2, LoopType.Yoyo).SetDelay(m_SpriteDropTime + dropDelatTime)
                .OnComplete(delegate
                {
                    _spriteScaleTw[index] = null;
                });
            _spriteScaleTwV[index] = m_SpriteImgV[index].rectTransform.parent.DOScale(m_SpriteScaleDrop, m_SpriteDropScaleTime).SetLoops(2, LoopType.Yoyo).SetDelay(m_SpriteDropTime + dropDelatTime)
                .OnComplete(delegate
                {
                    _spriteScaleTwV[index] = null;
                });
        }

        /// <summary>
        /// Handles the delete groups step by step. It eliminates a group's visible points, pulls
        /// each touched column down, refills from the queue above, adds up winnings, shows the
        /// right-win panel and waits for the drops. Then it scans again from the first group,
        /// because a refill can bring another group's points onto the board.
        /// </summary>
        private IEnumerator EliminateCoroutine()
        {
            Dictionary<int, int> columnCounts = new Dictionary<int, int>();
            int firstEmpty = 0;
            float maxDelay = 0f;
            _curRoundWin = 0L;
            int eliminateCount = 0;
            List<SymbolInfo>[] pending = new List<SymbolInfo>[_curDelDataCache.Count];
            for (int i = 0; i < _curDelDataCache.Count; i++)
            {
                // Sorting by posy puts visible points first. Later, RemoveRange(0, eliminateCount)
                // removes exactly the ones just handled. This also reorders allPoint in place.
                Array.Sort(_curDelDataCache[i].allPoint, (left, right) => left.posy.CompareTo(right.posy));
                pending[i] = new List<SymbolInfo>();
                pending[i].AddRange(_curDelDataCache[i].allPoint);
            }

            int round = 0;
            int lastIndex = 0;
            // The group count never changes here, so once no group can act, the loop ends through
            // the 300-round cap. Those rounds pass without waiting.
            while (_curDelDataCache.Count != 0 && round < 300)
            {
                round++;
                int group = 0;
                while (group < _curDelDataCache.Count)
                {
                    columnCounts.Clear();
                    eliminateCount = 0;
                    lastIndex = pending[group].Count - 1;
                    // A group is skipped when it has nothing left, or when its highest point is
                    // below symbol 5 and still above the board. Such groups wait until all of
                    // their points are visible.
                    if (lastIndex < 0 || pending[group][lastIndex].symbol < 5 && pending[group][lastIndex].posy >= _sideMax)
                    {
                        group++;
                        continue;
                    }

                    foreach (SymbolInfo symbolInfo in pending[group])
                    {
                        // Only points inside the visible rows are eliminated in this step; the
                        // rest stay pending.
                        if (symbolInfo.posy < _sideMax)
                        {
                            EliminateSprite(symbolInfo.posx, symbolInfo.posy);
                            // The -1 mark tells the column step below which entries to remove.
                            _curShowDataCache[symbolInfo.posx][symbolInfo.posy] = -1;
                            if (columnCounts.ContainsKey(symbolInfo.posx))
                            {
                                columnCounts[symbolInfo.posx]++;
                            }
                            else
                            {
                                columnCounts.Add(symbolInfo.posx, 1);
                            }

                            eliminateCount++;
                        }
                    }

                    if (eliminateCount == 0)
                    {
                        group++;
                        continue;
                    }

                    foreach (KeyValuePair<int, int> column in columnCounts)
                    {
                        // For example, column [3,1,4,1,5,9,2,6] with rows 1 and 2 eliminated has
                        // first empty row 1. After the removal it reads [3,1,5,9,2,6], and its
                        // first 6 entries are redrawn from row 1 up.
                        firstEmpty = _curShowDataCache[column.Key].IndexOf(-1);
                        _curShowDataCache[column.Key].RemoveAll(value => value == -1);
                        try
                        {
                            // GetRange needs at least _sideMax entries left. Otherwise the
                            // exception is caught and logged, and the column is not redrawn or
                            // refilled.
                            maxDelay = Mathf.Max(maxDelay, DropColumn(column.Key, firstEmpty, _curShowDataCache[column.Key].GetRange(0, _sideMax).ToArray()));
                        }
                        catch (Exception ex)
                        {
                            Debug.Log("-----------error" + ex.Message);
                        }

                        // Points above the board in this column move down by the number removed
                        // here. This happens only for groups whose first symbol is above 5.
                        foreach (List<SymbolInfo> list in pending)
                        {
                            if (list.Count > 0 && list[0].symbol > 5)
                            {
                                foreach (SymbolInfo symbolInfo in list)
                                {
                                    if (symbolInfo.posy >= _sideMax && symbolInfo.posx == column.Key)
                                    {
                                        // This assignment compiles inside foreach, so SymbolInfo
                                        // is a reference type. The change reaches the shared
                                        // objects, including those in
                                        // _curDelDataCache[...].allPoint.
                                        symbolInfo.posy -= columnCounts[column.Key];
                                    }
                                }

                                list.Sort((left, right) => left.posy.CompareTo(right.posy));
                            }
                        }
                    }

                    MonoSingleton<SoundManager>.GetInstance().PlayEffect(MonoSingleton<LocManager>.GetInstance().GetSoundName(BirdsPartySoundId.BIRDSPARTY_ELIMINATE));
                    _curRoundWin += _curDelDataCache[group].winScore;
                    // Integer division of longs, so a _curBetCount of 0 throws
                    // DivideByZeroException.
                    _curRoundWinOdds = Math.Max(_curRoundWinOdds, _curDelDataCache[group].winScore / _curBetCount);
                    _curHavenWin += _curDelDataCache[group].winScore;
                    if (onSpriteExplosion != null)
                    {
                        onSpriteExplosion(_curHavenWin, _curDelDataCache[group].allPoint[0].symbol, eliminateCount);
                    }

                    ShowRightWin(_curDelDataCache[group].allPoint[0].symbol, eliminateCount, _curDelDataCache[group].winScore);
                    // maxDelay is not reset between groups, so each wait uses the largest refill
                    // delay seen so far in this coroutine.
                    yield return new WaitForSeconds(maxDelay + m_SpriteDropTime + m_SpriteDropScaleDelayTime);

                    m_RightWinRoot.SetActive(false);
                    m_RightWinRootV.SetActive(false);
                    pending[group].RemoveRange(0, eliminateCount);
                    // The scan restarts at the first group, because this step's shifts may let a
                    // group that was skipped earlier proceed.
                    group = 0;
                }
            }
        }

        /// <summary>
        /// Refills a column from verticalIndex upward. Each row takes its new symbol and falls from
        /// where its source is: a surviving cell higher up, or, once those run out, a start spot
        /// above the board. Returns the delay it has built up.
        /// </summary>
        private float DropColumn(int horizontalIndex, int verticalIndex, int[] symbols)
        {
            if (!IsInGrid(horizontalIndex, verticalIndex))
            {
                return 0f;
            }

            // Example with 6 rows and rows 1 and 2 eliminated: row 1 falls from row 3, row 2 from
            // row 4, row 3 from row 5, then rows 4 and 5 come from above, starting from rows 0 and
            // 1 of _spriteRTFWillDropPstY.
            int offset = 1;
            int index = verticalIndex + horizontalIndex * m_SpriteVerticalMax;
            float startPosY = 0f;
            bool fromTop = false;
            float delay = m_SpriteDropAfterExplosionDelayTime;
            while (verticalIndex < _sideMax)
            {
                if (!fromTop)
                {
                    // Once no cell above is left, the remaining rows fall from the spots above the
                    // board, indexed from row 0 up.
                    if (offset + verticalIndex >= _sideMax)
                    {
                        fromTop = true;
                        offset = 0;
                        continue;
                    }

                    // EliminateSprite sets eliminated cells to a scale just below
                    // m_SpriteScaleDefualt, so a cell at any other scale is skipped as a source.
                    if (m_SpriteImg[index + offset].transform.parent.localScale != m_SpriteScaleDefualt)
                    {
                        offset++;
                        continue;
                    }

                    startPosY = _spriteRTFDefaultPstY[offset + verticalIndex] + m_SpriteHalfHeight;
                }
                else
                {
                    startPosY = _spriteRTFWillDropPstY[offset] + m_SpriteHalfHeight;
                    offset++;
                }

                // The new sprite goes on before the drop, so the cell shows the symbol that lands
                // there.
                m_SpriteImg[index].sprite = GetSymbolSprite(symbols[verticalIndex]);
                m_SpriteImgV[index].sprite = GetSymbolSprite(symbols[verticalIndex]);
                index++;
                DropSprite(horizontalIndex, verticalIndex, startPosY, delay, fromTop);
                verticalIndex++;
                // Each later row starts a random 0 to m_SpriteDropSpaceTime after the one below
                // it.
                delay += UnityEngine.Random.Range(0f, m_SpriteDropSpaceTime);
            }

            // The delay for the last row plus one more random gap, which EliminateCoroutine adds
            // to its wait.
            return delay;
        }

        /// <summary>
        /// Moves the cell to its resting spot, sets its parent to the default scale minus 0.05
        /// (which DropColumn checks for) and shrinks it to zero on an InExpo ease. The eliminate
        /// overlay plays at the same index.
        /// </summary>
        private void EliminateSprite(int horizontalIndex, int verticalIndex)
        {
            if (!IsInGrid(horizontalIndex, verticalIndex))
            {
                return;
            }

            int index = horizontalIndex * m_SpriteVerticalMax + verticalIndex;
            StopSpriteTweens(index);
            StopFrameAnimation(index);
            float posY = m_SpriteStartYPst + m_SpriteSpaceYPst * verticalIndex + m_SpriteHalfHeight;
            RectTransform rectTransform = m_SpriteImg[index].rectTransform.parent as RectTransform;
            float posX = rectTransform.anchoredPosition.x;
            rectTransform.anchoredPosition = new Vector2(posX, posY);
            m_SpriteImg[index].rectTransform.parent.localScale = m_SpriteScaleDefualt - new Vector3(0.05f, 0.05f, 0.05f);
            _spriteScaleTw[index] = m_SpriteImg[index].rectTransform.parent.DOScale(Vector3.zero, m_SpriteEliminateTime).SetEase(Ease.InExpo);
            rectTransform = m_SpriteImgV[index].rectTransform.parent as RectTransform;
            rectTransform.anchoredPosition = new Vector2(posX, posY);
            m_SpriteImgV[index].rectTransform.parent.localScale = m_SpriteScaleDefualt - new Vector3(0.05f, 0.05f, 0.05f);
            _spriteScaleTwV[index] = m_SpriteImgV[index].rectTransform.parent.DOScale(Vector3.zero, m_SpriteEliminateTime).SetEase(Ease.InExpo);
            PlayFrameAnimation(index, FrameAniType.Eliminate);
        }

        /// <summary>
        /// Symbols above 5 get no panel. The animation uses the slot just past the leaves; with 36
        /// cells and 30 leaves that is index 66.
        /// </summary>
        private void ShowRightWin(int symbol, int count, long score)
        {
            if (symbol > 5)
            {
                return;
            }

            m_RightWinSpriteImg.sprite = GetSymbolSprite(symbol);
            m_RightWinSpriteImgV.sprite = m_RightWinSpriteImg.sprite;
            m_RightWinCountText.text = "x" + count.ToString();
            m_RightWinCountTextV.text = m_RightWinCountText.text;
            m_RightWinScoreText.text = MoneyFormat.Format(score);
            m_RightWinScoreTextV.text = m_RightWinScoreText.text;
            m_RightWinRoot.SetActive(true);
            m_RightWinRootV.SetActive(true);
            PlayFrameAnimation(m_SpriteImg.Length + m_LeavesMaxCount, FrameAniType.RightWin);
        }

        /// <summary>
        /// Puts every active cell at rest before ExplosionCoroutine shrinks them. The inner loop
        /// counts x down but adds m_SpriteVerticalMax to index, so it visits columns 0 up; x only
        /// sets how many columns are visited.
        /// </summary>
        internal float PlayExplosion()
        {
            if (_explosionCor != null)
            {
                StopCoroutine(_explosionCor);
            }

            int index = 0;
            float posX = 0f;
            for (int y = m_SpriteVerticalMax - 1; y >= 0; y--)
            {
                index = y;
                for (int x = m_SpriteHorizontalMax - 1; x >= 0; x--)
                {
                    if (m_SpriteImg[index].gameObject.activeSelf)
                    {
                        StopSpriteTweens(index);
                        RectTransform rectTransform = m_SpriteImg[index].rectTransform.parent as RectTransform;
                        posX = rectTransform.anchoredPosition.x;
                        rectTransform.anchoredPosition = new Vector2(posX, _spriteRTFDefaultPstY[y] + m_SpriteHalfHeight);
                        m_SpriteImg[index].rectTransform.parent.localScale = m_SpriteScaleDefualt;
                        m_SpriteImg[index].rectTransform.localScale = m_SpriteScaleDefualt;
                        m_SpriteImg[index].rectTransform.localRotation = Quaternion.Euler(Vector3.zero);
                        rectTransform = m_SpriteImgV[index].rectTransform.parent as RectTransform;
                        rectTransform.anchoredPosition = new Vector2(posX, _spriteRTFDefaultPstY[y] + m_SpriteHalfHeight);
                        m_SpriteImgV[index].rectTransform.parent.localScale = m_SpriteScaleDefualt;
                        m_SpriteImgV[index].rectTransform.localScale = m_SpriteScaleDefualt;
                        m_SpriteImgV[index].rectTransform.localRotation = Quaternion.Euler(Vector3.zero);
                    }

                    index += m_SpriteVerticalMax;
                }
            }

            _explosionCor = StartCoroutine(ExplosionCoroutine());
            // Covers one cell's shrink plus one gap. The whole sequence also waits
            // m_SpriteExplosionSpaceTime after each active cell.
            return m_SpriteExplosionTime + m_SpriteExplosionSpaceTime;
        }

        /// <summary>
        /// Goes from the top row down in a snake pattern: even rows run left to right, odd rows
        /// right to left. On 6 rows, row 5 runs x = 5 down to 0, then row 4 runs 0 up to 5.
        /// </summary>
        private IEnumerator ExplosionCoroutine()
        {
            int maxX = m_SpriteHorizontalMax - 1;
            int x = 0;
            int step = 0;
            int index = 0;
            for (int y = m_SpriteVerticalMax - 1; y >= 0; y--)
            {
                if (y % 2 == 0)
                {
                    x = 0;
                    step = 1;
                }
                else
                {
                    x = maxX;
                    step = -1;
                }

                for (int n = m_SpriteHorizontalMax - 1; n >= 0; n--)
                {
                    index = _indexCacheForExplosion[x, y];
                    if (m_SpriteImg[index].gameObject.activeSelf)
                    {
                        // Shrinks the Image itself rather than its parent, so the parent keeps the
                        // default scale.
                        _spriteScaleTw[index] = m_SpriteImg[index].rectTransform.DOScale(0f, m_SpriteExplosionTime);
                        _spriteScaleTwV[index] = m_SpriteImgV[index].rectTransform.DOScale(0f, m_SpriteExplosionTime);
                        PlayFrameAnimation(index, FrameAniType.Explosion);
                        // Inactive cells are skipped with no wait, so the total time grows with
                        // the number of active cells.
                        yield return new WaitForSeconds(m_SpriteExplosionSpaceTime);
                    }

                    x += step;
                }
            }

            _explosionCor = null;
        }

        /// <summary>
        /// Drops every leaf from 600 above its row to its rest spot, with random gaps that add up.
        /// The caller must start it as a coroutine; it is not stored in a field, so StopAll does
        /// not stop it.
        /// </summary>
        internal IEnumerator LeavesDropCoroutine()
        {
            float delay = 0f;
            int index = m_SpriteImg.Length;
            int row = 0;
            RectTransform rectTransform = null;
            Vector2 pos = Vector2.zero;
            for (int i = 0; i < m_LeavesMaxCount; i++)
            {
                if (row == m_LeavesHalfCount)
                {
                    row = 0;
                    // The gap total starts again for the second half, so both halves fall side by
                    // side.
                    delay = 0f;
                }

                if (_leavesRootDropFromTopTw[i] != null)
                {
                    _leavesRootDropFromTopTw[i].Kill(false);
                    _leavesRootDropFromTopTw[i] = null;
                }

                if (_leavesRootDropFromTopTwV[i] != null)
                {
                    _leavesRootDropFromTopTwV[i].Kill(false);
                    _leavesRootDropFromTopTwV[i] = null;
                }

                rectTransform = m_SpriteFrameAniScp[index].gameObject.GetComponent<RectTransform>();
                pos.x = i % 2 == 0 ? 2 : 1;
                pos.y = _leavesRTWillDropPstY[row];
                rectTransform.anchoredPosition = pos;
                delay += UnityEngine.Random.Range(0f, m_LeavesDropSpaceTime);
                rectTransform.gameObject.SetActive(true);
                _leavesRootDropFromTopTw[i] = rectTransform.DOAnchorPosY(_leavesRTDefaultPstY[row], m_LeavesDropFromTopTime).SetDelay(delay);
                rectTransform = m_SpriteFrameAniScpV[index].gameObject.GetComponent<RectTransform>();
                rectTransform.anchoredPosition = pos;
                rectTransform.gameObject.SetActive(true);
                _leavesRootDropFromTopTwV[i] = rectTransform.DOAnchorPosY(_leavesRTDefaultPstY[row], m_LeavesDropFromTopTime).SetDelay(delay);
                index++;
                row++;
            }

            // The wait uses the gap total built up by the second half, since it restarts at the
            // wrap. ResetLeavesPosition then kills the tweens and puts every leaf at rest.
            yield return new WaitForSeconds(delay + m_LeavesDropFromTopTime);
            ResetLeavesPosition();
        }

        /// <summary>
        /// The guard lets leafIndex run from 0 to m_LeavesMaxCount inclusive; it is then shifted
        /// past the cell animators. The level picks the frames through 1 &lt;&lt; level, and the
        /// clover child is hidden while the tree animates.
        /// </summary>
        internal void PlayLeafAnimation(int leafIndex, int level)
        {
            if (leafIndex < 0 || leafIndex > m_LeavesMaxCount)
            {
                return;
            }

            leafIndex += m_SpriteImg.Length;
            StopFrameAnimation(leafIndex);
            PlayFrameAnimation(leafIndex, (FrameAniType)(1 << level));
            if (m_SpriteFrameAniScp[leafIndex].transform.childCount > 0)
            {
                m_SpriteFrameAniScp[leafIndex].transform.GetChild(0).gameObject.SetActive(false);
                m_SpriteFrameAniScpV[leafIndex].transform.GetChild(0).gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// The first count leaves show the first tree frame with the clover child visible. Every
        /// animator from there to the end of the array shows the last frame with the clover hidden.
        /// Returns an animator index, not a count: with 36 cells and count 10 it returns 46.
        /// </summary>
        internal int ShowLeaves(int count, int level)
        {
            count = Mathf.Clamp(count, 0, m_LeavesMaxCount);
            Sprite[] sprites = GetTreeSprites(level);
            int end = m_SpriteImg.Length + count;
            for (int i = m_SpriteImg.Length; i < end; i++)
            {
                StopFrameAnimation(i);
                // Clearing the frame list makes the animator show the still sprite set below,
                // because PlayFrameAnimation and StopFrameAnimation both check for frames.
                m_SpriteFrameAniScp[i].SpriteFrames = null;
                m_SpriteFrameAniScpV[i].SpriteFrames = null;
                m_SpriteFrameAniScp[i].GetComponent<Image>().sprite = sprites[0];
                m_SpriteFrameAniScpV[i].GetComponent<Image>().sprite = sprites[0];
                if (m_SpriteFrameAniScp[i].transform.childCount > 0)
                {
                    m_SpriteFrameAniScp[i].transform.GetChild(0).gameObject.SetActive(true);
                    m_SpriteFrameAniScp[i].transform.GetChild(0).GetComponent<Image>().sprite = sprites[2];
                    m_SpriteFrameAniScpV[i].transform.GetChild(0).gameObject.SetActive(true);
                    m_SpriteFrameAniScpV[i].transform.GetChild(0).GetComponent<Image>().sprite = sprites[2];
                }
            }

            // Starts at the animator right after the shown leaves and runs to the end of the
            // array.
            for (int i = end; i < m_SpriteFrameAniScp.Length; i++)
            {
                StopFrameAnimation(i);
                m_SpriteFrameAniScp[i].SpriteFrames = null;
                m_SpriteFrameAniScpV[i].SpriteFrames = null;
                m_SpriteFrameAniScp[i].GetComponent<Image>().sprite = sprites[1];
                m_SpriteFrameAniScpV[i].GetComponent<Image>().sprite = sprites[1];
                if (m_SpriteFrameAniScp[i].transform.childCount > 0)
                {
                    m_SpriteFrameAniScp[i].transform.GetChild(0).gameObject.SetActive(false);
                    m_SpriteFrameAniScpV[i].transform.GetChild(0).gameObject.SetActive(false);
                }
            }

            return end;
        }

        /// <summary>
        /// Returns, in order, the first frame, the last frame and the clover for the level. Levels
        /// 2 and 4 pick yellow and blue; any other level falls back to green.
        /// </summary>
        private Sprite[] GetTreeSprites(int level)
        {
            FrameAniType type = (FrameAniType)(1 << level);
            Sprite[] sprites = new Sprite[3];
            switch (type)
            {
                case FrameAniType.Level4ForBlue:
                    sprites[0] = m_FrameAniTreeBlue[0];
                    sprites[1] = m_FrameAniTreeBlue[m_FrameAniTreeBlue.Count - 1];
                    sprites[2] = m_CloverRes[2];
                    break;
                case FrameAniType.Level2ForYellow:
                    sprites[0] = m_FrameAniTreeYellow[0];
                    sprites[1] = m_FrameAniTreeYellow[m_FrameAniTreeYellow.Count - 1];
                    sprites[2] = m_CloverRes[1];
                    break;
                case FrameAniType.Level1ForGreen:
                default:
                    sprites[0] = m_FrameAniTreeGreen[0];
                    sprites[1] = m_FrameAniTreeGreen[m_FrameAniTreeGreen.Count - 1];
                    sprites[2] = m_CloverRes[0];
                    break;
            }

            return sprites;
        }

        /// <summary>
        /// Checks the serialized grid size, not _sideMax, so hidden cells outside the visible
        /// square still pass.
        /// </summary>
        private bool IsInGrid(int horizontalIndex, int verticalIndex)
        {
            if (0 <= horizontalIndex && horizontalIndex < m_SpriteHorizontalMax && 0 <= verticalIndex && verticalIndex < m_SpriteVerticalMax)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Kills a cell's move, scale and rotate tweens in both sets without completing them, and
        /// clears the slots. The cell stays wherever the tweens left it, so callers set its
        /// position and scale afterwards.
        /// </summary>
        private void StopSpriteTweens(int index)
        {
            if (_spriteDropCor[index] != null)
            {
                StopCoroutine(_spriteDropCor[index]);
                _spriteDropCor[index] = null;
            }

            if (_spriteMoveTw[index] != null)
            {
                _spriteMoveTw[index].Kill(false);
                _spriteMoveTw[index] = null;
            }

            if (_spriteMoveTwV[index] != null)
            {
                _spriteMoveTwV[index].Kill(false);
                _spriteMoveTwV[index] = null;
            }

            if (_spriteScaleTw[index] != null)
            {
                _spriteScaleTw[index].Kill(false);
                _spriteScaleTw[index] = null;
            }

            if (_spriteScaleTwV[index] != null)
            {
                _spriteScaleTwV[index].Kill(false);
                _spriteScaleTwV[index] = null;
            }

            if (_spriteRotateTw[index] != null)
            {
                _spriteRotateTw[index].Kill(false);
                _spriteRotateTw[index] = null;
            }

            if (_spriteRotateTwV[index] != null)
            {
                _spriteRotateTwV[index].Kill(false);
                _spriteRotateTwV[index] = null;
            }
        }

        /// <summary>
        /// An animator that is playing is stopped and hidden. Per-cell overlays are hidden even
        /// when not playing. Indices past the array are ignored.
        /// </summary>
        private void StopFrameAnimation(int index)
        {
            if (m_SpriteFrameAniScp != null && m_SpriteFrameAniScp.Length > index)
            {
                if (m_SpriteFrameAniScp[index].SpriteFrames != null && m_SpriteFrameAniScp[index].Length > 0)
                {
                    if (m_SpriteFrameAniScp[index].IsPlaying || m_SpriteFrameAniScpV[index].IsPlaying)
                    {
                        m_SpriteFrameAniScp[index].Stop();
                        m_SpriteFrameAniScpV[index].Stop();
                        m_SpriteFrameAniScp[index].gameObject.SetActive(false);
                        m_SpriteFrameAniScpV[index].gameObject.SetActive(false);
                    }
                }

                if (index < m_SpriteImg.Length)
                {
                    m_SpriteFrameAniScp[index].gameObject.SetActive(false);
                    m_SpriteFrameAniScpV[index].gameObject.SetActive(false);
                }
            }
        }

        /// <summary>
        /// Loads the frame list and frame rate for the type into both animators without looping,
        /// and plays them if there are frames. Indices past the array are ignored.
        /// </summary>
        private void PlayFrameAnimation(int index, FrameAniType type)
        {
            if (m_SpriteFrameAniScp == null || m_SpriteFrameAniScp.Length <= index)
            {
                return;
            }

            switch (type)
            {
                case FrameAniType.Eliminate:
                    m_SpriteFrameAniScp[index].SpriteFrames = m_FrameAniEliminateSpts;
                    m_SpriteFrameAniScp[index].FPS = m_FrameFPSEliminate;
                    m_SpriteFrameAniScp[index].Loop = false;
                    m_SpriteFrameAniScpV[index].SpriteFrames = m_FrameAniEliminateSpts;
                    m_SpriteFrameAniScpV[index].FPS = m_FrameFPSEliminate;
                    m_SpriteFrameAniScpV[index].Loop = false;
                    break;
                case FrameAniType.Explosion:
                    m_SpriteFrameAniScp[index].SpriteFrames = m_FrameAniExplosionSpts;
                    m_SpriteFrameAniScp[index].FPS = m_FrameFPSExplosion;
                    m_SpriteFrameAniScp[index].Loop = false;
                    m_SpriteFrameAniScpV[index].SpriteFrames = m_FrameAniExplosionSpts;
                    m_SpriteFrameAniScpV[index].FPS = m_FrameFPSExplosion;
                    m_SpriteFrameAniScpV[index].Loop = false;
                    break;
                case FrameAniType.Level1ForGreen:
                    m_SpriteFrameAniScp[index].SpriteFrames = m_FrameAniTreeGreen;
                    m_SpriteFrameAniScp[index].FPS = m_FrameFPSTree;
                    m_SpriteFrameAniScp[index].Loop = false;
                    m_SpriteFrameAniScpV[index].SpriteFrames = m_FrameAniTreeGreen;
                    m_SpriteFrameAniScpV[index].FPS = m_FrameFPSTree;
                    m_SpriteFrameAniScpV[index].Loop = false;
                    break;
                case FrameAniType.Level2ForYellow:
                    m_SpriteFrameAniScp[index].SpriteFrames = m_FrameAniTreeYellow;
                    m_SpriteFrameAniScp[index].FPS = m_FrameFPSTree;
                    m_SpriteFrameAniScp[index].Loop = false;
                    m_SpriteFrameAniScpV[index].SpriteFrames = m_FrameAniTreeYellow;
                    m_SpriteFrameAniScpV[index].FPS = m_FrameFPSTree;
                    m_SpriteFrameAniScpV[index].Loop = false;
                    break;
                case FrameAniType.Level4ForBlue:
                    m_SpriteFrameAniScp[index].SpriteFrames = m_FrameAniTreeBlue;
                    m_SpriteFrameAniScp[index].FPS = m_FrameFPSTree;
                    m_SpriteFrameAniScp[index].Loop = false;
                    m_SpriteFrameAniScpV[index].SpriteFrames = m_FrameAniTreeBlue;
                    m_SpriteFrameAniScpV[index].FPS = m_FrameFPSTree;
                    m_SpriteFrameAniScpV[index].Loop = false;
                    break;
                case FrameAniType.RightWin:
                    m_SpriteFrameAniScp[index].SpriteFrames = m_FrameAniRightWin;
                    m_SpriteFrameAniScp[index].FPS = m_FrameFPSRightWin;
                    m_SpriteFrameAniScp[index].Loop = false;
                    m_SpriteFrameAniScpV[index].SpriteFrames = m_FrameAniRightWin;
                    m_SpriteFrameAniScpV[index].FPS = m_FrameFPSRightWin;
                    m_SpriteFrameAniScpV[index].Loop = false;
                    break;
                default:
                    break;
            }

            // With an unmatched type, the animator keeps its previous frames. A null frame list
            // is skipped.
            if (m_SpriteFrameAniScp[index].SpriteFrames != null && m_SpriteFrameAniScp[index].SpriteFrames.Count > 0)
            {
                m_SpriteFrameAniScp[index].gameObject.SetActive(true);
                m_SpriteFrameAniScp[index].Play(false);
                m_SpriteFrameAniScpV[index].gameObject.SetActive(true);
                m_SpriteFrameAniScpV[index].Play(false);
            }
        }

        /// <summary>
        /// Symbols are 1-based: symbol 3 maps to m_SpriteRes[2]. Values out of range, such as 0 or
        /// the -1 elimination mark, fall back to m_SpriteRes[0].
        /// </summary>
        private Sprite GetSymbolSprite(int symbol)
        {
            symbol--;
            if (0 <= symbol && symbol < m_SpriteRes.Length)
            {
                return m_SpriteRes[symbol];
            }

            return m_SpriteRes[0];
        }
    }
}
