using LotteryProto;

/// <summary>
/// The per-room handlers of the lottery bet panels: with the root's calls (GameIDManager.RootCalls.cs:
/// init, SetAllCoin, Submit4D, ClearBet, btnMask, ...) one name set, which each panel overrides
/// under these names; empty by default like the other handlers of this base.
/// </summary>
public partial class GameIDManager
{
    public virtual void RefreshRoom(int value) { }
    public virtual void SetRedioButtonOneAllInit(int value) { }
    public virtual void SetRedioButtonList(int betType) { }
    public virtual void SetBetType(int betType) { }
    public virtual void Refresh10Special(int value) { }
    public virtual void RefreshRoomState(int value) { }
    public virtual void RefreshSpecial(int value) { }
    public virtual void SelectWhichItem(int value) { }
    public virtual void setModelMode(int num) { }
    public virtual void ShowBetMorethan(bool flag) { }
    public virtual void ShowBetLimit(bool flag) { }
    public virtual void SetRoomInfo(oneRoom room) { }
    public virtual void cleanAllDataAndRefsh() { }
    public virtual void OnBtnCancelClick() { }
    public virtual void OnClinkCancel() { }
    public virtual void ShowItems() { }
    public virtual void CloseShowItems() { }
    public virtual void games10ChiPoSek_OnClickOkHandler() { }
    public virtual void DestroyAction() { }
}
