/*
 * Draws a tree-list grid cell as a push button and turns clicks into column events. ButtonCell
 * keeps a pressed flag between mouse down and mouse up and repaints its area each time. Paint
 * reads that flag and calls the parent column's renderer for background, border, image and text.
 * Mouse clicks and the Space and Return keys all go through PerformClick to the column's
 * OnCellClick. MetroButtonRenderer is one such renderer. It fills a rounded rectangle with a
 * vertical gradient, draws a rounded border with an optional inner hover ring, and picks text
 * colors by state. ApplyColorScheme swaps its hover and pressed colors.
 */
namespace SYSALIN.Controls.Grid.Cells {
    using SYSALIN.Controls.Grid.Buttons;
    using SYSALIN.Controls.Grid.Columns;
    using SYSALIN.Controls.Grid.Data;
    using System.Drawing;
    using System.Runtime.CompilerServices;
    using System.Windows.Forms;

    public class ButtonCell : TreeListCell {
        /// <summary>
        /// True only between OnMouseDown and OnMouseUp; Paint maps it to the Pressed state and
        /// otherwise to Normal, so this cell never asks the renderer for a hover look.
        /// </summary>
        private bool pressed;

        [MethodImpl(MethodImplOptions.NoInlining)]
        private System.Drawing.Rectangle GetBounds(System.Drawing.Rectangle bounds) {
            TreeListButtonColumn parentColumn = base.ParentColumn as TreeListButtonColumn;
            if (parentColumn != null) {
                return SYSALIN.Controls.Grid.Util.GraphicUtil.GetRectangle(bounds, parentColumn.PaddingButton.Left, parentColumn.PaddingButton.Right, parentColumn.PaddingButton.Top, parentColumn.PaddingButton.Bottom);
            }
            return SYSALIN.Controls.Grid.Util.GraphicUtil.GetRectangle(bounds, 2, 2, 2, 2);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private TreeListButtonColumn GetButtonColumn() {
            return (base.ParentColumn as TreeListButtonColumn);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void OnKeyDown(Keys keys) {
            base.OnKeyDown(keys);
            if ((keys == Keys.Space) || (keys == Keys.Return)) {
                this.PerformClick();
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void OnMouseClick(MouseEventArgs e) {
            base.OnMouseClick(e);
            this.PerformClick();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void OnMouseDown(MouseEventArgs e) {
            // The flag is set before the invalidate so that the repaint it triggers draws the
            // pressed look; passing false leaves child controls out of the invalidated region.
            this.pressed = true;
            base.OnMouseDown(e);
            base.TreeListView.Invalidate(this.bounds, false);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void OnMouseUp(MouseEventArgs e) {
            // Cleared before repainting so that the button returns to its Normal look.
            this.pressed = false;
            base.OnMouseUp(e);
            base.TreeListView.Invalidate(this.bounds, false);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void PerformClick() {
            TreeListButtonColumn buttonColumn = this.GetButtonColumn();
            if (buttonColumn != null) {
                buttonColumn.OnCellClick(this);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void Paint(Graphics g, Font font, SolidBrush textBrush, System.Drawing.Rectangle bounds, int indention, int expansionWidth) {
            TreeListButtonColumn parentColumn = base.ParentColumn as TreeListButtonColumn;
            if (parentColumn != null) {
                System.Drawing.Rectangle rectangle = this.GetBounds(bounds);
                ExButton.State state = this.pressed ? ExButton.State.Pressed : ExButton.State.Normal;
                ButtonRendererBase renderer = parentColumn.Renderer;
                // The hover blend is passed as 0.0 and the corner radius as 2 for both calls, so a
                // cell draws either the normal or the pressed look.
                renderer.DrawBackground(g, rectangle, state, 0.0, 2);
                renderer.DrawBorder(g, rectangle, state, 0.0, 2);
                TreeListButtonColumn buttonColumn = this.GetButtonColumn();
                Padding padding = (buttonColumn == null) ? new Padding(2, 2, 2, 2) : buttonColumn.PaddingText;
                System.Drawing.Rectangle rect = rectangle;
                rect.X += padding.Left;
                rect.Y += padding.Top;
                rect.Width -= padding.Left + padding.Right;
                rect.Height -= padding.Top + padding.Bottom;
                ContentAlignment textAlign = (buttonColumn == null) ? ContentAlignment.MiddleLeft : buttonColumn.TextAlign;
                ContentAlignment imageAlign = (buttonColumn == null) ? ContentAlignment.MiddleLeft : buttonColumn.ImageAlign;
                Point imageOffset = (buttonColumn == null) ? new Point(4, 0) : buttonColumn.ImageOffset;
                if (base.CellImage != null) {
                    // For left-side text alignments the text is moved past the image. Example:
                    // with a 16-pixel image and padding 2, X goes from 12 to 12+16+2=30 and Width
                    // from 96 to 96-16-2=78.
                    if (((textAlign == ContentAlignment.BottomLeft) || (textAlign == ContentAlignment.MiddleLeft)) || (textAlign == ContentAlignment.TopLeft)) {
                        rect.X = rect.X + base.CellImage.Size.Width;
                        rect.X += padding.Left;
                        rect.Width -= base.CellImage.Size.Width;
                        rect.Width -= padding.Left;
                    }
                    // The image is placed from the unpadded button corner plus the column's
                    // ImageOffset, independent of the text area.
                    Point location = new Point(rectangle.Left + imageOffset.X, rectangle.Top + imageOffset.Y);
                    renderer.DrawImage(g, base.CellImage, base.CellImage.Size, rectangle.Width, rectangle.Height, imageAlign, location, 0.0);
                }
                // The grid font is stored on the cell the first time, so later paints keep it even
                // if a different font is passed in.
                if (base.CellFont == null) {
                    base.CellFont = font;
                }
                // enabled is always true here; with the Metro renderer an empty ForeColor lets the
                // pressed state choose the text color.
                renderer.DrawText(g, this.Text, base.CellFont, base.ForeColor, textAlign, rect, 0.0, true, state);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public ButtonCell() {
            RuntimeSupport.ModuleInitializer.Initialize();
        }
    }
}

namespace SYSALIN.Controls.Grid.Buttons {
    using SYSALIN.Controls.Grid.Render;
    using SYSALIN.Controls.Grid.Util;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.Runtime.CompilerServices;

    /// <summary>
    /// Button look with fixed colors: a vertical gradient fill, a rounded outer border and a
    /// state-dependent text color. The constructor sets the default palette and ApplyColorScheme
    /// can replace part of it.
    /// </summary>
    public class MetroButtonRenderer : ButtonRendererBase {
        /// <summary>
        /// Normal-state fill gradient, top color; backColorTo is the bottom one, and the two
        /// Pressed fields replace both while pressed.
        /// </summary>
        protected Color backColorFrom;
        protected Color backColorPressedFrom;
        protected Color backColorPressedTo;
        protected Color backColorTo;
        /// <summary>
        /// Outer border in the Normal state; in other states it is blended toward borderColorHover
        /// by alphaHover.
        /// </summary>
        protected Color borderColor;
        protected Color borderColorHover;
        /// <summary>
        /// Inner ring target color, drawn only in the Hover and HoverSplit states.
        /// </summary>
        protected Color borderColorInnerHover;
        protected Color borderColorInnerPressed;
        protected Color borderColorPressed;
        /// <summary>
        /// Base color of the split-area line and triangle in DrawSplitArea.
        /// </summary>
        protected Color splitColor;
        protected Color splitColorEnd;
        /// <summary>
        /// Text color used when pressed and no ForeColor is given; textColorStart serves the other
        /// states.
        /// </summary>
        protected Color textColorEnd;
        protected Color textColorStart;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void ApplyColorScheme(MetroScheme metroColorScheme) {
            switch (metroColorScheme) {
                case MetroScheme.Orange:
                    this.borderColorHover = Color.FromArgb(0xff, 0xa3, 0x1a);
                    this.borderColorPressed = Color.FromArgb(0xff, 0xa3, 0x1a);
                    this.borderColorInnerPressed = Color.FromArgb(0xff, 0xc1, 100);
                    this.borderColorInnerHover = Color.FromArgb(0xb3, 0x6b, 0);
                    this.backColorPressedFrom = Color.FromArgb(0xfc, 0xd6, 0x9f);
                    this.backColorPressedTo = Color.FromArgb(0xeb, 0x9f, 0x2c);
                    return;

                case MetroScheme.Blue:
                    this.borderColorHover = Color.FromArgb(70, 100, 200);
                    this.borderColorPressed = Color.FromArgb(0x1f, 0x4d, 0x9a);
                    this.borderColorInnerPressed = Color.FromArgb(0xff, 0xc1, 100);
                    this.borderColorInnerHover = Color.FromArgb(0x13, 0x40, 0x6d);
                    this.backColorPressedFrom = Color.FromArgb(70, 100, 200);
                    this.backColorPressedTo = Color.FromArgb(0x1f, 0x4d, 0x9a);
                    return;

                case MetroScheme.Red:
                    this.borderColorHover = Color.FromArgb(200, 100, 70);
                    this.borderColorPressed = Color.FromArgb(0x9a, 0x4d, 0x21);
                    this.borderColorInnerPressed = Color.FromArgb(100, 0xc1, 0xff);
                    this.borderColorInnerHover = Color.FromArgb(0x6d, 0x40, 0x13);
                    this.backColorPressedFrom = Color.FromArgb(200, 100, 70);
                    this.backColorPressedTo = Color.FromArgb(0x9a, 0x4d, 0x21);
                    return;

                case MetroScheme.Black:
                    this.borderColorHover = Color.FromArgb(0x7a, 0x7a, 0x7a);
                    this.borderColorPressed = Color.FromArgb(0xde, 0xde, 0xde);
                    this.borderColorInnerPressed = Color.FromArgb(0x7a, 0x7a, 0x7a);
                    this.borderColorInnerHover = Color.FromArgb(0x58, 0x58, 0x58);
                    this.backColorPressedFrom = Color.FromArgb(0xbc, 0xbc, 0xbc);
                    this.backColorPressedTo = Color.FromArgb(0x58, 0x58, 0x58);
                    return;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void DrawBackground(Graphics g, Rectangle rect, ExButton.State state, double alphaHover, int cornerRadius) {
            Rectangle rectangle = rect;
            rectangle.Width--;
            rectangle.Height--;
            System.Drawing.Drawing2D.GraphicsPath path = SYSALIN.Controls.Grid.Util.GraphicUtil.RoundRect(rectangle, cornerRadius, cornerRadius, cornerRadius, cornerRadius);
            Color backColorFrom = this.backColorFrom;
            Color backColorTo = this.backColorTo;
            if (state == ExButton.State.Pressed) {
                backColorFrom = this.backColorPressedFrom;
                backColorTo = this.backColorPressedTo;
            }
            using (LinearGradientBrush brush = new LinearGradientBrush(rectangle, backColorFrom, backColorTo, LinearGradientMode.Vertical)) {
                g.FillPath(brush, path);
            }
            path.Dispose();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void DrawBorder(Graphics g, Rectangle rect, ExButton.State state, double alphaHover, int cornerRadius) {
            Rectangle rectangle = rect;
            rectangle.Width--;
            rectangle.Height--;
            Color borderColorInnerPressed = this.borderColorInnerPressed;
            if ((state == ExButton.State.Hover) || (state == ExButton.State.HoverSplit)) {
                borderColorInnerPressed = InterpolateColor(this.backColorFrom, this.borderColorInnerHover, alphaHover);
                Rectangle rectangle2 = SYSALIN.Controls.Grid.Util.GraphicUtil.GetRectangle(rectangle, 1);
                using (System.Drawing.Drawing2D.GraphicsPath path = SYSALIN.Controls.Grid.Util.GraphicUtil.RoundRect(rectangle2, (float) (cornerRadius - 1))) {
                    using (Pen pen = new Pen(borderColorInnerPressed)) {
                        g.DrawPath(pen, path);
                    }
                }
            }
            using (System.Drawing.Drawing2D.GraphicsPath path2 = SYSALIN.Controls.Grid.Util.GraphicUtil.RoundRect(rectangle, cornerRadius)) {
                Color c = (state == ExButton.State.Normal) ? this.borderColor : InterpolateColor(this.borderColor, this.borderColorHover, alphaHover);
                using (Pen pen2 = new Pen(c, 1f)) {
                    g.DrawPath(pen2, path2);
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void DrawSplitArea(Graphics g, Rectangle rectSplit, double alphaHover, ExButton.State state) {
            base.DrawSplitArea(g, rectSplit, alphaHover, state);
            Color l = (state == ExButton.State.Pressed) ? Color.White : this.splitColor;
            Color color = InterpolateColor(this.splitColor, l, alphaHover);
            this.DrawLineAndTriangle(g, rectSplit, alphaHover, state, color, Color.Transparent);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void DrawText(Graphics g, string text, Font font, Color foreColor, ContentAlignment textAlign, Rectangle rect, double alphaHover, bool enabled, ExButton.State state) {
            base.DrawText(g, text, font, foreColor, textAlign, rect, alphaHover, enabled, state);
            StringFormat stringFormat = this.GetStringFormat(textAlign);
            Rectangle r = new Rectangle(rect.X, rect.Y, rect.Width, rect.Height);
            Color c = SystemColors.GrayText;
            if (enabled) {
                c = foreColor.IsEmpty ? ((state == ExButton.State.Pressed) ? this.textColorEnd : this.textColorStart) : foreColor;
            }
            using (SolidBrush brush = new SolidBrush(c)) {
                g.DrawString(text, font, brush, r, stringFormat);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public MetroButtonRenderer() {
            RuntimeSupport.ModuleInitializer.Initialize();
            this.borderColor = Color.FromArgb(0x7f, 0x7f, 0x7f);
            this.borderColorHover = Color.FromArgb(0xff, 0xa3, 0x1a);
            this.borderColorPressed = Color.FromArgb(0xff, 0xa3, 0x1a);
            this.borderColorInnerPressed = Color.FromArgb(0xff, 0xc1, 100);
            this.borderColorInnerHover = Color.FromArgb(0xb3, 0x6b, 0);
            this.splitColor = Color.FromArgb(0x7f, 0x7f, 0x7f);
            this.splitColorEnd = Color.FromArgb(0xff, 0xff, 0xff);
            this.textColorStart = Color.Black;
            this.textColorEnd = Color.White;
            this.backColorFrom = Color.FromArgb(0xfc, 0xfc, 0xfc);
            this.backColorTo = Color.FromArgb(0xeb, 0xeb, 0xeb);
            this.backColorPressedFrom = Color.FromArgb(0xfc, 0xd6, 0x9f);
            this.backColorPressedTo = Color.FromArgb(0xeb, 0x9f, 0x2c);
        }
    }
}
