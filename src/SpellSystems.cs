/*
 * Groups the spell systems; only ClearSpellCommand is registered.
 */
using UnityEngine;

public class SpellSystems : Feature
{
    public SpellSystems(Contexts contexts)
    {
        Add(new ClearSpellCommand(contexts));
    }
}
