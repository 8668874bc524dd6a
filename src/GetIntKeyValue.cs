/*
 * Reads the integer stored for an IntKeyData in the current save file into an FsmInt variable and
 * finishes in the same frame.
 */
using HutongGames.PlayMaker;

[ActionCategory("Custom - Quests")]
public class GetIntKeyValue : FsmStateAction
{
    [RequiredField]
    [UIHint(UIHint.Variable)]
    public IntKeyData key;

    [RequiredField]
    [UIHint(UIHint.Variable)]
    public FsmInt storeResult;

    public override void OnEnter()
    {
        storeResult.Value = SaveGameKeyData.currSaveFileInstance.GetKeyValue(key);
        Finish();
    }
}
