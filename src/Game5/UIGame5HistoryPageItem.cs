/*
 * Renders one row of the history list and its selection highlight. setDate, or the identical open,
 * parses a record's JSON, draws the viewing player from memList[selfChair] and writes the record's
 * time as month-day and hour:minute.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Game5
{
	public class UIGame5HistoryPageItem : MonoBehaviour
	{
		[SerializeField]
		private Image mSelectImage;

		[SerializeField]
		private Text mDateText;

		[SerializeField]
		private UIGame5Player mPlayer;

		public void open(string content)
		{
			DominoProto.GameHistory gameHistory = JsonUtility.FromJson<DominoProto.GameHistory>(content);
			// selfChair is used as an index into memList, so memList must hold an entry at that
			// index or this throws.
			mPlayer.ResetHistoryPlayer(gameHistory.memList[gameHistory.selfChair], gameHistory.memList[gameHistory.selfChair].iChairId == gameHistory.Button, false);
			// time is read as seconds after the Unix epoch, then shifted by a fixed seven hours
			// before formatting.
			DateTime dateTime = new DateTime(1970, 1, 1);
			dateTime = dateTime.AddSeconds(gameHistory.time);
			dateTime = dateTime.AddHours(7.0);
			mDateText.text = dateTime.ToString("MM-dd    HH:mm");
		}
	

		public void setDate(string content)
		{
			DominoProto.GameHistory gameHistory = JsonUtility.FromJson<DominoProto.GameHistory>(content);
			mPlayer.ResetHistoryPlayer(gameHistory.memList[gameHistory.selfChair], gameHistory.memList[gameHistory.selfChair].iChairId == gameHistory.Button, false);
			DateTime dateTime = new DateTime(1970, 1, 1);
			dateTime = dateTime.AddSeconds(gameHistory.time);
			dateTime = dateTime.AddHours(7.0);
			mDateText.text = dateTime.ToString("MM-dd    HH:mm");
		}

		public void Select()
		{
			mSelectImage.gameObject.SetActive(true);
		}

		public void Unselect()
		{
			mSelectImage.gameObject.SetActive(false);
		}

		private void OnDestroy()
		{
			mSelectImage = null;
			mDateText = null;
		}
	
		/// <summary>
		/// Open and Close toggle the same highlight as Select and Unselect.
		/// </summary>
		public void Open()
		{
			mSelectImage.gameObject.SetActive(true);
		}

		public void Close()
		{
			mSelectImage.gameObject.SetActive(false);
		}
	}
}
