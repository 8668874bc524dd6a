/*
 * Serializable dialogue payload in which the speaker object, name, name color and beep voice are
 * set at runtime through setters, while height, lines and choices are authored fields.
 * GetContentStep turns one authored line into display text by translating it, filling its
 * parameters and swapping sprite tags, while GetLine returns the raw line.
 */
using System;
using ProjectStar.Localization;
using TMPro;
using UnityEngine;

[System.Serializable]
public class DialogueInfo
{
    //  Using all these setters / getters is to prevent this class from being serialized
    //  This will be set by the display request event (all splashes go through event)
    public GameObject speakerGO { get; private set; }
    public string speakerName { get; private set; }
    public Color speakerNameColor { get; private set; }
    public SoundData dialogBeepVoice { get; private set; }
    
    public void SetCustomDialogBeepVoice(SoundData voice)
    {
        this.dialogBeepVoice = voice;
    }
    
    public void SetSpeaker(GameObject speakerGOValue)
    {
        this.speakerGO = speakerGOValue;
    }
    
    public void SetSpeakerName(string name, Color speakerNameColorValue)
    {
        this.speakerName = name;
        this.speakerNameColor = speakerNameColorValue;
    }
    
    public float attachedHeight = 1f;
    public Line[] contentTable = new Line[1];
    public DialogueChoiceInfo[] dialogueChoices = Array.Empty<DialogueChoiceInfo>();

    /// <summary>
    /// An index outside contentTable, including a negative one, returns an empty string instead of
    /// throwing.
    /// </summary>
    public string GetContentStep(int index)
    {
        if (index >= 0 && index < contentTable.Length)
        {
            Line content = contentTable[index];
            
            var translatedContent = content.content;
            
            // The authored content is the fallback, so a missing translation still shows the raw
            // text; translating before formatting means the translated string's placeholders are
            // the ones filled.
            translatedContent = LocalizationTools.TranslateOrDefault(content.translateID, translatedContent);
            
            if (content.parameters != null && content.parameters.Length > 0)
            {
                // Formatting runs only when parameters exist, so braces in a plain line are never
                // parsed as placeholders.
                translatedContent = string.Format(translatedContent, content.parameters);
            }

            // Sprite tags are replaced last, so tags that arrive through parameters are replaced
            // too.
            translatedContent = RichTextSpriteHelper.ReplaceRichTextSpriteTagsAllPlayers(translatedContent);
            return translatedContent;
        }
        else
            return String.Empty;
    }

    /// <summary>
    /// Returns null, not an exception, for an index outside contentTable.
    /// </summary>
    public Line GetLine(int index)
    {
        if (index >= 0 && index < contentTable.Length)
        {
            return contentTable[index];
        }
        return null;
    }
}
