/*
 * Fills the Text component on the same object with a localized string, reading it again on Start,
 * on each enable and whenever an id or type is set. UpdateText does the same work as RefreshText.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIGame7LocText : MonoBehaviour
{
	public int locID;
	public LanguageId locType;

	public void ApplyLocType(LanguageId type)
	{
		locID = (int)type;
		RefreshText();
	}

	public void SetLocType(LanguageId type)
	{
		locID = (int)type;
		RefreshText();
	}

	private void OnEnable()
	{
		RefreshText();
	}

	public void SetLocID(int id)
	{
		locID = id;
		RefreshText();
	}

	public void RefreshText()
	{
		string text = string.Empty;
		// A positive locID wins; otherwise the serialized locType is used, so setting a type whose
		// value is 0 or less falls back to the old locType. The br tag becomes a newline.
		if (locID > 0)
		{
			text = MonoSingleton<LocManager>.GetInstance().GetText((LanguageId)locID);
		}
		else
		{
			text = MonoSingleton<LocManager>.GetInstance().GetText(locType);
		}
		if (text != null && text.Length > 0)
		{
			GetComponent<Text>().text = text.Replace("<br>", "\n");
		}
		else
		{
			GetComponent<Text>().text = string.Empty;
		}
	}

	private void Start()
	{
		RefreshText();
	}

	public void UpdateText()
	{
		string text = string.Empty;
		if (locID > 0)
		{
			text = MonoSingleton<LocManager>.GetInstance().GetText((LanguageId)locID);
		}
		else
		{
			text = MonoSingleton<LocManager>.GetInstance().GetText(locType);
		}
		if (text != null && text.Length > 0)
		{
			GetComponent<Text>().text = text.Replace("<br>", "\n");
		}
		else
		{
			GetComponent<Text>().text = string.Empty;
		}
	}

	public void ApplyLocID(int id)
	{
		locID = id;
		RefreshText();
	}
}
