/*
 * Implements the LotteryRowsPage hooks for COLOK BEBAS by forwarding each one to the row's
 * Game6Item. Setup gives the row its room multiple, its discount and the odds of bet type 201. A
 * row counts as entered once its stake is above zero. TypeChosen is always true because every row
 * has one fixed bet type.
 */
using LotteryProto;
using UnityEngine;

/// <summary>
/// The COLOK BEBAS page: a row (Game6Item) for each digit 0 to 9, bet type 201 on that digit, with its stake.
/// </summary>
public class Game6ColokBebas : LotteryRowsPage
{
    /// <summary>
    /// Looked up on every call, so each row must carry a Game6Item or these hooks throw
    /// NullReferenceException.
    /// </summary>
    Game6Item Item(GameObject row) { return row.GetComponent<Game6Item>(); }

    protected override void SetupRow(GameObject row, int index)
    {
        Item(row).SetItemId(index);
        Item(row).SetBetMultiple(curRoomList.multiple);
        Item(row).SetRoomDiscount(curRoomList.disc);
        // The odds are looked up by both the bet type 201 and the current room type.
        Item(row).ShowOdds(UIGame40Root.GetInstance().getOdds(201, curRoomList.roomType).odds);
    }

    protected override void ResetRow(GameObject row)
    {
        Item(row).CancelSelect();
        Item(row).ResetBet();
    }

    protected override void KeyStake(GameObject row, int digit)
    {
        Item(row).AppendNumber(digit);
    }

    protected override void LeaveRow(GameObject row)
    {
        Item(row).CancelSelect();
    }

    protected override bool Entered(GameObject row)
    {
        return Item(row).GetBetAmount() > 0;
    }

    protected override bool TypeChosen(GameObject row)
    {
        return true;
    }

    protected override long Stake(GameObject row)
    {
        return Item(row).GetBetAmount();
    }

    protected override oneBet RowBet(GameObject row)
    {
        return Item(row).CreateBet();
    }
}
