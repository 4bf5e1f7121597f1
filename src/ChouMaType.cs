// The chip badge of a Texas seat; the value indexes UIGame4PlayerChip.mTypeArray.
public enum ChouMaType
{
	BIG_BLIND,
	RIASE,
	MIN_BLIND,
	CHECK,
	CALL,
	FOLD
}
