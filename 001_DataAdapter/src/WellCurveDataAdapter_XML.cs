/*
 * Maps the curve traces in a well's XML file to rows of a DataTable and writes edited rows back.
 * ReadData selects CurveTrace nodes and copies each trace's first child item into a row. When not
 * importing, inline point text is moved into a per-curve text file: the item's text becomes that
 * file's path relative to _dataPath, its form becomes "File", and the XML is saved if anything
 * moved. SaveData loads or creates the XML and passes its TraceDataSet node to WriteData.
 * WriteData applies deleted, added and modified rows, writing point files through CreateFile. All
 * three build file paths the same way: _dataPath + wellId + "\" + wellId + "_" + name + ".txt".
 */
#region 引用命名空间部分

using System;
using System.Data;
using System.Xml;
using System.IO;

using DataCommon;

#endregion



namespace DataAdapter
{
	/// <summary>
	/// 单井曲线\全深度曲线(非采样率)
	/// </summary>
	public class WellCurveDataAdapter_XML : SingleWellDataAdapter_XML
	{
        /// <summary>
        /// 获取表结构
        /// </summary>
        /// <param name="featureId"></param>
        /// <returns></returns>
        protected override DataTable CreateDataTable(string featureId)
        {
            // Rows filled below also use name, count, start, end, minvalue, maxvalue, nullvalue
            // and form, which come from the base table. The two added string columns are file, the
            // point file path relative to _dataPath, and points, the inline point text.
            DataTable dtEdit = base.CreateDataTable(featureId);
            DataColumn fileCol = new DataColumn("file", typeof(System.String));
            dtEdit.Columns.Add(fileCol);

            DataColumn pointCol = new DataColumn("points", typeof(System.String));
            dtEdit.Columns.Add(pointCol);

            return dtEdit;
        }

        /// <summary>
        /// 读曲线
        /// </summary>
        protected override void ReadData(XmlDocument doc, string wellId, string featureId, DataTable dt)
        {
            // 读单井曲线数据
            string xPath = "Layers/WellBore/TraceDataSet/CurveTrace[@did='' or @did='0' or @did='" + (int)FeatureId.PROSPPOCHANGERUNNING + "']";
            // Only curve traces whose did attribute is empty, "0" or this feature's id are loaded;
            // other traces under the same data set are left out of this table.
            XmlNodeList nodes = SelectXmlNodeList(doc.DocumentElement, xPath);

            if (nodes == null) return;
            int nodeCount = nodes.Count;
            bool wasSavePath = false;   //写入曲线文件路径标志

            XmlNode node;
            DataRow drOne;
            string exist;  //是否已存在曲线文件
            string file;
            string points;
            for (int i = 0; i < nodeCount; i++)
            {
                // Only the first child of each CurveTrace is read, as its item. A trace with no
                // child nodes gives null here and adds no row.
                node = nodes[i].ChildNodes[0];
                if (node != null)
                {
                    drOne = dt.NewRow();
                    drOne["name"] = nodes[i].Attributes["pn"].Value;
                    drOne["count"] = node.Attributes["count"].Value;
                    drOne["start"] = node.Attributes["start"].Value;
                    drOne["end"] = node.Attributes["end"].Value;
                    drOne["minvalue"] = node.Attributes["minvalue"].Value;
                    drOne["maxvalue"] = node.Attributes["maxvalue"].Value;
                    drOne["nullvalue"] = node.Attributes["nullvalue"].Value;

                    // In import mode the raw point text goes into the points column, the XML is
                    // left untouched and the file column stays unset.
                    if (_isImport)
                    {
                        drOne["points"] = node.InnerText;
                    }
                    else
                    {
                        exist = node.Attributes["form"].Value;
                        // An item whose form is not "File" still holds its points inline, so they
                        // are written out now. For example, well W1 and item name GR give the file
                        // _dataPath + "W1\W1_GR.txt", and the item's text becomes "W1\W1_GR.txt".
                        if (exist != "File")
                        {
                            file = _dataPath + wellId + "\\" + wellId + "_" + node.Attributes["name"].Value + ".txt";
                            points = node.InnerText;
                            node.InnerText = wellId + "\\" + CreateFile(node.Attributes["name"].Value, file, points);  //写数据
                            node.Attributes["form"].Value = "File";  //写数据格式
                            wasSavePath = true;  //曲线文件保存标志
                        }
                        // Outside import every row reports form "File" and its relative path, with
                        // points set to DBNull. WriteData then treats a later non-null points
                        // value as new data for the file.
                        drOne["form"] = "File";
                        drOne["file"] = node.InnerText;
                        drOne["points"] = DBNull.Value;
                    }

                    dt.Rows.Add(drOne);
                }
            }

            // The document is saved only when at least one item was converted, so the next read
            // finds form "File" and does not write the file again. The read-only flag is cleared
            // first because saving over a read-only file fails.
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
        private string CreateFile(string curveName, string filePath, string points)
        {
            // The path is split at its last backslash; it must contain one, since a result of -1
            // would make Substring throw. Only the bare file name is returned, and callers prefix
            // it with wellId + "\".
            string dir = filePath.Substring(0, filePath.LastIndexOf("\\"));
            string filename = filePath.Substring(filePath.LastIndexOf("\\") + 1);
            if (!Directory.Exists(dir)) Directory.CreateDirectory(dir);
            // FileMode.Create replaces any existing file with the same name.
            FileStream fs = new FileStream(filePath, FileMode.Create, FileAccess.Write);
            StreamWriter sw = new StreamWriter(fs, System.Text.Encoding.Default);
            try
            {
                // A header pair is put in front of the points, then spaces become line breaks and
                // commas become tabs. For example, curve GR with points "100,1.5 101,2.0" gives
                // the lines "深度\tGR", "100\t1.5" and "101\t2.0". A space or comma inside the curve
                // name is converted the same way.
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
                // Closing the writer in finally flushes the text and releases the file even when
                // writing fails.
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
            // 单井曲线\全深度曲线(非采样率)
            string url = _dataPath + wellId + ".xml";
            // An existing file is loaded after its read-only flag is cleared. Otherwise CreateDoc
            // builds a new document, whose TraceDataSet node then receives the changes.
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
            //删除数据
            DataRow[] drs = dt.Select("", "", DataViewRowState.Deleted);
            // Deleted rows only expose their Original version, so file and name are read through
            // DataRowVersion.Original. Joining _dataPath to the stored path can double the
            // separator, so double backslashes are collapsed, and only files ending in txt are
            // deleted.
            for (int m = 0; m < drs.Length; m++)
            {
                string filepath = _dataPath + drs[m]["file", DataRowVersion.Original].ToString();
                filepath = filepath.Replace("\\\\", "\\");
                string ext = filepath.Substring(filepath.LastIndexOf('.') + 1);
                if (ext == "txt")
                {
                    //如果是文本文件
                    if (File.Exists(filepath))
                    {
                        File.Delete(filepath);
                    }
                }

                // The trace is matched by the row's original name, so a row renamed and then
                // deleted still removes the trace it was loaded from.
                XmlNode node = FindCurveTraceNode(nodeDataSet, drs[m]["name", DataRowVersion.Original].ToString());
                if (node != null)
                {
                    nodeDataSet.RemoveChild(node);
                }
            }

            //新增，修改
            string tmpFileName;  //曲线值文件路径
            XmlNode nodeUpdate;   //曲线节点
            string str_file;
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                // Unchanged and Detached rows are skipped; deleted rows fall through because only
                // Added and Modified are handled below.
                if (dt.Rows[i].RowState != DataRowState.Unchanged && dt.Rows[i].RowState != DataRowState.Detached)
                {
                    if (dt.Rows[i].RowState == DataRowState.Added)
                    {
                        //先查找一遍，判断曲线是否已经存在，如不存在再创建(新增的不存在曲线，不存在为null)
                        nodeUpdate = FindCurveTraceNode(nodeDataSet, dt.Rows[i]["name"].ToString());
                        // An added row whose name already matches a trace is skipped entirely: no
                        // file is written and no node changes.
                        if (nodeUpdate == null)
                        {
                            // The row's file and form are set before CreateNewNode copies them
                            // into the new item.
                            tmpFileName = wellId + "\\" + wellId + "_" + dt.Rows[i]["name"].ToString() + ".txt";  //生成点值文件                          
                            CreateFile(dt.Rows[i]["name"].ToString(), _dataPath + tmpFileName, dt.Rows[i]["points"].ToString());
                            dt.Rows[i]["file"] = tmpFileName;
                            dt.Rows[i]["form"] = "File";

                            // CreateNodeTrace already appends the trace to TraceDataSet.
                            // AppendChild first removes a node from its current place, so
                            // appending it again leaves a single CurveTrace as the last child.
                            nodeUpdate = CreateNodeTrace(nodeDataSet.OwnerDocument, dt.Rows[i]["name"].ToString());
                            nodeDataSet.AppendChild(nodeUpdate);
                            nodeUpdate.AppendChild(CreateNewNode(nodeUpdate, dt.Rows[i]));
                        }
                    }
                    else if (dt.Rows[i].RowState == DataRowState.Modified)
                    {
                        // The lookup uses the original name so a renamed row still finds its old
                        // trace; pn is then set to the new name.
                        nodeUpdate = FindCurveTraceNode(nodeDataSet, dt.Rows[i]["name", DataRowVersion.Original].ToString());
                        if (nodeUpdate == null)
                        {
                            nodeUpdate = CreateNodeTrace(nodeDataSet.OwnerDocument, dt.Rows[i]["name"].ToString());
                            nodeDataSet.AppendChild(nodeUpdate);
                        }
                        else
                        {
                            nodeUpdate.Attributes["pn"].Value = dt.Rows[i]["name"].ToString();
                        }

                        // Clearing InnerText drops the old Item child, so the item appended below
                        // replaces it rather than adding a second one.
                        nodeUpdate.InnerText = "";
                        // When the row holds new points, the old file is deleted and a new one is
                        // written under the current name, so a rename also renames the file.
                        // Without points the item keeps the row's existing file path.
                        if (dt.Rows[i]["points"] != null && dt.Rows[i]["points"] != DBNull.Value)
                        {
                            str_file = _dataPath +dt.Rows[i]["file"].ToString();
                            if (File.Exists(str_file))
                            {
                                File.Delete(str_file);
                            }

                            tmpFileName = wellId + "\\" + wellId + "_" + dt.Rows[i]["name"].ToString() + ".txt";  //生成点值文件                            
                            CreateFile(dt.Rows[i]["name"].ToString(), _dataPath + tmpFileName, dt.Rows[i]["points"].ToString());
                            dt.Rows[i]["file"] = tmpFileName;
                        }
                        XmlNode node = CreateNewNode(nodeUpdate, dt.Rows[i]);
                        nodeUpdate.AppendChild(node);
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
        /// The TraceDataSet node is found from the document root, and the method returns null when
        /// either the document or that node is missing. did is left empty, which ReadData's filter
        /// accepts, so the new trace is loaded again on the next read.
        /// </summary>
        protected override XmlNode CreateNodeTrace(XmlDocument doc, string traceName)
        {
            if (null == doc)
            {
                return null;
            }
            XmlNode nodeTraceDataSet = SelectXmlNode(doc.DocumentElement, "Layers/WellBore/TraceDataSet");
            if (null == nodeTraceDataSet)
            {
                return null;
            }
            XmlNode nodeNewRow = doc.CreateElement("CurveTrace", nodeTraceDataSet.NamespaceURI);

            XmlAttribute newattr = doc.CreateAttribute("did");
            nodeNewRow.Attributes.Append(newattr);

            XmlAttribute newattr2 = doc.CreateAttribute("label");
            nodeNewRow.Attributes.Append(newattr2);

            XmlAttribute newattr3 = doc.CreateAttribute("pn");
            newattr3.Value = traceName;
            nodeNewRow.Attributes.Append(newattr3);
            nodeTraceDataSet.AppendChild(nodeNewRow);
            return nodeNewRow;
        }

        /// <summary>
        /// Builds an Item that copies the row's fields as attributes and its file path as text,
        /// with form taken from the row. It does not attach the item; the caller appends it.
        /// </summary>
        private XmlNode CreateNewNode(XmlNode node, DataRow row)
        {
            XmlNode newNode = node.OwnerDocument.CreateElement("Item", node.NamespaceURI);

            XmlAttribute newattr = node.OwnerDocument.CreateAttribute("name");
            newattr.Value = row["name"].ToString();
            newNode.Attributes.Append(newattr);

            XmlAttribute newattr1 = node.OwnerDocument.CreateAttribute("count");
            newattr1.Value = row["count"].ToString();
            newNode.Attributes.Append(newattr1);

            XmlAttribute newattr2 = node.OwnerDocument.CreateAttribute("start");
            newattr2.Value = row["start"].ToString();
            newNode.Attributes.Append(newattr2);

            XmlAttribute newattr3 = node.OwnerDocument.CreateAttribute("end");
            newattr3.Value = row["end"].ToString();
            newNode.Attributes.Append(newattr3);

            XmlAttribute newattr4 = node.OwnerDocument.CreateAttribute("minvalue");
            newattr4.Value = row["minvalue"].ToString();
            newNode.Attributes.Append(newattr4);

            XmlAttribute newattr5 = node.OwnerDocument.CreateAttribute("maxvalue");
            newattr5.Value = row["maxvalue"].ToString();
            newNode.Attributes.Append(newattr5);

            XmlAttribute newattr6 = node.OwnerDocument.CreateAttribute("nullvalue");
            newattr6.Value = row["nullvalue"].ToString();
            newNode.Attributes.Append(newattr6);

            XmlAttribute newattr7 = node.OwnerDocument.CreateAttribute("form");
            newattr7.Value = row["form"].ToString();
            newNode.Attributes.Append(newattr7);

            newNode.InnerText = row["file"].ToString();

            return newNode;
        }

	}
}
