// Stand-in for the docking library's tab control, which is not served: a Windows Forms tab
// control whose pages each hold one control, with only the members the project calls.
using System.Windows.Forms;

namespace Crownwood.Magic.Controls
{
    public class TabPage : System.Windows.Forms.TabPage
    {
        private Control _control;

        /// <summary>
        /// The page shows the control filling it; a form is shown as a child window.
        /// </summary>
        public TabPage(string title, Control control) : base(title)
        {
            _control = control;
            Form form = control as Form;
            if (form != null)
            {
                form.TopLevel = false;
                form.FormBorderStyle = FormBorderStyle.None;
            }
            control.Dock = DockStyle.Fill;
            Controls.Add(control);
            control.Show();
        }

        public Control Control
        {
            get { return _control; }
        }
    }

    public class TabPageCollection
    {
        private System.Windows.Forms.TabControl.TabPageCollection _pages;

        internal TabPageCollection(System.Windows.Forms.TabControl.TabPageCollection pages)
        {
            _pages = pages;
        }

        public int Count
        {
            get { return _pages.Count; }
        }

        public TabPage this[int index]
        {
            get { return (TabPage)_pages[index]; }
        }

        public void Add(TabPage page)
        {
            _pages.Add(page);
        }

        public void Remove(TabPage page)
        {
            _pages.Remove(page);
        }
    }

    public class TabControl : System.Windows.Forms.TabControl
    {
        public new Crownwood.Magic.Controls.TabPageCollection TabPages
        {
            get { return new Crownwood.Magic.Controls.TabPageCollection(base.TabPages); }
        }

        public new TabPage SelectedTab
        {
            get { return (TabPage)base.SelectedTab; }
            set { base.SelectedTab = value; }
        }
    }
}
