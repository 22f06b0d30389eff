/*
 * Handles features whose items keep a reference ID in a Symbol child element instead of an
 * attribute. ReadData takes t and b from each Item and sID from its first child. CreateNewNode and
 * BuildDataXML write the ID back as a Symbol element with an sID attribute, while the base class's
 * SaveData and WriteData decide which rows are written.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using System.Data;

namespace DataAdapter
{
	/// <summary>
	/// 特征对应多个特征数据的适配器。
	/// </summary>
	public class SpeSingWellDataAdapter_XML : SingleWellDataAdapter_XML
	{
		/// <summary>
		/// 从配置文件中取到列配置，然后读取特征数据数据。
		/// </summary>
		/// <param name="wellId"></param>
		/// <param name="featureId"></param>
		protected override void ReadData(System.Xml.XmlDocument doc, string wellId, string featureId, DataTable dt)
		{
			string xPath = string.Format(@"Layers/WellBore/TraceDataSet/*[@did='{0}']", featureId);
			XmlNode traceNode = this.SelectXmlNode(doc.DocumentElement, xPath);
            if (null == traceNode)
            {
                return;
            }
			// Each child becomes one row; t and b must be present, and a first child, when there
			// is one, must carry sID.
			int cntChild = traceNode.ChildNodes.Count;

			for (int i = 0; i < cntChild; i++)
			{
				XmlNode itemNode = traceNode.ChildNodes[i];

				if (null != itemNode)
				{
					DataRow dr = dt.NewRow();

					dr["t"] = itemNode.Attributes.GetNamedItem("t").Value;
					dr["b"] = itemNode.Attributes.GetNamedItem("b").Value;

					if (null != itemNode.ChildNodes[0])
					{
						dr["sID"] = itemNode.ChildNodes[0].Attributes.GetNamedItem("sID").Value;
					}
					dt.Rows.Add(dr);
				}
			}

			// Rows read here become Unchanged, so a later save treats them as stored.
			dt.AcceptChanges();
		}

        /// <summary>
        /// 根据列创建一个新节点：最后一列写入 Symbol 子节点的属性。
        /// </summary>
        /// <param name="node"></param>
        /// <param name="row"></param>
        /// <param name="columns"></param>
        /// <returns></returns>
        protected override XmlNode CreateNewNode(XmlNode node, DataRow row, List<DataColumn> columns)
        {
            XmlNode newNode = node.OwnerDocument.CreateElement("Item", node.NamespaceURI);
			// Every column but the last becomes an attribute of Item, and the last one becomes the
			// attribute of a Symbol child. For example, columns t, b, sID give an Item with t and
			// b attributes and a Symbol element with sID.
			for (int i = 0; i < columns.Count; i++)
			{
				if (i < columns.Count - 1)
				{
					XmlAttribute attr = node.OwnerDocument.CreateAttribute(columns[i].ColumnName);
					attr.Value = row[columns[i]].ToString();
					newNode.Attributes.Append(attr);
				}
				else
				{
					XmlElement symbolNode = node.OwnerDocument.CreateElement("Symbol", node.NamespaceURI);
					XmlAttribute attr = node.OwnerDocument.CreateAttribute(columns[i].ColumnName);
					attr.Value = row[columns[i]].ToString();
					symbolNode.Attributes.Append(attr);
					newNode.AppendChild(symbolNode);
				}
			}
            return newNode;
        }

		/// <summary>
		/// 取得整个DataTable 的 OuterXml.
		/// </summary>
		/// <param name="dt"></param>
		/// <returns></returns>
		protected override string BuildDataXML(DataTable dt)
		{
			dt.DefaultView.Sort = "t,b asc";
			StringBuilder strBuilder = new StringBuilder();
            //去除ID列，自动增加，没有实际意义
            //去除特征数据别名列
            for (int i = 0; i < dt.DefaultView.Count; i++)
            {
                 //1. 转成XML  文件格式
                //头部（特征数据标签）
                strBuilder.Append(@"<Item ");
                for(int j = 0;j<dt.Columns.Count;j++)
                {
                    // sID is left out of the attributes because it is written into the Symbol
                    // child below.
                    if (dt.Columns[j].ColumnName != "Jurassic_SingWellData_SN" && dt.Columns[j].ColumnName != "sID")
					{
						strBuilder.Append(dt.Columns[j].ColumnName);
						strBuilder.Append("=\"");
						strBuilder.Append(System.Security.SecurityElement.Escape(dt.DefaultView[i][j].ToString()));
						strBuilder.Append("\" ");
					}
                }
                strBuilder.Append(">");

                //符号和引用ID
                strBuilder.Append(@"<Symbol sID=""");
                // The reference ID is escaped the same way as the attribute values above.
                strBuilder.Append(System.Security.SecurityElement.Escape(dt.DefaultView[i]["sID"].ToString()));
                strBuilder.Append(@"""/>");
                strBuilder.Append("</Item>");
            }
			return strBuilder.ToString();
		}
	}
}
