using UnityEngine;

/// <summary>
/// How the lobby and the game rooms open and leave the slot hub.
/// </summary>
internal sealed partial class UIRoomSlotMachine
{
	/// <summary>The lobby opens the hub: it shows and asks for the slot game list on its next frame.</summary>
	internal void PushRoomPage()
	{
		gameObject.SetActive(true);
		_nextRequreTime = Time.time;
	}

	/// <summary>A game room goes back to the hub: the open game page is dropped.</summary>
	internal void ResetGame()
	{
		ClearPageInfo();
	}
}
