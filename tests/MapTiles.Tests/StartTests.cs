/*
 * Builds both forms and checks the size of the main icon and the splash background image, which
 * shows their embedded resources load.
 */
using System.Drawing;
using MapTiles;
using Xunit;

namespace MapTiles.Tests
{
    public class StartTests
    {
        [Fact]
        public void MainFormAndSplashFormReadTheirResources()
        {
            using (MainForm main = new MainForm())
            using (SplashForm splash = new SplashForm())
            {
                Assert.Equal(new Size(16, 16), main.Icon.Size);
                Assert.Equal(new Size(308, 154), splash.BackgroundImage.Size);
            }
        }
    }
}
