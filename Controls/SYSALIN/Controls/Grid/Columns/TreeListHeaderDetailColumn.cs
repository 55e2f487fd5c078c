/*
 * Defines a grid column that shows each cell as a header line plus a detail line, creating a
 * HeaderDetailCell for every row. The column stores the colors, fonts and offsets of both lines,
 * and it reports string as its data type.
 */
using System;
using System.Drawing;
using SYSALIN.Controls.Grid.Data;
using SYSALIN.Controls.Grid.Cells;

namespace SYSALIN.Controls.Grid.Columns
{
    /// <summary>
    /// Represents a TreeListColumn of style HeaderDetail.
    /// </summary>
    public class TreeListHeaderDetailColumn :TreeListColumn
    {
        private Color foreColorHeader;
        private Color foreColorDetail;
        private Point offSetHeader;
        private Point offSetDetail;
        private Font fontHeader;
        private Font fontDetail;

        #region Constructors
        public TreeListHeaderDetailColumn()
        {
            // Header text defaults to a dark grey, RGB (66, 66, 66), and detail text to Gray;
            // FontHeader and FontDetail stay null until they are set.
            foreColorHeader = System.Drawing.Color.FromArgb(66,66,66);
            foreColorDetail = System.Drawing.Color.Gray;
            offSetHeader = new Point(3,3);
            offSetDetail = new Point(4,3);
        }
        #endregion
        #region Properties
        public Color ForeColorHeader
        {
            get { return foreColorHeader; }
            set { foreColorHeader = value; }
        }
        public Color ForeColorDetail
        {
            get { return foreColorDetail; }
            set { foreColorDetail = value; }
        }
        public Point OffSetHeader
        {
            get { return offSetHeader; }
            set { offSetHeader = value; }
        }
        public Point OffSetDetail
        {
            get { return offSetDetail; }
            set { offSetDetail = value; }
        }

        public Font FontHeader
        {
            get { return fontHeader; }
            set { fontHeader = value; }
        }

        public Font FontDetail
        {
            get { return fontDetail; }
            set { fontDetail = value; }
        }

        public override Type DataType
        {
            get
            {
                return typeof(string);
            }
        }
        #endregion
        #region Other Methods
        public override TreeListCell CreateTreeListCell()
        {
            // Each row's cell in this column is a new HeaderDetailCell.
            return new HeaderDetailCell();
        } 
        #endregion
    };
}
