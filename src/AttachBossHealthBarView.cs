using System.Collections.Generic;
using Entitas;
using Gardaro;
using Gardaro.Core;
using ProjectStar;
using ProjectStar.Localization;
using UnityEngine;

public class AttachBossHealthBarView : ReactiveSystem<GameEntity>
{
    private GUIContext gUIContext;

    public AttachBossHealthBarView(Contexts contexts)
        : base(contexts.game)
    {
        gUIContext = contexts.gUI;
    }

    protected override void Execute(List<GameEntity> entities)
    {
        Canvas value = gUIContext.playerHUDEntity.canvas.value;
        foreach (GameEntity entity in entities)
        {
            string key = "";
            if (entity.isBossTrait)
            {
                key = "HealthEnemyBoss";
                HashSet<GUIEntity> hashSet = ContextsExtensions.GetEntitiesWithGameEntityId(Contexts.sharedInstance.gUI, entity.id.value);
                bool flag = false;
                foreach (GUIEntity item in hashSet)
                {
                    if (item.hasHealthBarView && item.healthBarView.value.gameObject.activeInHierarchy)
                    {
                        item.healthBarView.value.ContinueFadeIn();
                        flag = true;
                        if (item.hasAttachedCombatAgent)
                        {
                            item.attachedCombatAgent.value.health.onValueChangedEvent.AddListener(item.healthBarView.value.OnCombatAgentHealthChange);
                        }
                    }
                }
                if (flag)
                {
                    continue;
                }
                PlayerUICanvasBehaviour component = value.GetComponent<PlayerUICanvasBehaviour>();
                int activeChildCount = Gardaro.Core.TransformExtensions.GetActiveChildCount(component.bossHPGroup);
                GameObject gameObject = SingletonMonoBehaviour<GameObjectManager>.Instance.Spawn(key);
                Vector3 localScale = gameObject.transform.localScale;
                if (gameObject.transform.parent != component.bossHPGroup)
                {
                    gameObject.transform.SetParent(component.bossHPGroup);
                }
                gameObject.transform.localScale = localScale;
                gameObject.SetActive(value: true);
                HealthBarView component2 = gameObject.GetComponent<HealthBarView>();
                gameObject.transform.SetSiblingIndex(activeChildCount);
                component2.textField.text = LocalizationTools.TranslateOrDefault(entity.unitConfig.value.unitNameTerm, entity.unitConfig.value.unitName);
                component2.childIndex = activeChildCount;
                component2.noFollow = true;
                component2.FadeIn();
                GUIEntity specificEntity = UnityEntitasHelper.GetSpecificEntity<GUIEntity>(component2.gameObject);
                specificEntity.AddGameEntityId(entity.id.value);
                specificEntity.AddAttachedCombatAgent(entity.combatAgent.value);
                specificEntity.AddGameEntityRef(entity);
                float targetFill = Mathf.InverseLerp(0f, entity.combatAgent.value.health.maxValue, entity.combatAgent.value.health.currValue);
                component2.SetFillImmediate(targetFill);
                int value2 = Contexts.sharedInstance.gameState.level.value;
                if (entity.hasUnitLevel && entity.unitLevel.value >= value2 + AddressableSingletonScriptableObject<GameConfig>.Instance.globalMonsterConfig.enemyLevelGapToDisplaySkullHealth)
                {
                    component2.DisplayAsHighLevelEnemy(entity.unitLevel.value);
                }
                if (Contexts.sharedInstance.gUI.hasSaveNotifierHUD)
                {
                    Contexts.sharedInstance.gUI.saveNotifierHUD.value.HidePromptImmediate();
                }
            }
        }
    }

    protected override bool Filter(GameEntity entity)
    {
        if ((entity.hasEnemyShipBehaviour || entity.isMonster) && entity.hasCombatAgent)
        {
            return entity.isInCombatMode;
        }
        return false;
    }

    protected override ICollector<GameEntity> GetTrigger(IContext<GameEntity> context)
    {
        return context.CreateCollector(GameMatcher.InCombatMode);
    }
}
