using Poker7Proto;

public partial class UIRoomSevenPage
{
    /// <summary>What a room row shows (UIRoomSevenPageItem.Setdata).</summary>
    public class Item
    {
        public int roomId;
        public string lastpermitName;
        public long maxRoyalStraightFlushPot;
        public long max5OfAKindPot;
        public long maxStraightFlushPot;
        public long max4Kind;
        public int[] lastpermitRoyalStraightFlush;
        public int[] lastApplyPermit;
    }
}

/// <summary>Event 42 for the Seven Poker room page: the room list reply.</summary>
public class RoomListData
{
    public SC_SUBS_QUERY_ROOMLIST roomListProto;

    [System.Runtime.CompilerServices.ModuleInitializer]
    internal static void RegisterGame6RoomList()
    {
        LobbyManager.RoomListReaders["6"] = (string body) => new RoomListData { roomListProto = UnityEngine.JsonUtility.FromJson<SC_SUBS_QUERY_ROOMLIST>(body) };
    }
}
