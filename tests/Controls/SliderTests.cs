/*
 * Checks the slider, progress bar, rating and switch controls through their values, events and
 * painted pixels. PixelAt renders a control to a bitmap and reads one point. Slider and rating
 * values set out of range are clamped to the ends, and clicks and drags are fed in through
 * WinFormsHost. The switch test waits for its slide to finish before reading the final colour.
 */
using System.Drawing;
using System.Windows.Forms;

using SYSALIN.Controls.Grid.Slider;
using Xunit;

namespace Tests.Controls
{
    /// <summary>
    /// Slider, progress bar, rating and switch: values, clamping, events and what they paint.
    /// </summary>
    [Collection("WinForms")]
    public class SliderTests
    {
        /// <summary>
        /// Renders the whole control with DrawToBitmap and returns one pixel. The control needs a
        /// non-zero size and the point must lie inside it.
        /// </summary>
        private static Color PixelAt(Control control, int x, int y)
        {
            using (Bitmap bitmap = new Bitmap(control.Width, control.Height))
            {
                control.DrawToBitmap(bitmap, new Rectangle(Point.Empty, bitmap.Size));
                return bitmap.GetPixel(x, y);
            }
        }

        [Fact]
        public void ExSliderMovesByKeysAndClicksAndClampsValuesOutOfRange()
        {
            ExSlider slider = new ExSlider { Size = new Size(200, 45), Renderer = new SliderRendererGradient() };
            int changes = 0;
            slider.ValueChanged += (s, e) => changes++;
            using (WinFormsHost.Show(slider))
            {
                // Keys.Next (Page Down) moves the value up by LargeChange from the starting value,
                // which the assertion shows to be 0.
                WinFormsHost.Raise(slider, "ProcessDialogKey", Keys.Next);
                Assert.Equal(slider.LargeChange, slider.Value);
                WinFormsHost.Raise(slider, "ProcessDialogKey", Keys.End);
                // End jumps to the maximum, which these assertions show to be 100.
                Assert.Equal(100, slider.Value);

                // Values above the maximum or below the minimum are clamped to that end rather
                // than rejected.
                slider.Value = 150;
                Assert.Equal(100, slider.Value);
                slider.Value = -5;
                Assert.Equal(0, slider.Value);

                // A click at x 170 of the 200-pixel slider moves the value into the upper part of
                // the range.
                WinFormsHost.Click(slider, new Point(170, 36));
                Assert.InRange(slider.Value, 60, 100);
                // Page Down, End, -5 and the click each change the value. Setting 150 leaves it at
                // 100, so at least four events are expected.
                Assert.True(changes >= 4);

                // The thumb dragged past either end gives that end, once, also with a range wider than the track.
                slider.Maximum = 1000;
                // With the maximum at 1000, this click first moves the thumb under x 170 so the
                // drag below starts on it.
                WinFormsHost.Click(slider, new Point(170, 36));
                changes = 0;
                WinFormsHost.Raise(slider, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 170, 36, 0));
                WinFormsHost.Raise(slider, "OnMouseMove", new MouseEventArgs(MouseButtons.Left, 0, -20, 36, 0));
                // Dragging to x -20, past the left end, gives 0 and raises the event only once.
                Assert.Equal(0, slider.Value);
                Assert.Equal(1, changes);
            }
            // For the vertical slider, dragging above the top (y -20) gives the maximum, 1000. The
            // top end is therefore the high end.
            ExSlider vertical = new ExSlider { Orientation = Orientation.Vertical, Size = new Size(45, 200), Maximum = 1000, Renderer = new SliderRendererGradient() };
            using (WinFormsHost.Show(vertical))
            {
                WinFormsHost.Click(vertical, new Point(36, 170));
                WinFormsHost.Raise(vertical, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 36, 170, 0));
                WinFormsHost.Raise(vertical, "OnMouseMove", new MouseEventArgs(MouseButtons.Left, 0, 36, -20, 0));
                Assert.Equal(1000, vertical.Value);
            }
        }

        [Fact]
        public void GradientProgressBarFillsFromTheLeftByTheShareOfItsRange()
        {
            ProgressBarRendererGradient renderer = new ProgressBarRendererGradient { ColorType = SliderColorType.Red };
            // With minimum 50, the value 55 fills only a small share from the left. The pixel at x
            // 10 takes the bar colour and the one at x 150 does not.
            ExProgressBar bar = new ExProgressBar { Size = new Size(200, 30), Renderer = renderer, Minimum = 50 };
            bool changed = false;
            bar.ValueChanged += (s, e) => changed = true;
            using (WinFormsHost.Show(bar))
            {
                bar.Value = 55;
                Assert.True(changed);
                Assert.Equal(renderer.ColorBar.ToArgb(), PixelAt(bar, 10, 8).ToArgb());
                Assert.NotEqual(renderer.ColorBar.ToArgb(), PixelAt(bar, 150, 8).ToArgb());
            }
        }

        [Fact]
        public void BatteryProgressBarPaintsAValueJustAboveItsMinimum()
        {
            // Value 1 sits just above the minimum. The renderer draws straight onto a bitmap
            // without a shown form, and the test passes as long as drawing does not throw.
            ExProgressBar bar = new ExProgressBar { Size = new Size(250, 26), Renderer = new ProgressBarRendererBattery(), Value = 1 };
            using (Bitmap bitmap = new Bitmap(bar.Width, bar.Height))
            using (Graphics g = Graphics.FromImage(bitmap))
            {
                bar.Renderer.DrawBar(g, bar.ClientRectangle, bar.Orientation, bar.Minimum, bar.Maximum, bar.Value);
            }
        }

        [Fact]
        public void RatingControlSelectsTheClickedStarAndClampsTheIndex()
        {
            RatingControl rating = new RatingControl { StarCount = 5 };
            int selections = 0;
            rating.StarSelected += (s, e) => selections++;
            using (WinFormsHost.Show(rating))
            {
                // x at three tenths of the width falls on the second of five stars, which is index
                // 1.
                WinFormsHost.Click(rating, new Point(rating.Width * 3 / 10, rating.Height / 2));
                Assert.Equal(1, rating.SelectedStarIndex);

                // 99 clamps to 4, the last of five stars, and -7 clamps to -1, meaning no star.
                // The click and the two sets account for the three StarSelected events.
                rating.SelectedStarIndex = 99;
                Assert.Equal(4, rating.SelectedStarIndex);
                rating.SelectedStarIndex = -7;
                Assert.Equal(-1, rating.SelectedStarIndex);
                Assert.Equal(3, selections);
            }
        }

        [Fact]
        public void SwitchControlTogglesOnClickAndSlidesToTheOtherSide()
        {
            SwitchControl toggle = new SwitchControl { Size = new Size(60, 22) };
            SwitchState raised = SwitchState.State1;
            toggle.StateChanged += (s, e) => raised = e.State;
            using (WinFormsHost.Show(toggle))
            {
                // Before the click, x 20 shows the first state's background colour.
                Assert.Equal(toggle.BackColorState1.ToArgb(), PixelAt(toggle, 20, 11).ToArgb());
                WinFormsHost.Click(toggle, new Point(30, 11));
                Assert.Equal(SwitchState.State2, toggle.State);
                Assert.Equal(SwitchState.State2, raised);
                // The switch slides over time, so the message loop is pumped for up to 2 seconds
                // until x 40 shows the second state's colour.
                Assert.True(WinFormsHost.Pump(2000, () => PixelAt(toggle, 40, 11).ToArgb() == toggle.BackColorState2.ToArgb()));
            }
        }
    }
}
