/*
 * Checks slime enemies from start to finish: spawning, taking melee hits, dropping loot, dying,
 * attacking the player, charging, footsteps and death explosions. Each test enters the overworld
 * through Overworld.Enter, whose callback places unit spawners on the scene root as the scene
 * loads. Tests steer the game with simulated Rewired input, or call animation-event and
 * animator-state behaviour methods directly where a playing clip would. game.Frames runs between
 * each prod and its checks so the game's systems can act on it. Every test ends with
 * AssertNoException and disposes the run through its using declaration.
 */
using System.Linq;
using Rewired;
using UnityEngine;
using Xunit;
using Action = RewiredConsts.Action;

namespace ProjectStar.Tests.Jobs
{
    /// <summary>Enemies from a unit spawner in the overworld: spawned by the game's spawner systems, fought with the player's attacks.</summary>
    public class EnemyTests
    {
        [Fact]
        public void ASpawnerSpawnsAnEnemyThatThePlayersMeleeAttackDamagesAndKills()
        {
            // The spawner is only assigned inside the place callback, which runs while Enter loads
            // the overworld, so it stays null until Enter returns and Enemy(spawner) must come
            // after.
            UnitSpawner spawner = null;
            using var game = Overworld.Enter(root => spawner = Overworld.Spawner(root, new Vector3(1.5f, 0, 0), "Units/Slime"));
            var player = Overworld.Player(0);
            var enemy = Overworld.Enemy(spawner);
            Assert.True(enemy.isEnemy && enemy.isMonster);
            // Spawner sets the spawner level to 1, so the stat is read at level 1; equality means
            // the enemy starts at full health.
            Assert.Equal(spawner.spawnList[0].spawnConfig.health.GetStatValue(1), enemy.combatAgent.value.health.currValue);

            // To the melee weapon, then its swings as the attack clip's event lands them.
            ReInput.SetButton(0, Action.SwapWeapon, true);
            // Holding the button for two frames and then releasing it for two lets the input be
            // read as one press and one release, which switches to the melee weapon.
            game.Frames(2);
            ReInput.SetButton(0, Action.SwapWeapon, false);
            game.Frames(2);
            var animationEvents = player.animator.value.GetComponent<PlayerAnimationEventBehaviour>();
            // The hit handler is called directly instead of playing the attack clip, and three
            // frames give the hit systems time to apply damage.
            animationEvents.DoAttackHit((int)SwingCode.SWING_1);
            game.Frames(3);
            int afterOneHit = enemy.combatAgent.value.health.currValue;
            // The range 1 to max-1 means the first swing landed but did not kill, so a miss or a
            // one-hit kill both fail here.
            Assert.InRange(afterOneHit, 1, enemy.combatAgent.value.health.maxValue - 1);
            Assert.True(enemy.isInCombatMode);

            // At most ten more swings, stopping as soon as the enemy is killed so no hit lands on
            // a dead enemy; the assertion below fails if ten are not enough.
            for (int i = 0; i < 10 && !enemy.isKilled; i++)
            {
                animationEvents.DoAttackHit((int)SwingCode.SWING_2);
                game.Frames(3);
            }
            Assert.True(enemy.isKilled);
            Assert.Equal(0, enemy.combatAgent.value.health.currValue);

            // Its loot drops where it fell; the player walks onto the gold, and its collect clip's event adds it.
            int gold = GameRun.Contexts.gameState.gold.value.currValue;
            // Sixty frames give the loot time to appear where the enemy fell.
            game.Frames(60);
            // Assert.Single checks there is exactly one gold pick-up and returns it.
            var drop = Assert.Single(Object.FindObjectsOfType<CollectibleGoldBehaviour>());
            Assert.Single(Object.FindObjectsOfType<CollectibleExpBehaviour>());
            var toDrop = drop.transform.position - player.transform.value.position;
            // Each axis keeps the offset's sign but is clamped to magnitude 1; for example, an
            // offset of (-2.4, 0, 0.3) gives -1 horizontally and 0.3 vertically, and a zero offset
            // gives 0 because Min(1, 0) is 0.
            ReInput.SetAxis(0, Action.Move_Horizontal, Mathf.Sign(toDrop.x) * Mathf.Min(1f, Mathf.Abs(toDrop.x)));
            ReInput.SetAxis(0, Action.Move_Vertical, Mathf.Sign(toDrop.z) * Mathf.Min(1f, Mathf.Abs(toDrop.z)));
            // Walks for up to 60 frames, stopping once within 0.3 units of the drop.
            for (int i = 0; i < 60 && Vector3.Distance(drop.transform.position, player.transform.value.position) > 0.3f; i++) game.Frames(1);
            // Both axes go back to zero so the player stops before the pick-up is credited.
            ReInput.SetAxis(0, Action.Move_Horizontal, 0f);
            ReInput.SetAxis(0, Action.Move_Vertical, 0f);
            // OnCollect stands in for the collect clip's event; the 30 frames that follow let the
            // gold be added.
            drop.OnCollect();
            game.Frames(30);
            Assert.Equal(gold + drop.value, GameRun.Contexts.gameState.gold.value.currValue);

            // Its death state, as its animator enters it and plays the death clip to its end: the enemy counts as defeated,
            // its death effect plays and the enemy leaves the world.
            int defeated = SaveGameManager.Instance.currSaveSlot.achievementTracker[AchievementCondition.DEFEAT_ENEMIES];
            // The counter is read first so the check below can expect exactly one more defeat.
            var animator = enemy.animator.value;
            var death = animator.GetBehaviour<MonsterDieAnimatorStateBehaviour>();
            // Playing at normalized time 0 and then calling OnStateEnter mimics entering the die
            // state; replaying at time 1 puts the clip at its end, so OnStateUpdate treats it as
            // finished.
            animator.Play(AnimatorHash.DieState, 0);
            death.OnStateEnter(animator, animator.GetCurrentAnimatorStateInfo(0), 0);
            animator.Play(AnimatorHash.DieState, 0, 1f);
            death.OnStateUpdate(animator, animator.GetCurrentAnimatorStateInfo(0), 0);
            game.Frames(4);
            Assert.Equal(defeated + 1, SaveGameManager.Instance.currSaveSlot.achievementTracker[AchievementCondition.DEFEAT_ENEMIES]);
            Assert.False(enemy.isEnabled);
            game.AssertNoException();
        }

        [Fact]
        public void AMeleeSwingThroughABurningEnemyAndAnotherAmplifiesOnlyTheBurningOnesDamage()
        {
            // Both spawners share the same x and sit 0.4 apart in z, so a single swing reaches
            // both slimes.
            UnitSpawner first = null, second = null;
            using var game = Overworld.Enter(root =>
            {
                first = Overworld.Spawner(root, new Vector3(1.5f, 0, 0.2f), "Units/Slime");
                second = Overworld.Spawner(root, new Vector3(1.5f, 0, -0.2f), "Units/Slime");
            });
            var player = Overworld.Player(0);
            GameEntity a = Overworld.Enemy(first), b = Overworld.Enemy(second);
            ReInput.SetButton(0, Action.SwapWeapon, true);
            game.Frames(2);
            ReInput.SetButton(0, Action.SwapWeapon, false);
            game.Frames(2);
            var animationEvents = player.animator.value.GetComponent<PlayerAnimationEventBehaviour>();

            // One burns (as a burn marks it) while a swing hits both, then the other: only the burning one takes the extra damage.
            foreach (var (burning, other) in new[] { (a, b), (b, a) })
            {
                // The burn counter is set by hand and removed after the hit, so in the next round
                // the enemy that burned before is no longer burning.
                burning.ReplaceBurnCounter(1);
                int burningHealth = burning.combatAgent.value.health.currValue, otherHealth = other.combatAgent.value.health.currValue;
                animationEvents.DoAttackHit((int)SwingCode.SWING_1);
                game.Frames(3);
                burning.RemoveBurnCounter();
                int burningLoss = burningHealth - burning.combatAgent.value.health.currValue, otherLoss = otherHealth - other.combatAgent.value.health.currValue;
                // otherLoss > 0 shows the swing hit both enemies; the burning one must still lose
                // strictly more.
                Assert.True(otherLoss > 0 && burningLoss > otherLoss, $"burning lost {burningLoss}, the other {otherLoss}");
            }
            game.AssertNoException();
        }

        [Fact]
        public void AnEnemyInReachAttacksAndItsHitDamagesThePlayer()
        {
            UnitSpawner spawner = null;
            // At 1.2 units the spawner is closer than the first test's, so the slime can attack
            // without walking first.
            using var game = Overworld.Enter(root => spawner = Overworld.Spawner(root, new Vector3(1.2f, 0, 0), "Units/Slime"));
            var player = Overworld.Player(0);
            var enemy = Overworld.Enemy(spawner);
            int health = player.combatAgent.value.health.currValue;

            // Its tree picks the attack once the player is in its aggro radius and its recovery has run.
            for (int i = 0; i < 60 && !enemy.hasMeleeAttackCommand; i++) game.Frames(1);
            Assert.True(enemy.isInCombatMode);
            Assert.True(player.isInCombatMode);
            // The enemy's linked AI-context entity must target the player.
            Assert.Equal(player, GameRun.Contexts.aI.GetEntityWithGameEntity(enemy).targetGameEntity.value);
            Assert.True(enemy.hasMeleeAttackCommand);

            // Its attack state starts, as its animator enters it: the attack's tell shows on it until the hit lands.
            var animator = enemy.animator.value;
            // OnStateEnter is called directly, as the animator would on entering the attack state.
            animator.GetBehaviour<MonsterAttackAnimatorStateBehaviour>().OnStateEnter(animator, animator.GetCurrentAnimatorStateInfo(0), 0);
            game.Frames(2);
            // The predicate requires exactly one entity with the enemy's id to carry an attack
            // tell view, and its GameObject is taken.
            var tell = Assert.Single(GameRun.Contexts.game.GetEntitiesWithGameEntityId(enemy.id.value), e => e.hasAttackTellView).attackTellView.value.gameObject;
            Assert.True(tell.activeInHierarchy);

            // The attack clip's hit event.
            enemy.animator.value.GetComponent<MonsterAnimationEventBehaviour>().Attack_DoHit();
            game.Frames(3);
            Assert.True(player.combatAgent.value.health.currValue < health);
            // Once the hit lands, the tell must be hidden again.
            Assert.False(tell.activeInHierarchy);
            game.AssertNoException();
        }

        [Fact]
        public void AChargingEnemysHitEventStartsItsChargeInsteadOfAStrike()
        {
            UnitSpawner spawner = null;
            using var game = Overworld.Enter(root => spawner = Overworld.Spawner(root, new Vector3(1.2f, 0, 0), "Units/Slime"));
            // Its melee attack made a charge at a fixed point, as a charger's unit config holds it.
            var charge = spawner.spawnList[0].spawnConfig.attacks[0].configs[0];
            (charge.meleeAttackType, charge.chasing) = (MeleeAttackType.CHARGE, false);
            var enemy = Overworld.Enemy(spawner);
            for (int i = 0; i < 60 && !enemy.hasMeleeAttackCommand; i++) game.Frames(1);
            // The hit event fires without the attack state having been entered; the charge flag is
            // checked at once, before any frame runs.
            enemy.animator.value.GetComponent<MonsterAnimationEventBehaviour>().Attack_DoHit();
            Assert.True(enemy.isChargingAttack);
            game.Frames(3);
            game.AssertNoException();
        }

        [Fact]
        public void AnEnemysFootstepEventPlaysItsFootstepSoundInTheWorld()
        {
            UnitSpawner spawner = null;
            // At 5 units the slime is farther away than in the tests where it attacks at once.
            using var game = Overworld.Enter(root => spawner = Overworld.Spawner(root, new Vector3(5f, 0, 0), "Units/Slime"));
            var enemy = Overworld.Enemy(spawner);
            var footstep = GameConfig.Instance.audioConfig.grassEnemiesFootstep;
            // The local function counts audio entities whose sound data is the grass enemy
            // footstep, so before and after can be compared.
            int Footsteps() => GameRun.Contexts.audio.GetEntities().Count(e => e.hasSoundData && e.soundData.value == footstep);
            int before = Footsteps();
            enemy.animator.value.GetComponent<MonsterAnimationEventBehaviour>().Do_Footstep();
            // No frames run in between, so the footstep's audio entity must be created by the
            // event call itself.
            Assert.Equal(before + 1, Footsteps());
            game.AssertNoException();
        }

        [Fact]
        public void ADyingEnemyWithoutAMainSpriteSpacesItsExplosionsByItsInterval()
        {
            UnitSpawner spawner = null;
            using var game = Overworld.Enter(root => spawner = Overworld.Spawner(root, new Vector3(5f, 0, 0), "Units/Slime"));
            var enemy = Overworld.Enemy(spawner);
            enemy.unitConfig.value.secondaryDeathplosion = enemy.unitConfig.value.primaryDeathplosion;
            enemy.RemoveMainSprite();

            // Its death clip, as its art holds it, explodes from a tenth of the way in; the animator is past that point.
            var animator = enemy.animator.value;
            // Playing at normalized time 0.5 places the animator halfway through the death clip.
            animator.Play(AnimatorHash.DieState, 0, 0.5f);
            var clip = animator.GetCurrentAnimatorClipInfo(0)[0].clip;
            // With the length set to 1, Start_Explosion at time 0.1 sits a tenth of the way in,
            // behind the animator's position at 0.5.
            clip.length = 1f;
            clip.events = new[] { new AnimationEvent { functionName = "Screen_Shake" }, new AnimationEvent { functionName = "Start_Explosion", time = 0.1f } };
            var death = animator.GetBehaviour<MonsterDieAnimatorStateBehaviour>();
            death.OnStateEnter(animator, animator.GetCurrentAnimatorStateInfo(0), 0);
            int Booms() => GameRun.Contexts.audio.GetEntities().Count(e => e.hasSoundData && e.soundData.value == GameConfig.Instance.audioConfig.bossDeath);
            int explosions = 0;
            // Twelve updates one frame apart; only the boom sounds created by each OnStateUpdate
            // call are counted, not those from the frame that follows.
            for (int i = 0; i < 12; i++)
            {
                int before = Booms();
                death.OnStateUpdate(animator, animator.GetCurrentAnimatorStateInfo(0), 0);
                explosions += Booms() - before;
                game.Frames(1);
            }
            // One or two explosions over twelve updates shows they are spaced by the interval
            // rather than firing on every update.
            Assert.InRange(explosions, 1, 2);
            game.AssertNoException();
        }

        [Fact]
        public void AnEnemySpawnedOutOfReachWalksToThePlayerAndAttacks()
        {
            UnitSpawner spawner = null;
            using var game = Overworld.Enter(root => spawner = Overworld.Spawner(root, new Vector3(5f, 0, 0), "Units/Slime"));
            var player = Overworld.Player(0);
            var enemy = Overworld.Enemy(spawner);
            var slam = spawner.spawnList[0].spawnConfig.attacks[0];
            float Apart() => Vector3.Distance(enemy.transform.value.position, player.transform.value.position);
            // The slime starts more than 2 units beyond the slam's reach, so it must move closer
            // before it can attack.
            Assert.True(Apart() > slam.distance + 2f);
            int health = player.combatAgent.value.health.currValue;

            // Its tree chases the player through its navmesh agent until the slam is in reach, then picks it.
            for (int i = 0; i < 300 && !enemy.hasMeleeAttackCommand; i++) game.Frames(1);
            Assert.True(enemy.hasMeleeAttackCommand);
            // By the time the attack is picked, the gap must be within the slam's distance.
            Assert.True(Apart() < slam.distance, $"{Apart()} apart");
            enemy.animator.value.GetComponent<MonsterAnimationEventBehaviour>().Attack_DoHit();
            game.Frames(3);
            Assert.True(player.combatAgent.value.health.currValue < health);
            game.AssertNoException();
        }
    }
}
