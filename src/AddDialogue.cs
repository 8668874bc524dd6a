/*
 * PlayMaker action that shows a world-space dialogue and supplies its lines for localization.
 * OnEnter sets the panel height, optionally pushes a UI input state, clears the speaker's old
 * speech panel and shows the dialogue, then finishes either at once or from the dialogue's
 * completion callback. Each content entry pairs by index with a slot in actionUniqueIDs.
 * GenerateUniqueID fills those slots, and GenerateLocalizedTerm turns them into translation keys.
 */
using System;
using System.Collections.Generic;
using HutongGames.PlayMaker;
using ProjectStar.Localization;
using UnityEngine;
using ProjectStar;
using Random = UnityEngine.Random;

[ActionCategory("Custom - Dialogue")]
public class AddDialogue :BaseDialogueAction, ILocalizableAction
{
    [UIHint(UIHint.Variable)] public bool inputBlock;
    public bool noWait;
    [HideIf("HasNoValidSpeaker")]
    public FloatingDialogueAttachOptions attachOptions;
    
    public override void OnEnter()
    {
        base.OnEnter();
        
        if (speaker != null)
        {
            // Zero is AboveCharacter, the first enum member. With CustomHeight, the height already
            // in dialogueInfo is kept.
            if (attachOptions == 0)
            {
                dialogueInfo.attachedHeight = speaker.aboveDialoguePanelAttachedHeight;
            }
        }
        
        if (inputBlock)
        {
            Contexts.sharedInstance.input.CreateInputStateCommand(InputStateCommand.Push, InputState.UI);
        }

        // With noWait the action finishes before the dialogue is shown, and the callback below
        // then does nothing, so completion runs once either way.
        if (noWait)
        {
            OnComplete();
        }

        UIContextExtensions.ClearSpeakerSpeechPanel(dialogueInfo.speakerGO);

        Contexts.sharedInstance.gUI.ShowWorldDialogue(dialogueInfo, () =>
        {
            if (!noWait)
            {
                OnComplete();
            }
        }, false);
    }

    /// <summary>
    /// The pop undoes the push from OnEnter and runs before Finish. UpdateFsmThisFrame lets the FSM
    /// take its transition now rather than next frame.
    /// </summary>
    void OnComplete()
    {
        if (inputBlock)
        {
            Contexts.sharedInstance.input.CreateInputStateCommand(InputStateCommand.Pop);
        }
        Finish();
        Fsm.UpdateFsmThisFrame();
    }

    public override string ErrorCheck()
    {
        GenerateUniqueID();
        return "";
    }

    public void GenerateLocalizedTerm(string prefix, IDictionary<string, string> collection)
    {
        GenerateUniqueID();
        for (int i = 0; i < dialogueInfo.contentTable.Length; i++)
        {
            int uniqueID = actionUniqueIDs[i];
            var content = dialogueInfo.contentTable[i];
        
            // Entries that already have a key keep it, so running this again never renames
            // existing terms.
            if (!string.IsNullOrEmpty(content.translateID))
            {
                continue;
            }
        
            // For example, prefix "Quest", ID 42 and speaker name "Guard" give
            // "Quest_Dialog_42_Guard". Without a speaker the key stops at "Quest_Dialog_42".
            var term = $"{prefix}_Dialog_{uniqueID}";
            if (speaker != null)
            {
                term += $"_{speaker.characterName}";
            }
        
            content.translateID = term;
        }
    }

    public void GenerateUniqueID()
    {
        // A length change rebuilds the array and drops every earlier ID. The fresh slots start at
        // 0 and are marked -1.
        if(actionUniqueIDs.Length != dialogueInfo.contentTable.Length)
        {
            actionUniqueIDs = new int[dialogueInfo.contentTable.Length];
            for (int i = 0; i < actionUniqueIDs.Length; i++)
            {
                if (actionUniqueIDs[i] == 0)
                {
                    actionUniqueIDs[i] = -1;
                    continue;
                }
            }
        }
        
        for (int i = 0; i < actionUniqueIDs.Length; i++)
        {
            if (actionUniqueIDs[i] != -1)
            {
                continue;
            }

            actionUniqueIDs[i] = Random.Range(0, int.MaxValue);
        }
    }

    public void SetActionContent(IDictionary<string, string> collection)
    {
        for (int i = 0; i < dialogueInfo.contentTable.Length; i++)
        {
            var content = dialogueInfo.contentTable[i];
            if (string.IsNullOrEmpty(content.translateID))
            {
                continue;
            }

            if (collection.TryGetValue(content.translateID, out var c))
            {
                content.content = c;
            }
        }
    }

    public void GetActionContent(IDictionary<string, string> collection)
    {
        for (int i = 0; i < dialogueInfo.contentTable.Length; i++)
        {
            var content = dialogueInfo.contentTable[i];
            collection[content.translateID] = content.content;
        }
    }

    public void RemoveGeneratedTerm(bool regernateId)
    {
        for (int i = 0; i < dialogueInfo.contentTable.Length; i++)
        {
            var content = dialogueInfo.contentTable[i];
            content.translateID = String.Empty;
        }
        // With regernateId true every slot is marked -1, so the next GenerateUniqueID assigns new
        // random IDs and later generated terms differ.
        for (int i = 0; i < actionUniqueIDs.Length && regernateId; i++)
        {
            actionUniqueIDs[i] = -1;
        }
        
    }

    public enum FloatingDialogueAttachOptions
    {
        AboveCharacter,
        CustomHeight
    }
}
