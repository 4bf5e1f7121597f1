/*
 * A Unity component that fills the Text component on its own GameObject with a localized string
 * from LocManager. It refreshes when the object is enabled and when any setup method changes the
 * ID. A positive locID takes priority over the serialized locType. Before display, "<br>" in the
 * fetched string becomes a newline and "{CM}" becomes a comma.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using System;
using Game20;

namespace Game21
{
    public class UGUIGame21LocText : MonoBehaviour
    {

        /// <summary>
        /// A positive value is cast to LocTxtType and used for the lookup. Zero or a negative value
        /// falls back to locType.
        /// </summary>
        public int locID;
        public LocTxtType locType;

        //设置文本
        public void SetupLocID(int id)
        {
            locID = id;
            _UpdateLocText();
        }

        public void SetupLocTxtType(LocTxtType type)
        {
            // Stores the enum's numeric value in locID, not in locType. It therefore overrides
            // locType only when that value is positive.
            locID = (int)type;
            _UpdateLocText();
        }

        public void _UpdateLocText()
        {
            //本地化文本
            string strLoc = string.Empty;
            // For example, locID 0 skips the cast and looks up this.locType instead.
            if (locID > 0)
            {
                strLoc = LocManager.GetInstance().GetText((LocTxtType)locID);
            }
            else
            {
                strLoc = LocManager.GetInstance().GetText(this.locType);
            }
            // A null or empty lookup result clears the displayed text instead of keeping the old
            // one.
            if (strLoc != null && strLoc.Length > 0)
            {
                strLoc = strLoc.Replace("<br>", "\n");
                strLoc = strLoc.Replace("{CM}", ",");
                // With no Text component present, only the GameObject name is logged and no text
                // is set.
                if (GetComponent<Text>() != null)
                {
                    GetComponent<Text>().text = strLoc;
                }
                else
                {
                    Debug.Log("-------------loc error---------" + gameObject.name);
                }
            }
            else
            {
                GetComponent<Text>().text = string.Empty;
            }
        }

        //设置文本
        public void SetupLocTxtType_2(LocTxtType type_2)
        {
            locID = (int)type_2;
            _UpdateLocText();
        }

        /// <summary>
        /// Repeats the lookup every time the object becomes active, using whatever locID and
        /// locType hold at that moment.
        /// </summary>
        void OnEnable()
        {
            _UpdateLocText();
        }

        // Start is called before the first frame update
        void Start()
        {

        }

        public void _UpdateLocText_2()
        {
            //本地化文本
            string strLoc = string.Empty;
            if (locID > 0)
            {
                strLoc = LocManager.GetInstance().GetText((LocTxtType)locID);
            }
            else
            {
                strLoc = LocManager.GetInstance().GetText(this.locType);
            }
            if (strLoc != null && strLoc.Length > 0)
            {
                strLoc = strLoc.Replace("<br>", "\n");
                strLoc = strLoc.Replace("{CM}", ",");
                if (GetComponent<Text>() != null)
                {
                    GetComponent<Text>().text = strLoc;
                }
                else
                {
                    Debug.Log("-------------loc error---------" + gameObject.name);
                }
            }
            else
            {
                GetComponent<Text>().text = string.Empty;
            }
        }


        public void SetupLocIDof_21(int id)
        {
            locID = id;
            _UpdateLocText();
        }
    }
}
