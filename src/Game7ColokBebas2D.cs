using LotteryProto;
using UnityEngine;

/// <summary>
/// The COLOK BEBAS 2D page: each row (Game7Item) takes two digits (bet type 301, with its 2D, 3D and 4D odds) and
/// a stake; its slip lists the two digits.
/// </summary>
public class Game7ColokBebas2D : LotteryRowsPage
{
    protected override int SlipMode { get { return 5; } }

    Game7Item Item(GameObject row) { return row.GetComponent<Game7Item>(); }

    protected override void SetupRow(GameObject row, int index)
    {
        Item(row).InitId(index);
        Item(row).SetMultipleVal(curRoomList.multiple);
        Item(row).SetDiscountVal(curRoomList.disc);
    }

    protected override void ResetRow(GameObject row)
    {
        Item(row).GameClickClear();
        Item(row).BtnReset();
    }

    protected override void KeyNumber(GameObject row, int digit)
    {
        Item(row).SetNums(digit);
        // both digits: the odds of a match of 2, 3 and 4 places
        if (TypeChosen(row))
        {
            for (int betType = 301; betType <= 303; betType++)
            {
                Item(row).SetRoomOdds(UIGame40Root.GetInstance().getOdds(betType, curRoomList.roomType));
            }
        }
    }

    protected override void KeyStake(GameObject row, int digit)
    {
        Item(row).SetBet(digit);
    }

    protected override bool TurnLucky(GameObject row, int digit)
    {
        Item(row).StopGameClanClip(digit);
        return true;
    }

    protected override void StopLucky(GameObject row)
    {
        Item(row).StopClanClip();
    }

    protected override void LeaveRow(GameObject row)
    {
        Item(row).GameClickClear();
    }

    protected override bool Entered(GameObject row)
    {
        return Item(row).GetNumBetType() != 0 || Item(row).GetTotalBet() > 0;
    }

    protected override bool TypeChosen(GameObject row)
    {
        return Item(row).GetNumBetType() == 301;
    }

    protected override long Stake(GameObject row)
    {
        return Item(row).GetTotalBet();
    }

    protected override oneBet RowBet(GameObject row)
    {
        return Item(row).GetBetnote();
    }
}
