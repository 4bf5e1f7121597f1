/// <summary>
/// What Joker Poker asks of the sound player while its own effect track (a winning hand's music)
/// plays: the global sound is held muted and given back to the player's setting afterwards.
/// </summary>
public partial class SoundManager
{
	public bool IsEffectMute()
	{
		return this.mMute;
	}

	public void MuteEffect()
	{
		this.mMute = true;
		foreach (UnityEngine.AudioSource source in this.mLoopSources.Values)
		{
			source.Stop();
		}
	}

	/// <summary>
	/// Back to the player's setting (PlayerPrefs SharedKeys.SoundMute).
	/// </summary>
	public void UnMuteEffect()
	{
		this.ApplyMuteSetting();
	}
}
