// Stand-in for PlayMaker's string helpers (HutongGames.PlayMaker.StringUtils).
using System.Text;

namespace HutongGames.PlayMaker
{
    public static class StringUtils
    {
        /// <summary>"MoveUnitToLocation" gives "Move Unit To Location".</summary>
        public static string SplitCamelCase(string text)
        {
            if (string.IsNullOrEmpty(text)) return text;
            var sb = new StringBuilder(text.Length + 8);
            for (int i = 0; i < text.Length; i++)
            {
                char c = text[i];
                if (i > 0 && char.IsUpper(c) && (char.IsLower(text[i - 1]) || (i + 1 < text.Length && char.IsLower(text[i + 1]) && char.IsUpper(text[i - 1]))))
                    sb.Append(' ');
                sb.Append(c);
            }
            return sb.ToString();
        }
    }
}
