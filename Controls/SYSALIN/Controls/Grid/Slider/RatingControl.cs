/*
 * Star rating control that lays out StarCount image rectangles in a row or a column. It tracks the
 * star under the mouse and the clicked star, and paints each star with the rated, hover or unrated
 * image. CalculateStarBounds rebuilds the rectangles and resizes the control whenever the
 * orientation, count, style or images change. FindStarIndex maps a mouse point back to a rating
 * index, and DrawStars uses the hovered index first and falls back to the selection. Horizontally
 * the rating counts from the first star; vertically it counts from the bottom star, so both
 * finding and drawing flip the index in that mode.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;

namespace SYSALIN.Controls.Grid.Slider
{
    [DesignerAttribute(typeof(RatingControlDesigner)), ToolboxItem(true)]
    public class RatingControl : Control
    {
        #region Members.

        private Image ratedImage = Properties.Resources.Star_Small;
        private Image unratedImage = Properties.Resources.Star_Small_Grey;
        private Image ratedHoverImage = Properties.Resources.Star_Small_Hover;
        /// <summary>
        /// One rectangle per star in layout order, left to right or top to bottom. A list position
        /// equals the rating index only in horizontal mode.
        /// </summary>
        private List<Rectangle> starBounds = new List<Rectangle>();
        /// <summary>
        /// -1 means no rating. hoverredStar is -1 while the mouse is over no star, and drawing then
        /// shows selectedStar instead.
        /// </summary>
        private int selectedStar = -1;
        private int hoverredStar = -1;
        private StarStyle style = StarStyle.Small;
        private int starCount = 5;
        private Orientation orientation;
        /// <summary>
        /// A gap added before the first star on the leading edges, and added once to the computed
        /// size.
        /// </summary>
        private int offSet = 3;

        #endregion

        #region Constructors.

        public RatingControl()
        {
            LicenseCheck.Check();

            InitializeComponent();

            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            SetStyle(ControlStyles.ResizeRedraw, true);
            SetStyle(ControlStyles.Selectable, true);
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            SetStyle(ControlStyles.UserPaint, true);
            BackColor = Color.Transparent;

            // This lays out the stars and sets Bounds to fit them, which replaces the 100x25 size
            // from InitializeComponent.
            CalculateStarBounds();
        }
        #endregion

        #region Methods.

        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.Name = "RatingControl";
            this.Size = new System.Drawing.Size(100, 25);
            this.ResumeLayout(false);
        }

        protected override Size DefaultSize
        {
            get
            {
                return new Size(100, 25);
            }
        }

        protected override void OnMouseEnter(EventArgs e)
        {
            base.OnMouseEnter(e);
            Invalidate();
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            // Clearing the hover makes DrawStars show the committed selection again.
            hoverredStar = -1;
            Invalidate();
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            // Every move repaints, so the highlight follows the pointer. Off any star this gives
            // -1, which also shows the selection.
            hoverredStar = FindStarIndex(e.Location);
            base.OnMouseMove(e);
            Invalidate();
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            // A release outside every star gives -1 and clears the rating. The property clamps the
            // value and raises StarSelected only when it changes.
            SelectedStarIndex = FindStarIndex(e.Location);
            Invalidate();
        }

        private int FindStarIndex(Point point)
        {
            int i = 0;
            foreach (Rectangle rect in starBounds)
            {
                if (rect.Contains(point))
                {
                    // Vertical example: with 5 stars, the top rectangle (i 0) is rating 4 and the
                    // bottom rectangle (i 4) is rating 0.
                    return (Orientation == Orientation.Horizontal) ? i : StarCount -i - 1;
                }
                i++;
            }

            // After the loop, i is the number of rectangles checked. This branch runs only when
            // starBounds holds fewer entries than StarCount, and it then returns StarCount minus
            // that number.
            if (Orientation == Orientation.Vertical &&
                i < StarCount)
            {
                return StarCount - i;
            }

            return -1;
        }

        /// <summary>
        /// If the size changed re-calculate the location of the stars.
        /// </summary>
        /// <param name="e"></param>
        protected override void OnResize(EventArgs e)
        {
            // CalculateStarBounds sets Bounds to the size that fits the stars, so a resize to any
            // other size is pulled back. The nested resize this causes computes the same size, so
            // it stops there.
            CalculateStarBounds();
            base.OnResize(e);
        }

        /// <summary>
        /// Draw the stars to the control.
        /// </summary>
        /// <param name="e"></param>
        protected override void OnPaint(PaintEventArgs e)
        {
            DrawStars(e.Graphics);
        }

        /// <summary>
        /// Draw the star to the given graphics object.
        /// </summary>
        /// <param name="g"></param>
        protected virtual void DrawStars(Graphics g)
        {
            int i = 0;
            // A hovered star takes priority, so the user sees the rating they would set before
            // clicking.
            int selected = hoverredStar;
            if (hoverredStar == -1)
            {
                selected = selectedStar;
            }

            if (orientation == Orientation.Horizontal)
            {
                foreach (Rectangle rect in starBounds)
                {
                    if (i <= selected)
                    {
                        // While hovering, every lit star uses the hover image; otherwise they use
                        // the rated image.
                        g.DrawImage((hoverredStar == -1) ? ratedImage : ratedHoverImage, rect);
                    }
                    else
                    {
                        g.DrawImage(unratedImage, rect);
                    }
                    i++;
                }
            }
            else
            {
                // This turns the rating into a rectangle index from the top. Example with 5 stars
                // and selectedStar 1: selected is 3, so rectangles 3 and 4 (the bottom two) are
                // lit. A rating of -1 gives 5, so no rectangle is lit.
                selected = StarCount - hoverredStar - 1;
                if (hoverredStar == -1)
                {
                    selected = StarCount - selectedStar - 1;
                }
                for (i = starBounds.Count - 1; i >= 0; i--)
                {
                    Rectangle rect = starBounds[i];
                    if (i >= selected && selected != -1)
                    {
                        g.DrawImage((hoverredStar == -1) ? ratedImage : ratedHoverImage, rect);
                    }
                    else
                    {
                        g.DrawImage(unratedImage, rect);
                    }
                }
            }
        }

        /// <summary>
        /// Calculate the bounds of each star based on the orientation.
        /// </summary>
        private void CalculateStarBounds()
        {
            // Only unratedImage's size sets the layout. The rated and hover images are scaled into
            // the same rectangles by DrawImage.
            starBounds.Clear();
            int width = unratedImage.Width;
            int height = unratedImage.Height;
            // y holds the horizontal start (Padding.Left plus offSet) and x the vertical start, as
            // the rectangles below use them.
            int y = Padding.Left + offSet;
            int x = Padding.Top + offSet;

            if (orientation == Orientation.Horizontal)
            {
                int totalWidth = Padding.Left + Padding.Right + offSet;
                for (int i = 0; i < StarCount; i++)
                {
                    // Example with zero padding and a 16-pixel-wide image: the five stars start at
                    // 3, 19, 35, 51 and 67, and totalWidth is 3 + 80 = 83.
                    Rectangle rectangle = new Rectangle(y + (i * width), x, width, height);
                    starBounds.Add(rectangle);
                    totalWidth += rectangle.Width;
                }
                // The size covers the leading offSet and padding on both sides, so any size set by
                // the caller is replaced. A zero or negative StarCount adds no stars and leaves
                // only padding and offSet across the row.
                Bounds = new Rectangle(Bounds.X, Bounds.Y, totalWidth, offSet + Padding.Top + height + Padding.Bottom);
            }
            else
            {
                int totalHeight = Padding.Top + Padding.Bottom + offSet;
                for (int i = 0; i < StarCount; i++)
                {
                    Rectangle rect = new Rectangle(y, x + (i * height), width, height);
                    starBounds.Add(rect);
                    totalHeight += rect.Height;
                }
                Bounds = new Rectangle(Bounds.X, Bounds.Y, offSet + Padding.Left + width + Padding.Right, totalHeight);
            }
        }
        #endregion

        #region Properties.

        public Orientation Orientation
        {
            get
            {
                return orientation;
            }
            set
            {
                // Equal values return early, which skips the re-layout and the repaint.
                if (orientation != value)
                {
                    orientation = value;
                    CalculateStarBounds();
                    Invalidate();
                }
            }
        }

        [DefaultValue(5)]
        public int StarCount
        {
            get
            {
                return starCount;
            }
            set
            {
                if (starCount != value)
                {
                    starCount = value;
                    CalculateStarBounds();
                    Invalidate();
                }
            }
        }

        [DefaultValue(StarStyle.Small)]
        public StarStyle Style
        {
            get
            {
                return style;
            }
            set
            {
                if (style != value)
                {
                    style = value;
                    // Only Big and Small swap in image sets; any other value keeps the current
                    // images but still re-lays out.
                    switch (style)
                    {
                        case StarStyle.Big:
                            ratedImage = Properties.Resources.Star;
                            unratedImage = Properties.Resources.Star_Grey;
                            ratedHoverImage = Properties.Resources.Star_Hover;
                            break;
                        case StarStyle.Small:
                            ratedImage = Properties.Resources.Star_Small;
                            unratedImage = Properties.Resources.Star_Small_Grey;
                            ratedHoverImage = Properties.Resources.Star_Small_Hover;
                            break;
                    }
                    CalculateStarBounds();
                    Invalidate();
                }
            }
        }

        public Image RatedImage
        {
            get
            {
                return ratedImage;
            }
            set
            {
                ratedImage = value; 
                // The layout is redone because the star rectangles take their size from
                // unratedImage.
                CalculateStarBounds();
                Invalidate();
            }
        }

        public Image RatedHoverImage
        {
            get
            {
                return ratedHoverImage;
            }
            set
            {
                ratedHoverImage = value; 
                CalculateStarBounds();
                Invalidate();
            }
        }

        public Image UnratedImage
        {
            get
            {
                return unratedImage;
            }
            set
            {
                unratedImage = value; 
                CalculateStarBounds();
                Invalidate();
            }
        }
        #endregion

        #region Events.

        public event EventHandler StarSelected;

        protected virtual void OnStarSelected()
        {
            // The null check stops a raise from throwing when no handler is attached.
            if (StarSelected != null)
            {
                StarSelected(this, EventArgs.Empty);
            }
        }
        #endregion

        #region Properties.

        /// <summary>
        /// Get or set the index of the current selected star.
        /// </summary>
        public int SelectedStarIndex
        {
            get
            {
                return selectedStar;
            }
            set
            {
                // The value is clamped to -1..StarCount-1. With 5 stars, 9 becomes 4 and -3
                // becomes -1.
                if (value > StarCount - 1)
                {
                    value = StarCount - 1;
                }
                if (value < -1)
                {
                    value = -1;
                }
                // The event and repaint happen only on a real change, so clicking the current star
                // again raises nothing.
                if (selectedStar != value)
                {
                    selectedStar = value;
                    OnStarSelected();
                    Invalidate();
                }
            }
        }
        #endregion
    }
}
