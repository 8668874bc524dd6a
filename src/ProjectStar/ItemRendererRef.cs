/*
 * Holds a public SpriteRenderer reference on a GameObject, assignable from the Inspector.
 */
using UnityEngine;

namespace ProjectStar
{
    public class ItemRendererRef : MonoBehaviour
    {
        public SpriteRenderer renderer;
    }
}
