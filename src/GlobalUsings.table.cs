// The names the table games' files use for shared types, each an alias of the one it means.
global using ku = Game6.GameStatus;
global using c = SevenPokerTextId;
global using k = RouletteTextId;
