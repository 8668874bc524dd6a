/*
 * A PlayMaker action that shows the full-screen text splash with the lines in UIInfo.contentTable.
 * With noWait true, the default, OnEnter pushes and at once pops the UI input state and finishes,
 * so the FSM moves on without waiting for the splash. With noWait false, the pop and Finish wait
 * for the panel's completion callback. Localisation works as in the dialogue focus action: one
 * random id per line in actionUniqueIDs, terms built as prefix_Message_id, and text exported and
 * imported by those terms.
 */
using System.Collections.Generic;
using Gardaro;
using HutongGames.PlayMaker;
using ProjectStar.Localization;
using Sigtrap.Relays;
using UnityEngine;

[NoteAttribute("[This is by default a no wait action]")]
public class AddFullScreenTextSplash : FsmStateAction, ILocalizableAction
{
    public FullScreenTextSplashUIInfo UIInfo;

    /// <summary>
    /// Read both in the panel callback and right after Show, so for a given value only one of the
    /// two paths pops input and finishes.
    /// </summary>
    public bool noWait = true;

    [ReadonlyAttribute]
    public int[] actionUniqueIDs = new int[] { -1 };

    public override void OnEnter()
    {
        Contexts.sharedInstance.input.CreateInputStateCommand(InputStateCommand.Push, InputState.UI);

        Contexts.sharedInstance.gUI.fullScreenTextSplashPanel.value.Show(UIInfo, () =>
        {
            //Default its run in no wait action
            if (noWait == false)
            {
                Contexts.sharedInstance.input.CreateInputStateCommand(InputStateCommand.Pop);
                PlayMakerUtils.UpdateFsmThisFrame(Fsm);
                Finish();
            }
        });

        // In no-wait mode the push above is undone at once, before the panel has completed.
        if (noWait)
        {
            Contexts.sharedInstance.input.CreateInputStateCommand(InputStateCommand.Pop);
            PlayMakerUtils.UpdateFsmThisFrame(Fsm);
            Finish();
        }
    }

    public override string ErrorCheck()
    {
        GenerateUniqueID();
        return "";
    }

    public void GenerateUniqueID()
    {
        // A line-count change rebuilds the array as all -1, so every line gets a new id and every
        // old term is dropped.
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
                // Ids fall in 0 to int.MaxValue - 1, so none equals the -1 marker; duplicates are
                // not checked.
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

            Line content = UIInfo.contentTable[i];

            // An existing term is kept, so repeated generation keeps names stable.
            if (!string.IsNullOrEmpty(content.translateID))
            {
                continue;
            }

            //Prefix here is mainly using CutScene Name + FSMName + ActionName
            string term = $"{prefix}_Message_{id}";

            // Example: prefix "Cut_Fsm_Act" and id 42 give "Cut_Fsm_Act_Message_42".
            content.translateID = term;
        }
    }

    public void RemoveGeneratedTerm(bool regerateIds)
    {
        for (int i = 0; i < UIInfo.contentTable.Length; i++)
        {
            UIInfo.contentTable[i].translateID = string.Empty;
        }

        // With regerateIds false the loop body never runs; with true all ids reset to -1 for
        // regeneration.
        for (int i = 0; i < actionUniqueIDs.Length && regerateIds; i++)
        {
            actionUniqueIDs[i] = -1;
        }
    }

    public void GetActionContent(IDictionary<string, string> collection)
    {
        for (int i = 0; i < UIInfo.contentTable.Length; i++)
        {
            Line content = UIInfo.contentTable[i];
            // A later line with the same term overwrites the earlier entry.
            collection[content.translateID] = content.content;
        }
    }

    public void SetActionContent(IDictionary<string, string> collection)
    {
        for (int i = 0; i < UIInfo.contentTable.Length; i++)
        {
            Line content = UIInfo.contentTable[i];

            if (string.IsNullOrEmpty(content.translateID))
            {
                continue;
            }

            // A term absent from the collection leaves the text unchanged.
            if (collection.TryGetValue(content.translateID, out var res))
            {
                content.content = res;
            }
        }
    }
}
