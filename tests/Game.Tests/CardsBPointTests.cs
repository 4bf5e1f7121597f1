using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

// Part cardsB: the point game (skin 11's Domino QiuQiu on the 3D table, game 5) from the lobby
// through the server stand-in's round.
public class CardsBPointTests
{
    static T Field<T>(object o, string name) =>
        (T)o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(o);

    const string Table = "DyUIRoot/PointGame/";

    [Fact]
    public void PointGameSeatsPlaysARoundBuysTheJackpotAndGoesBackToTheLobby()
    {
        var server = Harness.StartServer();
        try
        {
            Harness.StartProgram(server);
            Assert.True(Harness.LoginToLobby("point", "secret"));
            LoginManager.IsSkin11 = true;
            RenteZo<LobbyManager>.GetInstance().EnterRoom("5", "1");
            Assert.True(Harness.RunUntilState("CStateGame"));
            Assert.True(Harness.RunUntil(() => Harness.Find("DyUIRoot/PointGame") != null, 5f));
            var root = RootForPointGame.GetInstance();
            var lobby = RenteZo<LobbyManager>.GetInstance();
            // an empty chair of the 3D table (its head, wired in the editor) offers the seat; the
            // buy-in page sits the player down on the 2D seat and the 3D chair
            Component chair = Harness.Find(Table + "m_3DController/m_PlayerInfoItems/0").GetComponents<Component>().First(c => c.GetType().Name == "Point3DPlayerInfo");
            chair.GetType().GetMethod("OnInfoClick").Invoke(chair, null);
            UITakeCoinPage buyIn = null;
            Assert.True(Harness.RunUntil(() => (buyIn = Object.FindObjectOfType<UITakeCoinPage>()) != null, 5f));
            Assert.True(UnityEngine.EventSystems.EventSystem.Tap(Field<UnityEngine.UI.Button>(buyIn, "mBuyBtn").gameObject));
            Assert.True(Harness.RunUntil(() => lobby.GetSelfChair() >= 0, 5f));
            var seat = Field<System.Collections.Generic.List<PointGame.UIPointPlayer>>(root, "mGamePlayerList")[lobby.GetSelfChair()];
            Assert.Equal(server.Accounts["point"].Name, seat.ohu());
            // the deal: three tiles, then the own turn opens the turn bar
            var turnBar = Harness.Find(Table + "mTurnBar").GetComponent<PointGame.UIPointConfirmPage>();
            Assert.True(Harness.RunUntil(() => Field<DominoProto.SC_SUBS_NOTICE_BET>(turnBar, "mNoticeBet") != null, 5f));
            Assert.Equal(3, Field<DominoProto.SC_SUBS_SEND_HAND_CARD>(root, "mSendHandCard").cardList.Length);
            // a check pre-selected on the user bar answers the next turn by itself; the bar's check
            // answers this one: the fourth tile, then the result
            root.SetuserBarIndex(3);
            Assert.True(Harness.Tap(Table + "mTurnBar/mCheckButton"));
            Assert.True(Harness.RunUntil(() => Field<DominoProto.SC_SUBS_SEND_HAND_CARD>(root, "mSendHandCard").cardList.Length == 4, 5f));
            Assert.True(Harness.RunUntil(() => !server.Accounts["point"].Data.ContainsKey("round5"), 5f));
            Assert.Equal(0, root.cUserBarIndex);
            // between rounds the jackpot panel is back; the server's reply (read from body.privatedata) shows its tip
            Assert.True(Harness.RunUntil(() => Harness.Find(Table + "mGame4BuyJackpot/m500Button") != null, 5f));
            Assert.True(Harness.Tap(Table + "mGame4BuyJackpot/m500Button"));
            Assert.True(Harness.RunUntil(() => Harness.Shows(RenteZo<LocManager>.GetInstance().GetText(LanguageId.KEY_GAME5_BUY_JACKPOT_TIPS_4)), 5f));
            // Escape asks to leave the table; OK goes back to the lobby
            Input.PressKey(KeyCode.Escape);
            Assert.True(Harness.RunUntil(() => Harness.Find("DyUIRoot/MessageBoxPageVertical/mOkButton") != null, 5f));
            Assert.True(Harness.Tap("DyUIRoot/MessageBoxPageVertical/mOkButton"));
            Assert.True(Harness.RunUntilState("CStateHome", 5f));
            Assert.Null(server.RoomOf(server.Accounts["point"]));
            // the lobby opens the point game's room list again
            Assert.True(Harness.RunUntil(() => Harness.Find("DyUIRoot/PointGameRoomPage/mRoomItemParent/1/mRoomPageItemButton") != null, 5f));
        }
        finally { LoginManager.IsSkin11 = false; server.Stop(); }
    }
}
