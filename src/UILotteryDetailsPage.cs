/*
 * Shows the rows of one lottery bet, either a just-sent bet message or a history record, in two
 * scrollable layouts: one under setParent and one under setParentS. A loader (setBetMsg,
 * getOneMoveHistory or their S copies) clears the previous rows. It then records a title row, one
 * row per bet and a money-summary row at fixed offsets in itemY, and sizes both contents, without
 * creating any GameObjects itself. Each frame Update runs the checker of one or both layouts; a
 * checker takes pooled or new prefab instances for records inside its add window, fills and places
 * them, and hands records that left the delete window back to that layout's pool. The checkers
 * read shared state to fill rows: isBet, title, strRef, myTotalBet and the free-game total.
 */
using UnityEngine;
using UnityEngine.UI;
using ClientProto;
using System.Collections.Generic;
using DG.Tweening;
using LotteryProto;

/// <summary>
/// OnEnable wires the close buttons of both layouts and OnDisable unwires them and empties both
/// pools. Before any loader has run, the record lists are empty and the per-frame checkers do
/// nothing.
/// </summary>
public class UILotteryDetailsPage : MonoBehaviour
{
    /// <summary>
    /// Row prefabs for the setParent layout. Index 0 is the title row; the checkers pick higher
    /// indices from a record's typeIndex (1 for typeIndex up to 2, otherwise typeIndex - 1), so the
    /// array must reach that index.
    /// </summary>
    [SerializeField]
    public GameObject[] objItem;
    [SerializeField]
    private UnityEngine.UI.Button close = null;
    /// <summary>
    /// Content of the setParent layout: its localPosition.y is the scroll offset the checkers read,
    /// and the loaders set its sizeDelta.
    /// </summary>
    [SerializeField]
    private GameObject setParent = null;
    /// <summary>
    /// Prefab cloned for both the money-summary row and the extra free-game total row of the
    /// setParent layout.
    /// </summary>
    [SerializeField]
    protected GameObject totalText = null;
    /// <summary>
    /// Set to "Transaction Details" by the bet loaders and to "Details of Bet" by the history
    /// loaders.
    /// </summary>
    [SerializeField]
    private Text titleTxt = null;

    /// <summary>
    /// Row prefabs for the setParentS layout, indexed the same way as objItem.
    /// </summary>
    [SerializeField]
    public GameObject[] objItemS = null;
    [SerializeField]
    private UnityEngine.UI.Button closeS = null;
    /// <summary>
    /// Content of the setParentS layout; its localPosition.y drives CheckCoinHalfPoint and
    /// CheckItemWithContentPositionYS.
    /// </summary>
    [SerializeField]
    private GameObject setParentS = null;
    /// <summary>
    /// Prefab cloned for the money row and the free-game total row of the setParentS layout.
    /// </summary>
    [SerializeField]
    protected GameObject totalTextS = null;
    [SerializeField]
    private Text titleTxtS = null;

    /// <summary>
    /// Holds the last message passed to setBetMsg or setBetMsgS.
    /// </summary>
    private SC_SUBS_SEND_BET gameMsgS = new SC_SUBS_SEND_BET();

    private Dictionary<int, GameObject> gameObj = new Dictionary<int, GameObject>();

    private int itemH;
    /// <summary>
    /// Sum of the actual bet amounts of the last loaded message. Each title row prints it after
    /// "Total Bet: ", so a loader must run before a title row is shown.
    /// </summary>
    private long myTotalBet;
    /// <summary>
    /// Scratch reference to the row object a checker is filling; it is overwritten for every
    /// record.
    /// </summary>
    private GameObject perableobj;
    private int curCountr;
    /// <summary>
    /// True after a bet loader and false after a history loader. It makes the checkers fill bet
    /// rows with setBet and the record's oneBetInfo, or with setMove and the shared title header.
    /// </summary>
    private bool isBet;
    /// <summary>
    /// Set from isFreems by the history loaders. The first setParent checker that shows the money
    /// row clears it, so the setParent total row is built at most once per record.
    /// </summary>
    private bool isGamef;
    /// <summary>
    /// isGamef of the layout under setParentS, so that each layout builds its own free-game total row.
    /// </summary>
    private bool isGamefS;
    /// <summary>
    /// Free-game winnings of the last history record. Each positive win is divided by 10000 with
    /// long division before it is added.
    /// </summary>
    private long total;
    /// <summary>
    /// Scratch records built by the loaders; each layout gets its own instance of every row.
    /// </summary>
    private ItemBetList betListOneCell;
    private ItemBetList betListOneCellV;
    /// <summary>
    /// Chosen in Start; it decides whether Update drives one layout or both.
    /// </summary>
    private bool isGame40Page;
    /// <summary>
    /// Reference text copied from the last message and written into TextRef of each title row.
    /// </summary>
    private string strRef = string.Empty;

    /// <summary>Free-game total rows built for the record shown. ClearRows destroys them.</summary>
    private List<GameObject> gameObjList = new List<GameObject>();

    private CoinMsg his123 = new CoinMsg();


    public struct addBet123
    {
        public int INmaxBetAmount;
        public int INminBetAmount;
        public long LLmaxOneBet;
        public string STbetTime;
        public long LLdisc;
        public int INpayOutId;
        public int INthanCash;
        public int INwinLose;
        public int INisPayment;
        public long win;
    }

    /// <summary>
    /// Header data for a history view. getAwardItem fills only countryType, roomType, periode and
    /// STdate, so the other fields stay at their defaults.
    /// </summary>
    /// <summary>
    /// Layout data of a details row: its type index (above 0 for a typed row).
    /// </summary>
    public struct DetailItemInfo
    {
        public int typeIndex;
    }

    /// <summary>
    /// Title source for history views. setOneMove reads only countryType, roomType, periode and
    /// STdate from it.
    /// </summary>
    public struct AwardItem
    {
        public int countryType;
        public int roomType;
        public int INmaxBetAmount;
        public string periode;
        public string STbetTime;
        public int INpayOutId;
        public int INthanCash;
        public int INwinLose;
        public int INisPayment;
        public long LLmaxOneBet;
        public int INwinMultiply;
        public long LLwinScore;
        public string STdate;
    }






    /// <summary>
    /// Row records of the setParent layout in top-to-bottom order, index-aligned with itemY. A
    /// record's itemObj is set while a row object is shown for it and is null once the object goes
    /// back to the pool.
    /// </summary>
    private List<ItemBetList> itemBetList = new List<ItemBetList>();
    /// <summary>
    /// Separate records for the setParentS layout, so each layout tracks and releases its own row
    /// objects.
    /// </summary>
    private List<ItemBetList> itemBetListV = new List<ItemBetList>();
    /// <summary>
    /// Window offsets are all added to the content's local y (cha). A record is considered for
    /// showing only while its y is below cha + 800. The add loop stops after the first record whose
    /// y is above cha + 1600.
    /// </summary>
    private float notShowTopLenght = 800;
    private float notShowBttomLenght = 1600;
    /// <summary>
    /// Add window: a record without an object is shown when its top or bottom falls between cha +
    /// 600 and cha - 1000, e.g. 1000 and -600 when cha is 400.
    /// </summary>
    private float addTopLength = 600;
    private float addBottomLength = -1000;
    /// <summary>
    /// Release window: a shown record is returned to its pool only when neither its top nor its
    /// bottom is between cha + 800 and cha - 1200. This leaves a 200-unit margin beyond the add
    /// window on each side.
    /// </summary>
    private float deleteTopLenght = 800;
    private float deleteBottomLenght = -1200;
    /// <summary>
    /// Status text handed to setBet for every bet row; the bet loaders replace it with the
    /// message's statusWord.
    /// </summary>
    private string betStatusWord = "Pending";
    /// <summary>
    /// Anchored Y of each row, 62 below the record's y: -62 for the title, then -178, -278 and so
    /// on.
    /// </summary>
    private List<int> itemY = new List<int>();
    private List<int> itemIndex = new List<int>();
    List<GameObject> gameItem = new List<GameObject>();
    /// <summary>
    /// Prefab and pool index computed by the checkers for ordinary rows; it is overwritten each
    /// time.
    /// </summary>
    int roomType = 1;
    /// <summary>
    /// Pools of the two layouts, keyed by row kind: itemPool for setParent, itemPoolS for setParentS.
    /// </summary>
    private LotteryItemPool itemPool = new LotteryItemPool();
    private LotteryItemPool itemPoolS = new LotteryItemPool();
    /// <summary>
    /// Header of the last history record, filled by getAwardItem and read by the title row when
    /// isBet is false.
    /// </summary>
    private AwardItem title = new AwardItem();




    /// <summary>
    /// Runs every frame. On a Game40 page only one layout is driven: the setParent checker
    /// CheckCoinHalfPointV when the Screen preference is 1, otherwise the setParentS checker
    /// CheckCoinHalfPoint. A missing key reads as 0 and so selects setParentS. Elsewhere both run,
    /// setParent first.
    /// </summary>
    private void Update()
    {
        if (isGame40Page)
        {
            if (PlayerPrefs.GetInt("Screen") == 1)
            {
                CheckCoinHalfPointV();
            }
            else
            {
                CheckCoinHalfPoint();
            }
        }
        else
        {
            CheckCoinHalfPointV();
            CheckCoinHalfPoint();
        }

    }

    /// <summary>
    /// Destroys the rows built for the previous message and forgets its layout, so that a second
    /// message on the same page starts from an empty content.
    /// </summary>
    private void ClearRows()
    {
        // Only records that currently hold an object are destroyed here; objects already released
        // to a pool have itemObj null and are skipped by these loops.
        foreach (ItemBetList row in itemBetList)
        {
            if (row.itemObj != null)
            {
                Destroy(row.itemObj);
            }
        }
        foreach (ItemBetList row in itemBetListV)
        {
            if (row.itemObj != null)
            {
                Destroy(row.itemObj);
            }
        }
        // Free-game total rows never go through a pool, so they are destroyed directly.
        foreach (GameObject row in gameObjList)
        {
            Destroy(row);
        }
        itemBetList.Clear();
        itemBetListV.Clear();
        gameObjList.Clear();
        // Clearing itemY makes the loader's offsets start again at index 0, which keeps them
        // aligned with the freshly filled record lists.
        itemY.Clear();
    }

    /// <summary>
    /// Records the rows of a just-sent bet for both layouts, with the same steps as setBetMsg.
    /// betLists must hold at least one entry, because the title row and the pool type of every bet
    /// row come from betLists[0].
    /// </summary>
    public void setBetMsgS(SC_SUBS_SEND_BET gameBet)
    {
        Debug.Log("接收押注信息");
        // Checkers read this flag when they later fill rows, so it must be set before the first
        // frame after loading.
        isBet = true;
        titleTxt.text = "Transaction Details";
        titleTxtS.text = "Transaction Details";

        // Rows from a previous message are destroyed and the pool emptied before the new rows
        // are recorded.
        itemPool.AddPool();
        itemPoolS.AddPool();
        ClearRows();

        gameMsgS = gameBet;
        strRef = gameBet.strRef;
        // Kept for setBet, which every bet row receives when it is shown.
        betStatusWord = gameBet.statusWord;
        // rowHight tracks itemY and pos tracks each record's y. They start 62 apart and both move
        // by 116 after the title row and by 100 after every later row.
        int rowHight = -62;
        float pos = 0;
        itemY.Add(rowHight);
        rowHight -= 116;


        // The title record carries the first bet, whose oneBetInfo supplies the header text and
        // the room child to show.
        betListOneCell = new ItemBetList(pos, gameBet.betLists[0], LotteryItemPool.PoolType.Title);
        betListOneCellV = new ItemBetList(pos, gameBet.betLists[0], LotteryItemPool.PoolType.Title);
        pos -= 116;
        itemBetList.Add(betListOneCell);
        itemBetListV.Add(betListOneCellV);

        long allBet = 0;
        long allDisc = 0;
        long allBetAct = 0;
        // With n bets the records are the title at y 0, bets at -116, -216, ..., and the money row
        // at -116 - 100n.
        for (int i = 0; i < gameBet.betLists.Length; i++)
        {
            itemY.Add(rowHight);
            rowHight -= 100;
            // All bet rows share the first bet's room type. Room types 1 and 2 give pool type 1
            // and higher ones give roomType - 1, e.g. roomType 6 gives 5.
            betListOneCell = new ItemBetList(pos, gameBet.betLists[i], (LotteryItemPool.PoolType)(gameBet.betLists[0].roomType <= 2 ? 1 : (gameBet.betLists[0].roomType - 1)));
            betListOneCellV = new ItemBetList(pos, gameBet.betLists[i], (LotteryItemPool.PoolType)(gameBet.betLists[0].roomType <= 2 ? 1 : (gameBet.betLists[0].roomType - 1)));
            // Totals are summed over every bet, the first one included, and end up in the money
            // record.
            allBet += gameBet.betLists[i].betJetton;
            allBetAct += gameBet.betLists[i].betActualJetton;
            allDisc += gameBet.betLists[i].disc;
            itemBetList.Add(betListOneCell);
            itemBetListV.Add(betListOneCellV);
            pos -= 100;
        }
        // The title row prints the actual-bet sum, not allBet.
        myTotalBet = allBetAct;
        // typeIndex -1 is how the checkers recognise the money record.
        betListOneCell = new ItemBetList(pos, allBet, allDisc, allBetAct, -1, LotteryItemPool.PoolType.Money);
        betListOneCellV = new ItemBetList(pos, allBet, allDisc, allBetAct, -1, LotteryItemPool.PoolType.Money);
        itemBetList.Add(betListOneCell);
        itemBetListV.Add(betListOneCellV);
        pos -= 100;
        itemY.Add(rowHight);
        rowHight -= 100;

        // The content height is 120 more than the distance down to rowHight. With n bets rowHight
        // ends at -278 - 100n, so the height is 398 + 100n, e.g. 698 for three bets. Both layouts
        // get the same size and a width of 596.
        setParentS.GetComponent<RectTransform>().sizeDelta = new Vector2(596, ((rowHight - 120) * -1));
        setParent.GetComponent<RectTransform>().sizeDelta = new Vector2(596, ((rowHight - 120) * -1));
    }

    /// <summary>
    /// Records the rows of one history record for both layouts, with the same steps as
    /// getOneMoveHistory. betDetail must hold at least one entry, since the title record is built
    /// from betDetail[0].
    /// </summary>
    public void getOneMoveHistoryS(oneMoveListHistory_Lottery oneMove, bool isTrend, bool isFreems)
    {
        Debug.Log("接收历史信息");

        titleTxt.text = "Details of Bet";
        titleTxtS.text = "Details of Bet";


        // With isBet false, bet rows are filled through setMove and the title row through the
        // title header.
        isBet = false;
        itemPool.AddPool();
        itemPoolS.AddPool();
        ClearRows();
        strRef = oneMove.strRef;
        // Each layout keeps its own flag, because each builds its own free-game total row and
        // clears only its own flag.
        isGamef = isFreems;
        isGamefS = isFreems;
        // Reset so that wins of a previous record are not carried over.
        total = 0;
        int rowHight = -62;
        float pos = 0;
        itemY.Add(rowHight);
        rowHight -= 116;
        // Only countryType, roomType, periode and the date are copied into the header.
        title = getAwardItem(oneMove);
        betListOneCell = new ItemBetList(pos, oneMove.betDetail[0], oneMove.roomType, LotteryItemPool.PoolType.Title);
        betListOneCellV = new ItemBetList(pos, oneMove.betDetail[0], oneMove.roomType, LotteryItemPool.PoolType.Title);
        pos -= 116;
        itemBetList.Add(betListOneCell);
        itemBetListV.Add(betListOneCellV);

        long allBet = 0;
        long allDisc = 0;
        long allBetAct = 0;
        for (int i = 0; i < oneMove.betDetail.Length; i++)
        {
            itemY.Add(rowHight);
            rowHight -= 100;
            // Pool type comes from the record's roomType for every row: 1 for room types up to 2,
            // otherwise roomType - 1.
            betListOneCell = new ItemBetList(pos, oneMove.betDetail[i], oneMove.roomType, (LotteryItemPool.PoolType)(oneMove.roomType <= 2 ? 1 : (oneMove.roomType - 1)));
            betListOneCellV = new ItemBetList(pos, oneMove.betDetail[i], oneMove.roomType, (LotteryItemPool.PoolType)(oneMove.roomType <= 2 ? 1 : (oneMove.roomType - 1)));
            allBet += oneMove.betDetail[i].betJetton;
            allBetAct += oneMove.betDetail[i].actualBetJetton;
            allDisc += oneMove.betDetail[i].disc;
            itemBetList.Add(betListOneCell);
            itemBetListV.Add(betListOneCellV);
            pos -= 100;
            // Only positive wins count, each truncated by the long division. Wins of 15000 and
            // 25000 add 1 + 2 = 3, and a win of 9999 adds 0.
            if (isFreems)
            {
                if (oneMove.betDetail[i].win > 0)
                {
                    total += oneMove.betDetail[i].win / 10000;
                }
            }
        }
        myTotalBet = allBetAct;
        betListOneCell = new ItemBetList(pos, allBet, allDisc, allBetAct, -1, LotteryItemPool.PoolType.Money);
        betListOneCellV = new ItemBetList(pos, allBet, allDisc, allBetAct, -1, LotteryItemPool.PoolType.Money);
        itemBetList.Add(betListOneCell);
        itemBetListV.Add(betListOneCellV);
        pos -= 100;
        itemY.Add(rowHight);
        rowHight -= 100;

        // Same sizing as the bet loaders: 398 + 100 for each bet detail.
        setParentS.GetComponent<RectTransform>().sizeDelta = new Vector2(596, ((rowHight - 120) * -1));
        setParent.GetComponent<RectTransform>().sizeDelta = new Vector2(596, ((rowHight - 120) * -1));
    }

    /// <summary>
    /// Chooses a font size from an amount. Above 10,000,000 gives 28, above 1,000,000 gives 34 and
    /// anything else gives 40. The limits are exclusive, so exactly 1,000,000 gives 40 and exactly
    /// 10,000,000 gives 34.
    /// </summary>
    public void setStrForInterge(Text withTxt, long withMsg)
    {
        if (withMsg > 10000000)
        {
            withTxt.fontSize = 28;
            withTxt.fontSize = 28;
            withTxt.fontSize = 28;
        }
        else if (withMsg > 1000000)
        {
            withTxt.fontSize = 34;
            withTxt.fontSize = 34;
            withTxt.fontSize = 34;
        }
        else
        {
            withTxt.fontSize = 40;
            withTxt.fontSize = 40;
            withTxt.fontSize = 40;
        }
    }

    /// <summary>
    /// Records the rows of a history record for both layouts, with the same steps as
    /// getOneMoveHistoryS.
    /// </summary>
    public void getOneMoveHistory(oneMoveListHistory_Lottery oneMove, bool isTrend, bool isFreems)
    {
        Debug.Log("接收历史信息");

        titleTxt.text = "Details of Bet";
        titleTxtS.text = "Details of Bet";


        isBet = false;
        itemPool.AddPool();
        itemPoolS.AddPool();
        // Rows of the previous message are destroyed before the new records replace them.
        ClearRows();
        strRef = oneMove.strRef;
        isGamef = isFreems;
        isGamefS = isFreems;
        total = 0;
        int rowHight = -62;
        float pos = 0;
        itemY.Add(rowHight);
        rowHight -= 116;
        title = getAwardItem(oneMove);
        betListOneCell = new ItemBetList(pos, oneMove.betDetail[0], oneMove.roomType, LotteryItemPool.PoolType.Title);
        betListOneCellV = new ItemBetList(pos, oneMove.betDetail[0], oneMove.roomType, LotteryItemPool.PoolType.Title);
        pos -= 116;
        itemBetList.Add(betListOneCell);
        itemBetListV.Add(betListOneCellV);

        long allBet = 0;
        long allDisc = 0;
        long allBetAct = 0;
        for (int i = 0; i < oneMove.betDetail.Length; i++)
        {
            itemY.Add(rowHight);
            rowHight -= 100;
            betListOneCell = new ItemBetList(pos, oneMove.betDetail[i], oneMove.roomType, (LotteryItemPool.PoolType)(oneMove.roomType <= 2 ? 1 : (oneMove.roomType - 1)));
            betListOneCellV = new ItemBetList(pos, oneMove.betDetail[i], oneMove.roomType, (LotteryItemPool.PoolType)(oneMove.roomType <= 2 ? 1 : (oneMove.roomType - 1)));
            allBet += oneMove.betDetail[i].betJetton;
            allBetAct += oneMove.betDetail[i].actualBetJetton;
            allDisc += oneMove.betDetail[i].disc;
            itemBetList.Add(betListOneCell);
            itemBetListV.Add(betListOneCellV);
            pos -= 100;
            // The free-game total only accumulates when isFreems is true; otherwise total stays 0
            // and no total row is built because isGamef is false.
            if (isFreems)
            {
                if (oneMove.betDetail[i].win > 0)
                {
                    total += oneMove.betDetail[i].win / 10000;
                }
            }
        }
        // The title row shows this actual-bet sum as "Total Bet".
        myTotalBet = allBetAct;
        betListOneCell = new ItemBetList(pos, allBet, allDisc, allBetAct, -1, LotteryItemPool.PoolType.Money);
        betListOneCellV = new ItemBetList(pos, allBet, allDisc, allBetAct, -1, LotteryItemPool.PoolType.Money);
        itemBetList.Add(betListOneCell);
        itemBetListV.Add(betListOneCellV);
        pos -= 100;
        itemY.Add(rowHight);
        rowHight -= 100;

        // Content height 398 + 100 for each detail; e.g. one detail gives 498.
        setParentS.GetComponent<RectTransform>().sizeDelta = new Vector2(596, ((rowHight - 120) * -1));
        setParent.GetComponent<RectTransform>().sizeDelta = new Vector2(596, ((rowHight - 120) * -1));
    }

    /// <summary>
    /// Same thresholds and font sizes as setStrForInterge: 28, 34 or 40.
    /// </summary>
    public void setStrForInteger(Text withTxt, long withMsg)
    {
        if (withMsg > 10000000)
        {
            withTxt.fontSize = 28;
            withTxt.fontSize = 28;
            withTxt.fontSize = 28;
        }
        else if (withMsg > 1000000)
        {
            withTxt.fontSize = 34;
            withTxt.fontSize = 34;
            withTxt.fontSize = 34;
        }
        else
        {
            withTxt.fontSize = 40;
            withTxt.fontSize = 40;
            withTxt.fontSize = 40;
        }
    }

    /// <summary>
    /// Drives the setParentS layout from itemBetListV. One pass shows records that entered the add
    /// window and a second pass releases shown records that left the delete window to itemPoolS.
    /// Rows are placed at x 298, half the 596 content width, and title text uses size 17. Money
    /// texts here keep the prefab's font size.
    /// </summary>
    private void CheckCoinHalfPoint()
    {
        // Scroll offset of the content; all windows move with it. With cha 0 rows are added
        // between 600 and -1000 and released outside 800 and -1200.
        float cha = setParentS.transform.localPosition.y;
        float notShowTop = cha + notShowTopLenght;
        // Stored negated so the stop test can compare -y. The add loop therefore stops after the
        // first record whose y is above cha + 1600, e.g. when cha is -2000 it stops after record 0
        // at y 0.
        float notShowBotttom = (cha + notShowBttomLenght) * -1;
        bool aloowAdd = false;
        for (int i = 0; i < itemBetListV.Count; i++)
        {
            // Records that already hold an object are skipped, so a row is never filled twice
            // while it stays shown.
            if (itemBetListV[i].y < notShowTop && itemBetListV[i].itemObj == null)
            {
                aloowAdd = false;
                if (itemBetListV[i].IsTopInRange(cha + addTopLength, cha + addBottomLength))
                {
                    aloowAdd = true;
                }
                if (itemBetListV[i].IsBottomInRange(cha + addTopLength, cha + addBottomLength))
                {
                    aloowAdd = true;
                }
                if (aloowAdd)
                {
                    // The money record, made with typeIndex -1 by the loaders.
                    if (itemBetListV[i].typeIndex == -1)
                    {
                        // A pooled object is reused when one is available. Otherwise a new clone
                        // is registered with the pool and the row takes its object from the pool
                        // call.
                        perableobj = itemPoolS.GetPoolObject(LotteryItemPool.PoolType.Money);
                        if (perableobj == null)
                        {
                            perableobj = Instantiate(totalTextS, setParentS.transform);
                            itemPoolS.AddPool(perableobj, LotteryItemPool.PoolType.Money);
                            perableobj = itemPoolS.GetPoolObject(LotteryItemPool.PoolType.Money);
                        }
                        // The money row prints the record's myId, opId and count in TextBet,
                        // TextDis and TextSub.
                        perableobj.transform.Find("TextBet").GetComponent<Text>().text = MoneyFormat.Format(itemBetListV[i].myId);
                        perableobj.transform.Find("TextDis").GetComponent<Text>().text = MoneyFormat.Format(itemBetListV[i].opId);
                        perableobj.transform.Find("TextSub").GetComponent<Text>().text = MoneyFormat.Format(itemBetListV[i].count);

                        // The flag is cleared before the extra row is built, so later frames skip
                        // this block. The row sits 100 below the money row and is tracked in
                        // gameObjList rather than a pool. It stays until ClearRows, even after the
                        // money row is released.
                        if (isGamefS)
                        {
                            isGamefS = false;
                            GameObject gameIteMa = Instantiate(totalTextS, setParentS.transform);
                            gameObjList.Add(gameIteMa);
                            gameIteMa.transform.Find("TextBet").gameObject.SetActive(false);
                            gameIteMa.transform.Find("TextDis").GetComponent<Text>().text = ("Total :");
                            gameIteMa.transform.Find("TextSub").GetComponent<Text>().text = MoneyFormat.Format(total);

                            // Green when the free-game total is positive, red when it is zero or
                            // less.
                            if (total > 0)
                            {
                                gameIteMa.transform.Find("TextSub").GetComponent<Text>().color = new Color(0.24f, 0.6f, 0f, 1);
                            }
                            else
                            {
                                gameIteMa.transform.Find("TextSub").GetComponent<Text>().color = new Color(0.87f, 0.18f, 0.18f, 1f);
                            }
                            (gameIteMa.GetComponent<RectTransform>()).anchoredPosition = new Vector2(298, (itemY[i] - 100));
                            gameIteMa.SetActive(true);
                        }
                    }
                    else if (itemBetListV[i].itemType == LotteryItemPool.PoolType.Title)
                    {
                        perableobj = itemPoolS.GetPoolObject(LotteryItemPool.PoolType.Title);

                        if (perableobj == null)
                        {
                            perableobj = Instantiate(objItemS[0], setParentS.transform);
                            itemPoolS.AddPool(perableobj, LotteryItemPool.PoolType.Title);
                            perableobj = itemPoolS.GetPoolObject(LotteryItemPool.PoolType.Title);
                        }
                        // The title prefab must have at least four children. Children 0 to 3 are
                        // switched off and then only the one getItemRoomGl picks is switched on,
                        // e.g. roomType 11 shows child 3.
                        for (int j = 0; j < 4; j++)
                        {
                            perableobj.transform.GetChild(j).gameObject.SetActive(false);
                        }
                        // A bet view takes the header from the record's own bet; a history view
                        // takes it from title.
                        if (isBet)
                        {
                            setOneMove(perableobj, itemBetListV[i].oneBetInfo, 17);
                            perableobj.transform.GetChild(getItemRoomGl(itemBetListV[i].oneBetInfo.roomType)).gameObject.SetActive(true);
                        }
                        else
                        {
                            setOneMove(perableobj, title, 17);
                            perableobj.transform.GetChild(getItemRoomGl(title.roomType)).gameObject.SetActive(true);
                        }
                    }
                    else
                    {

                        // The prefab index is 1 for typeIndex up to 2 and typeIndex - 1 above,
                        // e.g. typeIndex 4 takes objItemS[3] and pool type 3.
                        roomType = itemBetListV[i].typeIndex <= 2 ? 1 : itemBetListV[i].typeIndex - 1;
                        perableobj = itemPoolS.GetPoolObject((LotteryItemPool.PoolType)roomType);


                        if (perableobj == null)
                        {
                            perableobj = Instantiate(objItemS[roomType], setParentS.transform);
                            itemPoolS.AddPool(perableobj, (LotteryItemPool.PoolType)roomType);
                            perableobj = itemPoolS.GetPoolObject((LotteryItemPool.PoolType)roomType);
                        }
                        // setMove gets the current isGamefS. After the money row has been shown
                        // the flag is false, so rows shown after that receive false.
                        if (isBet)
                        {
                            (perableobj.GetComponent<LotteryDetailsScrollerCellScript>()).setBet(itemBetListV[i].oneBetInfo, betStatusWord);
                        }
                        else
                        {
                            (perableobj.GetComponent<LotteryDetailsScrollerCellScript>()).setMove(itemBetListV[i].historyLottery, title.roomType, false,isGamefS);
                        }
                    }

                    // Storing the object lets the release pass find it and stops the add pass from
                    // filling this record again.
                    itemBetListV[i].itemObj = perableobj;
                    (perableobj.GetComponent<RectTransform>()).anchoredPosition = new Vector2(298, itemY[i]);
                    perableobj.transform.localScale = new Vector3(1, 1, 1);
                    perableobj.gameObject.SetActive(true);
                }
            }
            // The stop test runs after the record is handled, so the record that triggers it is
            // still processed.
            if (itemBetListV[i].y * -1 < notShowBotttom)
            {
                break;
            }
        }
        // Release pass over the same records.
        bool aloowDe = false;
        bool isHaves = false;
        // Shown records are expected to form one run. The loop skips records before the first
        // shown one and stops at the first record without an object after it.
        for (int i = 0; i < itemBetListV.Count; i++)
        {
            if (itemBetListV[i].itemObj != null)
            {
                isHaves = true;
                aloowDe = true;
                // A shown row is kept while its top or its bottom is still inside the delete
                // window.
                if (itemBetListV[i].IsTopInRange(cha + deleteTopLenght, cha + deleteBottomLenght))
                {
                    aloowDe = false;
                }
                if (itemBetListV[i].IsBottomInRange(cha + deleteTopLenght, cha + deleteBottomLenght))
                {
                    aloowDe = false;
                }
                if (aloowDe)
                {
                    itemBetListV[i].itemObj.SetActive(false);

                    // The object goes back under its record's itemType, and itemObj is cleared so
                    // the add pass can show the record again later.
                    itemPoolS.AddPool(itemBetListV[i].itemObj, itemBetListV[i].itemType);
                    itemBetListV[i].itemObj = null;
                }
            }
            else
            {
                if (isHaves)
                {
                    break;
                }
            }
        }



    }

    /// <summary>
    /// Same add and release passes as CheckCoinHalfPoint, for itemBetListV on setParentS with x 298
    /// and title size 17.
    /// </summary>
    private void CheckItemWithContentPositionYS()
    {
        float cha = setParentS.transform.localPosition.y;
        float notShowTop = cha + notShowTopLenght;
        float notShowBotttom = (cha + notShowBttomLenght) * -1;
        bool aloowAdd = false;
        for (int i = 0; i < itemBetListV.Count; i++)
        {
            if (itemBetListV[i].y < notShowTop && itemBetListV[i].itemObj == null)
            {
                aloowAdd = false;
                if (itemBetListV[i].IsTopInRange(cha + addTopLength, cha + addBottomLength))
                {
                    aloowAdd = true;
                }
                if (itemBetListV[i].IsBottomInRange(cha + addTopLength, cha + addBottomLength))
                {
                    aloowAdd = true;
                }
                if (aloowAdd)
                {
                    // typeIndex -1 selects the money row, which is filled from totalTextS.
                    if (itemBetListV[i].typeIndex == -1)
                    {
                        perableobj = itemPoolS.GetPoolObject(LotteryItemPool.PoolType.Money);
                        if (perableobj == null)
                        {
                            perableobj = Instantiate(totalTextS, setParentS.transform);
                            itemPoolS.AddPool(perableobj, LotteryItemPool.PoolType.Money);
                            perableobj = itemPoolS.GetPoolObject(LotteryItemPool.PoolType.Money);
                        }
                        perableobj.transform.Find("TextBet").GetComponent<Text>().text = MoneyFormat.Format(itemBetListV[i].myId);
                        perableobj.transform.Find("TextDis").GetComponent<Text>().text = MoneyFormat.Format(itemBetListV[i].opId);
                        perableobj.transform.Find("TextSub").GetComponent<Text>().text = MoneyFormat.Format(itemBetListV[i].count);

                        // Builds the setParentS free-game total row once per record, 100 below the
                        // money row.
                        if (isGamefS)
                        {
                            isGamefS = false;
                            GameObject gameIteMa = Instantiate(totalTextS, setParentS.transform);
                            gameObjList.Add(gameIteMa);
                            gameIteMa.transform.Find("TextBet").gameObject.SetActive(false);
                            gameIteMa.transform.Find("TextDis").GetComponent<Text>().text = ("Total :");
                            gameIteMa.transform.Find("TextSub").GetComponent<Text>().text = MoneyFormat.Format(total);

                            if (total > 0)
                            {
                                gameIteMa.transform.Find("TextSub").GetComponent<Text>().color = new Color(0.24f, 0.6f, 0f, 1);
                            }
                            else
                            {
                                gameIteMa.transform.Find("TextSub").GetComponent<Text>().color = new Color(0.87f, 0.18f, 0.18f, 1f);
                            }
                            (gameIteMa.GetComponent<RectTransform>()).anchoredPosition = new Vector2(298, (itemY[i] - 100));
                            gameIteMa.SetActive(true);
                        }
                    }
                    else if (itemBetListV[i].itemType == LotteryItemPool.PoolType.Title)
                    {
                        perableobj = itemPoolS.GetPoolObject(LotteryItemPool.PoolType.Title);

                        if (perableobj == null)
                        {
                            perableobj = Instantiate(objItemS[0], setParentS.transform);
                            itemPoolS.AddPool(perableobj, LotteryItemPool.PoolType.Title);
                            perableobj = itemPoolS.GetPoolObject(LotteryItemPool.PoolType.Title);
                        }
                        for (int j = 0; j < 4; j++)
                        {
                            perableobj.transform.GetChild(j).gameObject.SetActive(false);
                        }
                        if (isBet)
                        {
                            setOneMove(perableobj, itemBetListV[i].oneBetInfo, 17);
                            perableobj.transform.GetChild(getItemRoomGl(itemBetListV[i].oneBetInfo.roomType)).gameObject.SetActive(true);
                        }
                        else
                        {
                            setOneMove(perableobj, title, 17);
                            perableobj.transform.GetChild(getItemRoomGl(title.roomType)).gameObject.SetActive(true);
                        }
                    }
                    else
                    {

                        // Same prefab index rule as in CheckCoinHalfPoint: 1 for typeIndex up to
                        // 2, else typeIndex - 1.
                        roomType = itemBetListV[i].typeIndex <= 2 ? 1 : itemBetListV[i].typeIndex - 1;
                        perableobj = itemPoolS.GetPoolObject((LotteryItemPool.PoolType)roomType);


                        if (perableobj == null)
                        {
                            perableobj = Instantiate(objItemS[roomType], setParentS.transform);
                            itemPoolS.AddPool(perableobj, (LotteryItemPool.PoolType)roomType);
                            perableobj = itemPoolS.GetPoolObject((LotteryItemPool.PoolType)roomType);
                        }
                        if (isBet)
                        {
                            (perableobj.GetComponent<LotteryDetailsScrollerCellScript>()).setBet(itemBetListV[i].oneBetInfo, betStatusWord);
                        }
                        else
                        {
                            (perableobj.GetComponent<LotteryDetailsScrollerCellScript>()).setMove(itemBetListV[i].historyLottery, title.roomType, false, isGamefS);
                        }
                    }

                    itemBetListV[i].itemObj = perableobj;
                    (perableobj.GetComponent<RectTransform>()).anchoredPosition = new Vector2(298, itemY[i]);
                    perableobj.transform.localScale = new Vector3(1, 1, 1);
                    perableobj.gameObject.SetActive(true);
                }
            }
            // Stops after the first record whose y is above cha + 1600.
            if (itemBetListV[i].y * -1 < notShowBotttom)
            {
                break;
            }
        }
        bool aloowDe = false;
        bool isHaves = false;
        // Releases shown rows outside the delete window and stops at the first gap after the shown
        // run.
        for (int i = 0; i < itemBetListV.Count; i++)
        {
            if (itemBetListV[i].itemObj != null)
            {
                isHaves = true;
                aloowDe = true;
                if (itemBetListV[i].IsTopInRange(cha + deleteTopLenght, cha + deleteBottomLenght))
                {
                    aloowDe = false;
                }
                if (itemBetListV[i].IsBottomInRange(cha + deleteTopLenght, cha + deleteBottomLenght))
                {
                    aloowDe = false;
                }
                if (aloowDe)
                {
                    itemBetListV[i].itemObj.SetActive(false);

                    itemPoolS.AddPool(itemBetListV[i].itemObj, itemBetListV[i].itemType);
                    itemBetListV[i].itemObj = null;
                }
            }
            else
            {
                if (isHaves)
                {
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Records a just-sent bet for both layouts with the same steps as setBetMsgS; betLists must
    /// not be empty.
    /// </summary>
    public void setBetMsg(SC_SUBS_SEND_BET gameBet)
    {
        Debug.Log("接收押注信息");
        isBet = true;
        titleTxt.text = "Transaction Details";
        titleTxtS.text = "Transaction Details";

        itemPool.AddPool();
        itemPoolS.AddPool();
        // Previous rows are destroyed before new records are added, so both layouts start from an
        // empty content.
        ClearRows();

        gameMsgS = gameBet;
        strRef = gameBet.strRef;
        betStatusWord = gameBet.statusWord;
        int rowHight = -62;
        float pos = 0;
        itemY.Add(rowHight);
        rowHight -= 116;


        betListOneCell = new ItemBetList(pos, gameBet.betLists[0], LotteryItemPool.PoolType.Title);
        betListOneCellV = new ItemBetList(pos, gameBet.betLists[0], LotteryItemPool.PoolType.Title);
        pos -= 116;
        itemBetList.Add(betListOneCell);
        itemBetListV.Add(betListOneCellV);

        long allBet = 0;
        long allDisc = 0;
        long allBetAct = 0;
        for (int i = 0; i < gameBet.betLists.Length; i++)
        {
            itemY.Add(rowHight);
            rowHight -= 100;
            // The first bet's room type picks the pool type for every bet row.
            betListOneCell = new ItemBetList(pos, gameBet.betLists[i], (LotteryItemPool.PoolType)(gameBet.betLists[0].roomType <= 2 ? 1 : (gameBet.betLists[0].roomType - 1)));
            betListOneCellV = new ItemBetList(pos, gameBet.betLists[i], (LotteryItemPool.PoolType)(gameBet.betLists[0].roomType <= 2 ? 1 : (gameBet.betLists[0].roomType - 1)));
            allBet += gameBet.betLists[i].betJetton;
            allBetAct += gameBet.betLists[i].betActualJetton;
            allDisc += gameBet.betLists[i].disc;
            itemBetList.Add(betListOneCell);
            itemBetListV.Add(betListOneCellV);
            pos -= 100;
        }
        // Printed as "Total Bet" by the title rows of both layouts.
        myTotalBet = allBetAct;
        betListOneCell = new ItemBetList(pos, allBet, allDisc, allBetAct, -1, LotteryItemPool.PoolType.Money);
        betListOneCellV = new ItemBetList(pos, allBet, allDisc, allBetAct, -1, LotteryItemPool.PoolType.Money);
        itemBetList.Add(betListOneCell);
        itemBetListV.Add(betListOneCellV);
        pos -= 100;
        itemY.Add(rowHight);
        rowHight -= 100;

        // Height 398 + 100n for n bets, e.g. 598 for two.
        setParentS.GetComponent<RectTransform>().sizeDelta = new Vector2(596, ((rowHight - 120) * -1));
        setParent.GetComponent<RectTransform>().sizeDelta = new Vector2(596, ((rowHight - 120) * -1));
    }

    /// <summary>
    /// Builds the history header from the record. The date is stored in STdate, which setOneMove
    /// appends to the title text.
    /// </summary>
    private AwardItem getAwardItem(oneMoveListHistory_Lottery msg)
    {
        return new AwardItem
        {
            countryType = msg.countryType,
            roomType = msg.roomType,
            periode = msg.periode,
            STdate = msg.date,
        };
    }

    /// <summary>
    /// Removes the close handlers and empties both pools when the page is disabled; OnEnable adds
    /// the handlers again, so each enable and disable pair leaves the buttons as they were.
    /// </summary>
    private void OnDisable()
    {
        close.onClick.RemoveListener(CloseUI);
        closeS.onClick.RemoveListener(CloseUI);
        itemPool.ClearPool();
        itemPoolS.ClearPool();
    }

    /// <summary>
    /// Both layouts' close buttons call CloseUI.
    /// </summary>
    private void OnEnable()
    {
        close.onClick.AddListener(CloseUI);
        closeS.onClick.AddListener(CloseUI);
    }

    /// <summary>
    /// Adds the same close handlers as OnEnable.
    /// </summary>
    private void AddCloseListeners()
    {
        close.onClick.AddListener(CloseUI);
        closeS.onClick.AddListener(CloseUI);
    }

    /// <summary>
    /// Removes the handlers and empties both pools, as OnDisable does.
    /// </summary>
    private void RemoveCloseListeners()
    {
        close.onClick.RemoveListener(CloseUI);
        closeS.onClick.RemoveListener(CloseUI);
        itemPool.ClearPool();
        itemPoolS.ClearPool();
    }

    /// <summary>
    /// Runs the same Game40 test as Start and sets the same flag and components.
    /// </summary>
    private void CheckCoinHalfPointGl()
    {
        GameObject parentObj = GameObject.Find("DyUIRoot");
        if (parentObj.transform.Find("LotteryPage") != null || UIGame40Root.GetInstance() != null)
        {
            isGame40Page = true;
            transform.GetComponent<UIWhirlScp>().enabled = false;
            transform.GetComponent<UIWhirlSet>().enabled = true;
        }
        else
        {
            isGame40Page = false;
            transform.GetComponent<UIWhirlScp>().enabled = true;
            transform.GetComponent<UIWhirlSet>().enabled = false;
        }

    }

    /// <summary>
    /// Decides once whether this is a Game40 page: true when the DyUIRoot object has a child named
    /// LotteryPage or a UIGame40Root instance exists. It then enables UIWhirlSet and disables
    /// UIWhirlScp, or the reverse. A DyUIRoot object must exist in the scene and both components
    /// must be on this GameObject.
    /// </summary>
    private void Start()
    {
        GameObject parentObj = GameObject.Find("DyUIRoot");
        if (parentObj.transform.Find("LotteryPage") != null || UIGame40Root.GetInstance() != null)
        {
            isGame40Page = true;
            transform.GetComponent<UIWhirlScp>().enabled = false;
            transform.GetComponent<UIWhirlSet>().enabled = true;
        }
        else
        {
            isGame40Page = false;
            transform.GetComponent<UIWhirlScp>().enabled = true;
            transform.GetComponent<UIWhirlSet>().enabled = false;
        }
    }

    /// <summary>
    /// Makes the same layout choice as Update and runs the chosen checker or checkers once.
    /// </summary>
    private void CheckItemWithContentPositionYV()
    {
        if (isGame40Page)
        {
            if (PlayerPrefs.GetInt("Screen") == 1)
            {
                CheckCoinHalfPointV();
            }
            else
            {
                CheckCoinHalfPoint();
            }
        }
        else
        {
            CheckCoinHalfPointV();
            CheckCoinHalfPoint();
        }
    }

    /// <summary>
    /// Empty here; a subclass may override it.
    /// </summary>
    public virtual void getOneMoveHistoryGL(oneMoveListHistory_Lottery oneMove, bool isTrend, bool isFreems)
    {

    }

    /// <summary>
    /// Builds the same four-field header as getAwardItem.
    /// </summary>
    private AwardItem getAwardItemGl(oneMoveListHistory_Lottery msg)
    {
        return new AwardItem
        {
            countryType = msg.countryType,
            roomType = msg.roomType,
            periode = msg.periode,
            STdate = msg.date,
        };
    }

    /// <summary>
    /// Fills a title row from a history header. TextNo shows myTotalBet, and TextTitle joins the
    /// turn name for countryType, the period name for roomType, "-" with the period, and the date.
    /// TextRef shows strRef. withTxtSize sets only the TextTitle size: 25 from the setParent
    /// checkers and 17 from the setParentS ones.
    /// </summary>
    private void setOneMove(GameObject obj, AwardItem oM, int withTxtSize)
    {
        obj.transform.Find("TextNo").GetComponent<Text>().text = "Total Bet: " + MoneyFormat.Format(myTotalBet);
        obj.transform.Find("TextTitle").GetComponent<Text>().text = WriteAllCoinData.GetTurnNumPeriod(oM.countryType) + " " + WriteAllCoinData.GetNamePeriod(oM.roomType) + "-" + oM.periode + " " + oM.STdate;
        obj.transform.Find("TextRef").GetComponent<Text>().text = strRef;
        obj.transform.Find("TextTitle").GetComponent<Text>().fontSize = withTxtSize;
    }

    /// <summary>
    /// Same filling as the AwardItem overload, but the header comes from a bet and ends with its
    /// bet_time.
    /// </summary>
    private void setOneMove(GameObject obj, oneBet oM, int withTxtSize)
    {
        obj.transform.Find("TextNo").GetComponent<Text>().text = "Total Bet: " + MoneyFormat.Format(myTotalBet);
        obj.transform.Find("TextTitle").GetComponent<Text>().text = WriteAllCoinData.GetTurnNumPeriod(oM.countryType) + " " + WriteAllCoinData.GetNamePeriod(oM.roomType) + "-" + oM.periode + " " + oM.bet_time;
        obj.transform.Find("TextRef").GetComponent<Text>().text = strRef;
        obj.transform.Find("TextTitle").GetComponent<Text>().fontSize = withTxtSize;
    }

    /// <summary>
    /// Same result as setOneMove for a history header.
    /// </summary>
    private void setOneMoveGl(GameObject obj, AwardItem oM, int withTxtSize)
    {
        obj.transform.Find("TextNo").GetComponent<Text>().text = "Total Bet: " + MoneyFormat.Format(myTotalBet);
        obj.transform.Find("TextTitle").GetComponent<Text>().text = WriteAllCoinData.GetTurnNumPeriod(oM.countryType) + " " + WriteAllCoinData.GetNamePeriod(oM.roomType) + "-" + oM.periode + " " + oM.STdate;
        obj.transform.Find("TextRef").GetComponent<Text>().text = strRef;
        obj.transform.Find("TextTitle").GetComponent<Text>().fontSize = withTxtSize;
    }

    /// <summary>
    /// Same result as setOneMove for a bet.
    /// </summary>
    private void setOneMoveGl(GameObject obj, oneBet oM, int withTxtSize)
    {
        obj.transform.Find("TextNo").GetComponent<Text>().text = "Total Bet: " + MoneyFormat.Format(myTotalBet);
        obj.transform.Find("TextTitle").GetComponent<Text>().text = WriteAllCoinData.GetTurnNumPeriod(oM.countryType) + " " + WriteAllCoinData.GetNamePeriod(oM.roomType) + "-" + oM.periode + " " + oM.bet_time;
        obj.transform.Find("TextRef").GetComponent<Text>().text = strRef;
        obj.transform.Find("TextTitle").GetComponent<Text>().fontSize = withTxtSize;
    }

    /// <summary>
    /// Plays the click sound and then closes the LotterySendBet page through UIManager.
    /// </summary>
    private void CloseUI()
    {
        MonoSingleton<SoundManager>.GetInstance().PlayEffect(MonoSingleton<LocManager>.GetInstance().GetSoundName(LotterySoundId.Lottery_CLICK));
        UIManager.ClosePage(UIManager.LotterySendBet);
    }

    /// <summary>
    /// Same sound and page close as CloseUI.
    /// </summary>
    private void CloseUIGl()
    {
        MonoSingleton<SoundManager>.GetInstance().PlayEffect(MonoSingleton<LocManager>.GetInstance().GetSoundName(LotterySoundId.Lottery_CLICK));
        UIManager.ClosePage(UIManager.LotterySendBet);
    }

    /// <summary>
    /// Maps a room type to the title-row child index: 1 and 2 give 0, 3 gives 1, 4 to 9 and 13 give
    /// 2, and 10 to 12 give 3. Any other value is returned unchanged, e.g. 0 stays 0 and 14 stays
    /// 14.
    /// </summary>
    private int getItemRoomGl(int roomType)
    {
        switch (roomType)
        {
            case 1:
            case 2:
                roomType = 0;
                break;
            case 3:
                roomType = 1;
                break;
            case 4:
            case 5:
            case 6:
            case 7:
            case 8:
            case 9:
            case 13:
                roomType = 2;
                break;
            case 10:
            case 11:
            case 12:
                roomType = 3;
                break;
        }
        return roomType;
    }

    /// <summary>
    /// Same add and release passes as CheckCoinHalfPointV, over itemBetList on setParent with x 486
    /// and title size 25.
    /// </summary>
    private void CheckItemWithContentPositionY()
    {
        float cha = setParent.transform.localPosition.y;
        float notShowTop = cha + notShowTopLenght;
        float notShowBotttom = (cha + notShowBttomLenght) * -1;
        bool aloowAdd = false;
        for (int i = 0; i < itemBetList.Count; i++)
        {
            if (itemBetList[i].y < notShowTop && itemBetList[i].itemObj == null)
            {
                aloowAdd = false;
                if (itemBetList[i].IsTopInRange(cha + addTopLength, cha + addBottomLength))
                {
                    aloowAdd = true;
                }
                if (itemBetList[i].IsBottomInRange(cha + addTopLength, cha + addBottomLength))
                {
                    aloowAdd = true;
                }
                if (aloowAdd)
                {
                    // Money row, with the same text sizing by myId as CheckCoinHalfPointV.
                    if (itemBetList[i].typeIndex == -1)
                    {
                        perableobj = itemPool.GetPoolObject(LotteryItemPool.PoolType.Money);
                        if (perableobj == null)
                        {
                            perableobj = Instantiate(totalText, setParent.transform);
                            itemPool.AddPool(perableobj, LotteryItemPool.PoolType.Money);
                            perableobj = itemPool.GetPoolObject(LotteryItemPool.PoolType.Money);
                        }
                        perableobj.transform.Find("TextBet").GetComponent<Text>().text = MoneyFormat.Format(itemBetList[i].myId);
                        perableobj.transform.Find("TextDis").GetComponent<Text>().text = MoneyFormat.Format(itemBetList[i].opId);
                        perableobj.transform.Find("TextSub").GetComponent<Text>().text = MoneyFormat.Format(itemBetList[i].count);
                        setStrForInterge(perableobj.transform.Find("TextBet").GetComponent<Text>(), itemBetList[i].myId);
                        setStrForInterge(perableobj.transform.Find("TextDis").GetComponent<Text>(), itemBetList[i].myId);
                        setStrForInterge(perableobj.transform.Find("TextSub").GetComponent<Text>(), itemBetList[i].myId);
                        // Builds the setParent free-game total row once per record and clears
                        // isGamef first.
                        if (isGamef)
                        {
                            isGamef = false;
                            GameObject gameIteMa = Instantiate(totalText, setParent.transform);
                            gameObjList.Add(gameIteMa);
                            gameIteMa.transform.Find("TextBet").gameObject.SetActive(false);
                            gameIteMa.transform.Find("TextDis").GetComponent<Text>().text = ("Total :");
                            gameIteMa.transform.Find("TextSub").GetComponent<Text>().text = MoneyFormat.Format(total);

                            if (total > 0)
                            {
                                gameIteMa.transform.Find("TextSub").GetComponent<Text>().color = new Color(0.24f, 0.6f, 0f, 1);
                            }
                            else
                            {
                                gameIteMa.transform.Find("TextSub").GetComponent<Text>().color = new Color(0.87f, 0.18f, 0.18f, 1f);
                            }
                            (gameIteMa.GetComponent<RectTransform>()).anchoredPosition = new Vector2(486, (itemY[i] - 100));
                            gameIteMa.SetActive(true);
                        }
                    }
                    else if (itemBetList[i].itemType == LotteryItemPool.PoolType.Title)
                    {
                        perableobj = itemPool.GetPoolObject(LotteryItemPool.PoolType.Title);

                        if (perableobj == null)
                        {
                            perableobj = Instantiate(objItem[0], setParent.transform);
                            itemPool.AddPool(perableobj, LotteryItemPool.PoolType.Title);
                            perableobj = itemPool.GetPoolObject(LotteryItemPool.PoolType.Title);
                        }
                        for (int j = 0; j < 4; j++)
                        {
                            perableobj.transform.GetChild(j).gameObject.SetActive(false);
                        }
                        if (isBet)
                        {
                            setOneMove(perableobj, itemBetList[i].oneBetInfo, 25);
                            perableobj.transform.GetChild(getItemRoomGl(itemBetList[i].oneBetInfo.roomType)).gameObject.SetActive(true);
                        }
                        else
                        {
                            setOneMove(perableobj, title, 25);
                            perableobj.transform.GetChild(getItemRoomGl(title.roomType)).gameObject.SetActive(true);
                        }
                    }
                    else
                    {

                        // Same prefab index rule as the other checkers, reading objItem here.
                        roomType = itemBetList[i].typeIndex <= 2 ? 1 : itemBetList[i].typeIndex - 1;
                        perableobj = itemPool.GetPoolObject((LotteryItemPool.PoolType)roomType);


                        if (perableobj == null)
                        {
                            perableobj = Instantiate(objItem[roomType], setParent.transform);
                            itemPool.AddPool(perableobj, (LotteryItemPool.PoolType)roomType);
                            perableobj = itemPool.GetPoolObject((LotteryItemPool.PoolType)roomType);
                        }
                        if (isBet)
                        {
                            (perableobj.GetComponent<LotteryDetailsScrollerCellScript>()).setBet(itemBetList[i].oneBetInfo, betStatusWord);
                        }
                        else
                        {
                            (perableobj.GetComponent<LotteryDetailsScrollerCellScript>()).setMove(itemBetList[i].historyLottery, title.roomType, false, isGamef);
                        }
                    }

                    itemBetList[i].itemObj = perableobj;
                    (perableobj.GetComponent<RectTransform>()).anchoredPosition = new Vector2(486, itemY[i]);
                    perableobj.transform.localScale = new Vector3(1, 1, 1);
                    perableobj.gameObject.SetActive(true);
                }
            }
            if (itemBetList[i].y * -1 < notShowBotttom)
            {
                break;
            }
        }
        bool aloowDe = false;
        bool isHaves = false;
        // Releases shown setParent rows that left the delete window back to itemPool.
        for (int i = 0; i < itemBetList.Count; i++)
        {
            if (itemBetList[i].itemObj != null)
            {
                isHaves = true;
                aloowDe = true;
                if (itemBetList[i].IsTopInRange(cha + deleteTopLenght, cha + deleteBottomLenght))
                {
                    aloowDe = false;
                }
                if (itemBetList[i].IsBottomInRange(cha + deleteTopLenght, cha + deleteBottomLenght))
                {
                    aloowDe = false;
                }
                if (aloowDe)
                {
                    itemBetList[i].itemObj.SetActive(false);

                    itemPool.AddPool(itemBetList[i].itemObj, itemBetList[i].itemType);
                    itemBetList[i].itemObj = null;
                }
            }
            else
            {
                if (isHaves)
                {
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Empty here; a subclass may override it.
    /// </summary>
    public virtual void getBetMsgGl(SC_SUBS_SEND_BET gameBet)
    {

    }

    /// <summary>
    /// Empty here; a subclass may override it.
    /// </summary>
    public virtual void getBetMsgV(SC_SUBS_SEND_BET gameBet)
    {

    }

    /// <summary>
    /// Empty here; a subclass may override it.
    /// </summary>
    public virtual void getOneMoveHistoryV(oneMoveListHistory_Lottery oneMove, bool isTrend, bool isFreems)
    {

    }

    /// <summary>
    /// Same mapping as getItemRoomGl; values outside 1 to 13 pass through unchanged.
    /// </summary>
    private int getItemRoom(int roomType)
    {
        switch (roomType)
        {
            case 1:
            case 2:
                roomType = 0;
                break;
            case 3:
                roomType = 1;
                break;
            case 4:
            case 5:
            case 6:
            case 7:
            case 8:
            case 9:
            case 13:
                roomType = 2;
                break;
            case 10:
            case 11:
            case 12:
                roomType = 3;
                break;
        }
        return roomType;
    }
    /// <summary>
    /// Drives the setParent layout from itemBetList with the same two passes as CheckCoinHalfPoint.
    /// Rows are placed at x 486 and title text uses size 25. Money texts are resized with
    /// setStrForInterge.
    /// </summary>
    private void CheckCoinHalfPointV()
    {

        // Scroll offset of the setParent content; the add, release and stop limits are all
        // relative to it.
        float cha = setParent.transform.localPosition.y;
        float notShowTop = cha + notShowTopLenght;
        float notShowBotttom = (cha + notShowBttomLenght) * -1;
        bool aloowAdd = false;
        for (int i = 0; i < itemBetList.Count; i++)
        {
            // Only records without an object and with y below cha + 800 are tested against the add
            // window.
            if (itemBetList[i].y < notShowTop && itemBetList[i].itemObj == null)
            {
                aloowAdd = false;
                if (itemBetList[i].IsTopInRange(cha + addTopLength, cha + addBottomLength))
                {
                    aloowAdd = true;
                }
                if (itemBetList[i].IsBottomInRange(cha + addTopLength, cha + addBottomLength))
                {
                    aloowAdd = true;
                }
                if (aloowAdd)
                {
                    if (itemBetList[i].typeIndex == -1)
                    {
                        // A pooled money object is reused if one is available; otherwise a new
                        // totalText clone goes through the pool first.
                        perableobj = itemPool.GetPoolObject(LotteryItemPool.PoolType.Money);
                        if (perableobj == null)
                        {
                            perableobj = Instantiate(totalText, setParent.transform);
                            itemPool.AddPool(perableobj, LotteryItemPool.PoolType.Money);
                            perableobj = itemPool.GetPoolObject(LotteryItemPool.PoolType.Money);
                        }
                        perableobj.transform.Find("TextBet").GetComponent<Text>().text = MoneyFormat.Format(itemBetList[i].myId);
                        perableobj.transform.Find("TextDis").GetComponent<Text>().text = MoneyFormat.Format(itemBetList[i].opId);
                        perableobj.transform.Find("TextSub").GetComponent<Text>().text = MoneyFormat.Format(itemBetList[i].count);
                        // All three money texts are sized from myId, so they share one font size,
                        // e.g. a myId of 2,000,000 sets all three to 34.
                        setStrForInterge(perableobj.transform.Find("TextBet").GetComponent<Text>(), itemBetList[i].myId);
                        setStrForInterge(perableobj.transform.Find("TextDis").GetComponent<Text>(), itemBetList[i].myId);
                        setStrForInterge(perableobj.transform.Find("TextSub").GetComponent<Text>(), itemBetList[i].myId);
                        if (isGamef)
                        {
                            // Cleared before building, so the setParent total row is made once
                            // even though this runs every frame.
                            isGamef = false;
                            GameObject gameIteMa = Instantiate(totalText, setParent.transform);
                            gameObjList.Add(gameIteMa);
                            gameIteMa.transform.Find("TextBet").gameObject.SetActive(false);
                            gameIteMa.transform.Find("TextDis").GetComponent<Text>().text = ("Total :");
                            gameIteMa.transform.Find("TextSub").GetComponent<Text>().text = MoneyFormat.Format(total);

                            // Green for a positive total, red for zero or less.
                            if (total > 0)
                            {
                                gameIteMa.transform.Find("TextSub").GetComponent<Text>().color = new Color(0.24f, 0.6f, 0f, 1);
                            }
                            else
                            {
                                gameIteMa.transform.Find("TextSub").GetComponent<Text>().color = new Color(0.87f, 0.18f, 0.18f, 1f);
                            }
                            (gameIteMa.GetComponent<RectTransform>()).anchoredPosition = new Vector2(486, (itemY[i] - 100));
                            gameIteMa.SetActive(true);
                        }
                    }
                    else if (itemBetList[i].itemType == LotteryItemPool.PoolType.Title)
                    {
                        perableobj = itemPool.GetPoolObject(LotteryItemPool.PoolType.Title);

                        if (perableobj == null)
                        {
                            perableobj = Instantiate(objItem[0], setParent.transform);
                            itemPool.AddPool(perableobj, LotteryItemPool.PoolType.Title);
                            perableobj = itemPool.GetPoolObject(LotteryItemPool.PoolType.Title);
                        }
                        // Hides children 0 to 3 so that only the room-type child chosen below
                        // stays visible on a reused title object.
                        for (int j = 0; j < 4; j++)
                        {
                            perableobj.transform.GetChild(j).gameObject.SetActive(false);
                        }
                        if (isBet)
                        {
                            setOneMove(perableobj, itemBetList[i].oneBetInfo, 25);
                            // Child index from getItemRoomGl, e.g. roomType 3 shows child 1.
                            perableobj.transform.GetChild(getItemRoomGl(itemBetList[i].oneBetInfo.roomType)).gameObject.SetActive(true);
                        }
                        else
                        {
                            setOneMove(perableobj, title, 25);
                            perableobj.transform.GetChild(getItemRoomGl(title.roomType)).gameObject.SetActive(true);
                        }
                    }
                    else
                    {

                        // For typeIndex up to 2 the prefab is objItem[1]; above that it is
                        // objItem[typeIndex - 1], which must exist.
                        roomType = itemBetList[i].typeIndex <= 2 ? 1 : itemBetList[i].typeIndex - 1;
                        perableobj = itemPool.GetPoolObject((LotteryItemPool.PoolType)roomType);


                        if (perableobj == null)
                        {
                            perableobj = Instantiate(objItem[roomType], setParent.transform);
                            itemPool.AddPool(perableobj, (LotteryItemPool.PoolType)roomType);
                            perableobj = itemPool.GetPoolObject((LotteryItemPool.PoolType)roomType);
                        }
                        if (isBet)
                        {
                            (perableobj.GetComponent<LotteryDetailsScrollerCellScript>()).setBet(itemBetList[i].oneBetInfo, betStatusWord);
                        }
                        else
                        {

                            (perableobj.GetComponent<LotteryDetailsScrollerCellScript>()).setMove(itemBetList[i].historyLottery, title.roomType, false, isGamef);


                        }
                    }

                    // Recording the object lets the release pass return it to itemPool later.
                    itemBetList[i].itemObj = perableobj;
                    (perableobj.GetComponent<RectTransform>()).anchoredPosition = new Vector2(486, itemY[i]);
                    perableobj.transform.localScale = new Vector3(1, 1, 1);
                    perableobj.gameObject.SetActive(true);
                }
            }
            // Stops the add pass after the first record whose y is above cha + 1600.
            if (itemBetList[i].y * -1 < notShowBotttom)
            {
                break;
            }
        }
        bool aloowDe = false;
        bool isHaves = false;
        // Stops at the first record without an object after a shown one, so the shown rows must be
        // contiguous for all of them to be checked.
        for (int i = 0; i < itemBetList.Count; i++)
        {
            if (itemBetList[i].itemObj != null)
            {
                isHaves = true;
                aloowDe = true;
                if (itemBetList[i].IsTopInRange(cha + deleteTopLenght, cha + deleteBottomLenght))
                {
                    aloowDe = false;
                }
                if (itemBetList[i].IsBottomInRange(cha + deleteTopLenght, cha + deleteBottomLenght))
                {
                    aloowDe = false;
                }
                if (aloowDe)
                {
                    itemBetList[i].itemObj.SetActive(false);

                    // Returned under the record's itemType, so the next record of that kind can
                    // reuse it.
                    itemPool.AddPool(itemBetList[i].itemObj, itemBetList[i].itemType);
                    itemBetList[i].itemObj = null;
                }
            }
            else
            {
                if (isHaves)
                {
                    break;
                }
            }
        }
    }
}
