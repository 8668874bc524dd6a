/*
 * Game component holding EquippedSpells, looked up uniquely by its owner entity.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

[Game]
public class EquippedSpellsComponent : IComponent
{
	[PrimaryEntityIndex]
	public GameEntity owner;
	public EquippedSpells value;
}
