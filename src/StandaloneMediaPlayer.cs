/*
 * Wraps a native playback object held in _wrapper and drives a Unity texture from it. The
 * constructor checks the wrapper and registers two handlers with _eventManager that keep
 * _isPlaying in step with its callbacks. Play starts the UpdateVideoTexture coroutine, which runs
 * once per Unity frame. Whenever FramesCounter changes, it creates the pixel buffer and the
 * texture if they are missing, hands them to the wrapper and issues a native plugin render event.
 * Once _wrapper.nfw reports true, it raises the prepared and playing notifications. Stop undoes
 * this per-run state, and Release then also disposes _eventManager and the wrapper.
 */
using System;
using System.Collections;
using System.Linq;
using UnityEngine;

public class StandaloneMediaPlayer : ow, ox, pn {

    MonoBehaviour _monoObject;

    sh _wrapper;

    /// <summary>
    /// Last FramesCounter value the coroutine acted on; a different value means a new frame needs
    /// rendering. Stop resets it to 0.
    /// </summary>
    int _frameCounter;

    /// <summary>
    /// Frames counted in the last window of at least one second, set by UpdateFrameRate.
    /// </summary>
    float _frameRate;

    /// <summary>
    /// Time.time at the start of the current frame-rate window.
    /// </summary>
    float _tmpTime;

    /// <summary>
    /// FramesCounter at the start of the current frame-rate window.
    /// </summary>
    int _tmpFramesCounter;

    /// <summary>
    /// Volume saved while muted; the Volume property reads and writes this instead of the wrapper
    /// while _isMuted is true.
    /// </summary>
    int _tmpVolume;

    bool _isStarted;

    bool _isPlaying;

    bool _isPreparing;

    bool _isReady;

    bool _isImageReady;

    bool _isMuted;

    /// <summary>
    /// When false, the coroutine builds a new texture on the next changed frame. Stop(false) sets
    /// it true so the existing texture is reused.
    /// </summary>
    bool _isTextureExist;

    string _dataSource;

    object _outputObject;

    ot _videoBuffer;

    pq _eventManager;

    pz _options;

    Texture2D _videoTexture;

    GameObject[] _videoOutputObjects;

    /// <summary>
    /// Running texture coroutine, or null when none runs; Play checks it so only one is started.
    /// </summary>
    IEnumerator _updateVideoRoutine;

    public StandaloneMediaPlayer(MonoBehaviour monoObject, GameObject[] videoOutputObjects, pz options) {

        _monoObject = monoObject;
        _videoOutputObjects = videoOutputObjects;
        _options = options;

        _wrapper = new sh(_options);

        // A negative result from nep aborts construction after logging, before _eventManager is
        // created.
        if (_wrapper.nep() < 0) {
            UnityEngine.Debug.LogError("Don't support video " +
                "playback on current platform or you use incorrect UMP libraries!");
            throw new System.Exception();
        }

        // These handlers are registered before any AddMediaListener call, so _isPlaying is updated
        // by the same callbacks listeners receive.
        _eventManager = new pq(_monoObject, this);
        _eventManager.mtu(OnPlayerPlaying);
        _eventManager.mty(OnPlayerPaused);
    }

    public py Options
        => _options;

    public pz PlatformOptions
        => _options;

    public pq EventManager
        => _eventManager;

    public GameObject[] VideoOutputObjects {

        get {

            return _videoOutputObjects;
        }
        set {

            _videoOutputObjects = value;
            // Applies the current texture, which may still be null, to the new set of objects.
            pv.mwa(_videoTexture, _videoOutputObjects);
        }
    }

    public pp State
        => _wrapper.nfk();

    public object StateValue
        => _wrapper.nfl();

    public object PlatformPlayer
        => _wrapper.nfx();

    public string DataSource {

        get {

            return _dataSource;
        }
        set {

            _dataSource = value;
            // Each assignment passes the converted source to the wrapper at once; it does not
            // start playback.
            _wrapper.neq(pv.mwh(_dataSource), null);
        }
    }

    /// <summary>
    /// Returns whether or not the video is currently playing.
    /// </summary>
    public bool IsPlaying
        => _isPlaying;

    public bool IsReady
        => _isReady;

    /// <summary>
    /// ToString on a string returns the same string, so this amounts to a null-or-empty check on
    /// _dataSource.
    /// </summary>
    public bool AbleToPlay
        => _dataSource != null && !string.IsNullOrEmpty(_dataSource.ToString());

    /// <summary>
    /// Gets the length of the media in milliseconds.
    /// </summary>
    public long Length {

        get {

            return _wrapper.@new(null);
        }
    }

    public int FramesCounter
        => _wrapper.nfj(null);

    public float FrameRate
        => _frameRate;

    public byte[] FramePixels {

        get {

            // _videoBuffer exists only after the coroutine has handled a first frame, and Stop
            // clears it, so this needs a frame to have arrived.
            _wrapper.nfu();
            return _videoBuffer.mqa();
        }
    }

    /// <summary>
    /// Gets or sets the current playback time for the media in milliseconds.
    /// </summary>
    public long Time {

        get {

            return _wrapper.nex(null);
        }
        set {

            _wrapper.ney(value, null);
        }
    }

    public float Position {

        get {

            return _wrapper.nez(null);
        }
        set {

            _wrapper.nfa(value, null);
        }
    }

    /// <summary>
    /// Gets or sets the rate that the video is playing at.
    /// </summary>
    public float PlaybackRate {

        get {

            return _wrapper.nfb(null);
        }
        set {

            _wrapper.nfc(value, null);
        }
    }

    public int Volume {

        get {

            // While muted the wrapper volume is 0, so the getter returns the saved volume instead.
            if (_isMuted) {

                return _tmpVolume;
            }
            return _wrapper.nfd(null);
        }
        set {

            // While muted, a new volume is only stored; it reaches the wrapper on unmute.
            if (_isMuted) {

                _tmpVolume = value;
                return;
            }
            _wrapper.nfe(value, null);
        }
    }

    public bool IsMute {

        get {

            return _isMuted;
        }
        set {

            if (value) {

                if (_isMuted) {

                    return;
                }

                // _isMuted is cleared first so that the Volume getter reads the wrapper and Volume
                // = 0 reaches the wrapper rather than overwriting _tmpVolume. It is set to true
                // only afterwards.
                _isMuted = false;
                _tmpVolume = Volume;
                Volume = 0;

                _isMuted = true;
            }
            else {

                if (!_isMuted) {

                    return;
                }

                _isMuted = false;

                // A negative saved volume is not written back, so the wrapper stays at 0.
                if (_tmpVolume >= 0) {

                    Volume = _tmpVolume;
                }
            }
        }
    }

    public int VideoWidth {

        get {

            int width = _wrapper.nfh(null);

            if (_videoBuffer != null) {

                // The buffer width wins when the wrapper reports none or when _options.mxk() gives
                // a fixed size. For example, mxk() = (640, 360) yields 640 whatever the source
                // width is.
                if (width <= 0 || _options.mxk() != Vector2.zero) {

                    width = _videoBuffer.mpw();
                }
            }
            return width;
        }
    }

    public int VideoHeight {

        get {

            int height = _wrapper.nfi(null);

            if (_videoBuffer != null) {

                if (height <= 0 || _options.mxk() != Vector2.zero) {

                    height = _videoBuffer.mpx();
                }
            }
            return height;
        }
    }

    public Vector2 VideoSize
        => new Vector2(VideoWidth, VideoHeight);

    public qn[] AudioTracks
        => _wrapper.nem(null);

    public qn AudioTrack {

        get {

            int audioTrackId = _wrapper.nen(null);
            // Returns null when no track has the current id, and throws if more than one does.
            return AudioTracks.Where(track => track.ndk() == audioTrackId).SingleOrDefault();
        }
        set {

            // Only the id from value.ndk() is passed, so value must not be null.
            _wrapper.neo(value.ndk(), null);
        }
    }

    public qn[] SpuTracks
        => _wrapper.nfm(null);

    public qn SpuTrack {

        get {

            int spuTrackId = _wrapper.nfn(null);
            return SpuTracks.Where(track => track.ndk() == spuTrackId).SingleOrDefault();
        }
        set {

            _wrapper.nfo(value.ndk(), null);
        }
    }

    public bool SetSubtitleFile(Uri path)
        => _wrapper.nfz(path);

    public void AddMediaListener(oy listener) {

        if (_eventManager != null) {

            // Nine handlers are registered here, and RemoveMediaListener must undo each one
            // through the matching remove method.
            _eventManager.mte(listener.OnPlayerOpening);
            _eventManager.mti(listener.OnPlayerBuffering);
            _eventManager.mtm(listener.mrs);
            _eventManager.mtq(listener.mrt);
            _eventManager.mtu(listener.OnPlayerPlaying);
            _eventManager.mty(listener.OnPlayerPaused);
            _eventManager.muc(listener.OnPlayerStopped);
            _eventManager.mug(listener.OnPlayerEndReached);
            _eventManager.muk(listener.OnPlayerEncounteredError);
        }
    }

    public void RemoveMediaListener(oy listener) {

        if (_eventManager != null) {

            _eventManager.mtf(listener.OnPlayerOpening);
            _eventManager.mtj(listener.OnPlayerBuffering);
            _eventManager.mtn(listener.mrs);
            _eventManager.mtr(listener.mrt);
            _eventManager.mtv(listener.OnPlayerPlaying);
            _eventManager.mtz(listener.OnPlayerPaused);
            _eventManager.mud(listener.OnPlayerStopped);
            _eventManager.muh(listener.OnPlayerEndReached);
            _eventManager.mul(listener.OnPlayerEncounteredError);
        }
    }

    public void Prepare() {

        // The flag is set before Play so that, on readiness, the coroutine raises Paused with
        // Prepared and pauses instead of raising Playing.
        _isPreparing = true;
        Play();
    }

    /// <summary>
    /// Starts playing the video from the current playback position.
    /// </summary>
    public bool Play() {

        // msy fires only when not already started, that is, on the first Play after construction
        // or Stop.
        if (!_isStarted && _eventManager != null) {

            _eventManager.msy();
        }

        // Pause can null the routine, so a later Play starts a fresh coroutine here.
        if (_updateVideoRoutine == null) {

            _updateVideoRoutine = UpdateVideoTexture();
            _monoObject.StartCoroutine(_updateVideoRoutine);
        }

        _isStarted = _wrapper.ner(null);

        if (_isStarted) {

            // The first Playing event comes from the coroutine at readiness; this branch covers
            // resuming after that, and !_isPlaying avoids repeating it.
            if (_isReady && !_isPlaying) {

                _eventManager.msv(pp.Playing);
            }
        }
        else {

            Stop();
        }
        return _isStarted;
    }

    public void Pause() {

        // The coroutine is stopped on pause only when no output objects are set; otherwise frames
        // keep being handled.
        if (_videoOutputObjects == null && _updateVideoRoutine != null) {

            _monoObject.StopCoroutine(_updateVideoRoutine);
            _updateVideoRoutine = null;
        }

        _wrapper.nes(null);
    }

    public void Stop() {
        Stop(true);
    }

    /// <summary>
    /// Stops playback of the video.
    /// </summary>
    /// <param name="resetTexture">
    /// If true, the texture the video was drawn into is destroyed.
    /// </param>
    public void Stop(bool resetTexture) {

        // Stop has no effect unless started, so repeated calls do nothing.
        if (_isStarted) {

            _wrapper.net(null);

            if (_updateVideoRoutine != null) {

                _monoObject.StopCoroutine(_updateVideoRoutine);
                _updateVideoRoutine = null;
            }

            _frameCounter = 0;
            _frameRate = 0F;
            _tmpFramesCounter = 0;
            _tmpTime = 0F;

            _isStarted = false;
            _isPlaying = false;
            _isPreparing = false;
            _isReady = false;
            _isImageReady = false;

            _isTextureExist = !resetTexture;

            if (resetTexture && _videoTexture != null) {

                UnityEngine.Object.Destroy(_videoTexture);
                _videoTexture = null;
            }

            if (_videoBuffer != null) {

                _videoBuffer.mqe();
                _videoBuffer = null;
            }

            if (_eventManager != null) {

                _eventManager.msz();
            }
        }
    }

    public void Release() {

        // Stop runs while _eventManager still exists, so msz fires before mta disposes it and the
        // wrapper is released.
        Stop();

        if (_eventManager != null) {

            _eventManager.mta();
            _eventManager = null;
        }

        _wrapper.neu(null);
    }

    public string GetFormattedLength(bool detail) {

        // Example: 3723004 ms gives "01:02:03", or "01:02:03:004" with detail. TimeSpan.Hours
        // omits whole days, so 25 hours prints as "01:00:00".
        TimeSpan length = TimeSpan.FromMilliseconds(Length);

        string format = detail ? "{0:D2}:{1:D2}:{2:D2}:{3:D3}" : "{0:D2}:{1:D2}:{2:D2}";

        return string.Format(format, length.Hours, length.Minutes, length.Seconds, length.Milliseconds);
    }

    void UpdateFrameRate() {

        float deltaTime = UnityEngine.Time.time;
        // If the clock is not past the window start, elapsed time counts as 0.
        deltaTime = deltaTime > _tmpTime ? deltaTime - _tmpTime : 0F;

        if (deltaTime >= 1F) {

            // The rate is frames in the window, not divided by its length. For example, counter
            // 250 against 220 after 1.02 s gives 30.
            _frameRate = FramesCounter - _tmpFramesCounter;
            _tmpFramesCounter = FramesCounter;
            _tmpTime = UnityEngine.Time.time;
        }
    }

    IEnumerator UpdateVideoTexture() {

        while (true) {

            if (FramesCounter != _frameCounter) {

                _frameCounter = FramesCounter;
                UpdateFrameRate();

                // Buffer size comes from _options.mxk() unless that is zero. In that case
                // VideoWidth and VideoHeight are used, and with no buffer yet they return the
                // wrapper's values.
                if (_videoBuffer == null) {

                    int width = (int)_options.mxk().x;
                    int height = (int)_options.mxk().y;

                    if (_options.mxk() == Vector2.zero) {

                        width = VideoWidth;
                        height = VideoHeight;
                    }

                    _videoBuffer = new ot(width, height);
                    // The buffer is created before nft gives the wrapper the buffer, its width and
                    // its height.
                    _wrapper.nft(_videoBuffer.mqd(), _videoBuffer.mpw(), _videoBuffer.mpx());
                }

                // On a new texture, _isImageReady is reset so ImageReady is raised again with the
                // new texture.
                if (!_isTextureExist) {

                    if (_videoTexture != null) {

                        UnityEngine.Object.Destroy(_videoTexture);
                        _videoTexture = null;
                    }

                    _videoTexture = pv.mwc(_videoBuffer.mpw(), _videoBuffer.mpx());
                    pv.mwa(_videoTexture, _videoOutputObjects);

                    // The texture's native pointer goes to the wrapper so native code can draw
                    // into it.
                    _wrapper.nfs(_videoTexture.GetNativeTexturePtr());

                    _isTextureExist = true;
                    _isImageReady = false;
                }

                _wrapper.nfy();
                // GL.IssuePluginEvent runs the native callback from nfv on the render thread, with
                // nep() as the event id.
                GL.IssuePluginEvent(_wrapper.nfv(), _wrapper.nep());

                if (!_isImageReady) {

                    _eventManager.msw(pp.ImageReady, _videoTexture);
                    _isImageReady = true;
                }
            }

            // Readiness is checked every frame, even without a new frame, and handled once until
            // Stop clears _isReady.
            if (_wrapper.nfw(null) && !_isReady) {

                _isReady = true;

                if (_isPreparing) {

                    _eventManager.msx(pp.Paused, pp.Prepared, new Vector2(VideoWidth, VideoHeight));
                    Pause();
                }
                else {

                    _eventManager.msw(pp.Prepared, new Vector2(VideoWidth, VideoHeight));
                    _eventManager.msv(pp.Playing);
                }
            }

            // Yielding null resumes the loop on the next Unity frame.
            yield return null;
        }
    }

    /// <summary>
    /// Registered in the constructor, so _isPlaying follows the playing and paused callbacks.
    /// </summary>
    void OnPlayerPlaying() {

        _isPlaying = true;
    }

    void OnPlayerPaused() {

        _isPlaying = false;
    }
}
