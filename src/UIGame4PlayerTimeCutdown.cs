/*
 * A countdown bar whose fill grows from 0 to 1 as time passes; it is recoloured from green through
 * yellow to red as it fills. GameTimeSet1 takes the remaining and total time in milliseconds and
 * backdates the start so the bar resumes mid-countdown. Update then advances the fill from
 * realtime, and once the total elapses it hides the image and deactivates the whole object.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.Rendering;

public class UIGame4PlayerTimeCutdown : MonoBehaviour
{
    [SerializeField]
    Image mCutTimeImage2;

    /// <summary>
    /// Backdated start moment, so the elapsed fraction equals the fill.
    /// </summary>
    float mStartChangeTime;
    float mTotalTime;
    bool mIsStartFillAmount;

    void Update()
    {
        if (mIsStartFillAmount)
        {
            // Deactivating the object also stops further Update calls.
            if (Time.realtimeSinceStartup - mStartChangeTime > mTotalTime )
            {                
                mIsStartFillAmount = false;
                mCutTimeImage2.gameObject.SetActive(false);
                gameObject.SetActive(false);
            }
            else
            {
                mCutTimeImage2.fillAmount = (Time.realtimeSinceStartup - mStartChangeTime) / mTotalTime;
                change();
            }
        }
    }
    void OnDestroy()
    {
        mCutTimeImage2 = null;
    }
    /// <summary>
    /// 显示游戏计时器。
    /// </summary>
    /// <param name="p1">剩余时间</param>
    /// <param name="p2">总时间</param>
    public void GameTimeSet1(int p1, int p2)
    {
        mIsStartFillAmount = true;
        // p1 = 6000 and p2 = 10000 put the start 4 s ago with a 10 s total, so the fill is 0.4 and
        // it ends in 6 s; p2 is a divisor.
        mStartChangeTime = Time.realtimeSinceStartup - (p2 - p1) / 1000f;
        mTotalTime = p2 / 1000f;
        gameObject.SetActive(true);
        mCutTimeImage2.gameObject.SetActive(true);        
        mCutTimeImage2.fillAmount =1f- p1 / (float)p2 * 1f;
        change();
    }

    public void GameTimeSet(int p1, int p2)
    {
        GameTimeSet1(p1, p2);
    }

    /// <summary>
    /// 计时器，点击其余操作后直接隐藏，不在播放到结束的动画
    /// </summary>
    public void GameTimeHide()
    {
        // Kills tweens on the image and hides the object, but the countdown flag stays set, so
        // reactivating the object resumes the countdown.
        mCutTimeImage2.DOKill();
        gameObject.SetActive(false);
    }


    static Color redColor = new Color(229f / 255, 77f / 255, 77f / 255, 255f / 255);
    static Color yellowColor = new Color(234f / 255, 222f / 255, 62f / 255, 255f / 255);
    static Color blueColor = new Color(97f / 255, 236f / 255, 110f / 255, 255f / 255);
    public void change()
    {
        if (mCutTimeImage2.fillAmount >= 0.75)
        {
            mCutTimeImage2.color = redColor;
        }
        else if (mCutTimeImage2.fillAmount >= 0.5f)
        {
            mCutTimeImage2.color = yellowColor;
            // Stays pure yellow up to 0.625, then the weight (fill − 0.625) × 8 reaches red at
            // 0.75; a fill of 0.6875 is halfway.
            mCutTimeImage2.color = Color.Lerp(yellowColor, redColor, mCutTimeImage2.fillAmount < 0.625f ? 0 : (mCutTimeImage2.fillAmount - 0.625f) * 8);
        }
        else
        {
            mCutTimeImage2.color = blueColor;
            // Stays pure green below 0.25, then the weight (fill − 0.25) × 4 reaches yellow at
            // 0.5; a fill of 0.375 is halfway.
            mCutTimeImage2.color = Color.Lerp(blueColor, yellowColor, mCutTimeImage2.fillAmount < 0.25f ? 0 : (mCutTimeImage2.fillAmount - 0.25f) * 4);
        }
    }

    public void RefreshColor()
    {
        change();
    }


    /// <summary>
    /// Does the same as GameTimeHide.
    /// </summary>
    public void GameKillTime()
    {
        mCutTimeImage2.DOKill();
        gameObject.SetActive(false);
    }

    void Start()
    {

    }
}
