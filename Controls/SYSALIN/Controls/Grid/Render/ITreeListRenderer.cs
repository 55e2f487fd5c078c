using System.Collections.Generic;
using SYSALIN.Controls.Grid.Data;
using System.Drawing;
using SYSALIN.Controls.Grid.Summary;
using SYSALIN.Controls.Grid.ScrollBar;

namespace SYSALIN.Controls.Grid.Render
{
    public interface ITreeListRenderer
    {
        void Initialize(TreeListView treeListView);
        void PaintBorder(Graphics g, Rectangle bounds);
        void PaintColumnHeaderBackGround(Graphics g, Rectangle bounds);
        
        /// <summary>
        /// Paints the TreeListColumn's Header.
        /// </summary>
        /// <param name="g">The GDI+ graphic object to paint onto.</param>
        /// <param name="column">The column to paint.</param>
        /// <param name="columnBounds">The bounds of the column header to paint.</param>
        void PaintColumnHeader(Graphics g, TreeListColumn column, Rectangle columnBounds, bool isDragColumn);

        /// <summary>
        /// Paints a line calculated by mouse position.
        /// </summary>
        /// <param name="g">The GDI+ graphic object to paint onto.</param>
        /// <param name="positionX">The X position to paint the line.</param>
        /// <param name="positionTop">The top of the line.</param>
        /// <param name="positionBottom">The bottom of the line.</param>
        void PaintColumnResizeIndicator(Graphics g, int positionX, int positionTop, int positionBottom);

        void PaintColumnSortIndicator(Graphics g, TreeListColumn column, Rectangle bounds);
        void PaintColumnFilterIndicator(Graphics g, TreeListColumn column, Rectangle bounds);
        void PaintFocusRectangle(Graphics g, Rectangle bounds);
        void PaintRowColumnHeaderBackGround(Graphics g, Rectangle rectangle);
        void PaintRowColumnHeader(Graphics g, Rectangle rectangle);
        void PaintRowHeadersBackground(Graphics g, SYSALIN.Controls.Grid.Data.TreeListRow row, Rectangle bounds);
        void PaintScrollBarGap(Graphics g, Rectangle bounds);
        void PaintRowHeader(Graphics g, SYSALIN.Controls.Grid.Data.TreeListRow row, Rectangle bounds);
        void PaintSelectedElement(Graphics g, SYSALIN.Controls.Grid.Data.TreeListElement element, Rectangle bounds, Color selectionBackColor);
        void PaintColumnMoveInidcator(Graphics g, bool insertBefore, TreeListColumn columnMovingTo);
        void PaintMovingColumn(Graphics g, SYSALIN.Controls.Grid.Data.TreeListColumn column, Rectangle bounds);
        void PaintGroup(Graphics g, TreeListGroup group, Rectangle bounds);
        void PaintGroupExpansionIndicator(Graphics g, TreeListGroup group, Rectangle expansionBounds, bool isExpanded);
        void PaintGroupBox(Graphics g, Rectangle bounds, Font font, string groupBoxText, bool groupsAvailable);
        void PaintExpansionIndicator(Graphics g, Rectangle expansionBounds, Rectangle columnBounds, bool isExpanded, bool hasChildren);
        void PaintRowResizeIndicator(Graphics g, int y, int leftBounds, int rightBounds);
        void PaintBusyWaitIndicator(Graphics g);

        void PaintSummaryRow(Graphics g, Rectangle rectangle);
        void PaintSummaryRowColumn(Graphics gc, TreeListColumn column, List<SummarizerBase> summarizers, Rectangle bounds);

        ScrollBarExRenderer GetScrollBarRenderer();
        void PaintHoveredRow(Graphics g, TreeListRow row, Rectangle Bounds, Color hoverBackColor);
        void PaintRowDetailsExpansionIndicator(Graphics g, TreeListRow row, bool hoverred);
        void PaintFilterRowLine(Graphics g, Rectangle bounds);
    }

    public enum MetroScheme
    {
        Orange,
        Red,
        Blue,
        Black,
        Custom
    }
}
