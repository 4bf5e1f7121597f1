using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Joker Poker's big-win banner: shows the won value for a while, then hides again.
/// </summary>
public class WinBigBouns : MonoBehaviour
{
	[SerializeField] private Text valueText;

	public float showTime = 3f;

	public IEnumerator DoAnimForWinValue1(string value)
	{
		gameObject.SetActive(true);
		valueText.text = value;
		yield return new WaitForSeconds(showTime);
		gameObject.SetActive(false);
	}
}
