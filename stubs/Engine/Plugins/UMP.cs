// Stand-in for the video player plugin UMP (UniversalMediaPlayer, AudioOutput). No video is
// decoded: the player holds its path and state, and Play behaves as a player that cannot open the
// path, so isPlaying stays false and no frame is ever shown. AudioOutput holds its data and
// listeners; no sound is read.
using System;
using UnityEngine;

namespace UMP
{
    public partial class UniversalMediaPlayer : MonoBehaviour
    {
        public string path { get; private set; } = "";
        public bool isPlaying { get; private set; }

        public void SetMedia(string mediaPath, bool isNetworkPath)
        {
            Stop();
            path = mediaPath ?? "";
        }

        /// <summary>The path cannot be opened here, so playback never starts.</summary>
        public void Play() { isPlaying = false; }
        public void Stop() { isPlaying = false; }
    }

    public partial class AudioOutput : MonoBehaviour
    {
        public enum AudioChannels { Both, Left, Right }

        public int Id;
        public float[] Data { get; set; }
        public AudioSource AudioSource => GetComponent<AudioSource>();
        public event Action<int, float[], AudioChannels> AudioFilterReadListener;

        public void Init() { }
        public void Play() { AudioSource?.Play(); }
        public void Pause() { AudioSource?.Pause(); }
        public void Stop() { AudioSource?.Stop(); }
        public void RemoveAllListeners() { AudioFilterReadListener = null; }
    }
}
