/*
 * Finds the animation asset with the largest animDuration in a collection.
 */
using System.Collections.Generic;

namespace ProjectStar.UI
{
    public static class UIAnimHelper
    {
        #region method

        public static UIAnimBase GetLongestPlayingAnim(IEnumerable<UIAnimBase> input)
        {
            UIAnimBase longestAnim = null;
            float longestDuration = 0;

            foreach (var anim in input)
            {
                // The strict comparison keeps the first of several tied assets. An empty input, or
                // one where every duration is zero or less, returns null.
                if (anim.animDuration > longestDuration)
                {
                    longestDuration = anim.animDuration;
                    longestAnim = anim;
                }
            }

            return longestAnim;
        }
        #endregion
    }
}
