/*
 * Holds one column's schema and display settings, filled from a column element of
 * TrackStyleInDBM.xml when ConfigManager.GetDataTableColumns calls SetColumns. SetColumns reads
 * the ColumnName attribute, then walks the child elements by name and turns each text value into a
 * field. Elements or values it does not recognise leave fields at their previous values, which are
 * the defaults on a new instance.
 */
using System;
using System.Collections.Generic;
using System.Xml;

namespace DataCommon
{
    public class DataTableColumn
    {
        public string ColumnName;               //字段名
        public string ColumnCaption;            //字段说明
        /// <summary>
        /// Stays null when no recognised ColumnDataType element is present.
        /// </summary>
        public Type ColumnDataType;             //字段类型
        public ConfigManager.DBMColumnType ColumnType;        //对应控件类型
        public bool ColumnAllowDBNull;          //是否允许为空
        public int ColumnWidth;                 //字段宽度
        public bool ColumnPK;                   //是否主键
        public bool ColumnVisible;              //是否可见
        public bool ColumnIsReadOnly;           //是否只读
        /// <summary>
        /// Stays null unless the column element's last child is named Values.
        /// </summary>
        public List<string> Values;             //ComboBox值
        public String DataPropertyName;        //对应属性名   
        public bool IsQueryKey;                 //是否是数据定位字段

        /// <summary>
        /// The element must have a ColumnName attribute. Fields are only written for children that
        /// are present, so calling this twice on one instance keeps values the second element does
        /// not set.
        /// </summary>
        public void SetColumns(XmlNode root)
        {
            this.ColumnName = root.Attributes["ColumnName"].Value;
            foreach (XmlNode node in root.ChildNodes)
            {
                string key = node.Name;
                switch (key)
                {
                    case "ColumnCaption": this.ColumnCaption = node.InnerText;
                        break;
                    case "ColumnDataType":
                        // Matching is on lowercase text, so "System.Int32" gives int. Only the
                        // spellings listed match; "system.int64" falls to default and leaves the
                        // type unchanged.
                        switch (node.InnerText.ToLower())
                        {
                            case "system.int32":
                                this.ColumnDataType = typeof(int);
                                break;
                            case "system.long":
                                this.ColumnDataType = typeof(long);
                                break;
                            case "system.double":
                                this.ColumnDataType = typeof(double);
                                break;
                            case "system.string":
                                this.ColumnDataType = typeof(string);
                                break;
                            case "system.object":
                                this.ColumnDataType = typeof(object);
                                break;
                            // A "button" column is typed as bool.
                            case "button":
                                this.ColumnDataType = typeof(bool);
                                break;
                            case "system.datatime":
                                this.ColumnDataType = typeof(DateTime);
                                break;
                            default:
                                break;
                        }
                        break;
                    case "ColumnType":
                        string value = node.InnerText;
                        // Also case-insensitive; unknown text keeps the current value, which is
                        // Text on a new instance.
                        switch (value.ToLower())
                        {
                            case "text": this.ColumnType = ConfigManager.DBMColumnType.Text;
                                break;
                            case "combobox": this.ColumnType = ConfigManager.DBMColumnType.ComboBox;
                                break;
                            case "system.object": this.ColumnType = ConfigManager.DBMColumnType.Object;
                                break;
                            case "button": this.ColumnType = ConfigManager.DBMColumnType.Button;
                                break;
                            default:
                                break;
                        }
                        break;
                    // Only an uppercase "Y" sets true; "y" or "Yes" gives false. The same rule
                    // applies to the other Y flags.
                    case "ColumnAllowDBNull": this.ColumnAllowDBNull = node.InnerText == "Y";
                        break;
                    // Convert.ToInt16 requires a number in -32768..32767. Non-numeric text throws
                    // FormatException and larger values throw OverflowException.
                    case "ColumnWidth": this.ColumnWidth = Convert.ToInt16(node.InnerText);
                        break;
                    case "ColumnPK": this.ColumnPK = node.InnerText == "Y";
                        break;
                    case "ColumnVisible": this.ColumnVisible = node.InnerText == "Y";
                        break;
                    case "ColumnIsReadOnly": this.ColumnIsReadOnly = node.InnerText == "Y";
                        break;
                    case "DataPropertyName": this.DataPropertyName = node.InnerText;
                        break;
                    case "IsQueryKey": this.IsQueryKey = node.InnerText == "Y";
                        break;
                    default:
                        // Reached by any child with an unlisted name. The list comes from the
                        // element's last child, not from node: it is filled only when that last
                        // child is named Values, and it is recreated each time an unlisted child
                        // is met. A Values element placed earlier is ignored.
                        if (root.LastChild.Name == "Values")
                        {
                            this.Values = new List<string>();
                            if (root.LastChild.HasChildNodes)
                            {
                                foreach (XmlNode node2 in root.LastChild.ChildNodes)
                                {
                                    if (node2.InnerText != null)
                                    {
                                        this.Values.Add(node2.InnerText);
                                    }
                                }
                            }
                        }
                        break;
                }
            }
        }
    }
}
