/*
 * Parses a hex colour string and, when it parses, tints the nearest parent SpriteRendererTinter
 * immediately; invalid strings are ignored.
 */
using UnityEngine;

namespace ProjectStar.Animations
{
    public class DebugAnimationEventBehaviour : MonoBehaviour
    {
        public void Debug_SetColor(string hex)
        {
            if (UnityEngine.ColorUtility.TryParseHtmlString(hex, out var color))
            {
                GetComponentInParent<SpriteRendererTinter>().ApplyTintImmediate(color);
            }
        }
    }
}
