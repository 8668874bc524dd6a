/*
 * Gives the player ship a world health bar each time the PlayerShip flag is added. The bar is
 * taken from the pool, parented to the health-bar canvas, attached to the ship's transform at the
 * configured ship height, and linked to the ship's combat agent and entity so it can follow the
 * ship and show its health.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;
using ProjectStar;
using System.Collections.Generic;
using UnityEngine;

[Game]
public class AttachPlayerShipHealthUI : ReactiveSystem<GameEntity>
{
    public AttachPlayerShipHealthUI(Contexts contexts) : base(contexts.game)
    {
    }

    protected override void Execute(List<GameEntity> entities)
    {
        Canvas canvas = Contexts.sharedInstance.gUI.healthBarCanvasEntity.canvas.value; // healthBarEntity is a Canvas, not World Space
        foreach (GameEntity entity in entities)
        {
            // Setup only happens when the spawn returns an object that carries a GUI entity;
            // otherwise the ship gets no bar on this trigger.
            var ship_hp_ui = GameObjectManager.Instance.Spawn("HealthPlayerShipWorld", true, true);
            if (ship_hp_ui)
            {
                var guiEntity = UnityEntitasHelper.GetSpecificEntity<GUIEntity>(ship_hp_ui);
                if (guiEntity != null)
                {
                    float shipBarHeightOffset = GameConfig.Instance.player.shipConfig.shipHeight;
                    PlayerShipHealthUIBehaviour playerShipHealthUIBehaviour = ship_hp_ui.GetComponent<PlayerShipHealthUIBehaviour>();
                    // The offset is straight up, e.g. a ship height of 2 places the bar 2 units
                    // above the ship's transform.
                    guiEntity.AddPositionAttach(entity.transform.value, new Vector3(0, shipBarHeightOffset, 0));
                    playerShipHealthUIBehaviour.transform.SetParent(canvas.transform);
                    playerShipHealthUIBehaviour.gameObject.SetActive(true);
                    guiEntity.AddAttachedCombatAgent(entity.combatAgent.value);
                    guiEntity.AddGameEntityRef(entity);
                    // Fill starts at current over max, clamped to 0..1.
                    float healthPercentage = Mathf.InverseLerp(0, entity.combatAgent.value.health.maxValue, entity.combatAgent.value.health.currValue);
                    playerShipHealthUIBehaviour.SetFillImmediate(healthPercentage);
                }
            }
        }
    }

    protected override bool Filter(GameEntity entity)
    {
        // Every collected entity is accepted, so the PlayerShip trigger alone decides who gets a
        // bar.
        return true;
    }

    protected override ICollector<GameEntity> GetTrigger(IContext<GameEntity> context)
    {
        return context.CreateCollector(GameMatcher.PlayerShip.Added());
    }
}
