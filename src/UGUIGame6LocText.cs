/*
 * Fills the attached Text with a localized string. It refreshes on enable, on start, and whenever
 * SetTitle or SetText changes the ID.
 */
using UnityEngine;
using UnityEngine.UI;

public class UGUIGame6LocText : MonoBehaviour {
	public int locID;
	public LanguageId locType; 

	public void RefreshMultiLangText() {
		string s = string.Empty;
		// A positive locID takes priority over locType. SetText stores its enum in locID, so it
		// overrides locType.
		if(locID > 0){
			s = MonoSingleton<LocManager>.GetInstance().GetText((LanguageId)locID);
		}else{
			s = MonoSingleton<LocManager>.GetInstance().GetText(locType);
		}
		if(s != null && s.Length > 0) {
			GetComponent<Text>().text = s.Replace("<br>", "\n");
		} else {
			GetComponent<Text>().text = string.Empty;
		}
	}
	
	private void OnEnable() {
		RefreshMultiLangText ();
	}

	public void SetTitle(int id){
		locID = id;
		RefreshMultiLangText();
	}

	private void Start() {
		RefreshMultiLangText();
	}
	
	public void SetText(LanguageId type) {
		locID = (int)type;
		RefreshMultiLangText();
	}
}
