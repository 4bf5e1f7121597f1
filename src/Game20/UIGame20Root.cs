using UnityEngine;

namespace Game20
{
	/// <summary>
	/// The Super Dragon Deluxe (20) table. It plays as Super Dragon (19): the room's view carries the
	/// Game19 root for the reels and buttons; this root marks the table as game 20 for the net
	/// manager's logic sequence.
	/// </summary>
	public sealed class UIGame20Root : MonoBehaviour
	{
		private static UIGame20Root s_instance;

		private int _logicSeq;

		public static UIGame20Root GetInstance()
		{
			return s_instance;
		}

		private void Awake()
		{
			s_instance = this;
		}

		private void OnDestroy()
		{
			if (s_instance == this)
			{
				s_instance = null;
			}
		}

		public int GetLogicSeq()
		{
			return _logicSeq;
		}
	}
}
