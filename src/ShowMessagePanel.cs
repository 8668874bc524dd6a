/*
 * A PlayMaker action that shows the message panel with displayInfo and finishes when the panel's
 * callback runs, with UI input pushed in between. Before showing, it checks the neighbouring
 * actions in the same state. A following ShowMessagePanel disables the underlay mask's outro, and
 * a preceding one disables its intro, so back-to-back messages keep one mask instead of fading it
 * out and in between them. The callback clears both flags. For localisation it keeps one random
 * uniqueID and names the message term prefix_Message_id.
 */
using System.Collections.Generic;
using Gardaro;
using HutongGames.PlayMaker;
using ProjectStar.Localization;
using Sigtrap.Relays;
using UnityEngine;

[ActionCategory("Custom - UI")]
public class ShowMessagePanel : FsmStateAction, ILocalizableAction
{
    public MessageUIInfo displayInfo;

    [ReadonlyAttribute]
    public int uniqueID = -1;

    public override void OnEnter()
    {
        Contexts.sharedInstance.input.CreateInputStateCommand(InputStateCommand.Push, InputState.UI);

        // ActiveActionIndex is the running action's position in the state's action list, so +1 and
        // -1 address its neighbours.
        int nextStateIndex = Fsm.ActiveState.ActiveActionIndex + 1;

        // Example: in a state with actions [ShowMessagePanel, ShowMessagePanel], the first sets
        // disableOutro and the second sets disableIntro.
        if (nextStateIndex < Fsm.ActiveState.Actions.Length && Fsm.ActiveState.Actions[nextStateIndex] is ShowMessagePanel)
        {
            Contexts.sharedInstance.gUI.uIPanelUnderlayMask.mask.disableOutro = true;
        }

        int prevStateIndex = Fsm.ActiveState.ActiveActionIndex - 1;

        if (prevStateIndex >= 0 && prevStateIndex < Fsm.ActiveState.Actions.Length &&
            Fsm.ActiveState.Actions[prevStateIndex] is ShowMessagePanel)
        {
            Contexts.sharedInstance.gUI.uIPanelUnderlayMask.mask.disableIntro = true;
        }

        Contexts.sharedInstance.gUI.messagePanel.value.Show(displayInfo, () =>
        {
            // Both flags are cleared on completion; the next message action sets them again from
            // its own neighbours.
            Contexts.sharedInstance.gUI.uIPanelUnderlayMask.mask.disableIntro = false;
            Contexts.sharedInstance.gUI.uIPanelUnderlayMask.mask.disableOutro = false;

            Contexts.sharedInstance.input.CreateInputStateCommand(InputStateCommand.Pop);
            Finish();

            PlayMakerUtils.UpdateFsmThisFrame(Fsm);
        });
    }

    public override string ErrorCheck()
    {
        GenerateUniqueID();
        return "";
    }

    public void GenerateUniqueID()
    {
        if (uniqueID == -1)
        {
            uniqueID = Random.Range(0, int.MaxValue);
        }
    }

    public void GenerateLocalizedTerm(string prefix, IDictionary<string, string> collection)
    {
        GenerateUniqueID();

        if (!string.IsNullOrEmpty(displayInfo.contentMessage.translateID))
        {
            return;
        }

        // A message with no text gets no term, so GetActionContent skips it as well.
        if (string.IsNullOrEmpty(displayInfo.contentMessage.content))
        {
            return;
        }

        //Prefix here is mainly using CutScene Name + FSMName + ActionName
        string term = $"{prefix}_Message_{uniqueID}";

        displayInfo.contentMessage.translateID = term;
    }

    public void RemoveGeneratedTerm(bool regerateIds)
    {
        displayInfo.contentMessage.translateID = string.Empty;

        if (regerateIds)
        {
            uniqueID = -1;
        }
    }

    public void GetActionContent(IDictionary<string, string> collection)
    {
        // Messages without a term are not exported.
        if (string.IsNullOrEmpty(displayInfo.contentMessage.translateID))
        {
            return;
        }

        collection[displayInfo.contentMessage.translateID] = displayInfo.contentMessage.content;
    }

    public void SetActionContent(IDictionary<string, string> collection)
    {
        var line = displayInfo.contentMessage;

        // The same guard applies on import; a term absent from the collection leaves the text
        // unchanged.
        if (string.IsNullOrEmpty(line.translateID))
        {
            return;
        }

        if (collection.TryGetValue(line.translateID, out var res))
        {
            line.content = res;
        }
    }
}
