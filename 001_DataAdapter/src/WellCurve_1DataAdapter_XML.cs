/*
 * Presents all curves of one well as a single wide table. Column 0 holds depth, each column from 1
 * to the second-to-last stands for the curve whose trace pn equals the column caption, and the
 * loops here never touch the last column. ReadData turns each trace's points, stored as a file, by
 * sample rate or inline, into "depth,value" pairs and lays them out row by row by index. Unless
 * importing, it moves points that are not in a file into per-curve text files. SaveData loads or
 * creates the XML and calls WriteData. WriteData works out from row states which curve columns
 * changed, rebuilds their point text from the depth-sorted current rows and replaces each such
 * trace's Item with one pointing at a newly written file. Each column's DefaultValue serves as
 * that curve's null value on both read and write.
 */
#region 引用命名空间部分

using System;
using System.IO;
using System.Text;
using System.Xml;
using System.Data;
using System.Collections.Generic;


using DataCommon;


#endregion

namespace DataAdapter
{

	/// <summary>
    /// 全深度曲线(非采样率)
	/// </summary>
	public class WellCurve_1DataAdapter_XML : SingleWellDataAdapter_XML
	{
        /// <summary>
        /// 获取表结构
        /// </summary>
        /// <param name="featureId"></param>
        /// <returns></returns>
        protected override DataTable CreateDataTable(string featureId)
        {
            // Every curve column starts with -9999 as its null value until ReadData replaces it
            // with the trace's nullvalue attribute; column 0 and the last column keep the base
            // defaults.
            DataTable dtEdit = base.CreateDataTable(featureId);
            for (int i = 1; i < dtEdit.Columns.Count-1; i++)
            {
                dtEdit.Columns[i].DefaultValue = -9999;  //默认空值
            }
            return dtEdit;
        }

        /// <summary>
        /// 读曲线
        /// </summary>
        protected override void ReadData(XmlDocument doc, string wellId, string featureId, DataTable dt)
        {
            bool wasSavePath = false;
            //变量
            List<string[]> splitList = new List<string[]>();
            //测井曲线(不包括深度全度曲线，包括采样率曲线)                    
            for (int i = 1; i < dt.Columns.Count-1; i++)
            {
                //根据单井数据中曲线名字获取单井曲线 单井曲线节点
                string curveName = dt.Columns[i].Caption;
                // The trace is looked up by column caption. With no match the column keeps -9999
                // and gets a null slot in splitList, so slot g stays aligned with column g + 1.
                string xPath = "Layers/WellBore/TraceDataSet/CurveTrace[@pn='" + curveName + "']";
                XmlNode nodeCurveTrace = SelectXmlNode(doc.DocumentElement, xPath);
                if (nodeCurveTrace != null)
                {
                    // The trace is expected to hold an Item child, because its attributes are read
                    // without a null check.
                    XmlNode nodeCurveitem = SelectXmlNode(nodeCurveTrace, "Item");
                    //增加和修改第一列的空置值
                    dt.Columns[i].DefaultValue = Convert.ToDouble(nodeCurveitem.Attributes["nullvalue"].Value);

                    //根据存储形式生成点值
                    string points = string.Empty;
                    // For the File form, the stored text is the path passed to GetCurvePoints
                    // together with the well and curve name.
                    if (nodeCurveitem.Attributes["form"].Value == "File")
                    {
                        points = GetCurvePoints(wellId, curveName, nodeCurveitem.InnerText);
                    }
                    else
                    {
                        // In the SampleRate form the text holds only values, and each depth is
                        // rebuilt as start + s * sampleRate. For example, start 1000, rate 0.125
                        // and data "5,6,7" give "1000,5 1000.125,6 1000.25,7".
                        if (nodeCurveitem.Attributes["form"].Value == "SampleRate")
                        {
                            double start = Convert.ToDouble(nodeCurveitem.Attributes["start"].Value);
                            double sampleRate = Convert.ToDouble(nodeCurveitem.Attributes["sampleRate"].Value);
                            string sampledata = nodeCurveitem.InnerText;
                            string[] sampleValueList = sampledata.Split(',');
                            StringBuilder pointsData = new StringBuilder();
                            for (int s = 0; s < sampleValueList.Length; s++)
                            {
                                pointsData.Append((start + s * sampleRate).ToString());
                                pointsData.Append(",");
                                pointsData.Append(sampleValueList[s]);
                                if (s < sampleValueList.Length - 1)
                                {
                                    pointsData.Append(" ");
                                }
                            }
                            points = pointsData.ToString();
                        }
                        else
                        {
                            points = nodeCurveitem.InnerText;
                        }

                        // Points that were not already in a file are written to the curve's text
                        // file. The item then points at that file, its form becomes "File" and its
                        // sampleRate attribute is removed.
                        if (!_isImport)
                        {
                            //生成txt文本文件                            
                            string file = _dataPath  + wellId + "\\" + wellId + "_" + nodeCurveitem.Attributes["name"].Value + ".txt";
                            nodeCurveitem.InnerText = wellId + "\\" + CreateFile(nodeCurveitem.Attributes["name"].Value, file, points); //写数据
                            nodeCurveitem.Attributes["form"].Value = "File";  //写数据格式
                            //删除采样率属性
                            nodeCurveitem.Attributes.Remove(nodeCurveitem.Attributes["sampleRate"]);
                            wasSavePath = true;  //曲线文件保存标志
                        }
                    }

                    //获取曲线点值
                    string[] onlyCurvePoints = null;
                    // Empty point text gives a null slot, the same as a missing trace.
                    if (!string.IsNullOrEmpty(points))
                    {
                        onlyCurvePoints = points.Split(' ');
                    }
                    splitList.Add(onlyCurvePoints);  //只有曲线点值;
                }
                else
                {
                    // A column with no trace keeps its slot too.
                    splitList.Add(null);
                }
            }

            // pointsCount comes from the last curve that has points. Every loaded curve must have
            // at least that many pairs, because row j reads pair j of each one.
            if (splitList.Count > 0)
            {
                int pointsCount = 0;
                for (int i = 0; i < splitList.Count; i++)
                {
                    if (splitList[i]!=null)
                    {
                        pointsCount = splitList[i].Length;//取值，有值才取，避免遇到null曲线取成全局默认值，-9999
                    }
                }
                // Each row takes its depth from pair j of every loaded curve, each overwriting
                // column 0, so the last curve's depth stands. Columns without a curve keep their
                // DefaultValue from NewRow. For example, A "100,1 101,2" and B "100,5 101,6" give
                // rows (100, 1, 5) and (101, 2, 6).
                for (int j = 0; j < pointsCount; j++)
                {
                    DataRow drNew = dt.NewRow();
                    for (int g = 0; g < splitList.Count; g++)
                    {
                        if (splitList[g]!=null)
                        {
                            string[] onlyCurvePoints = splitList[g][j].Split(',');
                            drNew[0] = onlyCurvePoints[0];  //深度值
                            drNew[g + 1] = onlyCurvePoints[1];  //曲线采样值
                        }
                    }
                    dt.Rows.Add(drNew);
                }
            }   

            // The XML is saved back only after a conversion, with the read-only flag cleared first
            // so the save can succeed.
            if(wasSavePath)
            {
                //曲线文件保存到XML文件
                string url = _dataPath + wellId + ".xml";
                if ((File.GetAttributes(url) & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
                {
                    File.SetAttributes(url, FileAttributes.Normal);
                }
                doc.Save(url);
            }
        }

        /// <summary>
        /// 曲线生成文本文件
        /// </summary>
        /// <param name="filePath"></param>
        /// <param name="points"></param>
        /// <returns></returns>
        private string CreateFile(string curveName, string filePath, string points)
        {
            // Same file writer as the single-curve adapter: the path needs a backslash, the file
            // is replaced, a header pair goes first, spaces become line breaks and commas become
            // tabs, and the bare file name is returned.
            string dir = filePath.Substring(0, filePath.LastIndexOf("\\"));
            string filename = filePath.Substring(filePath.LastIndexOf("\\") + 1);
            if (!Directory.Exists(dir)) Directory.CreateDirectory(dir);
            FileStream fs = new FileStream(filePath, FileMode.Create, FileAccess.Write);
            StreamWriter sw = new StreamWriter(fs, System.Text.Encoding.Default);
            try
            {
                string data = "深度," + curveName + " " + points;
                data = data.Replace(" ", "\r\n");
                data = data.Replace(",", "\t");
                sw.Write(data);
            }
            catch (Exception e)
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
        /// 保存
        /// </summary>
        /// <param name="wellId">井数据源</param>
        /// <param name="dt">要保存的数据</param>
        public override void SaveData(string wellId, string featureId, DataTable dt)
        {
            // 曲线文件保存到XML文件 (全深度，非采样率20130505)
            string url = _dataPath + wellId + ".xml";
            // An existing file is loaded after its read-only flag is cleared; otherwise CreateDoc
            // builds one. WriteData then edits the TraceDataSet node before the document is saved.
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

            string xPath = "Layers/WellBore/TraceDataSet";
            XmlNode node = SelectXmlNode(doc.DocumentElement, xPath);

            WriteData(node, dt, wellId);

            doc.Save(url);
        }

        /// <summary>
        /// 写入数据
        /// </summary>
        /// <param name="nodeDataSet"></param>
        /// <param name="dt"></param>
        protected override void WriteData(XmlNode nodeDataSet, DataTable dt, string wellId)
        {
            // The list collects the curve columns whose files must be rebuilt; IsCurveChaged means
            // all of them must be.
            List<DataColumn> dataChangedCurvelist = new List<DataColumn>();
            bool IsCurveChaged = false;
            // The table's DefaultView is reused throughout. It ends this method with CurrentRows,
            // a sort and the last row filter applied.
            dt.DefaultView.RowStateFilter = DataViewRowState.Deleted;  //删除数据
            if (dt.DefaultView.Count > 0)  //单井表格会出现删除行之后，将删除的数据重新恢复过来，导致Deleted的DataRowView数据为0
            {
                // Deleted rows still count in Rows until changes are accepted. Equal counts
                // therefore mean every row was deleted, and then every curve trace is removed and
                // nothing else is written.
                if (dt.DefaultView.Count == dt.Rows.Count)
                {
                    //删除数据(单井只能是删除深度)
                    for (int m = 1; m < dt.Columns.Count-1; m++)
                    {
                        XmlNode node = FindCurveTraceNode(nodeDataSet, dt.Columns[m].Caption);
                        if (node != null)
                        {
                            nodeDataSet.RemoveChild(node);
                        }
                    }
                    return;
                }
                // When only some rows are deleted, every curve is rebuilt.
                IsCurveChaged = true;
            }
            else
            {
                dt.DefaultView.RowStateFilter = DataViewRowState.Added;  //新建数据
                if (dt.DefaultView.Count > 0)
                {
                    IsCurveChaged = true;
                }
                else  //修改数据判断深度变化以及哪些曲线发生了变化集合传进 获取     20120119
                {
                    // When there are only modified rows, a depth change on any row rebuilds every
                    // curve. Otherwise the columns whose value differs from the original are
                    // collected. For example, with 3 curve columns, one row changing column 1 and
                    // another changing columns 2 and 3 fill the list, so the flag is set.
                    DataRow[] drsModifyCorve = dt.Select("", "", DataViewRowState.ModifiedCurrent);
                    for (int k = 0; k < drsModifyCorve.Length; k++)
                    {
                        if (Convert.ToDouble(drsModifyCorve[k][0]) != Convert.ToDouble(drsModifyCorve[k][0, DataRowVersion.Original]))  //深度有变化，曲线文件需要全部重新生成
                        {
                            IsCurveChaged = true;
                        }
                        else
                        {
                            for (int c = 1; c < dt.Columns.Count-1;c++)
                            {
                                if (!dataChangedCurvelist.Contains(dt.Columns[c])  //可能存在多行曲线改变，最后合集那是所有曲线都发生变化，不需要再便利比较
                                    && Convert.ToDouble(drsModifyCorve[k][c]) != Convert.ToDouble(drsModifyCorve[k][c, DataRowVersion.Original]))  //曲线变化情况
                                {
                                    dataChangedCurvelist.Add(dt.Columns[c]);
                                    if (dataChangedCurvelist.Count == dt.Columns.Count - 2)  //20120124
                                    {
                                        IsCurveChaged = true;
                                        break;
                                    }
                                }
                            }
                        }
                        // The break at the inner loop only leaves the column loop; this check also
                        // ends the row loop once all curves are known to change.
                        if (IsCurveChaged)  //20120124 优化判断，减少循环次数(之前出现过表格有50000行，卡死的情况，优化后不卡)
                        {
                            break;
                        }
                    }
                }
            }
            //数据新增，曲线文件保存时会根据点值，整行新建保存（深度曲线是必须存在不能删除的），根据整行存进数据库的就是这样的，不影响整体生成文件  20120118
            if (IsCurveChaged)  
            {
                // The list is refilled in column order so that index c of listStringBuilder
                // matches curve c.
                dataChangedCurvelist.Clear();
                for (int m = 1; m < dt.Columns.Count-1; m++)
                {
                    dataChangedCurvelist.Add(dt.Columns[m]);
                }
            }
            if (dataChangedCurvelist.Count > 0)
            {
                // There is at least one current row here because the case where all rows were
                // deleted returned earlier. Count, start and end depth come from the depth-sorted
                // view.
                dt.DefaultView.RowStateFilter = DataViewRowState.CurrentRows;  //现用有行
                dt.DefaultView.Sort = dt.Columns[0].ColumnName;  //排序
                int count = dt.DefaultView.Count;
                double startvalue = Convert.ToDouble(dt.DefaultView[0][0]);
                double endvalue = Convert.ToDouble(dt.DefaultView[count - 1][0]);

                List<StringBuilder> listStringBuilder = new List<StringBuilder>();
                for (int c = 0; c < dataChangedCurvelist.Count;c++)
                {
                    listStringBuilder.Add(new StringBuilder());
                }
                // One pass builds "depth,value" pairs, separated by spaces, for each changed
                // curve, in the format ReadData splits.
                for (int m = 0; m < dt.DefaultView.Count; m++)
                {
                    for (int c = 0; c < dataChangedCurvelist.Count;c++)
                    {
                        listStringBuilder[c].Append(dt.DefaultView[m][0].ToString());  //深度值
                        listStringBuilder[c].Append(",");
                        listStringBuilder[c].Append(dt.DefaultView[m][dataChangedCurvelist[c].ColumnName].ToString());  //曲线值
                        if (m < dt.DefaultView.Count - 1)
                        {
                            listStringBuilder[c].Append(" ");
                        }                        
                    }
                }

                // A changed curve gets a new file and Item; an unchanged one only has its stored
                // nullvalue refreshed.
                for (int m = 1; m < dt.Columns.Count-1; m++) 
                {
                    //根据输入的曲线名字查找 单井曲线节点（修改删除曲线，比较慢，之前删除还可以，修改也解决了(轮训循环比较慢) 20120126）
                    XmlNode node = FindCurveTraceNode(nodeDataSet, dt.Columns[m].Caption);
                    if (dataChangedCurvelist.Contains(dt.Columns[m]))
                    {
                        if (node == null)
                        {
                            // For a missing trace, the third '#'-separated field of the string
                            // ConfigManager.CheckFeatureByName returns for the caption becomes the
                            // did.
                            string[] codes = ConfigManager.CheckFeatureByName(dt.Columns[m].Caption).Split('#');
                            node = CreateNodeTrace(nodeDataSet, dt.Columns[m].Caption, codes[2]);
                        }
                        // Rows equal to the null value are filtered out, and the view is sorted by
                        // the curve's own values, so the min and max written below are the value
                        // range. If every row is null, the null value is used for both.
                        dt.DefaultView.RowFilter = dt.Columns[m].ColumnName + "<>" + Convert.ToString(dt.Columns[m].DefaultValue, System.Globalization.CultureInfo.InvariantCulture);
                        // Re-sorting by the curve column does no harm, because the point text was
                        // already built from the depth-sorted view.
                        dt.DefaultView.Sort = dt.Columns[m].ColumnName;
                        double minValue = dt.DefaultView.Count > 0 ? Convert.ToDouble(dt.DefaultView[0][dt.Columns[m].ColumnName]) : Convert.ToDouble(dt.Columns[m].DefaultValue);
                        double maxValue = dt.DefaultView.Count > 0 ? Convert.ToDouble(dt.DefaultView[dt.DefaultView.Count - 1][dt.Columns[m].ColumnName]) : Convert.ToDouble(dt.Columns[m].DefaultValue);
                        //生成txt文本文件                            
                        string file = _dataPath + wellId + "\\" + wellId + "_" + dt.Columns[m].Caption + ".txt";
                        // count, start and end describe all current rows, including rows holding
                        // the null value. minvalue and maxvalue come from the filtered view.
                        string fileName = CreateFile(dt.Columns[m].Caption, file, listStringBuilder[dataChangedCurvelist.IndexOf(dt.Columns[m])].ToString());   //点值存放的文件
                        XmlNode itemNew = CreateNewNode(node, dt.Columns[m].Caption, count, startvalue, endvalue, minValue, maxValue, Convert.ToDouble(dt.Columns[m].DefaultValue), fileName);
                        itemNew.InnerText = wellId + "\\" + fileName;
                        // Clearing the text drops the old Item, so the trace holds only the new
                        // one.
                        node.InnerText = "";
                        node.AppendChild(itemNew);
                    }
                    else if (node != null)  //更新点数据    20120123 必须要找到该节点才可以，之前有未找到节点情况，程序会异常
                    {
                        XmlNode nodeItem = SelectXmlNode(node, "Item");
                        if (nodeItem != null)
                        {
                            // This keeps the stored null value in step with the column's
                            // DefaultValue even though the points did not change.
                            nodeItem.Attributes["nullvalue"].Value = dt.Columns[m].DefaultValue.ToString();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 根据曲线名字查找曲线节点
        /// </summary>
        /// <returns></returns>
        private XmlNode FindCurveTraceNode(XmlNode node, string curveName)
        {
            // Matches any direct child of the given node whose pn attribute equals the curve name.
            string xpath = "*[@pn='" + curveName + "']";
            return SelectXmlNode(node, xpath);
        }

        /// <summary>
        /// 创建曲线项跟节点
        /// </summary>
        /// <param name="nodeDataSet">曲线节点</param>
        /// <param name="curveName">曲线名称</param>
        /// <param name="did">曲线代码</param>
        /// <returns>创建的曲线项根节点</returns>
        private XmlNode CreateNodeTrace(XmlNode nodeDataSet, string curveName, string did)
        {
            // Unlike the single-curve adapter, this version appends the trace to the node it is
            // given and fills did, leaving label empty.
            if (nodeDataSet == null)
            {
                return null;
            }
            //创建曲线项
            XmlDocument doc = nodeDataSet.OwnerDocument;
            XmlNode nodeNewRow = doc.CreateElement("CurveTrace", nodeDataSet.NamespaceURI);

            //曲线项属性
            XmlAttribute newattr = doc.CreateAttribute("did");
            newattr.Value = did;
            nodeNewRow.Attributes.Append(newattr);
            //曲线项属性
            XmlAttribute newattr2 = doc.CreateAttribute("label");
            nodeNewRow.Attributes.Append(newattr2);
            //曲线项属性
            XmlAttribute newattr3 = doc.CreateAttribute("pn");
            newattr3.Value = curveName; 
            nodeNewRow.Attributes.Append(newattr3);
            nodeDataSet.AppendChild(nodeNewRow);
            return nodeNewRow;
        }

        private XmlNode CreateNewNode(XmlNode node, string curveName, int count, double start, double end, double minvalue, double maxvalue, double nullvalue,string fileName)
        {
            // The text is left empty; the caller sets it to the well-relative file path. form is
            // always "File".
            XmlNode newNode = node.OwnerDocument.CreateElement("Item", node.NamespaceURI);

            XmlAttribute newattr = node.OwnerDocument.CreateAttribute("name");
            newattr.Value = curveName;
            newNode.Attributes.Append(newattr);

            XmlAttribute newattr1 = node.OwnerDocument.CreateAttribute("count");
            newattr1.Value = count.ToString();
            newNode.Attributes.Append(newattr1);

            XmlAttribute newattr2 = node.OwnerDocument.CreateAttribute("start");
            newattr2.Value = start.ToString();
            newNode.Attributes.Append(newattr2);

            XmlAttribute newattr3 = node.OwnerDocument.CreateAttribute("end");
            newattr3.Value = end.ToString();
            newNode.Attributes.Append(newattr3);

            XmlAttribute newattr4 = node.OwnerDocument.CreateAttribute("minvalue");
            newattr4.Value = minvalue.ToString();
            newNode.Attributes.Append(newattr4);

            XmlAttribute newattr5 = node.OwnerDocument.CreateAttribute("maxvalue");
            newattr5.Value = maxvalue.ToString();
            newNode.Attributes.Append(newattr5);

            XmlAttribute newattr6 = node.OwnerDocument.CreateAttribute("nullvalue");
            newattr6.Value = nullvalue.ToString();
            newNode.Attributes.Append(newattr6);

            XmlAttribute newattr7 = node.OwnerDocument.CreateAttribute("form");
            newattr7.Value = "File";
            newNode.Attributes.Append(newattr7);

            return newNode;
        }
	}
}
