// The chip badge of a Domino seat; the value indexes the seat chip's mTypeArray/mTypeColor.
public enum PLAYER_CHIP_TYPE
{
	Partake,
	CHECK,
	FOLD,
	ALLIN,
	BIG_BLIND,
	SMALL_BLIND
}
