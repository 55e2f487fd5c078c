/*
 * Drives the navigation bar, item panel, splitter, themed form and button text box on a shown form
 * through WinFormsHost. The tests feed them mouse input through their protected handlers and check
 * what they report. Each test checks selection, hit testing or state changes together with the
 * events they raise. Some tests also check how RenderManager passes a theme down to nested
 * controls.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using SYSALIN.Controls.Common;
using SYSALIN.Controls.Grid.Buttons;
using SYSALIN.Controls.Grid.Cells;
using SYSALIN.Controls.Grid.Forms;
using SYSALIN.Controls.Grid.Render;
using SYSALIN.Controls.Grid.Text;
using SYSALIN.Controls.Misc;
using SYSALIN.Controls.NavigationBar;
using Xunit;

namespace Tests.Controls
{
    /// <summary>
    /// Navigation bar, item panel, splitter, form chrome colours and the button text box.
    /// </summary>
    [Collection("WinForms")]
    public class NavigationTests
    {
        [Fact]
        public void ExNavigationBarHitTestsItsPanelButtonsSelectsTheClickedOneAndCollapses()
        {
            // The bar is 200 pixels wide. Its three panels are added in order, so Mail is
            // panels[0].
            ExNavigationBar bar = new ExNavigationBar { Size = new Size(200, 380) };
            ExNavigationPanel[] panels = { new ExNavigationPanel { Text = "Mail" }, new ExNavigationPanel { Text = "Calendar" }, new ExNavigationPanel { Text = "Contacts" } };
            foreach (ExNavigationPanel panel in panels)
                bar.AddPanel(panel);
            int expansions = 0;
            // Counts ExpansionStateChanged so that the later collapse and expand can be checked as
            // two separate raises.
            bar.ExpansionStateChanged += (s, e) => expansions++;
            // Disposing the host form at the end of the block also disposes the bar.
            using (WinFormsHost.Show(bar))
            {
                bar.Refresh();
                // Reading Renderer twice must give the same instance, not a new one on each read.
                Assert.Same(bar.Renderer, bar.Renderer);
                // Scans every y at x 100 and keeps the y values that hit a panel button.
                List<int> ys = Enumerable.Range(0, bar.Height).Where(y => bar.GetPanelFromPoint(new Point(100, y)) != null).ToList();
                // The first panel's button is the lowest.
                Assert.Equal(panels.Reverse(), ys.Select(y => bar.GetPanelFromPoint(new Point(100, y))).Distinct().ToArray());

                // Finds the top edge of the Calendar button; the click goes 5 pixels lower so that
                // it lands inside the button.
                int calendarY = ys.First(y => bar.GetPanelFromPoint(new Point(100, y)) == panels[1]);
                WinFormsHost.Click(bar, new Point(100, calendarY + 5));
                Assert.Same(panels[1], bar.SelectedPanel);

                bar.Expanded = false;
                // A collapsed bar is 36 pixels wide. Expanding it restores the 200 it had, and
                // each change raises the event once.
                Assert.Equal(36, bar.Width);
                bar.Expanded = true;
                Assert.Equal(200, bar.Width);
                Assert.Equal(2, expansions);
            }
        }

        [Fact]
        public void ItemPanelFindsTheItemUnderThePointerAndRaisesItsClick()
        {
            // FullSelect is on, and each item carries a 32 by 32 image.
            ItemPanel panel = new ItemPanel { Size = new Size(120, 300), FullSelect = true };
            Item[] items = { new Item("Inbox", "", new Bitmap(32, 32)), new Item("Sent", "", new Bitmap(32, 32)) };
            Item clicked = null;
            panel.ItemClicked += (s, e) => clicked = e.Item;
            using (WinFormsHost.Show(panel))
            {
                foreach (Item item in items)
                    panel.AddItem(item);
                // y 70 falls on the second item and y 200 lies below both items, so it finds none.
                // The click at (60, 70) therefore reports the second item.
                Assert.Same(items[1], panel.GetItemAtYCoord(70));
                Assert.Null(panel.GetItemAtYCoord(200));
                WinFormsHost.Click(panel, new Point(60, 70));
                Assert.Same(items[1], clicked);
            }
        }

        [Fact]
        public void ExSplitterCollapsesAndRestoresItsPanelByToggleAndGrip()
        {
            // Show adds the fill panel, the splitter and the side panel in that order. Docking
            // then puts the side panel at the far left with the splitter right beside it, so
            // splitter.Left equals side.Width.
            Panel side = new Panel { Dock = DockStyle.Left, Width = 150 };
            ExSplitter splitter = new ExSplitter { Dock = DockStyle.Left };
            int changes = 0;
            splitter.StateChanged += (s, e) => changes++;
            using (WinFormsHost.Show(new Panel { Dock = DockStyle.Fill }, splitter, side))
            {
                splitter.ExpandingControl = side;
                Assert.Same(splitter.Renderer, splitter.Renderer);
                // ToggleState collapses the controlled panel to width 0 and raises StateChanged
                // once.
                splitter.ToggleState();
                Assert.Equal(SplitterState.Collapsed, splitter.State);
                Assert.Equal(0, side.Width);

                // The grip is pressed and released through the window's messages (WM_LBUTTONDOWN, WM_LBUTTONUP),
                // as a user's click reaches it, and the messages are processed between the clicks.
                System.Reflection.MethodInfo wndProc = typeof(Control).GetMethod("WndProc", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
                // Four grip clicks alternate the state: odd clicks expand the panel back to 150
                // and even clicks collapse it to 0.
                for (int i = 1; i <= 4; i++)
                {
                    WinFormsHost.Pump(50);
                    // Moves the pointer over the grip at x 4, halfway down, before the press.
                    WinFormsHost.Raise(splitter, "OnMouseMove", new MouseEventArgs(MouseButtons.None, 0, 4, splitter.Height / 2, 0));
                    foreach (int message in new[] { 0x0201, 0x0202 })
                        wndProc.Invoke(splitter, new object[] { Message.Create(splitter.Handle, message, (System.IntPtr)(message == 0x0201 ? 1 : 0), (System.IntPtr)((splitter.Height / 2) << 16 | 4)) });
                    WinFormsHost.Pump(50);
                    Assert.Equal(i % 2 == 1 ? SplitterState.Expanded : SplitterState.Collapsed, splitter.State);
                    Assert.Equal(i % 2 == 1 ? 150 : 0, side.Width);
                    Assert.Equal(side.Width, splitter.Left);
                }
                // Five changes in all: one from ToggleState and one for each of the four grip
                // clicks.
                Assert.Equal(5, changes);
            }
        }

        [Fact]
        public void ExFormIsColouredByDefaultAndTakesTheThemeThroughRenderManager()
        {
            ExForm form = new ExForm();
            // The form already has non-empty text and border colours before any theme is applied.
            Assert.NotEqual(Color.Empty, form.TextColor);
            Assert.NotEqual(Color.Empty, form.BorderColor);
            Panel panel = new Panel();
            ExButton button = new ExButton();
            ExSplitter splitter = new ExSplitter();
            panel.Controls.Add(button);
            form.Controls.AddRange(new Control[] { panel, splitter });
            // Applying the manager to the form reaches controls nested inside a panel as well as
            // direct children. It gives them Metro renderers and the red scheme.
            new RenderManager { Host = form, RenderType = EnRenderType.Metro, MetroColorScheme = MetroScheme.Red }.ApplyRenderSupport();
            Assert.Equal(EnRenderType.Metro, form.RenderType);
            Assert.IsType<MetroButtonRenderer>(button.Renderer);
            Assert.IsType<MetroSplitterRenderer>(splitter.Renderer);
            Assert.Equal(MetroScheme.Red, splitter.MetroColorScheme);
            form.Dispose();
        }

        [Fact]
        public void ButtonTextBoxReportsItsButtonsTextAndTheme()
        {
            // The render type is set before any button is added, and AddButton hands the new
            // button a Metro renderer.
            ButtonTextBox box = new ButtonTextBox { RenderType = EnRenderType.Metro };
            TextButtonDescriptor search = new TextButtonDescriptor("search");
            TextButtonDescriptor clicked = null;
            string text = null;
            box.ButtonClicked += (s, e) => clicked = e.Descriptor;
            box.TextChanged += (s, e) => text = box.Text;
            using (WinFormsHost.Show(box))
            {
                ExButton button = box.AddButton(search);
                Assert.IsType<MetroButtonRenderer>(button.Renderer);
                button.PerformClick();
                Assert.Same(search, clicked);
                // Setting the inner text box's text raises the box's own TextChanged.
                box.GetTextBox().Text = "anna";
                Assert.Equal("anna", text);
            }
        }
    }
}
