/*
 * Serializable quest title payload: title text, type string and display icon.
 */
using UnityEngine;

[System.Serializable]
public class QuestTitleInfo
{
    public string questTitle;
    public string questType;
    public Sprite displayIcon;
}
