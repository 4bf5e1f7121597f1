using System;
using UnityEngine;

/// <summary>
/// The point game's hall page (room list); each of its rows (UIPointGameHallPageItem) shows one
/// RoomInfo: table id, stake range, blind, room level (bossNum) and seats taken of seats.
/// </summary>
public class UIPointGameHallPage : MonoBehaviour
{
	[Serializable]
	public class RoomInfo
	{
		public string roomId;
		public long minCoin;
		public long maxCoin;
		public long bigBlind;
		public int bossNum;
		public int usersNum;
		public int usersCapcity;
		public bool isNewRoom;
	}
}
