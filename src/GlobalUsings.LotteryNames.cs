// The names the lottery (40) and Joker Poker (30) files use for shared types, each an alias of the one it means.
global using LotteryTextKey = LanguageId;
global using LocKeys = LanguageId;
global using LotteryAudio = LotterySoundId;
global using AudioKeys = FivePokerSoundId;
global using FivePokerSound = FivePokerSoundId;
global using oneMoveListHistory_Lottery = ClientProto.oneMoveListHistory_Lottery;
global using winNumber_Lottery = ClientProto.winNumber_Lottery;
global using SC_WIN_NUMBER_LOTTERY = ClientProto.SC_WIN_NUMBER_LOTTERY;
global using ItemBetList = HistoryOneBetItem;
global using eMessageBoxRet = MessageBoxResult;
global using SevenPokerAudio = SevenPokerSoundId;
