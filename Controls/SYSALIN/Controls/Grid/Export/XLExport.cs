/*
 * Writes the visible rows of a TreeListView to a new single-sheet Excel workbook through NPOI's
 * HSSF model, then saves it and can open it. ExportFile drives the work: it sets column widths,
 * optionally writes a header row, then walks the tree depth-first. It writes one sheet row for
 * each visible row and descends only into expanded rows. While walking, it records the sheet row
 * span of each expanded row's shown descendants and turns each span into an outline group. The
 * workbook lives in a field only for the length of one ExportFile call.
 */
using System.IO;
using System.Drawing;
using System.Diagnostics;
using System.Collections.Generic;

using NPOI.HSSF.UserModel;

using SYSALIN.Controls.Grid.Data;

namespace SYSALIN.Controls.Grid.Export
{
    public class XLExport
    {
        #region .  Private member(s)  .

        /// <summary>
        /// Set at the start of ExportFile and cleared at its end; WriteToFile depends on it being
        /// set.
        /// </summary>
        HSSFWorkbook currentWorkBook;
        bool showColumnHeaders;
        bool openAfterExport;
        bool createGroups;
        #endregion //.  Private member(s)  .
        #region .  Public methods  .
        public void ExportFile(TreeListView tree, string filePath, string sheetName)
        {
            // A new workbook for each call, so nothing from a previous export carries over.
            currentWorkBook = new HSSFWorkbook();
            HSSFSheet sheet = (HSSFSheet)currentWorkBook.CreateSheet(sheetName);

            SetColumnWidths(tree.Columns.SortedColumns, sheet);
            if(ShowColumnHeaders)
            {
                ColumnsToExcel(tree.Columns.SortedColumns, sheet);
            }

            // With headers, row 0 holds column titles and data starts at sheet row 1.
            int offSetRow = ShowColumnHeaders ? 1 : 0;
            List<Point> groupsRows = new List<Point>();
            // Starts at -1 because TreeToExcel increments before writing, so the first data row
            // gets index 0.
            int lastRow = -1;
            TreeToExcel(tree, tree.Rows, sheet, ref lastRow, offSetRow, groupsRows);
            GroupRows(sheet, groupsRows);

            WriteToFile(filePath);

            currentWorkBook = null;
        }


        #endregion //.  Public methods  .
        #region .  Properties  .
        public bool ShowColumnHeaders
        {
            get { return this.showColumnHeaders; }
            set { this.showColumnHeaders = value; }
        }
        public bool OpenAfterExport
        {
            get { return this.openAfterExport; }
            set { this.openAfterExport = value; }
        }
        public bool CreateGroups
        {
            get { return this.createGroups; }
            set { this.createGroups = value; }
        }
        #endregion //.  Properties  .
        #region .  Construction/Initialization  .
        public XLExport()
        {
            showColumnHeaders = true;
            openAfterExport = true;
            createGroups = true;
        }
        #endregion //.  Construction/Initialization  .
        #region .  Private methods  .
        /// <summary>
        /// Groups are applied after all rows exist. When CreateGroups is off the collected spans
        /// are ignored.
        /// </summary>
        private void GroupRows(HSSFSheet sheet, List<Point> groupRows)
        {
            if(CreateGroups)
            {
                foreach(Point rows in groupRows)
                {
                    sheet.GroupRow(rows.X, rows.Y);
                }
                
            }
        }

        private void SetColumnWidths(TreeListColumn[] columns, HSSFSheet sheet)
        {
            foreach(TreeListColumn column in columns)
            {
                // Columns are placed by VisibleIndex, and the tree width is multiplied by a fixed
                // 34, so a width of 100 becomes 3400 here.
                sheet.SetColumnWidth(column.VisibleIndex, (column.Width * 34));
            }
        }

        private void ColumnsToExcel(TreeListColumn[] columns, HSSFSheet sheet)
        {
            var rowhead = sheet.CreateRow(0);
            foreach(TreeListColumn column in columns)
            {
                var cell = rowhead.CreateCell(column.VisibleIndex);
                cell.SetCellValue(column.Text);
            }
        }

        private void WriteToFile(string filePath)
        {
            using(var fileData = new FileStream(filePath, FileMode.Create))
            {
                currentWorkBook.Write(fileData);
            }

            if(OpenAfterExport)
            {
                Process.Start(filePath);
            }

        }

        /// <summary>
        /// indexRow is shared by ref across the recursion, so rows from every depth get consecutive
        /// sheet rows in display order.
        /// </summary>
        private void TreeToExcel(TreeListView tree, TreeListRowCollection rows, HSSFSheet sheet, ref int indexRow, int offSetRow,  List<Point> groupsRows)
        {
            foreach(TreeListRow row in rows)
            {
                // Hidden rows take no sheet row, and their children are skipped as well.
                if(row.Visible == false) continue;
                indexRow++;

                AddCellsForRow(tree, sheet, indexRow, offSetRow, row);

                if(row.IsExpanded && row.HasChildren)
                {

                    if(CreateGroups)
                    {
                        int totalChildCount = 0;
                        GetVisibleChildrenCount(row.Children, ref totalChildCount);
                        // Example with headers on: the first root row has indexRow 0 and is
                        // written at sheet row 1. If it has 3 shown descendants, the group spans
                        // rows 0+1+1=2 to 0+3+1=4, exactly where those descendants are written
                        // next.
                        int startCounting = indexRow + offSetRow + 1;
                        int stopCounting = indexRow + totalChildCount + offSetRow;
                        groupsRows.Add(new Point(startCounting, stopCounting));
                    }
                    
                    TreeToExcel(tree, row.Children, sheet, ref indexRow, offSetRow, groupsRows);
                }
            }
        }

        private static void AddCellsForRow(TreeListView tree, HSSFSheet sheet, int indexRow, int offSetRow, TreeListRow row)
        {
            // The values come from the data column by column.Index but are written at
            // column.VisibleIndex, so the cells line up with the widths and headers. A null value
            // becomes an empty string.
            var RowValue = sheet.CreateRow(indexRow + offSetRow);
            foreach(TreeListColumn column in tree.Columns.SortedColumns)
            {
                var cell = RowValue.CreateCell(column.VisibleIndex);

                string txt = row.GetCell(column.Index).Value == null ? "" : row.GetCell(column.Index).Value.ToString();
                cell.SetCellValue(txt);
            }
        }

        /// <summary>
        /// Uses the same visibility and expansion rules as TreeToExcel, so the count matches the
        /// number of rows the recursion will write for this subtree.
        /// </summary>
        private void GetVisibleChildrenCount(TreeListRowCollection treeListRowCollection, ref int childCount)
        {
            foreach(TreeListRow child in treeListRowCollection)
            {
                if(!child.Visible) continue;
                childCount++;

                if(child.IsExpanded && child.HasChildren)
                {
                    GetVisibleChildrenCount(child.Children, ref childCount);
                }
            }
        }

        #endregion //.  Private methods  .
    }
}
