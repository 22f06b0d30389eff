namespace DataManager
{
    partial class frmXData
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.tlsXData = new System.Windows.Forms.ToolStrip();
            this.tBtnAdd = new System.Windows.Forms.ToolStripButton();
            this.tBtnDelete = new System.Windows.Forms.ToolStripButton();
            this.tBtnSave = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.tCmbPageSize = new System.Windows.Forms.ToolStripComboBox();
            this.tBtnPrev = new System.Windows.Forms.ToolStripButton();
            this.tLblPage = new System.Windows.Forms.ToolStripLabel();
            this.tBtnNext = new System.Windows.Forms.ToolStripButton();
            this.dgvData = new DataManager.DataWindows.DataGridViewEx();
            this.tlsXData.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvData)).BeginInit();
            this.SuspendLayout();
            // 
            // tlsXData
            // 
            this.tlsXData.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tBtnAdd,
            this.tBtnDelete,
            this.tBtnSave,
            this.toolStripSeparator1,
            this.tCmbPageSize,
            this.tBtnPrev,
            this.tLblPage,
            this.tBtnNext});
            this.tlsXData.Location = new System.Drawing.Point(0, 25);
            this.tlsXData.Name = "tlsXData";
            this.tlsXData.Size = new System.Drawing.Size(728, 25);
            this.tlsXData.TabIndex = 2;
            this.tlsXData.Text = "tlsXData";
            // 
            // tBtnAdd
            // 
            this.tBtnAdd.Name = "tBtnAdd";
            this.tBtnAdd.Text = "增加";
            this.tBtnAdd.Click += new System.EventHandler(this.tBtnAdd_Click);
            // 
            // tBtnDelete
            // 
            this.tBtnDelete.Name = "tBtnDelete";
            this.tBtnDelete.Text = "删除";
            this.tBtnDelete.Click += new System.EventHandler(this.tBtnDelete_Click);
            // 
            // tBtnSave
            // 
            this.tBtnSave.Name = "tBtnSave";
            this.tBtnSave.Text = "保存";
            this.tBtnSave.Click += new System.EventHandler(this.tBtnSave_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            // 
            // tCmbPageSize
            // 
            this.tCmbPageSize.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.tCmbPageSize.Items.AddRange(new object[] {
            "50",
            "100",
            "500",
            "1000"});
            this.tCmbPageSize.Name = "tCmbPageSize";
            this.tCmbPageSize.Size = new System.Drawing.Size(75, 25);
            this.tCmbPageSize.SelectedIndex = 1;
            this.tCmbPageSize.SelectedIndexChanged += new System.EventHandler(this.tCmbPageSize_SelectedIndexChanged);
            // 
            // tBtnPrev
            // 
            this.tBtnPrev.Name = "tBtnPrev";
            this.tBtnPrev.Text = "<";
            this.tBtnPrev.Click += new System.EventHandler(this.tBtnPrev_Click);
            // 
            // tLblPage
            // 
            this.tLblPage.Name = "tLblPage";
            // 
            // tBtnNext
            // 
            this.tBtnNext.Name = "tBtnNext";
            this.tBtnNext.Text = ">";
            this.tBtnNext.Click += new System.EventHandler(this.tBtnNext_Click);
            // 
            // dgvData
            // 
            this.dgvData.AllowUserToAddRows = false;
            this.dgvData.AllowUserToDeleteRows = false;
            this.dgvData.BackgroundColor = System.Drawing.Color.White;
            this.dgvData.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvData.Location = new System.Drawing.Point(0, 50);
            this.dgvData.Name = "dgvData";
            this.dgvData.RowTemplate.Height = 23;
            this.dgvData.Size = new System.Drawing.Size(728, 357);
            this.dgvData.TabIndex = 3;
            this.dgvData.TotalRowCountChanged += new System.EventHandler(this.dgvData_TotalRowCountChanged);
            // 
            // frmXData
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(728, 407);
            this.Controls.Add(this.dgvData);
            this.Controls.Add(this.tlsXData);
            this.Name = "frmXData";
            this.Text = "frmXData";
            this.Controls.SetChildIndex(this.tlsXData, 0);
            this.Controls.SetChildIndex(this.dgvData, 0);
            this.tlsXData.ResumeLayout(false);
            this.tlsXData.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvData)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        protected System.Windows.Forms.ToolStrip tlsXData;
        protected System.Windows.Forms.ToolStripButton tBtnAdd;
        protected System.Windows.Forms.ToolStripButton tBtnDelete;
        protected System.Windows.Forms.ToolStripButton tBtnSave;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripComboBox tCmbPageSize;
        private System.Windows.Forms.ToolStripButton tBtnPrev;
        private System.Windows.Forms.ToolStripLabel tLblPage;
        private System.Windows.Forms.ToolStripButton tBtnNext;
        protected DataManager.DataWindows.DataGridViewEx dgvData;
    }
}
