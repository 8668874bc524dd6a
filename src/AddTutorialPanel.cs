/*
 * A no-wait PlayMaker action that shows the tutorial panel with tutorialInfo and finishes in the
 * same OnEnter, leaving the panel on screen; RemoveTutorialPanel closes it. After Show it copies
 * the instructions' duration onto the panel. For localisation it holds one random uniqueID and
 * gives the instructions line the term prefix_Tutorial_id unless that line already has a term.
 */
using System.Collections.Generic;
using HutongGames.PlayMaker;
using ProjectStar.Localization;
using Sigtrap.Relays;
using UnityEngine;

[ActionCategory("Custom - UI")]
[NoteAttribute("*** Duration is ignored and unused by default, if use Duration flag is true, Tutorial Panel will close after that duration. This is a NO WAIT action ***")]
public class AddTutorialPanel : FsmStateAction, ILocalizableAction
{
    public TutorialInfo tutorialInfo;

    [ReadonlyAttribute]
    public int uniqueID = -1;

    public override void OnEnter()
    {
        Contexts.sharedInstance.gUI.tutorialPanel.value.Show(tutorialInfo, null);

        // Assigned after Show; per the class note, this duration only closes the panel when the
        // use-duration flag is on.
        Contexts.sharedInstance.gUI.tutorialPanel.value.displayDuration = tutorialInfo.instructions.duration;

        Finish();

        PlayMakerUtils.UpdateFsmThisFrame(Fsm);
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

        // An existing term is kept, so a second run does not rename it.
        if (!string.IsNullOrEmpty(tutorialInfo.instructions.translateID))
        {
            return;
        }

        string term = $"{prefix}_Tutorial_{uniqueID}";

        tutorialInfo.instructions.translateID = term;
    }

    public void RemoveGeneratedTerm(bool regerateIds)
    {
        tutorialInfo.instructions.translateID = string.Empty;

        if (regerateIds)
        {
            // The next GenerateUniqueID then draws a new id, so the next generated term differs.
            uniqueID = -1;
        }
    }

    public void GetActionContent(IDictionary<string, string> collection)
    {
        collection[tutorialInfo.instructions.translateID] = tutorialInfo.instructions.content;
    }

    public void SetActionContent(IDictionary<string, string> collection)
    {
        Line line = tutorialInfo.instructions;

        // A term absent from the collection leaves the instructions text unchanged.
        if (collection.TryGetValue(line.translateID, out var res))
        {
            line.content = res;
        }
    }
}
