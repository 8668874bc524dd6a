using HutongGames.PlayMaker;
using HutongGames.PlayMaker.Actions;

/// <summary>
/// This action triggers award quest item panel UI splash and also award a new key specified in the quest item
/// </summary>
[NoteAttribute("This action triggers award quest item panel UI splash and also award a new key specified in the quest item")]
[ActionCategory("Custom - Quests")]
public class AwardQuestItem : FsmStateAction
{
	[UIHint(UIHint.Variable)]
	[RequiredField]
	public QuestItem questItem;

	public override void OnEnter()
	{
		// Finishes only when the award callback runs, so the state waits for the quest item panel
		// to finish.
		GameplayHelper.AwardQuestItem(questItem, delegate()
		{
			Finish();
			PlayMakerUtils.UpdateFsmThisFrame(Fsm);
		});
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
