/*
 * Drives the data manager's windows on a temporary work area, using real data written by WorkArea.
 * The covered windows are the navigator's well and type trees, a grid data window, the curve
 * window and its point editor, and the editor's range handling and export. Windows come from
 * MDIFormCreator by well name and data type ID. Saved results are read back through
 * DataServiceManager's service or from the point file itself. Message boxes, the point editor and
 * the save dialog are answered by Ui helpers, which are set up before the click that opens them.
 * Protected mouse handlers are reached by reflection.
 */
using System;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using DataManager;
using DataManager.DataWindows;
using DataServer;
using Xunit;

namespace Tests.DataManager
{
    /// <summary>
    /// One test a window job, through the real classes as the example host joins them.
    /// </summary>
    public class WindowTests
    {
        /// <summary>
        /// This is one GR curve trace: three points from 1800 to 1820, a range of 45 to 88 and a
        /// null marker of -9999. Its points are kept in a file named relative to the well folder.
        /// </summary>
        private const string GrCurve = "<CurveTrace did='1000005' label='' pn='GR'><Item name='GR' count='3' start='1800' end='1820' minvalue='45' maxvalue='88' nullvalue='-9999' form='File'>W1\\W1_GR.txt</Item></CurveTrace>";

        private static void WriteGrCurve(WorkArea area)
        {
            area.WriteWell("W1", GrCurve);
            // The point file has a header line, then depth and value pairs that agree with the
            // trace's count, start, end and range.
            File.WriteAllText(Path.Combine(area.WellFolder("W1"), "W1_GR.txt"), "深度\tGR\r\n1800\t45\r\n1810\t60\r\n1820\t88");
        }

        internal static void Click(TreeView tree, TreeNode node, MouseButtons button)
        {
            // OnNodeMouseClick is protected, so it is invoked by reflection to act like a real
            // click with the given button.
            typeof(TreeView).GetMethod("OnNodeMouseClick", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(tree, new object[] { new TreeNodeMouseClickEventArgs(node, button, 1, 0, 0) });
        }

        [Fact]
        public void NavigatorMarksTheSelectedWellsDataTypes()
        {
            using (WorkArea area = new WorkArea("W1", "W2"))
            using (Form host = new Form())
            {
                // W1 stores the types 1000100 and 1000003. W2 stores none, so the tree marks
                // depend on which well is chosen.
                area.WriteWell("W1", "<SandLayerTrace did='1000100'/><SymbolTrace did='1000003'/>");
                Crownwood.Magic.Controls.TabControl tabs = new Crownwood.Magic.Controls.TabControl();
                XDataTypeCtrl navigator = new XDataTypeCtrl(tabs);
                host.Controls.Add(tabs);
                host.Controls.Add(navigator);
                host.Show();
                TreeView wells = Ui.Find<TreeView>(navigator, "m_DataObjTree");
                TreeView types = Ui.Find<TreeView>(navigator, "m_DataTypeTree");
                Assert.Equal("TestArea", wells.Nodes[0].Text);
                // Under the area root, node 1 is the well list, which holds the wells in the order
                // given to WorkArea.
                TreeNode wellList = wells.Nodes[0].Nodes[1];
                Assert.Equal("井列表", wellList.Text);
                Assert.Equal(new[] { "W1", "W2" }, wellList.Nodes.Cast<TreeNode>().Select(n => n.Text));
                Assert.Equal(new[] { "单井数据", "方案数据" }, types.Nodes.Cast<TreeNode>().Select(n => n.Text));
                // The type tree stays disabled until a well is chosen.
                Assert.False(types.Enabled);

                object changed = null;
                navigator.DataCtrlChange += delegate (object sender) { changed = sender; };
                // A left click on a well raises DataCtrlChange with the well tree as sender, sets
                // CurrentObjName and enables the type tree.
                Click(wells, wellList.Nodes[0], MouseButtons.Left);
                Assert.Same(wells, changed);
                Assert.Equal("W1", navigator.CurrentObjName);
                Assert.True(types.Enabled);
                // The well's stored types are marked with the DATA image.
                Assert.Equal(new[] { 1, 1, 0 }, types.Nodes[0].Nodes.Cast<TreeNode>().Take(3).Select(n => n.ImageIndex));

                // Clicking the first type child raises the event from the type tree and sets
                // CurrentDataTypeID to that type's ID.
                Click(types, types.Nodes[0].Nodes[0], MouseButtons.Left);
                Assert.Same(types, changed);
                Assert.Equal(1000100, navigator.CurrentDataTypeID);

                // With a window of the well open, the close menus raise their events.
                frmMDI window = MDIFormCreator.CreateInstance("W1", 1000100);
                tabs.TabPages.Add(new Crownwood.Magic.Controls.TabPage(window.Text, window));
                object closeWell = null, closeType = null;
                navigator.WellDataCloseChange += delegate (object sender) { closeWell = sender; };
                navigator.DataTypeCloseChange += delegate (object sender) { closeType = sender; };
                // Right clicks record the targets of the close menus: the well node, and the type
                // ID as text.
                Click(wells, wellList.Nodes[0], MouseButtons.Right);
                Click(types, types.Nodes[0].Nodes[0], MouseButtons.Right);
                Assert.Equal("W1", navigator.currCloseWellData.Text);
                Assert.Equal("1000100", navigator.currCloseDataType);
                ((ContextMenuStrip)typeof(XDataTypeCtrl).GetField("contextCloseWellData", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(navigator)).Items[0].PerformClick();
                ((ContextMenuStrip)typeof(XDataTypeCtrl).GetField("contextCloseDataType", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(navigator)).Items[0].PerformClick();
                // The first items of the two private close menus were clicked through reflection.
                // Each click raises its own close event.
                Assert.NotNull(closeWell);
                Assert.NotNull(closeType);
            }
        }

        [Fact]
        public void DataWindowAddsEditsDeletesAndSaves()
        {
            using (WorkArea area = new WorkArea("W1"))
            {
                // Three sand layer rows whose lith values come from the column's combo list.
                area.WriteWell("W1", "<SandLayerTrace did='1000100'><Item t='10' b='12' thickness='2' lith='砂岩' remark='a'/><Item t='20' b='25' thickness='5' lith='泥岩' remark='b'/><Item t='30' b='31' thickness='1' lith='泥岩' remark='c'/></SandLayerTrace>");
                using (frmXData form = (frmXData)MDIFormCreator.CreateInstance("W1", 1000100))
                {
                    form.Show();
                    DataGridViewEx grid = Ui.Find<DataGridViewEx>(form, "dgvData");
                    Assert.Equal(3, grid.Rows.Count);
                    Assert.Equal("顶深", grid.Columns["t"].HeaderText);
                    Assert.True(grid.Columns["thickness"].ReadOnly);
                    Assert.IsType<DataGridViewComboBoxColumn>(grid.Columns["lith"]);

                    grid.Rows[0].Cells["remark"].Value = "edited";
                    // The current cell is on the last row, so the added row appears at index 3.
                    grid.CurrentCell = grid.Rows[2].Cells["t"];
                    Ui.Button(form, "tBtnAdd").PerformClick();
                    Assert.Equal(4, grid.Rows.Count);
                    grid.Rows[3].Cells["t"].Value = 40.0;
                    grid.Rows[3].Cells["b"].Value = 41.0;
                    grid.Rows[3].Cells["remark"].Value = "added";
                    grid.ClearSelection();
                    grid.Rows[1].Selected = true;
                    Ui.ConfirmMessageBox();
                    // This deletes the selected row 1, remark b, which leaves three rows.
                    Ui.Button(form, "tBtnDelete").PerformClick();
                    Assert.Equal(3, grid.Rows.Count);
                    Ui.Button(form, "tBtnSave").PerformClick();
                    Assert.False(grid.DataChanged);
                }
                // The data is read back through a new service after the form is disposed. The
                // order edited, c, added shows that the deleted row is gone and the new row is
                // stored last.
                DataTable saved = DataServiceManager.CreateService().GetData("W1", "1000100");
                Assert.Equal(new[] { "edited", "c", "added" }, saved.Rows.Cast<DataRow>().Select(r => (string)r["remark"]));
            }
        }

        [Fact]
        public void CurveWindowEditsPointsAndSavesThePointFile()
        {
            using (WorkArea area = new WorkArea("W1"))
            {
                WriteGrCurve(area);
                using (frmXData form = (frmXData)MDIFormCreator.CreateInstance("W1", 1000005))
                {
                    // Data type 1000005 gives the curve subclass of frmXData.
                    Assert.IsType<frmXData_Curve>(form);
                    form.Show();
                    DataGridViewEx grid = Ui.Find<DataGridViewEx>(form, "dgvData");
                    grid.CurrentCell = grid.Rows[0].Cells["name"];
                    // The handler is registered before the curve button opens the editor. It adds
                    // a point, sets its value and then its depth, deletes the 1810 point and
                    // presses OK.
                    Ui.WhenShown(f => f is WellCurvePointEdit, f =>
                    {
                        DataGridView points = Ui.Find<DataGridView>(f, "dgvData");
                        Assert.Equal(3, points.Rows.Count);
                        Ui.Button(f, "tBtnAdd").PerformClick();
                        // The freshly added point is the only row whose depth is 0.
                        DataGridViewRow added = points.Rows.Cast<DataGridViewRow>().Single(r => Convert.ToDouble(r.Cells[0].Value) == 0);
                        added.Cells[1].Value = 99.0;
                        added.Cells[0].Value = 1840.0;
                        // Ending both the cell edit and the binding's current edit commits the new
                        // point before OK is pressed.
                        points.EndEdit();
                        f.BindingContext[points.DataSource].EndCurrentEdit();
                        points.ClearSelection();
                        points.Rows.Cast<DataGridViewRow>().Single(r => Convert.ToDouble(r.Cells[0].Value) == 1810).Selected = true;
                        Ui.ConfirmMessageBox();
                        Ui.Button(f, "tBtnDel").PerformClick();
                        Ui.Find<Button>(f, "btnOK").PerformClick();
                    });
                    Ui.Button(form, "tBtnCurve").PerformClick();

                    DataRow row = ((DataRowView)grid.Rows[0].DataBoundItem).Row;
                    // The points come back into the row as space-separated depth,value pairs.
                    // Count 3, end 1840 and the range 45 to 99 are recomputed from them.
                    Assert.Equal("1800,45 1820,88 1840,99", row["points"]);
                    Assert.Equal(new object[] { 3, 1840.0, 45.0, 99.0 }, new object[] { row["count"], row["end"], row["minvalue"], row["maxvalue"] });
                    Ui.Button(form, "tBtnSave").PerformClick();
                }
                // Saving rewrites the point file, and its last line is the added point.
                Assert.Equal("1840\t99", File.ReadAllLines(area.DataPath + "W1/W1_GR.txt").Last());
            }
        }

        [Fact]
        public void PointEditorRangeLeavesOutPointsWithoutAValue()
        {
            using (WorkArea area = new WorkArea("W1"))
            {
                WriteGrCurve(area);
                // The curve row is taken from the service, changed directly, and handed to each
                // editor.
                DataRow row = DataServiceManager.CreateService().GetData("W1", "1000005").Rows[0];
                CultureInfo culture = Thread.CurrentThread.CurrentCulture;
                try
                {
                    // A curve with no null marker, then a marker under a decimal-comma culture.
                    foreach (object nullValue in new object[] { DBNull.Value, -999.25 })
                    {
                        // The first round uses the current culture with no null marker. The second
                        // sets -999.25 under a culture whose decimal separator is a comma, so the
                        // marker must survive number formatting.
                        Thread.CurrentThread.CurrentCulture = nullValue == DBNull.Value ? culture : new CultureInfo("de-DE");
                        row["nullvalue"] = nullValue;
                        // The range and points are cleared so that the editor has to rebuild them
                        // from the file.
                        row["minvalue"] = row["maxvalue"] = 0.0;
                        row["points"] = DBNull.Value;
                        using (WellCurvePointEdit edit = new WellCurvePointEdit("W1", "1000005", row))
                        {
                            edit.Show();
                            // The added point has no value. The count becomes 4, but the range
                            // stays 45 to 88 from the three file points, because the valueless
                            // point is left out.
                            Ui.Button(edit, "tBtnAdd").PerformClick();
                            Ui.Find<Button>(edit, "btnOK").PerformClick();
                        }
                        Assert.Equal(new object[] { 4, 45.0, 88.0 }, new object[] { row["count"], row["minvalue"], row["maxvalue"] });
                        // The added point is read again, with or without a value.
                        using (WellCurvePointEdit edit = new WellCurvePointEdit("W1", "1000005", row))
                        {
                            edit.Show();
                            Assert.Equal(4, Ui.Find<DataGridView>(edit, "dgvData").Rows.Count);
                        }
                    }
                }
                finally
                {
                    // The thread culture is restored even if an assertion fails, so later tests
                    // parse numbers as before.
                    Thread.CurrentThread.CurrentCulture = culture;
                }
            }
        }

        [Fact]
        public void PointEditorExportsThePointsThroughExcel()
        {
            using (WorkArea area = new WorkArea("W1"))
            {
                WriteGrCurve(area);
                DataRow row = DataServiceManager.CreateService().GetData("W1", "1000005").Rows[0];
                string file = Path.Combine(area.Root, "GR.xls");
                using (WellCurvePointEdit edit = new WellCurvePointEdit("W1", "1000005", row))
                {
                    edit.Show();
                    // The save dialog's answer is set up before the export button opens the
                    // dialog.
                    Ui.AnswerSaveDialog(file);
                    Ui.Button(edit, "tBtnExport").PerformClick();
                }
                // Despite its extension, the exported file holds the same tab-separated lines as
                // the point file: the header, then the three points.
                Assert.Equal(new[] { "深度\tGR", "1800\t45", "1810\t60", "1820\t88" }, File.ReadAllLines(file));
            }
        }
    }
}
