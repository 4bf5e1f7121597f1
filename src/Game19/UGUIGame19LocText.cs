/*
 * Fills the Text component on this GameObject with a localized string fetched from the LocManager
 * singleton. Every Init and SetText overload stores the key in locID and then calls the
 * parameterless Init, which does the lookup and write. OnEnable also calls Init, so the label is
 * refreshed each time the object is enabled. UpdateText does the same lookup and write as Init.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
namespace Game19
{
    public class UGUIGame19LocText : MonoBehaviour
    {
        /// <summary>
        /// A positive value is cast to ENUM_LOC_STRING_TYPE and used as the key. Zero or a negative
        /// value makes the lookup use locType instead.
        /// </summary>
        public int locID;
        public ENUM_LOC_STRING_TYPE locType;
        public void Init(
          ENUM_LOC_STRING_TYPE type)
        {
            this.locID = (int)type;
            Init();
        }
        public void Init(int type)
        {
            this.locID = type;
            Init();
        }
        private void OnLocUpdate()
        {
            Init();
        }
        public void SetText(ENUM_LOC_STRING_TYPE type)
        {
            this.locID = (int)type;
            Init();
        }
        public void UpdateText()
        {
            string text = string.Empty;
            if (locID > 0)
            {
                text = MonoSingleton<LocManager>.GetInstance().GetText((ENUM_LOC_STRING_TYPE)this.locID);
            }
            else
            {
                text = MonoSingleton<LocManager>.GetInstance().GetText(this.locType);
            }
            if (text != null && text.Length > 0)
            {
                // The "<br>" marker becomes a newline and "{CM}" becomes a comma before the string
                // is shown.
                text = text.Replace("<br>", "\n");
                text = text.Replace("{CM}", ",");
                if (GetComponent<Text>() != null)
                {
                    GetComponent<Text>().text = text;
                }
                else
                {
                    // This is reached only when a non-empty string was found but there is no Text
                    // component. An empty result with no Text does nothing.
                    UnityEngine.Debug.Log("-------------loc error---------" + this.gameObject.name);
                }
            }
            else if (GetComponent<Text>() != null)
            {
                GetComponent<Text>().text = string.Empty;
            }
        }
        private void OnEnable()
        {
            // A key set while the object was disabled is shown as soon as it is enabled again.
            Init();
        }
        void Start()
        {

        }
        private void OnDisable()
        {
        }
        public void SetText(int type)
        {
            this.locID = type;
            Init();
        }
        public void Init()
        {
            string text = string.Empty;
            // For example, with locID 0 the key comes from the serialized locType field.
            if (locID > 0)
            {
                text = MonoSingleton<LocManager>.GetInstance().GetText((ENUM_LOC_STRING_TYPE)this.locID);
            }
            else
            {
                text = MonoSingleton<LocManager>.GetInstance().GetText(this.locType);
            }
            if (text != null && text.Length > 0)
            {
                text = text.Replace("<br>", "\n");
                text = text.Replace("{CM}", ",");
                if (GetComponent<Text>() != null)
                {
                    GetComponent<Text>().text = text;
                }
                else
                {
                    UnityEngine.Debug.Log("-------------loc error---------" + this.gameObject.name);
                }
            }
            else if (GetComponent<Text>() != null)
            {
                // A null or empty lookup clears the label rather than leaving the earlier string
                // on screen.
                GetComponent<Text>().text = string.Empty;
            }
        }
    }
}
