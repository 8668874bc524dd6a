/*
 * Serializable pairing of a dialogue choice type with its displayed line.
 */
using UnityEngine;

[System.Serializable]
public class DialogueChoiceInfo
{
    public DialogueChoiceType choiceType;
    public Line displayMessage;
}
