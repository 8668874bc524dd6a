using HutongGames.PlayMaker;
using HutongGames.PlayMaker.Actions;

/// <summary>
/// Similar to <see cref="AwardQuestItem"/>, but only triggers on NG+.
/// </summary>
[NoteAttribute("Similar to the Award Quest Item action, but only triggers on NG+.")]
[ActionCategory("Custom - Quests")]
public class AwardQuestItemNewGamePlus : FsmStateAction
{
	[UIHint(UIHint.Variable)]
	[RequiredField]
	public QuestItem questItem;
	
	//===================== Start: FSM Methods =====================
	public override void OnEnter()
	{
		// Outside NG+ the action finishes at once and awards nothing.
		if (GameplayHelper.IsNewGamePlus())
		{
			GameplayHelper.AwardQuestItem(questItem, delegate()
			{
				Finish();
				PlayMakerUtils.UpdateFsmThisFrame(Fsm);
			});
		}
		else
		{
			Finish();
		}
	}

	public override string ErrorCheck()
	{
		if (questItem == null)
		{
			return "\"QuestItem\" field cannot be empty!";
		}

		return "";
	}
	//===================== End: FSM Methods =====================
}
