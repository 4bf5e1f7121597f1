using UnityEngine;

namespace Game17New
{
	/// <summary>What the 1017 root asks of its buttons: turbo on/off, auto stopped, player or audience layout.</summary>
	internal sealed partial class UIGame17NewButton
	{
		internal void DisableTurbo()
		{
			SetTurboInteractable(false);
		}

		internal void EnableTurbo()
		{
			SetTurboInteractable(true);
		}

		internal void StopAutoStatus(bool isAuto)
		{
			SetAutoButton(isAuto, -1);
			SetAutoButtonInteractable(true);
		}

		/// <summary>The seated player: bet, auto and turbo buttons.</summary>
		internal void ShowPlayerButtons()
		{
			SetBetMenuButtonVisible(true);
			m_AutoButtonH.gameObject.SetActive(true);
			m_AutoButtonV.gameObject.SetActive(true);
		}

		/// <summary>A watcher: no bet or auto buttons.</summary>
		internal void ShowAudienceButtons()
		{
			SetBetMenuButtonVisible(false);
			m_AutoButtonH.gameObject.SetActive(false);
			m_AutoButtonV.gameObject.SetActive(false);
		}

		internal void SetInteractable(bool inter)
		{
			BasePanel(inter);
			SetAutoButtonInteractable(inter);
			SetTurboInteractable(inter);
		}

		/// <summary>The bet buttons follow whether the root can take a new bet now.</summary>
		internal void UpdateBetButtons()
		{
			BasePanel(UIGame17NewRoot.Instance != null && UIGame17NewRoot.Instance.CanOpenBetMenu());
		}
	}
}
