using LotteryProto;
using UnityEngine;

/// <summary>
/// The 4D/3D/2D page: each row (Game2Item) takes four digit slots, whose filled pattern is its kind (4D, 3D, 2D
/// front, middle or rear) with that kind's discount and odds, and a stake; its slip lists the kind and the digits.
/// </summary>
public class Game2Number : LotteryRowsPage
{
    protected override int SlipMode { get { return curRoomType; } }

    Game2Item Item(GameObject row) { return row.GetComponent<Game2Item>(); }

    protected override void SetupRow(GameObject row, int index)
    {
        Item(row).SetItemIndex(index);
        Item(row).SetItemMultiple(curRoomList.multiple);
        Item(row).SetItemDisCount(curRoomList.disc);
    }

    protected override void ResetRow(GameObject row)
    {
        Item(row).StopBetDial();
        Item(row).ResetItem();
    }

    protected override void KeyNumber(GameObject row, int digit)
    {
        Item(row).SetItemNumber(digit);
        // the odds of the kind the digits make
        if (TypeChosen(row))
        {
            Item(row).SetItemPay(UIGame40Root.GetInstance().getOdds(Item(row).GetItemBetType(), curRoomList.roomType));
        }
        else
        {
            Item(row).InitItemOdds();
        }
    }

    protected override void KeyStake(GameObject row, int digit)
    {
        Item(row).InputNumBet(digit);
    }

    protected override bool TurnLucky(GameObject row, int digit)
    {
        Item(row).BetDialTurn(digit);
        return true;
    }

    protected override void StopLucky(GameObject row)
    {
        Item(row).StopLuckNum();
    }

    protected override void LeaveRow(GameObject row)
    {
        Item(row).StopBetDial();
    }

    protected override bool Entered(GameObject row)
    {
        return Item(row).GetItemBetText() != string.Empty || Item(row).ObtainItemAmount() > 0;
    }

    protected override bool TypeChosen(GameObject row)
    {
        int type = Item(row).GetItemBetType() % 20;
        return type >= 1 && type <= 5;
    }

    protected override long Stake(GameObject row)
    {
        return Item(row).ObtainItemAmount();
    }

    protected override oneBet RowBet(GameObject row)
    {
        return Item(row).PostItemBetInfo();
    }
}
