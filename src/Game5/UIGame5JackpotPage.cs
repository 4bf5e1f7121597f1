/*
 * Shows payout multipliers for four hand types on a closable page. updateFixRoomInfo and
 * setFixRoomInfo both write the room's royal flush, straight flush, four-of-a-kind and full house
 * multipliers into the first four texts as "= Nx". The close button listener is added when the
 * page is enabled and removed when it is disabled.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Game5
{
	public class UIGame5JackpotPage : MonoBehaviour
	{
		[SerializeField]
		private Button mCloseButton;

		[SerializeField]
		private Text[] mTimesValuesWord;

		/// <summary>
		/// Plays the close sound, then asks UIManager to close this page.
		/// </summary>
		private void OnCloseButtonClick()
		{
			MonoSingleton<SoundManager>.GetInstance().PlayEffect(MonoSingleton<LocManager>.GetInstance().GetSoundName(DominoSoundId.DOMINO_CLOSE));
			UIManager.ClosePage(UIManager.Game5JackpotPage);
		}

		private void OnEnable()
		{
			// Paired with the removal in OnDisable, so showing the page again does not add the
			// handler twice.
			mCloseButton.onClick.AddListener(OnCloseButtonClick);
		}

		private void OnDisable()
		{
			mCloseButton.onClick.RemoveListener(OnCloseButtonClick);
		}
	
		public void updateFixRoomInfo(DominoProto.FixRoomTexasInfo fixRoom)
		{
			// A null fixRoom leaves the previous texts. mTimesValuesWord needs at least four
			// entries, ordered as below; a royalFlushTimes of 100 shows as "= 100x".
			if (fixRoom != null)
			{
				mTimesValuesWord[0].text =  string.Format("= {0}x", fixRoom.royalFlushTimes);
				mTimesValuesWord[1].text =  string.Format("= {0}x", fixRoom.straightFlushTimes);
				mTimesValuesWord[2].text =  string.Format("= {0}x", fixRoom.fourKindTimes);
				mTimesValuesWord[3].text = string.Format("= {0}x", fixRoom.fullHouseTimes);
			}
		}

		public void setFixRoomInfo(DominoProto.FixRoomTexasInfo fixRoom)
		{
			if (fixRoom != null)
			{
				mTimesValuesWord[0].text = string.Format("= {0}x", fixRoom.royalFlushTimes);
				mTimesValuesWord[1].text = string.Format("= {0}x", fixRoom.straightFlushTimes);
				mTimesValuesWord[2].text = string.Format("= {0}x", fixRoom.fourKindTimes);
				mTimesValuesWord[3].text = string.Format("= {0}x", fixRoom.fullHouseTimes);
			}
		}

		private void OnDestroy()
		{
		}

		private void Start()
		{
		}
	}
}
