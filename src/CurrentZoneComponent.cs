/*
 * Two unique World components: one holds the current zone type, the other an adjust trigger.
 */
using UnityEngine;

[Dalnorio.Attributes.World]
[Entitas.CodeGeneration.Attributes.Unique]
public class CurrentZoneComponent : Entitas.IComponent
{
    public ZoneType zone;
}

[Dalnorio.Attributes.World]
[Entitas.CodeGeneration.Attributes.Unique]
public class CurrentAdjustTriggerComponent : Entitas.IComponent
{
    public AdjustTrigger value;
}
