/*
 * PlayMaker action that, on entering its state, sends a Set input-state command carrying the
 * chosen inputState through the shared input context, then finishes at once.
 */
using HutongGames.PlayMaker;
using UnityEngine;

[ActionCategory("Custom - Input")]
public class ChangeInputState : FsmStateAction
{
    [UIHint(UIHint.FsmEnum)]
    public InputState inputState;
    
    public override void OnEnter()
    {
        ChangeState();
        Finish();
    }

    private void ChangeState()
    {
        var context = Contexts.sharedInstance.input;
        
        context.CreateInputStateCommand(InputStateCommand.Set, inputState);
    }

}
