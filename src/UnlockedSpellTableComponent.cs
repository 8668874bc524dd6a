/*
 * Unique Game component holding a KeyedCollection of Spell keyed by spellConfig.Guid; TryGetValue
 * returns false and null when the key is absent.
 */
using System.Collections.ObjectModel;
using Entitas;
using Entitas.CodeGeneration.Attributes;

[Game, Unique]
public class UnlockedSpellTableComponent : IComponent
{
    public SpellCollection value;
}

public class SpellCollection : KeyedCollection<string, Spell>
{
    /// <summary>
    /// Because the key is derived from the item, adding two spells with the same Guid throws.
    /// </summary>
    protected override string GetKeyForItem(Spell item)
        => item.spellConfig.Guid;
	
	public bool TryGetValue(string key, out Spell item)
	{
		item = null;
		if (!Contains(key)) return false;
		item = this[key];
		return true;
	}
}
