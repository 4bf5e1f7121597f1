/*
 * Fills a detail view for one winning-number record in two item arrays, obj and objS, each with
 * its own title text and close button. SetData and set do the same work. They set the title,
 * decide whether slot 1 shows and in which mode, and switch slots 2 to 12 on or off from the
 * record's per-bet flags. Then they pass the first number, the slot index and shioWinBetType to
 * every NumberDataItem from slot 2 on. Close buttons are wired in OnEnable and unwired in
 * OnDisable; closing plays a click sound and closes the LotteryNumbarData page.
 */
using UnityEngine;
using UnityEngine.UI;
using ClientProto;

public class UIGame40LotteryNumberData : MonoBehaviour
{
    //竖屏
    [SerializeField] GameObject[] obj;
    [SerializeField] Button close;
    [SerializeField] Text txtTital;

    //横屏
    [SerializeField] GameObject[] objS;
    [SerializeField] Text txtTitalS;
    [SerializeField] Button closeS;

    void Start()
    {
       
    }

    
    //获取服务器渲染一条列表数据
    public void SetData(winNumber_Lottery data)
    {
        // Both arrays need at least 13 items, since indices up to 12 are used; slot 0 is never
        // touched. The title shows only the first number unless the d3d3d2Specail branch rewrites
        // it with all three.
        txtTital.text = "Number:" + data.number1st;
        txtTitalS.text = "Number:" + data.number1st;
        // d3d3d2Specail is checked before d4d3d2. It gives slot 1 mode 1 with the second and third
        // numbers, while d4d3d2 gives mode 0 with empty extras, and with neither flag slot 1 is
        // hidden.
        if (data.d3d3d2Specail)
        {
            obj[1].SetActive(true);
            obj[1].GetComponent<NumberDataItem>().SetNumbers(data.number1st, 1, data.number2st, data.number3st,0);
            objS[1].SetActive(true);
            objS[1].GetComponent<NumberDataItem>().SetNumbers(data.number1st, 1, data.number2st, data.number3st, 0);

            txtTital.text = "Number:" + data.number1st+"/"+data.number2st+"/"+data.number3st;
            txtTitalS.text = "Number:" + data.number1st + "/" + data.number2st + "/" + data.number3st;

        }
        else if (data.d4d3d2)
        {
            obj[1].SetActive(true);
            obj[1].GetComponent<NumberDataItem>().SetNumbers(data.number1st, 0, string.Empty, string.Empty,0);
            objS[1].SetActive(true);
            objS[1].GetComponent<NumberDataItem>().SetNumbers(data.number1st, 0, string.Empty, string.Empty, 0);

        }
        else
        {
            obj[1].SetActive(false);
            objS[1].SetActive(false);
        }

        //J512 涉及布局的显示与隐藏 竖屏
        obj[2].SetActive(data.jitu);
        obj[3].SetActive(data.bebas);
        obj[4].SetActive(data.bebas2d);
        obj[5].SetActive(data.naga);
        obj[6].SetActive(data.shio);
        obj[7].SetActive(data.tepi);
        obj[8].SetActive(data.dasar);
        obj[9].SetActive(data.s5050);
        obj[10].SetActive(data.silangHomo);
        obj[11].SetActive(data.kembangKempis);
        obj[12].SetActive(data.kombinasi);

        //横屏
        objS[2].SetActive(data.jitu);
        objS[3].SetActive(data.bebas);
        objS[4].SetActive(data.bebas2d);
        objS[5].SetActive(data.naga);
        objS[6].SetActive(data.shio);
        objS[7].SetActive(data.tepi);
        objS[8].SetActive(data.dasar);
        objS[9].SetActive(data.s5050);
        objS[10].SetActive(data.silangHomo);
        objS[11].SetActive(data.kembangKempis);
        objS[12].SetActive(data.kombinasi);

        // Every slot from 2 on gets its own index as the second argument plus shioWinBetType, even
        // when its flag hid it. The loop runs to obj.Length, so objS must hold at least as many
        // items as obj.
        for (int i = 2; i < obj.Length; i++)
        {
            obj[i].GetComponent<NumberDataItem>().SetNumbers(data.number1st, i, string.Empty, string.Empty, data.shioWinBetType);
            objS[i].GetComponent<NumberDataItem>().SetNumbers(data.number1st, i, string.Empty, string.Empty, data.shioWinBetType);
        }

    }

    void closeWindow()
    {
        // The click sound name is looked up through LocManager before the detail page is closed.
        MonoSingleton<SoundManager>.GetInstance().PlayEffect(MonoSingleton<LocManager>.GetInstance().GetSoundName(LotterySoundId.Lottery_CLICK));
        UIManager.ClosePage(UIManager.LotteryNumbarData);
    }

    private void Update()
    {
        
    }

    /// <summary>
    /// Same wiring as OnEnable.
    /// </summary>
    void RegisterListener()
    {
        close.onClick.AddListener(closeWindow);
        closeS.onClick.AddListener(closeWindow);
    }

    /// <summary>
    /// Adding here and removing in OnDisable keeps one closeWindow listener per button across
    /// repeated show and hide.
    /// </summary>
    private void OnEnable()
    {
        close.onClick.AddListener(closeWindow);
        closeS.onClick.AddListener(closeWindow);
    }

    /// <summary>
    /// Same rendering as SetData: title, slot 1 mode, flag-driven slots 2 to 12, then the per-slot
    /// numbers.
    /// </summary>
    public void set(winNumber_Lottery data)
    {
        txtTital.text = "Number:" + data.number1st;
        txtTitalS.text = "Number:" + data.number1st;
        if (data.d3d3d2Specail)
        {
            obj[1].SetActive(true);
            obj[1].GetComponent<NumberDataItem>().SetNumbers(data.number1st, 1, data.number2st, data.number3st,0);
            objS[1].SetActive(true);
            objS[1].GetComponent<NumberDataItem>().SetNumbers(data.number1st, 1, data.number2st, data.number3st, 0);

            txtTital.text = "Number:" + data.number1st + "/" + data.number2st + "/" + data.number3st;
            txtTitalS.text = "Number:" + data.number1st + "/" + data.number2st + "/" + data.number3st;

        }
        else if (data.d4d3d2)
        {
            obj[1].SetActive(true);
            obj[1].GetComponent<NumberDataItem>().SetNumbers(data.number1st, 0, string.Empty, string.Empty, 0);
            objS[1].SetActive(true);
            objS[1].GetComponent<NumberDataItem>().SetNumbers(data.number1st, 0, string.Empty, string.Empty, 0);

        }
        else
        {
            obj[1].SetActive(false);
            objS[1].SetActive(false);
        }

        //J512 涉及布局的显示与隐藏
        obj[2].SetActive(data.jitu);
        obj[3].SetActive(data.bebas);
        obj[4].SetActive(data.bebas2d);
        obj[5].SetActive(data.naga);
        obj[6].SetActive(data.shio);
        obj[7].SetActive(data.tepi);
        obj[8].SetActive(data.dasar);
        obj[9].SetActive(data.s5050);
        obj[10].SetActive(data.silangHomo);
        obj[11].SetActive(data.kembangKempis);
        obj[12].SetActive(data.kombinasi);

        objS[2].SetActive(data.jitu);
        objS[3].SetActive(data.bebas);
        objS[4].SetActive(data.bebas2d);
        objS[5].SetActive(data.naga);
        objS[6].SetActive(data.shio);
        objS[7].SetActive(data.tepi);
        objS[8].SetActive(data.dasar);
        objS[9].SetActive(data.s5050);
        objS[10].SetActive(data.silangHomo);
        objS[11].SetActive(data.kembangKempis);
        objS[12].SetActive(data.kombinasi);

        for (int i = 2; i < obj.Length; i++)
        {
            obj[i].GetComponent<NumberDataItem>().SetNumbers(data.number1st, i, string.Empty, string.Empty, data.shioWinBetType);
            objS[i].GetComponent<NumberDataItem>().SetNumbers(data.number1st, i, string.Empty, string.Empty, data.shioWinBetType);
        }
    }

    /// <summary>
    /// Same removal as OnDisable.
    /// </summary>
    void UnRegisterListener()
    {
        close.onClick.RemoveListener(closeWindow);
        closeS.onClick.RemoveListener(closeWindow);
    }

    private void OnDisable()
    {
        close.onClick.RemoveListener(closeWindow);
        closeS.onClick.RemoveListener(closeWindow);
    }

    /// <summary>
    /// Same as closeWindow: click sound, then the detail page is closed.
    /// </summary>
    void OnCloseClick()
    {
        //播放按钮音效
        MonoSingleton<SoundManager>.GetInstance().PlayEffect(MonoSingleton<LocManager>.GetInstance().GetSoundName(LotterySoundId.Lottery_CLICK));
        UIManager.ClosePage(UIManager.LotteryNumbarData);
    }
}
