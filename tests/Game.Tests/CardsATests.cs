using System.Reflection;
using Xunit;

// Part cardsA: the Texas Hold'em table (game 4) and the Domino QiuQiu table (game 5), from the
// lobby through the server stand-in's round.
public class CardsATests
{
    const string ConfirmPage = "DyUIRoot/Game5/mUserBar";

    static T Field<T>(object o, string name) =>
        (T)o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(o);

    /// <summary>Logs in, enters room 1 of the game and sits down with a buy-in.</summary>
    static void SitAtTable(GameServer.Server server, string account, string gameId)
    {
        Harness.StartProgram(server);
        Assert.True(Harness.LoginToLobby(account, "secret"));
        RenteZo<LobbyManager>.GetInstance().EnterRoom(gameId, "1");
        Assert.True(Harness.RunUntilState("CStateGame"));
        Assert.True(Harness.RunUntil(() => Harness.Find("DyUIRoot/Game" + gameId) != null, 5f));
        RenteZo<LobbyManager>.GetInstance().SendRoomEnter(gameId, "1", 5000);
    }

    [Fact]
    public void TexasRoundRunsFromSittingDownToShowdown()
    {
        var server = Harness.StartServer();
        try
        {
            SitAtTable(server, "tex", "4");
            var root = UIGame4Root.GetInstance();
            // sitting down seats the player and the round opens: blinds, hand, own turn
            Assert.True(Harness.RunUntil(() => RenteZo<LobbyManager>.GetInstance().GetSelfChair() >= 0
                && root.GetTurnChair() == RenteZo<LobbyManager>.GetInstance().GetSelfChair(), 10f));
            Assert.True(root.GetBigBlind() > 0);
            Assert.True(root.GetPot() >= root.GetBigBlind());
            // calling through every street brings the five public cards and the showdown
            for (int street = 0; street < 4 && root.GetTurnChair() >= 0; street++)
            {
                int before = root.GetPublicCards().Count;
                // the table's own buttons: call when there is something to call, else check
                Assert.True(Harness.Tap("DyUIRoot/Game4/mCallButton") || Harness.Tap("DyUIRoot/Game4/mCheckButton"));
                Assert.True(Harness.RunUntil(() => root.GetTurnChair() < 0 || root.GetPublicCards().Count > before, 10f));
            }
            Assert.True(Harness.RunUntil(() => root.GetTurnChair() < 0, 10f));
            Assert.Equal(5, root.GetPublicCards().Count);
            Assert.Equal(0, root.GetPot());
            // the coins off the table follow the server's after each own bet
            Assert.Equal(server.Accounts["tex"].Coins, RenteZo<LoginManager>.GetInstance().bxj().coin);
        }
        finally { server.Stop(); }
    }

    [Fact]
    public void TexasPreActionAnswersTheOwnTurnWithoutButtons()
    {
        var server = Harness.StartServer();
        try
        {
            SitAtTable(server, "pre", "4");
            var root = UIGame4Root.GetInstance();
            Assert.True(Harness.RunUntil(() => root.GetTurnChair() >= 0, 10f));
            // fold chosen in advance: the next own turn is answered with a fold and the round ends
            root.SetSelcetChoice(1);
            root.SendBet(TPBetState.enTPBetState_CALL, 0);
            Assert.True(Harness.RunUntil(() => root.GetTurnChair() < 0, 10f));
            Assert.Equal(0, root.GetSelcetChoice());
            Assert.True(root.GetPublicCards().Count < 5);
        }
        finally { server.Stop(); }
    }

    [Fact]
    public void TexasStandUpFreesTheChair()
    {
        var server = Harness.StartServer();
        try
        {
            SitAtTable(server, "stand", "4");
            var root = UIGame4Root.GetInstance();
            Assert.True(Harness.RunUntil(() => RenteZo<LobbyManager>.GetInstance().GetSelfChair() >= 0, 10f));
            int chair = RenteZo<LobbyManager>.GetInstance().GetSelfChair();
            Assert.True(root.IsSitdownBusy(chair));
            RenteZo<LobbyManager>.GetInstance().SendStandUp();
            Assert.True(Harness.RunUntil(() => RenteZo<LobbyManager>.GetInstance().GetSelfChair() < 0, 10f));
            Assert.False(root.IsSitdownBusy(chair));
            Assert.Equal(-1, server.MemberOf(server.Accounts["stand"]).chair);
        }
        finally { server.Stop(); }
    }

    [Fact]
    public void DominoRoundRunsFromSittingDownToTheResult()
    {
        var server = Harness.StartServer();
        try
        {
            SitAtTable(server, "dom", "5");
            var root = UIGame5Root.GetInstance();
            Assert.True(Harness.RunUntil(() => RenteZo<LobbyManager>.GetInstance().GetSelfChair() >= 0
                && Field<int>(root, "mTurnChair") == RenteZo<LobbyManager>.GetInstance().GetSelfChair(), 10f));
            // the confirm page opens on the own turn; its call brings the fourth card, a second
            // call the result
            Assert.True(Harness.RunUntil(() => Harness.Find(ConfirmPage) != null, 5f));
            Assert.True(Harness.Tap(ConfirmPage + "/mCallButton") || Harness.Tap(ConfirmPage + "/mCheckButton"));
            Assert.True(Harness.RunUntil(() => Field<DominoProto.SC_SUBS_SEND_HAND_CARD>(root, "mSendHandCard") != null
                && Field<DominoProto.SC_SUBS_SEND_HAND_CARD>(root, "mSendHandCard").cardList.Length == 4, 10f));
            Assert.True(Harness.RunUntil(() => Harness.Find(ConfirmPage) != null, 5f));
            Assert.True(Harness.Tap(ConfirmPage + "/mCallButton") || Harness.Tap(ConfirmPage + "/mCheckButton"));
            Assert.True(Harness.RunUntil(() => server.Accounts["dom"].Data.ContainsKey("round5") == false, 10f));
            // the hand went into the player's history, which the history page asks for
            Assert.Single(GameServer.Server.History(server.Accounts["dom"], "5"));
        }
        finally { server.Stop(); }
    }
}
