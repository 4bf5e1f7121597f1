// Stand-in for Unity's UGUI (UnityEngine.UI): Text, Image, Button, Toggle, InputField, Slider,
// Dropdown, ScrollRect, layout groups and mesh effects. Nothing is drawn: each component holds its
// values, fires its events as the engine's does, and lays out its children's rects.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    // ---- graphics ----------------------------------------------------------------------
    public interface IMeshModifier { void ModifyMesh(VertexHelper verts); }
    public interface IMaskable { void RecalculateMasking(); }
    public interface ICanvasElement { void Rebuild(CanvasUpdate executing); Transform transform { get; } }
    public enum CanvasUpdate { Prelayout, Layout, PostLayout, PreRender, LatePreRender, MaxUpdateValue }

    [Serializable]
    public struct UIVertex
    {
        public Vector3 position;
        public Vector3 normal;
        public Vector4 tangent;
        public Color32 color;
        public Vector2 uv0, uv1, uv2, uv3;
        public static UIVertex simpleVert = new UIVertex { normal = Vector3.back, tangent = new Vector4(1, 0, 0, -1), color = new Color32(255, 255, 255, 255) };
    }

    /// <summary>The vertices and triangles of a graphic while it is built; mesh effects change them.</summary>
    public class VertexHelper : IDisposable
    {
        readonly List<UIVertex> verts = new List<UIVertex>();
        readonly List<int> indices = new List<int>();
        public VertexHelper() { }
        public int currentVertCount => verts.Count;
        public int currentIndexCount => indices.Count;
        public void Clear() { verts.Clear(); indices.Clear(); }
        public void Dispose() => Clear();
        public void PopulateUIVertex(ref UIVertex vertex, int i) { vertex = verts[i]; }
        public void SetUIVertex(UIVertex vertex, int i) { verts[i] = vertex; }
        public void AddVert(UIVertex v) => verts.Add(v);
        public void AddVert(Vector3 position, Color32 color, Vector2 uv0)
            => verts.Add(new UIVertex { position = position, color = color, uv0 = uv0, normal = Vector3.back, tangent = new Vector4(1, 0, 0, -1) });
        public void AddTriangle(int idx0, int idx1, int idx2) { indices.Add(idx0); indices.Add(idx1); indices.Add(idx2); }
        public void AddUIVertexQuad(UIVertex[] verts4)
        {
            int start = currentVertCount;
            foreach (var v in verts4) AddVert(v);
            AddTriangle(start, start + 1, start + 2);
            AddTriangle(start + 2, start + 3, start);
        }
        /// <summary>Adds the vertices of a triangle list, three to a triangle.</summary>
        public void AddUIVertexTriangleStream(List<UIVertex> stream)
        {
            int start = currentVertCount;
            verts.AddRange(stream);
            for (int i = 0; i + 2 < stream.Count; i += 3) AddTriangle(start + i, start + i + 1, start + i + 2);
        }
        public void AddUIVertexStream(List<UIVertex> vs, List<int> idx)
        {
            int start = currentVertCount;
            verts.AddRange(vs);
            foreach (var i in idx) indices.Add(start + i);
        }
        /// <summary>The mesh as a triangle list: one vertex per triangle corner.</summary>
        public void GetUIVertexStream(List<UIVertex> stream)
        {
            stream.Clear();
            foreach (var i in indices) stream.Add(verts[i]);
        }
        /// <summary>
        /// Only positions, colours, the first UV set and the triangles reach the mesh here; Unity's
        /// FillMesh also writes normals, tangents and the other UV sets.
        /// </summary>
        public void FillMesh(Mesh mesh)
        {
            mesh.Clear();
            mesh.vertices = verts.Select(v => v.position).ToArray();
            mesh.colors = verts.Select(v => (Color)v.color).ToArray();
            mesh.uv = verts.Select(v => v.uv0).ToArray();
            mesh.triangles = indices.ToArray();
        }
    }

    [RequireComponent(typeof(RectTransform))]
    [RequireComponent(typeof(CanvasRenderer))]
    public abstract class Graphic : UIBehaviour
    {
        static Material s_DefaultUI;
        protected Material m_Material;
        protected Color m_Color = Color.white;
        bool m_VertsDirty;
        protected static Mesh s_Mesh;
        protected Graphic() { }

        /// <summary>
        /// Made once with no shader and shared by every graphic here; Unity returns the canvas's
        /// built-in default UI material instead.
        /// </summary>
        public static Material defaultGraphicMaterial => s_DefaultUI ??= new Material((Shader)null) { name = "Default UI Material" };
        public virtual Color color { get => m_Color; set { if (m_Color != value) { m_Color = value; SetVerticesDirty(); } } }
        public virtual bool raycastTarget { get; set; } = true;
        public virtual Material defaultMaterial => defaultGraphicMaterial;
        public virtual Material material { get => m_Material ?? defaultMaterial; set { if (m_Material != value) { m_Material = value; SetMaterialDirty(); } } }
        public virtual Material materialForRendering
        {
            get
            {
                var m = material;
                foreach (var c in GetComponents<IMaterialModifier>()) m = c.GetModifiedMaterial(m);
                return m;
            }
        }
        /// <summary>
        /// Taken from the material here, so it can be null; Unity's base Graphic gives a plain
        /// white texture.
        /// </summary>
        public virtual Texture mainTexture => material?.mainTexture;
        public RectTransform rectTransform => transform as RectTransform;
        public Canvas canvas => GetComponentInParent<Canvas>();
        public CanvasRenderer canvasRenderer => GetComponent<CanvasRenderer>() ?? gameObject.AddComponent<CanvasRenderer>();
        /// <summary>
        /// Always -1 here; in Unity this is the graphic's drawing depth under its canvas, and -1
        /// only when it is not drawn.
        /// </summary>
        public int depth => -1;
        /// <summary>The last mesh built for this graphic, after its mesh effects ran.</summary>
        public List<UIVertex> LastMesh { get; } = new List<UIVertex>();

        protected override void OnEnable() { base.OnEnable(); SetAllDirty(); }
        public virtual void SetAllDirty() { SetLayoutDirty(); SetVerticesDirty(); SetMaterialDirty(); }
        /// <summary>
        /// This and SetMaterialDirty do nothing here, so a changed text size or material marks no
        /// layout for rebuild; Unity's versions queue a layout rebuild and a material update.
        /// </summary>
        public virtual void SetLayoutDirty() { }
        public virtual void SetMaterialDirty() { }
        /// <summary>The mesh is built again at the end of the frame, and the mesh effects run on it.</summary>
        public virtual void SetVerticesDirty()
        {
            if (m_VertsDirty || gameObject == null) return;
            m_VertsDirty = true;
            EngineLoop.AtEndOfFrame(() => { m_VertsDirty = false; if (this != null && IsActive()) Rebuild(CanvasUpdate.PreRender); });
        }
        public virtual void Rebuild(CanvasUpdate update)
        {
            using (var vh = new VertexHelper())
            {
                OnPopulateMesh(vh);
                foreach (var c in GetComponents<IMeshModifier>())
                    if (!(c is Behaviour b) || b.isActiveAndEnabled) c.ModifyMesh(vh);
                vh.GetUIVertexStream(LastMesh);
            }
        }
        /// <summary>A quad over the rect in the graphic's colour.</summary>
        protected virtual void OnPopulateMesh(VertexHelper vh)
        {
            vh.Clear();
            var r = rectTransform != null ? rectTransform.rect : new Rect(0, 0, 0, 0);
            AddQuad(vh, r, color);
        }
        internal static void AddQuad(VertexHelper vh, Rect r, Color32 c)
        {
            int s = vh.currentVertCount;
            vh.AddVert(new Vector3(r.xMin, r.yMin), c, new Vector2(0, 0));
            vh.AddVert(new Vector3(r.xMin, r.yMax), c, new Vector2(0, 1));
            vh.AddVert(new Vector3(r.xMax, r.yMax), c, new Vector2(1, 1));
            vh.AddVert(new Vector3(r.xMax, r.yMin), c, new Vector2(1, 0));
            vh.AddTriangle(s, s + 1, s + 2);
            vh.AddTriangle(s + 2, s + 3, s);
        }
        public virtual void SetNativeSize() { }
        public virtual void CrossFadeColor(Color targetColor, float duration, bool ignoreTimeScale, bool useAlpha)
            => CrossFadeColor(targetColor, duration, ignoreTimeScale, useAlpha, true);
        /// <summary>
        /// The colour is set at once and duration and ignoreTimeScale are ignored; Unity's tweens
        /// the renderer colour over the duration. With useRGB and useAlpha both false the colour
        /// here is rewritten unchanged.
        /// </summary>
        public virtual void CrossFadeColor(Color targetColor, float duration, bool ignoreTimeScale, bool useAlpha, bool useRGB)
        {
            var cur = canvasRenderer.GetColor();
            canvasRenderer.SetColor(new Color(useRGB ? targetColor.r : cur.r, useRGB ? targetColor.g : cur.g, useRGB ? targetColor.b : cur.b, useAlpha ? targetColor.a : cur.a));
        }
        /// <summary>
        /// The alpha is set at once; Unity's fades it over the duration.
        /// </summary>
        public virtual void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale) => canvasRenderer.SetAlpha(alpha);
        /// <summary>
        /// The point and camera are ignored here; Unity's also walks up the hierarchy asking
        /// raycast filters, such as masks, and canvas groups whether the point is let through.
        /// </summary>
        public virtual bool Raycast(Vector2 sp, Camera eventCamera) => isActiveAndEnabled && raycastTarget;
        /// <summary>
        /// The point comes back unchanged, and GetPixelAdjustedRect gives the plain rect; Unity
        /// snaps both to pixels when the canvas is pixel perfect.
        /// </summary>
        public Vector2 PixelAdjustPoint(Vector2 point) => point;
        public Rect GetPixelAdjustedRect() => rectTransform.rect;
    }

    public interface IMaterialModifier { Material GetModifiedMaterial(Material baseMaterial); }

    public abstract class MaskableGraphic : Graphic, IMaskable, IMaterialModifier
    {
        [Serializable] public class CullStateChangedEvent : UnityEvent<bool> { }
        public CullStateChangedEvent onCullStateChanged { get; set; } = new CullStateChangedEvent();
        public bool maskable { get; set; } = true;
        public bool isMaskingGraphic { get; set; }
        /// <summary>
        /// The material comes back unchanged and the three methods below do nothing, so masks
        /// neither stencil nor clip this graphic here as they do in Unity.
        /// </summary>
        public virtual Material GetModifiedMaterial(Material baseMaterial) => baseMaterial;
        public virtual void RecalculateMasking() { }
        public virtual void RecalculateClipping() { }
        public virtual void SetClipRect(Rect clipRect, bool validRect) { }
    }

    public enum HorizontalWrapMode { Wrap, Overflow }
    public enum VerticalWrapMode { Truncate, Overflow }

    public class Text : MaskableGraphic, ILayoutElement
    {
        string m_Text = "";
        Font m_Font;
        int m_FontSize = 14;
        protected Text() { }

        public virtual string text { get => m_Text; set { value ??= ""; if (m_Text != value) { m_Text = value; SetVerticesDirty(); SetLayoutDirty(); } } }
        public Font font { get => m_Font; set { m_Font = value; SetAllDirty(); } }
        public int fontSize { get => m_FontSize; set { m_FontSize = value; SetVerticesDirty(); SetLayoutDirty(); } }
        public FontStyle fontStyle { get; set; }
        public TextAnchor alignment { get; set; }
        public bool alignByGeometry { get; set; }
        public bool supportRichText { get; set; } = true;
        public bool resizeTextForBestFit { get; set; }
        public int resizeTextMinSize { get; set; } = 10;
        public int resizeTextMaxSize { get; set; } = 40;
        public float lineSpacing { get; set; } = 1f;
        public HorizontalWrapMode horizontalOverflow { get; set; }
        public VerticalWrapMode verticalOverflow { get; set; }
        /// <summary>
        /// Fixed at 1 here; Unity derives it from the canvas scale factor and the font.
        /// </summary>
        public float pixelsPerUnit => 1f;
        /// <summary>
        /// Always null here; Unity's Text gives the font material's texture, or the set material's
        /// texture.
        /// </summary>
        public override Texture mainTexture => null;

        /// <summary>The shown text: rich-text tags are not shown when rich text is on.</summary>
        internal string ShownText => supportRichText ? System.Text.RegularExpressions.Regex.Replace(m_Text, "</?(b|i|size|color|material|quad)(=[^>]*)?>", "") : m_Text;
        static float CharWidth(char c, int size) => c >= 0x2E80 ? size : size * 0.55f;
        /// <summary>Measured with a fixed advance per character: half the size for latin, the full size for wide scripts.</summary>
        public virtual float preferredWidth => ShownText.Split('\n').Select(l => l.Sum(c => CharWidth(c, fontSize))).DefaultIfEmpty(0).Max();
        public virtual float preferredHeight => ShownText.Split('\n').Length * fontSize * lineSpacing;
        public virtual float minWidth => 0;
        public virtual float minHeight => 0;
        public virtual float flexibleWidth => -1;
        public virtual float flexibleHeight => -1;
        public virtual int layoutPriority => 0;
        public virtual void CalculateLayoutInputHorizontal() { }
        public virtual void CalculateLayoutInputVertical() { }

        /// <summary>One quad per shown character, laid on a line.</summary>
        protected override void OnPopulateMesh(VertexHelper vh)
        {
            vh.Clear();
            // Font, alignment, wrap and overflow settings and best fit are not used here:
            // characters run left to right from the origin with no wrapping, where Unity's text
            // generator honours them.
            float x = 0, y = 0;
            foreach (var c in ShownText)
            {
                if (c == '\n') { x = 0; y -= fontSize * lineSpacing; continue; }
                float w = CharWidth(c, fontSize);
                if (!char.IsWhiteSpace(c)) AddQuad(vh, new Rect(x, y - fontSize, w, fontSize), color);
                x += w;
            }
        }
    }

    public class Image : MaskableGraphic, ILayoutElement
    {
        public enum Type { Simple, Sliced, Tiled, Filled }
        public enum FillMethod { Horizontal, Vertical, Radial90, Radial180, Radial360 }
        public enum OriginHorizontal { Left, Right }
        public enum OriginVertical { Bottom, Top }
        public enum Origin90 { BottomLeft, TopLeft, TopRight, BottomRight }
        public enum Origin180 { Bottom, Left, Top, Right }
        public enum Origin360 { Bottom, Right, Top, Left }

        Sprite m_Sprite, m_OverrideSprite;
        float m_FillAmount = 1f;
        protected Image() { }

        public Sprite sprite { get => m_Sprite; set { if (m_Sprite != value) { m_Sprite = value; SetAllDirty(); } } }
        public Sprite overrideSprite { get => activeSprite; set { m_OverrideSprite = value; SetAllDirty(); } }
        Sprite activeSprite => m_OverrideSprite != null ? m_OverrideSprite : m_Sprite;
        /// <summary>
        /// Type, fill, preserveAspect and sprite-mesh settings are only stored; the mesh is
        /// Graphic's plain quad over the rect, while Unity's Image slices, tiles or fills it.
        /// </summary>
        public Type type { get; set; }
        public bool preserveAspect { get; set; }
        public bool fillCenter { get; set; } = true;
        public FillMethod fillMethod { get; set; } = FillMethod.Radial360;
        public float fillAmount { get => m_FillAmount; set { m_FillAmount = Mathf.Clamp01(value); SetVerticesDirty(); } }
        public bool fillClockwise { get; set; } = true;
        public int fillOrigin { get; set; }
        public float alphaHitTestMinimumThreshold { get; set; }
        public bool useSpriteMesh { get; set; }
        public float pixelsPerUnitMultiplier { get; set; } = 1f;
        public bool hasBorder => activeSprite != null && (activeSprite.border.x + activeSprite.border.y + activeSprite.border.z + activeSprite.border.w) > 0f;
        /// <summary>
        /// Fixed at 1 here; Unity derives it from the sprite's pixels per unit and the canvas
        /// reference pixels per unit.
        /// </summary>
        public float pixelsPerUnit => 1f;
        /// <summary>
        /// With no sprite this gives null; Unity's Image then gives the white texture, or the set
        /// material's texture.
        /// </summary>
        public override Texture mainTexture => activeSprite != null ? activeSprite.texture : null;

        /// <summary>Sizes the rect to the sprite's pixel size.</summary>
        public override void SetNativeSize()
        {
            if (activeSprite == null || rectTransform == null) return;
            var r = activeSprite.rect;
            rectTransform.anchorMax = rectTransform.anchorMin;
            rectTransform.sizeDelta = new Vector2(r.width, r.height);
            SetAllDirty();
        }
        public virtual float preferredWidth => activeSprite != null ? activeSprite.rect.width : 0;
        public virtual float preferredHeight => activeSprite != null ? activeSprite.rect.height : 0;
        public virtual float minWidth => 0;
        public virtual float minHeight => 0;
        public virtual float flexibleWidth => -1;
        public virtual float flexibleHeight => -1;
        public virtual int layoutPriority => 0;
        public virtual void CalculateLayoutInputHorizontal() { }
        public virtual void CalculateLayoutInputVertical() { }
    }

    public class RawImage : MaskableGraphic
    {
        Texture m_Texture;
        protected RawImage() { }
        public Texture texture { get => m_Texture; set { if (m_Texture != value) { m_Texture = value; SetAllDirty(); } } }
        public Rect uvRect { get; set; } = new Rect(0, 0, 1, 1);
        public override Texture mainTexture => m_Texture;
        public override void SetNativeSize()
        {
            if (m_Texture == null || rectTransform == null) return;
            rectTransform.sizeDelta = new Vector2(m_Texture.width * uvRect.width, m_Texture.height * uvRect.height);
        }
    }

    // ---- mesh effects ------------------------------------------------------------------
    public abstract class BaseMeshEffect : UIBehaviour, IMeshModifier
    {
        protected BaseMeshEffect() { }
        protected Graphic graphic => GetComponent<Graphic>();
        protected override void OnEnable() { base.OnEnable(); graphic?.SetVerticesDirty(); }
        protected override void OnDisable() { graphic?.SetVerticesDirty(); base.OnDisable(); }
        public virtual void ModifyMesh(Mesh mesh) { }
        public abstract void ModifyMesh(VertexHelper vh);
    }

    /// <summary>Adds a copy of the mesh under it, moved by effectDistance, in effectColor.</summary>
    public class Shadow : BaseMeshEffect
    {
        Color m_EffectColor = new Color(0f, 0f, 0f, 0.5f);
        Vector2 m_EffectDistance = new Vector2(1f, -1f);
        protected Shadow() { }
        public Color effectColor { get => m_EffectColor; set { m_EffectColor = value; graphic?.SetVerticesDirty(); } }
        public Vector2 effectDistance { get => m_EffectDistance; set { m_EffectDistance = value; graphic?.SetVerticesDirty(); } }
        public bool useGraphicAlpha { get; set; } = true;

        protected void ApplyShadow(List<UIVertex> verts, Color32 color, float x, float y)
        {
            int n = verts.Count;
            var copies = new List<UIVertex>(n);
            foreach (var v in verts)
            {
                var c = v;
                c.position += new Vector3(x, y, 0);
                var col = color;
                if (useGraphicAlpha) col.a = (byte)(col.a * v.color.a / 255);
                c.color = col;
                copies.Add(c);
            }
            verts.InsertRange(0, copies);
        }
        public override void ModifyMesh(VertexHelper vh)
        {
            if (!IsActive()) return;
            var verts = new List<UIVertex>();
            vh.GetUIVertexStream(verts);
            ApplyShadow(verts, effectColor, effectDistance.x, effectDistance.y);
            vh.Clear();
            vh.AddUIVertexTriangleStream(verts);
        }
    }

    /// <summary>Four shadows, one to each corner.</summary>
    public class Outline : Shadow
    {
        protected Outline() { }
        public override void ModifyMesh(VertexHelper vh)
        {
            if (!IsActive()) return;
            var verts = new List<UIVertex>();
            vh.GetUIVertexStream(verts);
            var original = new List<UIVertex>(verts);
            var result = new List<UIVertex>();
            foreach (var (x, y) in new[] { (1f, 1f), (1f, -1f), (-1f, 1f), (-1f, -1f) })
            {
                var copy = new List<UIVertex>(original);
                ApplyShadow(copy, effectColor, effectDistance.x * x, effectDistance.y * y);
                result.AddRange(copy.Take(original.Count));
            }
            result.AddRange(original);
            vh.Clear();
            vh.AddUIVertexTriangleStream(result);
        }
    }

    public class PositionAsUV1 : BaseMeshEffect
    {
        protected PositionAsUV1() { }
        public override void ModifyMesh(VertexHelper vh)
        {
            var v = new UIVertex();
            for (int i = 0; i < vh.currentVertCount; i++) { vh.PopulateUIVertex(ref v, i); v.uv1 = new Vector2(v.position.x, v.position.y); vh.SetUIVertex(v, i); }
        }
    }

    // ---- masks, canvas ---------------------------------------------------------------------
    public class Mask : UIBehaviour, IMaterialModifier
    {
        protected Mask() { }
        public bool showMaskGraphic { get; set; } = true;
        public Graphic graphic => GetComponent<Graphic>();
        public RectTransform rectTransform => transform as RectTransform;
        public virtual bool MaskEnabled() => IsActive() && graphic != null;
        /// <summary>
        /// The material is returned unchanged, so children are not masked and showMaskGraphic
        /// changes nothing; Unity builds stencil materials here.
        /// </summary>
        public virtual Material GetModifiedMaterial(Material baseMaterial) => baseMaterial;
        /// <summary>A point is let through when it lies inside the mask's rect.</summary>
        public virtual bool IsRaycastLocationValid(Vector2 sp, Camera eventCamera)
            => !isActiveAndEnabled || RectTransformUtility.RectangleContainsScreenPoint(rectTransform, sp, eventCamera);
    }

    public class RectMask2D : UIBehaviour
    {
        protected RectMask2D() { }
        /// <summary>
        /// Padding and softness are only stored and children are not clipped, unlike Unity's
        /// RectMask2D; canvasRect is the rect in its own local space, not in canvas space as in
        /// Unity.
        /// </summary>
        public Vector4 padding { get; set; }
        public Vector2Int softness { get; set; }
        public RectTransform rectTransform => transform as RectTransform;
        public Rect canvasRect => rectTransform.rect;
        public virtual bool IsRaycastLocationValid(Vector2 sp, Camera eventCamera)
            => !isActiveAndEnabled || RectTransformUtility.RectangleContainsScreenPoint(rectTransform, sp, eventCamera);
    }

    [RequireComponent(typeof(Canvas))]
    public class CanvasScaler : UIBehaviour
    {
        public enum ScaleMode { ConstantPixelSize, ScaleWithScreenSize, ConstantPhysicalSize }
        public enum ScreenMatchMode { MatchWidthOrHeight = 0, Expand = 1, Shrink = 2 }
        public enum Unit { Centimeters, Millimeters, Inches, Points, Picas }
        protected CanvasScaler() { }
        public ScaleMode uiScaleMode { get; set; }
        public float referencePixelsPerUnit { get; set; } = 100f;
        public float scaleFactor { get; set; } = 1f;
        public Vector2 referenceResolution { get; set; } = new Vector2(800, 600);
        public ScreenMatchMode screenMatchMode { get; set; }
        public float matchWidthOrHeight { get; set; }
        public Unit physicalUnit { get; set; } = Unit.Points;
        public float fallbackScreenDPI { get; set; } = 96;
        public float defaultSpriteDPI { get; set; } = 96;
        public float dynamicPixelsPerUnit { get; set; } = 1;

        protected virtual void Update() => Handle();
        protected override void OnEnable() { base.OnEnable(); Handle(); }
        /// <summary>Sets the canvas scale factor from the screen size, as the scale mode asks.</summary>
        protected virtual void Handle()
        {
            var canvas = GetComponent<Canvas>();
            if (canvas == null) return;
            // ConstantPhysicalSize keeps scaleFactor here, unlike Unity, which derives the factor
            // from the screen DPI (or the fallback DPI) and the physical unit.
            float f = scaleFactor;
            if (uiScaleMode == ScaleMode.ScaleWithScreenSize && referenceResolution.x > 0 && referenceResolution.y > 0)
            {
                float w = Screen.width / referenceResolution.x, h = Screen.height / referenceResolution.y;
                f = screenMatchMode == ScreenMatchMode.Expand ? Mathf.Min(w, h)
                    : screenMatchMode == ScreenMatchMode.Shrink ? Mathf.Max(w, h)
                    : Mathf.Pow(2, Mathf.Lerp(Mathf.Log(w, 2), Mathf.Log(h, 2), matchWidthOrHeight));
            }
            canvas.scaleFactor = f;
        }
    }

    [RequireComponent(typeof(Canvas))]
    public class GraphicRaycaster : BaseRaycaster
    {
        public enum BlockingObjects { None, TwoD, ThreeD, All }
        protected GraphicRaycaster() { }
        public bool ignoreReversedGraphics { get; set; } = true;
        public BlockingObjects blockingObjects { get; set; }
        public override Camera eventCamera
        {
            get { var c = GetComponent<Canvas>(); return c == null || c.renderMode == RenderMode.ScreenSpaceOverlay ? null : c.worldCamera; }
        }
        /// <summary>The graphics under the canvas that take raycasts and hold the point, topmost first.</summary>
        public override void Raycast(PointerEventData eventData, List<RaycastResult> resultAppendList)
        {
            // ignoreReversedGraphics and blockingObjects are not used and each graphic's own
            // Raycast is skipped; order comes from reversed hierarchy order, while Unity sorts
            // hits by drawing depth.
            var hits = GetComponentsInChildren<Graphic>()
                .Where(g => g.raycastTarget && g.isActiveAndEnabled && RectTransformUtility.RectangleContainsScreenPoint(g.rectTransform, eventData.position, eventCamera))
                .Reverse().ToList();
            for (int i = 0; i < hits.Count; i++)
                resultAppendList.Add(new RaycastResult { gameObject = hits[i].gameObject, module = this, index = resultAppendList.Count, depth = hits.Count - i, screenPosition = eventData.position });
        }
    }

    // ---- selectables ----------------------------------------------------------------
    [Serializable]
    public struct ColorBlock
    {
        public Color normalColor { get; set; }
        public Color highlightedColor { get; set; }
        public Color pressedColor { get; set; }
        public Color selectedColor { get; set; }
        public Color disabledColor { get; set; }
        public float colorMultiplier { get; set; }
        public float fadeDuration { get; set; }
        public static ColorBlock defaultColorBlock => new ColorBlock
        {
            normalColor = new Color32(255, 255, 255, 255), highlightedColor = new Color32(245, 245, 245, 255),
            pressedColor = new Color32(200, 200, 200, 255), selectedColor = new Color32(245, 245, 245, 255),
            disabledColor = new Color32(200, 200, 200, 128), colorMultiplier = 1f, fadeDuration = 0.1f,
        };
    }

    [Serializable]
    public struct SpriteState
    {
        public Sprite highlightedSprite { get; set; }
        public Sprite pressedSprite { get; set; }
        public Sprite selectedSprite { get; set; }
        public Sprite disabledSprite { get; set; }
    }

    [Serializable]
    public class AnimationTriggers
    {
        public string normalTrigger { get; set; } = "Normal";
        public string highlightedTrigger { get; set; } = "Highlighted";
        public string pressedTrigger { get; set; } = "Pressed";
        public string selectedTrigger { get; set; } = "Selected";
        public string disabledTrigger { get; set; } = "Disabled";
    }

    [Serializable]
    public struct Navigation
    {
        [Flags] public enum Mode { None = 0, Horizontal = 1, Vertical = 2, Automatic = 3, Explicit = 4 }
        public Mode mode { get; set; }
        public Selectable selectOnUp { get; set; }
        public Selectable selectOnDown { get; set; }
        public Selectable selectOnLeft { get; set; }
        public Selectable selectOnRight { get; set; }
        public static Navigation defaultNavigation => new Navigation { mode = Mode.Automatic };
    }

    /// <summary>
    /// There is no IMoveHandler here, so arrow keys and the gamepad do not move the selection along
    /// navigation as Unity's Selectable does.
    /// </summary>
    public class Selectable : UIBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerEnterHandler, IPointerExitHandler, ISelectHandler, IDeselectHandler
    {
        public enum Transition { None, ColorTint, SpriteSwap, Animation }
        protected enum SelectionState { Normal, Highlighted, Pressed, Selected, Disabled }

        static readonly List<Selectable> s_Selectables = new List<Selectable>();
        public static Selectable[] allSelectablesArray => s_Selectables.ToArray();
        public static List<Selectable> allSelectables => s_Selectables;
        public static int allSelectableCount => s_Selectables.Count;

        bool m_Interactable = true;
        Graphic m_TargetGraphic;
        bool isPointerInside, isPointerDown, hasSelection;
        protected Selectable() { }

        public Navigation navigation { get; set; } = Navigation.defaultNavigation;
        public Transition transition { get; set; } = Transition.ColorTint;
        public ColorBlock colors { get; set; } = ColorBlock.defaultColorBlock;
        public SpriteState spriteState { get; set; }
        public AnimationTriggers animationTriggers { get; set; } = new AnimationTriggers();
        public Graphic targetGraphic { get => m_TargetGraphic; set { m_TargetGraphic = value; OnSetProperty(); } }
        public Image image { get => m_TargetGraphic as Image; set => targetGraphic = value; }
        public Animator animator => GetComponent<Animator>();
        public bool interactable
        {
            get => m_Interactable;
            set
            {
                if (m_Interactable == value) return;
                m_Interactable = value;
                if (!value && EventSystem.current != null && EventSystem.current.currentSelectedGameObject == gameObject)
                    EventSystem.current.SetSelectedGameObject(null);
                OnSetProperty();
            }
        }

        /// <summary>Interactable, and no CanvasGroup above it forbids it.</summary>
        public virtual bool IsInteractable()
        {
            if (!m_Interactable) return false;
            for (var t = transform; t != null; t = t.parent)
            {
                var g = t.GetComponent<CanvasGroup>();
                if (g == null || !g.enabled) continue;
                if (!g.interactable) return false;
                if (g.ignoreParentGroups) break;
            }
            return true;
        }

        protected override void Awake() { base.Awake(); if (m_TargetGraphic == null) m_TargetGraphic = GetComponent<Graphic>(); }
        protected override void OnEnable() { base.OnEnable(); s_Selectables.Add(this); isPointerDown = false; DoStateTransition(currentSelectionState, true); }
        protected override void OnDisable() { s_Selectables.Remove(this); isPointerInside = isPointerDown = hasSelection = false; DoStateTransition(currentSelectionState, true); base.OnDisable(); }

        protected SelectionState currentSelectionState
            => !IsInteractable() ? SelectionState.Disabled : isPointerDown ? SelectionState.Pressed
            : hasSelection ? SelectionState.Selected : isPointerInside ? SelectionState.Highlighted : SelectionState.Normal;
        void OnSetProperty() => DoStateTransition(currentSelectionState, true);
        protected bool IsHighlighted() => IsActive() && IsInteractable() && isPointerInside && !isPointerDown && !hasSelection;
        protected bool IsPressed() => IsActive() && IsInteractable() && isPointerDown;

        /// <summary>Tints the target graphic, swaps its sprite or sets the animator trigger for the state.</summary>
        protected virtual void DoStateTransition(SelectionState state, bool instant)
        {
            if (!gameObject.activeInHierarchy) return;
            var c = colors;
            switch (transition)
            {
                case Transition.ColorTint:
                    var col = state == SelectionState.Disabled ? c.disabledColor : state == SelectionState.Pressed ? c.pressedColor
                        : state == SelectionState.Selected ? c.selectedColor : state == SelectionState.Highlighted ? c.highlightedColor : c.normalColor;
                    m_TargetGraphic?.CrossFadeColor(col * c.colorMultiplier, instant ? 0f : c.fadeDuration, true, true);
                    break;
                case Transition.SpriteSwap:
                    if (image == null) break;
                    var s = spriteState;
                    image.overrideSprite = state == SelectionState.Disabled ? s.disabledSprite : state == SelectionState.Pressed ? s.pressedSprite
                        : state == SelectionState.Selected ? s.selectedSprite : state == SelectionState.Highlighted ? s.highlightedSprite : null;
                    break;
                case Transition.Animation:
                    var a = animationTriggers;
                    animator?.SetTrigger(state == SelectionState.Disabled ? a.disabledTrigger : state == SelectionState.Pressed ? a.pressedTrigger
                        : state == SelectionState.Selected ? a.selectedTrigger : state == SelectionState.Highlighted ? a.highlightedTrigger : a.normalTrigger);
                    break;
            }
        }

        public virtual void Select()
        {
            if (EventSystem.current == null || EventSystem.current.alreadySelecting) return;
            EventSystem.current.SetSelectedGameObject(gameObject);
        }
        public virtual void OnPointerDown(PointerEventData eventData)
        {
            if (eventData.button != PointerEventData.InputButton.Left) return;
            if (IsInteractable() && navigation.mode != Navigation.Mode.None && EventSystem.current != null)
                EventSystem.current.SetSelectedGameObject(gameObject, eventData);
            isPointerDown = true;
            DoStateTransition(currentSelectionState, false);
        }
        public virtual void OnPointerUp(PointerEventData eventData)
        {
            if (eventData.button != PointerEventData.InputButton.Left) return;
            isPointerDown = false;
            DoStateTransition(currentSelectionState, false);
        }
        public virtual void OnPointerEnter(PointerEventData eventData) { isPointerInside = true; DoStateTransition(currentSelectionState, false); }
        public virtual void OnPointerExit(PointerEventData eventData) { isPointerInside = false; DoStateTransition(currentSelectionState, false); }
        public virtual void OnSelect(BaseEventData eventData) { hasSelection = true; DoStateTransition(currentSelectionState, false); }
        public virtual void OnDeselect(BaseEventData eventData) { hasSelection = false; DoStateTransition(currentSelectionState, false); }
    }

    public class Button : Selectable, IPointerClickHandler, ISubmitHandler
    {
        [Serializable] public class ButtonClickedEvent : UnityEvent { }
        ButtonClickedEvent m_OnClick = new ButtonClickedEvent();
        protected Button() { }
        public ButtonClickedEvent onClick { get => m_OnClick; set => m_OnClick = value; }

        void Press()
        {
            if (!IsActive() || !IsInteractable()) return;
            m_OnClick.Invoke();
        }
        public virtual void OnPointerClick(PointerEventData eventData)
        {
            if (eventData.button != PointerEventData.InputButton.Left) return;
            Press();
        }
        /// <summary>
        /// Only onClick is invoked; Unity's Button also shows the pressed state for the colour fade
        /// time before fading back.
        /// </summary>
        public virtual void OnSubmit(BaseEventData eventData) => Press();
    }

    public class Toggle : Selectable, IPointerClickHandler, ISubmitHandler
    {
        public enum ToggleTransition { None, Fade }
        [Serializable] public class ToggleEvent : UnityEvent<bool> { }

        bool m_IsOn;
        ToggleGroup m_Group;
        protected Toggle() { }
        public ToggleTransition toggleTransition { get; set; } = ToggleTransition.Fade;
        public Graphic graphic { get; set; }
        public ToggleEvent onValueChanged { get; set; } = new ToggleEvent();

        public ToggleGroup group
        {
            get => m_Group;
            set { m_Group = value; SetToggleGroup(value, true); PlayEffect(true); }
        }
        void SetToggleGroup(ToggleGroup newGroup, bool setMemberValue)
        {
            if (m_Group != null) m_Group.UnregisterToggle(this);
            if (setMemberValue) m_Group = newGroup;
            if (newGroup != null && IsActive()) newGroup.RegisterToggle(this);
            if (newGroup != null && isOn && IsActive()) newGroup.NotifyToggleOn(this);
        }

        public bool isOn { get => m_IsOn; set => Set(value, true); }
        public void SetIsOnWithoutNotify(bool value) => Set(value, false);

        /// <summary>In an active group, turning on turns the others off, and the last one on can't turn off unless the group allows it.</summary>
        void Set(bool value, bool sendCallback)
        {
            if (m_IsOn == value) return;
            m_IsOn = value;
            if (m_Group != null && m_Group.isActiveAndEnabled && IsActive())
            {
                if (m_IsOn || (!m_Group.AnyTogglesOn() && !m_Group.allowSwitchOff))
                {
                    m_IsOn = true;
                    m_Group.NotifyToggleOn(this, sendCallback);
                }
            }
            PlayEffect(toggleTransition == ToggleTransition.None);
            if (sendCallback) onValueChanged.Invoke(m_IsOn);
        }
        void PlayEffect(bool instant) { graphic?.CrossFadeAlpha(m_IsOn ? 1f : 0f, instant ? 0f : 0.1f, true); }

        protected override void OnEnable() { base.OnEnable(); SetToggleGroup(m_Group, false); PlayEffect(true); }
        protected override void OnDisable() { SetToggleGroup(null, false); base.OnDisable(); }
        protected override void Start() { base.Start(); PlayEffect(true); }

        void InternalToggle()
        {
            if (!IsActive() || !IsInteractable()) return;
            isOn = !isOn;
        }
        public virtual void OnPointerClick(PointerEventData eventData)
        {
            if (eventData.button != PointerEventData.InputButton.Left) return;
            InternalToggle();
        }
        public virtual void OnSubmit(BaseEventData eventData) => InternalToggle();
    }

    [DisallowMultipleComponent]
    public class ToggleGroup : UIBehaviour
    {
        readonly List<Toggle> m_Toggles = new List<Toggle>();
        protected ToggleGroup() { }
        public bool allowSwitchOff { get; set; }

        void ValidateToggleIsInGroup(Toggle toggle)
        {
            if (toggle == null || !m_Toggles.Contains(toggle))
                throw new ArgumentException(string.Format("Toggle {0} is not part of ToggleGroup {1}", toggle, this));
        }
        /// <summary>Turns every other toggle of the group off.</summary>
        public void NotifyToggleOn(Toggle toggle, bool sendCallback = true)
        {
            ValidateToggleIsInGroup(toggle);
            foreach (var t in m_Toggles.ToArray())
            {
                if (t == toggle) continue;
                if (sendCallback) t.isOn = false; else t.SetIsOnWithoutNotify(false);
            }
        }
        public void UnregisterToggle(Toggle toggle) => m_Toggles.Remove(toggle);
        public void RegisterToggle(Toggle toggle) { if (!m_Toggles.Contains(toggle)) m_Toggles.Add(toggle); }
        public void EnsureValidState()
        {
            if (!allowSwitchOff && !AnyTogglesOn() && m_Toggles.Count != 0) { m_Toggles[0].isOn = true; NotifyToggleOn(m_Toggles[0]); }
        }
        protected override void Start() { EnsureValidState(); base.Start(); }
        protected override void OnEnable() { EnsureValidState(); base.OnEnable(); }
        public bool AnyTogglesOn() => m_Toggles.Any(t => t.isOn);
        public IEnumerable<Toggle> ActiveToggles() => m_Toggles.Where(t => t.isOn);
        public Toggle GetFirstActiveToggle() => ActiveToggles().FirstOrDefault();
        public void SetAllTogglesOff(bool sendCallback = true)
        {
            bool old = allowSwitchOff;
            allowSwitchOff = true;
            foreach (var t in m_Toggles.ToArray()) if (sendCallback) t.isOn = false; else t.SetIsOnWithoutNotify(false);
            allowSwitchOff = old;
        }
    }

    public class InputField : Selectable, IPointerClickHandler, ISubmitHandler, IUpdateSelectedHandler
    {
        public enum ContentType { Standard, Autocorrected, IntegerNumber, DecimalNumber, Alphanumeric, Name, EmailAddress, Password, Pin, Custom }
        public enum InputType { Standard, AutoCorrect, Password }
        public enum CharacterValidation { None, Integer, Decimal, Alphanumeric, Name, EmailAddress }
        public enum LineType { SingleLine, MultiLineSubmit, MultiLineNewline }
        public delegate char OnValidateInput(string text, int charIndex, char addedChar);
        [Serializable] public class SubmitEvent : UnityEvent<string> { }
        [Serializable] public class EndEditEvent : UnityEvent<string> { }
        [Serializable] public class OnChangeEvent : UnityEvent<string> { }

        string m_Text = "";
        ContentType m_ContentType;
        int m_CharacterLimit;
        bool m_Focused;
        protected InputField() { }

        public Text textComponent { get; set; }
        public Graphic placeholder { get; set; }
        public SubmitEvent onEndEdit { get; set; } = new SubmitEvent();
        public SubmitEvent onSubmit { get; set; } = new SubmitEvent();
        public OnChangeEvent onValueChanged { get; set; } = new OnChangeEvent();
        public OnValidateInput onValidateInput { get; set; }
        public CharacterValidation characterValidation { get; set; }
        public InputType inputType { get; set; }
        public TouchScreenKeyboardType keyboardType { get; set; }
        public LineType lineType { get; set; }
        public bool readOnly { get; set; }
        public bool shouldHideMobileInput { get; set; }
        public char asteriskChar { get; set; } = '*';
        public float caretBlinkRate { get; set; } = 0.85f;
        public int caretWidth { get; set; } = 1;
        public int caretPosition { get; set; }
        public int selectionAnchorPosition { get; set; }
        public int selectionFocusPosition { get; set; }
        public Color selectionColor { get; set; } = new Color(0.66f, 0.81f, 1f, 0.75f);
        public Color caretColor { get; set; } = new Color(0.2f, 0.2f, 0.2f, 1f);
        public bool customCaretColor { get; set; }
        public bool multiLine => lineType != LineType.SingleLine;
        public bool isFocused => m_Focused;
        public bool wasCanceled { get; private set; }

        public int characterLimit { get => m_CharacterLimit; set { m_CharacterLimit = Math.Max(0, value); if (m_CharacterLimit > 0 && m_Text.Length > m_CharacterLimit) text = m_Text.Substring(0, m_CharacterLimit); } }
        /// <summary>The content type sets the validation, as in the engine's inspector.</summary>
        public ContentType contentType
        {
            get => m_ContentType;
            set
            {
                m_ContentType = value;
                // keyboardType is left as it was; Unity also sets it for the content type, such as
                // a number pad for integers and pins.
                switch (value)
                {
                    case ContentType.Standard: case ContentType.Autocorrected: characterValidation = CharacterValidation.None; inputType = value == ContentType.Standard ? InputType.Standard : InputType.AutoCorrect; break;
                    case ContentType.IntegerNumber: characterValidation = CharacterValidation.Integer; lineType = LineType.SingleLine; inputType = InputType.Standard; break;
                    case ContentType.DecimalNumber: characterValidation = CharacterValidation.Decimal; lineType = LineType.SingleLine; inputType = InputType.Standard; break;
                    case ContentType.Alphanumeric: characterValidation = CharacterValidation.Alphanumeric; lineType = LineType.SingleLine; inputType = InputType.Standard; break;
                    case ContentType.Name: characterValidation = CharacterValidation.Name; lineType = LineType.SingleLine; inputType = InputType.Standard; break;
                    case ContentType.EmailAddress: characterValidation = CharacterValidation.EmailAddress; lineType = LineType.SingleLine; inputType = InputType.Standard; break;
                    case ContentType.Password: characterValidation = CharacterValidation.None; lineType = LineType.SingleLine; inputType = InputType.Password; break;
                    case ContentType.Pin: characterValidation = CharacterValidation.Integer; lineType = LineType.SingleLine; inputType = InputType.Password; break;
                }
            }
        }

        /// <summary>Setting the text validates it, cuts it to the limit, shows it and fires onValueChanged when it changed.</summary>
        public string text { get => m_Text; set => SetText(value, true); }
        public void SetTextWithoutNotify(string value) => SetText(value, false);
        void SetText(string value, bool sendCallback)
        {
            value ??= "";
            if (lineType == LineType.SingleLine) value = value.Replace("\0", "").Replace("\n", "").Replace("\t", "");
            if (onValidateInput != null || characterValidation != CharacterValidation.None)
            {
                var sb = new System.Text.StringBuilder();
                foreach (var c in value)
                {
                    char ok = onValidateInput != null ? onValidateInput(sb.ToString(), sb.Length, c) : Validate(sb.ToString(), sb.Length, c);
                    if (ok != 0) sb.Append(ok);
                }
                value = sb.ToString();
            }
            if (m_CharacterLimit > 0 && value.Length > m_CharacterLimit) value = value.Substring(0, m_CharacterLimit);
            if (m_Text == value) return;
            m_Text = value;
            caretPosition = Math.Min(caretPosition, m_Text.Length);
            UpdateLabel();
            if (sendCallback) onValueChanged.Invoke(m_Text);
        }

        /// <summary>The engine's per-character rules for the validation types; 0 drops the character.</summary>
        protected char Validate(string text, int pos, char ch)
        {
            switch (characterValidation)
            {
                case CharacterValidation.Integer:
                    if (ch >= '0' && ch <= '9') return ch;
                    return ch == '-' && pos == 0 && !text.Contains('-') ? ch : '\0';
                case CharacterValidation.Decimal:
                    if (ch >= '0' && ch <= '9') return ch;
                    if (ch == '-' && pos == 0 && !text.Contains('-')) return ch;
                    return (ch == '.' || ch == ',') && !text.Contains('.') && !text.Contains(',') ? ch : '\0';
                case CharacterValidation.Alphanumeric:
                    return char.IsLetterOrDigit(ch) && ch < 128 ? ch : '\0';
                case CharacterValidation.Name:
                    if (char.IsLetter(ch)) return pos == 0 || text[pos - 1] == ' ' ? char.ToUpper(ch) : char.ToLower(ch);
                    return ch == ' ' && pos > 0 && text[pos - 1] != ' ' ? ch : ch == '\'' && !text.Contains('\'') ? ch : '\0';
                case CharacterValidation.EmailAddress:
                    if (char.IsLetterOrDigit(ch) && ch < 128) return ch;
                    if (ch == '@' && text.IndexOf('@') == -1) return ch;
                    if ("!#$%&'*+-/=?^_`{|}~".IndexOf(ch) >= 0) return ch;
                    return ch == '.' && (pos == 0 || text[pos - 1] != '.') ? ch : '\0';
            }
            return ch;
        }

        /// <summary>Shows the text (stars for a password) in the text component; the placeholder shows when it is empty.</summary>
        public void ForceLabelUpdate() => UpdateLabel();
        void UpdateLabel()
        {
            if (textComponent != null)
                textComponent.text = inputType == InputType.Password ? new string(asteriskChar, m_Text.Length) : m_Text;
            if (placeholder != null) placeholder.enabled = m_Text.Length == 0;
        }

        public void ActivateInputField()
        {
            if (readOnly || !IsActive() || !IsInteractable()) return;
            m_Focused = true; wasCanceled = false;
            caretPosition = m_Text.Length;
        }
        /// <summary>Ends editing: fires onEndEdit with the text.</summary>
        public void DeactivateInputField()
        {
            if (!m_Focused) return;
            m_Focused = false;
            onEndEdit.Invoke(m_Text);
        }
        public void MoveTextEnd(bool shift) { caretPosition = m_Text.Length; }
        public void MoveTextStart(bool shift) { caretPosition = 0; }

        public override void OnSelect(BaseEventData eventData) { base.OnSelect(eventData); ActivateInputField(); }
        public override void OnDeselect(BaseEventData eventData) { DeactivateInputField(); base.OnDeselect(eventData); }
        public override void OnPointerDown(PointerEventData eventData) { base.OnPointerDown(eventData); ActivateInputField(); }
        public virtual void OnPointerClick(PointerEventData eventData) { if (eventData.button == PointerEventData.InputButton.Left) ActivateInputField(); }
        public virtual void OnSubmit(BaseEventData eventData)
        {
            if (!IsActive() || !IsInteractable()) return;
            if (m_Focused) { onSubmit.Invoke(m_Text); DeactivateInputField(); }
            else ActivateInputField();
        }
        /// <summary>
        /// Empty here, so key presses never edit the text: it changes only through text or
        /// SetTextWithoutNotify. Unity processes typed keys, caret moves and selection here.
        /// </summary>
        public virtual void OnUpdateSelected(BaseEventData eventData) { }
        protected override void OnDisable() { m_Focused = false; base.OnDisable(); }
        protected override void Start() { base.Start(); UpdateLabel(); }
    }

    /// <summary>
    /// Declared under UnityEngine.UI here; Unity declares it in UnityEngine.
    /// </summary>
    public enum TouchScreenKeyboardType { Default, ASCIICapable, NumbersAndPunctuation, URL, NumberPad, PhonePad, NamePhonePad, EmailAddress, Social = 9, Search = 10 }

    public class Slider : Selectable, IDragHandler, IInitializePotentialDragHandler
    {
        public enum Direction { LeftToRight, RightToLeft, BottomToTop, TopToBottom }
        [Serializable] public class SliderEvent : UnityEvent<float> { }

        float m_MinValue, m_MaxValue = 1f, m_Value;
        bool m_WholeNumbers;
        protected Slider() { }
        public RectTransform fillRect { get; set; }
        public RectTransform handleRect { get; set; }
        public Direction direction { get; set; }
        public SliderEvent onValueChanged { get; set; } = new SliderEvent();
        public float minValue { get => m_MinValue; set { m_MinValue = value; Set(m_Value); } }
        public float maxValue { get => m_MaxValue; set { m_MaxValue = value; Set(m_Value); } }
        public bool wholeNumbers { get => m_WholeNumbers; set { m_WholeNumbers = value; Set(m_Value); } }
        public virtual float value { get => m_WholeNumbers ? Mathf.Round(m_Value) : m_Value; set => Set(value); }
        public void SetValueWithoutNotify(float input) => Set(input, false);
        public float normalizedValue
        {
            get => Mathf.Approximately(minValue, maxValue) ? 0 : Mathf.InverseLerp(minValue, maxValue, value);
            set => this.value = Mathf.Lerp(minValue, maxValue, value);
        }
        float ClampValue(float input)
        {
            float v = Mathf.Clamp(input, minValue, maxValue);
            return m_WholeNumbers ? Mathf.Round(v) : v;
        }
        /// <summary>Clamps (and rounds for whole numbers), moves the fill and handle, and fires onValueChanged when it changed.</summary>
        protected virtual void Set(float input, bool sendCallback = true)
        {
            float v = ClampValue(input);
            if (m_Value == v) return;
            m_Value = v;
            UpdateVisuals();
            if (sendCallback) onValueChanged.Invoke(v);
        }
        void UpdateVisuals()
        {
            bool vertical = direction == Direction.BottomToTop || direction == Direction.TopToBottom;
            bool reverse = direction == Direction.RightToLeft || direction == Direction.TopToBottom;
            int axis = vertical ? 1 : 0;
            float n = normalizedValue;
            if (fillRect != null)
            {
                Vector2 min = Vector2.zero, max = Vector2.one;
                if (reverse) min[axis] = 1 - n; else max[axis] = n;
                fillRect.anchorMin = min; fillRect.anchorMax = max;
            }
            if (handleRect != null)
            {
                Vector2 min = Vector2.zero, max = Vector2.one;
                min[axis] = max[axis] = reverse ? 1 - n : n;
                handleRect.anchorMin = min; handleRect.anchorMax = max;
            }
        }
        /// <summary>Dragging sets the value from the pointer's place along the slider's rect.</summary>
        public virtual void OnDrag(PointerEventData eventData)
        {
            if (!IsActive() || !IsInteractable() || eventData.button != PointerEventData.InputButton.Left) return;
            var rt = transform as RectTransform;
            if (rt == null || !RectTransformUtility.ScreenPointToLocalPointInRectangle(rt, eventData.position, eventData.pressEventCamera, out var local)) return;
            bool vertical = direction == Direction.BottomToTop || direction == Direction.TopToBottom;
            var r = rt.rect;
            // Measured against the slider's own rect with no grab offset; Unity measures against
            // the rect holding the handle (or fill) and keeps the offset from where the handle was
            // grabbed.
            float n = vertical ? Mathf.InverseLerp(r.yMin, r.yMax, local.y) : Mathf.InverseLerp(r.xMin, r.xMax, local.x);
            normalizedValue = direction == Direction.RightToLeft || direction == Direction.TopToBottom ? 1 - n : n;
        }
        public override void OnPointerDown(PointerEventData eventData) { base.OnPointerDown(eventData); OnDrag(eventData); }
        public virtual void OnInitializePotentialDrag(PointerEventData eventData) { eventData.useDragThreshold = false; }
    }

    public class Scrollbar : Selectable, IDragHandler, IBeginDragHandler, IInitializePotentialDragHandler
    {
        public enum Direction { LeftToRight, RightToLeft, BottomToTop, TopToBottom }
        [Serializable] public class ScrollEvent : UnityEvent<float> { }

        float m_Value, m_Size = 0.2f;
        int m_NumberOfSteps;
        protected Scrollbar() { }
        /// <summary>
        /// The handle is never moved and size changes fire nothing here; Unity's Scrollbar sets the
        /// handle's anchors from value and size.
        /// </summary>
        public RectTransform handleRect { get; set; }
        public Direction direction { get; set; }
        public ScrollEvent onValueChanged { get; set; } = new ScrollEvent();
        public float size { get => m_Size; set => m_Size = Mathf.Clamp01(value); }
        public int numberOfSteps { get => m_NumberOfSteps; set { m_NumberOfSteps = value; Set(m_Value); } }
        public float value
        {
            get { float v = m_Value; if (m_NumberOfSteps > 1) v = Mathf.Round(v * (m_NumberOfSteps - 1)) / (m_NumberOfSteps - 1); return v; }
            set => Set(value);
        }
        public virtual void SetValueWithoutNotify(float input) => Set(input, false);
        /// <summary>Clamps to 0..1 and fires onValueChanged when the (stepped) value changed.</summary>
        void Set(float input, bool sendCallback = true)
        {
            float old = value;
            m_Value = Mathf.Clamp01(input);
            if (old == value) return;
            if (sendCallback) onValueChanged.Invoke(value);
        }
        public virtual void OnBeginDrag(PointerEventData eventData) { }
        public virtual void OnDrag(PointerEventData eventData)
        {
            if (!IsActive() || !IsInteractable()) return;
            var rt = transform as RectTransform;
            if (rt == null) return;
            bool vertical = direction == Direction.BottomToTop || direction == Direction.TopToBottom;
            float length = (vertical ? rt.rect.height : rt.rect.width) * (1 - size);
            if (length <= 0) return;
            float d = (vertical ? eventData.delta.y : eventData.delta.x) / length;
            value += direction == Direction.RightToLeft || direction == Direction.TopToBottom ? -d : d;
        }
        public virtual void OnInitializePotentialDrag(PointerEventData eventData) { eventData.useDragThreshold = false; }
    }

    public class Dropdown : Selectable, IPointerClickHandler, ISubmitHandler, ICancelHandler
    {
        [Serializable]
        public class OptionData
        {
            public OptionData() { }
            public OptionData(string text) { this.text = text; }
            public OptionData(Sprite image) { this.image = image; }
            public OptionData(string text, Sprite image) { this.text = text; this.image = image; }
            public string text { get; set; }
            public Sprite image { get; set; }
        }
        [Serializable]
        public class OptionDataList
        {
            public List<OptionData> options { get; set; } = new List<OptionData>();
        }
        [Serializable] public class DropdownEvent : UnityEvent<int> { }

        OptionDataList m_Options = new OptionDataList();
        int m_Value;
        bool m_Shown;
        protected Dropdown() { }
        public RectTransform template { get; set; }
        public Text captionText { get; set; }
        public Image captionImage { get; set; }
        public Text itemText { get; set; }
        public Image itemImage { get; set; }
        public float alphaFadeSpeed { get; set; } = 0.15f;
        public DropdownEvent onValueChanged { get; set; } = new DropdownEvent();
        public List<OptionData> options { get => m_Options.options; set { m_Options.options = value; RefreshShownValue(); } }
        public bool IsExpanded => m_Shown;

        /// <summary>Clamped to the options; shows the chosen option and fires onValueChanged when it changed.</summary>
        public int value { get => m_Value; set => Set(value, true); }
        public void SetValueWithoutNotify(int input) => Set(input, false);
        void Set(int v, bool sendCallback)
        {
            if (Application.isPlaying && (v == m_Value || options.Count == 0)) return;
            m_Value = Mathf.Clamp(v, 0, options.Count - 1);
            RefreshShownValue();
            if (sendCallback) onValueChanged.Invoke(m_Value);
        }
        public void RefreshShownValue()
        {
            var data = options.Count > 0 && m_Value >= 0 && m_Value < options.Count ? options[m_Value] : new OptionData();
            if (captionText != null) captionText.text = data.text ?? "";
            if (captionImage != null) { captionImage.sprite = data.image; captionImage.enabled = captionImage.sprite != null; }
        }
        public void AddOptions(List<OptionData> opts) { options.AddRange(opts); RefreshShownValue(); }
        public void AddOptions(List<string> opts) { options.AddRange(opts.Select(s => new OptionData(s))); RefreshShownValue(); }
        public void AddOptions(List<Sprite> opts) { options.AddRange(opts.Select(s => new OptionData(s))); RefreshShownValue(); }
        public void ClearOptions() { options.Clear(); m_Value = 0; RefreshShownValue(); }

        protected override void Start() { base.Start(); RefreshShownValue(); }
        GameObject m_List;
        /// <summary>Builds the list as the engine does from the template: "Dropdown List/Item N", each with its label, choosing its option.</summary>
        public void Show()
        {
            if (!IsActive() || !IsInteractable() || m_Shown) return;
            m_Shown = true;
            // The template, item text, item image and alphaFadeSpeed are not used: each item is a
            // new object with a Text label and a Toggle. Unity clones the template and puts a
            // blocker behind the list.
            m_List = new GameObject("Dropdown List");
            m_List.transform.SetParent(transform, false);
            for (int i = 0; i < options.Count; i++)
            {
                int index = i;
                var item = new GameObject("Item " + i);
                item.transform.SetParent(m_List.transform, false);
                var label = new GameObject("Item Label").AddComponent<Text>();
                label.transform.SetParent(item.transform, false);
                label.text = options[i].text;
                var toggle = item.AddComponent<Toggle>();
                toggle.SetIsOnWithoutNotify(i == m_Value);
                toggle.onValueChanged.AddListener(on => { value = index; Hide(); });
            }
        }
        public void Hide()
        {
            m_Shown = false;
            // The list is destroyed at once; Unity fades it out over alphaFadeSpeed first.
            if (m_List != null) Destroy(m_List);
            m_List = null;
        }
        public virtual void OnPointerClick(PointerEventData eventData) => Show();
        public virtual void OnSubmit(BaseEventData eventData) => Show();
        public virtual void OnCancel(BaseEventData eventData) => Hide();
        protected override void OnDisable() { Hide(); base.OnDisable(); }
    }

    // ---- scrolling ---------------------------------------------------------------------
    public class ScrollRect : UIBehaviour, IInitializePotentialDragHandler, IBeginDragHandler, IEndDragHandler, IDragHandler, IScrollHandler
    {
        public enum MovementType { Unrestricted, Elastic, Clamped }
        public enum ScrollbarVisibility { Permanent, AutoHide, AutoHideAndExpandViewport }
        [Serializable] public class ScrollRectEvent : UnityEvent<Vector2> { }

        bool m_Dragging;
        Vector2 m_PrevPosition;
        Scrollbar m_HorizontalScrollbar, m_VerticalScrollbar;
        protected ScrollRect() { }
        public RectTransform content { get; set; }
        public RectTransform viewport { get; set; }
        public bool horizontal { get; set; } = true;
        public bool vertical { get; set; } = true;
        public MovementType movementType { get; set; } = MovementType.Elastic;
        public float elasticity { get; set; } = 0.1f;
        public bool inertia { get; set; } = true;
        public float decelerationRate { get; set; } = 0.135f;
        public float scrollSensitivity { get; set; } = 1f;
        public Vector2 velocity { get; set; }
        /// <summary>
        /// Visibility modes and spacing are only stored; Unity hides scrollbars and resizes the
        /// viewport for the AutoHide modes.
        /// </summary>
        public ScrollbarVisibility horizontalScrollbarVisibility { get; set; }
        public ScrollbarVisibility verticalScrollbarVisibility { get; set; }
        public float horizontalScrollbarSpacing { get; set; }
        public float verticalScrollbarSpacing { get; set; }
        public ScrollRectEvent onValueChanged { get; set; } = new ScrollRectEvent();
        public RectTransform viewRect => viewport != null ? viewport : transform as RectTransform;
        public Scrollbar horizontalScrollbar
        {
            get => m_HorizontalScrollbar;
            set { m_HorizontalScrollbar?.onValueChanged.RemoveListener(SetHorizontalNormalizedPosition); m_HorizontalScrollbar = value; m_HorizontalScrollbar?.onValueChanged.AddListener(SetHorizontalNormalizedPosition); }
        }
        public Scrollbar verticalScrollbar
        {
            get => m_VerticalScrollbar;
            set { m_VerticalScrollbar?.onValueChanged.RemoveListener(SetVerticalNormalizedPosition); m_VerticalScrollbar = value; m_VerticalScrollbar?.onValueChanged.AddListener(SetVerticalNormalizedPosition); }
        }

        /// <summary>The content's rect in the view's space.</summary>
        Bounds ContentBounds()
        {
            if (content == null || viewRect == null) return new Bounds();
            var corners = new Vector3[4];
            content.GetWorldCorners(corners);
            Vector3 min = viewRect.InverseTransformPoint(corners[0]), max = min;
            for (int i = 1; i < 4; i++) { var p = viewRect.InverseTransformPoint(corners[i]); min = Vector3.Min(min, p); max = Vector3.Max(max, p); }
            return new Bounds((min + max) * 0.5f, max - min);
        }
        Bounds ViewBounds() { var r = viewRect.rect; return new Bounds(r.center, r.size); }

        public Vector2 normalizedPosition
        {
            get => new Vector2(horizontalNormalizedPosition, verticalNormalizedPosition);
            set { SetNormalizedPosition(value.x, 0); SetNormalizedPosition(value.y, 1); }
        }
        public float horizontalNormalizedPosition { get => GetNormalizedPosition(0); set => SetNormalizedPosition(value, 0); }
        public float verticalNormalizedPosition { get => GetNormalizedPosition(1); set => SetNormalizedPosition(value, 1); }
        protected virtual void SetHorizontalNormalizedPosition(float value) => SetNormalizedPosition(value, 0);
        protected virtual void SetVerticalNormalizedPosition(float value) => SetNormalizedPosition(value, 1);

        /// <summary>0 shows the content's start (left, bottom), 1 its end (right, top).</summary>
        float GetNormalizedPosition(int axis)
        {
            if (content == null) return 0;
            var cb = ContentBounds(); var vb = ViewBounds();
            float hidden = cb.size[axis] - vb.size[axis];
            if (hidden <= 0) return vb.min[axis] > cb.min[axis] ? 1 : 0;
            return (vb.min[axis] - cb.min[axis]) / hidden;
        }
        /// <summary>Moves the content so the given part of it is in view, and fires onValueChanged.</summary>
        protected virtual void SetNormalizedPosition(float value, int axis)
        {
            if (content == null) return;
            var cb = ContentBounds(); var vb = ViewBounds();
            float hidden = cb.size[axis] - vb.size[axis];
            float offset = vb.min[axis] - value * hidden - cb.min[axis];
            if (Mathf.Abs(offset) <= 0.01f) return;
            var p = content.localPosition;
            p[axis] += offset;
            content.localPosition = p;
            velocity = new Vector2(axis == 0 ? 0 : velocity.x, axis == 1 ? 0 : velocity.y);
            ValueChanged();
        }
        void ValueChanged()
        {
            var n = normalizedPosition;
            m_HorizontalScrollbar?.SetValueWithoutNotify(n.x);
            m_VerticalScrollbar?.SetValueWithoutNotify(n.y);
            onValueChanged.Invoke(n);
        }
        /// <summary>Keeps the content inside the view when the movement is clamped.</summary>
        void Clamp()
        {
            // Elastic movement is clamped too, by a jump, and elasticity is never read; Unity lets
            // elastic content overshoot and springs it back over the elasticity time.
            if (content == null || movementType == MovementType.Unrestricted) return;
            var cb = ContentBounds(); var vb = ViewBounds();
            var p = content.localPosition;
            for (int axis = 0; axis < 2; axis++)
            {
                float d = 0;
                if (cb.size[axis] <= vb.size[axis]) d = vb.max[axis] - cb.max[axis];
                else if (cb.max[axis] < vb.max[axis]) d = vb.max[axis] - cb.max[axis];
                else if (cb.min[axis] > vb.min[axis]) d = vb.min[axis] - cb.min[axis];
                if (axis == 0 && !horizontal || axis == 1 && !vertical) continue;
                p[axis] += d;
            }
            content.localPosition = p;
        }
        public virtual void StopMovement() { velocity = Vector2.zero; }
        public virtual void OnInitializePotentialDrag(PointerEventData eventData) { velocity = Vector2.zero; }
        public virtual void OnBeginDrag(PointerEventData eventData)
        {
            if (eventData.button != PointerEventData.InputButton.Left || !IsActive()) return;
            m_Dragging = true;
            m_PrevPosition = content != null ? (Vector2)content.localPosition : Vector2.zero;
        }
        /// <summary>Moves the content with the pointer's delta along the axes that scroll.</summary>
        public virtual void OnDrag(PointerEventData eventData)
        {
            if (!m_Dragging || content == null || !IsActive()) return;
            var d = eventData.delta;
            if (!horizontal) d.x = 0;
            if (!vertical) d.y = 0;
            // The screen delta is added to localPosition with no conversion into the view's space;
            // Unity maps the pointer into the view's local space, so canvas scale is accounted
            // for.
            content.localPosition += new Vector3(d.x, d.y, 0);
            if (movementType == MovementType.Clamped) Clamp();
            // The last step over this frame's time, not smoothed over frames as in Unity's
            // ScrollRect.
            velocity = d / Mathf.Max(Time.unscaledDeltaTime, 0.0001f);
            ValueChanged();
        }
        public virtual void OnEndDrag(PointerEventData eventData)
        {
            if (eventData.button != PointerEventData.InputButton.Left) return;
            m_Dragging = false;
            if (movementType != MovementType.Unrestricted) { Clamp(); ValueChanged(); }
            if (!inertia) velocity = Vector2.zero;
        }
        public virtual void OnScroll(PointerEventData data)
        {
            if (!IsActive() || content == null) return;
            var d = data.scrollDelta; d.y *= -1;
            if (vertical && !horizontal) { if (Mathf.Abs(d.x) > Mathf.Abs(d.y)) d.y = d.x; d.x = 0; }
            if (horizontal && !vertical) { if (Mathf.Abs(d.y) > Mathf.Abs(d.x)) d.x = d.y; d.y = 0; }
            content.localPosition += new Vector3(d.x, d.y, 0) * scrollSensitivity;
            Clamp();
            ValueChanged();
        }
        /// <summary>Inertia: the content glides on after a drag, slowing by the deceleration rate.</summary>
        protected virtual void LateUpdate()
        {
            if (m_Dragging || content == null || velocity == Vector2.zero) return;
            float dt = Time.unscaledDeltaTime;
            var v = velocity * Mathf.Pow(decelerationRate, dt);
            if (v.magnitude < 1) v = Vector2.zero;
            velocity = v;
            if (v == Vector2.zero) return;
            content.localPosition += new Vector3(v.x, v.y, 0) * dt;
            Clamp();
            ValueChanged();
        }
        public void Rebuild(CanvasUpdate executing) { }
    }

    // ---- layout ------------------------------------------------------------------------
    public interface ILayoutElement
    {
        void CalculateLayoutInputHorizontal();
        void CalculateLayoutInputVertical();
        float minWidth { get; }
        float preferredWidth { get; }
        float flexibleWidth { get; }
        float minHeight { get; }
        float preferredHeight { get; }
        float flexibleHeight { get; }
        int layoutPriority { get; }
    }
    public interface ILayoutController { void SetLayoutHorizontal(); void SetLayoutVertical(); }
    public interface ILayoutGroup : ILayoutController { }
    public interface ILayoutSelfController : ILayoutController { }
    public interface ILayoutIgnorer { bool ignoreLayout { get; } }

    public class LayoutElement : UIBehaviour, ILayoutElement, ILayoutIgnorer
    {
        protected LayoutElement() { }
        public virtual bool ignoreLayout { get; set; }
        public virtual float minWidth { get; set; } = -1;
        public virtual float minHeight { get; set; } = -1;
        public virtual float preferredWidth { get; set; } = -1;
        public virtual float preferredHeight { get; set; } = -1;
        public virtual float flexibleWidth { get; set; } = -1;
        public virtual float flexibleHeight { get; set; } = -1;
        public virtual int layoutPriority { get; set; } = 1;
        public virtual void CalculateLayoutInputHorizontal() { }
        public virtual void CalculateLayoutInputVertical() { }
    }

    public static class LayoutUtility
    {
        /// <summary>The highest-priority layout element's value that is set (>= 0) wins; with none, the rect's size.</summary>
        static float Get(RectTransform rect, Func<ILayoutElement, float> pick, float fallback)
        {
            if (rect == null) return 0;
            float best = fallback; int prio = int.MinValue;
            foreach (var c in rect.GetComponents<Component>())
            {
                if (!(c is ILayoutElement e) || (c is Behaviour b && !b.isActiveAndEnabled)) continue;
                float v = pick(e);
                if (v < 0) continue;
                if (e.layoutPriority > prio) { best = v; prio = e.layoutPriority; }
                else if (e.layoutPriority == prio) best = Mathf.Max(best, v);
            }
            return best;
        }
        public static float GetPreferredWidth(RectTransform rect)
        {
            var g = rect?.GetComponent<LayoutGroup>();
            if (g != null && g.isActiveAndEnabled) { g.CalculateLayoutInputHorizontal(); return Mathf.Max(g.preferredWidth, Get(rect, e => e is LayoutGroup ? -1 : e.preferredWidth, 0)); }
            // With no layout element the rect's own size is the preferred size here; Unity gives 0
            // then, and never lets the preferred size fall below the min size.
            return Get(rect, e => e.preferredWidth, rect != null ? rect.sizeDelta.x : 0);
        }
        public static float GetPreferredHeight(RectTransform rect)
        {
            var g = rect?.GetComponent<LayoutGroup>();
            if (g != null && g.isActiveAndEnabled) { g.CalculateLayoutInputVertical(); return Mathf.Max(g.preferredHeight, Get(rect, e => e is LayoutGroup ? -1 : e.preferredHeight, 0)); }
            return Get(rect, e => e.preferredHeight, rect != null ? rect.sizeDelta.y : 0);
        }
        public static float GetMinWidth(RectTransform rect) => Get(rect, e => e.minWidth, 0);
        public static float GetMinHeight(RectTransform rect) => Get(rect, e => e.minHeight, 0);
        public static float GetFlexibleWidth(RectTransform rect) => Get(rect, e => e.flexibleWidth, 0);
        public static float GetFlexibleHeight(RectTransform rect) => Get(rect, e => e.flexibleHeight, 0);
        public static float GetPreferredSize(RectTransform rect, int axis) => axis == 0 ? GetPreferredWidth(rect) : GetPreferredHeight(rect);
        public static float GetMinSize(RectTransform rect, int axis) => axis == 0 ? GetMinWidth(rect) : GetMinHeight(rect);
        public static float GetFlexibleSize(RectTransform rect, int axis) => axis == 0 ? GetFlexibleWidth(rect) : GetFlexibleHeight(rect);
    }

    /// <summary>Lays out the children's rects; the engine does it before each render, here at LateUpdate or on demand.</summary>
    [DisallowMultipleComponent]
    public abstract class LayoutGroup : UIBehaviour, ILayoutElement, ILayoutGroup
    {
        protected LayoutGroup() { }
        public RectOffset padding { get; set; } = new RectOffset();
        public TextAnchor childAlignment { get; set; }
        protected RectTransform rectTransform => transform as RectTransform;
        protected List<RectTransform> rectChildren { get; } = new List<RectTransform>();
        protected Vector2 totalPreferred;
        public virtual float minWidth => 0;
        public virtual float preferredWidth => totalPreferred.x;
        public virtual float flexibleWidth => -1;
        public virtual float minHeight => 0;
        public virtual float preferredHeight => totalPreferred.y;
        public virtual float flexibleHeight => -1;
        public virtual int layoutPriority => 0;

        /// <summary>The active children that take part (no LayoutElement ignoring layout).</summary>
        protected void CollectChildren()
        {
            rectChildren.Clear();
            for (int i = 0; i < transform.childCount; i++)
            {
                var rt = transform.GetChild(i) as RectTransform;
                if (rt == null || !rt.gameObject.activeInHierarchy) continue;
                var ig = rt.GetComponent<ILayoutIgnorer>();
                if (ig != null && ig.ignoreLayout) continue;
                rectChildren.Add(rt);
            }
        }
        public virtual void CalculateLayoutInputHorizontal() => CollectChildren();
        public abstract void CalculateLayoutInputVertical();
        public abstract void SetLayoutHorizontal();
        public abstract void SetLayoutVertical();

        protected float GetStartOffset(int axis, float requiredSpaceWithoutPadding)
        {
            float required = requiredSpaceWithoutPadding + (axis == 0 ? padding.horizontal : padding.vertical);
            float available = rectTransform.rect.size[axis];
            float surplus = available - required;
            float align = axis == 0 ? ((int)childAlignment % 3) * 0.5f : ((int)childAlignment / 3) * 0.5f;
            return (axis == 0 ? padding.left : padding.top) + surplus * align;
        }
        /// <summary>Places the child at pos from the parent's top-left along the axis, with the given size.</summary>
        protected void SetChildAlongAxis(RectTransform rect, int axis, float pos, float size)
        {
            if (rect == null) return;
            var sd = rect.sizeDelta; sd[axis] = size; rect.sizeDelta = sd;
            var parent = rectTransform.rect;
            var p = rect.localPosition;
            // Anchors are left as they were and localPosition is set from the parent's rect, with
            // child scale ignored; Unity sets the child's anchors to the parent's top-left and
            // sets anchoredPosition.
            if (axis == 0) p.x = parent.xMin + pos + size * rect.pivot.x;
            else p.y = parent.yMax - pos - size * (1 - rect.pivot.y);
            rect.localPosition = p;
        }
        protected void SetChildAlongAxis(RectTransform rect, int axis, float pos)
        {
            if (rect == null) return;
            SetChildAlongAxis(rect, axis, pos, rect.sizeDelta[axis]);
        }
        /// <summary>
        /// Only the preferred total is kept; min and flexible totals are dropped, so the group
        /// reports min 0 and flexible -1, where Unity reports the totals it was given.
        /// </summary>
        protected void SetLayoutInputForAxis(float totalMin, float totalPreferredSize, float totalFlexible, int axis) { totalPreferred[axis] = totalPreferredSize; }
        /// <summary>Lays out now: sizes, then positions.</summary>
        public void Layout()
        {
            CalculateLayoutInputHorizontal(); SetLayoutHorizontal();
            CalculateLayoutInputVertical(); SetLayoutVertical();
        }
        int m_Signature;
        /// <summary>The engine lays out again when children come, go or resize: checked each frame here.</summary>
        protected virtual void LateUpdate()
        {
            int sig = 17;
            for (int i = 0; i < transform.childCount; i++)
            {
                var c = transform.GetChild(i);
                if (!c.gameObject.activeSelf) continue;
                sig = sig * 31 + c.GetInstanceID();
                if (c is RectTransform rt) sig = sig * 31 + rt.sizeDelta.GetHashCode();
            }
            sig = sig * 31 + rectTransform.sizeDelta.GetHashCode();
            if (sig == m_Signature) return;
            m_Signature = sig;
            Layout();
        }
        protected override void OnEnable() { base.OnEnable(); SetDirty(); }
        protected void SetDirty() { if (IsActive()) LayoutRebuilder.MarkLayoutForRebuild(rectTransform); }
    }

    public abstract class HorizontalOrVerticalLayoutGroup : LayoutGroup
    {
        public float spacing { get; set; }
        public bool childForceExpandWidth { get; set; } = true;
        public bool childForceExpandHeight { get; set; } = true;
        public bool childControlWidth { get; set; } = true;
        public bool childControlHeight { get; set; } = true;
        public bool childScaleWidth { get; set; }
        public bool childScaleHeight { get; set; }
        public bool reverseArrangement { get; set; }

        float ChildSize(RectTransform child, int axis, bool control)
            => control ? LayoutUtility.GetPreferredSize(child, axis) : child.sizeDelta[axis];

        protected void CalcAlongAxis(int axis, bool isVertical)
        {
            float pad = axis == 0 ? padding.horizontal : padding.vertical;
            bool control = axis == 0 ? childControlWidth : childControlHeight;
            bool alongOtherAxis = isVertical ^ (axis == 1);
            float total = 0;
            for (int i = 0; i < rectChildren.Count; i++)
            {
                float s = ChildSize(rectChildren[i], axis, control);
                if (alongOtherAxis) total = Mathf.Max(total, s);
                else total += s + (i > 0 ? spacing : 0);
            }
            SetLayoutInputForAxis(0, total + pad, -1, axis);
        }
        /// <summary>Stacks the children along the layout's axis with spacing; across it, aligns them.</summary>
        protected void SetChildrenAlongAxis(int axis, bool isVertical)
        {
            float size = rectTransform.rect.size[axis];
            bool control = axis == 0 ? childControlWidth : childControlHeight;
            bool expand = axis == 0 ? childForceExpandWidth : childForceExpandHeight;
            bool alongOtherAxis = isVertical ^ (axis == 1);
            float inner = size - (axis == 0 ? padding.horizontal : padding.vertical);
            var children = reverseArrangement ? Enumerable.Reverse(rectChildren).ToList() : rectChildren;
            if (alongOtherAxis)
            {
                foreach (var child in children)
                {
                    float s = control && expand ? inner : ChildSize(child, axis, control);
                    SetChildAlongAxis(child, axis, GetStartOffset(axis, s), s);
                }
                return;
            }
            float pos = GetStartOffset(axis, totalPreferred[axis] - (axis == 0 ? padding.horizontal : padding.vertical));
            foreach (var child in children)
            {
                // Force expand and flexible sizes are not used along the stacking axis: each child
                // gets its preferred size and spare room only shifts the row by alignment, where
                // Unity shares it among flexible children.
                float s = ChildSize(child, axis, control);
                SetChildAlongAxis(child, axis, pos, s);
                pos += s + spacing;
            }
        }
    }

    public class HorizontalLayoutGroup : HorizontalOrVerticalLayoutGroup
    {
        protected HorizontalLayoutGroup() { }
        public override void CalculateLayoutInputHorizontal() { base.CalculateLayoutInputHorizontal(); CalcAlongAxis(0, false); }
        public override void CalculateLayoutInputVertical() => CalcAlongAxis(1, false);
        public override void SetLayoutHorizontal() => SetChildrenAlongAxis(0, false);
        public override void SetLayoutVertical() => SetChildrenAlongAxis(1, false);
    }

    public class VerticalLayoutGroup : HorizontalOrVerticalLayoutGroup
    {
        protected VerticalLayoutGroup() { }
        public override void CalculateLayoutInputHorizontal() { base.CalculateLayoutInputHorizontal(); CalcAlongAxis(0, true); }
        public override void CalculateLayoutInputVertical() => CalcAlongAxis(1, true);
        public override void SetLayoutHorizontal() => SetChildrenAlongAxis(0, true);
        public override void SetLayoutVertical() => SetChildrenAlongAxis(1, true);
    }

    public class GridLayoutGroup : LayoutGroup
    {
        public enum Corner { UpperLeft, UpperRight, LowerLeft, LowerRight }
        public enum Axis { Horizontal, Vertical }
        public enum Constraint { Flexible, FixedColumnCount, FixedRowCount }
        protected GridLayoutGroup() { }
        public Corner startCorner { get; set; }
        public Axis startAxis { get; set; }
        public Vector2 cellSize { get; set; } = new Vector2(100, 100);
        public Vector2 spacing { get; set; }
        public Constraint constraint { get; set; }
        int m_ConstraintCount = 2;
        public int constraintCount { get => m_ConstraintCount; set => m_ConstraintCount = Math.Max(1, value); }

        /// <summary>Columns and rows for the children: fixed by the constraint, else as many columns as fit the width.</summary>
        void Grid(out int cols, out int rows)
        {
            int n = rectChildren.Count;
            if (constraint == Constraint.FixedColumnCount) { cols = constraintCount; rows = Mathf.CeilToInt(n / (float)cols); }
            else if (constraint == Constraint.FixedRowCount) { rows = constraintCount; cols = Mathf.CeilToInt(n / (float)rows); }
            else
            {
                float width = rectTransform.rect.width;
                cols = Math.Max(1, Mathf.FloorToInt((width - padding.horizontal + spacing.x + 0.001f) / (cellSize.x + spacing.x)));
                if (startAxis == Axis.Vertical)
                {
                    float height = rectTransform.rect.height;
                    rows = Math.Max(1, Mathf.FloorToInt((height - padding.vertical + spacing.y + 0.001f) / (cellSize.y + spacing.y)));
                    cols = Mathf.CeilToInt(n / (float)rows);
                }
                else rows = Mathf.CeilToInt(n / (float)cols);
            }
            cols = Math.Max(cols, 0); rows = Math.Max(rows, 0);
        }
        public override void CalculateLayoutInputHorizontal()
        {
            base.CalculateLayoutInputHorizontal();
            Grid(out int cols, out _);
            // With the flexible constraint the preferred width uses the columns that fit the
            // current width; Unity's prefers about the square root of the child count as columns.
            SetLayoutInputForAxis(0, padding.horizontal + cols * cellSize.x + Math.Max(0, cols - 1) * spacing.x, -1, 0);
        }
        public override void CalculateLayoutInputVertical()
        {
            Grid(out _, out int rows);
            SetLayoutInputForAxis(0, padding.vertical + rows * cellSize.y + Math.Max(0, rows - 1) * spacing.y, -1, 1);
        }
        public override void SetLayoutHorizontal() => SetCells(0);
        public override void SetLayoutVertical() => SetCells(1);
        void SetCells(int axis)
        {
            Grid(out int cols, out int rows);
            int perLine = startAxis == Axis.Horizontal ? Math.Max(cols, 1) : Math.Max(rows, 1);
            int usedCols = Math.Min(cols, startAxis == Axis.Horizontal ? rectChildren.Count : cols);
            int usedRows = Math.Min(rows, startAxis == Axis.Vertical ? rectChildren.Count : rows);
            float start = axis == 0 ? GetStartOffset(0, usedCols * cellSize.x + Math.Max(0, usedCols - 1) * spacing.x)
                                    : GetStartOffset(1, usedRows * cellSize.y + Math.Max(0, usedRows - 1) * spacing.y);
            for (int i = 0; i < rectChildren.Count; i++)
            {
                int x = startAxis == Axis.Horizontal ? i % perLine : i / perLine;
                int y = startAxis == Axis.Horizontal ? i / perLine : i % perLine;
                if (startCorner == Corner.UpperRight || startCorner == Corner.LowerRight) x = usedCols - 1 - x;
                if (startCorner == Corner.LowerLeft || startCorner == Corner.LowerRight) y = usedRows - 1 - y;
                if (axis == 0) SetChildAlongAxis(rectChildren[i], 0, start + (cellSize.x + spacing.x) * x, cellSize.x);
                else SetChildAlongAxis(rectChildren[i], 1, start + (cellSize.y + spacing.y) * y, cellSize.y);
            }
        }
    }

    /// <summary>Sizes its own rect to its preferred size (from its layout group or text) on the axes that ask for it.</summary>
    [RequireComponent(typeof(RectTransform))]
    public class ContentSizeFitter : UIBehaviour, ILayoutSelfController
    {
        public enum FitMode { Unconstrained, MinSize, PreferredSize }
        protected ContentSizeFitter() { }
        public FitMode horizontalFit { get; set; }
        public FitMode verticalFit { get; set; }
        void Fit(int axis)
        {
            var fit = axis == 0 ? horizontalFit : verticalFit;
            var rt = transform as RectTransform;
            if (fit == FitMode.Unconstrained || rt == null) return;
            float size = fit == FitMode.MinSize ? LayoutUtility.GetMinSize(rt, axis) : LayoutUtility.GetPreferredSize(rt, axis);
            rt.SetSizeWithCurrentAnchors((RectTransform.Axis)axis, size);
        }
        public virtual void SetLayoutHorizontal() => Fit(0);
        public virtual void SetLayoutVertical() => Fit(1);
        /// <summary>
        /// Fits every frame here; Unity refits only when the layout is marked for rebuild.
        /// </summary>
        protected virtual void LateUpdate() { SetLayoutHorizontal(); SetLayoutVertical(); }
    }

    public class AspectRatioFitter : UIBehaviour, ILayoutSelfController
    {
        public enum AspectMode { None, WidthControlsHeight, HeightControlsWidth, FitInParent, EnvelopeParent }
        public AspectMode aspectMode { get; set; }
        public float aspectRatio { get; set; } = 1;
        /// <summary>
        /// Both do nothing, so no aspect mode resizes the rect; Unity's fitter sizes it from the
        /// aspect ratio and its parent.
        /// </summary>
        public virtual void SetLayoutHorizontal() { }
        public virtual void SetLayoutVertical() { }
    }

    public static class LayoutRebuilder
    {
        /// <summary>Lays out the rect and everything under it now: size fitters and groups, children first.</summary>
        public static void ForceRebuildLayoutImmediate(RectTransform layoutRoot)
        {
            if (layoutRoot == null) return;
            // Children are laid out before their parent, and groups run again after the size
            // fitters; Unity computes sizes from the leaves up, then places rects from the root
            // down.
            foreach (Transform child in layoutRoot)
                if (child is RectTransform rt && child.gameObject.activeInHierarchy) ForceRebuildLayoutImmediate(rt);
            foreach (var g in layoutRoot.GetComponents<LayoutGroup>()) if (g.isActiveAndEnabled) g.Layout();
            foreach (var f in layoutRoot.GetComponents<ContentSizeFitter>()) if (f.isActiveAndEnabled) { f.SetLayoutHorizontal(); f.SetLayoutVertical(); }
            foreach (var g in layoutRoot.GetComponents<LayoutGroup>()) if (g.isActiveAndEnabled) g.Layout();
        }
        /// <summary>The engine rebuilds marked layouts before rendering; here at the end of the frame.</summary>
        public static void MarkLayoutForRebuild(RectTransform rect)
        {
            if (rect == null) return;
            EngineLoop.AtEndOfFrame(() => { if (rect != null) ForceRebuildLayoutImmediate(rect); });
        }
    }
}

namespace UnityEngine
{
    [Serializable]
    public partial class RectOffset
    {
        public int left { get; set; }
        public int right { get; set; }
        public int top { get; set; }
        public int bottom { get; set; }
        public RectOffset() { }
        public RectOffset(int left, int right, int top, int bottom) { this.left = left; this.right = right; this.top = top; this.bottom = bottom; }
        public int horizontal => left + right;
        public int vertical => top + bottom;
        public Rect Add(Rect rect) => new Rect(rect.x - left, rect.y - bottom, rect.width + horizontal, rect.height + vertical);
        public Rect Remove(Rect rect) => new Rect(rect.x + left, rect.y + bottom, rect.width - horizontal, rect.height - vertical);
    }
}
