using Xunit;

namespace Game.Tests
{
    public class StartTests : TestGame
    {
        [Fact]
        public void FreshSaveOpensTheMainMenu()
        {
            Start();
            string screen = Run("wait 0.5", "show");
            Assert.Contains("scene: MainUI", screen);
        }
    }
}
