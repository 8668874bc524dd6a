/*
 * Refreshes a player's HUD weapon icon when an active-weapon-changed or equipment-changed event
 * entity appears in the game context. For each collected entity it takes the player id from
 * whichever event owner it carries. It then finds the player entity with that id and asks its
 * equipped items for the active weapon, which picks the icon. Active-weapon event entities are
 * marked destroyed once read, and equipment events are left in place.
 */
using System.Collections.Generic;
using Entitas;

public class ActiveWeaponChangedEventUIHandler : ReactiveSystem<GameEntity>
{
    public ActiveWeaponChangedEventUIHandler(Contexts contexts)
        : base(contexts.game)
    {
    }

    protected override void Execute(List<GameEntity> entities)
    {
        PlayerUICanvasBehaviour playerHUD = Contexts.sharedInstance.gUI.playerHUD.value;
        foreach (GameEntity entity in entities)
        {
            // Starts at 0, so an equipment event whose owner has no player id is looked up as
            // player 0.
            int playerId = 0;
            WeaponType iconType = WeaponType.SWORD;
            if (entity.hasActiveWeaponChangedEvent)
            {
                if (entity.activeWeaponChangedEvent.owner != null && entity.activeWeaponChangedEvent.owner.hasPlayerId)
                {
                    playerId = entity.activeWeaponChangedEvent.owner.playerId.value;
                }
                entity.isDestroyed = true;
            }
            else if (entity.hasEquipmentChangedEvent && entity.equipmentChangedEvent.owner != null && entity.equipmentChangedEvent.owner.hasPlayerId)
            {
                playerId = entity.equipmentChangedEvent.owner.playerId.value;
            }
            GameEntity entityWithPlayerId = Contexts.sharedInstance.game.GetEntityWithPlayerId(playerId);
            if (entityWithPlayerId == null)
            {
                // This is a break, not a continue, so a missing player entity stops the rest of
                // this batch as well.
                break;
            }
            // With no equipped items or no active weapon, iconType keeps its SWORD default.
            if (entityWithPlayerId.hasEquippedItems && entityWithPlayerId.equippedItems.value.GetActiveWeapon(out var equipment))
            {
                iconType = equipment.itemData.weaponType;
            }
            playerHUD.GetPlayerHealthHUD(playerId).UpdateWeaponIcon(iconType);
        }
    }

    protected override bool Filter(GameEntity entity)
    {
        // Active-weapon events without a player-owned owner are dropped before Execute.
        if (entity.hasActiveWeaponChangedEvent && (entity.activeWeaponChangedEvent.owner == null || !entity.activeWeaponChangedEvent.owner.hasPlayerId))
        {
            return false;
        }
        return true;
    }

    protected override ICollector<GameEntity> GetTrigger(IContext<GameEntity> context)
    {
        // AnyOf means an entity with either event component is collected.
        return context.CreateCollector(GameMatcher.AnyOf(GameMatcher.ActiveWeaponChangedEvent, GameMatcher.EquipmentChangedEvent));
    }
}
