/*
 * Pages a DataTable inside a DataGridView and carries grid edits back to the table. Three tables
 * take part: the full source table, a working view (the source itself, or a sorted or filtered
 * copy of it) and a page table that holds one page of view rows and is the table bound to the
 * grid. Adds, edits and deletes on the page table are pushed into the view and the source by the
 * page table's row events; an added row is placed by its position and other rows are matched on
 * the Jurassic_SingWellData_SN column. A check table keyed on the caller's primary-key columns
 * finds rows with duplicate keys and stores the error text in RowError. Set TableDataColumn before
 * DataSource, then set PageSize and CurrentPage, because the grid is bound to the whole view until
 * a page is shown.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using System.Data;
using DataCommon;
using System.Drawing;

namespace DataManager.DataWindows
{
    public class DataGridViewEx : DataGridView
    {
        private IContainer components;
        /// <summary>
        /// One-based index of the page on screen; only the CurrentPage setter and the paste
        /// overflow step change it.
        /// </summary>
        private int _currentPage = 1;
        private DataTable _dataSource;
        /// <summary>
        /// Rows that paging runs over: the source table itself, or a copy built from its filtered
        /// or sorted DefaultView, in which case changes must also be written to _dataSource.
        /// </summary>
        private DataTable _viewDT;    //分页显示的数据集
        private int _pageSize;        //每页记录
        /// <summary>
        /// Structural clone of the view that holds only the current page's rows; the grid is bound
        /// to it once a page has been shown.
        /// </summary>
        private DataTable _pageDT;    //每页显示的数据集
        public DataTable _deletedDT;       //删除的数据集
        private List<DataColumn> PKColumns;   //主键列       
        /// <summary>
        /// Copy of the source whose PrimaryKey is built from PKColumns; importing a row that
        /// repeats a key throws, and that message becomes the row's error text.
        /// </summary>
        public DataTable _checkTable;         //主键验证数据集
        /// <summary>
        /// Set by every edit, insert, delete and paste path; cleared only through the DataChanged
        /// setter or AcceptDataSourceChanges.
        /// </summary>
        private bool m_dataChanged = false;   //数据是否更改       
        /// <summary>
        /// Raised after inserts and deletes so the owner can re-read TotalRowCount; bulk inserts
        /// detach it and raise it once at the end.
        /// </summary>
        private EventHandler _totalRowCountChanged;       //总数改变事件
        public event EventHandler TotalRowCountChanged      //公开总数改变事件处理程序
        {
            add { _totalRowCountChanged += value; }
            remove { _totalRowCountChanged -= value; }
        }
        /// <summary>
        /// One flag shared by all columns; it flips on every header click, so the first click on
        /// any column sorts descending.
        /// </summary>
        private bool AccordingOrder = false;       //默认点击后的排序
        /// <summary>
        /// Cell value captured at edit start, compared at edit end to tell a real change from an
        /// unchanged edit.
        /// </summary>
        private object cellTempValue;

        //单元格按钮触发事件
        public delegate void EventHandButtonCellClick(DataRow row, DataGridViewRow gridRow);
        /// <summary>
        /// Receives clicks on button-column cells together with the page-table DataRow behind the
        /// clicked grid row.
        /// </summary>
        private EventHandButtonCellClick EventCell;
        public event EventHandButtonCellClick ButtonCellClick
        {
            add { EventCell += value; }
            remove { EventCell -= value; }
        }

        /// <summary>
        /// Every handler is attached here, so the paste, delete, copy and error behaviour below is
        /// active on every instance.
        /// </summary>
        public DataGridViewEx() : base()
        {
            InitializeComponent();
            this.RowTemplate.HeaderCell = new DataGridViewRowHeaderCellEx();
            this.DataError += new DataGridViewDataErrorEventHandler(DataGridViewEx_DataError);
            this.CellBeginEdit += new DataGridViewCellCancelEventHandler(DataGridViewEx_CellBeginEdit);
            this.CellEndEdit += new DataGridViewCellEventHandler(DataGridViewEx_CellEndEdit);
            this.KeyDown += new KeyEventHandler(DataGridViewEx_KeyDown);
            this.CellMouseClick += new DataGridViewCellMouseEventHandler(DataGridViewEx_CellMouseClick);
            this.ColumnHeaderMouseClick += new DataGridViewCellMouseEventHandler(DataGridViewEx_ColumnHeaderMouseClick);
            this.CellValueChanged += new DataGridViewCellEventHandler(DataGridViewEx_CellValueChanged);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new Container();
        }

        /// <summary>
        /// Write-only; the columns are matched by ColumnName against the source table, and
        /// InitCheckTableCloumns only builds the check table when this has been set first.
        /// </summary>
        public List<DataColumn> TableDataColumn
        {
            set { this.PKColumns = value; }
        }
        /// <summary>
        /// Setting a table resets the view to the whole table, rebuilds the page, deleted and check
        /// tables and binds the grid to every row; paging starts when CurrentPage is set.
        /// </summary>
        public DataTable DataSource
        {
            get { return this._dataSource; }
            set
            {
                _dataSource = value;
                this._viewDT = _dataSource;
                if (this._viewDT == null)
                {
                    // No source clears the grid and drops the page.
                    this._pageDT = null;
                    base.DataSource = null;
                    return;
                }
                // Clone copies the schema only, so the page table starts empty and is filled by
                // ShowPageData.
                this._pageDT = _viewDT.Clone();
                this._deletedDT = _viewDT.Clone();
                this.InitCheckTableCloumns();

                // These handlers sit on the page table only, so grid edits reach the view and the
                // source through them.
                this._pageDT.RowChanged += new DataRowChangeEventHandler(_pageDT_RowChanged);
                this._pageDT.RowDeleting += new DataRowChangeEventHandler(_pageDT_RowDeleting);
                this._pageDT.RowDeleted += new DataRowChangeEventHandler(_pageDT_RowDeleted);
                
                // The whole view stays bound until CurrentPage is set with PageSize above zero,
                // which rebinds the grid to _pageDT.
                base.DataSource = this._viewDT.DefaultView;
            }
        }
        /// <summary>
        /// Zero turns paging off: the CurrentPage setter then neither changes the page nor redraws.
        /// A new size takes effect at the next CurrentPage set.
        /// </summary>
        public int PageSize
        {
            get { return this._pageSize; }
            set
            {
                if (value < 0)
                {
                    this._pageSize = 0;
                }
                else
                {
                    this._pageSize = value;
                }
            }
        }
        /// <summary>
        /// Clamps the value into range and redraws the page; without a view or with PageSize zero
        /// the set is ignored and the old value kept.
        /// </summary>
        public int CurrentPage
        {
            get { return _currentPage; }
            set
            {
                if (this._viewDT != null && this._pageSize > 0)
                {
                    if (value <= 1)
                    {
                        this._currentPage = 1;
                    }
                    else
                    {
                        // Example: 45 visible rows and PageSize 20 give Ceiling(2.25) = 3, so
                        // asking for page 5 shows page 3.
                        int maxPage = Convert.ToInt32(Math.Ceiling((double)this._viewDT.DefaultView.Count / this._pageSize));
                        this._currentPage = value > maxPage ? maxPage : value;
                    }
                    // Runs even when the value does not change, so assigning CurrentPage to itself
                    // is how other methods rebuild the page.
                    this.ShowPageData(_currentPage);
                }

            }
        }
        /// <summary>
        /// Counts the view's DefaultView, that is the rows that pass the filter, not the rows of
        /// the source table.
        /// </summary>
        public int TotalRowCount
        {
            get
            {
                if (_viewDT == null) return 0;
                return _viewDT.DefaultView.Count;
            }
        }
        public bool DataChanged
        {
            get { return m_dataChanged; }
            set { this.m_dataChanged = value; }
        }

        /// <summary>
        /// Applies a RowFilter expression to the source's DefaultView and rebuilds the view; it
        /// needs DataSource to be set.
        /// </summary>
        public string Filter
        {
            get
            {
                return _dataSource.DefaultView.RowFilter;
            }
            set
            {
                _dataSource.DefaultView.RowFilter = value;
                if (string.IsNullOrEmpty(value)) _viewDT = _dataSource;
                else
                {
                    // A non-empty filter turns the view into a copy of the matching rows, so the
                    // change paths must mirror edits into _dataSource by serial number.
                    _viewDT = _dataSource.Clone();
                    for (int i = 0; i < _dataSource.DefaultView.Count; i++) _viewDT.ImportRow(_dataSource.DefaultView[i].Row);
                }
                // Page 1 is shown again because the old page number may lie past the end of the
                // filtered view.
                this.CurrentPage = 1;
            }
        }

        /// <summary>
        /// 更新每页的行数据
        /// </summary>
        /// <param name="page">页码</param>
        private void ShowPageData(int page)
        {
            // Example: page 3 with PageSize 20 and 45 rows gives start 40 and end 45, so the last
            // page holds 5 rows.
            int start = (page - 1) * this._pageSize;
            int end = start + this._pageSize < _viewDT.DefaultView.Count ? start + this._pageSize : _viewDT.DefaultView.Count;
            this._pageDT.Rows.Clear();
            // RowChanged is detached while rows are imported so that loading a page is not handled
            // as user edits that would be written back into the view.
            this._pageDT.RowChanged -= new DataRowChangeEventHandler(_pageDT_RowChanged);
            for (int i = start; i < end; i++)
            {
                this._pageDT.ImportRow(this._viewDT.DefaultView[i].Row);
            }
            this._pageDT.RowChanged+=new DataRowChangeEventHandler(_pageDT_RowChanged);
            // Rebinding the grid to the page table replaces whatever was bound before, including
            // the whole-view binding set by DataSource.
            base.DataSource = this._pageDT;
        }
        private void _pageDT_RowChanged(object sender, DataRowChangeEventArgs e)
        {
            // Converts the row's page position to a view position: row 5 of page 3 with PageSize
            // 20 is view row 45.
            int viewdataRowIndex = this._pageDT.Rows.IndexOf(e.Row) + (_currentPage - 1) * this._pageSize;
            if (this._viewDT.DefaultView.Count > viewdataRowIndex)
            {
                // View positions follow the DefaultView order, so the position is turned into an
                // index in the view's Rows collection. A position at or past the DefaultView count
                // is kept as it is, which puts an added row at the end.
                viewdataRowIndex = this._viewDT.Rows.IndexOf(this._viewDT.DefaultView[viewdataRowIndex].Row);
            }
            // Both change paths assume the page row has a Jurassic_SingWellData_SN column; the key
            // goes unquoted into Select expressions.
            string key = e.Row["Jurassic_SingWellData_SN"].ToString();
            switch (e.Action)
            {
                case DataRowAction.Add:
                    {
                        // The added page row is copied into a new view row by column index, which
                        // works because the page table is a clone of the view.
                        DataRow dr = this._viewDT.NewRow();
                        for (int col = 0; col < this._viewDT.Columns.Count; col++)
                        {
                            dr[col] = e.Row[col];
                        }
                        // InsertAt places the copy at the mapped position, so a row inserted in
                        // the middle of a page stays in the same place when the page is rebuilt.
                        this._viewDT.Rows.InsertAt(dr, viewdataRowIndex);                 
                        // A filtered or sorted view is a copy, so the row is also imported into
                        // the source table; there it is appended rather than placed by position.
                        if (this._viewDT != this._dataSource) this._dataSource.ImportRow(e.Row);
                    }
                    break;
                case DataRowAction.Change:
                    {
                        for (int col = 0; col < this._viewDT.Columns.Count; col++)
                        {
                            this._viewDT.Rows[viewdataRowIndex][col] = e.Row[col];
                        }
                        if (this._viewDT != this._dataSource)
                        {
                            // The source row is found by serial number, and only the first match
                            // is updated.
                            DataRow[] drs = _dataSource.Select("Jurassic_SingWellData_SN = " + key);
                            if (drs.Length > 0)
                            {
                                for (int col = 0; col < this._dataSource.Columns.Count; col++)
                                {
                                    drs[0][col] = e.Row[col];
                                }
                            }
                        }

                    }
                    break;
            }
            // The row's key is re-checked against _checkTable after every add or change, so fixing
            // a duplicate clears its error text.
            string newRowError = this.CheckRowErrorState(viewdataRowIndex);
            // Error text is written only when it differs, and it goes to the view row, the page
            // row and the matching source row so that every table agrees.
            if (this._viewDT.Rows[viewdataRowIndex].RowError != newRowError)
            {
                this._viewDT.Rows[viewdataRowIndex].RowError = newRowError;
                e.Row.RowError = newRowError;
                if (this._viewDT != this._dataSource)
                {
                    DataRow[] drs = _dataSource.Select("Jurassic_SingWellData_SN = " + key);
                    if (drs.Length > 0)
                    {
                        drs[0].RowError = newRowError;
                    }
                }
            }

            this.m_dataChanged = true;
            // Only adds raise the count event; a change to cell values leaves the total as it is.
            if (e.Action == DataRowAction.Add && this._totalRowCountChanged != null)
            {
                _totalRowCountChanged(sender, e);
            }
        }

        /// <summary>
        /// Minus one means no delete is pending; RowDeleting stores the key here because a deleted
        /// row's current values can no longer be read in RowDeleted.
        /// </summary>
        private int _deletedSN = -1;
        private void _pageDT_RowDeleting(object sender, DataRowChangeEventArgs e)
        {            
            this._deletedSN = Convert.ToInt32(e.Row["Jurassic_SingWellData_SN"]);
        }
        private void _pageDT_RowDeleted(object sender, DataRowChangeEventArgs e)
        {
            // The delete is replayed on the view and the source by serial number, since the page
            // position of the removed row is lost by now.
            string key = this._deletedSN.ToString();
            string deltedRowError = string.Empty;
            #region 删除行

            DataRow[] drs = _viewDT.Select("Jurassic_SingWellData_SN = " + key);
            if (drs.Length > 0)
            {
                deltedRowError = drs[0].RowError;
                drs[0].Delete();
            }

            if (this._viewDT != this._dataSource)
            {
                drs = this._dataSource.Select("Jurassic_SingWellData_SN = " + key);
                if (drs.Length > 0) drs[0].Delete();
            }

            #endregion 

            #region 清空主键验证列
            // A row with error text is one whose import into _checkTable failed, so only
            // error-free rows have a check entry to remove.
            if (string.IsNullOrEmpty(deltedRowError) && !string.IsNullOrEmpty(key))
            {
                DataView dv = _checkTable.DefaultView;
                // The check table is searched by serial number, not by the primary key, so the
                // view is sorted on that column before Find.
                dv.Sort = "Jurassic_SingWellData_SN";
                int index = dv.Find(key);
                if (index >= 0)
                {
                    DataRow dr = dv[index].Row;
                    if (dr != null)
                    {
                        _checkTable.Rows.Remove(dr);
                    }
                }
            }
            #endregion
            this.m_dataChanged = true;
        }


        /// <summary>
        /// Does not redraw; it only raises the count event with null arguments so the owner can
        /// update its totals.
        /// </summary>
        public void RefreshGridData()
        {
            if (_pageDT == null) return;         
            if (this._totalRowCountChanged != null)
            {
                this._totalRowCountChanged(this, null);
            }
        }
        /// <summary>
        /// Left empty so the base method does not run, which means handlers of the grid's Sorted
        /// event are not called.
        /// </summary>
        protected override void OnSorted(EventArgs e)   //排序
        {
        }


        //------------dataview的排序，自定义
        private void DataGridViewEx_ColumnHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {

            int columnIndex = e.ColumnIndex;
            DataGridViewColumn dgvColumn = this.Columns[columnIndex];
            if (dgvColumn == null)
                return;
            if (dgvColumn.SortMode != DataGridViewColumnSortMode.Programmatic)
                return;


            #region 首次点击单击自定义的 排序按钮 编辑
            // Runs only for Programmatic columns; other sort modes leave the header click to the
            // grid.
            string order = "asc";
            if (AccordingOrder == true)
            {
                order = "asc";
                AccordingOrder = false;
                dgvColumn.HeaderCell.SortGlyphDirection = SortOrder.Ascending;
            }
            else
            {
                order = "desc";
                AccordingOrder = true;
                dgvColumn.HeaderCell.SortGlyphDirection = SortOrder.Descending;
            }
            #endregion

            string sortName = dgvColumn.DataPropertyName + " " + order;

            // The sort is applied to the source's DefaultView, so an active RowFilter stays in
            // force and the view copy keeps only the filtered rows, in the new order.
            this._dataSource.DefaultView.Sort = sortName;
            // After any header sort the view is a copy, so later edits are written to the source
            // by serial number.
            this._viewDT = _dataSource.Clone();
            for (int i = 0; i < _dataSource.DefaultView.Count; i++) _viewDT.ImportRow(_dataSource.DefaultView[i].Row);

            //强制刷新
            this.CurrentPage = this.CurrentPage;               
            // The glyph is set again after the page has been rebound by the CurrentPage assignment
            // above.
            if (order == "asc") dgvColumn.HeaderCell.SortGlyphDirection = SortOrder.Ascending;
            else dgvColumn.HeaderCell.SortGlyphDirection = SortOrder.Descending;
        }



        /// <summary>
        /// DGView中添加新行
        /// </summary>
        public void NewDataViewRow()
        {
            // The new row goes into the page table, and RowChanged carries it into the view at the
            // matching position.
            if (_pageDT == null) return ;           
            
            // The new row goes just below the selected row or cell; with nothing selected it goes
            // at the top.
            int index = 1;
            // Only a single whole-row selection counts here; more than one selected row falls
            // through to the first selected cell.
            if (SelectedRows.Count == 1)
            {
                index = index + SelectedRows[0].Index;
                DataRow dr = _pageDT.NewRow();
                _pageDT.Rows.InsertAt(dr, index);
            }
            else if (SelectedCells.Count >= 1)
            {
                index = index + SelectedCells[0].RowIndex;
                DataRow dr = _pageDT.NewRow();
                _pageDT.Rows.InsertAt(dr, index);
            }
            else
            {
                index = 0;
                DataRow dr = _pageDT.NewRow();
                _pageDT.Rows.InsertAt(dr, index);
            }

            //处理换页
            if (index >= this.PageSize)
            {
                // Example: PageSize 20 with row 19 selected gives index 20, which maps to the
                // first view row of the next page, so that page is opened and its row 0 selected.
                index = 0;
                this.CurrentPage += 1;
                if (this._totalRowCountChanged != null)
                {
                    this._totalRowCountChanged(this, null);
                }
            }

            this.CurrentCell = this.Rows[index].Cells[0];
            this.CurrentCell.Selected = true;
            this.Focus();
        }

        /// <summary>
        /// Appends every row of dt through the page table and returns false only for null input;
        /// values are copied by column position, so dt must have the same column order.
        /// </summary>
        public bool ImportDataTableRows(DataTable dt)
        {
            if (dt == null) return false;

            // With no data source yet, an empty copy of the imported table becomes the data
            // source, and the rows reach it through the page.
            if (this._viewDT == null)
            {
                // DataSource expects rows to arrive through the page table, which it creates
                // empty.
                this.DataSource = dt.Clone();
            }

            // The count event is detached so each added row does not raise it; it is restored and
            // raised once after the loop.
            EventHandler _eventHandler = _totalRowCountChanged;
            _totalRowCountChanged = null;
            foreach (DataRow row in dt.Rows)
            {
                DataRow newRow = this._pageDT.NewRow();
                for (int col = 0; col < this._pageDT.Columns.Count; col++)
                {
                    // Auto-increment columns are skipped so the page table generates their values
                    // instead of repeating the imported ones.
                    if (!this._pageDT.Columns[col].AutoIncrement)
                    {
                        newRow[col] = row[col];
                    }
                }
                // Each Add fires RowChanged, which inserts the row into the view right after the
                // rows of the current page.
                this._pageDT.Rows.Add(newRow);
            }
            _totalRowCountChanged = _eventHandler;
            if (this._totalRowCountChanged != null)
            {
                this._totalRowCountChanged(this,null);
            }
          
            this.m_dataChanged = true;
            return true;
        }

        /// <summary>
        /// DGView中删除行           
        /// </summary>
        public void DeleteDataViewRow()
        {
            // Only whole-row selections are deleted; selected cells alone do nothing.
            if (this.SelectedRows.Count == 0) return;
            string str_Message = LanguageManager.GetMsgContent("1003");
            // Both strings come from LanguageManager by message code; only OK goes on to delete.
            DialogResult dr = MessageBox.Show(str_Message, LanguageManager.GetMsgContent("001"), MessageBoxButtons.OKCancel, MessageBoxIcon.Question);
            if (dr == DialogResult.OK)
            {
                // Deleting the bound page row removes the grid row, and the RowDeleting and
                // RowDeleted handlers carry the deletion to the view and full table.
                foreach (DataGridViewRow row in SelectedRows)
                {
                    ((DataRowView)row.DataBoundItem).Delete();
                 }
                // Raises the count event once after all selected rows are gone.
                this.RefreshGridData();
            }            
        }

        #region 表格事件处理
        /// <summary>
        /// Commit errors go into the row error text and leave-control errors into a message box;
        /// any other error sets localized text on the row and the cell.
        /// </summary>
        private void DataGridViewEx_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {
            // Cancel is set to false here so the grid does not keep the failed edit open.
            if (e.Context == DataGridViewDataErrorContexts.Commit)
            {
                this.Rows[e.RowIndex].ErrorText = e.Exception.Message;
                e.Cancel = false; // 得等到用户输入或修改后，才能取消. 

            }
            else if (e.Context == DataGridViewDataErrorContexts.LeaveControl)
            {
                MessageBox.Show(e.Exception.Message);// 当去另一单元格时，直接弹出对话框，提示用户.
                e.Cancel = false; // 得等到用户输入或修改后，才能取消.
            }
            else
            {
                //去掉不必要的异常提示
                if (!string.IsNullOrEmpty(e.Exception.ToString()))
                {
                    // Combo-box cells get localized text on both the row and the cell instead of
                    // the raw exception message.
                    if (this.Columns[e.ColumnIndex].GetType() == typeof(DataGridViewComboBoxColumn))   //如果下拉列表不为空时，对其进行判断
                    {
                        this.Rows[e.RowIndex].ErrorText = LanguageManager.GetMsgContent("1004");
                        this.Rows[e.RowIndex].Cells[e.ColumnIndex].ErrorText = LanguageManager.GetMsgContent("1005");
                        return;
                    }
                    this.Rows[e.RowIndex].ErrorText = LanguageManager.GetMsgContent("1006");
                    this.Rows[e.RowIndex].Cells[e.ColumnIndex].ErrorText = e.Exception.Message;

                }
                else
                {
                    //处理下拉列表
                    if (this.Columns[e.ColumnIndex].GetType() == typeof(DataGridViewComboBoxColumn))
                    {
                        // In this branch a combo-box cell has its value cleared to an empty
                        // string.
                        this.Rows[e.RowIndex].Cells[e.ColumnIndex].Value = string.Empty;
                    }
                }

            }

        }
        /// <summary>
        /// The value is stored so that CellEndEdit can tell a real change from an unchanged edit.
        /// </summary>
        private void DataGridViewEx_CellBeginEdit(object sender, DataGridViewCellCancelEventArgs e)
        {

            this.cellTempValue = this.Rows[e.RowIndex].Cells[e.ColumnIndex].Value;

        }
        private void DataGridViewEx_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            // An unchanged edit leaves DataChanged and any error text as they were.
            if (object.Equals(this.cellTempValue, this.Rows[e.RowIndex].Cells[e.ColumnIndex].Value))
            {
                return;
            }
            this.m_dataChanged = true;
            //清除单元格DataErrorText的值
            this.Rows[e.RowIndex].ErrorText = string.Empty;
            this.Rows[e.RowIndex].Cells[e.ColumnIndex].ErrorText = string.Empty;
        }


        //主键是否出错
        /// <returns>构造字段成功，true；主键值重复，错误数据行被构造，返回false.</returns>
        public bool InitCheckTableCloumns()
        {
            // Returns true when no check table can be built; otherwise rebuilds _checkTable from
            // the source's visible rows and returns false if any of them repeats a primary key.
            bool bret = true;
            if (this.PKColumns == null || this._dataSource == null) return bret;
            // The check table is rebuilt from scratch on each call, so old entries never outlive a
            // reload.
            _checkTable = _dataSource.Clone();

            int columnCount = this.PKColumns.Count;
            if (columnCount < 1) return bret;
            DataColumn[] dcs = new DataColumn[columnCount];
            for (int i = 0; i < columnCount; i++)
            {
                dcs[i] = _checkTable.Columns[PKColumns[i].ColumnName];
            }
            // With PrimaryKey set, ImportRow throws on a repeated key; for example, of two rows
            // with equal key values the first is accepted and the second gets the error.
            _checkTable.PrimaryKey = dcs;
            
            for (int i = 0; i < this._dataSource.DefaultView.Count; i++)
            {
                try
                {
                    // Rows are taken from the source's DefaultView, so rows hidden by the
                    // RowFilter are not checked.
                    _checkTable.ImportRow(this._dataSource.DefaultView[i].Row);
                }
                catch (Exception ex)
                {
                    // The exception text becomes the RowError of the source row and of its copy in
                    // the view.
                    this._dataSource.DefaultView[i].Row.RowError = ex.Message;
                    if (this._viewDT != this._dataSource)
                    {
                        DataRow[] drs = _viewDT.Select("Jurassic_SingWellData_SN = " + this._dataSource.DefaultView[i]["Jurassic_SingWellData_SN"].ToString());
                        if (drs.Length > 0)
                        {
                            drs[0].RowError = ex.Message;
                        }
                    }
                    bret = false;//有Catch异常时，即出现重复主键。
                    continue;
                }
                // A row that now imports without trouble has any earlier duplicate error cleared
                // in both tables.
                if (!string.IsNullOrEmpty(this._dataSource.DefaultView[i].Row.RowError))//两个导入正常的主键。
                {
                    this._dataSource.DefaultView[i].Row.RowError = string.Empty;
                    if (this._viewDT != this._dataSource)
                    {
                        DataRow[] drs = _viewDT.Select("Jurassic_SingWellData_SN = " + this._dataSource.DefaultView[i]["Jurassic_SingWellData_SN"].ToString());
                        if (drs.Length > 0)
                        {
                            drs[0].RowError = string.Empty;
                        }
                    }
                }
            }

            return bret;           
        }

        /// <summary>
        /// Returns the duplicate-key message for the view row at the given Rows index, or an empty
        /// string when the row is unique or no check table exists.
        /// </summary>
        private string CheckRowErrorState(int index)
        {
            if (_checkTable == null) return string.Empty ;
            if (this.PKColumns.Count < 1) return string.Empty;

            // The row's old check entry is removed by serial number before its current values are
            // imported, so a row is never reported as a duplicate of itself.
            string key = this._viewDT.Rows[index]["Jurassic_SingWellData_SN"].ToString();
            if (!string.IsNullOrEmpty(key))
            {
                DataView dv = _checkTable.DefaultView;
                dv.Sort = "Jurassic_SingWellData_SN";
                int idIndex = dv.Find(key);
                if (idIndex > -1)
                {
                    DataRow dr = dv[idIndex].Row;
                    if (dr != null)
                    {
                        _checkTable.Rows.Remove(dr);
                    }
                }
            }
            // The row stays in _checkTable when the import succeeds, so later rows are checked
            // against it.
            try
            {
                _checkTable.ImportRow(this._viewDT.Rows[index]);              
            }
            catch (Exception ex)
            {
                return ex.Message;              
            }
            return string.Empty;
        }
        /// <summary>
        /// Rebuilds the duplicate check and redraws the current page; use it after setting
        /// TableDataColumn once DataSource is already set.
        /// </summary>
        public void RefreshRowErrorState()
        {
            this.InitCheckTableCloumns();
            this.CurrentPage = _currentPage;
        }

        /// <summary>
        /// Delete asks to delete the selected rows, Ctrl+V pastes through DataGirdViewCellPaste and
        /// Ctrl+C copies the selection as plain text.
        /// </summary>
        private void DataGridViewEx_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Delete)
            {
                if (sender != null)
                {
                    this.DeleteDataViewRow();
                    e.Handled = true;
                }
            }

            else if (Control.ModifierKeys == Keys.Control && e.KeyCode == Keys.V)
            {
                if (sender != null)
                {
                    DataGirdViewCellPaste();
                    this.DataChanged = true;
                }
            }

            else if (Control.ModifierKeys == Keys.Control && e.KeyCode == Keys.C)
            {
                if (sender != null && this.GetClipboardContent() != null)
                {
                    Clipboard.Clear();
                    try
                    {
                        // SetDataObject is asked to keep the data after the program exits and to
                        // retry twice, 100 ms apart, if the clipboard is busy.
                        Clipboard.SetDataObject(this.GetClipboardContent().GetData(DataFormats.Text).ToString(), true, 2, 100);
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show(ex.Message);
                    }

                }


            }

        }

        /// <summary>
        /// 重写当前DV DataGridView的粘贴方法
        /// </summary>
        public virtual void DataGirdViewCellPaste()
        {
            // Pastes clipboard lines as new rows below the current cell, spilling onto following
            // pages when the page fills up.
            if (this.CurrentCell == null && this.CurrentRow == null) return;
            string text = Clipboard.GetText();
            text = text.Trim();
            if (string.IsNullOrEmpty(text)) return;

            // Lines are split on NUL and CR, and each piece again on LF, so CRLF, LF and
            // NUL-separated text all give one row per line.
            string[] rowStrings = text.Split(new char[] { '\0', '\r' });
            int curRowIndex = 0;
            // Inserting starts one row below the current cell, or below the current row when there
            // is no current cell.
            if (this.CurrentCell != null) curRowIndex = this.CurrentCell.RowIndex + 1;
            else if (this.CurrentRow != null) curRowIndex = this.CurrentRow.Index + 1;

            // The count event is detached during the loop and put back in finally, so it is
            // restored even when a line fails.
            EventHandler _eventHandler = _totalRowCountChanged;//插入行时，暂不触发总数改变事件。
            _totalRowCountChanged = null;
            try
            {

                foreach (string rowString in rowStrings)
                {
                    if (string.IsNullOrEmpty(rowString.Trim()))
                        continue;
                    string[] rows = rowString.Split(new char[] { '\n' });
                    foreach (string row in rows)
                    {
                        if (row.Trim() == "") continue;
                        DataRow dr = this._pageDT.NewRow();
                        // Tab-separated fields go, in column order, into the visible columns that
                        // are not read-only; k is the index of the next field to use.
                        string[] rowColumn = row.Split(new char[] { '\t' });
                        int k = 0;
                        string top = "";
                        string bot = "";
                        foreach (DataGridViewColumn column in Columns)
                        {
                            // The t and b fields are kept as text so that the thickness column can
                            // be worked out from them.
                            if (column.DataPropertyName == "t" && column.Visible)
                            {
                                top = rowColumn[k];
                            }
                            else if (column.DataPropertyName == "b")
                            {
                                bot = rowColumn[k];
                            }
                            if (!column.ReadOnly && column.Visible)
                            {
                                dr[column.DataPropertyName] = rowColumn[k];
                                k++;
                            }
                            // A hidden b column takes the field just used again instead of a new
                            // one, and k ends up where it was.
                            if (column.DataPropertyName == "b" && !column.Visible)
                            {
                                k--;
                                dr[column.DataPropertyName] = rowColumn[k];
                                k++;
                            }
                            // Thickness is b minus t to one decimal, e.g. t 1200.5 and b 1203.0
                            // give "2.5"; both must parse as doubles, or the exception ends the
                            // paste.
                            if (column.DataPropertyName == "thickness")
                            {
                                dr[column.DataPropertyName] = (Convert.ToDouble(bot) - Convert.ToDouble(top)).ToString("f1");
                                k++;
                            }
                            // Columns after the last field stay at their defaults.
                            if (k >= rowColumn.Length) break;
                        }
                        // When the page fills up, later rows go to the top of the next page,
                        // which is loaded first.
                        if (curRowIndex >= this.PageSize && this.PageSize > 0)
                        {
                            // The page number is changed directly rather than through CurrentPage,
                            // so it is not clamped, and the next page is loaded before the row
                            // goes in.
                            this._currentPage = this._currentPage + 1;
                            this.ShowPageData(this._currentPage);
                            curRowIndex = 0;
                        }
                        // Each InsertAt fires RowChanged, so the pasted row reaches the view at
                        // the matching position.
                        this._pageDT.Rows.InsertAt(dr, curRowIndex);
                        curRowIndex++;
                    }
                }

                // The count event is raised only when every line was pasted.
                _totalRowCountChanged = _eventHandler;
                if (this._totalRowCountChanged != null)
                {
                    this._totalRowCountChanged(this, null);
                }
            }
            catch (Exception ex)
            {
                // A failing line stops the paste; rows inserted before it stay in the tables.
                MessageBox.Show(ex.Message);
            }
            finally
            {
                _totalRowCountChanged = _eventHandler;
            }

        }


        //明确选中时触发dgv CellMouseClick
        private void DataGridViewEx_CellMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            #region 点击的为数据行中的的空白行时，return;
            // Column-header clicks, the new-row placeholder, row-header clicks and right clicks
            // are ignored.
            if (e.RowIndex < 0) return;
            if (this.Rows[e.RowIndex].IsNewRow)//点击新增行
            {
                return;
            }
            DataGridViewRow row = this.Rows[e.RowIndex];
            if (e.ColumnIndex < 0) return;
            #endregion

            if (e.Button == MouseButtons.Right) return;

            if (this.Columns[e.ColumnIndex] is DataGridViewButtonColumn)
            {
                // The DataRow passed on belongs to the page table, so changes made to it go
                // through RowChanged like grid edits.
                DataRow dr = ((DataRowView)row.DataBoundItem).Row;

                if (EventCell != null)
                {
                    EventCell(dr, row);
                }
            }
        }

        //=============单元格赋值样式改变
        private void DataGridViewEx_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            // Runs after a cell value changes, and ends by calling EndEdit on the bound row so
            // that the change is committed to the page table at once and RowChanged carries it to
            // the view and source.
            string str = this.Rows[e.RowIndex].Cells[e.ColumnIndex].Value.ToString();//获得dgv当前单元格的值


            #region 表格中的行赋值空白，则赋该列默认值 Double类型的数据
            string str_Col = this.Columns[e.ColumnIndex].DataPropertyName;
            DataColumn dc = _pageDT.Columns[str_Col];
            // An emptied double cell is refilled with the column's DefaultValue, which
            // SetNullValue sets, and that assignment raises this handler again with the new value.
            if (string.IsNullOrEmpty(str) && dc != null && dc.DataType == typeof(double))
            {
                this.Rows[e.RowIndex].Cells[e.ColumnIndex].Value = dc.DefaultValue;
            }


            //砂层表 厚度计算
            if (str_Col == "t")
            {
                // Changing a t cell copies the same text into the first hidden b column of the
                // row.
                for (int i = 0; i < this.Columns.Count; i++)
                {
                    if (this.Columns[i].DataPropertyName == "b"
                        && this.Columns[i].Visible == false)
                    {
                        this.Rows[e.RowIndex].Cells[i].Value = str;
                        break;
                    }
                }
            }
            #endregion

            (this.Rows[e.RowIndex].DataBoundItem as DataRowView).EndEdit();   
        }

        #endregion

        /// <summary>
        /// Commits all pending changes in the source and the view, clears the deleted table and the
        /// changed flag, and redraws the current page from the committed rows.
        /// </summary>
        public void AcceptDataSourceChanges()
        {
            if (this._dataSource != null)
            {
                // After AcceptChanges, rows deleted through the grid are removed for good and
                // added or changed rows count as unchanged.
                this._dataSource.AcceptChanges();
            }
            if (this._viewDT != this._dataSource)
            {
                this._viewDT.AcceptChanges();
            }

            // _deletedDT was built by the DataSource setter, so this needs a data source to have
            // been set.
            this._deletedDT.Rows.Clear();
            this.CurrentPage = _currentPage;
            this.DataChanged = false;
        }

        /// <summary>
        /// Sets the default value of every column except the first and the last in all three
        /// tables; with 5 columns that is indices 1 to 3.
        /// </summary>
        public void   SetNullValue(double nullValue)
        {
            // The same index is used in each table, which works because the page table and the
            // view copy are clones of the source.
            for (int i = 1; i < this._dataSource.Columns.Count - 1; i++)
            {
                this._dataSource.Columns[i].DefaultValue = nullValue;
                this._pageDT.Columns[i].DefaultValue = nullValue;
                if (this._viewDT != this._dataSource)
                {
                    this._viewDT.Columns[i].DefaultValue = nullValue;
                }
            }
        }

        /// <summary>
        /// A disabled grid is painted normally and then covered with a translucent gray layer.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (!this.Enabled)
            {
                // An alpha of 20 out of 255 leaves the disabled grid mostly visible under the gray
                // layer.
                Color clrBackColor = Color.FromArgb(20, Color.Gray); //透明度设置
                SolidBrush sb = new SolidBrush(clrBackColor);
                e.Graphics.FillRectangle(sb, this.ClientRectangle); //绘制一层灰色 透明的图层
                sb.Dispose();
            }
        }
    }
}
