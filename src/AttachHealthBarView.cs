using DG.Tweening;
using Entitas;
using Entitas.CodeGeneration.Attributes;
using ProjectStar;
using System.Collections.Generic;
using UnityEngine;

[Game]
public class AttachHealthBarView : ReactiveSystem<GameEntity>
{
    private GUIContext gUIContext;

    public AttachHealthBarView(Contexts contexts) : base(contexts.game)
    {
        gUIContext = contexts.gUI;
    }

    protected override void Execute(List<GameEntity> entities)
    {
        Canvas canvas = gUIContext.healthBarCanvasEntity.canvas.value; // healthBarEntity is a Canvas, not World Space
        foreach (GameEntity entity in entities)
        {
            // Boss traits and undamageable units never get a bar from this system.
            if (entity.isBossTrait || entity.unitConfig.value.isUndamageable)
            {
                // Default health bar for boss traits
                // Health bar not supported for singleton monster
                continue;
            }

            // Normal enemy unit
            string prefabName = entity.hasEnemyShipBehaviour ? "HealthEnemyShip" : "HealthEnemy";
            var obj = GameObjectManager.Instance.Spawn(prefabName);

            obj.transform.SetParent(canvas.transform);
            obj.SetActive(true);
            HealthBarView view = obj.GetComponent<HealthBarView>();
            // Display a medium health bar for mid-level monster
            int playerLevel = Contexts.sharedInstance.gameState.level.value;
            // Example: a player level of 10 and a gap of 3 means units of level 13 or higher get
            // the high-level display.
            if (entity.hasUnitLevel && entity.unitLevel.value >= playerLevel + GameConfig.Instance.globalMonsterConfig.enemyLevelGapToDisplaySkullHealth)
            {
                // Special monster color by level. Only display river monster level onwards
                view.DisplayAsHighLevelEnemy(entity.unitLevel.value);
            }

            // The GUI entity keeps the id, combat agent and entity reference so other systems can
            // find the bar and update it.
            GUIEntity gUIEntity = UnityEntitasHelper.GetSpecificEntity<GUIEntity>(view.gameObject);
            gUIEntity.AddGameEntityId(entity.id.value);
            gUIEntity.AddAttachedCombatAgent(entity.combatAgent.value);
            gUIEntity.AddGameEntityRef(entity);
            // InverseLerp clamps to 0..1, so a health of 50 out of 200 gives 0.25.
            float healthPercentage = Mathf.InverseLerp(0, entity.combatAgent.value.health.maxValue, entity.combatAgent.value.health.currValue);
            view.SetFillImmediate(healthPercentage);
        }
    }

    protected override bool Filter(GameEntity entity)
    {
        // Only monster and enemy ship are interested in this system
        if (entity.hasEnemyShipBehaviour || entity.isMonster)
        {
            if (entity.hasCombatAgent)
            {
                // The collector fires whenever InCombatMode is added or removed, so the bar is
                // only created while the flag is set.
                return entity.isInCombatMode;
            }
        }
        return false;
    }

    protected override ICollector<GameEntity> GetTrigger(IContext<GameEntity> context)
    {
        return context.CreateCollector(GameMatcher.InCombatMode);
    }
}
