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

    // The stake of the last line added to the slip, as keyed, for the repeat-last-amount key.
    private long lastAmount;

    /// <summary>
    /// The lucky animation stopped on its number: the number goes into the current page as if keyed.
    /// </summary>
    public void ShowLuckyNumber(int number) {
        allGame[currentItem].GetComponent<GameIDManager>().showAllBetNum(number);
        OnLuckyAniEnd();
    }

    // The dial stopped by itself: the masks lift as when tapped, and the page keys the dial's number.
    public void OnLuckyAniEnd() {
        CloseAllMask();
    }

    // Keypad "add slip": the chosen row's bet goes to the page's slip.
    public void AddSlip() {
        MonoSingleton<SoundManager>.GetInstance().PlayEffect(MonoSingleton<LocManager>.GetInstance().GetSoundName(LotteryAudio.Lottery_CLICK));
        allGame[currentItem].GetComponent<GameIDManager>().AddSlip();
    }

    public void SetLastAmount(long amount) {
        lastAmount = amount;
    }

    // The last slip line's stake is keyed again, digit by digit, into the chosen stake.
    public void RepeatLastAmount() {
        if (lastAmount > 0) {
            btnData = BtnMode.bet;
            foreach (char digit in lastAmount.ToString()) {
                ShowAllBet(digit - '0');
            }
        }
    }

    // A slip row's clear key; the page takes the row off its slip (GameSlipItem.DClear).
    public void reqClearOneSlip() {
        MonoSingleton<SoundManager>.GetInstance().PlayEffect(MonoSingleton<LocManager>.GetInstance().GetSoundName(LotteryAudio.Lottery_CLICK));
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

    // The keyed digits make a number of a kind (or none yet): the add-slip key follows.
    public void SetCanClickNumber(bool number) {
        SetKeysYP(number);
    }

    public void SwitchToBetMode() {
        btnData = BtnMode.bet;
        UpKeys();
    }

    public void SwitchToNumberMode() {
        btnData = BtnMode.num;
        UpKeys();
    }

    public void OnTypeBet(int line) {
        curBetLine = line;
        btnData = BtnMode.bet;
        allGame[currentItem].GetComponent<GameIDManager>().SelectWhichItem(line);
    }

    public void OnTypeFlash() {
        btnData = BtnMode.num;
    }

    // The keypad's lucky key follows the input mode and the sub-game.
    public void StopClick() {
        keysObj.GetComponent<UIGame40Keys>().RefreshLuckyButton();
        keysObjS.GetComponent<UIGame40Keys>().RefreshLuckyButton();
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
        keysObj.GetComponent<UIGame40Keys>().ShowPay(true);
        keysObjS.GetComponent<UIGame40Keys>().ShowPay(true);
    }

    public void closePayBtn() {
        keysObj.GetComponent<UIGame40Keys>().ShowPay(false);
        keysObjS.GetComponent<UIGame40Keys>().ShowPay(false);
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
