/*
 * A form that exposes its toolstrip, hidden by default, through Tools; its Load, Activated and
 * FormClosing handlers do nothing. The two-argument constructor ignores its arguments and, unlike
 * the default constructor, applies no language settings.
 */
using System;
using System.Windows.Forms;

namespace DataManager
{
    public partial class frmMDI : Form
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        public frmMDI()
        {
            InitializeComponent();

            DataCommon.LanguageManager.InitializeLanguage(this);
        }

        public frmMDI(string wellName, int featureID)
        {
            InitializeComponent();
        }

        public ToolStrip Tools
        {
            get
            {
                return tlsMDI;
            }
        }

        private void frmMDI_Load(object sender, EventArgs e)
        {
        }

        private void frmMDI_Activated(object sender, EventArgs e)
        {
        }

        private void frmMDI_FormClosing(object sender, FormClosingEventArgs e)
        {
        }
    }
}
