/// <summary>
/// Seven Poker's card view: normal cards or the sport view (corner art by power).
/// </summary>
public partial class UIGame6Root
{
    public enum E_GameType
    {
        Normal = 0,
        SPROT = 1,
    }
}
