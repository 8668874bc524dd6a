/*
 * Each test enters the overworld through Overworld.Enter, optionally placing unit spawners under
 * its root first, then reads players and enemies as entities from the shared contexts. Shots and
 * enemy hits come from calling the animation event methods (DoAttackHit, Attack_DoHit) directly,
 * not from playing clips, and frames are stepped by hand between steps. Hit compares the damage of
 * two single attacks on a 1000-health enemy: one through an effect, one carrying the effect's
 * multiplier directly. The two co-op death tests join a second player with
 * CoopTests.JoinWithAJoystick. Waits are loops with a frame cap, so a state that never arrives
 * fails the following assertion instead of hanging.
 */
using Rewired;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

namespace ProjectStar.Tests.Jobs
{
    /// <summary>Combat beyond the melee swing: guns and their ammo, death and revive.</summary>
    public class CombatTests
    {
        [Fact]
        public void AGunRunsOutOfAmmoAndReloadsItsClip()
        {
            // Equipping the Blaster sizes the player's ammo to the gun's capacity, starts it full
            // and gives the player an ammo UI entity.
            using var game = Overworld.Enter();
            var player = Overworld.Player(0);
            var gunData = EquipTheBlaster(game);
            var ammo = player.gunAmmo.value;
            Assert.Equal(gunData.gunAmmoCapacity, ammo.maxValue);
            Assert.NotNull(GameRun.Contexts.gUI.GetEntityWithGunAmmoUI(player));
            Assert.Equal(ammo.maxValue, ammo.currValue);

            // Each shot (the shoot clip's event) spends a round until the clip is empty.
            var animationEvents = player.animator.value.GetComponent<PlayerAnimationEventBehaviour>();
            // One frame after each shot lets the systems spend the round before the next one
            // fires.
            for (int i = 0; i < gunData.gunAmmoCapacity; i++)
            {
                animationEvents.DoAttackHit((int)SwingCode.SWING_1);
                game.Frames(1);
            }
            Assert.Equal(0, ammo.currValue);
            // Emptying the clip switches the reload timer to a whole-clip reload.
            Assert.Equal(GunReloadStatus.reloadingClip, player.gunReloadTimer.reloadStatus);

            // Empty, a shot fires nothing; then the clip reloads whole.
            int attacks = GameRun.Contexts.combat.GetGroup(CombatMatcher.AttackEventInfo).count;
            // No frame runs between the counts, so an attack event added by this shot would show
            // up in the second count.
            animationEvents.DoAttackHit((int)SwingCode.SWING_1);
            Assert.Equal(attacks, GameRun.Contexts.combat.GetGroup(CombatMatcher.AttackEventInfo).count);
            // Waits at most 120 frames and stops early once the clip is full.
            for (int i = 0; i < 120 && ammo.currValue < ammo.maxValue; i++) game.Frames(1);
            Assert.Equal(ammo.maxValue, ammo.currValue);
            game.AssertNoException();
        }

        [Fact]
        public void AShotFromAFullClipReloadsItsBulletOnceTheReloadDelayHasPassed()
        {
            using var game = Overworld.Enter();
            var player = Overworld.Player(0);
            var gunData = EquipTheBlaster(game);
            var ammo = player.gunAmmo.value;
            player.animator.value.GetComponent<PlayerAnimationEventBehaviour>().DoAttackHit((int)SwingCode.SWING_1);
            game.Frames(1);
            Assert.Equal(ammo.maxValue - 1, ammo.currValue);

            // The bullet reload first waits out the delay after a shot, so the bullet is not back when the reload alone would end.
            int Frames(float seconds) => Mathf.CeilToInt(seconds * 60f);
            float delay = GameConfig.Instance.gunAmmoConfig.reloadDelay;
            // With a reload duration of 1 s and a delay of 0.5 s, this runs CeilToInt(1.25 * 60) =
            // 75 frames, long enough for the reload alone but short of delay plus reload.
            game.Frames(Frames(gunData.gunReloadBulletDuration + delay / 2));
            Assert.Equal(ammo.maxValue - 1, ammo.currValue);
            // The remaining wait is capped at the delay's frames plus a 30-frame margin.
            for (int i = 0; i < Frames(delay) + 30 && ammo.currValue < ammo.maxValue; i++) game.Frames(1);
            Assert.Equal(ammo.maxValue, ammo.currValue);
            game.AssertNoException();
        }

        /// <summary>The blaster obtained (as a chest gives it) and equipped on player 1 as the equipment menu does.</summary>
        static ProjectStar.Data.EquipmentItemData EquipTheBlaster(GameRun game)
        {
            var player = Overworld.Player(0);
            // The gun's data asset is loaded from the run's asset folder by its path.
            var gunData = (ProjectStar.Data.EquipmentItemData)Engine.LoadAsset("Equipment/Blaster", typeof(ProjectStar.Data.EquipmentItemData));
            // Adding one copy to the master list creates the equipment entity that GetEquipment
            // then finds by the data's Guid.
            AddEquipmentSystem.AddEquipmentToMasterListHelper(gunData, 1);
            player.equippedItems.value.EquipItem(player, GameRun.Contexts.game.GetEquipment(gunData.Guid));
            // Two frames let the equip take effect, so the player's ammo and reload components
            // exist before the caller reads them.
            game.Frames(2);
            return gunData;
        }

        [Fact]
        public void AGunShotFliesAndDamagesTheFirstEnemyInItsPathWhileAShotTheOtherWayDamagesNothing()
        {
            // Two enemies in a row, beyond the distance their tree chases from, so they stand in the line of fire.
            UnitSpawner near = null, far = null;
            // The setup callback runs while the scene is built, so near and far are assigned by
            // the time Enter returns.
            using var game = Overworld.Enter(root =>
            {
                near = Overworld.Spawner(root, new Vector3(9f, 0, 0), "Units/Slime");
                far = Overworld.Spawner(root, new Vector3(11f, 0, 0), "Units/Slime");
            });
            var player = Overworld.Player(0);
            // The health objects are kept and read after the shots, so later assertions see the
            // values as they are then.
            var nearHealth = Overworld.Enemy(near).combatAgent.value.health;
            var farHealth = Overworld.Enemy(far).combatAgent.value.health;
            EquipTheBlaster(game);
            var shots = player.animator.value.GetComponent<PlayerAnimationEventBehaviour>();
            var bullets = GameRun.Contexts.game.GetGroup(GameMatcher.Projectile);

            // Turned away from the enemies (a tap on the move axis), a shot (the shoot clip's event) flies off and hits nothing.
            ReInput.SetAxis(0, RewiredConsts.Action.Move_Horizontal, -1f);
            game.Frames(2);
            ReInput.SetAxis(0, RewiredConsts.Action.Move_Horizontal, 0f);
            game.Frames(2);
            shots.DoAttackHit((int)SwingCode.SWING_1);
            // Right after the event, before any frame, exactly one projectile entity must exist.
            var bullet = Assert.Single(bullets.GetEntities()).transform.value;
            game.Frames(5);
            // After 5 frames the bullet is more than 1 unit left of the player, so it flew in the
            // facing direction.
            Assert.True(bullet.position.x < player.transform.value.position.x - 1f, $"bullet at {bullet.position}");
            // Up to 180 frames for the projectile to hit something or expire; the count of 0 shows
            // it was removed.
            for (int i = 0; i < 180 && bullets.count > 0; i++) game.Frames(1);
            Assert.Equal(0, bullets.count);
            Assert.Equal(nearHealth.maxValue, nearHealth.currValue);
            Assert.Equal(farHealth.maxValue, farHealth.currValue);

            // Turned toward them, the shot flies into the nearer one and stops there.
            ReInput.SetAxis(0, RewiredConsts.Action.Move_Horizontal, 1f);
            game.Frames(2);
            ReInput.SetAxis(0, RewiredConsts.Action.Move_Horizontal, 0f);
            game.Frames(2);
            shots.DoAttackHit((int)SwingCode.SWING_1);
            for (int i = 0; i < 180 && bullets.count > 0; i++) game.Frames(1);
            // The near enemy is damaged but not killed, and the far one untouched, so the bullet
            // stopped at its first hit.
            Assert.InRange(nearHealth.currValue, 1, nearHealth.maxValue - 1);
            Assert.Equal(farHealth.maxValue, farHealth.currValue);
            game.AssertNoException();
        }

        /// <summary>Damage one hit of player 1 aimed at the enemy deals (as a repeated hit is made), with a pre-combat effect or a multiplier it carries.</summary>
        static int Hit(GameRun game, GameEntity enemy, EffectConfigBase effect, DamageMultiplier carried)
        {
            // A pooled attack event aimed by hand, so no swing, range or projectile decides
            // whether it lands.
            var attack = GenericPoolHandler.Instance.GetObjFromPool<AttackEventInfo>();
            attack.Init(Overworld.Player(0));
            attack.attackInfo.sourceStats = Overworld.Player(0).combatAgent.value.stats;
            if (effect != null) attack.effects.RegisterEffect(effect);
            if (carried != null) attack.attackInfo.multipliers.Add(carried);
            var health = enemy.combatAgent.value.health;
            // Health is reset to 1000 on each call, so the return value is that hit's damage
            // alone, as long as it stays below 1000.
            health.maxValue = 1000;
            health.currValue = 1000;
            // The attack goes straight to the target entity; two frames then let the damage
            // systems apply it.
            GameRun.Contexts.combat.CreateAttackEventWithTarget(attack, enemy);
            game.Frames(2);
            return 1000 - health.currValue;
        }

        [Fact]
        public void GoldScalingRaisesAHitByItsClampedMultiplierOnce()
        {
            UnitSpawner spawner = null;
            using var game = Overworld.Enter(root => spawner = Overworld.Spawner(root, new Vector3(9f, 0, 0), "Units/Slime"));
            var enemy = Overworld.Enemy(spawner);
            // Gold of 10000 combined with an extra multiplier of 2 is meant to push the scaling to
            // its clamp.
            GameRun.Contexts.gameState.gold.value.currValue = 10000;
            var gold = ScriptableObject.CreateInstance<DamageGoldScalingEffect>();
            gold.additionalMutliplier = 2f;
            // The expected hit carries a flat multiplier equal to the effect's clamp, so equal
            // damage means the effect applied the clamped value, and applied it once.
            var clamp = GenericPoolHandler.Instance.GetObjFromPool<DamageMultiplier>();
            clamp.SetFlatMultiplier(gold.highestMultiplierClamp);
            // C# evaluates the arguments left to right, so the plain hit with the carried
            // multiplier runs first; each call resets health, so neither affects the other.
            Assert.Equal(Hit(game, enemy, null, clamp), Hit(game, enemy, gold, null));
            game.AssertNoException();
        }

        [Fact]
        public void AWaterAmplifierRaisesAHitOnAWaterTargetOnce()
        {
            UnitSpawner spawner = null;
            using var game = Overworld.Enter(root => spawner = Overworld.Spawner(root, new Vector3(9f, 0, 0), "Units/Slime"));
            var enemy = Overworld.Enemy(spawner);
            // Marks the enemy as a water target, which the amplifier checks.
            enemy.isWaterTrait = true; // as a unit on the water nav type spawns
            var water = ScriptableObject.CreateInstance<TargetInWaterAmplifierEffect>();
            water.multiplier = new DamageMultiplier();
            water.multiplier.SetFlatMultiplier(2f);
            var once = GenericPoolHandler.Instance.GetObjFromPool<DamageMultiplier>();
            // The carried multiplier is initialised from the effect's own multiplier of 2, so
            // equal damage shows the effect added it exactly once.
            once.Init(water.multiplier);
            Assert.Equal(Hit(game, enemy, null, once), Hit(game, enemy, water, null));
            game.AssertNoException();
        }

        [Fact]
        public void AStackableBuffWithoutRefreshAllStopsAtItsMaxStacks()
        {
            using var game = Overworld.Enter();
            var player = Overworld.Player(0);
            var config = ScriptableObject.CreateInstance<BuffConfig>();
            config.buffTargetType = BuffTargetType.ALLIES;
            config.buff = GenericPoolHandler.Instance.GetObjFromPool<CombatTimedBuff>();
            // The behaviour is read from JSON: stackable with at most 2 stacks, and no refresh-all
            // flag set.
            config.buff.behavior = JsonUtility.FromJson<BuffBehavior>("{\"stackable\": true, \"maxStacks\": 2}");
            config.buff.duration = 10f;
            // Four buffs with the same config are created with no frame between them, yet only 2
            // of them may stay on the player.
            for (int i = 0; i < 4; i++) GameRun.Contexts.combat.CreateBuff(player, config);
            Assert.Equal(2, player.timedBuff.list.FindAll(b => b.behavior == config.buff.behavior).Count);
            game.AssertNoException();
        }

        /// <summary>An enemy in reach of player 1, whose health earlier hits have worn down to one.</summary>
        static GameEntity EnemyAboutToKillPlayer1(GameRun game, UnitSpawner spawner)
        {
            var enemy = Overworld.Enemy(spawner);
            // Waits up to 60 frames for the enemy to start a melee attack, which shows the player
            // is within its reach.
            for (int i = 0; i < 60 && !enemy.hasMeleeAttackCommand; i++) game.Frames(1);
            // At 1 health, the next hit of the enemy kills player 1.
            Overworld.Player(0).combatAgent.value.health.currValue = 1;
            return enemy;
        }

        [Fact]
        public void APlayerKilledAloneShowsGameOver()
        {
            UnitSpawner spawner = null;
            // Spawned 1.2 units from the origin, the enemy is close enough to engage player 1
            // without being led there.
            using var game = Overworld.Enter(root => spawner = Overworld.Spawner(root, new Vector3(1.2f, 0, 0), "Units/Slime"));
            var player = Overworld.Player(0);
            var enemy = EnemyAboutToKillPlayer1(game, spawner);

            enemy.animator.value.GetComponent<MonsterAnimationEventBehaviour>().Attack_DoHit();
            game.Frames(3);
            Assert.True(player.isKilled);
            // Alone, a killed player leaves no revive beacon; the game-over event is raised
            // instead.
            Assert.Null(GameRun.Contexts.game.GetEntityWithReviveBeacon(player));
            Assert.True(GameRun.Contexts.game.hasGameOverEvent);
            // After the game-over pause (in slow motion) the panel shows.
            for (int i = 0; i < 600 && !GameRun.Contexts.framework.isGameOver; i++) game.Frames(1);
            Assert.True(GameRun.Contexts.framework.isGameOver);
            Assert.True(GameRun.Contexts.gUI.gameOverPanelEntity.uIPanelDisplayStatus.isShowing);
            game.AssertNoException();
        }

        [Fact]
        public void APlayerKilledWithASecondPlayerLeavesAReviveBeaconThatTheSecondRevivesThemIn()
        {
            UnitSpawner spawner = null;
            using var game = Overworld.Enter(root => spawner = Overworld.Spawner(root, new Vector3(1.2f, 0, 0), "Units/Slime"));
            CoopTests.JoinWithAJoystick(game);
            var player = Overworld.Player(0);
            var player2 = Overworld.Player(1);
            var enemy = EnemyAboutToKillPlayer1(game, spawner);

            enemy.animator.value.GetComponent<MonsterAnimationEventBehaviour>().Attack_DoHit();
            game.Frames(3);
            Assert.True(player.isKilled);
            // With a second player present, the death raises no game-over event.
            Assert.False(GameRun.Contexts.game.hasGameOverEvent);
            var beacon = GameRun.Contexts.game.GetEntityWithReviveBeacon(player);
            Assert.NotNull(beacon);
            Assert.True(beacon.transform.value.gameObject.activeInHierarchy);
            // Player 2 walks to it (with its own pad) and stands in it until the revive completes.
            Rewired.ReInput.SetAxis(1, RewiredConsts.Action.Move_Horizontal, -1f, Rewired.ControllerType.Joystick);
            for (int i = 0; i < 60 && Vector3.Distance(player2.transform.value.position, player.transform.value.position) > 1f; i++) game.Frames(1);
            Rewired.ReInput.SetAxis(1, RewiredConsts.Action.Move_Horizontal, 0f, Rewired.ControllerType.Joystick);
            // The axis is released so player 2 stays in the beacon; the revive then has up to 600
            // frames to complete.
            for (int i = 0; i < 600 && player.isKilled; i++) game.Frames(1);
            Assert.False(player.isKilled);
            Assert.False(player.isInactive);
            Assert.True(player.combatAgent.value.health.currValue > 0);
            game.AssertNoException();
        }

        [Fact]
        public void APlayerKilledWithASecondPlayerIsRevivedAtTheBeaconOnceTheSecondHasKilledTheEnemy()
        {
            UnitSpawner spawner = null;
            using var game = Overworld.Enter(root => spawner = Overworld.Spawner(root, new Vector3(1.2f, 0, 0), "Units/Slime"));
            CoopTests.JoinWithAJoystick(game);
            var player = Overworld.Player(0);
            var player2 = Overworld.Player(1);
            var enemy = EnemyAboutToKillPlayer1(game, spawner);
            enemy.animator.value.GetComponent<MonsterAnimationEventBehaviour>().Attack_DoHit();
            game.Frames(3);
            Assert.True(player.isKilled);

            // Player 2 (with its own pad) swaps to its melee weapon, turns to the enemy and swings until it is killed.
            ReInput.SetButton(1, RewiredConsts.Action.SwapWeapon, true, ControllerType.Joystick);
            game.Frames(2);
            ReInput.SetButton(1, RewiredConsts.Action.SwapWeapon, false, ControllerType.Joystick);
            game.Frames(2);
            // The sign of the x difference picks the facing: with the enemy at x 1.2 and player 2
            // at x 2.5 it is -1, a tap to the left.
            ReInput.SetAxis(1, RewiredConsts.Action.Move_Horizontal, Mathf.Sign(enemy.transform.value.position.x - player2.transform.value.position.x), ControllerType.Joystick);
            game.Frames(1);
            ReInput.SetAxis(1, RewiredConsts.Action.Move_Horizontal, 0f, ControllerType.Joystick);
            game.Frames(2);
            var swings = player2.animator.value.GetComponent<PlayerAnimationEventBehaviour>();
            // At most 20 swings, 3 frames apart, each called through the attack-hit event.
            for (int i = 0; i < 20 && !enemy.isKilled; i++)
            {
                swings.DoAttackHit((int)SwingCode.SWING_1);
                game.Frames(3);
            }
            Assert.True(enemy.isKilled);

            // Out of combat the beacon revives player 1 by itself, player 2 staying where it fought.
            for (int i = 0; i < 600 && player.isKilled; i++) game.Frames(1);
            Assert.False(player.isKilled);
            game.AssertNoException();
        }
    }
}
