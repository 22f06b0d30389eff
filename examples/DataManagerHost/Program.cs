// Example host: does the host platform's part and no more. A window with the tab control and the
// work-area navigator; a data type chosen for a well opens its window in a tab, or selects the one
// already open, and the navigator's two close menus close the matching tabs.
using System;
using System.Windows.Forms;
using Crownwood.Magic.Controls;
using DataManager;
using DataManager.DataWindows;

namespace DataManagerHost
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.Run(new HostForm());
        }
    }

    public class HostForm : Form
    {
        private Crownwood.Magic.Controls.TabControl m_tabMain;
        private XDataTypeCtrl m_navigator;

        public HostForm()
        {
            Text = "DataManager";
            Width = 1100;
            Height = 700;
            m_tabMain = new Crownwood.Magic.Controls.TabControl();
            m_tabMain.Dock = DockStyle.Fill;
            // The navigator is given the tab control when it is built.
            m_navigator = new XDataTypeCtrl(m_tabMain);
            m_navigator.Dock = DockStyle.Left;
            m_navigator.Width = 380;
            // The filling tab control is added before the left-docked navigator. Windows Forms
            // docks the last-added control first, so the navigator takes its strip and the tabs
            // fill what remains.
            Controls.Add(m_tabMain);
            Controls.Add(m_navigator);
            m_navigator.DataCtrlChange += OpenData;
            m_navigator.WellDataCloseChange += CloseWellData;
            m_navigator.DataTypeCloseChange += CloseDataType;
        }

        private void OpenData(object sender)
        {
            // Acts only when the selected node is a well, with a jgWellInfo as its Tag, and a data
            // type is chosen. A negative id means none is chosen.
            if (m_navigator.CurrentObjNode == null || !(m_navigator.CurrentObjNode.Tag is jgWellInfo) || m_navigator.CurrentDataTypeID < 0)
            {
                return;
            }
            string wellName = m_navigator.CurrentObjName;
            int featureID = m_navigator.CurrentDataTypeID;
            // Keeps one page per well and data type, so a repeated request selects the open page.
            // Every page's control is cast to frmXData for the comparison.
            for (int i = 0; i < m_tabMain.TabPages.Count; i++)
            {
                frmXData form = (frmXData)m_tabMain.TabPages[i].Control;
                if (form.WellName == wellName && form.FeatureID == featureID)
                {
                    m_tabMain.SelectedTab = m_tabMain.TabPages[i];
                    return;
                }
            }
            frmMDI window = MDIFormCreator.CreateInstance(wellName, featureID);
            Crownwood.Magic.Controls.TabPage page = new Crownwood.Magic.Controls.TabPage(wellName + " - " + m_navigator.CurrentDataType, window);
            m_tabMain.TabPages.Add(page);
            m_tabMain.SelectedTab = page;
        }

        private void CloseWellData(object sender)
        {
            // Closes every page of the well named by the navigator's close node.
            ClosePages(delegate (frmXData form) { return form.WellName == m_navigator.currCloseWellData.Text; });
        }

        private void CloseDataType(object sender)
        {
            // Feature ids are compared as text with the navigator's chosen data type.
            ClosePages(delegate (frmXData form) { return form.FeatureID.ToString() == m_navigator.currCloseDataType; });
        }

        private void ClosePages(Predicate<frmXData> match)
        {
            // Walks from the end so a removal does not shift pages still to check: with pages 0 to
            // 2, removing 2 leaves 1 and 0 in place.
            for (int i = m_tabMain.TabPages.Count - 1; i >= 0; i--)
            {
                Crownwood.Magic.Controls.TabPage page = m_tabMain.TabPages[i];
                if (match((frmXData)page.Control))
                {
                    m_tabMain.TabPages.Remove(page);
                    // Removing a page does not dispose its form, so it is disposed here.
                    page.Control.Dispose();
                }
            }
        }
    }
}
