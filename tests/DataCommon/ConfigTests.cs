/*
 * Checks configuration reads and writes: the data server type setting with a rejected value, the
 * well data type list, feature lookups by ID and by name, column definitions parsed from XML, and
 * language texts applied to a form by control name. The server type is put back to 0 in a finally
 * block. The language test puts the resource file back from its original bytes in a finally block.
 * Both are needed because these tests change shared stored state that later runs read.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using DataCommon;
using Xunit;

namespace Tests.DataCommon
{
    public class ConfigTests
    {
        [Fact]
        public void Configuration()
        {
            // The test assumes the stored type is 0 when it starts. The finally block restores 0
            // even when an assertion fails, so the next run still starts from 0.
            Assert.Equal(0, ConfigManager.GetDataSeverType());
            try
            {
                Assert.True(ConfigManager.SetDataSeverType(1));
                Assert.Equal(1, ConfigManager.GetDataSeverType());
                // A value of 7 is refused: Set returns false and the stored type stays at 1.
                Assert.False(ConfigManager.SetDataSeverType(7));
                Assert.Equal(1, ConfigManager.GetDataSeverType());
            }
            finally
            {
                ConfigManager.SetDataSeverType(0);
            }

            // Only the start is pinned: a category, '#', then name-and-ID pairs, each followed by
            // a comma.
            Assert.StartsWith("单井数据#砂层数据 1000100,钻头位置 1000003,", ConfigManager.GetWellDataType());
            // The ID lookup returns three '#'-separated parts ending in the name. The name lookup
            // on the next line returns four parts, with the ID inserted before the name, so the
            // part positions differ between the two.
            Assert.Equal("SandLayer#SandLayerTrace#砂层数据", ConfigManager.CheckFeatureID("1000100"));
            Assert.Equal("SandLayer#SandLayerTrace#1000100#砂层数据", ConfigManager.CheckFeatureByName("砂层数据"));

            // Columns are checked by position, so index 0 is t, index 2 is thickness and index 3
            // is lith.
            DataTableColumn[] columns = ConfigManager.GetDataTableColumns("1000100").ToArray();
            Assert.Equal(new[] { "t", "b", "thickness", "lith", "remark" }, columns.Select(c => c.DataPropertyName));
            Assert.Equal("顶深", columns[0].ColumnCaption);
            Assert.Equal(typeof(double), columns[0].ColumnDataType);
            Assert.True(columns[0].ColumnPK && columns[0].ColumnVisible);
            Assert.True(columns[2].ColumnIsReadOnly);
            Assert.Equal(ConfigManager.DBMColumnType.ComboBox, columns[3].ColumnType);
            Assert.Equal(new[] { "砂岩", "泥岩", "灰岩" }, columns[3].Values);
        }

        [Fact]
        public void ColumnDefinitionFlagsAndTypes()
        {
            XmlDocument doc = new XmlDocument();
            // Flag text matters by case: lowercase y leaves ColumnPK false, while Y sets
            // ColumnVisible. The type name System.Long maps to long. An empty V element still
            // gives an empty string entry, so the value count is kept.
            doc.LoadXml("<Column ColumnName='c'><ColumnDataType>System.Long</ColumnDataType><ColumnPK>y</ColumnPK><ColumnVisible>Y</ColumnVisible><ColumnType>Button</ColumnType><Values><V>a</V><V></V></Values></Column>");
            DataTableColumn column = new DataTableColumn();
            column.SetColumns(doc.DocumentElement);
            Assert.Equal(typeof(long), column.ColumnDataType);
            Assert.False(column.ColumnPK);
            Assert.True(column.ColumnVisible);
            Assert.Equal(ConfigManager.DBMColumnType.Button, column.ColumnType);
            Assert.Equal(new[] { "a", "" }, column.Values);

            // System.Int64 is the runtime name of long, yet it is expected to give a null type. A
            // fresh column is used so nothing from the first parse carries over.
            doc.LoadXml("<Column ColumnName='c'><ColumnDataType>System.Int64</ColumnDataType></Column>");
            column = new DataTableColumn();
            column.SetColumns(doc.DocumentElement);
            Assert.Null(column.ColumnDataType);
        }

        [Fact]
        public void LanguageTexts()
        {
            // Another form with controls of the same names comes first in the file.
            string file = ConfigManager.GetResourcePath() + @"\Language\DataManager.xml";
            byte[] original = File.ReadAllBytes(file);
            // The decoy form's controls share the curve editor's names but carry the texts x and
            // y. The helper's assertions then prove that texts are looked up under the matching
            // form, not by the first control name found.
            File.WriteAllText(file, File.ReadAllText(file).Replace("<form name=\"frmMDI\"",
                "<form name=\"Other\" text=\"\"><control name=\"tlsPoints\" text=\"\"><subcontrol name=\"tBtnAdd\" text=\"x\" /></control><control name=\"panBtn\" text=\"\"><subcontrol name=\"btnOK\" text=\"y\" /></control></form><form name=\"frmMDI\""));
            try
            {
                InitializeTheCurveEditorsTexts();
            }
            finally
            {
                // Writing back the original bytes rather than text keeps the file's exact
                // encoding. This happens before the message assertions, so a failure below cannot
                // leave the changed file behind.
                File.WriteAllBytes(file, original);
            }
            Assert.Equal("提示", LanguageManager.GetMsgContent("001"));
            // An unknown message ID gives null rather than an exception.
            Assert.Null(LanguageManager.GetMsgContent("no-such-id"));
        }

        private static void InitializeTheCurveEditorsTexts()
        {
            // The form is built by hand with the point editor's names. The button inside a tool
            // strip and the button inside a panel check that texts reach tool strip items and
            // nested child controls.
            using (Form form = new Form())
            {
                form.Name = "WellCurvePointEdit";
                ToolStrip tools = new ToolStrip();
                tools.Name = "tlsPoints";
                ToolStripButton add = new ToolStripButton();
                add.Name = "tBtnAdd";
                tools.Items.Add(add);
                Panel panel = new Panel();
                panel.Name = "panBtn";
                Button ok = new Button();
                ok.Name = "btnOK";
                panel.Controls.Add(ok);
                Button other = new Button();
                other.Name = "other";
                other.Text = "unchanged";
                form.Controls.AddRange(new Control[] { tools, panel, other });

                // Texts are matched starting from form.Name, then by each control's Name.
                LanguageManager.InitializeLanguage(form);

                Assert.Equal("曲线编辑", form.Text);
                Assert.Equal("增加点", add.Text);
                Assert.Equal("确定(&O)", ok.Text);
                // A control with no entry in the file keeps its own text.
                Assert.Equal("unchanged", other.Text);
            }
        }
    }
}
