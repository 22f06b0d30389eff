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
        /// Callers must handle null: every featureID, whatever its value, currently yields no
        /// window, and wellName is not read.
        /// </summary>
        public static frmMDI CreateInstance(string wellName, int featureID)
        {
            frmMDI frmMdi = null;
            return frmMdi;
        }
    }
    #endregion
}
