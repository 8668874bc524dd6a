// Stand-in for TextMesh Pro (TMPro): text components keep their text and settings and lay out a plain per-character text info; nothing is drawn.
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;

namespace TMPro
{
    public enum TextAlignmentOptions
    {
        TopLeft, Top, TopRight, Left, Center, Right, BottomLeft, Bottom, BottomRight,
        MidlineLeft, Midline, MidlineRight, BaselineLeft, Baseline, BaselineRight, Justified, Flush
    }

    public class TMP_Asset : ScriptableObject { }

    public class TMP_FontAsset : TMP_Asset
    {
        public List<TMP_FontAsset> fallbackFontAssetTable = new List<TMP_FontAsset>();
    }

    public class TMP_SpriteAsset : TMP_Asset { }

    public class TMP_ColorGradient : ScriptableObject
    {
        public Color topLeft = Color.white, topRight = Color.white, bottomLeft = Color.white, bottomRight = Color.white;
    }

    public static class ShaderUtilities
    {
        public static readonly int ID_OutlineWidth = Shader.PropertyToID("_OutlineWidth");
    }

    public struct TMP_CharacterInfo
    {
        public char character;
        public int index, vertexIndex, materialReferenceIndex;
        public bool isVisible;
    }

    public struct TMP_MeshInfo
    {
        public Mesh mesh;
        public Vector3[] vertices;
    }

    public class TMP_TextInfo
    {
        public int characterCount;
        public TMP_CharacterInfo[] characterInfo = new TMP_CharacterInfo[0];
        public TMP_MeshInfo[] meshInfo = { new TMP_MeshInfo { mesh = new Mesh(), vertices = new Vector3[0] } };

        public void ClearMeshInfo(bool updateMesh)
        {
            // updateMesh is ignored; only the vertex arrays are zeroed.
            for (int i = 0; i < meshInfo.Length; i++) System.Array.Clear(meshInfo[i].vertices, 0, meshInfo[i].vertices.Length);
        }
    }

    /// <summary>The common text component: the parsed text is the text with its rich-text tags taken out.</summary>
    public abstract class TMP_Text : MaskableGraphic
    {
        static readonly Regex richTextTag = new Regex("<[^<>]*>");

        [SerializeField] protected string m_text = "";
        public TMP_FontAsset font;
        public float fontSize = 36;
        public TextAlignmentOptions alignment = TextAlignmentOptions.TopLeft;
        public float characterSpacing;
        public bool isRightToLeftText;
        public TMP_ColorGradient colorGradientPreset;
        public int maxVisibleCharacters = 99999;
        public bool havePropertiesChanged { get; set; }
        public TMP_TextInfo textInfo { get; } = new TMP_TextInfo();
        public Material fontMaterial => fontMaterialInstance ?? (fontMaterialInstance = new Material(Shader.Find("TextMeshPro/Distance Field")));
        Material fontMaterialInstance;
        /// <summary>
        /// This shares one field with fontMaterial, so both give the same material; in TextMesh Pro
        /// fontMaterial is a per-object copy of the shared one.
        /// </summary>
        public Material fontSharedMaterial { get => fontMaterialInstance; set => fontMaterialInstance = value; }

        public virtual string text
        {
            get => m_text;
            set { if (m_text == value) return; m_text = value ?? ""; havePropertiesChanged = true; }
        }

        public float alpha
        {
            get => color.a;
            set { var c = color; c.a = value; color = c; }
        }

        public string GetParsedText() => richTextTag.Replace(m_text, "");

        /// <summary>Rough size of the parsed text: half the font size per character of the longest line, one font size per line.</summary>
        public float preferredWidth
        {
            get { float longest = 0; foreach (var line in GetParsedText().Split('\n')) longest = Mathf.Max(longest, line.Length); return longest * fontSize * 0.5f; }
        }

        public float preferredHeight => GetParsedText().Split('\n').Length * fontSize;

        /// <summary>Rebuilds the text info: one character entry and four vertices per parsed character.</summary>
        public virtual void ForceMeshUpdate(bool ignoreActiveState = false, bool forceTextReparsing = false)
        {
            var parsed = GetParsedText();
            textInfo.characterCount = parsed.Length;
            textInfo.characterInfo = new TMP_CharacterInfo[parsed.Length];
            for (int i = 0; i < parsed.Length; i++)
                textInfo.characterInfo[i] = new TMP_CharacterInfo { character = parsed[i], index = i, vertexIndex = i * 4, isVisible = !char.IsWhiteSpace(parsed[i]) };
            textInfo.meshInfo[0].vertices = new Vector3[parsed.Length * 4];
            havePropertiesChanged = false;
        }

        public TMP_TextInfo GetTextInfo(string text)
        {
            this.text = text;
            ForceMeshUpdate();
            return textInfo;
        }

        /// <summary>
        /// Does nothing here; TextMesh Pro pushes the mesh to its renderer.
        /// </summary>
        public virtual void UpdateGeometry(Mesh mesh, int index) { }
    }

    public class TextMeshProUGUI : TMP_Text { }

    public class TextMeshPro : TMP_Text
    {
        public new Renderer renderer => GetComponent<Renderer>() ?? gameObject.AddComponent<MeshRenderer>();
    }

    public class TMP_SubMeshUI : MaskableGraphic { }
}
