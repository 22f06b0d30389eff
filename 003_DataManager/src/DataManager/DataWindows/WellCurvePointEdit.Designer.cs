using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace DataManager.DataWindows
{
    partial class WellCurvePointEdit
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WellCurvePointEdit));
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOK = new System.Windows.Forms.Button();
            this.dgvData = new System.Windows.Forms.DataGridView();
            this.tlsPoints = new System.Windows.Forms.ToolStrip();
            this.tBtnAdd = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.tBtnDel = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.tBtnExport = new System.Windows.Forms.ToolStripButton();
            this.panBtn = new System.Windows.Forms.Panel();
            ((System.ComponentModel.ISupportInitialize)(this.dgvData)).BeginInit();
            this.tlsPoints.SuspendLayout();
            this.panBtn.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(207, 7);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 1;
            this.btnCancel.Text = "取消(&C)";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnOK
            // 
            this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOK.Location = new System.Drawing.Point(126, 7);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 0;
            this.btnOK.Text = "确定(&O)";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // dgvData
            // 
            this.dgvData.AllowUserToAddRows = false;
            this.dgvData.AllowUserToDeleteRows = false;
            this.dgvData.BackgroundColor = System.Drawing.Color.White;
            this.dgvData.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvData.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvData.Location = new System.Drawing.Point(0, 56);
            this.dgvData.Name = "dgvData";
            this.dgvData.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            this.dgvData.RowTemplate.Height = 23;
            this.dgvData.Size = new System.Drawing.Size(298, 390);
            this.dgvData.TabIndex = 4;
            this.dgvData.DataError += new System.Windows.Forms.DataGridViewDataErrorEventHandler(this.dgvData_DataError);
            // 
            // tlsPoints
            // 
            this.tlsPoints.ImageScalingSize = new System.Drawing.Size(32, 32);
            this.tlsPoints.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tBtnAdd,
            this.toolStripSeparator1,
            this.tBtnDel,
            this.toolStripSeparator2,
            this.tBtnExport});
            this.tlsPoints.Location = new System.Drawing.Point(0, 0);
            this.tlsPoints.Name = "tlsPoints";
            this.tlsPoints.ShowItemToolTips = false;
            this.tlsPoints.Size = new System.Drawing.Size(298, 56);
            this.tlsPoints.TabIndex = 5;
            this.tlsPoints.Text = "toolStrip1";
            // 
            // tBtnAdd
            // 
            this.tBtnAdd.Image = ((System.Drawing.Image)(resources.GetObject("tBtnAdd.Image")));
            this.tBtnAdd.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tBtnAdd.Name = "tBtnAdd";
            this.tBtnAdd.Size = new System.Drawing.Size(48, 53);
            this.tBtnAdd.Text = "增加点";
            this.tBtnAdd.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.tBtnAdd.Click += new System.EventHandler(this.tBtnAdd_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 56);
            // 
            // tBtnDel
            // 
            this.tBtnDel.Image = ((System.Drawing.Image)(resources.GetObject("tBtnDel.Image")));
            this.tBtnDel.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tBtnDel.Name = "tBtnDel";
            this.tBtnDel.Size = new System.Drawing.Size(48, 53);
            this.tBtnDel.Text = "删除点";
            this.tBtnDel.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.tBtnDel.Click += new System.EventHandler(this.tBtnDel_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(6, 56);
            // 
            // tBtnExport
            // 
            this.tBtnExport.Image = ((System.Drawing.Image)(resources.GetObject("tBtnExport.Image")));
            this.tBtnExport.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tBtnExport.Name = "tBtnExport";
            this.tBtnExport.Size = new System.Drawing.Size(60, 53);
            this.tBtnExport.Text = "导出曲线";
            this.tBtnExport.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.tBtnExport.Click += new System.EventHandler(this.tBtnExport_Click);
            // 
            // panBtn
            // 
            this.panBtn.Controls.Add(this.btnOK);
            this.panBtn.Controls.Add(this.btnCancel);
            this.panBtn.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panBtn.Location = new System.Drawing.Point(0, 446);
            this.panBtn.Name = "panBtn";
            this.panBtn.Size = new System.Drawing.Size(298, 36);
            this.panBtn.TabIndex = 6;
            // 
            // WellCurvePointEdit
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(298, 482);
            this.Controls.Add(this.dgvData);
            this.Controls.Add(this.panBtn);
            this.Controls.Add(this.tlsPoints);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "WellCurvePointEdit";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "曲线编辑";
            this.Load += new System.EventHandler(this.WellCurvePoint_Load);
            ((System.ComponentModel.ISupportInitialize)(this.dgvData)).EndInit();
            this.tlsPoints.ResumeLayout(false);
            this.tlsPoints.PerformLayout();
            this.panBtn.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        private Button btnCancel;
        private Button btnOK;
        private DataGridView dgvData;
        protected ToolStrip tlsPoints;
        private ToolStripSeparator toolStripSeparator1;
        protected ToolStripButton tBtnDel;
        private Panel panBtn;
        protected ToolStripButton tBtnAdd;
        protected ToolStripButton tBtnExport;
        private ToolStripSeparator toolStripSeparator2;
    }
}
