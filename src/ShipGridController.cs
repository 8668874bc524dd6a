/*
 * Fills the ship inventory grid with unlocked ship spells that have a ship spell slot and with all
 * unlocked ship blueprints, sorted by ShipItemComparer. The base grid controller calls the
 * overridden hooks per element for its name, icon, owner, table index and end-of-row padding.
 * Confirming a blueprint cell adds it to or removes it from the equipped blueprint list, then
 * refreshes blueprint effects. Confirming a spell cell equips it into its configured slot or
 * unequips it. A new equip is refused while the ship item slots are full.
 */
using Entitas;
using ProjectStar.Localization;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class ShipGridController : UIGridController<InventoryItemBase>
{
    /// <summary>
    /// Slots panel used to show the full-slots prompt and to play the reject effect on its trinket
    /// slots.
    /// </summary>
    public UIInventoryShipItemSlotsController UIInventoryShipItemSlotsController;
    
    public override void Show(UIButton activateBtn)
    {
        base.Show(activateBtn);
        
        UITabBtn shipTabBtn = null;
        // Takes the first activation button that carries a UITabBtn linked to the Ship tab; if
        // none does, no navigation is changed.
        foreach(var uiBtn in activationBtns)
        {
            if(uiBtn.TryGetComponent<UITabBtn>(out var subjectButton) 
                && subjectButton.tabLink == GenericTabType.Ship)
            {
                shipTabBtn = subjectButton;
                break;
            }
        }

        if(shipTabBtn != null)
        {
            // Unity's Navigation is a struct, so each copy is edited and then assigned back to
            // take effect.
            var tabBtnNav = shipTabBtn.navigation;
            var cell = cellsTable[0];
            var cellNav = cell.navigation;
            // The tab and the cell at index 0 are linked both ways only when that cell holds a
            // spell. Otherwise the tab's right link and its nextNavigationLink are cleared, and
            // the cell's navigation is left as it was.
            if(cell is ShipGridCell shipGridCell && shipGridCell.cachedSpell != null)
            {
                tabBtnNav.selectOnRight = cell;
                cellNav.selectOnLeft = shipTabBtn;
                shipTabBtn.navigation = tabBtnNav;
                cell.navigation = cellNav;
            }
            else
            {
                tabBtnNav.selectOnRight = null;
                shipTabBtn.navigation = tabBtnNav;
                shipTabBtn.nextNavigationLink = null;
            }
        }
    }
    
    protected override string GetContentElementName(InventoryItemBase element)
    {
        return element.GetItemName();
    }

    protected override GameEntity GetContentElementOwner(InventoryItemBase element)
    {
        // The owner is the player entity with id 0 when the blueprint or spell is in its equipped
        // list. A missing equipped list or an unequipped item gives null.
        if(element is ShipBlueprint shipBlueprint)
        {
            if (!Contexts.sharedInstance.game.hasEquippedShipBlueprints)
                return null;

            if (Contexts.sharedInstance.game.equippedShipBlueprints.value.Contains(shipBlueprint))
                return Contexts.sharedInstance.game.GetEntityWithPlayerId(0);

        }

        if (element is ShipSpell shipSpell)
        {
            if (!Contexts.sharedInstance.game.hasEquippedPlayerShipSpells)
                return null;

            if (Contexts.sharedInstance.game.equippedPlayerShipSpells.value.Contains(shipSpell))
                return Contexts.sharedInstance.game.GetEntityWithPlayerId(0);
        }

        return null;
    }

    protected override Sprite GetContentElementSprite(InventoryItemBase element)
    {
        return element.GetItemUIIcon();
    }

    protected override int GetContentElementTableIndex(InventoryItemBase element)
    {
        // These are exact type checks, so a subclass of either type falls through to 0. An item
        // absent from its table gives IndexOf's -1.
        if (element.GetType() == typeof(ShipSpell))
        {
            return Contexts.sharedInstance.game.unlockedShipSpellTable.value.IndexOf(element as ShipSpell);
        }
        else if(element.GetType() == typeof(ShipBlueprint))
        {
            return Contexts.sharedInstance.game.unlockedShipBlueprints.value.IndexOf(element as ShipBlueprint);
        }

        return 0;
    }

    protected override IEnumerable<InventoryItemBase> GetFilteredTable(GenericTabType tabLink)
    {
        var combinedShipItemTable = new List<InventoryItemBase>();
        foreach(var shipSpell in Contexts.sharedInstance.game.unlockedShipSpellTable.value)
        {
            // Spells without a ship spell slot (slot 0; slots count from 1) cannot be equipped and
            // are left out of the grid.
            if (shipSpell.spellConfig is ShipSpellConfig shipSpellConfig &&
                shipSpellConfig.shipSpellSlot != 0)
                combinedShipItemTable.Add(shipSpell);
        }

        foreach (var shipBlueprint in Contexts.sharedInstance.game.unlockedShipBlueprints.value.GetCollection())
        {
            combinedShipItemTable.Add(shipBlueprint);
        }

        // OrderBy is a stable sort, so items the comparer ranks equal keep the
        // spells-then-blueprints order built above.
        return combinedShipItemTable.OrderBy(x => x, new ShipItemComparer());
    }

    protected override void CreateGridEndRowBuffer(List<InventoryItemBase> filteredTableList, InventoryItemBase element, int currCellIter, ref int colIter)
    {
        //clear the bottom of the grid cell
        InventoryItemBase nextCollElement = null;
        if (currCellIter + 1 < filteredTableList.Count)
        {
            nextCollElement = filteredTableList[currCellIter + 1];
        }

        // Padding is added after the element at currCellIter only when the next element has a
        // different runtime type. It fills the rest of the current row with empty cells. The last
        // element adds nothing.
        if (nextCollElement != null && element.GetType() != nextCollElement.GetType())
        {
            // Example: with constraintCount 4 and colIter 1, this gives 4 - 1 - 1 = 2 buffer
            // cells, and colIter ends at 3, the last column.
            var leftOverCellRemainder = gridLayoutGroup.constraintCount - 1 - colIter;
            for (int cell = 0; cell < leftOverCellRemainder; cell++)
            {
                var gridCell = CreateCell();

                // Buffer cells get no content and -1 for every index.
                gridCell.Populate(null, -1, -1, -1, -1);
                gridCell.name = "Cell_Buffer";

                colIter++;
            }
        }
    }

    protected override int GetTotalPossibleGridContent(GenericTabType tabLink)
    {
        // Capacity is the number of ship special ammo types plus the number of blueprints in the
        // blueprint database, independent of what is unlocked.
        var shipSpecialAmmoCount = AddressableSingletonScriptableObject<SpellConfigDatabase>.Instance.totalShipSpecialAmmoType;
        var shipBlueprintCount = AddressableSingletonScriptableObject<ShipBlueprintDatabase>.Instance.contentTable.Count;
        return shipSpecialAmmoCount + shipBlueprintCount;
    }

    private bool ValidateShipItemEquip(InventoryItemBase element, UIButton targetBtn)
    {
        // When the slots are full, the reject effect plays on the confirmed cell and on every
        // cloned trinket slot, the full-slots prompt is shown, and false stops the equip.
        // Unequipping never reaches this check.
        if (GameplayHelper.IsShipItemSlotsFull())
        {
            targetBtn.ShowReject();

            UIInventoryShipItemSlotsController.ShowSlotsFullPrompt();

            var trinkets = UIInventoryShipItemSlotsController.GetClonedTrinketSlots();
            foreach (UIInventoryTrinketSlotElement trinketSlot in trinkets)
            {
                trinketSlot.ShowReject();
            }

            return false;
        }

        return true;
    }

    protected override void OnGridCellSelectionConfirmed(InventoryItemBase element, int playerID, UIButton targetBtn)
    {
        if (targetBtn.TryGetComponent<ShipGridCell>(out var itemGridCell))
        {
            // Confirming a blueprint toggles it: an equipped one is removed, otherwise it is added
            // only if the slots allow. The equip or unequip sound plays only when the list
            // changed.
            if (itemGridCell.cachedShipBlueprint != null)
            {
                if (Contexts.sharedInstance.game.hasEquippedShipBlueprints)
                {
                    var equippedShipBlueprints = Contexts.sharedInstance.game.equippedShipBlueprints.value;
                    if (equippedShipBlueprints.Contains(itemGridCell.cachedShipBlueprint))
                    {
                        equippedShipBlueprints.Remove(itemGridCell.cachedShipBlueprint);
                        Contexts.sharedInstance.audio.PlaySound(AddressableSingletonScriptableObject<GameConfig>.Instance.audioConfig.shipItemUnequipped);
                    }
                    else
                    {
                        if (ValidateShipItemEquip(element, targetBtn))
                        {
                            equippedShipBlueprints.Add(itemGridCell.cachedShipBlueprint);
                            Contexts.sharedInstance.audio.PlaySound(AddressableSingletonScriptableObject<GameConfig>.Instance.audioConfig.shipItemEquipped);
                        }
                    }

                    // Blueprint effects are refreshed after every blueprint confirm while the
                    // equipped list exists, including a refused equip.
                    AddShipBlueprintSystem.RefreshShipBlueprintEffects();
                    return;
                }
            }
            else if(itemGridCell.cachedSpell != null)
            {
                if (Contexts.sharedInstance.game.hasEquippedPlayerShipSpells)
                {
                    var equippedSpells = Contexts.sharedInstance.game.equippedPlayerShipSpells.value;
                    if (equippedSpells.Contains(itemGridCell.cachedSpell))
                    {
                        // Spells go through EquippedSpells' UnequipSpell and EquipSpellSlot rather
                        // than a plain list edit, and this branch runs no effects refresh.
                        equippedSpells.UnequipSpell(itemGridCell.cachedSpell);
                        Contexts.sharedInstance.audio.PlaySound(AddressableSingletonScriptableObject<GameConfig>.Instance.audioConfig.shipItemUnequipped);
                    }
                    else
                    {
                        if (ValidateShipItemEquip(element, targetBtn))
                        {
                            var shipSpell = itemGridCell.cachedSpell;
                            // The slot comes from the spell's ShipSpellConfig, the same slot
                            // number GetFilteredTable requires to be non-zero.
                            var shipSpellConfig = shipSpell.spellConfig as ShipSpellConfig;
                            equippedSpells.EquipSpellSlot(shipSpell, shipSpellConfig.shipSpellSlot);
                            Contexts.sharedInstance.audio.PlaySound(AddressableSingletonScriptableObject<GameConfig>.Instance.audioConfig.shipItemEquipped);
                        }
                    }
                }
            }
        }
    }

    
}
