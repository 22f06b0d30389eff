namespace DataManager
{
    partial class frmMDI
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
            this.tlsMDI = new System.Windows.Forms.ToolStrip();
            this.SuspendLayout();
            // 
            // tlsMDI
            // 
            this.tlsMDI.ImageScalingSize = new System.Drawing.Size(32, 32);
            this.tlsMDI.Location = new System.Drawing.Point(0, 0);
            this.tlsMDI.Name = "tlsMDI";
            this.tlsMDI.Size = new System.Drawing.Size(493, 25);
            this.tlsMDI.TabIndex = 1;
            this.tlsMDI.Text = "tlsMDI";
            this.tlsMDI.Visible = false;
            // 
            // frmMDI
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(493, 301);
            this.Controls.Add(this.tlsMDI);
            this.Name = "frmMDI";
            this.Text = "frmMDI";
            this.Activated += new System.EventHandler(this.frmMDI_Activated);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmMDI_FormClosing);
            this.Load += new System.EventHandler(this.frmMDI_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        protected System.Windows.Forms.ToolStrip tlsMDI;
    }
}
