/*
 * Tests DataGridViewEx against a DataTable built by Table: four data columns plus an
 * auto-increment serial column, with every row accepted so that each starts as Unchanged. Grid
 * sets key columns, page size, source and page in that order, shows the shared form, then hides
 * the serial column and makes thickness read-only. Tests read the visible page through Tops and
 * inspect the source table directly to see whether actions on a page, filter or sort view land on
 * the right source rows. xUnit makes a new instance per test, so each test gets its own form, and
 * Dispose releases it.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DataManager.DataWindows;
using Xunit;

namespace Tests.DataManager
{
    /// <summary>
    /// The grid's rules: pages, rows reaching the source table, filter and sort copies, key marks.
    /// </summary>
    public class DataGridViewExTests : IDisposable
    {
        /// <summary>
        /// This is the name of the serial column. Every table here has it, and Grid hides it after
        /// binding.
        /// </summary>
        private const string SN = "Jurassic_SingWellData_SN";
        private Form m_form = new Form();

        public void Dispose()
        {
            m_form.Dispose();
        }

        private static DataTable Table(params double[] tops)
        {
            DataTable dt = new DataTable("Item");
            dt.Columns.Add("t", typeof(double));
            dt.Columns.Add("b", typeof(double));
            dt.Columns.Add("thickness", typeof(double));
            dt.Columns.Add("remark", typeof(string));
            // Because of AutoIncrement, Rows.Add with four values fills the serial number itself,
            // starting at 0 in each new table. Two tables made here therefore carry the same
            // serial numbers.
            DataColumn sn = dt.Columns.Add(SN, typeof(long));
            sn.AutoIncrement = true;
            foreach (double top in tops)
            {
                // The bottom is the top plus 1 and the thickness is 1. For example, a top of 2
                // gives the row (2, 3, 1.0, "r2").
                dt.Rows.Add(top, top + 1, 1.0, "r" + top);
            }
            // After this, every row is Unchanged, so any Added or Deleted state seen later comes
            // only from grid actions.
            dt.AcceptChanges();
            return dt;
        }

        private DataGridViewEx Grid(DataTable dt, int pageSize, params string[] keys)
        {
            DataGridViewEx grid = new DataGridViewEx();
            grid.AllowUserToAddRows = false;
            m_form.Controls.Add(grid);
            // Key columns are set before DataSource. DuplicateKeysAreMarked expects the duplicate
            // marks to be present as soon as Grid returns.
            grid.TableDataColumn = keys.Select(k => dt.Columns[k]).ToList();
            grid.PageSize = pageSize;
            grid.DataSource = dt;
            grid.CurrentPage = 1;
            // Columns are only touched after the form is shown, once the grid has built them from
            // the source.
            m_form.Show();
            grid.Columns[SN].Visible = false;
            grid.Columns["thickness"].ReadOnly = true;
            return grid;
        }

        private static double[] Tops(DataGridViewEx grid)
        {
            // This reads t from the displayed rows only, which is the current page when paging is
            // on.
            return grid.Rows.Cast<DataGridViewRow>().Select(r => Convert.ToDouble(r.Cells["t"].Value)).ToArray();
        }

        [Fact]
        public void PagesStayWithinBounds()
        {
            // Five rows at two per page give three pages: rows 1 and 2, rows 3 and 4, and row 5.
            DataGridViewEx grid = Grid(Table(1, 2, 3, 4, 5), 2);
            Assert.Equal(new[] { 1.0, 2.0 }, Tops(grid));
            // Out-of-range pages are clamped: 10 goes to the last page, 3, and -1 goes to 1.
            // TotalRowCount counts the whole source, not one page.
            grid.CurrentPage = 10;
            Assert.Equal(3, grid.CurrentPage);
            Assert.Equal(new[] { 5.0 }, Tops(grid));
            grid.CurrentPage = -1;
            Assert.Equal(1, grid.CurrentPage);
            Assert.Equal(5, grid.TotalRowCount);
        }

        [Fact]
        public void AddedAndDeletedPageRowsReachTheSource()
        {
            DataTable dt = Table(1, 2, 3);
            DataGridViewEx grid = Grid(dt, 2);
            // Page 2 holds only the row with top 3, which is source index 2.
            grid.CurrentPage = 2;
            grid.CurrentCell = grid.Rows[0].Cells["t"];
            // The new row is appended to the source as an Added row at index 3, even though the
            // page shows a single row.
            grid.NewDataViewRow();
            Assert.Equal(4, dt.Rows.Count);
            Assert.Equal(DataRowState.Added, dt.Rows[3].RowState);

            grid.ClearSelection();
            grid.Rows[0].Selected = true;
            Ui.ConfirmMessageBox();
            grid.DeleteDataViewRow();
            // Deleting page row 0 marks source row 2 as Deleted instead of removing it, so the row
            // count still includes it and DataChanged turns true.
            Assert.Equal(DataRowState.Deleted, dt.Rows[2].RowState);
            Assert.True(grid.DataChanged);
        }

        [Fact]
        public void FilterAndSortWorkOnCopiesThatWriteBack()
        {
            DataTable dt = Table(1, 2, 3);
            DataGridViewEx grid = Grid(dt, 10);
            // The filter shows the rows with tops 2 and 3. An edit on the first shown row lands on
            // source index 1, the row with top 2.
            grid.Filter = "t > 1";
            Assert.Equal(new[] { 2.0, 3.0 }, Tops(grid));
            grid.Rows[0].Cells["remark"].Value = "filtered";
            Assert.Equal("filtered", dt.Rows[1]["remark"]);

            grid.Columns["t"].SortMode = DataGridViewColumnSortMode.Programmatic;
            // The protected header click handler is invoked through reflection, after setting
            // Programmatic sort mode, to act like a click on column 0. Starting from ascending
            // order, this gives 3 then 2, with the filter still applied.
            typeof(DataGridView).GetMethod("OnColumnHeaderMouseClick", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(grid, new object[] { new DataGridViewCellMouseEventArgs(0, -1, 0, 0, new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0)) });
            Assert.Equal(new[] { 3.0, 2.0 }, Tops(grid));
            grid.Rows[0].Cells["remark"].Value = "sorted";
            // The first sorted row is the one with top 3, which is source index 2. The count stays
            // at 3, so sorting added no rows to the source.
            Assert.Equal("sorted", dt.Rows[2]["remark"]);
            Assert.Equal(3, dt.Rows.Count);
        }

        [Fact]
        public void DuplicateKeysAreMarked()
        {
            // Top 2 appears twice. Only the later duplicate gets a RowError; the first one stays
            // clean.
            DataTable dt = Table(1, 2, 2);
            DataGridViewEx grid = Grid(dt, 10, "t");
            Assert.Equal("", dt.Rows[1].RowError);
            Assert.NotEqual("", dt.Rows[2].RowError);

            // Setting top 2.0 creates a duplicate and marks it, and changing it to 7.0 clears the
            // mark again, so marks are recomputed on each edit.
            grid.Rows[0].Cells["t"].Value = 2.0;
            Assert.NotEqual("", dt.Rows[0].RowError);
            grid.Rows[0].Cells["t"].Value = 7.0;
            Assert.Equal("", dt.Rows[0].RowError);
        }

        [Fact]
        public void RowsPastedPastThePageEndGoToTheNextPages()
        {
            DataTable dt = Table(1, 2);
            DataGridViewEx grid = Grid(dt, 2);
            grid.CurrentCell = grid.Rows[1].Cells["t"];
            // The three lines hold t, b, an empty thickness and a remark. They go in as new rows
            // after the two existing rows, giving five rows. The grid moves to page 3 at two rows
            // per page, which shows only top 300.
            Clipboard.SetText("100\t101\t\tp1\r\n200\t201\t\tp2\r\n300\t301\t\tp3");
            grid.DataGirdViewCellPaste();
            Assert.Equal(3, grid.CurrentPage);
            Assert.Equal(new[] { 300.0 }, Tops(grid));
            grid.Rows[0].Cells["remark"].Value = "edited";
            // The edit made on page 3 reaches source row 4, replacing p3.
            Assert.Equal(new[] { "r1", "r2", "p1", "p2", "edited" }, dt.Rows.Cast<DataRow>().Select(r => (string)r["remark"]));
        }

        [Fact]
        public void WithoutPagingAcceptedChangesStayShown()
        {
            // A page size of 0 turns paging off. Accepting the changes must leave both rows
            // displayed.
            DataGridViewEx grid = Grid(Table(1, 2), 0);
            grid.AcceptDataSourceChanges();
            Assert.Equal(new[] { 1.0, 2.0 }, Tops(grid));
        }

        [Fact]
        public void ClearedGridTakesAnImportAsItsTable()
        {
            DataGridViewEx grid = Grid(Table(1), 10);
            // With the source cleared, the imported table becomes the grid's source: both rows
            // show, and DataSource holds two rows.
            grid.DataSource = null;
            Assert.Empty(grid.Rows);
            Assert.True(grid.ImportDataTableRows(Table(5, 6)));
            Assert.Equal(new[] { 5.0, 6.0 }, Tops(grid));
            Assert.Equal(2, grid.DataSource.Rows.Count);
        }

        [Fact]
        public void PastedRowsGetTheirThickness()
        {
            DataTable dt = Table(1);
            DataGridViewEx grid = Grid(dt, 10);
            grid.CurrentCell = grid.Rows[0].Cells["t"];
            // The empty thickness is filled as bottom minus top: 105 - 100 = 5 and 210 - 200 = 10.
            Clipboard.SetText("100\t105\t\tp1\r\n200\t210\t\tp2");
            grid.DataGirdViewCellPaste();
            Assert.Equal(new[] { 1.0, 100.0, 200.0 }, dt.Rows.Cast<DataRow>().Select(r => (double)r["t"]));
            Assert.Equal(new[] { 5.0, 10.0 }, dt.Rows.Cast<DataRow>().Skip(1).Select(r => (double)r["thickness"]));
            Assert.Equal("p2", dt.Rows[2]["remark"]);
        }

        [Fact]
        public void ImportedRowsGetFreshSerialNumbers()
        {
            DataTable dt = Table(1, 2);
            DataGridViewEx grid = Grid(dt, 10);
            // Both tables number their rows 0 and 1. Four distinct serial numbers afterwards show
            // that the imported rows were renumbered. The tops are sorted before comparing, so
            // where the imported rows land is not pinned.
            Assert.True(grid.ImportDataTableRows(Table(5, 6)));
            Assert.Equal(new[] { 1.0, 2.0, 5.0, 6.0 }, dt.Rows.Cast<DataRow>().Select(r => (double)r["t"]).OrderBy(t => t));
            Assert.Equal(4, dt.Rows.Cast<DataRow>().Select(r => r[SN]).Distinct().Count());
            Assert.Equal(4, grid.TotalRowCount);
            Assert.True(grid.DataChanged);
        }

        [Fact]
        public void NullValueBecomesTheCurveColumnsDefault()
        {
            DataTable dt = Table(1);
            DataGridViewEx grid = Grid(dt, 10);
            grid.SetNullValue(-999);
            // The first and the last column keep their defaults.
            Assert.Equal(DBNull.Value, dt.Columns["t"].DefaultValue);
            Assert.Equal(DBNull.Value, dt.Columns[SN].DefaultValue);
            // The value is converted to each column's type: the double columns get -999.0 and the
            // string column gets the text "-999".
            Assert.Equal(new object[] { -999.0, -999.0, "-999" }, new[] { dt.Columns["b"].DefaultValue, dt.Columns["thickness"].DefaultValue, dt.Columns["remark"].DefaultValue });
            grid.CurrentCell = grid.Rows[0].Cells["t"];
            // A row added afterwards takes the new default, so its b is -999.0 rather than the top
            // plus 1.
            grid.NewDataViewRow();
            Assert.Equal(-999.0, dt.Rows[1]["b"]);
        }
    }
}
