/*
 * When a monster or enemy ship with a combat agent enters combat mode, this system shows a boss
 * health bar on the player HUD, but only for units marked with the boss trait. It first searches
 * GUI entities linked to the unit's id for an active bar; if one exists, it resumes that bar's
 * fade-in and hooks its health listener instead of spawning another. Otherwise it spawns a pooled
 * bar under the HUD's boss HP group. It then fills in the name, current fill and high-level
 * marker, and links the bar's GUI entity back to the game entity. Entities without the boss trait
 * pass the filter but are skipped.
 */
using System.Collections.Generic;
using Entitas;
using Gardaro;
using Gardaro.Core;
using ProjectStar;
using ProjectStar.Localization;
using UnityEngine;

public class AttachBossHealthBarView : ReactiveSystem<GameEntity>
{
    /// <summary>
    /// Captured once at construction and used to reach the player HUD canvas.
    /// </summary>
    private GUIContext gUIContext;

    public AttachBossHealthBarView(Contexts contexts)
        : base(contexts.game)
    {
        gUIContext = contexts.gUI;
    }

    protected override void Execute(List<GameEntity> entities)
    {
        Canvas canvas = gUIContext.playerHUDEntity.canvas.value;
        foreach (GameEntity entity in entities)
        {
            string key = "";
            if (entity.isBossTrait)
            {
                key = "HealthEnemyBoss";
                HashSet<GUIEntity> hashSet = ContextsExtensions.GetEntitiesWithGameEntityId(Contexts.sharedInstance.gUI, entity.id.value);
                // Set when any already-active bar is found for this unit, which suppresses
                // spawning a second one.
                bool barShown = false;
                foreach (GUIEntity item in hashSet)
                {
                    if (item.hasHealthBarView && item.healthBarView.value.gameObject.activeInHierarchy)
                    {
                        item.healthBarView.value.ContinueFadeIn();
                        barShown = true;
                        if (item.hasAttachedCombatAgent)
                        {
                            // Re-registers the bar's health handler on the agent's health change
                            // event, so the bar follows damage again.
                            item.attachedCombatAgent.value.health.onValueChangedEvent.AddListener(item.healthBarView.value.OnCombatAgentHealthChange);
                        }
                    }
                }
                if (barShown)
                {
                    continue;
                }
                PlayerUICanvasBehaviour playerUICanvas = canvas.GetComponent<PlayerUICanvasBehaviour>();
                // Counted before spawning, so the new bar is placed after the bars already active;
                // with two active bars it gets sibling index 2.
                int activeChildCount = Gardaro.Core.TransformExtensions.GetActiveChildCount(playerUICanvas.bossHPGroup);
                GameObject gameObject = SingletonMonoBehaviour<GameObjectManager>.Instance.Spawn(key);
                // Local scale is saved before reparenting and restored after, because SetParent
                // keeps world scale by default and would otherwise change the local scale.
                Vector3 localScale = gameObject.transform.localScale;
                if (gameObject.transform.parent != playerUICanvas.bossHPGroup)
                {
                    gameObject.transform.SetParent(playerUICanvas.bossHPGroup);
                }
                gameObject.transform.localScale = localScale;
                gameObject.SetActive(value: true);
                HealthBarView healthBarView = gameObject.GetComponent<HealthBarView>();
                gameObject.transform.SetSiblingIndex(activeChildCount);
                healthBarView.textField.text = LocalizationTools.TranslateOrDefault(entity.unitConfig.value.unitNameTerm, entity.unitConfig.value.unitName);
                healthBarView.childIndex = activeChildCount;
                healthBarView.noFollow = true;
                healthBarView.FadeIn();
                // These components are what GetEntitiesWithGameEntityId finds on a later combat
                // entry, letting the existing bar be reused.
                GUIEntity specificEntity = UnityEntitasHelper.GetSpecificEntity<GUIEntity>(healthBarView.gameObject);
                specificEntity.AddGameEntityId(entity.id.value);
                specificEntity.AddAttachedCombatAgent(entity.combatAgent.value);
                specificEntity.AddGameEntityRef(entity);
                // Fill is current health as a fraction of max, clamped to 0..1; 250 of 1000 gives
                // 0.25.
                float targetFill = Mathf.InverseLerp(0f, entity.combatAgent.value.health.maxValue, entity.combatAgent.value.health.currValue);
                healthBarView.SetFillImmediate(targetFill);
                int playerLevel = Contexts.sharedInstance.gameState.level.value;
                // A unit counts as high level when its level is at least the player level plus the
                // configured gap; with level 10 and gap 5, units of level 15 or higher qualify.
                if (entity.hasUnitLevel && entity.unitLevel.value >= playerLevel + AddressableSingletonScriptableObject<GameConfig>.Instance.globalMonsterConfig.enemyLevelGapToDisplaySkullHealth)
                {
                    healthBarView.DisplayAsHighLevelEnemy(entity.unitLevel.value);
                }
                // The save notifier prompt is hidden at once when a boss bar appears.
                if (Contexts.sharedInstance.gUI.hasSaveNotifierHUD)
                {
                    Contexts.sharedInstance.gUI.saveNotifierHUD.value.HidePromptImmediate();
                }
            }
        }
    }

    protected override bool Filter(GameEntity entity)
    {
        // Only monsters or enemy ships with a combat agent that are still in combat mode at
        // execution time reach Execute.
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
