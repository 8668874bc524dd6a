using HutongGames.PlayMaker;
using HutongGames.PlayMaker.Actions;

/// <summary>
/// Awards a certain key the player via <see cref="SaveGameKeyData"/>.
/// Does not trigger the reward panel.
/// </summary>
[ActionCategory("Custom - Quests")]
public class AddNewKey : FsmStateAction
{
	[UIHint(UIHint.Variable)]
	[RequiredField]
	public KeyData key;

	public override void OnEnter()
	{
		// On game over the key is not granted and the action never finishes, so the state stays
		// put.
		if (Contexts.sharedInstance.framework.isGameOver)
		{
			return;
		}
		
		// The key is added to the current save file directly, without the reward panel.
		SaveGameKeyData.currSaveFileInstance.AddKey(key);

		OnComplete();
	}

	public override string ErrorCheck()
	{
		if (key == null)
		{
			return "\"Key\" field cannot be empty!";
		}

		return "";
	}

	private void OnComplete()
	{
		Finish();
	}
}
