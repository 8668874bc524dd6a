/*
 * Fills the ship tab's trinket-style slots with equipped ship spells and ship blueprints, and
 * keeps them in sync while that tab is open. Start registers for tab changes; choosing the Ship
 * tab calls Initialize, and any other tab, or hiding the inventory panel, calls Cleanup.
 * Initialize subscribes to the shared equipped-ship-spell and blueprint events and Cleanup removes
 * the same handlers, so the two must stay paired. Each handler forwards to the base EquipHandler
 * or UnequipHandler with a null player entity. A separate "slots full" prompt fades in and out on
 * request.
 */
using DG.Tweening;
using Rewired;
using Sigtrap.Relays;
using System.Linq;
using UnityEngine;
using static EquippedSpells.SpellSlotInfo;

public class UIInventoryShipItemSlotsController : UIInventoryTrinketSlotsController, IUIInventoryTabLinkListener
{
    public CanvasGroup slotsFullPrompt;

    protected override void Awake()
    {
        base.Awake();
        
        // Hiding the whole panel also unsubscribes, so events are not handled while the inventory
        // is closed.
        Contexts.sharedInstance.gUI.inventoryPanel.value.onPanelHide.AddListener(() => 
        {
            Cleanup();
        }, false);
        ShutdownSlotsFullPrompt();
    }

    private void Start()
    {
        var inventoryPanelEntity = Contexts.sharedInstance.gUI.inventoryPanelEntity;
        if (inventoryPanelEntity != null)
        {
            inventoryPanelEntity.AddUIInventoryTabLinkListener(this);
        }
    }

    /// <summary>
    /// Spells are placed before blueprints, so they take the earlier free slots. Any item that
    /// finds no unoccupied slot is skipped without a message.
    /// </summary>
    protected override void RefreshContentSlots(GameEntity playerEntity, bool playAnim)
    {
        var equippedShipBlueprints = Contexts.sharedInstance.game.equippedShipBlueprints.value;
        var equippedShipSpells = Contexts.sharedInstance.game.equippedPlayerShipSpells.value.GetEquippedSpells();

        foreach(var spell in equippedShipSpells)
        {
            var availSlot = clonedTrinketSlots.Find(item => { return item.occupiedOwner == null; });
            if (availSlot != null)
            {
                availSlot.Populate(null, spell, false);
            }
        }

        var shipBlueprints = equippedShipBlueprints.GetCollection();
        foreach(var blueprint in shipBlueprints)
        {
            var availSlot = clonedTrinketSlots.Find(item => { return item.occupiedOwner == null; });
            if (availSlot != null)
            {
                availSlot.Populate(null, blueprint, false);
            }
        }
    }

    /// <summary>
    /// The slot count equals the number of entries in the level threshold list.
    /// </summary>
    protected override int GetMaxTrinketSlots()
    {
        return AddressableSingletonScriptableObject<GameConfig>.Instance.player.shipConfig.shipBlueprintSlotsThreshold.Count;
    }

    /// <summary>
    /// The unlocked count and the next locked level both come from the same threshold list used for
    /// the slot count.
    /// </summary>
    protected override int GetPlayerUnlockedSlots(out int nextLockedThresholdLevel)
    {
        return GameplayHelper.GetPlayerLevelUnlockedThresholdSlots(out nextLockedThresholdLevel,
            AddressableSingletonScriptableObject<GameConfig>.Instance.player.shipConfig.shipBlueprintSlotsThreshold);
    }

    public void OnUIInventoryTabLink(GUIEntity entity, UITabBtn tabBtn)
    {
        if (tabBtn.tabLink == GenericTabType.Ship)
        {
            // Ship items are global game state and not tied to a player, so null is passed as the
            // player entity.
            Initialize(null);
        }
        else
        {
            Cleanup();
        }
    }

    public override void Initialize(GameEntity playerEntity)
    {
        base.Initialize(playerEntity);

        var spellsDatabase = Contexts.sharedInstance.game.equippedShipBlueprints.value;
        var equippedSpells = Contexts.sharedInstance.game.equippedPlayerShipSpells.value;

        equippedSpells.onEquippedSpell.AddListener(ShipSpellEquippedHandler,false);
        equippedSpells.onUnequippedSpell.AddListener(ShipSpellUnequippedHandler,false);
        
        spellsDatabase.AddedEvent.AddListener(ShipBlueprintEquippedHandler,false);
        spellsDatabase.RemovedEvent.AddListener(ShipBlueprintUnequippedHandler,false);
        ShutdownSlotsFullPrompt();
    }

    public override void Cleanup()
    {
        base.Cleanup();
        var spellsDatabase = Contexts.sharedInstance.game.equippedShipBlueprints.value;
        var equippedSpells = Contexts.sharedInstance.game.equippedPlayerShipSpells.value;

        equippedSpells.onEquippedSpell.RemoveListener(ShipSpellEquippedHandler);
        equippedSpells.onUnequippedSpell.RemoveListener(ShipSpellUnequippedHandler);

        spellsDatabase.AddedEvent.RemoveListener(ShipBlueprintEquippedHandler);
        spellsDatabase.RemovedEvent.RemoveListener(ShipBlueprintUnequippedHandler);
        ShutdownSlotsFullPrompt();
    }

    /// <summary>
    /// Stops the sequence by the id that ShowSlotsFullPrompt gives it, and stops any tween that
    /// targets the canvas group, then leaves the prompt fully transparent.
    /// </summary>
    private void ShutdownSlotsFullPrompt()
    {
        DOTween.Kill(slotsFullPrompt.GetInstanceID());
        slotsFullPrompt.DOKill();
        slotsFullPrompt.alpha = 0f;
    }

    /// <summary>
    /// Restarts the prompt from hidden each time. It fades in over 0.28s, holds 0.48s and fades out
    /// over 0.28s, for 1.04s in total.
    /// </summary>
    public void ShowSlotsFullPrompt()
    {
        ShutdownSlotsFullPrompt();

        float promptDuration = 0.28f;
        float promptIdleDuration = 0.48f;

        Sequence warningAnim = DOTween.Sequence();
        warningAnim.Append(slotsFullPrompt.DOFade(1f, promptDuration));
        warningAnim.AppendInterval(promptIdleDuration);
        warningAnim.Append(slotsFullPrompt.DOFade(0f, promptDuration));
        // Tagging the sequence with the canvas group's instance id lets ShutdownSlotsFullPrompt
        // kill it through DOTween.Kill.
        warningAnim.SetId(slotsFullPrompt.GetInstanceID());
        // Runs on unscaled time, so the prompt still animates when Time.timeScale is zero.
        warningAnim.SetUpdate(true);
    }

    private void ShipSpellEquippedHandler(SpellBase spell)
    {
        EquipHandler(null,spell);
    }

    private void ShipSpellUnequippedHandler(SpellBase spell)
    {
        UnequipHandler(null, spell);
    }

    private void ShipBlueprintEquippedHandler(ShipBlueprint item)
    {
        EquipHandler(null, item);
    }

    private void ShipBlueprintUnequippedHandler(ShipBlueprint item)
    {
        UnequipHandler(null, item);
    }
}
