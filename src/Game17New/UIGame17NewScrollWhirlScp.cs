using System;
using System.Collections;
using Dragons5Proto;
using UnityEngine;
using UnityEngine.UI;

namespace Game17New
{
	/// <summary>
	/// Five Dragon New's reels: a spin runs (Scrolling) for the spin time, or a shorter one in turbo,
	/// then stops on the result (ScrollEnd), each cell showing its symbol's art; the settlement shows
	/// each win line in turn (onPlayScrollAniEvent on each cell of its winning run) and the win
	/// (onScrollWinEvent), then the reels are idle again. A stop or skip moves straight to the next
	/// step. Each change of step is told through onScrollStatusChangeEvent.
	/// </summary>
	internal class UIGame17NewScrollWhirlScp : MonoBehaviour
	{
		internal enum enScrollStatsu
		{
			Idle,
			Scrolling,
			ScrollEnd,
			Settlement,
		}

		internal event Action<enScrollStatsu> onScrollStatusChangeEvent;

		/// <summary>The round's total win and the part just shown.</summary>
		internal event Action<long, long> onScrollWinEvent;

		/// <summary>The red envelope (extra free spins) flies to its counter.</summary>
		internal event Action onRedBagFlyEvent;

		internal event Action<int, int> onPlayRechargedEvent;

		internal event Func<int, UIGame17NewFrameAnimation.enReactType, bool> onPlayScrollAniEvent;

		internal event Action<SoundType, bool> onPlaySound;

		internal event Action<bool> onPlayLianhuaEvent;

		internal event Action<int, char> onSetLianhuaValueEvent;

		internal event Action onStopFrameAniEvent;

		[SerializeField]
		private float m_SpinTime = 1.5f;

		[SerializeField]
		private float m_TurboSpinTime = 0.5f;

		[SerializeField]
		private float m_LineShowTime = 0.5f;

		/// <summary>The reels' cells, reel x 3 + row (as the win frames of UIGame17NewFrameAnimation).</summary>
		[SerializeField]
		private Image[] m_ScrollIconImgs;

		/// <summary>The symbols' art, each named after its symbol.</summary>
		[SerializeField]
		private Sprite[] m_SymbolSprites;

		private enScrollStatsu _status = enScrollStatsu.Idle;

		private string[,] _result;

		private bool _redEnvelope;

		private PayLineData[] _winLines;

		private long _totalWin;

		private long _curWin;

		private Coroutine _stepCor;

		internal string[,] Result
		{
			get { return _result; }
		}

		internal void MyStart()
		{
			_status = enScrollStatsu.Idle;
		}

		internal enScrollStatsu GetScrollStatus()
		{
			return _status;
		}

		/// <summary>The symbols the reels stop on (row, reel); a red envelope flies when they stop.</summary>
		internal void SetResult(string[,] result, bool redEnvelope)
		{
			_result = result;
			_redEnvelope = redEnvelope;
		}

		internal void SetWinInfo(PayLineData[] lines, long totalWin, long curWin)
		{
			_winLines = lines;
			_totalWin = totalWin;
			_curWin = curWin;
		}

		internal void StartScroll(long timestamp, bool turbo)
		{
			SetStatus(enScrollStatsu.Scrolling);
			if (onPlaySound != null)
			{
				onPlaySound(SoundType.FIVEDRAGON_CLICK, false);
			}
			Restart(EndScrollAfter(turbo ? m_TurboSpinTime : m_SpinTime));
		}

		/// <summary>Stops the spinning reels on the result now.</summary>
		internal void StopScroll()
		{
			if (_status == enScrollStatsu.Scrolling)
			{
				Restart(null);
				EndScroll();
			}
		}

		/// <summary>Leaves the stopped reels for the settlement now.</summary>
		internal void SkipScrollEnd()
		{
			if (_status == enScrollStatsu.ScrollEnd)
			{
				Restart(null);
				Settle();
			}
		}

		/// <summary>Ends the settlement now: the whole win is shown at once.</summary>
		internal void SkipSettlement()
		{
			if (_status == enScrollStatsu.Settlement)
			{
				Restart(null);
				FinishSettlement();
			}
		}

		private void Restart(IEnumerator next)
		{
			if (_stepCor != null)
			{
				StopCoroutine(_stepCor);
				_stepCor = null;
			}
			if (next != null)
			{
				_stepCor = StartCoroutine(next);
			}
		}

		private IEnumerator EndScrollAfter(float time)
		{
			yield return new WaitForSeconds(time);
			_stepCor = null;
			EndScroll();
		}

		private void EndScroll()
		{
			for (int reel = 0; _result != null && reel < _result.GetLength(1); reel++)
			{
				for (int row = 0; row < _result.GetLength(0) && reel * 3 + row < m_ScrollIconImgs.Length; row++)
				{
					m_ScrollIconImgs[reel * 3 + row].sprite = Array.Find(m_SymbolSprites, s => s.name == _result[row, reel]);
				}
			}
			SetStatus(enScrollStatsu.ScrollEnd);
			if (_redEnvelope && onRedBagFlyEvent != null)
			{
				onRedBagFlyEvent();
			}
			Settle();
		}

		private void Settle()
		{
			SetStatus(enScrollStatsu.Settlement);
			if (_winLines == null || _winLines.Length == 0)
			{
				FinishSettlement();
				return;
			}
			Restart(ShowLines());
		}

		private IEnumerator ShowLines()
		{
			string wild = MonoSingleton<LocManager>.GetInstance().GetManager<LMDataGameNew5Dragon>().GetSymbolInfo(Dragons5RuleKeys.KEY_Wild)[8];
			for (int i = 0; i < _winLines.Length; i++)
			{
				// Line n passes row 2 - LineIndexAry[n][reel] of each reel; its cells holding the win's
				// symbol or the wild, from the left, won.
				int[] line = Game17NewSpinData.LineIndexAry[_winLines[i].iLineNum];
				for (int reel = 0; reel < line.Length && onPlayScrollAniEvent != null; reel++)
				{
					string symbol = _result[2 - line[reel], reel];
					if (symbol != _winLines[i].WinSymbol && symbol != wild)
					{
						break;
					}
					onPlayScrollAniEvent(reel * 3 + 2 - line[reel], UIGame17NewFrameAnimation.enReactType.WinFrame);
				}
				yield return new WaitForSeconds(m_LineShowTime);
			}
			_stepCor = null;
			FinishSettlement();
		}

		private void FinishSettlement()
		{
			if (onStopFrameAniEvent != null)
			{
				onStopFrameAniEvent();
			}
			if (onScrollWinEvent != null)
			{
				onScrollWinEvent(_totalWin, _curWin);
			}
			SetStatus(enScrollStatsu.Idle);
		}

		private void SetStatus(enScrollStatsu status)
		{
			_status = status;
			if (onScrollStatusChangeEvent != null)
			{
				onScrollStatusChangeEvent(status);
			}
		}
	}
}
