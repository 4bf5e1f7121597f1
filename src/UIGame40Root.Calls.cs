using UnityEngine;

/// <summary>
/// What the keypad, the lucky-number animation, the bet slip and the bet pages of each sub-game
/// call on the lottery root: each is one of the root's own steps (keys up or down, number or stake
/// input, tips, back to the index) under the name its caller uses.
/// </summary>
public partial class UIGame40Root
{
    // The row of the current bet page that the keypad types into.
    [HideInInspector]
    public int curBetLine;

    // The last stake keyed, for the repeat-last-amount key.
    private int lastAmount = -1;

    /// <summary>
    /// The lucky animation stopped on its number: the number goes into the current page as if keyed.
    /// </summary>
    public void ShowLuckyNumber(int number) {
        allGame[currentItem].GetComponent<GameIDManager>().showAllBetNum(number);
        OnLuckyAniEnd();
    }

    public void OnLuckyAniEnd() {
        imageMask.SetActive(false);
        imageMaskS.SetActive(false);
    }

    // Keypad "add slip": the keyed number and stake go to the page's list, as the confirm key does.
    public void AddSlip() {
        SubmitBet();
    }

    public void RepeatLastAmount() {
        if (lastAmount >= 0) {
            btnData = BtnMode.bet;
            ShowAllBet(lastAmount);
        }
    }

    // A slip row was cleared: the page's bet list is rebuilt without it.
    public void reqClearOneSlip() {
        ClearBet();
    }

    public void TurnIndex() {
        OnClickBack();
    }

    public void CancelCurrentShouzhuPage() {
        OnClickBack();
    }

    public void CancelBet() {
        OnClickBack();
    }

    public void ShowTipsLay(string text) {
        ShowErrorTips(text);
    }

    public void ShowPromptBoxContent(string text) {
        ShowErrorTips(text);
    }

    public void hko(string text) {
        ShowErrorTips(text);
    }

    public void CallBackUI(string text) {
        ShowErrorTips(text);
    }

    // Keys up for the number or the stake of the selected row.
    public void ShowPad() {
        UpKeys();
    }

    public void ShowKeyboard() {
        UpKeys();
    }

    public void OnBettingShow() {
        UpKeys();
    }

    public void HideKeyboard() {
        DownKeys();
    }

    public void SetCanClickNumber(bool number) {
        btnData = number ? BtnMode.num : BtnMode.bet;
    }

    public void hjo() {
        btnData = BtnMode.bet;
        UpKeys();
    }

    public void hjp() {
        btnData = BtnMode.num;
        UpKeys();
    }

    public void OnTypeBet(int line) {
        curBetLine = line;
        btnData = BtnMode.bet;
    }

    public void OnTypeFlash() {
        btnData = BtnMode.num;
    }

    // The keypad's lucky key follows the input mode and the sub-game.
    public void StopClick() {
        keysObj.GetComponent<UIGame40Keys>().goc();
        keysObjS.GetComponent<UIGame40Keys>().goc();
    }

    public void hjx() {
        StopClick();
    }

    public void ButtonColorChange() {
        StopClick();
    }

    public void ButtonToggleOpen() {
        ButtonConbet.gameObject.SetActive(true);
        ButtonConbetS.gameObject.SetActive(true);
    }

    public void ButtonToggleClose() {
        ButtonConbet.gameObject.SetActive(false);
        ButtonConbetS.gameObject.SetActive(false);
    }

    public void closeBottomBtn() {
        ButtonToggleClose();
    }

    public void openPayBtn() {
        keysObj.GetComponent<UIGame40Keys>().gof(true);
        keysObjS.GetComponent<UIGame40Keys>().gof(true);
    }

    public void closePayBtn() {
        keysObj.GetComponent<UIGame40Keys>().gof(false);
        keysObjS.GetComponent<UIGame40Keys>().gof(false);
    }

    public void ClearItemsState() {
        ClearBet();
    }

    // A row of the page was chosen: the page takes it as its current item and the keys come up for its stake.
    public void RecoverCoin(int line) {
        curBetLine = line;
        allGame[currentItem].GetComponent<GameIDManager>().SelectWhichItem(line);
        UpKeys();
    }

    public void UpdateNowPay() {
        StopClick();
    }

    public void ShowAward() {
        UpKeys();
    }

    public void clickAward(int amount) {
        btnData = BtnMode.bet;
        ShowAllBet(amount);
    }
}
