using Xunit;

namespace ProjectStar.Tests.OwnGame
{
    public class CombatAgentTests
    {
        /// <summary>
        /// Builds an agent with strength 5, defence 3 and magic 2 on a new game entity. A
        /// currentHealth of 0 starts it at full health, as the first test shows.
        /// </summary>
        static (GameEntity entity, CombatAgent agent) NewAgent(int maxHealth, int currentHealth = 0)
        {
            var agent = new CombatAgent();
            agent.Init(maxHealth, currentHealth, 5, 3, 2);
            var entity = Contexts.sharedInstance.game.CreateEntity();
            entity.AddCombatAgent(agent);
            return (entity, agent);
        }

        /// <summary>
        /// Runs the cleanup step a frame ends with, so entities marked destroyed are removed from
        /// the shared game context.
        /// </summary>
        static void EndFrame()
        {
            new DestroyDestroyedGameSystem(Contexts.sharedInstance).Cleanup();
        }

        [Fact]
        public void InitStartsAtFullHealthUnlessGivenAStartingHealth()
        {
            var (_, full) = NewAgent(120);
            var (_, hurt) = NewAgent(120, 40);
            Assert.Equal(120, full.health.currValue);
            Assert.Equal(40, hurt.health.currValue);
            Assert.Equal(5, full.stats.strStat.value);
            Assert.Equal(3, full.stats.defStat.value);
            Assert.Equal(2, full.stats.magicStat.value);
        }

        [Fact]
        public void DamageStopsAtZeroAndHealsStopAtMax()
        {
            var (_, agent) = NewAgent(50);
            // 80 damage on 50 health stops at 0 rather than going negative. The later heal of 999
            // stops at 50.
            agent.TakeDamage(80);
            Assert.Equal(0, agent.health.currValue);
            agent.Heal(20);
            Assert.Equal(20, agent.health.currValue);
            agent.Heal(999);
            Assert.Equal(50, agent.health.currValue);
            EndFrame();
        }

        [Fact]
        public void DeathHandlerKillsOnlyAtZeroHealthAndOnlyOnce()
        {
            var (entity, agent) = NewAgent(30);
            int deaths = 0;
            agent.combatRelays.onDeathEvent.AddListener(() => deaths++);
            var handler = new CombatOnDeathCallbackHandler(Contexts.sharedInstance);

            agent.TakeDamage(10);
            handler.Execute();
            EndFrame();
            Assert.False(entity.isKilled);
            Assert.Equal(0, deaths);

            // From 20 health, 25 takes it to 0 and the 5 lands on an agent already at 0. The
            // handler still kills once and raises one death event.
            agent.TakeDamage(25);
            agent.TakeDamage(5);
            handler.Execute();
            EndFrame();
            Assert.True(entity.isKilled);
            Assert.Equal(1, deaths);
        }

        [Fact]
        public void ContainerPassesFullDamageAndHealsToEveryMember()
        {
            var (_, a) = NewAgent(40);
            var (_, b) = NewAgent(100);
            var container = new CombatAgentContainer();
            container.combatAgents.Add(a);
            container.combatAgents.Add(b);

            // Each member takes the full 30, not a share: 40 → 10 and 100 → 70. The heal of 50
            // then caps each at its own max.
            container.TakeDamage(30);
            Assert.Equal(10, a.health.currValue);
            Assert.Equal(70, b.health.currValue);
            container.Heal(50);
            Assert.Equal(40, a.health.currValue);
            Assert.Equal(100, b.health.currValue);
            EndFrame();
        }

        [Fact]
        public void CopiedStatsDoNotChangeTheOriginal()
        {
            var (_, agent) = NewAgent(10);
            // The copy has its own stats, so raising its base strength by 7 (5 → 12) leaves the
            // agent at 5.
            var copy = new CombatAgent.CombatStats(agent.stats);
            copy.strStat.baseValue += 7;
            Assert.Equal(5, agent.stats.strStat.value);
            Assert.Equal(12, copy.strStat.value);
        }
    }
}
