/*
 * A lobby tile for one roulette table. SetData fills the pool text, the player count and the
 * recent result numbers, which UIGame7Config colors for mTableType. A pointer click passes
 * mTableType to the onClick callback.
 */
using UnityEngine;
using UnityEngine.UI;
using Game7;
using UnityEngine.EventSystems;

public class UIRoomCasinoRoulettePageItem : MonoBehaviour,IPointerClickHandler
{
    //投注池
    [SerializeField]
    private Text mIDRValueText;

    //玩家人数
    [SerializeField]
    private Text mPlayerNumText;

    //结果历史
    [SerializeField]
    private Text[] mHistoryText;

    //自身类型，点击进入对应游戏界面
    [SerializeField]
    private enTableType mTableType;

    public struct SData
    {
		public string poolStr;
		public int playerNum;
		public int[] results;
		public int roomId;
	}

    public void SetData(string poolStr,int playerNum,int[] results)
    {
        // An empty pool string or a negative player count leaves the previous text shown, while
        // results are always rewritten.
        if (string.IsNullOrEmpty(poolStr) == false)
            SetMoney(poolStr);

        if (playerNum >= 0)
            SetPlayerNum(playerNum);
        
       
        SetResults(results);
	} 

    private void SetMoney(string money)
    {
        mIDRValueText.text = money;
    }

    private void SetPlayerNum(int num)
    {
        mPlayerNumText.text = num+string.Empty;
        // Resized to the preferred width, so the rect matches the number's length.
        mPlayerNumText.rectTransform.sizeDelta = new Vector2(mPlayerNumText.preferredWidth,mPlayerNumText.rectTransform.sizeDelta.y);
    }

    private void SetResults(int[] results)
    {
        if (mHistoryText == null)
            return;
        for(int i=0;i<mHistoryText.Length;i++)
        {
            // Slot i shows results[i]. Slots beyond the end of the results array are cleared, and
            // a null array clears every slot.
            if(results!=null&&i<results.Length)
            {
                Color numberColor = UIGame7Config.GetNumberColor(mTableType,results[i]);
                mHistoryText[i].text = results[i] + string.Empty;
                // Black from the config is replaced with white, and other colors are used as
                // given.
                mHistoryText[i].color = numberColor==Color.black?Color.white:numberColor;
            }            
            else
            {
                mHistoryText[i].text = string.Empty;
            }
        }
    }

    private void OnDestroy()
    {
        mIDRValueText = null;
        mPlayerNumText = null;
        mHistoryText = null;
        onClick = null;
    }


    //外部设置的回调函数
    public delegate void TableClickCallBack(enTableType type);
    public TableClickCallBack onClick;
    public void OnPointerClick(PointerEventData eventData)
    {
        // With no callback set, the click does nothing.
        if(onClick!=null)
        {
            onClick(mTableType);
        }
    }
}
