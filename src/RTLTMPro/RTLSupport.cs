// Stand-in for RTL TextMesh Pro's RTLSupport: letters are put in their isolated forms through GlyphTable.
using System.Text;

namespace RTLTMPro
{
    public static class RTLSupport
    {
        /// <summary>Each letter with a glyph entry is put in its isolated form; tags and other characters are left as they are.</summary>
        public static string FixRTL(string input, bool fixTextTags)
        {
            var output = new StringBuilder(input.Length);
            foreach (var c in input) output.Append(GlyphTable.Convert(c));
            return output.ToString();
        }
    }
}
