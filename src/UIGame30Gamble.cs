using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Joker Poker's gamble page ("FiveJokerGamble"): the win of the last hand is staked on a guess
/// (sub 13, big or small); each result doubles the amount or loses it, and collect (sub 14) takes
/// the amount back to the table's balance.
/// </summary>
public class UIGame30Gamble : MonoBehaviour
{
	[SerializeField] private Text amountText;
	[SerializeField] private Text resultText;
	[SerializeField] private Button bigBtn;
	[SerializeField] private Button smallBtn;
	[SerializeField] private Button collectBtn;

	private long mBalance;
	private long mAmount;
	private bool mIsPlayer;

	private void Awake()
	{
		bigBtn.onClick.AddListener(() => OnGuess(1));
		smallBtn.onClick.AddListener(() => OnGuess(0));
		collectBtn.onClick.AddListener(OnCollect);
	}

	/// <summary>The gamble starts: the staked amount is shown and the player may guess.</summary>
	public void SetScoreState(JokerPokerProto.SC_SUBS_GAMBLE_SELECT_START start, UIGame30Root.PlayerInfo player, UIGame30Root.State state)
	{
		mIsPlayer = state == UIGame30Root.State.mePlayer;
		mAmount = start.GambleAmount;
		mBalance = player.jetton - start.GambleAmount;
		amountText.text = MoneyFormat.Format(mAmount);
		resultText.text = string.Empty;
		ShowGuess(mIsPlayer);
		collectBtn.gameObject.SetActive(false);
	}

	/// <summary>A guess's result: the amount now staked, which may be guessed again or collected.</summary>
	public void ShowResult(JokerPokerProto.SC_SUBS_GAMBLE_SELECT result)
	{
		bool won = result.GambleAmount > 0;
		mAmount = result.GambleAmount;
		amountText.text = MoneyFormat.Format(mAmount);
		resultText.text = won ? "WIN" : "LOSE";
		ShowGuess(mIsPlayer && won);
		collectBtn.gameObject.SetActive(mIsPlayer);
	}

	private void ShowGuess(bool show)
	{
		bigBtn.gameObject.SetActive(show);
		smallBtn.gameObject.SetActive(show);
	}

	private void OnGuess(int choice)
	{
		ShowGuess(false);
		collectBtn.gameObject.SetActive(false);
		UIManager.SendGameMessage(enMSGID.CMD_GAME_MESSAGE, "30", 13, JsonUtility.ToJson(new JokerPokerProto.CS_SUBS_GAME_START { iBet = choice }));
	}

	private void OnCollect()
	{
		collectBtn.gameObject.SetActive(false);
		ShowGuess(false);
		if (UIGame30Root.GetInstance() != null)
		{
			UIGame30Root.GetInstance().SetMoneyAfterGamble(mBalance + mAmount);
		}
		UIManager.SendGameMessage(enMSGID.CMD_GAME_MESSAGE, "30", 14, JsonUtility.ToJson(new JokerPokerProto.CS_SUBS_GAME_START { iBet = (int)mAmount }));
	}
}
