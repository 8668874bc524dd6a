using UnityEngine;

namespace ProjectStar
{
    /// <summary>
    /// Each frame after movement, the shadow is pinned to ground height zero while following the
    /// object in x and z.
    /// </summary>
    public class CollectibleShadowBehaviour : MonoBehaviour
    {
        // Update is called once per frame
        void LateUpdate()
        {
            transform.position = new Vector3(transform.position.x, 0f, transform.position.z);
        }
    }
}
