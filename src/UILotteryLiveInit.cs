/*
 * Connects a two-option lottery choice panel to a UILotteryPage. OnEnable attaches click handlers
 * and clears isStart, so the first Update after each enable sets the page to LiveInit, checks the
 * first option and fills both option labels. Choosing an option toggles the ImageCheck children
 * and sends 0 or 1 to SetLottery; close calls OnClickExit. OnDisable removes the same listeners,
 * so re-enabling does not add duplicates.
 */
using UnityEngine;
using UnityEngine.UI;

public class UILotteryLiveInit : MonoBehaviour {

    bool isStart;
    [SerializeField]
    UILotteryPage lp;
    [SerializeField]
    Button cn1;
    [SerializeField]
    Button cn2;
    [SerializeField]
    Button close;
    void Update() {
        // Runs once per enable, on the first frame after OnEnable resets the flag.
        if (!isStart)
        {
            isStart = true;
            lp.SetPageData((int)UILotteryPage.LiveLottery.LiveInit);
            // Children are found by name; if one is missing, Find returns null and SetActive
            // throws.
            cn1.transform.Find("ImageCheck").gameObject.SetActive(true);
            cn2.transform.Find("ImageCheck").gameObject.SetActive(false);
            this.SetSelectDesc();
           
        } 
    }
    void Start () {

    }
	

    void ClickcnSure() {

        cn1.transform.Find("ImageCheck").gameObject.SetActive(true);
        cn2.transform.Find("ImageCheck").gameObject.SetActive(false);
        this.lp.SetLottery(0);
    }
    //关闭
    void ClickCloseButton() {
        this.lp.OnClickExit();
    }
    void ClickcnNoSure() {
        cn1.transform.Find("ImageCheck").gameObject.SetActive(false);
        cn2.transform.Find("ImageCheck").gameObject.SetActive(true);
        this.lp.SetLottery(1);
    }
    void SetSelectDesc() {
        // Passes the option Text components so the page can fill in their labels.
        this.lp.SetLotteryCoin(cn1.transform.Find("Text").GetComponent<Text>(), cn2.transform.Find("Text").GetComponent<Text>());
    }
    void OnDisable() {
        cn1.onClick.RemoveListener(ClickcnSure);
        cn2.onClick.RemoveListener(ClickcnNoSure);
        close.onClick.RemoveListener(ClickCloseButton);
       
    }
    void OnEnable()
    {
        isStart = false;
        cn1.onClick.AddListener(ClickcnSure);
        cn2.onClick.AddListener(ClickcnNoSure);
        close.onClick.AddListener(ClickCloseButton);
       
    }
}
