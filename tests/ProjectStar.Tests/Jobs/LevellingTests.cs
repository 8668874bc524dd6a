using UnityEngine;
using Xunit;
using Action = RewiredConsts.Action;

namespace ProjectStar.Tests.Jobs
{
    /// <summary>Levelling: experience picked up reaches the exp table's next entry, raising the level and the players' stats.</summary>
    public class LevellingTests
    {
        /// <summary>An exp pick-up as a scene or loot holds it: a trigger sphere on a kinematic body, its clips on its Animation.</summary>
        internal static CollectibleExpBehaviour ExpPickup(Vector3 position, int value)
        {
            var go = new GameObject("Exp");
            go.SetActive(false);
            go.transform.position = position;
            var coll = go.AddComponent<SphereCollider>();
            coll.isTrigger = true;
            go.AddComponent<Rigidbody>().isKinematic = true;
            var anim = go.AddComponent<Animation>();
            AnimationClip Clip(string name) { var c = new AnimationClip { name = name, length = 0.2f }; anim.AddClip(c, name); return c; }
            var exp = go.AddComponent<CollectibleExpBehaviour>();
            exp.value = value;
            exp.coll = coll;
            exp.anim = anim;
            exp.appearAnimClip = anim.clip = Clip("Appear");
            exp.idleAnimClip = Clip("Idle");
            exp.collectAnimClip = Clip("Collect");
            go.SetActive(true);
            return exp;
        }

        [Fact]
        public void EnoughExpRaisesTheLevelAndThePlayersStats()
        {
            using var game = Overworld.Enter();
            var state = GameRun.Contexts.gameState;
            var player = Overworld.Player(0);
            var stats = player.combatAgent.value;
            int health = stats.health.maxValue, strength = stats.stats.strStat.value;
            Assert.Equal(1, state.level.value);
            Assert.Equal(ExpTable.Instance.GetEntry(1), state.experience.value.maxValue);

            // Enough for two levels and 20 over.
            var exp = ExpPickup(player.transform.value.position + Vector3.right * 2f, ExpTable.Instance.GetEntry(1) + ExpTable.Instance.GetEntry(2) + 20);
            game.Frames(3);
            Rewired.ReInput.SetAxis(0, Action.Move_Horizontal, 1f);
            for (int i = 0; i < 30 && !exp.anim.IsPlaying("Collect"); i++) game.Frames(1);
            Rewired.ReInput.SetAxis(0, Action.Move_Horizontal, 0f);
            // The collect clip's event, as the animation runs it.
            exp.OnCollect();
            game.Frames(5);

            Assert.Equal(3, state.level.value);
            Assert.Equal(20, state.experience.value.currValue);
            Assert.Equal(ExpTable.Instance.GetEntry(3), state.experience.value.maxValue);
            Assert.True(stats.health.maxValue > health, $"max health {stats.health.maxValue}, was {health}");
            Assert.Equal(stats.health.maxValue, stats.health.currValue);
            Assert.True(stats.stats.strStat.value > strength);
            Assert.Contains(GameRun.Contexts.gUI.GetGroup(GUIMatcher.LevelUpWorldUISplash).GetEntities(), e => e.uIPanelDisplayStatus.isShowing);
            game.AssertNoException();
        }
    }
}
