/*
 * Tests the Report menu's Word output. A graph of a head-channel sample with an IARV table builds
 * four tabs, and the saved DOCX is opened as a zip to find each tab caption and picture, or the
 * bookmark text typed into the prompt. GraphHeadXYZ builds the window and keeps it in _f so that
 * Dispose can remove all tabs and close it. Report answers the modal dialogs from a timer, because
 * the menu handler does not return until they close.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Windows.Forms;
using ICalc;
using Xunit;

namespace ICalc.Tests
{
    public class ReportTests : IDisposable
    {
        private Form1 _f;
        /// <summary>
        /// Static because the static Report helper's timer callback stores the prompt labels here
        /// for the test to read afterwards.
        /// </summary>
        private static List<string> _labels;

        // Remove All also clears the IARV table the program keeps in static fields, so the next
        // window starts without it.
        public void Dispose()
        {
            TestApp.Call(_f, "btnTabRemoveAll_Click", null, EventArgs.Empty);
            _f.Dispose();
        }

        [Fact]
        public void DefaultReportSavedAsDocxHoldsEachTabCaptionAndPicture()
        {
            Form1 f = GraphHeadXYZ();
            var captions = f.tabControl.TabPages.Cast<TabPage>().Select(p => p.Text).ToList();
            Assert.Equal(4, captions.Count);
            Assert.Contains("IARV Table", captions);

            string docx = Report(f, "Default Report Format");
            using (var zip = ZipFile.OpenRead(docx))
            {
                string xml = new StreamReader(zip.GetEntry("word/document.xml").Open()).ReadToEnd();
                int at = 0;
                foreach (string caption in captions)
                {
                    // Each caption is searched from the previous match onward, so the captions
                    // must appear in tab order; a result of 0 or -1 fails.
                    at = xml.IndexOf(caption, at);
                    Assert.True(at > 0, caption);
                }
                Assert.Contains("DISTRIBUTION A. Approved for public release; distribution is unlimited.<", xml);
                Assert.Equal(4, zip.Entries.Count(e => e.FullName.StartsWith("word/media/") && e.Name.EndsWith(".png")));
            }
        }

        [Fact]
        public void TemplateBookmarksAreAskedForAndTypedTextLandsInDocument()
        {
            string template = Path.Combine(Application.StartupPath, "Sled Report.dotx");
            // The template is copied to the startup folder before the form is created, and the
            // finally block deletes it so other tests do not find it.
            File.Copy(TestApp.Data("report_template.dotx"), template, true);
            try
            {
                Form1 f = GraphHeadXYZ();
                // Pressing Cancel on the bookmark prompt writes no file, so Report returns null.
                Assert.Null(Report(f, "Sled Report", "Cancel"));

                string docx = Report(f, "Sled Report", "OK", "ACME", "Crash 42");
                Assert.Equal(new[] { "Customer:", "Title:" }, _labels);
                using (var zip = ZipFile.OpenRead(docx))
                {
                    string xml = new StreamReader(zip.GetEntry("word/document.xml").Open()).ReadToEnd();
                    Assert.Contains("Customer: ACME<", xml);
                    Assert.Contains("Title: Crash 42<", xml);
                }
            }
            finally
            {
                File.Delete(template);
            }
        }

        private Form1 GraphHeadXYZ()
        {
            // Resetting the settings stops values saved by earlier tests from carrying over.
            ICalc.Properties.Settings.Default.Reset();
            var f = _f = new Form1();
            f.Show();
            TestApp.Call(f, "btnTabRemoveAll_Click", null, EventArgs.Empty);
            TestApp.Call(f, "treeViewAdd", TestApp.Data("report_head.csv"), false);
            CIARVbtn.Set("FMVSS208");
            foreach (TreeNode n in TestApp.Field<TreeView>(f, "treeView").Nodes[0].Nodes)
                n.Checked = true;
            TestApp.Call(f, "tbnGraph_Click", null, EventArgs.Empty);
            return f;
        }

        /// <summary>
        /// Clicks the Report menu item and answers its modal dialogs from a timer as a user would:
        /// types into the bookmark dialog and presses button, then saves as DOCX. Returns the saved
        /// file, or null when none was written.
        /// </summary>
        private static string Report(Form1 f, string item, string button = "OK", params string[] typed)
        {
            string docx = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".docx");
            var timer = new Timer { Interval = 200 };
            timer.Tick += (s, e) =>
            {
                // The WinForms timer ticks on the UI thread's message loop, which keeps running
                // while a dialog is modal; a tick that finds no modal form does nothing and waits
                // for the next.
                Form dlg = Application.OpenForms.Cast<Form>().FirstOrDefault(d => d.Modal);
                if (dlg == null) return;
                List<Control> ctls = All(dlg).ToList();
                if (dlg is CMsgDlg)
                {
                    _labels = ctls.OfType<Label>().Select(l => l.Text).Where(t => t != "").ToList();
                    List<TextBox> boxes = ctls.OfType<TextBox>().ToList();
                    // Text boxes are filled in the order they are found, so typed[0] goes into the
                    // first box; typed must not hold more strings than there are boxes.
                    for (int i = 0; i < typed.Length; i++)
                        boxes[i].Text = typed[i];
                }
                else
                {
                    // Any other modal form is treated as the save dialog: the format list showing
                    // PDF switches to its third entry and the editable combo box receives the
                    // target path.
                    ctls.OfType<ComboBox>().First(c => c.Text.StartsWith("PDF")).SelectedIndex = 2;
                    ctls.OfType<ComboBox>().First(c => c.DropDownStyle == ComboBoxStyle.DropDown).Text = docx;
                }
                ctls.OfType<Button>().First(b => b.Text == (dlg is CMsgDlg ? button : "Save")).PerformClick();
            };
            timer.Start();
            try
            {
                var mnuReport = TestApp.Field<ToolStripMenuItem>(f, "mnuReport");
                TestApp.Call(f, "mnuReport_Click", mnuReport.DropDownItems.Cast<ToolStripItem>().Single(i => i.Text == item), EventArgs.Empty);
            }
            finally
            {
                timer.Dispose();
            }
            return File.Exists(docx) ? docx : null;
        }

        private static IEnumerable<Control> All(Control c)
        {
            // Flattens the control tree depth first, each control before its children, so that
            // nested labels, boxes and buttons are found.
            return c.Controls.Cast<Control>().SelectMany(x => new[] { x }.Concat(All(x)));
        }
    }
}
