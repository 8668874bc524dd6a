/*
 * Unique Game component holding one EquippedSpells set for the whole context.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

[Game, Unique]
public class EquippedPlayerShipSpellsComponent : IComponent
{
	public EquippedSpells value;
}
