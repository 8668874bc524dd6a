using Xunit;

namespace ProjectStar.Tests.Host
{
    public class StartTests
    {
        [Fact]
        public void MainStartsWithTheFirstSceneRunsItsGroupsAndQuitsWithoutAnException()
        {
            using var game = new GameRun();
            Assert.NotNull(game.Main);
            game.Frames(10);
            Assert.True(GameRun.Contexts.gameState.isInGame);
            Assert.True(GameRun.Contexts.view.hasCameraRoot);
            // Disposing before the using block ends lets the quit path be checked for exceptions
            // too.
            game.Dispose();
            game.AssertNoException();
        }
    }
}
