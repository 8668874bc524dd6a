/*
 * PlayMaker action that logs Time.frameCount with a label on entry and finishes immediately.
 */
using HutongGames.PlayMaker;
using UnityEngine;

[ActionCategory("Custom - Debug")]
public class DebugPrintCurrentFrame : FsmStateAction
{
    public string additionalLabelText;

    public override void OnEnter()
    {
        Debug.Log($"Current frame: {Time.frameCount}, Label: {additionalLabelText}");
        Finish();
    }
}
