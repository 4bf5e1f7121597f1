// The table games' sound lookup: their sound keys are aliases of SoundType, whose name is the clip's.
public partial class LocManager
{
	public string GetSoundName(SoundType type)
	{
		return type.ToString();
	}
}
