/*
 * Rolls a multi-digit amount from a current value to a target. SetLastAmount pads both numbers to
 * count digits, places up to four digit widgets at fixed x offsets for that width, and starts a
 * roll on each digit that differs. The award is shown through UIGame40Root when the first widget
 * raises aniEnd, or at once if current already equals target. OnClickClose stops the rolls, passes
 * the stored target to clickAward and hides the panel.
 */
using UnityEngine;
using UnityEngine.Rendering;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
public class LastAmountManager : MonoBehaviour
{
    [SerializeField]
    private LastAmountAni[] localBouns;
    [SerializeField]
    private TextAnimationtest[] localBounS;
    private int pos1;
    /// <summary>
    /// X offsets for 2, 3 and 4 digits; pos1 is never assigned, so a single digit sits at x 0.
    /// </summary>
    private int[] pos2 = new int[] { -37, 34 };
    private int[] pos3 = new int[] { -77, -2, 72 };
    private int[] pos4 = new int[] { -113, -40, 35, 110 };
    private int target = 12345;
    private bool isH = true;
    // Use this for initialization
    private void Start()
    {
    }
 
    // Update is called once per frame
    private void Update()
    {
    }
    private void ShowAward()
    {
        UIGame40Root.GetInstance().ShowAward();
    }
    public void SetLastAmount(int count = 4,int curNum = 0,int rTarget= 9999)
    {
    
        this.target = rTarget;
        if (curNum == rTarget)
        {
            ShowAward();
            return;
        }
        // With count 4, rTarget 27 and curNum 5, this gives "0027" and "0005": digits 0 to 2 match
        // and are shown still, while digit 3 rolls from 5 to 7. PadLeft never truncates, so only
        // the first count characters are compared.
        char[] target = rTarget.ToString().PadLeft(count,'0').ToCharArray();
        char[] cur = curNum.ToString().PadLeft(count, '0').ToCharArray();

        for (int i = 0; i < localBouns.Length; i++)
        {
            // Hiding every widget first keeps the ones beyond count invisible.
            localBouns[i].showComp(false);
        }
        // A count outside 1 to 4 leaves the widget positions as they were.
        switch (count)
        {
            case 1:
                localBouns[0].setX(pos1);
                break;
            case 2:
                localBouns[0].setX(pos2[0]);
                localBouns[1].setX(pos2[1]);
                break;
            case 3:
                localBouns[0].setX(pos3[0]);
                localBouns[1].setX(pos3[1]);
                localBouns[2].setX(pos3[2]);
                break;
            case 4:
                localBouns[0].setX(pos4[0]);
                localBouns[1].setX(pos4[1]);
                localBouns[2].setX(pos4[2]);
                localBouns[3].setX(pos4[3]);
                break;
        }

        for (int i = 0; i < count; i++)
        {
            if (cur[i] != target[i])
                localBouns[i].playAni(int.Parse(cur[i].ToString()), int.Parse(target[i].ToString()));
            else
                localBouns[i].showComp(true);
        }
    }
    void OnEnable()
    {
        // Only the first widget's end event triggers the award.
        localBouns[0].aniEnd += ShowAward;
    }

    void OnDisable()
    {

        localBouns[0].aniEnd -= ShowAward;
    }
    public void OnClickClose()
    {
        // Always stops four widgets, whatever count the last roll used.
        for (int i = 0; i < 4; i++)
        {
            localBouns[i].stopAni();
        }
        UIGame40Root.GetInstance().clickAward(target);
        this.gameObject.SetActive(false);
    }
}
