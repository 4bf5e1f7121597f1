/*
 * A room-list page for game "21", built on UIRoomSDDeluxePage. Back and refresh both ask
 * LobbyManager for the room list of the current room type. Clicking a room enters it by index, and
 * the detail hooks send command 109 as JSON through LMNetManager. Both room-list message hooks
 * hand the reply to _HandleRoomListMessage, which does several things in order: it resets state,
 * records the room type, and rebuilds the jetton type buttons. Next it copies the rooms into the
 * shared base-class RoomInfo lists and refreshes the scroll view and bet list. Finally it posts an
 * event and optionally shows a tip.
 */
using Game20;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using DG.Tweening;
using ClientProto;
using BirdsPartyProto;

namespace Game21
{
    //鸟类派对的房间派对都是一样的
    internal sealed class UIRoomBirdsPartyPage : UIRoomSDDeluxePage
    {
        protected override void doBack()
        {
            // _iRoomTypeIndex holds the room type from the most recent room-list reply, so the
            // request stays on that type.
            LobbyManager.GetInstance().RequestRoomList("21", _iRoomTypeIndex);
        }

        //点击了某个房间
        protected override void OnClickUIItem(int iRoomIndex)
        {
            // The index is sent as its decimal string, together with a fixed -1L third argument.
            LobbyManager.GetInstance().EnterRoom("21", iRoomIndex.ToString(), -1L);
        }

        protected override void doClickRoomItem(int iRoomIndex)
        {
            LobbyManager.GetInstance().EnterRoom("21", iRoomIndex.ToString(), -1L);
        }

        //获得详情
        protected override void doGetGameInfo()
        {
            // JsonUtility serializes cs_info into the request text. Only cmd 109 and the game id
            // "21" are filled in.
            CS_CMD_LOBBY_WORD_GAME cs_info = new CS_CMD_LOBBY_WORD_GAME();
            {
                cs_info.cmd = 109;
                cs_info.body = new CS_CMD_LOBBY_WORD_GAME_body();
                cs_info.body.gameId = "21";
            }
            string SendString = JsonUtility.ToJson(cs_info);
            LMNetManager.SendRequest(SendString, false);
        }

        /// <summary>
        /// Each call rebuilds the shown and combined room lists from this reply alone. For example,
        /// three RoomUnit entries give three RoomInfo items in each list, and a null array leaves
        /// both lists empty.
        /// </summary>
        private void updateRoomList(BirdsPartyProto.RoomUnit[] lstRoomID)
        {
            if (_roomInfoShowLst == null)
            {
                _roomInfoShowLst = new List<RoomInfo>();
            }
            if (_roomInfobothLst == null)
            {
                _roomInfobothLst = new List<RoomInfo>();
            }

            if (_roomInfoItemLst == null)
            {
                _roomInfoItemLst = new List<UIRoomSDDeluxePageItem>();
                // The item lists are filled from m_DataItems only while they are null. Later calls
                // reuse the same item components.
                for (int m = 0; m < m_DataItems.Length; m++)
                {
                    _roomInfoItemLst.Add(m_DataItems[m]);
                }
            }
            if (_roomInfoItemLstV == null)
            {
                _roomInfoItemLstV = new List<UIRoomSDDeluxePageItem>();
                // When m_DataItemsV is null, the vertical item list is created but stays empty.
                if (m_DataItemsV != null)
                {
                    for (int m = 0; m < m_DataItemsV.Length; m++)
                    {
                        _roomInfoItemLstV.Add(m_DataItemsV[m]);
                    }
                }
            }
            // Both lists are cleared first, so a reply replaces the old rooms instead of appending
            // to them.
            _roomInfoShowLst.Clear();
            _roomInfobothLst.Clear();
            if (lstRoomID != null)
            {
                for (int i = 0; i < lstRoomID.Length; i++)
                {
                    RoomInfo info = new RoomInfo();
                    info.roomId = lstRoomID[i].roomId;
                    info.playName = lstRoomID[i].playerName;
                    info.bIsCanPlay = lstRoomID[i].bIsCanPlay;
                    _roomInfobothLst.Add(info);
                }
            }
            // Every entry is copied without filtering, so the shown list matches the combined list
            // in the same order.
            _roomInfobothLst.ForEach(_AddRoomInfoToShow); //显示的内容

            // The scroll refresh runs only after both lists hold the new rooms.
            DOVirtualUpdateScroll();
        }

        private void _AddRoomInfoToShow(RoomInfo info)
        {
            _roomInfoShowLst.Add(info);
        }


        //接口-外部调用,
        protected override void doRefreshAction()
        {
            LobbyManager.GetInstance().RequestRoomList("21", _iRoomTypeIndex);
        }

        //获得详情
        protected override void doShowSubInfo()
        {
            CS_CMD_LOBBY_WORD_GAME cs_info = new CS_CMD_LOBBY_WORD_GAME();
            {
                cs_info.cmd = 109;
                cs_info.body = new CS_CMD_LOBBY_WORD_GAME_body();
                cs_info.body.gameId = "21";
            }
            string SendString = JsonUtility.ToJson(cs_info);
            LMNetManager.SendRequest(SendString, false);
        }

        protected override void doRecvMessageBirdsParty(int event_id, object param1)
        {
            _HandleRoomListMessage(param1);
        }

        protected override void doRecvMessageRoomList(int event_id, object param1)
        {
            _HandleRoomListMessage(param1);
        }

        private void _HandleRoomListMessage(object param1)
        {
            // param1 must be an EventParam1. Any other type throws InvalidCastException here.
            EventParam1 eventParam = (EventParam1)param1;
            BirdsPartyProto.SC_SUBS_QUERY_ROOMLIST query = eventParam.msg;

            var data = query;
            
            //是否有房间
            _RestInfo();

            // This value is recorded before the buttons are built and is reused by later room-list
            // requests.
            _iRoomTypeIndex = data.roomType;

            // This holds the position of the current room type in roomTypeList. For example, a
            // list [1,3,5] with roomType 3 gives 1. It stays 0 if the type is absent or the list
            // is null.
            int iRoomTypePos = 0;
            //获得类型列表
            if (data.roomTypeList != null)
            {
                //请求类型
                _CreateBtnJettonTypes(data.roomTypeList);

                for (int i = 0; i < data.roomTypeList.Length; i++)
                {
                    if (data.roomTypeList[i] == _iRoomTypeIndex)
                    {
                        iRoomTypePos = i;
                        break;
                    }
                }
            }
            // These button updates run even when the reply carries no roomTypeList.
            _OnSelectBtnJettonType();

            _UpdateBtnJettonTypes(string.Empty);

            updateRoomList(data.roomList);

            // The bet list is taken straight from the reply's showJetton field.
            _UpdateCellBetList(eventParam.msg.showJetton);

            //关闭动画
            GlobalEventNotify.GetInstance().PostEvent(18, null);

            //房主提示
            if (!string.IsNullOrEmpty(data.willShowMessage))
            {
                // A tip is shown only when the message is non-empty. A failure to open the page or
                // to find UITipsPage silently skips it.
                GameObject go = UIManager.OpenPage(UIManager.GetTipsPagePath(), false);
                if (go != null)
                {
                    UITipsPage page = go.GetComponent<UITipsPage>();
                    if (page)
                    {
                        // The message is passed along with 2f as the second argument.
                        page.OpenTipsPage(data.willShowMessage, 2f);
                    }
                }
            }
        }
    }
}
