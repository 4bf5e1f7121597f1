// The stake class of a card-table room (FixRoomInfo.roomtype), smallest first, numbered from 1
// as the room types sent (and enRoomType) are.
public enum RoomType
{
	enRoomType_Smallest = 1,
	enRoomType_Small,
	enRoomType_Medium,
	enRoomType_Large,
	enRoomType_VIP
}
