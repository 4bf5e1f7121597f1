using System.Collections.Generic;
using LotteryProto;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The KOMBINASI page: each row (Game15Item) picks a kind (big, small, odd, even) in two of its four places (as,
/// kop, kepala, ekor), bet types 2001 on, and a stake; its slip shows the two picks.
/// </summary>
public class Game15Kombinasi : LotteryRowsPage
{
    protected override int SlipMode { get { return 13; } }

    Game15Item Item(GameObject row) { return row.GetComponent<Game15Item>(); }

    protected override void SetupRow(GameObject row, int index)
    {
        Game15Item item = Item(row);
        item.SetIndex(index);
        item.SetMultiple(curRoomList.multiple);
        item.SetSelectDiscount(curRoomList.disc);
        // each place's drop-down holds the four kinds and the trailing "guess" (no pick)
        foreach (Dropdown place in row.GetComponentsInChildren<Dropdown>(true))
        {
            place.ClearOptions();
            place.AddOptions(new List<string>(new string[5]));
        }
        item.writeOdds = () =>
        {
            if (item.GetKindCount() == 2 && curRoomList.odds.Length > 0)
            {
                item.SetSelectOdds(curRoomList.odds[0].odds);
            }
            // a place picked after the stake counts the row in the total box
            Changed();
        };
    }

    protected override void ResetRow(GameObject row)
    {
        Item(row).ClearReset();
        Item(row).Reset();
    }

    protected override void KeyStake(GameObject row, int digit)
    {
        Item(row).NumberBtnClick(digit);
    }

    protected override void LeaveRow(GameObject row)
    {
        Item(row).ClearReset();
    }

    protected override bool Entered(GameObject row)
    {
        return Item(row).GetKindCount() > 0 || Item(row).GetBetGold() > 0;
    }

    protected override bool TypeChosen(GameObject row)
    {
        return Item(row).GetKindCount() == 2;
    }

    protected override long Stake(GameObject row)
    {
        return Item(row).GetBetGold();
    }

    protected override oneBet RowBet(GameObject row)
    {
        return Item(row).GetBetInfo();
    }
}
