// Whether a card-table seat shows a playing seat or a watching one.
public enum PlayerMode
{
	enPlayerMode_Game,
	enPlayerMode_Watch
}
