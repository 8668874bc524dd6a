/*
 * Serializable tutorial payload: instruction line and whether a display duration applies.
 */
using HutongGames.PlayMaker;
using UnityEngine;

[System.Serializable]
public class TutorialInfo
{
    public Line instructions;
    public bool useDisplayDuration = false;
}
