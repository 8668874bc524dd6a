/*
 * Stats panel for the ship tab that previews a selected or hovered ship spell or blueprint: title,
 * description, icon and a small set of stat displays. Grid selections arrive through
 * OnPlayerUIButtonSelection. For the keyboard-and-mouse player, Populate also subscribes to hover,
 * hover-exit and confirm events on the ship item slots' cloned trinket slots, and Vacate removes
 * those listeners. Spells show an estimated damage from ship strength at the current level;
 * blueprints show their health and attack bonuses at level 1.
 */
using ProjectStar.Localization;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class ShipStatsPanel : UIInventoryStatsPanelBase
{
    public List<StatsUIDisplay> genericBonusStatsTable = new List<StatsUIDisplay>();

    public ShipGridController gridController;
    public Image itemIcon;

    public UIInventorySpellSlotsController spellSlotsController;
    public UIInventoryShipItemSlotsController shipItemSlotsController;  

    protected override void Populate(GameEntity playerEntity)
    {
        base.Populate(playerEntity);

        // Trinket slot listeners are only added when this panel displays the keyboard-and-mouse
        // player; the handlers look that player's id up again when they fire.
        var kbmID = ControllerManager.Instance.GetKBMPlayerID();
        if (playerDisplayIndex == kbmID)
        {
            foreach(UIInventoryTrinketSlotElement shipTrinketSlot in shipItemSlotsController.clonedTrinketSlots)
            {
                shipTrinketSlot.onMouseSelection.AddListener(MousePreviewShipItem);
                shipTrinketSlot.onMouseSelectionExit.AddListener(ShowNoSelectionBufferDisplay);
                shipTrinketSlot.onMouseSelectionConfirm.AddListener(MouseDeselectConfirmCachedShipItem);
            }
        }

        
    }

    protected override void Vacate()
    {
        base.Vacate();

        foreach (UIInventoryTrinketSlotElement shipTrinketSlot in shipItemSlotsController.clonedTrinketSlots)
        {
            shipTrinketSlot.onMouseSelection.RemoveListener(MousePreviewShipItem);
            shipTrinketSlot.onMouseSelectionExit.RemoveListener(ShowNoSelectionBufferDisplay);
            shipTrinketSlot.onMouseSelectionConfirm.RemoveListener(MouseDeselectConfirmCachedShipItem);
        }

        spellSlotsController.Cleanup();
    }

    private void MousePreviewShipItem(InventoryItemBase item)
    {
        // A hover that passes a null item leaves the display unchanged.
        if (item != null)
        {
            var kbmID = ControllerManager.Instance.GetKBMPlayerID();
            PreviewShipItemHelper(item, kbmID);
        }
    }

    private void MouseDeselectConfirmCachedShipItem(InventoryItemBase item)
    {
        if (item != null)
        {
            var kbmID = ControllerManager.Instance.GetKBMPlayerID();
            // Hands the item and the keyboard-and-mouse player's id to DeselectConfirmCachedItem,
            // together with the ship grid controller.
            DeselectConfirmCachedItem(gridController, item, kbmID);
        }
    }

    public override void OnPlayerUIButtonSelection(GUIEntity entity, int playerID, UIButton button, bool isMouseInput)
    {
        // Selections from other players are ignored before the base handler runs.
        if (playerID != playerDisplayIndex)
            return;

        base.OnPlayerUIButtonSelection(entity, playerID, button, isMouseInput);

        if (button != null && button.TryGetComponent<ShipGridCell>(out var shipGridCell))
        {
            var shipSpell = shipGridCell.cachedSpell;
            var shipBlueprint = shipGridCell.cachedShipBlueprint;

            InventoryItemBase itemBase = null;
            // The spell takes priority. If neither is set, null is previewed, which fills nothing
            // but still shows the selection display root.
            if (shipSpell != null)
            {
                itemBase = shipSpell;
            }
            else
            {
                itemBase = shipBlueprint;
            }

            PreviewShipItemHelper(itemBase, playerID);
        }
    }

    private void PreviewShipItemHelper(InventoryItemBase item, int playerID)
    {
        if (item is ShipSpell shipSpell)
        {
            var getSpellLevelConfig = shipSpell.spellLevelConfig;

            title.text = getSpellLevelConfig.spellNameTerm.TranslateOrDefault(getSpellLevelConfig.spellName);
            passiveDescription.text = getSpellLevelConfig.spellDescriptionTerm.TranslateOrDefault(getSpellLevelConfig.spellDescription);
            // Sprite tags are replaced after translation, using the selecting player's id.
            passiveDescription.text = RichTextSpriteHelper.ReplaceRichTextSpriteTags(passiveDescription.text, playerID);

            // The level row is hidden, while its text is still kept up to date.
            levelRoot?.gameObject.SetActive(false);
            level.text = shipSpell.level.currValue.ToString();

            itemIcon.gameObject.SetActive(true);
            itemIcon.sprite = getSpellLevelConfig.UISprite;

            UpdateSpellStatsBonus(shipSpell);
        }

        // This is a nested if without braces: a blueprint without item data previews nothing, and
        // the display root is still shown below.
        if (item is ShipBlueprint shipBlueprint)
            if (shipBlueprint.itemData != null)
            {
                var blueprintData = shipBlueprint.itemData;
                title.text = blueprintData.itemNameTerm.TranslateOrDefault(blueprintData.itemName);

                // Blueprint text is taken for level 1. After sprite-tag replacement, its format
                // placeholder is filled with the absolute display level, so a display level of -3
                // prints 3.
                var (descriptionTerm, description) = blueprintData.GetDescription(1, out var displayLevel);
                passiveDescription.text = descriptionTerm.TranslateOrDefault(description);
                
                passiveDescription.text = RichTextSpriteHelper.ReplaceRichTextSpriteTags(passiveDescription.text, playerID);
                passiveDescription.text = string.Format(passiveDescription.text, Mathf.Abs(displayLevel));


                levelRoot?.gameObject.SetActive(false);

                itemIcon.gameObject.SetActive(true);
                itemIcon.sprite = blueprintData.icon;
                
                

                UpdateStatsBonus(shipBlueprint);
            }
        

        ShowSelectionContentDisplayRoot();
    }

    private void UpdateSpellStatsBonus(ShipSpell spell)
    {
        // Every stat display is vacated first, then one free display is filled.
        genericBonusStatsTable.ForEach(item => item.Vacate());

        var level = Contexts.sharedInstance.gameState.level.value;
        var shipStrength = AddressableSingletonScriptableObject<GameConfig>.Instance.player.shipStrength.GetStatValue(level);
        var strMultiplier = spell.GetCurrLevelAttackStatMultiplier(AttackStatFlags.STR);
        // Example: a ship strength of 10 at this level with a STR multiplier of 1.25 gives 12.5,
        // which is rounded up to 13.
        var estimatedDamage = Mathf.CeilToInt(shipStrength * strMultiplier);

        var statsDisplay = GetAvailableStatDisplay();
        statsDisplay.Populate(estimatedDamage, spell.spellLevelConfig.elementalType, StatsUIDisplay.StatsDisplayType.Damage, true);
    }

    private void UpdateStatsBonus(ShipBlueprint shipBlueprint)
    {
        genericBonusStatsTable.ForEach(item => item.Vacate());

        var blueprintData = shipBlueprint.itemData;
        // Blueprint bonuses are always shown for level 1, as the health and strength values of
        // BonusValueDiff displays.
        int displayNextLevel = 1;
        if(blueprintData != null)
        {
            var statsDisplay = GetAvailableStatDisplay();
            statsDisplay.Populate(blueprintData.health.GetStatValue(displayNextLevel), StatsIconType.Health, StatsUIDisplay.StatsDisplayType.BonusValueDiff);

            statsDisplay = GetAvailableStatDisplay();
            statsDisplay.Populate(blueprintData.attack.GetStatValue(displayNextLevel), StatsIconType.Strength, StatsUIDisplay.StatsDisplayType.BonusValueDiff);
        }
    }

    private StatsUIDisplay GetAvailableStatDisplay()
    {
        // The first display whose root is inactive in the hierarchy counts as free; List.Find
        // returns null when none is.
        return genericBonusStatsTable.Find(item => !item.displayRoot.activeInHierarchy);
    }

    protected override bool IsInvalidValidGridCellSelection(UIButton button)
    {
        // A null button, or any button without a ShipGridCell, counts as an invalid grid
        // selection.
        return button == null || button.GetComponent<ShipGridCell>() == null;
    }
}
