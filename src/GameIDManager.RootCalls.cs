using LotteryProto;

/// <summary>
/// The calls UIGame40Root makes on the bet page of the chosen sub-game: one name each, overridden
/// by the pages; the room type is kept here, the rest is the page's own.
/// </summary>
public partial class GameIDManager
{
    public virtual void init(int roomType) { curRoomType = roomType; }
    public virtual void init(oneRoom room) { }
    public virtual void SetButtonSelect(bool select) { }
    public virtual void btnMask() { }
    public virtual void RevertNumbet() { }
    public virtual void SetAllCoin(int value) { }
    public virtual void SetAllCoinS() { }
    // a keypad key (a digit, -1 delete) of the number or the stake: the pages take it in SetAllCoin
    public virtual void showAllBetNum(int value) { SetAllCoin(value); }
    public virtual void ShowAllBet(int value) { SetAllCoin(value); }
    public virtual void showallBet(int value) { }
    public virtual void EnterSmallPage() { }
    public virtual void Submit4D() { }
    // the keypad's add-slip: a page without a slip takes it as confirm
    public virtual void AddSlip() { Submit4D(); }
    public virtual void ClearBet() { }
}
