/// <summary>
/// The short names of the seven-poker hands a room row lists (the ints the room list carries), in
/// the order UIRoomSevenPageItem names them.
/// </summary>
public enum SevenPokerShortHand
{
	enShort_royal_fold,
	enShort_royal_4bet,
	enShort_royal_fold_joker,
	enShort_royal_4bet_joker,
	enShort_5K_fold,
	enShort_5K_4bet,
	enShort_5K_fold_joker,
	enShort_5K_4bet_joker,
	enShort_staight_flush_fold,
	enShort_staight_flush_4bet,
	enShort_staight_flush_fold_joker,
	enShort_staight_flush_4bet_joker,
	enShort_4K_fold,
	enShort_4K_4bet,
	enShort_4K_fold_joker,
	enShort_4K_4bet_joker,
	enShort_FULL_HOUSE,
	enShort_JP_JP4K,
	enShort_JP_JP4Kf,
	enShort_JP_JPSTR,
	enShort_JP_JPSTRF,
	enShort_JP_JP5K,
	enShort_JP_JP5KF,
	enShort_JP_JPROYAL,
	enShort_JP_JPROYALf,
}
