namespace DataManager.DataWindows
{
    partial class XDataTypeCtrl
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

        #region 组件设计器生成的代码

        /// <summary> 
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(XDataTypeCtrl));
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.m_DataObjTree = new System.Windows.Forms.TreeView();
            this.contextCloseWellData = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.tsCloseWellData = new System.Windows.Forms.ToolStripMenuItem();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.m_DataTypeTree = new System.Windows.Forms.TreeView();
            this.contextCloseDataType = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.tsCloseDataType = new System.Windows.Forms.ToolStripMenuItem();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.contextCloseWellData.SuspendLayout();
            this.contextCloseDataType.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.Location = new System.Drawing.Point(0, 0);
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.m_DataObjTree);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.m_DataTypeTree);
            this.splitContainer1.Size = new System.Drawing.Size(465, 322);
            this.splitContainer1.SplitterDistance = 232;
            this.splitContainer1.SplitterWidth = 2;
            this.splitContainer1.TabIndex = 0;
            // 
            // m_DataObjTree
            // 
            this.m_DataObjTree.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_DataObjTree.HideSelection = false;
            this.m_DataObjTree.ImageIndex = 0;
            this.m_DataObjTree.ImageList = this.imageList1;
            this.m_DataObjTree.Location = new System.Drawing.Point(0, 0);
            this.m_DataObjTree.Name = "m_DataObjTree";
            this.m_DataObjTree.SelectedImageIndex = 0;
            this.m_DataObjTree.Size = new System.Drawing.Size(232, 322);
            this.m_DataObjTree.TabIndex = 0;
            this.m_DataObjTree.AfterCollapse += new System.Windows.Forms.TreeViewEventHandler(this.ObjAfterCollapse);
            this.m_DataObjTree.AfterExpand += new System.Windows.Forms.TreeViewEventHandler(this.ObjAfterExpand);
            this.m_DataObjTree.NodeMouseClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.ObjTreeNodeClick);
            // 
            // contextCloseWellData
            // 
            this.contextCloseWellData.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsCloseWellData});
            this.contextCloseWellData.Name = "contextCloseWellData";
            this.contextCloseWellData.Size = new System.Drawing.Size(149, 26);
            // 
            // tsCloseWellData
            // 
            this.tsCloseWellData.Name = "tsCloseWellData";
            this.tsCloseWellData.Size = new System.Drawing.Size(148, 22);
            this.tsCloseWellData.Text = "关闭本井数据";
            this.tsCloseWellData.Click += new System.EventHandler(this.tsCloseWellData_Click);
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "DATA_NULL");
            this.imageList1.Images.SetKeyName(1, "DATA");
            this.imageList1.Images.SetKeyName(2, "DIR");
            this.imageList1.Images.SetKeyName(3, "DIR_OP");
            this.imageList1.Images.SetKeyName(4, "FOLDER");
            this.imageList1.Images.SetKeyName(5, "FOLDER_OP");
            this.imageList1.Images.SetKeyName(6, "CONNEXITY");
            this.imageList1.Images.SetKeyName(7, "SECTIONLINE");
            this.imageList1.Images.SetKeyName(8, "WELL");
            this.imageList1.Images.SetKeyName(9, "WORKAREA");
            // 
            // m_DataTypeTree
            // 
            this.m_DataTypeTree.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_DataTypeTree.HideSelection = false;
            this.m_DataTypeTree.ImageIndex = 0;
            this.m_DataTypeTree.ImageList = this.imageList1;
            this.m_DataTypeTree.Location = new System.Drawing.Point(0, 0);
            this.m_DataTypeTree.Name = "m_DataTypeTree";
            this.m_DataTypeTree.SelectedImageIndex = 0;
            this.m_DataTypeTree.Size = new System.Drawing.Size(231, 322);
            this.m_DataTypeTree.TabIndex = 0;
            this.m_DataTypeTree.AfterCollapse += new System.Windows.Forms.TreeViewEventHandler(this.TypeAfterCollapse);
            this.m_DataTypeTree.AfterExpand += new System.Windows.Forms.TreeViewEventHandler(this.TypeAfterExpand);
            this.m_DataTypeTree.NodeMouseClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.TypeTreeNodeClick);
            // 
            // contextCloseDataType
            // 
            this.contextCloseDataType.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsCloseDataType});
            this.contextCloseDataType.Name = "contextCloseDataType";
            this.contextCloseDataType.Size = new System.Drawing.Size(161, 26);
            // 
            // tsCloseDataType
            // 
            this.tsCloseDataType.Name = "tsCloseDataType";
            this.tsCloseDataType.Size = new System.Drawing.Size(160, 22);
            this.tsCloseDataType.Text = "关闭本类型数据";
            this.tsCloseDataType.Click += new System.EventHandler(this.tsCloseDataType_Click);
            // 
            // XDataTypeCtrl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.splitContainer1);
            this.Name = "XDataTypeCtrl";
            this.Size = new System.Drawing.Size(465, 322);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.contextCloseWellData.ResumeLayout(false);
            this.contextCloseDataType.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.TreeView m_DataObjTree;
        private System.Windows.Forms.TreeView m_DataTypeTree;
        private System.Windows.Forms.ImageList imageList1;
        private System.Windows.Forms.ContextMenuStrip contextCloseWellData;
        private System.Windows.Forms.ToolStripMenuItem tsCloseWellData;
        private System.Windows.Forms.ContextMenuStrip contextCloseDataType;
        private System.Windows.Forms.ToolStripMenuItem tsCloseDataType;
    }
}
