// The stake class of a card-table room (FixRoomInfo.roomtype), smallest first.
public enum RoomType
{
	enRoomType_Smallest,
	enRoomType_Small,
	enRoomType_Medium,
	enRoomType_Large,
	enRoomType_VIP
}
