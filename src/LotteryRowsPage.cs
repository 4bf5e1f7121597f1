using System.Collections.Generic;
using LotteryProto;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A lottery bet page of numbered rows (4D/3D/2D, COLOK BEBAS, COLOK BEBAS 2D, SHIO, KOMBINASI): the row the player
/// picks takes the keypad's number, stake and lucky digit; add-slip moves a finished row to the slip below it
/// (GameSlipItem, each with its clear key); confirm checks the slip and the finished rows against the room's limits
/// and sends them once the player confirms. Each page knows the calls of its own row item.
/// </summary>
public abstract class LotteryRowsPage : GameIDManager
{
    [SerializeField] protected GameObject[] rowItem;
    [SerializeField] private GameSlipItem[] slipItem;
    [SerializeField] private GameObject objAllMoney;    //下注总额 折扣 小计
    [SerializeField] private Text txtMultiple;

    protected oneRoom curRoomList = new oneRoom();      //当前押注的场次
    protected int ItemId = 0;
    bool picked;                                        //选中了一行的数字或押注
    bool lucky;                                         //幸运转盘在转
    readonly List<oneBet> slip = new List<oneBet>();
    List<oneBet> bets = new List<oneBet>();

    /// <summary>The slip rows' layout (GameSlipItem.RefreshSelectAllWday's mode); -1 when the page has no slip.</summary>
    protected virtual int SlipMode { get { return -1; } }

    protected GameObject Row { get { return rowItem[ItemId]; } }

    protected abstract void SetupRow(GameObject row, int index);
    protected abstract void ResetRow(GameObject row);
    protected virtual void KeyNumber(GameObject row, int digit) { }
    protected abstract void KeyStake(GameObject row, int digit);
    protected virtual bool TurnLucky(GameObject row, int digit) { return false; }
    protected virtual void StopLucky(GameObject row) { }
    protected abstract void LeaveRow(GameObject row);
    /// <summary>Anything keyed or chosen on the row.</summary>
    protected abstract bool Entered(GameObject row);
    protected abstract bool TypeChosen(GameObject row);
    /// <summary>The row's stake times the room's multiple, 0 when none is keyed.</summary>
    protected abstract long Stake(GameObject row);
    protected abstract oneBet RowBet(GameObject row);

    public override void init(int roomType)
    {
        curRoomType = roomType;
    }

    public override void init(oneRoom room)
    {
        curRoomList = room;
        txtMultiple.text = "(x" + room.multiple + ")";
        for (int i = 0; i < rowItem.Length; i++)
        {
            SetupRow(rowItem[i], i);
        }
        for (int i = 0; i < slipItem.Length; i++)
        {
            slipItem[i].DClear -= OnClearSlip;
            slipItem[i].DClear += OnClearSlip;
        }
        ClearBet();
    }

    public override void SelectWhichItem(int index)
    {
        // the row chosen before lets go of its field
        if (ItemId != index)
        {
            LeaveRow(rowItem[ItemId]);
            ItemId = index;
        }
        picked = true;
        UIGame40Root.GetInstance().SetKeysYC(true);
    }

    public override void showAllBetNum(int value)
    {
        lucky = false;
        KeyNumber(Row, value);
        Changed();
    }

    public override void ShowAllBet(int value)
    {
        KeyStake(Row, value);
        Changed();
    }

    /// <summary>The lucky key: the chosen digit's dial turns to the number; the mask lifts when the page has none.</summary>
    public override void SetAllCoin(int value)
    {
        lucky = picked && UIGame40Root.GetInstance().btnData == UIGame40Root.BtnMode.num && TurnLucky(Row, value);
        if (!lucky)
        {
            UIGame40Root.GetInstance().CloseAllMask();
        }
    }

    /// <summary>The mask is lifted (or the dial stopped by itself): a turning dial stops on its number, which is keyed.</summary>
    public override void btnMask()
    {
        if (lucky)
        {
            lucky = false;
            StopLucky(Row);
        }
    }

    public override void AddSlip()
    {
        if (SlipMode < 0)
        {
            base.AddSlip();
            return;
        }
        oneBet bet = CheckedBet(ItemId);
        if (bet == null || slip.Count >= slipItem.Length)
        {
            return;
        }
        slip.Add(bet);
        UIGame40Root.GetInstance().SetLastAmount(Stake(Row) / curRoomList.multiple);
        ResetRow(Row);
        picked = false;
        ShowSlip();
        Changed();
    }

    public override void ClearBet()
    {
        for (int i = 0; i < rowItem.Length; i++)
        {
            ResetRow(rowItem[i]);
        }
        slip.Clear();
        picked = false;
        lucky = false;
        ShowSlip();
        Changed();
    }

    /// <summary>Leaving the page, or its bets sent: what was keyed is cleared.</summary>
    public override void EnterSmallPage()
    {
        ClearBet();
    }

    public override void Submit4D()
    {
        bets = new List<oneBet>(slip);
        for (int i = 0; i < rowItem.Length; i++)
        {
            if (Entered(rowItem[i]))
            {
                oneBet bet = CheckedBet(i);
                if (bet == null)
                {
                    return;
                }
                bets.Add(bet);
            }
        }
        GameObject popObj = UIManager.OpenPage(UIManager.GetMessageBoxPagePath(), false);
        UIMessageBoxPage pop = popObj == null ? null : popObj.GetComponent<UIMessageBoxPage>();
        if (pop == null)
        {
            return;
        }
        if (bets.Count != 0)
        {
            pop.Init(MessageBoxType.enMessageBoxType_OK_CACNEL, "Confirm", UIGame40Root.GetInstance().sendText, new MessageOnCallBack(OnConfirmBet));
        }
        else
        {
            pop.Init(MessageBoxType.enMessageBoxType_OK, "Title", "Please check again the detail ", new MessageOnCallBack(OnInvalidBetNotice));
        }
    }

    /// <summary>
    /// Row i's bet with the room's discount and odds, or null (and the reason shown) when its type is wrong or its stake
    /// is outside the room's limits.
    /// </summary>
    oneBet CheckedBet(int i)
    {
        if (!TypeChosen(rowItem[i]))
        {
            UIGame40Root.GetInstance().ShowTipsLay("Line " + (i + 1) + " has the wrong type");
            return null;
        }
        long stake = Stake(rowItem[i]);
        if (stake < curRoomList.minBet || stake > curRoomList.maxBet)
        {
            UIGame40Root.GetInstance().ShowTipsLay("The bet Number must be >= " + curRoomList.minBet + " and <= " + curRoomList.maxBet + " in row " + (i + 1));
            return null;
        }
        return PricedBet(rowItem[i]);
    }

    oneBet PricedBet(GameObject row)
    {
        oneBet bet = RowBet(row);
        if (bet.betActualJetton == 0)
        {
            bet.disc = curRoomList.disc.disc_normal;
            bet.betActualJetton = bet.betJetton - (long)UIGame40Root.GetInstance().GetSpacialRatio(1, bet.betJetton, 1, curRoomList.roomType);
        }
        if (bet.odds == 0)
        {
            bet.odds = UIGame40Root.GetInstance().getOdds(bet.betType, curRoomList.roomType).odds;
        }
        return bet;
    }

    /// <summary>Add-slip lights once the row is finished; the total box sums the slip and the finished rows.</summary>
    protected void Changed()
    {
        UIGame40Root.GetInstance().SetKeysYP(TypeChosen(Row) && Stake(Row) > 0);
        List<oneBet> all = new List<oneBet>(slip);
        for (int i = 0; i < rowItem.Length; i++)
        {
            if (TypeChosen(rowItem[i]) && Stake(rowItem[i]) > 0)
            {
                all.Add(PricedBet(rowItem[i]));
            }
        }
        UIGame40Root.GetInstance().SetAllBet(objAllMoney, all);
    }

    void ShowSlip()
    {
        for (int i = 0; i < slipItem.Length; i++)
        {
            if (i < slip.Count)
            {
                slipItem[i].SetIndex(i);
                slipItem[i].RefreshSelectAllWday(slip[i], SlipMode);
            }
            else
            {
                slipItem[i].gameObject.SetActive(false);
            }
        }
    }

    void OnClearSlip(int itemId)
    {
        slip.RemoveAt(itemId);
        ShowSlip();
        Changed();
    }

    private void OnConfirmBet(MessageBoxResult result)
    {
        UIManager.ClosePage(UIManager.GetMessageBoxPagePath());
        if (result == MessageBoxResult.OK)
        {
            string message = JsonUtility.ToJson(new CS_SUBS_SEND_BET() { betLists = bets.ToArray() });
            UIManager.OpenPage(UIManager.WaitTipsPage, false);
            UIManager.SendGameMessage(enMSGID.CMD_GAME_MESSAGE, "40", 1, message);
        }
    }

    private static void OnInvalidBetNotice(MessageBoxResult result)
    {
        if (result == MessageBoxResult.OK)
        {
            UIManager.ClosePage(UIManager.GetMessageBoxPagePath());
        }
    }
}
