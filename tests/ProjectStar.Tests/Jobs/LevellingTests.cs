using UnityEngine;
using Xunit;
using Action = RewiredConsts.Action;

namespace ProjectStar.Tests.Jobs
{
    /// <summary>Levelling: experience picked up reaches the exp table's next entry, raising the level and the players' stats.</summary>
    public class LevellingTests
    {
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

            // An exp pick-up (as loot drops it) worth two levels and 20 over; the player walks onto it.
            var exp = CollectibleFactory.CreateCollectible("Collectible_Exp", player.transform.value.position + Vector3.right * 2f,
                ExpTable.Instance.GetEntry(1) + ExpTable.Instance.GetEntry(2) + 20).GetComponent<CollectibleExpBehaviour>();
            game.Frames(3);
            Rewired.ReInput.SetAxis(0, Action.Move_Horizontal, 1f);
            for (int i = 0; i < 60 && Vector3.Distance(exp.transform.position, player.transform.value.position) > 0.3f; i++) game.Frames(1);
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
