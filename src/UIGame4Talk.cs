/*
 * Shows a chat bubble holding either text or a looping animated emotion. Update hides the bubble
 * once a realtime deadline passes: 3 s for text and 4 s for emotions. Emotion frames are looked up
 * by name from the supplied sprites and handed to a UISpriteAnimation. Text bubbles are resized
 * from the text's preferred width.
 */
using System.Security.Policy;
using UnityEngine;
using UnityEngine.UI;

public class UIGame4Talk : MonoBehaviour
{
    /// <summary>
    /// Absolute realtime deadline; Update deactivates the object once it has passed.
    /// </summary>
    float showUntilTime;

    [SerializeField]
    Image mContentBack;
    [SerializeField]
    Text mContentWord;
    [SerializeField]
    Image mContentEmotion;

    public void ShowTalk(bool isEmotion, string content, Sprite[] sprites)
    {
        showUntilTime = Time.realtimeSinceStartup + 3;
        if (isEmotion)
        {
            showUntilTime = Time.realtimeSinceStartup + 4;

            mContentBack.gameObject.SetActive(false);
            mContentWord.gameObject.SetActive(false);
            mContentEmotion.gameObject.SetActive(true);
            // The width is reset to 100 even though the background is hidden for emotions.
            mContentBack.rectTransform.sizeDelta = new Vector2(100f, mContentBack.rectTransform.sizeDelta.y);
            
            Sprite frame = null;
            UISpriteAnimation ani = mContentEmotion.GetComponent<UISpriteAnimation>();
            var frames = new System.Collections.Generic.List<Sprite>();
            // Frames are named content + "_" + a two-digit index, so 5 becomes "_05". The search
            // stops at the first missing index, so frames must be numbered without gaps from 01,
            // and at most 99 are taken.
            for (int i = 1; i < 100; i++)
            {
                frame = null;
                // Each index scans the whole sprite array.
                for (int j = 0; j < sprites.Length; j++)
                {
                    if (sprites[j].name == content + "_" + i.ToString().PadLeft(2, '0'))
                    {
                        frame = sprites[j];
                        break;
                    }
                }
                if (frame != null)
                {
                    frames.Add(frame);
                }
                else
                {
                    break;
                }
            }
            // If no frame is found, the sprite stays unchanged and the animation gets an empty
            // list.
            if (frames.Count > 0)
            {
                mContentEmotion.sprite = frames[0];
            }
            ani.SpriteFrames = frames;
            ani.Loop = true;
            ani.FPS = 6;
            ani.Play(false);

        }
        else
        {
            mContentBack.gameObject.SetActive(true);
            mContentWord.gameObject.SetActive(true);
            mContentEmotion.gameObject.SetActive(false);

            mContentWord.text = content;
            // A preferred width of 200 gives 150, so the text rect becomes 201 wide and the
            // background 180; at 70 or below, both become 100.
            var width = mContentWord.preferredWidth * 0.75f;
            if (width > 70f)
            {
                mContentWord.GetComponent<RectTransform>().sizeDelta = new Vector2((mContentWord.preferredWidth + 1), mContentWord.GetComponent<RectTransform>().sizeDelta.y);
                mContentBack.GetComponent<RectTransform>().sizeDelta = new Vector2((30 + width), mContentBack.GetComponent<RectTransform>().sizeDelta.y);
            }
            else
            {
                mContentWord.GetComponent<RectTransform>().sizeDelta = new Vector2((100), mContentWord.GetComponent<RectTransform>().sizeDelta.y);
                mContentBack.GetComponent<RectTransform>().sizeDelta = new Vector2((100), mContentBack.GetComponent<RectTransform>().sizeDelta.y);
            }
        }

        // Activating last lets Update start checking the new deadline.
        gameObject.SetActive(true);
    }

    public void ShowChat(bool isEmotion, string content, Sprite[] sprites)
    {
        ShowTalk(isEmotion, content, sprites);
    }

    void Update()
    {
        if (Time.realtimeSinceStartup > showUntilTime)
        {
            gameObject.SetActive(false);
        }
    }
}
