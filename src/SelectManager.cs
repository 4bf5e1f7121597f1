/*
 * Tracks one touch gesture that selects cards in the hand. Update sets dragging when the first
 * touch begins. The Cell* methods add a card's transform to a chosen list, add its name parsed as
 * an int to a parallel list, and light the card's first child. When the touch ends or is canceled,
 * each chosen card slides to the other of two heights, its highlight is hidden and the chosen list
 * is emptied.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;

public class SelectManager : MonoBehaviour
{
    public static SelectManager Instance;//静态实例
    float orgY = 0f; //原本的Y轴
    /// <summary>
    /// The add and remove-last paths keep this list in step with cardBeenChosen.
    /// </summary>
    List<int> cardInHand = new List<int>();//原始手牌
    float newY = 34f; //要把他移动到的Y轴高度
    void Awake()
    {
        Instance = this;//绑定静态实例
    }

    //检测是开始操作还是结束操作
    void Update()
    {
        // Only the first touch drives the state, and with no touches nothing changes.
        if (Input.touchCount == 0)
        {
            return;
        }
        if (Input.GetTouch(0).phase == TouchPhase.Began) 
        {
            dragging = true;
        } 
        if ((Input.GetTouch(0).phase == TouchPhase.Ended || (Input.GetTouch(0).phase == TouchPhase.Canceled))) 
        { 
            dragging = false;
            CancelCards(); 
            cardBeenChosen.Clear(); 
        }  

    }

    bool showDui = false;
    List<Transform> cardBeenChosen = new List<Transform>();//选择了的卡       
    private void CancelCards()
    {
        showDui = false;
        //反复遍历被选中的卡的列表
        for (int i = 0; i < cardBeenChosen.Count; i++)
        {
            //如果在原本的Y轴，则将其设置为34f，否则回到原本的Y轴
            float moveDis = cardBeenChosen[i].localPosition.y == orgY ? newY : orgY;
            // The comparison is exact: a card at 0 rises to 34, while a card at 34 or at any other
            // height returns to 0, over 0.3 seconds.
            cardBeenChosen[i].DOLocalMoveY(moveDis, 0.3f);
            cardBeenChosen[i].GetComponent<CardMove>().ImageShow(false);
        }
    }
    //选中逻辑
    public void CellCardChoose(Transform transform)
    {
        Debug.Log("当前拖拽状态" + dragging);
        //当且仅当处于拖拽状态
        if (dragging)
        {
            //如果当前列表并没有包含这个物体
            if (!cardBeenChosen.Contains(transform))
            {
                cardBeenChosen.Add(transform);
                // int.Parse throws FormatException if the card's name is not an integer, after the
                // transform has already been added.
                cardInHand.Add(int.Parse(transform.name));
                transform.GetComponent<CardMove>().ImageShow(true);

                //如果当前列表包含这个物体
            }
            else
            {
                // Touching any card that is already chosen removes the last one added, not the one
                // touched: with A, B, C chosen, touching B again removes C, so dragging back
                // undoes the trail.
                cardBeenChosen[cardBeenChosen.Count - 1].GetComponent<CardMove>().ImageShow(false);
                cardBeenChosen.RemoveAt(cardBeenChosen.Count - 1);
                cardInHand.RemoveAt(cardInHand.Count - 1);
            }
        }
    }

    public void CellCardPick(Transform transform)
    {
        // There is no duplicate check or dragging test here, so picking the same card twice lists
        // it twice.
        cardBeenChosen.Add(transform);
        cardInHand.Add(int.Parse(transform.name));
        transform.GetComponent<CardMove>().ImageShow(true);
        Debug.Log("当前点击起来的卡组为" + cardBeenChosen.Count);
        showDui = true;
    }
    bool dragging = false;

    void Start()
    {
        cardBeenChosen = new List<Transform>();
        dragging = false;
        cardBeenChosen.Clear();
    }
    public void CellCardClick(Transform transform)
    {
        cardBeenChosen.Add(transform);
        cardInHand.Add(int.Parse(transform.name));
        transform.GetComponent<CardMove>().ImageShow(true);
        Debug.Log("当前点击起来的卡组为" + cardBeenChosen.Count);
        showDui = true;
    }

    public void CellCardDrag(Transform transform)
    {
        Debug.Log("当前拖拽状态" + dragging);
        //当且仅当处于拖拽状态
        if (dragging)
        {
            //如果当前列表并没有包含这个物体
            if (!cardBeenChosen.Contains(transform))
            {
                cardBeenChosen.Add(transform);
                cardInHand.Add(int.Parse(transform.name));
                transform.GetComponent<CardMove>().ImageShow(true);

                //如果当前列表包含这个物体
            }
            else
            {
                cardBeenChosen[cardBeenChosen.Count - 1].GetComponent<CardMove>().ImageShow(false);
                cardBeenChosen.RemoveAt(cardBeenChosen.Count - 1);
                cardInHand.RemoveAt(cardInHand.Count - 1);
            }
        }
    }
}
