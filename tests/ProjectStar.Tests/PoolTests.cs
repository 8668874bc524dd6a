using ProjectStar;
using Xunit;

namespace ProjectStar.Tests
{
    public class PoolTests
    {
        [Fact]
        public void TakeReusesReturnedItemsBeforeGeneratingNew()
        {
            int made = 0;
            var pool = new Pool<object>(() => { made++; return new object(); });
            var first = pool.Take();
            pool.Return(first);
            Assert.Same(first, pool.Take());
            // The pool is empty again, so this Take calls the generator a second time, and made
            // reaches 2.
            Assert.NotSame(first, pool.Take());
            Assert.Equal(2, made);
        }
    }
}
