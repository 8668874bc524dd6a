using UnityEngine;
using UnityEngine.UI;

namespace Gardaro.Core
{
    public static class TransformExtensions
    {
        /// <summary>
        /// Counts the direct children whose own GameObject is active.
        /// </summary>
        public static int GetActiveChildCount(this Transform transform)
        {
            int count = 0;
            for (int i = 0; i < transform.childCount; i++)
            {
                if (transform.GetChild(i).gameObject.activeSelf)
                {
                    count++;
                }
            }
            return count;
        }
    }

    public static class GraphicExtensions
    {
        /// <summary>
        /// Changes only the alpha of the image's colour.
        /// </summary>
        public static void SetAlpha(this Image image, float alpha)
        {
            var color = image.color;
            color.a = alpha;
            image.color = color;
        }

        public static void SetAlpha(this RawImage image, float alpha)
        {
            var color = image.color;
            color.a = alpha;
            image.color = color;
        }
    }
}
