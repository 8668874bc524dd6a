/*
 * Event flag whose entities the generated cleanup system destroys.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

[Game]
[Cleanup(Entitas.CodeGeneration.Attributes.CleanupMode.DestroyEntity)]
public class RespawnPlayersEventComponent : IComponent {
}
