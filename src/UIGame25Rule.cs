/*
 * Runs a two-page rules panel and mirrors each action onto two parallel widget sets: the plain
 * fields and their S-suffixed twins. The previous and next handlers clamp pageN to 1..2, toggle
 * the page objects and rewrite both page labels. The odds methods fill each icon and its TextCoin
 * child from a server odds array, taking sprites from UIGame25Root's shared icon list.
 */
using UnityEngine;
using UnityEngine.UI;
public class UIGame25Rule : MonoBehaviour
{

    [SerializeField] Button returnBtn;//返回按钮
    [SerializeField] Button previousBtn;//上一页
    [SerializeField] Button nextBtn;//下一页
    [SerializeField] Image[] imgAll;//八张图片
    [SerializeField] Text pageTxt;//页码
    [SerializeField] GameObject page1;//第一页
    [SerializeField] GameObject page2;//第二页

    [SerializeField] Button returnBtnS;//返回按钮
    [SerializeField] Button previousBtnS;//上一页
    [SerializeField] Button nextBtnS;//下一页
    [SerializeField] Image[] imgAllS;//八张图片
    [SerializeField] Text pageTxtS;//页码
    [SerializeField] GameObject page1S;//第一页
    [SerializeField] GameObject page2S;//第二页


    // Use this for initialization
    void Start()
    {
        // Only the labels are reset here; pageN starts from its field value of 1 and the page
        // objects keep their scene state.
        pageTxtS.text = "1/2";
        pageTxt.text = "1/2";

    }

    int pageN = 1;
    void nextClick()
    {
        pageN++;
        // Clamped, not wrapped: pressing next on page 2 leaves pageN at 2 and shows page 2 again.
        if (pageN >= 2)
        {
            pageN = 2;
        }
        changePage(false);
        pageTxtS.text = pageN + "/" + 2;
        pageTxt.text = pageN + "/" + 2;

    }

    void previousClick()
    {
        pageN--;
        if (pageN <= 1)
        {
            pageN = 1;
        }
        changePage(true);
        pageTxtS.text = pageN + "/" + 2;
        pageTxt.text = pageN + "/" + 2;

    }
    void returnClick()
    {
        // Passes this GameObject's name as the page key.
        UIManager.ClosePage(name);
    }

    
    void AddbtnClickListener()
    {
        returnBtn.onClick.AddListener(returnClick);
        previousBtn.onClick.AddListener(previousClick);
        nextBtn.onClick.AddListener(nextClick);

                returnBtnS.onClick.AddListener(returnClick);
        previousBtnS.onClick.AddListener(previousClick);
        nextBtnS.onClick.AddListener(nextClick);
   
    }
    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// 接收后台赔率统一传到每个页面
    /// </summary>
    /// <param name="units"></param>
    public void JieShouArr(NostrumProto.GameOddsUnit[] units)
    {
        // Index i addresses imgAll and imgAllS alike, so units must be no longer than either
        // array; type is 1-based, e.g. type 3 selects icon index 2.
        for (int i = 0; i < units.Length; i++)
        {

            imgAll[i].sprite = UIGame25Root.Instance.m_BothScrollIcon[units[i].type - 1];
            imgAll[i].transform.Find("TextCoin").GetComponent<Text>().text = units[i].odds+"";
          imgAllS[i].sprite = UIGame25Root.Instance.m_BothScrollIcon[units[i].type - 1];
            imgAllS[i].transform.Find("TextCoin").GetComponent<Text>().text = units[i].odds + "";


        }
    }

    /// <summary>
    /// Same per-entry mapping as JieShouArr, with the same length and 1-based type rules.
    /// </summary>
    public void JieShouToPageArr(NostrumProto.GameOddsUnit[] odd)
    {
        for (int i = 0; i < odd.Length; i++)
        {

            imgAll[i].sprite = UIGame25Root.Instance.m_BothScrollIcon[odd[i].type - 1];
            imgAll[i].transform.Find("TextCoin").GetComponent<Text>().text = odd[i].odds + "";
            imgAllS[i].sprite = UIGame25Root.Instance.m_BothScrollIcon[odd[i].type - 1];
            imgAllS[i].transform.Find("TextCoin").GetComponent<Text>().text = odd[i].odds + "";


        }
    }
    /// <summary>
    /// true shows page 1 and hides page 2 on both widget sets; false does the reverse.
    /// </summary>
    void changePage(bool showFirst)
    {
        page1.SetActive(showFirst);
        page2.SetActive(!showFirst);
        page1S.SetActive(showFirst);
        page2S.SetActive(!showFirst);
    }
    void OnEnable()
    {
        // Adding here and removing in OnDisable keeps each button at one handler per method even
        // when the panel is shown and hidden repeatedly.
        AddbtnClickListener();
    }
    void OnDisable()
    {

        RemovebtnClickListener();
    }
    void RemovebtnClickListener()
    {
        returnBtn.onClick.RemoveListener(returnClick);
        previousBtn.onClick.RemoveListener(previousClick);
        nextBtn.onClick.RemoveListener(nextClick);

          returnBtnS.onClick.RemoveListener(returnClick);
        previousBtnS.onClick.RemoveListener(previousClick);
        nextBtnS.onClick.RemoveListener(nextClick);
    }
}
