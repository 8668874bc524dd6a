/*
 * Fills an inventory grid with the unlocked equipment that fits the active category tab, and
 * equips or unequips items for the player who confirms a cell. GetFilteredTable maps the tab to a
 * part type and, for the two weapon tabs, to a set of allowed weapon types. SortEquipmentItems
 * then filters the shared unlocked list and orders it with an EquipmentComparer that is given the
 * weapons some player is wearing. CreateGridEndRowBuffer pads a row with empty cells wherever the
 * part type or weapon type changes, so each group starts on a fresh row. After Show, the category
 * tabs' down navigation is rewired into the grid.
 */
using ProjectStar.Data;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class EquipmentGridController : UIGridController<Equipment>
{
	/// <summary>
	/// Tab strip whose buttons are linked down into the grid; its first activation button and first
	/// tab button serve as entry points.
	/// </summary>
	public UITabController categoryTabs;

	public override void Show(UIButton activateBtn)
	{
		base.Show(activateBtn);

		// Linking reads cellsTable, so it runs after the base Show.
		LinkUpGridSelectablesWithCategoryTabs();
	}

	protected override UIButton GetTabActivateBtnOverride(UIButton activateBtn)
	{
		// Ignores the passed button and returns the first category activation button, or null if
		// there is none.
		return categoryTabs.activationBtns.FirstOrDefault();
	}

	public override UIButton GetContentFirstSelectableUIButton()
	{
		// The panel's entry point is the first category tab, not a grid cell; the main tab
		// controller points its right navigation here.
		return categoryTabs.tabBtns.FirstOrDefault();
	}

	private void LinkUpGridSelectablesWithCategoryTabs()
	{
		foreach (UITabBtn tabBtn in categoryTabs.tabBtns)
		{
			// Navigation is a struct, so it is copied, changed and assigned back. Clearing first
			// means that a tab left unlinked below keeps no stale down link.
			Navigation navi = tabBtn.navigation;
			navi.selectOnDown = null;
			tabBtn.navigation = navi;
		}
		// The cells with rowCol.x of 0, kept in cellsTable order; tab i is paired with the i-th of
		// them.
		List<UIGridCell> firstColumn = cellsTable.FindAll(item => item.rowCol.x == 0);
		if (firstColumn != null && firstColumn.Count > 0)
		{
			UIGridCell gridCell = firstColumn[firstColumn.Count - 1];
			// Linking only happens when the last of these cells is populated.
			if (gridCell.isPopulated)
			{
				for (int i = 0; i < categoryTabs.tabBtns.Count; i++)
				{
					UITabBtn tabBtn = categoryTabs.tabBtns[i];
					if (tabBtn.interactable)
					{
						// Tabs beyond the number of cells clamp to the last cell. For example,
						// with 5 tabs and 3 cells, tabs 3 and 4 both go down to cell 2. That
						// cell's up link is then held by whichever interactable tab is processed
						// last.
						if (i < firstColumn.Count)
						{
							gridCell = firstColumn[i];
						}
						else
						{
							gridCell = firstColumn[firstColumn.Count - 1];
						}

						Navigation navi = tabBtn.navigation;
						navi.selectOnDown = gridCell;
						tabBtn.navigation = navi;
						if (gridCell != null)
						{
							Navigation gridCellNavi = gridCell.navigation;
							gridCellNavi.selectOnUp = tabBtn;
							gridCell.navigation = gridCellNavi;
						}
						gridCell = null;
					}
				}
			}
		}
	}

	/// <summary>
	/// Walks the unlocked list and keeps items of the given part type. An empty constraint list
	/// means no weapon filter, which is the case for the head, body and trinket tabs. Weapons of
	/// this part type that have an equipped owner are collected whatever their weapon type and
	/// handed to the comparer. OrderBy is lazy, so sorting happens when the caller enumerates the
	/// result.
	/// </summary>
	private IEnumerable<Equipment> SortEquipmentItems(EquipmentPartType partType, IEnumerable<WeaponType> weaponTypeConstraints)
	{
		List<Equipment> equippedWeapons = new List<Equipment>();
		List<Equipment> tabTypeItems = new List<Equipment>();

		List<Equipment> unlockedItems = Contexts.sharedInstance.game.unlockedEquipmentList.value;

		for (int i = 0; i < unlockedItems.Count; i++)
		{
			Equipment item = unlockedItems[i];

			if (partType == item.itemData.partType)
			{
				if (weaponTypeConstraints.Count() == 0 || weaponTypeConstraints.Contains(item.itemData.weaponType))
				{
					tabTypeItems.Add(item);
				}
				if (item.IsWeapon() && item.GetEquippedOwner() != null)
				{
					equippedWeapons.Add(item);
				}
			}
		}

		return tabTypeItems.OrderBy(x => x, new EquipmentComparer(equippedWeapons));
	}

	/// <summary>
	/// The melee tab allows SWORD, SHIELD and CLAW, and the ranged tab allows GUNS and WANDS. Every
	/// other tab gets an empty list, which SortEquipmentItems treats as no filter.
	/// </summary>
	private List<WeaponType> GetTabWeaponConstraints(GenericTabType tabType)
	{
		List<WeaponType> res = new List<WeaponType>();

		if (tabType == GenericTabType.CategoryWeapon_1)
		{
			res.Add(WeaponType.SWORD);
			res.Add(WeaponType.SHIELD);
			res.Add(WeaponType.CLAW);
		}
		else if (tabType == GenericTabType.CategoryWeapon_2)
		{
			res.Add(WeaponType.GUNS);
			res.Add(WeaponType.WANDS);
		}

		return res;
	}

	/// <summary>
	/// Tabs without a mapping fall back to HEAD, so they list head items.
	/// </summary>
	private EquipmentPartType MapTabToEquipmentType(GenericTabType tabType)
	{
		switch (tabType)
		{
			case GenericTabType.CategoryHead:
				return EquipmentPartType.HEAD;
			case GenericTabType.CategoryBody:
				return EquipmentPartType.BODY;
			case GenericTabType.CategoryWeapon_1:
				return EquipmentPartType.WEAPON_MELEE;
			case GenericTabType.CategoryWeapon_2:
				return EquipmentPartType.WEAPON_RANGED;
			case GenericTabType.CategoryTrinket:
				return EquipmentPartType.TRINKET;
			default:
				// Default value
				return EquipmentPartType.HEAD;
		}
	}

	/// <summary>
	/// Reverse of MapTabToEquipmentType, kept static for callers outside this grid; unmapped part
	/// types give the head tab.
	/// </summary>
	public static GenericTabType MapEquipmentTypeToInventoryCategoryTab(EquipmentPartType equipmentPartType)
	{
		switch (equipmentPartType)
		{
			case EquipmentPartType.HEAD:
				return GenericTabType.CategoryHead;
			case EquipmentPartType.BODY:
				return GenericTabType.CategoryBody;
			case EquipmentPartType.WEAPON_MELEE:
				return GenericTabType.CategoryWeapon_1;
			case EquipmentPartType.WEAPON_RANGED:
				return GenericTabType.CategoryWeapon_2;
			case EquipmentPartType.TRINKET:
				return GenericTabType.CategoryTrinket;
			default:
				// Default value
				return GenericTabType.CategoryHead;
		}
	}

	protected override IEnumerable<Equipment> GetFilteredTable(GenericTabType tabLink)
	{
		EquipmentPartType mappedEquipmentType = MapTabToEquipmentType(tabLink);

		List<WeaponType> weaponConstraints = GetTabWeaponConstraints(tabLink);

		return SortEquipmentItems(mappedEquipmentType, weaponConstraints);
	}

	protected override string GetContentElementName(Equipment element)
	{
		return element.itemData.itemName;
	}

	protected override GameEntity GetContentElementOwner(Equipment element)
	{
		return element.GetEquippedOwner();
	}

	protected override Sprite GetContentElementSprite(Equipment element)
	{
		// The icon depends on the item's current level, so the same item can show different
		// sprites.
		return element.itemData.GetUIIconSprite(element.level.currValue);
	}

	/// <summary>
	/// Called for each element, with its index in the filtered list and a column counter passed by
	/// ref. The last element never gets padding because it has no next item to compare against.
	/// </summary>
	protected override void CreateGridEndRowBuffer(List<Equipment> filteredTableList, Equipment element, int currCellIter, ref int colIter)
	{
		Equipment nextItem = null;
		if (currCellIter + 1 < filteredTableList.Count)
		{
			nextItem = filteredTableList[currCellIter + 1];
		}

		// Create empty grids for the remainder of the Column row
		if (nextItem != null)
		{
			// A break is needed when the part type changes, or when a weapon is followed by a
			// different weapon type.
			bool insertBuffer = element.itemData.partType != nextItem.itemData.partType || (element.itemData.IsWeapon() && element.itemData.weaponType != nextItem.itemData.weaponType);
			if (insertBuffer)
			{
				// Fills out the rest of the row. For example, with constraintCount 4 and colIter
				// 1, columnDiff is 2, so cells are added for columns 2 and 3 and colIter ends at
				// 3.
				int columnDiff = gridLayoutGroup.constraintCount - 1 - colIter;
				for (int j = 0; j < columnDiff; j++)
				{
					UIGridCell emptyCell = CreateCell();
					// Populating with null and -1 indices leaves the cell as an empty spacer.
					emptyCell.Populate(null, -1, -1, -1, -1);

					emptyCell.name = "Cell_Buffer";
					colIter++;
				}
			}
		}
	}

	protected override int GetContentElementTableIndex(Equipment element)
	{
		// List.IndexOf gives -1 for an item that is not in the unlocked list.
		return Contexts.sharedInstance.game.unlockedEquipmentList.value.IndexOf(element);
	}

	/// <summary>
	/// Toggles an item on the confirming player: an item they wear is taken off (a weapon gives way
	/// to its naked weapon), else it is put on unless another player wears it, which shakes the cell.
	/// </summary>
	protected override void OnGridCellSelectionConfirmed(Equipment element, int playerID, UIButton targetBtn)
	{
		GameEntity playerEntity = Contexts.sharedInstance.game.GetEntityWithPlayerId(playerID);
		// Upgrade and magic mirror cells share the EquipmentGridCell type but are left out of equip
		// toggling.
		if (playerEntity == null || targetBtn.GetComponent<UpgradeEquipmentGridCell>() != null || targetBtn.GetComponent<MagicMirrorGridCell>() != null)
		{
			return;
		}

		EquippedItems equippedItems = playerEntity.equippedItems.value;
		if (equippedItems.Contains(element))
		{
			equippedItems.UnequipItem(playerEntity, element);
		}
		else if (element.GetEquippedOwner() == null)
		{
			equippedItems.EquipItem(playerEntity, element);
		}
		else
		{
			targetBtn.ShowReject(playerID);
		}
	}

	/// <summary>
	/// Slot totals per category come from the equipment database; unmapped tabs report 0.
	/// </summary>
	protected override int GetTotalPossibleGridContent(GenericTabType tabLink)
	{
		switch (tabLink)
		{
			case GenericTabType.CategoryHead:
				return AddressableSingletonScriptableObject<EquipmentDatabase>.Instance.GetInclusivePartTypeCount(EquipmentPartType.HEAD);
			case GenericTabType.CategoryBody:
				return AddressableSingletonScriptableObject<EquipmentDatabase>.Instance.GetInclusivePartTypeCount(EquipmentPartType.BODY);
			case GenericTabType.CategoryWeapon_1:
				return AddressableSingletonScriptableObject<EquipmentDatabase>.Instance.GetInclusivePartTypeCount(EquipmentPartType.WEAPON_MELEE);
			case GenericTabType.CategoryWeapon_2:
				return AddressableSingletonScriptableObject<EquipmentDatabase>.Instance.GetInclusivePartTypeCount(EquipmentPartType.WEAPON_RANGED);
			case GenericTabType.CategoryTrinket:
				return AddressableSingletonScriptableObject<EquipmentDatabase>.Instance.GetInclusivePartTypeCount(EquipmentPartType.TRINKET);
			default:
				return 0; // Default value
		}
	}
}
