namespace Game7
{
    /// <summary>Roulette bet kinds; the ordinal is the index into the room's odds and limit lists.</summary>
    public enum BetType
    {
        enOdds_straightSingle = 0,
        enOdds_redBlack,
        enOdds_smallBig,
        enOdds_evenOdd,
        enOdds_dozen,
        enOdds_2to1,
        enOdds_head,
        enOdds_bigEvenOdd,
        enOdds_smallEvenOdd,
    }

    /// <summary>
    /// The outside areas of the roulette table, between Begin and End: Red is 60 ... ThirdTwelve
    /// 80, the root's cell keys after the numbers' 0-50.
    /// </summary>
    public enum enExternalType
    {
        Begin = 59,
        Red,
        Black,
        Small,
        Big,
        Even,
        Odd,
        TwoToOne1,
        TwoToOne2,
        TwoToOne3,
        BigEven,
        BigOdd,
        SmallEven,
        SmallOdd,
        Head0,
        Head1,
        Head2,
        Head3,
        Head4,
        FirstTwelve,
        SecondTwelve,
        ThirdTwelve,
        End,
    }

    /// <summary>FixRoomInfo.roomtype of a roulette room: 2, 3, 4 = 24, 36, 50 balls.</summary>
    public enum enRoomType
    {
        enRoomType_24ball = 2,
        enRoomType_36ball = 3,
        enRoomType_50ball = 4,
    }

    /// <summary>The round state the server sends (gameStatus).</summary>
    public enum GameState
    {
        enGameState_noStart = 0,
        enGameState_bet,
        enGameState_waitDealing,
        enGameState_dealing,
        enGameState_result,
    }
}
