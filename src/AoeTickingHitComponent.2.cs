/*
 * Field-less flag; its presence alone is what isAoeTickingHit reports.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

[Game]
public class AoeTickingHitComponent : IComponent {
	
}
