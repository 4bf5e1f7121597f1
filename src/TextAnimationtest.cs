/*
 * Animates one decimal digit rolling like an odometer. SetNumber starts a coroutine that runs
 * every mJumpDelay seconds: it shows the current digit in mCurText and the next in mTargetText,
 * slides both by textHeigh with DOTween, and steps curNum up or down with 0 to 9 wraparound until
 * it equals targetNum. Tweens from the previous step are forced to finish before the next one
 * starts. SetTarget changes the stopping digit while the coroutine runs.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;

public class TextAnimationtest : MonoBehaviour {

    [SerializeField]
    private List<Text> mCenterText;
    [SerializeField]
    private List<Text> mOtherText;
    [SerializeField]
    private Text mCurText;
    [SerializeField]
    private Text mTargetText;
    private int curNum = 0;
    private int targetNum = 0;
    private int textHeigh = 40;

    private Coroutine coroutine;

    private List<Tweener> mJumpTweenerLst = new List<Tweener>();

    private float mJumpDelay = 0.1f;

	// Use this for initialization
	void Start () {
    
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// With isPositive and num 9, mCurText shows "9" and mTargetText "0". The target starts at +40,
    /// then mCurText slides down to -40 while the target slides to 0. For a negative roll the
    /// directions are reversed.
    /// </summary>
    private void SetText(int num, bool isPositive)
    {
        mCurText.text = num.ToString();

        if (isPositive)
        {
            if (num + 1 > 9)
                num = 0;
            else
                num++;
        }
        else
        {
            if (num - 1 < 0)
                num = 9;
            else
                num--;
        }

        mTargetText.text = num.ToString();
        mCurText.rectTransform.anchoredPosition = new Vector2(mCurText.rectTransform.anchoredPosition.x, 0);
        mTargetText.rectTransform.anchoredPosition = new Vector2(mTargetText.rectTransform.anchoredPosition.x, (isPositive ? 1 : -1) * textHeigh);
        JumpTo(mCurText, (isPositive ? -1 : 1) * textHeigh, mJumpDelay);
        JumpTo(mTargetText, 0, mJumpDelay);
    }

    public void SetTarget(int value)
    {
        this.targetNum = value;
    }

    private IEnumerator Action(bool isPositive)
    {
        while (true)
        {
            while(mJumpTweenerLst.Count > 0)
            {
                // Complete snaps the tween to its end position, so a new slide never starts from a
                // half-moved text.
                mJumpTweenerLst[0].Complete();
                mJumpTweenerLst.RemoveAt(0);
            }
            SetText(curNum, isPositive);
            if (isPositive)
                curNum++;
            else
                curNum--;
            if (curNum < 0)
                curNum = 9;
            else if (curNum > 9)
                curNum = 0;
       
            yield return new WaitForSeconds(mJumpDelay);
        
            // Checked only after a step, so at least one step always runs: with curNum 3 and
            // targetNum 3, the digit rolls through all ten values back to 3.
            if (curNum == targetNum)
                break;
        }
    }

    public void SetNumber(int curNum, int targetNum, bool isPositive, bool isFirst = true)
    {
        // With isFirst false, the roll continues from the digit where the previous one stopped.
        if(isFirst)
            this.curNum = curNum;
        this.targetNum = targetNum;
        coroutine = StartCoroutine(Action(isPositive));
    }

    private Tween JumpTo(Text target, float pos, float time)
    {
        // x is captured when the tween is created, so only y moves.
        var tween = DOTween.To(() => target.rectTransform.anchoredPosition, (newValue) => target.rectTransform.anchoredPosition = newValue, new Vector2(target.rectTransform.anchoredPosition.x, pos), time);
        tween.SetEase(Ease.Linear);
        mJumpTweenerLst.Add(tween);
        return tween;
    }
}
