/*
 * Reads and writes text-block rows of a single well's XML feature data, each row holding t, b and
 * a Text value. ReadData fills a DataTable from the children of the matching feature node.
 * CreateNewNode and BuildDataXML turn rows back into Item elements, writing the other columns as
 * attributes and the text as a Text child element. All three methods override members of
 * SingleWellDataAdapter_XML.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml;
using System.Data;

namespace DataAdapter
{
    public class WellTextDataAdapter_XML : SingleWellDataAdapter_XML
    {
        #region 基类抽象方法实现

        /// <summary>
        /// Finds the first element under Layers/WellBore/TraceDataSet whose did attribute equals
        /// featureId. If there is none, dt is left empty. Each child then becomes one row. A child
        /// lacking a t or b attribute, or having no child of its own, throws
        /// NullReferenceException.
        /// </summary>
        protected override void ReadData(XmlDocument doc, string wellId, string featureId, DataTable dt)
        {
            string xPath = "Layers/WellBore/TraceDataSet/*[@did='" + featureId + "']";
            XmlNode node = SelectXmlNode(doc.DocumentElement, xPath);
            if (node == null)
            {
                return;
            }
            int nodeCount = node.ChildNodes.Count;
            for (int i = 0; i < nodeCount; i++)
            {
                XmlNode childNode = node.ChildNodes[i];
                if (childNode == null)
                {
                    continue;
                }
                DataRow dr = dt.NewRow();
                dr["t"] = childNode.Attributes.GetNamedItem("t").Value;
                dr["b"] = childNode.Attributes.GetNamedItem("b").Value;
                // Takes the InnerText of the Item's first child. This matches the single Text
                // element that CreateNewNode and BuildDataXML write.
                dr["Text"] = childNode.FirstChild.InnerText;
                dt.Rows.Add(dr);
            }
            // Marks the loaded rows as Unchanged, so they are not reported as added rows when the
            // table's changes are examined later.
            dt.AcceptChanges();
        }

        /// <summary>
        /// Builds one Item element in the namespace of node. Every column except the last becomes
        /// an attribute named after the column, and the last becomes a Text child element, so
        /// column order matters. For example, columns t, b, Text with values 100, 200 and "note"
        /// give an Item with t="100", b="200" and a Text child "note". The element is returned
        /// without being attached to node.
        /// </summary>
        protected override XmlNode CreateNewNode(XmlNode node, DataRow row, List<DataColumn> columns)
        {
            XmlNode element = node.OwnerDocument.CreateElement("Item", node.NamespaceURI);
            for (int i = 0; i < columns.Count; i++)
            {
                if (i < columns.Count - 1)
                {
                    XmlAttribute att = node.OwnerDocument.CreateAttribute(columns[i].ColumnName);
                    att.Value = row[columns[i]].ToString();
                    element.Attributes.Append(att);
                }
                else
                {                  
                    XmlElement elementTXML = node.OwnerDocument.CreateElement("Text", node.NamespaceURI);
                    elementTXML.InnerText = row[columns[i]].ToString();
                    element.AppendChild(elementTXML);
                }
            }
            return element;
        }

        protected override string BuildDataXML(DataTable dt)
        {
            // Orders output by t, and rows with equal t by b, both ascending. The sort stays set
            // on dt.DefaultView after the method returns.
            dt.DefaultView.Sort = "t,b asc";
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < dt.DefaultView.Count; i++)
            {
                sb.Append("<Item ");
                for (int j = 0; j < dt.Columns.Count; j++)
                {
                    // Every column except the serial number column and Text becomes an attribute,
                    // in column order. Text is written separately as a child element.
                    if (dt.Columns[j].ColumnName != "Jurassic_SingWellData_SN" && 
                        dt.Columns[j].ColumnName != "Text")
                    {
                        sb.Append(dt.Columns[j].ColumnName);
                        sb.Append("=\"");
                        sb.Append(dt.DefaultView[i][dt.Columns[j].ColumnName].ToString());
                        sb.Append("\" ");
                    }
                }
                sb.Append(">");
                sb.Append(@"<Text>");
                // Text is escaped, so characters such as < or & in a note stay text.
                sb.Append(System.Security.SecurityElement.Escape(dt.DefaultView[i]["Text"].ToString()));

                sb.Append(@"</Text>");
                sb.Append("</Item>");
            }
            return sb.ToString();
        }
        #endregion
    }
}
