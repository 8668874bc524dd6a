/*
 * Attaches a SpellConfigBase reference to a Game entity.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

[Game]
public class InventorySpellInfoComponent : IComponent {
	public SpellConfigBase spellConfig;
}
