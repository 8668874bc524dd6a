/*
 * Counts how many of the listed KeyData entries exist in the current save file's key data, then
 * branches the FSM on the result with one event for all, one for none and one for some. The count
 * can also be written to an FsmInt variable. ErrorCheck reports, by index, the first list slot
 * that is empty or is not a KeyData.
 */
using HutongGames.PlayMaker;
using ProjectStar;

[ActionCategory("Custom - Quests")]
public class CheckIfKeysObtained : FsmStateAction
{
    [ArrayEditor(typeof(KeyData))]
    public FsmArray keys;
    [Tooltip("The event to run if the player has none of the keys in the list.")]
    public FsmEvent onNoKeysObtained;
    [Tooltip("The event to run if the player has some (but not all) of the keys in the list. Will not be run if there is only one key in the list.")]
    public FsmEvent onSomeKeysObtained;
    [Tooltip("The event to run if the player has all of the keys in the list.")]
    public FsmEvent onAllKeysObtained;
    [UIHint(UIHint.Variable)]
    public FsmInt storeKeyCountValue;

    public override void OnEnter()
    {
        var keyData = SaveGameKeyData.currSaveFileInstance;
        var keysCount = keys.Length;
        var keysObtainedCount = 0;

        for (int i = 0; i < keysCount; i++)
        {
            var key = keys.Get(i) as KeyData;

            if (keyData.ContainsKey(key))
            {
                keysObtainedCount++;
            }
        }

        FsmEvent @event;

        // The all-check comes first, so an empty list (0 of 0) fires onAllKeysObtained, and a
        // one-key list can only reach the all or none branch.
        if (keysObtainedCount == keysCount)
        {
            @event = onAllKeysObtained;
        }
        else if (keysObtainedCount == 0)
        {
            @event = onNoKeysObtained;
        }
        else
        {
            @event = onSomeKeysObtained;
        }

        // optionally store the key count
        if (storeKeyCountValue != null)
        {
            storeKeyCountValue.Value = keysObtainedCount;
        }

        // The event is sent before Finish, so the transition it names is what moves the FSM on.
        Fsm.Event(@event);

        Finish();
    }

    public override string ErrorCheck()
    {
        for (int i = 0; i < keys.Length; i++)
        {
            if (keys.Get(i) as KeyData == null)
            {
                return string.Format("Key {0} cannot be empty!", i);
            }
        }

        return "";
    }
}
