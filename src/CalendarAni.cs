/*
 * Plays a flip-calendar animation that steps a shown digit from a start value to a target value,
 * one flip per animation cycle. OnEnable hooks OnAniFrame to the sprite animation's frame
 * callback, and OnDisable unhooks it. PlayAni sets the sprites and starts a cycle. Frame 3
 * advances the digit, and frame 5 calls PlayAni again with the new digit, so the cycles chain
 * until the digit equals the target. StopAni cuts the chain short and hands the target to
 * UIGame40Root.
 */
using UnityEngine;
using UnityEngine.UI;

public class CalendarAni : MonoBehaviour
{
    public enum AniState
    {
        start,

        stop,

        none
    }

    [SerializeField] private UISpriteAnimation calendarAni;
    [SerializeField] private Image iamgeUp;
    [SerializeField] private Image imageMid;
    [SerializeField] private Image imageDown;
    [SerializeField] private GameObject originalText;
    /// <summary>
    /// The digit on screen, 0–9. It moves up by one on every frame 3 and wraps from 9 to 0.
    /// </summary>
    private int curLucklyN;
    private int targetLucklyN;
    /// <summary>
    /// Kept apart from targetLucklyN so StopAni can report the target even if no cycle has run.
    /// </summary>
    private int myTarget;
    /// <summary>
    /// PlayAni sets this to start and StopAni sets it to stop, so callers can tell whether a flip
    /// is running.
    /// </summary>
    public AniState state = AniState.stop;

    private void OnDisable()
    {
        // This pairs with OnEnable so a hidden instance does not react to frames.
        calendarAni.curDelegete -= OnAniFrame;
    }

    public void StopAni()
    {
        calendarAni.Stop();
        state = AniState.stop;
        gameObject.SetActive(false);
        // Hides the calendar at once and lets the root show the target number in place of the
        // remaining flips.
        UIGame40Root.GetInstance().ShowLuckyNumber(myTarget);
    }

    private void Start()
    {
    }

    private void OnAniFrame(int index)
    {
        switch (index)
        {
            case 0:
                iamgeUp.gameObject.SetActive(false);
                imageDown.gameObject.SetActive(true);
                break;

            case 1:
                iamgeUp.gameObject.SetActive(false);
                imageDown.gameObject.SetActive(true);
                imageMid.GetComponent<RectTransform>().localScale = new Vector3(1f, 0.7f, 1f);
                break;

            case 2:
                imageMid.GetComponent<RectTransform>().localScale = new Vector3(1f, 0.4f, 1f);
                break;

            case 3:
                // The digit only counts upward, so a lower target is reached by wrapping. For
                // example, going from 8 to 1 shows 9, 0, then 1, which takes three cycles.
                if (curLucklyN == 9)
                    curLucklyN = 0;
                else
                    curLucklyN++;

                iamgeUp.sprite = UIGame40Root.GetInstance().betNums[curLucklyN];
                imageMid.sprite = UIGame40Root.GetInstance().betNums[curLucklyN];
                imageDown.sprite = UIGame40Root.GetInstance().betNums[curLucklyN];
                iamgeUp.gameObject.SetActive(true);
                imageDown.gameObject.SetActive(false);
                imageMid.fillOrigin = 0;
                imageMid.GetComponent<RectTransform>().localScale = new Vector3(1f, 0.4f, 1f);
                break;

            case 4:
                imageMid.gameObject.SetActive(false);
                imageDown.gameObject.SetActive(true);
                imageMid.GetComponent<RectTransform>().localScale = new Vector3(1f, 0.7f, 1f);
                break;

            case 5:
                // The end of one cycle starts the next, with the digit already advanced. Once it
                // equals targetLucklyN, PlayAni takes its finishing branch and no new cycle
                // starts.
                PlayAni(curLucklyN, targetLucklyN);
                break;
        }
    }

    private void Update()
    {
    }

    public void PlayAni(int startIndex, int target)
    {
        state = AniState.start;
        myTarget = target;
        // If the start already equals the target, no flip plays. The root is told the animation
        // ended, the final layout is set, and the mask is hidden.
        if (startIndex == target)
        {
            UIGame40Root.GetInstance().OnLuckyAniEnd();
            iamgeUp.gameObject.SetActive(true);
            imageMid.gameObject.SetActive(false);
            imageMid.GetComponent<RectTransform>().localScale = new Vector3(1f, 1f, 1f);
            UIGame40Root.GetInstance().imageMask.SetActive(false);
        }
        else
        {
            curLucklyN = startIndex;
            targetLucklyN = target;
            Debug.Log("当前的值为：" + curLucklyN + "  目标值为：" + target);
            imageDown.sprite = UIGame40Root.GetInstance().betNums[startIndex];
            imageMid.sprite = UIGame40Root.GetInstance().betNums[startIndex];
            iamgeUp.sprite = UIGame40Root.GetInstance().betNums[startIndex];
            // Activation has to come before Play, because OnEnable is what subscribes OnAniFrame.
            // Without it the frames would play with no digit changes.
            gameObject.SetActive(true);
            imageMid.GetComponent<RectTransform>().localScale = new Vector3(1f, 1f, 1f);
            // Frame 3 sets the fill origin back to 0 once the new digit is in place.
            imageMid.fillOrigin = 1;
            imageMid.gameObject.SetActive(true);
            calendarAni.Play(false);
        }
    }

    private void OnEnable()
    {
        calendarAni.curDelegete += OnAniFrame;
    }
}
