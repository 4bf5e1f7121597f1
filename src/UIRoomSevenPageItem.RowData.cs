public partial class UIRoomSevenPageItem
{
    /// <summary>
    /// The record last passed to SetInitData, kept as given so GetData can hand it back; null until
    /// SetInitData runs.
    /// </summary>
    private UIRoomSevenPage.RoomItemType mData;

    /// <summary>Shows a row of the page's list: its columns feed the row's fields.</summary>
    public void SetInitData(int gameId, UIRoomSevenPage.RoomItemType data)
    {
        mData = data;
        // The record's columns are copied into a fresh Item; a null history column becomes an
        // empty array, so Setdata never receives null for either history.
        Setdata(gameId, new UIRoomSevenPage.Item
        {
            roomId = data.ID,
            lastpermitName = data.Rank,
            maxRoyalStraightFlushPot = data.MRoyal,
            max5OfAKindPot = data.Royal,
            maxStraightFlushPot = data.S5K,
            max4Kind = data.Str,
            lastpermitRoyalStraightFlush = data.HisToday ?? new int[0],
            lastApplyPermit = data.HisYestoday ?? new int[0],
        });
    }

    public UIRoomSevenPage.RoomItemType GetData()
    {
        return mData;
    }
}
