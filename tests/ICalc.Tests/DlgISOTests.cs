using System;
using System.Linq;
using System.Windows.Forms;
using ICalc;
using Xunit;

namespace ICalc.Tests
{
    public class DlgISOTests
    {
        // Runs act on the ISO dialog once the modal loop has shown it
        private static void OnDialog(Action<CDlgISO> act)
        {
            var t = new Timer { Interval = 100 };
            t.Tick += (s, e) =>
            {
                var dlg = Application.OpenForms.OfType<CDlgISO>().FirstOrDefault();
                if (dlg != null)
                {
                    t.Stop();
                    act(dlg);
                }
            };
            t.Start();
        }

        [Fact]
        public void EditISOCodeChangesTypedPositionsAndKeepsTheRest()
        {
            using (var f = new Form1())
            {
                var file = (TreeNode)TestApp.Call(f, "treeViewAdd", TestApp.Data("dts_headers.csv"), false);
                file.Nodes[0].Checked = true;
                string shown = null;
                OnDialog(d =>
                {
                    TextBox tbx = d.Controls.OfType<TextBox>().Single();
                    shown = tbx.Text;
                    tbx.Text = "              Y ";
                    ((Button)d.AcceptButton).PerformClick();
                });
                TestApp.Call(f, "mnuEdit_ISOCode_Click", null, EventArgs.Empty);
                Assert.Equal("11HEAD0000H3ACXA", shown);
                Assert.Equal("11HEAD0000H3ACYA", ((CFileData.CChData)file.Nodes[0].Tag).ISOcode);
            }
        }

        [Fact]
        public void OKReturnsUntouchedPatternWithItsBlanks()
        {
            using (new Form1())
            {
                OnDialog(d => ((Button)d.AcceptButton).PerformClick());
                Assert.Equal("  ??????    ??? ", new CDlgISO().ShowDialog("ISO Match Pattern", "  ??????    ??? ", "blank = match any"));
            }
        }

        [Fact]
        public void CancelReturnsNull()
        {
            using (new Form1())
            {
                OnDialog(d => d.CancelButton.PerformClick());
                Assert.Null(new CDlgISO().ShowDialog("Edit ISO Code", "11HEAD0000H3ACXA", ""));
            }
        }
    }
}
