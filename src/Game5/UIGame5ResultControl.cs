/*
 * Replays a Domino comparison result as a coroutine and reports each step through events;
 * subscribers do all the drawing. Play cancels any running replay first, and mPlaying holds the
 * current one so Stop can end it. Each pot raises card events for its players and then OnShowPot,
 * followed by a wait of mStepTime seconds. Jackpot wins, final stacks and OnEnd follow without
 * further waits.
 */
using System.Collections;
using DominoProto;
using UnityEngine;

/// <summary>
/// Plays a Domino result step by step: each pot with its players' final cards, the jackpot wins,
/// the players' final stacks, then the end.
/// </summary>
public class UIGame5ResultControl : MonoBehaviour
{
	public delegate void PlayerCardHandler(CmpPlayer player, int[] keyCards);
	public delegate void PotHandler(PotCmpRes pot, int index);
	public delegate void EndHandler();
	public delegate void JackpotHandler(JackpotRes jackpot);
	public delegate void FinalJettonHandler(CmpPlayer player);

	public event PlayerCardHandler OnShowPlayerCard;
	public event PotHandler OnShowPot;
	public event EndHandler OnEnd;
	public event JackpotHandler OnShowJackPotWin;
	public event FinalJettonHandler OnSetFinalJetton;

	[SerializeField]
	private float mStepTime = 0.5f;

	private Coroutine mPlaying;

	public void Play(SC_SUBS_COMP_CARDS_RES res)
	{
		// Without this, a second Play would interleave two replays' events.
		this.Stop();
		this.mPlaying = base.StartCoroutine(this.PlaySteps(res));
	}

	public void Stop()
	{
		if (this.mPlaying != null)
		{
			base.StopCoroutine(this.mPlaying);
			this.mPlaying = null;
		}
	}

	private IEnumerator PlaySteps(SC_SUBS_COMP_CARDS_RES res)
	{
		// A null GameResult skips only the pot steps; the jackpot and final-stack steps still run.
		for (int p = 0; res.GameResult != null && p < res.GameResult.Length; p++)
		{
			PotCmpRes pot = res.GameResult[p];
			for (int i = 0; pot.CmpPlayerList != null && i < pot.CmpPlayerList.Length; i++)
			{
				// Players marked directOver get no card event. All players of a pot receive that
				// pot's ShowKeyCard array.
				if (this.OnShowPlayerCard != null && !pot.CmpPlayerList[i].directOver)
				{
					this.OnShowPlayerCard(pot.CmpPlayerList[i], pot.ShowKeyCard);
				}
			}
			if (this.OnShowPot != null)
			{
				this.OnShowPot(pot, p);
			}
			yield return new WaitForSeconds(this.mStepTime);
		}
		for (int i = 0; res.JackpotResult != null && i < res.JackpotResult.Length; i++)
		{
			// Jackpots with winJetton of zero or less are not reported.
			if (this.OnShowJackPotWin != null && res.JackpotResult[i].winJetton > 0)
			{
				this.OnShowJackPotWin(res.JackpotResult[i]);
			}
		}
		for (int i = 0; res.AllPlayerCmpRes != null && i < res.AllPlayerCmpRes.Length; i++)
		{
			if (this.OnSetFinalJetton != null)
			{
				this.OnSetFinalJetton(res.AllPlayerCmpRes[i]);
			}
		}
		// Cleared before OnEnd, so a handler that calls Play or Stop sees no running replay.
		this.mPlaying = null;
		if (this.OnEnd != null)
		{
			this.OnEnd();
		}
	}
}
