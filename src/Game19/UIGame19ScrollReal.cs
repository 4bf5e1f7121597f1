using System;
using System.Collections;
using UnityEngine;

namespace Game19
{
	/// <summary>
	/// The motion of Super Dragon's three reels: kmo starts them all (accelerate, then full speed);
	/// kmp(reel) slows one down and stops it m_SlowdownTime later. Each step is told through
	/// onStatusChange(reel, state). kmn keeps the result's symbols; kmq gives each reel's cells.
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

		/// <summary>The root of each reel's cells, left to right.</summary>
		[SerializeField]
		private GameObject[] m_ReelRoots;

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

		/// <summary>The cells of each reel (null for a reel with no root).</summary>
		internal GameObject[][] kmq()
		{
			int count = m_ReelRoots == null ? 0 : m_ReelRoots.Length;
			GameObject[][] result = new GameObject[count][];
			for (int i = 0; i < count; i++)
			{
				if (m_ReelRoots[i] == null)
				{
					continue;
				}
				Transform root = m_ReelRoots[i].transform;
				result[i] = new GameObject[root.childCount];
				for (int j = 0; j < root.childCount; j++)
				{
					result[i][j] = root.GetChild(j).gameObject;
				}
			}
			return result;
		}

		internal void kmn(int[][] winSymbols)
		{
			_winSymbols = winSymbols;
		}

		/// <summary>Starts every reel; offset is how late the start is against the server's time.</summary>
		internal void kmo(float offset)
		{
			_timeOffset = offset;
			for (int i = 0; i < _states.Length; i++)
			{
				SetState(i, enState.StartAccelerate);
				SetState(i, enState.FullSpeed);
			}
		}

		/// <summary>Stops one reel: it slows down, then ends.</summary>
		internal void kmp(int reel)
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
			SetState(reel, enState.ScrollEnd);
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
