using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
#if UNITY_EDITOR
using UnityEditor;
#endif

public partial class UILobbyForVerticalReal : MonoBehaviour
{
    private static UILobbyForVerticalReal _instance;

    private bool isShowDomino = true;
    private bool isShowSeven = true;
    private bool isShowNumberGame = true;
    private bool isHaveNumberGame = false;
    private bool isHaveSevenPoker = false;

    private bool isShowTexas2 = true;
    private bool isShowSeven2 = true;
    private bool isShowDomin2 = true;
    private bool isShowNumberGame2 = true;

    #region 横版 UI 界面
    [Space(10)]
    [Header("Horizontal")]
    // H：大厅右上角邮箱图档
    [SerializeField]
    private Button mMailButton = null;

    // H：玩法介绍
    [SerializeField]
    private Button mTutorialButton = null;

    // H：设置图档
    [SerializeField]
    private Button mSettingButton = null;

    // H：历史图档
    [SerializeField]
    private Button mHistoryButton = null;

    // H：奖池图档
    [SerializeField]
    private Button mJackpotButton = null;

    // H：现金兑换图档
    [SerializeField]
    private Button mCashierButton = null;

    // H：存取记录
    [SerializeField]
    private Button mTransactionButton = null;

    // H：分享邀请码-按钮
    [SerializeField]
    private Button mShareInviteCodeButton = null;

    // H：广播文字
    [SerializeField]
    private GameObject mBroadcast = null;

    #region 多玩法的页面
    // H：进入骰子 Page
    [SerializeField]
    private GameObject mRoomPage = null;

    // H：进入骨牌 Page
    [SerializeField]
    private GameObject mDuononoRoomPage = null;

    // H：进入二八杠的页面
    [SerializeField]
    private GameObject mSevenRoomPage = null;

    // H：进入数字游戏的页面
    [SerializeField]
    private GameObject mNumberGamePage = null;

    //bander da du 大小通
    [SerializeField]
    private GameObject mBandarDaDuPage = null;
    //bander  q
    [SerializeField]
    private GameObject mBandarQPage = null;
    //bander  a du q
    [SerializeField]
    private GameObject mBandarADuQPage = null;
    //bander  sa kong
    [SerializeField]
    private GameObject mBandarSKPage = null;


    //大老二的page
    [SerializeField]
    private GameObject mBig2Page = null;

    //# slotmachine 老虎机的页面
    [SerializeField]
    private GameObject mSlotRoomPage = null;
    #endregion

    // H：奖池文字
    [SerializeField]
    private Text mJackpotNameText = null;

    //同台玩法： 5Jockey
    [SerializeField]
    private GameObject mFiveJoker = null;

    //同台玩法： GameLottery
    [SerializeField]
    private GameObject mLottery = null;

    // H：奖池金额
    [SerializeField]
    private Text mJackpotVlaueText = null;

    // H：相关自动生成游戏房间玩法按钮的父物档
    [SerializeField]
    private GameObject mOpenRoomBtnFather = null;

    // H: 房间只有一个 UI 按钮
    [SerializeField]
    private GameObject mOpenRoomJustOneFather = null;

    // H: 现金兑换图档的父节点
    [SerializeField]
    private GameObject mCachierFather = null;

    // H:（线上审核用）直接试玩游戏的按钮
    [SerializeField]
    private GameObject mLiveStreamGameBtn = null;

    // H:骰子玩法城市特效
    [SerializeField]
    private GameObject mDominoSelectGo = null;

    // H:二八杠
    [SerializeField]
    private GameObject mSevenSelectGo = null;

    // H:德州扑克
    [SerializeField]
    private GameObject mTexasSelectGo = null;

    // H:数字游戏
    [SerializeField]
    private GameObject mNumberSelectGO = null;

    //bander da du
    [SerializeField]
    private GameObject mBandarDaDuSelectGo = null;

    //bander q
    [SerializeField]
    private GameObject mBandarQSelectGo = null;

    //bander a du q
    [SerializeField]
    private GameObject mBandarADuQSelectGo = null;

    //bander sa kong
    [SerializeField]
    private GameObject mBandarSKSelectGo = null;

    //大老二
    [SerializeField]
    private GameObject mBig2SelectGo = null;

    //lao 虎机
    [SerializeField]
    private GameObject mSlotMachineSelectGo = null;

    // Horizontal Layout Group 组件用来排版游戏玩法 UI 按钮
    [SerializeField]
    private HorizontalLayoutGroup mHLG = null;

    // 5Joker 游戏按纽选取后的城市：
    [SerializeField]
    private GameObject mFiveJokerSelectGo = null;

    // Lottery 游戏Loading按纽选取后的城市：
    [SerializeField]
    private GameObject mLotterySelectGo = null;

    // 中心点 Panel ( 根据任何游戏大厅只有 2 房则中心设为 1 ，其余游戏都设置为 2 )
    [SerializeField]
    private CenterViewPanel mCVP = null;

    // 不同分辨率下，游戏大厅的游戏玩法的间距不同
    // 游戏大厅有 3 种的玩法
    // mSpacing[0] OneSpace 1.925% , mSpacing[1] = OneSpace 8.333% ,
    [SerializeField]
    private int[] mSpacing = null;

    #region 数字游戏下载属性 Property
    // 显示下载进度
    [SerializeField]
    private Image mNumbergameDownloadBtnImg = null;

    // 显示下载进度条
    [SerializeField]
    private Image mNumbergameProgressBarImg = null;

    // 显示下载进度计数
    [SerializeField]
    private Text mNumbergameProgressBarText = null;

    // 数字游戏是否正在下载
    bool IsNumberGameLoading = false;

    DownloadProgress DownloadProgressNumberGame = null;
    #endregion

    #region 二八杠下载特效
    // 显示下载进度
    [SerializeField]
    private Image mSevenDownloadBtnImg = null;

    // 显示下载进度条
    [SerializeField]
    private Image mSevenProgressBarImg = null;

    // 显示下载进度计数
    [SerializeField]
    private Text mSevenProgressBarText = null;
    bool IsSevenPokerLoading = false;

    DownloadProgress DownloadProgressSevenPoker = null;
    #endregion

    //mGameIconRoot
    [SerializeField]
    private GameObject mGameIconRoot = null;
    #endregion

    #region 竖版犹如界面
    [Space(10)]
    [Header("Vertical")]
    // V：大厅右上角邮箱图档
    [SerializeField]
    private Button mMailButtonV = null;

    // V：玩法介绍
    [SerializeField]
    private Button mTutorialButtonV = null;

    // V：设置图档
    [SerializeField]
    private Button mSettingButtonV = null;

    // V：历史图档
    [SerializeField]
    private Button mHistoryButtonV = null;

    // V：奖池图档
    [SerializeField]
    private Button mJackpotButtonV = null;

    // V：现金兑换图档
    [SerializeField]
    private Button mCashierButtonV = null;

    [SerializeField]
    private Button mTransactionButtonV = null;

    // V：分享邀请码-按钮
    [SerializeField]
    private Button mShareInviteCodeButtonV = null;


    // V：广播文字
    [SerializeField]
    private GameObject mBroadcastV = null;

    // V：奖池文字
    [SerializeField]
    private Text mJackpotNameTextV = null;

    // V：奖池金额
    [SerializeField]
    private Text mJackpotVlaueTextV = null;

    // V：相关自动生成游戏房间玩法按钮的父物档
    [SerializeField]
    private GameObject mOpenRoomBtnFatherV = null;

    // V：房间只有一个 UI 按钮
    [SerializeField]
    private GameObject mOpenRoomJustOneFatherV = null;

    // V：现金兑换图档的父节点
    [SerializeField]
    private GameObject mCachierFatherV = null;

    // V: (线上审核用）直接试玩游戏的按钮
    [SerializeField]
    private GameObject mLiveStreamGameBtnV = null;

    // V:骰子玩法城市特效
    [SerializeField]
    private GameObject mDominoSelectGoV = null;

    // V:二八杠
    [SerializeField]
    private GameObject mSevenSelectGoV = null;

    // V:德州扑克
    [SerializeField]
    private GameObject mTexasSelectGoV = null;

    // V:数字游戏
    [SerializeField]
    private GameObject mNumberSelectGOV = null;

    //bander da du
    [SerializeField]
    private GameObject mBandarDaDuSelectGoV = null;

    //bander q
    [SerializeField]
    private GameObject mBandarQSelectGoV = null;

    //bander a du q
    [SerializeField]
    private GameObject mBandarADuQSelectGoV = null;

    //bander sa kong
    [SerializeField]
    private GameObject mBandarSKSelectGoV = null;

    //大老二
    [SerializeField]
    private GameObject mBig2SelectGoV = null;

    //lao 虎机
    [SerializeField]
    private GameObject mSlotMachineSelectGoV = null;


    // Horizontal Layout Group 组件用来排版游戏玩法 UI 按钮
    [SerializeField]
    private HorizontalLayoutGroup mHLGV = null;

    // 5Joker 游戏按纽选取后的城市：
    [SerializeField]
    private GameObject mFiveJokerSelectGoV = null;

    // Lottery 游戏Loading按纽选取后的城市：
    [SerializeField]
    private GameObject mLotterySelectGoV = null;

    // 中心点 Panel ( 根据任何游戏大厅只有 2 房则中心设为 1 ，其余游戏都设置为 2 )
    [SerializeField]
    private CenterViewPanel mCVPV = null;

    #region 数字游戏下载属性 Property
    // 显示下载进度
    [SerializeField]
    private Image mNumbergameDownloadBtnImgV = null;

    // 显示下载进度条
    [SerializeField]
    private Image mNumbergameProgressBarImgV = null;

    // 显示下载进度计数
    [SerializeField]
    private Text mNumbergameProgressBarTextV = null;
    #endregion

    #region 二八杠下载特效
    // 显示下载进度
    [SerializeField]
    private Image mSevenDownloadBtnImgV = null;

    // 显示下载进度条
    [SerializeField]
    private Image mSevenProgressBarImgV = null;

    // 显示下载进度计数
    [SerializeField]
    private Text mSevenProgressBarTextV = null;
    #endregion
    //mGameIconRootV
    [SerializeField]
    private GameObject mGameIconRootV = null;
    #endregion

    // 下一次查询 JackPot 信息的时间
    private float mNextQueryJeackPotTime = 0.0f;

    private float mNextCheckBalanceTime = 0.0f;

    private GameObject mEscapeMessageBox = null;

    private static string oldApkPackageName = "com.example.oldapp";
    #region UI 点击事件

    public void OnClickSetOlDApkDownLoad()
    {
        ClientProto.SC_CMD_GAMELIST_body lBody = LoginManager.GetInstance().GetGameListBody();
        string lappUrl = string.Empty;
        // 添加游戏列表
        if (lBody != null)
        {
            for (int i = 0; i < lBody.gamelist.Length; i++)
            {
                if (lBody.gamelist[i].gameid == "1000")
                {
                    string lappid = lBody.gamelist[i].name.Substring(0, lBody.gamelist[i].name.IndexOf(':'));
                    string lurl = lBody.gamelist[i].name.Substring(lBody.gamelist[i].name.IndexOf(':') + 1);
                    Debug.LogError("DOwnLinK:" + lappid + ":" + lurl);
                    oldApkPackageName = lappid;
                    lappUrl = lurl;
                    break;
                }
            }
        }
        Debug.LogError("appId:" + oldApkPackageName + ":LINK:" + lappUrl);
        GameObject leNetFailure = LobbyManager.createPage(LobbyManager.UIMessageBoxPageIDKey);
        UIMessageBoxPage Message = leNetFailure.GetComponent<UIMessageBoxPage>();
        bool isExit = OpenApp(oldApkPackageName, oldApkPackageName);
        if (Message != null)
        {
            UGUILocText mUGUILocText = Message.mSingleOkButton.transform.Find("Text").GetComponent<UGUILocText>();
            mUGUILocText.SetLocType((isExit ? KEY.KEY_DOWNLOAD_CIRCLE_BOX_CONTENT_SECOND : KEY.KEY_DOWNLOAD_CIRCLE_BOX_CONTENT_FIRST));
            string content = LocManager.GetInstance().GetText((isExit ? KEY.KEY_DOWNLOAD_CIRCLE_BOX_CONTENT_SECOND_SMALL : KEY.KEY_DOWNLOAD_CIRCLE_BOX_CONTENT_FIRST_SMALL));
            if (!isExit)
                content = content.Replace("{LINK}", lappUrl);
            if (isExit)
                Message.Init(enMessageBoxType.enMessageBoxType_OK, LocManager.GetInstance().GetText(KEY.KEY_NOTICE_TITLE), content, _OnSelectOpenOldApp);
            else
                Message.Init(enMessageBoxType.enMessageBoxType_OK, LocManager.GetInstance().GetText(KEY.KEY_NOTICE_TITLE), content, OnMessageBoxCallback);
        }
    }

    /// <summary>
    /// 点击邮件按钮
    /// </summary>
    private void OnMailButtonClick()
    {
        SoundManager.GetInstance().PlayEffect(SoundType.LOBBY_PLAY_EFFECT);
        Debug.Log("邮件");
        GameObject lBankPage = LobbyManager.createPage(LobbyManager.UIMailPageKey);
        if (lBankPage != null)
        {
            if (LoginManager.IsVerticalMode)
            {
                UIMailPageForVertical iBankPageScript = lBankPage.GetComponent<UIMailPageForVertical>();
                if (iBankPageScript != null)
                    iBankPageScript.OpenMailPage();
            }
            else
            {
                UIMailPage iBankPageScript = lBankPage.GetComponent<UIMailPage>();
                if (iBankPageScript != null)
                    iBankPageScript.ShowInbox();
            }
        }
    }
    private void Awake()
    {
        if (Application.identifier == LoginManager.NORMAL_APP_LIVE_ID && Application.platform != RuntimePlatform.WindowsPlayer)
        {
            if (mMailButton != null)
                mMailButton.gameObject.SetActive(false);
            if (mMailButtonV != null)
                mMailButtonV.gameObject.SetActive(false);
        }
        _instance = this;
    }

    private void OnEnable()
    {
        if (mMailButton != null)
        {
            mMailButton.onClick.AddListener(OnMailButtonClick);
        }
        if (mMailButtonV != null)
        {
            mMailButtonV.onClick.AddListener(OnMailButtonClick);
        }
        if (mTutorialButton != null)
        {
            mTutorialButton.onClick.AddListener(OnTutorialButtonClick);
        }
        if (mTutorialButtonV != null)
        {
            mTutorialButtonV.onClick.AddListener(OnTutorialButtonClick);
        }
        if (mSettingButton != null)
        {
            mSettingButton.onClick.AddListener(OnSettingButtonClick);
        }
        if (mSettingButtonV != null)
        {
            mSettingButtonV.onClick.AddListener(OnSettingButtonClick);
        }

        if (mHistoryButton != null)
        {
            mHistoryButton.onClick.AddListener(OnHistoryButtonClick);
        }
        if (mHistoryButtonV != null)
        {
            mHistoryButtonV.onClick.AddListener(OnHistoryButtonClick);
        }
        if (mJackpotButton != null)
        {
            mJackpotButton.onClick.AddListener(OnClickJackpotButton);
        }
        if (mJackpotButtonV != null)
        {
            mJackpotButtonV.onClick.AddListener(OnClickJackpotButton);
        }

        if (mCashierButton != null)
        {
            mCashierButton.onClick.AddListener(OnClickCashierButton);
        }
        if (mCashierButtonV != null)
        {
            mCashierButtonV.onClick.AddListener(OnClickCashierButton);
        }

        if (mTransactionButton != null)
        {
            mTransactionButton.onClick.AddListener(OnClickTransactionButton);
        }
        if (mTransactionButtonV != null)
        {
            mTransactionButtonV.onClick.AddListener(OnClickTransactionButton);
        }

        if (mShareInviteCodeButton != null)
        {
            mShareInviteCodeButton.onClick.AddListener(OnClickShareInviteCodeButton);
        }
        if (mShareInviteCodeButtonV != null)
        {
            mShareInviteCodeButtonV.onClick.AddListener(OnClickShareInviteCodeButton);
        }
    }

    protected void OnProgress(float progress)
    {
        if (Time.frameCount % 30 == 0)
            UnityEngine.Debug.Log("<color=#00ff00ff>dowload process count is </color>" + progress);
        if (mNumbergameProgressBarImg)
        {
            mNumbergameProgressBarImg.fillAmount = progress;
        }
        if (mNumbergameProgressBarImgV)
        {
            mNumbergameProgressBarImgV.fillAmount = progress;
        }

        // 显示进度条提示文字
        if (mNumbergameProgressBarText)
        {
            mNumbergameProgressBarText.text = Mathf.CeilToInt(progress * 100f).ToString() + "%";
        }
        if (mNumbergameProgressBarTextV)
        {
            mNumbergameProgressBarTextV.text = Mathf.CeilToInt(progress * 100f).ToString() + "%";
        }
        UIDoItemDownPageScp.mOnPercentage(progress);
        IsNumberGameLoading = true;
    }

    /// <summary>
    /// 点击德州扑克房间的 Cell
    /// </summary>
    /// <param name="index"></param>
    public bool OnClickRoomPageItem(int index)
    {
        mRoomPage = LobbyManager.createPage(LobbyManager.UITexasRoomPageKey);
        mRoomPage.GetComponentInChildren<UIRoomPage>().PushRoomPage("4", index);
        return true;
    }

    /// <summary>
    /// 点击骨牌
    /// </summary>
    public bool OnClickDuononoPageItem(int index)
    {
        if (!isShowDomino)
            return false;
        mDuononoRoomPage = LobbyManager.createPage(LobbyManager.UIDominoRoomPageKey);
        mDuononoRoomPage.GetComponentInChildren<UIRoomDuominoPage>().PushRoomPage("5");
        return true;
    }

    /// <summary>
    /// 点击现金兑换
    /// </summary>
    private void OnClickCashierButton()
    {
        SoundManager.GetInstance().PlayEffect(SoundType.LOBBY_PLAY_EFFECT);
        Debug.Log("现金兑换");

        if (Application.identifier != LoginManager.NORMAL_APP_LIVE_ID || Application.platform == RuntimePlatform.WindowsPlayer)
        {
            GameObject lBankPage = LobbyManager.createPage(LobbyManager.UIBankPageKey);
            if (lBankPage != null)
            {
                if (LoginManager.IsBankRequireRule)
                {
                    UIBankPageForVertical iBankPageScript = lBankPage.GetComponent<UIBankPageForVertical>();
                    if (iBankPageScript != null)
                        iBankPageScript.OpenBankPage(false, true, string.Empty, false);
                }
                else
                {
                    UIBankPage iBankPageScript = lBankPage.GetComponent<UIBankPage>();
                    if (iBankPageScript != null)
                        iBankPageScript.OpenBankPage(false, true, string.Empty);
                }
            }
        }
        else
        {
            GameObject lBankGartaroPage = LobbyManager.createPage(LobbyManager.UIBankGartaroPageIDKey);
            if (lBankGartaroPage != null)
            {
                UIBankGartaroPage iBankGartaroPageScript = lBankGartaroPage.GetComponent<UIBankGartaroPage>();
                if (iBankGartaroPageScript != null)
                    iBankGartaroPageScript.OpenBankPage(false, true, string.Empty);
            }
        }
    }

    /// <summary>
    /// 点击存取记录
    /// </summary>
    private void OnClickTransactionButton()
    {
        SoundManager.GetInstance().PlayEffect(SoundType.LOBBY_PLAY_EFFECT);
        Debug.Log("银行存取记录");
        GameObject lRecordPage = LobbyManager.createPage(LobbyManager.UIBankRecordPageKey);
        if (lRecordPage != null)
        {
            UIBankRecordPage iRecordPageScript = lRecordPage.GetComponent<UIBankRecordPage>();
            if (iRecordPageScript != null)
                iRecordPageScript.OpenBankRecordPage(UIBankRecordPageWlClick.eClickType.Lobby);
        }
    }

    /// <summary>
    /// 点击设置
    /// </summary>
    private void OnSettingButtonClick()
    {
        SoundManager.GetInstance().PlayEffect(SoundType.LOBBY_PLAY_EFFECT);
        Debug.Log("设置");
        GameObject lSettingPage = LobbyManager.createPage(LobbyManager.UISettingPageKey);
        if (lSettingPage != null)
        {
            UISettingPage iSettingPageScript = lSettingPage.GetComponent<UISettingPage>();
            if (iSettingPageScript != null)
                iSettingPageScript.AddEventAndInit();
        }
    }

    /// <summary>
    /// 点击玩法介绍
    /// </summary>
    private void OnTutorialButtonClick()
    {
        SoundManager.GetInstance().PlayEffect(SoundType.LOBBY_PLAY_EFFECT);
        Debug.Log("教程");
        GameObject lTutorialPage = LobbyManager.createPage(LobbyManager.UITutorialPageKey);
        if (lTutorialPage != null)
        {
            UITutorialPage iTutorialPageScript = lTutorialPage.GetComponent<UITutorialPage>();
            if (iTutorialPageScript != null)
                iTutorialPageScript.OpenTutorialPage();
        }
    }

    /// <summary>
    /// 记录已有的游戏玩法
    /// </summary>
    private void GameBtnShowOrHideSet()
    {
        string[] lGameArr = GameManager.GetInstance().GetLocalGameIds();
        for (int i = 0; i < lGameArr.Length; i++)
        {
            Debug.Log("!!!!!!game have " + lGameArr[i]);
            switch (lGameArr[i])
            {
                case "7":
                    isHaveNumberGame = true;
                    break;
                case "6":
                    isHaveSevenPoker = true;
                    break;
            }
        }
    }

    private void InitHorizontalLayoutSetting()
    {
        if (LoginManager.GetInstance().GetGameIds() == null || LoginManager.GetInstance().GetGameIds().Length < 1)
        {
            if (mHLG)
                mHLG.spacing = mSpacing[0];
            if (mHLGV)
                mHLGV.spacing = mSpacing[0];
            if (mCVP)
                mCVP.initPageIndex = 1;
            if (mCVPV)
                mCVPV.initPageIndex = 1;
            return;
        }

        isShowTexas2 = false;
        isShowDomin2 = false;
        isShowSeven2 = false;
        isShowNumberGame2 = false;
        for (int i = 0; i < LoginManager.GetInstance().GetGameIds().Length; i++)
        {
           
            if (LoginManager.GetInstance().GetGameIds()[i] == 4)
            {
                isShowTexas2 = true;
            }
            else if (LoginManager.GetInstance().GetGameIds()[i] == 5)
            {
                isShowDomin2 = true;
            }
            else if (LoginManager.GetInstance().GetGameIds()[i] == 6)
            {
                isShowSeven2 = true;
            }
            else if (LoginManager.GetInstance().GetGameIds()[i] == 7)
            {
                isShowNumberGame2 = true;
            }

            
        }
        int lUnShowGameNum = 0;
        if (!isShowTexas2)
        {
            if (mTexasSelectGo)
            {
                Destroy(mTexasSelectGo);
            }
            if (mTexasSelectGoV)
            {
                Destroy(mTexasSelectGoV);
            }
            lUnShowGameNum++;
        }
        if (!isShowDomin2)
        {
            if (mDominoSelectGo != null)
            {
                Destroy(mDominoSelectGo);
            }
            if (mDominoSelectGoV != null)
            {
                Destroy(mDominoSelectGoV);
            }
            lUnShowGameNum++;
        }
        if (!isShowSeven2)
        {
            if (mSevenSelectGo)
            {
                Destroy(mSevenSelectGo);
            }
            if (mSevenSelectGoV)
            {
                Destroy(mSevenSelectGoV);
            }
            lUnShowGameNum++;
        }
        if (!isShowNumberGame2)
        {
            if (mNumberSelectGO)
            {
                Destroy(mNumberSelectGO);
            }
            if (mNumberSelectGOV)
            {
                Destroy(mNumberSelectGOV);
            }
            lUnShowGameNum++;
        }
        if (lUnShowGameNum == 1)
        {
           
            if (mHLG)
                mHLG.spacing = mSpacing[1];
            if (mHLGV)
                mHLGV.spacing = mSpacing[1];
            if (mCVP)
                mCVP.initPageIndex = 0;
            if (mCVPV)
                mCVPV.initPageIndex = 0;
        }
        else
        {
            if (mHLG)
                mHLG.spacing = 0;
            if (mHLGV)
                mHLGV.spacing = 0;
            if (mCVP)
                mCVP.initPageIndex = LoginManager.GetInstance().GetGameIds().Length / 2;
            if (mCVPV)
                mCVPV.initPageIndex = LoginManager.GetInstance().GetGameIds().Length / 2;
        }
      
    }

    /// <summary>
    /// 确认后启动旧版 App
    /// </summary>
    /// <param name="result"></param>
    private void _OnSelectOpenOldApp(enMessageBoxClickResult result)
    {
        if (result == enMessageBoxClickResult.OK)
        {
            StartApp(oldApkPackageName);
        }
    }

    /// <summary>
    /// 点击沙龙数字游戏
    /// </summary>
    public bool OnClickRoulettePageItem(int index)
    {
        if (!isShowNumberGame)
            return false;
        if (IsNumberGameLoading)
            return false;

        #region 下载资源
        if (OnDoItemDownAction(GameManager.Number, LocManager.GetInstance().GetText(KEY.KEY_DOWNLOAD_PROMPT_CONTENT_NUMBERGAME), mNumberSelectGO, mNumberSelectGOV, mSevenSelectGo, mSevenSelectGoV))
        {
            return false;
        }
        mNumberGamePage = LobbyManager.createPage(LobbyManager.RouletteGameScene, GameManager.Number);

        if (mNumberGamePage != null)
        {
            mNumberGamePage.GetComponent<UIRoomCasinoRoulettePage>().PushYugiohRoomPage("7");
            // 需要特殊处理 UIWhirlScp 
            if (LoginManager.IsVerticalMode)
            {
                UIWhirlScp whirlScript = mNumberGamePage.AddComponent<UIWhirlScp>();
                GameObject roomPageH = whirlScript.transform.Find("NumberGameRoomPage_H").gameObject;
                GameObject roomPageV = whirlScript.transform.Find("NumberGameRoomPage_V").gameObject;
                // 这里必须要在 whirlScript.SetPageGo(); 之前 false 为预支 ，否则 Awake 不执行 会为空
                roomPageH.SetActive(true);
                roomPageV.SetActive(true);
                whirlScript.SetPageGo(roomPageH.transform.GetChild(0).gameObject, roomPageV.transform.GetChild(0).gameObject, null);
                roomPageV.GetComponent<Canvas>().worldCamera = Camera.main;
            }
        }
        #endregion
        return true;
    }
    /// <summary>
    /// 收到奖池推送
    /// </summary>
    /// <param name="gameID"></param>
    /// <param name="value"></param>
    private void OnGetJackPotPush(int gameID, object value)
    {
        JackPotPushNotify lNotify = (JackPotPushNotify)value;
        ClientProto.SC_CMD_JACKPOT_PUSH mSC_CMD_JACKPOT_PUSH = lNotify.proto;
        long lCoin = mSC_CMD_JACKPOT_PUSH.body.coin;
        if (lCoin > 999999999)
            lCoin = 999999999;

        string lStr = MoneyFormat.Format(lCoin);

        string lJackPotName = mSC_CMD_JACKPOT_PUSH.body.name;
        if (mJackpotNameText != null)
        {
            mJackpotNameText.text = lJackPotName;
        }
        if (mJackpotNameTextV != null)
        {
            mJackpotNameTextV.text = lJackPotName;
        }
        if (mJackpotVlaueText != null)
        {
            mJackpotVlaueText.text = lStr;
        }
        if (mJackpotVlaueTextV != null)
        {
            mJackpotVlaueTextV.text = lStr;
        }
    }

    /// <summary>
    /// 点击万象虎牌
    /// </summary>
    /// <param name="index"></param>
    /// <returns></returns>
    public bool OnClickBandarDaDuPageItem(int index)
    {
        string lDownloadContent = LocManager.GetInstance().GetText(BandarKEY.KEY_DOWNLOAD_PROMPT_CONTENT_BABDARDADU);
        bool isHaveDown = OnDoItemDownAction(GameManager.BandarDaDu, lDownloadContent, mBandarDaDuSelectGo, mBandarDaDuSelectGoV, mBandarQSelectGo, mBandarQSelectGoV, mBandarADuQSelectGo, mBandarADuQSelectGoV, mBandarSKSelectGo, mBandarSKSelectGoV);
        if (isHaveDown)
        {
            return false;
        }
        mBandarDaDuPage = LobbyManager.createPage(LobbyManager.BanderDaDuGameScene, SharedKeys.BandarBundle);
        if (mBandarDaDuPage != null)
        {
            mBandarDaDuPage.GetComponent<UIRoomBanderDaDuPage>().PushBanderQRoomPage("8");
            return true;
        }
        return false;
    }

    /// <summary>
    /// 点击 Jackpot
    /// </summary>
    private void OnClickJackpotButton()
    {
        SoundManager.GetInstance().PlayEffect(SoundType.LOBBY_PLAY_EFFECT);
        Debug.Log("Jackpot");
        GameObject lJackpotPage = LobbyManager.createPage(LobbyManager.UIJackpotPageKey);

        if (lJackpotPage != null)
        {
            UIJackpotPage iJackpotPageScript = lJackpotPage.GetComponent<UIJackpotPage>();

            if (iJackpotPageScript != null)
                iJackpotPageScript.ShowTexasPage();
        }
    }

    /// <summary>
    /// 启动 App
    /// </summary>
    /// <param name="packageName">App 的包名</param>
    public void StartApp(string packageName)
    {
        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                using (AndroidJavaObject pm = jo.Call<AndroidJavaObject>("getPackageManager"))
                {
                    using (AndroidJavaObject intent = pm.Call<AndroidJavaObject>("getLaunchIntentForPackage", packageName))
                    {
                        if (intent != null)
                        {
                            jo.Call("startActivity", intent);
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// 点击老虎机房间的 Cell
    /// </summary>
    /// <param name="index"></param>
    public bool OnClickSlotRoomPageItem(int index)
    {
        mSlotRoomPage = LobbyManager.createPage(LobbyManager.SlotMachineGameScene);
        if (mSlotRoomPage != null)
        {
            mSlotRoomPage.GetComponent<UIRoomSlotMachine>().PushRoomPage();
            return true;
        }
        return false;
    }

    private void OnItemMessageBoxCallback(enMessageBoxClickResult aResult)
    {
        switch (aResult)
        {
            case enMessageBoxClickResult.OK:
                OnMailButtonClick();
                LobbyManager.destroyPage(LobbyManager.UIMessageBoxPageIDKey);
                break;
            case enMessageBoxClickResult.CANCEL:
                LobbyManager.destroyPage(LobbyManager.UIMessageBoxPageIDKey);
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// 确认后打开下载链接
    /// </summary>
    private void OnMessageBoxCallback(enMessageBoxClickResult result)
    {
        if (result == enMessageBoxClickResult.OK)
        {
            ClientProto.SC_CMD_GAMELIST_body lBody = LoginManager.GetInstance().GetGameListBody();
            if (lBody != null)
            {
                for (int i = 0; i < lBody.gamelist.Length; i++)
                {
                    if (lBody.gamelist[i].gameid == "1000")
                    {
                        string lurl = lBody.gamelist[i].name.Substring(lBody.gamelist[i].name.IndexOf(':') + 1);
                        Application.OpenURL(lurl);
                        return;
                    }
                }
            }
        }
    }

    /// <summary>
    /// 点击邀请码分享
    /// </summary>
    private void OnClickShareInviteCodeButton()
    {
        SoundManager.GetInstance().PlayEffect(SoundType.LOBBY_PLAY_EFFECT);
        Debug.Log("分享邀请码");
        GameObject lInviteCodePage = LobbyManager.createPage(LobbyManager.UIBonusPageKey);

        if (lInviteCodePage != null)
        {
            UIBonusPage iInviteCodePageScript = lInviteCodePage.GetComponent<UIBonusPage>();

            if (iInviteCodePageScript != null)
                iInviteCodePageScript.UpdateUI();
        }

    }

    private void OnDisable()
    {
        if (mMailButton != null)
        {
            mMailButton.onClick.RemoveListener(OnMailButtonClick);
        }
        if (mMailButtonV != null)
        {
            mMailButtonV.onClick.RemoveListener(OnMailButtonClick);
        }
        if (mTutorialButton != null)
        {
            mTutorialButton.onClick.RemoveListener(OnTutorialButtonClick);
        }
        if (mTutorialButtonV != null)
        {
            mTutorialButtonV.onClick.RemoveListener(OnTutorialButtonClick);
        }
        if (mSettingButton != null)
        {
            mSettingButton.onClick.RemoveListener(OnSettingButtonClick);
        }
        if (mSettingButtonV != null)
        {
            mSettingButtonV.onClick.RemoveListener(OnSettingButtonClick);
        }

        if (mHistoryButton != null)
        {
            mHistoryButton.onClick.RemoveListener(OnHistoryButtonClick);
        }
        if (mHistoryButtonV != null)
        {
            mHistoryButtonV.onClick.RemoveListener(OnHistoryButtonClick);
        }
        if (mJackpotButton != null)
        {
            mJackpotButton.onClick.RemoveListener(OnClickJackpotButton);
        }
        if (mJackpotButtonV != null)
        {
            mJackpotButtonV.onClick.RemoveListener(OnClickJackpotButton);
        }

        if (mCashierButton != null)
        {
            mCashierButton.onClick.RemoveListener(OnClickCashierButton);
        }
        if (mCashierButtonV != null)
        {
            mCashierButtonV.onClick.RemoveListener(OnClickCashierButton);
        }

        if (mTransactionButton != null)
        {
            mTransactionButton.onClick.RemoveListener(OnClickTransactionButton);
        }
        if (mTransactionButtonV != null)
        {
            mTransactionButtonV.onClick.RemoveListener(OnClickTransactionButton);
        }

        if (mShareInviteCodeButton != null)
        {
            mShareInviteCodeButton.onClick.RemoveListener(OnClickShareInviteCodeButton);
        }
        if (mShareInviteCodeButtonV != null)
        {
            mShareInviteCodeButtonV.onClick.RemoveListener(OnClickShareInviteCodeButton);
        }
    }

    private void SetText(GameObject gameObject, bool isActive)
    {
        if (gameObject == null)
            return;
        try
        {
            if (gameObject.GetComponentsInChildren<Image>().Length >= 2)
            {
                gameObject.GetComponentsInChildren<Image>()[0].enabled = isActive;
                gameObject.GetComponentsInChildren<Image>()[1].enabled = !isActive;

            }


            if (isActive)
            {
                // 播动游戏特效
                ParticleSystem mParticleSystem = gameObject.GetComponentInChildren<ParticleSystem>();
                if (mParticleSystem != null)
                {
                    mParticleSystem.Play();
                }
            }
            else
            {
                // 停止播动游戏特效
                ParticleSystem mParticleSystem = gameObject.GetComponentInChildren<ParticleSystem>();
                if (mParticleSystem != null)
                {
                    mParticleSystem.Stop();
                }
            }

            //UGUILocText确保在切换时切换文字
            if (isActive)
            {
                Text[] lTexts0 = gameObject.GetComponentsInChildren<Text>();
                if (lTexts0 == null || lTexts0.Length < 2)
                    return;
                lTexts0[1].enabled = false;
                if (gameObject.name == "5")
                {
                    gameObject.GetComponentInChildren<UGUILocText>().locType = KEY.KEY_GAME5_GAME_NAME_UP;
                }
                else if (gameObject.name == "6")
                {
                    gameObject.GetComponentInChildren<UGUILocText>().locType = KEY.KEY_GAME6_GAMENAME;
                    lTexts0[1].enabled = true;
                    lTexts0[1].GetComponent<UGUILocText>().locType = KEY.KEY_GAME6_GAMENAME_DOWN;
                }
                else if (gameObject.name == "7")
                {
                    gameObject.GetComponentInChildren<UGUILocText>().locType = KEY.KEY_GAME7_GAME_NAME;
                }
            }
            else
            {
                Text Title = gameObject.transform.Find("Title").GetComponent<Text>();
                Title.GetComponent<UGUILocText>().locType = KEY.KEY_LOBBY_COME_SOON_UP;
                Title.transform.GetChild(0).GetComponent<Text>().enabled = true;
                Title.transform.GetChild(0).GetComponent<UGUILocText>().locType = KEY.KEY_LOBBY_COME_SOON_DOWN;
            }

            gameObject.transform.Find("Title").GetComponentsInChildren<UGUILocText>()[0].Refresh();
            gameObject.transform.Find("Title").GetComponentsInChildren<UGUILocText>()[1].Refresh();
        }
        catch (System.Exception except)
        {
            Debug.LogError("set text error at lobby " + gameObject.name + " " + except.Message);
        }
    }

    private void SetDownLoadImgeState(bool state, Image defImg, Image progressImg, GameObject particle)
    {
        if (state == false)
        {
            defImg.gameObject.SetActive(true);
            progressImg.transform.parent.gameObject.SetActive(false);

            // 停止播动游戏特效
            ParticleSystem mParticleSystem = particle.GetComponentInChildren<ParticleSystem>();
            if (mParticleSystem != null && !mParticleSystem.isStopped)
            {
                mParticleSystem.Stop();
            }
        }
        else
        {
            Destroy(defImg.gameObject);
            Destroy(progressImg.transform.parent.gameObject);
            // 呈现游戏特效
            ParticleSystem mParticleSystem = particle.GetComponentInChildren<ParticleSystem>();
            if (mParticleSystem != null && mParticleSystem.isStopped)
            {
                mParticleSystem.Play();
            }
        }
    }

    public bool OnClickFiveJokerItem(int index)
    {
        string lDownloadContent = LocManager.GetInstance().GetText(FiveJokerKEY.KEY_GAME30_DOWNLOAD_CONTENT_FiveJoker);
        bool isHaveDown = OnDoItemDownAction(GameManager.FiveDragonNew, lDownloadContent, mFiveJokerSelectGo, mFiveJokerSelectGoV);
        if (isHaveDown)
        {
            return false;
        }
        mFiveJoker = LobbyManager.createPage(LobbyManager.FiveJokerGameScene, SharedKeys.FiveJokerBundle);
        if (mFiveJoker != null)
        {
            mFiveJoker.GetComponent<UIRoomFivePage>().OnEnterGame("30");
            return true;
        }
        return false;
    }

    /// <summary>
    /// 初始化游戏大厅的按钮
    /// </summary>
    private void Start()
    {
        SoundManager.GetInstance().PlayEffect(SoundType.LOBBY_PLAY, false);
        UpdateSelSelBoardDominoState(isShowDomino);
        UpdateSelSelBoardSevenState(isShowSeven);
        UpdateSelSelZhuangState(isShowNumberGame);
        GameBtnShowOrHideSet();
        InitDowloadUI();
        InitJackpotUI();
        SetRoomPageBtn();
        SetDownLoadScriptActive();
        InitHorizontalLayoutSetting();

        if (LoginManager.GetInstance().IfGuestAccount() || LoginManager.IsSkin5 || LoginManager.IsSkin6)
        {
            if (mJackpotButton != null)
                mJackpotButton.gameObject.SetActive(false);
            if (mJackpotButtonV != null)
                mJackpotButtonV.gameObject.SetActive(false);
            if (mTutorialButton != null)
                mTutorialButton.gameObject.SetActive(false);
            if (mTutorialButtonV != null)
                mTutorialButtonV.gameObject.SetActive(false);
        }
        //沙龙审核是否显示现金兑换按钮
        if (LoginManager.GetInstance().IsCashierShown())
        {
            if (mCachierFather != null)
            {
                mCachierFather.gameObject.SetActive(true);
            }
            if (mCachierFatherV != null)
            {
                mCachierFatherV.gameObject.SetActive(true);
            }
        }
        else
        {
            if (mCachierFather != null)
            {
                mCachierFather.gameObject.SetActive(false);
            }
            if (mCachierFatherV != null)
            {
                mCachierFatherV.gameObject.SetActive(false);
            }
        }
        if (LoginManager.GetInstance().IsChipsAccount())
        {
            if (mCachierFather != null)
            {
                mCachierFather.gameObject.SetActive(true);
            }
            if (mCachierFatherV != null)
            {
                mCachierFatherV.gameObject.SetActive(true);
            }
        }

        ClientProto.SC_CMD_GAMELIST_body lBody = LoginManager.GetInstance().GetGameListBody();
        // 添加游戏列表
        if (lBody != null)
        {
            bool isOpenNetWorldGame = false;
            for (int i = 0; i < lBody.gamelist.Length; i++)
            {
                if (lBody.gamelist[i].gameid == "1000")
                {
                    isOpenNetWorldGame = true;
                    break;
                }
            }

            //如果没开启就把button隐藏
            if (!isOpenNetWorldGame)
            {
                if (mLiveStreamGameBtn != null)
                {
                    Destroy(mLiveStreamGameBtn);
                }
                if (mLiveStreamGameBtnV != null)
                {
                    Destroy(mLiveStreamGameBtnV);
                }
            }
        }

        ClientProto.AccountBaseInfo playerInfo = LoginManager.GetInstance().GetAccountBaseInfo();
        GlobalEventNotify.GetInstance().AddEventListener(4, OnGetJackPotPush);
        GlobalEventNotify.GetInstance().AddEventListener(25, _onOpenMailMessageBox);

        // 强制查询一次奖池
        mNextQueryJeackPotTime = Time.time + 10.0f;
        mNextCheckBalanceTime = Time.time + 11f;
        LobbyManager.GetInstance().QueryJackPotInfo();

        Debug.Log("<color=#00ff00> is show store is " + LoginManager.GetInstance().IsChipsAccount() + "</color>");
        if (LoginManager.GetInstance().IsChipsAccount())          //如果是沙龙审核模式，就不显示任何和商城邮箱有关的东西
        {
            if (mTransactionButton != null)
                mTransactionButton.gameObject.SetActive(false);
            if (mTransactionButtonV != null)
                mTransactionButtonV.gameObject.SetActive(false);

            if (mMailButton != null)
                mMailButton.gameObject.SetActive(false);
            if (mMailButtonV != null)
                mMailButtonV.gameObject.SetActive(false);

            if (mTutorialButton != null)
                mTutorialButton.gameObject.SetActive(false);
            if (mTutorialButtonV != null)
                mTutorialButtonV.gameObject.SetActive(false);

            if (mJackpotButton != null)
                mJackpotButton.gameObject.SetActive(false);
            if (mJackpotButtonV != null)
                mJackpotButtonV.gameObject.SetActive(false);
        }

        if (playerInfo != null)
        {
            if (playerInfo.name == null || playerInfo.name.Equals(string.Empty))
            {
                Debug.LogError("startPage");
                GameObject lPage = LobbyManager.createPage(LobbyManager.UIInputNameKey);
                if (lPage != null)
                {
                    UIInputNamePage script = lPage.GetComponent<UIInputNamePage>();
                    if (script != null)
                    {
                        script.RefreshData();
                    }
                }
                return;
            }
        }

        if (GameManager.GetInstance().GetLobbyFunction() == LobbyFunction.enFunc_RoomPage)
        {
            OnClickRoomPageItem(GameManager.GetInstance().GetRoomType() - 2);
        }
        else if (GameManager.GetInstance().GetLobbyFunction() == LobbyFunction.enFunc_DominoPage)
        {
            OnClickDuononoPageItem(GameManager.GetInstance().GetRoomType() - 2);
        }
        else if (GameManager.GetInstance().GetLobbyFunction() == LobbyFunction.enFunc_SevenPage)
        {
            OnClickSevenPageItem(GameManager.GetInstance().GetRoomType() - 2);
        }
        else if (GameManager.GetInstance().GetLobbyFunction() == LobbyFunction.enFunc_NumbergamePage)
        {
            OnClickRoulettePageItem(GameManager.GetInstance().GetRoomType() - 2);
        }
        else if (GameManager.GetInstance().GetLobbyFunction() == LobbyFunction.enFunc_BanderDaDu)
        {
            OnClickBandarDaDuPageItem(GameManager.GetInstance().GetRoomType() - 2);
        }
        else if (GameManager.GetInstance().GetLobbyFunction() == LobbyFunction.enFunc_BanderQ)
        {
            OnClickBandarQPageItem(GameManager.GetInstance().GetRoomType() - 2);
        }
        else if (GameManager.GetInstance().GetLobbyFunction() == LobbyFunction.enFunc_BanderADuQ)
        {
            OnClickBandarADuQPageItem(GameManager.GetInstance().GetRoomType() - 2);
        }
        else if (GameManager.GetInstance().GetLobbyFunction() == LobbyFunction.enFunc_BanderSK)
        {
            OnClickBandarSkPageItem(GameManager.GetInstance().GetRoomType() - 2);
        }
        else if (GameManager.GetInstance().GetLobbyFunction() == LobbyFunction.enFunc_Big2)
        {
            OnClickBig2PageItem(GameManager.GetInstance().GetRoomType() - 2);
        }
        else if (GameManager.GetInstance().GetLobbyFunction() == LobbyFunction.enFunc_SlotMachine || GameManager.GetInstance().GetLobbyFunction() == LobbyFunction.enFunc_FiveDragon || GameManager.GetInstance().GetLobbyFunction() == LobbyFunction.enFunc_TelriVex || GameManager.GetInstance().GetLobbyFunction() == LobbyFunction.enFunc_SDDeluxe
        || GameManager.GetInstance().GetLobbyFunction() == LobbyFunction.enFunc_SuperDragon || GameManager.GetInstance().GetLobbyFunction() == LobbyFunction.enFunc_BirdParty || GameManager.GetInstance().GetLobbyFunction() == LobbyFunction.enFunc_NostrumGems)
        {
            OnClickSlotRoomPageItem(GameManager.GetInstance().GetRoomType() - 2);
        }
        else if (GameManager.GetInstance().GetLobbyFunction() > LobbyFunction.enFunc_TelriVex && GameManager.GetInstance().GetLobbyFunction() < LobbyFunction.enFunc_NostrumGems)
        {
            OnClickSlotRoomPageItem(GameManager.GetInstance().GetRoomType() - 2);
        }
        else if (GameManager.GetInstance().GetLobbyFunction() == LobbyFunction.enFunc_5Joker)
        {
            OnClickFiveJokerItem(GameManager.GetInstance().GetRoomType() - 2);
        }
        else if (GameManager.GetInstance().GetLobbyFunction() == LobbyFunction.enFunc_Lottery)
        {
            OnClickSGameLotteryItem(GameManager.GetInstance().GetRoomType() - 2);
        }
        else
        {
            _OnCheckUnReadMail();
        }

        Debug.LogError("backReason:" + LobbyManager.GetInstance().GetBackReason());
        if (LobbyManager.GetInstance().GetBackReason() != null && string.Empty != LobbyManager.GetInstance().GetBackReason())
        {
            GameObject lTipPage = LobbyManager.createPage(LobbyManager.UITipsPageKey);
            if (lTipPage != null)
            {
                UITipsPage script = lTipPage.GetComponent<UITipsPage>();
                if (script != null)
                {
                    Debug.LogError("backReason222:" + LobbyManager.GetInstance().GetBackReason());
                    script.OpenTipsPage(LobbyManager.GetInstance().GetBackReason());
                }
            }
            LobbyManager.GetInstance().SetBackReason(string.Empty);
        }

        //清理游戏记录
        LobbyManager.GetInstance().GetMEnterRoomGameID().Clear();
    }

    #region 不同玩法界面切换的代码
    /// <summary>
    /// 初始化下载相关的 状态
    /// </summary>
    private void InitDowloadUI()
    {
        if (mNumbergameDownloadBtnImg)
        {
            SetText(isHaveNumberGame, mNumbergameDownloadBtnImg, mNumbergameProgressBarImg, mNumberSelectGO);
        }
        if (mNumbergameDownloadBtnImgV)
        {
            SetText(isHaveNumberGame, mNumbergameDownloadBtnImgV, mNumbergameProgressBarImgV, mNumberSelectGOV);
        }
        if (mSevenDownloadBtnImg)
        {
            SetText(isHaveSevenPoker, mSevenDownloadBtnImg, mSevenProgressBarImg, mSevenSelectGo);
        }
        if (mSevenDownloadBtnImgV)
        {
            SetText(isHaveSevenPoker, mSevenDownloadBtnImgV, mSevenProgressBarImgV, mSevenSelectGoV);
        }
    }

    protected void OnJackpotProgress(float progress)
    {
        if (Time.frameCount % 30 == 0)
            UnityEngine.Debug.Log("dowload process count is " + progress);
        if (mSevenProgressBarImg != null)
        {
            mSevenProgressBarImg.fillAmount = progress;
        }
        if (mSevenProgressBarImgV != null)
        {
            mSevenProgressBarImgV.fillAmount = progress;
        }

        // 显示进度条提示文字
        if (mSevenProgressBarText != null)
        {
            mSevenProgressBarText.text = Mathf.CeilToInt(progress * 100f).ToString() + "%";
        }
        if (mSevenProgressBarTextV != null)
        {
            mSevenProgressBarTextV.text = Mathf.CeilToInt(progress * 100f).ToString() + "%";
        }
        UIDoItemDownPageScp.mOnPercentage(progress);
        IsSevenPokerLoading = true;
    }

    #endregion
    private void _OnCheckUnReadMail()
    {
        if (!LoginManager.GetInstance().IsChipsAccount())
        {
            ClientProto.CS_SUBS_QUERY_MAIL_ISREAD lCS_SUBS_QUERY_MAIL_ISREAD = new ClientProto.CS_SUBS_QUERY_MAIL_ISREAD()
            {
                cmd = 92
            };
            string lSendMsg = JsonUtility.ToJson(lCS_SUBS_QUERY_MAIL_ISREAD);
            LMNetManager.SendRequest(lSendMsg, false);
        }
    }

    /// <summary>
    /// 点击牌局历史按钮
    /// </summary>
    private void OnHistoryButtonClick()
    {
        SoundManager.GetInstance().PlayEffect(SoundType.LOBBY_PLAY_EFFECT);
        Debug.Log("历史回放");
        GameObject lhistoryPage = LobbyManager.createPage(LobbyManager.HistoryPageKey);
        if (lhistoryPage != null)
        {
            UIHistoryPage iBankPageScript = lhistoryPage.GetComponent<UIHistoryPage>();
            if (iBankPageScript != null)
                iBankPageScript.UpdateUI();
        }
    }
    #endregion

    private void SetDownLoadScriptActive()
    {
        if (mGameIconRoot != null)
        {
            UIDoItemDownScp[] downArray = mGameIconRoot.GetComponentsInChildren<UIDoItemDownScp>();
            foreach (var item in downArray)
            {
                item.Init();
            }
        }
        if (mGameIconRootV != null)
        {
            UIDoItemDownScp[] downArray = mGameIconRootV.GetComponentsInChildren<UIDoItemDownScp>();
            foreach (var item in downArray)
            {
                item.Init();
            }
        }
    }

    public bool OnClickSGameLotteryItem(int index)
    {
        string lDownloadContent = LocManager.GetInstance().GetText(LotteryKEY.KEY_GAMELOTTORY_DOWNLOAD);
        bool isHaveDown = OnDoItemDownAction(GameManager.LotteryNew, lDownloadContent, mLotterySelectGo, mLotterySelectGoV);
        if (isHaveDown)
        {
            return false;
        }

        mLottery = LobbyManager.createPage(LobbyManager.LotteryGameScene, GameManager.LotteryNew);
        if (mLottery != null)
        {
            mLottery.GetComponent<UILotteryPage>().PushLottoryRoomPage("40");
            return true;
        }
        return false;
    }

    public static UILobbyForVerticalReal GetInstance()
    {
        return _instance;
    }

    public void UpdateSelBoardCastState(string gameId)
    {
        bool isClose = false;
        EscapeFromRoomPage(true);
        if (gameId == "4")
        {
            isClose = OnClickRoomPageItem(-10);
        }
        else if (gameId == "5")
        {
            isClose = OnClickDuononoPageItem(-10);
        }
        else if (gameId == "100")
        {
            OnClickSetOlDApkDownLoad();
        }
        else if (gameId == "6")
        {
            isClose = OnClickSevenPageItem(-10);
        }
        else if (gameId == "7")
        {
            isClose = OnClickRoulettePageItem(-10);
        }
        else if (gameId == "8")
        {
            isClose = OnClickBandarDaDuPageItem(-10);
        }
        else if (gameId == "9")
        {
            isClose = OnClickBandarQPageItem(-10);
        }
        else if (gameId == "10")
        {
            isClose = OnClickBandarADuQPageItem(-10);
        }
        else if (gameId == "11")
        {
            isClose = OnClickBandarSkPageItem(-10);
        }
        else if (gameId == "14")
        {
            isClose = OnClickBig2PageItem(-10);
        }
        else if (gameId == "17")
        {
            isClose = OnClickSlotRoomPageItem(-10);
        }
        else if (gameId == "30")
        {
            isClose = OnClickFiveJokerItem(-10);
        }
        else if (gameId == "40")
        {
            isClose = OnClickSGameLotteryItem(-10);
        }

        if (isClose)
        {
            if (mBroadcast != null)
            {
                mBroadcast.SetActive(false);
            }
            if (mBroadcastV != null)
            {
                mBroadcastV.SetActive(false);
            }

            //检查是否有未读邮件
            _OnCheckUnReadMail();
        }
    }

    /// <summary>
    /// 隐藏下载图档并播放游戏特效
    /// </summary>
    private void SetText(bool isActive, Image b, Image c, GameObject d)
    {
        b.gameObject.SetActive(false);
        c.transform.parent.gameObject.SetActive(false);

        // 呈现游戏特效
        ParticleSystem mParticleSystem = d.GetComponentInChildren<ParticleSystem>();
        if (mParticleSystem != null && mParticleSystem.isStopped)
        {
            mParticleSystem.Play();
        }
    }

    /// <summary>
    /// 检查并下载游戏资源
    /// </summary>
    private bool OnDoItemDownAction(string gameId, string dowloadDesc, params GameObject[] targets)
    {
        if (targets != null)
        {
            List<UIDoItemDownScp> tagetList = new List<UIDoItemDownScp>();
            for (int i = 0; i < targets.Length; i++)
            {
                if (targets[i] != null)
                {
                    UIDoItemDownScp item = targets[i].GetComponent<UIDoItemDownScp>();
                    if (item != null)
                    {
                        tagetList.Add(item);
                    }
                }
            }

            if (tagetList.Count > 0 && tagetList[0].NeedsDownload())
            {
                if (tagetList[0].TryDownload(dowloadDesc, delegate ()
                {
                    UIDoItemDownPageScp.mUninit();
                    UIDoItemDownPageScp.mHided(tagetList[0].gameObject);
                    for (int i = 1; i < tagetList.Count; i++)
                    {
                        UIDoItemDownPageScp.mHided(tagetList[i].gameObject);
                        tagetList[i].Setup();
                    }
                }
                ))
                {
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// 点击大老二 PageItem
    /// </summary>
    public bool OnClickBig2PageItem(int index)
    {
        string lDownloadContent = LocManager.GetInstance().GetText(Big2KEY.KEY_GAME14_DOWNLOAD_CONTENT_BIG2);
        bool isHaveDown = OnDoItemDownAction(GameManager.Big2, lDownloadContent, mBig2SelectGo, mBig2SelectGoV);
        if (isHaveDown)
        {
            return false;
        }

        mBig2Page = LobbyManager.createPage(LobbyManager.Big2GameScene, GameManager.Big2);
        if (mBig2Page != null)
        {
            mBig2Page.GetComponent<UIBig2RoomPage>().PushBig2RoomPage("14", index);
            return true;
        }
        return false;
    }

    /// <summary>
    /// 点击万象 Q
    /// </summary>
    /// <param name="index"></param>
    /// <returns></returns>
    public bool OnClickBandarQPageItem(int index)
    {
        string lDownloadContent = LocManager.GetInstance().GetText(BandarKEY.KEY_DOWNLOAD_PROMPT_CONTENT_BABDARQ);
        bool isHaveDown = OnDoItemDownAction(GameManager.BandarDaDu, lDownloadContent, mBandarDaDuSelectGo, mBandarDaDuSelectGoV, mBandarQSelectGo, mBandarQSelectGoV, mBandarADuQSelectGo, mBandarADuQSelectGoV, mBandarSKSelectGo, mBandarSKSelectGoV);
        if (isHaveDown)
        {
            return false;
        }
        mBandarQPage = LobbyManager.createPage(LobbyManager.BanderQGameScene, SharedKeys.BandarBundle);
        if (mBandarQPage != null)
        {
            mBandarQPage.GetComponent<UIRoomBanderQPage>().PushBanderQRoomPage("9");
            return true;
        }
        return false;

    }

    /// <summary>
    /// 点击万象ADQ
    /// </summary>
    /// <param name="index"></param>
    /// <returns></returns>
    public bool OnClickBandarADuQPageItem(int index)
    {
        string lDownloadContent = LocManager.GetInstance().GetText(BandarKEY.KEY_DOWNLOAD_PROMPT_CONTENT_BABDARADUQ);
        bool isHaveDown = OnDoItemDownAction(GameManager.BandarDaDu, lDownloadContent, mBandarDaDuSelectGo, mBandarDaDuSelectGoV, mBandarQSelectGo, mBandarQSelectGoV, mBandarADuQSelectGo, mBandarADuQSelectGoV, mBandarSKSelectGo, mBandarSKSelectGoV);
        if (isHaveDown)
        {
            return false;
        }
        mBandarADuQPage = LobbyManager.createPage(LobbyManager.BanderADuQGameScene, SharedKeys.BandarBundle);
        if (mBandarADuQPage != null)
        {
            mBandarADuQPage.GetComponent<UIRoomBanderADQPage>().PushBanderQRoomPage("10");
            return true;
        }
        return false;

    }
    /// <summary>
    /// 点击SK
    /// </summary>
    /// <param name="index"></param>
    /// <returns></returns>
    public bool OnClickBandarSkPageItem(int index)
    {
        string lDownloadContent = LocManager.GetInstance().GetText(BandarKEY.KEY_DOWNLOAD_PROMPT_CONTENT_BABDARSK);
        bool isHaveDown = OnDoItemDownAction(GameManager.BandarDaDu, lDownloadContent, mBandarDaDuSelectGo, mBandarDaDuSelectGoV, mBandarQSelectGo, mBandarQSelectGoV, mBandarADuQSelectGo, mBandarADuQSelectGoV, mBandarSKSelectGo, mBandarSKSelectGoV);
        if (isHaveDown)
        {
            return false;
        }
        mBandarSKPage = LobbyManager.createPage(LobbyManager.BanderSKGameScene, SharedKeys.BandarBundle);
        if (mBandarSKPage != null)
        {
            mBandarSKPage.GetComponent<UIRoomBanderSaKongPage>().PushBanderQRoomPage("11");
            return true;
        }
        return false;

    }

    /// <summary>
    /// 打开邮件窗口
    /// </summary>
    /// <param name="gameID"></param>
    /// <param name="value"></param>
    private void _onOpenMailMessageBox(int gameID, object value)
    {
        UnreadMailNotify lNotify = (UnreadMailNotify)value;
        if (lNotify.body.isHaveUnreadMail)
        {
            GameObject oldMsgBox = LobbyManager.createPage(LobbyManager.UIMessageBoxPageIDKey);
            if (oldMsgBox)
            {
                UIMessageBoxPage script = oldMsgBox.GetComponent<UIMessageBoxPage>();
                script.Init(
                    enMessageBoxType.enMessageBoxType_READ_CLOSE,
                    LocManager.GetInstance().GetText(KEY.KEY_UNREAD_MESSAGE_TITLE),
                    string.Format(LocManager.GetInstance().GetText(KEY.KEY_UNREAD_MESSAGE_CONTENT), lNotify.body.unreadMailCount),
                    OnItemMessageBoxCallback
                );
            }
        }
    }

    #region unity 按ESC 退出逻辑
    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (mRoomPage)
            {
                LobbyManager.destroyPage(LobbyManager.UIRoomPageKey);
                LobbyManager.destroyPage(LobbyManager.UIMailPageIDKey);
                LobbyManager.destroyPage(LobbyManager.UIBankPageKey);
                LobbyManager.destroyPage(LobbyManager.UIBankGartaroPageIDKey);
                EscapeFromRoomPage();
            }
            else if (mDuononoRoomPage)
            {
                LobbyManager.destroyPage(LobbyManager.UIRoomPageKey);
                LobbyManager.destroyPage(LobbyManager.UIMailPageIDKey);
                LobbyManager.destroyPage(LobbyManager.UIBankPageKey);
                LobbyManager.destroyPage(LobbyManager.UIBankGartaroPageIDKey);
                EscapeFromRoomPage();
            }
            else if (mSevenRoomPage)
            {
                LobbyManager.destroyPage(LobbyManager.UIRoomPageKey);
                LobbyManager.destroyPage(LobbyManager.UIMailPageIDKey);
                LobbyManager.destroyPage(LobbyManager.UIBankPageKey);
                LobbyManager.destroyPage(LobbyManager.UIBankGartaroPageIDKey);
                EscapeFromRoomPage();
            }
            else
            {
                if (mEscapeMessageBox == null)
                {
                    PopupEscapeMessageBox();
                }
            }
        }

        // 每 11 秒主动查询一次余额
        if (Time.time > mNextCheckBalanceTime)
        {
            mNextCheckBalanceTime = Time.time + 11.0f;
            LobbyManager.GetInstance().QueryPlayerBasicInfo();
        }

        // 每 10 秒查询一次奖池信息
        if (Time.time > mNextQueryJeackPotTime)
        {
            if (mRoomPage == null)
            {
                if (mDuononoRoomPage == null)
                {
                    mNextQueryJeackPotTime = Time.time + 10.0f;
                    LobbyManager.GetInstance().QueryJackPotInfo();
                }
            }
        }
    }

    #endregion

    #region 敲返回键
    /// <summary>
    /// 显示退出 MessageBox 
    /// </summary>
    private void PopupEscapeMessageBox()
    {
        mEscapeMessageBox = LobbyManager.createPage(LobbyManager.UIMessageBoxPageIDKey);
        UIMessageBoxPage script = mEscapeMessageBox.GetComponent<UIMessageBoxPage>();
        if (script != null)
        {
            script.Init(enMessageBoxType.enMessageBoxType_OK_CACNEL, LocManager.GetInstance().GetText(KEY.KEY_NOTICE_TITLE), LocManager.GetInstance().GetText(KEY.KEY_ESCAPE_LOBBY), OnEscapeMessageBoxCallback);
        }
    }

    public void UpdateSelSelZhuangState(bool isSelZhuang)
    {

        SetText(mNumberSelectGO, isSelZhuang);
        SetText(mNumberSelectGOV, isSelZhuang);
    }

    private void OnEscapeMessageBoxCallback(enMessageBoxClickResult result)
    {
        LobbyManager.destroyPage(LobbyManager.UIMessageBoxPageIDKey);

        if (result == enMessageBoxClickResult.OK)
        {
            StateMachineManager.ChangeState("CStateLogin", false);
        }
    }

    #endregion

    #region 点击玩法中城市

    /// <summary>
    /// 骨牌
    /// </summary>
    /// <param name="isSelZhuang"></param>
    public void UpdateSelSelBoardDominoState(bool isSelZhuang)
    {
        SetText(mDominoSelectGo, isSelZhuang);
        SetText(mDominoSelectGoV, isSelZhuang);
    }


    public void UpdateSelSelBoardSevenState(bool isSelZhuang)
    {
        SetText(mSevenSelectGo, isSelZhuang);
        SetText(mSevenSelectGoV, isSelZhuang);
    }

    #endregion

    #region 线上审核用的，不要修改

    public static bool OpenApp(string packetName, string newPacketName)
    {
        try
        {
            using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            {
                using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
                {
                    using (AndroidJavaObject pm = jo.Call<AndroidJavaObject>("getPackageManager"))
                    {
                        AndroidJavaObject intent = null;
                        try
                        {
                            intent = pm.Call<AndroidJavaObject>("getLaunchIntentForPackage", packetName);
                        }
                        catch (Exception)
                        {

                        }
                        if (intent == null)
                        {
                            return false;
                        }
                        else
                            return true;
                    }
                }
            }
        }
        catch (Exception)
        {
        }
        return false;
    }

    #endregion
}
