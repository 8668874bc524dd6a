/*
 * A PlayMaker action that activates every unit spawner in the difficulty batch chosen by the
 * selected tavern tale. It finishes once each spawner has reported its spawn complete. The chosen
 * spawners are written to storeSelectedSpawners up front. Each spawned unit is switched to NPC
 * mode, appended to storeAllEnemies, and has its health, strength and magic scaled by the tale's
 * multipliers. spawnerCounter counts completed spawners across the callbacks.
 */
using System.Collections.Generic;
using Entitas.Unity;
using HutongGames.PlayMaker;
using Sigtrap.Relays;
using UnityEngine;

[ActionCategory("Custom - Tavern Tales")]
public class TavernTalesTriggerUnitSpawn : TavernTalesFSMActionBase
{
    private List<TavernTalesSpawnerData> spawners;

    private int spawnerCounter = 0;

    [ArrayEditor(typeof(UnitSpawner))]
    [UIHint(UIHint.Variable)]
    public FsmArray storeSelectedSpawners;

    [ArrayEditor(VariableType.GameObject)]
    [UIHint(UIHint.Variable)]
    public FsmArray storeAllEnemies;

    public override void OnEnter()
    {
        TavernTalesData selectedData = Contexts.sharedInstance.game.selectedTavernTalesData.value;

        // Batch 0 is used unless the tale overrides the unit config, in which case its override
        // level picks the batch.
        int listIndex = selectedData.overrideUnitConfig ? selectedData.difficultyBatchLevelOverride : 0;

        spawners = manager.GetDifficultyBatch(listIndex).spawners;

        // The counter is reset on each entry because the field keeps its value between runs of the
        // state.
        spawnerCounter = 0;

        StoreSelectedSpawners();

        foreach (var spawnerData in spawners)
        {
            TriggerSpawn(spawnerData.spawner);
        }
    }

    private void IncrementAndTryFinish()
    {
        ++spawnerCounter;

        // Finish comes only from spawner callbacks, so a batch with zero spawners never finishes
        // the state.
        if (spawnerCounter >= spawners.Count)
        {
            Finish();
        }
    }

    private void TriggerSpawn(UnitSpawner spawner)
    {
        TavernTalesData selectedData = Contexts.sharedInstance.game.selectedTavernTalesData.value;

        WorldEntity worldEntity = spawner.gameObject.GetEntityLink().entity as WorldEntity;

        worldEntity.isActivateSpawner = true;

        worldEntity.ReplaceSpawnerOverrideDuration(0.5f);

        // Cleared inside each TriggerSpawn call; units are appended only in the completion
        // callbacks below.
        storeAllEnemies.Clear();

        worldEntity.spawnerCallback.OnSpawnComplete.AddOnce(spawnedUnits =>
        {   
            foreach (GameObject unit in spawnedUnits)
            {
                // Set as "neutral"
                unit.GetComponent<BaseEnemyBehaviour>().ActivateNPCMode();

                // The array grows by one slot per spawned unit.
                storeAllEnemies.Resize(storeAllEnemies.Length + 1);
                storeAllEnemies.Set(storeAllEnemies.Length - 1, unit);

                // Buff the unit
                CombatAgent agent = UnityEntitasHelper.GetSpecificEntity<GameEntity>(unit.gameObject).combatAgent.value;
                // Example: max health 100 with a 1.5 multiplier becomes 150, and current health is
                // refilled to that; the int cast drops fractions.
                agent.health.maxValue = (int)(agent.health.maxValue * selectedData.healthMultiplier);
                agent.health.currValue = agent.health.maxValue;

                agent.stats.strStat.baseValue = (int)(agent.stats.strStat.baseValue * selectedData.strMultiplier);
                agent.stats.magicStat.baseValue = (int)(agent.stats.magicStat.baseValue * selectedData.strMultiplier);
            }

            IncrementAndTryFinish();
        });
    }

    private void StoreSelectedSpawners()
    {
        storeSelectedSpawners.Clear();

        storeSelectedSpawners.Resize(spawners.Count);

        for (int i = 0; i < spawners.Count; i++)
        {
            storeSelectedSpawners.Set(i, spawners[i].spawner);
        }
    }
}
