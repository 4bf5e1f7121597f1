using UnityEngine;
using UnityEngine.UI;

namespace Game17New
{
	/// <summary>
	/// Five Dragon New's rules (the page group's RulePage): the rules' pages, a carousel, and a close
	/// button that hides the page, which the root's rule button shows again.
	/// </summary>
	internal sealed class UIGame17NewRulePage : MonoBehaviour
	{
		[SerializeField]
		private Button m_CloseButton;

		[SerializeField]
		private Game17.ViewForDragons m_ViewForDragon;

		private void OnEnable()
		{
			m_CloseButton.onClick.AddListener(Close);
			m_ViewForDragon.MyStart();
			m_ViewForDragon.GoToPage(0);
		}

		private void OnDisable()
		{
			m_CloseButton.onClick.RemoveListener(Close);
		}

		private void Close()
		{
			gameObject.SetActive(false);
		}
	}
}
