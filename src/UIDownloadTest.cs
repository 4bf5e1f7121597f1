/*
 * Holds a download and loading progress screen for a Unity UI, plus a set of standalone array,
 * linked-list and string routines that the screen never calls. Start caches the full widths of the
 * two progress bars and shows an initial value through UpdateProgress, which drives both the
 * horizontal and V variants of each bar and text. When a message box answers OK, the UpdateDown
 * coroutine reads an APK from persistent storage, reporting progress each frame, and then hands it
 * to InstallApk. InstallApk builds an Android install intent through JNI, and on failure shows an
 * error box whose callback quits the application.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using MvConstDefine;
using System;
using System.Linq;
using UnityEngine.Networking;

public class UIDownloadTest : MonoBehaviour {

    /// <summary>
    /// Running maximum-sum subarray: sum is the best sum ending at i, and ret is the best seen so
    /// far. For [-2,1,-3,4], sum goes -2, 1, -2, 4 and the result is 4. Null gives 0, and an empty
    /// array is not accepted.
    /// </summary>
    public int maxSubArray(int[] nums)
    {

        if (nums == null)
        {
            return 0;
        }
        if (nums.Length == 1)
        {
            return nums[0];
        }
        int ret = nums[0];
        int sum = nums[0];
        for (int i = 1; i < nums.Length; i++)
        {
            sum = Math.Max(nums[i], nums[i] + sum);
            ret = Math.Max(ret, sum);
        }
        return ret;
    }

    private void Test()
    {
    }

    /// <summary>
    /// Same running-maximum scan as maxSubArray, but with no null or length guard, so the array
    /// must hold at least one element.
    /// </summary>
    public int maxSubArray3(int[] nums)
    {
        int totalMax = nums[0], currentMax = nums[0];
        for (int i = 1; i < nums.Length; i++)
        {
            currentMax = Math.Max(currentMax + nums[i], nums[i]);
            totalMax = Math.Max(totalMax, currentMax);
        }
        return totalMax;
    }

    /// <summary>
    /// Voting scan: a matching value adds one to count and any other subtracts one, and a zero
    /// count adopts the current value as the candidate. For [2,2,1,1,1] the count goes 2, 1, 0,
    /// then 1 adopts 1. The survivor is returned unchecked, so it is the majority only when one
    /// exists.
    /// </summary>
    public int MajorityElement(int[] nums)
    {
        
        if (nums == null) { return 0; }
        if (nums.Length == 1) { return nums[0]; }
        int total = nums[0];
        int count = 1;
        for (int i = 1; i < nums.Length; i++)
        {
            if (count == 0) { total = nums[i]; }
            count += (nums[i] == total) ? 1 : -1;
        }
        return total;
    }

    private void showArrList(IList<int> val)
    {
        if (val == null)
        {
            Debug.Log("null");
            return;
        }
        string info = "val is : ";
        for (int i = 0; i < val.Count; i++)
        {
            info += val[i] + " ";
        }
        Debug.Log(info);
    }

    /// <summary>
    /// Peels the matrix one ring per pass: top row left to right, right column down, bottom row
    /// right to left, left column up. Every loop also stops once curIndex reaches the total, so a
    /// leftover middle row or column is not written twice. For a 3x3 matrix, ring 0 yields 8 cells
    /// and ring 1 yields only the centre. All rows are assumed to be as long as row 0.
    /// </summary>
    public IList<int> SpiralOrder(int[][] matrix)
    {
        if(matrix == null || matrix.Length == 0) { return new int[0]; }
        int yLength = matrix.Length;
        int xLength = matrix[0].Length;
        int cycle = yLength / 2;
        int[] newVec = new int[xLength * yLength];
        int curCycle = 0;
        int curIndex = 0;
        while (curIndex < newVec.Length)
        {
            for (int i = curCycle; i < xLength - curCycle && curIndex < newVec.Length; i++)
            {
                newVec[curIndex++] = matrix[curCycle][i];
            }

            for (int j = curCycle + 1; j < yLength - curCycle && curIndex < newVec.Length; j++)
            {
                newVec[curIndex++] = matrix[j][xLength - curCycle - 1];
            }

            for (int wy = xLength - curCycle - 2; wy >= curCycle && curIndex < newVec.Length; wy--)
            {
                newVec[curIndex++] = matrix[yLength - curCycle - 1][wy];
            }

            for (int ws = yLength - curCycle - 2; ws >= curCycle + 1 && curIndex < newVec.Length; ws--)
            {
                newVec[curIndex++] = matrix[ws][curCycle];
            }
            curCycle++;
        }
        return newVec;
    }

    /// <summary>
    /// total and tmp hold the cheapest cost to stand on steps i-2 and i-1, counting that step's own
    /// cost. The answer is the cheaper of the last two, since the top can be reached from either.
    /// For [10,15,20]: next = 20+10 = 30, so the result is min(15,30) = 15. The array must not be
    /// empty.
    /// </summary>
    public int MinCostClimbingStairs3(int[] cost)
    {
        
        if (cost == null) { return 0; }
        if (cost.Length == 1) { return cost[0]; }
        int total = cost[0];
        int tmp = cost[1];
        for (int i = 2; i < cost.Length; i++)
        {
            int next = cost[i] + Math.Min(total, tmp);
            total = tmp;
            tmp = next;
        }
        return Math.Min(total, tmp);
    }

    public int getSum(int a, int b)
    {
        int result = 0;
        return result;
    }

    /// <summary>
    /// Linear search that picks a direction from the ends. A target at or above nums[0] is scanned
    /// forward until a larger element appears. Otherwise, if it is at or below the last element, it
    /// is scanned backward until a smaller one appears. For [4,5,6,7,0,1,2] with target 0, the
    /// backward scan returns 4. A target of 3 fits neither branch and returns -1 without scanning.
    /// </summary>
    public int search(int[] nums, int target)
    {
        if(nums == null || nums.Length == 0)
        {
            return -1;
        }
        if(target >= nums[0])
        {
            for(int i = 0; i < nums.Length; i++)
            {
                if(target > nums[i])
                {
                    continue;
                }
                else if(target == nums[i])
                {
                    return i;
                }
                else
                {
                    break;
                }
            }
        }
        else if(target <= nums[nums.Length - 1])
        {
            for(int i = nums.Length - 1; i >= 0; i--)
            {
                if(target < nums[i])
                {
                    continue;
                }
                else if(target == nums[i])
                {
                    return i;
                }
                else
                {
                    break;
                }
            }
        }

        return -1;
    }

    public int search2(int[] nums, int target)
    {
        if (nums == null)
        {
            return -1;
        }
        // Index of the first match, or -1 when absent.
        return Array.IndexOf(nums, target);
    }

    public void PrintNodelist(NodeList val)
    {
        string info = "value is : ";
        while (val != null)
        {
            info += val.ra + " ";
            val = val.next;
        }
        Debug.Log(info);
    }

    /// <summary>
    /// Singly linked node holding a value in ra; next is null at the tail.
    /// </summary>
    public class NodeList
    {
        public int ra;
        public NodeList next;

        public NodeList(int a)
        {
            this.ra = a;
        }

        ~NodeList()
        {
            next = null;
        }
    }

    /// <summary>
    /// Rotates the list right by k. It counts the nodes and finds the tail, walks size-k-1 steps to
    /// the new tail, links the old tail to the old head, and cuts after the new tail. For 1→2→3→4→5
    /// with k=2, the new tail is 3 and the result is 4,5,1,2,3.
    /// </summary>
    public NodeList rotateRight(NodeList head, int k)
    {
        if (head == null)
        {
            return null;
        }
        if (head.next == null || k == 0)
        {
            return head;
        }

        int size = 1;
        NodeList cur = head;
        NodeList last = null;
        // Safe to dereference cur.next here because the list has at least two nodes; size already
        // counts head before the first step.
        while (true)
        {
            size++;
            cur = cur.next;
            if (cur.next == null)
            {
                last = cur;
                break;
            }
        }
        // Reduces k below size, so a k that is a multiple of size leaves the list unchanged.
        k = k % size;
        cur = head;
        if(k != 0)
        {
            for(int i = 0; i < size - k - 1; i++)
            {
                // For k from 1 to size-1 the walk never reaches the tail. Only a negative k, whose
                // remainder stays negative, gives a longer walk that wraps to head.
                if (cur.next == null)
                {
                    cur = head;
                }
                else
                {
                    cur = cur.next;
                }
            }

            last.next = head;
            head = cur.next;
            cur.next = null;
        }

        return head;
    }

    /// <summary>
    /// Schoolbook multiplication of non-negative digit strings, with the shorter number as the
    /// multiplier. Digit j of num1 times digit index of num2 lands at position j+index+1 of a
    /// result sized to the sum of both lengths.
    /// </summary>
    public string multiply(string num1, string num2)
    {
        if (string.IsNullOrEmpty(num1) || string.IsNullOrEmpty(num2))
        {
            return string.Empty;
        }
        if (num1.Length < num2.Length)
        {
            string tmp1 = num1;
            num1 = num2;
            num2 = tmp1;
        }

        int[] result = new int[num2.Length + num1.Length];

        int handleValue = 0;
        int remainValue = 0;
        for (int index = num2.Length - 1; index > -1; index--)
        {
            int curNum = num2[index] - '0';
            handleValue = 0;
            for (int j = num1.Length - 1; j > -1; j--)
            {
                // handleValue carries into the next position to the left. Any overflow of the
                // stored cell above 9 is folded into the same carry.
                remainValue = (num1[j] - '0') * curNum + handleValue;
                handleValue = remainValue / 10;
                remainValue = remainValue % 10;
                result[j + index + 1] += remainValue;
                if (result[j + index + 1] > 9)
                {
                    handleValue += result[j + index + 1] / 10;
                    result[j + index + 1] = result[j + index + 1] % 10;
                }
            }
            // The carry left after a row goes one place left of that row's leftmost product, at
            // position index.
            if (handleValue != 0)
            {
                result[index] += handleValue;
            }

        }
        string info = string.Empty;
        for (int m = 0; m < result.Length; m++)
        {
            // Leading zeros are skipped, but the last digit is always kept, so a zero product
            // gives "0". For "12" times "3", the array is [0,3,6] and the result is "36".
            if (result[m] == 0 && info == string.Empty && m + 1 != result.Length)
            {
                continue;
            }
            info += result[m].ToString();
        }
        return info;
    }

    /// <summary>
    /// Records each bar's configured width as its 100% width before UpdateProgress first scales it.
    /// </summary>
    private void Start()
    {
        Debug.Log("down load page ");
        if (mDownloadImage != null)
        {
            m_fProgressWidth = mDownloadImage.rectTransform.sizeDelta.x;
        }
        if (mDownloadImageV != null)
        {
            m_fProgressWidthV = mDownloadImageV.rectTransform.sizeDelta.x;
        }
        UpdateProgress(0.55f, true);

        Test();
    }

    /// <summary>
    /// Sets every assigned bar and text from a progress value clamped to 0..1. Sliced images shrink
    /// their width to that fraction of the cached width, filled images use fillAmount, and any
    /// other image type is left as is.
    /// </summary>
    private void UpdateProgress(float fProgress, bool bDownloading)
    {        
        fProgress = Mathf.Clamp01(fProgress);

        if (mDownloadImage != null)
        {
            if (mDownloadImage.type == Image.Type.Sliced)
            {
                
                mDownloadImage.rectTransform.sizeDelta = new Vector2(m_fProgressWidth * fProgress, mDownloadImage.rectTransform.sizeDelta.y);
                
            }
            else if(mDownloadImage.type == Image.Type.Filled)
            {
                mDownloadImage.fillAmount = fProgress;
            }
        }

        
        if (mDownloadImageV != null)
        {
            if (mDownloadImageV.type == Image.Type.Sliced)
            {

                mDownloadImageV.rectTransform.sizeDelta = new Vector2(m_fProgressWidthV * fProgress, mDownloadImageV.rectTransform.sizeDelta.y);

            }
            else if (mDownloadImageV.type == Image.Type.Filled)
            {
                mDownloadImageV.fillAmount = fProgress;
            }
        }

        // The percentage is truncated, not rounded: 0.555 shows as 55%.
        string strProgressTitle = bDownloading ? "DOWNLOADING... " : "LOADING... ";

        if (mDownloadText != null)
        {
            // When one Text serves as both the percent and the info label, it gets the title and
            // percent together. The early return keeps the title-only writes below from
            // overwriting it.
            if ((mDownloadingInfoText != null) && (mDownloadText == mDownloadingInfoText))
            {
                mDownloadText.text = strProgressTitle + ((int)(fProgress * 100)).ToString() + "%";
                if (mDownloadTextV != null)
                {
                    mDownloadTextV.text = strProgressTitle + ((int)(fProgress * 100)).ToString() + "%";
                }
                return;
            }
            else
            {
                mDownloadText.text = ((int)(fProgress * 100)).ToString() + "%";
                if (mDownloadTextV != null)
                {
                    mDownloadTextV.text = ((int)(fProgress * 100)).ToString() + "%";
                }
            }
        }

        if (mDownloadingInfoText != null)
        {
            mDownloadingInfoText.text = strProgressTitle;
        }

        if (mDownloadingInfoTextV != null)
        {
            mDownloadingInfoTextV.text = strProgressTitle;
        }
    }

    /// <summary>
    /// Inspector-assigned horizontal bar; the fields ending in V are its second layout variant.
    /// </summary>
    [SerializeField]
    private Image mDownloadImage;

    [SerializeField]
    private Image mDownloadImageV;

    [SerializeField]
    private Text mDownloadText;
    [SerializeField]
    private Text mDownloadTextV;

    [SerializeField]
    private Text mDownloadingInfoText;

    [SerializeField]
    private Text mDownloadingInfoTextV;

    private int CurGameIndex = 0;
    private int GameCount = 2;
    /// <summary>
    /// Full widths captured in Start; a Sliced bar at progress 1 returns to these.
    /// </summary>
    private float m_fProgressWidth = 0.0f;
    private float m_fProgressWidthV = 0.0f;


    bool IsLoading = false;
    bool IsOneLoad = false;
    MvDownloadProgress DownloadProgress;

    /// <summary>
    /// Closes the current message page before acting. OK starts the APK read and install coroutine,
    /// CANCEL quits, and any other result does nothing further.
    /// </summary>
    void ExitMessageBoxChooseCallback(MessageBoxPageConfirm result)
    {
        MVGlobalData.CloseCurImage(MVGlobalData.s_curPagePath);
        switch (result)
        {
            case MessageBoxPageConfirm.OK:
                
                
                StartCoroutine(UpdateDown());
                
                
                break;

            case MessageBoxPageConfirm.CANCEL:
                Application.Quit();
                break;
        }


    }

    /// <summary>
    /// Cached delegate for the error box, created on first use in InstallApk and reused afterwards.
    /// </summary>
    private static MessageBoxPageConfirmChoosed s_BoxChooseCallBack3;
    /// <summary>
    /// Quits whatever button was chosen.
    /// </summary>
    static void OnMessageBoxCallback3(MessageBoxPageConfirm result)
    {
        Application.Quit();
    }

    /// <summary>
    /// Drops the references to the UI components when the object is destroyed.
    /// </summary>
    private void OnDestroy()
    {
        mDownloadImage = null;

        mDownloadImageV = null;

        mDownloadText = null;
        mDownloadTextV = null;

        mDownloadingInfoText = null;

        mDownloadingInfoTextV = null;
}


    List<string> s_gameNameFormZipLst = null;

    /// <summary>
    /// Reads the APK from persistent storage through a file URL, updating the bar each frame while
    /// the request runs. It forces 100% when done and installs only if there was no error and bytes
    /// arrived. The using block disposes the request.
    /// </summary>
    IEnumerator UpdateDown()
    {
        string tsname = "file://" + Application.persistentDataPath + "/newVersion.apk";
        using (var www = new WWW(tsname))
        {
            float progress = 0;
            while (!www.isDone)
            {
                yield return null;
                progress = www.progress;

                UpdateProgress(progress, true);
            }
            yield return null;
            UpdateProgress(1, true);
            if (string.IsNullOrEmpty(www.error) && www.bytes != null)
            {
                InstallApk();
            }
        }
    }

    private void InstallApk()
    {
        //获取文件在手机中的位置
        string path = Application.persistentDataPath + "/newVersion.apk";
        try
        {
            // Gets the application context from Unity's current activity; it is needed for the
            // package name, the FileProvider lookup and startActivity.
            AndroidJavaClass jo = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject jo1 = jo.GetStatic<AndroidJavaObject>("currentActivity");
            AndroidJavaObject jo2 = jo1.Call<AndroidJavaObject>("getApplicationContext");
            //获取包名
            string string1 = jo2.Call<string>("getPackageName");
            // FileProvider authority formed from the package name; it must match the provider the
            // app declares for getUriForFile to resolve it.
            string string2 = string1 + ".fileprovider";
            //设置访问的意图
            AndroidJavaClass jc = new AndroidJavaClass("android.content.Intent");
            string action = jc.GetStatic<string>("ACTION_VIEW");
            AndroidJavaObject jb = new AndroidJavaObject("android.content.Intent", action);
            int FLAG_ACTIVITY_NEW_TASK = jc.GetStatic<int>("FLAG_ACTIVITY_NEW_TASK");
            int FLAG_GRANT_READ_URI_PERMISSION = jc.GetStatic<int>("FLAG_GRANT_READ_URI_PERMISSION");
            //安装地址
            AndroidJavaObject file = new AndroidJavaObject("java.io.File", path);
            //安装的Uri
            AndroidJavaObject uri = null;
            // 判断当前的手机中的SDK是不是处于24的位置
            AndroidJavaClass jo3 = new AndroidJavaClass("android.os.Build$VERSION");
            int sdkint = jo3.GetStatic<int>("SDK_INT");
            Debug.Log("sdk value is " + sdkint);
            if (sdkint >= 24)
            {
                AndroidJavaClass jo4 = new AndroidJavaClass("android.support.v4.content.FileProvider");
                uri = jo4.CallStatic<AndroidJavaObject>("getUriForFile", jo2, string2, file);
                jb.Call<AndroidJavaObject>("setDataAndType", uri, "application/vnd.android.package-archive"); //安装地址
                jb.Call<AndroidJavaObject>("addFlags", FLAG_ACTIVITY_NEW_TASK);
                jb.Call<AndroidJavaObject>("addFlags", FLAG_GRANT_READ_URI_PERMISSION);
                Debug.Log("运行的大于24");
            }
            else
            {
                // Older systems accept a plain file URI, and the intent is aimed directly at the
                // system package installer activity.
                AndroidJavaClass jc4 = new AndroidJavaClass("android.net.Uri");
                uri = jc4.CallStatic<AndroidJavaObject>("fromFile", file);
                jb.Call<AndroidJavaObject>("setDataAndType", uri, "application/vnd.android.package-archive"); //安装地址
                jb.Call<AndroidJavaObject>("addFlags", FLAG_ACTIVITY_NEW_TASK);
                jb.Call<AndroidJavaObject>("setClassName", "com.android.packageinstaller", "com.android.packageinstaller.PackageInstallerActivity");
                jb.Call<AndroidJavaObject>("setDataAndType", uri, "application/vnd.android.package-archive"); //安装地址
                Debug.Log("运行的小于24");
            }
            // Launches the installer and then quits so the installer can replace the running app.
            jo2.Call("startActivity", jb);
            Application.Quit();
        }
        catch (System.Exception e)
        {
            // Any JNI or launch failure is shown in the current message box page with an OK button
            // that quits, if such a page exists.
            GameObject gameobjec = MVGlobalData.GetCurImage(MVGlobalData.s_curPagePath, false);
            if (gameobjec)
            {
                UIMessageBoxPage infoPage = gameobjec.GetComponent<UIMessageBoxPage>();
                if (s_BoxChooseCallBack3 == null)
                    s_BoxChooseCallBack3 = new MessageBoxPageConfirmChoosed(OnMessageBoxCallback3);
                
                infoPage.Init(MessageBoxPageStyle.OK, "DOWNLOAD ERROR", e.Message.ToString(), s_BoxChooseCallBack3);
            }
        }
    }
}
