using System;

namespace Game17New
{
	/// <summary>
	/// The 1017 root's jackpot board calls: cards arrive as dragon names; a card's jackpot is its
	/// dragon's place in Game17Def.vFiveDragonTypes plus one (0 is an unopened card).
	/// </summary>
	internal sealed partial class UIGame17NewJackpot
	{
		private static int JackpotOf(string dragon)
		{
			return Array.IndexOf(Game17.Game17Def.vFiveDragonTypes, dragon) + 1;
		}

		/// <summary>The board opens: all cards face down.</summary>
		internal void ShowDragonSeq(string[] showDragonSeq)
		{
			gameObject.SetActive(true);
			ResetUI();
			ResetGame();
		}

		internal void ShowTurnOver(int posX, int dragonSeqIndex, string dragon)
		{
			SetOpendCard(posX, dragonSeqIndex, JackpotOf(dragon));
		}

		internal void ShowJackpotDragon(string dragon)
		{
			SetJackpotWillWin(JackpotOf(dragon));
			ShowWinRoot();
		}

		/// <summary>A card already turned when the table is restored.</summary>
		internal void AddTurnOverJackpotNumber(int posX, int turnedCount, string dragon)
		{
			ShowZhuan(posX, turnedCount, JackpotOf(dragon));
		}
	}
}
