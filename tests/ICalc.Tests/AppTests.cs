using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using ICalc;
using Xunit;
using Xunit.Sdk;

[assembly: CollectionBehavior(DisableTestParallelization = true)]
[assembly: ICalc.Tests.BesideTestHost]

namespace ICalc.Tests
{
    /// <summary>
    /// Reaches Form1's designer fields and handlers as its menus do.
    /// </summary>
    public static class TestApp
    {
        public static string Data(string name)
        {
            return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data", name);
        }

        // Opens the data file as File > Open does, with all its channels checked
        public static TreeNode Open(Form1 f, string name)
        {
            TreeNode file = (TreeNode)Call(f, "treeViewAdd", Data(name), false);
            foreach (TreeNode ch in file.Nodes) ch.Checked = true;
            return file;
        }

        public static CFileData Read(string name)
        {
            Assert.True(new CFileData().ReadFile(Data(name)));
            return CFileData.FData.Last();
        }

        public static T Field<T>(object o, string name)
        {
            return (T)o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(o);
        }

        public static object Call(object o, string name, params object[] args)
        {
            return o.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).Invoke(o, args);
        }

        // Runs act on the modal dialog once its loop has shown it; the test disposes the timer
        public static Timer OnDialog<T>(Action<T> act) where T : Form
        {
            var t = new Timer { Interval = 100 };
            t.Tick += (s, e) =>
            {
                var dlg = Application.OpenForms.OfType<T>().FirstOrDefault(d => d.Modal);
                if (dlg != null)
                {
                    t.Stop();
                    act(dlg);
                }
            };
            t.Start();
            return t;
        }
    }

    /// <summary>
    /// The test host is the entry program here, so the files Form1 reads beside the program go
    /// beside the host. The result tables are static and would outlive an earlier test's window.
    /// </summary>
    public class BesideTestHost : BeforeAfterTestAttribute
    {
        public override void Before(MethodInfo methodUnderTest)
        {
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "IARV.icalc"), Path.Combine(Application.StartupPath, "IARV.icalc"), true);
            new CIARVTable().Remove();
            new CCorrTable().Remove();
        }
    }

    public class AppTests
    {
        [Fact]
        public void MainWindowListsStandardsAndDummiesFromIARVFile()
        {
            using (var f = new Form1())
            {
                var iarv = TestApp.Field<ToolStripSplitButton>(f, "tbnIARV");
                var names = iarv.DropDownItems.Cast<ToolStripItem>().Select(i => i.Text).ToList();
                Assert.Contains("FMVSS208", names);
                Assert.Contains("Sled-Corridor", names);
                var atds = TestApp.Field<ToolStripMenuItem>(f, "mnuEdit_SetATD").DropDownItems.Cast<ToolStripItem>().Select(i => i.Text).ToList();
                Assert.Contains("5th", atds);
                Assert.Contains("50th", atds);
            }
        }

        [Fact]
        public void WindowSizeAndListTypeComeBackAfterRestart()
        {
            try
            {
                RestartWith917x613Descriptions();
            }
            finally
            {
                ICalc.Properties.Settings.Default.Reset();
            }
        }

        private static void RestartWith917x613Descriptions()
        {
            using (var f = new Form1())
            {
                f.Show();
                f.Size = new System.Drawing.Size(917, 613);
                TestApp.Call(f, "mnuSettings_Descriptions_Click", null, EventArgs.Empty);
                f.Close();
            }
            // The closing handler's Application.Exit leaves a quit message behind, which would
            // end the next modal loop in this process at once.
            Application.DoEvents();
            using (var f = new Form1())
            {
                Assert.Equal(917, f.Width);
                Assert.Equal(613, f.Height);
                Assert.Equal("Descriptions", TestApp.Field<TreeView>(f, "treeView").Tag);
                Assert.True(TestApp.Field<ToolStripMenuItem>(f, "mnuSettings_Descriptions").Checked);
            }
        }
    }
}
