/*
 * Implements ITreeListRenderer with flat header, row-header, group, filter and summary painting.
 * The class keeps one border pen and a resize-indicator color for use across calls. Some paint
 * methods draw directly, and others pass fixed colors and images to RenderingMethods. Initialize
 * stores the TreeListView and the right-to-left flag. The busy-wait and summary-column methods
 * read the view without a null check, so Initialize must run before they are called. The
 * sort-indicator, column-move, expansion and moving-column methods draw nothing.
 */
using System.Drawing;

using SYSALIN.Controls.Grid.Data;
using System.Windows.Forms;
using SYSALIN.Controls.Grid.Properties;
using System.Collections.Generic;
using SYSALIN.Controls.Grid.Summary;
using SYSALIN.Controls.Grid.ScrollBar;

namespace SYSALIN.Controls.Grid.Render
  {
  /// <summary>
  /// Draws a X look like the Excel control
  /// </summary>
  public class XLTreeListRenderer : ITreeListRenderer
    {
    /// <summary>
    /// Created once in the constructor and shared by the header separators, the row-header lines
    /// and the outer border.
    /// </summary>
    private Pen borderPen;
    private Pen backgroundPen;
    private Color colorColumnMoveIndicator;
    /// <summary>
    /// Null until Initialize runs; PaintHeaderSelection checks for null, but PaintBusyWaitIndicator
    /// and PaintSummaryRowColumn do not.
    /// </summary>
    private TreeListView treeListView;
    /// <summary>
    /// Set only in Initialize, so a later change to the view's RightToLeft takes effect only when
    /// Initialize runs again.
    /// </summary>
    private bool rightToLeft;




    /// <summary>
    /// Black by default, and read through ColorResizeIndicator by both the column and the row
    /// resize indicators.
    /// </summary>
    private Color colorResizeIndicator;
    /// <summary>
    /// GetScrollBarRenderer returns this same instance on every call.
    /// </summary>
    private ScrollBarExRenderer scrollBarRenderer;


    public XLTreeListRenderer()
      {
      borderPen = new Pen(Color.Black);
      backgroundPen = new Pen(Color.FromArgb(235, 234, 219));
      colorColumnMoveIndicator = Color.FromArgb(0, 0, 128);
      colorResizeIndicator = Color.Black;
      scrollBarRenderer = new ScrollBarExRenderer();
      }


    #region ITreeListRenderer Members

    public virtual void PaintColumnHeaderBackGround(System.Drawing.Graphics g, System.Drawing.Rectangle bounds)
      {
      using (SolidBrush brush = new SolidBrush(Color.FromArgb(235, 234, 219)))
        {
        g.FillRectangle(brush, bounds);
        }
      // Drawn at bounds.Bottom, which lies one pixel below the filled area, so the line sits just
      // under the header fill.
      g.DrawLine(borderPen, bounds.Left, bounds.Bottom, bounds.Right, bounds.Bottom);
      }

    public virtual void PaintColumnSortIndicator(System.Drawing.Graphics g, Data.TreeListColumn column, System.Drawing.Rectangle bounds)
      {

      }

    public virtual void PaintColumnHeader(System.Drawing.Graphics g, Data.TreeListColumn column, System.Drawing.Rectangle bounds, bool isDragColumn)
      {
      // The selection fill goes first so the separator line and the column text are painted over
      // it.
      PaintHeaderSelection(g, column, bounds);

      // The separator goes on the trailing edge: with Left 10 and Width 80, left-to-right gives px
      // = 89 and right-to-left gives px = 9.
      int px = rightToLeft ? bounds.Left - 1 : bounds.Right - 1;
      g.DrawLine(borderPen, px, bounds.Top, px, bounds.Bottom);

      // Column is null when called from PaintRowColumnHeader, and then only the separator line is
      // drawn.
      if (column != null)
        column.Paint(g, bounds, SystemBrushes.ControlText);
      }

    private void PaintHeaderSelection(Graphics g, IHeaderElement element, Rectangle bounds)
    {
        // Highlights only after Initialize, with ShowHeaderSelection on and the element itself
        // marked as header-selected.
        if (treeListView != null
            && treeListView.ShowHeaderSelection
                && element != null && element.IsHeaderSelected)
              using (SolidBrush brush = new SolidBrush(Color.FromArgb(255, 192, 111)))
              {
                  g.FillRectangle(brush, bounds);
              }

    }

    public virtual void PaintBorder(System.Drawing.Graphics g, System.Drawing.Rectangle bounds)
      {
      g.DrawRectangle(borderPen, bounds);
      }

    public virtual void PaintRowColumnHeaderBackGround(System.Drawing.Graphics g, System.Drawing.Rectangle bounds)
      {
      this.PaintColumnHeaderBackGround(g, bounds);
      }

    public virtual void PaintRowColumnHeader(System.Drawing.Graphics g, System.Drawing.Rectangle bounds)
      {
      // The corner cell passes a null column, so the selection highlight and the text are both
      // skipped and only the separator is drawn.
      PaintColumnHeader(g, null, bounds, false);
      }

    public virtual void PaintRowHeadersBackground(Graphics g, TreeListRow row, Rectangle bounds)
      {
      using (SolidBrush brush = new SolidBrush(Color.FromArgb(235, 234, 219)))
        {
        // The fill starts one pixel below bounds.Top (Top 20 fills from 21), which leaves room for
        // the top line that PaintRowHeader draws.
        Rectangle rect = Rectangle.FromLTRB(bounds.Left, bounds.Top + 1, bounds.Right, bounds.Bottom);
        g.FillRectangle(brush, rect);
        }
      }

    public virtual void PaintRowHeader(Graphics g, TreeListRow row, Rectangle bounds)
      {
      PaintHeaderSelection(g, row, bounds);

      // Uses the same trailing-edge rule as PaintColumnHeader, then closes the cell with bottom
      // and top lines that end at Right - 1.
      int px = rightToLeft ? bounds.Left - 1 : bounds.Right - 1;
      g.DrawLine(borderPen, px, bounds.Top, px, bounds.Bottom);
      g.DrawLine(borderPen, bounds.Left, bounds.Bottom, bounds.Right - 1, bounds.Bottom);
      g.DrawLine(borderPen, bounds.Left, bounds.Top, bounds.Right - 1, bounds.Top);

      if (row is TreeListFilterRow)
        {
        // Centers the icon by subtracting half its width on both axes: bounds (0,40,20,20) with a
        // 16-pixel-wide image draws it at (2,42).
        int halfSizeX = Resources.FilterRow.Width / 2;
        g.DrawImage(Resources.FilterRow, bounds.X + bounds.Width / 2 - halfSizeX, bounds.Y + bounds.Height / 2 - halfSizeX);
        }
      }


    public virtual void PaintColumnResizeIndicator(System.Drawing.Graphics g, int positionX, int positionTop, int positionBottom)
      {
      // A pen is made and disposed on each call, so a new ColorResizeIndicator value shows on the
      // next paint.
      using (Pen p = new Pen(ColorResizeIndicator, 1))
        g.DrawLine(p, positionX, positionTop, positionX, positionBottom);
      }

    public virtual void PaintFocusRectangle(System.Drawing.Graphics g, System.Drawing.Rectangle bounds)
      {
      Rectangle rect = bounds;
      // Shrinks the rectangle by one pixel on every side, so (0,0,100,20) becomes (1,1,98,18) and
      // the dotted focus line stays inside the cell.
      rect.Inflate(-1, -1);

      ControlPaint.DrawFocusRectangle(g, rect);
      }

    public virtual void PaintSelectedElement(Graphics g, TreeListElement element, Rectangle bounds, System.Drawing.Color selectionBackColor)
      {
      using (SolidBrush brush = new SolidBrush(selectionBackColor))
        g.FillRectangle(brush, bounds);
      }

    /// <summary>
    /// Must be called before the methods that read treeListView, and again whenever the view or its
    /// direction changes.
    /// </summary>
    public virtual void Initialize(TreeListView treeListView)
      {
      this.treeListView = treeListView;
      // Only RightToLeft.Yes counts as right-to-left; any other value gives left-to-right.
      rightToLeft = treeListView.RightToLeft == RightToLeft.Yes;
      }

    public virtual void PaintColumnMoveInidcator(Graphics g, bool insertBefore, Data.TreeListColumn columnMovingTo)
      {
      }

    public virtual void PaintExpansionIndicator(Graphics g, Rectangle expansionBounds, Rectangle columnBounds, bool isExpanded, bool hasChildren)
      {
      }

    public virtual void PaintMovingColumn(System.Drawing.Graphics g, Data.TreeListColumn column, System.Drawing.Rectangle bounds)
      {
      }

    #endregion

    #region Improved Rendering

    #region ITreeListRenderer Members


    public Color ColorResizeIndicator
      {
      get
        {
        return colorResizeIndicator;
        }
      set
        {
        colorResizeIndicator = value;
        }
      }

    public virtual void PaintRowResizeIndicator(Graphics g, int y, int leftBounds, int rightBounds)
      {
      using (Pen p = new Pen(ColorResizeIndicator, 1))
        g.DrawLine(p, leftBounds, y, rightBounds, y);
      }

    public virtual void PaintGroupExpansionIndicator(System.Drawing.Graphics g, TreeListGroup group, System.Drawing.Rectangle expansionBounds, bool isExpanded)
      {
      // The image is offset 6 pixels right and 1 pixel down and drawn unscaled, so expansionBounds
      // at (0,0) puts it at (6,1).
      int x = expansionBounds.X + 6;
      int y = expansionBounds.Y + 1;

      Image img = isExpanded ? Resources.Expanded : Resources.Collapsed;
      g.DrawImageUnscaled(img, x, y);
      }

    public virtual void PaintGroup(System.Drawing.Graphics g, TreeListGroup group, System.Drawing.Rectangle bounds)
    {
      using (SolidBrush brush = new SolidBrush(Color.WhiteSmoke))
      {
        g.FillRectangle(brush, bounds);
        // A null group value shows as empty text rather than failing.
        string text = group.Value != null ? group.Value.ToString() : "";
        g.DrawString(text, group.TreeListView.Font, SystemBrushes.ControlText, bounds.Left + 4, bounds.Top + 4);
        // Drawn at Bottom - 1 so the separator falls inside the group's own bounds.
        using (Pen pen = new Pen(Color.DarkGray, 1))
          g.DrawLine(pen, bounds.Left, bounds.Bottom - 1, bounds.Right, bounds.Bottom - 1);
      }
    }

    public virtual void PaintGroupBox(Graphics g, Rectangle bounds, Font font, string groupBoxText, bool groupsAvailable)
    {
      using (SolidBrush backBrush = new SolidBrush(Color.DarkGray))
        g.FillRectangle(backBrush, bounds);

      // The text area starts 4 pixels in from the left and spans the full height.
      RectangleF layoutRectangle = RectangleF.FromLTRB(bounds.Left + 4, bounds.Top, bounds.Right, bounds.Bottom);
      // The prompt text is drawn only when no groups are present; otherwise only the background
      // fill shows.
      if (!groupsAvailable)
      {
        using (StringFormat format = new StringFormat())
        using (SolidBrush textBrush = new SolidBrush(Color.FromArgb(22, 22, 22)))
        {
          format.LineAlignment = StringAlignment.Center;
          g.DrawString(groupBoxText, font, textBrush, layoutRectangle, format);
        }
      }
    }
    #endregion

    public void PaintBusyWaitIndicator(Graphics g)
      {
      // Covers the view's whole client area with its wait image, text and font, with fixed colors
      // and a final value of 160.
      RenderingMethods.PaintBusyWaitDefault(g, this.treeListView.ClientRectangle, this.treeListView.BusyWaitImage, this.treeListView.BusyWaitText,
        this.treeListView.Font, Color.White, Color.FromArgb(200, 200, 200), Color.White, Color.FromArgb(222, 222, 222), 160);
      }

    public void PaintColumnFilterIndicator(Graphics g, Data.TreeListColumn column, Rectangle bounds)
    {
      // Columns narrower than 25 pixels get no icon; at width 25 the icon, placed at Right - 20,
      // starts 5 pixels from the left edge.
      if (bounds.Width < 25)
        return;

      // column.Filter is dereferenced here, so a column passed in must have a filter object.
      Image filterImage = column.Filter.IsApplied ? Resources.Filter_Office_Applied : Resources.Filter_Office;
      g.DrawImage(filterImage, bounds.Right - 20, bounds.Top + 4);
    }

    public void PaintSummaryRow(Graphics g, Rectangle bounds)
    {
      RenderingMethods.PaintSummaryRow(g, bounds, Color.FromArgb(22, 22, 22), Color.FromArgb(244, 244, 244));
    }

    public void PaintSummaryRowColumn(Graphics g, Data.TreeListColumn column, List<SummarizerBase> summarizers, Rectangle bounds)
    {
      // Reads treeListView.Font, so it depends on Initialize.
      RenderingMethods.PaintSummaryRowColumn(g, column, summarizers, bounds, Color.FromArgb(22, 22, 22), treeListView.Font);
    }

    public void PaintScrollBarGap(Graphics g, Rectangle bounds)
      {
      // Uses a system brush, which is shared and is not disposed here.
      g.FillRectangle(SystemBrushes.ControlLight, bounds);
      }

    public virtual ScrollBarExRenderer GetScrollBarRenderer()
      {
      return scrollBarRenderer;
      }

    public void PaintHoveredRow(Graphics g, TreeListRow row, Rectangle bounds, Color hoverBackColor)
      {
      // Hover reuses the selection fill, only with the hover color.
      PaintSelectedElement(g, row, bounds, hoverBackColor);
      }

    public void PaintRowDetailsExpansionIndicator(Graphics g, TreeListRow row, bool hoverred)
      {
      // The same down/up image pair is passed twice, so the indicator keeps the same images
      // whether or not the row is hovered.
      RenderingMethods.PaintRowDetailsExpansionIndicator(g, row, hoverred,
        Resources.Vista_Sort_Down_Grey, Resources.Vista_Sort_Up_Grey, Resources.Vista_Sort_Down_Grey, Resources.Vista_Sort_Up_Grey,
        Color.FromArgb(240, 240, 240), Color.FromArgb(188, 188, 188), Color.FromArgb(222, 222, 222), Color.FromArgb(166, 166, 166));
      }

    public void PaintFilterRowLine(Graphics g, Rectangle bounds)
    {
      // The gradient runs vertically, from the lighter color at the top of bounds to the darker
      // one at the bottom.
      using (System.Drawing.Drawing2D.LinearGradientBrush brush = new System.Drawing.Drawing2D.LinearGradientBrush(bounds, Color.FromArgb(222, 222, 222), Color.FromArgb(144, 144, 144), System.Drawing.Drawing2D.LinearGradientMode.Vertical))
      {
        g.FillRectangle(brush, bounds);
      }
    }
    #endregion
    }



  }
