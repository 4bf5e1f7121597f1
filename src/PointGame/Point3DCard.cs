/*
 * Drives one seat's 3D cards: dealing them face down, flipping them face up, flying them to the
 * table, a timed reveal of the fourth card and a swap shuffle, using DOTween tweens and
 * coroutines. Most entry points first call KillAllDotweener so no old tween, coroutine or drag
 * state competes with the new one. They then either place cards at once through _SetCardByIndex or
 * _SetCardRoseByIndex, or animate through _MoveCardToDestByIndex and finish in an OnComplete
 * callback. _cardHandCache holds the last card values, _cardFakeIndex the display permutation and
 * _cardOriginPosition the layout slots captured in Init, which has to run first. Point3DController
 * supplies meshes, badge materials and the middle pile counts.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace PointGame
{
    /// <summary>
    /// One instance per seat. Its card children in m_Cards are addressed by slot index 0..Length-1,
    /// and several paths assume exactly four, with slot 3 treated as the separately revealed fourth
    /// card.
    /// </summary>
    sealed class Point3DCard : MonoBehaviour
    {
        #region 卡牌

        /// <summary>
        /// Drag/click helper for the fourth card; Init wires its onClick to _CardDragScpClickEvent,
        /// and every cleanup calls ResetCard on it.
        /// </summary>
        [SerializeField]
        UIPointDragCard m_CardDragScp;

        /// <summary>
        /// Root of the two point badges that RenderCircleValue shows when cards are face up and
        /// _HiddenCircleRoot hides when they are face down or flown away.
        /// </summary>
        [Header("CardPoint")]
        [SerializeField]
        GameObject m_CircleRootGo;
        /// <summary>
        /// Left badge text: the sum of cards 0 and 1, reduced mod 10.
        /// </summary>
        [SerializeField]
        TextMesh m_CircleLeftText;
        /// <summary>
        /// Right badge text: the sum of cards 2 to the end, reduced mod 10.
        /// </summary>
        [SerializeField]
        TextMesh m_CircleRightText;
        #endregion

        #region 卡牌游戏对象
        /// <summary>
        /// The card objects; their local positions at Init time become the resting slots in
        /// _cardOriginPosition.
        /// </summary>
        [Header("Card")]
        [SerializeField]
        GameObject[] m_Cards;
        #endregion

        #region 游戏刻画
        /// <summary>
        /// Local pose card 3 snaps to after its close-up, where the drag helper is revealed and a
        /// click is awaited.
        /// </summary>
        [Header("CardPeek")]
        [SerializeField]
        Transform m_CardFourthFlyToMeTf;
        /// <summary>
        /// Local pose card 3 first flies to during Flyer4thCardForMe, held for
        /// _CARD_FOURTH_FLY_FACE_TIME_.
        /// </summary>
        [SerializeField]
        Transform m_CardFourthFlyToMeCloseTf;

        /// <summary>
        /// Local pose card 3 is thrown to in _DelaySendCardForMeBack; it also anchors the arc
        /// midpoint when the card flies home in _DelayReSendAgain.
        /// </summary>
        [SerializeField]
        Transform m_CardFourthFlyBackTf;

        /// <summary>
        /// Start pose for card 3 when the fourth card is not the first shown; it is copied onto the
        /// card before the throw coroutine starts.
        /// </summary>
        [SerializeField]
        Transform m_CardFourthFlyOtherPlayerTf;

        [SerializeField]
        bool m_bIsPlayer = false;
        #endregion

        #region 游戏时的特效部分
        /// <summary>
        /// Particle effect played while the thrown fourth card sits on the table; every cleanup
        /// stops it and deactivates its object.
        /// </summary>
        [Header("CardEffect")]
        [SerializeField]
        ParticleSystem m_CardFlyTableEffect;
        #endregion

        #region 自己本局中用到的缓存数据
        /// <summary>
        /// 目前手中发送掉的卡牌索引
        /// 常用于重置功能。
        /// 数值表示是：0,1,2,3 附近的值。
        /// </summary>
        int _curSendedCard;
        //各个卡牌原始的数据数据缓存。
        int[] _cardHandCache;
        /// <summary>
        /// 手中卡牌的顺序索引值
        /// 常用于重置功能。
        /// </summary>
        int[] _cardFakeIndex;
        //卡牌发送进程中标识，为1则此时正在发送卡牌。
        //用于重置结算中。
        bool _bIsSendingCardNow = false;
        #endregion

        #region 局外自己的数据
        /// <summary>
        /// 其他节点Point3DController 控制器相关。
        /// 用于了解游戏中的横纵坐标。控制 卡牌的正反面状态。卡牌状态 等等
        /// </summary>
        Point3DController _3Dctr;
        /// <summary>
        /// 卡牌的原始位置
        /// 用于相对调整牌局卡牌整齐排牌
        /// </summary>
        Vector3[] _cardOriginPosition;
        /// <summary>
        /// 卡牌闪烁以及规则卡牌移动管理
        /// </summary>
        Tweener[] _cardTurnTWs;
        /// <summary>
        /// Per-card first leg of a move, from the current position to the jump point, filled by
        /// _MoveCardToDestByIndex.
        /// </summary>
        Tweener[] _cardJumpTWs;
        /// <summary>
        /// Per-card second leg, from the jump point to the final position; set only when the two
        /// positions differ.
        /// </summary>
        Tweener[] _cardJumpDelayTWs;
        #endregion

        #region 协程数据
        //第四张卡牌手动飞回
        Coroutine _cardFourthCor;
        //在第四张卡牌后的一小段时间内 
        //记录是否点击了
        bool _bIsDragCardClick = false;
        /// <summary>
        /// Killed and cleared by both cleanup methods alongside the other tween arrays.
        /// </summary>
        Tweener[] _cardXipaiTWs;
        /// <summary>
        /// Handle of the running _DiscoverOtherCards coroutine, kept so a cleanup can stop it.
        /// </summary>
        Coroutine _cardXipaiCor;
        /// <summary>
        /// Euler rotation for a face-up card; _SetCardRoseByIndex and the flip tweens use it.
        /// </summary>
        [SerializeField]
        Vector3 m_CardOpenRotation = new Vector3(0, 0, 0);
        /// <summary>
        /// Euler rotation for a face-down card, a half turn from the face-up one on the y axis.
        /// </summary>
        [SerializeField]
        Vector3 m_CardClosRotation = new Vector3(0, -180, 0);


        /// <summary>
        /// Sideways offset the two outer cards swing through during the swap shuffle: card 0 goes
        /// out by +offset, card 3 by -offset.
        /// </summary>
        [SerializeField]
        Vector3 m_CardXipaiOffsetPst = Vector3.zero;

        /// <summary>
        /// Seconds for one swap round; _DiscoverOtherCards also waits this long before snapping the
        /// cards back.
        /// </summary>
        [SerializeField]
        float m_CardXipaiTime = 1;
        #endregion

        #region 配置设置
        /// <summary>
        /// Stagger between cards in a flip: the card at slot i starts 0.2 * i seconds later, so
        /// slot 3 waits 0.6 s.
        /// </summary>
        static float _CARD_TURN_DELAYTIME_ = 0.2f;
        /// <summary>
        /// Total flip time; rotation runs the whole 0.25 s, and each move leg takes half of it.
        /// </summary>
        static float _CARD_TURN_TIME_ = 0.25f;
        /// <summary>
        /// Duration of table flights and sorting moves; six times this (3 s) is also the pause
        /// before the swap shuffle.
        /// </summary>
        static float _CARD_FLY_TIME_ = 0.5f;

        /// <summary>
        /// Offset added to the slot x for the flip's jump point.
        /// </summary>
        static float _CARD_TURN_AXIS_X_ = -0.06f;
        /// <summary>
        /// The flip's jump point uses these y and z values as absolute coordinates, not as offsets.
        /// </summary>
        static float _CARD_TURN_AXIS_Y_ = -0.06f;
        static float _CARD_TURN_AXIS_Z_ = -0.06f;

        /// <summary>
        /// Per-card depth step when cards are stacked on the table: card i of seat _index sits at
        /// (_index * 4 + i) * -0.0023 in z, so all seats' cards interleave without z-fighting.
        /// </summary>
        static float _CARD_OFFSET_AXIS_Z_ = -0.0023f;  //面朝上的有厚度设置
        /// <summary>
        /// Doubled and added to the midpoint z of a flight so the card arcs out of the table plane;
        /// -0.7 in total.
        /// </summary>
        static float _CARD_FLY_OFFSET_AXIS_Z_ = -0.35f;
        /// <summary>
        /// Depth step between sorted cards, -0.02 per slot, applied during the sort animation only.
        /// </summary>
        static float _CARD_SORT_OFFSET_AXIS_Z_ = -0.02f;


        /// <summary>
        /// Delay before the fourth card leaves for its close-up.
        /// </summary>
        static float _CARD_FOURTH_FLY_CACHE_TIME_ = 0.2f;
        static float _CARD_FOURTH_FLY_FACE_TIME_ = 0.5f;
        /// <summary>
        /// How long the fourth card waits for a click before flying home by itself.
        /// </summary>
        static float _CARD_FOURTH_WAIT_CLICK_TIME_ = 2.0f;
        static float _CARD_FOURTH_WAIT_FOR_FLY_TIME_ = 0.3f;

        /// <summary>
        /// Both the pause before the throw and the throw's duration.
        /// </summary>
        static float _CARD_FOURTH_CLICK_FLY_TO_TABLE_TIME_ = 0.1f;
        /// <summary>
        /// How long the thrown card rests on the table with the effect stopped before flying home.
        /// </summary>
        static float _CARD_FOURTH_CLICK_SHOW_IN_TABLE_TIME_ = 1.0f;
        /// <summary>
        /// Duration of the fourth card's flight back to its slot.
        /// </summary>
        static float _CARD_FOURTH_CLICK_FLY_BACK_TIME_ = 0.5f;
        #endregion


        /// <summary>
        /// Number of back-and-forth rounds in the swap shuffle.
        /// </summary>
        static float _CARD_XIPAI_COUNT_ = 4;
        /// <summary>
        /// Seat index, -1 until set; it also guards Init and scales the table stacking offset.
        /// </summary>
        int _index = -1;
        #region 功能接口
        #region  common
        /// <summary>
        /// 设置3d的下标
        /// </summary>
        /// <param name="index"></param>
        internal void SetIndex(int index)
        {
            // Setting a value other than -1 here makes any later Init return at once, leaving its
            // arrays unbuilt.
            _index = index;
        }
        #endregion

        #region IC Intial
        /// <summary>
        /// 每局初始化
        /// </summary>
        /// <param name="index">下标</param>
        /// <param name="_3Dctr">旋转主节点的坐标空间</param>
        internal void Init(int index, Point3DController _3Dctr)
        {
            // Init runs only while _index is -1, so a second call, or a call after SetIndex,
            // changes nothing.
            if (_index != -1) return;
            _index = index;
            // The tween arrays are sized to the card count because _MoveCardToDestByIndex indexes
            // them by card slot.
            _cardOriginPosition = new Vector3[this.m_Cards.Length];
            _cardTurnTWs = new Tweener[this.m_Cards.Length];
            _cardJumpTWs = new Tweener[this.m_Cards.Length];
            _cardJumpDelayTWs = new Tweener[this.m_Cards.Length];
            _curSendedCard = 0;
            this._3Dctr = _3Dctr;
            for (int i = 0; i < this._cardOriginPosition.Length; i++)
            {
                // The resting slots are captured from the current layout, so Init must run while
                // the cards are still in their placed positions.
                this._cardOriginPosition[i] = this.m_Cards[i].transform.localPosition;
            }
            if (m_CardDragScp != null)
            {
                m_CardDragScp.ResetCard();
                // The handler is cleared before it is added, so repeated setups never leave two
                // click handlers on the helper.
                m_CardDragScp.onClick = null;
                m_CardDragScp.onClick += this._CardDragScpClickEvent;
            }
            _bIsDragCardClick = false;
        }
        #endregion

        #region IC Send Card
        /// <summary>
        /// 自定义显示两张、三张或者4张背面朝上的卡牌
        /// </summary>
        internal void SendCardByIndex(bool bBack, int vIndex, int vCount, bool bTurnOver, float DelayTime, float RateTime, bool bWithOpen = false, bool last = false)
        {
            // Entry point for dealing a range of cards. Existing tweens are killed first, so cards
            // interrupted mid-flight are repositioned by the branches below rather than by their
            // old tweens.
            KillAllDotweener();
            if (!bBack)
            {
                // When bBack is false, three cards are first redrawn from the cache: face up if
                // values are cached, face down otherwise.
                ResetCardData(this._cardHandCache, 3);
            }

            //发牌中
            //游戏时发牌用。
            this._bIsSendingCardNow = true;

            // Range example: with four cards, vIndex 5 clamps to 3 and vCount 4 clamps to 1, so
            // only slot 3 is dealt and _curSendedCard becomes 4.
            vIndex = Mathf.Clamp(vIndex, 0, m_Cards.Length - 1);
            vCount = Mathf.Clamp(vCount, 0, m_Cards.Length - vIndex);
            _curSendedCard = vIndex + vCount;

            if (bTurnOver)
            {
                float i = 0f;
                Tweener tw = null;
                Vector3 jumpVal = Vector3.zero;
                for (int j = vIndex; j < vIndex + vCount; j++)
                {
                    // The jump point is halfway between where the card is and its slot, pulled
                    // toward the camera, so the card arcs in.
                    Vector3 jumpNormalVal = (this.m_Cards[j].gameObject.transform.localPosition + this._cardOriginPosition[j]) / 2f;
                    jumpNormalVal.z += _CARD_FLY_OFFSET_AXIS_Z_ * 2;
                    // Stagger example: DelayTime 0.5 and RateTime 0.2 for three cards give starts
                    // at 0.5, 0.7 and 0.9 s.
                    float fDelayTime = RateTime * i + DelayTime;
                    this._3Dctr.SetMidFakePokerCount(1);
                    // tw ends up as the last card's final leg, which starts latest, so the
                    // callback below runs after every card has landed.
                    tw = _MoveCardToDestByIndex(j, true, jumpNormalVal, this._cardOriginPosition[j], this.m_CardClosRotation, _CARD_TURN_TIME_, fDelayTime, DominoSoundId.DOMINO_SEND_CARD);
                    i++;

                }
                tw.OnComplete(delegate
                {
                    // The callback rewrites the range: any deal not starting at slot 3 settles
                    // slots 0..2, and a deal at slot 3 settles that card alone.
                    if (vIndex != 3)
                    {
                        vIndex = 0;
                        vCount = 3;
                    }
                    else
                    {
                        vIndex = 3;
                        vCount = 1;
                    }
                    if (bWithOpen)
                    {
                        // With bWithOpen the settled cards are flipped face up; when last is true
                        // and the range is slot 3, this takes the fourth-card close-up path in
                        // DiscoverCard.
                        DiscoverCard(vIndex, vCount, bTurnOver, last);
                    }
                    else
                    {
                        _SetCardByIndex(vIndex, vCount);
                    }
                    // Cleared only when the last tween completes, so FlyCardToTableByIndex treats
                    // the whole animated deal as still in progress.
                    this._bIsSendingCardNow = false;
                });
            }
            else
            {
                // Without animation the whole count is reported to the controller at once and the
                // cards are placed immediately.
                this._3Dctr.SetMidFakePokerCount(vCount);

                if (bWithOpen)
                {
                    _SetCardRoseByIndex(vIndex, vCount);
                }
                else
                {
                    _SetCardByIndex(vIndex, vCount);
                }
                this._bIsSendingCardNow = false;
            }


        }

        /// <summary>
        /// 有飞牌的显示4张卡牌
        /// </summary>
        internal void SendCard(bool bBack, int vIndex, int vCount, bool bTurnOver, float DelayTime, float RateTime, bool bWithOpen = false, bool last = false)
        {
            // Same sequence as SendCardByIndex: kill tweens, optionally redraw three cached cards,
            // clamp the range, then deal animated or placed at once.
            KillAllDotweener();
            if (!bBack)
            {
                ResetCardData(this._cardHandCache, 3);
            }

            this._bIsSendingCardNow = true;

            vIndex = Mathf.Clamp(vIndex, 0, m_Cards.Length - 1);
            vCount = Mathf.Clamp(vCount, 0, m_Cards.Length - vIndex);
            _curSendedCard = vIndex + vCount;

            if (bTurnOver)
            {
                float i = 0f;
                Tweener tw = null;
                Vector3 jumpVal = Vector3.zero;
                for (int j = vIndex; j < vIndex + vCount; j++)
                {
                    // Arc midpoint between the current position and the slot, lifted by twice the
                    // fly offset in z.
                    Vector3 jumpNormalVal = (this.m_Cards[j].gameObject.transform.localPosition + this._cardOriginPosition[j]) / 2f;
                    jumpNormalVal.z += _CARD_FLY_OFFSET_AXIS_Z_ * 2;
                    float fDelayTime = RateTime * i + DelayTime;
                    this._3Dctr.SetMidFakePokerCount(1);
                    tw = _MoveCardToDestByIndex(j, true, jumpNormalVal, this._cardOriginPosition[j], this.m_CardClosRotation, _CARD_TURN_TIME_, fDelayTime, DominoSoundId.DOMINO_SEND_CARD);
                    i++;

                }
                // Fires after the last dealt card lands; it settles slots 0..2, or slot 3 alone
                // when dealing started there.
                tw.OnComplete(delegate
                {
                    if (vIndex != 3)
                    {
                        vIndex = 0;
                        vCount = 3;
                    }
                    else
                    {
                        vIndex = 3;
                        vCount = 1;
                    }
                    if (bWithOpen)
                    {
                        DiscoverCard(vIndex, vCount, bTurnOver, last);
                    }
                    else
                    {
                        _SetCardByIndex(vIndex, vCount);
                    }
                    this._bIsSendingCardNow = false;
                });
            }
            else
            {
                // Immediate placement path; the sending flag drops right after.
                this._3Dctr.SetMidFakePokerCount(vCount);

                if (bWithOpen)
                {
                    _SetCardRoseByIndex(vIndex, vCount);
                }
                else
                {
                    _SetCardByIndex(vIndex, vCount);
                }
                this._bIsSendingCardNow = false;
            }
        }
        #endregion

        #region IC0  发牌内部
        /// <summary>
        /// 根据卡牌数值，显示卡牌
        /// </summary>
        void _SetCardByIndexValue(int indexVal, UnityEngine.Vector3 destVal, UnityEngine.Vector3 tRotation)
        {
            // Parks every card at the table point, stacked by seat and slot in z, then deactivates
            // them all. The indexVal argument is not read.
            UnityEngine.Vector3 normalVal = destVal;
            for (int i = m_Cards.Length - 1; i >= 0; i--)
            {
                normalVal = destVal;
                normalVal.z += _CARD_OFFSET_AXIS_Z_ * (_index * 4 + i);
                this.m_Cards[i].transform.localPosition = normalVal;
                this.m_Cards[i].transform.localRotation = UnityEngine.Quaternion.Euler(tRotation);
                // Seat objects whose name ends in "0" get their cards reset to unit scale here,
                // undoing the 1.3 scale that face-up placement gives them.
                if (this.gameObject.name.EndsWith("0"))
                {
                    m_Cards[i].transform.localScale = UnityEngine.Vector3.one;
                }
                this.m_Cards[i].SetActive(false);
            }
            this._3Dctr.HideMidFakePokerCount(4);
            _HiddenCircleRoot();
        }


        /// <summary>
        /// 按照数字设置卡牌资源，（差:卡牌资源）
        /// </summary>
        internal void ChangeCardMeshBySocre(int[] indexs)
        {



            // Chooses which card object shows which value and stores that choice in
            // _cardFakeIndex, starting from the identity order.
            int length = indexs.Length;
            _cardFakeIndex = new int[length];
            for (int i = 0; i < length; i++)
            {
                _cardFakeIndex[i] = i;
            }
            if (_cardHandCache == null)
            {
                // With no cached hand, each slot swaps with a random slot, scrambling which object
                // shows which value.
                int c = 0;
                int d = 0;
                for (int i = 0; i < length; i++)
                {
                    c = UnityEngine.Random.Range(0, length);
                    d = _cardFakeIndex[c];
                    _cardFakeIndex[c] = _cardFakeIndex[i];
                    _cardFakeIndex[i] = d;


                }


            }
            else
            {

                // With a cached hand, each new value found at cache position j swaps fake entries
                // i and j. Example: cache [4,7] and new [4,7] only swap entries with themselves,
                // so the order stays [0,1].
                int increaseCount = 0;

                for (int i = 0; i < length; i++)
                {
                    for (int j = 0; j < _cardHandCache.Length; j++)
                    {
                        if (_cardHandCache[j] == indexs[i])
                        {
                            increaseCount = _cardFakeIndex[i];
                            _cardFakeIndex[i] = _cardFakeIndex[j];
                            _cardFakeIndex[j] = increaseCount;
                            break;
                        }
                    }
                }
            }

            // Card object i shows value indexs[_cardFakeIndex[i]]; _SortCard later moves object i
            // to slot _cardFakeIndex[i], so each slot ends up showing its own value.
            int[] sortValues = new int[length];
            for (int i = 0; i < length; i++)
            {
                sortValues[i] = indexs[_cardFakeIndex[i]];
            }
            _SetCardByIndexMesh(sortValues);

            // The cache stores the unpermuted values, which SortCardOperate and RenderCircleValue
            // read by slot.
            _cardHandCache = indexs.Clone() as int[];
        }

        /// <summary>
        /// 刷新卡牌状态
        /// 用于重置玩牌界面中的卡牌突然刷新
        /// 例如来回切换的时候。
        /// </summary>
        /// <param name="indexs">卡牌资源index</param>
        /// <param name="count">卡牌个数数量</param>
        internal void ResetCardData(int[] indexs, int count)
        {
            // Resynchronises the hand without animation. The clamped count goes to the controller
            // only when it differs from the stored count.
            count = Mathf.Clamp(count, 0, m_Cards.Length);
            if (this._curSendedCard != count)
            {
                this._3Dctr.SetMidFakePokerCount(count);
                this._curSendedCard = count;
            }
            if (indexs == null)
            {
                // No new values: cached values are redrawn face up over the first count slots, or
                // without a cache the cards are shown face down.
                if (this._cardHandCache != null)
                {

                    this._SetCardByIndexMesh(this._cardHandCache);
                    this._SetCardRoseByIndex(0, count);
                }
                else
                {
                    this._SetCardByIndex(0, count);
                }
            }
            else
            {
                // New values replace the cache, and all of them are shown face up regardless of
                // count.
                this._cardHandCache = indexs.Clone() as int[];
                if (indexs != null)
                {
                    this._SetCardByIndexMesh(indexs);
                    this._SetCardRoseByIndex(0, indexs.Length);
                }
                else
                {
                    this._SetCardByIndex(0, count);
                }


            }
        }
        #endregion

        #region IC1 显示卡牌
        /// <summary>
        /// Flips cards face down. Unlike DiscoverCard, _curSendedCard takes the raw count before
        /// clamping, not index + count.
        /// </summary>
        internal void DiscoverChipiResult(int index, int count, bool bTurnOver)
        {
            KillAllDotweener();
            _curSendedCard = count;
            index = Mathf.Clamp(index, 0, m_Cards.Length - 1);
            count = Mathf.Clamp(count, 0, m_Cards.Length - index);
            if (bTurnOver)
            {
                Tweener tw = null;

                for (int i = index; i < index + count; i++)
                {
                    // The jump point keeps the slot x, shifted slightly, but takes absolute y and
                    // z from the turn constants.
                    Vector3 jumpNormalVal = new Vector3(this._cardOriginPosition[i].x + _CARD_TURN_AXIS_X_, _CARD_TURN_AXIS_Y_, _CARD_TURN_AXIS_Z_);
                    // The delay uses the absolute slot, so flipping slot 3 alone still waits 0.6
                    // s.
                    float fDelayTime = _CARD_TURN_DELAYTIME_ * i;
                    tw = _MoveCardToDestByIndex(i, true, jumpNormalVal, this._cardOriginPosition[i], this.m_CardClosRotation, _CARD_TURN_TIME_, fDelayTime, DominoSoundId.DOMINO_NONE);
                }
                // Once the last flip ends, the cards are snapped face down into their slots and
                // the badges are hidden.
                tw.OnComplete(delegate
                {
                    _SetCardByIndex(index, count);
                });
            }
            else
            {
                _SetCardByIndex(index, count);
            }
        }
        /// <summary>
        /// 显示卡牌
        /// </summary>
        /// <param name="index">显示卡牌index</param>
        /// <param name="count">显示卡牌数量</param>
        /// <param name="bTurnOver">是否翻转</param>
        internal void DiscoverCard(int index, int count, bool bTurnOver, bool isFourthCard = false)
        {
            // Flips cards face up. A turn over from slot 0, or any turn over that is not a
            // fourth-card request, plays the flip animation; a fourth-card request starting later
            // diverts to the close-up coroutine.
            KillAllDotweener();
            index = Mathf.Clamp(index, 0, m_Cards.Length - 1);
            count = Mathf.Clamp(count, 0, m_Cards.Length - index);
            _curSendedCard = index + count;

            if (bTurnOver)
            {
                if (index == 0 || !isFourthCard)
                {
                    // One flip sound plays for the whole group instead of one per card.
                    MonoSingleton<SoundManager>.GetInstance().PlayEffect(MonoSingleton<LocManager>.GetInstance().GetSoundName(DominoSoundId.DOMINO_FLIPPING_CARDS));
                    Tweener tw = null;
                    for (int i = index; i < index + count; i++)
                    {
                        Vector3 jumpNormalVal = new Vector3(this._cardOriginPosition[i].x + _CARD_TURN_AXIS_X_, _CARD_TURN_AXIS_Y_, _CARD_TURN_AXIS_Z_);
                        float fDelayTime = _CARD_TURN_DELAYTIME_ * i;
                        tw = _MoveCardToDestByIndex(i, true, jumpNormalVal, this._cardOriginPosition[i], this.m_CardOpenRotation, _CARD_TURN_TIME_, fDelayTime, DominoSoundId.DOMINO_NONE);

                    }
                    // After the last flip, the cards are set face up, the badges are drawn and the
                    // sort animation runs when a permutation exists.
                    tw.OnComplete(delegate
                    {
                        _SetCardRoseByIndex(index, count);
                        _SortCard();
                    });
                }
                else
                {
                    // Any earlier fourth-card coroutine is stopped first, so only one sequence
                    // moves card 3.
                    if (this._cardFourthCor != null) StopCoroutine(this._cardFourthCor);
                    this._cardFourthCor = StartCoroutine(Flyer4thCardForMe());
                    return;
                }
            }
            else
            {
                _SetCardRoseByIndex(index, count);
            }
        }
        #endregion

        #region IC2 飞牌
        /// <summary>
        /// 手上的卡牌全部飞走
        /// 将卡牌隐藏
        /// </summary>
        internal void CardFlyToTableSimple()
        {
            // Hides the whole seat object at once, with no flight.
            this.gameObject.SetActive(false);
        }

        /// <summary>
        /// 手上的卡牌飞到桌面中
        /// </summary>
        /// <param name="indexVal">当前玩家的index</param>
        /// <param name="vTablePos">桌面中的坐标</param>
        internal bool FlyCardToTableByIndex(int indexVal, UnityEngine.Vector3 vTablePos)
        {
            // Acts only while a deal is in progress, and the return value reports whether a table
            // flight started. Cards already counted as sent are redrawn at rest and false is
            // returned; with none sent, the cards fly at once and true is returned.
            if (this._bIsSendingCardNow)
            {
                this.KillAllDotweener();
                if (this._curSendedCard > 0)
                {
                    this.ResetCardData(this._cardHandCache, this._curSendedCard);

                    return false;
                }
                else
                {
                    this.FlyToTableByIndex(indexVal, vTablePos, false);
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// 将卡牌飞到桌子上
        /// </summary>
        /// <param name="indexVal">显示卡牌下标</param>
        /// <param name="vTablePos">桌面中卡牌位置</param>
        /// <param name="jump">是否执行隔牌飞走操作</param>
        internal void FlyToTableByIndex(int indexVal, UnityEngine.Vector3 vTablePos, bool jump)
        {
            // Dropping the cache and permutation means the next ChangeCardMeshBySocre shuffles
            // from scratch.
            KillAllDotweener();
            this._cardFakeIndex = null;
            this._cardHandCache = null;
            UnityEngine.Transform parentTF = this.m_Cards[0].transform.parent;
            // The world table point is converted into the card parent's local space because every
            // card tween moves in local coordinates.
            UnityEngine.Vector3 targetPos = parentTF.InverseTransformPoint(vTablePos);
            // Cards land with the parent's rotation but the face-down y angle.
            UnityEngine.Vector3 turnRotation = parentTF.localRotation.eulerAngles;
            turnRotation.y = this.m_CardClosRotation.y;
            if (jump)
            {
                UnityEngine.Vector3 normalVal = targetPos;
                Tweener tw = null;
                Tweener tweens = null;
                // Walking from the last card down means the first tween kept in tw belongs to the
                // highest moving slot, which has the largest delay and so lands last.
                for (int i = m_Cards.Length - 1; i >= 0; i--)
                {
                    normalVal = targetPos;
                    normalVal.z += _CARD_OFFSET_AXIS_Z_ * (_index * 4 + i);
                    UnityEngine.Vector3 dis = m_Cards[i].transform.localPosition - normalVal;
                    // Cards already within 0.0357 of their table spot are snapped there without a
                    // tween.
                    if (UnityEngine.Vector3.Distance(m_Cards[i].transform.localPosition, normalVal) > 0.0357f)
                    {
                        dis = (m_Cards[i].transform.localPosition + normalVal) / 2;
                        dis.z += _CARD_FLY_OFFSET_AXIS_Z_ * 2;
                    }
                    else
                    {
                        m_Cards[i].transform.localPosition = normalVal;
                        continue;
                    }
                    float fDelayTime = _CARD_TURN_DELAYTIME_ * i;
                    tweens = _MoveCardToDestByIndex(i, true, dis, normalVal, turnRotation, _CARD_FLY_TIME_, fDelayTime, DominoSoundId.DOMINO_NONE);


                    if (null == tw)
                    {
                        tw = tweens;
                    }
                }
                tw.OnComplete(delegate
                {
                    // When the last flight ends, all cards are parked and hidden at the table
                    // point.
                    _SetCardByIndexValue(indexVal, targetPos, turnRotation);
                });
            }
            else
            {
                _SetCardByIndexValue(indexVal, targetPos, turnRotation);
            }
            // Reset on both paths, even while jump tweens are still flying.
            this._curSendedCard = 0;
            this._cardHandCache = null;
        }

        #endregion

        #region IC4 卡牌正反面
        /// <summary>
        /// 设置卡牌面朝上
        /// </summary>
        /// <param name="vIndex">卡牌下标</param>
        /// <param name="vCount">朝上数量</param>
        void _SetCardRoseByIndex(int vIndex, int vCount)
        {
            // Snaps slots vIndex..vIndex+vCount-1 face up into their resting slots, then redraws
            // the badges from the cache.
            if (m_Cards != null)
            {
                for (int i = vIndex; i < vIndex + vCount; i++)
                {
                    this.m_Cards[i].SetActive(true);
                    this.m_Cards[i].GetComponent<UnityEngine.Transform>().localRotation = UnityEngine.Quaternion.Euler(m_CardOpenRotation);
                    this.m_Cards[i].GetComponent<UnityEngine.Transform>().localPosition = this._cardOriginPosition[i];
                    if (this.gameObject.name.EndsWith("0"))
                    {
                        // Face-up cards on a seat whose name ends in "0" are enlarged to 1.3;
                        // table parking scales them back to 1.
                        m_Cards[i].GetComponent<UnityEngine.Transform>().localScale = new UnityEngine.Vector3(1.3f, 1.3f, 1.3f);
                    }
                }
                RenderCircleValue();
            }
        }
        /// <summary>
        /// 设置卡牌背面朝上
        /// </summary>
        /// <param name="vIndex">卡牌下标</param>
        /// <param name="vCount">朝上数量</param>
        void _SetCardByIndex(int vIndex, int vCount)
        {
            // Snaps the range face down into the resting slots and hides the badges, since
            // face-down values must not be summed on screen.
            if (m_Cards != null)
            {
                for (int i = vIndex; i < vIndex + vCount; i++)
                {
                    this.m_Cards[i].SetActive(true);
                    this.m_Cards[i].GetComponent<UnityEngine.Transform>().localRotation = UnityEngine.Quaternion.Euler(m_CardClosRotation);
                    this.m_Cards[i].GetComponent<UnityEngine.Transform>().localPosition = this._cardOriginPosition[i];
                    if (this.gameObject.name.EndsWith("0"))
                    {
                        m_Cards[i].GetComponent<UnityEngine.Transform>().localScale = new UnityEngine.Vector3(1.3f, 1.3f, 1.3f);
                    }
                }
                _HiddenCircleRoot();
            }
        }
        #endregion

        #region IC5 卡片摇晃
        /// <summary>
        /// 掀牌操作，显示数值
        /// </summary>
        internal void ChipsCardValue()
        {
            // The swap shuffle addresses slots 0 and 3 directly, so it runs only when there are
            // exactly four cards.
            if (this.m_Cards == null || this.m_Cards.Length != 4) return;
            KillAllDotweener();
            // Unity cannot start a coroutine on an inactive object, so a hidden seat skips the
            // shuffle.
            if (!this.gameObject.activeSelf) return;
            this._cardXipaiCor = StartCoroutine(_DiscoverOtherCards());
        }
        /// <summary>
        /// 显示掀牌内容
        /// </summary>
        void ShowCardValue(int[] vCardValues)
        {
            // Assigns meshes slot by slot for as many values as are given; the slots after them
            // keep their current meshes.
            for (int i = 0; i < vCardValues.Length; i++)
            {
                m_Cards[i].GetComponent<MeshFilter>().mesh = this._3Dctr.GetPokerMesh(vCardValues[i]);
            }
        }
        /// <summary>
        /// 掀牌操作
        /// </summary>
        internal void ChipsShowCardValue()
        {
            // Same guard and start sequence as ChipsCardValue.
            if (m_Cards == null || m_Cards.Length != 4)
                return;
            KillAllDotweener();

            if (!this.gameObject.activeSelf) return;
            this._cardXipaiCor = StartCoroutine(_DiscoverOtherCards());
        }
        /// <summary>
        /// 展示所有卡牌，但是不显示其内容
        /// </summary>
        /// <param name="handCards">显示的卡牌整个列表</param>
        /// <param name="count">显示卡牌的头部index</param>
        internal void SetCardShowAll(int[] handCards, int count)
        {
            // Same sequence as ResetCardData: sync the count with the controller, then show cached
            // or new values face up, or face-down cards when nothing is cached.
            count = Mathf.Clamp(count, 0, m_Cards.Length);
            if (this._curSendedCard != count)
            {
                this._3Dctr.SetMidFakePokerCount(count);
                this._curSendedCard = count;
            }
            if (handCards == null)
            {
                if (this._cardHandCache != null)
                {

                    this._SetCardByIndexMesh(this._cardHandCache);
                    this._SetCardRoseByIndex(0, count);
                }
                else
                {
                    this._SetCardByIndex(0, count);
                }
            }
            else
            {
                this._cardHandCache = handCards.Clone() as int[];
                if (handCards != null)
                {
                    this._SetCardByIndexMesh(handCards);
                    this._SetCardRoseByIndex(0, handCards.Length);
                }
                else
                {
                    this._SetCardByIndex(0, count);
                }


            }

        }

        /// <summary>
        /// 通过回合信息来确定如何翻牌
        /// </summary>
        /// <param name="isMe"></param>
        internal void ShowActionBrun(int addActionVal, bool isMe, bool jump, bool bIsFirstCard)
        {
            // With no cached hand, a four-value array is built with only slot 3 filled, so slots
            // 0..2 get the mesh for value 0.
            if (this._cardHandCache == null || this._cardHandCache.Length == 0)
            {
                int[] values = new int[4];
                values[3] = addActionVal;
                _SetCardByIndexMesh(values);
            }
            // A jump sends card 3 through the throw-and-return sequence instead of a plain flip.
            if (jump)
            {
                if (m_CardDragScp != null)
                {
                    m_CardDragScp.ResetCard();
                }
                _bIsDragCardClick = false;
                if (this._cardFourthCor != null) StopCoroutine(this._cardFourthCor);
                if (!bIsFirstCard)
                {
                    // If this is not the first card shown, card 3 starts from the other-player
                    // pose before it is thrown.
                    m_Cards[3].transform.localPosition = m_CardFourthFlyOtherPlayerTf.localPosition;
                    m_Cards[3].transform.localRotation = m_CardFourthFlyOtherPlayerTf.localRotation;
                }
                this._cardFourthCor = StartCoroutine(_DelaySendCardForMeBack());
                return;
            }
            else
            {
                // Without a jump, slot 3 is flipped; isFourthCard stays false, so the normal flip
                // path runs.
                DiscoverCard(3, 1, isMe);
            }
        }

        /// <summary>
        /// 展示所有卡牌，但是不显示其内容 + 掀牌操作
        /// </summary>
        internal void DiscoverAllCard(int[] handcards, bool isPlayer)
        {
            //清除之前的缓存数据
            KillAllDotweener();
            //缓存数据
            this._cardHandCache = handcards.Clone() as int[];
            //数据显示到牌资源中
            this._SetCardByIndexMesh(this._cardHandCache);
            // The flip path also sorts using whatever permutation is currently stored in
            // _cardFakeIndex.
            DiscoverCard(0, this._cardHandCache.Length, isPlayer);
        }
        /// <summary>
        /// 掀牌操作
        ///  先显示卡牌
        ///  来回交换首尾两张卡牌
        ///  最后隐藏卡牌
        /// </summary>
        /// <returns></returns>
        IEnumerator _DiscoverOtherCards()
        {
            // All four cards are shown for 3 s before the shuffle begins.
            for (int i = 0; i < 4; i++)
            {
                m_Cards[i].SetActive(true);
            }

            yield return new WaitForSeconds(_CARD_FLY_TIME_ * 6);

            // Poses of the two outer cards, captured once; each round restarts from them.
            Vector3 tmpA = m_Cards[0].transform.localRotation.eulerAngles;
            Vector3 tmpB = m_Cards[3].transform.localRotation.eulerAngles;

            Vector3 fakePositionA = m_Cards[0].transform.localPosition;
            Vector3 fakePositionB = m_Cards[3].transform.localPosition;

            float normalFake = (fakePositionA.y + fakePositionB.y) / 2;



            // Brief pause before the first swap round.
            yield return new WaitForSeconds(0.1f);
            Vector3 dest_A = fakePositionA + this.m_CardXipaiOffsetPst;
            Vector3 dest_B = fakePositionB - this.m_CardXipaiOffsetPst;
            for (int i = 0; i < _CARD_XIPAI_COUNT_; i++)
            {
                // Each round moves card 0 out to dest_A and then onto card 3's spot, while card 3
                // moves to dest_B and then onto card 0's spot, both keeping their own rotation.
                _MoveCardToDestByIndex(0, false, dest_A, fakePositionB, tmpA, this.m_CardXipaiTime);
                _MoveCardToDestByIndex(3, false, dest_B, fakePositionA, tmpB, this.m_CardXipaiTime);
                yield return new WaitForSeconds(this.m_CardXipaiTime);

                // After each round both cards snap back to the captured poses, so each of the four
                // rounds starts from the same layout.
                m_Cards[0].transform.localRotation = UnityEngine.Quaternion.Euler(tmpA);
                m_Cards[3].transform.localRotation = UnityEngine.Quaternion.Euler(tmpB);
                m_Cards[0].transform.localPosition = fakePositionA;
                m_Cards[3].transform.localPosition = fakePositionB;
            }
            // When the shuffle ends the cards are hidden, and the controller is told to hide four
            // middle cards.
            for (int i = 0; i < 4; i++)
            {
                m_Cards[i].SetActive(false);
            }
            this._3Dctr.HideMidFakePokerCount(4);
        }
        #endregion

        #region IC6
        /// <summary>
        /// 激活卡牌
        /// </summary>
        internal void SetCardActive()
        {
            this.gameObject.SetActive(true);
        }

        /// <summary>
        /// 隐藏卡牌
        /// </summary>
        internal void SetCardUnActive()
        {
            this.gameObject.SetActive(false);
        }

        /// <summary>
        /// 显示所有卡牌
        /// </summary>
        internal void OnFrontCards()
        {
            // Activates every card object without touching its pose, mesh or badge.
            if (m_Cards != null)
            {
                for (int i = 0; i < m_Cards.Length; i++)
                {
                    this.m_Cards[i].SetActive(true);
                }
            }
        }

        /// <summary>
        /// 隐藏所有卡牌
        /// </summary>
        internal void HideAllCards()
        {
            if (m_Cards != null)
            {
                for (int i = 0; i < m_Cards.Length; i++)
                {
                    this.m_Cards[i].SetActive(false);
                }
            }
        }
        #endregion

        #region 手动刷新第四张卡
        /// <summary>
        /// 此时为用户设置的第四张卡牌。需要手动攻击。
        /// </summary>
        /// <param name="indexValue">第四张卡牌的头部值。</param>
        /// <param name="isPlayer">是否在游戏中。</param>
        /// <param name="isFourthCard">是否是第四张卡牌。</param>
        /// <param name="bIsFirstCard">是否第一时间显示</param>
        internal void AddFourthCardForMe(int indexValue, bool isPlayer, bool isFourthCard, bool bIsFirstCard)
        {

            // With no cached hand, only slot 3 gets a real value; slots 0..2 are given the mesh
            // for value 0.
            if (this._cardHandCache == null || this._cardHandCache.Length == 0)
            {
                int[] values = new int[4];
                values[3] = indexValue;
                _SetCardByIndexMesh(values);
            }


            // The fourth-card path clears any previous click state and coroutine so a fresh throw
            // sequence owns card 3.
            if (isFourthCard)
            {
                if (m_CardDragScp != null)
                {
                    m_CardDragScp.ResetCard();
                }
                _bIsDragCardClick = false;
                if (this._cardFourthCor != null) StopCoroutine(this._cardFourthCor);
                if (!bIsFirstCard)
                {
                    // When not first, card 3 is teleported to the other-player pose as the throw's
                    // starting point.
                    m_Cards[3].transform.localPosition = m_CardFourthFlyOtherPlayerTf.localPosition;
                    m_Cards[3].transform.localRotation = m_CardFourthFlyOtherPlayerTf.localRotation;
                }
                this._cardFourthCor = StartCoroutine(_DelaySendCardForMeBack());
            }
            else
            {
                // Not the fourth-card case: slot 3 is revealed with the normal flip.
                DiscoverCard(3, 1, isPlayer);
            }
        }

        //协程
        IEnumerator Flyer4thCardForMe()
        {
            // Close-up sequence for card 3: a short wait, a move to the close pose, a snap to the
            // waiting pose, then a two-second window for a click.
            yield return new WaitForSeconds(_CARD_FOURTH_FLY_CACHE_TIME_);
            {
                // Only the waiting pose is checked for null; the close pose is used without a
                // check.
                if (m_CardFourthFlyToMeTf != null)
                {
                    // Jump and final positions are equal here, so the move is a single leg over
                    // half the time while the rotation takes the full 0.5 s.
                    _MoveCardToDestByIndex(3, true, this.m_CardFourthFlyToMeCloseTf.localPosition, this.m_CardFourthFlyToMeCloseTf.localPosition, this.m_CardFourthFlyToMeCloseTf.localRotation.eulerAngles, _CARD_FOURTH_FLY_FACE_TIME_);

                    yield return new WaitForSeconds(_CARD_FOURTH_FLY_FACE_TIME_);

                    //移动到预定区点
                    _MoveCardToDestByIndex(3, true, this.m_CardFourthFlyToMeTf.localPosition, this.m_CardFourthFlyToMeTf.localPosition, this.m_CardFourthFlyToMeTf.localRotation.eulerAngles, 0f);
                    if (m_CardDragScp != null)
                    {
                        m_CardDragScp.Reveal();
                    }
                    yield return new WaitForSeconds(_CARD_FOURTH_WAIT_CLICK_TIME_);
                    if (m_CardDragScp != null)
                    {
                        m_CardDragScp.ResetCard();
                    }
                    // A click stops this coroutine from _CardDragScpClickEvent, so this point is
                    // reached only when the window ran out without one.
                    if (!_bIsDragCardClick)
                    {
                        yield return _DelayReSendAgain();
                    }

                }
                // Cleared here only on normal completion; StopCoroutine elsewhere leaves the
                // handle set.
                _cardFourthCor = null;
            }
        }
        void _CardDragScpClickEvent()
        {
            // Records the click so a coroutine that is still running skips the automatic return,
            // stops the close-up, and lets the controller show this player's cards.
            _bIsDragCardClick = true;
            if (this._cardFourthCor != null) StopCoroutine(this._cardFourthCor);
            this._3Dctr.MySelf_ShowCards();
        }
        /// <summary>
        /// 倒计时完毕发送卡牌
        /// </summary>
        /// <returns></returns>
        IEnumerator _DelaySendCardForMeBack()
        {
            // Throw sequence for card 3: an arc to the fly-back pose, the table effect, a rest on
            // the table, then the flight home.
            yield return new WaitForSeconds(_CARD_FOURTH_CLICK_FLY_TO_TABLE_TIME_);
            {
                MonoSingleton<SoundManager>.GetInstance().PlayEffect(MonoSingleton<LocManager>.GetInstance().GetSoundName(DominoSoundId.DOMINO_THROW_CARD));
                // The arc midpoint lies halfway between the card's current spot and the fly-back
                // pose.
                Vector3 jumpNormalVal = (this.m_CardFourthFlyBackTf.localPosition + this.m_Cards[3].transform.localPosition) / 2f;
                _MoveCardToDestByIndex(3, true, jumpNormalVal, this.m_CardFourthFlyBackTf.localPosition, this.m_CardFourthFlyBackTf.localRotation.eulerAngles, _CARD_FOURTH_CLICK_FLY_TO_TABLE_TIME_);
                yield return new WaitForSeconds(_CARD_FOURTH_CLICK_FLY_TO_TABLE_TIME_ - 0.4f);
                {
                    // The effect is played and its object activated; each step checks for null on
                    // its own.
                    if (m_CardFlyTableEffect != null)
                    {
                        m_CardFlyTableEffect.Play();
                    }
                    if (m_CardFlyTableEffect != null)
                    {
                        m_CardFlyTableEffect.gameObject.SetActive(true);
                    }
                    yield return new WaitForSeconds(0.4f);
                }
                yield return new WaitForSeconds(_CARD_FOURTH_CLICK_SHOW_IN_TABLE_TIME_);
                //飞回来
                {
                    // The effect is stopped and hidden before the card leaves the table.
                    if (m_CardFlyTableEffect != null)
                    {
                        m_CardFlyTableEffect.Stop();
                        m_CardFlyTableEffect.gameObject.SetActive(false);
                    }
                    yield return _DelayReSendAgain();
                }
                _cardFourthCor = null;
            }
        }

        /// <summary>
        /// 将卡牌发送回去
        /// </summary>
        /// <returns></returns>
        IEnumerator _DelayReSendAgain()
        {
            {
                // The card arcs from its current spot back to slot 3 with rotation zero, taking
                // half the flight time to reach the midpoint.
                Vector3 jumpNormalVal = (this.m_CardFourthFlyBackTf.localPosition + this.m_Cards[3].transform.localPosition) / 2f;
                _MoveCardToDestByIndex(3, true, jumpNormalVal, this._cardOriginPosition[3], Vector3.zero, _CARD_FOURTH_CLICK_FLY_BACK_TIME_);
                yield return new WaitForSeconds(_CARD_FOURTH_CLICK_FLY_BACK_TIME_);
            }
            // Once landed, the card is set face up, which also redraws the badges, and then the
            // hand is sorted.
            _SetCardRoseByIndex(3, 1);
            this._SortCard();
        }

        /// <summary>
        /// 按照卡牌值组织卡牌
        /// </summary>
        /// <param name="indexs">卡牌的值组织成的数组</param>
        internal void SetCardDataByCardIndex(int[] indexs)
        {

            // Same permutation logic as ChangeCardMeshBySocre: identity order, a random scramble
            // when nothing is cached, otherwise swaps matched against the cache, then meshes drawn
            // in permuted order.
            int length = indexs.Length;
            _cardFakeIndex = new int[length];
            for (int i = 0; i < length; i++)
            {
                _cardFakeIndex[i] = i;
            }
            if (_cardHandCache == null)
            {
                int c = 0;
                int d = 0;
                for (int i = 0; i < length; i++)
                {
                    // Random.Range with int bounds excludes the upper bound, so c always stays
                    // within 0..length-1.
                    c = UnityEngine.Random.Range(0, length);
                    d = _cardFakeIndex[c];
                    _cardFakeIndex[c] = _cardFakeIndex[i];
                    _cardFakeIndex[i] = d;
                }


            }
            else
            {

                int increaseCount = 0;

                for (int i = 0; i < length; i++)
                {
                    for (int j = 0; j < _cardHandCache.Length; j++)
                    {
                        if (_cardHandCache[j] == indexs[i])
                        {
                            increaseCount = _cardFakeIndex[i];
                            _cardFakeIndex[i] = _cardFakeIndex[j];
                            _cardFakeIndex[j] = increaseCount;
                            break;
                        }
                    }
                }
            }

            //根据前后的缓存数据顺序进行重新编制相关序列
            int[] sortValues = new int[length];
            for (int i = 0; i < length; i++)
            {
                sortValues[i] = indexs[_cardFakeIndex[i]];
            }
            //根据新的编制序列获取新的编制编号
            //再根据这个编号去显示新的卡牌

            _SetCardByIndexMesh(sortValues);



            // The unpermuted values are kept so SortCardOperate can redraw each slot with its own
            // value after the sort.
            _cardHandCache = indexs.Clone() as int[];
        }

        #endregion

        #endregion

        #region 卡牌整理
        /// <summary>
        /// 对中间的牌进行排序动画
        /// </summary>
        void _SortCard()
        {
            // Nothing is sorted until a permutation exists; FlyToTableByIndex clears it.
            if (_cardFakeIndex == null) return;
            Vector3 dest = Vector3.zero;
            Tweener tw = null;
            for (int i = 0; i < this._cardFakeIndex.Length; i++)
            {
                // Card object i glides to the slot its value belongs to, each one step deeper in
                // z, so cards crossing each other stay ordered.
                dest = this._cardOriginPosition[this._cardFakeIndex[i]];
                dest.z += _CARD_SORT_OFFSET_AXIS_Z_ * i;
                // Jump and final positions are equal, so the returned tween is the rotation, which
                // runs the full 0.5 s.
                tw = _MoveCardToDestByIndex(i, true, dest, dest, this.m_CardOpenRotation, _CARD_FLY_TIME_);
            }
            // When the last card's tween ends, SortCardOperate replaces the glide result with the
            // same values placed in their own slots.
            tw.OnComplete(SortCardOperate);
        }

        /// <summary>
        /// 恢复卡牌到静态化
        /// </summary>
        internal void _CardXiPaiDotween()
        {
            // Same reset as KillAllDotweener: clear click state, reset the drag helper, stop both
            // coroutines, kill every tween and stop the table effect.
            this._bIsDragCardClick = false;
            if (this.m_CardDragScp != null)
            {
                this.m_CardDragScp.ResetCard();
            }
            if (this._cardFourthCor != null) StopCoroutine(this._cardFourthCor);
            this._cardFourthCor = null;
            if (this._cardTurnTWs != null)
            {
                for (int i = 0; i < this._cardTurnTWs.Length; i++)
                {
                    if (this._cardTurnTWs[i] != null)
                    {
                        this._cardTurnTWs[i].Kill();
                        this._cardTurnTWs[i] = null;
                    }
                }
            }
            if (this._cardJumpTWs != null)
            {
                for (int i = 0; i < this._cardJumpTWs.Length; i++)
                {
                    if (this._cardJumpTWs[i] != null)
                    {
                        this._cardJumpTWs[i].Kill();
                        this._cardJumpTWs[i] = null;
                    }
                }
            }
            if (this._cardJumpDelayTWs != null)
            {
                for (int i = 0; i < this._cardJumpDelayTWs.Length; i++)
                {
                    if (this._cardJumpDelayTWs[i] != null)
                    {
                        this._cardJumpDelayTWs[i].Kill();
                        this._cardJumpDelayTWs[i] = null;
                    }
                }
            }


            if (this._cardXipaiCor != null) StopCoroutine(this._cardXipaiCor);
            this._cardXipaiCor = null;


            if (this._cardXipaiTWs != null)
            {
                for (int i = 0; i < this._cardXipaiTWs.Length; i++)
                {
                    if (this._cardXipaiTWs[i] != null)
                    {
                        this._cardXipaiTWs[i].Kill();
                        this._cardXipaiTWs[i] = null;
                    }
                }
            }



            if (this.m_CardFlyTableEffect != null)
            {
                this.m_CardFlyTableEffect.Stop();
                this.m_CardFlyTableEffect.gameObject.SetActive(false);
            }

        }


        /// <summary>
        /// 移动卡牌到指定位置
        /// </summary>
        /// <param name="index">卡牌下标</param>
        /// <param name="add">是否增加个体差异，以便区别对应卡牌</param>
        /// <param name="vJumpPosition">跳跃中高度定位</param>
        /// <param name="vRoadPosition">最终卡牌的位置</param>
        /// <param name="vCardValue">卡牌朝向</param>
        /// <param name="vDesTime">总卡牌动画的时间</param>
        /// <param name="vDelayTime">延迟多少时间开始动画</param>
        /// <param name="vECardMusic">动画开始时播放的音效</param>
        /// <returns></returns>
        Tweener _MoveCardToDestByIndex(int index, bool add, Vector3 vJumpPosition, Vector3 vRoadPosition, Vector3 vCardValue, float vDesTime, float vDelayTime = 0f, DominoSoundId vECardMusic = DominoSoundId.DOMINO_NONE)
        {

            // Starts a three-part move for one card and returns the tween that ends last. Example:
            // duration 0.25 and delay 0.4 rotate from 0.4 to 0.65 s, move to the jump point from
            // 0.4 to 0.525 s, then move to the final spot from 0.525 to 0.65 s.
            this.m_Cards[index].SetActive(true);
            // RotateMode.Fast takes the shortest turn toward the target angle.
            this._cardTurnTWs[index] = this.m_Cards[index].transform.DOLocalRotate(vCardValue, vDesTime, RotateMode.Fast).SetDelay(vDelayTime).SetEase(Ease.InQuad);
            this._cardJumpTWs[index] = this.m_Cards[index].transform.DOLocalMove(vJumpPosition, vDesTime / 2, false).SetDelay(vDelayTime).SetEase(Ease.InQuad).OnStart(delegate
            {
                // The 1.3 scale and the start sound apply when the first move leg actually starts,
                // after its delay, not when it is queued.
                if (add && this.gameObject.name.EndsWith("0"))
                {
                    this.m_Cards[index].transform.localScale = new UnityEngine.Vector3(1.3f, 1.3f, 1.3f);
                }
                if (vECardMusic != DominoSoundId.DOMINO_NONE)
                {
                    MonoSingleton<SoundManager>.GetInstance().PlayEffect(MonoSingleton<LocManager>.GetInstance().GetSoundName(vECardMusic));
                }
            });


            // With equal positions there is no second leg, and the rotation, which lasts the full
            // time, is returned instead.
            if (vJumpPosition != vRoadPosition)
            {
                this._cardJumpDelayTWs[index] = this.m_Cards[index].transform.DOLocalMove(vRoadPosition, vDesTime / 2, false).SetDelay(vDelayTime + vDesTime / 2).SetEase(Ease.InQuad);
                return this._cardJumpDelayTWs[index];
            }
            else
            {
                return this._cardTurnTWs[index];
            }
        }
        #endregion

        #region 按照指定值显示


        /// <summary>
        /// 按照卡牌数值刷新卡牌
        /// </summary>
        /// <param name="tValue"></param>
        void _SetCardByIndexMesh(int[] tValue)
        {
            // Card i gets the controller's mesh for value i; the values array must not be longer
            // than m_Cards.
            for (int i = 0; i < tValue.Length; i++)
            {
                m_Cards[i].GetComponent<MeshFilter>().mesh = this._3Dctr.GetPokerMesh(tValue[i]);
            }
        }
        #endregion

        #region 点数显示
        /// <summary>
        /// 显示点数
        /// </summary>
        void RenderCircleValue()
        {
            // Badges need at least three cached values; with fewer the call returns and the badge
            // root keeps its current state.
            if (this._cardHandCache == null || this._cardHandCache.Length < 3) return;
            if (m_CircleRootGo != null) m_CircleRootGo.SetActive(true);
            int value = 0;
            if (m_CircleLeftText != null)
            {
                // Each value adds its tens and units digits. Example: cards 12 and 7 give 1 + 2 +
                // 0 + 7 = 10, and mod 10 leaves 0.
                for (int i = 0; i < 2; i++)
                {
                    value += this._cardHandCache[i] / 10 + this._cardHandCache[i] % 10;
                }
                value %= 10;
                // The badge material follows the point value; it is set on the parent mesh of the
                // text.
                m_CircleLeftText.gameObject.transform.parent.GetComponent<MeshRenderer>().material = this._3Dctr.GetTableTypeMaterial(value);
                m_CircleLeftText.text = value.ToString();
            }
            value = 0;

            if (m_CircleRightText != null)
            {
                // The right badge sums every remaining slot, two values for a four-card hand.
                // Example: 25 and 9 give 2 + 5 + 0 + 9 = 16, so 6 is shown.
                for (int i = 2; i < this._cardHandCache.Length; i++)
                {
                    value += this._cardHandCache[i] / 10 + this._cardHandCache[i] % 10;

                }
                value %= 10;
                m_CircleRightText.gameObject.transform.parent.GetComponent<MeshRenderer>().material = this._3Dctr.GetTableTypeMaterial(value);
                m_CircleRightText.text = value.ToString();
            }
        }
        /// <summary>
        /// 隐藏判定
        /// </summary>

        void _HiddenCircleRoot()
        {

            if (m_CircleRootGo != null) m_CircleRootGo.SetActive(false);
        }
        #endregion
        #region 后期处理对象
        /// <summary>
        /// 移除卡牌包括外部引用效果
        /// </summary>
        internal void KillAllDotweener()
        {
            // Cleanup shared by most entry points. Killing tweens leaves cards wherever they
            // stopped, so callers reposition them afterwards.
            this._bIsDragCardClick = false;
            if (this.m_CardDragScp != null)
            {
                this.m_CardDragScp.ResetCard();
            }
            // The fourth-card coroutine is stopped before the tweens are killed, so it cannot
            // start new moves on card 3.
            if (this._cardFourthCor != null) StopCoroutine(this._cardFourthCor);
            this._cardFourthCor = null;
            if (this._cardTurnTWs != null)
            {
                for (int i = 0; i < this._cardTurnTWs.Length; i++)
                {
                    if (this._cardTurnTWs[i] != null)
                    {
                        this._cardTurnTWs[i].Kill();
                        this._cardTurnTWs[i] = null;
                    }
                }
            }
            if (this._cardJumpTWs != null)
            {
                for (int i = 0; i < this._cardJumpTWs.Length; i++)
                {
                    if (this._cardJumpTWs[i] != null)
                    {
                        this._cardJumpTWs[i].Kill();
                        this._cardJumpTWs[i] = null;
                    }
                }
            }
            if (this._cardJumpDelayTWs != null)
            {
                for (int i = 0; i < this._cardJumpDelayTWs.Length; i++)
                {
                    if (this._cardJumpDelayTWs[i] != null)
                    {
                        this._cardJumpDelayTWs[i].Kill();
                        this._cardJumpDelayTWs[i] = null;
                    }
                }
            }


            // Stops the swap shuffle, leaving the cards wherever the shuffle left them.
            if (this._cardXipaiCor != null) StopCoroutine(this._cardXipaiCor);
            this._cardXipaiCor = null;


            if (this._cardXipaiTWs != null)
            {
                for (int i = 0; i < this._cardXipaiTWs.Length; i++)
                {
                    if (this._cardXipaiTWs[i] != null)
                    {
                        this._cardXipaiTWs[i].Kill();
                        this._cardXipaiTWs[i] = null;
                    }
                }
            }



            // The table effect is stopped and hidden, since the throw sequence that would hide it
            // may have been cut short.
            if (this.m_CardFlyTableEffect != null)
            {
                this.m_CardFlyTableEffect.Stop();
                this.m_CardFlyTableEffect.gameObject.SetActive(false);
            }
        }
        #endregion

        #region 排牌操作
        /// <summary>
        /// 排序结束后执行逻辑
        /// </summary>
        void SortCardOperate()
        {
            // Draws slot i with its own cached value and places the permuted count of cards face
            // up in their slots, matching where the sort glide ended.
            _SetCardByIndexMesh(this._cardHandCache);
            this._SetCardRoseByIndex(0, this._cardFakeIndex.Length);
        }
        #endregion
    
        /// <summary>The seat's cards stand for the pile in the middle, so they hide with it.</summary>
        internal void SetShow_ByFakeInMid()
        {
            HideAllCards();
        }

        /// <summary>Turns the seat's cards to face the middle of the table.</summary>
        internal void SetCardDir()
        {
            if (this._3Dctr != null)
            {
                Vector3 mid = this._3Dctr.transform.position;
                // The target keeps this object's own height, so only the yaw changes and the cards
                // stay level.
                this.transform.LookAt(new Vector3(mid.x, this.transform.position.y, mid.z));
            }
        }
    }
}
