/*
 * Shows one well's table for one feature in a paged, editable grid. The well-and-feature
 * constructor calls LoadData, which takes the caption and columns from ConfigManager and the rows
 * from the data service, then binds the grid at page 1. The toolbar handlers pass their work to
 * the grid, and Save commits the open edit, writes the bound table and then accepts it. The page
 * label is rebuilt after each page move and whenever the grid reports a new total.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using DataCommon;
using DataServer;

namespace DataManager
{
    /// <summary>
    /// Shows one feature table of one well in a paged grid, with Add, Delete and Save.
    /// </summary>
    public partial class frmXData : frmMDI
    {
        private string m_WellName;
        private int m_FeatureID;
        /// <summary>
        /// Null until LoadData runs. With the parameterless constructor it stays null, which the
        /// page-size handler checks.
        /// </summary>
        private DataTable m_DataSource;

        public frmXData()
        {
            InitializeComponent();
        }

        public frmXData(string wellName, int featureID)
            : base(wellName, featureID)
        {
            InitializeComponent();
            m_WellName = wellName;
            m_FeatureID = featureID;
            LoadData();
        }

        public string WellName
        {
            get { return m_WellName; }
        }

        public int FeatureID
        {
            get { return m_FeatureID; }
        }

        /// <summary>
        /// Builds the grid's columns from the feature's configured columns and loads the well's
        /// table into it.
        /// </summary>
        private void LoadData()
        {
            string featureId = m_FeatureID.ToString();
            // The caption is the third '#'-separated field of the feature's config entry. An
            // unknown id gives null there, so the Split throws and the form is not built.
            this.Text = m_WellName + " - " + ConfigManager.CheckFeatureID(featureId).Split('#')[2];
            m_DataSource = DataServiceManager.CreateService().GetData(m_WellName, featureId);

            List<DataColumn> keys = new List<DataColumn>();
            // Columns come only from the feature's configuration, never from the loaded table's
            // schema.
            dgvData.AutoGenerateColumns = false;
            foreach (DataTableColumn column in ConfigManager.GetDataTableColumns(featureId))
            {
                DataGridViewColumn gridColumn;
                if (column.ColumnType == ConfigManager.DBMColumnType.ComboBox)
                {
                    DataGridViewComboBoxColumn comboColumn = new DataGridViewComboBoxColumn();
                    if (column.Values != null)
                    {
                        comboColumn.Items.AddRange(column.Values.ToArray());
                    }
                    gridColumn = comboColumn;
                }
                else if (column.ColumnType == ConfigManager.DBMColumnType.Button)
                {
                    gridColumn = new DataGridViewButtonColumn();
                }
                else
                {
                    gridColumn = new DataGridViewTextBoxColumn();
                }
                gridColumn.Name = column.ColumnName;
                gridColumn.HeaderText = column.ColumnCaption;
                gridColumn.Width = column.ColumnWidth;
                gridColumn.Visible = column.ColumnVisible;
                gridColumn.ReadOnly = column.ColumnIsReadOnly;
                gridColumn.DataPropertyName = column.DataPropertyName;
                // The grid sorts the whole table itself when a header is clicked.
                gridColumn.SortMode = DataGridViewColumnSortMode.Programmatic;
                dgvData.Columns.Add(gridColumn);
                if (column.ColumnPK)
                {
                    // Keys are looked up by bound name in the loaded table, so a name the table
                    // lacks adds null to the list.
                    keys.Add(m_DataSource.Columns[column.DataPropertyName]);
                }
            }
            // The key columns must be known before the data source, which checks them.
            dgvData.TableDataColumn = keys;
            // Starts at the box's preset choice, 100.
            dgvData.PageSize = Convert.ToInt32(tCmbPageSize.Text);
            dgvData.DataSource = m_DataSource;
            dgvData.CurrentPage = 1;
            ShowPageInfo();
        }

        private void ShowPageInfo()
        {
            // Rounds up so a partial page counts: 250 rows at 100 a page gives 2.5, so 3 pages,
            // and an empty table gives 0.
            int pageCount = (int)Math.Ceiling((double)dgvData.TotalRowCount / dgvData.PageSize);
            tLblPage.Text = string.Format(LanguageManager.GetMsgContent("1030"), dgvData.CurrentPage, pageCount, dgvData.TotalRowCount);
        }

        private void dgvData_TotalRowCountChanged(object sender, EventArgs e)
        {
            ShowPageInfo();
        }

        /// <summary>
        /// Virtual so a derived form can replace Add. Grid errors are shown, never rethrown.
        /// </summary>
        protected virtual void tBtnAdd_Click(object sender, EventArgs e)
        {
            try
            {
                dgvData.NewDataViewRow();
            }
            catch (Exception ex)
            {
                // A second new row with the default key values breaks the table's key.
                MessageBox.Show(ex.Message);
            }
        }

        private void tBtnDelete_Click(object sender, EventArgs e)
        {
            dgvData.DeleteDataViewRow();
        }

        private void tBtnSave_Click(object sender, EventArgs e)
        {
            // Commits the cell still being edited into the table, or the save would miss it.
            dgvData.EndEdit();
            DataServiceManager.CreateService().SaveData(m_WellName, m_FeatureID.ToString(), dgvData.DataSource);
            // Runs only if SaveData returns, because an exception skips the accept step and leaves
            // this handler.
            dgvData.AcceptDataSourceChanges();
            ShowPageInfo();
        }

        private void tCmbPageSize_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (m_DataSource == null)
            {
                return;
            }
            dgvData.PageSize = Convert.ToInt32(tCmbPageSize.Text);
            // Back to page 1, as the old page may not exist at the new size: 230 rows on page 5 at
            // 50 a page have no page 5 at 100.
            dgvData.CurrentPage = 1;
            ShowPageInfo();
        }

        /// <summary>
        /// Moves one page back, then rebuilds the label so it shows the new page.
        /// </summary>
        private void tBtnPrev_Click(object sender, EventArgs e)
        {
            dgvData.CurrentPage -= 1;
            ShowPageInfo();
        }

        private void tBtnNext_Click(object sender, EventArgs e)
        {
            dgvData.CurrentPage += 1;
            ShowPageInfo();
        }
    }
}
