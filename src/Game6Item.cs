/*
 * Drives one row of a number-bet list: the player taps the row's button, types a bet amount digit
 * by digit, and the row shows the discounted subtotal and builds a bet message from it. The typed
 * amount is kept as a digit string in curBet. Every amount getter and UpdateSubtotal combine it
 * with multiple and with curDisNum, a discount in ten-thousandths. The subtotal reads multiple and
 * discount at each keystroke, so they need to be set before digits are typed; with multiple left
 * at 0 every amount is 0. Many public methods come in identical pairs, so a change to one should
 * be mirrored in its twin.
 */
using System.Collections;
using LotteryProto;
using UnityEngine;
using UnityEngine.UI;

public class Game6Item : MonoBehaviour {
  [SerializeField]
  private Text numsTit;

  [SerializeField]
  private Text numsBtn;

  [SerializeField]
  private Text txtOdds;

  [SerializeField]
  private Text txtDiscount;

  [SerializeField]
  private Text txtSubtotal;

  [SerializeField]
  private Button payBet;

  [HideInInspector]
  public int curItemId;

  /// <summary>
  /// Typed bet amount as decimal digits; empty means no bet, and a leading zero is never added, so
  /// a non-empty value parses as a positive number.
  /// </summary>
  private string curBet = string.Empty;

  private int curLuckNum;

  private int targetLuckNum = 9;

  private string numType = string.Empty;

  /// <summary>
  /// Discount in ten-thousandths of the amount, copied from the room's disc_normal; 500 means 5%.
  /// </summary>
  private float curDisNum;

  private int multiple;

  private roomDisc discT = new roomDisc();

  /// <summary>
  /// Amount after discount: with curBet "50", multiple 2 and curDisNum 500, 100 - 100*0.05 = 95.
  /// Needs a non-empty curBet, since int.Parse throws on an empty string; the cast truncates toward
  /// zero. GetPayTotal is identical.
  /// </summary>
  public long GetPayAmount() {
    return (long) (int.Parse(curBet) * multiple - int.Parse(curBet) * multiple * (curDisNum / 10000f));
  }

  /// <summary>
  /// Builds the bet message for this row; betJetton is the undiscounted amount, curBet times
  /// multiple, computed in long, and needs a non-empty curBet. Game ids of 4 and up are sent as the
  /// room type, lower ones use speace4D from the root. BuildBet is identical.
  /// </summary>
  public oneBet CreateBet() {
    oneBet bet = new oneBet();
    bet.countryType = UIGame40Root.GetInstance().curCountryId;
    if (UIGame40Root.GetInstance().curGameId >= 4) {
      bet.roomType = UIGame40Root.GetInstance().curGameId;
    } else {
      bet.roomType = UIGame40Root.GetInstance().speace4D;
    }

    bet.betType = 201;
    bet.betNumber = curItemId.ToString();
    bet.betJetton = long.Parse(curBet) * multiple;
    return bet;
  }

  public void HideSubtotal() {
    transform.Find("TextDis").GetComponent<Text>().enabled = false;
    transform.Find("TextSubtotal").GetComponent<Text>().enabled = false;
    transform.Find("TextDis/Texth").GetComponent<Text>().enabled = true;
    transform.Find("TextSubtotal/Texth").GetComponent<Text>().enabled = true;
  }

  /// <summary>
  /// Keypad handler: -1 deletes the last digit, a 0 is ignored while the amount is empty, and
  /// digits beyond the root's betCount are dropped. With betCount 3, keys 0,5,0,0 give "500".
  /// </summary>
  public void InputNumber(int number) {
    if (number == -1) {
      if (curBet != string.Empty) {
        curBet = curBet.Substring(0, curBet.Length - 1);
      }
    } else if (curBet == string.Empty && number != 0 && curBet.Length < UIGame40Root.GetInstance().betCount) {
      curBet += number;
    } else if (curBet != string.Empty && curBet.Length < UIGame40Root.GetInstance().betCount) {
      curBet += number;
    }

    // A non-empty amount stops the prompt flash and shows the number; an empty one restarts the
    // flash and blanks the subtotal.
    if (curBet != string.Empty) {
      StopCoroutine("LoopFlash");
      UpdateSubtotal(curDisNum, int.Parse(curBet));
      payBet.transform.Find("TextNum").GetComponent<Text>().text = curBet;
      payBet.transform.Find("TextS").gameObject.SetActive(false);
      payBet.transform.Find("TextNum").gameObject.SetActive(true);
    } else {
      payBet.transform.Find("TextNum").gameObject.SetActive(false);
      StartCoroutine("LoopFlash");
      UpdateSubtotal(0f, 0);
    }
  }

  public int GetItemId() {
    return curItemId;
  }

  public void ResetBet() {
    payBet.transform.Find("ImageBg").gameObject.SetActive(false);
    payBet.transform.Find("TextS").gameObject.SetActive(false);
    payBet.transform.Find("TextNum").gameObject.SetActive(false);
    payBet.transform.Find("Texth").gameObject.SetActive(true);
    ResetSubtotal();
    curBet = string.Empty;
    curLuckNum = 0;
    targetLuckNum = 9;
    numType = string.Empty;
  }

  public void SetDiscount(roomDisc dd) {
    curDisNum = dd.disc_normal;
  }

  /// <summary>
  /// Shows TextS for 0.7s, hides it for 0.7s, then starts a fresh LoopFlash and ends. The blink
  /// therefore repeats until StopCoroutine("LoopFlash") stops coroutines started under that name.
  /// </summary>
  private IEnumerator LoopFlash() {
    while (true) {
      payBet.transform.Find("TextS").gameObject.SetActive(true);
      yield return new WaitForSeconds(0.7f);
      payBet.transform.Find("TextS").gameObject.SetActive(false);
      yield return new WaitForSeconds(0.7f);
      StartCoroutine("LoopFlash");
      yield break;
    }
  }

  /// <summary>
  /// The button shows the raw id and the title shows the one-based position: id 0 gives "0" and
  /// "1.".
  /// </summary>
  public void SetItemId(int itemId) {
    curItemId = itemId;
    numsBtn.text = itemId.ToString();
    numsTit.text = curItemId + 1 + ".";
  }

  public void SetItemNumber(int itemId) {
    curItemId = itemId;
    numsBtn.text = itemId.ToString();
    numsTit.text = curItemId + 1 + ".";
  }

  /// <summary>
  /// Same steps as ResetBet: restores the placeholder and clears the amount and the subtotal
  /// display.
  /// </summary>
  public void ClearBet() {
    payBet.transform.Find("ImageBg").gameObject.SetActive(false);
    payBet.transform.Find("TextS").gameObject.SetActive(false);
    payBet.transform.Find("TextNum").gameObject.SetActive(false);
    payBet.transform.Find("Texth").gameObject.SetActive(true);
    ResetSubtotal();
    curBet = string.Empty;
    curLuckNum = 0;
    targetLuckNum = 9;
    numType = string.Empty;
  }

  /// <summary>
  /// Subtotal and discount are each truncated to int separately, so they can sum to one less than
  /// the undiscounted amount: 333 at 500 gives 316 and 16. A subtotal of 0 switches both fields
  /// back to their Texth placeholders.
  /// </summary>
  private void UpdateSubtotal(float discount, int subtotal) {
    txtSubtotal.text = MoneyFormat.Format((int) (subtotal * multiple - subtotal * multiple * (discount / 10000f)));
    txtDiscount.text = MoneyFormat.Format((int) (subtotal * multiple * (discount / 10000f)));
    if (subtotal == 0) {
      transform.Find("TextDis").GetComponent<Text>().enabled = false;
      transform.Find("TextSubtotal").GetComponent<Text>().enabled = false;
      transform.Find("TextDis/Texth").GetComponent<Text>().enabled = true;
      transform.Find("TextSubtotal/Texth").GetComponent<Text>().enabled = true;
    } else {
      transform.Find("TextDis").GetComponent<Text>().enabled = true;
      transform.Find("TextSubtotal").GetComponent<Text>().enabled = true;
      transform.Find("TextDis/Texth").GetComponent<Text>().enabled = false;
      transform.Find("TextSubtotal/Texth").GetComponent<Text>().enabled = false;
    }
  }

  /// <summary>
  /// Writes the odds through WriteAllCoinData and swaps the placeholder for the value; ShowOdds
  /// does the same.
  /// </summary>
  public void SetOdds(int odds) {
    WriteAllCoinData.WriteToMulTiple(txtOdds, odds);
    txtOdds.GetComponent<Text>().enabled = true;
    txtOdds.transform.Find("Texth").gameObject.SetActive(false);
  }

  public void SetMultiple(int value) {
    multiple = value;
  }

  public long GetPayTotal() {
    return (long) (int.Parse(curBet) * multiple - int.Parse(curBet) * multiple * (curDisNum / 10000f));
  }

  /// <summary>
  /// Undiscounted amount, 0 when nothing is typed; GetBetTotal is identical.
  /// </summary>
  public int GetBetAmount() {
    if (curBet == string.Empty) {
      return 0;
    }

    return int.Parse(curBet) * multiple;
  }

  /// <summary>
  /// Deselects the row: stops blinking, removes the highlight and, when nothing was typed, returns
  /// to the placeholder. CancelSelect is identical.
  /// </summary>
  public void StopFlash() {
    StopCoroutine("LoopFlash");
    payBet.transform.Find("ImageBg").gameObject.SetActive(false);
    if (curBet == string.Empty) {
      payBet.transform.Find("TextS").gameObject.SetActive(false);
      payBet.transform.Find("Texth").gameObject.SetActive(true);
    }
  }

  public void ResetSubtotal() {
    transform.Find("TextDis").GetComponent<Text>().enabled = false;
    transform.Find("TextSubtotal").GetComponent<Text>().enabled = false;
    transform.Find("TextDis/Texth").GetComponent<Text>().enabled = true;
    transform.Find("TextSubtotal/Texth").GetComponent<Text>().enabled = true;
  }

  public int GetCurrentItemId() {
    return curItemId;
  }

  public void SetRoomDiscount(roomDisc dm) {
    curDisNum = dm.disc_normal;
  }

  public long GetDiscountAmount() {
    return (long) (int.Parse(curBet) * multiple * (curDisNum / 10000f));
  }

  public void ShowOdds(int odds) {
    WriteAllCoinData.WriteToMulTiple(txtOdds, odds);
    txtOdds.GetComponent<Text>().enabled = true;
    txtOdds.transform.Find("Texth").gameObject.SetActive(false);
  }

  public void CancelSelect() {
    StopCoroutine("LoopFlash");
    payBet.transform.Find("ImageBg").gameObject.SetActive(false);
    if (curBet == string.Empty) {
      payBet.transform.Find("TextS").gameObject.SetActive(false);
      payBet.transform.Find("Texth").gameObject.SetActive(true);
    }
  }

  /// <summary>
  /// Paired with OnDisable so a re-enabled row holds one click listener.
  /// </summary>
  private void OnEnable() {
    payBet.onClick.AddListener(OnPayBetClick);
  }

  public void AppendNumber(int number) {
    if (number == -1) {
      if (curBet != string.Empty) {
        curBet = curBet.Substring(0, curBet.Length - 1);
      }
    } else if (curBet == string.Empty && number != 0 && curBet.Length < UIGame40Root.GetInstance().betCount) {
      curBet += number;
    } else if (curBet != string.Empty && curBet.Length < UIGame40Root.GetInstance().betCount) {
      curBet += number;
    }

    if (curBet != string.Empty) {
      StopCoroutine("LoopFlash");
      UpdateSubtotal(curDisNum, int.Parse(curBet));
      payBet.transform.Find("TextNum").GetComponent<Text>().text = curBet;
      payBet.transform.Find("TextS").gameObject.SetActive(false);
      payBet.transform.Find("TextNum").gameObject.SetActive(true);
    } else {
      payBet.transform.Find("TextNum").gameObject.SetActive(false);
      StartCoroutine("LoopFlash");
      UpdateSubtotal(0f, 0);
    }
  }

  public oneBet BuildBet() {
    oneBet bet = new oneBet();
    bet.countryType = UIGame40Root.GetInstance().curCountryId;
    if (UIGame40Root.GetInstance().curGameId >= 4) {
      bet.roomType = UIGame40Root.GetInstance().curGameId;
    } else {
      bet.roomType = UIGame40Root.GetInstance().speace4D;
    }

    bet.betType = 201;
    bet.betNumber = curItemId.ToString();
    bet.betJetton = long.Parse(curBet) * multiple;
    return bet;
  }

  public int GetBetTotal() {
    if (curBet == string.Empty) {
      return 0;
    }

    return int.Parse(curBet) * multiple;
  }

  public long GetDiscountTotal() {
    return (long) (int.Parse(curBet) * multiple * (curDisNum / 10000f));
  }

  private void OnDisable() {
    payBet.onClick.RemoveListener(OnPayBetClick);
  }

  public void SetBetMultiple(int value) {
    multiple = value;
  }

  /// <summary>
  /// Selecting the row puts the root in bet mode and tells it which item is being bet, then
  /// highlights the button; with no amount yet, the prompt starts blinking.
  /// </summary>
  private void OnPayBetClick() {
    UIGame40Root.GetInstance().btnData = UIGame40Root.BtnMode.bet;
    UIGame40Root.GetInstance().OnBettingShow();
    UIGame40Root.GetInstance().OnTypeFlash();
    UIGame40Root.GetInstance().OnTypeBet(curItemId);
    payBet.transform.Find("ImageBg").gameObject.SetActive(true);
    payBet.transform.Find("Texth").gameObject.SetActive(false);
    if (curBet != string.Empty) {
      payBet.transform.Find("TextS").gameObject.SetActive(false);
      payBet.transform.Find("TextNum").gameObject.SetActive(true);
    } else {
      StartCoroutine("LoopFlash");
      payBet.transform.Find("TextNum").gameObject.SetActive(false);
    }
  }
}
