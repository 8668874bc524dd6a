using System;
using System.Collections.Generic;

namespace RTLTMPro
{

    /// <summary>
    /// Maps general letters to their isolated forms.
    /// </summary>
    public static class GlyphTable
    {
        /// <summary>
        /// Should serve as the fastest way to retrieve isolated letters, if there is no processing to be made.
        /// </summary>
        private static readonly Dictionary<char, char> MapList;

        static GlyphTable()
        {

            // Create a list with all possible isolated letters
            var stringIsolatedLetters = Enum.GetNames(typeof(IsolatedLetters));

            // Initialize once
            MapList = new Dictionary<char, char>(stringIsolatedLetters.Length);

            // Add to the list Ig and Iz letters
            foreach (string c in stringIsolatedLetters)
            {
                // Every name in IsolatedLetters must also exist in GeneralLetters, or Enum.Parse
                // throws, and two names with the same general value make Add throw.
                MapList.Add((char) (int) Enum.Parse(typeof(GeneralLetters), c), (char) (int) Enum.Parse(typeof(IsolatedLetters), c));
            }
        }

        /// <summary>
        /// Should return the appropriate letter based on the given number
        /// </summary>
        /// <param name="toBeConverted">String or char to be converted</param>
        /// <returns>Converted letter</returns>
        public static char Convert(char toBeConverted)
        {
            // Characters with no mapping are returned unchanged.
            return MapList.TryGetValue(toBeConverted, out char c) ? c : toBeConverted;
        }
    }
}
