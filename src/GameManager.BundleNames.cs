
/// <summary>
/// The bundle names the lobby opens the games' room pages from.
/// </summary>
public partial class GameManager
{
    public static readonly string Number = "Number";

    public static readonly string LotteryNew = "Lottery";

    public static readonly string Big2 = "Big2";

    public static readonly string BandarDaDu = "BandarDaDu";

    public static readonly string FiveDragonNew = "FiveDragonNew";
}
