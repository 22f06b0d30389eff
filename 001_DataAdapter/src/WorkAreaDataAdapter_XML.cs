using System.Collections.Generic;
using System.IO;
using System.Xml;
using DataCommon;

namespace DataAdapter
{
    /// <summary>
    /// XML work area: names and the well list come from the host platform, and a well's stored
    /// data types are the feature ids in its file under the well-data folder.
    /// </summary>
    public class WorkAreaDataAdapter_XML : IWorkAreaDataAdapter
    {
        #region IWorkAreaDataAdapter 成员

        public string GetWorkAreaLibName()
        {
            return DataImportExportAPI.GetWorkAreaLibName(0);
        }

        public string GetWorkAreaName()
        {
            return DataImportExportAPI.GetWorkAreaLibName(1);
        }

        public string GetActiveWorkAreaRes(int flag, string param)
        {
            return DataImportExportAPI.GetActiveWorkAreaRes(flag, param);
        }

        public void GetWellTrackDataList(string wellId, ref List<uint> lst)
        {
            string fileName = DataImportExportAPI.GetActiveWorkAreaPath(4, 3) + wellId + ".xml";
            if (!File.Exists(fileName))
            {
                return;
            }
            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            doc.Load(fileName);
            // Every table under TraceDataSet carries its feature id in did.
            foreach (XmlNode node in doc.SelectNodes("//*[local-name()='TraceDataSet']/*[@did]"))
            {
                uint id;
                if (uint.TryParse(node.Attributes["did"].Value, out id) && !lst.Contains(id))
                {
                    lst.Add(id);
                }
            }
        }

        #endregion
    }
}
