/*
 * Tests for the tavern's wanted posters and tales. Each test builds the needed objects in the
 * overworld test world, then drives them with player presses and frame steps. Poster builds a wall
 * poster whose PlayMaker FSM branches on its completion status. The first test checks a poster
 * whose key is missing, then one whose key is held, through to opening its chest. EncounterSpawner
 * and the second test run a tale's Setup, Spawn, Fight and Reward states; they check the
 * exaggerations against the finalized tale. The third test builds the tale scene as it loads and
 * goes through its portals both ways.
 */
using System.Linq;
using HutongGames.PlayMaker;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using Action = RewiredConsts.Action;

namespace ProjectStar.Tests.Jobs
{
    /// <summary>The tavern's wanted posters and tales, as the scene holds them: their owners with the game's FSM actions.</summary>
    public class TavernTests
    {
        /// <summary>A wanted poster on the tavern wall: its renderers, the spot its reward chest appears at, and its FSM.</summary>
        static (GameObject poster, PlayMakerFSM fsm) Poster(TavernWantedPosterData data, Vector3 position)
        {
            var go = World.Object("WantedPoster", position);
            var poster = go.AddComponent<TavernWantedPosterBehaviour>();
            poster.wantedPosterData = data;
            poster.visualsContainer = World.Child(go, "Visuals");
            // Each call makes a named child under Visuals with its own SpriteRenderer, so the four
            // poster renderers are assigned together in the tuple below.
            SpriteRenderer Renderer(string name) => World.Child(poster.visualsContainer, name).AddComponent<SpriteRenderer>();
            (poster.shadow, poster.posterBackground, poster.posterDetails, poster.stamp) = (Renderer("Shadow"), Renderer("Poster"), Renderer("Portrait"), Renderer("Stamp"));
            // The reward chest is placed at this child, offset (3, 0, -1) from the poster; the
            // spawned chest is stored in a fresh FsmGameObject that nothing else reads.
            var rewardSpot = new FsmGameObject { Value = World.Child(go, "RewardSpot", new Vector3(3, 0, -1)) };
            // Check fires one of three events. INCOMPLETE goes to NotYet, UNCLAIMED goes through
            // Reward and WaitForChest to Complete, and CLAIMED goes to Claimed, which only sets
            // the visuals.
            var fsm = World.Fsm(go, false,
                World.State("Check", new WantedPosterCheckCompletionStatus { wantedPoster = poster, onIncompleteEvent = FsmEvent.GetFsmEvent("INCOMPLETE"),
                    onUnclaimedEvent = FsmEvent.GetFsmEvent("UNCLAIMED"), onClaimedEvent = FsmEvent.GetFsmEvent("CLAIMED") })
                    .On("INCOMPLETE", "NotYet").On("UNCLAIMED", "Reward").On("CLAIMED", "Claimed"),
                World.State("NotYet", new WantedPosterSetVisualsState { wantedPoster = poster }),
                World.State("Reward", new SpawnWantedPosterReward { wantedPoster = poster, targetSpawnLocation = rewardSpot, storeSpawnedChest = new FsmGameObject() }).Then("WaitForChest"),
                World.State("WaitForChest", new WantedPosterWaitForChestOpen { wantedPoster = poster }).Then("Complete"),
                World.State("Complete", new WantedPosterComplete { wantedPoster = poster }),
                World.State("Claimed", new WantedPosterSetVisualsState { wantedPoster = poster }));
            // The interactable is handed this FSM, so the test's Interact presses near the poster
            // reach it.
            World.Interactable<FSMInteractableBehaviour>(go).fsm = fsm;
            // The object is activated last, once its data, renderers, FSM and interactable are all
            // in place.
            go.SetActive(true);
            return (go, fsm);
        }

        [Fact]
        public void AWantedPosterWhoseTargetIsDefeatedSpawnsItsRewardChestAndIsClaimedOnceTheChestIsOpened()
        {
            using var game = Overworld.Enter();
            var data = TavernWantedPosterDatabase.Instance.GetEntry("poster-giant-crab");
            // The poster stands beside the player's start, and the walk right brings the player up
            // to it before each Interact press.
            var (poster, fsm) = Poster(data, World.Beside(4));
            game.WalkRight(25);

            // Before the crab is defeated the poster has nothing to give.
            game.Press(Action.Interact);
            game.Frames(30);
            // Without the crab's key, Check takes INCOMPLETE and no chest exists yet.
            Assert.Empty(Object.FindObjectsOfType<ChestData>());

            // Adding the poster's required key to the save lets the next Interact run Check down
            // the UNCLAIMED branch.
            SaveGameKeyData.currSaveFileInstance.AddKey(data.requiredKeyToComplete);
            game.Frames(120);
            game.Press(Action.Interact);
            game.Frames(30);
            var chest = Object.FindObjectsOfType<ChestData>().Single();
            // Assert.Same checks by reference: the chest carries the very ID object from the
            // poster's reward data.
            Assert.Same(data.reward.rewardChestId, chest.chestID);
            Assert.Equal("WaitForChest", fsm.Fsm.ActiveStateName);

            // The player walks up to the chest, facing it, and opens it: the poster is claimed and the chest drops its gold.
            Scenes.WalkTo(game, chest.transform.position + Vector3.left);
            game.Press(Action.Interact);
            game.Frames(60);
            // Opening the chest records its ID, the poster and one completed-poster achievement in
            // the save. It also drops 100 gold, and the FSM ends disabled after Complete.
            Assert.True(SaveGameChestID.currSaveFileInstance.ContainsKey(chest.chestID));
            Assert.True(SaveGameTavernWantedPosterData.currSaveFileInstance.ContainsPoster(data));
            Assert.Equal(1, SaveGameManager.Instance.currSaveSlot.achievementTracker[AchievementCondition.WANTED_POSTERS_COMPLETED]);
            Assert.Equal(100, Object.FindObjectOfType<CollectibleGoldBehaviour>().value);
            Assert.False(fsm.enabled);
            game.AssertNoException();
        }

        /// <summary>An encounter spawner as the tale's scene holds it: no unit of its own; the chosen tale gives it one.</summary>
        static UnitSpawner EncounterSpawner(GameObject sceneRoot, Vector3 position)
        {
            // The spawner takes the UnitSpawner layer by name and a trigger box collider.
            var go = new GameObject("EncounterSpawner") { layer = LayerMask.NameToLayer("UnitSpawner") };
            go.transform.SetParent(sceneRoot.transform);
            go.transform.position = position;
            go.AddComponent<BoxCollider>().isTrigger = true;
            var spawner = go.AddComponent<UnitSpawner>();
            // With auto-populate off the spawner holds no unit until TavernTalesSetupSpawner gives
            // it the tale's. With respawn off it spawns only once.
            spawner.dontAutoPopulateEntity = true;
            spawner.respawn = false;
            spawner.SetSpawnerLevel(1);
            return spawner;
        }

        [Fact]
        public void ATavernTaleSetsUpItsExaggeratedEncounterAndOnceItsBossFallsGivesItsRewardAndLiftsItsModifiers()
        {
            // Set inside the callback that Overworld.Enter runs on the world root, before the FSM
            // below refers to it.
            TavernTalesEncounterManager encounter = null;
            using var game = Overworld.Enter(root =>
            {
                encounter = World.Child(root, "Encounter").AddComponent<TavernTalesEncounterManager>();
                encounter.rewardSpawnPoint = World.Child(encounter.gameObject, "RewardSpot", new Vector3(-3, 0, 0)).transform;
                // One difficulty batch holding one spawner, 1.5 units right of the root.
                var batch = new TavernTalesDifficultyBatch { spawners = { new TavernTalesSpawnerData(EncounterSpawner(root, new Vector3(1.5f, 0, 0))) } };
                encounter.allDifficultyBatches.Add(batch);
            });
            var player = Overworld.Player(0);
            // The tale and its exaggeration level, chosen as the tavern's selection (the developer cheat) finalizes them.
            var tale = TavernTalesEncountersDatabase.Instance.allEncounters[0];
            TavernTalesUtility.FinalizeDifficulty(tale, 1);

            // Spawn stores its selected spawners and enemies into these two arrays. Fight's
            // ActivateEnemies and ObjectiveClearSpawners then read them.
            var spawners = new FsmArray();
            var enemies = new FsmArray();
            // Gives each tale action the encounter manager and returns it, so actions can be built
            // inline in the states.
            T Act<T>(T action) where T : TavernTalesFSMActionBase { action.manager = encounter; return action; }
            var fsmObject = World.Child(encounter.gameObject, "EncounterFSM");
            // Held inactive while the FSM below is built, then activated so it starts at Setup
            // with every state present.
            fsmObject.SetActive(false);
            var fsm = World.Fsm(fsmObject, false,
                World.State("Setup", Act(new TavernTalesSetupModifiers()), Act(new TavernTalesSetupSpawner())).Then("Spawn"),
                World.State("Spawn", Act(new TavernTalesTriggerUnitSpawn { storeSelectedSpawners = spawners, storeAllEnemies = enemies })).Then("Fight"),
                World.State("Fight", new ActivateEnemies { targetType = ActivateEnemies.TargetType.ArrayOfEnemies, enemies = enemies }, new ObjectiveClearSpawners { spawners = spawners }).Then("Reward"),
                World.State("Reward", Act(new TavernTalesSpawnReward { storeSpawnedChest = new FsmGameObject() }), Act(new TavernTalesTeardownModifiers())));
            fsmObject.SetActive(true);
            game.Frames(60);

            // The exaggerations: the player is slower, the boss tougher.
            Assert.Equal(-20, player.advancedStatModifiers.value.GetModifier(AdvancedStatType.MOVESPEED_PERCENTAGE_ADJUSTMENT));
            // The single spawned enemy is the boss; its entity comes from the EntityLink on its
            // GameObject.
            var boss = (GameEntity)((GameObject)Assert.Single(enemies.Values)).GetComponent<Entitas.Unity.EntityLink>().entity;
            var slime = tale.bossConfig[0];
            // The boss has twice the level-1 health of the tale's first boss config: a config
            // health of 50 would give a max of 100.
            Assert.Equal(2 * slime.health.GetStatValue(1), boss.combatAgent.value.health.maxValue);
            Assert.Equal("Fight", fsm.Fsm.ActiveStateName);

            game.SwingUntilKilled(boss);
            Assert.True(boss.isKilled);
            // Its die clip ends, as the animator's die state marks it, then its death effect's clip plays out.
            boss.isAnimationDone = true;
            game.Frames(122);

            var chest = Object.FindObjectsOfType<ChestData>().Single();
            // The chest appears at the reward spawn point, and its first loot entry is worth 80.
            Assert.Equal(encounter.rewardSpawnPoint.position, chest.transform.position);
            Assert.Equal(80, chest.lootTable.list[0].value);
            // TavernTalesTeardownModifiers restores the speed modifier to 0 and clears the
            // selected tale data.
            Assert.Equal(0, player.advancedStatModifiers.value.GetModifier(AdvancedStatType.MOVESPEED_PERCENTAGE_ADJUSTMENT));
            Assert.False(GameRun.Contexts.game.hasSelectedTavernTalesData);
            game.AssertNoException();
        }

        /// <summary>
        /// Looks up a portal in the instance portal database by its key.
        /// </summary>
        static PortalID Portal(string guid) => InstancePortalDatabase.Instance.GetEntry(guid);

        [Fact]
        public void ATaleIsEnteredThroughTheTavernsTalesPortalAndLeftThroughItsReturnPortal()
        {
            // The tavern's tales portal and its manager, where the portal's data places it. The tale's scene holds its arrival
            // portal and its encounter, whose return portal leads back to the tavern and whose FSM takes it once the tale is over.
            PlayMakerFSM encounterFsm = null;
            using var game = Overworld.Enter(root =>
            {
                // The tales portal stands at its own portal data's origin; the tavern manager
                // below is given it.
                var portal = World.Child(root, "TalesPortal", Portal("portal-tavern-tales").origin).AddComponent<TavernTalesPortalBehaviour>();
                portal.portal = Portal("portal-tavern-tales");
                World.Child(root, "TavernTales").AddComponent<TavernTalesTavernManager>().portalBehaviour = portal;
            }, scene =>
            {
                // The second callback runs for each scene that loads and builds only the
                // TavernTale scene.
                if (scene.name != "TavernTale") return;
                var root = IntoTheWorldTests.SceneControllerRoot(scene, Portal("portal-tavern-tale").GetSceneData());
                // The tale's arrival portal, placed at (0, 0, -4) in the tale scene.
                IntoTheWorldTests.PortalObject(root, Portal("portal-tavern-tale"), null, new Vector3(0, 0, -4), false);
                Overworld.Ground(root);
                var encounter = World.Child(root, "Encounter").AddComponent<TavernTalesEncounterManager>();
                encounter.returnPortal = World.Child(encounter.gameObject, "ReturnPortal").AddComponent<TavernTalesPortalBehaviour>();
                encounter.returnPortal.portal = Portal("portal-tavern-tale-return");
                // The return portal leads to the tavern's tales portal.
                encounter.returnPortal.destinationPortal = Portal("portal-tavern-tales");
                // Tale waits until TALE_OVER, then Return runs TavernTalesReturnToTavern with this
                // encounter.
                encounterFsm = World.Fsm(World.Child(encounter.gameObject, "EncounterFSM"), false,
                    World.State("Tale").On("TALE_OVER", "Return"), World.State("Return", new TavernTalesReturnToTavern { manager = encounter }));
                root.SetActive(true);
            });
            var player = Overworld.Player(0);

            // The tale chosen at the tavern (as its selection, the developer cheat, starts it) is entered through the tales portal.
            var tale = TavernTalesEncountersDatabase.Instance.allEncounters[0];
            // Selects the first tale at level 1 and starts it, which sends the player through the
            // tales portal.
            Dev_CheatManager.TavernTalesSelectEncounterAndStart(tale, 1);
            game.Frames(200);
            Assert.Equal("TavernTale", SceneManager.GetActiveScene().name);
            Assert.Equal("TavernTale", GameRun.Contexts.world.sceneController.value.sceneData.GetSceneName());
            // The player lands at the first-player spawn position of the tale's target portal, and
            // the save records the tales portal as last used.
            Assert.Equal(RespawnPlayersOrientationHelper.CalculateP1SpawnPos(tale.targetScenePortal, false), player.transform.value.position);
            Assert.Equal("portal-tavern-tales", SaveGameManager.Instance.currSaveSlot.lastUsedPortalId);
            Assert.Equal(InputState.World, GameRun.Contexts.input.GetCurrentInputState());

            // The tale over, its return portal takes the player back to the tavern's tales portal.
            encounterFsm.Fsm.Event(FsmEvent.GetFsmEvent("TALE_OVER"));
            game.Frames(200);
            Assert.Equal("MainOverworld", SceneManager.GetActiveScene().name);
            // After returning, the tale scene is unloaded and the player stands at the tales
            // portal's spawn position.
            Assert.False(SceneManager.GetSceneByName("TavernTale").isLoaded);
            Assert.Equal(RespawnPlayersOrientationHelper.CalculateP1SpawnPos(Portal("portal-tavern-tales"), false), player.transform.value.position);
            Assert.Equal(InputState.World, GameRun.Contexts.input.GetCurrentInputState());
            game.AssertNoException();
        }
    }
}
