/*
 * Shows a chat bubble that holds either a looping emoticon animation or a line of text, then hides
 * itself once its time is up. ShowTalk picks the mode, loads the emoticon frames or sizes the text
 * and background, sets the deadline (4 s for emoticons, 3 s for text) and activates the object.
 * Update deactivates it after the deadline, and it stays hidden until the next ShowTalk.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using DG.Tweening;

public class UIGame14Talk : MonoBehaviour
{
    private float showUntilTime;

    [SerializeField]
    private Image mContentBack;

    [SerializeField]
    private Text mContentWord;

    [SerializeField]
    private Image mContentEmotion;

    //b:true emo false word
    public void ShowTalk(bool b, string content, Sprite[] emoSprites)
    {
        // The 3-second default applies to text; the emoticon branch overwrites it with 4 seconds.
        showUntilTime = Time.realtimeSinceStartup + 3f;

        if (b == true)
        {
            showUntilTime = Time.realtimeSinceStartup + 4f;

            mContentBack.gameObject.SetActive(false);

            mContentWord.gameObject.SetActive(false);

            mContentEmotion.gameObject.SetActive(true);

            mContentBack.rectTransform.sizeDelta = new Vector2(100f, mContentBack.rectTransform.sizeDelta.y);

            //加载
            Sprite tmpSprite = null;
            UISpriteAnimation uiUISpriteAnimation = mContentEmotion.GetComponent<UISpriteAnimation>();
            List<Sprite> mFrames = new List<Sprite>();
            // Frames are looked up by name as content plus "_" plus a two-digit number from 01 to
            // 99, e.g. "smile_01", "smile_02". The search stops at the first missing number, so a
            // gap ends the animation. If no frame is found, the list stays empty and the current
            // sprite is kept.
            for (int i = 1; i < 100; ++i)
            {
                tmpSprite = null;
                for (int j = 0; j < emoSprites.Length; ++j)
                {
                    //按序号取切图
                    if (emoSprites[j].name == content + "_" + (i.ToString()).PadLeft(2, '0'))
                    {
                        tmpSprite = emoSprites[j];
                        break;
                    }
                }
                if (tmpSprite != null)
                {
                    mFrames.Add(tmpSprite);
                }
                else
                {
                    break;
                }
            }
            if (mFrames.Count > 0) mContentEmotion.sprite = mFrames[0];
            uiUISpriteAnimation.SpriteFrames = mFrames;
            uiUISpriteAnimation.Loop = true;
			// The frames loop at 6 frames per second.
			uiUISpriteAnimation.FPS = 6f;
            uiUISpriteAnimation.Play(false);
        }
        else
        {
            mContentBack.gameObject.SetActive(true);

            mContentWord.gameObject.SetActive(true);

            mContentEmotion.gameObject.SetActive(false);

            //变成文字可显示状态
            mContentWord.text = content;

            // The background width is 75% of the text's preferred width plus 30. Example:
            // preferredWidth 200 gives 150, which is above 70, so the text rect becomes 201 and
            // the background 180. At or below 70 (preferred width up to about 93), both are fixed
            // at 100.
            float preferWidth = mContentWord.preferredWidth * 0.75f;
            if (preferWidth > 70f)
            {
                mContentWord.GetComponent<RectTransform>().sizeDelta = new Vector2(mContentWord.preferredWidth + 1f, mContentWord.GetComponent<RectTransform>().sizeDelta.y);
                mContentBack.GetComponent<RectTransform>().sizeDelta = new Vector2(30f + preferWidth, mContentBack.GetComponent<RectTransform>().sizeDelta.y);
            }
            else
            {
                mContentWord.GetComponent<RectTransform>().sizeDelta = new Vector2(100f, mContentWord.GetComponent<RectTransform>().sizeDelta.y);
                mContentBack.GetComponent<RectTransform>().sizeDelta = new Vector2(100f, mContentBack.GetComponent<RectTransform>().sizeDelta.y);
            }
        }
        // Activating the object lets Update run; Update only runs while the object is active.
        gameObject.SetActive(true);
    }

    void Update()
    {
        //如果超时 隐藏
        if (Time.realtimeSinceStartup > showUntilTime)
        {
            gameObject.SetActive(false);
        }
    }
}
