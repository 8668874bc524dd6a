// Stand-in for UnityEngine.UI graphics (Graphic, Image, RawImage): they keep their state; nothing is drawn.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public abstract class Graphic : UIBehaviour
    {
        [SerializeField] protected Color m_Color = Color.white;
        [SerializeField] protected Material m_Material;

        public virtual Color color { get => m_Color; set => m_Color = value; }
        static Material s_DefaultMaterial;

        /// <summary>Its own material, else the shared default UI material.</summary>
        public virtual Material material
        {
            get => m_Material != null ? m_Material : defaultMaterial;
            set => m_Material = value;
        }
        public virtual Material defaultMaterial => s_DefaultMaterial ?? (s_DefaultMaterial = new Material(Shader.Find("UI/Default")));
        public virtual Material materialForRendering => material;
        public RectTransform rectTransform => transform as RectTransform;
        public virtual void SetNativeSize() { }
    }

    public abstract class MaskableGraphic : Graphic { }

    public class Image : MaskableGraphic
    {
        [SerializeField] float m_FillAmount = 1f;
        public Sprite sprite;

        public float fillAmount { get => m_FillAmount; set => m_FillAmount = Mathf.Clamp01(value); }

        /// <summary>Sizes the rect to the sprite's pixel size.</summary>
        public override void SetNativeSize()
        {
            // This stub only sets sizeDelta. Unity also sets anchorMax to anchorMin, so stretched
            // anchors end up sized differently here.
            if (sprite != null && rectTransform != null) rectTransform.sizeDelta = sprite.rect.size;
        }
    }

    public class RawImage : MaskableGraphic
    {
        public Texture texture;

        public override void SetNativeSize()
        {
            if (texture != null && rectTransform != null) rectTransform.sizeDelta = new Vector2(texture.width, texture.height);
        }
    }
}
