using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;


//ping值和信号数量关系
//4格信号：上行110个包
//3格信号：上行220个包
//2格信号：上行330个包
//1格信号：上行超过330个包
public class UINetPing : MonoBehaviour 
{

    [SerializeField]
    Sprite [] mSpriteArray;
    
    [SerializeField]
    Image mNetImage;

    Ping mPing;
    
    
    public int mCurPing;

    bool mIsPing = true;


    int mCurFlashingRate = 1;

    public string mCurIp = "";

    int mLevel1 = 110;
    int mLevel2 = 220;
    int mLevel3 = 330;
    int mLevel4 = 460;


    public void ChangeSprite(int ping)
    {
        // Maps ping to an index into mSpriteArray, so the array needs at least five entries
        // (indices 1 to 4); index 0 is never chosen here.
        int level = CalcPingForImgLevel(ping);
        mNetImage.sprite = mSpriteArray[level];
    }

    void OnDisable()
    {
    }


    void Awake()
    {
    
    }

  
    void Start()
    {
       
    }

    IEnumerator  GetPing()
    {
       
        // Polls the Ping object each interval; once it is done, its result is applied and a new
        // measurement is started.
        while(mIsPing)
        {
            
            yield return new WaitForSeconds(mCurFlashingRate);
            if(mPing.isDone)
            {
                // Ping.time is in milliseconds; an unreachable host can report a negative time,
                // which falls into the lowest level here.
                mCurPing = mPing.time;
                ChangeSprite(mPing.time);
                mPing = new Ping(mCurIp);
            }
        }
    }

    /// <summary>
    /// Lower ping means more bars: 0 to 110 gives 4, up to 220 gives 3, up to 330 gives 2,
    /// anything higher or negative (no reply) gives 1. mLevel4 is not consulted.
    /// </summary>
    int CalcPingForImgLevel(int pingVal)
    {
        
        if (pingVal >= 0 && pingVal <= mLevel1)
        {
            return 4;
        }
        if (pingVal <= mLevel2 && pingVal > mLevel1)
        {
            return 3;
        }
        if (pingVal <= mLevel3 && pingVal > mLevel2)
        {
            return 2;
        }

        return 1;
    }

    public void ChangeImage(int ping)
    {
        int img = CalcPingForImgLevel(ping);
        mNetImage.sprite = mSpriteArray[img]; 

    }

    void OnDestroy()
    {

        mSpriteArray = null;
        mNetImage = null;
    }

    void Preload()
    {
     
        mSpriteArray = null;
        mNetImage = null;
    }

    void Update()
    {
    
    }

    void OnEnable()
    {

        var jsonData = MonoSingleton<GameManager>.GetInstance().GetJsonConfig();
        // Only the first configured server is pinged; with no config or an empty list the icon is
        // never updated.
        if (jsonData != null && jsonData.ip_data != null &&  jsonData.ip_data.Count > 0)
        {


            var ipdatalist = jsonData.ip_data;

            IPData ipdata = ipdatalist[0];

            mCurIp = ipdata.ip;


            // A new Ping and coroutine start on every enable; disabling the object stops its
            // coroutines.
            mPing = new Ping(ipdata.ip);
            StartCoroutine(GetPing());

        }

        

        

    }



   
}
