using Entitas.Unity;
using Rewired;
using UnityEngine;
using Gardaro.ProjectStar;
using UnityEngine.AI;
using Xunit;
using Action = RewiredConsts.Action;

namespace ProjectStar.Tests.Jobs
{
    /// <summary>
    /// The ship and the docks, from the host's first scene: the ship and the docks are scene objects, so each test builds them
    /// as the scene holds them; the game's input systems drive the rest.
    /// </summary>
    public class ShipTests
    {
        static GameObject Player1 => GameObject.Find("Player1");
        static GameEntity Entity(GameObject go) => (GameEntity)go.GetEntityLink().entity;

        static GameObject Child(GameObject parent, string name)
        {
            var go = new GameObject(name);
            go.transform.SetParent(parent.transform, false);
            return go;
        }

        // An interactable's detector: a trigger sphere on a child, as the scene's interactables hold it.
        static SphereCollider Detector(InteractableBehaviour interactable, float radius)
        {
            var detector = Child(interactable.gameObject, "Detector");
            var sphere = detector.AddComponent<SphereCollider>();
            sphere.isTrigger = true;
            sphere.radius = radius;
            detector.layer = LayerMask.NameToLayer("Interactable");
            detector.AddComponent<InteractableDetectorBehaviour>().mainObj = interactable;
            return sphere;
        }

        /// <summary>The player's ship as the overworld holds it: on the player layer (what enemies sense), its model, sail, hitbox, cannon, firing point and loot triggers.</summary>
        internal static PlayerShipBehaviour Ship(Vector3 position)
        {
            var go = new GameObject("PlayerShip") { layer = LayerMask.NameToLayer("Player") };
            go.SetActive(false);
            go.transform.SetPositionAndRotation(position, Quaternion.Euler(0f, 90f, 0f));
            go.AddComponent<RuntimeReferenceBehaviour>().lookupKeyName = RuntimeLookupTable.Constants.playerShip;
            var ship = go.AddComponent<PlayerShipBehaviour>();
            ship.characterController = go.AddComponent<CharacterController>();
            ship.characterController.radius = 1f;
            ship.shipModel = Child(go, "Model");
            ship.animator = ship.shipModel.AddComponent<Animator>();
            ship.tinter = ship.shipModel.AddComponent<MeshRendererTinter>();
            var sail = Child(ship.shipModel, "Sail");
            sail.AddComponent<SkinnedMeshRenderer>();
            ship.shipSail = sail.AddComponent<Cloth>();
            var hitbox = Child(go, "Hitbox");
            hitbox.layer = LayerMask.NameToLayer("PlayerHitbox");
            var capsule = hitbox.AddComponent<CapsuleCollider>();
            capsule.isTrigger = true;
            capsule.radius = 1f;
            capsule.height = 3f;
            capsule.direction = 2;
            ship.hitboxCollider = capsule;
            ship.shipCannonObj = Child(ship.shipModel, "Cannon");
            ship.shipEnginePoint = Child(go, "Engine");
            ship.firingPoint = new FiringPoint { main = Child(ship.shipCannonObj, "FiringPoint").transform };
            ship.lootCollectorCollider = Child(go, "Loot").AddComponent<SphereCollider>();
            ship.lootMagnet = Child(go, "Magnet").AddComponent<SphereCollider>();
            ship.lootCollectorCollider.isTrigger = ship.lootMagnet.isTrigger = true;
            ship.foam = Child(go, "Foam");
            ship.shadow = Child(go, "Shadow");
            ship.waterRipplesParticles = Child(go, "Ripples").AddComponent<ParticleSystem>();
            ship.killedParticles = Child(go, "Killed").AddComponent<ParticleSystem>();
            Child(go, "Agent").AddComponent<NavMeshAgent>();
            Detector(ship, 3f);
            go.SetActive(true);
            return ship;
        }

        // Land: ground the player can step onto, on the ground-check layer.
        static void Land(Vector3 center, Vector3 size)
        {
            var go = new GameObject("Island") { layer = LayerMask.NameToLayer("GroundCheck") };
            go.transform.position = center;
            go.AddComponent<BoxCollider>().size = size;
        }

        /// <summary>A dock's repair station: the repair ring (its detector), its destructible and its animator.</summary>
        static DockRepair Repair(Vector3 position)
        {
            var go = new GameObject("DockRepair");
            go.SetActive(false);
            go.transform.position = position;
            go.AddComponent<SpriteRendererTinter>();
            var repair = go.AddComponent<DockRepair>();
            repair.triggerType = InteractableTriggerType.ON_TRIGGERENTER;
            repair.animator = go.AddComponent<Animator>();
            var destructibleObject = Child(go, "Destructible");
            destructibleObject.layer = LayerMask.NameToLayer("Destructible");
            var destructible = destructibleObject.AddComponent<DestructibleBehaviour>();
            destructible.coll = destructible.gameObject.AddComponent<BoxCollider>();
            destructible.destructibleInfo.maxHp = 3;
            repair.destructible = destructible;
            repair.repairTriggerCollider = Detector(repair, 2f);
            go.SetActive(true);
            return repair;
        }

        /// <summary>The dock the ship is summoned to: its detector and the spot in the water where the ship comes.</summary>
        internal static ShipDockBehaviour Dock(Vector3 position, Vector3 shipSpot)
        {
            var go = new GameObject("ShipDock");
            go.SetActive(false);
            go.transform.position = position;
            var dock = go.AddComponent<ShipDockBehaviour>();
            dock.shipSpawnLocation = Child(go, "ShipSpawn").transform;
            dock.shipSpawnLocation.position = shipSpot;
            dock.playerBlockerPrefab = Resources.Load<GameObject>("Prefabs/ShipDockBlocker");
            dock.interactableCollider = Detector(dock, 2f);
            go.SetActive(true);
            return dock;
        }

        // The overworld, reached as a new game reaches it, with its scene controller (and what the caller places in it as it loads).
        static GameRun InTheOverworld(System.Action<GameObject> place = null)
        {
            var game = IntoTheWorldTests.Launch();
            if (place != null)
                UnityEngine.SceneManagement.SceneManager.sceneLoaded += (scene, mode) =>
                {
                    if (scene.name != "MainOverworld") return;
                    var root = IntoTheWorldTests.SceneRoot(scene, "Sea");
                    place(root);
                    root.SetActive(true);
                };
            SceneManagementHelper.TransitToStartGame();
            game.Frames(200);
            return game;
        }

        // The ship two steps right of player 1 (at), boarded with interact.
        static GameEntity BoardShip(GameRun game, out Vector3 at)
        {
            at = Player1.transform.position;
            var ship = Entity(Ship(at + Vector3.right * 2f).gameObject);
            game.Frames(5);
            Scenes.Press(game, Action.Interact);
            game.Frames(60);
            return ship;
        }

        [Fact]
        public void ThePlayerBoardsTheShipWithInteractSailsBoostsFiresAndCastsAShipSpell()
        {
            using var game = InTheOverworld();
            var player = Entity(Player1);
            var ship = BoardShip(game, out _);
            game.AssertNoException();
            Assert.True(player.isInShip);
            Assert.Equal(ship, player.shipReference.entity);
            Assert.False(ship.isInactive);

            // Sailing: the move axes steer the ship, the player rides along.
            var start = ship.transform.value.position;
            ReInput.SetAxis(0, Action.Move_Horizontal, 1f);
            game.Frames(90);
            game.AssertNoException();
            Assert.True(ship.isMoving);
            Assert.True(ship.transform.value.position.x > start.x + 1f, $"ship at {ship.transform.value.position}, started at {start}");
            Assert.Equal(ship.transform.value.position, player.transform.value.position);
            float Sail(int frames) { var from = ship.transform.value.position; game.Frames(frames); return Vector3.Distance(from, ship.transform.value.position); }
            float cruising = Sail(30);

            // Roll boosts it.
            ReInput.SetButton(0, Action.Roll, true);
            game.Frames(2);
            ReInput.SetButton(0, Action.Roll, false);
            Assert.True(ship.hasShipBoost);
            float boosted = Sail(30);
            Assert.True(boosted > cruising * 1.2f, $"{boosted} boosted, {cruising} cruising");
            ReInput.SetAxis(0, Action.Move_Horizontal, 0f);
            game.Frames(60);

            // The basic attack fires the cannon: a cannonball and the cooldown reset.
            var projectiles = GameRun.Contexts.game.GetGroup(GameMatcher.Projectile);
            ReInput.SetButton(0, Action.BasicAttack, true);
            game.Frames(1);
            ReInput.SetButton(0, Action.BasicAttack, false);
            game.Frames(1);
            game.AssertNoException();
            Assert.Equal(1, projectiles.count);
            Assert.True(ship.cannonCooldown.regular > 0f);
            // The cannonball flies off at its speed.
            var ball = projectiles.GetSingleEntity().transform.value;
            var fired = ball.position;
            game.Frames(10);
            Assert.True(Vector3.Distance(fired, ball.position) > 1f);

            // A ship spell spends special ammo and fires its volley.
            int ammo = ship.gunAmmo.value.currValue;
            game.Frames(60);
            Scenes.Press(game, Action.Spell01);
            game.AssertNoException();
            Assert.Equal(ammo - 2, ship.gunAmmo.value.currValue);
            Assert.True(ship.cannonCooldown.special > 0f);
            game.AssertNoException();
        }
    
        /// <summary>The player sails to the land, exits there with interact and summons the ship to the dock.</summary>
        [Fact]
        public void ThePlayerExitsOntoTheLandAndTheDockSummonsTheShipToItsSpot()
        {
            using var game = InTheOverworld();
            var player = Entity(Player1);
            var ship = BoardShip(game, out var at);
            Land(at + new Vector3(11.5f, 0f, 0f), new Vector3(6f, 1f, 20f));
            var dock = Dock(at + new Vector3(13f, 0f, 0f), at + new Vector3(6f, 0f, 5f));
            Assert.True(player.isInShip);
            ReInput.SetAxis(0, Action.Move_Horizontal, 1f);
            for (int i = 0; i < 300 && ship.transform.value.position.x < at.x + 5f; i++) game.Frames(1);
            ReInput.SetAxis(0, Action.Move_Horizontal, 0f);
            game.Frames(60);

            // Interact in the ship exits onto the land ahead.
            Scenes.Press(game, Action.Interact);
            game.Frames(60);
            game.AssertNoException();
            Assert.False(player.isInShip);
            Assert.False(player.isInactive);
            Assert.False(player.isinWater);
            Assert.True(ship.isInactive);
            Assert.True(player.transform.value.position.x >= at.x + 8.5f, $"player at {player.transform.value.position}");

            // The player walks to the dock and summons the ship: it leaves and comes back at the dock's spot.
            ReInput.SetAxis(0, Action.Move_Horizontal, 1f);
            for (int i = 0; i < 120 && !dock.currentObjs.Contains(player); i++) game.Frames(1);
            ReInput.SetAxis(0, Action.Move_Horizontal, 0f);
            game.Frames(10);
            Scenes.Press(game, Action.Interact);
            // The ship's despawn state ends, as its animator would end it.
            var animator = ship.animator.value;
            animator.GetBehaviour<PlayerShipDespawnAnimatorStateBehaviour>().OnStateExit(animator, default, 0);
            game.Frames(5);
            Assert.Equal(at + new Vector3(6f, 0f, 5f), ship.transform.value.position);
            Assert.True(ship.characterController.value.enabled);
            game.AssertNoException();
        }

        [Fact]
        public void TheDockRepairsADamagedShipSailingIntoItsRepairRing()
        {
            using var game = InTheOverworld();
            var ship = BoardShip(game, out var at);
            var repair = Entity(Repair(at + new Vector3(8f, 0f, 0f)).gameObject);

            var health = ship.combatAgent.value.health;
            ship.combatAgent.value.TakeDamage(health.maxValue / 2);
            game.Frames(2);
            int damaged = health.currValue;
            ReInput.SetAxis(0, Action.Move_Horizontal, 1f);
            for (int i = 0; i < 300 && !ship.hasInHealRegion; i++) game.Frames(1);
            ReInput.SetAxis(0, Action.Move_Horizontal, 0f);
            game.Frames(60);
            Assert.Equal(repair, ship.inHealRegion.healer);
            Assert.True(health.currValue > damaged, $"{health.currValue} after the repair, {damaged} before");
            game.AssertNoException();
        }

        [Fact]
        public void AShipSailingFromOneDockIntoAnOverlappingOneKeepsTheSecondDocksMarks()
        {
            using var game = InTheOverworld();
            var ship = BoardShip(game, out var at);
            // Two docks whose rings overlap: the ship sails out of the first's rings while still inside the second's.
            GameEntity second = null;
            foreach (var (x, radius) in new[] { (8f, 3f), (11f, 5f) })
            {
                var repair = Repair(at + new Vector3(x, 0f, 0f));
                // The dock's outer ring: a buffer handing its trigger to the dock.
                var outer = Child(repair.gameObject, "Outer");
                outer.SetActive(false);
                var buffer = outer.AddComponent<InteractableGenericBuffer>();
                buffer.triggerType = InteractableTriggerType.ON_TRIGGERENTER;
                buffer.listeners.Add(repair.gameObject);
                Detector(buffer, radius);
                outer.SetActive(true);
                second = Entity(repair.gameObject);
            }
            ReInput.SetAxis(0, Action.Move_Horizontal, 1f);
            for (int i = 0; i < 400 && ship.transform.value.position.x < at.x + 12.5f; i++) game.Frames(1);
            ReInput.SetAxis(0, Action.Move_Horizontal, 0f);
            game.Frames(5);
            Assert.InRange(ship.transform.value.position.x, at.x + 12.5f, at.x + 14f);
            Assert.Equal(second, ship.inPotentialHealRegion.healer);
            Assert.Equal(second, ship.inHealRegion.healer);
            game.AssertNoException();
        }

        [Fact]
        public void TheShipTakesDamageToDeathThrowsThePlayerOutAndIsRepairedBackAtItsBeacon()
        {
            using var game = InTheOverworld();
            var player = Entity(Player1);
            var ship = BoardShip(game, out var at);
            Land(at + new Vector3(4f, 0f, 0f), new Vector3(2f, 1f, 20f));
            Assert.True(player.isInShip);
            int playerHealth = player.combatAgent.value.health.currValue;

            ship.combatAgent.value.TakeDamage(ship.combatAgent.value.health.maxValue);
            game.Frames(60);
            game.AssertNoException();
            Assert.True(ship.isKilled);
            Assert.False(player.isInShip);
            Assert.True(player.combatAgent.value.health.currValue < playerHealth);
            Assert.True(ship.hasReviveBeaconReference);

            // The player stays by the wreck: its beacon repairs it back to life.
            for (int i = 0; i < 1200 && ship.isKilled; i++) game.Frames(1);
            game.AssertNoException();
            Assert.False(ship.isKilled);
            Assert.True(ship.combatAgent.value.health.currValue > 0);
            Assert.False(ship.hasReviveBeaconReference);
            game.AssertNoException();
        }

        [Fact]
        public void AnEnemyShipSpawnedAtSeaFiresOnThePlayersShipUntilItSinks()
        {
            UnitSpawner spawner = null;
            using var game = InTheOverworld(sea => spawner = Overworld.Spawner(sea, new Vector3(2f, 0f, 16f), "Units/PirateShip"));
            var enemy = Overworld.Enemy(spawner);
            Assert.True(enemy.isShip && enemy.isEnemy);
            var ship = BoardShip(game, out _);
            var health = ship.combatAgent.value.health;
            float Distance() => Vector3.Distance(ship.transform.value.position, enemy.transform.value.position);

            // The player sails toward it until it is 7 units off, then touches nothing.
            ReInput.SetAxis(0, Action.Move_Vertical, 1f);
            for (int i = 0; i < 300 && Distance() > 7f; i++) game.Frames(1);
            ReInput.SetAxis(0, Action.Move_Vertical, 0f);

            // It comes on and strafes; each attack shows its tell at the cannon, which fires once the tell has played out.
            float stoppedAt = Distance(), closest = stoppedAt;
            bool strafed = false;
            int hits = 0, last = health.currValue;
            for (int i = 0; i < 600; i++)
            {
                game.Frames(1);
                closest = Mathf.Min(closest, Distance());
                strafed |= enemy.isStrafeMovement;
                if (health.currValue < last) hits++;
                last = health.currValue;
            }
            Assert.True(enemy.isInCombatMode);
            Assert.True(closest < stoppedAt - 1f, $"closest {closest}, stopped at {stoppedAt}");
            Assert.True(strafed);
            Assert.True(hits > 1, $"{hits} hits");
            Assert.False(ship.isKilled);

            // The player's cannon sinks it; it plays its effects and drops its gold.
            for (int i = 0; i < 900 && !enemy.isKilled; i++)
            {
                ReInput.SetButton(0, Action.BasicAttack, i % 20 == 0);
                game.Frames(1);
            }
            ReInput.SetButton(0, Action.BasicAttack, false);
            Assert.True(enemy.isKilled);
            game.Frames(2);
            Assert.NotNull(Object.FindObjectOfType<CollectibleGoldBehaviour>());
            game.AssertNoException();
        }
    }
}
