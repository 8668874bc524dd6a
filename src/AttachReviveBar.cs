/*
 * Spawns a revive progress bar over a player character or ship when it gains a revive beacon
 * reference. The bar is sized to cancel the canvas scale, starts empty, is registered on a GUI
 * entity as the revive bar together with the entity's id, and follows the entity's transform at a
 * height taken from config.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;
using ProjectStar;
using System.Collections.Generic;
using TMPro;
using UnityEngine;

[Game]
public class AttachReviveBar : ReactiveSystem<GameEntity>
{
    private GUIContext GUIContextRef;
    public AttachReviveBar(Contexts contexts) : base(contexts.game)
    {
        GUIContextRef = contexts.gUI;
    }

    protected override void Execute(List<GameEntity> entities)
    {
        foreach (GameEntity entity in entities)
        {
            Canvas reviveCanvas = GUIContextRef.worldAnchorEntity.canvas.value; // worldAnchorEntity is a Canvas, not World Space
            string prefabName = entity.isPlayerShip ? "ShipReviveBar" : "ReviveBar";

            // Hide all the other UI
            if (entity.isPlayerShip)
            {
                // For a ship the other ship UI is hidden first, leaving only the revive bar
                // visible.
                GameplayHelper.HideAllPlayerShipUI();
            }

            GameObject obj = GameObjectManager.Instance.Spawn(prefabName);

            // Scale up the health bar
            Vector3 defaultScale = obj.transform.localScale;
            Vector3 currentCanvasScale = reviveCanvas.transform.localScale;
            // Dividing by the canvas scale cancels it after parenting: a canvas scale of 0.01 and
            // a prefab scale of 1 give a local scale of 100, so the bar's world scale stays 1; z
            // is fixed at 1.
            defaultScale.x = (1.0f / currentCanvasScale.x) * defaultScale.x;
            defaultScale.y = (1.0f / currentCanvasScale.y) * defaultScale.y;
            defaultScale.z = 1.0f;
            obj.transform.SetParent(reviveCanvas.transform);
            obj.transform.localScale = defaultScale;

            HealthBarView view = obj.GetComponent<HealthBarView>();
            view.SetFillImmediate(0);  // Initialize as empty
            GUIEntity gUIEntity = UnityEntitasHelper.GetSpecificEntity<GUIEntity>(view.gameObject);
            gUIEntity.AddReviveBar(view);
            gUIEntity.AddGameEntityId(entity.id.value);
            // Ships use the ship height; everything else uses the revive config offset.
            float heightOffset = entity.isShip ? GameConfig.Instance.player.shipConfig.shipHeight : GameConfig.Instance.reviveConfig.playerReviveBarUIAttachOffset;
            gUIEntity.AddPositionAttach(entity.transform.value, new Vector3(0, heightOffset, 0));
        }
    }

    protected override bool Filter(GameEntity entity)
    {
        // Entities carrying a monster detector get no revive bar.
        if (entity.hasMonsterDetector)
            return false;

        return true;
    }

    protected override ICollector<GameEntity> GetTrigger(IContext<GameEntity> context)
    {
        return context.CreateCollector(GameMatcher.ReviveBeaconReference.Added());
    }
}
