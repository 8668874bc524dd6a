/*
 * Icon sprite plus a 2D offset for a world UI button.
 */
using UnityEngine;

[System.Serializable]
public class WorldUIButtonIconInfo
{
    public Sprite icon;
    public Vector2 offset;
}
