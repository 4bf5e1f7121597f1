using System.Collections.Generic;
using LotteryProto;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The SHIO page: each row (Game9Item) picks one of the room's signs (bet types 501 on) in its drop-down, with the
/// sign's odds, and a stake; its slip shows the sign.
/// </summary>
public class Game9Shio : LotteryRowsPage
{
    protected override int SlipMode { get { return 7; } }

    Game9Item Item(GameObject row) { return row.GetComponent<Game9Item>(); }

    protected override void SetupRow(GameObject row, int index)
    {
        Game9Item item = Item(row);
        item.InitIndex(index);
        item.SetRoomDiscount(curRoomList.disc);
        // the drop-down holds the empty choice and a choice a sign of the room
        SortedDictionary<int, int> signs = new SortedDictionary<int, int>();
        foreach (roomOdds odds in curRoomList.odds)
        {
            signs[odds.betType] = odds.betType;
        }
        Dropdown type = row.GetComponentInChildren<Dropdown>(true);
        type.ClearOptions();
        type.AddOptions(new List<string>(new string[signs.Count + 1]));
        item.SetLuckOptions(curRoomList.multiple, signs);
        item.writeOdds = () =>
        {
            item.ShowOddsText(item.GetBetType() > 0);
            item.SetOdds(UIGame40Root.GetInstance().getOdds(item.GetBetType(), curRoomList.roomType).odds);
        };
    }

    protected override void ResetRow(GameObject row)
    {
        Item(row).RestorePayButton();
        Item(row).ClearItem();
    }

    protected override void KeyStake(GameObject row, int digit)
    {
        Item(row).InputBetDigit(digit);
    }

    protected override void LeaveRow(GameObject row)
    {
        Item(row).RestorePayButton();
    }

    protected override bool Entered(GameObject row)
    {
        return Item(row).GetBetType() > 0 || Item(row).GetBetAmount() > 0;
    }

    protected override bool TypeChosen(GameObject row)
    {
        return Item(row).GetBetType() > 0;
    }

    protected override long Stake(GameObject row)
    {
        return Item(row).GetBetAmount();
    }

    protected override oneBet RowBet(GameObject row)
    {
        return Item(row).BuildBet();
    }
}
