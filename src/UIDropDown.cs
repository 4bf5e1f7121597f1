/*
 * Implements a drop-down selector: string options live in valueLists, mCurText shows the current
 * choice, and the option panel is rebuilt each time it opens. The two drop-down buttons and the
 * hideImageBtn overlay all toggle the panel. Opening instantiates one item per option from the
 * prefab, and closing destroys those items. Picking an item copies its text into mCurText, raises
 * onValueChange, closes the panel and then raises onItemEvent with the option's index. Two static
 * helpers resolve the current language code, from PlayerPrefs or the device language, and map it
 * to a SpecificLanguage value.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using System.Collections.Generic;
using Random = UnityEngine.Random;

public class UIDropDown : MonoBehaviour
{
    /// <summary>
    /// Vertical spacing and height per option row, used both to place items and to size the panel.
    /// </summary>
    private const int mItemHeight = 32;
    /// <summary>
    /// Panel height used when there are no options, so the open panel keeps a small visible strip.
    /// </summary>
    private const int mListViewEmptyHeight = 8;
    [SerializeField]
    private Button mDropDownBtn;
    [SerializeField]
    private Button mDropDownImgBtn;
    [SerializeField]
    private GameObject mListViewGo;
    [SerializeField]
    private GameObject mItemPrefab;
    [SerializeField]
    public Text mCurText;
    [SerializeField] 
    private Button hideImageBtn;

    [SerializeField]
    private List<string> valueLists;

    public delegate void OnItemEvent(int index);
    public OnItemEvent onItemEvent;

    public delegate void OnValueChange(string value);
    public OnValueChange onValueChange;

    #region 內部實現

    private void Awake()
    {
    }
    
    /// <summary>
    /// Listeners are added here and removed in OnDisable, so re-enabling does not stack duplicate
    /// handlers. The overlay stays hidden until the list opens.
    /// </summary>
    private void OnEnable()
    {
        mDropDownBtn.onClick.AddListener(ShowOrHideList);
        mDropDownImgBtn.onClick.AddListener(ShowOrHideList);
        hideImageBtn.onClick.AddListener(ShowOrHideList);
        hideImageBtn.gameObject.SetActive(false);

    }
    private void OnDestroy()
    {
        mDropDownBtn = null;
        mDropDownImgBtn = null;
        mListViewGo = null;
        mItemPrefab = null;
        mCurText = null;
        hideImageBtn = null;
    }
    private void OnDisable()
    {
        mDropDownBtn.onClick.RemoveListener(ShowOrHideList);
        mDropDownImgBtn.onClick.RemoveListener(ShowOrHideList);
        hideImageBtn.onClick.RemoveListener(ShowOrHideList);

    }
    
    #endregion

    #region 外部使用
    
    public void AddValueToLists(string addValue)
    {
        if (valueLists == null)
        {
            valueLists = new List<string>();
        }
        if (valueLists != null)
        {
            valueLists.Add(addValue);
        }

        // The first value added while nothing is displayed becomes the shown selection. After
        // ClearDropItem empties the text, the next added value is shown again.
        if (mCurText.text == string.Empty)
        {
            mCurText.text = addValue;
        }
    }

    public static string GetSytemLanguage()
    {
        // A stored language preference wins. The device language is consulted only when nothing is
        // stored or the stored value is empty.
        string enablelanguage = PlayerPrefs.GetString(PlayerPrefsSaveLisit.LocalizationLanguage, String.Empty);
        
        if (string.IsNullOrEmpty(enablelanguage))
        {
            if (Application.systemLanguage == SystemLanguage.Indonesian)
            {
                enablelanguage = "IN";
            }
            else if (Application.systemLanguage == SystemLanguage.Thai)
            {
                enablelanguage = "TH";
            }
            else
            {
                enablelanguage = "EN";
            }
        }

        return enablelanguage;
    }

    public void AddValueLists(string infoItem)
    {
        if (valueLists == null)
        {
            valueLists = new List<string>();
        }
        if (valueLists != null)
        {
            valueLists.Add(infoItem);
        }

        if (mCurText.text == string.Empty)
        {
            mCurText.text = infoItem;
        }
    }

    private void ShowView(Transform curTransform,int i)
    {
        Transform tempTrans = curTransform;
        // The checkmark is enabled only on the row whose text equals the current selection.
        Image cur_checkImage = tempTrans.Find("Item_Checkmark").GetComponent<Image>();
        tempTrans.GetComponentInChildren<Text>(true).text = valueLists[i];
        if (valueLists[i] == mCurText.text)
        {
            cur_checkImage.enabled = true;
        }
        else
        {
            cur_checkImage.enabled = false;
        }

        tempTrans.GetComponent<Button>().onClick.AddListener(() => {
            SetItemValue(tempTrans.gameObject);
        });

        // Rows are renamed to their index, so the third option's row is named "2".
        curTransform.name = i + string.Empty;
        curTransform.gameObject.SetActive(true);
        
    }

    /// <summary>
    /// 获取当前语言对应的枚举
    /// </summary>
    public static SpecificLanguage getSpecificLanguage()
    {
        string enablelanguage = GetSytemLanguage();
        SpecificLanguage specificLanguage = SpecificLanguage.enLanguage_IN;
        // Any stored code other than EN, TH or IN falls through and keeps the enLanguage_IN
        // default.
        switch (enablelanguage)
        {
            case "EN":
                specificLanguage = SpecificLanguage.enLanguage_EN;
                break;
            case "TH":
                specificLanguage = SpecificLanguage.enLanguage_TH;
                break;
            case "IN":
                specificLanguage = SpecificLanguage.enLanguage_IN;
                break;
        }

        return specificLanguage;
    }
    
    #endregion

    #region 事件:打开关闭下拉菜单和设置值

    private void ShowOrHideList()
    {
        if (mListViewGo.activeSelf)
        {
            HideList();
        }
        else
        {
            ShowList();
        }
    }
    
    private void ShowList()
    {
        // The overlay is shown while the list is open; because it also calls ShowOrHideList,
        // clicking it closes the list.
        hideImageBtn.gameObject.SetActive(true);
        if (valueLists.Count == 0)
        {
            mListViewGo.GetComponent<RectTransform>().sizeDelta =
                new Vector2(mListViewGo.GetComponent<RectTransform>().sizeDelta.x, mListViewEmptyHeight);
            
        }
        else
        {
            for (int i = 0; i < valueLists.Count; i++)
            {
                Transform go = Instantiate(mItemPrefab, mListViewGo.transform).transform;
                // Rows stack downward from the top. With three options they sit at y 0, -32 and
                // -64, and the panel height below becomes 96.
                go.localPosition = new Vector3(0, mItemHeight * i * -1, 0);
                ShowView(go, i);
            }

            mListViewGo.GetComponent<RectTransform>().sizeDelta =
                new Vector2(mListViewGo.GetComponent<RectTransform>().sizeDelta.x, mItemHeight * valueLists.Count);
            
        }
        
        mListViewGo.SetActive(true);
    }

    private void HideList()
    {
        hideImageBtn.gameObject.SetActive(false);
        // Destroy is deferred to the end of the frame, so childCount and the child indices stay
        // stable while this loop runs.
        for (int i = 0; i < mListViewGo.transform.childCount; i++)
        {
            int index = i;
            mListViewGo.transform.GetChild(i).GetComponent<Button>().onClick
                .RemoveListener(() => { SetItemValue(mListViewGo.transform.GetChild(index).gameObject); });
               
               Destroy(mListViewGo.transform.GetChild(i).gameObject);
        }

        mListViewGo.SetActive(false);
    }

    /// <summary>
    /// 设置当前选中值并回调
    /// </summary>
    private void SetItemValue(GameObject item)
    {
        // The text is read from the clicked row's Item_Text child, not from valueLists.
        mCurText.text = item.transform.Find("Item_Text").GetComponent<Text>().text;
        if (onValueChange != null)
        {
            onValueChange(mCurText.text);
        }

        HideList();

        // The index is found by matching text, so duplicate options resolve to the first match. In
        // ["A","B","A"], choosing the third row reports index 0.
        if (onItemEvent != null)
        {
            for (int i = 0; i < valueLists.Count; i++)
            {
                if (mCurText.text == valueLists[i])
                {
                    onItemEvent(i);
                    break;
                }
            }
        }
    }

    /**
     清空下拉选项,要动态改变下拉菜单时使用
     */
    public void ClearDropItem()
    {
        if (valueLists == null)
        {
            valueLists = new List<string>();
        }

        // Clearing the text as well lets the next AddValueToLists or AddValueLists call set the
        // displayed value.
        valueLists.Clear();
        mCurText.text = string.Empty;
    }
    #endregion
}
