/*
 * Builds a tile, a tile slide, a stack panel, a repeater and a transform-image container, records
 * their events in local variables, shows each through WinFormsHost inside a using block, then
 * paints, clicks or pumps messages and asserts on the outcome. The xUnit "WinForms" collection
 * keeps these facts from running alongside the other UI tests of that collection.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Windows.Forms;

using SYSALIN.Controls.Grid.Container;
using SYSALIN.Controls.Grid.Images;
using SYSALIN.Controls.Grid.Repeater;
using Xunit;

namespace Tests.Controls
{
    /// <summary>
    /// Tiles, tile slide, stack panel, repeater and the transform-image container.
    /// </summary>
    [Collection("WinForms")]
    public class ContainerTests
    {
        [Fact]
        public void TileIsColouredByDefaultScrollsItsPartsAndRaisesItsButtonClicks()
        {
            Tile tile = new Tile { Size = new Size(150, 150), Title = "Inbox", AnimationInterval = 50, AnimationSpeed = 5 };
            tile.Parts.Add(new TilePart { Title = "Unread" });
            // The handlers only record what they get, so each later assertion reads back the
            // effect of a single input.
            Tile closed = null;
            int clicks = 0;
            tile.CloseClick += (s, e) => closed = e.Tile;
            tile.Click += (s, e) => clicks++;
            using (WinFormsHost.Show(tile))
            {
                using (Bitmap bitmap = new Bitmap(150, 150))
                {
                    // A new Bitmap is 32-bit ARGB and fully transparent, so an alpha of 255 at the
                    // centre (75,75) shows the tile painted an opaque background with no colour
                    // set.
                    tile.DrawToBitmap(bitmap, new Rectangle(0, 0, 150, 150));
                    Assert.Equal(255, bitmap.GetPixel(75, 75).A);
                }

                // The button is turned on and the tile made 200 wide before the click, so (190,8)
                // lies 10 pixels from the right edge and 8 from the top.
                tile.ShowCloseButton = true;
                tile.Width = 200;
                WinFormsHost.Click(tile, new Point(190, 8));
                Assert.Same(tile, closed);
                WinFormsHost.Raise(tile, "OnClick", EventArgs.Empty);
                Assert.Equal(1, clicks);

                // With animation on, Pump processes messages for up to 3000 ms, and the assertion
                // needs the current part index to reach 1 within that time.
                tile.AnimateParts = true;
                tile.Refresh();
                Assert.True(WinFormsHost.Pump(3000, () => tile.GetCurrentTilePart() == 1));
            }
        }

        [Fact]
        public void TileSlideRaisesTheClickedTilesButton()
        {
            Tile tile = new Tile { IconicText = "Mail" };
            TileSlide slide = new TileSlide { Size = new Size(100, 300) };
            Tile clicked = null;
            slide.TileButtonClick += (s, e) => clicked = e.Tile;
            using (WinFormsHost.Show(slide))
            {
                slide.AddTile(tile);
                WinFormsHost.Pump(50);
                // (50,140) falls inside the 100 by 300 slide; Pump(50) after AddTile lets the
                // slide handle its queued messages before the click.
                WinFormsHost.Click(slide, new Point(50, 140));
                Assert.Same(tile, clicked);
            }
        }

        [Fact]
        public void StackPanelScrollsTheLastItemIntoViewWithoutPassingItsRange()
        {
            StackPanel panel = new StackPanel { Size = new Size(200, 200), ControlOrientation = Orientation.Vertical };
            StackPanelItem[] items = Enumerable.Range(0, 5).Select(i => new StackPanelItem { Caption = "Item " + i, Height = 100 }).ToArray();
            panel.Controls.AddRange(items);
            Exception loopError = null;
            // Exceptions raised on the message loop go to Application.ThreadException, not to the
            // test, so they are captured here and asserted null.
            ThreadExceptionEventHandler handler = (s, e) => loopError = e.Exception;
            Application.ThreadException += handler;
            try
            {
                using (WinFormsHost.Show(panel))
                {
                    panel.Refresh();
                    // Precondition: the last item starts below the 200-pixel view, so the scroll
                    // has to move it.
                    Assert.True(items[4].Top > panel.Height);
                    panel.ScrollItemIntoView(items[4]);
                    WinFormsHost.Pump(1500);
                    Assert.Null(loopError);
                    // A bottom between 0 and 200 means the item ends inside the view, neither
                    // still below it nor scrolled past.
                    Assert.InRange(items[4].Bounds.Bottom, 0, panel.Height);
                }
            }
            finally
            {
                Application.ThreadException -= handler;
            }
        }

        [Fact]
        public void ExRepeaterHitTestsItsItemsAndSelectsTheClickedOne()
        {
            ExRepeater repeater = new ExRepeater { Size = new Size(300, 200), ItemWidth = 60, ItemHeight = 40 };
            RepeaterItem[] items = Enumerable.Range(0, 3).Select(i => new RepeaterImageItem(new Bitmap(16, 16)) { Data = i }).ToArray<RepeaterItem>();
            RepeaterItem selected = null;
            repeater.SelectionChanged += (s, e) => selected = e.Item;
            using (WinFormsHost.Show(repeater))
            {
                foreach (RepeaterItem item in items)
                    repeater.Items.Add(item);
                repeater.Refresh();
                Point second = new Point(items[1].Bounds.X + 5, items[1].Bounds.Y + 5);
                Assert.Same(items[1], repeater.HitTest(second));
                // Three 60 by 40 items cannot cover a 300 by 200 control, so the far corner
                // (299,199) is expected to hit nothing.
                Assert.Null(repeater.HitTest(new Point(299, 199)));

                WinFormsHost.Click(repeater, second);
                Assert.Same(items[1], selected);
                Assert.Equal(new[] { items[1] }, repeater.SelectedItems.ToArray());
            }
        }

        [Fact]
        public void TransformElementContainerHitTestsTheRotatedOutlineOfTheTopElement()
        {
            TransformElementContainer container = new TransformElementContainer { Size = new Size(300, 300) };
            TransformElement below = new TransformElement { Image = new Bitmap(200, 200), Location = new Point(0, 0) };
            TransformElement above = new TransformElement { Image = new Bitmap(100, 100), Location = new Point(50, 50), Angle = 45 };
            container.Elements.Add(below);
            container.Elements.Add(above);
            using (WinFormsHost.Show(container))
            {
                container.Refresh();
                Assert.Same(above, container.TopElement);
                // (100,100) is the middle of the 100-pixel image placed at (50,50), and there the
                // upper element wins over the larger one below.
                Assert.Same(above, container.Elements.HitTest(new Point(100, 100)));
                // A corner of the unrotated square lies outside the turned one.
                Assert.Same(below, container.Elements.HitTest(new Point(53, 53)));
            }
        }
    }
}
