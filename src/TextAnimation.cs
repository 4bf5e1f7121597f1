using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
#if UNITY_5_3
using UnityEngine.SceneManagement;
#endif
using UnityEngine.UI;
using DG.Tweening;

public class TextAnimation : MonoBehaviour
{
    [SerializeField]
    private List<Text> mCenterText;
    [SerializeField]
    private List<Text> mOtherText;

    public int mJumpSpeed = 0;
    private List<Tweener> mJumpTweenerLst = new List<Tweener>();
    public float mJumpTime = 0.1f;
    public float mJumpDelay = 0.02f;

    private long mCurJumpValue;
    private long mToJumpValue;
    private bool mJumpTemp = false;
    private int textHeigh = 35;
    private long index = 0;

    Vector3 mCachePos;

    private Tween chipTween;
    private float time;

    public void Setjumpvalue(int fromJumpValue, long toJumpValue, int height)
    {
        if (fromJumpValue > toJumpValue)
        {
            mJumpSpeed = 1;
        }
        else
        {
            mJumpSpeed = -1;
        }
        mCurJumpValue = fromJumpValue;
        mToJumpValue = toJumpValue;
        textHeigh = height;
        StartCoroutine(JumpTo());
    }


    private IEnumerator JumpTo()
    {
        long tmpCurJumpValue = mCurJumpValue;
        char[] mToJumpStr = mToJumpValue.ToString().PadLeft(9, '0').ToCharArray();
        char[] mCurJumpStr = mCurJumpValue.ToString().PadLeft(9, '0').ToCharArray();
        int completeDigitIndex = 0;
        int[] jumpStatus = new int[mToJumpStr.Length];
        for (int i = 0; i < jumpStatus.Length; i++)
        {
            if (tmpCurJumpValue == 0) break;
            if (mToJumpStr[i] == mCurJumpStr[i])
            {
                jumpStatus[i] = 2;
                completeDigitIndex++;
            }
            else
            {
                break;
            }
        }
        while (completeDigitIndex < mToJumpStr.Length)
        {

            char[] curJumpChar = tmpCurJumpValue.ToString().PadLeft(9, '0').ToCharArray();

            if (mJumpTemp)
            {
                tmpCurJumpValue = (int)Mathf.Min(tmpCurJumpValue + mJumpSpeed, mToJumpValue);
                for (int i = 0; i < curJumpChar.Length; i++)
                {
                    if (jumpStatus[i] != 2)
                    {
                        curJumpChar[i]++;
                        if (curJumpChar[i] > '9' || curJumpChar[i] < '0')
                        {
                            curJumpChar[i] = '0';
                        }
                    }
                    if (i == completeDigitIndex)
                    {
                        if (curJumpChar[i] == mCurJumpStr[i] && jumpStatus[i] == 0)
                        {
                            jumpStatus[i] = 1;
                        }
                        if (curJumpChar[i] == mToJumpStr[i] && jumpStatus[i] == 1)
                        {
                            jumpStatus[i] = 2;
                            completeDigitIndex++;
                        }
                    }
                }

            }
            else
            {
                for (int i = 0; i < curJumpChar.Length; i++)
                {
                    if (jumpStatus[i] != 2)
                    {
                        curJumpChar[i]++;
                        if (curJumpChar[i] > '9' || curJumpChar[i] < '0')
                        {
                            curJumpChar[i] = '0';
                        }

                        //加速滾動
                        if (('9' - curJumpChar[i] + mToJumpStr[i] > 5) && (jumpStatus[i] == 2))
                        {
                            curJumpChar[i]++;
                            if (curJumpChar[i] > '9' || curJumpChar[i] < '0')
                            {
                                curJumpChar[i] = '0';
                            }
                        }

                    }
                    if (curJumpChar[i] == mCurJumpStr[i] && jumpStatus[i] == 0)
                    {
                        jumpStatus[i] = 1;
                    }
                    if (curJumpChar[i] == mToJumpStr[i] && jumpStatus[i] == 1)
                    {
                        jumpStatus[i] = 2;
                        completeDigitIndex++;
                    }
                }
            }
            JumpTextByValue(curJumpChar);
            tmpCurJumpValue = int.Parse(new string(curJumpChar));

            yield return new WaitForSeconds(mJumpTime);
        }

        //最後一次結算動畫結束
        if (UIGame30Root.GetInstance() != null)
        {
            UIGame30Root.GetInstance().mPlayJackpotFinish = true;
        }
        mCurJumpValue = mToJumpValue;
    }

    void Start()
    {
        mCachePos = new Vector3(-239, 65, 0);
    }

    public void SetIninValue(int fromJumpValue = 0)
    {
        StopAllCoroutines();
        if (fromJumpValue != 0)
        {
            mToJumpValue = fromJumpValue;
        }
        char[] mToJumpStr = mToJumpValue.ToString().PadLeft(9, '0').ToCharArray();
        for (int i = 0; i < mCenterText.Count; i++)
        {
            mCenterText[i].rectTransform.anchoredPosition = new Vector2(mCenterText[i].rectTransform.anchoredPosition.x, 0);
            mOtherText[i].rectTransform.anchoredPosition = new Vector2(mCenterText[i].rectTransform.anchoredPosition.x, (mJumpSpeed > 0 ? 1 : -1) * textHeigh);
        }
        JumpTextByValue(mToJumpStr, false);

        if (UIGame30Root.GetInstance() != null)
        {
            UIGame30Root.GetInstance().mPlayJackpotFinish = true;
        }
    }

    void JumpTextByValue(char[] jumpChar, bool flag = true)
    {
        char[] Chars = new char[jumpChar.Length];
        jumpChar.CopyTo(Chars, 0);

        System.Array.Reverse(Chars);
        string mOtherStr = new string(Chars);
        if (!flag)
        {
            for (int i = 0; i < mCenterText.Count; i++)
            {
                if (i < mOtherStr.Count())
                {
                    mCenterText[i].text = mOtherStr[i] + "";
                }
                else
                {
                    mCenterText[i].text = "0";
                }

            }
        }
        else
        {

            while (mJumpTweenerLst.Count > 0)
            {
                mJumpTweenerLst[0].Complete();
                mJumpTweenerLst.RemoveAt(0);
            }

            for (int i = 0; i < mCenterText.Count; i++)
            {
                if (i < mOtherStr.Count())
                {
                    mOtherText[i].text = mOtherStr[i] + "";
                }
                else
                {
                    mOtherText[i].text = "0";
                }
                mCenterText[i].rectTransform.anchoredPosition = new Vector2(mCenterText[i].rectTransform.anchoredPosition.x, 0);
                mOtherText[i].rectTransform.anchoredPosition = new Vector2(mCenterText[i].rectTransform.anchoredPosition.x, (mJumpSpeed > 0 ? 1 : -1) * textHeigh);
                if (mCenterText[i].text != mOtherText[i].text)
                {
                    DoText(mCenterText[i], (mJumpSpeed > 0 ? -1 : 1) * textHeigh, mJumpDelay * i);
                    DoText(mOtherText[i], 0, mJumpDelay * i);
                    Text textCenter = mCenterText[i];
                    mCenterText[i] = mOtherText[i];
                    mOtherText[i] = textCenter;
                }
            }
        }
    }

    Tween DoText(Text target, float value, float delay)
    {
        Tweener mTweener = DOTween.To(() => target.GetComponent<RectTransform>().anchoredPosition, x => target.GetComponent<RectTransform>().anchoredPosition = x, new Vector2(target.GetComponent<RectTransform>().anchoredPosition.x, value), mJumpTime);
        mJumpTweenerLst.Add(mTweener);
        return mTweener;
    }

    void Update()
    {

    }

}
