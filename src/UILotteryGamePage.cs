using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The lottery's index of sub-games (4D/3D/2D, colok, shio ...): one button a room of the draw,
/// named after its room type; a press opens that sub-game's bet page on the root.
/// </summary>
public class UILotteryGamePage : MonoBehaviour
{
    [SerializeField]
    private Button[] games;

    private int[] roomTypes = new int[0];

    /// <summary>
    /// Button idx opens room type roomType; 4D/3D/2D (room types 0 to 2) carries the KOMBINASI
    /// entries when the draw plays both.
    /// </summary>
    public void setSomeGameInfo(int idx, int roomType, bool oneAndTwo)
    {
        if (games == null || idx >= games.Length)
        {
            return;
        }
        if (roomTypes.Length < games.Length)
        {
            System.Array.Resize(ref roomTypes, games.Length);
        }
        roomTypes[idx] = roomType;
        games[idx].gameObject.SetActive(true);
        Text name = games[idx].GetComponentInChildren<Text>();
        if (name != null)
        {
            name.text = roomType <= 2 ? (oneAndTwo ? "4D/3D/2D KOMBINASI" : "4D/3D/2D") : WriteAllCoinData.GetNamePeriod(roomType);
        }
        games[idx].onClick.RemoveAllListeners();
        games[idx].onClick.AddListener(() => OnClickGame(idx));
    }

    private void OnClickGame(int idx)
    {
        gameObject.SetActive(false);
        UIGame40Root.GetInstance().ShowGameById(roomTypes[idx]);
    }
}
