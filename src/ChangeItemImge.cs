/*
 * Each fixed step, polls the CenterView for its centered RectTransform and reacts when it changes.
 * The previous item's Image gets the unselected sprite and the new one the selected sprite, but
 * only when both sprites are assigned. InitData then resets four object groups to their default
 * visibility and flips the group matching the centered object's name, "4" to "7".
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;

/// <summary>
/// 改变滚动中中心点的icon
/// </summary>
public class ChangeItemImge : MonoBehaviour
{

    [Serializable]
    public class PrefabGo
    {
        public GameObject Go;//对应的需要显示或不显示的对象
        public bool isShow;//是否为显示时为false，不显示时为true
    }
    //选中时的图片
    [SerializeField]
    private Sprite mSelectImg = null;
    //未选中时的图片
    [SerializeField]
    private Sprite mUnSelectImg = null;
    //对应滚动条中心点
    [SerializeField]
    private CenterView mCV = null;
    //当前的中心点
    private RectTransform mCurCenterTF;
    //游戏4
    [SerializeField]
    private List<PrefabGo> mGame4PreformGo = new List<PrefabGo>() { new PrefabGo() { Go = null, isShow = true } };
    //游戏5
    [SerializeField]
    private List<PrefabGo> mGame5PreformGo = new List<PrefabGo>() { new PrefabGo() { Go = null, isShow = true } };
    //游戏6
    [SerializeField]
    private List<PrefabGo> mGame6PreformGo = new List<PrefabGo>() { new PrefabGo() { Go = null, isShow = true } };
    //游戏7
    [SerializeField]
    private List<PrefabGo> mGame7PreformGo = new List<PrefabGo>() { new PrefabGo() { Go = null, isShow = true } };

    /// <summary>
    /// 处理显示或不显示对应的对象
    /// </summary>
    /// <param name="p_preData">数据</param>
    /// <param name="isReverse">true 为显示</param>
    private void ProceRender(List<PrefabGo> p_preData,bool isReverse)
    {
        // The loop stops at the first entry with a null Go, so later entries are never touched,
        // and the default list of one null entry does nothing.
        for (int i = 0; i < p_preData.Count && p_preData[i].Go != null; i++)
        {
            // Visibility is !(isReverse XOR isShow): an entry with isShow true is hidden when
            // isReverse is false and shown when it is true, and an entry with isShow false does
            // the opposite.
            bool isShow = (isReverse ^ p_preData[i].isShow);
            p_preData[i].Go.SetActive(!isShow);

        }
    }

    private void FixedUpdate()
    {
        // Until a center exists, keep polling mCV; when one is found, only the selected sprite is
        // set, since there is no previous item.
        if(mCurCenterTF == null)
        {
            mCurCenterTF = mCV.CenterTF;
            if(mCurCenterTF != null)
            {
                if(mSelectImg != null && mUnSelectImg != null)
                {
                    mCurCenterTF.GetComponent<Image>().sprite = mSelectImg;
                }

                InitData(mCurCenterTF);
            }                
        }
        else
        {
            // If CenterTF becomes null, mCurCenterTF turns null here and the next step falls back
            // to the polling branch.
            if(mCurCenterTF != mCV.CenterTF)
            {
                RectTransform oldTF = mCurCenterTF;
                mCurCenterTF = mCV.CenterTF;

                if (mSelectImg != null && mUnSelectImg != null)
                {
                    oldTF.GetComponent<Image>().sprite = mUnSelectImg;

                    if (mCurCenterTF != null)
                    {
                        mCurCenterTF.GetComponent<Image>().sprite = mSelectImg;
                    }                    
                }
                    
                InitData(mCurCenterTF);
            }            
        } 
    }

    private void InitData(RectTransform p_info)
    {
        // If any group list is null or empty, nothing is reset or shown.
        if (mGame4PreformGo == null || mGame4PreformGo.Count <= 0 
            || mGame5PreformGo == null || mGame5PreformGo.Count <= 0
            || mGame6PreformGo == null || mGame6PreformGo.Count <= 0
            || mGame7PreformGo == null || mGame7PreformGo.Count <= 0)
        {
            return;
        }

        ProceRender(mGame4PreformGo, false);
        ProceRender(mGame5PreformGo, false);
        ProceRender(mGame6PreformGo, false);
        ProceRender(mGame7PreformGo, false);

        

        // Both callers pass mCurCenterTF as p_info, so this check keeps a null p_info from being
        // read. A name other than 4 to 7 leaves every group in its reset state.
        if (mCurCenterTF != null)
        {
            switch (p_info.gameObject.name)
            {
                case "4":
                    ProceRender(mGame4PreformGo, true);
                    break;
                case "5":
                    ProceRender(mGame5PreformGo, true);
                    break;
                case "6":
                    ProceRender(mGame6PreformGo, true);
                    break;
                case "7":
                    ProceRender(mGame7PreformGo, true);
                    break;
            }
        }        
    }
}
