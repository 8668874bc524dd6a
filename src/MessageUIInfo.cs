/*
 * Serializable message payload: sprite, content line, prompt options, flags, mouse input
 * permission and an initiator player ID defaulting to -1.
 */
using ProjectStar;
using UnityEngine;

[System.Serializable]
public class MessageUIInfo
{
    public Sprite displaySprite;
    public Line contentMessage;
    public bool showChoicePrompts = false;
    public bool showOnlyCancelPrompt = false;
    public MewGameFlags mewGameFlags;
    public bool allowMouseInput = true;
    public int initiatorPlayerID = -1;
}
