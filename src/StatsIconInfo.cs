/*
 * Maps a stats icon type to its sprite, colour and sheet tag.
 */
using UnityEngine;

[System.Serializable]
public class StatsIconInfo
{
    public StatsIconType iconType;
    public Sprite displaySprite;
    public Color color;
    public string spriteSheetTag;
}
