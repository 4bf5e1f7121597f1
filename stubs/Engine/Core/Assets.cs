// Stand-in for the Unity engine's assets and rendering components: sprites, textures, materials,
// audio, animation, particles, cameras, canvases. Art is a blank placeholder; nothing is drawn or
// heard, but each component keeps its state (a playing AudioSource is playing until stopped,
// an Animator remembers the state it was told to play).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum FilterMode { Point, Bilinear, Trilinear }
    public enum TextureWrapMode { Repeat, Clamp, Mirror, MirrorOnce }
    public enum TextureFormat { Alpha8 = 1, RGB24 = 3, RGBA32 = 4, ARGB32 = 5, RGB565 = 7 }
    public enum SpriteMeshType { FullRect, Tight }

    public partial class Texture : Object
    {
        public virtual int width { get; set; } = 2;
        public virtual int height { get; set; } = 2;
        public FilterMode filterMode { get; set; }
        public TextureWrapMode wrapMode { get; set; }
    }
    public partial class Texture2D : Texture
    {
        Color[] pixels;
        public Texture2D(int width, int height) { this.width = width; this.height = height; pixels = new Color[width * height]; }
        public Texture2D(int width, int height, TextureFormat format, bool mipChain) : this(width, height) { }
        /// <summary>
        /// Each read builds a new 4 by 4 texture whose pixels are all default, transparent black,
        /// unlike Unity, which gives one shared white texture; blackTexture is built the same way.
        /// </summary>
        public static Texture2D whiteTexture => new Texture2D(4, 4);
        public static Texture2D blackTexture => new Texture2D(4, 4);
        public void SetPixel(int x, int y, Color c) { if (x >= 0 && y >= 0 && x < width && y < height) pixels[y * width + x] = c; }
        public Color GetPixel(int x, int y) => x >= 0 && y >= 0 && x < width && y < height ? pixels[y * width + x] : default;
        public void SetPixels(Color[] c) { pixels = (Color[])c.Clone(); }
        public Color[] GetPixels() => (Color[])pixels.Clone();
        public void Apply() { }
        public void Apply(bool updateMipmaps) { }
        /// <summary>
        /// Any non-empty array counts as loaded and the size stays, unlike Unity, which decodes PNG
        /// or JPG data, resizes the texture and fails on bad data.
        /// </summary>
        public bool LoadImage(byte[] data) => data != null && data.Length > 0;
        public bool LoadImage(byte[] data, bool markNonReadable) => LoadImage(data);
        public byte[] EncodeToPNG() => new byte[0];
        public byte[] EncodeToJPG() => new byte[0];
        public bool Resize(int w, int h) { width = w; height = h; pixels = new Color[w * h]; return true; }
    }
    public partial class RenderTexture : Texture
    {
        public RenderTexture(int w, int h, int depth) { width = w; height = h; }
        public static RenderTexture active { get; set; }
        public void Release() { }
    }
    public partial class Sprite : Object
    {
        public Texture2D texture { get; private set; } = new Texture2D(2, 2);
        public Rect rect { get; private set; } = new Rect(0, 0, 100, 100);
        public Rect textureRect => rect;
        public Vector2 pivot { get; private set; } = new Vector2(50, 50);
        public Bounds bounds => new Bounds(Vector3.zero, new Vector3(rect.width / 100f, rect.height / 100f, 0));
        public float pixelsPerUnit => 100f;
        public Vector4 border => Vector4.zero;
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
            => new Sprite { texture = texture, rect = rect, pivot = pivot, name = texture?.name ?? "" };
        /// <summary>
        /// The pixels-per-unit argument is dropped, so every sprite reports 100, unlike Unity,
        /// which keeps the given value and sizes bounds by it.
        /// </summary>
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit) => Create(texture, rect, pivot);
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float ppu, uint extrude, SpriteMeshType t) => Create(texture, rect, pivot);
    }
    public partial class Shader : Object
    {
        /// <summary>
        /// Any name yields a shader, unlike Unity, which returns null for a shader it cannot find.
        /// </summary>
        public static Shader Find(string name) => new Shader { name = name };
        public static int PropertyToID(string name) => name.GetHashCode();
    }
    public partial class Material : Object
    {
        readonly Dictionary<string, object> props = new Dictionary<string, object>();
        public Material(Shader shader) { this.shader = shader; }
        public Material(Material source) { shader = source?.shader; if (source != null) foreach (var kv in source.props) props[kv.Key] = kv.Value; }
        public Shader shader { get; set; }
        public Color color { get => GetColor("_Color"); set => SetColor("_Color", value); }
        public Texture mainTexture { get => GetTexture("_MainTex"); set => SetTexture("_MainTex", value); }
        public Vector2 mainTextureOffset { get; set; }
        public Vector2 mainTextureScale { get; set; } = Vector2.one;
        public int renderQueue { get; set; }
        public void SetFloat(string n, float v) => props[n] = v;
        /// <summary>
        /// The id is stored under its decimal text, so a value set by id is not found by GetFloat
        /// with the property's name, unlike Unity, where both reach the same property.
        /// </summary>
        public void SetFloat(int id, float v) => props[id.ToString()] = v;
        public float GetFloat(string n) => props.TryGetValue(n, out var v) && v is float f ? f : 0f;
        public void SetInt(string n, int v) => props[n] = (float)v;
        public int GetInt(string n) => (int)GetFloat(n);
        public void SetColor(string n, Color v) => props[n] = v;
        public Color GetColor(string n) => props.TryGetValue(n, out var v) && v is Color c ? c : Color.white;
        public void SetVector(string n, Vector4 v) => props[n] = v;
        public Vector4 GetVector(string n) => props.TryGetValue(n, out var v) && v is Vector4 c ? c : default;
        public void SetTexture(string n, Texture t) => props[n] = t;
        public Texture GetTexture(string n) => props.TryGetValue(n, out var v) ? v as Texture : null;
        public bool HasProperty(string n) => true;
        public void EnableKeyword(string k) { }
        public void DisableKeyword(string k) { }
    }
    public partial class Font : Object
    {
        public Font() { }
        public Font(string name) { this.name = name; }
    }
    public partial class TextAsset : Object
    {
        public TextAsset() { }
        public TextAsset(string text) { this.text = text; bytes = System.Text.Encoding.UTF8.GetBytes(text); }
        internal TextAsset(byte[] data) { bytes = data; text = System.Text.Encoding.UTF8.GetString(data); }
        public string text { get; private set; } = "";
        public byte[] bytes { get; private set; } = new byte[0];
    }
    public partial class Mesh : Object
    {
        public Vector3[] vertices { get; set; } = new Vector3[0];
        public int[] triangles { get; set; } = new int[0];
        public Vector2[] uv { get; set; } = new Vector2[0];
        public Color[] colors { get; set; } = new Color[0];
        public void Clear() { vertices = new Vector3[0]; triangles = new int[0]; uv = new Vector2[0]; }
        public void RecalculateBounds() { }
        public void RecalculateNormals() { }
    }

    public partial class AudioClip : Object
    {
        public float length { get; set; } = 1f;
        public int samples => 44100;
        public int frequency => 44100;
        public int channels => 2;
    }
    public partial class AudioSource : Behaviour
    {
        float startedAt;
        bool playing, paused;
        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1f;
        public float pitch { get; set; } = 1f;
        public bool loop { get; set; }
        public bool mute { get; set; }
        public bool playOnAwake { get; set; } = true;
        public float time { get => playing ? Time.time - startedAt : 0f; set => startedAt = Time.time - value; }
        public float panStereo { get; set; }
        public float spatialBlend { get; set; }
        public int priority { get; set; }
        /// <summary>A clip plays for its length (blank clips: 1 s), or until stopped when it loops.</summary>
        public bool isPlaying => playing && !paused && (loop || clip == null || Time.time - startedAt < clip.length);
        public readonly List<AudioClip> PlayedOneShots = new List<AudioClip>();
        public void Play() { playing = true; paused = false; startedAt = Time.time; }
        /// <summary>
        /// The delay is ignored and the clip starts at once, unlike Unity, which waits first.
        /// </summary>
        public void Play(ulong delay) => Play();
        public void PlayDelayed(float delay) => Play();
        public void PlayOneShot(AudioClip clip) => PlayedOneShots.Add(clip);
        public void PlayOneShot(AudioClip clip, float volumeScale) => PlayedOneShots.Add(clip);
        public void Stop() { playing = false; paused = false; }
        public void Pause() { paused = true; }
        public void UnPause() { paused = false; }
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position) { }
    }
    public partial class AudioListener : Behaviour
    {
        public static float volume { get; set; } = 1f;
        public static bool pause { get; set; }
    }

    public partial class RuntimeAnimatorController : Object { }
    public partial struct AnimatorStateInfo
    {
        internal int hash; internal float time;
        public bool IsName(string name) => hash == Animator.StringToHash(name);
        public float normalizedTime => time;
        public int shortNameHash => hash;
        public int fullPathHash => hash;
        public float length => 1f;
    }
    public partial class Animator : Behaviour
    {
        readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
        string state = "";
        float stateStart;
        public string CurrentState => state;
        public float speed { get; set; } = 1f;
        public RuntimeAnimatorController runtimeAnimatorController { get; set; }
        public bool applyRootMotion { get; set; }
        public static int StringToHash(string name) => (name ?? "").GetHashCode();
        public void Play(string stateName) => Play(stateName, -1, 0f);
        public void Play(string stateName, int layer) => Play(stateName, layer, 0f);
        public void Play(string stateName, int layer, float normalizedTime) { state = stateName; stateStart = Time.time - normalizedTime; }
        /// <summary>
        /// The number's text becomes the state, so GetCurrentAnimatorStateInfo hashes that text and
        /// IsName with the state's name is false, unlike Unity.
        /// </summary>
        public void Play(int hash) { state = hash.ToString(); stateStart = Time.time; }
        public void CrossFade(string stateName, float t) => Play(stateName);
        /// <summary>
        /// A trigger stays set until ResetTrigger, unlike Unity, where a transition that uses it
        /// consumes it.
        /// </summary>
        public void SetTrigger(string n) => parameters[n] = true;
        public void ResetTrigger(string n) => parameters.Remove(n);
        public void SetBool(string n, bool v) => parameters[n] = v;
        public bool GetBool(string n) => parameters.TryGetValue(n, out var v) && v is bool b && b;
        public void SetInteger(string n, int v) => parameters[n] = v;
        public int GetInteger(string n) => parameters.TryGetValue(n, out var v) && v is int i ? i : 0;
        public void SetFloat(string n, float v) => parameters[n] = v;
        public float GetFloat(string n) => parameters.TryGetValue(n, out var v) && v is float f ? f : 0f;
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layer) => new AnimatorStateInfo { hash = StringToHash(state), time = Time.time - stateStart };
        public void Rebind() { state = ""; }
        public void Update(float dt) { }
    }
    public enum WrapMode { Once = 1, Loop = 2, PingPong = 4, Default = 0, ClampForever = 8 }
    public partial class AnimationClip : Object { public float length { get; set; } = 1f; public WrapMode wrapMode { get; set; } }
    public partial class AnimationState { public float speed { get; set; } = 1f; public float time { get; set; } public float normalizedTime { get; set; } public float length => 1f; public string name { get; set; } }
    public partial class Animation : Behaviour
    {
        string playing; float started;
        public AnimationClip clip { get; set; }
        public WrapMode wrapMode { get; set; }
        public bool playAutomatically { get; set; } = true;
        /// <summary>
        /// Reports playing for one second after Play whatever the clip's length or wrap mode,
        /// unlike Unity, which follows the clip.
        /// </summary>
        public bool isPlaying => playing != null && Time.time - started < 1f;
        public bool Play() { playing = clip?.name ?? ""; started = Time.time; return true; }
        public bool Play(string name) { playing = name; started = Time.time; return true; }
        public void Stop() { playing = null; }
        public void Stop(string name) { playing = null; }
        public bool IsPlaying(string name) => playing == name && isPlaying;
        /// <summary>
        /// Each lookup returns a new state, so a speed or time set on it is lost, unlike Unity,
        /// which gives the clip's live state.
        /// </summary>
        public AnimationState this[string name] => new AnimationState { name = name };
        public void Rewind() { started = Time.time; }
        public void Sample() { }
        public void CrossFade(string name) => Play(name);
    }

    public partial class ParticleSystem : Component
    {
        bool playing;
        public bool isPlaying => playing;
        public bool isStopped => !playing;
        public bool isPaused { get; private set; }
        public void Play() { playing = true; isPaused = false; }
        public void Play(bool withChildren) => Play();
        public void Stop() { playing = false; }
        public void Stop(bool withChildren) => Stop();
        public void Pause() { isPaused = true; }
        public void Clear() { }
        public void Clear(bool withChildren) { }
        public void Simulate(float t) { }
        public void Simulate(float t, bool withChildren, bool restart) { }
        public float time { get; set; }
        /// <summary>
        /// Each read gives a new module that nothing keeps, so loop or simulationSpeed set through
        /// main has no lasting effect, unlike Unity.
        /// </summary>
        public MainModule main => new MainModule();
        public partial struct MainModule
        {
            public float duration => 1f;
            public bool loop { get; set; }
            public float simulationSpeed { get; set; }
        }
    }

    public partial class Renderer : Component
    {
        Material mat;
        public bool enabled { get; set; } = true;
        public Material material { get => mat ??= new Material((Shader)null); set => mat = value; }
        public Material sharedMaterial { get => material; set => material = value; }
        public Material[] materials { get => new[] { material }; set => mat = value?.FirstOrDefault(); }
        public Material[] sharedMaterials { get => materials; set => materials = value; }
        public int sortingOrder { get; set; }
        public string sortingLayerName { get; set; } = "Default";
        public int sortingLayerID { get; set; }
        public bool isVisible => enabled && gameObject.activeInHierarchy;
        public Bounds bounds => new Bounds(transform.position, Vector3.one);
    }
    public partial class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; } = Color.white;
        public bool flipX { get; set; }
        public bool flipY { get; set; }
        public Vector2 size { get; set; } = Vector2.one;
    }
    public partial class MeshRenderer : Renderer { }
    public partial class LineRenderer : Renderer
    {
        Vector3[] points = new Vector3[0];
        public int positionCount { get => points.Length; set => Array.Resize(ref points, value); }
        public void SetPosition(int i, Vector3 p) => points[i] = p;
        public Vector3 GetPosition(int i) => points[i];
        public void SetPositions(Vector3[] p) { points = (Vector3[])p.Clone(); }
        public float startWidth { get; set; }
        public float endWidth { get; set; }
        public Color startColor { get; set; }
        public Color endColor { get; set; }
    }
    public partial class MeshFilter : Component
    {
        public Mesh mesh { get; set; } = new Mesh();
        public Mesh sharedMesh { get => mesh; set => mesh = value; }
    }
    public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }
    public enum FontStyle { Normal, Bold, Italic, BoldAndItalic }
    public partial class TextMesh : Component
    {
        public string text { get; set; } = "";
        public Color color { get; set; } = Color.white;
        public int fontSize { get; set; }
        public float characterSize { get; set; } = 1f;
        public Font font { get; set; }
        public TextAnchor anchor { get; set; }
        public FontStyle fontStyle { get; set; }
    }

    public enum CameraClearFlags { Skybox = 1, Color = 2, SolidColor = 2, Depth = 3, Nothing = 4 }
    public partial class Camera : Behaviour
    {
        /// <summary>
        /// Any camera in the scene counts, unlike Unity, which takes the first enabled camera
        /// tagged MainCamera.
        /// </summary>
        public static Camera main => Object.FindObjectOfType<Camera>();
        public static Camera current => main;
        public float orthographicSize { get; set; } = 5f;
        public bool orthographic { get; set; } = true;
        public float fieldOfView { get; set; } = 60f;
        public float depth { get; set; }
        public float aspect => (float)Screen.width / Screen.height;
        public int cullingMask { get; set; } = -1;
        public float nearClipPlane { get; set; } = 0.3f;
        public float farClipPlane { get; set; } = 1000f;
        public Color backgroundColor { get; set; }
        public CameraClearFlags clearFlags { get; set; }
        public RenderTexture targetTexture { get; set; }
        public int pixelWidth => Screen.width;
        public int pixelHeight => Screen.height;
        public Rect rect { get; set; } = new Rect(0, 0, 1, 1);
        float UnitsPerPixel => orthographicSize * 2f / Screen.height;
        /// <summary>
        /// Orthographic mapping only, ignoring rotation and perspective: with orthographicSize 5
        /// and a 1000-pixel-high screen one pixel is 0.01 units, so 100 pixels right of centre
        /// lands 1 unit right.
        /// </summary>
        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            var c = transform.position;
            return new Vector3(c.x + (p.x - Screen.width / 2f) * UnitsPerPixel, c.y + (p.y - Screen.height / 2f) * UnitsPerPixel, c.z + p.z);
        }
        public Vector3 WorldToScreenPoint(Vector3 w)
        {
            var c = transform.position;
            return new Vector3((w.x - c.x) / UnitsPerPixel + Screen.width / 2f, (w.y - c.y) / UnitsPerPixel + Screen.height / 2f, w.z - c.z);
        }
        public Vector3 ViewportToWorldPoint(Vector3 v) => ScreenToWorldPoint(new Vector3(v.x * Screen.width, v.y * Screen.height, v.z));
        public Vector3 WorldToViewportPoint(Vector3 w) { var s = WorldToScreenPoint(w); return new Vector3(s.x / Screen.width, s.y / Screen.height, s.z); }
        public Vector3 ScreenToViewportPoint(Vector3 p) => new Vector3(p.x / Screen.width, p.y / Screen.height, p.z);
        public Ray ScreenPointToRay(Vector3 p) => new Ray(ScreenToWorldPoint(p), Vector3.forward);
        public void Render() { }
    }
    public partial struct Ray
    {
        public Vector3 origin, direction;
        public Ray(Vector3 o, Vector3 d) { origin = o; direction = d; }
        public Vector3 GetPoint(float distance) => origin + direction * distance;
    }

    public enum RenderMode { ScreenSpaceOverlay, ScreenSpaceCamera, WorldSpace }
    public partial class Canvas : Behaviour
    {
        public int sortingOrder { get; set; }
        public bool overrideSorting { get; set; }
        public RenderMode renderMode { get; set; }
        public Camera worldCamera { get; set; }
        public float planeDistance { get; set; } = 100f;
        public string sortingLayerName { get; set; } = "Default";
        public int sortingLayerID { get; set; }
        public float scaleFactor { get; set; } = 1f;
        public bool pixelPerfect { get; set; }
        public Canvas rootCanvas { get { var c = this; for (var t = transform.parent; t != null; t = t.parent) { var p = t.GetComponent<Canvas>(); if (p != null) c = p; } return c; } }
        public static void ForceUpdateCanvases() { }
    }
    public partial class CanvasGroup : Behaviour
    {
        public float alpha { get; set; } = 1f;
        public bool interactable { get; set; } = true;
        public bool blocksRaycasts { get; set; } = true;
        public bool ignoreParentGroups { get; set; }
    }
    public partial class CanvasRenderer : Component
    {
        public void SetAlpha(float a) { alpha = a; }
        public float GetAlpha() => alpha;
        float alpha = 1f;
        public void SetColor(Color c) { color = c; }
        public Color GetColor() => color;
        Color color = Color.white;
    }
    public static partial class RectTransformUtility
    {
        // A screen-space canvas stands here in screen pixels at scale 1 (the engine scales it to the
        // camera's view), so on it a screen point is the world point: a finger's move is the same move
        // in the canvas's units. The camera maps a point only for a world-space canvas.
        static Vector3 ScreenToWorld(RectTransform rect, Vector2 screenPoint, Camera cam)
        {
            var canvas = rect.GetComponentInParent<Canvas>();
            return cam != null && canvas != null && canvas.rootCanvas.renderMode == RenderMode.WorldSpace ? cam.ScreenToWorldPoint(screenPoint) : (Vector3)screenPoint;
        }
        public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
        {
            localPoint = rect.InverseTransformPoint(ScreenToWorld(rect, screenPoint, cam));
            return true;
        }
        public static bool ScreenPointToWorldPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector3 worldPoint)
        {
            worldPoint = ScreenToWorld(rect, screenPoint, cam);
            return true;
        }
        public static Vector2 WorldToScreenPoint(Camera cam, Vector3 worldPoint) => cam != null ? (Vector2)cam.WorldToScreenPoint(worldPoint) : (Vector2)worldPoint;
        public static bool RectangleContainsScreenPoint(RectTransform rect, Vector2 screenPoint) => RectangleContainsScreenPoint(rect, screenPoint, null);
        public static bool RectangleContainsScreenPoint(RectTransform rect, Vector2 screenPoint, Camera cam)
        {
            ScreenPointToLocalPointInRectangle(rect, screenPoint, cam, out var l);
            return rect.rect.Contains(l);
        }
    }

    public partial class Collider : Component { public bool enabled { get; set; } = true; public bool isTrigger { get; set; } }
    public partial class BoxCollider : Collider { public Vector3 size { get; set; } = Vector3.one; public Vector3 center { get; set; } }
    public partial class Collider2D : Behaviour { public bool isTrigger { get; set; } }
    public partial class BoxCollider2D : Collider2D { public Vector2 size { get; set; } = Vector2.one; public Vector2 offset { get; set; } }

    [Serializable]
    public partial struct Keyframe
    {
        public float time, value, inTangent, outTangent;
        public Keyframe(float time, float value) { this.time = time; this.value = value; inTangent = outTangent = 0; }
        public Keyframe(float time, float value, float inT, float outT) { this.time = time; this.value = value; inTangent = inT; outTangent = outT; }
    }
    [Serializable]
    public partial class AnimationCurve
    {
        public Keyframe[] keys;
        public AnimationCurve(params Keyframe[] keys) { this.keys = keys ?? new Keyframe[0]; }
        public int length => keys.Length;
        public Keyframe this[int i] => keys[i];
        /// <summary>
        /// A key at a time already present is added beside it, unlike Unity, which refuses it and
        /// returns -1.
        /// </summary>
        public int AddKey(float time, float value) { keys = keys.Append(new Keyframe(time, value)).OrderBy(k => k.time).ToArray(); return Array.FindIndex(keys, k => k.time == time); }
        /// <summary>Linear between keys, clamped at the ends.</summary>
        public float Evaluate(float t)
        {
            if (keys.Length == 0) return 0f;
            if (t <= keys[0].time) return keys[0].value;
            for (int i = 1; i < keys.Length; i++)
                if (t <= keys[i].time)
                {
                    var a = keys[i - 1]; var b = keys[i];
                    // Tangents are ignored: keys (0,0) and (2,10) give 2.5 at t 0.5, where Unity
                    // follows the keys' tangents.
                    return Mathf.Lerp(a.value, b.value, (t - a.time) / (b.time - a.time));
                }
            return keys[keys.Length - 1].value;
        }
        public static AnimationCurve Linear(float t0, float v0, float t1, float v1) => new AnimationCurve(new Keyframe(t0, v0), new Keyframe(t1, v1));
        public static AnimationCurve EaseInOut(float t0, float v0, float t1, float v1) => Linear(t0, v0, t1, v1);
    }
    [Serializable] public partial struct GradientColorKey { public Color color; public float time; public GradientColorKey(Color c, float t) { color = c; time = t; } }
    [Serializable] public partial struct GradientAlphaKey { public float alpha, time; public GradientAlphaKey(float a, float t) { alpha = a; time = t; } }
    [Serializable]
    public partial class Gradient
    {
        public GradientColorKey[] colorKeys = { new GradientColorKey(Color.white, 0), new GradientColorKey(Color.white, 1) };
        public GradientAlphaKey[] alphaKeys = { new GradientAlphaKey(1, 0), new GradientAlphaKey(1, 1) };
        public void SetKeys(GradientColorKey[] c, GradientAlphaKey[] a) { colorKeys = c; alphaKeys = a; }
        /// <summary>
        /// alphaKeys are not read: the result's alpha comes from the color keys alone, unlike
        /// Unity, which applies the alpha keys.
        /// </summary>
        public Color Evaluate(float t)
        {
            var k = colorKeys.OrderBy(x => x.time).ToArray();
            if (k.Length == 0) return Color.white;
            if (t <= k[0].time) return k[0].color;
            for (int i = 1; i < k.Length; i++)
                if (t <= k[i].time) return Color.Lerp(k[i - 1].color, k[i].color, (t - k[i - 1].time) / (k[i].time - k[i - 1].time));
            return k[k.Length - 1].color;
        }
    }
}
