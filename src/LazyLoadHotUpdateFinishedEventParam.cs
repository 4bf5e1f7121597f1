using System.Collections.Generic;
using ClientProto;

/// <summary>
/// The slot game list as the slot hub reads it (event LazyLoadHotUpdateFinished): each slot game
/// with its player count and own data.
/// </summary>
public class LazyLoadHotUpdateFinishedEventParam
{
	public List<SoltUnitInfo> games;
}
