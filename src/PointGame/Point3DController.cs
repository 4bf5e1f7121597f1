/*
 * Drives the 3D table of the point game: seat cards, chip piles, player panels, the dealer marker
 * and the face-down cards stacked in the middle. Init or ResetTableLayout must run first; they
 * pick the seat objects in use from a layout table and build the per-seat arrays that every other
 * method indexes. Methods that take a chair send it through CheckCanUseTableChairIndex, which
 * checks it against the seat count and swaps it for the seat slot given by the rotation map from
 * SetTableChairMap. Card and chip components receive this controller through their Init calls, and
 * the helpers at the end turn card indexes and chip amounts into meshes. Cards flown to the middle
 * get slot numbers from a shared list that grows as seats are added and shrinks as they are
 * removed.
 */
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using DG.Tweening;
using DominoProto;

namespace PointGame
{
    // 3DPoint
    internal sealed class Point3DController : MonoBehaviour
    {
        [HeaderAttribute("Card")]
        [SerializeField]
        private Mesh[] m_CardMesh = new Mesh[1];

        [HeaderAttribute("Chips")]
        [SerializeField]
        private Mesh[] m_ChipsMesh = new Mesh[1];

        /// <summary>
        /// Per-seat objects in scene order; Init uses the layout row to pick which slots are in
        /// use, and m_CardItems[0] also holds the middle cards.
        /// </summary>
        [SerializeField]
        private Point3DCard[] m_CardItems = null;
        [SerializeField]
        private Transform m_MidCardTF = null;
        [SerializeField]
        private Point3DChips[] m_PlayerChipsItems = null;
        [SerializeField]
        private Point3DChips[] m_SendChipsItems = null;
        [SerializeField]
        private Point3DChips[] m_PoolChipsItems = null;

        [HeaderAttribute("Chair")]
        [SerializeField]
        private Point3DPlayerInfo[] m_PlayerInfoItems = null;

        [HeaderAttribute("Text In Table")]
        [SerializeField]
        private TextMesh m_TableChipPoolCountText = null;

        [HeaderAttribute("D in table")]
        [SerializeField]
        private GameObject m_DGo = null;
        /// <summary>
        /// Face-down cards shown in the middle; up to four per seat are used, and Init turns off
        /// the rest.
        /// </summary>
        [SerializeField]
        private GameObject[] m_FakeCardInMid = null;

        [HeaderAttribute("Card point in table")]
        [SerializeField]
        private Material m_RedMaterial = null;
        [SerializeField]
        private Material m_GreenMaterial = null;

        /// <summary>
        /// Seat slots in the order their cards were sent to the middle; an entry's position is its
        /// slot number there.
        /// </summary>
        private List<int> _midCardIndexLst = new List<int>();
        /// <summary>
        /// Card objects indexed by seat slot, filled by Init or ResetTableLayout.
        /// </summary>
        private Point3DCard[] _playerCardByChairId = null;

        /// <summary>
        /// Pairs a seat's two chip piles. SetPlayerChips and SetPlayerMember write the seat's total
        /// into bet, while the bet actions write their amount into send.
        /// </summary>
        private struct SPlayerChips
        {
            internal Point3DChips bet;
            internal Point3DChips send;
            internal void Init(Point3DController _c)
            {
                bet.Init(_c);
                send.Init(_c);
            }
            internal void Clear(Point3DController _c)
            {
                bet.Init(_c);
                send.Init(_c);
            }
        }

        /// <summary>
        /// One entry per seat slot; null until Init runs, and Init uses that to run only once.
        /// </summary>
        private SPlayerChips[] _playerChips = null;
        /// <summary>
        /// Chip denominations in ascending 1-2-5 order. CalcChipsHeap breaks amounts into these and
        /// uses the same index for m_ChipsMesh.
        /// </summary>
        internal long[] _CHIPS_FIXED_VALUE_ = new long[]
        {
                1,2,5,10,20,50,100,
                200,500,1000,2000,5000,10000,20000,50000,
                100000,200000,500000,1000000,2000000,5000000,
                10000000,20000000,50000000,100000000,200000000,
                500000000,1000000000,2000000000,5000000000,
                10000000000,20000000000,50000000000
        };

        /// <summary>
        /// Upper limit for each chip heap, lowest first. CalcChipsHeap splits an amount across
        /// these heaps, and its length (3) is also the heap count passed to Get3DChips.
        /// </summary>
        internal long[] _CHIPS_HEAP_CLIP_ = new long[]
        {
            100000,
            100000000,
            100000000000
        };

        /// <summary>
        /// Pot piles in the table centre, taken from m_PoolChipsItems; CheckCanUseTableIndex
        /// accepts indexes 0 to 2.
        /// </summary>
        private Point3DChips[] _tableChips = null;
        private Point3DPlayerInfo[] _playerInfo = null;
        /// <summary>
        /// Delay step for dealing cards; SetPlayerCards staggers seats by it.
        /// </summary>
        private float _CARD_INTERVALS_ = 0.25f;
        private int _curFakeCardInMidShowCount;
        /// <summary>
        /// Four times the seat count, set in Init.
        /// </summary>
        private int _curFakeCardInMidMaxCount;
        private int _curDIndex;

        private int _tableMaxCapacity = 0;
        /// <summary>
        /// Maps a chair number to a seat slot; identity after Init, rotated by SetTableChairMap.
        /// </summary>
        private int[] _chair2ItemMap = null;
        /// <summary>
        /// Tween moving the dealer marker; SetD_Flag kills it before starting another so two moves
        /// never run at once.
        /// </summary>
        private Tweener _dFlyTw = null;

        #region 

        /// <summary>
        /// Shows more face-down middle cards, capped at the maximum. Activation runs from one below
        /// the current count to two below the new count. With max 8: from 0, adding 4 gives count 4
        /// and turns on objects 0 to 2; adding 4 more gives count 8 and turns on objects 3 to 6.
        /// </summary>
        internal void SetMidFakePokerCount(int _count)
        {
            if (m_FakeCardInMid == null)
                return;
            int newCount = _curFakeCardInMidShowCount + _count;
            if (newCount > _curFakeCardInMidMaxCount)
                newCount = _curFakeCardInMidMaxCount;
            // Starts one below the current count, so the last object of the earlier call is turned
            // on again rather than skipped.
            int curindex = Mathf.Clamp(_curFakeCardInMidShowCount - 1, 0, _curFakeCardInMidMaxCount);
            for (int i = curindex; i < newCount - 1; ++i)
            {
                if (i >= _curFakeCardInMidMaxCount)
                {
                    break;
                }
                if (i < 0)
                {
                    break;
                }

                if (i >= m_FakeCardInMid.Length)
                {
                    break;
                }

                m_FakeCardInMid[i].SetActive(true);
            }
            _curFakeCardInMidShowCount = newCount;
        }

        /// <summary>
        /// Hides face-down middle cards from the top down, not below zero. With count 8, hiding 3
        /// turns off objects 7, 6 and 5 and leaves the count at 5.
        /// </summary>
        internal void HideMidFakePokerCount(int _count)
        {
            if (m_FakeCardInMid == null)
                return;
            int newCount = _curFakeCardInMidShowCount - _count;
            if (newCount < 0)
                newCount = 0;
            for (int i = _curFakeCardInMidShowCount - 1; i >= newCount; --i)
            {
                if (i >= _curFakeCardInMidMaxCount)
                {
                    break;
                }
                if (i < 0)
                {
                    break;
                }

                if (i >= m_FakeCardInMid.Length)
                {
                    break;
                }

                m_FakeCardInMid[i].SetActive(false);
            }
            _curFakeCardInMidShowCount = newCount;
        }

        /// <summary>
        /// Turns on the first max-count objects with no bounds check, so m_FakeCardInMid must hold
        /// at least four per seat. It then sends every seat's cards to the middle without
        /// animation.
        /// </summary>
        internal void ShowAllMidFakePoker()
        {
            for (int i = 0; i < _curFakeCardInMidMaxCount; ++i)
            {
                m_FakeCardInMid[i].SetActive(true);
            }
            AllFlyCardInMid(false);
        }

        /// <summary>
        /// Hiding the maximum always brings the count to zero; each seat's cards are then told the
        /// middle stack is gone.
        /// </summary>
        internal void HideAllMidFakePoker()
        {
            HideMidFakePokerCount(_curFakeCardInMidMaxCount);
            for (int i = 0; i < _playerCardByChairId.Length; ++i)
            {
                _playerCardByChairId[i].SetShow_ByFakeInMid();
            }
        }

        /// <summary>
        /// Gives each seat a middle slot. When a seat's card object reports a fly, its slot is
        /// released again, so later seats move down one place.
        /// </summary>
        internal void RefreshMidCards()
        {
            for (int i = 0; i < _playerCardByChairId.Length; ++i)
            {
                int midIndex = GetMidCardNumber(i);
                if (_playerCardByChairId[i].FlyCardToTableByIndex(midIndex, m_MidCardTF.position))
                {
                    _RemoveData(i);
                }
            }
        }
        #endregion


        #region private
        /// <summary>
        /// Checks a chair number against the seat count and rewrites it in place to the seat slot
        /// from _chair2ItemMap. Callers must use the rewritten value and must not map it a second
        /// time.
        /// </summary>
        private bool CheckCanUseTableChairIndex(ref int _chairIndex)
        {
            if (_chairIndex < 0 || _chairIndex >= _tableMaxCapacity)
            {
                return false;
            }

            _chairIndex = _chair2ItemMap[_chairIndex];
            return true;
        }

        /// <summary>
        /// Limit of 3 matches the number of heaps in _CHIPS_HEAP_CLIP_, not the length of
        /// _tableChips.
        /// </summary>
        private bool CheckCanUseTableIndex(int _tableIndex)
        {
            if (_tableIndex < 0 || _tableIndex >= 3)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Returns the seat's position in _midCardIndexLst, adding it at the end the first time.
        /// With list [2,0], seat 0 gets 1 and a new seat 3 gets 2.
        /// </summary>
        private int GetMidCardNumber(int _index)
        {
            int index = _midCardIndexLst.IndexOf(_index);
            if (-1 == index)
            {
                index = _midCardIndexLst.Count;
                _midCardIndexLst.Add(_index);
            }
            return index;
        }

        /// <summary>
        /// Stops all chip flights before a new movement starts, so tweens from an earlier step
        /// don't finish on top of a new layout.
        /// </summary>
        private void _ClearPlayerAndTableChips()
        {
            for (int i = 0; i < _tableChips.Length; ++i)
            {
                _tableChips[i].ChipStopFly();
            }
            for (int i = 0; i < _playerChips.Length; ++i)
            {
                _ClearPlayerChip(i);
            }
        }

        private void _ClearPlayerChip(int _chair)
        {
            _playerChips[_chair].bet.ChipStopFly();
            _playerChips[_chair].send.ChipStopFly();
        }

        /// <summary>
        /// Maps a server bet state to the chip label shown. All-in, bet and raise share one label,
        /// and any state not listed keeps the big-blind default.
        /// </summary>
        private PointPokerType GetChipsTypeByState(TPBetState _state)
        {
            PointPokerType chipsType = PointPokerType.BIG_BLIND;
            switch (_state)
            {
                case TPBetState.enTPBetState_ALLIN:
                case TPBetState.enTPBetState_BET:
                case TPBetState.enTPBetState_RAISE:
                    {
                        chipsType = PointPokerType.RIASE;
                        break;
                    }

                case TPBetState.enTPBetState_BIGBLIND:
                    {
                        chipsType = PointPokerType.BIG_BLIND;
                        break;
                    }

                case TPBetState.enTPBetState_SMALLBLIND:
                    {
                        chipsType = PointPokerType.MIN_BLIND;
                        break;
                    }

                case TPBetState.enTPBetState_CHECK:
                    {
                        chipsType = PointPokerType.CHECK;
                        break;
                    }

                case TPBetState.enTPBetState_CALL:
                    {
                        chipsType = PointPokerType.CALL;
                        break;
                    }

                case TPBetState.enTPBetState_FOLD:
                    {
                        chipsType = PointPokerType.FOLD;
                        break;
                    }
            }

            return chipsType;
        }
        #endregion

        /// <summary>
        /// Sets a seat's stack: stops flights, empties the bet pile and then writes the amount both
        /// to the pile label and to the player panel.
        /// </summary>
        internal void SetPlayerChips(int _chair, long _count)
        {
            if (!CheckCanUseTableChairIndex(ref _chair))
            {
                return;
            }
            _ClearPlayerChip(_chair);
            _playerChips[_chair].bet.CleanAllChip();
            _playerChips[_chair].bet.UpdateSay(PointPokerType.NONE, _count);
            _playerInfo[_chair].SetChips(_count);
        }

        /// <summary>
        /// Same steps as SetPlayerChips, but the amount comes from the member's jetton and the
        /// whole member record goes to the panel.
        /// </summary>
        internal void SetPlayerMember(ClientProto.RoomMember _member)
        {
            if (_member == null)
            {
                return;
            }

            int chairID = _member.chair;
            if (!CheckCanUseTableChairIndex(ref chairID))
            {
                return;
            }
            _ClearPlayerChip(chairID);
            _playerChips[chairID].bet.CleanAllChip();
            _playerChips[chairID].bet.UpdateSay(PointPokerType.NONE, _member.jetton);
            _playerInfo[chairID].SetPlayerInfo(_member);
        }

        #region JETTON
        internal void SetPlayerBetAction(TPBetState _state, int _chair, long _chips)
        {
            SetPlayerBetAction(GetChipsTypeByState(_state), _chair, _chips);
        }
        /// <summary>
        /// Writes the action label and amount onto the seat's send pile after stopping the seat's
        /// flights.
        /// </summary>
        internal void SetPlayerBetAction(PointPokerType _chipsType, int _chair, long _chips)
        {
            if (!CheckCanUseTableChairIndex(ref _chair))
            {
                return;
            }
            _ClearPlayerChip(_chair);
            _playerChips[_chair].send.UpdateSay(_chipsType, _chips);
        }

        /// <summary>
        /// With a positive amount, chips fly from the seat's stack to its send pile, and only when
        /// the flight finishes do the panel total and send amount update. With zero or less, the
        /// label and total update at once with no flight.
        /// </summary>
        internal void SetPlayerBetMoveToPool(TPBetState _state, int _chair, long _userTotalChips, long _chips, bool _IsBigWin)
        {
            if (!CheckCanUseTableChairIndex(ref _chair))
            {
                return;
            }
            _ClearPlayerChip(_chair);
            if (_chips > 0)
            {
                _playerChips[_chair].bet.ChipFlyStart(_userTotalChips, _IsBigWin, _playerChips[_chair].send.Get3DChips(_CHIPS_HEAP_CLIP_.Length), (b) =>
                 {
                     _playerInfo[_chair].SetChips(_userTotalChips);
                     _playerChips[_chair].send.AddChipCount(_chips);
                 });
            }
            else
            {
                _playerChips[_chair].send.UpdateSay(GetChipsTypeByState(_state), _chips);
                _playerInfo[_chair].SetChips(_userTotalChips);
            }
        }
        #endregion

        internal void SetPlayerCards(int _chair, int[] _cards, int _cardCount)
        {
            if (!CheckCanUseTableChairIndex(ref _chair))
            {
                return;
            }
            _playerCardByChairId[_chair].SetCardShowAll(_cards, _cardCount);
        }
        internal void Player_ShowCards(int _chair, int[] _cards, bool _bAni = false)
        {
            if (!CheckCanUseTableChairIndex(ref _chair))
            {
                return;
            }
            _playerCardByChairId[_chair].DiscoverCard(0, _cards.Length, false);
            _playerCardByChairId[_chair].DiscoverAllCard(_cards, _bAni);
        }
        internal void SetPlayerCardShow(int _chair, int _index, bool _flag1 = false, bool _flag2 = false, bool _flag3 = false)
        {
            if (!CheckCanUseTableChairIndex(ref _chair))
            {
                return;
            }
            _playerCardByChairId[_chair].ShowActionBrun(_index, _flag1, _flag2, _flag3);
        }

        /// <summary>
        /// Ends a hand. Cards go to the middle if animation is asked for, pot and send piles are
        /// cleared, and every seat's thinking panel is hidden.
        /// </summary>
        internal void HideHandCardAndFakeInMid_All(bool _isAni = true)
        {
            if (_isAni)
                AllFlyCardInMid(false);
            _tableChipsToPlayerChips();

            for (int i = 0; i < _playerInfo.Length; ++i)
            {
                _playerInfo[i].ShowThinkPanel(false);
            }
        }


        #region 
        /// <summary>
        /// Sends one seat's cards to its middle slot and shows that seat's thinking panel.
        /// </summary>
        internal void AddMidPokerByPlayerIndex(int _chair, bool _bAni = false)
        {
            if (!CheckCanUseTableChairIndex(ref _chair))
            {
                return;
            }
            int midIndex = GetMidCardNumber(_chair);
            _playerCardByChairId[_chair].FlyToTableByIndex(midIndex, m_MidCardTF.position, _bAni);
            _playerInfo[_chair].ShowThinkPanel(true);
        }
        #endregion

        /// <summary>
        /// curChair keeps the raw chair for the panel's Init. SetPlayerBetAction gets the raw chair
        /// because it maps it itself, before this method maps _chair for its own use.
        /// </summary>
        internal void PlayerExitRoom(int _chair, long _chips)
        {
            int curChair = _chair;
            SetPlayerBetAction(PointPokerType.NONE, _chair, _chips);
            if (!CheckCanUseTableChairIndex(ref _chair))
            {
                return;
            }

            int midIndex = GetMidCardNumber(_chair);
            _playerCardByChairId[_chair].FlyToTableByIndex(midIndex, m_MidCardTF.position, false);
            _playerChips[_chair].bet.CleanAllChip();
            _playerInfo[_chair].Init(curChair);
            _playerInfo[_chair].HideHeadMaskScp();
        }

        /// <summary>
        /// Resets a seat whose occupant changed: panel reset with the raw chair, both piles emptied
        /// and cards sent to the middle without animation.
        /// </summary>
        internal void BlackCar_ChairChange(int _chair)
        {
            int curChair = _chair;
            if (!CheckCanUseTableChairIndex(ref _chair))
            {
                return;
            }

            _playerInfo[_chair].Init(curChair);
            _playerChips[_chair].bet.CleanAllChip();
            _playerChips[_chair].send.CleanAllChip();
            int midIndex = GetMidCardNumber(_chair);
            _playerCardByChairId[_chair].FlyToTableByIndex(midIndex, m_MidCardTF.position, false);
        }

        /// <summary>
        /// Every seat's send pile flies into the chosen pot pile. The shared isCallback flag lets
        /// only the first finished flight reporting true add _value to the pot and call _callback,
        /// so the caller is notified once whatever the seat count.
        /// </summary>
        internal void DoWinAnimationWithChips(int _tableIndex, long _value, bool _IsBigWin, Action _callback)
        {
            if (!CheckCanUseTableIndex(_tableIndex))
            {
                return;
            }
            _ClearPlayerAndTableChips();
            bool isCallback = false;
         
            for(int i = 0, endIndex = _playerChips.Length -1; i <= endIndex; ++i)
            {
                _playerChips[i].send.ChipFlyStart(_IsBigWin, _tableChips[_tableIndex].Get3DChips(_CHIPS_HEAP_CLIP_.Length), (b) => 
                {
                    if(b && !isCallback)
                    {
                        _tableChips[_tableIndex].AddChipCount(_value);
                        isCallback = true;
                        _callback?.Invoke();
                    }
                });
                               
            }
        }

        #region 
        /// <summary>
        /// Clears pots and send piles, then each pot pile flies to the seat's stack. The callback
        /// given to each pile adds _value to the stack, shows the change on the panel and zeroes
        /// the table total text.
        /// </summary>
        internal void DoMyAnimationWithChipsInPool(int _chair, long _addValue, long _value, long _extraValue, bool _IsUp)
        {
            if (!CheckCanUseTableChairIndex(ref _chair))
            {
                return;
            }
            _tableChipsToPlayerChips();
            for (int i = 0; i < _tableChips.Length; ++i)
            {
                _tableChips[i].ChipFlyStart(_IsUp, _playerChips[_chair].bet.Get3DChips(_CHIPS_HEAP_CLIP_.Length), (b) =>
                 {
                     _playerChips[_chair].bet.AddChipCount(_value);
                     _playerInfo[_chair].ShowChipsChange(_value, _addValue, _extraValue);
                     SetShowTableChipsCount(0);
                 });
            }
        }
        #endregion

        #region 
        /// <summary>
        /// Stops any flight on that pot pile and sets its amount directly.
        /// </summary>
        internal void SetTableChips(int _tableIndex, long _value)
        {
            if (!CheckCanUseTableIndex(_tableIndex))
            {
                return;
            }
            _tableChips[_tableIndex].ChipStopFly();
            _tableChips[_tableIndex].UpdateSay(PointPokerType.NONE, _value);
        }

        /// <summary>
        /// Despite the name, moves nothing: it stops all flights and empties every send pile.
        /// </summary>
        internal void _tableChipsToPlayerChips()
        {
            _ClearPlayerAndTableChips();
            for (int i = 0; i < _playerChips.Length; ++i)
            {
                _playerChips[i].send.CleanAllChip();
            }
        }
        #endregion

        #region 
        /// <summary>
        /// Deals to several chairs. The caller's _chairs array is rewritten in place to seat slots,
        /// and invalid chairs become slot 0. The local-player test runs on each raw chair before it
        /// is mapped.
        /// </summary>
        internal void SetPlayerCards(int[] _chairs, int[] _midCards, int _handCard, int _handCardCount, int _commonCard, bool _bAni)
        {
            if (_chairs == null)
            {
                return;
            }
            bool isLocalPlayer = false;
            #region 
            for (int i = 0; i < _chairs.Length; ++i)
            {
                if (false == isLocalPlayer)
                {
                    isLocalPlayer = _chairs[i] == MonoSingleton<LobbyManager>.GetInstance().GetSelfChair();
                }
                if (!CheckCanUseTableChairIndex(ref _chairs[i]))
                {
                    _chairs[i] = 0;
                }
            }
            #endregion
            int playerCount = _chairs.Length;
            float commonCardStartPos = 0;
            #region 
            // Common cards are split evenly over the chairs, rounded up: 5 common cards over 2
            // chairs gives 3 each. The hand start index then moves past them and the hand count
            // drops by the same amount.
            if (_commonCard > 0)
            {
                int centermCardCount = Mathf.CeilToInt(_commonCard / (float)_chairs.Length);
                for (int i = 0; i < playerCount; ++i)
                {
                    _playerCardByChairId[_chairs[i]].SendCard(_bAni, _handCard, centermCardCount, false, 0f, 0f, false, false);
                }
                _handCard += centermCardCount;
                _handCardCount -= centermCardCount;
            }
            #endregion

            #region 
            if (_handCardCount > 0)
            {
                // Each chair starts 0.25 s after the one before and deals every chairs × 0.25 s.
                // With 4 chairs the starts are 0, 0.25, 0.5 and 0.75 and the interval is 1.0.
                float commonCardInterval = _CARD_INTERVALS_ * _chairs.Length;
                for (int i = 0; i < _chairs.Length; ++i)
                {
                    commonCardStartPos = _CARD_INTERVALS_ * i;
                    // The middle-card flag is true only for the seat whose object is
                    // m_CardItems[0], and only when middle card data is given.
                    _playerCardByChairId[_chairs[i]].SendCard(_bAni, _handCard, _handCardCount, true, commonCardStartPos, commonCardInterval, _playerCardByChairId[_chairs[i]] == m_CardItems[0] && (_midCards != null && _midCards.Length > 0), isLocalPlayer);
                }
            }
            #endregion
            // Dealt seats give up their middle slots, since their cards are back in hand.
            for (int i = 0; i < _chairs.Length; ++i)
            {
                _RemoveData(_chairs[i]);
            }
            if (_midCards != null)
            {
                m_CardItems[0].SetCardDataByCardIndex(_midCards);
            }
        }
        /// <summary>
        /// Gives every seat a middle slot in seat order; seats that already have one keep it.
        /// </summary>
        internal void AllFlyCardInMid(bool _bAni)
        {
            if (_playerCardByChairId != null)
            {
                int midIndex = 0;
                for (int i = 0; i < _playerCardByChairId.Length; ++i)
                {
                    midIndex = GetMidCardNumber(i);
                    _playerCardByChairId[i].FlyToTableByIndex(midIndex, m_MidCardTF.position, _bAni);
                }
            }
        }

        /// <summary>
        /// Removing a seat shifts every later seat's middle slot down by one.
        /// </summary>
        private void _RemoveData(int _chair)
        {
            if (_midCardIndexLst.Contains(_chair))
            {
                _midCardIndexLst.Remove(_chair);
            }
        }
        #endregion

        #region 
        /// <summary>
        /// Rotates the chair-to-slot map so that chair 0 uses slot _base. With 5 seats and _base 2
        /// the map becomes [2,3,4,0,1], and the log line reads "2 - 3 - 4 - 0 - 1 - ".
        /// </summary>
        internal void SetTableChairMap(int _base)
        {
            int tmp_ChairIndex = 0;
            for (int i = _base; i < _tableMaxCapacity; i++)
            {
                _chair2ItemMap[tmp_ChairIndex] = i;
                tmp_ChairIndex++;
            }

            for (int i = 0; i < _base; i++)
            {
                _chair2ItemMap[tmp_ChairIndex] = i;
                tmp_ChairIndex++;
            }

            string refreshStr = string.Empty;
            for (int i = 0; i < _chair2ItemMap.Length; i++)
            {
                refreshStr += _chair2ItemMap[i].ToString() + " - ";
            }
            Debug.Log(refreshStr);
        }

        #endregion

        /// <summary>
        /// Starts the countdown on a seat's head mask with the given times.
        /// </summary>
        internal void onSetPlayerInfo(int _chair, int _countDownTime, int _beginCountDownTime)
        {

            if (!CheckCanUseTableChairIndex(ref _chair))
            {
                return;
            }

            _playerInfo[_chair].StartHeadMaskCountdown(_countDownTime, _beginCountDownTime);
        }

        /// <summary>
        /// Uses the serialized list, so seats not in use are refreshed too.
        /// </summary>
        internal void RefreshBatch()
        {
            for (int i = 0; i < m_PlayerInfoItems.Length; i++)
            {
                m_PlayerInfoItems[i].RefreshBatch();
            }
        }
        internal void SetPlayerStatus(int _chair, ChairStatus _status)
        {
            if (!CheckCanUseTableChairIndex(ref _chair))
            {
                return;
            }
            _playerInfo[_chair].RefreshChairStatus(_status);
        }

        internal void SetPlayerInfoMode(PlayerMode _mode)
        {
            for (int i = 0; i < _playerInfo.Length; ++i)
            {
                _playerInfo[i].SetPlayerMode(_mode);
            }
        }

        #region 
        /// <summary>
        /// Serializes a new request object to JSON and sends it as a game message, using the game
        /// id from the room data.
        /// </summary>
        internal void MySelf_ShowCards()
        {
            string arg = JsonUtility.ToJson(new DominoProto.CS_SUBS_SHOW_LAST_CARD());
            UIManager.SendGameMessage(enMSGID.CMD_GAME_MESSAGE, RootForPointGame.GetRoomData().mGameID, 16, arg);
        }
        #endregion

        #region 
        /// <summary>
        /// Moves the dealer marker to a seat's marker point, animated over 0.5 s or set at once. On
        /// completion the position is set again and the tween field is cleared. _curDIndex stores
        /// the mapped seat slot.
        /// </summary>
        internal void SetD_Flag(int _chair, bool _isAni)
        {
            if (!CheckCanUseTableChairIndex(ref _chair))
            {
                return;
            }
            if (m_DGo == null)
            {
                return;
            }
            if (_dFlyTw != null)
            {
                _dFlyTw.Kill();
            }
            Vector3 endPos = _playerInfo[_chair].GetDPosition();

            if (_isAni)
            {
                _dFlyTw = m_DGo.transform.DOMove(endPos, 0.5f).OnComplete(() =>
                {
                    _MoveD2Point(endPos);
                    _dFlyTw = null;
                });
            }
            else
            {
                _MoveD2Point(endPos);
            }
            _curDIndex = _chair;
        }
        private void _MoveD2Point(Vector3 _pos)
        {
            if (m_DGo != null)
            {
                m_DGo.transform.position = _pos;
            }
        }
        #endregion

        /// <summary>
        /// Restores a seat from a history record. With no hand cards or a betState of 1, the cards
        /// go to the middle; otherwise they are shown face up.
        /// </summary>
        internal void RefreshHisGame(hisMemberInfo _hi)
        {
            if (_hi == null)
            {
                return;
            }

            int chairID = _hi.iChairId;
            if (!CheckCanUseTableChairIndex(ref chairID))
            {
                return;
            }
            _playerInfo[chairID].SetHistoryInfo(_hi);

            if (_hi.handCards == null || _hi.handCards.Length == 0 || _hi.betState == 1)
            {
                int midIndex = GetMidCardNumber(chairID);
                _playerCardByChairId[chairID].FlyToTableByIndex(midIndex, m_MidCardTF.position, false);
            }
            else
            {
                _playerCardByChairId[chairID].SetCardShowAll(_hi.handCards, _hi.handCards.Length);
            }
        }

        /// <summary>
        /// Pads to nine digits and puts commas after the third and sixth: 1234 becomes "000001234"
        /// and then "000,001,234". The second insert is at 7 because the first comma shifted the
        /// string by one.
        /// </summary>
        internal void SetShowTableChipsCount(long _count)
        {
            if (m_TableChipPoolCountText != null)
            {
                StringBuilder sb = new StringBuilder(_count.ToString().PadLeft(0x9, '0'));
                sb.Insert(0x3, ',');
                sb.Insert(0x7, ',');
                m_TableChipPoolCountText.text = sb.ToString();
            }
        }
        internal void SetPlayerFree(int _chair)
        {
            if (!CheckCanUseTableChairIndex(ref _chair))
            {
                return;
            }

            _playerInfo[_chair].ClearPlayerInfo();
        }

        private void Update()
        {
           
        }

        /// <summary>
        /// Loops over the seat count, which is the length of _playerChips, so Init must have run.
        /// </summary>
        internal void ForceAllPlayer_Exit()
        {
            for (int i = 0; i < _tableMaxCapacity; ++i)
            {
                _playerChips[i].bet.CleanAllChip();
                _playerChips[i].send.CleanAllChip();
            }
        }

        #region 
        /// <summary>
        /// Runs once, because later calls see _playerChips set and return. It accepts 0 to 7 seats
        /// and uses that count as the row of RootForPointGame.mSetOpenSet. Each column marked 1
        /// adds the next seat slot, while unmarked seat objects are hidden. The pot piles and the
        /// fake-card limit are set up here, and cards end in the middle.
        /// </summary>
        internal void Init(int _tableCount)
        {
            if (_tableCount < 0 || _tableCount > 7)
            {
                return;
            }
            if (m_CardItems == null)
            {
                return;
            }
            if (_playerChips != null)
            {
                return;
            }
            Debug.Log("-----------------init now-------------" + _tableCount + " " + Time.time);

            _tableMaxCapacity = _tableCount;
            // Four face-down middle cards per seat; objects past that are turned off for good
            // here.
            _curFakeCardInMidMaxCount = _tableMaxCapacity * 4;
            for (int i = _curFakeCardInMidMaxCount; i < m_FakeCardInMid.Length; ++i)
            {
                m_FakeCardInMid[i].SetActive(false);
            }

            _playerInfo = new Point3DPlayerInfo[_tableMaxCapacity];
            _playerCardByChairId = new Point3DCard[_tableMaxCapacity];
            _chair2ItemMap = new int[_tableMaxCapacity];
            _playerChips = new SPlayerChips[_tableMaxCapacity];
            int realIndex = 0;
            int used = 0;
            for (int i = 0; i < m_CardItems.Length; ++i)
            {
                // Slots fill in column order, so a seat's slot can differ from its scene index
                // when columns are skipped.
                used = RootForPointGame.mSetOpenSet[_tableCount, i];
                if (used == 1)
                {
                    _playerCardByChairId[realIndex] = m_CardItems[i];
                    _playerCardByChairId[realIndex].Init(realIndex, this);
                    _playerCardByChairId[realIndex].SetCardDir();
                    _chair2ItemMap[realIndex] = realIndex;
                    _playerInfo[realIndex] = m_PlayerInfoItems[i];
                    _playerChips[realIndex].bet = m_PlayerChipsItems[i];
                    _playerChips[realIndex].send = m_SendChipsItems[i];
                    _playerChips[realIndex].Init(this);
                    realIndex++;
                }
                else
                {
                    m_CardItems[i].HideAllCards();
                    m_PlayerInfoItems[i].HideInfo();
                    m_PlayerChipsItems[i].Hide3D();
                    m_SendChipsItems[i].Hide3D();
                }
            }
            _tableChips = new Point3DChips[m_PoolChipsItems.Length];
            for (int i = 0; i < m_PoolChipsItems.Length; ++i)
            {
                _tableChips[i] = m_PoolChipsItems[i];
                _tableChips[i].Init(this);
            }
            AllFlyCardInMid(false);
        }

        /// <summary>
        /// Rebuilds the seat arrays like Init, without the run-once guard, and also sets card index
        /// and facing for heads and piles. Pot piles and the fake-card limit keep their Init
        /// values, so Init must have run first. The chair map goes back to identity.
        /// </summary>
        internal void ResetTableLayout(int _tableCount)
        {
            if (_tableCount < 0 || _tableCount > 7)
            {
                return;
            }
            if (m_CardItems == null)
            {
                return;
            }

            _tableMaxCapacity = _tableCount;

            _playerInfo = new Point3DPlayerInfo[_tableMaxCapacity];
            _playerCardByChairId = new Point3DCard[_tableMaxCapacity];
            _chair2ItemMap = new int[_tableMaxCapacity];
            _playerChips = new SPlayerChips[_tableMaxCapacity];
            int realIndex = 0;
            int used = 0;
            for (int i = 0; i < m_CardItems.Length; ++i)
            {
                used = RootForPointGame.mSetOpenSet[_tableCount, i];
                if (used == 1)
                {
                    _playerCardByChairId[realIndex] = m_CardItems[i];
                    _playerCardByChairId[realIndex].Init(realIndex, this);
                    _playerCardByChairId[realIndex].SetIndex(realIndex);
                    _playerCardByChairId[realIndex].SetCardDir();
                    _chair2ItemMap[realIndex] = realIndex;
                    _playerInfo[realIndex] = m_PlayerInfoItems[i];
                    _playerInfo[realIndex].SetHeadDir();
                    _playerChips[realIndex].bet = m_PlayerChipsItems[i];
                    _playerChips[realIndex].bet.SetGroupDir();
                    _playerChips[realIndex].send = m_SendChipsItems[i];
                    _playerChips[realIndex].send.SetGroupDir();
                    _playerChips[realIndex].Init(this);
                    realIndex++;
                }
                else
                {
                    m_CardItems[i].HideAllCards();
                    m_PlayerInfoItems[i].HideInfo();
                    m_PlayerChipsItems[i].Hide3D();
                    m_SendChipsItems[i].Hide3D();
                }
            }
            AllFlyCardInMid(false);
        }

        /// <summary>
        /// Type 9 gets the red material; every other value gets green.
        /// </summary>
        internal Material GetTableTypeMaterial(int _type)
        {
            if (_type == 9)
                return m_RedMaterial;

            return m_GreenMaterial;
        }

        /// <summary>
        /// Turns a two-digit card code into a mesh index as the sum of (7 − i) for each tens step
        /// i, plus units minus tens. Code 23 gives 7 + 6 + (3 − 2) = 14. The result is clamped to
        /// the mesh array.
        /// </summary>
        internal Mesh GetPokerMesh(int _index)
        {
            int quoteIndex = 0;
            int num = _index / 10;
            for (int i = 0; i < num; ++i)
            {
                quoteIndex = quoteIndex + (7 - i);
            }
            quoteIndex = quoteIndex + (_index % 10 - num);
            quoteIndex = Mathf.Clamp(quoteIndex, 0, m_CardMesh.Length - 1);
            return m_CardMesh[quoteIndex];
        }

        /// <summary>
        /// Splits an amount into up to three heaps and then each heap into chip meshes. It returns
        /// the total chip count, or 0 with empty arrays for amounts of zero or less.
        /// </summary>
        internal int CalcChipsHeap(long _value, out long[] _heapValues, out Mesh[][] _heapMeshes)
        {
            if (_value <= 0)
            {
                _heapValues = new long[0];
                _heapMeshes = new Mesh[0][];
                return 0;
            }

            _heapValues = new long[_CHIPS_HEAP_CLIP_.Length];
            int heapCount = -1;
            long remain = _value;
            for (int i = 0; i < _CHIPS_HEAP_CLIP_.Length && remain > 0; ++i)
            {
                // Each heap takes the remainder below its limit; a zero remainder takes a full
                // limit, so a heap is never empty while value remains.
                long part = remain % _CHIPS_HEAP_CLIP_[i];
                if (part <= 0)
                {
                    part = _CHIPS_HEAP_CLIP_[i];
                }
                // Every heap filled counts, a full clip too: 100000 gives heapCount = 1, and
                // 100023456 gives heapCount = 2.
                heapCount = i + 1;
                _heapValues[i] = part;
                remain -= part;
            }

            if (heapCount == -1)
            {
                Debug.LogError("error at calc heap array: " + _value);
                _heapValues = new long[0];
                _heapMeshes = new Mesh[0][];
                return 0;
            }

            _heapMeshes = new Mesh[heapCount][];
            int totalChips = 0;
            List<Mesh> meshLst = new List<Mesh>();
            // Runs over all three entries of _heapValues; unfilled entries are 0 and skipped,
            // which keeps the index inside _heapMeshes.
            for (int heap = 0; heap < _heapValues.Length; ++heap)
            {
                long heapValue = _heapValues[heap];
                int typeCount = 0;
                // Counts the denominations below both the heap limit and the heap value. For 250
                // that gives 8, since 200 is the largest below it.
                while (typeCount < _CHIPS_FIXED_VALUE_.Length
                    && _CHIPS_HEAP_CLIP_[heap] > _CHIPS_FIXED_VALUE_[typeCount]
                    && heapValue > _CHIPS_FIXED_VALUE_[typeCount])
                {
                    typeCount++;
                }
                // A heap of 1 or less matches no denomination and gets no meshes.
                if (typeCount == 0)
                {
                    continue;
                }

                meshLst.Clear();
                // The greedy split starts two places below the count, so the largest matching chip
                // is skipped. For 250 it starts at 100 and gives 100, 100 and 50, returning 3
                // chips.
                int type = typeCount - 2;
                while (type >= 0)
                {
                    if (heapValue >= _CHIPS_FIXED_VALUE_[type])
                    {
                        heapValue -= _CHIPS_FIXED_VALUE_[type];
                        meshLst.Add(m_ChipsMesh[type]);
                        totalChips++;
                    }
                    else
                    {
                        type--;
                    }
                }
                _heapMeshes[heap] = meshLst.ToArray();
            }
            return totalChips;
        }
        #endregion
    
        /// <summary>
        /// Optional table highlight; both methods below do nothing when it is not assigned.
        /// </summary>
        [SerializeField]
        private GameObject m_TableHighlight = null;

        /// <summary>Lights the table (the local player's turn).</summary>
        internal void ShowHighlight()
        {
            if (m_TableHighlight != null)
            {
                m_TableHighlight.SetActive(true);
            }
        }

        internal void HideHighlight()
        {
            if (m_TableHighlight != null)
            {
                m_TableHighlight.SetActive(false);
            }
        }

        /// <summary>Clears the chair's chips before its new bet flies to the pile.</summary>
        internal void DealChipsToPile(int _chair)
        {
            // Only stops the seat's flights; the piles keep their amounts.
            if (CheckCanUseTableChairIndex(ref _chair))
            {
                _ClearPlayerChip(_chair);
            }
        }

        /// <summary>Shows the chair's automatic action (fold) beside its chips.</summary>
        internal void PlayerBeAutoAction(int _chair, bool _isFold)
        {
            // A non-fold action uses the none label. The amount is always 0, and the chair is
            // mapped inside SetPlayerBetAction.
            SetPlayerBetAction(_isFold ? PointPokerType.FOLD : PointPokerType.NONE, _chair, 0);
        }
    }
}
