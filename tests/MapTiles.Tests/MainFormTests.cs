/*
 * Drives MainForm without showing it. Controls are looked up by name, their protected On* handlers
 * are called through reflection, and a map grid is put into a private field before the buttons
 * that use it are clicked. One test measures the yellow outline on the thumbnail, and the other
 * checks that a button handler runs without a map and does not throw.
 */
using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using MapTiles;
using Xunit;

// Mono's Windows Forms crashes when forms are made on two threads at once.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace MapTiles.Tests
{
    public class MainFormTests
    {
        /// <summary>
        /// Searches child controls recursively and takes the first match; an unknown name makes the
        /// [0] index throw rather than return null.
        /// </summary>
        private static T Find<T>(Form form, String name) where T : Control
        {
            return (T)form.Controls.Find(name, true)[0];
        }

        private static void Raise(Control control, String handler, EventArgs args)
        {
            // Calls the protected handler, such as OnClick, so the events subscribed on the
            // control fire without any user input.
            typeof(Control).GetMethod(handler, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(control, new Object[] { args });
        }

        [Fact]
        public void ThumbnailOutlineCoversTheAreaTheMainViewShows()
        {
            using (MainForm main = new MainForm())
            {
                // 128 tiles of 2 pixels each make the 256-pixel map image used in the check below.
                TileGrid grid = new TileGrid(128, 128, 64, 64);
                for (Int32 i = 0; i < 128 * 128; ++i)
                {
                    grid[i] = new Tile { Pixels = new Byte[2, 2] };
                }
                typeof(MainForm).GetField("myTopMap", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(main, grid);
                Raise(Find<Button>(main, "button3"), "OnClick", EventArgs.Empty);
                Find<TrackBar>(main, "trbZoomFactor").Value = 2;
                PictureBox thumb = Find<PictureBox>(main, "picThumbNavigator");
                PictureBox view = Find<PictureBox>(main, "picMainView");
                Raise(thumb, "OnMouseMove", new MouseEventArgs(MouseButtons.None, 0, thumb.Width / 2, thumb.Height / 2, 0));
                Bitmap marked = (Bitmap)thumb.Image;
                // Starting left past the last column and right at -1 means a row with no yellow
                // gives a negative width, which fails the range check.
                Int32 left = marked.Width, right = -1;
                for (Int32 x = 0; x < marked.Width; ++x)
                {
                    if (marked.GetPixel(x, marked.Height / 2).ToArgb() == Color.Yellow.ToArgb())
                    {
                        left = Math.Min(left, x);
                        right = Math.Max(right, x);
                    }
                }
                // At zoom 0.2 the main view shows a fifth of its width of the 256-pixel map image.
                // The outline is drawn one pixel inside its area on each side, hence the 2.
                Double shown = view.Width * 0.2 / 256;
                // The margin of 0.02 either side allows for rounding to whole pixels.
                Assert.InRange((right - left + 2) / (Double)thumb.Width, shown - 0.02, shown + 0.02);
            }
        }

        [Fact]
        public void RemoveBlockingWithoutAMapDoesNothing()
        {
            using (MainForm main = new MainForm())
            {
                // myTopMap is never set here, so the test passes only if the handler returns
                // without throwing.
                Raise(Find<Button>(main, "button10"), "OnClick", EventArgs.Empty);
            }
        }
    }
}
