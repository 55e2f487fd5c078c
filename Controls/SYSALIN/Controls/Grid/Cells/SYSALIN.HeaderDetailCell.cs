/*
 * Draws two kinds of tree-list cell: a header-and-detail cell that stacks two lines of text, and a
 * check-box cell that shows an image for its CheckState and changes that state on key or mouse
 * input. Both cells read fonts, colors and the selection color from the owning TreeListView, and a
 * TreeListHeaderDetailColumn can override the header-detail settings. A check-box change goes
 * through the Value setter, which reports it to the view with OnAfterCellValueChange. ToggleValue
 * then invalidates the view so that Paint picks the matching image.
 */
using System.Drawing;
using System.Windows.Forms;


using SYSALIN.Controls.Grid.Data;
using SYSALIN.Controls.Grid.Columns;

namespace SYSALIN.Controls.Grid.Cells
{
  public class HeaderDetailCell : TreeListCell
  {
    string headerText;
    string detailText;

    #region Public Members
    public HeaderDetailCell()
    {
    }

    public string HeaderText
    {
      get { return headerText; }
      set { this.headerText = value; }
    }

    public string DetailText
    {
      get { return detailText; }
      set { this.detailText = value; }
    }
    #endregion

    /// <summary>
    /// The font and textBrush arguments are not used here; fonts and colors come from the view or
    /// the column. Header x is bounds.Left + header offset X + indention + expansionWidth. For Left
    /// 10, indention 16, expansion 12 and offset 3 that gives 41, and the detail line, with offset
    /// 4, starts at 42.
    /// </summary>
    public override void Paint(Graphics g, Font font, SolidBrush textBrush, Rectangle bounds, int indention, int expansionWidth)
    {
      Font fontHeader = TreeListView.Font;
      Font fontDetail = TreeListView.Font;

      Color foreColorHeader = TreeListView.ForeColor;
      Color foreColorDetail = TreeListView.ForeColor;

      Point offsetHeader = new Point(3, 3);
      Point offsetDetail = new Point(4, 3);

      TreeListHeaderDetailColumn detailColumn = ParentColumn as TreeListHeaderDetailColumn;
      if (detailColumn != null)
      {
        fontHeader = detailColumn.FontHeader;
        fontDetail = detailColumn.FontDetail;

        foreColorHeader = detailColumn.ForeColorHeader;
        foreColorDetail = detailColumn.ForeColorDetail;

        offsetHeader = detailColumn.OffSetHeader;
        offsetDetail = detailColumn.OffSetDetail;
      }

      int xHeader = bounds.Left + offsetHeader.X + indention + (expansionWidth);
      int xDetail = bounds.Left + offsetDetail.X + indention + (expansionWidth);

      // Only the top of this rectangle is used later, and it sits one pixel below the cell bound.
      Rectangle rect = Rectangle.FromLTRB(xHeader, bounds.Top + 1, bounds.Right, bounds.Bottom);

      // The header height is measured so the detail line can be placed directly under it.
      Size headerSize = TextRenderer.MeasureText(this.HeaderText, fontHeader);

      using (SolidBrush sb = new SolidBrush(foreColorHeader))
      {
        // A selected cell or a selected row paints both lines in the view's selection color
        // instead of the configured colors.
        if (this.IsSelected || this.ParentRow.IsSelected)
          sb.Color = TreeListView.SelectionForeColor;

        g.DrawString(HeaderText, fontHeader, sb, xHeader, rect.Top + offsetHeader.Y);
      }

      using (SolidBrush sb = new SolidBrush(foreColorDetail))
      {
        if (this.IsSelected || this.ParentRow.IsSelected)
          sb.Color = TreeListView.SelectionForeColor;

        // Detail y is top + 1 + header offset Y + header height + detail offset Y. With top 20,
        // both offsets 3 and a 13-pixel header, the header draws at 24 and the detail at 21 + 3 +
        // 13 + 3 = 40.
        g.DrawString(DetailText, fontDetail, sb, xDetail, rect.Top + offsetHeader.Y + headerSize.Height + offsetDetail.Y);
      }
    }
  }



  public class CheckBoxCell : ImageCell
  {
    Image image;
    bool triState;

    public CheckBoxCell() : this(CheckState.Unchecked)
    {
      this.ScaleToRowHeight = false;
    }

    public CheckBoxCell(CheckState value) : base(value)
    {
      image = SYSALIN.Controls.Grid.Properties.Resources.False_Vista;
      this.ScaleToRowHeight = false;
    }


    public bool TriState
    {
      get { return triState; }
      set { triState = value; }
    }

    /// <summary>
    /// Space, F2 and Return toggle the value, and every other key is ignored.
    /// </summary>
    public override void OnKeyDown(Keys keys)
    {
      switch (keys)
      {
        case Keys.Space:
        case Keys.F2:
        case Keys.Return:
          ToggleValue();
          break;
      }
    }

    public override void OnMouseDown(MouseEventArgs e)
    {
      if (e.Button == MouseButtons.Left)
        ToggleValue();
    }

    /// <summary>
    /// The method casts Value directly, so Value must hold a CheckState. With TriState the cycle is
    /// Checked, Indeterminate, Unchecked, Checked. Otherwise Checked becomes Unchecked, and
    /// anything else, Indeterminate included, becomes Checked.
    /// </summary>
    private void ToggleValue()
    {
      CheckState cs = (CheckState)this.Value;
      CheckState ncs = CheckState.Checked;

      if (TriState)
      {
        if (cs == CheckState.Checked)
          ncs = CheckState.Indeterminate;
        else if (cs == CheckState.Indeterminate)
          ncs = CheckState.Unchecked;
        else if (cs == CheckState.Unchecked)
          ncs = CheckState.Checked;
      }
      else
      {
        if (cs == CheckState.Checked)
          ncs = CheckState.Unchecked;
        else
          ncs = CheckState.Checked;
      }
      // Assigning through the Value setter raises the after-change notification, and the
      // invalidate then repaints the cell with the new image.
      this.Value = ncs;
      TreeListView.Invalidate();
    }

    public override object Value
    {
      get
      {
        return base.Value;
      }
      set
      {
        // Setting the same value, or a value that is not a CheckState, does nothing and raises no
        // notification.
        if (!object.Equals(base.Value, value))
        {
          if (!(value is CheckState))
            return;


          base.Value = value;

          if (this.TreeListView != null)
            this.TreeListView.OnAfterCellValueChange(new Events.CellCancelEventArgs(this, value));
        }
      }
    }


    public override void Paint(Graphics g, Font font, SolidBrush textBrush, Rectangle bounds, int indention, int expansionWidth)
    {
      CheckState cs = (CheckState)this.Value;

      // The XP renderer gets the XP image set and every other renderer gets the Vista set; the
      // chosen image is stored in CellImage before the base paint runs.
      if (TreeListView.Renderer is Render.XPTreeListRenderer)
      {
        switch (cs)
        {
          case CheckState.Checked:
            this.CellImage = Properties.Resources.Checked_XP;
            break;

          case CheckState.Indeterminate:
            this.CellImage = Properties.Resources.Intermediate_XP;
            break;

          case CheckState.Unchecked:
            this.CellImage = Properties.Resources.Unchecked_XP;
            break;
        }
      }
      else
      {
        switch (cs)
        {
          case CheckState.Checked:
            this.CellImage = Properties.Resources.True_Vista;
            break;

          case CheckState.Indeterminate:
            this.CellImage = Properties.Resources.Intermediate_Vista;
            break;

          case CheckState.Unchecked:
            this.CellImage = Properties.Resources.False_Vista;
            break;
        }
      }
      base.Paint(g, font, textBrush, bounds, indention, expansionWidth);
    }
  }
}
