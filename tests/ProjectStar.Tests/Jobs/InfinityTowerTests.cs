using System.Collections.Generic;
using System.Linq;
using HutongGames.PlayMaker;
using TMPro;
using UnityEngine;
using Xunit;

namespace ProjectStar.Tests.Jobs
{
    /// <summary>The Infinity Tower's lift as its scene holds it: the manager, its spawner manager and spawner, and the floor's FSM of the game's tower actions.</summary>
    public class InfinityTowerTests
    {
        /// <summary>
        /// Builds the manager with every reference it uses. The spawner manager holds one batch,
        /// "First floor", with a single wave on the given spawner, so clearing that wave clears the
        /// batch.
        /// </summary>
        static InfinityTowerManager Tower(GameObject sceneRoot, UnitSpawner spawner)
        {
            var go = World.Child(sceneRoot, "InfinityTower");
            var tower = go.AddComponent<InfinityTowerManager>();
            tower.particles = World.Child(go, "Particles").AddComponent<ParticleSystem>();
            tower.interactableSwitchGraphic = World.Child(go, "Switch");
            tower.interactableSwitchGraphic.AddComponent<Animator>();
            tower.entranceLightGlow = World.Child(go, "EntranceLight").AddComponent<SpriteRenderer>();
            tower.entrancePortal = World.Child(go, "EntrancePortal");
            tower.timerObject = World.Child(go, "Timer");
            tower.timer = tower.timerObject.AddComponent<TextMeshPro>();
            tower.spawnerManager = World.Child(go, "Spawners").AddComponent<InfinityTowerSpawnerManager>();
            tower.spawnerManager.repeatLastXBatches = 1;
            var wave = new InfinityTowerWaveData { waveName = "Slimes", spawners = { new InfinityTowerWaveSpawnerData(spawner) } };
            // The reward refers to a data asset by path rather than holding its data inline.
            // JsonUtility fills the serialized fields by name.
            var reward = JsonUtility.FromJson<EventRewardDataInstance>("{ \"useReference\": true, \"_dataAsset\": \"Rewards/InfinityTowerFloorReward\" }");
            tower.spawnerManager.allBatches = new List<InfinityTowerWaveBatch> { new InfinityTowerWaveBatch { batchName = "First floor", allWaves = { wave }, batchReward = reward } };
            return tower;
        }

        [Fact]
        public void AFloorStartsItsTimerSpawnsItsWaveAndOnceClearedRecordsItAndGivesItsReward()
        {
            InfinityTowerManager tower = null;
            UnitSpawner spawner = null;
            using var game = Overworld.Enter(root =>
            {
                spawner = Overworld.Spawner(root, new Vector3(1.5f, 0, 0), "Units/Slime");
                spawner.spawnType = SpawnType.INFINITY_SPAWN;
                tower = Tower(root, spawner);
            });
            var rewardSpot = new FsmGameObject { Value = World.Child(tower.gameObject, "RewardSpot") };
            rewardSpot.Value.transform.position = new Vector3(-3, 0, 0);
            var floor = World.Child(tower.gameObject, "Floor");
            // The floor stays inactive until its FSM is built, so the Start state runs with all of
            // its actions present.
            floor.SetActive(false);
            // Wires each tower action to this tower and its spawner manager.
            // InfinityTowerEnableGameOverOverride takes neither and is used as is.
            T Act<T>(T action) where T : InfinityTowerFSMActionBase { action.manager = tower; action.spawnerManager = tower.spawnerManager; return action; }
            // Wave re-enters itself on WAVE_CLEARED while the batch goes on, and moves to Cleared
            // on BATCH_CLEARED. With one wave, the first clear ends the batch.
            var fsm = World.Fsm(floor, false,
                World.State("Start", new InfinityTowerEnableGameOverOverride(), Act(new InfinityTowerSetTimer { timeInSeconds = 60 }), Act(new InfinityTowerAnimsStart { noWait = true })).Then("Wave"),
                World.State("Wave", Act(new InfinityTowerStartNextWave { onBatchOngoing = FsmEvent.GetFsmEvent("WAVE_CLEARED"), onBatchCleared = FsmEvent.GetFsmEvent("BATCH_CLEARED") }),
                    Act(new InfinityTowerDisplayWaveNumber())).On("WAVE_CLEARED", "Wave").On("BATCH_CLEARED", "Cleared"),
                World.State("Cleared", Act(new InfinityTowerPauseTimer()), Act(new InfinityTowerRecordWaveNumber()),
                    Act(new InfinityTowerSpawnBatchReward { chestSpawnPos = rewardSpot, storeSpawnedChest = new FsmGameObject() })));
            floor.SetActive(true);
            game.Frames(1);

            // The floor's timer runs and shows; its wave's spawner shows the spawn effect, then spawns its enemy.
            Assert.Contains(Object.FindObjectsOfType<VFXBehaviour>(), v => v.name.StartsWith("InfinityTowerEnemySpawnVfx") && v.transform.position == spawner.transform.position);
            game.Frames(29);
            // The timer started at 60 s, so after 30 frames it lies between 58 and 60.
            Assert.InRange(GameRun.Contexts.game.infinityTowerTimer.secondsRemaining, 58f, 60f);
            Assert.Equal("Wave 1", GameRun.Contexts.gUI.instanceTitlePanel.value.title.text);
            game.Frames(60);
            // The text shows minutes and seconds: 58 s remaining reads "0:58".
            Assert.Equal("0:58", tower.timer.text);
            var enemy = Overworld.Enemy(spawner);

            // The player clears the wave with its melee swings.
            game.SwingUntilKilled(enemy);
            game.Frames(120);

            Assert.Equal("Cleared", fsm.Fsm.ActiveStateName);
            Assert.True(GameRun.Contexts.game.infinityTowerTimer.paused);
            Assert.Equal(1, SaveGameManager.Instance.currSaveSlot.infinityTowerHighestFloorReached);
            Assert.True(GameRun.Contexts.gUI.infinityTowerProgressPanelEntity.uIPanelDisplayStatus.isShowing);
            Assert.Equal("1", GameRun.Contexts.gUI.infinityTowerProgressPanel.value.wavesClearedText.text);
            // Single also proves that exactly one chest was spawned for the batch.
            var chest = Object.FindObjectsOfType<ChestData>().Single();
            Assert.Equal(rewardSpot.Value.transform.position, chest.transform.position);
            game.AssertNoException();
        }

        [Fact]
        public void AFloorWhoseTimerRunsOutEndsTheRunInAGameOverThatSavesItOutOfTime()
        {
            InfinityTowerManager tower = null;
            using var game = Overworld.Enter(root => tower = Tower(root, Overworld.Spawner(root, new Vector3(1.5f, 0, 0), "Units/Slime")));
            var floor = World.Child(tower.gameObject, "Floor");
            floor.SetActive(false);
            // Act is not used here. The timer's manager is set directly, and 2 s is short enough
            // to run out within the test.
            World.Fsm(floor, false, World.State("Start", new InfinityTowerEnableGameOverOverride(), new InfinityTowerSetTimer { manager = tower, timeInSeconds = 2 }));
            floor.SetActive(true);
            var contexts = GameRun.Contexts;

            // The floor's two seconds run out: the timer stops at 0 and the run ends in a game over.
            game.Frames(150);
            Assert.Equal(0f, contexts.game.infinityTowerTimer.secondsRemaining);
            Assert.True(contexts.game.hasGameOverEvent);

            // The game over takes the player to the tower's respawn portal and the run's out-of-time flag is saved.
            TitleScenes.Until(game, () => !contexts.game.hasGameOverNoSaveOverride && !contexts.framework.hasChangeSceneCommand, "the game over's scene change ends");
            Assert.Equal(GameOverOverrideFlags.OUT_OF_TIME, SaveGameManager.Instance.currSaveSlot.lastInfinityRunFlags);
            // The game over removes the tower's timer.
            Assert.False(contexts.game.hasInfinityTowerTimer);
            Assert.Equal(RespawnPlayersOrientationHelper.CalculateP1SpawnPos(GameConfig.Instance.scenePortalConfig.infinityTowerGameOverRespawnPortal, false), World.Player1.transform.value.position);
            game.AssertNoException();
        }
    }
}
