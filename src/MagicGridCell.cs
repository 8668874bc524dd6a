/*
 * Grid cell that caches a Spell through SetContentLink; content that is not a Spell leaves the
 * cache null, and a reset clears it. The top-left cell navigates left to the Magic tab.
 * RefreshContent marks the cell occupied when the player's equipped spells contain the spell at
 * tableIndex.
 */
using UnityEngine;

public class MagicGridCell : UIGridCell
{
	public Spell cachedSpell
	{
		get;
		private set;
	}

	public override void ResetUIButton()
	{
		base.ResetUIButton();
		cachedSpell = null;
	}

	public override void SetContentLink<T>(T content)
	{
		cachedSpell = content as Spell;
	}

	public override InventoryItemBase GetCachedInventoryItem()
	{
		return cachedSpell;
	}

	public override UnityEngine.UI.Selectable FindSelectableOnLeft()
	{
		// Only the cell at rowCol (0,0), and only while the Magic tab is the current tab link,
		// jumps left to that tab.
		if (rowCol.x == 0)
		{
			if (rowCol.y == 0)
			{
				var gUI = Contexts.sharedInstance.gUI;
				if (gUI.hasUIInventoryTabLink)
				{
					UIInventoryTabLink uiInventoryTabLink = gUI.uIInventoryTabLink;
					if (uiInventoryTabLink.tabBtn.tabLink == GenericTabType.Magic)
					{
						return uiInventoryTabLink.tabBtn;
					}
				}
			}
		}

		return base.FindSelectableOnLeft();
	}

	public override void RefreshContent(int playerID)
	{
		// tableIndex indexes the shared unlocked spell table, not the grid order.
		Spell equippedSpell = Contexts.sharedInstance.game.unlockedSpellTable.value[tableIndex];
		if (Contexts.sharedInstance.game.GetEntityWithPlayerId(playerID).equippedSpells.value.Contains(equippedSpell))
		{
			ToggleContentOccupiedByPlayer(true, playerID);
		}
		else
		{
			ToggleContentOccupiedByPlayer(false, playerID);
		}
	}

	protected override string GetCachedRepresentationOwnerGUID()
	{
		if (cachedSpell != null && cachedSpell.spellConfig != null)
		{
			return cachedSpell.spellConfig.Guid;
		}
		// Without a spell or a spell config, an empty GUID is returned.
		return string.Empty;
	}
}
