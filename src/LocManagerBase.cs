/// <summary>
/// Abstract base; subclasses supply Init and lookups for text by id and system, game name and sound
/// name.
/// </summary>
abstract class LocManagerBase
{

	internal abstract string GetText(int locId, LocSystemType system);
	internal abstract SharedKeys.GameName GetGameName();
	internal abstract string GetSoundName(int soundId);
	internal abstract void Init();

	~LocManagerBase()
	{
	}
}
