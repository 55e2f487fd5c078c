/*
 * Most facts start from ShowGrid, which puts a three-column grid on a shown form and paints once
 * so columns and rows have bounds before any point is computed from them. Input reaches the grid
 * through Mouse, which invokes its protected handlers by reflection, or through Edit, which walks
 * one cell through its editor; after most steps Paint redraws and fails the test if the grid
 * traced an error while painting. Results are read back through Column as one comma-separated
 * string, so a single assertion checks order, nesting and filtering together.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using SYSALIN.Controls.Grid;
using SYSALIN.Controls.Grid.Columns;
using SYSALIN.Controls.Grid.Data;
using SYSALIN.Controls.Grid.DropDown;
using SYSALIN.Controls.Grid.Editor;
using SYSALIN.Controls.Grid.Export;
using SYSALIN.Controls.Grid.Filter;
using SYSALIN.Controls.Grid.Summary;
using Xunit;

namespace Tests.Controls
{
    /// <summary>
    /// The grid's jobs as a caller uses them, on a shown form under Xvfb: binding, editing, sorting
    /// and grouping with the mouse, filters, layout, export, summary, column chooser, sizing, row
    /// details, busy indicator, click events and the drop-down combo.
    /// </summary>
    [Collection("WinForms")]
    public class GridJobTests
    {
        /// <summary>
        /// The public properties Subject and Size become the grid's columns when a BindingList of
        /// this type is bound.
        /// </summary>
        public class Mail
        {
            public string Subject { get; set; }
            public int Size { get; set; }
        }

        #region helpers
        /// <summary>A shown form holding the grid, with columns Name/Size/Kind and the given rows.</summary>
        private static TreeListView ShowGrid(params object[][] rows)
        {
            // Columns are 90 wide, which the resize and bad-layout checks rely on; Paint runs
            // before returning so Bounds are valid for callers.
            Form form = new Form { Size = new Size(640, 400) };
            TreeListView grid = new TreeListView { Dock = DockStyle.Fill };
            form.Controls.Add(grid);
            foreach (string name in new[] { "Name", "Size", "Kind" })
                grid.Columns.Add(new TreeListColumn { Text = name, Name = name, Width = 90 });
            foreach (object[] values in rows)
                grid.Rows.Add(Row(grid, values));
            form.Show();
            Paint(grid);
            return grid;
        }

        private static TreeListRow Row(TreeListView grid, params object[] values)
        {
            // Cells follow the value order, so values must be listed as Name, Size, Kind.
            TreeListRow row = grid.CreateRow();
            foreach (object value in values)
                row.Cells.Add(new TreeListCell(value));
            return row;
        }

        /// <summary>Paints the grid and checks that the paint reported no error (the grid traces them).</summary>
        private static void Paint(TreeListView grid)
        {
            // The listener is added only for this refresh and draw and removed in finally, since
            // Trace.Listeners is process-wide and would otherwise keep collecting in later tests.
            ErrorListener listener = new ErrorListener();
            Trace.Listeners.Add(listener);
            try
            {
                grid.Refresh();
                Application.DoEvents();
                using (Bitmap bitmap = new Bitmap(grid.Width, grid.Height))
                    grid.DrawToBitmap(bitmap, new Rectangle(Point.Empty, bitmap.Size));
            }
            finally
            {
                Trace.Listeners.Remove(listener);
            }
            // Any WriteLine during the paint makes Errors non-empty and fails here; plain Write
            // calls are dropped.
            Assert.Equal("", listener.Errors);
        }

        private class ErrorListener : TraceListener
        {
            public string Errors = "";
            public override void Write(string message) { }
            public override void WriteLine(string message) { Errors += message; }
        }

        /// <summary>
        /// GetMethod on Control finds the protected handler and Invoke dispatches to the grid's
        /// override; the args carry one click and no wheel delta.
        /// </summary>
        private static void Mouse(Control control, string handler, Point p, MouseButtons button = MouseButtons.Left)
        {
            typeof(Control).GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(control, new object[] { new MouseEventArgs(button, 1, p.X, p.Y, 0) });
        }

        private static void Drag(TreeListView grid, Point from, Point to)
        {
            // A move with no button comes first, so the grid sees the pointer over the start point
            // before the press.
            Mouse(grid, "OnMouseMove", from, MouseButtons.None);
            Mouse(grid, "OnMouseDown", from);
            Mouse(grid, "OnMouseMove", to);
            Mouse(grid, "OnMouseUp", to);
            Paint(grid);
        }

        /// <summary>
        /// Integer halves: a rectangle at X 10 with width 91 gives a middle X of 55.
        /// </summary>
        private static Point Middle(Rectangle r) { return new Point(r.X + r.Width / 2, r.Y + r.Height / 2); }

        /// <summary>
        /// X comes from the column's header bounds and Y from the row's bounds, giving the cell's
        /// centre once both are laid out.
        /// </summary>
        private static Point CellPoint(TreeListRow row, TreeListColumn column) { return new Point(Middle(column.Bounds).X, Middle(row.Bounds).Y); }

        /// <summary>Values of one column, children in brackets, rows hidden by a filter marked with '-'.</summary>
        private static string Column(TreeListRowCollection rows, int index)
        {
            // Recurses into children whether or not the parent is expanded; for example a hidden
            // first child under a visible row reads "beta[-zed,abe]".
            return string.Join(",", rows.Cast<TreeListRow>().Select(r => (r.Visible ? "" : "-") + r.Cells[index].Value
                + (r.HasChildren ? "[" + Column(r.Children, index) + "]" : "")));
        }

        private static TreeListCell Edit(TreeListView grid, TreeListCell cell, object data)
        {
            // Cell selection comes first so a cell can be the active element that BeginEdit opens;
            // the editor's Data is then applied as the new value, and the cell is returned so
            // callers assert on it in one line.
            grid.SelectionType = SelectionType.Cell;
            grid.ActiveElement = cell;
            grid.BeginEdit(false);
            grid.GetCurrentEditor().Data = data;
            grid.ApplyEdit();
            return cell;
        }
        #endregion

        [Fact]
        public void BindsDataTableAndBindingListFollowsTheirChangesAndWritesEditsBack()
        {
            TreeListView grid = ShowGrid();
            int completed = 0;
            grid.DataBindingComplete += (s, e) => completed++;
            DataTable table = new DataTable();
            table.Columns.Add("Subject");
            table.Columns.Add("Size", typeof(int));
            table.Rows.Add("hello", 10);
            table.Rows.Add("bye", 20);

            // The grid's own columns give way to one column per table column.
            grid.DataSource = table;
            // Binding rebuilds the columns and raises DataBindingComplete at least once.
            Assert.True(completed > 0);
            Assert.Equal(new[] { "Subject", "Size" }, grid.Columns.Cast<TreeListColumn>().Select(c => c.DataPropertyName));
            Assert.Equal("hello,bye", Column(grid.Rows, 0));
            // Rows added to a DataTable and not yet accepted are in the Added state, so Delete
            // removes "hello" from table.Rows at once; the grid is expected to drop it too,
            // leaving "bye,new".
            table.Rows.Add("new", 30);
            table.Rows[0].Delete();
            Assert.Equal("bye,new", Column(grid.Rows, 0));

            grid.Columns[0].AllowEdit = true;
            Paint(grid);
            // Index 1 now means "new" in both table and grid, so the edit is checked at both ends.
            Edit(grid, grid.Rows[1].Cells[0], "EDITED");
            Assert.Equal("EDITED", table.Rows[1]["Subject"]);
            Assert.Equal("EDITED", grid.Rows[1].Cells[0].Value);
            // A vetoed value reaches neither the cell nor the table.
            grid.BeforeCellValueChange += (s, e) => e.Cancel = (string)e.NewValue == "veto";
            Edit(grid, grid.Rows[1].Cells[0], "veto");
            Assert.Equal("EDITED", table.Rows[1]["Subject"]);
            Assert.Equal("EDITED", grid.Rows[1].Cells[0].Value);

            BindingList<Mail> mails = new BindingList<Mail> { new Mail { Subject = "a", Size = 1 } };
            // Rebinding to a list of Mail replaces the table's columns with Mail's properties, and
            // an Add on the BindingList shows up without rebinding.
            grid.DataSource = mails;
            Assert.Equal(new[] { "Subject", "Size" }, grid.Columns.Cast<TreeListColumn>().Select(c => c.Name));
            mails.Add(new Mail { Subject = "b", Size = 2 });
            Assert.Equal("a,b", Column(grid.Rows, 0));
            Paint(grid);

            // Unbinding leaves an empty grid, with the columns that binding created gone as well.
            grid.DataSource = null;
            Assert.Equal(0, grid.Columns.Count);
            Assert.Equal(0, grid.Rows.Count);
        }

        [Fact]
        public void EditsWithEachEditorAndKeepsTheEditorOpenOnAnError()
        {
            TreeListView grid = ShowGrid();
            // Columns end up as Name, Size (drop-down), Kind (track bar), Date and Note (button
            // text), at indices 0 to 4.
            grid.Columns.Add(new TreeListDateTimeColumn { Text = "Date" });
            grid.Columns[1].Editor = typeof(TreeListDropDownEditor);
            grid.Columns[2].Editor = typeof(TreeListTrackBarEditor);
            grid.Columns.Add(new TreeListColumn { Text = "Note", Editor = typeof(TreeListButtonTextEditor) });
            foreach (TreeListColumn column in grid.Columns)
                column.AllowEdit = true;
            // Cells come from each column's own CreateTreeListCell; Kind gets 5 as a starting
            // value for its track bar.
            TreeListRow row = grid.CreateRow();
            foreach (TreeListColumn column in grid.Columns)
                row.Cells.Add(column.CreateTreeListCell());
            row.Cells[2].Value = 5;
            grid.Rows.Add(row);
            // Runs for every editor opened; only a drop-down editor receives the list, whose pair
            // ("two", 2) is what the Size edit below picks.
            grid.EditorInitialized += (s, e) => (e.Controller.Host.Editor as TreeListDropDownEditor)?.InitDropDownList(
                new List<KeyValuePair<string, object>> { new KeyValuePair<string, object>("one", 1), new KeyValuePair<string, object>("two", 2) });
            // An empty date cell paints.
            Paint(grid);

            Assert.Equal("text", Edit(grid, row.Cells[0], "text").Value);
            Assert.Equal(2, Edit(grid, row.Cells[1], 2).Value);
            Assert.Equal(7, Edit(grid, row.Cells[2], 7).Value);
            Assert.Equal(new DateTime(2020, 5, 6), Edit(grid, row.Cells[3], new DateTime(2020, 5, 6)).Value);
            Assert.Equal("note", Edit(grid, row.Cells[4], "note").Value);
            // The date cell's Text is its value in short-date form for the current culture.
            Assert.Equal(new DateTime(2020, 5, 6).ToString("d"), row.Cells[3].Text);

            // This handler stays subscribed for the rest of the fact; a set Error keeps the editor
            // open, puts the message on the editor control and leaves the cell at its earlier
            // value.
            grid.BeforeCellValueChange += (s, e) => e.Error = "not a number";
            Edit(grid, row.Cells[0], "bad");
            Assert.True(grid.InEditMode);
            Assert.Equal("not a number", grid.ErrorProviderCells.GetError((Control)grid.GetCurrentEditor()));
            Assert.Equal("text", row.Cells[0].Value);
        }

        [Fact]
        public void HeaderClickSortsRowsAndChildrenAndAHeaderDroppedOnTheGroupBoxGroups()
        {
            TreeListView grid = ShowGrid(new object[] { "b", 2, "x" }, new object[] { "a", 3, "y" }, new object[] { "c", 1, "x" });
            grid.Rows[0].Children.Add(Row(grid, "e", 8, "y"));
            grid.Rows[0].Children.Add(Row(grid, "f", 9, "x"));
            Paint(grid);

            // A press and release on the Name header; the expected order is descending, and the
            // two children of b are reordered the same way, f before e.
            Mouse(grid, "OnMouseDown", Middle(grid.Columns[0].Bounds));
            Mouse(grid, "OnMouseUp", Middle(grid.Columns[0].Bounds));
            Assert.Equal("c,b[f,e],a", Column(grid.Rows, 0));

            // With tree mode and row headers on (the defaults) the drop is not taken.
            grid.ShowGroupBox = true;
            Paint(grid);
            // Ten pixels down the middle of the grid, where the shown group box is expected.
            Point groupBox = new Point(grid.Width / 2, 10);
            Drag(grid, Middle(grid.Columns[2].Bounds), groupBox);
            Assert.False(grid.IsGrouped);

            // Only with tree mode and row headers off does the same drag group; groups come out by
            // Kind value, x before y, the first tied to the Kind column.
            grid.TreeMode = false;
            grid.ShowRowHeaders = false;
            Paint(grid);
            Drag(grid, Middle(grid.Columns[2].Bounds), groupBox);
            Assert.True(grid.IsGrouped);
            Assert.Equal(new object[] { "x", "y" }, grid.Groups.Cast<TreeListGroup>().Select(g => g.Value).ToArray());
            Assert.Same(grid.Columns[2], grid.Groups.Cast<TreeListGroup>().First().Column);
        }

        [Fact]
        public void FiltersHideNonMatchingRowsButKeepParentsOfMatchingChildren()
        {
            TreeListView grid = ShowGrid(new object[] { "beta", 2, "x" }, new object[] { "alpha", 3, "y" }, new object[] { "gamma", 1, "x" });
            grid.Rows[0].Children.Add(Row(grid, "zed", 9, "y"));
            grid.Rows[0].Children.Add(Row(grid, "abe", 8, "x"));

            // The search box: typing and Enter apply the global filter, the cleared box resets it.
            GlobalTextFilterControl search = new GlobalTextFilterControl { TreeList = grid };
            FilterTextBox box = search.GetTextBox();
            // With apply-on-change off, only the State changes act: Searching applies "ab" and
            // Search clears the filter.
            box.ApplyOnTextChange = false;
            box.Text = "ab";
            box.State = SearchState.Searching;
            // Only "abe" contains "ab", yet its parent "beta" stays visible so the match can be
            // reached; "zed", "alpha" and "gamma" are hidden.
            Assert.Equal("beta[-zed,abe],-alpha,-gamma", Column(grid.Rows, 0));
            box.State = SearchState.Search;
            Assert.Equal("beta[zed,abe],alpha,gamma", Column(grid.Rows, 0));

            // The column's filter control, as the funnel in its header opens it.
            grid.Columns[2].Filter = new ColumnFilter(grid);
            grid.ShowColumnFilter(grid.Columns[2]);
            FilterTextBox columnBox = ((TextFilterControl)grid.GetCurrentColumnFilter()).GetFilterTextBox();
            // Filtering Kind on "y": "zed" and "alpha" match, "beta" is kept as the parent of
            // "zed", and "abe" and "gamma" are hidden.
            columnBox.Text = "y";
            columnBox.State = SearchState.Searching;
            Assert.False(grid.InFilterMode);
            Assert.Equal("beta[zed,-abe],alpha,-gamma", Column(grid.Rows, 0));
            grid.Rows[0].IsExpanded = true;
            Paint(grid);
            // VisibleRows lists what is drawn, in order, with the children of the expanded row
            // included and filtered rows left out.
            Assert.Equal(new[] { "beta", "zed", "alpha" }, grid.VisibleRows.Select(r => r.Cells[0].Value));
        }

        [Fact]
        public void SavedLayoutLoadsIntoAnotherGridAndABadLayoutIsRefused()
        {
            TreeListView grid = ShowGrid(new object[] { "b", 2, "x" }, new object[] { "a", 3, "y" }, new object[] { "c", 1, "x" });
            grid.Columns[1].Width = 123;
            grid.Columns[2].Visible = false;
            grid.Columns[1].SortDirection = SortOrder.Ascending;
            grid.SortColumn = grid.Columns[1];
            grid.ShowColumnHeaders = false;
            // The saved layout covers width, visibility, sort column and direction and header
            // visibility, each checked on the second grid below.
            string layout = grid.SaveSettings();

            // Tree mode and row headers are on, as by default.
            TreeListView other = ShowGrid(new object[] { "b", 2, "x" }, new object[] { "a", 3, "y" }, new object[] { "c", 1, "x" });
            other.LoadSettings(layout);
            Assert.Equal(123, other.Columns[1].Width);
            Assert.False(other.Columns[2].Visible);
            Assert.Same(other.Columns[1], other.SortColumn);
            // Ascending by Size: c is 1, b is 2, a is 3.
            Assert.Equal("c,b,a", Column(other.Rows, 0));
            Paint(other);
            // Headers are hidden in the loaded layout, so a point 5 pixels from the top over Name
            // no longer hits a header.
            Assert.NotEqual(TreeListElementType.ColumnHeader, other.HitTest(Middle(other.Columns[0].Bounds).X, 5).ElementType);

            // A grouped layout.
            grid.TreeMode = other.TreeMode = false;
            // The source is grouped with tree mode and row headers off, the target's tree mode is
            // off before it loads, and its two groups are the Kind values x and y.
            grid.ShowRowHeaders = false;
            grid.GroupByColumns(new List<TreeListColumn> { grid.Columns[2] });
            other.LoadSettings(grid.SaveSettings());
            Assert.Equal(2, other.Groups.Count);

            // A layout of more columns than the grid has changes nothing.
            TreeListView narrow = ShowGrid();
            // The grid has no rows and, after this removal, two columns against the three-column
            // layout; the throw must leave the sort column unset and the width at ShowGrid's 90.
            narrow.Columns.Remove(narrow.Columns[2]);
            Assert.Throws<ArgumentException>(() => narrow.LoadSettings(layout));
            Assert.Null(narrow.SortColumn);
            Assert.Equal(90, narrow.Columns[1].Width);

            // A column added to another grid leaves the one it was in.
            TreeListColumn moved = narrow.Columns[1];
            // Adding a column to another grid's collection takes it out of the first grid and
            // points its TreeListView at the new one.
            other.Columns.Add(moved);
            Assert.Equal(1, narrow.Columns.Count);
            Assert.Same(other, moved.TreeListView);
        }

        [Fact]
        public void ExportWritesHeaderAndRowsInVisibleColumnOrderWithChildGroups()
        {
            TreeListView grid = ShowGrid(new object[] { "b", 2, "x" }, new object[] { "a", 3, "y" });
            grid.Rows[0].Children.Add(Row(grid, "e", 8, "z"));
            grid.Rows[0].IsExpanded = true;
            // Move "Kind" in front by dragging its header onto "Name".
            Drag(grid, Middle(grid.Columns[2].Bounds), new Point(grid.Columns[0].Bounds.X + 5, Middle(grid.Columns[0].Bounds).Y));
            // The header was dropped five pixels into Name, left of its middle, so Kind is
            // expected in front of it.
            Assert.Equal(0, grid.Columns[2].VisibleIndex);

            // A unique temp path per run, deleted in finally whether the export succeeds or not.
            string path = Path.Combine(Path.GetTempPath(), "grid-export-" + Guid.NewGuid() + ".xls");
            try
            {
                new XLExport { OpenAfterExport = false }.ExportFile(grid, path, "Mails");
                using (FileStream stream = File.OpenRead(path))
                {
                    ISheet sheet = new HSSFWorkbook(stream).GetSheet("Mails");
                    // Reads every cell as a string, so Size values come back as "2" and "8"; child
                    // row e sits between its parent b and the next top row a, with outline level
                    // 1.
                    Func<int, string> line = i => string.Join("|", sheet.GetRow(i).Cells.Select(c => c.StringCellValue));
                    Assert.Equal("Kind|Name|Size", line(0));
                    Assert.Equal("x|b|2", line(1));
                    Assert.Equal("z|e|8", line(2));
                    Assert.Equal("y|a|3", line(3));
                    Assert.Equal(1, sheet.GetRow(2).OutlineLevel);
                }
            }
            finally
            {
                File.Delete(path);
            }
        }

        [Fact]
        public void SummaryRowColumnChooserRowDetailsAndBusyIndicator()
        {
            TreeListView grid = ShowGrid(new object[] { "b", 2, "x" }, new object[] { "a", 3, "y" });
            MaxSummarizer max = new MaxSummarizer();
            grid.AddSummarizer(grid.Columns[1], max);
            grid.ShowSummaryRow = true;
            // Applied twice; a max of 3 over a count of 2 shows the second pass did not add to the
            // first.
            grid.ApplyColumnSummarizers();
            grid.ApplyColumnSummarizers();
            Assert.Equal("3", max.GetText());
            Assert.Equal(2, max.GetCount());

            ColumnChooserControl chooser = new ColumnChooserControl();
            object renderer = grid.Renderer;
            grid.Columns[2].Visible = false;
            // Kind is hidden before Create and the chooser's infos mirror that; the chooser builds
            // its own grid as its first child, with a renderer separate from the source grid's,
            // which keeps its own.
            chooser.Create(grid);
            Assert.Same(renderer, grid.Renderer);
            Assert.NotSame(renderer, ((TreeListView)chooser.Controls[0]).Renderer);
            Assert.Equal(new[] { true, true, false }, chooser.GetColumnInfos().Select(i => i.Visible));

            int detailsPainted = 0;
            grid.RowDetailsPaint += (s, e) => detailsPainted++;
            // Details 40 high with an 8-pixel indicator, already expanded, so the paint raises
            // RowDetailsPaint.
            grid.Rows[1].RowDetails = new TreeListRowDetails { Height = 40, ExpansionIndicatorHeight = 8, IsExpanded = true };
            Paint(grid);
            Assert.True(detailsPainted > 0);

            // The grid is disabled during the busy wait, still paints without traced errors, and
            // is enabled again on stop.
            grid.StartBusyWait();
            Assert.False(grid.Enabled);
            Paint(grid);
            grid.StopBusyWait();
            Assert.True(grid.Enabled);
        }

        [Fact]
        public void ColumnsResizeByDraggingTheHeaderEdgeAndFitTheirContent()
        {
            TreeListView grid = ShowGrid(new object[] { "a rather long name for this column", 2, "x" });
            // Nothing is laid out before the first paint, so there is nothing to fit yet.
            TreeListView unpainted = new TreeListView();
            unpainted.Columns.Add(new TreeListColumn());
            // The call must return without throwing on a grid that was never painted.
            unpainted.SetMatchingWidthForAllColumns();

            Rectangle header = grid.Columns[1].Bounds;
            // The drag starts on the right edge of the Size header and moves 40 pixels right: 90 +
            // 40 = 130.
            Drag(grid, new Point(header.Right, header.Y + 5), new Point(header.Right + 40, header.Y + 5));
            Assert.Equal(130, grid.Columns[1].Width);

            grid.SetMatchingWidthForColumn(grid.Columns[0]);
            // The long name needs far more than the 90 pixels the column started with.
            Assert.True(grid.Columns[0].Width > 150, "fitted width " + grid.Columns[0].Width);
        }

        [Fact]
        public void ClickEventsCarryTheRowAndSpecialCellsReactToClicks()
        {
            TreeListView grid = ShowGrid(new object[] { "a", 1, "x" }, new object[] { "b", 2, "y" });
            // Button and check columns become indices 3 and 4, and every row gets a matching cell
            // for each.
            TreeListButtonColumn button = new TreeListButtonColumn { Text = "Open" };
            TreeListCheckBoxColumn check = new TreeListCheckBoxColumn { Text = "Done" };
            grid.Columns.Add(button);
            grid.Columns.Add(check);
            foreach (TreeListRow row in grid.Rows)
            {
                row.Cells.Add(button.CreateTreeListCell());
                row.Cells.Add(check.CreateTreeListCell());
            }
            Paint(grid);
            TreeListRow second = grid.Rows[1];

            object clicked = null, doubleClicked = null;
            int buttonClicks = 0, valueChanges = 0;
            grid.ClickElement += (s, e) => clicked = e.RelatedElement;
            grid.DoubleClickElement += (s, e) => doubleClicked = e.RelatedElement;
            button.CellClick += (s, e) => buttonClicks++;
            grid.AfterCellValueChange += (s, e) => valueChanges++;

            // A right click over Size in the second row, and a press then double click over Name,
            // each report that row as the related element.
            Mouse(grid, "OnMouseClick", CellPoint(second, grid.Columns[1]), MouseButtons.Right);
            Assert.Same(second, clicked);
            Mouse(grid, "OnMouseDown", CellPoint(second, grid.Columns[0]));
            Mouse(grid, "OnMouseDoubleClick", CellPoint(second, grid.Columns[0]));
            Assert.Same(second, doubleClicked);

            // Press, release and click on the button cell and then the check cell: the button
            // raises CellClick once, and the check cell turns Checked with one
            // AfterCellValueChange.
            foreach (TreeListColumn column in new TreeListColumn[] { button, check })
            {
                Point p = CellPoint(second, column);
                Mouse(grid, "OnMouseDown", p);
                Mouse(grid, "OnMouseUp", p);
                Mouse(grid, "OnMouseClick", p);
            }
            Assert.Equal(1, buttonClicks);
            Assert.Equal(CheckState.Checked, second.Cells[4].Value);
            // Setting the value it already has changes nothing.
            second.Cells[4].Value = CheckState.Checked;
            Assert.Equal(1, valueChanges);
        }

        [Fact]
        public void ComboPicksTheDoubleClickedRowOfItsDropDownList()
        {
            Form form = new Form();
            ExComboBox combo = new ExComboBox();
            DropDownList list = new DropDownList();
            // The list is set as the combo's drop-down before its column and rows are added to the
            // grid it exposes.
            combo.SetDropDownControl(list);
            list.AddColumn(new TreeListColumn { Text = "Folder", Width = 100 });
            TreeListView grid = list.GetTreeListView();
            grid.Rows.Add(Row(grid, "Inbox"));
            grid.Rows.Add(Row(grid, "Sent"));
            string picked = null;
            combo.ItemSelected += (s, e) => picked = e.Selection.Text;
            form.Controls.Add(combo);
            form.Show();

            // Shown and painted first, so row bounds exist for the double click that picks "Sent",
            // copies it to the combo's text and closes the list.
            combo.ShowDropDownForm();
            Paint(grid);
            Point p = Middle(grid.Rows[1].Bounds);
            Mouse(grid, "OnMouseDown", p);
            Mouse(grid, "OnMouseUp", p);
            Mouse(grid, "OnMouseDoubleClick", p);
            Assert.Equal("Sent", picked);
            Assert.Equal("Sent", combo.Text);
            Assert.False(list.Visible);
            form.Close();
        }
    }
}
