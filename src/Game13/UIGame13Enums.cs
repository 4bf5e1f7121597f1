namespace Game13
{
    /// <summary>
    /// Sicbo bet kinds; the value is the index into the room's odds and limit lists (the root's
    /// _localOdds: single face 1, any triple 30, given triple 180, two faces 5, big/small 1,
    /// odd/even 1, pair 10); the values 7..20 are the bets on the sums 4..17.
    /// </summary>
    public enum OddsType
    {
        enOdds_1In6 = 0,
        enOdds_3sameIn1 = 1,
        enOdds_3sameIn6 = 2,
        enOdds_2In15 = 3,
        enOdds_BigSmall = 4,
        enOdds_OddEven = 5,
        enOdds_2sameIn6 = 6,
    }

    /// <summary>What three equal dice do to big/small and odd/even bets.</summary>
    public enum LeopardType
    {
        EAT_EXCEPT_DICE = 0,
        EAT_EXCEPT_NUMBER_DICE,
    }

    public enum PanelType
    {
        CloseAll = 0,
        History,
        Payment,
        Record,
        Rule,
    }

    public enum ScreenType
    {
        VerticalScreen = 0,
        HorizontalScreen,
    }

    /// <summary>The round state the server sends (gameStatus), as Roulette's GameState.</summary>
    public enum GameStateType
    {
        enGameState_noStart = 0,
        enGameState_bet,
        enGameState_waitDealing,
        enGameState_dealing,
        enGameState_result,
    }

    /// <summary>
    /// The game ids a history detail row names: game 12's rows show no win column, sicbo's do.
    /// The two later sicbo tables are not in this client, so no id matches them.
    /// </summary>
    public static class As
    {
        public const string GameId_12 = "12";
        public const string GameId_13 = "13";
        public const string GameId_13New = null;
        public const string GameId_13New2 = null;
    }
}
