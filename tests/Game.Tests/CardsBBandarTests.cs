using Xunit;

// Part cardsB: the Bandar tables (games 8-11) from the lobby through the server stand-in. Kept apart
// from CardsBTests because it needs the Bandar roots in the build.
public class CardsBBandarTests
{
    static int LogicSeq(string gameId)
    {
        switch (gameId)
        {
            case "8": return UIGame8Root.GetInstance().GetLogicSeq();
            case "9": return UIGame9Root.GetInstance().GetLogicSeq();
            case "10": return UIGame10Root.GetInstance().GetLogicSeq();
            default: return UIGame11Root.GetInstance().GetLogicSeq();
        }
    }

    [Fact]
    public void BandarTableResyncsOnAMessageOutOfStep()
    {
        var server = Harness.StartServer();
        try
        {
            EnterTable(server, "bandarseq", "8");
            var root = UIGame8Root.GetInstance();
            var bus = RenteZo<GlobalEventNotify>.GetInstance();
            // the next sequence is in step and taken
            bus.PostEvent(9, fa.Read(3, "{\"iCharId\":-5,\"willSameGame\":true,\"logicSeq\":1}"));
            Assert.Equal(1, root.GetLogicSeq());
            // three ahead is out of step: the table drops it and waits for the resync
            bus.PostEvent(9, fa.Read(3, "{\"iCharId\":-5,\"willSameGame\":true,\"logicSeq\":4}"));
            Assert.Equal(-1, root.GetLogicSeq());
            // the resync reconnects and the room's snapshot gives the table the server's sequence back
            Assert.True(Harness.RunUntil(() => UIGame8Root.GetInstance() != null && UIGame8Root.GetInstance().GetLogicSeq() == 0, 15f));
        }
        finally { server.Stop(); }
    }

    /// <summary>Logs in and enters the game's first Bandar room, until the table has started.</summary>
    static void EnterTable(GameServer.Server server, string account, string gameId)
    {
        Harness.StartProgram(server);
        Assert.True(Harness.LoginToLobby(account, "secret"));
        RenteZo<LobbyManager>.GetInstance().EnterRoom(gameId, gameId.PadLeft(2, '0') + "1");
        Assert.True(Harness.RunUntilState("CStateGame"));
        Assert.True(Harness.RunUntil(() => Harness.Find("DyUIRoot/Game" + gameId) != null, 5f));
        // the table started from the room snapshot and took its logic sequence
        Assert.Equal(0, LogicSeq(gameId));
    }

    [Theory]
    [InlineData("8", "tab8", "BandarBuy", "BandarStakes")]
    [InlineData("9", "tab9", "BandarQBuy", "BandarQStakes")]
    [InlineData("10", "tab9", "BandarADuQBuy", "BandarADuQStakes")]
    [InlineData("11", "tab9", "SaKongBuy", "SaKongStakes")]
    public void BandarTableSitsBetsRebetsAndStands(string gameId, string seats, string buyPage, string stakesPage)
    {
        var server = Harness.StartServer();
        try
        {
            string account = "seat" + gameId, table = "DyUIRoot/Game" + gameId + "/";
            EnterTable(server, account, gameId);
            var me = server.Accounts[account];
            // the seat's sit button opens the buy-in page, whose buy button sits the player down
            Assert.True(Harness.Tap(table + seats + "/2/imgSit"));
            Assert.True(Harness.RunUntil(() => Harness.Find("DyUIRoot/" + buyPage + "/mBuyBtn") != null, 5f));
            Assert.True(Harness.Tap("DyUIRoot/" + buyPage + "/mBuyBtn"));
            Assert.True(Harness.RunUntil(() => server.MemberOf(me)?.chair == 2, 5f));
            // seated at a table waiting for bets: the bet page opens; its bet runs the round to the result
            Assert.True(Harness.RunUntil(() => Harness.Find("DyUIRoot/" + stakesPage + "/mBetBtn") != null, 5f));
            int seq = LogicSeq(gameId);
            Assert.True(Harness.Tap("DyUIRoot/" + stakesPage + "/mBetBtn"));
            Assert.True(Harness.RunUntil(() => LogicSeq(gameId) == seq + 6, 10f));
            // rebet: the same stake again, a second round
            Assert.True(Harness.Tap(table + "sameGame"));
            Assert.True(Harness.RunUntil(() => LogicSeq(gameId) == seq + 13, 10f));
            // stand: the seat empties and the chips go back to the coins
            Assert.True(Harness.Tap(table + "standUp"));
            Assert.True(Harness.RunUntil(() => LogicSeq(gameId) == seq + 15, 10f));
            Assert.Equal(-1, server.MemberOf(me).chair);
            // back to lobby: the table's lobby button takes the player out of the room and back to the lobby
            Assert.True(Harness.Tap(table + "renRoom"));
            Assert.True(Harness.RunUntil(() => server.RoomOf(me) == null, 5f));
            Assert.True(Harness.RunUntilState("CStateHome", 5f));
            Assert.True(Harness.RunUntil(() => Harness.Find(Harness.LobbyPage) != null && Harness.Find("DyUIRoot/Game" + gameId) == null, 5f));
        }
        finally { server.Stop(); }
    }
}
