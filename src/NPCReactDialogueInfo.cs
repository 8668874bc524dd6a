/*
 * Pairs an on-hit reaction with the GameObjects whose hits use it.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class NPCReactDialogueInfo
{
    public ReactDialogueInfo onHitReaction;
    public List<GameObject> specificUnits;
}
