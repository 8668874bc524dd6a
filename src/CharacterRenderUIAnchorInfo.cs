/*
 * Groups a character render's RectTransform with an anchored position and size, serializable for
 * the Inspector.
 */
using UnityEngine;

[System.Serializable]
public struct CharacterRenderUIAnchorInfo
{
    public RectTransform characterRenderTransform;

    [Header("Only applies to Normal State and is ignored in DummyCharacterState")]
    public Vector3 anchoredPosition;
    public Vector2 anchoredSize;
}
