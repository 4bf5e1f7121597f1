/*
 * Shows one entry of a move list from a slash-separated string. Both methods parse the same way:
 * they rename the GameObject to the index and store the raw string and index, then show either a
 * start line or a head sprite with move text.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIBig2GameMoveItem : MonoBehaviour
{
    [SerializeField]
    private Text gameStart;
    [SerializeField]
    private Text playMove;
    [SerializeField]
    private Image head;
    [SerializeField]
    private GameObject infoParent;
    [HideInInspector]
    public string mFixPlayInfo;
    [HideInInspector]
    public int mCurNum;
    public void SetMoveInfo(string fixPlayInfo,int curNum) {
        // The object name becomes the index as text, so curNum 3 gives "3".
        transform.name = curNum.ToString();
        mCurNum = curNum;
        mFixPlayInfo = fixPlayInfo;
        string[] strArr = fixPlayInfo.Split('/');
        if(strArr[0] == "*")
        {
            infoParent.SetActive(false);
            gameStart.gameObject.SetActive(true);
            gameStart.text = strArr[1];
            return;
        }
        infoParent.SetActive(true);
        gameStart.gameObject.SetActive(false);
        // For "*1/2/Pass" the head id comes one field later, giving head 2 and text "Pass". A
        // plain "2/Pass" gives the same result. int.Parse throws if the id field is not numeric.
        if (strArr[0] == "*1")
        {
            head.sprite = UIManager.GetHeadSprite(int.Parse(strArr[1]));
            playMove.text = strArr[2];
        }
        else
        {
            head.sprite = UIManager.GetHeadSprite(int.Parse(strArr[0]));
            playMove.text = strArr[1];
        }
    }
    /// <summary>
    /// Repeats SetMoveInfo's parsing and state updates exactly.
    /// </summary>
    public void RefreshMoveInfo(string playInfo,int num) {
        transform.name = num.ToString();
        mCurNum = num;
        mFixPlayInfo = playInfo;
        string[] parts = playInfo.Split('/');
        if(parts[0] == "*")
        {
            infoParent.SetActive(false);
            gameStart.gameObject.SetActive(true);
            gameStart.text = parts[1];
            return;
        }
        infoParent.SetActive(true);
        gameStart.gameObject.SetActive(false);
        if (parts[0] == "*1")
        {
            head.sprite = UIManager.GetHeadSprite(int.Parse(parts[1]));
            playMove.text = parts[2];
        }
        else
        {
            head.sprite = UIManager.GetHeadSprite(int.Parse(parts[0]));
            playMove.text = parts[1];
        }
    }
}
