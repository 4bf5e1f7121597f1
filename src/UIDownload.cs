/*
 * Runs a loading screen that shows progress on two bars, one horizontal and one vertical, while
 * asset passes run, then switches to the login state. Start saves each bar's full size and sets
 * the display to zero. It then starts DoCheckForUpdate, or, when IsNotHotInstall returns false,
 * initialises GameRes and starts DoCheckCRCZipRes. OnAssetBundleInitProgress and
 * OnAssetBundleInitFinish share CurGameIndex and GameCount to give each pass its own slice of the
 * bar. Once CurGameIndex goes past GameCount, CoWaitForGameFinish finishes the bar and changes
 * state. InstallNewVersionApk passes a downloaded APK to the Android installer and quits.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityConsoleCommand.UI;
using LGCommon;
using Mirilia;
using System;
using UnityEngine.Networking;
using Proto;
using Lua;

sealed partial class UIDownload : MonoBehaviour
{
    #region Inspector

    [Header("Horizontal")]
    [SerializeField]
    Image mDownloadImage;       //下载进度条
    [SerializeField]
    Text mDownloadText;         //下载进度文本
    [SerializeField]
    Text mDownloadingInfoText;  //下载提示信息

    [Space(10)]
    [Header("Vertical")]
    [SerializeField]
    Image mDownloadImageV;       //下载进度条
    [SerializeField]
    Text mDownloadTextV;         //下载进度文本
    [SerializeField]
    Text mDownloadingInfoTextV;  //下载提示信息

    #endregion

    /// <summary>
    /// Number of slices the bar is split into. Start sets it to 0 on the non-hot-install path, so
    /// progress is shown unscaled and the first successful finish completes loading.
    /// </summary>
    int GameCount = 2;
    /// <summary>
    /// Full bar sizes, saved in Start. Non-filled images are drawn at a fraction of this width. A
    /// missing image leaves its value at zero.
    /// </summary>
    Vector2 _progressSizeDeltaSRT = Vector2.zero;
    Vector2 _progressSizeDeltaSRTV = Vector2.zero;


    /// <summary>
    /// 游戏当前下载GameIndex
    /// </summary>
    int CurGameIndex = 0;//默认从0开始


    /// <summary>
    /// 初始化是否完成
    /// </summary>
    bool IsLoading = false;

    /// <summary>
    /// 每次只执行一次
    /// </summary>
    bool IsOneLoad = false;

    /// <summary>
    /// When set, an intermediate successful finish sets its m_progress to 1. It is cleared before
    /// the final coroutine starts.
    /// </summary>
    UpdateProgress DownloadProgress = null;

    List<string> s_gameNameFormZipLst = null;


    /// <summary>
    /// Drops only the bar images and percentage texts. The two info texts stay referenced.
    /// </summary>
    void OnDestroy()
    {
        mDownloadImage = null;
        mDownloadImageV = null;
        mDownloadText = null;
        mDownloadTextV = null;
    }

    void Start()
    {
        //横屏进度条最大尺寸
        if (mDownloadImage != null)
        {
            _progressSizeDeltaSRT = mDownloadImage.rectTransform.sizeDelta;
        }
        //竖屏进度条最大尺寸
        if (mDownloadImageV != null)
        {
            _progressSizeDeltaSRTV = mDownloadImageV.rectTransform.sizeDelta;
        }
        Debug.Log("down load page ");
        {//设置进度条为0
            this.setDownloadProgress(0f);
        }

        //执行更新
        if (LoginManager.GetInstance().IsNotHotInstall())
        {
            StartCoroutine(DoCheckForUpdate());
        }
        else
        {
            CurGameIndex = 1;//默认从1开始
            GameCount = 0;
            GameRes.Init();
            StartCoroutine(DoCheckCRCZipRes());
        }
    }

    /// <summary>
    /// 资源初始化完成回调
    /// </summary>
    internal void OnAssetBundleInitFinish(bool isFinish, string error)
    {
        Debug.Log("game load finish : " + isFinish);
        // Set on every callback, whether it succeeded or failed.
        IsOneLoad = true;

        if (isFinish)
        {
            // Trace of the hot-install path: it starts at 0 with GameCount 2, so loading ends on
            // the third success, when the index reaches 3. The other path starts at 1 with
            // GameCount 0, so its first success gives 2 > 0 and ends loading at once.
            ++CurGameIndex;
            Debug.Log("CurGameIndex is " + CurGameIndex);
            if (CurGameIndex > GameCount)
            {
                //开始启动游戏
                DownloadProgress = null;
                StartCoroutine(CoWaitForGameFinish());
            }
            else if (DownloadProgress != null)
            {
                DownloadProgress.m_progress = 1m;
            }
        }
        else
        {
            Debug.Log("OnAssetBundleInitFinish Failed : " + error);
            // A failed pass leaves CurGameIndex unchanged and does not start the finish coroutine.
            ShowInitAssetsError();
        }
    }

    /// <summary>
    /// 资源加载进度回调
    /// </summary>
    internal void OnAssetBundleInitProgress(float progress)
    {
        // Logging runs only on every 30th frame to limit output.
        if (Time.frameCount % 30 == 0)
        {
            Debug.Log("process is " + progress);
        }

        // Maps this pass's 0..1 onto its slice of the whole bar: with GameCount 2 and CurGameIndex
        // 1, 0.5 becomes 0.5*0.5 + 0/2 = 0.25. When GameCount is 0, as the non-hot-install path in
        // Start sets it, the progress is used as it is.
        if (GameCount > 0)
        {
            progress = progress * (1f / GameCount) + (CurGameIndex - 1f) / GameCount;
        }

        if (Time.frameCount % 30 == 0)
        {
            Debug.Log("process with calc is " + progress + " " + GameCount + " " + CurGameIndex);
        }

        this.setDownloadProgress(progress);
    }

    /// <summary>
    /// Expects 0..1. Filled images use fillAmount; other images scale the saved width and keep the
    /// height. The text truncates, so 0.256 shows "25%".
    /// </summary>
    void setDownloadProgress(float progress)
    {

        if (mDownloadImage != null)
        {
            if (mDownloadImage.type == Image.Type.Filled)
            {
                mDownloadImage.fillAmount = progress;
            }
            else
            {
                mDownloadImage.rectTransform.sizeDelta = new Vector2(_progressSizeDeltaSRT.x * progress, _progressSizeDeltaSRT.y);
            }

        }
        if (mDownloadImageV != null)
        {
            if (mDownloadImageV.type == Image.Type.Filled)
            {
                mDownloadImageV.fillAmount = progress;
            }
            else
            {
                mDownloadImageV.rectTransform.sizeDelta = new Vector2(_progressSizeDeltaSRTV.x * progress, _progressSizeDeltaSRTV.y);
            }
        }

        if (mDownloadText != null)
        {
            mDownloadText.text = (int)(progress * 100f) + "%";
        }
        if (mDownloadTextV != null)
        {
            mDownloadTextV.text = (int)(progress * 100f) + "%";
        }
    }

    /// <summary>
    /// Waits 0.1 s, forces the bar to full, clears IsLoading, shows the welcome screen, then waits
    /// 0.5 s more before entering "CStateLogin".
    /// </summary>
    IEnumerator CoWaitForGameFinish()
    {
        Debug.Log("进入结束处理");
        yield return new WaitForSeconds(0.1f);
        setDownloadProgress(1.0f);
        IsLoading = false;

        //显示gameui_close.jpg，
        MonoSingleton<Boot>.GetInstance().ShowWellCome();

        yield return new WaitForSeconds(0.5f);
        StateMachineManager.ChangeState("CStateLogin", false);
    }

    /// <summary>
    /// 更新提示框的按钮回调
    /// </summary>
    void OnUpdateDialogResult(MessageBoxResult result)
    {
        // The box closes first whatever the result. OK retries the update check, CANCEL quits, and
        // any other result only closes the box.
        UIManager.ClosePage(UIManager.GetMessageBoxPagePath());
        switch (result)
        {
            case MessageBoxResult.OK:
                StartCoroutine(DoCheckForUpdate());
                break;
            case MessageBoxResult.CANCEL:
                Application.Quit();
                break;
        }
    }

    /// <summary>
    /// 安装下载好的新版本安装包
    /// </summary>
    void InstallNewVersionApk()
    {
        // The installer reads the package from this fixed file under persistentDataPath.
        string apkPath = Application.persistentDataPath + "/newVersion.apk";
        try
        {
            AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject activity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
            AndroidJavaObject context = activity.Call<AndroidJavaObject>("getApplicationContext");
            string authority = context.Call<string>("getPackageName") + ".fileprovider";
            AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
            string actionView = intentClass.GetStatic<string>("ACTION_VIEW");
            AndroidJavaObject intent = new AndroidJavaObject("android.content.Intent", actionView);
            int flagNewTask = intentClass.GetStatic<int>("FLAG_ACTIVITY_NEW_TASK");
            int flagGrantRead = intentClass.GetStatic<int>("FLAG_GRANT_READ_URI_PERMISSION");
            AndroidJavaObject apkFile = new AndroidJavaObject("java.io.File", apkPath);
            AndroidJavaObject apkUri = null;
            AndroidJavaClass buildVersion = new AndroidJavaClass("android.os.Build$VERSION");
            int sdkInt = buildVersion.GetStatic<int>("SDK_INT");
            Debug.Log("sdk value is " + sdkInt);
            if (sdkInt >= 24)
            {
                AndroidJavaClass fileProvider = new AndroidJavaClass("android.support.v4.content.FileProvider");
                apkUri = fileProvider.CallStatic<AndroidJavaObject>("getUriForFile", context, authority, apkFile);
                intent.Call<AndroidJavaObject>("setDataAndType", apkUri, "application/vnd.android.package-archive");
                intent.Call<AndroidJavaObject>("addFlags", flagNewTask);
                intent.Call<AndroidJavaObject>("addFlags", flagGrantRead);
                Debug.Log("运行的大于24");
            }
            else
            {
                AndroidJavaClass uriClass = new AndroidJavaClass("android.net.Uri");
                apkUri = uriClass.CallStatic<AndroidJavaObject>("fromFile", apkFile);
                intent.Call<AndroidJavaObject>("setDataAndType", apkUri, "application/vnd.android.package-archive");
                intent.Call<AndroidJavaObject>("addFlags", flagNewTask);
                intent.Call<AndroidJavaObject>("setClassName", "com.android.packageinstaller", "com.android.packageinstaller.PackageInstallerActivity");
                intent.Call<AndroidJavaObject>("setDataAndType", apkUri, "application/vnd.android.package-archive");
                Debug.Log("运行的小于24");
            }
            // The app quits straight after handing off to the installer, so the install happens
            // outside the game.
            context.Call("startActivity", intent);
            Application.Quit();
        }
        catch (Exception e)
        {
            // Any exception from the Java calls, such as running off Android, shows an OK box. Its
            // callback quits the application.
            GameObject msgBox = UIManager.OpenPage(UIManager.GetMessageBoxPagePath(), false);
            if (msgBox)
            {
                UIMessageBoxPage page = msgBox.GetComponent<UIMessageBoxPage>();
                page.Init(MessageBoxType.OK, "DOWNLOAD ERROR", e.Message, _quitGameOkDlgDelegate);
            }
        }
    }

    /// <summary>
    /// One static delegate, shared by every instance, that quits whatever result it receives.
    /// </summary>
    static MessageBoxCallback _quitGameOkDlgDelegate = new MessageBoxCallback(QuitGame);

    static void QuitGame(MessageBoxResult id)
    {
        Application.Quit();
    }
}
