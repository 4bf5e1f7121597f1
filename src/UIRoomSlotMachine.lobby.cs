using UnityEngine;

/// <summary>
/// How the lobby and the game rooms open and leave the slot hub.
/// </summary>
internal sealed partial class UIRoomSlotMachine
{
	/// <summary>
	/// The lobby opens the hub: it shows, refreshes its items and listens for the slot game list,
	/// which it asks for on its next frame.
	/// </summary>
	internal void PushRoomPage()
	{
		gameObject.SetActive(true);
		RefreshBtnAndText();
		_nextRequreTime = Time.time;
	}

	/// <summary>A game room goes back to the hub: the open game page is dropped.</summary>
	internal void ResetGame()
	{
		ClearPageInfo();
	}
}
