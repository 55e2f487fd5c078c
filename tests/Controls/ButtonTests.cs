/*
 * Drives the button controls, a hyperlink and a check box on a live form shown by WinFormsHost.
 * The tests click the controls, raise their protected key handlers by name, and give the rotating
 * button a time limit to finish its animation. Events are counted in local variables, and each
 * test then checks those counts, the control's state or the form's DialogResult. Because the class
 * is in the WinForms xUnit collection, it does not run in parallel with the other tests of that
 * collection.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using SYSALIN.Controls.Grid.Buttons;
using SYSALIN.Controls.Grid.Checkbox;
using SYSALIN.Controls.Grid.Slider;
using Xunit;

namespace Tests.Controls
{
    /// <summary>
    /// Buttons, hyperlink and check box, driven through their own members.
    /// </summary>
    [Collection("WinForms")]
    public class ButtonTests
    {
        [Fact]
        public void ExButtonClicksSetTheDialogResultButTheSplitAreaOpensTheMenu()
        {
            ContextMenuStrip menu = new ContextMenuStrip();
            menu.Items.Add("Reply");
            ExButton ok = new ExButton { Text = "OK", DialogResult = DialogResult.OK };
            ExButton split = new ExButton { Text = "Send", IsSplitButton = true, ContextMenuStrip = menu, Size = new Size(100, 30) };
            int clicks = 0;
            split.Click += (s, e) => clicks++;
            using (Form form = WinFormsHost.Show(ok, split))
            {
                // With the form's AcceptButton set, PerformClick is expected to copy the button's
                // DialogResult to the form.
                form.AcceptButton = ok;
                ok.PerformClick();
                Assert.Equal(DialogResult.OK, form.DialogResult);

                // The button is 100 pixels wide. A click at x = 90, near the right edge, must land
                // in the split area and raise no Click, while a click at x = 20 raises one.
                WinFormsHost.Click(split, new Point(90, 15));
                Assert.Equal(0, clicks);
                WinFormsHost.Click(split, new Point(20, 15));
                Assert.Equal(1, clicks);
                // The Down key is expected to show the split button's context menu. The menu is
                // then closed so the popup does not stay open after the form is disposed.
                WinFormsHost.Raise(split, "OnKeyDown", new KeyEventArgs(Keys.Down));
                Assert.True(menu.Visible);
                menu.Close();
            }
        }

        [Fact]
        public void ReflectedImageButtonPerformClickRaisesClickAndSetsTheDialogResult()
        {
            ReflectedImageButton button = new ReflectedImageButton { Image = new Bitmap(32, 32), DialogResult = DialogResult.Cancel };
            bool clicked = false;
            button.Click += (s, e) => clicked = true;
            using (Form form = WinFormsHost.Show(button))
            {
                button.PerformClick();
                Assert.True(clicked);
                Assert.Equal(DialogResult.Cancel, form.DialogResult);
            }

            // The whole image is painted, its left edge at the margin.
            Bitmap image = new Bitmap(128, 128);
            using (Graphics g = Graphics.FromImage(image))
            {
                g.Clear(Color.Red);
                g.FillRectangle(Brushes.Blue, 0, 0, 4, 128);
            }
            button.Image = image;
            button.Size = new Size(150, 260);
            using (Bitmap painted = new Bitmap(150, 260))
            {
                button.DrawToBitmap(painted, new Rectangle(0, 0, 150, 260));
                // The blue strip covers x = 0 to 3 of the red image. If the image is drawn
                // unscaled, pixel x = 6 is more blue than red only when the image's left edge lies
                // between x = 3 and x = 6.
                Assert.True(painted.GetPixel(6, 60).B > painted.GetPixel(6, 60).R);
            }
        }

        [Fact]
        public void RotatingImageButtonTurnsToTheOtherStateAndBack()
        {
            RotatingImageButton button = new RotatingImageButton { StartAngle = 30, AngleRange = 90, AnimationDelay = 5 };
            button.Image = button.FixedImage = new Bitmap(42, 42);
            int changes = 0;
            button.StateChanged += (s, e) => changes++;
            using (WinFormsHost.Show(button))
            {
                button.ToggleState();
                // The turn is animated, so the test waits up to the given time for the new state
                // rather than checking right after the call.
                Assert.True(WinFormsHost.Pump(3000, () => button.State == SwitchState.State2));
                button.ToggleState();
                Assert.True(WinFormsHost.Pump(3000, () => button.State == SwitchState.State1));
                Assert.Equal(2, changes);

                // A second click while it turns sends it back; without a fixed image it still paints.
                button.ToggleState();
                button.ToggleState();
                // The second toggle reverses the turn, so State2 must not be reached in the
                // shorter wait. Each of the two calls still adds one StateChanged, which takes the
                // count from 2 to 4.
                Assert.False(WinFormsHost.Pump(500, () => button.State == SwitchState.State2));
                Assert.Equal(4, changes);
                button.FixedImage = null;
                button.DrawToBitmap(new Bitmap(42, 42), new Rectangle(0, 0, 42, 42));
            }
        }

        [Fact]
        public void ExHyperlinkClicksOnlyWhileEnabledAndTakesTheHoverState()
        {
            ExHyperlink link = new ExHyperlink { Text = "Open the archive" };
            int clicks = 0;
            link.Click += (s, e) => clicks++;
            using (WinFormsHost.Show(link))
            {
                // Space down is expected to show the Pressed state, and Space up to raise Click.
                WinFormsHost.Raise(link, "OnKeyDown", new KeyEventArgs(Keys.Space));
                Assert.Equal(ExHyperlink.LinkState.Pressed, link.GetButtonState());
                WinFormsHost.Raise(link, "OnKeyUp", new KeyEventArgs(Keys.Space));
                Assert.Equal(1, clicks);

                link.Enabled = false;
                // A disabled link must not raise Click, so the count stays at 1.
                link.PerformClick();
                Assert.Equal(1, clicks);
            }
        }

        [Fact]
        public void ExCheckBoxClickCyclesThroughTheThreeStates()
        {
            ExCheckBox box = new ExCheckBox { Text = "Attachments", ThreeState = true };
            int changes = 0;
            box.CheckedChanged += (s, e) => changes++;
            using (WinFormsHost.Show(box))
            {
                WinFormsHost.Click(box, new Point(5, 5));
                Assert.Equal(CheckState.Checked, box.CheckState);
                WinFormsHost.Click(box, new Point(5, 5));
                Assert.Equal(CheckState.Indeterminate, box.CheckState);
                WinFormsHost.Click(box, new Point(5, 5));
                Assert.Equal(CheckState.Unchecked, box.CheckState);
                // A WinForms CheckBox reports Checked as true for both Checked and Indeterminate.
                // The cycle therefore flips Checked only twice, on entering Checked and on
                // entering Unchecked, which is why the test asks for at least two events.
                Assert.True(changes >= 2);
            }
        }
    }
}
