/*
 * Fills the Text component on the same object with a localized string, reading it again on Start,
 * on each enable and whenever an id or type is set. UpdateText does the same work as RefreshText.
 */
using UnityEngine;
using UnityEngine.UI;

public class UGUIGame14LocText : MonoBehaviour
{
	public int locID;
	public BigTwoTextId locType;

	public void ApplyLocType(BigTwoTextId type)
	{
		locID = (int)type;
		RefreshText();
	}

	public void UpdateText()
	{
		string text = string.Empty;
		// A positive locID wins; otherwise the serialized locType is looked up, so setting a type
		// whose value is 0 or less falls back to the old locType. A null or empty result clears
		// the text.
		if (locID > 0)
		{
			text = MonoSingleton<LocManager>.GetInstance().GetText((BigTwoTextId)locID);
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

	public void SetLocID(int id)
	{
		locID = id;
		RefreshText();
	}

	private void Start()
	{
		RefreshText();
	}

	public void SetLocType(BigTwoTextId type)
	{
		locID = (int)type;
		RefreshText();
	}

	public void RefreshText()
	{
		string text = string.Empty;
		if (locID > 0)
		{
			text = MonoSingleton<LocManager>.GetInstance().GetText((BigTwoTextId)locID);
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

	private void OnEnable()
	{
		RefreshText();
	}
}
