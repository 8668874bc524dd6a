/*
 * PlayMaker action for branching on a DevelopmentConfig bool. As written, entering the state
 * always sends boolIsFalse, which is the build behaviour the note describes.
 */
using HutongGames.PlayMaker;

[ActionCategory("Custom - Debug")]
[Note("Note to use a variable name that exists within DevelopmentConfig. \nOn builds, will always run the \"false\" event.")]
public class DebugCheckConfigBool : FsmStateAction
{
    public string boolName; //bool variable name that exists within DevelopmentConfig
    public FsmEvent boolIsTrue;
    public FsmEvent boolIsFalse;

    public override void OnEnter()
    {
        Fsm.Event(boolIsFalse);
    }
}
