namespace DataManager
{
    partial class frmXData_Curve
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmXData_Curve));
            this.tlsCurve = new System.Windows.Forms.ToolStrip();
            this.tBtnCurve = new System.Windows.Forms.ToolStripButton();
            this.tlsCurve.SuspendLayout();
            this.SuspendLayout();
            // 
            // tlsCurve
            // 
            this.tlsCurve.ImageScalingSize = new System.Drawing.Size(32, 32);
            this.tlsCurve.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tBtnCurve});
            this.tlsCurve.Location = new System.Drawing.Point(0, 81);
            this.tlsCurve.Name = "tlsCurve";
            this.tlsCurve.Size = new System.Drawing.Size(728, 56);
            this.tlsCurve.TabIndex = 5;
            this.tlsCurve.Text = "tlsCurve";
            this.tlsCurve.Visible = false;
            // 
            // tBtnCurve
            // 
            this.tBtnCurve.Image = ((System.Drawing.Image)(resources.GetObject("tBtnCurve.Image")));
            this.tBtnCurve.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tBtnCurve.Name = "tBtnCurve";
            this.tBtnCurve.Size = new System.Drawing.Size(45, 53);
            this.tBtnCurve.Text = "Curve";
            this.tBtnCurve.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.tBtnCurve.Click += new System.EventHandler(this.tBtnCurve_Click);
            // 
            // frmXData_Curve
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(728, 407);
            this.Controls.Add(this.tlsCurve);
            this.Name = "frmXData_Curve";
            this.Text = "frmXData_Curve";
            this.Load += new System.EventHandler(this.frmXData_Curve_Load);
            this.Controls.SetChildIndex(this.tlsCurve, 0);
            this.tlsCurve.ResumeLayout(false);
            this.tlsCurve.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        protected System.Windows.Forms.ToolStrip tlsCurve;
        protected System.Windows.Forms.ToolStripButton tBtnCurve;
    }
}
