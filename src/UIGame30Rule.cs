using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Joker Poker's rules page (UIManager.UIGame30RulePath), opened by the table's rules button: the rules are the view's
/// own art, and the close button closes the page.
/// </summary>
public class UIGame30Rule : MonoBehaviour
{
	[SerializeField]
	private Button close;

	private void OnEnable()
	{
		this.close.onClick.AddListener(this.OnCloseClicked);
	}

	private void OnDisable()
	{
		this.close.onClick.RemoveListener(this.OnCloseClicked);
	}

	private void OnCloseClicked()
	{
		UIManager.ClosePage(UIManager.UIGame30RulePath);
	}
}
