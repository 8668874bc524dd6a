/*
 * Quest log message tied to a set of keys, with localization hooks. A term is built from the
 * category and the asset name, then used to export the text and to pull a translated message back
 * in.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using ProjectStar.Localization;

[System.Serializable]
public class QuestLogData : ScriptableObject, ILocalizableData
{
    public List<KeyData> keys = new List<KeyData>();

    [TextArea] public string displayMessage;
    public string displayMessageTerm;

    public void GenerateLocalizedTerm(string category)
    {
        if (!string.IsNullOrEmpty(displayMessageTerm)) return;

        if (string.IsNullOrEmpty(displayMessage)) return;

        // Runs only when there is text and no term yet. Example: category "QuestLog" and asset
        // "Intro" give "QuestLog/Intro".
        displayMessageTerm = category + '/' + this.name;
    }

    public void UpdateLocalizedContents(IDictionary<string, string> collection)
    {
        if (string.IsNullOrEmpty(displayMessageTerm)) return;

        if (collection.TryGetValue(displayMessageTerm, out string resultDisplayMessage))
        {
            displayMessage = resultDisplayMessage;
        }
    }

    public void GetLocalizedData(IList<LocalizedString> localizedStrings)
    {
        if (string.IsNullOrEmpty(displayMessageTerm)) return;

        localizedStrings.Add(new LocalizedString(displayMessageTerm, displayMessage));
    }

    public void RemoveGeneratedTerm()
    {
        // After clearing, the next GenerateLocalizedTerm call builds the term again.
        displayMessageTerm = String.Empty;
    }
}
