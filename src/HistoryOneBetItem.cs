/*
 * Holds the layout data for one row of a vertically scrolling list, along with whichever source
 * record the row was built from. Each constructor stores its record, turns the positive offset
 * into a negative top y, and sets the row height to 100 or 116. The bottom and range methods
 * compare those coordinates against a visible window.
 */
using ClientProto;
using LotteryProto;
using UnityEngine;

public class HistoryOneBetItem
{
    public float y;
    public float length;
    public GameObject itemObj;
    public UIGame40HisBetList.BetTitleInfo hisBetInfo;
    public UILotteryDetailsPage.DetailItemInfo detailsInfo;
    public int typeIndex;
    public ClientProto.oneBetHistory_Lottery historyLottery;
    public LotteryProto.oneBet oneBetInfo;
    public LotteryItemPool.PoolType itemType = LotteryItemPool.PoolType.Money;
    public long myId;
    public long opId;
    public long count;

    public HistoryOneBetItem(float pos, LotteryProto.oneBet info, LotteryItemPool.PoolType itemtype)
    {
        oneBetInfo = info;
        itemType = itemtype;
        // Rows grow downward from 0. For example, pos 200 gives y = -200, and with length 116 the
        // bottom is -316.
        y = pos * -1f;
        length = 116f;
        // Money rows get -1. Every other pool type is shifted up by one, so a type whose enum
        // value is 2 gets 3.
        if (itemtype == LotteryItemPool.PoolType.Money)
            typeIndex = -1;
        else
            typeIndex = (int) itemtype + 1;
    }

    public HistoryOneBetItem(float pos, UILotteryDetailsPage.DetailItemInfo info)
    {
        detailsInfo = info;
        y = pos * -1f;
        length = 116f;
        typeIndex = info.typeIndex;
    }

    public HistoryOneBetItem(float pos, ClientProto.oneBetHistory_Lottery info, int type, LotteryItemPool.PoolType itemtype)
    {
        historyLottery = info;
        itemType = itemtype;
        y = pos * -1f;
        length = 100f;
        typeIndex = type;
    }

    public HistoryOneBetItem(float pos, long myID, long opID, long count, int type = -1, LotteryItemPool.PoolType itemtype = LotteryItemPool.PoolType.Money)
    {
        myId = myID;
        opId = opID;
        this.count = count;
        itemType = itemtype;
        typeIndex = type;
        y = pos * -1f;
        length = 100f;
    }

    public float GetHisBetBottom()
    {
        // The height here comes from hisBetInfo.roomType, not from length.
        if (hisBetInfo.roomType > 0)
            return y - 116f;
        return y - 100f;
    }

    public float GetBottom()
    {
        return y - length;
    }

    public float GetDetailsBottom()
    {
        if (detailsInfo.typeIndex > 0)
            return y - 116f;
        return y - 100f;
    }

    /// <summary>
    /// In the range checks, min is the upper edge and max the lower edge. Both comparisons are
    /// strict, so a top exactly on an edge counts as outside.
    /// </summary>
    public bool IsTopInRange(float min, float max)
    {
        if (y < min && y > max)
            return true;
        return false;
    }

    public bool IsBottomInRange(float min, float max)
    {
        if (GetBottom() < min && GetBottom() > max)
            return true;
        return false;
    }

    public HistoryOneBetItem(float pos, UIGame40HisBetList.BetTitleInfo info, LotteryItemPool.PoolType itemtype = LotteryItemPool.PoolType.Title)
    {
        hisBetInfo = info;
        itemType = itemtype;
        y = pos * -1f;
        length = 116f;
        typeIndex = info.roomType;
    }

    /// <summary>
    /// True when either window edge falls strictly inside the row's span. For a row from -200 to
    /// -316, the call (-250, -400) returns true because -250 lies inside it.
    /// </summary>
    public bool IsRangeInside(float min, float max)
    {
        if (y > min && min > GetBottom())
            return true;
        if (y > max && max > GetBottom())
            return true;
        return false;
    }
}
