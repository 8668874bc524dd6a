/*
 * Adds the given quest item to the used table of the game context's awarded quest items and
 * finishes at once. ErrorCheck reports an unassigned item.
 */
using HutongGames.PlayMaker;
using Entitas.Unity;
using ProjectStar;
using Gardaro;
using UnityEngine;

[ActionCategory("Custom - Quests")]
[Note("This action will mark quest item as used, and it will be reflected accordingly in the inventory")]
public class UseQuestItem : FsmStateAction
{
    [UIHint(UIHint.Variable)]
    [RequiredField]
    public QuestItem questItem;

    public override void OnEnter()
    {
        var gameContext = Contexts.sharedInstance.game;

        gameContext.awardedQuestItems.value.AddToUsedTable(questItem, true);

        Finish();
    }

    public override string ErrorCheck()
    {
        if (questItem == null)
        {
            return "\"QuestItem\" field cannot be empty!";
        }

        return "";
    }
}
