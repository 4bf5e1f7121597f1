using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;
using texaspoker.data;

/// <summary>
/// One row of the history list: shows a hand's date and a highlight when selected.
/// </summary>
public class UIHistoryPageItem : MonoBehaviour {
	[SerializeField]
	private Text mDateText;
	[SerializeField]
	private Image mSelectImage;
	

	void Start () {
	
	}
	




	void OnDestroy()
	{
		mDateText = null;
		mSelectImage = null;
	}

	void OnDisable()
	{
		
	}

	void OnEnable()
	{
		
	}


	/// <summary>
	/// Sets the select Image state
	/// </summary>
	public void SetSelectUI()
	{
		mSelectImage.gameObject.SetActive (true);
	}
	
	
	/// <summary>
	/// Sets the unselect Image State
	/// </summary>
	public void SetUnSelectUI()
	{
		mSelectImage.gameObject.SetActive (false);
	}
	
	/// <summary>
	/// UI of the local List.
	/// </summary>
	/// <param name="jsonString">Json string.</param>
	public void UpdateUI(string jsonString)
	{
		// Each item parses the full hand JSON only to read its time.
		TexaspokerProto.GameHistory history = JsonUtility.FromJson<TexaspokerProto.GameHistory>(jsonString);
		int time =  history.time;
		// time is in Unix seconds; a fixed seven hours is added to the UTC result, so the shown
		// time ignores the device's time zone.
		DateTime startTime = new DateTime(1970, 1, 1);
		startTime = startTime.AddSeconds(time);
		startTime = startTime.AddHours(7);
		// For example, time 0 displays as "1970-01-01  07:00".
		mDateText.text = startTime.ToString("yyyy-MM-dd  HH:mm");
	}

}
