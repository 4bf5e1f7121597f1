using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace Game19
{
	/// <summary>
	/// The motion of Super Dragon's three reels: StartReels starts them all (accelerate, then full speed);
	/// SlowStopReel(reel) slows one down and stops it m_SlowdownTime later. Each step is told through
	/// onStatusChange(reel, state). SetWinSymbols keeps the result's symbols (one array a reel, top to bottom),
	/// which a reel's stop shows in its cells; GetPayLineCells gives each layout's pay-line cells.
	/// </summary>
	internal class UIGame19ScrollReal : MonoBehaviour
	{
		internal enum enState
		{
			Default,
			StartAccelerate,
			FullSpeed,
			StartSlowdown,
			ScrollEnd,
		}

		/// <summary>The landscape layout's nine cells: reel r's row j is cell 3r + j.</summary>
		[SerializeField]
		private Image[] m_ScrollImg;

		/// <summary>The portrait layout's nine cells, laid out as the landscape ones.</summary>
		[SerializeField]
		private Image[] m_ScrollImgV;

		/// <summary>The symbols' art by symbol (1 blue, 2 black, 3 red dragon): the whirl's m_BothScrollIcon.
		/// A blank (0) leaves its cell empty.</summary>
		internal Sprite[] SymbolSprites;

		[SerializeField]
		private float m_SlowdownTime = 0.3f;

		internal event Action<int, enState> onStatusChange;

		private enState[] _states = new enState[3];

		private int[][] _winSymbols;

		private float _timeOffset;

		internal int[][] WinSymbols
		{
			get { return _winSymbols; }
		}

		internal void MyStart()
		{
			for (int i = 0; i < _states.Length; i++)
			{
				_states[i] = enState.Default;
			}
		}

		/// <summary>The pay line's cells (each reel's middle row: 1, 4, 7) of each layout, the landscape ones, then
		/// the portrait ones, as UIGame19SpecialAniForScroll.GetCenterImageObjects gives them.</summary>
		internal GameObject[][] GetPayLineCells()
		{
			return new GameObject[][] { PayLine(m_ScrollImg), PayLine(m_ScrollImgV) };
		}

		private static GameObject[] PayLine(Image[] images)
		{
			return images == null ? null : new GameObject[] { images[1].gameObject, images[4].gameObject, images[7].gameObject };
		}

		internal void SetWinSymbols(int[][] winSymbols)
		{
			_winSymbols = winSymbols;
		}

		/// <summary>Starts every reel; offset is how late the start is against the server's time.</summary>
		internal void StartReels(float offset)
		{
			_timeOffset = offset;
			for (int i = 0; i < _states.Length; i++)
			{
				SetState(i, enState.StartAccelerate);
				SetState(i, enState.FullSpeed);
			}
		}

		/// <summary>Stops one reel: it slows down, then ends.</summary>
		internal void SlowStopReel(int reel)
		{
			if (reel < 0 || reel >= _states.Length || _states[reel] == enState.StartSlowdown || _states[reel] == enState.ScrollEnd)
			{
				return;
			}
			StartCoroutine(StopReel(reel));
		}

		private IEnumerator StopReel(int reel)
		{
			SetState(reel, enState.StartSlowdown);
			yield return new WaitForSeconds(m_SlowdownTime);
			ShowReel(reel, m_ScrollImg);
			ShowReel(reel, m_ScrollImgV);
			SetState(reel, enState.ScrollEnd);
		}

		/// <summary>Sets one layout's cells of the reel to the result's symbols.</summary>
		private void ShowReel(int reel, Image[] cells)
		{
			if (_winSymbols == null || cells == null)
			{
				return;
			}
			for (int j = 0; j < _winSymbols[reel].Length && 3 * reel + j < cells.Length; j++)
			{
				int symbol = _winSymbols[reel][j];
				Image cell = cells[3 * reel + j];
				cell.sprite = SymbolSprites != null && symbol > 0 && symbol < SymbolSprites.Length ? SymbolSprites[symbol] : null;
				cell.enabled = cell.sprite != null;
			}
		}

		private void SetState(int reel, enState state)
		{
			_states[reel] = state;
			if (onStatusChange != null)
			{
				onStatusChange(reel, state);
			}
		}
	}
}
