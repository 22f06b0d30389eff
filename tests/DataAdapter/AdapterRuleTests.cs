/*
 * Checks the storage rules through the public data service. Each test builds a WorkArea, writes
 * well XML into it, reads or saves through the service, and then inspects the stored XML, the side
 * files and the returned tables. The cases cover a large batch of edits, moving inline pictures,
 * curves and well paths out to files, removing files with their rows, adapter choice by feature
 * id, refusing well ids outside the data folder, and unknown feature ids.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Xml;
using DataAdapter;
using DataCommon;
using DataServer;
using Tests.DataServer;
using Xunit;

namespace Tests.DataAdapter
{
    /// <summary>
    /// The storage rules the data-service jobs rest on.
    /// </summary>
    public class AdapterRuleTests
    {
        /// <summary>
        /// CreateService is called on each use, so no service instance is shared between the steps
        /// of a test.
        /// </summary>
        private static IDataService Service
        {
            get { return DataServiceManager.CreateService(); }
        }

        /// <summary>
        /// Reads the stored file back so the checks see what was written, not the returned table.
        /// </summary>
        private static XmlDocument Load(string file)
        {
            XmlDocument doc = new XmlDocument();
            doc.Load(file);
            return doc;
        }

        [Fact]
        public void HundredChangesRebuildTheTableInDepthOrder()
        {
            using (WorkArea area = new WorkArea("W1"))
            {
                area.WriteWell("W1", "<SandLayerTrace did='1000100'><Item t='500' b='501' remark='kept'/><Item t='600' b='601' remark='gone'/></SandLayerTrace>");
                DataTable dt = Service.GetData("W1", "1000100");
                // Deletes the 'gone' row, leaving only top 500 from the file.
                dt.Rows[1].Delete();
                for (int i = 0; i < 99; i++)
                {
                    // Adds 99 rows with tops from 1000 down to 902, deepest first, so the
                    // ascending order checked below can only come from the save.
                    dt.Rows.Add(1000.0 - i, 1001.0 - i, 1.0, "砂岩", "n" + i);
                }
                Service.SaveData("W1", "1000100", dt);

                XmlNodeList items = Load(area.WellFile("W1")).SelectNodes("//SandLayerTrace/Item");
                double[] tops = items.Cast<XmlNode>().Select(n => double.Parse(n.Attributes["t"].Value)).ToArray();
                Assert.Equal(100, tops.Length);
                Assert.Equal(tops.OrderBy(t => t), tops);
                // Top 500 lies above every new top (each at least 902), so the kept row comes
                // first.
                Assert.Equal("kept", items[0].Attributes["remark"].Value);
            }
        }

        [Fact]
        public void InlinePictureIsMovedToAFileOnFirstRead()
        {
            using (WorkArea area = new WorkArea("W1"))
            {
                string folder = area.WellFolder("W1");
                // The picture is stored inline as base64 with an empty file attribute.
                area.WriteWell("W1", "<PictureTrace did='1000010'><Item t='1' b='2' remark='r'><Image file=''>" + LocalServiceTests.PictureBase64() + "</Image></Item></PictureTrace>");
                DataTable dt = Service.GetData("W1", "1000010");
                // The first read writes the picture out as 1000010_0.bmp in the well's folder and
                // returns that name.
                Assert.Equal("1000010_0.bmp", dt.Rows[0]["file"]);
                Assert.True(File.Exists(Path.Combine(folder, "1000010_0.bmp")));
                XmlNode image = Load(area.WellFile("W1")).SelectSingleNode("//Image");
                Assert.Equal("1000010_0.bmp", image.Attributes["file"].Value);
                // The inline data is cleared once the file holds it.
                Assert.Equal("", image.InnerText);
            }
        }

        [Fact]
        public void InlineCurvePointsAreMovedToAFileOnFirstRead()
        {
            using (WorkArea area = new WorkArea("W1"))
            {
                // The trace has an empty did, yet the curve read with 1000005 still returns it.
                // Its two points are inline pairs.
                area.WriteWell("W1", "<CurveTrace did='' pn='GR'><Item name='GR' count='2' start='1' end='3' minvalue='2' maxvalue='4' nullvalue='-9999' form='Inline'>1,2 3,4</Item></CurveTrace>");
                DataRow row = Service.GetData("W1", "1000005").Rows[0];
                Assert.Equal("W1\\W1_GR.txt", row["file"]);
                // The row's file path is relative to the data folder. The file holds a header line
                // and then one line per pair.
                Assert.Equal(new[] { "深度\tGR", "1\t2", "3\t4" }, File.ReadAllLines(area.DataPath + "W1/W1_GR.txt"));
                Assert.Equal("File", Load(area.WellFile("W1")).SelectSingleNode("//Item").Attributes["form"].Value);
            }
        }

        [Fact]
        public void SampleRateCurvesGetTheirDepthsAndAFile()
        {
            using (WorkArea area = new WorkArea("W1"))
            {
                // Both curves start at 100 with a 0.5 sample rate and hold three values, so the
                // table gets depths 100, 100.5 and 101.
                area.WriteWell("W1",
                    "<CurveTrace did='1000201' pn='钻压'><Item name='钻压' start='100' sampleRate='0.5' nullvalue='-9999' form='SampleRate'>1,2,3</Item></CurveTrace>" +
                    "<CurveTrace did='1000202' pn='转速'><Item name='转速' start='100' sampleRate='0.5' nullvalue='-1' form='SampleRate'>7,8,9</Item></CurveTrace>");
                DataTable dt = Service.GetData("W1", "1000020");
                Assert.Equal(new[] { 100.0, 100.5, 101.0 }, dt.Rows.Cast<DataRow>().Select(r => Convert.ToDouble(r["Depth"])));
                // Row 2, at depth 101, holds each curve's third value: 3 and 9.
                Assert.Equal(new[] { 3.0, 9.0 }, new[] { Convert.ToDouble(dt.Rows[2]["WOB"]), Convert.ToDouble(dt.Rows[2]["RPM"]) });
                // A curve column's default is its trace's nullvalue, which is -1 for RPM.
                Assert.Equal(-1.0, Convert.ToDouble(dt.Columns["RPM"].DefaultValue));
                XmlNode item = Load(area.WellFile("W1")).SelectSingleNode("//CurveTrace[@pn='钻压']/Item");
                Assert.Equal("File", item.Attributes["form"].Value);
                // Once its points are moved to a file, the item drops its sampleRate.
                Assert.Null(item.Attributes["sampleRate"]);
                Assert.True(File.Exists(area.DataPath + "W1/W1_钻压.txt"));

                // A curve column without a trace keeps its place, so later curves stay in theirs.
                area.WriteWell("W2", "<CurveTrace did='1000202' pn='转速'><Item name='转速' start='100' sampleRate='0.5' nullvalue='-1' form='SampleRate'>7,8</Item></CurveTrace>");
                dt = Service.GetData("W2", "1000020");
                // W2 has only the trace with did 1000202, holding two values. At row 1, depth
                // 100.5, WOB reads -9999 and RPM its second value, 8.
                Assert.Equal(new[] { -9999.0, 8.0 }, new[] { Convert.ToDouble(dt.Rows[1]["WOB"]), Convert.ToDouble(dt.Rows[1]["RPM"]) });
            }
        }

        [Fact]
        public void OldWellPathFormatIsMovedToAFile()
        {
            using (WorkArea area = new WorkArea("W1"))
            {
                // An old-format path (DataFormat 0) holds inline triples. The checks show depth as
                // the third field and azimuth as the first.
                area.WriteWell("W1", "", "<Path DataFormat='0'>10,1,100 20,2,200</Path>");
                DataTable dt = Service.GetData("W1", "1000030");
                Assert.Equal(new[] { 100.0, 200.0 }, dt.Rows.Cast<DataRow>().Select(r => Convert.ToDouble(r["Depth"])));
                Assert.Equal(20.0, Convert.ToDouble(dt.Rows[1]["Azimuth"]));
                XmlNode path = Load(area.WellFile("W1")).SelectSingleNode("//Path");
                // After the read, the path element holds DataFormat -1 and the file's relative
                // path instead of points.
                Assert.Equal("-1", path.Attributes["DataFormat"].Value);
                Assert.Equal("W1\\W1_Deviation.txt", path.InnerText);
                // A second read, now from the file, still gives both rows.
                Assert.Equal(2, Service.GetData("W1", "1000030").Rows.Count);

                // A save over inline points points the file at the saved ones.
                area.WriteWell("W2", "", "<Path DataFormat='1'>10,1,100</Path>");
                // W3 is not written in this test, so its read serves as an empty table of the path
                // columns. Its one row, at depth 300, is saved over W2's inline point at depth
                // 100.
                dt = Service.GetData("W3", "1000030");
                dt.Rows.Add(300.0, 3.0, 30.0);
                Service.SaveData("W2", "1000030", dt);
                Assert.Equal(300.0, Convert.ToDouble(Service.GetData("W2", "1000030").Rows[0]["Depth"]));
            }
        }

        [Fact]
        public void DeletedPictureAndCurveRowsRemoveTheirFiles()
        {
            using (WorkArea area = new WorkArea("W1"))
            {
                DataTable pictures = Service.GetData("W1", "1000010");
                // The new picture row carries its file name and base64 data, and saving writes
                // a.png.
                pictures.Rows.Add(1.0, 2.0, "r", "a.png", LocalServiceTests.PictureBase64());
                Service.SaveData("W1", "1000010", pictures);
                DataTable curves = Service.GetData("W1", "1000005");
                DataRow curve = curves.NewRow();
                curve["name"] = "GR";
                // A curve row needs only a name and its points.
                curve["points"] = "1,2";
                curves.Rows.Add(curve);
                Service.SaveData("W1", "1000005", curves);
                Assert.True(File.Exists(area.DataPath + "W1/a.png"));
                Assert.True(File.Exists(area.DataPath + "W1/W1_GR.txt"));

                pictures = Service.GetData("W1", "1000010");
                // Deleting each row and saving must remove its side file as well as the XML row.
                pictures.Rows[0].Delete();
                Service.SaveData("W1", "1000010", pictures);
                curves = Service.GetData("W1", "1000005");
                curves.Rows[0].Delete();
                Service.SaveData("W1", "1000005", curves);
                Assert.False(File.Exists(area.DataPath + "W1/a.png"));
                Assert.False(File.Exists(area.DataPath + "W1/W1_GR.txt"));
                Assert.Empty(Service.GetData("W1", "1000010").Rows);
                Assert.Empty(Service.GetData("W1", "1000005").Rows);
            }
        }

        [Fact]
        public void FeatureIdsPickTheirAdapters()
        {
            using (new WorkArea("W1"))
            {
                Assert.IsType<SpeSingWellDataAdapter_XML>(DataAdapterManager.CreateISingleWellDataAdapter("1000003"));
                Assert.IsType<PictureSingWellDataAdapter_XML>(DataAdapterManager.CreateISingleWellDataAdapter("1000010"));
                Assert.IsType<WellCurveDataAdapter_XML>(DataAdapterManager.CreateISingleWellDataAdapter("1000005"));
                Assert.IsType<WellCurve_1DataAdapter_XML>(DataAdapterManager.CreateISingleWellDataAdapter("1000020"));
                Assert.IsType<WellPathDataAdapter_XML>(DataAdapterManager.CreateISingleWellDataAdapter("1000030"));
                Assert.IsType<WellTextDataAdapter_XML>(DataAdapterManager.CreateISingleWellDataAdapter("1000052"));
                Assert.IsType<SingleWellDataAdapter_XML>(DataAdapterManager.CreateISingleWellDataAdapter("1000100"));
                // The plan adapter is chosen by DEVIATEWELL, the only FeatureId at or below 10000.
                // Every other id is above it.
                Assert.IsType<PlanWellDataAdapter_XML>(DataAdapterManager.CreateIPlanDataAdapter(((int)FeatureId.DEVIATEWELL).ToString()));
                Assert.True((int)FeatureId.DEVIATEWELL <= 10000);
                Assert.True(Enum.GetValues(typeof(FeatureId)).Cast<int>().Where(id => id != (int)FeatureId.DEVIATEWELL).All(id => id > 10000));
            }
        }

        [Fact]
        public void WellIdOutsideTheDataFolderIsRefused()
        {
            using (WorkArea area = new WorkArea("W1"))
            {
                File.WriteAllText(Path.Combine(area.Root, "outside.xml"), "<WellMap/>");
                // A well id that climbs out of the data folder is read as no data, so the table
                // comes back empty instead of holding the outside file.
                DataTable dt = Service.GetData("../outside", "1000100");
                Assert.Empty(dt.Rows);
                dt.Rows.Add(1.0, 2.0, 1.0, "砂岩", "x");
                // Saving to it throws ArgumentException, and the outside file keeps its exact
                // content.
                Assert.Throws<ArgumentException>(() => Service.SaveData("../outside", "1000100", dt));
                Assert.Equal("<WellMap/>", File.ReadAllText(Path.Combine(area.Root, "outside.xml")));
            }
        }

        [Fact]
        public void UnknownFeatureIdHasNoTable()
        {
            using (new WorkArea("W1"))
            {
                Assert.Null(ConfigManager.CheckFeatureID("999999"));
                Assert.Null(ConfigManager.GetDataTableColumns("999999"));
                // With no configuration for the id, GetData throws rather than returning an empty
                // table.
                Assert.ThrowsAny<Exception>(() => Service.GetData("W1", "999999"));
            }
        }
    }
}
