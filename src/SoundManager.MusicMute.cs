using UnityEngine;

// The music switch the slot games call: the same mute flag (PlayerPrefs SharedKeys.SoundMute) as the lobby's.
public partial class SoundManager
{
	public bool IsMusicOn()
	{
		return !this.mMute;
	}

	public void MuteMusic()
	{
		PlayerPrefs.SetInt(SharedKeys.SoundMute, 1);
		this.ApplyMuteSetting();
	}

	public void UnMuteMusic()
	{
		PlayerPrefs.SetInt(SharedKeys.SoundMute, 0);
		this.ApplyMuteSetting();
	}

	/// <summary>
	/// A page with its own music opens: the music playing before it stops.
	/// </summary>
	public void UIChangeStart()
	{
		foreach (AudioSource source in this.mLoopSources.Values)
		{
			source.Stop();
		}
	}
}

// A slot game's sound table: its clips load by name from ClipFolder when first played, so taking
// the table only ends the music of the page before it.
public partial class SoundManager
{
	public void InitSoundTable(SharedKeys.GameName game, System.Type soundIds)
	{
		this.UIChangeStart();
	}
}
