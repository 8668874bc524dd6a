using System.Collections.Generic;
using System.Reflection;
using Entitas.Unity;
using Lanlezo.LodHelper;
using ProjectStar;
using UnityEngine;
using Xunit;

namespace ProjectStar.Tests.Jobs
{
    /// <summary>The jobs that rest on physics queries, trigger messages and culling reports.</summary>
    public class PhysicsJobsTests
    {
        static GameObject Player1 => GameObject.Find("Player1");
        static GameEntity Entity(GameObject go) => (GameEntity)go.GetEntityLink().entity;

        // The player walks: its character controller moves a step each frame, as its movement does.
        static void Walk(GameRun game, Vector3 step, int frames)
        {
            var controller = Player1.GetComponent<CharacterController>();
            for (int i = 0; i < frames; i++) { controller.Move(step); game.Frames(1); }
        }

        // A crate as a scene holds it: its collider on the destructible layer, three hits to break.
        static GameEntity Crate(Vector3 position)
        {
            var go = new GameObject("Crate") { layer = LayerMask.NameToLayer("Destructible") };
            go.SetActive(false);
            go.transform.position = position;
            var crate = go.AddComponent<DestructibleBehaviour>();
            crate.coll = go.AddComponent<BoxCollider>();
            crate.destructibleInfo.maxHp = 3;
            go.SetActive(true);
            return Entity(go);
        }

        [Fact]
        public void AnAttackEventHitsWhatItsHitboxMeetsAndNothingOutOfReach()
        {
            using var game = new GameRun();
            game.Frames(5);
            var player = Entity(Player1);
            var inReach = Crate(Player1.transform.position + Vector3.right * 1.5f);
            var outOfReach = Crate(Player1.transform.position + Vector3.right * 6f);

            // The player's melee attack event with a radial hitbox of radius 2 around it; no hit effect (its art database is
            // the combat job's).
            World.RadialAttack(player, 2f);
            game.Frames(3);

            Assert.Equal(2, inReach.health.value);
            Assert.Equal(3, outOfReach.health.value);
            game.AssertNoException();
        }

        [Fact]
        public void AnInteractableDetectsThePlayerWalkingIntoItsRangeAndDropsThemLeavingIt()
        {
            using var game = new GameRun();
            game.Frames(5);
            // A switch in the scene, its detector a trigger sphere of radius 2 on a child.
            var switchObject = World.Object("Switch", Player1.transform.position + Vector3.right * 5f);
            var interactable = World.Interactable<InteractableSwitch>(switchObject);
            switchObject.SetActive(true);
            var player = Entity(Player1);

            game.Frames(5);
            Assert.Empty(interactable.currentObjs);
            Walk(game, Vector3.right * 0.25f, 10);
            game.Frames(3);
            Assert.Contains(player, interactable.currentObjs);

            Walk(game, Vector3.left * 0.5f, 10);
            Assert.Empty(interactable.currentObjs);
            game.AssertNoException();
        }

        [Fact]
        public void ACollectibleIsPickedUpWhenThePlayerTouchesIt()
        {
            using var game = new GameRun();
            game.Frames(5);
            // A gold pick-up as the loot prefab holds it: a trigger sphere on a kinematic body, its clips on its Animation.
            var gold = new GameObject("Gold");
            gold.SetActive(false);
            gold.transform.position = Player1.transform.position + Vector3.right * 4f;
            var coll = gold.AddComponent<SphereCollider>();
            coll.isTrigger = true;
            gold.AddComponent<Rigidbody>().isKinematic = true;
            var anim = gold.AddComponent<Animation>();
            AnimationClip Clip(string name) { var c = new AnimationClip { name = name, length = 0.2f }; anim.AddClip(c, name); return c; }
            var collectible = gold.AddComponent<CollectibleGoldBehaviour>();
            collectible.value = 25;
            collectible.coll = coll;
            collectible.anim = anim;
            collectible.appearAnimClip = anim.clip = Clip("Appear");
            collectible.idleAnimClip = Clip("Idle");
            collectible.collectAnimClip = Clip("Collect");
            gold.SetActive(true);
            int before = GameRun.Contexts.gameState.gold.value.currValue;

            game.Frames(3);
            Assert.False(anim.IsPlaying("Collect"));
            Walk(game, Vector3.right * 0.25f, 12);
            Assert.True(anim.IsPlaying("Collect"), "touching it plays its collect clip");
            // The collect clip's event, as the animation runs it.
            collectible.OnCollect();
            game.Frames(20);

            Assert.Equal(before + 25, GameRun.Contexts.gameState.gold.value.currValue);
            Assert.False(coll.enabled);
            game.AssertNoException();
        }

        [Fact]
        public void CullingShowsTheHiddenTargetsInRangeOfTheCameraAndKeepsTheOthersHidden()
        {
            using var game = new GameRun();
            game.Frames(5);
            var camera = Camera.main.transform;
            SpriteRenderer Target(float distance)
            {
                var go = new GameObject("Crate") { tag = "LODTarget" };
                go.transform.position = camera.position + camera.forward * distance;
                var sprite = go.AddComponent<SpriteRenderer>();
                sprite.sprite = Sprite.Create(null, new Rect(0, 0, 100, 100), Vector2.one * 0.5f);
                return sprite;
            }
            var near = Target(10f);
            var far = Target(200f);
            // The scene's sprite culling with the targets its scan listed and their alphas.
            var cullingObject = new GameObject("SpriteCulling");
            cullingObject.SetActive(false);
            var culling = cullingObject.AddComponent<SpriteRendererCulling>();
            var normal = typeof(CustomCulling<SpriteRenderer>).GetField("normalCullingObj", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(culling);
            var targets = (List<SpriteRenderer>)normal.GetType().GetField("targetTable").GetValue(normal);
            foreach (var sprite in new[] { near, far }) { targets.Add(sprite); culling.alphaTableContent[sprite] = 1f; }
            cullingObject.SetActive(true);

            game.Frames(60);
            Assert.True(near.enabled);
            Assert.Equal(1f, near.color.a);
            Assert.False(far.enabled);
            game.AssertNoException();
        }
    }
}
