using UnityEngine;

/// <summary>
/// Set by the room's jackpot odometer (TextAnimation) when its last roll has finished.
/// </summary>
public partial class UIGame30Root : MonoBehaviour
{
    public bool mPlayJackpotFinish;
}
