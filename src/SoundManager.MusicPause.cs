// The music controls the table games call: the music is the looping clip PlayEffect(name, true) started.
public partial class SoundManager
{
	/// <summary>
	/// Holds only the sources PauseBGSound stopped, so ResumeBGSound never restarts a loop that was
	/// already stopped before the pause.
	/// </summary>
	private readonly System.Collections.Generic.List<UnityEngine.AudioSource> mPaused = new System.Collections.Generic.List<UnityEngine.AudioSource>();

	public void PauseBGSound()
	{
		foreach (UnityEngine.AudioSource source in this.mLoopSources.Values)
		{
			if (source.isPlaying)
			{
				source.Pause();
				// A second pause before a resume adds nothing, since paused sources no longer
				// report isPlaying.
				this.mPaused.Add(source);
			}
		}
	}

	public void ResumeBGSound()
	{
		foreach (UnityEngine.AudioSource source in this.mPaused)
		{
			// While muted, the sources stay paused, and the list is still cleared below, so a
			// later resume will not reach them.
			if (!this.mMute)
			{
				source.UnPause();
			}
		}
		this.mPaused.Clear();
	}

	public bool IsBGSoundPlaying()
	{
		foreach (UnityEngine.AudioSource source in this.mLoopSources.Values)
		{
			if (source.isPlaying)
			{
				return true;
			}
		}
		return false;
	}

	public void StopEffectSound()
	{
		if (this.mEffectSource != null)
		{
			this.mEffectSource.Stop();
		}
	}
}
