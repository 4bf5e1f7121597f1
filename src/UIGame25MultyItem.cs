/*
 * Animates one reel column of sprite items that scroll down through fixed slot heights and land on
 * a chosen result. Callers set rangeImg for the spinning sprites and resultImg for the final
 * three, then start with ItemTwoPunishAnim(true) or ItemHistory(true). The content bounces up, and
 * ItemOnePunishAnim repeatedly moves seven items one slot down, recycles one to the top and chains
 * the next step from the last item's completion callback. After the step limit, or at an early
 * stop armed by ItemSpin, the result sprites are placed, three more steps run, the content dips
 * and yoyos, and UIGame25Root.LongWen receives this object's name.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
public class UIGame25MultyItem : MonoBehaviour
{
    /// <summary>
    /// After each step this array is reordered: every entry shifts one place toward the end and the
    /// last entry moves to index 0.
    /// </summary>
    [SerializeField] Transform[] item;
    [SerializeField] Image[] results;
    [SerializeField] Transform content;
    static System.Random random;
    private float speed;
    private float delayTime;
    /// <summary>
    /// Top slot position, whose y matches localY[0]; item 6 is moved here at the end of each step.
    /// </summary>
    Vector2 start1 = new Vector2(102f,211f);
    Vector2 end1 = new Vector2(102f,-647f);
    readonly int endValue = -790;
    readonly int startValue = 211;
    /// <summary>
    /// Slot y values, 143 units apart; each step moves item i from its slot to localY[i+1].
    /// </summary>
    int[] localY = new int[8]  {211, 68,  -75, -218, -361, -504, -647, -790};
    /// <summary>
    /// Sprite indices shown while spinning, indexed by step count; Start and ItemRecover instead
    /// index it by item position.
    /// </summary>
    int[] rangeImg = new int[40];
    /// <summary>
    /// The three final sprite indices, written into item[6], item[0] and item[1] when the spin
    /// stops.
    /// </summary>
    int[] resultImg = new int[3];
    Tween t1;
    /// <summary>
    /// Counts completed steps in the current phase, and is reset to 0 when the results are placed
    /// and by the kill methods.
    /// </summary>
    int jiluNum;
    /// <summary>
    /// Step count at which an armed early stop happens, set to num + 14 by ItemSpin.
    /// </summary>
    private int pauseNum;
    /// <summary>
    /// When true, ItemOnePunishAnim stops at pauseNum instead of running the full count.
    /// </summary>
    private bool SkipA;
    /// <summary>
    /// Holds the tweens that the kill methods stop; each step appends its seven item tweens.
    /// </summary>
    private List<Tween> _curTweenerList = new List<Tween>();
    /// <summary>
    /// A full-length spin is quanshu * 7 = 84 steps, which at 0.05 s per step is about 4.2 s of
    /// scrolling.
    /// </summary>
    readonly int quanshu = 12;
    float time = 0.05f;
    /// <summary>
    /// Static helpers passed as method groups to List.ForEach.
    /// </summary>
    private static void KillPoint(Tween a)
    {
        a.Kill();
    }
    private static void KillTween(Tween a)
    {
        a.Kill();
    }
    private static void KillTweenItem(Tween a)
    {
        a.Kill();
    }
    private static void KillTweenEntry(Tween a)
    {
        a.Kill();
    }
    /// <summary>
    /// Applies rangeImg[i] to item i's background from m_Gem and its inner image from m_Multiple,
    /// so both root arrays must share the same index.
    /// </summary>
    void Start()
    {
        for (int i = 0; i < item.Length; i++)
        {
            item[i].Find("ImageBk").GetComponent<Image>().sprite =
                UIGame25Root.GetInstance().m_Gem[rangeImg[i]];
            item[i].Find("ImageBk/Image").GetComponent<Image>().sprite =
                UIGame25Root.GetInstance().m_Multiple[rangeImg[i]];
        }
    }
    void Update()
    {
    }
    /// <summary>
    /// Copies only the first three entries, so a needs at least three.
    /// </summary>
    public void SetItemResult(int[] a)
    {
        resultImg[0] = a[0];
        resultImg[1] = a[1];
        resultImg[2] = a[2];
    }
    public void SetItemResults(int[] a)
    {
        resultImg[0] = a[0];
        resultImg[1] = a[1];
        resultImg[2] = a[2];
    }
    /// <summary>
    /// Skip true does nothing. Otherwise this arms an early stop: with num 3, pauseNum becomes 17,
    /// so the spin lands after 17 steps instead of 84. If jiluNum is already past pauseNum, the
    /// spin runs to the full count. It also calls Play on each tracked tween.
    /// </summary>
    public void ItemSpin(bool Skip,int num)
    {
        if (Skip) return;
        SkipA = !Skip;
        pauseNum = num + 14;
        _curTweenerList.ForEach(Play);
    }

    public void ItemSpin2(bool Skip,int num)
    {
        if (Skip) return;
        SkipA = !Skip;
        pauseNum = num + 14;
        _curTweenerList.ForEach(Play);
    }

    /// <summary>
    /// Kills and forgets the tracked tweens and clears the early-stop state; items stay wherever
    /// they currently are.
    /// </summary>
    public void ItemSpinc()
    {
        SkipA = false;
        jiluNum = 0;
        _curTweenerList.ForEach(KillPoint);
        _curTweenerList.Clear();
        
    }
    private static void Play(Tween t)
    {
        t.Play();
    }
    private static void PlayTween(Tween t)
    {
        t.Play();
    }

    /// <summary>
    /// Copies a into rangeImg; more than 40 entries throws IndexOutOfRangeException.
    /// </summary>
    public void SetRangeImg(int[] a)
    {
        for (int i = 0; i < a.Length; i++)
        {
            rangeImg[i] = a[i];
        }
    }
    public void SetRangeImages(int[] a)
    {
        for (int i = 0; i < a.Length; i++)
        {
            rangeImg[i] = a[i];
        }
    }
    void LastAnimEnd()
    {

        ItemOnePunishAnim();
    }
    void RestartSpinAnim()
    {
        ItemOnePunishAnim();
    }
    /// <summary>
    /// Reapplies rangeImg sprites by current array position, as Start does.
    /// </summary>
    void ItemRecover()
    {
        for (int i = 0; i < item.Length; i++)
        {
            item[i].Find("ImageBk").GetComponent<Image>().sprite =
                UIGame25Root.GetInstance().m_Gem[rangeImg[i]];
            item[i].Find("ImageBk/Image").GetComponent<Image>().sprite =
                UIGame25Root.GetInstance().m_Multiple[rangeImg[i]];
        }
    }
    private void ItemThreePunishChangeAndAnim()
    {
        
    }
    /// <summary>
    /// Both setters store the delay used before the upward bounce in ItemTwoPunishAnim and
    /// ItemHistory.
    /// </summary>
    public void SetEndTime(float d)
    {
        delayTime = d;
    }
    public void SetDelayTime(float d)
    {
        delayTime = d;
    }

    /// <summary>
    /// The parameter shadows the field. True starts a spin: after delayTime, content lifts 30 units
    /// over 0.3 s, then UpPunishAnimEnd returns it and starts stepping. False is the landing dip:
    /// content moves to -30 and yoyos back over two 0.3 s loops before DownPunishAnimEnd reports to
    /// the root. Tracked tweens from an earlier phase are killed first.
    /// </summary>
    public void ItemTwoPunishAnim(bool SkipA )
    {
        jiluNum = 0;
        _curTweenerList.ForEach(KillPoint);
        _curTweenerList.Clear();
        if (SkipA)
        {
            t1 = content.
                DOLocalMoveY(30f, 0.3f).
                SetEase(Ease.Linear).SetDelay(delayTime).OnComplete(UpPunishAnimEnd);
        }

        else
        {
            t1 = content.
                DOLocalMoveY(-30f, 0.3f).
                SetLoops(2,LoopType.Yoyo).OnComplete(DownPunishAnimEnd);
        }

        _curTweenerList.Add(t1);
        
    }
    /// <summary>
    /// The 0.05 s return tween is not added to _curTweenerList, so the kill methods do not stop it.
    /// </summary>
    private void UpPunishAnimEnd()
    {
        content.
            DOLocalMoveY(0f, 0.05f).
            SetEase(Ease.Linear).OnComplete(ItemOnePunishAnim);
    }
    private void ReturnAnimEnd()
    {
        content.
            DOLocalMoveY(0f, 0.05f).
            SetEase(Ease.Linear).OnComplete(LastAnimEnd);
    }
    /// <summary>
    /// Runs one scroll step: items 0..6 each move to the next slot in time seconds. Only item 6's
    /// callback continues the loop, and because all seven tweens share one duration, it fires as
    /// the step ends.
    /// </summary>
    private void ItemOnePunishAnim()
    {
        for (int i = 0; i < 7; i++)
        {
            // Copying the loop index gives each callback its own value instead of the final value
            // of i.
            int temp = i;
            t1 = item[i].DOLocalMoveY(localY[temp+1], time)
                .SetEase(Ease.Linear).OnComplete(() =>
                {
                    // At the end of a step, item 6 jumps back to the top position, the array
                    // rotates, and jiluNum counts the step.
                    if(temp == 6)
                    {
                        item[temp].localPosition = start1;
                        Transform lastItem = item[item.Length-1];
                        for(int index = item.Length-1;index>0;--index)
                        {
                            item[index] = item[index-1];
                        }
                        item[0] = lastItem;
                        jiluNum++;
                        // At the full-length end, the result sprites go to item[6], item[0] and
                        // item[1] by their post-rotation indices, and three settle steps follow.
                        if(jiluNum == quanshu*7)
                        {
                            jiluNum = 0;
                            item[6].Find("ImageBk").GetComponent<Image>().sprite =
                                UIGame25Root.GetInstance().m_Gem[resultImg[0]];
                            item[6].Find("ImageBk/Image").GetComponent<Image>().sprite=
                                UIGame25Root.GetInstance().m_Multiple[resultImg[0]];
                            item[0].Find("ImageBk").GetComponent<Image>().sprite =
                                UIGame25Root.GetInstance().m_Gem[resultImg[1]];
                            item[0].Find("ImageBk/Image").GetComponent<Image>().sprite=
                                UIGame25Root.GetInstance().m_Multiple[resultImg[1]];
                            item[1].Find("ImageBk").GetComponent<Image>().sprite =
                                UIGame25Root.GetInstance().m_Gem[resultImg[2]];
                            item[1].Find("ImageBk/Image").GetComponent<Image>().sprite=
                                UIGame25Root.GetInstance().m_Multiple[resultImg[2]];
                            ItemThreePunishAnim();
                            return;
                        }
                        else
                        {
                            // Shows the next spinning sprite on item[temp], read after the
                            // rotation. Once jiluNum reaches 40, sprites stop changing for the
                            // rest of the spin.
                            if (jiluNum < rangeImg.Length)
                            {
                                item[temp].Find("ImageBk").GetComponent<Image>().sprite =
                                    UIGame25Root.GetInstance().m_Gem[rangeImg[jiluNum]];
                                item[temp].Find("ImageBk/Image").GetComponent<Image>().sprite=
                                    UIGame25Root.GetInstance().m_Multiple[rangeImg[jiluNum]];
                            }

                            // Handles the early stop armed by ItemSpin, with the same result
                            // placement as the full-length end.
                            if (SkipA && jiluNum == pauseNum)
                            {
                                jiluNum = 0;
                                item[6].Find("ImageBk").GetComponent<Image>().sprite =
                                    UIGame25Root.GetInstance().m_Gem[resultImg[0]];
                                item[6].Find("ImageBk/Image").GetComponent<Image>().sprite=
                                    UIGame25Root.GetInstance().m_Multiple[resultImg[0]];
                                item[0].Find("ImageBk").GetComponent<Image>().sprite =
                                    UIGame25Root.GetInstance().m_Gem[resultImg[1]];
                                item[0].Find("ImageBk/Image").GetComponent<Image>().sprite=
                                    UIGame25Root.GetInstance().m_Multiple[resultImg[1]];
                                item[1].Find("ImageBk").GetComponent<Image>().sprite =
                                    UIGame25Root.GetInstance().m_Gem[resultImg[2]];
                                item[1].Find("ImageBk/Image").GetComponent<Image>().sprite=
                                    UIGame25Root.GetInstance().m_Multiple[resultImg[2]];
                                ItemThreePunishAnim();
                                return;
                            }
                            else
                            {
                                // Starts the next step from inside a tween callback, so the loop
                                // does not grow the call stack.
                                ItemOnePunishAnim();
                            }
                        }


                    }
                }) ;
            _curTweenerList.Add(t1);
        }
        
    }
    private void ItemSpinAnim()
    {
        ItemOnePunishAnim();
    }

    /// <summary>
    /// Runs three final steps with no sprite changes, carrying the result sprites into place.
    /// jiluNum was reset to 0, so it counts 1 to 3 and then starts the landing dip.
    /// </summary>
    private void ItemThreePunishAnim()
    {
        for (int i = 0; i < 7; i++)
        {
            int temp = i;
            t1 = item[temp].DOLocalMoveY(localY[temp+1], time).
                SetEase(Ease.Linear).OnComplete(()=>
                {
                    if(temp == 6)
                    {
                        item[temp].localPosition = start1;
                        Transform lastItem = item[item.Length-1];
                        for(int index = item.Length-1;index>0;--index)
                        {
                            item[index] = item[index-1];
                        }
                        item[0] = lastItem;
                        jiluNum++;
                        if(jiluNum == 3)
                        {
                            ItemTwoPunishAnim(false);
                            return;
                        }
                        else
                        {
                            ItemThreePunishAnim();
                        }
                    }
                });
            _curTweenerList.Add(t1);
        }
    }
    private void ItemRollAnim()
    {
        ItemThreePunishAnim();
    }

    /// <summary>
    /// Reports that this column has finished to the root, using this GameObject's name.
    /// </summary>
    private void DownPunishAnimEnd()
    {
        
        UIGame25Root.GetInstance().LongWen(name);
    }
    private void ReportPunishEnd()
    {
        UIGame25Root.GetInstance().LongWen(name);
    }

    /// <summary>
    /// Performs the same reset as ItemSpinc.
    /// </summary>
    public void ItemTwoPunishAnimc()
    {
        SkipA = false;
        jiluNum = 0;
        _curTweenerList.ForEach(KillPoint);
        _curTweenerList.Clear();
    }

    /// <summary>
    /// Runs the same two phases as ItemTwoPunishAnim, chosen by haveItemHistory.
    /// </summary>
    public void ItemHistory(bool haveItemHistory)
    {
        jiluNum = 0;
        _curTweenerList.ForEach(KillPoint);
        _curTweenerList.Clear();
        if (haveItemHistory)
        {
            t1 = content.
                DOLocalMoveY(30f, 0.3f).
                SetEase(Ease.Linear).SetDelay(delayTime).OnComplete(UpPunishAnimEnd);
        }

        else
        {
            t1 = content.
                DOLocalMoveY(-30f, 0.3f).
                SetLoops(2,LoopType.Yoyo).OnComplete(DownPunishAnimEnd);
        }

        _curTweenerList.Add(t1);
    }
}
