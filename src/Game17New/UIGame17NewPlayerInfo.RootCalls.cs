namespace Game17New
{
	/// <summary>What the 1017 root asks of the player panel: seat shown, bet and gamble stake, win flag.</summary>
	internal sealed partial class UIGame17NewPlayerInfo
	{
		private long _betAmount;

		internal void SetMyPlay(bool isMyPlay)
		{
			SetChipsVisible(isMyPlay);
		}

		internal void ShowSitInfo(bool animate)
		{
			ShowPlayer();
			RefreshChips(animate);
		}

		internal void SetBetAmount(long amount)
		{
			_betAmount = amount;
		}

		internal void UpdateGambleCoins(long amount)
		{
			SetBetAmount(amount);
			RefreshChips(false);
		}

		/// <summary>A turn that won nothing: the coins shown are the server's.</summary>
		internal void ShowWinFlag(bool win)
		{
			ApplyServerChips(win);
		}
	}
}
