/*
 * Reads program settings from XML files found relative to the executable's folder: DataConfig.xml
 * holds the data source kind and FeatureIDData.xml maps features to tables. Files under the
 * resource folder describe well data and table columns. GetResourcePath is the shared first step:
 * it takes the parent of the startup folder, reads XConfig.xml there and builds a "ResX(name)"
 * folder path, which GetWellDataType, GetDataTableColumns and LanguageManager then extend.
 * GetDataTableColumns chains CheckFeatureID to get a table name, then builds one DataTableColumn
 * per child of that table's entry. Methods that read XML load their file anew on each call, and no
 * document is cached.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Windows.Forms;

namespace DataCommon
{
    public class ConfigManager
    {
        public enum DBMColumnDataType
        {
            LONG, DOUBLE, STRING, OBJECT, BUTTON, DATA_TIME
        }

        /// <summary>
        /// Chosen by DataTableColumn.SetColumns from the text of a ColumnType element.
        /// </summary>
        public enum DBMColumnType
        {
            Text, ComboBox, Object, Button
        }

        /// <summary>
        /// Both names start with a backslash because they are appended straight to the startup
        /// folder path, which has no trailing separator.
        /// </summary>
        private const string DataConfigPath = @"\DataConfig.xml";
        private const string FeatureIDPath = @"\FeatureIDData.xml";

        /// <summary>
        /// 获取当前工作区的类型
        /// </summary>
        /// <returns>返回工作区类型</returns>
        public static int GetWorkAreaType()
        {
            // The first use of DataImportExportAPI runs its static constructor, so InitPlugX is
            // called before this native call.
            return DataImportExportAPI.GetWorkAreaType();
        }

        /// <summary>
        /// 返回当前执行程序的物理路径
        /// </summary>
        /// <returns>物理路径</returns>
        private static string GetExePath()
        {
            return Application.StartupPath;
        }

        /// <summary>
        /// 返回当前资源文件的物理路径
        /// </summary>
        /// <returns>返回UI资源的路径</returns>
        public static string GetResourcePath()
        {
            XmlDocument theDoc = new XmlDocument();
            string exePath = ConfigManager.GetExePath();
            // Drops the last path segment, giving the startup folder's parent; for example
            // "C:\App\bin" becomes "C:\App". A path with no separator makes LastIndexOf return -1
            // and Substring throw.
            string DirPath = exePath.Substring(0, exePath.LastIndexOf(System.IO.Path.DirectorySeparatorChar));
            string xconfigpath = DirPath + "\\config\\XConfig.xml";
            theDoc.Load(xconfigpath);
            // Takes the first Item under the Root whose IDName is MultiLanguage; its Name
            // attribute selects the language folder.
            XmlNode root = theDoc.SelectSingleNode("//Root[@IDName='MultiLanguage']/Item");
            string name = root.Attributes["Name"].Value;
            // With Name "en" and DirPath "C:\App" this gives "C:\App/ResX(en)". Callers append
            // "\ConfigFile\..." or "\Language\..." to it.
            string path = DirPath + "/ResX(" + name + ")";
            return path;
        }

        /// <summary>
        /// 获取当前XML文件数据类型定义文件
        /// </summary>
        /// <returns>返回格式文件的路径</returns>
        public static string GetX3GXDataPath()
        {
            // The path is relative, so file APIs resolve it against the process's current
            // directory, not the executable's folder.
            return @"..\config\X3GXData.xsd";
        }

        /// <summary>
        /// 判断当前的数据访问，是本地还是数据访问
        /// </summary>
        /// <returns>返回数据源类型</returns>
        public static int GetDataSeverType()
        {
            XmlDocument doc = new XmlDocument();
            string path = ConfigManager.GetExePath() + ConfigManager.DataConfigPath;
            doc.Load(path);
            // Looks for a "root" child of the document element with ID='1' and reads its "value"
            // child.
            XmlNode typenode = doc.DocumentElement.SelectSingleNode("root[@ID='1']/value");
            string datatype = typenode.InnerText;
            // The comparison is case-sensitive: "local" gives 0 and "net" gives 1. Any other text,
            // such as "Local", gives -1.
            if (datatype == "local")
            {
                return 0;
            }
            else if (datatype == "net")
            {
                return 1;
            }
            else
            {
                return -1;
            }
        }

        /// <summary>
        /// 设置当前的数据源，是本地还是网络
        /// </summary>
        /// <param name="n">设置的数据源类型 0--本地；1--网络</param>
        /// <returns>返回操作是否成功</returns>
        public static bool SetDataSeverType(int n)
        {
            bool flag = false;
            XmlDocument doc = new XmlDocument();
            string path = ConfigManager.GetExePath() + ConfigManager.DataConfigPath;
            doc.Load(path);

            XmlNode typenode = doc.DocumentElement.SelectSingleNode("root[@ID='1']/value");
            // Only 0 and 1 change the text; any other n leaves the node as it is and returns
            // false.
            if (typenode != null && typenode.InnerText != null)
            {
                switch (n)
                {
                    case 0:
                        typenode.InnerText = "local";
                        flag = true;
                        break;
                    case 1:
                        typenode.InnerText = "net";
                        flag = true;
                        break;
                    default:
                        break;
                }
            }
            // The file is saved on every call, even when flag is false and nothing changed.
            doc.Save(path);
            return flag;

        }

        /// <summary>
        /// 返回工作区中的井数据存储数据类型
        /// </summary>
        /// <returns>返回定义数据</returns>
        public static string GetWellDataType()
        {
            XmlDocument doc = new XmlDocument();
            doc.Load(ConfigManager.GetResourcePath() + @"\ConfigFile\XDataPropertyConfig.xml");
            XmlNode root = doc.DocumentElement.SelectSingleNode("//Root/WellData");
            return TravelsalDoc(root);
        }

        /// <summary>
        /// 遍历XML文档中的所有节点
        /// </summary>
        /// <param name="root">根节点</param>
        /// <returns>返回遍历的内容</returns>
        private static string TravelsalDoc(XmlNode root)
        {
            // Builds one text line per child of root. For example, an item with Title "Well",
            // DisplayFilter "11" and children (Text "Depth", ID "1") and (Text "Name", ID "2",
            // DisplayFilter "10") yields "Well#Depth 1,\r\n".
            string frmType = "";
            if (root != null)
            {
                if (root.HasChildNodes)
                {
                    foreach (XmlNode item in root.ChildNodes)
                    {
                        // Each direct child must carry a DisplayFilter attribute, because its
                        // Value is read without a check.
                        if (item.Attributes["DisplayFilter"].Value == "11")
                        {
                            frmType += item.Attributes["Title"].Value + "#";
                            foreach (XmlNode node in item.ChildNodes)
                            {
                                // A grandchild is left out only when it has DisplayFilter "10";
                                // one with no DisplayFilter is kept.
                                if (node.Attributes["DisplayFilter"] == null || node.Attributes["DisplayFilter"].Value != "10")
                                {
                                    frmType += node.Attributes["Text"].Value + " " + node.Attributes["ID"].Value + ",";
                                }
                            }
                        }
                        // Added for every child, including those not matching "11", so the result
                        // has one line per child.
                        frmType += "\r\n";
                    }
                }
            }
            return frmType;
        }

        /// <summary>
        /// 查找指定的特征ID在配置文件中是否创建，如果有的话，返回特征ID对应的表名和特征ID对应的曲线、标注名称
        /// </summary>
        /// <param name="id">输入的特征ID</param>
        /// <returns>返回的表名或曲线名称</returns>
        public static string CheckFeatureID(string id)
        {
            XmlDocument doc = new XmlDocument();
            string path = ConfigManager.GetExePath() + ConfigManager.FeatureIDPath;
            doc.Load(path);
            // Returns "tablename#tracename#FeatureName" from the first item whose FeatureID equals
            // id, or null when there is none.
            XmlNode root = doc.DocumentElement.SelectSingleNode("//item[@FeatureID='" + id + @"']");
            if (root != null)
            {
                // For example, tablename "T1", tracename "GR" and FeatureName "Gamma" give
                // "T1#GR#Gamma".
                return root.Attributes["tablename"].Value + '#' + root.Attributes["tracename"].Value + '#' + root.Attributes["FeatureName"].Value;
            }
            return null;
        }

        /// <summary>
        /// 返回特征的ID与名称
        /// </summary>
        /// <param name="name">传入特征名称</param>
        /// <returns>返回相关特征的ID与名称</returns>
        public static string CheckFeatureByName(string name)
        {
            XmlDocument doc = new XmlDocument();
            string path = ConfigManager.GetExePath() + ConfigManager.FeatureIDPath;
            doc.Load(path);

            // Finds the item by FeatureName instead; the result adds FeatureID as the third
            // '#'-separated field.
            XmlNode root = doc.DocumentElement.SelectSingleNode("//item[@FeatureName='" + name + @"']");
            if (root != null)
            {
                return root.Attributes["tablename"].Value + '#' + root.Attributes["tracename"].Value + '#' + root.Attributes["FeatureID"].Value + '#' + root.Attributes["FeatureName"].Value;
            }
            return null;
        }

        /// <summary>
        /// 根据特征Id返回数据源的列信息
        /// </summary>
        /// <param name="id">传入特征Id</param>
        /// <returns>返回数据字段信息</returns>
        public static List<DataTableColumn> GetDataTableColumns(string id)
        {
            // An unknown id returns null here rather than an empty list.
            string temp = ConfigManager.CheckFeatureID(id);
            if (temp == null)
            {
                return null;
            }

            // Only the first field, the table name, is used.
            string[] words = temp.Split('#');
            string tableName = words[0];
            List<DataTableColumn> dataTableColumns = new List<DataTableColumn>();

            XmlDocument doc = new XmlDocument();
            doc.Load(ConfigManager.GetResourcePath() + @"\ConfigFile\TrackStyleInDBM.xml");

            // The table must have a DataTable entry in TrackStyleInDBM.xml, since root's children
            // are read directly.
            XmlNode root = doc.DocumentElement.SelectSingleNode("//DataTable[@TableName='" + tableName + @"']");
            // Each child element becomes one column, in document order.
            foreach (XmlNode item in root.ChildNodes)
            {
                DataTableColumn d = new DataTableColumn();
                d.SetColumns(item);
                dataTableColumns.Add(d);
            }

            return dataTableColumns;
        }
    }
}
