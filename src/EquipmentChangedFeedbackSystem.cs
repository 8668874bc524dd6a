/*
 * Plays an equip or unequip sound and a light controller vibration when equipment-changed events
 * are added, but only while the inventory panel is showing. The event's owner supplies the player
 * id that selects which controller vibrates.
 */
using Entitas;
using System.Collections.Generic;

public class EquipmentChangedFeedbackSystem : ReactiveSystem<GameEntity>
{
    private GameContext gameContext;
    private InputContext inputContext;
    private AudioContext audioContext;

    public EquipmentChangedFeedbackSystem(Contexts contexts) : base(contexts.game)
    {
        this.gameContext = contexts.game;
        this.inputContext = contexts.input;
        this.audioContext = contexts.audio;
    }

    protected override void Execute(List<GameEntity> entities)
    {
        // Holds the owning player's id for the vibration call; a hidden inventory panel skips the
        // vibration entirely through the continue below.
        int playerIdSet = -1;
        foreach (GameEntity entity in entities)
        {
            if (entity.hasEquipmentChangedEvent)
            {
                // If not visible, do not "animate" the changes
                if (!Contexts.sharedInstance.gUI.inventoryPanel.value.isShowing)
                {
                    continue;
                }

                EquipmentChangedEventComponent eventComponent = entity.equipmentChangedEvent;
                playerIdSet = eventComponent.owner.playerId.value;
                // An event with both fields set plays only the equip sound; with neither set no
                // sound plays, but the vibration still fires.
                if (eventComponent.equippedEquipment != null)
                {
                    // Equipped
                    audioContext.PlaySound(AddressableSingletonScriptableObject<GameConfig>.Instance.audioConfig.equipmentEquipped);
                }
                else if (eventComponent.unequippedEquipment != null)
                {
                    // Unequipped
                    audioContext.PlaySound(AddressableSingletonScriptableObject<GameConfig>.Instance.audioConfig.equipmentUnequipped);
                }
            }

            inputContext.SetVibration(playerIdSet, VibrationPresetReferences.Light);
        }
    }

    protected override bool Filter(GameEntity entity)
    {
        return entity.hasEquipmentChangedEvent;
    }

    protected override ICollector<GameEntity> GetTrigger(IContext<GameEntity> context)
    {
        return context.CreateCollector(GameMatcher.EquipmentChangedEvent.Added());
    }
}
