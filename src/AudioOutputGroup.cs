/*
 * Wraps an array of UMP audio outputs and fans each call out to every element: it initializes them
 * on construction, plays, pauses and stops them, adds and removes filter-read listeners, and
 * stores per-output sample buffers. Nearly every member first checks that the array is non-null
 * and that GetIsValid holds, meaning each element and its AudioSource is non-null. When that check
 * fails, the member does nothing, returns an empty array or false, or, for the data checks,
 * returns true. Buffers are routed to an output by matching its Id.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UMP;

class AudioOutputGroup
{
	/// <summary>
	/// May be null; the constructor stores the caller's array reference, and GetOutputs and
	/// GetAudioOutputs return that same reference.
	/// </summary>
	UMP.AudioOutput[] outputs;

	[System.Runtime.CompilerServices.SpecialName]
	public bool GetHasData()
	{
		// A null or invalid group skips the loop and yields true, so true does not prove any
		// buffer exists; otherwise one output with null Data, e.g. the second of two, gives false.
		if (outputs != null && GetIsValid())
		{
			foreach (var output in outputs)
			{
				if (output.Data == null)
				{
					return false;
				}
			}
		}
		return true;
	}

	public AudioOutputGroup(UMP.AudioOutput[] audioOutputs)
	{
		outputs = audioOutputs;

		// If any element or its AudioSource is null, no output at all is initialized.
		if (outputs != null && GetIsValid())
		{
			foreach (var output in outputs)
			{
				output.Init();
			}
		}
	}

	public void AddFilterListener(System.Action<int, float[], UMP.AudioOutput.AudioChannels> listener)
	{
		if (outputs != null && GetIsValid())
		{
			foreach (var output in outputs)
			{
				// Uses +=, so calling this twice with one delegate makes each output invoke it
				// twice.
				output.AudioFilterReadListener += listener;
			}
		}
	}

	public void StopAll()
	{
		if (outputs != null && GetIsValid())
		{
			foreach (var output in outputs)
			{
				output.Stop();
			}
		}
	}

	[System.Runtime.CompilerServices.SpecialName]
	public UnityEngine.AudioSource[] GetAudioSources()
	{
		// A null or invalid group yields a zero-length array rather than null.
		List<UnityEngine.AudioSource> sources = new List<UnityEngine.AudioSource>();
		if (outputs != null && GetIsValid())
		{
			foreach (UMP.AudioOutput output in outputs)
			{
				sources.Add(output.AudioSource);
			}
		}
		return sources.ToArray();
	}

	public void RemoveListeners()
	{
		if (outputs != null && GetIsValid())
		{
			foreach (var output in outputs)
			{
				output.RemoveAllListeners();
			}
		}
	}

	public bool SetData(int id, float[] data)
	{
		if (outputs != null && GetIsValid())
		{
			foreach (var output in outputs)
			{
				// The first output whose Id matches receives the buffer and the search stops;
				// false means no Id matched or the group failed the validity check.
				if (output.Id == id)
				{
					output.Data = data;
					return true;
				}
			}
		}
		return false;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public UnityEngine.AudioSource[] GetSources()
	{
		List<UnityEngine.AudioSource> sources = new List<UnityEngine.AudioSource>();
		if (outputs != null && GetIsValid())
		{
			foreach (UMP.AudioOutput output in outputs)
			{
				sources.Add(output.AudioSource);
			}
		}
		return sources.ToArray();
	}

	public void ClearData()
	{
		if (outputs != null && GetIsValid())
		{
			foreach (var output in outputs)
			{
				// After clearing, GetHasData and GetIsDataReady report false for a valid group
				// until SetData or TrySetData refills every output.
				output.Data = null;
			}
		}
	}

	public void AddAudioFilterListener(System.Action<int, float[], UMP.AudioOutput.AudioChannels> listener)
	{
		if (outputs != null && GetIsValid())
		{
			foreach (var output in outputs)
			{
				output.AudioFilterReadListener += listener;
			}
		}
	}

	public void Pause()
	{
		if (outputs != null && GetIsValid())
		{
			foreach (var output in outputs)
			{
				output.Pause();
			}
		}
	}

	public void ResetData()
	{
		if (outputs != null && GetIsValid())
		{
			foreach (var output in outputs)
			{
				output.Data = null;
			}
		}
	}

	public bool TrySetData(int id, float[] data)
	{
		if (outputs != null && GetIsValid())
		{
			foreach (var output in outputs)
			{
				if (output.Id == id)
				{
					output.Data = data;
					return true;
				}
			}
		}
		return false;
	}

	public void Stop()
	{
		if (outputs != null && GetIsValid())
		{
			foreach (var output in outputs)
			{
				output.Stop();
			}
		}
	}

	[System.Runtime.CompilerServices.SpecialName]
	public bool GetIsValid()
	{
		// A null or empty array passes this check, so a group with zero outputs counts as valid.
		if (outputs != null)
		{
			foreach (var output in outputs)
			{
				if (output == null || output.AudioSource == null)
				{
					return false;
				}
			}
		}
		return true;
	}

	public void PauseAll()
	{
		if (outputs != null && GetIsValid())
		{
			foreach (var output in outputs)
			{
				output.Pause();
			}
		}
	}

	[System.Runtime.CompilerServices.SpecialName]
	public bool GetIsReady()
	{
		if (outputs != null)
		{
			foreach (var output in outputs)
			{
				if (output == null || output.AudioSource == null)
				{
					return false;
				}
			}
		}
		return true;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public bool GetIsDataReady()
	{
		if (outputs != null && GetIsValid())
		{
			foreach (var output in outputs)
			{
				// Same rule as GetHasData: an invalid group falls through to true.
				if (output.Data == null)
				{
					return false;
				}
			}
		}
		return true;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public UMP.AudioOutput[] GetOutputs()
	{
		return outputs;
	}

	public void RemoveAllListeners()
	{
		if (outputs != null && GetIsValid())
		{
			foreach (var output in outputs)
			{
				output.RemoveAllListeners();
			}
		}
	}

	public void PlayAll()
	{
		if (outputs != null && GetIsValid())
		{
			foreach (var output in outputs)
			{
				// Plays nothing unless every output and its AudioSource are present.
				output.Play();
			}
		}
	}

	[System.Runtime.CompilerServices.SpecialName]
	public UMP.AudioOutput[] GetAudioOutputs()
	{
		return outputs;
	}

	public void Play()
	{
		if (outputs != null && GetIsValid())
		{
			foreach (var output in outputs)
			{
				output.Play();
			}
		}
	}
}
