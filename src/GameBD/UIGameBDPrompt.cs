using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace GameBD
{
	/// <summary>
	/// The Bandar tables' prompt (a child of each table's view): shows a text for some seconds,
	/// then hides again.
	/// </summary>
	public class UIGameBDPrompt : MonoBehaviour
	{
		[SerializeField]
		private Text mText;

		public void ShowText(string text, float seconds)
		{
			base.gameObject.SetActive(true);
			this.mText.text = text;
			this.StopAllCoroutines();
			this.StartCoroutine(this.Hide(seconds));
		}

		private IEnumerator Hide(float seconds)
		{
			yield return new WaitForSeconds(seconds);
			base.gameObject.SetActive(false);
		}
	}
}
