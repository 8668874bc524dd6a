/*
 * Grid of every unlocked spell, sorted by SpellItemComparer. It ignores the tab link, so all tabs
 * show the same list. Show finds the activation button whose UITabBtn links to Magic and connects
 * it to the first cell only when that cell holds a spell. Confirming a cell toggles the spell on
 * the player with a sound, and when equipping fails the cell is rejected.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class MagicGridController : UIGridController<SpellBase>
{
	/// <summary>
	/// Returns the first MagicGridCell whose cached spell matches by ==, or null for a null spell
	/// or when no cell matches.
	/// </summary>
	public UIGridCell GetSpecificMagicGridCell(Spell spell)
	{
		if (spell != null)
		{
			foreach (var element in cellsTable)
			{
				if (element != null)
				{
					MagicGridCell magicGridCell = element as MagicGridCell;
					if (magicGridCell != null)
					{
						if (magicGridCell.cachedSpell == spell)
						{
							return element;
						}
					}
				}
			}
		}

		return null;
	}

	public override void Show(UIButton activateBtn)
	{
		base.Show(activateBtn);

		UITabBtn attachedTabBtn = null;
		foreach(UIButton activationBtn in activationBtns)
		{
			if(activationBtn.TryGetComponent<UITabBtn>(out UITabBtn tabBtn))
			{
				if(tabBtn.tabLink == GenericTabType.Magic)
				{
					attachedTabBtn = tabBtn;
					break;
				}
			}
		}

		if (attachedTabBtn != null)
		{
			Navigation attachedNavi = attachedTabBtn.navigation;

			UIGridCell firstElement = cellsTable[0];
			Navigation firstElementNavi = firstElement.navigation;

			// Ensure that it requires at least one valid element to connect to
			if ((firstElement as MagicGridCell).cachedSpell != null)
			{
				attachedNavi.selectOnRight = firstElement;
				firstElementNavi.selectOnLeft = attachedTabBtn;

				attachedTabBtn.navigation = attachedNavi;
				firstElement.navigation = firstElementNavi;
			}
			else
			{
				// With no spell in the first cell, the tab's right link and nextNavigationLink are
				// cleared, so navigation cannot move into an empty grid.
				attachedNavi.selectOnRight = null;
				attachedTabBtn.navigation = attachedNavi;

				attachedTabBtn.nextNavigationLink = null;
			}
		}
	}

	protected override string GetContentElementName(SpellBase element)
	{
		return element.spellLevelConfig.spellName;
	}

	protected override GameEntity GetContentElementOwner(SpellBase element)
	{
		// Scans every entity with EquippedSpells and returns the owner field stored on the first
		// matching component, not the entity itself.
		var gameEntities = Contexts.sharedInstance.game.GetGroup(GameMatcher.EquippedSpells);
		foreach(GameEntity entity in gameEntities)
		{
			if(entity.equippedSpells.value.Contains(element))
			{
				return entity.equippedSpells.owner;
			}
		}

		return null;
	}

	protected override Sprite GetContentElementSprite(SpellBase element)
	{
		return element.spellLevelConfig.UISprite;
	}

	protected override int GetContentElementTableIndex(SpellBase element)
	{
		// Elements that are not a Spell become null here, and IndexOf then looks up null.
		Spell spellItem = element as Spell;
		return Contexts.sharedInstance.game.unlockedSpellTable.value.IndexOf(spellItem);
	}

	protected override IEnumerable<SpellBase> GetFilteredTable(GenericTabType tabLink)
	{
		// Copies the unlocked table into a new list before sorting; tabLink is not used.
		List<Spell> techniques = new List<Spell>();

		var attacks = Contexts.sharedInstance.game.unlockedSpellTable.value;
		foreach(Spell spell in attacks)
		{
			techniques.Add(spell);
		}

		return techniques.OrderBy(x => x, new SpellItemComparer());
	}

	protected override int GetTotalPossibleGridContent(GenericTabType tabLink)
	{
		// The slot total is the database's player spell count, whatever the tab.
		return AddressableSingletonScriptableObject<SpellConfigDatabase>.Instance.totalPlayerSpells;
	}

	protected override void OnGridCellSelectionConfirmed(SpellBase element, int playerID, UIButton targetBtn)
	{
		GameEntity playerEntity = Contexts.sharedInstance.game.GetEntityWithPlayerId(playerID);
		if (playerEntity != null)
		{
			// Only MagicGridCell buttons that are not MagicUpgradeGridCell take part. The cell's
			// cachedSpell is used rather than the element argument.
			if (targetBtn.TryGetComponent<MagicGridCell>(out MagicGridCell magicGridCell) && targetBtn.GetComponent<MagicUpgradeGridCell>() == null)
			{
				EquippedSpells equippedSpells = playerEntity.equippedSpells.value;

				//Unequip if the player already has the spell equipped.
				if (equippedSpells.Contains(magicGridCell.cachedSpell))
				{
					equippedSpells.UnequipSpell(magicGridCell.cachedSpell);
					Contexts.sharedInstance.audio.PlaySound(AddressableSingletonScriptableObject<GameConfig>.Instance.audioConfig.spellUnequipped);
				}
				else
				{
					// A false result from EquipSpell shakes the cell instead of playing the equip
					// sound.
					if (equippedSpells.EquipSpell(magicGridCell.cachedSpell))
					{
						Contexts.sharedInstance.audio.PlaySound(AddressableSingletonScriptableObject<GameConfig>.Instance.audioConfig.spellEquipped);
					}
					else
					{
						targetBtn.ShowReject(playerID);
					}
				}
			}
		}
	}
}
