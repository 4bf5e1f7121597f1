/*
 * Animates one reel of eight icon slots with DOTween. Each spin step tweens seven transforms down
 * one localY slot, sends the lowest back to the top and rotates the item array. toTransform chains
 * steps through the seventh tween's callback and counts them in jiluNum. At quanshu*7 steps, or at
 * pauseNum once a stop is requested, it writes the three result icons and hands over to
 * toTransformQFC for three more steps, ending in the bounce of StartDeceleration(false). Every
 * tween is stored in _curTweenerList so all can be paused, resumed or killed together.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
public class UIGame25ScrollItem : MonoBehaviour
{

    [SerializeField] Transform[] item;//滚动的8个位置
    [SerializeField] Image[] results;//结果显示
    [SerializeField] Transform content;//前快闪
    /// <summary>
    /// Reset point for a slot that has scrolled past the lowest position; its y equals localY[0].
    /// </summary>
    Vector2 start1 = new Vector2(102, 211);
    Vector2 end1 = new Vector2(102, -647);
    private readonly int endValue = -790;//顶部边界
    private readonly int startValue = 211; //底部边界
    /// <summary>
    /// Slot i tweens from localY[i] to localY[i+1], 143 units lower, so the eight values give seven
    /// moves per step.
    /// </summary>
    int[] localY = new int[] { 211, 68, -75, -218, -361, -504, -647, -790 };//第一个为底部边界,所有位置

    int[] rangeImg = new int[40];//要滚动的停止图片
    int[] resultImg = new int[3];//随机生成中间停止的图片

    private static System.Random random;

    List<Tween> _curTweenerList = new List<Tween>(); //现在有的动画方法
    float time = 0.07f;
    float speed;//滚动速度
    float delayTime;//转动到底部快闪速度及延迟
    Tween t1;
    /// <summary>
    /// A full spin is quanshu*7 = 49 steps, about 3.4 s at 0.07 s per step.
    /// </summary>
    private readonly int quanshu = 7;//实际滚动到底部一次为8+quanshu*8的速度
    int jiluNum = 0;
    int pauseNum = 0;//暂停在二次减速时  
    bool SkipA = false;
    // Use this for initialization


    void Start()
    {
        // Reads rangeImg for all eight slots, so JieShouArr must run before Start or the default
        // entries are shown.
        for (int i = 0; i < item.Length; i++)
        {
                    item[i].Find("Image").GetComponent<Image>().sprite = UIGame25Root.Instance.m_BothScrollIcon[rangeImg[i]];
        }

    }

    #region  数据接收


    /// <summary>
    /// 接受顶部快闪延迟时间
    /// </summary>
    /// <param name="delayTim"></param>
    public void Jieshouktime(float delayTim)
    {
        this.delayTime = delayTim;
    }
    /// <summary>
    /// 接受滚动图片
    /// </summary>
    /// <param name="dt"></param>
    public void JieShouArr(int[] dt)
    {
        // dt may hold at most 40 entries; entries past dt.Length keep their earlier values.
        for (int i = 0; i < dt.Length; i++)
        {

            rangeImg[i] = dt[i];
        }
    }

    public void JieShouArr2(int[] dt)
    {
        for (int i = 0; i < dt.Length; i++)
        {

            rangeImg[i] = dt[i];
        }
    }
    /// <summary>
    /// 停止滚动图片
    /// </summary>
    /// <param name="dt"></param>
    public void JieshouResultArr(int[] dt)
    {
        // Only the first three entries are read, so dt must hold at least three.
        resultImg[0] = dt[0];
        resultImg[1] = dt[1];
        resultImg[2] = dt[2];
    }


    /// <summary>
    /// 暂存停止滚动图片
    /// </summary>
    public void ZCJieshouResultArr(int[] dt)
    {
        resultImg[0] = dt[0];
        resultImg[1] = dt[1];
        resultImg[2] = dt[2];
    }
    #endregion

    /// <summary>
    /// 回退开始按钮转动
    /// </summary>
    public void backButton_ClickListener()
    {
        // Kill(false) stops tweens without firing their OnComplete, so no pending step restarts
        // the reel after this reset.
        SkipA = false;
        jiluNum = 0;
        foreach (var VARIABLE in _curTweenerList)
        {
            VARIABLE.Kill(false);
        }
        _curTweenerList.Clear();
    }

    /// <summary>
    /// 二次减速转动
    /// </summary>
    /// <param name="ss"></param>
    public void minorToTransformBack(bool ss, int passNum)
    {
        if (ss == true)
            return;

        // ss is false here, so SkipA becomes true and toTransform stops once jiluNum reaches
        // passNum; Play resumes the tweens paused by getjiluNum.
        SkipA = !ss;

        pauseNum = passNum;
        _curTweenerList.ForEach(_ => _.Play());


    }


    /// <summary>
    ///  转动
    /// </summary>
    public void toTransform()
    {

        for (int i = 0; i < 7; i++)
        {
            int index = i;
            // Only slot 6's callback advances the reel; the other six callbacks do nothing.
            t1 = item[i].DOLocalMoveY(localY[i + 1], time).SetEase(Ease.Linear).OnComplete(() =>
              {
                  if (index == 6)
                  {
                      // The slot that reached -790 jumps to the top; after the rotation it sits in
                      // item[7], and the old item[7] becomes item[0], so item[7] is the slot the
                      // next step leaves in place.
                      item[index].localPosition = start1;
                      Transform itemss = item[item.Length - 1];
                      for (int j = item.Length - 1; j > 0; j--)
                      {
                          item[j] = item[j - 1];
                      }
                      item[0] = itemss;
                      jiluNum++;
                      // At step 49 the result icons go onto slots 6, 0 and 1, and the three-step
                      // QFC run replaces another toTransform step.
                      if (jiluNum == quanshu * 7)
                      {
                          jiluNum = 0;
                          item[6].transform.Find("Image").GetComponent<Image>().sprite = UIGame25Root.Instance.m_BothScrollIcon[resultImg[0]];
                          item[0].transform.Find("Image").GetComponent<Image>().sprite = UIGame25Root.Instance.m_BothScrollIcon[resultImg[1]];
                          item[1].transform.Find("Image").GetComponent<Image>().sprite = UIGame25Root.Instance.m_BothScrollIcon[resultImg[2]];
                          toTransformQFC();
                      }
                      else
                      {
                          // rangeImg holds 40 entries, so from step 40 to 48 the recycled slot
                          // keeps its previous icon.
                          if (jiluNum < rangeImg.Length)
                          {
                              item[index].Find("Image").GetComponent<Image>().sprite = UIGame25Root.Instance.m_BothScrollIcon[rangeImg[jiluNum]];
                          }
                          if (SkipA)
                          {
                              // Matches only a pauseNum that jiluNum has yet to reach; otherwise
                              // the spin runs on to 49 steps.
                              if (jiluNum == pauseNum)
                              {
                                  jiluNum = 0;
                                  item[6].transform.Find("Image").GetComponent<Image>().sprite = UIGame25Root.Instance.m_BothScrollIcon[resultImg[0]];
                                  item[0].transform.Find("Image").GetComponent<Image>().sprite = UIGame25Root.Instance.m_BothScrollIcon[resultImg[1]];
                                  item[1].transform.Find("Image").GetComponent<Image>().sprite = UIGame25Root.Instance.m_BothScrollIcon[resultImg[2]];
                                  toTransformQFC();
                                  return;
                              }
                          }
                          toTransform();
                      }
                  }
              });
            _curTweenerList.Add(t1);
        }
    }

    void toTransformQFC()
    {

        for (int i = 0; i < 7; i++)
        {
            int index = i;
            t1 = item[i].DOLocalMoveY(localY[i + 1], time).SetEase(Ease.Linear).OnComplete(() =>
              {
                  if (index == 6)
                  {
                      item[index].localPosition = start1;
                      Transform itemss = item[item.Length - 1];
                      for (int j = item.Length - 1; j > 0; j--)
                      {
                          item[j] = item[j - 1];
                      }
                      item[0] = itemss;
                      jiluNum++;
                      // jiluNum was zeroed at the handover, so three steps pass before the bounce.
                      if (jiluNum == 3)
                      {
                          StartDeceleration(false);

                      }
                      else
                      {
                          toTransformQFC();
                      }
                  }
              });
            _curTweenerList.Add(t1);
        }
    }


    /// <summary>
    /// 一次减速转动
    /// </summary>
    /// <param name="ss"></param>
    public void StartDeceleration(bool ss)
    {
        jiluNum = 0;
        if (ss)
        {
            // true: after delayTime, content rises 30 units in 0.3 s, returns in 0.05 s, then the
            // spin starts; only the first tween is stored.
            t1 = content.DOLocalMoveY(30, 0.3f).SetDelay(delayTime).SetEase(Ease.Linear).OnComplete(() =>
             {
                 content.DOLocalMoveY(0, 0.05f).SetEase(Ease.Linear).OnComplete(() =>
                 {
                     toTransform(); //到顶部转动
                 });

             });
        }
        else
        {

            // false: Yoyo with two loops moves content 30 units down and back, 0.6 s in all.
            t1 = content.DOLocalMoveY(-30, 0.3f).SetLoops(2, LoopType.Yoyo); //到底部转动

        }
        _curTweenerList.Add(t1);
    }













    public bool isReadyStop()//判断是否滚到底部
    {
        // (7-1)*7 = 42, so this is true only for steps 42 to 48 of a full spin; during the QFC run
        // jiluNum is at most 3.
        if (jiluNum >= (quanshu - 1) * 7)
            return true;
        else
            return false;
    }

    public int getjiluNum()
    {
        // Pauses every stored tween, so the reel freezes until minorToTransformBack calls Play.
        _curTweenerList.ForEach(_ => _.Pause());
        return jiluNum;
    }



    /// <summary>
    /// 在滚动时可以判断是否滚动到底部了
    /// </summary>
    /// <returns></returns>
    public bool isReadyStopSK()//判断是否滚到底部
    {
        if (jiluNum >= (quanshu - 1) * 7)
            return true;
        else
            return false;
    }

    // Update is called once per frame
    void Update()
    {
    }
}
