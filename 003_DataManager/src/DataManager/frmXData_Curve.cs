using System;
using System.Data;
using System.Windows.Forms;

using DataCommon;
using DataManager.DataWindows;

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
            tlsCurve.Visible = true;
            // The grid docks last, below the curve toolbar.
            dgvData.BringToFront();
        }

        /// <summary>
        /// Opens the point editor on the current curve row; OK writes the points into the row.
        /// </summary>
        protected virtual void tBtnCurve_Click(object sender, EventArgs e)
        {
            if (dgvData.CurrentRow == null)
            {
                return;
            }
            DataRow row = ((DataRowView)dgvData.CurrentRow.DataBoundItem).Row;
            WellCurvePointEdit pointEdit = new WellCurvePointEdit(WellName, FeatureID.ToString(), row);
            pointEdit.ShowDialog();
        }

        /// <summary>
        /// Adds a curve row as the base form does, then opens the point editor on it.
        /// </summary>
        protected override void tBtnAdd_Click(object sender, EventArgs e)
        {
            base.tBtnAdd_Click(sender, e);
            tBtnCurve_Click(sender, e);
        }
    }
}
