/*
 * Rolls a single-digit counter from one value to another by sliding two Text objects vertically.
 * playAni sets the step delay and restarts the coroutine. Each step labels the outgoing and
 * incoming digits and tweens them past each other. The aniEnd event fires once the target is
 * reached or the value leaves 0–9.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class LastAmountAni : MonoBehaviour
{
    public delegate void AniEndDelegate();

    [SerializeField] private Text mCurText;
    [SerializeField] private Text mTargetText;
    private Coroutine corution;
    private int curNum;
    private int targetNum;
    private int textHeigh = 140;
    private float delaying = 0.5f;
    /// <summary>
    /// Holds the tweens still running from the last step, so the next step can finish them first.
    /// </summary>
    private List<Tweener> mJumpTweenerLst = new List<Tweener>();

    public event AniEndDelegate aniEnd;

    private void Start()
    {
    }

    private void nextNumber(int cur, bool isDown)
    {
        mCurText.text = cur.ToString();
        // Going up, the incoming text shows cur+1 and starts 140 below the rest line at 20, while
        // the outgoing text slides 140 above it. Going down, all of this is mirrored.
        mTargetText.text = (!isDown ? cur + 1 : cur - 1).ToString();
        mCurText.rectTransform.anchoredPosition = new Vector2(mCurText.rectTransform.anchoredPosition.x, 20f);
        mTargetText.rectTransform.anchoredPosition = new Vector2(mTargetText.rectTransform.anchoredPosition.x,
             (!isDown ? -1 : 1) * textHeigh);
        jumpTarget(mCurText, (!isDown ? 1 : -1) * textHeigh, delaying);
        jumpTarget(mTargetText, 20f, delaying);
    }

    private IEnumerator numberRoutine()
    {
        // The 0–9 bounds end the loop if the value runs past the digit range before reaching the
        // target.
        while (curNum != targetNum && curNum >= 0 && curNum <= 9)
        {
            while (mJumpTweenerLst.Count > 0)
            {
                // Completing rather than killing the tweens snaps both texts to their end
                // positions before they are moved again.
                mJumpTweenerLst[0].Complete();
                mJumpTweenerLst.RemoveAt(0);
            }

            if (curNum < targetNum)
            {
                nextNumber(curNum, false);
                curNum++;
            }
            else
            {
                nextNumber(curNum, true);
                curNum--;
            }

            yield return new WaitForSeconds(delaying);
        }

        if (aniEnd != null)
        {
            Debug.Log("进入结束");
            // This is reached after the last step's wait. If start equals target it is reached
            // immediately, because the loop never runs.
            aniEnd();
        }
    }

    public void playAni(int cur, int target)
    {
        curNum = cur;
        targetNum = target;
        // Splits about 0.7 seconds over the steps. Going from 3 to 7 gives 4 steps of 0.175 s.
        // Equal values make this float division give infinity, but then no wait happens.
        delaying = 0.7f / Mathf.Abs(curNum - targetNum);
        showComp(true);
        // Stops any roll still in progress so two coroutines never drive the same texts.
        stopAni();
        corution = StartCoroutine(numberRoutine());
    }

    /// <summary>
    /// Despite the parameter name, targetX is applied as the y coordinate, and x is kept.
    /// </summary>
    private Tween jumpTarget(Text target, float targetX, float time)
    {
        Tweener tweener = DOTween.To(() => target.rectTransform.anchoredPosition, delegate(Vector2 x)
            {
                target.rectTransform.anchoredPosition = x;
            }, new Vector2(target.rectTransform.anchoredPosition.x, targetX), time)
            .SetEase(Ease.Linear);
        mJumpTweenerLst.Add(tweener);
        return tweener;
    }

    public void setX(int x)
    {
        mCurText.GetComponent<RectTransform>().anchoredPosition =
            new Vector2(x, mCurText.GetComponent<RectTransform>().anchoredPosition.y);
        mTargetText.GetComponent<RectTransform>().anchoredPosition =
            new Vector2(x, mTargetText.GetComponent<RectTransform>().anchoredPosition.y);
    }

    private void Update()
    {
    }

    public void stopAni()
    {
        if (corution != null)
            StopCoroutine(corution);
    }

    public void showComp(bool isShow)
    {
        mCurText.gameObject.SetActive(isShow);
        mTargetText.gameObject.SetActive(isShow);
    }
}
