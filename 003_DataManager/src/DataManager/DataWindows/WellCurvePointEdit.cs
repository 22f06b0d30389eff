/*
 * Lets the user edit one curve's points in a two-column grid; the points are held in the passed
 * DataRow as a "t,value t,value" string. The constructor builds the grid columns. Load parses the
 * stored string, or fetches it from the data service when the row has none, into a DataTable
 * sorted by coordinate, then hooks change events and validates. Adding and deleting work on that
 * table, and any change sets m_dataChanged. OK rejects duplicate coordinates and an empty curve,
 * then writes points, count, start, end, minvalue and maxvalue back into the same row; export
 * copies the grid to an Excel workbook.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Text;
using System.Windows.Forms;

using DataServer;

namespace DataManager.DataWindows
{
    public partial class WellCurvePointEdit : Form
    {
        private string m_WellId;
        private string m_FeatureId;
        /// <summary>
        /// The caller's curve row; it is read for name, file, points and nullvalue, and on OK it is
        /// written back in place.
        /// </summary>
        private DataRow m_Row;
        /// <summary>
        /// Grid index of the last added row, set by dgvData_RowsAdded during tBtnAdd_Click; it is
        /// -1 until a row has been added.
        /// </summary>
        private int m_NewGridRowIndex = -1;
        private IDataService m_Service;
        /// <summary>
        /// Point table bound to the grid, with double columns "t" and "value"; Load replaces it
        /// with a sorted copy.
        /// </summary>
        private DataTable m_DataSource;

        //行坐标数据是否已更改
        private bool m_dataChanged;

        /// <summary>
        /// The row must hold name, file, points and nullvalue, which are read here and in Load,
        /// plus count, start, end, minvalue and maxvalue, which OK writes.
        /// </summary>
        public WellCurvePointEdit(string wellId, string featureId, DataRow row)
        {
            InitializeComponent();

            DataCommon.LanguageManager.InitializeLanguage(this);

            m_WellId = wellId;
            m_FeatureId = featureId;
            m_Row = row;
            m_Service = DataServiceManager.CreateService();
            // InitDataGrid runs after m_Row is set because the second column's header is the curve
            // name; the columns exist before Load binds the table, and they map to "t" and "value"
            // through DataPropertyName.
            InitDataGrid();
        }

        private void WellCurvePoint_Load(object sender, EventArgs e)
        {
            if (m_DataSource == null)
            {
                m_DataSource = new DataTable();
            }

            DataColumn column = new DataColumn();
            column.ColumnName = "t";
            column.DataType = typeof(double);
            // A coordinate can never be null, and a new row starts at 0.
            column.AllowDBNull = false;
            column.DefaultValue = 0;
            m_DataSource.Columns.Add(column);

            column = new DataColumn();
            column.ColumnName = "value";
            column.DataType = typeof(double);
            // New points start with the curve's null marker as their value, or with no value when
            // nullvalue is DBNull.
            column.DefaultValue = m_Row["nullvalue"];
            m_DataSource.Columns.Add(column);

            string curvePoint;
            if (m_Row["points"] != null && m_Row["points"] != DBNull.Value)
            {
                curvePoint = m_Row["points"].ToString();
            }
            else   //为兼容老数据
            {
                // The points are fetched by well id, feature id, curve name and file.
                curvePoint = m_Service.GetCurvePoints(m_WellId, m_FeatureId, m_Row["name"].ToString(), m_Row["file"].ToString());
            }

            if (!string.IsNullOrEmpty(curvePoint))
            {
                // Pairs are separated by spaces and each pair is "t,value"; the empty entries left
                // by repeated spaces are skipped. For example, "0,1.5  2,3" gives the rows (0,
                // 1.5) and (2, 3), and the columns convert the string parts to double.
                string[] pairs = curvePoint.Split(' ');
                for (int i = 0; i < pairs.Length; i++)
                {
                    if (!string.IsNullOrEmpty(pairs[i]))
                    {
                        string[] values = pairs[i].Split(',');
                        DataRow row = m_DataSource.NewRow();
                        row["t"] = values[0];
                        // A point saved without a value, as on a curve with no null marker, stays
                        // without one.
                        row["value"] = values[1] == "" ? (object)DBNull.Value : values[1];
                        m_DataSource.Rows.Add(row);
                    }
                }
            }

            // The points are put in coordinate order once, here. The grid is not kept sorted:
            // under Mono a sorted grid writes an edited coordinate into every row that the edited
            // row passes on its way to its new place.
            m_DataSource.DefaultView.Sort = m_DataSource.Columns[0].ColumnName; //按坐标升序排序
            // ToTable makes a new table with its rows stored in sorted order, so view row i, table
            // row i and grid row i all match; the new table's DefaultView starts unsorted.
            m_DataSource = m_DataSource.DefaultView.ToTable();

            // The handlers are attached only after the table is filled and replaced, so loading
            // the stored points does not count as a change.
            m_DataSource.RowChanged += new DataRowChangeEventHandler(m_DataSource_RowChanged);
            m_DataSource.RowDeleted += new DataRowChangeEventHandler(m_DataSource_RowDeleted);
            dgvData.DataSource = m_DataSource;

            // Duplicate coordinates already in the stored data are flagged now, and flagging them
            // sets m_dataChanged, so OK has to validate before it closes.
            ValidateData();
        }

        private void m_DataSource_RowDeleted(object sender, DataRowChangeEventArgs e)
        {
            m_dataChanged = true;
        }

        private void m_DataSource_RowChanged(object sender, DataRowChangeEventArgs e)
        {
            m_dataChanged = true;
        }

        private void tBtnAdd_Click(object sender, EventArgs e)
        {
            // The new row's grid index is taken from the grid as it adds the row. This handler
            // is attached only for this one add, to capture that index.
            dgvData.RowsAdded += new DataGridViewRowsAddedEventHandler(dgvData_RowsAdded);
            // Any pending cell edit is committed before the table gets the new row.
            dgvData.EndEdit();
            dgvData.CurrentCell = null;
            DataRow row = m_DataSource.NewRow();
            // The new row takes the column defaults: t is 0 and value is the null marker.
            m_DataSource.Rows.Add(row);
            if (m_NewGridRowIndex >= 0)
            {
                // The current cell moves to the new row's coordinate so the user can type it
                // straight away.
                dgvData.CurrentCell = dgvData.Rows[m_NewGridRowIndex].Cells[0];
            }
            dgvData.RowsAdded -= new DataGridViewRowsAddedEventHandler(dgvData_RowsAdded);
        }

        private void dgvData_RowsAdded(object sender, DataGridViewRowsAddedEventArgs e)
        {
            m_NewGridRowIndex = e.RowIndex;
        }

        //删除点
        private void tBtnDel_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show(DataCommon.LanguageManager.GetMsgContent("1010"), DataCommon.LanguageManager.GetMsgContent("001"), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                this.Cursor = Cursors.WaitCursor;
                try
                {
                    // When no whole row is selected, the row holding the current cell is selected
                    // so that the deletion acts on it.
                    if (dgvData.SelectedRows.Count <= 0 && dgvData.CurrentRow != null)
                    {
                        dgvData.CurrentRow.Selected = true;
                    }

                    // Rows are deleted one at a time because each deletion shrinks SelectedRows.
                    // Deleting the bound rows sets m_dataChanged.
                    while (dgvData.SelectedRows.Count > 0)
                    {
                        ((DataRowView)dgvData.SelectedRows[0].DataBoundItem).Delete();
                    }
                }
                finally
                {
                    this.Cursor = Cursors.Default;
                }
            }
        }

        //导出曲线
        private void tBtnExport_Click(object sender, EventArgs e)
        {
            if (dgvData.Rows.Count > 0)
            {
                // Starts Excel through COM interop; the workbook added below has a single
                // worksheet.
                Microsoft.Office.Interop.Excel.Application app = new Microsoft.Office.Interop.Excel.Application();
                if (app == null)
                {
                    MessageBox.Show(DataCommon.LanguageManager.GetMsgContent("1023"));
                    return;
                }

                string filename = "";
                SaveFileDialog dlgSaveFile = new SaveFileDialog();
                dlgSaveFile.DefaultExt = "xls";
                // The default file name is the second column's header, which is the curve name.
                dlgSaveFile.FileName = dgvData.Columns[1].HeaderText;
                dlgSaveFile.Filter = DataCommon.LanguageManager.GetMsgContent("1022");

                if (dlgSaveFile.ShowDialog() == DialogResult.OK && !string.IsNullOrEmpty(dlgSaveFile.FileName))
                {
                    this.Cursor = Cursors.WaitCursor;
                    filename = dlgSaveFile.FileName;
                    Microsoft.Office.Interop.Excel.Workbooks wbs = app.Workbooks;
                    Microsoft.Office.Interop.Excel.Workbook wb = wbs.Add(Microsoft.Office.Interop.Excel.XlWBATemplate.xlWBATWorksheet);
                    Microsoft.Office.Interop.Excel.Worksheet ws = (Microsoft.Office.Interop.Excel.Worksheet)wb.Worksheets[1];
                    // Row 1 holds the two headers and grid row i goes to sheet row i + 2; DoEvents
                    // lets the window repaint during a long copy.
                    ws.Cells[1, 1] = dgvData.Columns[0].HeaderText;
                    ws.Cells[1, 2] = dgvData.Columns[1].HeaderText;
                    for (int i = 0; i < dgvData.Rows.Count; i++)
                    {
                        ws.Cells[i + 2, 1] = dgvData.Rows[i].Cells[0].Value;
                        ws.Cells[i + 2, 2] = dgvData.Rows[i].Cells[1].Value;
                        System.Windows.Forms.Application.DoEvents();
                    }
                    ws.Columns.EntireColumn.AutoFit();
                    try
                    {
                        wb.Saved = true;
                        wb.SaveAs(filename, Microsoft.Office.Interop.Excel.XlFileFormat.xlAddIn, System.Reflection.Missing.Value, System.Reflection.Missing.Value, System.Reflection.Missing.Value, System.Reflection.Missing.Value, Microsoft.Office.Interop.Excel.XlSaveAsAccessMode.xlNoChange, System.Reflection.Missing.Value, System.Reflection.Missing.Value, System.Reflection.Missing.Value, System.Reflection.Missing.Value, System.Reflection.Missing.Value);
                    }
                    catch (System.Exception ex)
                    {
                        MessageBox.Show(DataCommon.LanguageManager.GetMsgContent("1024") + ex.Message);
                        return;
                    }
                    finally
                    {
                        // Excel is quit and the cursor restored whether or not SaveAs succeeded.
                        app.Quit();
                        GC.Collect();
                        this.Cursor = Cursors.Default;
                    }
                }
            }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // With no change, the form just closes and the row is left untouched.
            if (m_dataChanged)
            {
                // When validation fails, the dialog stays open with the row errors shown and
                // nothing is written.
                if (ValidateData())
                {
                    int nPointCount = m_DataSource.DefaultView.Count;
                    //曲线数据不能为空,否则点击[确定]后保存时会报错
                    if (nPointCount <= 0)
                    {
                        MessageBox.Show(DataCommon.LanguageManager.GetMsgContent("1013"), DataCommon.LanguageManager.GetMsgContent("001"));
                        return;
                    }

                    StringBuilder builder = new StringBuilder();
                    // Sorting by coordinate gives the saved order and the start and end values.
                    // For example, rows (2, 5) and (1, 3) produce "1,3 2,5", count 2, start "1"
                    // and end "2". A point with no value is written as "1,", which Load reads back
                    // as a point with no value.
                    m_DataSource.DefaultView.Sort = m_DataSource.Columns[0].ColumnName; //按自变量排序

                    for (int i = 0; i < nPointCount; i++)
                    {
                        builder.Append(m_DataSource.DefaultView[i][0].ToString() + "," + m_DataSource.DefaultView[i][1].ToString());
                        if (i < nPointCount - 1)
                        {
                            builder.Append(" ");
                        }
                    }
                    //此处row实际上是原datatable中的引用
                    m_Row["points"] = builder.ToString();
                    m_Row["count"] = nPointCount;
                    m_Row["start"] = m_DataSource.DefaultView[0][0].ToString();
                    m_Row["end"] = m_DataSource.DefaultView[nPointCount - 1][0].ToString();
                    // Rows holding the null marker, or no value when the curve has no marker, are
                    // filtered out before sorting by value. If every value is the marker, minvalue
                    // and maxvalue keep their old contents.
                    m_DataSource.DefaultView.RowFilter = m_Row["nullvalue"] == DBNull.Value ? m_DataSource.Columns[1].ColumnName + " IS NOT NULL"
                        : m_DataSource.Columns[1].ColumnName + "<>" + Convert.ToString(m_Row["nullvalue"], System.Globalization.CultureInfo.InvariantCulture);
                    // After filtering, the lowest and highest remaining values become minvalue and
                    // maxvalue; for example, values 3, -999 and 5 with marker -999 give 3 and 5.
                    m_DataSource.DefaultView.Sort = m_DataSource.Columns[1].ColumnName; //按因变量排序
                    if (m_DataSource.DefaultView.Count > 0)
                    {
                        m_Row["minvalue"] = m_DataSource.DefaultView[0][1].ToString();
                        m_Row["maxvalue"] = m_DataSource.DefaultView[m_DataSource.DefaultView.Count - 1][1].ToString();
                    }
                    // Setting DialogResult ends the modal dialog with OK.
                    this.DialogResult = DialogResult.OK;
                }
            }
            else
            {
                Close();
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
        }

        private void InitDataGrid()
        {
            dgvData.RowTemplate.HeaderCell = new DataGridViewRowHeaderCellEx();
            DataGridViewTextBoxColumn dataColumn = new DataGridViewTextBoxColumn();
            dataColumn.HeaderText = DataCommon.LanguageManager.GetMsgContent("1011");
            dataColumn.Width = 115;
            dataColumn.ReadOnly = false;
            dataColumn.Visible = true;
            dataColumn.DataPropertyName = "t";
            dgvData.Columns.Add(dataColumn);

            DataGridViewTextBoxColumn dataColumn1 = new DataGridViewTextBoxColumn();
            dataColumn1.HeaderText = m_Row["name"].ToString();
            dataColumn1.Width = 115;
            dataColumn1.ReadOnly = false;
            dataColumn1.Visible = true;
            dataColumn1.DataPropertyName = "value";
            dgvData.Columns.Add(dataColumn1);
        }

        /// <summary>
        /// Copies every row in view order into an empty clone keyed on the coordinate. ImportRow
        /// throws on a coordinate that is already there, so the second and later rows sharing a
        /// coordinate get a row error while the first stays clean, and rows that pass have earlier
        /// errors cleared. For example, coordinates 0, 1, 1 mark only the third row.
        /// </summary>
        private bool ValidateData()
        {
            bool valid = true;
            int rowError = -1;

            DataTable tempTable = m_DataSource.Clone();
            tempTable.PrimaryKey = new DataColumn[] { tempTable.Columns[0] };
            for (int i = 0; i < m_DataSource.DefaultView.Count; i++)
            {
                DataRow row = m_DataSource.DefaultView[i].Row;
                try
                {
                    tempTable.ImportRow(row);
                    row.RowError = string.Empty;
                }
                catch
                {
                    row.RowError = DataCommon.LanguageManager.GetMsgContent("1014");
                    rowError = i;
                    //数据已更改
                    m_dataChanged = true;
                    valid = false;
                }
            }

            // The grid scrolls to and selects the last row with an error; view index and grid
            // index match because the grid shows the table's default view.
            if (rowError > -1)
            {
                dgvData.FirstDisplayedScrollingRowIndex = rowError;
                dgvData.CurrentCell = dgvData.Rows[rowError].Cells[0];
            }

            return valid;
        }

        /// <summary>
        /// Conversion failures, such as text typed into a double column, appear as the row's error
        /// text instead of the grid's default error dialog.
        /// </summary>
        private void dgvData_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {
            dgvData.Rows[e.RowIndex].ErrorText = e.Exception.Message;
        }
    }
}
