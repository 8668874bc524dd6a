/*
 * Authored text line: raw content, string.Format parameters, a translation ID used at display
 * time, a vibration flag and a default duration of 1.
 */
using System;
using HutongGames.PlayMaker;

[Serializable]
public class Line
{
    [UnityEngine.TextArea]
    [HutongGames.PlayMaker.UIHint(HutongGames.PlayMaker.UIHint.TextArea)]
    public string content;
    public FsmString[] parameters;
    [ReadonlyAttribute]
    public string translateID;
    public bool textVibrationEffect;
    public float duration = 1f;
}
