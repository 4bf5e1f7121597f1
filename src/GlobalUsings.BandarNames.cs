// The names the Bandar tables' files use for shared types, each an alias of the one it means.
global using LocalizationID = LanguageId;
