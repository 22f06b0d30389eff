using System;
using System.Windows.Forms;

using DataCommon;

namespace DataManager
{
    public partial class frmXData_Curve : DataManager.frmXData
    {
        public frmXData_Curve()
        {
            InitializeComponent();
        }

        public frmXData_Curve(string wellName, int featureID)
            : base(wellName, featureID)
        {
            InitializeComponent();
        }

        private void frmXData_Curve_Load(object sender, EventArgs e)
        {
            
        }

        /// <summary>
        /// Virtual so a derived form can replace this placeholder; the toolbar holding the Curve
        /// button starts hidden.
        /// </summary>
        protected virtual void tBtnCurve_Click(object sender, EventArgs e)
        {
            MessageBox.Show("frmXData_Curve Curve Button Click");
        }

        /// <summary>
        /// Replaces the base form's Add handler with a placeholder message.
        /// </summary>
        protected override void tBtnAdd_Click(object sender, EventArgs e)
        {
            MessageBox.Show("frmXData_Curve Add Button Click");
        }
    }
}
