/*
 * Unique Game component holding a KeyedCollection of ShipSpell keyed by spellConfig.Guid;
 * TryGetValue returns false and null when the key is absent.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;
using System.Collections.ObjectModel;

[Game, Unique]
public class UnlockedShipSpellTableComponent : IComponent
{
	public ShipSpellCollection value;
}

public class ShipSpellCollection : KeyedCollection<string, ShipSpell>
{
	/// <summary>
	/// Because the key is derived from the item, adding two spells with the same Guid throws.
	/// </summary>
	protected override string GetKeyForItem(ShipSpell item)
		=> item.spellConfig.Guid;

	public bool TryGetValue(string key, out ShipSpell item)
	{
		item = null;
		if (!Contains(key)) return false;
		item = this[key];
		return true;
	}
}
