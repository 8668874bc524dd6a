using System;
using System.Collections.Generic;
using Entitas.Unity;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.StandIn;

namespace ProjectStar.Tests.Jobs
{
    /// <summary>
    /// The overworld as the fighting jobs need it: the start-game path from a new launch, the scene holding its
    /// SceneController and what a test places in it (a unit spawner ...) when it loads.
    /// </summary>
    static class Overworld
    {
        public static GameEntity Player(int id) => GameRun.Contexts.game.GetEntityWithPlayerId(id);

        /// <summary>The start-game path into the overworld; any other game scene that loads later gets its objects from holdOther.</summary>
        public static GameRun Enter(Action<GameObject> place = null, Action<Scene> holdOther = null)
        {
            var game = new GameRun();
            SceneManager.sceneLoaded += (scene, mode) =>
            {
                if (scene.name != "MainOverworld") return;
                var root = new GameObject("SceneController");
                root.SetActive(false);
                SceneManager.MoveGameObjectToScene(root, scene);
                var zoneTriggers = new GameObject("SceneZoneTriggers");
                zoneTriggers.transform.SetParent(root.transform);
                var controller = root.AddComponent<SceneController>();
                controller.sceneData = GameConfig.Instance.scenePortalConfig.overworldSceneData;
                controller.sceneZoneTriggersRoot = zoneTriggers;
                Ground(root);
                place?.Invoke(root);
                root.SetActive(true);
            };
            if (holdOther != null) SceneManager.sceneLoaded += (scene, mode) => holdOther(scene);
            game.Frames(5);
            SceneManagementHelper.TransitToStartGame();
            for (int i = 0; i < 400 && (!GameRun.Contexts.world.hasSceneController || GameRun.Contexts.framework.hasChangeSceneCommand
                || GameRun.Contexts.input.GetCurrentInputState() != InputState.World); i++) game.Frames(1);
            return game;
        }

        /// <summary>The ground a game scene's root holds, which tells land from water.</summary>
        public static void Ground(GameObject sceneRoot)
        {
            var ground = new GameObject("Ground") { layer = LayerMask.NameToLayer("GroundCheck") };
            ground.transform.SetParent(sceneRoot.transform);
            ground.AddComponent<BoxCollider>().size = new Vector3(100, 1, 100);
        }

        /// <summary>A unit spawner as a scene holds it: a trigger box on the spawner layer, tagged as an enemy spawner, its table one unit.</summary>
        public static UnitSpawner Spawner(GameObject sceneRoot, Vector3 position, string unit)
        {
            var go = new GameObject("UnitSpawner") { layer = LayerMask.NameToLayer("UnitSpawner"), tag = "Enemy" };
            go.transform.SetParent(sceneRoot.transform);
            go.transform.position = position;
            go.AddComponent<BoxCollider>().isTrigger = true;
            var spawner = go.AddComponent<UnitSpawner>();
            spawner.spawnList = new List<SpawnTableItem> { new SpawnTableItem((UnitConfig)Engine.LoadAsset(unit, typeof(UnitConfig)), 1f) };
            spawner.respawn = false;
            spawner.SetSpawnerLevel(1);
            return spawner;
        }

        public static GameEntity Enemy(UnitSpawner spawner) => (GameEntity)((WorldEntity)spawner.gameObject.GetEntityLink().entity).spawnedEnemies.value[0].GetEntityLink().entity;
    }
}
