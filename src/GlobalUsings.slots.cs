// The names the Bandar roots use for the screen state UIGameWhirlManager switches to.
global using ne = SmGameState;
global using ScreenRotateType = SmGameState;
global using WhirlType = SmGameState;
global using ScreenType = SmGameState;
