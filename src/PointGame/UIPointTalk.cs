/*
 * Shows a chat bubble above a player, either a line of text or an animated emotion, and hides
 * itself after a fixed time. ShowTalk sets the expiry, sizes the bubble or builds the emotion's
 * frame list, then activates the object. Update, which runs only while the object is active,
 * deactivates it once real time passes the expiry.
 */
namespace PointGame
{   
    using System.Collections.Generic;
    using UnityEngine;
    using UnityEngine.UI;

    public class UIPointTalk : MonoBehaviour
    {
        /// <summary>
        /// Expiry in realtimeSinceStartup seconds, written only by ShowTalk.
        /// </summary>
        private float showUntilTime;
        [SerializeField]
        private Image mContentBack;
        [SerializeField]
        private Text mContentWord;
        [SerializeField]
        private Image mContentEmotion;

        private void Update()
        {
            if (Time.realtimeSinceStartup > showUntilTime)
            {
                gameObject.SetActive(false);
            }
        }
        #region public method


        //show talk content
        public void ShowTalk(bool isEmotion, string content, Sprite[] emotionSprites)
        {
            // Text stays 3 s; the emotion branch overrides this with 4 s.
            showUntilTime = Time.realtimeSinceStartup + 3.0f;

            if (isEmotion)
            {
                showUntilTime = Time.realtimeSinceStartup + 4.0f;
                this.mContentBack.gameObject.SetActive(false);
                this.mContentWord.gameObject.SetActive(false);
                this.mContentEmotion.gameObject.SetActive(true);
                mContentBack.rectTransform.sizeDelta = new Vector2(100,mContentBack.rectTransform.sizeDelta.y);
                Sprite sprite = null;
                UISpriteAnimation spriteAni = mContentEmotion.GetComponent<UISpriteAnimation>();
                List<Sprite> spriteList = new List<Sprite>();
                // Collects frames named content plus a two-digit index from 01 upward, such as
                // "smile_01" and "smile_02". It stops at the first missing index, so a gap in the
                // numbering cuts the animation short, and at most 99 frames are taken.
                for (int i = 1; i < 100; i++)
                {
                    sprite = null;
                    for (int j = 0; j < emotionSprites.Length; j++)
                    {
                        if (emotionSprites[j].name == content + "_" + i.ToString().PadLeft(2, '0'))
                        {
                            sprite = emotionSprites[j];
                            break;
                        }
                    }
                    if (sprite != null)
                    {
                        spriteList.Add(sprite);
                    }
                    else
                    {
                        break;
                    }
                }
                // With no matching frame the image keeps its previous sprite and the animation
                // receives an empty list.
                if (spriteList.Count > 0)
                {
                    mContentEmotion.sprite = spriteList[0];
                }
                spriteAni.SpriteFrames = spriteList;
                spriteAni.Loop = true;
                spriteAni.FPS = 6.0f;
                spriteAni.PlayFromStart();
            }
            else
            {
                this.mContentBack.gameObject.SetActive(true);
                this.mContentWord.gameObject.SetActive(true);
                this.mContentEmotion.gameObject.SetActive(false);
                
                mContentWord.text = content;
                float width = mContentWord.preferredWidth * 0.75f;
                
                // Text wider than about 93 preferred units grows both boxes: a preferred width of
                // 200 gives a text box of 201 and a back of 30 + 150 = 180.
                if (width > 70)
                {
                    this.mContentWord.GetComponent<RectTransform>().sizeDelta = new Vector2(
                        mContentWord.preferredWidth + 1,
                        this.mContentWord.GetComponent<RectTransform>().sizeDelta.y);
                    this.mContentBack.GetComponent<RectTransform>().sizeDelta = new Vector2(30 + width,
                        this.mContentBack.GetComponent<RectTransform>().sizeDelta.y);
                }
                else
                {
                    // Shorter text uses a fixed width of 100 for both boxes.
                    this.mContentWord.GetComponent<RectTransform>().sizeDelta = new Vector2(100,
                        this.mContentWord.GetComponent<RectTransform>().sizeDelta.y);
                    this.mContentBack.GetComponent<RectTransform>().sizeDelta = new Vector2(100,
                        this.mContentBack.GetComponent<RectTransform>().sizeDelta.y);
                }

            }
            // Activating last lets Update start checking the new expiry time.
            this.gameObject.SetActive(true);
        }

        #endregion
    }
}
