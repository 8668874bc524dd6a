/*
 * Game component carrying a spell slot, input action ID, direction, lifetime and processed flag.
 */
using UnityEngine;
using Entitas;

[Game]
public class SpellCommandComponent : IComponent
{
    public int spellSlot;

    public int spellInputActionID;
    public Vector3 direction;

    public float lifetime;
    public bool processed;
}
