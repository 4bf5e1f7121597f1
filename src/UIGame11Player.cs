/*
 * Drives one seat's widget at a three-card table: it shows the seated player's head image, name
 * and chip count, fills three card slots with faces, uncovers them, and shows a point figure or
 * one of two three-card badges. ClearInfoOnLeave stores the room id and seat, and the sit click
 * needs that seat. PlayerIn or CoverSits fill in the player. The round methods switch indicators
 * on, and DeleteSelfUI switches them off again. Chip counts are animated with DOTween in
 * PlayerJettonChange, while curChairJeeton keeps the latest amount for GetPlayerCoinNum and
 * DeleteSelfUI. Many methods have a twin with an 11 suffix that runs the same steps.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using DaduProto;
using DG.Tweening;
using ClientProto;

public class UIGame11Player: MonoBehaviour
{
    public delegate void Callback();

    /// <summary>
    /// World position of the banner frame, captured by the first HaMove call with isHa true;
    /// Vector3.zero doubles as the not-yet-captured marker.
    /// </summary>
    private Vector3 mInitPos = Vector3.zero;
    /// <summary>
    /// Local position that Update pins imgBander to every frame; it is set in Start and
    /// CheckBanderClothingState.
    /// </summary>
    private Vector3 banderPos = Vector3.zero;
    /// <summary>
    /// Seat index plus one, written by ClearInfoOnLeave; the sit request subtracts one again, so it
    /// stays -1 until ClearInfoOnLeave runs.
    /// </summary>
    private int mChairID = -1;
    [SerializeField] private GameObject imgSit;
    [SerializeField] private GameObject imgBander;
    [SerializeField] private GameObject imgWait;
    [SerializeField] private GameObject grey;//整体
    [SerializeField] private Text playerName;
    [SerializeField] private Text playerJetton;
    [SerializeField] private Text addCoinNum;
    [SerializeField] private GameObject mCoin;//带出来的金币
    [SerializeField] private Image sieveNum;//个位数的图片
    [SerializeField] private Image sieveNum10;//十位数的图片
    [SerializeField] private GameObject threeA;
    [SerializeField] private GameObject threeKong;
    /// <summary>
    /// Indexed by the point value itself, not value minus one: for card values 1 to 13,
    /// ShowSieveNumber reads only indices 1 to 9.
    /// </summary>
    [SerializeField] private Sprite[] sieveNums;//筛子1-10的图片
    [SerializeField] private GameObject win;
    /// <summary>
    /// Needs at least six entries: indices 1, 2 and 3 style the local player's seat, and 0, 4 and 5
    /// style other seats.
    /// </summary>
    [SerializeField] private Sprite[] coinBg;
    /// <summary>
    /// Index 0 is the arrow shown for a win and index 1 the arrow shown for a loss.
    /// </summary>
    [SerializeField] private Sprite[] arrows;
    [SerializeField] private GameObject winOrLoss;
    [SerializeField] private GameObject winOrLoss1;
    [SerializeField] private GameObject leftCard;
    [SerializeField] private GameObject greyMask;
    [SerializeField] private GameObject selfCircle; //自己的橙色背景
    /// <summary>
    /// Slot index (0 to 2) in leftCard that receives the next dealt card face; both PacketCardShow
    /// variants share it.
    /// </summary>
    private int cardNum;
    private string mRoomID;
    private string myName;
    /// <summary>
    /// Latest chip amount for this seat, updated at once on results, so it can run ahead of the
    /// animated text.
    /// </summary>
    private long curChairJeeton;

    /// <summary>
    /// Holds only the most recent tween; each PlayerJettonChange call overwrites it, and its
    /// OnComplete sets it back to null.
    /// </summary>
    private Tweener mTablePotChange = null;

	private void OnEnable()
	{
        // Paired with the RemoveListener in OnDisable, so each enable/disable cycle leaves exactly
        // one click handler registered.
        imgSit.GetComponent<Button>().onClick.AddListener(OnImageSitClick);
    }


    /// <summary>
    /// 弹出金币界面
    /// </summary>
    /// <param name="min_Chip">Minm chip.</param>
    /// <param name="max_Chip">Max chip.</param>
    /// <param name="gold">Gold.</param>
    /// <param name="number">Number.</param>
	public void CyclesStakesChip(int min_Chip ,int max_Chip,long gold,int number)
	{
		// Opens the stakes page and passes the four values through unchanged; if the page or its
		// component is missing, nothing happens.
		GameObject obj = UIManager.OpenBundlePage(UIManager.SaKongStakes, SharedKeys.BandarBundle);
		if(obj != null)
		{
			UIBandarStakesPage bst = obj.GetComponent<UIBandarStakesPage>();
			if(bst != null)
			{
				bst.RefreshStakeBtn(min_Chip,max_Chip,gold,number);
			}
		}
	}
 
    /// <summary>
    /// 输赢显示，然后削减昨晚后显示新的金币
    /// </summary>
    /// <returns>The and new jetton.</returns>
    /// <param name="isWin">If set to <c>true</c> is bool win.</param>
    /// <param name="yingOrShuJeton">Ying or shu jeton.</param>
    /// <param name="lastJeton">Last jeton.</param>
    /// <param name="nowJeton">Now jeton.</param>
    /// <param name="totalJeton">Total jeton.</param>
    private IEnumerator ShowAndNewJetton(bool isWin,long yingOrShuJeton,long lastJeton,long nowJeton,long totalJeton=0)
    {
        // Waits the same 1.5 s as GameOverHandle, so the win mark from GameOverStart is hidden
        // here just as the result badge appears.
        yield return new WaitForSeconds(1.5f);

        win.SetActive(false);
        winOrLoss.SetActive(isWin);
        winOrLoss1.SetActive(isWin);
        winOrLoss.transform.Find("Text").GetComponent<Text>().text = MoneyFormat.Format(yingOrShuJeton);
        // The badge background is sized from the rendered text width: a 100-unit-wide text gives a
        // 150 by 26 background and puts the arrow at x = -150/2 + 5 = -70.
        float sheewidth=winOrLoss.transform.Find("Text").GetComponent<Text>().preferredWidth;
        winOrLoss.transform.Find("ImageBg").GetComponent<RectTransform>().sizeDelta = new Vector2(sheewidth+50, 26);
        winOrLoss.transform.Find("Image").localPosition = new Vector3(-(sheewidth + 50) / 2+5, 0, 0);

        // Resets the start pose on each run: the outer badge scales from 0.3 to 1, and the text
        // badge starts at y -78 and rises to 34, both over one second.
        winOrLoss1.GetComponent<RectTransform>().localScale = new Vector3(0.3f, 0.3f, 0.3f);
        winOrLoss.GetComponent<RectTransform>().localPosition = new Vector3(6.7f, -78, 0);
        winOrLoss1.transform.DOScale(new Vector3(1, 1, 1),1);//飞出
        // The count-up runs after the rise when the amount is positive or nowJeton is zero. It
        // animates playerJetton from totalJeton to lastJeton, for example from 300 to 500 after a
        // win of 200.
        if(yingOrShuJeton> 0|| nowJeton==0)//赢才需要飘，输就不用了
        winOrLoss.transform.DOLocalMoveY(34, 1).OnComplete(() => { PlayerJettonChange(lastJeton, playerJetton, false, true, null, totalJeton); });//飘起来
        else
        winOrLoss.transform.DOLocalMoveY(34, 1);//飘起来
    }

    /// <summary>
    /// 点击坐下按钮
    /// </summary>
    private void OnImageSitClick()
    {
           // The room-enter body supplies the game id for the request and the room's
           // fixRoomPrivate JSON for the minimum-gold check.
           ClientProto.SC_CMD_ROOM_ENTER_body enterInfo=MonoSingleton<LobbyManager>.GetInstance().GetEnterRoomBody();
           // Command 87 carries sitNum = mChairID - 1: after ClearInfoOnLeave(room, 0), mChairID
           // is 1 and sitNum is 0.
           ClientProto.CS_OPEN_INPUT_MONEY info = new ClientProto.CS_OPEN_INPUT_MONEY {
              cmd = 87,
              gameid=enterInfo.gameid,
              sitNum = mChairID-1,
            };
            string json = JsonUtility.ToJson(info);
            // The request and click sound go out before the balance check, so they are sent even
            // when the method returns on too little coin.
            LMNetManager.SendRequest(json,false);

      //坐下音乐
      MonoSingleton<SoundManager>.GetInstance().PlayEffect(MonoSingleton<LocManager>.GetInstance().GetSoundName(BanderQSoundId.BANDERQ_UICLICK));

     // minGold is parsed from the room's fixRoomPrivate JSON string on every click.
     DaduProto.FixRoomTexasInfo texasInfo= JsonUtility.FromJson<DaduProto.FixRoomTexasInfo>(enterInfo.roomInfo.fixRoomPrivate);

     // An account coin below minGold shows the localized not-enough-money tip and stops before the
     // take-coin page opens.
     if (MonoSingleton<LoginManager>.GetInstance().GetAccountBaseInfo().coin<texasInfo.minGold)
     {
            Debug.Log("钱数太少坐不下去");   
            UIGame8Root.GetInstance().ShowTips(MonoSingleton<LocManager>.GetInstance().GetText(LanguageId.KEY_GAME4_SITDOWN_MONEY_NOT_ENOUGH));
            return;
     }

     Debug.Log("坐下:" + mChairID);
     MonoSingleton<SoundManager>.GetInstance().PlayEffect(SoundType.GAME2_SITIN);

    GameObject obj = UIManager.OpenBundlePage(UIManager.SaKongBuy, SharedKeys.BandarBundle);

        if (obj != null)
        {
            UITakeCoinPage uibp = obj.GetComponent<UITakeCoinPage>();

            if (uibp != null)
            {
           AccountBaseInfo baseInfo=MonoSingleton<LoginManager>.GetInstance().GetAccountBaseInfo();

            // Passes the account coin as both the first and third argument, with minGold, the "11"
            // string, the room id, the sit-down open type and the zero-based seat index.
            uibp.OpenTakeCoinPage(baseInfo.coin, texasInfo.minGold, baseInfo.coin, "11", mRoomID, UITakeCoinPage.OPENTYPE_SITDOWN, mChairID - 1, false);
            }
        }
    }

    /// <summary>
    /// 发放手中的牌
    /// </summary>
    /// <param name="card">Card.</param>
    public void PacketCardShow(int card)
    {
       // Writes the face sprite into the current slot, then advances; the slots fill as 0, 1, 2,
       // and the fourth card wraps back to slot 0.
       leftCard.transform.GetChild(cardNum).GetComponent<Image>().sprite =UIGame11Root.GetInstance().GetSprite(card);
        if (cardNum >= 2)
        {
            cardNum = 0;
        }
        else
        {
            cardNum++;
        }
    }

    /// <summary>
    /// 显示输赢消息
    /// </summary>
    /// <param name="isWin">If set to <c>true</c> is bool win.</param>
    /// <param name="winGold">Win gold.</param>
    /// <param name="sheesGold">Shees gold.</param>
    /// <param name="nowGold">Now gold.</param>
    /// <param name="chairJeeton">Chair jeeton.</param>
    public void YingAndShu(bool isWin, long winGold, long sheesGold, long nowGold, long chairJeeton)
    {
        // Hides the coin marker, sets the arrow sprite and text color now, and leaves the amount
        // and animation to the coroutine after its 1.5 s delay.
        mCoin.SetActive(false);
        // Stored before the animation, so GetPlayerCoinNum, and DeleteSelfUI if it stops the
        // coroutine, already use the final amount.
        curChairJeeton= nowGold;
        if (isWin == true)
        {
            winOrLoss.transform.Find("Image").GetComponent<Image>().sprite = arrows[0];
            // Passes true for isWin in both branches, so the badge is shown for losses too. With
            // nowGold 500 and winGold 200, the text counts from 300 to 500.
            StartCoroutine(ShowAndNewJetton(true, winGold,nowGold,chairJeeton,nowGold-winGold));
            winOrLoss.transform.Find("Text").GetComponent<Text>().color = Color.green;
        }
        else
        {
            winOrLoss.transform.Find("Image").GetComponent<Image>().sprite = arrows[1];
            // For a loss the count starts above the final amount: with nowGold 500 and sheesGold
            // 100 it runs from 600 down to 500.
            StartCoroutine(ShowAndNewJetton(true, sheesGold, nowGold,chairJeeton, nowGold+sheesGold));
            winOrLoss.transform.Find("Text").GetComponent<Text>().color = Color.red;
        }
    }

    /// <summary>
    /// 弹起所有牌
    /// </summary>
    /// <param name="i">The index.</param>
    public void PlayPointBanderCardMove(int i)
    {
        // Hides the card-back cover on slot i (0 to 2), uncovering the face sprite set earlier by
        // PacketCardShow.
        leftCard.transform.GetChild(i).Find("BigDragCardBack").gameObject.SetActive(false);
    }


    /// <summary>
    /// 增加金币
    /// </summary>
    /// <param name="addCoin">Add coin.</param>
    /// <param name="nowJeton">Now jeton.</param>
    /// <param name="chairJeton">Chair jeton.</param>
    /// <param name="showNum">If set to <c>true</c> show number.</param>
    /// <param name="flyCoin">If set to <c>true</c> fly coin.</param>
    public void RefreshJetton(bool addCoin,long nowJeton,long chairJeton,bool showNum=true,bool flyCoin=false)
    {
        // Shows or hides the added-coin badge; the flyCoin argument is not read.
        grey.transform.Find("ImageAddCoin").gameObject.SetActive(addCoin);
        long nowjettonNum = 0;
        nowjettonNum =chairJeton;
        if (showNum)
        {
            // Start and end are both chairJeton, so the main count only reformats the text over
            // 0.5 s. The added amount counts up from 0.
            PlayerJettonChange(nowjettonNum, playerJetton, false, true, null, chairJeton);
            // AddCoinBg is passed as onFinished, so the badge background is resized on every tween
            // step as the text widens.
            PlayerJettonChange(nowJeton, addCoinNum, false, true, AddCoinBg, 0);
        }
        else
        {
       // Without animation both texts are set at once, and the badge background is not resized.
       playerJetton.text = MoneyFormat.Format(nowjettonNum);
       addCoinNum.text =MoneyFormat.Format(nowJeton);
        }
       
    }

    /// <summary>
    /// 显示行尾数字
    /// </summary>
    /// <param name="threeCardGroup">Three card group.</param>
    public void ShowSieveNumber(int[] threeCardGroup)
    {
        // Each card is first reduced to 1 to 13 by PacketCard, then values 10 to 13 count as 10.
        // For example, cards valued 7, 5 and 12 become 7, 5 and 10.
        int sieveType1 = PacketCard(threeCardGroup[0]) >= 10 ? 10 : PacketCard(threeCardGroup[0]);
        int sieveType2 = PacketCard(threeCardGroup[1]) >= 10 ? 10 : PacketCard(threeCardGroup[1]);
        int sieveType3 = PacketCard(threeCardGroup[2]) >= 10 ? 10 : PacketCard(threeCardGroup[2]);

        Debug.Log("第一个数" + sieveType1 + "第二个数" + sieveType2 + "第三个数" + sieveType3);

        // These checks only switch indicators on; none are switched off here, so DeleteSelfUI must
        // run before the next hand.
        int tatolTpye = sieveType1 + sieveType2 + sieveType3;
        // Three tens are tested before anything else. Three ones come next, because 1+1+1 = 3
        // would otherwise fall into the plain-sum branch.
        if (sieveType1 >= 10 && sieveType2 >= 10 && sieveType3 >= 10)
        {
            threeKong.SetActive(true);
        }
        else if (sieveType1 == 1 && sieveType2 == 1 && sieveType3 == 1)
        {
            threeA.SetActive(true);
        }
        else if (tatolTpye >= 10)
        {
            // A total that is a multiple of ten (10, 20 or 30) shows the separate ten image
            // instead of a digit.
            if (tatolTpye % 10 == 0)
            {
                sieveNum10.gameObject.SetActive(true);
            }
            else
            {
                // The ones digit selects the sprite: 7 + 5 + 10 = 22 shows sieveNums[2].
                sieveNum.sprite = sieveNums[tatolTpye % 10];
                sieveNum.gameObject.SetActive(true);
            }

        }
        else
        {
            // Totals under 10 index directly; since 3 is taken by three ones, this branch sees 4
            // to 9, such as 2 + 3 + 4 = 9.
            sieveNum.sprite = sieveNums[tatolTpye];
            sieveNum.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Shows or hides the whole grey mask; the children toggled by ShowWaitGreyMask are only
    /// visible while it is active.
    /// </summary>
    public void SetGreyMask(bool active)
    {
        greyMask.SetActive(active);
    }

    /// <summary>
    /// 显示遮罩
    /// </summary>
    /// <param name="isShow">If set to <c>true</c> is show.</param>
    public void ShowWaitGreyMask(bool isShow)
    {
        imgWait.SetActive(isShow);
        // Toggles only the first two children of greyMask, so the mask needs at least two
        // children.
        for (int i = 0; i < 2; i++)
        {
            greyMask.transform.GetChild(i).gameObject.SetActive(isShow);//玩家名称和头像
        }
    }

    /// <summary>
    /// 设置背景长度
    /// </summary>
    private void AddCoinBg()
    {
        // Uses the same width rule as the result badge: background width is the text width plus
        // 50, and the arrow is placed at minus half that plus 5.
        float sheewidth = addCoinNum.preferredWidth;
       addCoinNum.transform.parent.Find("ImageBg").GetComponent<RectTransform>().sizeDelta = new Vector2(sheewidth+50, 26);
       addCoinNum.transform.parent.Find("Image").localPosition = new Vector3(-(sheewidth + 50) / 2+5, 0, 0);
    }

    /// <summary>
    /// 显示行尾数字
    /// </summary>
    /// <param name="threeCardGroup">Three card group.</param>
    public void PokerRowNumShow(int[] threeCardGroup)
    {
        // Runs the same capping, sums and image choices as ShowSieveNumber.
        int sieveType1 = PacketCard(threeCardGroup[0]) >= 10 ? 10 : PacketCard(threeCardGroup[0]);
        int sieveType2 = PacketCard(threeCardGroup[1]) >= 10 ? 10 : PacketCard(threeCardGroup[1]);
        int sieveType3 = PacketCard(threeCardGroup[2]) >= 10 ? 10 : PacketCard(threeCardGroup[2]);

        Debug.Log("第一个数" + sieveType1 + "第二个数" + sieveType2 + "第三个数" + sieveType3);

        int tatolTpye = sieveType1 + sieveType2 + sieveType3;
        if (sieveType1 >= 10 && sieveType2 >= 10 && sieveType3 >= 10)
        {
            threeKong.SetActive(true);
        }
        else if (sieveType1 == 1 && sieveType2 == 1 && sieveType3 == 1)
        {
            threeA.SetActive(true);
        }
        else if (tatolTpye >= 10)
        {
            if (tatolTpye % 10 == 0)
            {
                sieveNum10.gameObject.SetActive(true);
            }
            else
            {
                sieveNum.sprite = sieveNums[tatolTpye % 10];
                sieveNum.gameObject.SetActive(true);
            }

        }
        else
        {
            sieveNum.sprite = sieveNums[tatolTpye];
            sieveNum.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// 玩家下注变化
    /// </summary>
    /// <param name="ncurGold">Ncur gold.</param>
    /// <param name="bgJetton">If set to <c>true</c> bg jetton.</param>
    /// <param name="ColorChange">If set to <c>true</c> color change.</param>
    /// <param name="isReset">If set to <c>true</c> is reset.</param>
    /// <param name="onFinished">On finished.</param>
    /// <param name="startMoney">Start money.</param>
    /// <param name="changeColor">If set to <c>true</c> change color.</param>
    /// <param name="changeTime">Change time.</param>
    public void PlayerJettonChange(long ncurGold, Text bgJetton, bool ColorChange,bool isReset,Callback onFinished = null,long startMoney=0,bool changeColor=false, float changeTime = 0.5f)
    {
        // Tweens a float from startMoney to ncurGold, so both longs become floats: amounts above
        // about 16.7 million can show rounded steps during the animation, while OnComplete writes
        // the exact long.
        mTablePotChange=DOTween.To(
        (x) =>
        {
            long num1 = (long)Mathf.Floor(x);
            // Floors the step value and caps it at 9999999999, so the in-between text never shows
            // more than ten digits.
            long num = (num1 > 9999999999) ? 9999999999 : num1;
            string s = num.ToString();
                if (ColorChange)
                {
                    // With ColorChange, the step text is zero-padded to nine characters, so 1234
                    // shows as 000001234.
                    s = s.PadLeft(9, '0');
                }
            else if (isReset)
            {
                s = MoneyFormat.Format(num);
            }
            bgJetton.text = s;
            // onFinished runs on every tween step, not once at the end, which is how AddCoinBg
            // follows the growing text.
            if (onFinished != null)
                onFinished();
        }
        , startMoney, ncurGold, changeTime).OnComplete(() =>
        {
            // Writes the exact target with the same format rule, replacing the rounded float value
            // of the last step.
            mTablePotChange =null;
            if (ColorChange)
            {
                bgJetton.text = ncurGold.ToString().PadLeft(9, '0');
            }
            else if(isReset)
            {
                // With changeColor on and a positive target, a "+" is put before the formatted
                // amount; zero and negative amounts get no sign.
                if (changeColor&& ncurGold>0)
                {
                    bgJetton.text = "+" + MoneyFormat.Format(ncurGold);
                }
                else
                {
                    bgJetton.text = MoneyFormat.Format(ncurGold);
                }
             
            }
            else
            {
            // With both flags off, the final text is the raw digits without MoneyFormat.
            bgJetton.text = ncurGold.ToString();
            }
        });
    }

    /// <summary>
    /// 包装牌
    /// </summary>
    /// <returns>The card.</returns>
    /// <param name="num">Number.</param>
    private int PacketCard(int num)
    {
        // Accepts four runs of 13 codes spaced 16 apart and subtracts the run base (0, 16, 32,
        // 48), so 35 becomes 3 and 61 becomes 13.
        int resultNum = 0;
        if (num >= 1 && num <= 13)
        {
            resultNum = num; return resultNum;
        }
        if (num >= 17 && num <= 29)
        {
            resultNum = num - 16; return resultNum;
        }
        if (num >= 33 && num <= 45)
        {
            resultNum = num - 32; return resultNum;
        }
        if (num >= 49 && num <= 61)
        {
           
            resultNum = num - 48; return resultNum;
        }
        // Codes outside the four runs, such as 0, 14 or 16, are logged as errors and return -1.
        Debug.LogError("服务器发送下来的数字为++++++++++++++++++++ " + num);
        return -1;
    }

    /// <summary>
    /// 游戏开始
    /// </summary>
    public void GameBeginRunning()
    {
        Debug.Log("游戏开始运行");
        // Shows the three card slots; DeleteSelfUI hides them again.
        leftCard.SetActive(true);
    }

    /// <summary>
    /// 播放哈庄方框动画
    /// </summary>
    /// <param name="isHa">If set to <c>true</c> is ha.</param>
    /// <param name="pos">Position.</param>
    public Tween HaMove(bool isHa, Transform pos,bool ignoreTimeScale=false)
    {
        // Shows the banner frame, optionally jumps it to pos, and returns a zero-length DOMove
        // back to mInitPos, so it lands back on the captured position on the next tween update.
        if (isHa)
        {
            imgBander.gameObject.SetActive(true);
            // If the frame really sits at the world origin, the zero check fails each time and the
            // position is captured again on each call.
            if (mInitPos == Vector3.zero)
            {
                mInitPos = imgBander.transform.position;
            }
            // Without pos the frame is placed straight at mInitPos, and the returned tween does
            // not move it.
            if (pos != null)
            {
                imgBander.transform.position = pos.position;
            }
            else
            {
                imgBander.transform.position = mInitPos;
            }
            // Both branches return the same zero-duration tween.
            if (ignoreTimeScale)
            {
                return imgBander.GetComponent<RectTransform>().DOMove(mInitPos, 0.0f);
            }
            else
            {
                return   imgBander.GetComponent<RectTransform>().DOMove(mInitPos, 0.0f);
            }
           
        }
        else
        {
            // Returns null when hiding, so callers must check the result before chaining onto it.
            imgBander.gameObject.SetActive(false);
            return null;
        }
    }

    /// <summary>
    /// 游戏结束
    /// </summary>
    /// <param name="isWin">If set to <c>true</c> is win.</param>
    public void GameOverStart(bool isWin)
    {
       // Shows the win mark only for a win and starts a 1.5 s timer that hides it; DeleteSelfUI
       // stops that timer early.
       win.SetActive(isWin);
       StartCoroutine(GameOverHandle());

    }



    /// <summary>
    /// Hides the win mark after 1.5 s, the same as GameOverHandle.
    /// </summary>
    private IEnumerator HandleCardsDisplay()
    {
        yield return new WaitForSeconds(1.5f);
        win.SetActive(false);
    }

    /// <summary>
    /// 设置名字
    /// </summary>
    /// <param name="text">Text.</param>
    public void J_Set_Name(string text)
    {
        // Sets only the stored name that Get_Name and GetName return; the name text on screen is
        // not changed.
        myName = text;
	}

    /// <summary>
    /// 坐下
    /// </summary>
    /// <param name="member">Member.</param>
    /// <param name="isMyself">If set to <c>true</c> is myself.</param>
    public void CoverSits(ClientProto.RoomMember member, bool isMyself)
    {
        // Fills the seat for a player: head image, name, stored name and chip count, with the sit
        // button and result badges hidden by LeftSit.
        grey.SetActive(true);
        string iconString = member.icon;
        int iconID = 0;
        // A null or empty icon falls back to head 0; any other string goes through int.Parse,
        // which throws on text that is not a number.
        if (iconString == null || (iconString != null && iconString.Length == 0))
        {
            iconID = 0;
        }
        else
        {
            iconID = int.Parse(iconString);
        }
        grey.GetComponent<Image>().sprite = UIManager.GetHeadSprite(iconID);
        playerName.text = member.name;
        myName = member.name;
        LeftSit();
        curChairJeeton = member.jetton;
        playerJetton.text =MoneyFormat.Format(member.jetton);
        // The local player's seat gets coinBg 1, 2, 1, 3 and the orange circle. Other seats get
        // coinBg 0, 4, 0, 5 and no circle.
        if (isMyself)
        {
            grey.transform.Find("ImgMoney").GetComponent<Image>().sprite = coinBg[1];
            grey.transform.Find("ImgMoney/Image").GetComponent<Image>().sprite = coinBg[2];
            grey.transform.Find("ImageAddCoin/ImageBg").GetComponent<Image>().sprite = coinBg[1];
            grey.transform.Find("ImageAddCoin/Image").GetComponent<Image>().sprite = coinBg[3];
            selfCircle.SetActive(true);
            winOrLoss.transform.Find("ImageBg").GetComponent<Image>().sprite = coinBg[1];
        }
        else
        {
            grey.transform.Find("ImgMoney").GetComponent<Image>().sprite = coinBg[0];
            grey.transform.Find("ImgMoney/Image").GetComponent<Image>().sprite = coinBg[4];
            grey.transform.Find("ImageAddCoin/ImageBg").GetComponent<Image>().sprite = coinBg[0];
            grey.transform.Find("ImageAddCoin/Image").GetComponent<Image>().sprite = coinBg[5];
            selfCircle.SetActive(false);
            winOrLoss.transform.Find("ImageBg").GetComponent<Image>().sprite = coinBg[0];
        }
    }

    /// <summary>
    /// 设置坐下按钮
    /// </summary>
    /// <param name="active">If set to <c>true</c> active.</param>
    public void J_Ctr_ImageSit(bool active)
    {
        // Shows or hides the sit button.
        imgSit.SetActive(active);
    }

    /// <summary>
    /// 玩家进来
    /// </summary>
    /// <param name="member">Member.</param>
    /// <param name="isMyself">If set to <c>true</c> is myself.</param>
    public void PlayerIn(RoomMember member, bool isMyself)
    {
        // Runs the same seat-filling steps as CoverSits.
        grey.SetActive(true);
        string iconString = member.icon;
        int iconID = 0;
        if (iconString == null || (iconString != null && iconString.Length == 0))
        {
            iconID = 0;
        }
        else
        {
            iconID = int.Parse(iconString);
        }
        grey.GetComponent<Image>().sprite = UIManager.GetHeadSprite(iconID);
        playerName.text = member.name;
        myName = member.name;
        LeftSit();
        curChairJeeton = member.jetton;
        playerJetton.text = MoneyFormat.Format(member.jetton);
        if (isMyself)
        {
            grey.transform.Find("ImgMoney").GetComponent<Image>().sprite = coinBg[1];
            grey.transform.Find("ImgMoney/Image").GetComponent<Image>().sprite = coinBg[2];
            grey.transform.Find("ImageAddCoin/ImageBg").GetComponent<Image>().sprite = coinBg[1];
            grey.transform.Find("ImageAddCoin/Image").GetComponent<Image>().sprite = coinBg[3];
            selfCircle.SetActive(true);
            winOrLoss.transform.Find("ImageBg").GetComponent<Image>().sprite = coinBg[1];
        }
        else
        {
            grey.transform.Find("ImgMoney").GetComponent<Image>().sprite = coinBg[0];
            grey.transform.Find("ImgMoney/Image").GetComponent<Image>().sprite = coinBg[4];
            grey.transform.Find("ImageAddCoin/ImageBg").GetComponent<Image>().sprite = coinBg[0];
            grey.transform.Find("ImageAddCoin/Image").GetComponent<Image>().sprite = coinBg[5];
            selfCircle.SetActive(false);
            winOrLoss.transform.Find("ImageBg").GetComponent<Image>().sprite = coinBg[0];
        }
    }

    /// <summary>
    /// 检查摆动状态
    /// </summary>
    private void CheckBanderClothingState()
    {
        // Re-reads the current local position as the anchor that Update holds the banner frame to.
        banderPos = imgBander.transform.localPosition;

    }

    /// <summary>
    /// 开始
    /// </summary>
    void Start()
    {
        // Captures the banner frame's layout position once at start, before Update begins holding
        // it there.
        banderPos = imgBander.transform.localPosition;
    }

    /// <summary>
    /// 获取哈庄位置
    /// </summary>
    /// <returns>The ha position.</returns>
    public Transform GetHaPos()
    {
        // Returns the banner frame only while it is active, otherwise null.
        if (imgBander.gameObject.activeSelf)
            return imgBander.transform;
        return null;
    }

    /// <summary>
    /// 删除自己界面
    /// </summary>
    public void DeleteSelfUI()
    {
        // Stopping coroutines cancels only the delayed badge and win-mark routines; tweens already
        // started by PlayerJettonChange are separate and still finish.
        this.StopAllCoroutines();
        // Restores the chip text from curChairJeeton, which already holds the final amount if a
        // result animation was cut short.
        playerJetton.text = MoneyFormat.Format(curChairJeeton);
        greyMask.SetActive(false);
        mCoin.SetActive(false);
        win.SetActive(false);
        sieveNum.gameObject.SetActive(false);
        sieveNum10.gameObject.SetActive(false);
        winOrLoss.SetActive(false);
        winOrLoss1.SetActive(false);
        addCoinNum.transform.parent.gameObject.SetActive(false);
        imgWait.SetActive(false);
        leftCard.SetActive(false);
        threeA.SetActive(false);
        threeKong.SetActive(false);
        // Puts the card-back cover on all three slots again, ready for the next
        // PlayPointBanderCardMove reveals.
        for (int i = 0; i < 3; i++)
        {
            leftCard.transform.GetChild(i).Find("BigDragCardBack").gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Runs the same tween and format rules as PlayerJettonChange and writes the same
    /// mTablePotChange field.
    /// </summary>
    public void PlayerJettonChange11(long ncurGold, Text bgJetton, bool ColorChange,bool isReset,Callback onFinished = null,long startMoney=0,bool changeColor=false, float changeTime = 0.5f)
    {
        mTablePotChange=DOTween.To(
        (x) =>
        {
            long num1 = (long)Mathf.Floor(x);
            long num = (num1 > 9999999999) ? 9999999999 : num1;
            string s = num.ToString();
                if (ColorChange)
                {
                    s = s.PadLeft(9, '0');
                }
            else if (isReset)
            {
                s = MoneyFormat.Format(num);
            }
            bgJetton.text = s;
            if (onFinished != null)
                onFinished();
        }
        , startMoney, ncurGold, changeTime).OnComplete(() =>
        {
            mTablePotChange =null;
            if (ColorChange)
            {
                bgJetton.text = ncurGold.ToString().PadLeft(9, '0');
            }
            else if(isReset)
            {
                if (changeColor&& ncurGold>0)
                {
                    bgJetton.text = "+" + MoneyFormat.Format(ncurGold);
                }
                else
                {
                    bgJetton.text = MoneyFormat.Format(ncurGold);
                }
             
            }
            else
            {
            bgJetton.text = ncurGold.ToString();
            }
        });
    }

    /// <summary>
    /// 游戏结束
    /// </summary>
    /// <param name="isWin">If set to <c>true</c> is win.</param>
    public void GameOver(bool isWin)
    {
        // Runs the same steps as GameOverStart.
        win.SetActive(isWin);
        StartCoroutine(GameOverHandle());

    }



    /// <summary>
    /// Hides the win mark after 1.5 s unless StopAllCoroutines ends it first.
    /// </summary>
    private IEnumerator GameOverHandle()
    {
        yield return new WaitForSeconds(1.5f);
        win.SetActive(false);
    }

    /// <summary>
    /// 设置银币
    /// </summary>
    /// <param name="coinNum">Coin number.</param>
    public void SetPlayerCoinNum(long coinNum)
    {
        // Updates the stored amount and the text together, with no animation.
        curChairJeeton=coinNum;
        playerJetton.text = MoneyFormat.Format(coinNum);
	}

    /// <summary>
    /// 发牌
    /// </summary>
    /// <param name="card">Card.</param>
    public void PacketCardShow11(int card)
    {
        // Shares cardNum with PacketCardShow, so mixing the two continues the same 0, 1, 2 slot
        // cycle.
        leftCard.transform.GetChild(cardNum).GetComponent<Image>().sprite = UIGame11Root.GetInstance().GetSprite(card);
        if (cardNum >= 2)
        {
            cardNum = 0;
        }
        else
        {
            cardNum++;
        }
    }

    /// <summary>
    /// 左边坐下
    /// </summary>
    private void LeftSit()
    {
       // Hides the sit button, banner frame, both result badges, the added-coin badge and the win
       // mark when a player takes the seat.
       imgSit.SetActive(false);
       imgBander.SetActive(false);
       winOrLoss.SetActive(false);
       winOrLoss1.SetActive(false);
       grey.transform.Find("ImageAddCoin").gameObject.SetActive(false);
       win.SetActive(false);
    }

    /// <summary>
    /// 获取名字
    /// </summary>
    /// <returns>The name.</returns>
	public string Get_Name()
	{
		// Returns the stored name, which is empty after ClearInfoOnLeave.
		return this.myName;
	}

    /// <summary>
    /// 离开的时候清理消息
    /// </summary>
    /// <param name="roomID">Room id.</param>
    /// <param name="chairID">Chair id.</param>
    public void ClearInfoOnLeave(string roomID, int chairID)
    {

        // Empties the seat display and stores the room and seat for a later sit click. Card slots
        // and point images are left to DeleteSelfUI.
        this.grey.SetActive(false);
        this.winOrLoss.SetActive(false);
        this.winOrLoss1.SetActive(false);
        this.grey.GetComponent<Image>().sprite = null;
        this.playerName.text = string.Empty;
        this.curChairJeeton = 0;
        this.mRoomID = roomID;
        // Stored one higher than given, so chair 3 becomes 4 here and goes back to 3 in the sit
        // request.
        this.mChairID = chairID + 1;
        this.myName = string.Empty;


    }

    /// <summary>
    /// Runs the same show, jump and return steps as HaMove and uses the same mInitPos.
    /// </summary>
    public Tween HaMove11(bool isHa, Transform pos,bool ignoreTimeScale=false)
    {
        if (isHa)
        {
            imgBander.gameObject.SetActive(true);
            if (mInitPos == Vector3.zero)
            {
                mInitPos = imgBander.transform.position;
            }
            if (pos != null)
            {
                imgBander.transform.position = pos.position;
            }
            else
            {
                imgBander.transform.position = mInitPos;
            }
            if (ignoreTimeScale)
            {
                return imgBander.GetComponent<RectTransform>().DOMove(mInitPos, 0.0f);
            }
            else
            {
                return   imgBander.GetComponent<RectTransform>().DOMove(mInitPos, 0.0f);
            }
           
        }
        else
        {
            imgBander.gameObject.SetActive(false);
            return null;
        }
    }

    /// <summary>
    /// 左边坐下
    /// </summary>
    private void LeftSit11()
    {
       // Hides the same set of objects as LeftSit.
       imgSit.SetActive(false);
       imgBander.SetActive(false);
       winOrLoss.SetActive(false);
       winOrLoss1.SetActive(false);
       grey.transform.Find("ImageAddCoin").gameObject.SetActive(false);
       win.SetActive(false);
    }

    /// <summary>
    /// Runs the same steps as YingAndShu and starts the non-suffixed ShowAndNewJetton coroutine.
    /// </summary>
    public void YingAndShu11(bool isWin, long winGold, long sheesGold, long nowGold, long chairJeeton)
    {
        mCoin.SetActive(false);
        curChairJeeton= nowGold;
        if (isWin == true)
        {
            winOrLoss.transform.Find("Image").GetComponent<Image>().sprite = arrows[0];
            StartCoroutine(ShowAndNewJetton(true, winGold,nowGold,chairJeeton,nowGold-winGold));
            winOrLoss.transform.Find("Text").GetComponent<Text>().color = Color.green;
        }
        else
        {
            winOrLoss.transform.Find("Image").GetComponent<Image>().sprite = arrows[1];
            StartCoroutine(ShowAndNewJetton(true, sheesGold, nowGold,chairJeeton, nowGold+sheesGold));
            winOrLoss.transform.Find("Text").GetComponent<Text>().color = Color.red;
        }
    }

    /// <summary>
    /// 弹起所有牌
    /// </summary>
    /// <param name="i">The index.</param>
    public void PlayPointBanderCardMove11(int i)
    {
        // Hides the card-back cover on slot i, the same as PlayPointBanderCardMove.
        leftCard.transform.GetChild(i).Find("BigDragCardBack").gameObject.SetActive(false);
    }

    /// <summary>
    /// 直接显示金币变化
    /// </summary>
    /// <param name="addCoin">Add coin.</param>
    /// <param name="nowJeton">Now jeton.</param>
    /// <param name="chairJeton">Chair jeton.</param>
    /// <param name="showNum">If set to <c>true</c> show number.</param>
    /// <param name="flyCoin">If set to <c>true</c> fly coin.</param>
    public void RefreshJetton11(bool addCoin,long nowJeton,long chairJeton,bool showNum=true,bool flyCoin=false)
    {
        // Runs the same steps as RefreshJetton, calling the non-suffixed PlayerJettonChange and
        // AddCoinBg.
        grey.transform.Find("ImageAddCoin").gameObject.SetActive(addCoin);
        long nowjettonNum = 0;
        nowjettonNum =chairJeton;
        if (showNum)
        {
            PlayerJettonChange(nowjettonNum, playerJetton, false, true, null, chairJeton);
            PlayerJettonChange(nowJeton, addCoinNum, false, true, AddCoinBg, 0);
        }
        else
        {
       playerJetton.text = MoneyFormat.Format(nowjettonNum);
       addCoinNum.text =MoneyFormat.Format(nowJeton);
        }
       
    }

    /// <summary>
    /// 保持庄的框位置不变
    /// </summary>
    void Update()
    {
        // Each frame any local move of the banner frame is undone, so positions set by HaMove or
        // tweens last at most until the next Update.
        if (imgBander.transform.localPosition != banderPos)
        {
            imgBander.transform.localPosition = banderPos;
        }
    }

    /// <summary>
    /// 设置庄的框的选中标记
    /// </summary>
    /// <param name="isSelect">If set to <c>true</c> is select.</param>
    public void SetBanderFrameActive(bool isSelect)
    {
        // Shows or hides the banner frame without moving it.
        this.imgBander.SetActive(isSelect);
    }

    /// <summary>
    /// 设置庄的框的选中标记
    /// </summary>
    /// <param name="isSelect">If set to <c>true</c> is select.</param>
    public void SetBanderFrameActive11(bool isSelect)
    {
        // Same as SetBanderFrameActive.
        imgBander.SetActive(isSelect);
    }

    /// <summary>
    /// 获取哈庄位置
    /// </summary>
    /// <returns>The ha position.</returns>
    public Transform GetHaPos11()
    {
        // Same as GetHaPos: the frame while active, otherwise null.
        if (imgBander.gameObject.activeSelf)
            return imgBander.transform;
        return null;
    }

    /// <summary>
    /// 获取玩家金币
    /// </summary>
    /// <returns>The player coin number.</returns>
    public long GetPlayerCoinNum()
    {
        // Returns the stored amount, which can lead the on-screen text while a result animation is
        // running.
        return curChairJeeton;
    }

    /// <summary>
    /// 设置名字
    /// </summary>
    /// <param name="text">Text.</param>
    public void SetName(string text)
    {
        // Same as J_Set_Name: sets only the stored name.
        myName = text;
    }

    /// <summary>
    /// 游戏玩家变化
    /// </summary>
    /// <returns>The and new jetton11.</returns>
    /// <param name="isWin">If set to <c>true</c> is win.</param>
    /// <param name="yingOrShuJeton">Ying or shu jeton.</param>
    /// <param name="lastJeton">Last jeton.</param>
    /// <param name="nowJeton">Now jeton.</param>
    /// <param name="totalJeton">Total jeton.</param>
    private IEnumerator ShowAndNewJetton11(bool isWin,long yingOrShuJeton,long lastJeton,long nowJeton,long totalJeton=0)
    {
        // Runs the same badge layout and count-up as ShowAndNewJetton.
        yield return new WaitForSeconds(1.5f);
    
        win.SetActive(false);
        winOrLoss.SetActive(isWin);
        winOrLoss1.SetActive(isWin);
        winOrLoss.transform.Find("Text").GetComponent<Text>().text = MoneyFormat.Format(yingOrShuJeton);
        float sheewidth=winOrLoss.transform.Find("Text").GetComponent<Text>().preferredWidth;
        winOrLoss.transform.Find("ImageBg").GetComponent<RectTransform>().sizeDelta = new Vector2(sheewidth+50, 26);
        winOrLoss.transform.Find("Image").localPosition = new Vector3(-(sheewidth + 50) / 2+5, 0, 0);

        winOrLoss1.GetComponent<RectTransform>().localScale = new Vector3(0.3f, 0.3f, 0.3f);
        winOrLoss.GetComponent<RectTransform>().localPosition = new Vector3(6.7f, -78, 0);
        winOrLoss1.transform.DOScale(new Vector3(1, 1, 1),1);//飞出
        if(yingOrShuJeton> 0|| nowJeton==0)//赢才需要飘，输就不用了
        winOrLoss.transform.DOLocalMoveY(34, 1).OnComplete(()=> { PlayerJettonChange(lastJeton, playerJetton, false, true, null, totalJeton); });//飘起来
        else
        winOrLoss.transform.DOLocalMoveY(34, 1);//飘起来
    }

    /// <summary>
    /// 弹出金币界面
    /// </summary>
    public void CyclesStakesChip11(int min_Chip, int max_Chip, long gold, int number)
    {
        // Same as CyclesStakesChip.
        GameObject obj = UIManager.OpenBundlePage(UIManager.SaKongStakes, SharedKeys.BandarBundle);
        if (obj != null)
        {
            UIBandarStakesPage bst = obj.GetComponent<UIBandarStakesPage>();
            if (bst != null)
            {
                bst.RefreshStakeBtn(min_Chip, max_Chip, gold, number);
            }
        }
    }

    /// <summary>
    /// 包装牌
    /// </summary>
    private int PacketCard11(int num)
    {
        // Same code ranges and -1 result as PacketCard.
        int resultNum = 0;
        if (num >= 1 && num <= 13)
        {
            resultNum = num; return resultNum;
        }
        if (num >= 17 && num <= 29)
        {
            resultNum = num - 16; return resultNum;
        }
        if (num >= 33 && num <= 45)
        {
            resultNum = num - 32; return resultNum;
        }
        if (num >= 49 && num <= 61)
        {
            resultNum = num - 48; return resultNum;
        }
        Debug.LogError("服务器发送下来的数字为++++++++++++++++++++ " + num);
        return -1;
    }

    /// <summary>
    /// 游戏开始
    /// </summary>
    public void GameBeginRunning11()
    {
        // Same as GameBeginRunning.
        Debug.Log("游戏开始运行");
        leftCard.SetActive(true);
    }

    /// <summary>
    /// 设置坐下按钮
    /// </summary>
    public void J_Ctr_ImageSit11(bool active)
    {
        // Same as J_Ctr_ImageSit.
        imgSit.SetActive(active);
    }

    /// <summary>
    /// 删除自己界面
    /// </summary>
    public void DeleteSelfUI11()
    {
        // Runs the same reset as DeleteSelfUI.
        this.StopAllCoroutines();
        playerJetton.text = MoneyFormat.Format(curChairJeeton);
        greyMask.SetActive(false);
        mCoin.SetActive(false);
        win.SetActive(false);
        sieveNum.gameObject.SetActive(false);
        sieveNum10.gameObject.SetActive(false);
        winOrLoss.SetActive(false);
        winOrLoss1.SetActive(false);
        addCoinNum.transform.parent.gameObject.SetActive(false);
        imgWait.SetActive(false);
        leftCard.SetActive(false);
        threeA.SetActive(false);
        threeKong.SetActive(false);
        for (int i = 0; i < 3; i++)
        {
            leftCard.transform.GetChild(i).Find("BigDragCardBack").gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// 设置银币
    /// </summary>
    public void SetPlayerCoinNum11(long coinNum)
    {
        // Same as SetPlayerCoinNum.
        curChairJeeton = coinNum;
        playerJetton.text = MoneyFormat.Format(coinNum);
    }

    /// <summary>
    /// 设置背景长度
    /// </summary>
    private void AddCoinBg11()
    {
        // Same sizing rule as AddCoinBg.
        float sheewidth = addCoinNum.preferredWidth;
        addCoinNum.transform.parent.Find("ImageBg").GetComponent<RectTransform>().sizeDelta = new Vector2(sheewidth + 50, 26);
        addCoinNum.transform.parent.Find("Image").localPosition = new Vector3(-(sheewidth + 50) / 2 + 5, 0, 0);
    }

    public void SetGreyMask11(bool active)
    {
        // Same as SetGreyMask.
        greyMask.SetActive(active);
    }

    /// <summary>
    /// 显示遮罩
    /// </summary>
    public void ShowWaitGreyMask11(bool isShow)
    {
        // Same as ShowWaitGreyMask and needs at least two children under greyMask.
        imgWait.SetActive(isShow);
        for (int i = 0; i < 2; i++)
        {
            greyMask.transform.GetChild(i).gameObject.SetActive(isShow);//玩家名称和头像
        }
    }

    /// <summary>
    /// 离开的时候清理消息
    /// </summary>
    public void ClearInfoOnLeave11(string roomID, int chairID)
    {
        // Runs the same seat reset as ClearInfoOnLeave, including the plus-one chair index.
        this.grey.SetActive(false);
        this.winOrLoss.SetActive(false);
        this.winOrLoss1.SetActive(false);
        this.grey.GetComponent<Image>().sprite = null;
        this.playerName.text = string.Empty;
        this.curChairJeeton = 0;
        this.mRoomID = roomID;
        this.mChairID = chairID + 1;
        this.myName = string.Empty;
    }

    /// <summary>
    /// 点击坐下按钮
    /// </summary>
    private void OnImageSitClick11()
    {
        // Runs the same request, balance check and take-coin page steps as OnImageSitClick.
        ClientProto.SC_CMD_ROOM_ENTER_body enterInfo = MonoSingleton<LobbyManager>.GetInstance().GetEnterRoomBody();
        ClientProto.CS_OPEN_INPUT_MONEY info = new ClientProto.CS_OPEN_INPUT_MONEY {
            cmd = 87,
            gameid = enterInfo.gameid,
            sitNum = mChairID - 1,
        };
        string json = JsonUtility.ToJson(info);
        LMNetManager.SendRequest(json, false);

        MonoSingleton<SoundManager>.GetInstance().PlayEffect(MonoSingleton<LocManager>.GetInstance().GetSoundName(BanderQSoundId.BANDERQ_UICLICK));

        DaduProto.FixRoomTexasInfo texasInfo = JsonUtility.FromJson<DaduProto.FixRoomTexasInfo>(enterInfo.roomInfo.fixRoomPrivate);

        if (MonoSingleton<LoginManager>.GetInstance().GetAccountBaseInfo().coin < texasInfo.minGold)
        {
            Debug.Log("钱数太少坐不下去");
            UIGame8Root.GetInstance().ShowTips(MonoSingleton<LocManager>.GetInstance().GetText(LanguageId.KEY_GAME4_SITDOWN_MONEY_NOT_ENOUGH));
            return;
        }

        Debug.Log("坐下:" + mChairID);
        MonoSingleton<SoundManager>.GetInstance().PlayEffect(SoundType.GAME2_SITIN);

        GameObject obj = UIManager.OpenBundlePage(UIManager.SaKongBuy, SharedKeys.BandarBundle);

        if (obj != null)
        {
            UITakeCoinPage uibp = obj.GetComponent<UITakeCoinPage>();

            if (uibp != null)
            {
                AccountBaseInfo baseInfo = MonoSingleton<LoginManager>.GetInstance().GetAccountBaseInfo();

                uibp.OpenTakeCoinPage(baseInfo.coin, texasInfo.minGold, baseInfo.coin, "11", mRoomID, UITakeCoinPage.OPENTYPE_SITDOWN, mChairID - 1, false);
            }
        }
    }

    private void Update11()
    {
        // Holds the banner frame at banderPos, the same as Update.
        if (imgBander.transform.localPosition != banderPos)
        {
            imgBander.transform.localPosition = banderPos;
        }
    }

    private void AddSitListener()
    {
        // Adds the same handler as OnEnable; calling this while enabled registers the handler a
        // second time.
        imgSit.GetComponent<Button>().onClick.AddListener(OnImageSitClick);
    }

    private void RemoveSitListener()
    {
        // Removes one registration of the sit handler, as OnDisable does.
        imgSit.GetComponent<Button>().onClick.RemoveListener(OnImageSitClick);
    }

    private void ClearIcon()
    {
        // Clears the head image sprite.
        grey.GetComponent<Image>().sprite = null;
    }

    private void OnDisable()
    {
        // Undoes the registration made in OnEnable.
        imgSit.GetComponent<Button>().onClick.RemoveListener(OnImageSitClick);
    }

    private void OnDestroy()
    {
        // Clears the head image sprite when the seat widget is destroyed.
        grey.GetComponent<Image>().sprite = null;
    }

    /// <summary>
    /// 获取名字
    /// </summary>
    public string GetName()
    {
        // Returns the same stored name as Get_Name.
        return myName;
    }

    /// <summary>
    /// 获取玩家金币
    /// </summary>
    public long GetPlayerCoinNum11()
    {
        // Returns the same stored amount as GetPlayerCoinNum.
        return curChairJeeton;
    }
}
