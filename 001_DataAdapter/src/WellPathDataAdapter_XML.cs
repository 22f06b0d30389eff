/*
 * Loads and stores a well's deviation survey, rows of Depth, Inclination and Azimuth, from the
 * Path node under WellBore. The point text is made of "azimuth,inclination,depth" triples
 * separated by spaces. With DataFormat "-1", the node's text is the path, relative to _dataPath,
 * of a tab-separated file with one header line. With "0" or "1", the triples sit inline. ReadData
 * converts inline data to a file unless importing, then saves the XML. SaveData makes sure a Path
 * node with DataFormat exists, and WriteData rewrites the file from the depth-sorted table.
 */
#region 引用命名空间部分

using System;
using System.Data;
using System.Text;
using System.Xml;
using System.IO;
using System.Globalization;

using DataCommon;
#endregion



namespace DataAdapter
{
	/// <summary>
	/// 井斜
	/// </summary>
	public class WellPathDataAdapter_XML : SingleWellDataAdapter_XML
	{
		/// <summary>
        /// 加载井斜数据
        /// </summary>
        /// <param name="doc"></param>
        /// <param name="wellId"></param>
        /// <param name="featureID"></param>
        /// <param name="dt"></param>
		protected override void ReadData(XmlDocument doc, string wellId, string featureID, DataTable dt)
		{
            string xpath = "Layers/WellBore/Path";
            XmlNode nodePath = SelectXmlNode(doc.DocumentElement, xpath);
            // The table stays empty when there is no Path node, its text is empty or it has no
            // DataFormat attribute.
            if (nodePath == null)
            {
                return;
            }
            bool wasSavePath = false;   //写入曲线文件路径标志
            string filepath = nodePath.InnerText;
            if (filepath == "")
            {
                return;
            }
            XmlNode nodePathForm = SelectXmlNode(doc.DocumentElement, "Layers/WellBore/Path[@DataFormat]");
            if (nodePathForm == null)
            {
                return;
            }
            string dataformat = nodePath.Attributes.GetNamedItem("DataFormat").Value;
            double depth = 0;
            double inc = 0;
            double azi = 0;
            if (dataformat == "-1")
            {
                //文件格式
                string[] lines = File.ReadAllLines(_dataPath + filepath);
                for (int i = 1; i < lines.Length; i++)
                {
                    string[] str1 = lines[i].Split('\t');
                    azi = double.Parse(str1[0], CultureInfo.InvariantCulture);
                    inc = double.Parse(str1[1], CultureInfo.InvariantCulture);
                    depth = double.Parse(str1[2], CultureInfo.InvariantCulture);                    
                    DataRow row = dt.NewRow();
                    row["Depth"] = depth;
                    row["Inclination"] = inc;
                    row["Azimuth"] = azi;
                    dt.Rows.Add(row);
                }
            }
            else
            {
                //旧格式
                if (dataformat == "0" || dataformat == "1")
                {
                    string file = _dataPath  + wellId + "\\" + wellId + "_Deviation.txt";
                    string data = nodePath.InnerText;
                    if (!_isImport)
                    {
                        nodePath.InnerText = wellId + "\\" + CreateFile(file, nodePath.InnerText);
                        XmlAttribute newattr = doc.CreateAttribute("DataFormat");
                        newattr.Value = "-1";
                        nodePath.Attributes.Append(newattr);
                        wasSavePath = true;
                    }
                }
                // filepath still holds the node's original inline text, read before the node was
                // repointed. Its length must be a multiple of three values. For example, "10,2,100
                // 12,3,200" gives rows (100, 2, 10) and (200, 3, 12).
                filepath = filepath.Replace(" ", ",");
                string[] stemp = filepath.Split(',');
                for (int i = 0; i < stemp.Length; i = i + 3)
                {
                    azi = double.Parse(stemp[i], CultureInfo.InvariantCulture);
                    inc = double.Parse(stemp[i + 1], CultureInfo.InvariantCulture);
                    depth = double.Parse(stemp[i + 2], CultureInfo.InvariantCulture);
                    DataRow row = dt.NewRow();
                    row["Depth"] = depth;
                    row["Inclination"] = inc;
                    row["Azimuth"] = azi;
                    dt.Rows.Add(row);
                }
            }
            //XML
            if (wasSavePath)
            {
                string url = _dataPath + wellId + ".xml";
                if ((File.GetAttributes(url) & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
                {
                    File.SetAttributes(url, FileAttributes.Normal);
                }
                doc.Save(url);
            }
		}

        /// <summary>
        /// 单井曲线生成文本文件
        /// </summary>
        /// <param name="filePath"></param>
        /// <param name="points"></param>
        /// <returns></returns>
        private string CreateFile(string filePath,string points)
        {
            // The path must contain a backslash, and any existing file is replaced. Only the bare
            // file name is returned.
            string dir = filePath.Substring(0, filePath.LastIndexOf("\\"));
            string filename = filePath.Substring(filePath.LastIndexOf("\\") + 1);
            if (!Directory.Exists(dir)) Directory.CreateDirectory(dir);
            FileStream fs = new FileStream(filePath, FileMode.Create, FileAccess.Write);
            StreamWriter sw = new StreamWriter(fs,System.Text.Encoding.Default);
            try
            {
                // After the replacements, the header becomes one tab-separated line and each
                // triple becomes its own line, matching what ReadData skips and splits.
                string data = "方位角,倾角,深度, " + points ;
                data = data.Replace(" ", "\r\n");
                data = data.Replace(",", "\t");
                sw.Write(data);
            }
            catch(Exception e)
            {
                throw e;
            }
            finally
            {
                sw.Close();
                fs.Close();
            }
            return filename;
        }

        /// <summary>
        /// 写入xml文件
        /// </summary>
        /// <param name="nodeTrace"></param>
        /// <param name="dataSource"></param>
        protected override void WriteData(XmlNode nodeTrace, DataTable dataSource, string wellId)
        {
            // Sorting the DefaultView also leaves the table's view sorted by Depth; ToTable copies
            // the rows in that order.
            DataView dv = dataSource.DefaultView;
            dv.Sort = "Depth ASC";
            DataTable dtTmp = dv.ToTable();
            StringBuilder strBuilder = new StringBuilder();
            for (int i = 0; i < dtTmp.Rows.Count; i++)
            {
                DataRow row = dtTmp.Rows[i];
                double azi = double.Parse(row["Azimuth"].ToString());
                double inc = double.Parse(row["Inclination"].ToString());
                double depth = double.Parse(row["Depth"].ToString());
                // Points are written with a dot as decimal separator, since the comma and the
                // space separate the values.
                strBuilder.Append(azi.ToString(CultureInfo.InvariantCulture));
                strBuilder.Append(",");
                strBuilder.Append(inc.ToString(CultureInfo.InvariantCulture));
                strBuilder.Append(",");
                strBuilder.Append(depth.ToString(CultureInfo.InvariantCulture));
                if (i != dtTmp.Rows.Count - 1)
                {
                    strBuilder.Append(" ");
                }
            }

            string data = strBuilder.ToString();
            string file = wellId + "\\" + wellId + "_Deviation.txt";
            // The node is pointed at the rewritten deviation file, so older inline points are
            // not read again.
            CreateFile( _dataPath + file, data);
            nodeTrace.InnerText = file;
            // The node always carries DataFormat here, because SaveData selects a Path node with
            // that attribute or creates one.
            nodeTrace.Attributes["DataFormat"].Value = "-1";
        }

        /// <summary>
        /// 保存井斜数据
        /// </summary>
        /// <param name="wellId"></param>
        /// <param name="dt"></param>
        public override void SaveData(string wellId, string featureId, DataTable dt)
        {            
            //XML
            string url = _dataPath + wellId + ".xml";
            XmlDocument doc = new XmlDocument();
            if (File.Exists(url))
            {
                if ((File.GetAttributes(url) & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
                {
                    File.SetAttributes(url, FileAttributes.Normal);
                }
                doc.Load(url);
            }
            else
            {
                CreateDoc(doc, wellId);
            }
            

            // Without a Path node that carries DataFormat, a new Path is appended, even if a Path
            // without the attribute exists.
            string xPath = "Layers/WellBore/Path[@DataFormat]";
            XmlNode node = SelectXmlNode(doc.DocumentElement, xPath);
            if (node == null)
            {
                node = CreateNodeTrace(wellId, doc, featureId );
            }
            WriteData(node, dt,wellId);
            doc.Save(url);
        }

        /// <summary>
        /// 创建井斜节点
        /// </summary>
        /// <param name="doc"></param>
        /// <returns></returns>
        protected virtual XmlNode CreateNodeTrace(string wellId,XmlDocument doc,string featureId)
        {
            if (null == doc)
            {
                return null;
            }
            // The WellBore node must exist, since it is used without a null check. The preset text
            // and DataFormat are overwritten by WriteData anyway.
            XmlNode nodeWellBore = SelectXmlNode(doc.DocumentElement, "Layers/WellBore");
            XmlNode nodeNewRow = nodeWellBore.OwnerDocument.CreateElement("Path", nodeWellBore.NamespaceURI);

            XmlAttribute newattr = nodeWellBore.OwnerDocument.CreateAttribute("DataFormat");
            nodeNewRow.InnerText = wellId + "\\" + wellId + "_Deviation.txt";
            newattr.Value = "-1";
            nodeNewRow.Attributes.Append(newattr);
            nodeWellBore.AppendChild(nodeNewRow);
            return nodeNewRow;
        }
	}
}
