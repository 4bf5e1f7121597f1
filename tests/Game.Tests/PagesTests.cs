using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The lobby pages reached from the lobby's (or the table's) buttons, through the server stand-in.
public class PagesTests
{
    const string Lobby = "DyUIRoot/LobbyPageVertical";

    static T Field<T>(object o, string name)
    {
        for (System.Type t = o.GetType(); t != null; t = t.BaseType)
        {
            FieldInfo f = t.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.DeclaredOnly);
            if (f != null) return (T)f.GetValue(o);
        }
        throw new System.MissingFieldException(o.GetType().Name, name);
    }

    /// <summary>The active object at the path, where NAME[K] is the K-th of the same-named children (as the host reads it).</summary>
    static GameObject Find(string path)
    {
        var m = System.Text.RegularExpressions.Regex.Match(path, @"^(.*?)/([^/]+)\[(\d+)\](/.*)?$");
        if (!m.Success) return Harness.Find(path);
        GameObject parent = Harness.Find(m.Groups[1].Value);
        if (parent == null) return null;
        Transform[] same = Enumerable.Range(0, parent.transform.childCount).Select(parent.transform.GetChild).Where(t => t.name == m.Groups[2].Value).ToArray();
        int k = int.Parse(m.Groups[3].Value);
        if (k >= same.Length) return null;
        Transform at = m.Groups[4].Success ? same[k].Find(m.Groups[4].Value.Substring(1)) : same[k];
        return at != null && at.gameObject.activeInHierarchy ? at.gameObject : null;
    }

    /// <summary>Runs frames until the object at the path is there, then taps it.</summary>
    static void Tap(string path, float seconds = 5f)
    {
        Assert.True(Harness.RunUntil(() => Find(path) != null, seconds), "no " + path);
        Assert.True(UnityEngine.EventSystems.EventSystem.Tap(Find(path)), "nothing took the tap on " + path);
    }

    /// <summary>Taps the game's tile once the carousel has centred the first game, then its room 1.</summary>
    static void EnterTexasRoom1()
    {
        Assert.True(Harness.RunUntil(() => Harness.Find(Lobby + "/GameList/4")?.transform.localPosition.x == 0f && Harness.Find(Lobby + "/GameList/5").transform.localPosition.x > 0f));
        Tap(Lobby + "/GameList/4");
        Tap("DyUIRoot/RoomPageVertical/mRoomItemParent/1/mRoomPageItemButton");
        Assert.True(Harness.RunUntilState("CStateGame"));
    }

    static void Wait(float seconds) => Harness.RunUntil(() => false, seconds);

    /// <summary>Starts the program and logs in; a cash account first closes the announcement and the unread-mail box.</summary>
    static void LogIn(GameServer.Server server, string account)
    {
        Harness.StartProgram(server);
        Assert.True(Harness.Login(account, "secret"));
        if (!server.ChipsAccounts)
        {
            Tap("DyUIRoot/AnnouncementPage/mCloseButton");
            Tap("DyUIRoot/MessageBoxPageVertical/mCancelButton");
        }
        Assert.True(Harness.RunUntilState("CStateHome") && Harness.RunUntil(() => Harness.Find(Lobby) != null, 5f));
    }

    /// <summary>Registers the account (password "secret") on the login page's register page, which logs it in.</summary>
    static void Register(string account)
    {
        const string register = Harness.LoginPage + "/mRegisterPage";
        Assert.True(Harness.RunUntil(() => Harness.Find(Harness.LoginPage + "/mRegisterButton") != null && LMNetManager.GetSocketStatus() == lm_NetStatusDef.enConnectStatus_Connected));
        Tap(Harness.LoginPage + "/mRegisterButton");
        Harness.Type(register + "/mAccountInput", account);
        Harness.Type(register + "/mPasswordInput", "secret");
        Harness.Type(register + "/mConfirmInput", "secret");
        Tap(register + "/mRegisterButton");
    }

    static GameServer.Server CashServer(int seed = 1)
    {
        var server = Harness.StartServer(seed);
        server.ChipsAccounts = false;
        return server;
    }

    static string ChipsShown() => Harness.Find(Lobby + "/PlayerInfo/mChipsText").GetComponent<Text>().text;

    [Fact]
    public void MailReadsDeletesAndSendsWithTheMailboxStillOpen()
    {
        var server = CashServer();
        try
        {
            LogIn(server, "mia");
            const string page = "DyUIRoot/MailPageVertical";
            Tap(Lobby + "/mMailButtonV");
            // the read panel starts hidden; the server greets a new account with one unread mail, its row's red dot on
            Assert.True(Harness.RunUntil(() => Harness.Find(page + "/mRootObject/mMailItemPrefab(Clone)/mRedImage") != null));
            Tap(page + "/mRootObject/mMailItemPrefab(Clone)/mButton");
            Assert.True(Harness.Shows("Welcome"));
            Assert.NotNull(Harness.Find(page + "/mReadPage/mReadPageTitle"));
            // the server's reply to the read takes the row's red dot off
            Assert.True(Harness.RunUntil(() => Harness.Find(page + "/mRootObject/mMailItemPrefab(Clone)/mRedImage") == null));
            Tap(page + "/mReadPage/mReadPageCloseBtn");
            Assert.Null(Harness.Find(page + "/mReadPage/mReadPageTitle"));
            Tap(page + "/mRootObject/mMailItemPrefab(Clone)/mButton");
            Tap(page + "/mReadPage/mReadPageDeleteBtn");
            Assert.True(Harness.RunUntil(() => Harness.Find(page + "/mRootObject/mMailItemPrefab(Clone)") == null));

            // an empty title is refused; a title and a body go out and the compose page alone closes
            Tap(page + "/mSendButton");
            Tap("DyUIRoot/SendMailPageVertical/mSendButton");
            Wait(0.5f);
            Assert.NotNull(Harness.Find("DyUIRoot/SendMailPageVertical"));
            Harness.Type("DyUIRoot/SendMailPageVertical/mTitleInputField", "Hello");
            Harness.Type("DyUIRoot/SendMailPageVertical/mContentField", "A question");
            Tap("DyUIRoot/SendMailPageVertical/mSendButton");
            Assert.True(Harness.RunUntil(() => Harness.Find("DyUIRoot/SendMailPageVertical") == null && Harness.Find("DyUIRoot/waitTipsPage") == null));
            Tap(page + "/mOutboxButton");
            Assert.True(Harness.RunUntil(() => Harness.Shows("Hello")));
        }
        finally { server.Stop(); }
    }

    [Fact]
    public void SettingsShowTheirLabelsKeepTheSwitchesChangeTheLanguageAndLogOutToTheLoginPageAlone()
    {
        string language = PlayerPrefs.GetString(PlayerPrefsSaveLisit.LocalizationLanguage);
        int music = PlayerPrefs.GetInt(Global.GAME_MUSIC, 0), sound = PlayerPrefs.GetInt(Global.GAME_SOUND, 0);
        var server = Harness.StartServer();
        try
        {
            LogIn(server, "sam");
            const string page = "DyUIRoot/SettingPageVertical";
            Tap(Lobby + "/mSettingButtonV");
            Assert.True(Harness.RunUntil(() => Harness.Find(page + "/mTitleText").GetComponent<Text>().text == "KEY_SETTING_TITLE"));
            Assert.NotEqual(string.Empty, Harness.Find(page + "/mLogOutText").GetComponent<Text>().text);
            Tap(page + "/mMusicButton");
            Tap(page + "/mSoundButton");
            Assert.Equal(music > 0 ? 0 : 1, PlayerPrefs.GetInt(Global.GAME_MUSIC, 0));
            Assert.Equal(sound > 0 ? 0 : 1, PlayerPrefs.GetInt(Global.GAME_SOUND, 0));

            // the second language of the drop-down is kept
            Tap(page + "/mSettingDropdown/mDropDownBtn");
            Tap(page + "/mSettingDropdown/mListViewGo/1");
            Assert.Equal(MonoSingleton<LocManager>.GetInstance().GetLocalizationItems()[1].mLanguage, PlayerPrefs.GetString(PlayerPrefsSaveLisit.LocalizationLanguage));

            Tap(page + "/mLogoutButton");
            Tap("DyUIRoot/MessageBoxPageVertical/mOkButton");
            Assert.True(Harness.RunUntilState("CStateLogin"));
            Assert.True(Harness.RunUntil(() => Harness.Find(Harness.LoginPage) != null));
            Wait(0.2f);
            Assert.Null(Harness.Find(page));
        }
        finally
        {
            server.Stop();
            PlayerPrefs.SetString(PlayerPrefsSaveLisit.LocalizationLanguage, language);
            PlayerPrefs.SetInt(Global.GAME_MUSIC, music);
            PlayerPrefs.SetInt(Global.GAME_SOUND, sound);
        }
    }

    [Fact]
    public void ProfileChangesTheAvatarTheNameAndThePasswordWhenTheOldOneIsRight()
    {
        var server = Harness.StartServer();
        try
        {
            LogIn(server, "pia");
            const string page = "DyUIRoot/ProfilePageVertical";
            Tap(Lobby + "/PlayerInfo/mHeadButton");
            Image lobbyHead = Harness.Find(Lobby + "/PlayerInfo/mHeadImage").GetComponent<Image>(), head = Harness.Find(page + "/mHeadImage").GetComponent<Image>();
            Tap(page + "/mRootObject/mHeadItemPrefab(Clone)[2]/mHeadItemButton");
            // the accepted avatar shows as head 2 on the page and on the lobby
            Assert.True(Harness.RunUntil(() => head.sprite?.name == "actor_head_2" && lobbyHead.sprite?.name == "actor_head_2"));
            Harness.Type(page + "/mNameInputField", "Pia P");
            Assert.True(Harness.RunUntil(() => Harness.Find(Lobby + "/PlayerInfo/mNameText").GetComponent<Text>().text == "Pia P"));

            Harness.Type(page + "/mOldPasswordInputField", "wrong");
            Harness.Type(page + "/mNewPasswordInputField", "next");
            Harness.Type(page + "/mConfirmPasswordInputField", "next");
            Tap(page + "/mSubmitButton");
            Assert.True(Harness.RunUntil(() => Harness.Find("DyUIRoot/MessageBoxPageVertical/mContentText")?.GetComponent<Text>().text == "Wrong password"));
            Tap("DyUIRoot/MessageBoxPageVertical/mSingleOkButton");
            Harness.Type(page + "/mOldPasswordInputField", "secret");
            Tap(page + "/mSubmitButton");
            // the success tip carries the server's message
            Assert.True(Harness.RunUntil(() => Harness.Find("DyUIRoot/TipsPageVertical/mContentText")?.GetComponent<Text>().text == "Password changed"));
            // the new password logs in
            Tap(page + "/mBackButton");
            Assert.True(Harness.LogOutFromTheLobby());
            Assert.True(Harness.LoginToLobby("pia", "next"));
        }
        finally { server.Stop(); }
    }

    /// <summary>
    /// The seed's first two Domino hands are six god (each tile's pips add up to 6): with a jackpot stake bought at the table, the table
    /// pays it (the room's 100 times the stake) and shows the win, everyone online gets it as the top banner, and the jackpot page lists it.
    /// </summary>
    [Fact]
    public void DominoSpecialHandWithABoughtJackpotShowsTheJackpotWinIsBroadcastAsTheTopBannerAndListedOnTheJackpotPage()
    {
        var server = CashServer(137992410);
        try
        {
            LogIn(server, "dan");
            // at room 1: the stake (shown so) bought on the table's buy panel before sitting down with 5,000, and all in on the first turn
            void AllInWithAJackpotStake(int stake, string shown)
            {
                Tap(Lobby + "/GameList/5");
                Wait(0.3f);
                Tap(Lobby + "/GameList/5");
                Tap("DyUIRoot/DuominoRoomPageVertical/mRoomItemParent/1/mRoomPageItemButton");
                Assert.True(Harness.RunUntilState("CStateGame"));
                Assert.True(Harness.RunUntil(() => Harness.Find("DyUIRoot/Game5/mBuyJackpot/m" + stake + "Text")?.GetComponent<Text>().text == shown, 5f));
                Tap("DyUIRoot/Game5/mBuyJackpot/m" + stake + "Button");
                Assert.True(Harness.RunUntil(() => Harness.Find("DyUIRoot/Game5/mBuyJackpot/m" + stake + "CheckImg") != null, 5f));
                Tap("DyUIRoot/Game5/mGame4PlayerArray/PlayerInfo_0 (0)/mSitdownRootObj/mSitdownButton");
                Tap("DyUIRoot/TakeCoinPageForVertical/mShowInputBtn");
                foreach (char d in "5000") Tap("DyUIRoot/TakeCoinPageForVertical/mInputNumPage/mNumberButton/" + d);
                Tap("DyUIRoot/TakeCoinPageForVertical/mInputNumPage/mOkBtn");
                Tap("DyUIRoot/TakeCoinPageForVertical/mBuyBtn");
                Tap("DyUIRoot/Game5ConfirmPage/mAllInButton", 10f);
                Tap("DyUIRoot/Game5ConfirmPage/mConfirmButton");
            }
            AllInWithAJackpotStake(500, "500");
            // the all-in on the first turn deals the fourth tile: at the result the own seat shows its hand's card type under its head
            Assert.True(Harness.RunUntil(() => Harness.Find("DyUIRoot/Game5/mGame4PlayerArray/PlayerInfo_0 (0)/PokerGame/mCardTypeAndFee")?.GetComponent<Text>().text == "KEY_GAME5_WIN_TYPE_SIX_GOD", 10f));
            // the table shows the win; the banner tells it to everyone online
            UIGame5WinJackpotPage won = null;
            Assert.True(Harness.RunUntil(() => (won = Object.FindObjectOfType<UIGame5WinJackpotPage>()) != null, 10f));
            Assert.True(Harness.RunUntil(() => Harness.Shows("dan won the jackpot: 50000"), 10f));
            Assert.Equal(MoneyFormat.Format(50000), Field<Text>(won, "mContentText").text);
            // the coins (the chips on the table with them): less the stake, with the pot (10,000 for the 5,000 taken) and the win
            Assert.Equal(100000 - 500 + 5000 + 50000, MonoSingleton<LoginManager>.GetInstance().GetAccountBaseInfo().coin);
            // the banner hides itself after five seconds
            Assert.True(Harness.RunUntil(() => Harness.Find("DyUIRoot/NotificationTopTipsPage") == null, 7f));

            // (the unread-mail box the room list's mail query opened stands over the table: closed first, and again in the lobby)
            Tap("DyUIRoot/MessageBoxPageVertical/mCancelButton");
            // back in the lobby, the next hand with the middle stake wins 100 times 1,000
            Input.PressKey(KeyCode.Escape);
            Tap("DyUIRoot/MessageBoxPageVertical/mOkButton");
            Assert.True(Harness.RunUntilState("CStateHome"));
            Tap("DyUIRoot/MessageBoxPageVertical/mCancelButton");
            // one box a check: the lobby page left for the table no longer opens its own
            Assert.True(Harness.RunUntil(() => Harness.Find("DyUIRoot/MessageBoxPageVertical") == null, 2f));
            AllInWithAJackpotStake(1000, "1K");
            Assert.True(Harness.RunUntil(() => Harness.Shows("dan won the jackpot: 100000"), 10f));

            // another player's lobby lists the wins under the Domino button, on the six god tab, the newer on top
            LogIn(server, "eve");
            Tap(Lobby + "/mJackpotButtonV");
            Tap("DyUIRoot/JackpotPage/mDuominoButton");
            Assert.True(Harness.RunUntil(() => Harness.Find("DyUIRoot/JackpotPage/mContent/0/name")?.GetComponent<Text>().text == "dan"));
            Assert.Equal("100000", Harness.Find("DyUIRoot/JackpotPage/mContent/0/win").GetComponent<Text>().text);
            Assert.Equal("50000", Harness.Find("DyUIRoot/JackpotPage/mContent/1/win").GetComponent<Text>().text);
            Assert.Null(Harness.Find("DyUIRoot/JackpotPage/mContent/2"));
            // the other hand types (tabs) have no winner; Texas has none either
            Tap("DyUIRoot/JackpotPage/mTapBar/1");
            Assert.Null(Harness.Find("DyUIRoot/JackpotPage/mContent/0"));
            Tap("DyUIRoot/JackpotPage/mTexasItemButton");
            Wait(0.5f);
            Assert.Null(Harness.Find("DyUIRoot/JackpotPage/mContent/0"));
            // the page's back button closes it
            Tap("DyUIRoot/JackpotPage/mBackButton");
            Assert.True(Harness.RunUntil(() => Harness.Find("DyUIRoot/JackpotPage") == null));
        }
        finally { server.Stop(); }
    }

    [Fact]
    public void HistoryListsTheTwoTexasHandsPlayedAndReplaysTheChosenOne()
    {
        var server = Harness.StartServer(2);
        try
        {
            LogIn(server, "hal");
            // no hand yet: the page shows no row and no hand
            Tap(Lobby + "/mHistoryButtonV");
            Wait(1f);
            Assert.Null(Harness.Find("DyUIRoot/HistoryPage/mLeftRoot"));
            Assert.Null(Harness.Find("DyUIRoot/HistoryPage/mRightRoot"));
            Tap("DyUIRoot/HistoryPage/mBackButton");
            EnterTexasRoom1();
            // an all-in hand, then (standing up and sitting again) a fold before the flop
            foreach (string action in new[] { "mAllInButton", "mFoldButton" })
            {
                Tap("DyUIRoot/Game4/mPlayers/0/mSitdownRootObj/mSitdownButton");
                Tap("DyUIRoot/TakeCoinPageForVertical/mSubBtn");
                Tap("DyUIRoot/TakeCoinPageForVertical/mBuyBtn");
                Assert.True(Harness.RunUntil(() => UIGame4Root.GetInstance().GetTurnChair() == 0, 10f));
                Wait(0.5f);
                Tap("DyUIRoot/Game4/" + action);
                Assert.True(Harness.RunUntil(() => UIGame4Root.GetInstance().GetTurnChair() < 0, 10f));
                Wait(0.5f);
                Tap("DyUIRoot/Game4/mStandUpButton");
                Wait(0.5f);
            }
            Tap("DyUIRoot/Game4/mBackButton");
            Assert.True(Harness.RunUntilState("CStateHome"));
            Tap(Lobby + "/mHistoryButtonV");
            // the newest (the fold) first: no public cards
            const string rows = "DyUIRoot/HistoryPage/mLeftRoot/mHistoryPageItemArray/", hand = "DyUIRoot/HistoryPage/mRightRoot/";
            Assert.True(Harness.RunUntil(() => Harness.Find(rows + "1") != null && Harness.Find(rows + "2") == null));
            Assert.Null(Harness.Find(hand + "mPublicPokerArray/0"));
            // the chosen row is marked, and the one winner labelled
            int Marked() => Enumerable.Range(0, 10).Count(i => Harness.Find(rows + i + "/mSelectImage") != null);
            int Winners() => Object.FindObjectsOfType<Text>().Count(t => t.gameObject.activeInHierarchy && t.text.EndsWith("Winner"));
            Assert.True(Marked() == 1 && Harness.Find(rows + "0/mSelectImage") != null && Winners() == 1);
            // the all-in hand (won by hal) replays its five public cards and both hands
            Tap(rows + "1");
            for (int i = 0; i < 5; i++) Assert.NotNull(Harness.Find(hand + "mPublicPokerArray/" + i));
            foreach (int seat in new[] { 0, 1 })
                Assert.NotNull(Harness.Find(hand + "mGame4PlayerAray/" + seat + "/mPokerRootObj/mUIGame4PlayerPokerGame/mUnOpenPokerArray/1"));
            // the chairs nobody sat in draw no seat view
            Assert.Equal(2, Object.FindObjectsOfType<UIGame4PlayerPoker>().Count(p => p.gameObject.activeInHierarchy));
            Assert.True(Harness.Shows("hal") && Harness.Shows("house"));
            Assert.True(Marked() == 1 && Harness.Find(rows + "1/mSelectImage") != null && Winners() == 1);
        }
        finally { server.Stop(); }
    }

    [Fact]
    public void BankWithdrawLowersTheCoinsListsItRefusesTooMuchThrottlesAndListsTheDays()
    {
        var server = CashServer();
        try
        {
            LogIn(server, "ben");
            const string page = "DyUIRoot/BankPageVertical";
            Tap(Lobby + "/mCashierButtonV");
            Tap(page + "/mBankTapArray/0");
            // the balance is the account's coins
            Assert.True(Harness.RunUntil(() => Harness.Find(page + "/mWithdrawBalance")?.GetComponent<Text>().text == MoneyFormat.Format(100000)));

            // more than the balance is refused by the page's own tip, before anything is sent
            Tap(page + "/WithdrawAmount");
            foreach (char d in "200000") Tap(page + "/mInputNumPage/mNumberButton/" + d);
            Tap(page + "/mInputNumPage/mOkBtn");
            Tap(page + "/mWithdrawSubmit");
            Wait(0.5f);
            Assert.True(Harness.Shows("KEY_BANK_WITHDRAW_WITHDRAWAMOUNT > KEY_BANK_WITHDRAW_BALANCE"));

            // (the refused press used up the minute: a new start of the minute, as a minute later)
            PlayerPrefs.DeleteKey("TIME_CLICL_WITHDRAW_GARTARO");
            Tap(page + "/WithdrawAmount");
            foreach (char d in "5000") Tap(page + "/mInputNumPage/mNumberButton/" + d);
            Tap(page + "/mInputNumPage/mOkBtn");
            Tap(page + "/mWithdrawSubmit");
            // the lobby behind the bank page shows the coins left
            Assert.True(Harness.RunUntil(() => ChipsShown() == MoneyFormat.Format(95000)));
            Assert.True(Harness.RunUntil(() => Harness.Find(page + "/mHistoryItemContent/mHistoryItemTemplate(Clone)/amount")?.GetComponent<Text>().text == "5000"));
            Tap("DyUIRoot/MessageBoxPageVertical/mSingleOkButton");
            // a second press within the minute only asks to wait
            Tap(page + "/mBankTapArray/0");
            Tap(page + "/mWithdrawSubmit");
            Assert.True(Harness.RunUntil(() => Harness.Shows("The interval between two clicks of the button is one minute.")));

            // the lobby's records page lists the day; the day lists its record
            Tap(page + "/mBackButton");
            Assert.True(Harness.RunUntil(() => ChipsShown() == MoneyFormat.Format(95000)));
            Tap(Lobby + "/mTransactionButtonV");
            string row = "DyUIRoot/BankRecordPageVertical/mItemContent/mItemTemplate(Clone)";
            string day = System.DateTime.Now.ToString("yyyy-MM-dd");
            Assert.True(Harness.RunUntil(() => Harness.Find(row + "/time")?.GetComponent<Text>().text == day));
            // the second press took nothing: the records' reply came after any reply to it, and the lobby still shows 95,000
            Assert.Equal(MoneyFormat.Format(95000), ChipsShown());
            Tap(row + "/click");
            Assert.True(Harness.RunUntil(() => Harness.Find(row + "/time")?.GetComponent<Text>().text.StartsWith(day + " ") == true));
        }
        finally { server.Stop(); }
    }

    [Fact]
    public void BuyInKeepsTheAmountWithinTheLimitsAndSitsDown()
    {
        var server = Harness.StartServer();
        try
        {
            LogIn(server, "bea");
            const string page = "DyUIRoot/TakeCoinPageForVertical";
            EnterTexasRoom1();
            Tap("DyUIRoot/Game4/mPlayers/0/mSitdownRootObj/mSitdownButton");
            // all the coins by default, within room 1's 1,000 .. 1,000,000
            Assert.True(Harness.RunUntil(() => Harness.Shows(MoneyFormat.Format(100000)) && Harness.Find(page + "/mTakeMoneyText").GetComponent<Text>().text == MoneyFormat.Format(100000)));
            // a step is a 200th of the maximum
            Tap(page + "/mSubBtn");
            Assert.Equal(MoneyFormat.Format(100000 - 5000), Harness.Find(page + "/mTakeMoneyText").GetComponent<Text>().text);
            // 99 on the keypad is under the minimum: the minimum is taken
            Tap(page + "/mShowInputBtn");
            foreach (char d in "99") Tap(page + "/mInputNumPage/mNumberButton/" + d);
            Tap(page + "/mInputNumPage/mOkBtn");
            Assert.Equal(MoneyFormat.Format(1000), Harness.Find(page + "/mTakeMoneyText").GetComponent<Text>().text);
            Tap(page + "/mBuyBtn");
            // chair 0 shows the player; her profile there shows the coins left beside the 1,000 on the table
            const string seat = "DyUIRoot/Game4/mPlayers/0/mPokerRootObj/mUIGame4PlayerPokerGame";
            Assert.True(Harness.RunUntil(() => Harness.Find(seat + "/mNickName")?.GetComponent<Text>().text == "bea" && Harness.Find(page) == null));
            Tap(seat + "/mHeadButton");
            Assert.Equal("KEY_GAME4_PROFILE_ALLMONEY_PRE" + MoneyFormat.Format(99000), Harness.Find("DyUIRoot/Game4ProfilePageForVertical/mChipsAll").GetComponent<Text>().text);
        }
        finally { server.Stop(); }
    }

    [Fact]
    public void BuyInBeyondTheBalanceOfACashAccountOffersTheBankInstead()
    {
        var server = CashServer();
        try
        {
            LogIn(server, "cal");
            const string page = "DyUIRoot/TakeCoinPageForVertical";
            EnterTexasRoom1();
            Tap("DyUIRoot/Game4/mPlayers/0/mSitdownRootObj/mSitdownButton");
            // 500,000 is more than the 100,000 in hand: the buy button only offers the bank
            Tap(page + "/mShowInputBtn");
            foreach (char d in "500000") Tap(page + "/mInputNumPage/mNumberButton/" + d);
            Tap(page + "/mInputNumPage/mOkBtn");
            Tap(page + "/mBuyBtn");
            Assert.True(Harness.RunUntil(() => Harness.Find("DyUIRoot/BankPageVertical") != null));
        }
        finally { server.Stop(); }
    }

    [Fact]
    public void StoreListsTheProductsButTheBillingStandInLeavesThemUnpaid()
    {
        var server = Harness.StartServer();
        try
        {
            LogIn(server, "sue");
            // a chips account's cashier button opens the store
            Tap(Lobby + "/mCashierButtonV");
            string item = "DyUIRoot/StorePage/m_ProductContent/m_ProductItemPrefab(Clone)";
            Assert.True(Harness.RunUntil(() => Find(item + "[5]") != null));
            Tap(item + "[0]/m_BuyButton");
            Tap("DyUIRoot/MessageBoxPageVertical/mOkButton");
            Wait(1f);
            Assert.Null(UIStorePage.m_ProductWaitServer);
            Assert.Equal(MoneyFormat.Format(100000), ChipsShown());
        }
        finally { server.Stop(); }
    }

    [Fact]
    public void BonusPageOpensFromTheLobbyAndCloses()
    {
        var server = Harness.StartServer();
        try
        {
            LogIn(server, "bob");
            Tap(Lobby + "/mShareInviteCodeButtonV");
            Assert.True(Harness.RunUntil(() => Object.FindObjectOfType<UIBonusPage>() != null));
            Tap("DyUIRoot/BonusPage/mBackButton");
            Assert.True(Harness.RunUntil(() => Object.FindObjectOfType<UIBonusPage>() == null));
        }
        finally { server.Stop(); }
    }

    [Fact]
    public void LobbySnapViewMovesPageByPageWithItsArrowsAndATapOpensTheCentredGame()
    {
        var server = Harness.StartServer();
        try
        {
            LogIn(server, "wes");
            CenterView view = Harness.Find(Lobby + "/mCVP/View").GetComponent<CenterView>();
            // with every game listed the view starts at its last page, the number game (7)
            Assert.True(Harness.RunUntil(() => view.getPagePointer().name == "7"));
            Tap(Lobby + "/mCVP/mRightButton");
            Assert.Equal("7", view.getPagePointer().name);
            Tap(Lobby + "/mCVP/mLeftButton");
            Tap(Lobby + "/mCVP/mLeftButton");
            Assert.Equal("5", view.getPagePointer().name);
            Tap(Lobby + "/mCVP/View/mContent/5");
            Assert.True(Harness.RunUntil(() => Harness.Find("DyUIRoot/DuominoRoomPageVertical/mRoomItemParent/3") != null));
        }
        finally { server.Stop(); }
    }

    [Fact]
    public void QuickSeatFromTheLobbySeatsThePlayerAtATableOfTheChosenStake()
    {
        var server = Harness.StartServer();
        try
        {
            LogIn(server, "quin");
            Tap(Lobby + "/QuickSeatButton");
            UIQuickSeatPage page = null;
            Assert.True(Harness.RunUntil(() => (page = Object.FindObjectOfType<UIQuickSeatPage>()) != null));
            // the server's Texas tables seat nine: once the open kinds are in, only that size tab shows
            Button[] sizes = Field<Button[]>(page, "mPlayerLimitTapBar");
            Assert.True(Harness.RunUntil(() => sizes[7].gameObject.activeSelf && !sizes[0].gameObject.activeSelf));
            UnityEngine.EventSystems.EventSystem.Tap(Field<Button[]>(page, "mTableLimitTapBar")[1].gameObject);
            UnityEngine.EventSystems.EventSystem.Tap(Field<Button>(page, "mSearchBtn").gameObject);
            Assert.True(Harness.RunUntilState("CStateGame"));
            // a Texas table (game 4) of the second stake (room type 3): its jackpot stakes are three times room type 1's 500
            Assert.True(Harness.RunUntil(() => Harness.Find("DyUIRoot/Game4/mBuyJackpot/m500Text")?.GetComponent<Text>().text == MoneyFormat.Format(1500), 5f));
        }
        finally { server.Stop(); }
    }

    [Fact]
    public void GameCarouselCentresATappedGameAndTheCentredOneOpensItsRoomList()
    {
        var server = Harness.StartServer();
        try
        {
            LogIn(server, "cora");
            Transform domino = Harness.Find(Lobby + "/GameList/5").transform, texas = Harness.Find(Lobby + "/GameList/4").transform;
            // laid out along the curves: the first game in the middle, the other beside it
            Assert.True(Harness.RunUntil(() => domino.localPosition.x > 0f && texas.localPosition.x == 0f));
            Tap(Lobby + "/GameList/5");
            Assert.True(Harness.RunUntil(() => domino.localPosition.x == 0f && texas.localPosition.x < 0f));
            Assert.Null(Object.FindObjectOfType<UIRoomDuominoPage>());
            Wait(0.1f);
            Tap(Lobby + "/GameList/5");
            Assert.True(Harness.RunUntil(() => Harness.Find("DyUIRoot/DuominoRoomPageVertical/mRoomItemParent/3") != null));
        }
        finally { server.Stop(); }
    }

    [Fact]
    public void RegisteredAccountIsNamelessAndItsFirstLoginAsksForANameOfThreeToTwelveLettersAndAnAvatar()
    {
        var server = Harness.StartServer();
        try
        {
            Harness.StartProgram(server);
            const string page = "DyUIRoot/InputNamePage";
            Register("kim");
            // registering logs in; the nameless account gets the first-login page over the lobby
            Tap(page + "/mRootObject/mHeadItemPrefab(Clone)[3]/mHeadItemButton", 10f);
            Text name = Harness.Find(Lobby + "/PlayerInfo/mNameText").GetComponent<Text>();
            Image head = Harness.Find(page + "/mHeadImage").GetComponent<Image>(), lobbyHead = Harness.Find(Lobby + "/PlayerInfo/mHeadImage").GetComponent<Image>();
            Assert.Equal(string.Empty, name.text);
            // the accepted avatar shows as head 3 on the page and on the lobby
            Assert.True(Harness.RunUntil(() => head.sprite?.name == "actor_head_3" && lobbyHead.sprite?.name == "actor_head_3"));
            Harness.Type(page + "/mNameInputField", "ki");
            Tap(page + "/mSubmitButton");
            Assert.True(Harness.RunUntil(() => Harness.Find("DyUIRoot/TipsPageVertical/mContentText")?.GetComponent<Text>().text == "KEY_GAME4_INPUTNAME_CHECK_NAME_LENGTH_MIN"));
            Wait(0.5f);
            Assert.Equal(string.Empty, name.text);
            Harness.Type(page + "/mNameInputField", "kimberly");
            Tap(page + "/mSubmitButton");
            Assert.True(Harness.RunUntil(() => name.text == "kimberly" && Harness.Find(page) == null));
            // the page asks for unread mail: a chips account has none, so no mail box opens
            Wait(0.5f);
            Assert.Null(Harness.Find("DyUIRoot/MessageBoxPageVertical"));
        }
        finally { server.Stop(); }
    }

    [Fact]
    public void TheFirstLoginAndSettingsPagesCloseWithTheLobby()
    {
        var server = Harness.StartServer();
        try
        {
            Harness.StartProgram(server);
            const string first = "DyUIRoot/InputNamePage", settings = "DyUIRoot/SettingPageVertical";
            Register("lee");
            // the nameless account's first-login page is over the lobby, the settings page over both
            Assert.True(Harness.RunUntil(() => Find(first) != null, 10f));
            Tap(Lobby + "/mSettingButton");
            Assert.True(Harness.RunUntil(() => Find(settings) != null, 5f));
            // Escape leaves the lobby for the login page: both pages close with the lobby
            Input.PressKey(KeyCode.Escape);
            Tap("DyUIRoot/MessageBoxPageVertical/mOkButton");
            Assert.True(Harness.RunUntilState("CStateLogin"));
            Assert.True(Harness.RunUntil(() => Find(Harness.LoginPage) != null && Find(first) == null && Find(settings) == null, 5f));
        }
        finally { server.Stop(); }
    }
}
