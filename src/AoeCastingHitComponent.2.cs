/*
 * Field-less Game-context marker toggled by the isAoeCastingHit property.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

[Game]
public class AoeCastingHitComponent : IComponent {
	
}
