/// <summary>
/// Big Two hand types, weakest first: the five-card types compare by this order
/// (straight &lt; flush &lt; full house &lt; four of a kind &lt; straight flush). zero: no hand yet.
/// </summary>
public enum Big2HandType
{
	zero,
	single,
	pair,
	triple,
	straight,
	flush,
	fullHouse,
	fourKind,
	SFlush
}
