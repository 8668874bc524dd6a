using System.Collections.Generic;
using Sigtrap.Relays;

/// <summary>
/// Four fixed spell slots keyed by input action ID; slots are never added or removed, only their
/// spell changes.
/// </summary>
public class EquippedSpells
{
	public class SpellSlotInfo
	{
		public int inputActionID;
		public SpellBase spell;
		
		public SpellSlotInfo(int inputActionIDValue, SpellBase spellValue)
		{
			inputActionID = inputActionIDValue;
			spell = spellValue;
		}
	}

	public Relay<int, int, SpellBase> onEquippedSpellInfoTableUpdated = new Relay<int, int, SpellBase>();
	public Relay<SpellBase> onEquippedSpell = new Relay<SpellBase>();
	public Relay<SpellBase> onUnequippedSpell = new Relay<SpellBase>();

	public List<SpellSlotInfo> equippedSpellInfoTable;
    
	public EquippedSpells()
	{
		equippedSpellInfoTable = new List<SpellSlotInfo>();
		// Slot order sets the slot index (0 to 3); the numbers are input action IDs that the
		// lookups below match against.
		equippedSpellInfoTable.Add(new SpellSlotInfo(19, null));
		equippedSpellInfoTable.Add(new SpellSlotInfo(30, null));
		equippedSpellInfoTable.Add(new SpellSlotInfo(31, null));
		equippedSpellInfoTable.Add(new SpellSlotInfo(32, null));
	}

	public bool Contains(SpellBase targetSpell)
	{
		return equippedSpellInfoTable.Find(item => item.spell == targetSpell) != null;
	}

	public int GetSpellIndex(SpellBase targetSpell)
	{
		return equippedSpellInfoTable.FindIndex(item => item.spell == targetSpell);
	}

	public int GetSpellInputActionID(SpellBase targetSpell)
	{
		var spellInfo = equippedSpellInfoTable.Find(item => item.spell == targetSpell);
		if (spellInfo != null)
		{
			return spellInfo.inputActionID;
		}

		// -1 means the spell is in no slot.
		return -1;
	}

	public SpellBase GetSpellFromSpellSlot(int spellSlot)
	{
		// spellSlot here is a 0-based index, unlike EquipSpellSlot, which takes 1 to 4;
		// out-of-range values throw.
		return equippedSpellInfoTable[spellSlot].spell;
	}

	public SpellBase GetSpell(int inputActionID)
	{
		var spellInfo = equippedSpellInfoTable.Find(item => item.inputActionID == inputActionID);
		if (spellInfo != null)
		{
			return spellInfo.spell;
		}

		return null;
	}

	public int GetMaxNumberOfSpells()
	{
		return equippedSpellInfoTable.Count; 
	}

	public IEnumerable<SpellBase> GetEquippedSpells()
	{
		foreach (var spell in equippedSpellInfoTable)
		{
			if (spell != null)
			{
				if (spell.spell != null)
				{
					yield return spell.spell;
				}
			}
		}
	}

	public IEnumerable<SpellSlotInfo> GetAllSpellSlotInfo()
	{
		foreach (var spell in equippedSpellInfoTable)
		{
			if (spell != null)
			{
				yield return spell;
			}
		}
	}
	
	public IEnumerable<SpellSlotInfo> GetEquippedSpellSlotInfo()
	{
		foreach (var spell in equippedSpellInfoTable)
		{
			if (spell != null)
			{
                if (spell.spell != null)
				{
					yield return spell;
				}
			}
		}
	}

	public int GetEquippedSpellsCount()
	{
		var numberOfSpells = 0;
		foreach (var spell in equippedSpellInfoTable)
		{
			if (spell.spell != null)
			{
				numberOfSpells++;
			}
		}
		return numberOfSpells;
	}

	/// <summary>
	/// Equip a spell at a specific spell equip slot
	/// </summary>
	/// <param name="spellSlot">Numbers 1 - 4.</param>
	public bool EquipSpellSlot(SpellBase targetSpell, int spellSlot)
	{
		if (spellSlot >= 1f && spellSlot <= equippedSpellInfoTable.Count)
		{
			var spellSlotArrayOffset = spellSlot - 1; //Array index starting point is 0
			return EquipSpellHelper(targetSpell, equippedSpellInfoTable[spellSlotArrayOffset]);
		}
		
		return false;
	}

	/// <summary>
	/// Automatically equips a spell into the first available spell slot.
	/// </summary>
	public bool EquipSpell(SpellBase targetSpell)
	{
		// With four full slots this returns false without replacing anything.
		var emptySpellSlot = equippedSpellInfoTable.Find(item => item.spell == null);
        return emptySpellSlot != null && EquipSpellHelper(targetSpell, emptySpellSlot);
    }

	/// <summary>
	/// Equip a spell at a specific input action ID (SpellX action ID only. Consult Rewired guide for SpellX action ID index.)
	/// </summary>
	/// <param name="inputActionID">Consult Rewired guide for SpellX action ID index.</param>
	public bool EquipSpell(SpellBase targetSpell, int inputActionID)
	{
		var spellInfoOfInputActionID = equippedSpellInfoTable.Find(item => item.inputActionID == inputActionID);
		return EquipSpellHelper(targetSpell, spellInfoOfInputActionID);
	}

	/// <summary>
	/// Unequips the spells from every spell slot.
	/// </summary>
	public void UnequipAllSpells()
	{
		foreach (var spell in equippedSpellInfoTable)
		{
			UnequipSpellHelper(spell);
		}
	}

	/// <summary>
	/// Unequip a spell based on the information within the SpellSlotInfo.
	/// </summary>
	/// <param name="spellSlotInfo">The SpellSlotInfo you want to remove from.</param>
	public bool UnequipSpell(SpellSlotInfo spellSlotInfo)
	{
		var targetSpellInfo = equippedSpellInfoTable.Find(item => item == spellSlotInfo);
		return UnequipSpellHelper(targetSpellInfo);
	}

	/// <summary>
	/// Unequip a spell at a specific input action ID (SpellX action ID only. Consult Rewired guide for SpellX action ID index.)
	/// </summary>
	/// <param name="inputActionID">Consult Rewired guide for SpellX action ID index.</param>
	public bool UnequipSpell(int inputActionID)
	{
		var targetSpellInfo = equippedSpellInfoTable.Find(item => item.inputActionID == inputActionID);
		return UnequipSpellHelper(targetSpellInfo);
	}

	/// <summary>
	/// Attempts to unequip the target spell. If this spell cannot be found, this function does nothing.
	/// </summary>
	public bool UnequipSpell(SpellBase targetSpell)
	{
		var targetSpellInfo = equippedSpellInfoTable.Find(item => item.spell == targetSpell);
		return UnequipSpellHelper(targetSpellInfo);
	}

	/// <summary>
	/// Equipping fails when the slot is null or the spell already sits in any slot, which keeps
	/// every spell unique.
	/// </summary>
	bool EquipSpellHelper(SpellBase targetSpell, SpellSlotInfo spellInfoSlot)
	{
		if (spellInfoSlot == null)
		{
			return false;
		}

		// Does not allow same spell to be equipped in multiple slots
		if (equippedSpellInfoTable.Find(item => item.spell == targetSpell) != null)
		{
			return false;
		}

		if (spellInfoSlot.spell == targetSpell)
		{
			return false;
		}

		// The unequip event fires before the new spell is set, so listeners see removal then
		// addition, even for an empty slot.
		UnequipSpell(spellInfoSlot); // Unequip what was there before to discretely update the system.

		spellInfoSlot.spell = targetSpell;

		var slotIndex = equippedSpellInfoTable.IndexOf(spellInfoSlot);
		onEquippedSpellInfoTableUpdated?.Dispatch(spellInfoSlot.inputActionID, slotIndex, targetSpell);
		onEquippedSpell?.Dispatch(targetSpell);
		return true;
	}

	bool UnequipSpellHelper(SpellSlotInfo targetSpellInfo)
	{
		if (targetSpellInfo != null)
		{
			// This fires even when the slot was already empty, dispatching null.
			onUnequippedSpell?.Dispatch(targetSpellInfo.spell);
				
			targetSpellInfo.spell = null;
				
			var spellSlot = equippedSpellInfoTable.IndexOf(targetSpellInfo);
			onEquippedSpellInfoTableUpdated?.Dispatch(targetSpellInfo.inputActionID, spellSlot, null);
			return true;
		}

		return false;
	}
}
