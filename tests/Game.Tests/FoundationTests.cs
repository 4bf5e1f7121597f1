/*
 * Checks two pieces without the harness: that a symbol table built in memory survives a
 * protobuf-net serialize and deserialize round trip, and that card labels depend on rank alone.
 */
using System.IO;
using System.Linq;
using FenbeNex;
using ProtoBuf;
using Xunit;

// The first files in the build: the protobuf-net data tables and the card label rule.
public class FoundationTests
{
    [Fact]
    public void SymbolTableReadsBackThroughProtobuf()
    {
        var table = new Dragon_Symbol();
        table.mSzDataList.Add(new Dragon_SymbolItem { mSymbolID = 3, mShorthand = "W", micon = "icon_3" });
        // Only the ID is set, so the read-back checks what unset fields come back as.
        table.mSzDataList.Add(new Dragon_SymbolItem { mSymbolID = 9 });
        var stream = new MemoryStream();
        Serializer.Serialize(stream, table);
        // Rewinding is needed, or Deserialize would start at the end and read no items.
        stream.Position = 0;
        var back = Serializer.Deserialize<Dragon_Symbol>(stream);
        Assert.Equal(new[] { 3, 9 }, back.mSzDataList.Select(r => r.mSymbolID));
        Assert.Equal("icon_3", back.mSzDataList[0].micon);
        Assert.Equal("", back.mSzDataList[1].mShorthand);
    }

    [Fact]
    public void CardLabelFollowsRankInEverySuit()
    {
        // Suits sit 16 apart, so 26 is rank 10 and 61 is rank 13 in the fourth suit; 14 is past
        // the 13 ranks and has no label.
        Assert.Equal("A", CardImage.GetCardLabelTextByIdx(1));
        Assert.Equal("10", CardImage.GetCardLabelTextByIdx(16 + 10));
        Assert.Equal("Q", CardImage.GetCardLabelTextByIdx(32 + 12));
        Assert.Equal("K", CardImage.GetCardLabelTextByIdx(48 + 13));
        Assert.Equal("", CardImage.GetCardLabelTextByIdx(14));
    }
}
