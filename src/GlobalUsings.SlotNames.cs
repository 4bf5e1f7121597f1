// The names the Bandar roots use for the screen state UIGameWhirlManager switches to.
global using ScreenRotateType = SmGameState;
global using WhirlType = SmGameState;
global using ScreenType = SmGameState;
// The names the slot games use for the text, sound and symbol ids, each an alias of the one it means.
global using KEY_GAME17 = FiveDragonTextId;
global using Game17LocKey = FiveDragonTextId;
global using EnGameTextKey = FiveDragonTextId;
global using Game17NewLangKey = FiveDragonTextId;
global using LocKeyGame = FiveDragonTextId;
global using KEY_GAME18 = TelriVexTextId;
global using Game18LocKey = TelriVexTextId;
global using Game19LocKey = SuperDragonTextId;
global using ENUM_LOC_STRING_TYPE = SuperDragonTextId;
global using Game20LocKey = SDDeluxeTextId;
global using LocTxtType = BirdsPartyTextId;
global using ScriptLocalization = LanguageId;
global using UIData_LangKey = LanguageId;
global using EnCommonTextKey = LanguageId;
global using LocGameTextKey = LanguageId;
global using SE = SoundType;
global using SoundStrings = SoundType;
global using Game017Sound = SoundType;
global using Dragons5SoundName = SoundType;
global using Game17NewSound = SoundType;
global using EGame17_0_New_Sounds = SoundType;
global using SFX = BirdsPartySoundId;
global using enAudioKey = BirdsPartySoundId;
global using EnSoundType = SuperDragonSoundId;
global using BundleSystemConstant = NostrumGemsSoundId;
global using Dragons5RuleKeys = DragonSymbol;
// The image-number texts of the slot games: 17's is the one 1017 has, 21's the one 18 has.
global using UIGame17ImageNumberText = Game17New.UIGame17NewImageNumberText;
global using UIGame18ImageNumberText = Game18.UIGame18ImageNumberText;
// The slot tables' game and player states.
global using EnGameState = enGameState;
global using EnPlayerState = enPlayerState;
// The names the slot games use for the lobby's current-function id.
global using enFuncType = LobbyFunction;
global using EFunctionType = LobbyFunction;
global using EnFunctionType = LobbyFunction;
// The name the slot hub uses for the event ids.
global using EventTypeEnum = GlobalEventNotify.GAME_EVENT_KEY;
// The names Five Dragon New uses for its text and sound tables (LocManagerBase of game 1017).
global using Dragons5LocText = LMDataGameNew5Dragon;
global using Game17NewLocTable = LMDataGameNew5Dragon;
