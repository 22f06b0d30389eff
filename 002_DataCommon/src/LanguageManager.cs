/*
 * Applies localized text to WinForms forms and returns message strings, all read from
 * Language\DataManager.xml under the folder from ConfigManager.GetResourcePath. InitializeLanguage
 * finds the form's entry by the form's Name and sets the title. It then matches each top-level
 * control by name, and matches ToolStrip items and Panel children as subcontrol entries under that
 * control's entry. GetMsgContent looks up an MSGbox entry by id. The file is loaded again on every
 * call.
 */
using System.Windows.Forms;
using System.Xml;

namespace DataCommon
{
    public class LanguageManager
    {
        private static int languageType = 1;

        /// <summary>
        /// 返回语言文件的路径
        /// </summary>
        /// <returns></returns>
        private static string GetLanguageFile()
        {
            string path = ConfigManager.GetResourcePath();
            path += @"\Language\DataManager.xml";
            return path;
        }

        /// <summary>
        /// 根据语言设定，初始化显示窗体上的所有控件
        /// </summary>
        /// <param name="currentForm">传入的要显示的窗体</param>
        public static void InitializeLanguage(Form currentForm)
        {
            string path = GetLanguageFile();
            XmlDocument systemdoc = new XmlDocument();
            systemdoc.Load(path);

            // The form must have an entry with a text attribute; otherwise this throws before any
            // control is changed.
            currentForm.Text = systemdoc.SelectSingleNode("//form[@name='" + currentForm.Name + "']").Attributes["text"].Value;
            // Only the form's direct children are visited; deeper controls are reached only one
            // level down inside a matched Panel.
            foreach (Control item in currentForm.Controls)
            {
                XmlNode itemNode = systemdoc.SelectSingleNode("//form[@name='" + currentForm.Name + "']/control[@name='" + item.Name + "']");
                XmlNode controlnode = null;
                XmlNode controlPanelNode = null;

                // A control without an entry keeps its text, and its items or children are not
                // searched.
                if (itemNode != null)
                {
                    #region 如果是toolStrip则查找他的子控件
                    if (item is ToolStrip)
                    {
                        foreach (ToolStripItem subcontrol in (item as ToolStrip).Items)
                        {
                            // Searched under itemNode, this form's entry for the control, so a
                            // same-named control under another form does not match.
                            controlnode = itemNode.SelectSingleNode("subcontrol[@name='" + subcontrol.Name + "']");
                            if (controlnode != null)
                            {
                                subcontrol.Text = controlnode.Attributes["text"].Value;
                            }
                        }
                    }
                    #endregion

                    // Classes derived from Panel, such as FlowLayoutPanel, also match here.
                    if (item is Panel)
                    {
                        foreach (Control subcontrol in item.Controls)
                        {
                            // Searched under this form's entry, as for ToolStrip items.
                            controlPanelNode = itemNode.SelectSingleNode("subcontrol[@name='" + subcontrol.Name + "']");
                            if (controlPanelNode != null)
                            {
                                subcontrol.Text = controlPanelNode.Attributes["text"].Value;
                            }
                        }
                    }

                    // The control's own entry must carry a text attribute; it is applied after the
                    // children's texts.
                    item.Text = itemNode.Attributes["text"].Value;
                }
            }
        }

        /// <summary>
        /// 返回相关对象的文本
        /// </summary>
        /// <param name="id">传入的对象ID</param>
        /// <returns></returns>
        public static string GetMsgContent(string id)
        {
            string path = GetLanguageFile();
            XmlDocument doc = new XmlDocument();
            doc.Load(path);
            // An unknown id returns null; a found entry must carry a text attribute.
            XmlNode msg = doc.SelectSingleNode("//MSGbox[@id='" + id + "']");
            if (msg == null)
            {
                return null;
            }

            return msg.Attributes["text"].Value;
        }
    }
}
