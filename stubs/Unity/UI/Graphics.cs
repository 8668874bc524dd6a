// Stand-in for UnityEngine.UI graphics (Graphic, Image, RawImage, Mask, effects): they keep their state; nothing is drawn.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public abstract class Graphic : UIBehaviour
    {
        [SerializeField] protected Color m_Color = Color.white;
        [SerializeField] protected Material m_Material;
        public bool raycastTarget = true;

        public virtual Color color { get => m_Color; set => m_Color = value; }
        public virtual Material material { get => m_Material; set => m_Material = value; }
        public virtual Material materialForRendering => material;
        public RectTransform rectTransform => transform as RectTransform;
        public Canvas canvas => GetComponentInParent<Canvas>();
        public CanvasRenderer canvasRenderer => GetComponent<CanvasRenderer>() ?? gameObject.AddComponent<CanvasRenderer>();

        /// <summary>No fade is animated: the alpha or colour is applied at once.</summary>
        public virtual void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale) => canvasRenderer.SetAlpha(alpha);
        public virtual void CrossFadeColor(Color targetColor, float duration, bool ignoreTimeScale, bool useAlpha) => canvasRenderer.SetColor(targetColor);
        public virtual void SetAllDirty() { }
        public virtual void SetVerticesDirty() { }
        public virtual void SetMaterialDirty() { }
        public virtual void SetNativeSize() { }
    }

    public abstract class MaskableGraphic : Graphic
    {
        public bool maskable = true;
    }

    public class Image : MaskableGraphic
    {
        public enum Type { Simple, Sliced, Tiled, Filled }
        public enum FillMethod { Horizontal, Vertical, Radial90, Radial180, Radial360 }

        [SerializeField] Sprite m_Sprite;
        [SerializeField] float m_FillAmount = 1f;
        public Type type;
        public FillMethod fillMethod;
        public int fillOrigin;
        public bool fillClockwise = true;
        public bool preserveAspect;
        public Sprite overrideSprite;

        public Sprite sprite { get => m_Sprite; set => m_Sprite = value; }
        public float fillAmount { get => m_FillAmount; set => m_FillAmount = Mathf.Clamp01(value); }

        public override void SetNativeSize()
        {
            var shown = overrideSprite != null ? overrideSprite : sprite;
            if (shown != null && rectTransform != null) rectTransform.sizeDelta = shown.rect.size;
        }
    }

    public class RawImage : MaskableGraphic
    {
        public Texture texture;
        public Rect uvRect = new Rect(0, 0, 1, 1);

        public override void SetNativeSize()
        {
            if (texture != null && rectTransform != null) rectTransform.sizeDelta = new Vector2(texture.width, texture.height);
        }
    }

    public class Mask : UIBehaviour
    {
        public bool showMaskGraphic = true;
    }

    public class RectMask2D : UIBehaviour { }

    public abstract class BaseMeshEffect : UIBehaviour { }

    public class Shadow : BaseMeshEffect
    {
        public Color effectColor = new Color(0f, 0f, 0f, 0.5f);
        public Vector2 effectDistance = new Vector2(1f, -1f);
        public bool useGraphicAlpha = true;
    }

    public class Outline : Shadow { }
}
