/*
 * Saves the grid's column layout and header settings to an XML string and restores them from one.
 * It also moves the vertical scroll position by one page, reselecting a row or cell afterwards,
 * and reports which rows and columns are first or last among those visible. SaveSettings and
 * LoadSettings use the same element and attribute names, so the output of one is the expected
 * input of the other. Loading assumes every persisted Index exists in Columns. Paging changes only
 * the vertical scroll bar's Value, calls Update before selecting, and ends with Refresh.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using System.Xml;
using SYSALIN.Controls.Grid.Data;
using SYSALIN.Controls.Grid.Render;
using SYSALIN.Controls.Grid.Input;
using SYSALIN.Controls.Grid.ScrollBar;
using System.Drawing.Drawing2D;
using System.Xml.XPath;
using SYSALIN.Controls.Grid.Design;

namespace SYSALIN.Controls.Grid
{
    public partial class TreeListView : Control, IRenderSupport
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public string SaveSettings()
        {
            // The version is written as an attribute only; LoadSettings never reads it back.
            string assemblyVersion = Assembly.GetExecutingAssembly().GetName().Version.ToString();
            // -1 stands for no sort column, and LoadSettings checks for exactly this value.
            string sortColumnIndex = SortColumn == null ? "-1" : SortColumn.Index.ToString();
            StringWriter tw = new StringWriter();
            XmlTextWriter xw = new XmlTextWriter(tw);
            xw.Formatting = Formatting.Indented;
            xw.WriteStartElement("CgGridSettings");
            xw.WriteAttributeString("AssemblyVersion", assemblyVersion);
            
            xw.WriteStartElement("Columns");
            // On load this count must not exceed the number of existing columns, or an
            // ArgumentException is thrown.
            xw.WriteAttributeString("Count", Columns.Count.ToString());
            xw.WriteAttributeString("SortColumnIndex", sortColumnIndex);
            xw.WriteAttributeString("ColumnAdjustMode", ColumnAdjustMode.ToString());
            // Writes one Column element per column; its Index attribute maps it back to
            // Columns[Index] on load, so element order does not decide which column it restores.
            foreach (TreeListColumn c in Columns)
            {
                xw.WriteStartElement("Column");
                xw.WriteAttributeString("Index", c.Index.ToString());
                xw.WriteAttributeString("VisibleIndex", c.VisibleIndex.ToString());
                xw.WriteAttributeString("Width", c.Width.ToString());
                // bool.ToString writes "True" or "False", which Convert.ToBoolean reads back on
                // load.
                xw.WriteAttributeString("Visible", c.Visible.ToString());
                xw.WriteAttributeString("Grouped", c.Grouped.ToString());
                // Enum values are written by name and parsed back with Enum.Parse, so a renamed
                // member breaks loading of older strings.
                xw.WriteAttributeString("SortDirection", c.SortDirection.ToString());
                xw.WriteEndElement();
            }
            xw.WriteEndElement();

            xw.WriteStartElement("GlobalSettings");
            xw.WriteAttributeString("ShowColumnHeaders", ShowColumnHeaders.ToString());
            xw.WriteAttributeString("ShowRowHeaders", ShowRowHeaders.ToString());
            xw.WriteAttributeString("ShowGroupBox", ShowGroupBox.ToString());            
            xw.WriteAttributeString("ColumnHeadersHeight", ColumnHeadersHeight.ToString());
            xw.WriteAttributeString("RowHeadersWidth", RowHeadersWidth.ToString());
            xw.WriteEndElement();
            xw.WriteEndElement();
            // Flush and Close push all buffered output into the StringWriter before its text is
            // read.
            xw.Flush();
            xw.Close();
            return tw.ToString();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void LoadSettings(string xmlSettings)
        {
            XmlDocument document = new XmlDocument();
            // With no resolver, external resources that the input refers to are not fetched while
            // parsing.
            document.XmlResolver = null;
            document.LoadXml(xmlSettings);
            // A missing element gives null here, and the attribute access on the next line then
            // throws NullReferenceException; a missing attribute fails the same way.
            XmlNode colRoot = document.SelectSingleNode("//CgGridSettings/Columns");
            int colCount = Convert.ToInt32(colRoot.Attributes["Count"].Value);
            int sortColIndex = Convert.ToInt32(colRoot.Attributes["SortColumnIndex"].Value);
            // Persisting fewer columns than exist is allowed; columns with no element keep their
            // current settings. The check comes before any setting is changed.
            if (colCount > Columns.Count) throw new ArgumentException("There are more columns persisted than available");
            this.columnAdjustMode = (ColumnAdjustMode)Enum.Parse(typeof(ColumnAdjustMode), colRoot.Attributes["ColumnAdjustMode"].Value);
            List<TreeListColumn> groupedCols = new List<TreeListColumn>();
            foreach (XmlNode colNode in colRoot.ChildNodes)
            {
                int index = Convert.ToInt32(colNode.Attributes["Index"].Value);
                int visibleIndex = Convert.ToInt32(colNode.Attributes["VisibleIndex"].Value);
                int width = Convert.ToInt32(colNode.Attributes["Width"].Value);
                bool visible = Convert.ToBoolean(colNode.Attributes["Visible"].Value);
                bool grouped = Convert.ToBoolean(colNode.Attributes["Grouped"].Value);
                SortOrder sortDirection = (SortOrder)Enum.Parse(typeof(SortOrder), colNode.Attributes["SortDirection"].Value);
                // The Index attribute alone picks the column; every other setting is applied to
                // that column.
                TreeListColumn tlc = Columns[index];
                tlc.VisibleIndex = visibleIndex;
                tlc.SetVisible(visible);
                tlc.Grouped = grouped;
                tlc.SortDirection = sortDirection;
                tlc.SetWidth(width);
                // Grouped columns are collected in XML order, which is the order GroupByColumns
                // receives them in.
                if (tlc.Grouped)
                {
                    groupedCols.Add(tlc);
                }
            }
            // Called once after all columns are changed, not once per column.
            Columns.UpdateColumnCache();
            XmlNode globNode = document.SelectSingleNode("//CgGridSettings/GlobalSettings");
            // Set through the properties, so the render context follows the header flags.
            this.ShowColumnHeaders = Convert.ToBoolean(globNode.Attributes["ShowColumnHeaders"].Value);
            this.ShowRowHeaders = Convert.ToBoolean(globNode.Attributes["ShowRowHeaders"].Value);
            this.ShowGroupBox = Convert.ToBoolean(globNode.Attributes["ShowGroupBox"].Value);            
            this.RowHeadersWidth = Convert.ToInt32(globNode.Attributes["RowHeadersWidth"].Value);
            this.ColumnHeadersHeight = Convert.ToInt32(globNode.Attributes["ColumnHeadersHeight"].Value);
            // When no column is grouped, GroupByColumns receives null instead of an empty list.
            if (groupedCols.Count == 0)
            {
                groupedCols = null;
            }
            GroupByColumns(groupedCols);
            // The rows are sorted once the columns carry their saved sort directions.
            if (sortColIndex != -1)
            {
                this.SortColumn = Columns[sortColIndex];
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal TreeListRow GetFirstVisibleRow()
        {
            // Returns null both before the list exists and when it has no rows.
            if (visibleRows == null) return null;
            if (visibleRows.Count == 0) return null;
            return visibleRows[0];
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal RenderContext GetRenderContext()
        {
            return renderContext;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.ResumeLayout(false);

        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SelectVisibleRowOrCell(int visibleRowIndex)
        {
            if (SelectionType == SelectionType.Cell)
            {
                // Acts only when the active element is a cell; in any other case nothing is
                // selected.
                TreeListCell tlc = ActiveElement as TreeListCell;
                if (tlc != null)
                {
                    try
                    {
                        // Any exception, such as an index outside VisibleRows, is swallowed, so
                        // the call returns quietly.
                        TreeListRow row = VisibleRows[visibleRowIndex];
                        // Keeps the column: takes the cell of the target row at the active cell's
                        // column index.
                        TreeListCell otc = row.GetCell(tlc.ParentColumn.Index);
                        SelectionUtil.ApplySingleCellSelect(this, otc);
                    }
                    catch { }
                }
            }
            else if (SelectionType == SelectionType.Row)
            {
                TreeListRow tlr = ActiveElement as TreeListRow;
                if (tlr != null)
                {
                    try
                    {
                        TreeListRow otr = VisibleRows[visibleRowIndex];
                        SelectionUtil.ApplySingleRowSelect(this, otr);
                    }
                    catch { }
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SelectRowOrCellAtPage()
        {
            if (SelectionType == SelectionType.Cell)
            {
                TreeListCell tlc = ActiveElement as TreeListCell;
                if (tlc != null)
                {
                    try
                    {
                        // Looks up VisibleRows again at the active row's VisibleIndex, read after
                        // the scroll, and selects the same-column cell of the row found there.
                        TreeListRow row = VisibleRows[tlc.ParentRow.VisibleIndex];
                        TreeListCell otc = row.GetCell(tlc.ParentColumn.Index);
                        SelectionUtil.ApplySingleCellSelect(this, otc);
                    }
                    catch { }
                }
            }
            else if (SelectionType == SelectionType.Row)
            {
                TreeListRow tlr = ActiveElement as TreeListRow;
                if (tlr != null)
                {
                    try
                    {
                        // Same lookup as the cell case, but it selects the whole row at that
                        // visible index.
                        TreeListRow otr = VisibleRows[tlr.VisibleIndex];
                        SelectionUtil.ApplySingleRowSelect(this, otr);
                    }
                    catch { }
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private int GetVisibleRowsHeight()
        {
            // One page is the summed height of the visible rows; for example, 20 rows of 18 px
            // give 360.
            int result = 0;
            foreach (TreeListRow row in VisibleRows)
            {
                result += row.Bounds.Height;
            }
            return result;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ScrollPageDown()
        {
            if (vertScrollBar.Visible)
            {
                // Already at the bottom, so nothing scrolls and the last visible row or cell is
                // selected.
                if (vertScrollBar.Value == vertScrollBar.Maximum)
                {
                    SelectVisibleRowOrCell(VisibleRows.Count - 1);
                }
                else
                {
                    int visibleRowsHeight = GetVisibleRowsHeight();
                    // Example: Value 100, page 360 and Maximum 400 give 460, which is clamped to
                    // 400.
                    int jumpToValue = vertScrollBar.Value + visibleRowsHeight;
                    if (jumpToValue > vertScrollBar.Maximum)
                    {
                        vertScrollBar.Value = VerticalScrollBar.Maximum;
                    }
                    else
                    {
                        vertScrollBar.Value = jumpToValue;
                    }                
                    // Update runs the pending paint before the selection is taken.
                    Update();
                    SelectRowOrCellAtPage();
                }
                // Refresh runs in both branches, including when nothing scrolled.
                Refresh();
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ScrollPageUp()
        {
            if (vertScrollBar.Visible)
            {
                // Already at the top, so nothing scrolls and the first visible row or cell is
                // selected.
                if (vertScrollBar.Value == vertScrollBar.Minimum)
                {
                    SelectVisibleRowOrCell(0);
                }
                else
                {
                    int visibleRowsHeight = GetVisibleRowsHeight();
                    // Example: Value 300 and page 360 give -60, which is clamped to Minimum.
                    int jumpToValue = vertScrollBar.Value - visibleRowsHeight;
                    if (jumpToValue < vertScrollBar.Minimum)
                    {
                        vertScrollBar.Value = VerticalScrollBar.Minimum;
                    }
                    else
                    {
                        vertScrollBar.Value = jumpToValue;
                    }
                    Update();
                    SelectRowOrCellAtPage();
                }
                Refresh();
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public TreeListColumn GetLastVisibleColumn()
        {
            // Walks SortedColumns backwards, using Columns.Count as the bound, so SortedColumns
            // must hold one entry per column; returns null when no column is visible.
            for (int i = Columns.Count - 1; i >= 0; i--)
            {
                TreeListColumn c = Columns.SortedColumns[i];
                if (c.Visible) return c;                
            }
            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public TreeListColumn GetFirstVisibleColumn()
        {
            // Walks SortedColumns forwards in display order, and returns null when none is
            // visible.
            for (int i = 0; i < Columns.Count; i++)
            {
                TreeListColumn c = Columns.SortedColumns[i];
                if (c.Visible) return c;
            }
            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal bool IsFirstVisibleRow(TreeListRow row)
        {
            // Checks only the row's VisibleIndex; the visible-row list is not consulted.
            return row.VisibleIndex == 0;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal bool IsLastVisibleRow(TreeListRow row)
        {
            if (visibleRows.Count == 0) return false;
            TreeListRow lastRow = visibleRows[visibleRows.Count - 1];
            // Casting both sides to object forces a reference comparison, so the result is true
            // only for the same instance.
            return ((object)row) == ((object)lastRow);
        }
    }
}
