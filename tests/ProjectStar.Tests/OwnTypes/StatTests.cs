using Gardaro;
using Xunit;

namespace ProjectStar.Tests.OwnTypes
{
    public class StatTests
    {
        [Fact]
        public void PooledStatsHoldTheirValueWithinTheirBounds()
        {
            Assert.Equal(50, IntStatPool.DefaultPool.Get(50, 0, 100).Value);
            // Values outside the bounds clamp: 250 in 0–100 gives 100, and -3 in -1–1 gives -1.
            Assert.Equal(100, IntStatPool.DefaultPool.Get(250, 0, 100).Value);
            Assert.Equal(-1f, FloatStatPool.DefaultPool.Get(-3f, -1f, 1f).Value);
        }

        [Fact]
        public void AReturnedStatIsHandedOutAgainOnceWithTheNewValues()
        {
            var pool = new IntStatPool();
            var stat = pool.Get(10, 0, 20);
            pool.Return(stat);
            // Returning the same stat twice still hands it out only once. The Get after that makes
            // a new stat.
            pool.Return(stat);

            var again = pool.Get(7, 0, 20);
            Assert.Same(stat, again);
            Assert.Equal(7, again.Value);
            Assert.NotSame(stat, pool.Get(7, 0, 20));
        }
    }
}
