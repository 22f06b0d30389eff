/*
 * Reads and writes picture rows for one feature of a well, keeping image bytes as separate image
 * files in a folder named after the well and only their file names in the well's XML. ReadData
 * walks the Item elements under the feature's node and, when an Image child has an empty file
 * attribute, decodes its base64 text into a file, points the attribute at that file, clears the
 * text and saves the XML back. WriteData follows the base class's incremental save. It also
 * deletes image files for deleted rows and turns the base64 "format" column of added or modified
 * rows into new files. It clears that column before the XML element is built.
 */
using System;
using System.Linq;
using System.IO;
using System.Xml;
using System.Data;
using System.Drawing;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace DataAdapter
{
	/// <summary>
	/// 图片单井数据访问类。
	/// </summary>
	public class PictureSingWellDataAdapter_XML : SingleWellDataAdapter_XML
	{
		/// <summary>
		/// 从配置文件中取到列配置，然后读取图片数据。
		/// </summary>
		/// <param name="wellId"></param>
		/// <param name="featureId"></param>
		protected override void ReadData(XmlDocument doc, string wellId, string featureId, DataTable dt)
		{
			XmlNode nodeDoc = doc.DocumentElement;

            //读取XML特征数据
			string xPath = string.Format(@"Layers/WellBore/TraceDataSet/*[@did='{0}']", featureId);
			// SelectXmlNode adds a namespace prefix to each step when the root element has a
			// namespace, so the same relative path works for plain and namespaced files.
			XmlNode traceNode = this.SelectXmlNode(nodeDoc, xPath);

			if (null == traceNode)
			{
				return;
			}

			// Set once any embedded image has been moved out to a file; the well XML is rewritten
			// only in that case.
			bool bSave = false;
			int cntChild = traceNode.ChildNodes.Count;

            //逐行
			for (int i = 0; i < cntChild; i++)
			{
                // Each child element becomes one row; its t, b and remark attributes must exist,
                // because GetNamedItem returns null for a missing one and reading Value then
                // throws.
                XmlNode itemNode = traceNode.ChildNodes[i];
				if (null != itemNode)
				{
					DataRow dr = dt.NewRow();

					dr["t"] = itemNode.Attributes.GetNamedItem("t").Value;
					dr["b"] = itemNode.Attributes.GetNamedItem("b").Value;
					dr["remark"] = itemNode.Attributes.GetNamedItem("remark").Value;

                    // Only the first child is treated as the Image element; a row whose Image has
                    // no file attribute gets no file value.
                    if (null != itemNode.ChildNodes[0]
                        && null != itemNode.ChildNodes[0].Attributes.GetNamedItem("file"))
                    {
						//兼容XML文件里面存储方式（文件存储方式和直接存储方式）
						//file属性为空时，图片内容存储在InnerText中，此时改为文件存储方式
                        if (string.IsNullOrEmpty(itemNode.ChildNodes[0].Attributes.GetNamedItem("file").Value))
                        {
							// The name comes from the feature ID and the child's position, e.g.
							// feature "F1" at index 2 gives "F1_2.bmp" inside the folder named
							// after the well.
							string filepath = this._dataPath + wellId + @"\" + featureId + @"_" + i.ToString() + @".bmp";
							if (!this.IsInDataPath(filepath))
							{
								throw new ArgumentException("wellId");
							}
							// InnerText holds base64 image data; Bitmap decodes it and Save writes
							// it to the computed path with backslashes turned into the platform
							// separator.
							MemoryStream ms = new MemoryStream(Convert.FromBase64String(itemNode.ChildNodes[0].InnerText));
							Bitmap img = new Bitmap(ms);
							img.Save(filepath.Replace('\\', Path.DirectorySeparatorChar));
							img.Dispose();
							ms.Dispose();

							string fileName = featureId + @"_" + i.ToString() + @".bmp";

							dr["file"] = fileName;

							#region 加关联ID赋值
							// Rewriting the attribute and emptying the text turns the stored item
							// into the file form, so the next read takes the else branch below.
							itemNode.ChildNodes[0].Attributes.GetNamedItem("file").Value = fileName;
							itemNode.ChildNodes[0].InnerText = "";
							#endregion

							bSave = true;
						}
						else
						{
							dr["file"] = itemNode.ChildNodes[0].Attributes.GetNamedItem("file").Value;
						}
                    }

					dt.Rows.Add(dr);
				}
			}
			// The read-only flag is cleared first so Save can overwrite the well file.
			if (bSave)
			{
				string fileName = this._dataPath + wellId + ".xml";
				if ((File.GetAttributes(fileName) & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
				{
					File.SetAttributes(fileName, FileAttributes.Normal);
				}
				doc.Save(fileName);
			}
		}

		/// <summary>
		/// 数据库中保存的文件顺序与本地文件存储中不一致(文件中是数据库中的子集)，
		/// 导致保存单井数据时会出错（未保存好，本地有多余文件）。
		/// 根据XML中存储方式修改代码。
		/// </summary>
		/// <param name="nodeTrace"></param>
		/// <param name="dr"></param>
		/// <returns></returns>
		protected override void WriteData(XmlNode nodeTrace, DataTable dt, string wellId)
		{
			// Folder for this well's images; the file names stored in rows are relative to it.
			string filePath = this._dataPath + wellId + @"\";

			//删除数据库中不存在的记录删除本地磁盘中的相关图片文件

			DataRow[] deletedrows = dt.Select("", "", DataViewRowState.Deleted);
			for (int i = 0; i < deletedrows.Length; i++)
			{
				string fileName = filePath + deletedrows[i]["file",DataRowVersion.Original].ToString();
				if (this.IsInDataPath(fileName) && File.Exists(fileName))
				{
					File.Delete(fileName);
				}

                // Matching by original key values finds the XML item that was written before the
                // row was deleted.
                XmlNode delNode = this.FindNode(nodeTrace, deletedrows[i], dt.PrimaryKey, true);
                if (null != delNode)
                {
                    nodeTrace.RemoveChild(delNode);
                }
			}

			// Current rows in t,b order; the row at i-1 is the insertion anchor, so the XML items
			// keep this order.
			DataRow[] datarows = dt.Select("1=1", "t,b asc");

			for (int i = 0; i < datarows.Length; i++)
			{
				if (datarows[i].RowState != DataRowState.Unchanged && datarows[i].RowState != DataRowState.Detached)
				{
					if (datarows[i].RowState == DataRowState.Added)
					{
						XmlNode newNode = FindNode(nodeTrace, datarows[i], dt.PrimaryKey, false);
						if (newNode == null)
						{
							#region 依据“format（图片数据）、file（文件名）”存储为本地文件
							// A non-empty file name means the format column holds the base64
							// image. CreateFile may pick a free name such as "a(1).bmp" instead of
							// "a.bmp", and that name is written back to the row.
							if (null != datarows[i]["file"]
								&& System.DBNull.Value != datarows[i]["file"]
								&& !string.IsNullOrEmpty(datarows[i]["file"].ToString()))
							{
								string filename = CreateFile(filePath + datarows[i]["file"].ToString(), Convert.FromBase64String(datarows[i]["format"].ToString()));

								datarows[i]["file"] = filename;//=图片文件名（含后缀）
							}
							// Cleared so CreateNewNode writes no format attribute and the image
							// data stays only in the file.
							datarows[i]["format"] = null;	//清空图片数据，不写入XML
							#endregion

							newNode = CreateNewNode(nodeTrace,datarows[i]);

							// XmlNode.InsertAfter with a null reference node inserts at the start,
							// which is where the new node lands if the previous row's node is not
							// found.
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
						// Looking up by original key values still finds the element when the edit
						// changed a key column.
						XmlNode editNode = FindNode(nodeTrace, datarows[i], dt.PrimaryKey, true);
						if (editNode != null)
						{
							#region 替换图片文件
							// A non-empty format means the image was replaced: the file under the
							// original name is deleted before the new one is written.
							if (null != datarows[i]["format"]
								&& !string.IsNullOrEmpty(datarows[i]["format"].ToString()))
							{
								string filename = filePath + datarows[i]["file", DataRowVersion.Original].ToString();// 删除原文件
								if (this.IsInDataPath(filename) && File.Exists(filename))
								{
									File.Delete(filename);
								}

								if (null != datarows[i]["file"]
									&& System.DBNull.Value != datarows[i]["file"]
									&& !string.IsNullOrEmpty(datarows[i]["file"].ToString()))
								{
									filename = filePath + datarows[i]["file"].ToString();
									string uploadFilename = CreateFile(filename, Convert.FromBase64String(datarows[i]["format"].ToString()));//存储新文件
									datarows[i]["file"] = uploadFilename;
								}

								datarows[i]["format"] = null;
							}
							#endregion

							// The old element is removed and rebuilt from the row, then placed
							// after the previous sorted row's node.
							nodeTrace.RemoveChild(editNode);
							XmlNode newNode = CreateNewNode(nodeTrace, datarows[i]);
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
		/// 兼容上传图片重复及大小写问题
		/// </summary>
		/// <param name="filePath">文件名称（含路径）</param>
		/// <param name="entity">文件流数据</param>
		/// <returns></returns>
		private string CreateFile(string filePath,byte[] entity)
		{
			// Paths outside the data folder raise ArgumentException before any folder or file is
			// created.
			if (!this.IsInDataPath(filePath))
			{
				throw new ArgumentException("filePath");
			}
            // The path is split at its last backslash into folder and name, and the name is split
            // at its last dot; a name without a dot makes the Substring calls throw.
            string path = filePath.Substring(0, filePath.LastIndexOf(@"\") + 1);
			string name = filePath.Substring(filePath.LastIndexOf(@"\") + 1);
			name = name.Substring(0, name.LastIndexOf("."));
			string ext = filePath.Substring(filePath.LastIndexOf("."));

			int cnt = 1;
			if (!Directory.Exists(path))
            {
                Directory.CreateDirectory(path);
            }
			// "(n)" is added to the base name until no file exists, e.g. with "F1_0.bmp" taken it
			// tries "F1_0(1).bmp", then "F1_0(2).bmp".
			while (File.Exists(filePath))
			{
				filePath = path + name + "(" + cnt.ToString()+ ")" + ext;
				cnt++;
			}

			MemoryStream ms = new MemoryStream(entity);
			Bitmap img = new Bitmap(ms);
			img.Save(filePath.Replace('\\', Path.DirectorySeparatorChar));
			img.Dispose();
			ms.Dispose();

			// Only the file name is returned, relative to the folder, since that is what rows and
			// the XML store.
			return filePath.Substring(path.Length);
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
				// The trailing separator is kept when the configured path has one, so a sibling
				// folder whose name starts with the same text does not count as inside.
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

		/// <summary>
		/// 根据图片数据行创建一个新节点。
		/// </summary>
		/// <param name="node"></param>
		/// <param name="row"></param>
		/// <returns></returns>
		private XmlNode CreateNewNode(XmlNode node, DataRow row)
		{
			// Builds an Item with t, b and remark attributes and one Image child in the trace
			// node's namespace, so later XPath lookups find it.
			XmlNode newNode = node.OwnerDocument.CreateElement("Item", node.NamespaceURI);
			XmlAttribute attr = node.OwnerDocument.CreateAttribute("t");
			attr.Value = row["t"].ToString();
			newNode.Attributes.Append(attr);

			attr = node.OwnerDocument.CreateAttribute("b");
			attr.Value = row["b"].ToString();
			newNode.Attributes.Append(attr);

			attr = node.OwnerDocument.CreateAttribute("remark");
			attr.Value = row["remark"].ToString();
			newNode.Attributes.Append(attr);

			XmlNode imageNode = node.OwnerDocument.CreateElement("Image", node.NamespaceURI);
			// file and format attributes are added only when non-empty, so a row without an image
			// gets a bare Image element.
			if (null != row["file"]
				&& System.DBNull.Value != row["file"]
				&& !string.IsNullOrEmpty(row["file"].ToString()))
			{
				XmlAttribute attr2 = node.OwnerDocument.CreateAttribute("file");
				attr2.Value = row["file"].ToString();
				imageNode.Attributes.Append(attr2);
			}
			if (null != row["format"]
				&& !string.IsNullOrEmpty(row["format"].ToString()))
			{
				XmlAttribute attr3 = node.OwnerDocument.CreateAttribute("format");
				attr3.Value = row["format"].ToString();
				imageNode.Attributes.Append(attr3);
			}
			newNode.AppendChild(imageNode);

			return newNode;
		}
	}
}
