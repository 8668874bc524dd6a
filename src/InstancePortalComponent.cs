/*
 * Links a Game entity to its InstancePortalBehaviour reference.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

[Game]
public class InstancePortalComponent : IComponent { 
    public InstancePortalBehaviour value;
}
