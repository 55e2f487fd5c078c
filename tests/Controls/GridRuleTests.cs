/*
 * Builds TreeListView grids from rows of cell values and checks three rules that need no painting.
 * CreateGrid makes the grid and Column reads one column back in row order. The tests cover row
 * adds and removes with their cancelable events, sorting by a column in both directions, and
 * grouping by one or two columns. Grouping is refused until tree mode and row headers are switched
 * off.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

using SYSALIN.Controls.Grid;
using SYSALIN.Controls.Grid.Data;
using Xunit;

namespace Tests.Controls
{
    /// <summary>
    /// The grid's rules that need no painting: its row collection, sort order and group building.
    /// </summary>
    [Collection("WinForms")]
    public class GridRuleTests
    {
        /// <summary>
        /// Every grid gets two columns, Name and Size. Each inner array becomes one row with one
        /// cell per value, so the arrays here give the name first and then the size.
        /// </summary>
        private static TreeListView CreateGrid(params object[][] rows)
        {
            TreeListView grid = new TreeListView();
            grid.Columns.Add(new TreeListColumn { Text = "Name", Name = "Name" });
            grid.Columns.Add(new TreeListColumn { Text = "Size", Name = "Size" });
            foreach (object[] values in rows)
            {
                TreeListRow row = grid.CreateRow();
                foreach (object value in values)
                    row.Cells.Add(new TreeListCell(value));
                grid.Rows.Add(row);
            }
            return grid;
        }

        private static List<object> Column(IEnumerable<TreeListRow> rows, int index)
        {
            // Reads the cell at the given index from each row in enumeration order, so the
            // resulting list shows the grid's current row order.
            return rows.Select(r => r.Cells[index].Value).ToList();
        }

        [Fact]
        public void RowCollectionAddsInOrderAndHonoursTheCancelableEvents()
        {
            TreeListView grid = CreateGrid(new object[] { "a", 1 }, new object[] { "b", 2 });
            Assert.Equal(new object[] { "a", "b" }, Column(grid.Rows.Cast<TreeListRow>(), 0));

            // The handler cancels only a row whose first cell is "vetoed". Add then returns -1
            // instead of an index and the row count stays at 2.
            grid.BeforeRowAdd += (s, e) => e.Cancel = (string)e.Row.Cells[0].Value == "vetoed";
            TreeListRow vetoed = grid.CreateRow();
            vetoed.Cells.Add(new TreeListCell("vetoed"));
            Assert.Equal(-1, grid.Rows.Add(vetoed));
            Assert.Equal(2, grid.Rows.Count);

            TreeListRow first = grid.Rows[0];
            // Only removing the first row is cancelled. The next call removes grid.Rows[1], which
            // is "b", and that leaves just "a".
            grid.BeforeRowRemove += (s, e) => e.Cancel = e.Row == first;
            grid.Rows.Remove(first);
            grid.Rows.Remove(grid.Rows[1]);
            Assert.Equal(new object[] { "a" }, Column(grid.Rows.Cast<TreeListRow>(), 0));

            // A null row is rejected with ArgumentException rather than ignored.
            Assert.Throws<ArgumentException>(() => grid.Rows.Remove(null));
        }

        [Fact]
        public void SortColumnOrdersTopLevelRowsWithEmptyValuesFirstWhenAscending()
        {
            // DBNull in the size column stands for an empty value.
            TreeListView grid = CreateGrid(new object[] { "c", 3 }, new object[] { "n", DBNull.Value }, new object[] { "a", 1 }, new object[] { "b", 2 });
            TreeListColumn size = grid.Columns[1];

            size.SortDirection = SortOrder.Ascending;
            // The sort is applied when SortColumn is assigned, so the same column is assigned
            // again after its direction changes.
            grid.SortColumn = size;
            // Ascending puts the DBNull row first and then sizes 1, 2, 3. Descending gives the
            // exact reverse, with the empty value last.
            Assert.Equal(new object[] { "n", "a", "b", "c" }, Column(grid.Rows.Cast<TreeListRow>(), 0));

            size.SortDirection = SortOrder.Descending;
            grid.SortColumn = size;
            Assert.Equal(new object[] { "c", "b", "a", "n" }, Column(grid.Rows.Cast<TreeListRow>(), 0));
        }

        [Fact]
        public void GroupByColumnsBuildsOneGroupPerValueNestedPerColumn()
        {
            // The rows are x/1, y/1, x/2 and x/1, so the name x has two sizes and the pair x/1
            // occurs twice.
            TreeListView grid = CreateGrid(new object[] { "x", 1 }, new object[] { "y", 1 }, new object[] { "x", 2 }, new object[] { "x", 1 });
            // Grouping is refused while the defaults (tree mode, row headers) are on.
            Assert.Throws<ArgumentException>(() => grid.GroupByColumns(new List<TreeListColumn> { grid.Columns[0] }));

            grid.TreeMode = false;
            grid.ShowRowHeaders = false;
            // Grouping by Name and then Size builds one group per name, with groups per size
            // nested under each.
            grid.GroupByColumns(new List<TreeListColumn> { grid.Columns[0], grid.Columns[1] });

            Assert.True(grid.IsGrouped);
            List<TreeListGroup> top = grid.Groups.Cast<TreeListGroup>().ToList();
            Assert.Equal(new object[] { "x", "y" }, top.Select(g => g.Value).ToArray());
            TreeListGroup x = top[0];
            // Under x the nested groups are its distinct sizes, 1 and 2, one group each. The group
            // for x/1 is one level down and holds both x/1 rows.
            Assert.Equal(new object[] { 1, 2 }, x.Children.Cast<TreeListGroup>().Select(g => g.Value).ToArray());
            TreeListGroup x1 = x.Children[0];
            Assert.Equal(1, x1.Level);
            Assert.Equal(2, x1.Rows.Count);
            Assert.All(x1.Rows.Cast<TreeListRow>(), r => Assert.Same(x1, r.ParentGroup));

            // Passing null ungroups the grid and clears ParentGroup on every row.
            grid.GroupByColumns(null);
            Assert.False(grid.IsGrouped);
            Assert.All(grid.Rows.Cast<TreeListRow>(), r => Assert.Null(r.ParentGroup));
        }
    }
}
