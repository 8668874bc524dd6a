using ProjectStar.Host;
using Xunit;

namespace ProjectStar.Tests.Host
{
    public class DevMainTests
    {
        [Fact]
        public void DevMainOnMainResetsTheDevelopmentOverridesInAPlayerBuild()
        {
            using var game = new GameRun(loadFirstScene: false);
            var development = GameConfig.Instance.development;
            development.startingGold = 500;
            development.hidePlayerHUD = true;
            development.startAtDefaultGameStartPortal = false;

            // With useGameConfigCheats off, loading the first scene puts the development values
            // back to their defaults within two frames.
            Program.LoadFirstScene();
            game.Frames(2);
            Assert.False(GameConfig.Instance.build.useGameConfigCheats);
            Assert.Equal(0, development.startingGold);
            Assert.False(development.hidePlayerHUD);
            Assert.True(development.startAtDefaultGameStartPortal);
            game.AssertNoException();
        }
    }
}
