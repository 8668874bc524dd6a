using UnityEngine;
public static class EnemyBehaviourHelper
{
    /// <summary>
    /// Depth-first search for a child by name, ignoring case; it returns the first match, or null
    /// when there is none.
    /// </summary>
    public static Transform FindTransformChild(Transform parentTransform, string name)
    {
        Transform outTransform = null;
        foreach (Transform child in parentTransform)
        {
            if (child.name.ToUpper() == name.ToUpper())
            {
                outTransform = child;
                return outTransform;
            }
            else if (child.childCount > 0)
            {
                // Searches for the game object in the children of each child.
                outTransform = FindTransformChild(child, name);
                // If it's found a match it doesn't carry on searching.
                if (outTransform)
                {
                    return outTransform;
                }
            }
        }

        return outTransform;
    }

    public static void SetDirtyAndRepaint(Object target)
    {}
}
