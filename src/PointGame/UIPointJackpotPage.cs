using UnityEngine;
using UnityEngine.UI;

namespace PointGame
{
	/// <summary>
	/// The point table's jackpot page: the jackpot's pay-out times of the entered room for each
	/// special hand.
	/// </summary>
	public class UIPointJackpotPage : MonoBehaviour
	{
		[SerializeField]
		private Text mRoyalFlushText;

		[SerializeField]
		private Text mStraightFlushText;

		[SerializeField]
		private Text mFourKindText;

		[SerializeField]
		private Text mFullHouseText;

		public void SetUI(DominoProto.FixRoomTexasInfo info)
		{
			this.mRoyalFlushText.text = "x" + info.royalFlushTimes;
			this.mStraightFlushText.text = "x" + info.straightFlushTimes;
			this.mFourKindText.text = "x" + info.fourKindTimes;
			this.mFullHouseText.text = "x" + info.fullHouseTimes;
		}
	}
}
