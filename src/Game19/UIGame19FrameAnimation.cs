using UnityEngine;

namespace Game19
{
	/// <summary>
	/// Super Dragon's effects: the fire of a win type (one a win type, 0 none .. 4 any), the big win and the flying coins.
	/// </summary>
	internal class UIGame19FrameAnimation : MonoBehaviour
	{
		internal enum enFeedType
		{
			Fire,
		}

		[SerializeField]
		private UISpriteAnimation[] m_FireAnis;

		[SerializeField]
		private GameObject m_BigWinGo;

		[SerializeField]
		private GameObject m_CoinFlyGo;

		/// <summary>Plays the effect of the type for the win type (index); false when there is none.</summary>
		internal bool PlayAnimation(int index, enFeedType type)
		{
			if (type == enFeedType.Fire)
			{
				return PlayFire(index);
			}
			return false;
		}

		internal bool PlayFire(int index)
		{
			if (m_FireAnis == null || index < 0 || index >= m_FireAnis.Length || m_FireAnis[index] == null)
			{
				return false;
			}
			m_FireAnis[index].gameObject.SetActive(true);
			m_FireAnis[index].Play(true);
			return true;
		}

		internal void PlayBigWin()
		{
			if (m_BigWinGo != null)
			{
				m_BigWinGo.SetActive(true);
			}
		}

		internal void StopBigWin()
		{
			if (m_BigWinGo != null)
			{
				m_BigWinGo.SetActive(false);
			}
		}

		internal void PlayCoinFly()
		{
			if (m_CoinFlyGo != null)
			{
				m_CoinFlyGo.SetActive(true);
			}
		}

		internal void StopCoinFly()
		{
			if (m_CoinFlyGo != null)
			{
				m_CoinFlyGo.SetActive(false);
			}
		}

		internal void StopAll()
		{
			for (int i = 0; m_FireAnis != null && i < m_FireAnis.Length; i++)
			{
				if (m_FireAnis[i] != null)
				{
					m_FireAnis[i].gameObject.SetActive(false);
				}
			}
			StopBigWin();
			StopCoinFly();
		}
	}
}
