/*
 * Holds the keybinding setup: the Rewired actions players may remap, groups of actions tied to a
 * remapped action, and keys that are prohibited or kept as backups. Remapping code asks it whether
 * a key is prohibited and uses it to turn world action ids into Rewired action ids. It also feeds
 * the remappable actions into localization. Terms are built from the stored label text, texts are
 * read back by term, and terms can be cleared again.
 */
using Rewired;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

using ProjectStar.Localization;
using RewiredConsts;

[Serializable]
public class InputActionGroupItem 
{
    [ActionIdProperty(typeof(RewiredConsts.Action))]
    public int modifiedActionId;

    [ActionIdProperty(typeof(RewiredConsts.Action))]
    public int[] actionGroupIds;
}

public class KeybindConfig : ScriptableObject, ILocalizableData, IOverrideLocalizableDataCategory
{
    [Serializable]
    public class InputActionGroupContainer : SerializableKeyedCollection<int, InputActionGroupItem>
    {
        /// <summary>
        /// Groups are keyed by the action they modify, and RetrieveInputActionGroup looks them up
        /// by that id.
        /// </summary>
        protected override int GetKeyForItem(InputActionGroupItem item)
        {
            return item.modifiedActionId;
        }
    }

    [HideInInspector]
    public char[] posAxisTrimEnd = new char[] { ' ', '+' };

    public string localizationAppendName = "KeyBindLocalizationTable";

    [SerializeField]
    private List<InputActionDataItem> modifiableInputActions;
    public IEnumerable<InputActionDataItem> ModifiableInputActions { get => modifiableInputActions; private set { } }

    [SerializeField]
    private InputActionGroupContainer actionGroups;

    [SerializeField]
    private SerializableHashSet<KeyCode> prohibitedKeys;

    [SerializeField]
    private SerializableHashSet<KeyCode> backupKeys;

    /// <summary>
    /// Keyname indicator to check if it's a mouse button for the prohibited key check 
    /// </summary>
    const string MOUSE_BUTTON_INDICATOR = "Mouse Button"; 

    // ------------------------
    public bool RetrieveInputActionGroup(int actionIdToFind, out InputActionGroupItem results)
    {
        // Returns false when no group is registered for actionIdToFind.
        return actionGroups.TryGetValue(actionIdToFind, out results);
    }

    public bool IsProhibitedMapKeys(string keyName, KeyCode keyCode)
    {
        // If we have it as a keyname, treat it as mouse button, and also are our last char of our keyname contains a number higher than 5
        // We want to filter it so we can assign it to other inputs
        if (keyName.Contains(MOUSE_BUTTON_INDICATOR))
        {
            // Mouse buttons bypass the prohibited set, and only the last character is read. "Mouse
            // Button 7" gives 7 and is prohibited, while "Mouse Button 3" gives 3 and is allowed.
            // A non-digit last character yields -1, which passes, and button 10 is judged by its
            // final digit 0.
            var mouseButtonNumCounter = System.Char.GetNumericValue(keyName[keyName.Length - 1]);
            return mouseButtonNumCounter >= 6;
        }
        else
        {
            return prohibitedKeys.Contains(keyCode);
        }
    }

    public bool IsBackupKeys(string keyName, KeyCode keyCode)
    {
        // Only keyCode is checked; keyName plays no part here.
        return backupKeys.Contains(keyCode); 
    }

    public int GetActionIdFromWorldActionId(int categoryId, int worldActionId)
    {
        // Unknown categories or world ids return -1, meaning no Rewired action. In category 2,
        // world ids 40 and 70 both map to 43, and category 3 maps only id 16.
        switch (categoryId)
        {
            /**
             * Refer to ControllerMapField.GetBoundActions() for the action ids used in Rewired for keybinds
             */
            case 2:
                switch (worldActionId) {
                    case 0:             return 26;
                    case 1:             return 27;
                    case 16:            return 14;
                    case 40:
                    case 70:            return 43;
                    case 18:            return 37;
                    case 19:            return 46;
                    case 30:            return 47;
                    case 31:            return 49;
                    case 32:            return 50;
                    default: return -1;
                }

            case 3:
                switch (worldActionId) {
                    case 16:            return 78;
                    default: return -1;
                }
        }

        return -1;
    }

    // ------------------------
    public void GenerateLocalizedTerm(string category)
    {
        for (int i = 0; i < modifiableInputActions.Count; ++i)
        {
            // InputActionDataItem is a struct, so each element is copied out, changed and written
            // back; changing only the copy would leave the list untouched.
            var actionItem = modifiableInputActions[i];
            // The term is built from the current label text, so this must run before
            // UpdateLocalizedContents replaces that text. Category "UI" and text "Jump" give
            // "UI/KeyBindLocalizationTable_Jump" with the default append name.
            actionItem.localizationDetails.term = $"{category}/{localizationAppendName}_{actionItem.localizationDetails.text}";
            modifiableInputActions[i] = actionItem;
        }
    }

    public void GetLocalizedData(IList<LocalizedString> localizedStrings)
    {
        foreach (var item in modifiableInputActions)
        {
            localizedStrings.Add(item.localizationDetails);
        }
    }

    public void RemoveGeneratedTerm()
    {
        for (int i = 0; i < modifiableInputActions.Count; ++i)
        {
            var actionItem = modifiableInputActions[i];
            actionItem.localizationDetails.term = string.Empty;
            modifiableInputActions[i] = actionItem;
        }
    }

    public void UpdateLocalizedContents(IDictionary<string, string> collection)
    {
        for (int i = 0; i < modifiableInputActions.Count; ++i)
        {
            var actionItem = modifiableInputActions[i];
            string content;
            // Items whose term is not in the collection keep their current text, but every item is
            // still written back.
            if (collection.TryGetValue(actionItem.localizationDetails.term, out content))
            {
                actionItem.localizationDetails.text = content;
            }

            modifiableInputActions[i] = actionItem;
        }
    }

    public string GetOverrideCategory()
    {
        // The append name doubles as the category for this asset's terms.
        return localizationAppendName;
    }
}
