/*
 * Abstract base for upgradable inventory items, holding a level gauge and an upgrade event.
 * Subclasses supply cost, icon, name, description, equipped state and GUID.
 * CanAffordUpgradeAtLevel asks the subclass for the cost of the level difference and checks it
 * against current gold and crystal. ProcessUpgradeConfirmation dispatches onUpgradedEvent with the
 * target level.
 */
using UnityEngine;
using ProjectStar;
using Sigtrap.Relays;
//----------------------------------------------------------------------
public abstract class InventoryItemBase
{
    /// <summary>
    /// Dispatched with the item and the target level when an upgrade is confirmed.
    /// </summary>
    public Relay<InventoryItemBase, int> onUpgradedEvent = new Relay<InventoryItemBase, int>();
    public LevelValueGauge level;
    //----------------------------------------------------------------------
    public abstract void GetItemUpgradeCost(out int goldCost, out int secondaryCost, int levelDiff);
    //----------------------------------------------------------------------
    public abstract Sprite GetItemUIIcon();    
    //----------------------------------------------------------------------
    public abstract string GetItemName();
    //----------------------------------------------------------------------
    public abstract string GetItemDescription(int previewLevel);
    //----------------------------------------------------------------------
    public abstract bool CanBeUpgradedTo(int previewLevel);
    //----------------------------------------------------------------------
    public bool CanAffordUpgradeAtLevel(int previewLevel)
    {
        int currGold                = Contexts.sharedInstance.gameState.gold.value.currValue;
        int currCrystal             = Contexts.sharedInstance.gameState.crystal.value.currValue;
        // Example: an item at level 3 previewing level 5 asks for the cost of a difference of 2. A
        // preview at or below the current level passes zero or a negative difference.
        int levelDiff               = previewLevel - (int)level;
        GetItemUpgradeCost(out int goldCost, out int secondaryCost, levelDiff);

        // The secondary cost is checked against crystal, and both currencies must cover their
        // cost.
        return currGold >= goldCost && currCrystal >= secondaryCost;
    }
    //----------------------------------------------------------------------
    public virtual void ProcessUpgradeConfirmation(int targetLevel)
    {
        // The base version only notifies listeners; subclasses override it to also change the
        // level.
        onUpgradedEvent?.Dispatch(this, targetLevel);
    }
    //----------------------------------------------------------------------
    public virtual Sprite GetPreviewItemUIIcon(int previewLevel)
    {
        return null;
    }
    //----------------------------------------------------------------------
    public abstract bool IsEquipped();
    //----------------------------------------------------------------------
    public abstract string GetGUID();
}
