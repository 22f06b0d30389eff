using System.Windows.Forms;
using DataManager.DataWindows;
using System.IO.Compression;

using DataCommon;

namespace DataManager
{
    #region [MDI窗口 - 工厂设计模式 ———— 创建MDI窗口]
    /// <summary>
    /// MDI窗口创建工厂
    /// </summary>
    public class MDIFormCreator
    {
        /// <summary>
        /// The curve feature gets the curve window; every other feature the table window.
        /// </summary>
        public static frmMDI CreateInstance(string wellName, int featureID)
        {
            frmMDI frmMdi = null;
            if (featureID == (int)FeatureId.PROSPPOCHANGERUNNING)
            {
                frmMdi = new frmXData_Curve(wellName, featureID);
            }
            else
            {
                frmMdi = new frmXData(wellName, featureID);
            }
            return frmMdi;
        }
    }
    #endregion
}
