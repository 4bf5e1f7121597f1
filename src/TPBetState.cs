// A player's bet action on the Texas and Domino tables; the values are the betType/betState ints of
// the game messages (1 fold, 2 check, 3 bet, 4 call, 5 raise, 6 big blind, 7 small blind, 8 all-in).
public enum TPBetState
{
	enTPBetState_NONE = 0,
	enTPBetState_FOLD = 1,
	enTPBetState_CHECK = 2,
	enTPBetState_BET = 3,
	enTPBetState_CALL = 4,
	enTPBetState_RAISE = 5,
	enTPBetState_BIGBLIND = 6,
	enTPBetState_SMALLBLIND = 7,
	enTPBetState_ALLIN = 8,
	enTPBetState_BIGBLIND_NEWPLAYER = 9
}
