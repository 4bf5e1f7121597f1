/*
 * Shows a chat bubble above a player for a limited time. SetContent or SetBubbleContent fills it
 * with either text, sizing the bubble to fit, or an animated emotion built from numbered sprites.
 * Each then sets a real-time deadline and activates the object. Update hides the object once that
 * deadline passes, so no separate hide call is needed.
 */
using DG.Tweening;
namespace Game5
{
    using System.Collections.Generic;
    using UnityEngine;
    using UnityEngine.UI;

    public class UIGame5Talk : MonoBehaviour
    {
        /// <summary>
        /// Real-time deadline for hiding. Before any content call it is 0, so an enabled bubble
        /// hides on its first Update.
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
                this.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// The 3 s set first is replaced by 4 s for emotions.
        /// </summary>
        public void SetContent(bool IsEmotion, string content, Sprite[] arrSp)
        {
            showUntilTime = Time.realtimeSinceStartup + 3f;

            if (IsEmotion)
            {
                showUntilTime = Time.realtimeSinceStartup + 4f;//因为有1秒的头尾间距，所以设为4秒，而不是3秒
                mContentBack.gameObject.SetActive(false);
                mContentWord.gameObject.SetActive(false);
                mContentEmotion.gameObject.SetActive(true);

                // Resets the hidden background to the 100 default width.
                mContentBack.rectTransform.sizeDelta = new Vector2(100, mContentBack.rectTransform.sizeDelta.y);

                Sprite sprite = null;
                // The emotion image must carry a UISpriteAnimation, since anim is used without a
                // check.
                UISpriteAnimation anim = mContentEmotion.GetComponent<UISpriteAnimation>();

                List<Sprite> listSps = new List<Sprite>();

                // Collects frames named content plus "_" and a two-digit index, from 01 up to 99,
                // stopping at the first missing index. Example: content "smile" with smile_01 to
                // smile_05 in arrSp gives five frames and stops at smile_06. If smile_01 is
                // absent, the list stays empty and the image keeps its previous sprite.
                for (int index = 1; index < 100; index++)
                {
                    sprite = null;
                    for (int i = 0; i < arrSp.Length; i++)
                    {
                        // PadLeft turns 1 into "01" while 10 stays "10". Each index scans the
                        // whole array again.
                        if (arrSp[i].name == content + "_" + index.ToString().PadLeft(2, '0'))
                        {
                            sprite = arrSp[i];
                            break;
                        }
                    }

                    if (sprite != null)
                    {
                        listSps.Add(sprite);
                    }
                    else
                    {
                        break;
                    }
                }
                if (listSps.Count > 0)
                {
                    mContentEmotion.sprite = listSps[0];
                }
                // Frames loop at 6 per second, restarting from the first frame.
                anim.SpriteFrames = listSps;
                anim.Loop = true;
                anim.FPS = 6;
                anim.PlayFromStart(false);
            }
            else
            {
                mContentBack.gameObject.SetActive(true);
                mContentWord.gameObject.SetActive(true);
                mContentEmotion.gameObject.SetActive(false);

                mContentWord.text = content;
                // dis is three quarters of the text's preferred width. Above 70 (a preferred width
                // over about 93.3), the text gets its preferred width plus 1 and the background
                // gets 30 + dis; otherwise both get 100. Example: a preferred width of 200 gives
                // dis 150, text 201 and background 180; a width of 80 gives dis 60, so both are
                // 100.
                float dis = mContentWord.preferredWidth * 3 / 4f;

                if (dis > 70)
                {
                    mContentWord.GetComponent<RectTransform>().sizeDelta = new Vector2(mContentWord.preferredWidth + 1, mContentWord.GetComponent<RectTransform>().sizeDelta.y);
                    mContentBack.GetComponent<RectTransform>().sizeDelta = new Vector2(30 + dis, mContentBack.GetComponent<RectTransform>().sizeDelta.y);
                }
                else
                {
                    mContentWord.GetComponent<RectTransform>().sizeDelta = new Vector2(100, mContentWord.GetComponent<RectTransform>().sizeDelta.y);
                    mContentBack.GetComponent<RectTransform>().sizeDelta = new Vector2(100, mContentBack.GetComponent<RectTransform>().sizeDelta.y);
                }
            }

            // Activated last, after the deadline is set, so Update checks the new deadline.
            this.gameObject.SetActive(true);
        }
        /// <summary>
        /// Same steps, timing and sizing as SetContent.
        /// </summary>
        public void SetBubbleContent(bool IsEmotion, string content, Sprite[] arrSp)
        {
            showUntilTime = Time.realtimeSinceStartup + 3f;

            if (IsEmotion)
            {
                showUntilTime = Time.realtimeSinceStartup + 4f;//因为有1秒的头尾间距，所以设为4秒，而不是3秒
                mContentBack.gameObject.SetActive(false);
                mContentWord.gameObject.SetActive(false);
                mContentEmotion.gameObject.SetActive(true);

                mContentBack.rectTransform.sizeDelta = new Vector2(100, mContentBack.rectTransform.sizeDelta.y);

                Sprite sprite = null;
                UISpriteAnimation anim = mContentEmotion.GetComponent<UISpriteAnimation>();

                List<Sprite> listSps = new List<Sprite>();

                // Same frame lookup as SetContent: a two-digit suffix from 01, stopping at the
                // first gap.
                for (int index = 1; index < 100; index++)
                {
                    sprite = null;
                    for (int i = 0; i < arrSp.Length; i++)
                    {
                        if (arrSp[i].name == content + "_" + index.ToString().PadLeft(2, '0'))
                        {
                            sprite = arrSp[i];
                            break;
                        }
                    }

                    if (sprite != null)
                    {
                        listSps.Add(sprite);
                    }
                    else
                    {
                        break;
                    }
                }
                if (listSps.Count > 0)
                {
                    mContentEmotion.sprite = listSps[0];
                }
                anim.SpriteFrames = listSps;
                anim.Loop = true;
                anim.FPS = 6;
                anim.PlayFromStart(false);
            }
            else
            {
                mContentBack.gameObject.SetActive(true);
                mContentWord.gameObject.SetActive(true);
                mContentEmotion.gameObject.SetActive(false);

                mContentWord.text = content;
                float dis = mContentWord.preferredWidth * 3 / 4f;

                if (dis > 70)
                {
                    mContentWord.GetComponent<RectTransform>().sizeDelta = new Vector2(mContentWord.preferredWidth + 1, mContentWord.GetComponent<RectTransform>().sizeDelta.y);
                    mContentBack.GetComponent<RectTransform>().sizeDelta = new Vector2(30 + dis, mContentBack.GetComponent<RectTransform>().sizeDelta.y);
                }
                else
                {
                    mContentWord.GetComponent<RectTransform>().sizeDelta = new Vector2(100, mContentWord.GetComponent<RectTransform>().sizeDelta.y);
                    mContentBack.GetComponent<RectTransform>().sizeDelta = new Vector2(100, mContentBack.GetComponent<RectTransform>().sizeDelta.y);
                }
            }

            this.gameObject.SetActive(true);
        }
    }
}
