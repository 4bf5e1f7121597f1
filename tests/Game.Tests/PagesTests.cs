using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Part pages: the lobby pages opened the way the lobby (or the table) opens them, through the server stand-in.
public class PagesTests
{
    static T Field<T>(object o, string name)
    {
        for (System.Type t = o.GetType(); t != null; t = t.BaseType)
        {
            FieldInfo f = t.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.DeclaredOnly);
            if (f != null) return (T)f.GetValue(o);
        }
        throw new System.MissingFieldException(o.GetType().Name, name);
    }

    static void Click(object o, string button) => Field<Button>(o, button).onClick.Invoke();

    /// <summary>Starts the server and the program and logs in; the lobby is the vertical one.</summary>
    static UILobbyForVerticalReal Lobby(GameServer.Server server, string account)
    {
        Harness.StartProgram(server);
        Assert.True(Harness.LoginToLobby(account, "secret"));
        return Object.FindObjectOfType<UILobbyForVerticalReal>();
    }

    static T Page<T>() where T : Component
    {
        T page = null;
        Harness.RunUntil(() => (page = Object.FindObjectOfType<T>()) != null, 2f);
        return page;
    }

    [Fact]
    public void MailPageReadsAndDeletesAnInboxMailAndSendsOneToTheOutbox()
    {
        var server = Harness.StartServer();
        try
        {
            UILobbyForVerticalReal lobby = Lobby(server, "mia");
            Click(lobby, "mMailButtonV");
            UIMailPageForVertical page = Page<UIMailPageForVertical>();
            GameObject root = Field<GameObject>(page, "mRootObject");
            // the server stand-in greets each new account with one inbox mail
            Assert.True(Harness.RunUntil(() => root.transform.childCount == 1));
            UIMailPageItemForVertical row = root.transform.GetChild(0).GetComponent<UIMailPageItemForVertical>();
            Assert.True(Field<Image>(row, "mRedImage").gameObject.activeSelf);
            Click(row, "mButton");
            Assert.Equal("Welcome", Field<Text>(page, "mReadPageTitle").text);
            // reading the unread mail marks it read: its red dot goes
            Assert.True(Harness.RunUntil(() => !Field<Image>(row, "mRedImage").gameObject.activeSelf));
            Click(page, "mReadPageDeleteBtn");
            Assert.True(Harness.RunUntil(() => root.transform.childCount == 0));

            Click(page, "mSendButton");
            UISendMailPage send = Page<UISendMailPage>();
            Click(send, "mSendButton");
            Harness.RunUntil(() => false, 0.5f);
            Assert.NotNull(Object.FindObjectOfType<UISendMailPage>());
            // a mail with a title and a body goes out and stands in the outbox
            Field<InputField>(send, "mTitleInputField").text = "Hello";
            Field<InputField>(send, "mContentField").text = "A question";
            Click(send, "mSendButton");
            Assert.True(Harness.RunUntil(() => Harness.Shows(RenteZo<LocManager>.GetInstance().GetText(LanguageId.KEY_BANK_SEND_MAIL_OK))));
            Click(lobby, "mMailButtonV");
            page = Object.FindObjectsOfType<UIMailPageForVertical>().Last();
            Click(page, "mOutboxButton");
            root = Field<GameObject>(page, "mRootObject");
            Assert.True(Harness.RunUntil(() => root.transform.childCount == 1));
        }
        finally { server.Stop(); }
    }

    [Fact]
    public void SettingsKeepTheSwitchesChangeTheLanguageAndLogOut()
    {
        string language = PlayerPrefs.GetString(PlayerPrefsSaveLisit.LocalizationLanguage);
        int music = PlayerPrefs.GetInt(Global.GAME_MUSIC, 0), sound = PlayerPrefs.GetInt(Global.GAME_SOUND, 0);
        var server = Harness.StartServer();
        try
        {
            Click(Lobby(server, "sam"), "mSettingButtonV");
            UISettingPage page = Page<UISettingPage>();
            Click(page, "mMusicButton");
            Click(page, "mSoundButton");
            Assert.Equal(music > 0 ? 0 : 1, PlayerPrefs.GetInt(Global.GAME_MUSIC, 0));
            Assert.Equal(sound > 0 ? 0 : 1, PlayerPrefs.GetInt(Global.GAME_SOUND, 0));

            // choosing the second language of the drop-down keeps it and refreshes the page's texts
            var languages = RenteZo<LocManager>.GetInstance().GetLocalizationItems();
            Field<UIDropDown>(page, "mSettingDropdown").onItemEvent(1);
            Assert.Equal(languages[1].mLanguage, PlayerPrefs.GetString(PlayerPrefsSaveLisit.LocalizationLanguage));
            Assert.Equal(RenteZo<LocManager>.GetInstance().GetText(LanguageId.KEY_SETTING_TITLE), Field<Text>(page, "mTitleText").text);

            Click(page, "mLogoutButton");
            Click(Page<UIMessageBoxPage>(), "mOkButton");
            Assert.True(Harness.RunUntilState("CStateLogin"));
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
            // the lobby's player bar: its head opens the profile
            Click(Lobby(server, "pia").GetComponentInChildren<UIPlayerInfo>(), "mHeadButton");
            UIProfilePage page = Page<UIProfilePage>();
            var account = server.Accounts["pia"];
            GameObject heads = Field<GameObject>(page, "mRootObject");
            Assert.Equal(mn.bba().Length, heads.transform.childCount);
            Click(heads.transform.GetChild(2).GetComponent<UIProfilePageItem>(), "mHeadItemButton");
            Assert.True(Harness.RunUntil(() => account.Head == 2));

            InputField name = Field<InputField>(page, "mNameInputField");
            name.text = "Pia P";
            name.onEndEdit.Invoke(name.text);
            Assert.True(Harness.RunUntil(() => account.Name == "Pia P"));

            Field<InputField>(page, "mOldPasswordInputField").text = "wrong";
            Field<InputField>(page, "mNewPasswordInputField").text = "next";
            Field<InputField>(page, "mConfirmPasswordInputField").text = "next";
            Click(page, "mSubmitButton");
            Harness.RunUntil(() => false, 0.5f);
            Assert.Equal("secret", account.Password);
            Field<InputField>(page, "mOldPasswordInputField").text = "secret";
            Click(page, "mSubmitButton");
            Assert.True(Harness.RunUntil(() => account.Password == "next"));
        }
        finally { server.Stop(); }
    }

    [Fact]
    public void JackpotPageShowsTheWinnersOfEachHandTypeAndGame()
    {
        var server = Harness.StartServer();
        try
        {
            UILobbyForVerticalReal lobby = Lobby(server, "jon");
            server.RecordJackpotWin("4", 1, server.Accounts["jon"], 5000, 3);
            Click(lobby, "mJackpotButtonV");
            UIJackpotPage page = Page<UIJackpotPage>();
            Transform[] rows = Field<Transform[]>(page, "mContent");
            Assert.True(Harness.RunUntil(() => rows[0].gameObject.activeSelf));
            Assert.Equal("jon", rows[0].Find("name").GetComponent<Text>().text);
            Assert.Equal("5000", rows[0].Find("win").GetComponent<Text>().text);
            Assert.False(rows[1].gameObject.activeSelf);
            // the straight-flush tab has no winner
            Field<Transform[]>(page, "mTapBar")[1].GetComponent<Button>().onClick.Invoke();
            Assert.False(rows[0].gameObject.activeSelf);
            // the domino button asks for game 5, which has none either
            Click(page, "mTexasItemButton");
            Harness.RunUntil(() => rows[0].gameObject.activeSelf, 2f);
            Click(page, "mDuominoButton");
            Assert.True(Harness.RunUntil(() => !Field<GameObject>(page, "mWaitCircle").activeSelf && !rows[0].gameObject.activeSelf));
        }
        finally { server.Stop(); }
    }

    [Fact]
    public void HistoryPageListsTheHandsAndReplaysTheNewest()
    {
        var server = Harness.StartServer();
        try
        {
            UILobbyForVerticalReal lobby = Lobby(server, "hal");
            var hand = new TexaspokerProto.GameHistory { uniqueId = 777, roomId = 3, roomType = 2, mxPlayer = 9, selfChair = 0, publicCardList = new[] { 1, 2, 3, 4, 5 },
                memList = new[] { new TexaspokerProto.hisMemberInfo { iChairId = 0, name = "hal", icon = "0", handCards = new[] { 6, 7 }, bIsPlay = true } } };
            GameServer.Server.History(server.Accounts["hal"], "4").Add(JsonUtility.ToJson(hand));
            Click(lobby, "mHistoryButtonV");
            UIHistoryPage page = Page<UIHistoryPage>();
            Assert.True(Harness.RunUntil(() => Field<GameObject>(page, "mLeftRoot").activeSelf));
            UIHistoryPageItem[] items = Field<UIHistoryPageItem[]>(page, "mHistoryPageItemArray");
            Assert.True(items[0].gameObject.activeSelf);
            Assert.False(items[1].gameObject.activeSelf);
            Assert.EndsWith("777", Field<Text>(page, "mGameUniqueId").text);
        }
        finally { server.Stop(); }
    }

    [Fact]
    public void BankShowsTheRecordsAndBalanceRefusesTooMuchThrottlesAndListsTheDays()
    {
        var server = Harness.StartServer();
        try
        {
            UILobbyForVerticalReal lobby = Lobby(server, "ben");
            // one record the server keeps for the account
            server.Accounts["ben"].Data["bank"] = new System.Collections.Generic.List<ClientProto.BankTrans> {
                new ClientProto.BankTrans { time = "2026-01-02 10:00", ket = "Deposit", nominal = "300", status = "OK" } };
            PlayerPrefs.DeleteKey("TIME_CLICL_WITHDRAW_GARTARO");
            Click(lobby, "mCashierButtonV");
            UIBankPageForVertical page = Page<UIBankPageForVertical>();
            // the page opens on the records tab (request 2); the withdraw tab asks for the balance
            Assert.True(Harness.RunUntil(() => Field<GameObject>(page, "mHistoryPage").activeSelf && !Field<GameObject>(page, "mWithdrawPage").activeSelf));
            Assert.Equal("300", Field<GameObject>(page, "mHistoryItemContentV").transform.GetChild(0).Find("amount").GetComponent<Text>().text);
            Button[] tabs = Field<Button[]>(page, "mBankTapArray");
            UnityEngine.EventSystems.EventSystem.Tap(tabs[0].gameObject);
            Assert.True(Harness.RunUntil(() => Field<GameObject>(page, "mWithdrawPage").activeSelf && !Field<GameObject>(page, "mHistoryPage").activeSelf));
            Assert.Equal(mp.bds(0), Field<Text>(page, "mWithdrawBalance").text);

            // 500 through the keypad is more than the balance: refused before anything is sent
            Field<Text>(page, "mWithdrawAmount").transform.parent.GetComponent<Button>().onClick.Invoke();
            UITakeCoinInputNumPage keypad = Field<UITakeCoinInputNumPage>(page, "mInputNumPage");
            Button[] digits = Field<Button[]>(keypad, "mNumberButton");
            foreach (int d in new[] { 5, 0, 0 }) UnityEngine.EventSystems.EventSystem.Tap(digits[d].gameObject);
            Click(keypad, "mOkBtn");
            Assert.Equal(mp.bds(500), Field<Text>(page, "mWithdrawAmount").text);
            Click(page, "mWithdrawSubmit");
            Assert.True(Harness.RunUntil(() => Object.FindObjectOfType<UITipsPage>() != null));
            // a second press within the minute only asks to wait
            Click(page, "mWithdrawSubmit");
            Assert.True(Harness.RunUntil(() => Harness.Shows("The interval between two clicks of the button is one minute.")));

            // the lobby's records page lists the days; a day lists its records
            Click(lobby, "mTransactionButtonV");
            UIBankRecordPage records = Page<UIBankRecordPage>();
            Transform rows = Field<GameObject>(records, "mItemContent").transform;
            Assert.True(Harness.RunUntil(() => rows.childCount == 1 && rows.GetChild(0).Find("time").GetComponent<Text>().text == "2026-01-02"));
            Assert.True(UnityEngine.EventSystems.EventSystem.Tap(rows.GetChild(0).Find("click").gameObject));
            Assert.True(Harness.RunUntil(() => rows.childCount == 1 && rows.GetChild(0).Find("time").GetComponent<Text>().text == "2026-01-02 10:00"));
        }
        finally { server.Stop(); }
    }

    [Fact]
    public void BuyInKeepsTheAmountWithinTheLimitsAndSitsDown()
    {
        var server = Harness.StartServer();
        try
        {
            Lobby(server, "bea");
            // a table's seat opens it this way
            UITakeCoinPage page = mn.bax(mn.bac(), false).GetComponent<UITakeCoinPage>();
            Harness.RunUntil(() => false, 0.1f);
            page.OpenTakeCoinPage(100000, 1000, 50000, "4", "1", 1, 2, true, 0);
            Text amount = Field<Text>(page, "mTakeMoneyText");
            Assert.Equal(mp.bds(50000), amount.text);
            Click(page, "mAddBtn");
            Assert.Equal(mp.bds(50000), amount.text);
            Click(page, "mSubBtn");
            Assert.Equal(mp.bds(50000 - 250), amount.text);
            Harness.RunUntil(() => false, 0.1f);
            Field<Scrollbar>(page, "mTakeScrollBar").value = 0f;
            Assert.Equal(mp.bds(1000), amount.text);

            Click(page, "mShowInputBtn");
            UITakeCoinInputNumPage keypad = Field<UITakeCoinInputNumPage>(page, "mInputNumPage");
            Button[] digits = Field<Button[]>(keypad, "mNumberButton");
            foreach (int d in new[] { 9, 9 }) UnityEngine.EventSystems.EventSystem.Tap(digits[d].gameObject);
            Click(keypad, "mOkBtn");
            Assert.Equal(mp.bds(1000), amount.text);

            Click(page, "mBuyBtn");
            Assert.True(Harness.RunUntil(() => Object.FindObjectOfType<UITakeCoinPage>() == null));
        }
        finally { server.Stop(); }
    }

    [Fact]
    public void BuyInBeyondTheBalanceOfACashAccountOffersTheBankInstead()
    {
        var server = Harness.StartServer();
        server.ChipsAccounts = false;
        try
        {
            // a cash account's login shows the announcement first; closing it goes on to the lobby
            Harness.StartProgram(server);
            Assert.True(Harness.Login("cal", "secret"));
            Click(Page<UIAnnouncementPage>(), "mCloseButton");
            Assert.True(Harness.RunUntilState("CStateHome"));
            UITakeCoinPage page = mn.bax(mn.bac(), false).GetComponent<UITakeCoinPage>();
            Harness.RunUntil(() => false, 0.1f);
            // 500 in hand is under the table's minimum of 1000: the buy button only offers the bank
            page.OpenTakeCoinPage(500, 1000, 50000, "4", "1", 1, 2, true, 0);
            Click(page, "mBuyBtn");
            Assert.NotNull(Page<UIBankPageForVertical>());
            // and nothing was sent: no seat, no coins taken
            Assert.Null(server.RoomOf(server.Accounts["cal"]));
            Assert.Equal(100000, server.Accounts["cal"].Coins);
        }
        finally { server.Stop(); }
    }

    [Fact]
    public void StoreListsTheProductsButTheBillingStandInLeavesThemUnpaid()
    {
        var server = Harness.StartServer();
        try
        {
            Lobby(server, "sue");
            long coins = server.Accounts["sue"].Coins;
            // with the chips flag of the login the store path is the store page
            UIStorePage page = mn.bax(mn.baf(), false).GetComponent<UIStorePage>();
            GameObject content = Field<GameObject>(page, "m_ProductContent");
            Assert.True(Harness.RunUntil(() => content.transform.childCount == 6));
            Click(content.transform.GetChild(0).GetComponent<UIStorePageItem>(), "m_BuyButton");
            UIMessageBoxPage confirm = Page<UIMessageBoxPage>();
            Click(confirm, "mOkButton");
            Harness.RunUntil(() => false, 1f);
            Assert.Null(UIStorePage.m_ProductWaitServer);
            Assert.Equal(coins, server.Accounts["sue"].Coins);
        }
        finally { server.Stop(); }
    }

    [Fact]
    public void BonusPageOpensFromTheLobbyAndCloses()
    {
        var server = Harness.StartServer();
        try
        {
            Click(Lobby(server, "bob"), "mShareInviteCodeButtonV");
            UIBonusPage page = Page<UIBonusPage>();
            Assert.NotNull(page);
            Click(page, "mBackButton");
            Assert.True(Harness.RunUntil(() => Object.FindObjectOfType<UIBonusPage>() == null));
        }
        finally { server.Stop(); }
    }

    [Fact]
    public void TopBannerShowsTheNoticeAndHidesAfterFiveSeconds()
    {
        var server = Harness.StartServer();
        try
        {
            Lobby(server, "ned");
            mn.bax(mn.sz, false).GetComponent<NotificationTopTipsPage>().OnShowContext("Server restarts soon");
            Assert.True(Harness.Shows("Server restarts soon"));
            Harness.RunUntil(() => false, 4f);
            Assert.NotNull(Object.FindObjectOfType<NotificationTopTipsPage>());
            Assert.True(Harness.RunUntil(() => Object.FindObjectOfType<NotificationTopTipsPage>() == null, 3f));
        }
        finally { server.Stop(); }
    }

    [Fact]
    public void LobbySnapViewMovesPageByPageWithItsArrows()
    {
        var server = Harness.StartServer();
        try
        {
            CenterViewPanel panel = Field<CenterViewPanel>(Lobby(server, "wes"), "mCVPV");
            CenterView view = panel.GetComponentInChildren<CenterView>();
            // the view's pages, named after their games
            foreach (string id in new[] { "4", "5", "6" })
                new GameObject(id).transform.SetParent(Field<RectTransform>(view, "mContent"), false);
            Assert.Equal("4", view.getPagePointer().name);
            Click(panel, "mRightButton");
            Click(panel, "mRightButton");
            Assert.Equal("6", view.getPagePointer().name);
            Click(panel, "mRightButton");
            Assert.Equal("6", view.getPagePointer().name);
            Click(panel, "mLeftButton");
            Assert.Equal("5", view.getPagePointer().name);
        }
        finally { server.Stop(); }
    }

    [Fact]
    public void QuickSeatFromTheLobbySeatsThePlayerAtATableOfTheChosenStake()
    {
        var server = Harness.StartServer();
        try
        {
            UILobbyForVerticalReal lobby = Lobby(server, "quin");
            Assert.True(UnityEngine.EventSystems.EventSystem.Tap(lobby.transform.Find("QuickSeatButton").gameObject));
            UIQuickSeatPage page = Page<UIQuickSeatPage>();
            // the server's Texas tables seat nine: once the open kinds are in, only that size tab shows
            Button[] sizes = Field<Button[]>(page, "mPlayerLimitTapBar");
            Assert.True(Harness.RunUntil(() => sizes[7].gameObject.activeSelf && !sizes[0].gameObject.activeSelf));
            UnityEngine.EventSystems.EventSystem.Tap(Field<Button[]>(page, "mTableLimitTapBar")[1].gameObject);
            Click(page, "mSearchBtn");
            Assert.True(Harness.RunUntil(() => server.RoomOf(server.Accounts["quin"])?.GameId == "4"));
            Assert.Equal(3, server.RoomOf(server.Accounts["quin"]).RoomType);
            Assert.True(Harness.RunUntilState("CStateGame"));
        }
        finally { server.Stop(); }
    }

    [Fact]
    public void GameCarouselCentresATappedGameAndTheCentredOneOpensItsRoomList()
    {
        var server = Harness.StartServer();
        try
        {
            Transform list = Lobby(server, "cora").transform.Find("GameList");
            Transform domino = list.Find("5"), texas = list.Find("4");
            // laid out along the curves: the first game in the middle, the other beside it
            Assert.True(Harness.RunUntil(() => domino.localPosition.x > 0f && texas.localPosition.x == 0f));
            Assert.True(UnityEngine.EventSystems.EventSystem.Tap(domino.gameObject));
            Assert.True(Harness.RunUntil(() => domino.localPosition.x == 0f && texas.localPosition.x < 0f));
            Assert.Null(Object.FindObjectOfType<UIRoomDuominoPage>());
            Harness.RunUntil(() => false, 0.1f);
            UnityEngine.EventSystems.EventSystem.Tap(domino.gameObject);
            UIRoomDuominoPage rooms = Page<UIRoomDuominoPage>();
            Assert.True(Harness.RunUntil(() => Field<Transform>(rooms, "mRoomItemParent").childCount == 3));
        }
        finally { server.Stop(); }
    }

    [Fact]
    public void FirstLoginAsksForANameOfThreeToTwelveLettersAndAnAvatar()
    {
        var server = Harness.StartServer();
        try
        {
            var account = server.Accounts["kim"] = new GameServer.Account { Id = server.NextId(), Name = string.Empty, Password = "secret" };
            Lobby(server, "kim");
            UIInputNamePage page = Page<UIInputNamePage>();
            GameObject heads = Field<GameObject>(page, "mRootObject");
            Click(heads.transform.GetChild(3).GetComponent<UIProfilePageItem>(), "mHeadItemButton");
            Assert.True(Harness.RunUntil(() => account.Head == 3));
            InputField name = Field<InputField>(page, "mNameInputField");
            name.text = "ki";
            Click(page, "mSubmitButton");
            Harness.RunUntil(() => false, 0.5f);
            Assert.Equal(string.Empty, account.Name);
            name.text = "kimberly";
            Click(page, "mSubmitButton");
            Assert.True(Harness.RunUntil(() => account.Name == "kimberly" && Object.FindObjectOfType<UIInputNamePage>() == null));
        }
        finally { server.Stop(); }
    }
}
