using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

// The work area is named by a process-wide environment variable, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// A work area made for one test: EPWorkArea.ini, a well list and the well-data folder, named
    /// by EP_WORKAREA for the native stand-in.
    /// </summary>
    public sealed class WorkArea : IDisposable
    {
        public readonly string Root;
        public readonly string DataPath;

        public WorkArea(params string[] wells)
        {
            Root = Path.Combine(Path.GetTempPath(), "wa_" + Guid.NewGuid().ToString("N"));
            DataPath = Path.Combine(Root, "WellData") + "/";
            Directory.CreateDirectory(DataPath);
            File.WriteAllText(Path.Combine(Root, "EPWorkArea.ini"), "Name=TestArea\nLibrary=TestLib\nType=0\n");
            File.WriteAllLines(Path.Combine(Root, "WellList.txt"), wells.Select((w, i) =>
                i + ",1,2,3#" + w + "#" + (i % 2 == 0 ? "Oil" : "Gas") + "#2500#120#1800#2300#" + (2010 + i) + "/5/1/0/0/0"));
            Environment.SetEnvironmentVariable("EP_WORKAREA", Root);
        }

        public string WellFile(string well)
        {
            return DataPath + well + ".xml";
        }

        /// <summary>
        /// Writes a well file whose TraceDataSet holds the given tables.
        /// </summary>
        public void WriteWell(string well, string traceDataSet, string wellBoreExtra = "")
        {
            File.WriteAllText(WellFile(well), "<?xml version=\"1.0\" encoding=\"UTF-8\"?><WellMap name=\"" + well + "\" class=\"\"><MA/><CS/><SS/><Layers><WellBore name=\"" + well + "\"><TraceDataSet>" + traceDataSet + "</TraceDataSet>" + wellBoreExtra + "</WellBore></Layers></WellMap>");
        }

        public string WellFolder(string well)
        {
            string folder = DataPath + well;
            Directory.CreateDirectory(folder);
            return folder;
        }

        public void Dispose()
        {
            Environment.SetEnvironmentVariable("EP_WORKAREA", null);
            Directory.Delete(Root, true);
        }
    }

    /// <summary>
    /// Drives the windows as a user would: answers a modal window when it shows.
    /// </summary>
    public static class Ui
    {
        public static IEnumerable<Control> All(Control parent)
        {
            foreach (Control child in parent.Controls)
            {
                yield return child;
                foreach (Control grandChild in All(child))
                {
                    yield return grandChild;
                }
            }
        }

        public static T Find<T>(Control parent, string name) where T : Control
        {
            return All(parent).OfType<T>().First(c => c.Name == name);
        }

        public static ToolStripItem Button(Control parent, string name)
        {
            return All(parent).OfType<ToolStrip>().SelectMany(s => s.Items.Cast<ToolStripItem>()).First(i => i.Name == name);
        }

        /// <summary>
        /// Runs the action on the first open form that matches, once a modal loop shows it.
        /// </summary>
        public static void WhenShown(Func<Form, bool> match, Action<Form> action)
        {
            Timer timer = new Timer();
            timer.Interval = 100;
            timer.Tick += delegate
            {
                Form form = Application.OpenForms.Cast<Form>().ToList().FirstOrDefault(match);
                if (form != null)
                {
                    timer.Stop();
                    timer.Dispose();
                    action(form);
                }
            };
            timer.Start();
        }

        /// <summary>
        /// Answers the next message box with its first button (OK or Yes).
        /// </summary>
        public static void ConfirmMessageBox()
        {
            WhenShown(f => f.GetType().Name == "MessageBoxForm", f => All(f).OfType<System.Windows.Forms.Button>().First().PerformClick());
        }

        /// <summary>
        /// Answers the next save dialog with the given file.
        /// </summary>
        public static void AnswerSaveDialog(string fileName)
        {
            WhenShown(f => f.GetType().FullName.Contains("DialogForm"), f =>
            {
                All(f).OfType<ComboBox>().First(c => c.GetType() == typeof(ComboBox) && c.DropDownStyle == ComboBoxStyle.DropDown).Text = fileName;
                All(f).OfType<System.Windows.Forms.Button>().First(b => b.Text == "Save").PerformClick();
            });
        }
    }
}
