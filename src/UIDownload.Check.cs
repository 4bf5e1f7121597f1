using System.Collections;
using UnityEngine;

/// <summary>
/// 资源检查: 这个客户端的资源都在包内, 没有要下载的更新, 检查直接完成
/// </summary>
sealed partial class UIDownload : MonoBehaviour
{
    /// <summary>
    /// 检查新版本: 没有要下载的更新时, 走资源检查
    /// </summary>
    IEnumerator DoCheckForUpdate()
    {
        yield return null;
        CurGameIndex = 1;
        GameCount = 0;
        GameRes.Init();
        yield return DoCheckCRCZipRes();
    }

    /// <summary>
    /// 检查包内资源
    /// </summary>
    IEnumerator DoCheckCRCZipRes()
    {
        yield return null;
        OnAssetBundleInitFinish(true, string.Empty);
    }

    /// <summary>
    /// 资源初始化失败: 提示后退出
    /// </summary>
    void ShowInitAssetsError()
    {
        GameObject msgBox = UIManager.OpenPage(UIManager.GetMessageBoxPagePath(), false);
        if (msgBox)
        {
            msgBox.GetComponent<UIMessageBoxPage>().Init(MessageBoxType.enMessageBoxType_OK, "DOWNLOAD ERROR", "DOWNLOAD ERROR", _quitGameOkDlgDelegate);
        }
    }
}
