/*
 * Stores a single float per Game entity, named as a duration.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

[Game]
public class LastSeenDurationComponent : IComponent { 
    public float value;
}
