/*
 * A PlayMaker action that shows the full-screen dialogue focus panel with the lines in
 * UIInfo.contentTable and holds the state until the panel's completion callback runs. UI input is
 * pushed before Show and popped in that callback, just before the action finishes. As an
 * ILocalizableAction it keeps one random id per content line in actionUniqueIDs.
 * GenerateLocalizedTerm turns each id into a translation term, GetActionContent exports
 * term-to-text pairs, and SetActionContent writes translated text back. ErrorCheck calls
 * GenerateUniqueID, so ids keep up with lines added in the editor.
 */
using System.Collections.Generic;
using Gardaro;
using HutongGames.PlayMaker;
using ProjectStar.Localization;
using Sigtrap.Relays;
using UnityEngine;

[ActionCategory("Custom - Dialogue")]
public class AddFullScreenDialogueFocus : FsmStateAction, ILocalizableAction
{
    public FullScreenDialogueFocusUIInfo UIInfo;

    /// <summary>
    /// One id per entry of UIInfo.contentTable, matched by index; -1 marks a slot that still needs
    /// an id.
    /// </summary>
    [ReadonlyAttribute]
    public int[] actionUniqueIDs = new int[] { -1 };

    public override void OnEnter()
    {
        Contexts.sharedInstance.input.CreateInputStateCommand(InputStateCommand.Push, InputState.UI);

        Contexts.sharedInstance.gUI.fullScreenDialogueFocusPanel.value.Show(UIInfo, () =>
        {
            Contexts.sharedInstance.input.CreateInputStateCommand(InputStateCommand.Pop);
            PlayMakerUtils.UpdateFsmThisFrame(Fsm);
            Finish();
        });
    }

    public override string ErrorCheck()
    {
        GenerateUniqueID();
        return "";
    }

    public void GenerateUniqueID()
    {
        // When the line count changes, the array is rebuilt; a fresh array is all zeros, so every
        // slot becomes -1 and gets a new id, and every term built from the old ids is lost.
        if (actionUniqueIDs.Length != UIInfo.contentTable.Length)
        {
            actionUniqueIDs = new int[UIInfo.contentTable.Length];

            for (int i = 0; i < actionUniqueIDs.Length; i++)
            {
                if (actionUniqueIDs[i] == 0)
                {
                    actionUniqueIDs[i] = -1;
                }
            }
        }

        //Generate the unique id
        for (int i = 0; i < actionUniqueIDs.Length; i++)
        {
            if (actionUniqueIDs[i] == -1)
            {
                // The integer overload of Random.Range excludes its max, so ids fall in 0 to
                // int.MaxValue - 1 and never equal the -1 marker; duplicates between slots are not
                // checked.
                actionUniqueIDs[i] = Random.Range(0, int.MaxValue);
            }
        }
    }

    public void GenerateLocalizedTerm(string prefix, IDictionary<string, string> collection)
    {
        GenerateUniqueID();

        for (int i = 0; i < UIInfo.contentTable.Length; i++)
        {
            //Take the respective unique id
            int id = actionUniqueIDs[i];

            BasicLine content = UIInfo.contentTable[i];

            // Lines that already have a term keep it, so running this again does not rename
            // existing terms.
            if (!string.IsNullOrEmpty(content.translateID))
            {
                continue;
            }

            //Prefix here is mainly using CutScene Name + FSMName + ActionName

            string term = $"{prefix}_FullScreenDialogueFocus_{id}";

            // Example: prefix "Intro_Fsm_Action" and id 123 give the term
            // "Intro_Fsm_Action_FullScreenDialogueFocus_123".
            content.translateID = term;
        }
    }

    public void RemoveGeneratedTerm(bool regerateIds)
    {
        for (int i = 0; i < UIInfo.contentTable.Length; i++)
        {
            UIInfo.contentTable[i].translateID = string.Empty;
        }

        // The flag is part of the loop condition, so with false no id is touched; with true every
        // slot becomes -1 and gets a fresh id on the next GenerateUniqueID.
        for (int i = 0; i < actionUniqueIDs.Length && regerateIds; i++)
        {
            actionUniqueIDs[i] = -1;
        }
    }

    public void GetActionContent(IDictionary<string, string> collection)
    {
        for (int i = 0; i < UIInfo.contentTable.Length; i++)
        {
            BasicLine content = UIInfo.contentTable[i];
            // A later line with the same term overwrites the earlier entry.
            collection[content.translateID] = content.content;
        }
    }

    public void SetActionContent(IDictionary<string, string> collection)
    {
        for (int i = 0; i < UIInfo.contentTable.Length; i++)
        {
            BasicLine content = UIInfo.contentTable[i];

            if (string.IsNullOrEmpty(content.translateID))
            {
                continue;
            }

            // A term missing from the collection leaves that line's text unchanged.
            if (collection.TryGetValue(content.translateID, out var res))
            {
                content.content = res;
            }
        }
    }
}
