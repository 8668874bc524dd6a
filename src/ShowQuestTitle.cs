/*
 * Shows the quest title panel for the QuestBehaviour on the FSM's owner, labelled main or side
 * quest, and finishes at once without waiting for the panel. The type label and the title both go
 * through LocalizationTools.TranslateOrDefault, falling back to the English label and the quest's
 * own name.
 */
using HutongGames.PlayMaker;
using ProjectStar.Localization;
using UnityEngine;

[ActionCategory("Custom - UI")]
public class ShowQuestTitle : FsmStateAction
{
    public override void OnEnter()
    {
        Owner.TryGetComponent<QuestBehaviour>(out var questBehaviour);

        // With no QuestBehaviour on the owner, the action returns without calling Finish, so the
        // state stays on this action.
        if (!questBehaviour)
        {
            return;
        }

        string questTypeDefault = questBehaviour.questData.isMainQuest ? "Main Quest" : "Side Quest";

        ScriptLocalizedTerms questTypeTerm = questBehaviour.questData.isMainQuest ? ScriptLocalizedTerms.MAIN_QUEST : ScriptLocalizedTerms.SIDE_QUEST;

        QuestTitleInfo questTitleInfo = new QuestTitleInfo()
        {
            questType = LocalizationTools.TranslateOrDefault(questTypeTerm, questTypeDefault),
            questTitle = LocalizationTools.TranslateOrDefault(questBehaviour.questData.questNameTerm, questBehaviour.questData.questName),
        };

        Contexts.sharedInstance.gUI.questTitlePanel.value.Show(questTitleInfo, () =>
        {
        });

        Finish();

        PlayMakerUtils.UpdateFsmThisFrame(Fsm);
    }

    public override string ErrorCheck()
    {
        Owner.TryGetComponent<QuestBehaviour>(out var questBehaviour);

        // Reports the missing behaviour or quest data as an editor error.
        if (questBehaviour == null || questBehaviour.questData == null)
        {
            return "Show Quest Title Action requires a quest behaviour and a valid quest data!";
        }

        return "";
    }
}
