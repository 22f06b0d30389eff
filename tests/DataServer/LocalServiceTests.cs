/*
 * Exercises the data service end to end against a throwaway work area on disk. Each test builds a
 * WorkArea, which sets EP_WORKAREA and writes the well list and well files. It then fetches a
 * table with GetData by well and table id, edits the DataTable, saves it with SaveData and reads
 * it back. Results are checked through the service and, where the stored layout matters, in the
 * well XML file itself. Every test depends on its WorkArea being disposed at the end of the using
 * block, which clears the variable and deletes the folder.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using DataServer;
using Xunit;

namespace Tests.DataServer
{
    /// <summary>
    /// One test a job of the data service, through DataServiceManager.CreateService().
    /// </summary>
    public class LocalServiceTests
    {
        /// <summary>
        /// Each access calls CreateService again rather than holding one instance, so a save and
        /// the read-back after it are separate factory calls.
        /// </summary>
        private static IDataService Service
        {
            get { return DataServiceManager.CreateService(); }
        }

        /// <summary>
        /// Builds a 4×4 PNG in memory and returns it as base64. PictureTableWithItsFile sends it in
        /// the format column and later checks for a width of 4 in the bytes it gets back.
        /// </summary>
        internal static string PictureBase64()
        {
            using (Bitmap bitmap = new Bitmap(4, 4))
            using (MemoryStream stream = new MemoryStream())
            {
                bitmap.Save(stream, ImageFormat.Png);
                return Convert.ToBase64String(stream.ToArray());
            }
        }

        [Fact]
        public void WorkAreaInfo()
        {
            using (new WorkArea("W1", "W2"))
            {
                Assert.Equal("TestArea", Service.GetWorkAreaName());
                Assert.Equal("TestLib", Service.GetWorkAreaLibName());
                // The text is split on CRLF into one line per well. Each line follows the
                // WellList.txt layout written by WorkArea, whose second '#' field is the well
                // name, so "0,1,2,3#W1#Oil#..." gives W1.
                string[] wells = Service.GetActiveWorkAreaRes(9, null).Split(new[] { "\r\n" }, StringSplitOptions.None);
                Assert.Equal(new[] { "W1", "W2" }, wells.Select(w => w.Split('#')[1]));
            }
        }

        [Fact]
        public void WellTrackDataList()
        {
            using (WorkArea area = new WorkArea("W1"))
            {
                area.WriteWell("W1", "<SandLayerTrace did='1000100'/><SymbolTrace did='1000003'/><CurveTrace did='' pn='GR'/>");
                List<uint> list = new List<uint>();
                Service.GetWellTrackDataList("W1", ref list);
                // Only the two numeric did values are expected, in file order; the CurveTrace with
                // an empty did adds nothing to the list.
                Assert.Equal(new uint[] { 1000100, 1000003 }, list);
            }
        }

        [Fact]
        public void GenericTableSavesAddedChangedAndDeletedRows()
        {
            using (WorkArea area = new WorkArea("W1"))
            {
                area.WriteWell("W1", "<SandLayerTrace did='1000100' label='' pn=''><Item t='10' b='12' thickness='2' lith='砂岩' remark='a'/><Item t='20' b='25' thickness='5' lith='泥岩' remark='b'/><Item t='30' b='31' thickness='1' lith='泥岩' remark='c'/></SandLayerTrace>");
                DataTable dt = Service.GetData("W1", "1000100");
                Assert.Equal(3, dt.Rows.Count);
                dt.Rows[0]["remark"] = "changed";
                dt.Rows[1].Delete();
                DataRow row = dt.NewRow();
                row["t"] = 15;
                row["b"] = 16;
                row["remark"] = "new";
                dt.Rows.Add(row);
                Service.SaveData("W1", "1000100", dt);

                DataTable back = Service.GetData("W1", "1000100");
                // Rows come back ordered by t (10, 15, 30). The deleted t=20 row is gone, and the
                // added t=15 row sits between the others rather than at the end.
                Assert.Equal(new[] { "changed", "new", "c" }, back.Rows.Cast<DataRow>().Select(r => (string)r["remark"]));

                // A well without a file gets a new one.
                DataTable newWell = Service.GetData("W2", "1000100");
                // Values go in by column position as t, b, thickness, lith and remark, which is
                // why "first" is read back from remark.
                newWell.Rows.Add(1.0, 2.0, 1.0, "砂岩", "first");
                Service.SaveData("W2", "1000100", newWell);
                Assert.True(File.Exists(area.WellFile("W2")));
                Assert.Equal("first", Service.GetData("W2", "1000100").Rows[0]["remark"]);

                // A WellMap document handed in as the well id is read as it stands (import).
                DataTable imported = Service.GetData("<WellMap name=\"W9\"><Layers><WellBore><TraceDataSet><SandLayerTrace did=\"1000100\"><Item t=\"5\" b=\"6\" remark=\"x\"/></SandLayerTrace></TraceDataSet></WellBore></Layers></WellMap>", "1000100");
                Assert.Equal("x", imported.Rows[0]["remark"]);
            }
        }

        [Fact]
        public void SymbolTable()
        {
            using (WorkArea area = new WorkArea("W1"))
            {
                area.WriteWell("W1", "<SymbolTrace did='1000003' label='' pn=''><Item t='10' b='11'><Symbol sID='S1'/></Item></SymbolTrace>");
                DataTable dt = Service.GetData("W1", "1000003");
                // The sID column is filled from the Symbol element nested inside each Item.
                Assert.Equal("S1", dt.Rows[0]["sID"]);
                DataRow row = dt.NewRow();
                row["t"] = 20;
                row["b"] = 21;
                row["sID"] = "S2";
                dt.Rows.Add(row);
                Service.SaveData("W1", "1000003", dt);
                Assert.Equal(new[] { "S1", "S2" }, Service.GetData("W1", "1000003").Rows.Cast<DataRow>().Select(r => (string)r["sID"]));
                // The file is read directly: the added row must be written back as a nested Symbol
                // element with double-quoted attributes.
                Assert.Contains("<Symbol sID=\"S2\"", File.ReadAllText(area.WellFile("W1")));
            }
        }

        [Fact]
        public void PictureTableWithItsFile()
        {
            using (new WorkArea("W1"))
            {
                // No well file is written beforehand, yet GetData still returns a table with the
                // picture columns to fill.
                DataTable dt = Service.GetData("W1", "1000010");
                DataRow row = dt.NewRow();
                row["t"] = 10;
                row["b"] = 12;
                row["remark"] = "core";
                row["file"] = "core.png";
                // The image travels as base64 in the format column. The file column names the
                // entity that GetSingleWellFile later returns as raw bytes.
                row["format"] = PictureBase64();
                dt.Rows.Add(row);
                Service.SaveData("W1", "1000010", dt);

                DataTable back = Service.GetData("W1", "1000010");
                Assert.Equal("core.png", back.Rows[0]["file"]);
                byte[] entity = Service.GetSingleWellFile("W1", "1000010", "core.png");
                // Decoding the returned bytes as a bitmap and finding width 4 ties the stored
                // entity to the PNG from PictureBase64.
                using (Bitmap bitmap = new Bitmap(new MemoryStream(entity)))
                {
                    Assert.Equal(4, bitmap.Width);
                }
            }
        }

        [Fact]
        public void CurveTableWithItsPoints()
        {
            using (WorkArea area = new WorkArea("W1"))
            {
                DataTable dt = Service.GetData("W1", "1000005");
                DataRow row = dt.NewRow();
                row["name"] = "GR";
                row["count"] = 2;
                row["start"] = 100;
                row["end"] = 110;
                row["nullvalue"] = -9999;
                // Points are space-separated depth,value pairs. The two pairs match the count of
                // 2, the start of 100 and the end of 110.
                row["points"] = "100,45 110,60";
                dt.Rows.Add(row);
                Service.SaveData("W1", "1000005", dt);

                DataRow back = Service.GetData("W1", "1000005").Rows[0];
                Assert.Equal("GR", back["name"]);
                // After saving, form reads File and the file column names where the points went.
                // GetCurvePoints takes that name and returns the point text unchanged.
                Assert.Equal("File", back["form"]);
                Assert.Equal("100,45 110,60", Service.GetCurvePoints("W1", "1000005", "GR", (string)back["file"]));
            }
        }

        [Fact]
        public void DrillingParameterCurves()
        {
            using (WorkArea area = new WorkArea("W1"))
            {
                DataTable dt = Service.GetData("W1", "1000020");
                dt.Rows.Add(1000.0, 12.0, 60.0);
                dt.Rows.Add(1010.0, 14.0, 65.0);
                Service.SaveData("W1", "1000020", dt);

                DataTable back = Service.GetData("W1", "1000020");
                Assert.Equal(new[] { 1000.0, 1010.0 }, back.Rows.Cast<DataRow>().Select(r => Convert.ToDouble(r["Depth"])));
                // The second row's 14 and 65 show that each value stays with its own depth through
                // the round trip.
                Assert.Equal(new[] { 14.0, 65.0 }, new[] { Convert.ToDouble(back.Rows[1]["WOB"]), Convert.ToDouble(back.Rows[1]["RPM"]) });
                // Each curve is stored under the feature id of its name.
                Assert.Contains("did=\"1000201\"", File.ReadAllText(area.WellFile("W1")));
            }
        }

        [Fact]
        public void WellPath()
        {
            using (new WorkArea("W1"))
            {
                DataTable dt = Service.GetData("W1", "1000030");
                dt.Rows.Add(200.0, 2.0, 20.0);
                // Rows are added deepest first, and the read-back expects them sorted by depth:
                // 100, then 200.
                dt.Rows.Add(100.0, 1.0, 10.0);
                Service.SaveData("W1", "1000030", dt);

                DataTable back = Service.GetData("W1", "1000030");
                Assert.Equal(new[] { 100.0, 200.0 }, back.Rows.Cast<DataRow>().Select(r => Convert.ToDouble(r["Depth"])));
                // The row at depth 200 keeps azimuth 20, so whole rows move when sorted, not just
                // the depth column.
                Assert.Equal(20.0, Convert.ToDouble(back.Rows[1]["Azimuth"]));
            }
        }

        [Fact]
        public void DepthRangedText()
        {
            using (new WorkArea("W1"))
            {
                DataTable dt = Service.GetData("W1", "1000052");
                dt.Rows.Add(1800.0, 1850.0, "下入套管");
                Service.SaveData("W1", "1000052", dt);
                DataTable back = Service.GetData("W1", "1000052");
                // Editing a read-back table and saving it again must overwrite the text of the
                // existing row.
                back.Rows[0]["Text"] = "固井";
                Service.SaveData("W1", "1000052", back);
                Assert.Equal("固井", Service.GetData("W1", "1000052").Rows[0]["Text"]);

                // A hundred changes rebuild the table; markup characters in a note stay text.
                DataTable many = Service.GetData("W1", "1000052");
                for (int i = 0; i < 100; i++)
                {
                    many.Rows.Add(2000.0 + i, 2001.0 + i, "a<b & c");
                }
                Service.SaveData("W1", "1000052", many);
                // One saved row plus 100 new ones gives 101 rows, so index 100 is the last one
                // added. Its markup characters must survive the XML round trip.
                Assert.Equal("a<b & c", Service.GetData("W1", "1000052").Rows[100]["Text"]);
            }
        }

        [Fact]
        public void PlanData()
        {
            using (new WorkArea("W1"))
            {
                DataTable dt = Service.GetData("W1", "101");
                dt.Rows.Add(2000.0, 2100.0, "plan");
                Service.SaveData("W1", "101", dt);
                // Table id 101 takes two depths and a remark by position.
                Assert.Equal("plan", Service.GetData("W1", "101").Rows[0]["remark"]);
            }
        }
    }
}
