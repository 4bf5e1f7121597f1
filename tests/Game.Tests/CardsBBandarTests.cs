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

    [Theory]
    [InlineData("8")]
    [InlineData("9")]
    [InlineData("10")]
    [InlineData("11")]
    public void BandarTableStartsFromTheLobby(string gameId)
    {
        var server = Harness.StartServer();
        try
        {
            Harness.StartProgram(server);
            Assert.True(Harness.LoginToLobby("bandar" + gameId, "secret"));
            RenteZo<LobbyManager>.GetInstance().EnterRoom(gameId, gameId.PadLeft(2, '0') + "1");
            Assert.True(Harness.RunUntilState("CStateGame"));
            Assert.True(Harness.RunUntil(() => Harness.Find("DyUIRoot/Game" + gameId) != null, 5f));
            // the table started from the room snapshot and took its logic sequence
            Assert.Equal(0, LogicSeq(gameId));
        }
        finally { server.Stop(); }
    }

    [Fact]
    public void BandarTableResyncsOnAMessageOutOfStep()
    {
        var server = Harness.StartServer();
        try
        {
            Harness.StartProgram(server);
            Assert.True(Harness.LoginToLobby("bandarseq", "secret"));
            RenteZo<LobbyManager>.GetInstance().EnterRoom("8", "081");
            Assert.True(Harness.RunUntil(() => UIGame8Root.GetInstance() != null, 15f));
            var root = UIGame8Root.GetInstance();
            var bus = RenteZo<GlobalEventNotify>.GetInstance();
            // the next sequence is in step and taken
            bus.PostEvent(9, fa.Read(3, "{\"iCharId\":-5,\"willSameGame\":true,\"logicSeq\":1}"));
            Assert.Equal(1, root.GetLogicSeq());
            // three ahead is out of step: the table drops it and waits for the resync
            bus.PostEvent(9, fa.Read(3, "{\"iCharId\":-5,\"willSameGame\":true,\"logicSeq\":4}"));
            Assert.Equal(-1, root.GetLogicSeq());
        }
        finally { server.Stop(); }
    }
}
