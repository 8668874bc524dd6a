using Entitas.Unity;
using Rewired;
using UnityEngine;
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
        static void Detector(InteractableBehaviour interactable, float radius)
        {
            var detector = Child(interactable.gameObject, "Detector");
            var sphere = detector.AddComponent<SphereCollider>();
            sphere.isTrigger = true;
            sphere.radius = radius;
            detector.AddComponent<InteractableDetectorBehaviour>().mainObj = interactable;
        }

        /// <summary>The player's ship as the overworld holds it: its model, sail, hitbox, cannon, firing point and loot colliders.</summary>
        static PlayerShipBehaviour Ship(Vector3 position)
        {
            var go = new GameObject("PlayerShip");
            go.SetActive(false);
            go.transform.position = position;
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
            ship.foam = Child(go, "Foam");
            ship.shadow = Child(go, "Shadow");
            ship.waterRipplesParticles = Child(go, "Ripples").AddComponent<ParticleSystem>();
            ship.killedParticles = Child(go, "Killed").AddComponent<ParticleSystem>();
            Child(go, "Agent").AddComponent<NavMeshAgent>();
            Detector(ship, 3f);
            go.SetActive(true);
            return ship;
        }

        static void Press(GameRun game, int action)
        {
            ReInput.SetButton(0, action, true);
            game.Frames(2);
            ReInput.SetButton(0, action, false);
            game.Frames(2);
        }

        [Fact]
        public void ThePlayerBoardsTheShipWithInteractSailsBoostsFiresAndCastsAShipSpell()
        {
            using var game = new GameRun();
            game.Frames(5);
            var player = Entity(Player1);
            var ship = Entity(Ship(Player1.transform.position + Vector3.right * 2f).gameObject);
            game.Frames(5);

            Press(game, Action.Interact);
            game.Frames(60);
            game.AssertNoException();
            Assert.True(player.isInShip);
            Assert.Equal(ship, player.shipReference.entity);
            Assert.False(ship.isInactive);

            // Sailing: the move axes steer the ship, the player rides along.
            var start = ship.transform.value.position;
            ReInput.SetAxis(0, Action.Move_Horizontal, 1f);
            game.Frames(180);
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

            // A ship spell spends special ammo and fires its volley.
            int ammo = ship.gunAmmo.value.currValue;
            game.Frames(60);
            Press(game, Action.Spell01);
            game.AssertNoException();
            Assert.Equal(ammo - 2, ship.gunAmmo.value.currValue);
            Assert.True(ship.cannonCooldown.special > 0f);
            game.AssertNoException();
        }
    }
}
