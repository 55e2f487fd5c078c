/*
 * Implements a horizontal or vertical slider that keeps an integer value between a minimum and a
 * maximum and shows it as a thumb rectangle moving along a track rectangle. CalculateBounds lays
 * out the track, tick strips and thumb from the control size, orientation and tick style.
 * GetPosByValue turns the value into a pixel offset that MoveThumb applies, and the mouse handlers
 * turn pixel offsets back into values through ValueByXPos and ValueByYPos. All drawing and the
 * thumb images for the normal, hover and pressed states come from a lazily created renderer. In
 * vertical mode the maximum sits at the top, so vertical position math and the arrow keys run
 * inverted. Value changes raise ValueChanged, and during a drag a tooltip shows the value, which
 * BeforeShowTooltip handlers may rewrite.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using System.Drawing.Drawing2D;
using SYSALIN.Controls.Grid.Events;

namespace SYSALIN.Controls.Grid.Slider
{
    /// <summary>
    /// Represents a windows slider control with a track bar and one hangle.
    /// </summary>
    [DefaultProperty("Value")]
    public class ExSlider : Control
    {
        #region fields

            /// <summary>
            /// Default range is 0 to 100; the setters below keep minimum below maximum, smallChange
            /// below largeChange, and largeChange no larger than the range.
            /// </summary>
            private int minimum = 0;
            private int maximum = 100;
            private int smallChange = 1;
            private int largeChange = 10;
            private int value = 0;
            private int tickFrequency = 5;
            /// <summary>
            /// These four rectangles are recomputed by CalculateBounds; tick rectangles stay
            /// Rectangle.Empty for sides that have no ticks.
            /// </summary>
            private Rectangle sliderBounds = Rectangle.Empty;
            private Rectangle tickBoundsTopLeft = Rectangle.Empty;
            private Rectangle tickBoundsBottomRight = Rectangle.Empty;
            private Rectangle thumbBounds = Rectangle.Empty;
            /// <summary>
            /// Thickness of the track in pixels across its long axis.
            /// </summary>
            private int sliderSize = 15;
            /// <summary>
            /// Inset of each tick strip from both ends of the control along the track.
            /// </summary>
            private int tickOffSet = 6;
            /// <summary>
            /// True from a mouse-down on the thumb until the next mouse-up; while set, OnMouseMove
            /// drags the thumb even if the cursor leaves it.
            /// </summary>
            private bool thumbPressed = false;
            /// <summary>
            /// Distance from the thumb's leading edge to the point where it was grabbed, so that
            /// dragging does not snap the thumb's edge to the cursor.
            /// </summary>
            private int thumbPosition = 1;
            /// <summary>
            /// Backing delegate for ValueChanged, invoked by FireValueChanged.
            /// </summary>
            private EventHandler ValueChangedEvent;
            private TickStyle tickStyle = TickStyle.TopLeft;
            /// <summary>
            /// Stays null until the Renderer getter is first read, which the constructor does.
            /// </summary>
            private SliderRendererBase renderer = null;
            private ToolTip tooltip;
            private EventHandler<ToolTipEventArgs> ShowTooltipEvent;
            private bool showTooltip = false;
            private Orientation orientation = Orientation.Horizontal;
            /// <summary>
            /// Cached thumb image drawn by OnPaint; mouse handlers swap it between the renderer's
            /// normal, hover and pressed images.
            /// </summary>
            private Image currentThumbImage = null;

        #endregion fields

        #region eventhandling

            /// <summary>
            /// Occurs when the Value property has changed.
            /// </summary>
            public event EventHandler ValueChanged
            {
                // Delegate.Combine and Delegate.Remove accept a null delegate, so the first
                // subscriber and the last removal need no special case.
                add { ValueChangedEvent = (EventHandler)Delegate.Combine(ValueChangedEvent, value); }
                remove { ValueChangedEvent = (EventHandler)Delegate.Remove(ValueChangedEvent, value); }
            }

        #endregion eventhandling

        #region construction

            /// <summary>
            /// Initializes a new instance of the ExSlider class
            /// </summary>
            public ExSlider()
            {
                LicenseCheck.Check();

                // UserPaint together with AllPaintingInWmPaint makes OnPaint do all drawing,
                // ResizeRedraw repaints on every resize, and double buffering keeps the frequent
                // repaints during a drag from flickering.
                SetStyle(ControlStyles.UserPaint, true);
                SetStyle(ControlStyles.AllPaintingInWmPaint, true);
                SetStyle(ControlStyles.ResizeRedraw, true);
                SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
                SetStyle(ControlStyles.SupportsTransparentBackColor, true);

                // Default size; 45 is the same thickness that OnResize enforces across the track.
                this.Width = 200;
                this.Height = 45;

                // Layout is computed here so the rectangles exist before the first paint; with
                // value at its default of minimum, the thumb's start position from CalculateBounds
                // already matches.
                CalculateBounds();

                // Reading Renderer creates and initialises the default renderer, which OnPaint
                // relies on because it uses the field directly.
                Renderer.CreateFlippedImages();

                // One tooltip per control; ShowAlways lets it appear even when the form is not
                // active, and no animation keeps the repeated Show calls during a drag from
                // fading.
                tooltip = new ToolTip();
                this.tooltip.ShowAlways = true;
                this.tooltip.UseAnimation = false;
            }

        #endregion construction

        #region public properties

            /// <summary>
            /// Gets or sets the renderer which renders all ui elements of the control.
            /// </summary>
            public SliderRendererBase Renderer
            {
                get
                {
                    // Lazy default: the first read creates a SliderRendererBase and binds it to
                    // this control with Init.
                    if (this.renderer == null)
                    {
                        this.renderer = new SliderRendererBase();
                        this.renderer.Init(this);
                    }
                    return this.renderer;
                }
                set
                {
                    // A new renderer is initialised against this control and a repaint is
                    // requested; assigning the same instance does nothing.
                    if (this.renderer != value)
                    {
                        this.renderer = value;
                        this.renderer.Init(this);
                        Invalidate();
                    }
                }
            }

            /// <summary>
            /// Occurs when the Tooltip of the slider needs to be shown, for example to modify the text an tooltip position.
            /// </summary>
            public event EventHandler<ToolTipEventArgs> BeforeShowTooltip
            {
                add { ShowTooltipEvent = (EventHandler<ToolTipEventArgs>)Delegate.Combine(ShowTooltipEvent, value); }
                remove { ShowTooltipEvent = (EventHandler<ToolTipEventArgs>)Delegate.Remove(ShowTooltipEvent, value);}
            }
            /// <summary>
            /// Gets or sets whether the control should display numeric values in a tooltip when the slider is moved
            /// </summary>
            public bool ShowToolTip
            {
                get { return this.showTooltip; }
                set
                {
                    // Only stores the flag; ActivateToolTip checks it each time it would show the
                    // tooltip.
                    if (this.showTooltip != value)
                    {
                        this.showTooltip = value;
                    }
                }
            }

            /// <summary>
            /// Called when the tooltip should be activated.
            /// </summary>
            protected virtual void ActivateToolTip()
            {
                // Called only from ValueInternal, so the tooltip appears only while the value
                // changes during a thumb drag, not on clicks or key presses.
                if (!ShowToolTip) return;
                
                System.Windows.Forms.Application.DoEvents();
                int x = 0;
                int y = 0;
                // Default anchor in client coordinates: horizontally 5 px left of the thumb and 27
                // px above the track, so with TopLeft ticks (track Top 30) and the thumb at X 50
                // the tooltip goes to (45, 3); vertically 5 px right of the track and 4 px above
                // the thumb's top.
                if(Orientation ==  Orientation.Horizontal)
                {
                    x= thumbBounds.Left - 5;
                    y = sliderBounds.Top - 27;
                }
                else
                {
                    y = thumbBounds.Top - 4;
                    x = sliderBounds.Right + 5;
                }
                string text = this.Value.ToString();
                // Handlers receive the default text and location and may change both; the values
                // are read back from the args after all handlers run.
                if (ShowTooltipEvent != null)
                {
                    ToolTipEventArgs args = new ToolTipEventArgs(text,x,y);
                    ShowTooltipEvent(this, args);
                    x = args.Location.X;
                    y = args.Location.Y;
                    text = args.Text;
                }
                this.tooltip.Show(text, this, x, y);
            }
            /// <summary>
            /// Hides the tooltip; called on mouse-up, mouse-leave, and on moves outside the thumb
            /// when no drag is active.
            /// </summary>
            private void HideTooltip()
            {
                System.Windows.Forms.Application.DoEvents();
                this.tooltip.Hide(this);
            }

            /// <summary>
            /// Gets or sets the controls orientation
            /// </summary>
            [DefaultValue(Orientation.Horizontal)]
            [Category("Behavior")]
            [Description("Gets or sets the controls orientation")]
            public Orientation Orientation
            {
                get { return this.orientation; }
                set
                {
                    if (this.orientation != value)
                    {
                        this.orientation = value;
                        // we are rotating the controls direction to draw everything. so we lets rotate the bounds as well
                        Bounds = new Rectangle(Bounds.X, Bounds.Y, Bounds.Height, Bounds.Width);

                        // Order matters: the bounds must be recomputed before MoveThumb, which
                        // clamps against sliderBounds, and the flipped images must be rebuilt
                        // before the thumb image is fetched for the new orientation.
                        CalculateBounds();
                        MoveThumb(GetPosByValue());
                        Renderer.CreateFlippedImages();

                        this.CurrentThumbImage = Renderer.GetThumbImage(this);
                        this.Invalidate();
                    }
                }
            }

            /// <summary>
            /// Gets or sets the style of the ticks
            /// </summary>
            [Category("Behavior")]
            [DefaultValue(TickStyle.TopLeft)]
            [Description("Gets or sets the style of the ticks")]
            public TickStyle TickStyle
            {
                get { return this.tickStyle; }
                set
                {
                    // Same sequence as the Orientation setter, because the tick style moves the
                    // track and thumb rectangles and selects different thumb images.
                    if (this.tickStyle == value) return;
                    this.tickStyle = value;
                    CalculateBounds();
                    Renderer.CreateFlippedImages();
                    CurrentThumbImage = Renderer.GetThumbImage(this);
                    MoveThumb(GetPosByValue());
                    Invalidate();
                }
            }

            /// <summary>
            /// Raises the MouseLeave event.
            /// </summary>
            protected override void OnMouseLeave(EventArgs e)
            {
                base.OnMouseLeave(e);
                // Resets the thumb to the normal image and hides the tooltip; Refresh repaints at
                // once rather than waiting for the next paint message.
                this.CurrentThumbImage = Renderer.GetThumbImage(this);
                HideTooltip();
                Refresh();
            }



            /// <summary>
            /// Gets or sets the frequency of the ticks.
            /// </summary>
            [Category("Behavior")]
            [DefaultValue(5)]
            [Description("Gets or sets the frequency of the ticks.")]
            public int TickFrequency
            {
                get { return this.tickFrequency; }
                set
                {
                    // Accepted values run from 1 up to one below Maximum (for Maximum 100, 1 to
                    // 99), compared with Maximum rather than the range; CalculateBounds itself
                    // does not read the frequency, but the renderer receives the control in
                    // DrawTicks.
                    if((value == this.tickFrequency) || (value < 1) || (value >= Maximum)) return;
                    this.tickFrequency = value;
                    CalculateBounds();
                    Refresh();
                }
            }

            /// <summary>
            /// Gets or sets the small change value.
            /// </summary>
            [Category("Behavior")]
            [DefaultValue(1)]
            [Description("Gets or sets the small change value.")]
            public int SmallChange
            {
                get { return this.smallChange; }
                set
                {
                    // Must be at least 1 and strictly below largeChange, so with largeChange 10
                    // the accepted values are 1 to 9; rejected values are silently ignored.
                    if (value == smallChange || value < 1 || value >= largeChange) return;
                            this.smallChange = value;
                        CalculateBounds();
                }
            }

            /// <summary>
            /// Gets or sets the large change value.
            /// </summary>
            [DefaultValue(10)]
            [Description("Gets or sets the large change value.")]
            [Category("Behavior")]
            public int LargeChange
            {
                get { return this.largeChange; }
                set
                {
                    // Must be at least 2 and not below smallChange; a value larger than the range
                    // is capped, so with range 0 to 5 setting 10 stores 5.
                    if (value == largeChange || value < smallChange || value < 2) return;

                    if(value > (maximum - minimum))
                        this.largeChange = (maximum - minimum);
                    else
                        this.largeChange = value;
                    CalculateBounds();
                }
            }

            /// <summary>
            /// Gets or sets the minimum value.
            /// </summary>
            [DefaultValue(0)]
            [Description("Gets or sets the minimum value.")]
            [Category("Behavior")]
            public int Minimum
            {
                get { return this.minimum; }
                set
                {
                    // The new minimum must stay strictly below maximum, otherwise the assignment
                    // is ignored.
                    if ((minimum == value) || (value >= maximum)) return;

                    this.minimum = value;
                    // Clamping writes the field directly, so this setter does not raise
                    // ValueChanged when the value is pulled up to the new minimum.
                    if (this.value < value) this.value = value;

                    // Keeps largeChange within the shrunken range, e.g. minimum 95 and maximum 100
                    // reduce largeChange 10 to 5.
                    if (this.largeChange > (maximum - minimum))
                        this.largeChange = (maximum - minimum);
                    CalculateBounds();

                    if (this.value < value)
                    {
                        this.Value = value;
                    }
                    else
                    {
                        // Recomputes the thumb position because the same value now maps to a
                        // different fraction of the new range.
                        MoveThumb(GetPosByValue());
                        Refresh();
                    }
                }
            }

            /// <summary>
            /// Gets or sets the maximum value.
            /// </summary>
            [Description("Gets or sets the maximum value.")]
            [Category("Behavior")]
            [DefaultValue(100)]
            public int Maximum
            {
                get { return this.maximum; }
                set
                {
                    // The maximum must be at least 1 and strictly above minimum, otherwise the
                    // assignment is ignored.
                    if ((value == maximum) || (value < 1) || (value <= minimum)) return;

                    this.maximum = value;
                    if (largeChange > (maximum - minimum))
                        this.largeChange = (maximum - minimum);
                    CalculateBounds();

                    // A value above the new maximum goes through the Value setter, which clamps
                    // it, moves the thumb, repaints and raises ValueChanged.
                    if (this.value > value)
                    {
                        Value = maximum;
                    }
                    else
                    {
                        MoveThumb(GetPosByValue());
                        Refresh();
                    }
                }
            }

        #endregion public properties

        #region value

            /// <summary>
            /// Raises the ValueChanged event.
            /// </summary>
            protected void FireValueChanged()
            {
                // With no subscribers nothing is raised.
                if (ValueChangedEvent != null)
                    this.ValueChangedEvent(this, EventArgs.Empty);
            }

            /// <summary>
            /// Gets or sets the current value.
            /// </summary>
            [DefaultValue(0)]
            [Category("Behavior")]
            [Description("Gets or sets the current value.")]
            public int Value
            {
                get { return this.value; }
                set
                {
                    // The early exit compares the raw input, so an out-of-range input whose
                    // clamped result equals the current value still moves, repaints and raises
                    // ValueChanged; pressing Right at the maximum raises it on every key press.
                    if (this.value == value) return;

                    // Inputs are clamped into [Minimum, Maximum], e.g. 150 with range 0 to 100
                    // stores 100.
                    if ((value) >= Maximum)
                    {
                        this.value = Maximum;
                    }
                    else if (value <= Minimum)
                    {
                        this.value = Minimum;
                    }
                    else
                    {
                        this.value = value;
                    }
                    MoveThumb(GetPosByValue());
                    Refresh();
                    FireValueChanged();
                }
            }

            /// <summary>
            /// Calculates the position of the slider handle based on a value.
            /// </summary>
            private int GetPosByValue()
            {
                // Returns an offset along the track's long axis that MoveThumb applies directly to
                // the thumb's X or Y.
                if (Orientation == Orientation.Horizontal)
                {
                    return XPosByValue();
                }
                return YPosByValue();
            }

            private int XPosByValue()
            {
                // Fraction of the range times the track width less half a thumb: track width 199
                // and thumb width 11 give 194, so value 50 of 0 to 100 yields 97; at value 100 the
                // offset 194 is pulled back by MoveThumb to 189 so the thumb ends at the track's
                // right edge.
                int typRange = Maximum - Minimum;
                double perc = 0;
                if (typRange != 0)
                    perc = ((float)value - (float)this.minimum) / (float)typRange;
                int px = (int)((this.sliderBounds.Width - (this.thumbBounds.Width / 2)) * perc);
                return px;
            }
            private int YPosByValue()
            {
                // Inverted so that maximum sits at offset 0 (the top): track height 199 and thumb
                // height 11 give 194, so value 25 of 0 to 100 yields 0.75 * 194 = 145.
                int typRange = Maximum - Minimum;
                double perc = 0;
                if (typRange != 0)
                    perc = (float)(maximum - value) / (float)typRange;
                int px = (int)((this.sliderBounds.Height - (this.thumbBounds.Height / 2)) * perc);
                return px;
            }
        #endregion value
        
        #region events

            /// <summary>
            /// Handles the OnResize event.
            /// </summary>
            protected override void OnResize(EventArgs e)
            {
                base.OnResize(e);
                // The thickness across the track is fixed at 45 px, matching the layout in
                // CalculateBounds, while the length follows the user's resize.
                if (this.orientation == Orientation.Horizontal)
                {
                    this.Height = 45;
                }
                else
                {
                    this.Width = 45;
                }
                // The layout resets the thumb to the track start, so the thumb is moved back to
                // the current value afterwards.
                CalculateBounds();
                this.MoveThumb(GetPosByValue());
                this.Invalidate();
            }

            /// <summary>
            /// Handles the OnMouseDown event of the control.
            /// </summary>
            protected override void OnMouseDown(MouseEventArgs e)
            {
                base.OnMouseDown(e);
                // Taking focus lets the arrow and paging keys reach ProcessDialogKey after a
                // click.
                Focus();
                Point pt = e.Location;
                if (Orientation == Orientation.Horizontal)
                {

                    // A press on the thumb starts a drag and records the grab offset; the value
                    // does not change until the mouse moves.
                    if (thumbBounds.Contains(e.Location))
                    {
                        thumbPressed = true;
                        thumbPosition = pt.X - thumbBounds.X;
                        CurrentThumbImage = Renderer.GetThumbImagePressed(this);
                    }
                    else
                    {
                        thumbPressed = false;
                        CurrentThumbImage = Renderer.GetThumbImage(this);
                        if (sliderBounds.Contains(e.Location))
                        {
                            // A track click centres the thumb on the cursor: a click at X 100 with
                            // an 11 px thumb gives 95, clamped to 1 through the track width less
                            // the thumb width, and ValueByXPos(95) with width 199 and range 0 to
                            // 100 yields 47.
                            int relative = e.Location.X - (thumbBounds.Width / 2);
                            if (relative < 1) relative = 1;
                           
                            if (relative > sliderBounds.Width - thumbBounds.Width) relative = sliderBounds.Width - thumbBounds.Width;
                            MoveThumb(relative);
                            // The field is written directly and ValueChanged raised, so no tooltip
                            // is shown and the value is not clamped by the Value setter.
                            this.value = ValueByXPos(relative);
                            FireValueChanged();
                        }
                    }



                }
                else
                {
                    if (thumbBounds.Contains(e.Location))
                    {
                        thumbPressed = true;
                        thumbPosition = pt.Y - thumbBounds.Y;
                        CurrentThumbImage = Renderer.GetThumbImagePressed(this);
                    }
                    else
                    {
                        thumbPressed = false;
                        CurrentThumbImage = Renderer.GetThumbImage(this);
                        if (sliderBounds.Contains(e.Location))
                        {
                            // Same as the horizontal case along Y, but the upper clamp is the full
                            // track height and MoveThumb then keeps the thumb's bottom inside the
                            // track; a click at Y 50 gives 45 and ValueByYPos(45) yields 100 - 22
                            // = 78.
                            int relative = e.Location.Y - (thumbBounds.Height / 2);
                            if (relative < 1) relative = 1;
                            if (relative > sliderBounds.Height) relative = sliderBounds.Height;
                            MoveThumb(relative);
                            this.value = ValueByYPos(relative);
                            FireValueChanged();
                        }
                    }
                }
                // Repaints for the thumb image and position set above.
                Invalidate();
            }


            /// <summary>
            /// Returning true marks the key as handled, which keeps arrows and paging keys from
            /// moving focus; all changes go through the Value setter, which clamps them.
            /// </summary>
            protected override bool ProcessDialogKey(Keys keyData)
            {
                // Horizontally Right and Down increase and Left and Up decrease; PageDown
                // (Keys.Next) adds LargeChange and PageUp (Keys.Prior) subtracts it.
                if (Orientation == Orientation.Horizontal)
                {
                    if (keyData == Keys.Down || keyData == Keys.Right)
                    {
                        Value += SmallChange;
                        return true;
                    }
                    else if (keyData == Keys.Up || keyData == Keys.Left)
                    {
                        Value -= SmallChange;
                        return true;
                    }
                    else if (keyData == Keys.Next)
                    {
                        Value += LargeChange;
                        return true;
                    }
                    if (keyData == Keys.Prior)
                    {
                        Value -= LargeChange;
                        return true;
                    }
                }
                else
                {
                    // Vertically the directions are reversed because the maximum is at the top: Up
                    // and Left increase, Down and Right decrease, PageUp adds LargeChange and
                    // PageDown subtracts it.
                    if (keyData == Keys.Down || keyData == Keys.Right)
                    {
                        Value -= SmallChange;
                        return true;
                    }
                    else if (keyData == Keys.Up || keyData == Keys.Left)
                    {
                        Value += SmallChange;
                        return true;
                    }
                    else if (keyData == Keys.Next)
                    {
                        Value -= LargeChange;
                        return true;
                    }
                    if (keyData == Keys.Prior)
                    {
                        Value += LargeChange;
                        return true;
                    }
                }
                // Home and End jump to the range ends in both orientations.
                if (keyData == Keys.Home)
                {
                    Value = minimum;
                    return true;
                }
                else if (keyData == Keys.End)
                {
                    Value = maximum;
                    return true;
                }
                return base.ProcessDialogKey(keyData);
            }

            /// <summary>
            /// Handles the OnMouseUp event of the control.
            /// </summary>
            protected override void OnMouseUp(MouseEventArgs e)
            {
                base.OnMouseUp(e);
                // Ends any drag; the thumb image is left as is until the next mouse move or leave
                // picks hover or normal.
                thumbPressed = false;
                HideTooltip();
                Invalidate();
            }

            /// <summary>
            /// Handles the OnMouseMove event of the control.
            /// </summary>
            protected override void OnMouseMove(MouseEventArgs e)
            {
                base.OnMouseMove(e);
                // Runs while the cursor is over the thumb or a drag is active, so a drag keeps
                // working after the cursor leaves the thumb.
                if (thumbBounds.Contains(e.Location) || thumbPressed)
                {
                    // The hover image is chosen only when no button is held, so the pressed image
                    // set on mouse-down stays during a drag.
                    if (MouseButtons == MouseButtons.None)
                    {
                        CurrentThumbImage = Renderer.GetThumbImageHover(this);
                    }
                    if (thumbPressed)
                    {
                        if (Orientation == Orientation.Horizontal)
                        {
                            // Subtracting the grab offset keeps the thumb under the same point of
                            // the cursor; with offset 5 and cursor X 60, px is 55 and
                            // ValueByXPos(55) with width 199 and range 0 to 100 gives 27.
                            int px = e.Location.X - thumbPosition;
                            // Past either end the thumb is pinned and the value set exactly to
                            // Minimum or Maximum instead of computed from the clamped position.
                            if (px <= sliderBounds.X)
                            {
                                px = sliderBounds.X;
                                this.MoveThumb(px);
                                this.ValueInternal = Minimum;
                            }
                            else if (px >= sliderBounds.Width - thumbBounds.Width)
                            {
                                px = sliderBounds.Width - thumbBounds.Width;
                                this.MoveThumb(px);
                                this.ValueInternal = Maximum;
                            }
                            else
                            {
                                this.MoveThumb(px);
                                this.ValueInternal = ValueByXPos(px);
                            }

                        }
                        else
                        {
                            int py = e.Location.Y - thumbPosition;
                            // Vertically the top end maps to Maximum and the bottom end to
                            // Minimum.
                            if (py <= sliderBounds.Y)
                            {
                                py = sliderBounds.Y;
                                this.MoveThumb(py);
                                this.ValueInternal = Maximum;
                            }
                            else if (py >= sliderBounds.Height - thumbBounds.Height)
                            {
                                py = sliderBounds.Height - thumbBounds.Height;
                                this.MoveThumb(py);
                                this.ValueInternal = Minimum;
                            }
                            else
                            {
                                this.MoveThumb(py);
                                this.ValueInternal = ValueByYPos(py);
                            }
                        }
                    }
                }
                else
                {
                    // Outside the thumb with no drag active, the tooltip is hidden and the normal
                    // image restored.
                    if (!thumbPressed)
                    {
                        HideTooltip();
                        CurrentThumbImage = Renderer.GetThumbImage(this);
                    }
                }
                // Invalidates on every move, which also paints changes made through ValueInternal,
                // since that setter does not repaint.
                Invalidate();
            }


            /// <summary>
            /// Write-only path used by dragging: it neither clamps nor moves the thumb, because the
            /// caller already did both, and only on a real change it raises ValueChanged and then
            /// shows the tooltip.
            /// </summary>
            private int ValueInternal
            {
                set
                {
                    if (this.value != value)
                    {
                        this.value = value;
                        FireValueChanged();
                        ActivateToolTip();
                    }
                }
            }


            #endregion init






            #region valuecalc

            /// <summary>
            /// Calculates the value based on the left offset
            /// </summary>
            private int ValueByXPos(int x)
            {
                // Value = Minimum + truncate(x * range / track width); it divides by the full
                // width while XPosByValue scales by width less half a thumb, so a round trip from
                // value to position to value can land a little below the start.
                int range = Maximum - Minimum;
                double hp = (double)range / (double)this.sliderBounds.Width;
                int value = (int)((double)x * hp);
                value += Minimum;
                return value;
            }

            /// <summary>
            /// Calculates the value based on the top offset
            /// </summary>
            private int ValueByYPos(int x)
            {
                // Value = Maximum - truncate(offset * range / track height), so offset 0 is the
                // maximum; the parameter is the vertical offset despite its name, and no clamping
                // is done here.
                int range = Maximum - Minimum;
                double hp = (double)range / (double)this.sliderBounds.Height;
                int value = Maximum - (int)((double)x * hp);

                return value;
            }

            #endregion valuecalc

            #region layout

            /// <summary>
            /// Aligns the thumb not within the control bounds
            /// </summary>
            private void MoveThumb(int px)
            {
                // Only the coordinate along the track changes; the thumb is pulled back if its far
                // edge would pass the track's end, while the near side is not clamped here.
                if (orientation == Orientation.Horizontal)
                {
                    this.thumbBounds.X = px;
                    if (thumbBounds.Right > sliderBounds.Right) thumbBounds.X = sliderBounds.Right - thumbBounds.Width;
                }
                else
                {
                    this.thumbBounds.Y = px;
                    if (this.thumbBounds.Bottom > sliderBounds.Bottom) this.thumbBounds.Y = sliderBounds.Bottom - thumbBounds.Height;
                }
            }

            /// <summary>
            /// Calculates all bounds of the inner elements
            /// </summary>
            private void CalculateBounds()
            {
                // Local tick strip thickness, the same 15 px as the track thickness in sliderSize.
                int tickSize = 15;
                int thumbAlignment = 1;
                if (this.orientation == Orientation.Horizontal)
                {
                    // Horizontal layout stacks strips top to bottom inside the 45 px height:
                    // TopLeft puts ticks at Y 15 to 30 and the track at 30 to 45; Both gives ticks
                    // 0 to 15, track 15 to 30 and ticks 30 to 45; None and BottomRight put the
                    // track at 15 to 30.
                    if (TickStyle == TickStyle.Both || TickStyle == TickStyle.TopLeft)
                    {
                        tickBoundsTopLeft.X = tickOffSet;
                        tickBoundsTopLeft.Y = (TickStyle == TickStyle.TopLeft)?tickSize:0;
                        tickBoundsTopLeft.Width = this.Width - 2 * tickOffSet;
                        tickBoundsTopLeft.Height = tickSize;
                    }
                    else
                    {
                        tickBoundsTopLeft = Rectangle.Empty;
                    }

                    sliderBounds.X = 1;
                    sliderBounds.Y = tickBoundsTopLeft.IsEmpty ? tickSize : tickBoundsTopLeft.Bottom;
                    sliderBounds.Height = this.sliderSize;
                    sliderBounds.Width = this.Width-1;

                    if (TickStyle == TickStyle.Both || TickStyle == TickStyle.BottomRight)
                    {
                        tickBoundsBottomRight.X = tickOffSet;
                        tickBoundsBottomRight.Y = sliderBounds.Bottom;
                        tickBoundsBottomRight.Width = this.Width - 2 * tickOffSet;
                        tickBoundsBottomRight.Height = tickSize;
                    }
                    else
                    {
                        tickBoundsBottomRight = Rectangle.Empty;
                    }

                    // The 11x18 thumb is reset to the track start and centred across it, 3 px
                    // above the track top (top + 7 - 9 - 1); callers that keep the value call
                    // MoveThumb(GetPosByValue()) afterwards.
                    thumbBounds.X = sliderBounds.X;
                    thumbBounds.Height = 18;
                    thumbBounds.Y = sliderBounds.Top + sliderBounds.Height / 2 - thumbBounds.Height / 2-1;
                    thumbBounds.Width = 11;
                }
                else
                {
                    // Both tick rectangles are cleared first so sides without ticks stay empty and
                    // the IsEmpty test below is reliable.
                    tickBoundsBottomRight = Rectangle.Empty;
                    tickBoundsTopLeft = Rectangle.Empty;

                    // Vertical layout places columns left to right: TopLeft gives ticks at X 15
                    // and the track at 30; Both gives ticks at 0, the track at 15 and ticks at 30;
                    // None and BottomRight put the track at X 1, with BottomRight ticks right
                    // after it.
                    if (TickStyle != TickStyle.None && TickStyle != TickStyle.BottomRight)
                    {
                        tickBoundsTopLeft.X = (TickStyle == TickStyle.Both) ? 0 : tickSize;
                        tickBoundsTopLeft.Y = tickOffSet;
                        tickBoundsTopLeft.Width = tickSize;
                        tickBoundsTopLeft.Height = this.Height - 2 * tickOffSet;
                    }
                    sliderBounds.Y = 1;
                    sliderBounds.X = tickBoundsTopLeft.IsEmpty ? 1 : tickBoundsTopLeft.Right;
                    sliderBounds.Height = this.Height-1;
                    sliderBounds.Width = sliderSize;

                    if (TickStyle != TickStyle.None && TickStyle != TickStyle.TopLeft)
                    {
                        tickBoundsBottomRight.Y = tickOffSet;
                        tickBoundsBottomRight.X = sliderBounds.Right;
                        tickBoundsBottomRight.Width = tickSize;
                        tickBoundsBottomRight.Height = this.Height - 2 * tickOffSet;

                    }
                    // The thumb is nudged 1 px left when ticks are on the left, and 1 px right
                    // otherwise.
                    if (TickStyle == TickStyle.TopLeft || TickStyle == TickStyle.Both)
                    {
                        thumbAlignment = -1;
                    }
                    // Centres the thumb across the track using the thumb width as it is before
                    // this method sets it to 18 below, then resets it to the track top.
                    thumbBounds.X = sliderBounds.Left + sliderBounds.Width / 2 - thumbBounds.Width / 2 +thumbAlignment;
                    thumbBounds.Height = 11;
                    thumbBounds.Y = sliderBounds.Y;
                    thumbBounds.Width = 18;

                }



            }

            #endregion layout

            #region render

            /// <summary>
            /// Handles the OnPaint event of the control.
            /// </summary>
            protected override void OnPaint(PaintEventArgs e)
            {
                // Layers are drawn back to front: background, track, ticks, then the thumb on top;
                // the field is used directly, which relies on the constructor having created the
                // renderer.
                this.renderer.DrawBackground(this.BackColor, e.Graphics, ClientRectangle);
                this.renderer.DrawSlider(e.Graphics, this.sliderBounds,this.Orientation,TickStyle);
                this.renderer.DrawTicks(e.Graphics, this.ClientRectangle, this, this.tickBoundsTopLeft, this.tickBoundsBottomRight);
                this.renderer.DrawThumb(e.Graphics, this.thumbBounds, this.CurrentThumbImage);

            }

            /// <summary>
            /// Falls back to the renderer's normal image whenever no image has been set.
            /// </summary>
            internal Image CurrentThumbImage
            {
                get
                {
                    if (currentThumbImage == null)
                    {
                        currentThumbImage = Renderer.GetThumbImage(this);
                    }
                    return currentThumbImage;
                }
                set
                {
                    currentThumbImage = value;
                }
            }

            /// <summary>
            /// Once the window handle exists the renderer is initialised again and the thumb image
            /// and position refreshed, so they match the handle's state.
            /// </summary>
            protected override void OnHandleCreated(EventArgs e)
            {
                base.OnHandleCreated(e);
                Renderer.Init(this);
                CurrentThumbImage = Renderer.GetThumbImage(this);
                this.MoveThumb(GetPosByValue());
            }

            #endregion render

        }
}
