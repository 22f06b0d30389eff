/*
 * Maps one feature of one well between a DataTable and an XML file named after the well in the
 * work-area data folder. GetData builds columns from the feature's configured column list, loads
 * either the well file or an XML string passed in place of the well ID, lets ReadData fill the
 * rows, then accepts changes so later edits show up as row states. SaveData loads or creates the
 * well document and finds or creates the feature's node under Layers/WellBore/TraceDataSet.
 * WriteData then applies only the added, modified and deleted rows, or rebuilds the whole node
 * when 100 or more rows changed. Subclasses override the read, write and element-building steps
 * for other item shapes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using System.Xml;
using System.Data;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace DataAdapter
{
	/// <summary>
	/// 单井数据访问类。
	/// </summary>
	public class SingleWellDataAdapter_XML : ISingleWellDataAdapter
	{
		/// <summary>
		/// 构造器函数，初始化数据。
		/// </summary>
		public SingleWellDataAdapter_XML()
		{
			// Every file path in this class is built by appending to this string.
			this._dataPath = DataCommon.DataImportExportAPI.GetActiveWorkAreaPath(4, 3);
		}

		/// <summary>
		/// 根据井ID和特征ID，获取单井数据。
		/// </summary>
		/// <param name="wellId"></param>
		/// <param name="featureId"></param>
		/// <returns></returns>
		public virtual DataTable GetData(string wellId, string featureId)
		{
			DataTable dt = CreateDataTable(featureId);

			XmlDocument doc = new XmlDocument();
			// With no resolver, external resources referenced by a loaded document are not
			// fetched.
			doc.XmlResolver = null;

            //如果 wellId 结构像一个 xml 文档，
            //说明其包含了所需的数据，
            //这是由 ASP.NET 应用程序在将数据包含进它所传入
            //的 MappingDataAdapter 中时所生成的状态。
            if (wellId.StartsWith("<WellMap "))
            {
                // The well ID is then taken from the root's name attribute, which must exist, and
                // _isImport is set.
                doc.LoadXml(wellId);
                wellId = doc.DocumentElement.Attributes["name"].Value;
                _isImport = true;
            }
            else
            {
                // If the file is missing or lies outside the data folder, doc stays empty,
                // SelectXmlNode gets a null root and the table comes back with no rows.
                string docFile = this._dataPath + wellId + ".xml";
                if (this.IsInDataPath(docFile) && File.Exists(docFile))
                {
                    doc.Load(docFile);
                }
            }

			this.ReadData(doc, wellId, featureId, dt);

			// Loaded rows become Unchanged, so WriteData later sees only the caller's edits as
			// Added, Modified or Deleted.
			dt.AcceptChanges();

			return dt;
		}

		/// <summary>
		/// 根据井ID，特征ID和文件名，获取文件实体。
		/// </summary>
		/// <param name="wellId"></param>
		/// <param name="featureId"></param>
		/// <param name="fileName"></param>
		/// <returns></returns>
		public byte[] GetFileEntity(string wellId, string featureId, string fileName)
		{
			// Returns the whole file's bytes, or null when the file is missing or outside the data
			// folder.
			string filePath = this._dataPath + wellId + "\\" + fileName;
			byte[] entity = null;

			if(this.IsInDataPath(filePath) && File.Exists(filePath))
			{
				FileStream fs = new FileStream(filePath,FileMode.Open);
				entity = new byte[fs.Length];
				fs.Read(entity,0,entity.Length);
				fs.Close();
			}
			return entity;
		}

		public string GetCurvePoints(string wellId, string curveName, string fileName)
		{
			// The file name is resolved against the data folder itself rather than the well's
			// folder.
			string filePath = this._dataPath + fileName;
			StringBuilder pointSetsBuilder = new StringBuilder("");
			if (this.IsInDataPath(filePath) && File.Exists(filePath))
			{
				StreamReader sr = new StreamReader(filePath);
				// The first line is skipped. Each following non-empty line has tabs turned into
				// commas and lines are joined by spaces, e.g. "1\t2" and "3\t4" give "1,2 3,4".
				sr.ReadLine();
				string line;
				while((line = sr.ReadLine())!=null)
				{
					if (!string.IsNullOrEmpty(line) )
					{
						string pointStr = line.Replace("\t", ",");
						pointSetsBuilder.Append(pointStr);
						pointSetsBuilder.Append(" ");
					}
				}
				if (pointSetsBuilder.Length > 0)
				{
					// Drops the trailing space left after the last point.
					pointSetsBuilder.Remove(pointSetsBuilder.Length - 1, 1);
				}
				sr.Close();
			}
			return pointSetsBuilder.ToString();
		}

		/// <summary>
		/// 校验dataset数据的合法性
		/// </summary>
		/// <param name="dt"></param>
		public void ValidateData(DataTable dt)
		{
		}

		/// <summary>
		/// 保存数据。
		/// </summary>
		/// <param name="wellId"></param>
		/// <param name="featureId"></param>
		/// <param name="dt"></param>
		public virtual void SaveData(string wellId, string featureId, DataTable dt)
		{
			string fileName = this._dataPath + wellId + ".xml";
			if (!this.IsInDataPath(fileName))
			{
				throw new ArgumentException("wellId");
			}

			XmlDocument doc = new XmlDocument();
			doc.XmlResolver = null;
			// The read-only flag is cleared before loading so the final Save can overwrite the
			// file.
			if (File.Exists(fileName))
			{
				if ((File.GetAttributes(fileName) & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
				{
					File.SetAttributes(fileName,FileAttributes.Normal);
				}
				doc.Load(fileName);
			}
			else
			{
				// New files start from a skeleton without a namespace.
				CreateDoc(doc, wellId);
			}
			string xPath = string.Format(@"Layers/WellBore/TraceDataSet/*[@did='{0}']", featureId);
			XmlNode nodeTrace = SelectXmlNode(doc.DocumentElement, xPath);
			if (nodeTrace == null)
			{
				// Adds the feature's node when this well has no data for it yet.
				nodeTrace = CreateNodeTrace(doc, featureId);
			}

			WriteData(nodeTrace, dt,wellId);
			doc.Save(fileName);
		}

		/// <summary>
		/// 创建DataTable 的结构。
		/// </summary>
		/// <param name="featureId"></param>
		/// <returns></returns>
		protected virtual DataTable CreateDataTable(string featureId)
		{
			// One attribute-mapped column per configured entry, in configuration order. The
			// else-if chain means the type checks win, so a double column shown as a combo box
			// defaults to 0.0, not its first listed value.
			DataTable dt = new DataTable("Item");

			List<DataCommon.DataTableColumn> columns = DataCommon.ConfigManager.GetDataTableColumns(featureId);

            List<DataColumn> xmlColumns = new List<DataColumn>();
			List<DataColumn> pks = new List<DataColumn>();

			DataColumn column;
			for (int i = 0; i < columns.Count; i++)
			{
				column = new DataColumn();
				column.ColumnName = columns[i].DataPropertyName;
				column.Caption = columns[i].ColumnCaption;
				column.ColumnMapping = MappingType.Attribute;
				column.DataType = columns[i].ColumnDataType;
				if (columns[i].ColumnDataType == typeof(double))
				{
					column.DefaultValue = 0.0;
				}
				else if (columns[i].ColumnDataType == typeof(int))
				{
					column.DefaultValue = 0;
				}
				else if (columns[i].ColumnType == DataCommon.ConfigManager.DBMColumnType.ComboBox)
				{
					if (columns[i].Values.Count > 0)
					{
						column.DefaultValue = columns[i].Values[0];
					}
				}
                else if (columns[i].ColumnDataType == typeof(DateTime))
                {
                    // DateTime columns default to the current time as text, taken when the table
                    // is built.
                    column.DefaultValue = DateTime.Now.ToString();
                }
				xmlColumns.Add(column);

				if (columns[i].ColumnPK)
				{
					pks.Add(column);
				}
			}
            //特殊需要的ID列，自动增加，没有实际意义
            DataColumn vColumn = new DataColumn();
            // Auto-increment serial column; WriteData and the BuildDataXML methods leave it out of
            // the XML.
            vColumn.ColumnName = "Jurassic_SingWellData_SN";
            vColumn.DataType = typeof(long);
            vColumn.AutoIncrement = true;
            xmlColumns.Add(vColumn);

            dt.Columns.AddRange(xmlColumns.ToArray());
            // WriteData and FindNode match the file's rows by these key columns.
            dt.PrimaryKey = pks.ToArray();
			return dt;
		}

		/// <summary>
		/// 从配置文件中取到列配置，然后读取列数据。
		/// </summary>
		/// <param name="wellId"></param>
		/// <param name="featureId"></param>
		protected virtual void ReadData(XmlDocument doc, string wellId, string featureId, DataTable dt)
		{
			string xPath = string.Format(@"Layers/WellBore/TraceDataSet/*[@did='{0}']", featureId);
			XmlNode traceNode = SelectXmlNode(doc.DocumentElement, xPath);
			
			if (traceNode == null)
			{
				return;
			}
            // The feature node is re-parsed as a standalone fragment. Its namespace declaration is
            // removed first so the Item elements and attributes come out unqualified and match the
            // table and column names for ReadXml.
            string traceOuterXml = traceNode.OuterXml;
            string nsStr = doc.DocumentElement.NamespaceURI;
            if (string.Empty != nsStr)
            {
                traceOuterXml = traceOuterXml.Replace(@"xmlns=""" + nsStr + @"""", @"");
            }

            if (null == traceOuterXml
                || 0>=traceOuterXml.Length)
            {
                return;
            }
            XmlTextReader xmlReader = new XmlTextReader(traceOuterXml, XmlNodeType.Element, null);
            dt.ReadXml(xmlReader);
		}

		/// <summary>
		/// 从指定的模板node中选择数据节点.
		/// </summary>
		/// <param name="node">The template node to read from.</param>
		/// <param name="xpath">The source data node</param>
		/// <returns>The selected <see cref="XmlNode"/></returns>
		protected virtual XmlNode SelectXmlNode(XmlNode node, string xpath)
		{
			// Returns null for a null node or empty path instead of throwing.
			if (null == node
				|| null == xpath
				|| 0 >= xpath.Length)
			{
				return null;
			}
			string nsStr = node.NamespaceURI;
			if (string.Empty == nsStr)
			{
				return node.SelectSingleNode(xpath);
			}
			else
			{
				// The root's namespace is bound to the prefix "wm" and ResetXPath puts that prefix
				// on every step.
				string prefixStr = "wm";
				XmlNamespaceManager xmlNsMgr = new XmlNamespaceManager(node.OwnerDocument.NameTable);
				xmlNsMgr.AddNamespace(prefixStr, nsStr);

				return node.SelectSingleNode(this.ResetXPath(node, xpath), xmlNsMgr);
			}
		}

		/// <summary>
		/// 从指定的模板node中选择多个数据节点.
		/// </summary>
		/// <param name="node">The template node to read from.</param>
		/// <param name="xpath">The source data node</param>
		/// <returns>The selected <see cref="XmlNodeList"/>.</returns>
		protected virtual XmlNodeList SelectXmlNodeList(XmlNode node, string xpath)
		{
			if (null == node
				|| null == xpath
				|| 0 >= xpath.Length)
			{
				return null;
			}

			string nsStr = node.NamespaceURI;
			if (string.Empty == nsStr)
			{
				return node.SelectNodes(xpath);
			}
			else
			{
				string prefixStr = "wm";
				XmlNamespaceManager xmlNsMgr = new XmlNamespaceManager(node.OwnerDocument.NameTable);
				xmlNsMgr.AddNamespace(prefixStr, nsStr);

				return node.SelectNodes(this.ResetXPath(node, xpath), xmlNsMgr);
			}
		}

		/// <summary>
		/// 重建XPath路径（根据命名空间的情况）。
		/// </summary>
		/// <param name="srcXPath"></param>
		/// <returns></returns>
		protected string ResetXPath(XmlNode node, string srcXPath)
		{
			if (null == node
				|| null == srcXPath
				|| 0 >= srcXPath.Length)
			{
				return string.Empty;
			}

			string nsStr = node.NamespaceURI;

			if (string.Empty == nsStr)
			{
				return srcXPath;
			}


			string[] sParts = srcXPath.Split(new char[] { '/' });

			if (0 >= sParts.Length)
			{
				return srcXPath;
			}
			string prefixStr = "wm";

			string tResultPath = prefixStr + @":" + sParts[0];
			for (int i = 1; i < sParts.Length; i++)
			{
				tResultPath += string.Format(@"/{0}:{1}", prefixStr, sParts[i]);
			}
			return tResultPath;
		}

		/// <summary>
		/// 创建XML文档
		/// </summary>
		/// <param name="doc"></param>
		/// <param name="wellID"></param>
		protected void CreateDoc(XmlDocument doc,string wellID)
		{
			if (null == doc)
			{
				return;
			}

			XmlAttribute attr = null;

			// Builds the skeleton WellMap with name and empty class attributes, empty MA, CS and
			// SS elements, then Layers/WellBore/TraceDataSet for the feature nodes.
			XmlNode xmlDeclarationNode = doc.CreateXmlDeclaration("1.0", "UTF-8", "no");
			doc.AppendChild(xmlDeclarationNode);
			XmlNode mapNode = doc.CreateElement("WellMap");

            //井ID
			attr = doc.CreateAttribute("name");
			attr.InnerText = wellID;
			mapNode.Attributes.Append(attr);
            //井类型
			attr = doc.CreateAttribute("class");
			mapNode.Attributes.Append(attr);

            //根节点
			doc.AppendChild(mapNode);

			mapNode.AppendChild(doc.CreateElement("MA"));
			mapNode.AppendChild(doc.CreateElement("CS"));
			mapNode.AppendChild(doc.CreateElement("SS"));

			//第一层
			XmlNode layersNode = doc.CreateElement("Layers");
			mapNode.AppendChild(layersNode);

            //第二层（井，就一口）
			XmlNode wellNode = doc.CreateElement("WellBore");

			attr = doc.CreateAttribute("name");
			attr.InnerText = wellID;
			wellNode.Attributes.Append(attr);

			layersNode.AppendChild(wellNode);

            //第三层（轨迹，二维表结构）
			XmlNode traceNode = doc.CreateElement("TraceDataSet");
			wellNode.AppendChild(traceNode);

		}

		/// <summary>
		/// 创建一个轨迹节点。如果节点的特征不存在，返回null
		/// </summary>
		/// <param name="doc"></param>
		/// <param name="featureId"></param>
		/// <returns></returns>
		protected virtual XmlNode CreateNodeTrace(XmlDocument doc, string featureId)
		{
			if (null == doc)
			{
				return null;
			}

			XmlNode traceNode = SelectXmlNode(doc.DocumentElement, "Layers/WellBore/TraceDataSet");

			if (null == traceNode)
			{
				return null;
			}

			// The feature lookup returns a '#'-separated string; index 1 is the element name and
			// index 2 the label, so fewer than three parts throws.
			string features = DataCommon.ConfigManager.CheckFeatureID(featureId);
            string[] arrStr = features.Split('#');
            string nodeName = arrStr[1],
                nodeLabel = arrStr[2];     

			if (null == nodeName
				|| 0 == nodeName.Length)
			{
				return null;
			}
            //创建第四层（二维表的一行）
			XmlNode newNode = doc.CreateElement(nodeName, traceNode.NamespaceURI);

			// did carries the feature ID that every later XPath lookup matches on.
			XmlAttribute mtAttr = doc.CreateAttribute("did");
			mtAttr.Value = featureId;
			newNode.Attributes.Append(mtAttr);

			mtAttr = doc.CreateAttribute("label");
            mtAttr.Value = nodeLabel;
            newNode.Attributes.Append(mtAttr);

			mtAttr = doc.CreateAttribute("pn");
			mtAttr.Value = "";
			newNode.Attributes.Append(mtAttr);

			traceNode.AppendChild(newNode);

			return newNode;
		}

		/// <summary>
		/// 保存单个节点.
		/// </summary>
		/// <param name="nodeTrace"></param>
		/// <param name="dr"></param>
		/// <returns></returns>
		protected virtual void WriteData(XmlNode nodeTrace, DataTable dt,string wellId)
		{
			// The caller's row filter is saved here and put back before rows are read again.
			DataViewRowState drs = dt.DefaultView.RowStateFilter;

			//1. 更改方法为：假设大部分数据是保持不变的
			//不变的数据不需要处理（即不用更改 ），
            //只更改和序列化那些新增的、删除的和被修改的行数据
            dt.DefaultView.RowStateFilter = DataViewRowState.Unchanged;
			// Rows.Count includes deleted rows, so this counts every changed row. With 150 rows of
			// which 100 changed, the node's content is replaced by BuildDataXML; with 99 changed,
			// only those items are patched.
			if((dt.Rows.Count - dt.DefaultView.Count) >= 100)
			{
				dt.DefaultView.RowStateFilter = drs;
                //全部数据处理
				nodeTrace.InnerXml = this.BuildDataXML(dt);
				return;
			}

            //1.2、处理删除的数据
			dt.DefaultView.RowStateFilter = DataViewRowState.Deleted;
			// Deleted rows are matched by their original key values and removed from the XML.
			for (int i = 0; i < dt.DefaultView.Count; i++)
			{
				XmlNode delNode = FindNode(nodeTrace, dt.DefaultView[i].Row, dt.PrimaryKey, true);
				if (null != delNode)
				{
					nodeTrace.RemoveChild(delNode);
				}
			}

			dt.DefaultView.RowStateFilter = drs;

            //1. 除去自增ID列的DataColumn 集合
			List<DataColumn> columns = new List<DataColumn>();
			for (int i = 0; i < dt.Columns.Count; i++)
			{
				if (dt.Columns[i].ColumnName != "Jurassic_SingWellData_SN")
				{
					columns.Add(dt.Columns[i]);
				}
			}
            //2. 获取所有记录
			DataRow[] datarows = dt.Select("1=1","t,b asc");

			for (int i = 0; i < datarows.Length; i++)
			{
				if (datarows[i].RowState != DataRowState.Unchanged && datarows[i].RowState != DataRowState.Detached)
				{
                    //3. 处理新增的，根据ID关键字找到一行数据，然后向XML 文档的指定位置插入
					if (datarows[i].RowState == DataRowState.Added)
					{
						// An added row whose key already has an XML item is not written.
						XmlNode newNode = FindNode(nodeTrace, datarows[i], dt.PrimaryKey, false);
						if (newNode == null)
						{
							newNode = CreateNewNode(nodeTrace,datarows[i],columns);
							int j = i - 1;
							if (j < 0)
							{
								nodeTrace.PrependChild(newNode);
							}
							else
							{
                                nodeTrace.InsertAfter(newNode, this.FindNode(nodeTrace, datarows[j], dt.PrimaryKey, false));
							}
						}
					}
					else if (datarows[i].RowState == DataRowState.Modified)
					{
                        //同上的新增行处理
						XmlNode editNode = FindNode(nodeTrace, datarows[i], dt.PrimaryKey, true);
						if (editNode != null)
						{
							nodeTrace.RemoveChild(editNode);
							XmlNode newNode = CreateNewNode(nodeTrace, datarows[i], columns);
							int j = i - 1;
							if (j < 0)
							{
								nodeTrace.PrependChild(newNode);
							}
							else
							{
								nodeTrace.InsertAfter(newNode, this.FindNode(nodeTrace, datarows[j], dt.PrimaryKey, false));
							}
						}
					}
				}
			}

		}

		/// <summary>
		/// 根据主键查找节点。
		/// </summary>
		/// <param name="node"></param>
		/// <param name="dr"></param>
		/// <param name="pk"></param>
		/// <returns></returns>
		protected XmlNode FindNode(XmlNode node,DataRow row,DataColumn[] pk,bool original)
		{
			// Builds a predicate over all key columns, quoting only string columns, e.g. keys t
			// (double) and name (string) give "*[@t=10 and @name='A']".
			StringBuilder xpath = new StringBuilder("*[");
			//在TraceDataSet元素下查询数据
			for (int i = 0; i < pk.Length; i++)
			{
				xpath.Append("@");
				xpath.Append(pk[i].ColumnName);
				xpath.Append("=");
				string quote = "";
				if (pk[i].DataType == typeof(string))
				{
					quote = "'";
				}
				// Deleted and modified rows pass true so the lookup uses values from before the
				// edit.
				if (original)
				{
					xpath.Append(quote + row[pk[i].ColumnName, DataRowVersion.Original].ToString() + quote);
				}
				else
				{
					xpath.Append(quote + row[pk[i].ColumnName].ToString() + quote);
				}
				if (i < pk.Length - 1)
				{
					xpath.Append(" and ");
				}
			}
			xpath.Append("]");

			return SelectXmlNode(node, xpath.ToString());
		}

        /// <summary>
        /// 根据列创建一个新节点。
        /// </summary>
        /// <param name="dr"></param>
        /// <returns></returns>
        protected virtual XmlNode CreateNewNode(XmlNode node, DataRow row, List<DataColumn> columns)
        {
            // One attribute per column holding the value's ToString text, in the trace node's
            // namespace.
            XmlNode newNode = node.OwnerDocument.CreateElement("Item", node.NamespaceURI);

            for (int i = 0; i < columns.Count; i++)
            {
                XmlAttribute attr = node.OwnerDocument.CreateAttribute(columns[i].ColumnName);
                attr.Value = row[columns[i]].ToString();
                newNode.Attributes.Append(attr);
            }

            return newNode;
        }

		/// <summary>
		/// 取得整个DataTable 的 OuterXml.
		/// </summary>
		/// <param name="dt"></param>
		/// <returns></returns>
		protected virtual string BuildDataXML(DataTable dt)
		{
			// Setting Sort on DefaultView also leaves that sort on the table after this call
			// returns.
			dt.DefaultView.Sort = "t,b asc";
			StringBuilder strBuilder = new StringBuilder();

            //去除ID列，自动增加，没有实际意义
            for (int i = 0; i < dt.DefaultView.Count; i++)
            {
                //1. 转成XML  文件格式
                //头部（特征数据标签）
                strBuilder.Append(@"<Item ");
                //头部属性（多个属性）
				for(int j = 0;j<dt.Columns.Count;j++)
				{
					if (dt.Columns[j].ColumnName != "Jurassic_SingWellData_SN")
					{
						strBuilder.Append(dt.Columns[j].ColumnName);
						strBuilder.Append("=\"");
						// Values are escaped so quotes, ampersands and angle brackets in data stay
						// valid inside the attribute.
						strBuilder.Append(System.Security.SecurityElement.Escape(dt.DefaultView[i][j].ToString()));
						strBuilder.Append("\" ");
					}
				}
                //尾部标签（XML的语法规则）
                strBuilder.Append("></Item>");
            }
			return strBuilder.ToString();
		}

		/// <summary>
		/// 判断路径是否位于数据目录之内。
		/// </summary>
		private bool IsInDataPath(string path)
		{
			try
			{
				// Both paths are made absolute and compared as a case-insensitive prefix; any
				// exception from GetFullPath yields false.
				string basePath = Path.GetFullPath(string.IsNullOrEmpty(this._dataPath) ? "." : this._dataPath);
				if ((string.IsNullOrEmpty(this._dataPath) || this._dataPath.EndsWith(@"\") || this._dataPath.EndsWith("/"))
					&& !basePath.EndsWith(Path.DirectorySeparatorChar.ToString()))
				{
					basePath += Path.DirectorySeparatorChar;
				}
				return Path.GetFullPath(path).StartsWith(basePath, StringComparison.OrdinalIgnoreCase);
			}
			catch (Exception)
			{
				return false;
			}
		}

		#region Properties and Field
		/// <summary>
		/// Base folder for well XML files and per-well file folders.
		/// </summary>
		protected string _dataPath;
        /// <summary>
        /// Set when GetData received the document as an XML string instead of reading a file.
        /// </summary>
        protected bool _isImport;
		#endregion
	}
}
