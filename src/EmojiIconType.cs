using UnityEngine;

/// <summary>
/// Icon shown above a character.
/// </summary>
public enum EmojiIconType
{
    None,
    InCombat, // draw sword
}
