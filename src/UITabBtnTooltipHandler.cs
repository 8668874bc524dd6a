/*
 * Rebuilds all tooltips whenever a player's UI button selection is added or replaced. The
 * collected entities are ignored, and every tooltip is recomputed from the current selections.
 * RefreshToolTips is static so other code can force the same rebuild.
 */
using Entitas;
using System.Collections.Generic;
using UnityEngine;
using Entitas.Unity;

public class UITabBtnTooltipHandler : ReactiveSystem<GUIEntity>
{
    public UITabBtnTooltipHandler(Contexts contexts) : base(contexts.gUI)
    {
    }

    protected override void Execute(List<GUIEntity> entities)
    {
        RefreshToolTips();
    }

    protected override bool Filter(GUIEntity entity)
    {
        return true;
    }

    protected override ICollector<GUIEntity> GetTrigger(IContext<GUIEntity> context)
    {
        return context.CreateCollector(GUIMatcher.PlayerUIButtonSelection);
    }
    
    /// <summary>
    /// All tooltips are hidden first. A tooltip is shown again only if its player's selection is an
    /// enabled tab button with a description entry, or an occupied grid cell. Any other selection
    /// leaves it hidden.
    /// </summary>
    public static void RefreshToolTips()
    {
        foreach (var ed in Contexts.sharedInstance.gUI.GetGroup(GUIMatcher.UITooltip))
        {
            ed.uITooltip.value.Hide();
        }

        foreach (var e in Contexts.sharedInstance.gUI.GetGroup(GUIMatcher.PlayerUIButtonSelection))
        {
            var btn = e.playerUIButtonSelection.button;

            // Tooltips are indexed by player id, so each player's selection only drives that
            // player's tooltips.
            foreach (var ee in Contexts.sharedInstance.gUI.GetEntitiesWithUITooltip(e.playerUIButtonSelection
                         .playerID))
            {
                var uiTooltip = ee.uITooltip.value;
                var cfg = AddressableSingletonScriptableObject<GameConfig>.Instance.UIInfoConfig;

                if (btn is UITabBtn { buttonState: not UIButton.ButtonState.Disabled } tabBtn)
                {
                    var infoEntry = AddressableSingletonScriptableObject<GameConfig>.Instance.UIInfoConfig
                        .UIInventoryTabDescriptionInfoTable
                        .Find(item => item.tabLink == tabBtn.tabLink);
                    // A tab with no matching description entry keeps its tooltip hidden.
                    if (infoEntry != null)
                        {
                        uiTooltip.Show(tabBtn, infoEntry.content.content, infoEntry.content.translateID);
                        }
                }
                else if (btn is UIGridCell cell && cell.IsOccupied())
                {
                    var tooltipGridCellEquippedMSG = cfg.tooltipGridCellEquippedMSG;
                    var tooltipGridCellEquippedMSGTerm = cfg.tooltipGridCellEquippedMSGTerm;
                    // The co-op flag is set only in co-op mode and only for cells without a
                    // ShipGridCell component.
                    var isCoop = Contexts.sharedInstance.gameState.isCoOpMode && btn.GetComponent<ShipGridCell>() == null;
                    // The occupant flag is passed one lower, so a flag of 1 becomes 0.
                    uiTooltip.Show(cell, tooltipGridCellEquippedMSG, tooltipGridCellEquippedMSGTerm, isCoop, cell.GetOccupantIndexFlag() - 1);
                }
            }
        }
    }
}
