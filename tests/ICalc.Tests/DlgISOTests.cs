/*
 * Checks CDlgISO, the box that edits an ISO code or match pattern, and the Escape handling of the
 * CMsgDlg progress box. Each modal dialog is answered by a TestApp.OnDialog timer that presses a
 * button once the dialog's loop shows it, so the call that opened the dialog returns with its
 * result. A Form1 is made in each test before any dialog opens.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using ICalc;
using Xunit;

namespace ICalc.Tests
{
    public class DlgISOTests
    {
        [Fact]
        public void EditISOCodeChangesTypedPositionsInUpperCaseAndKeepsTheRest()
        {
            using (var f = new Form1())
            {
                var file = (TreeNode)TestApp.Call(f, "treeViewAdd", TestApp.Data("dts_headers.csv"), false);
                file.Nodes[0].Checked = true;
                string shown = null;
                using (TestApp.OnDialog<CDlgISO>(d =>
                {
                    TextBox tbx = d.Controls.OfType<TextBox>().Single();
                    shown = tbx.Text;
                    // Blanks keep a position and a typed letter replaces it in upper case: the
                    // lower-case y at position 14 turns the X of 11HEAD0000H3ACXA into Y.
                    tbx.Text = "              y ";
                    ((Button)d.AcceptButton).PerformClick();
                }))
                {
                    TestApp.Call(f, "mnuEdit_ISOCode_Click", null, EventArgs.Empty);
                }
                // The dialog must first show the checked channel's current code.
                Assert.Equal("11HEAD0000H3ACXA", shown);
                Assert.Equal("11HEAD0000H3ACYA", ((CFileData.CChData)file.Nodes[0].Tag).ISOcode);
            }
        }

        [Fact]
        public void OKReturnsUntouchedPatternWithItsBlanks()
        {
            using (new Form1())
            using (TestApp.OnDialog<CDlgISO>(d => ((Button)d.AcceptButton).PerformClick()))
            {
                // OK returns the box text with its blanks kept, not trimmed.
                Assert.Equal("  ??????    ??? ", new CDlgISO().ShowDialog("ISO Match Pattern", "  ??????    ??? ", "blank = match any"));
            }
        }

        [Fact]
        public void CancelReturnsNull()
        {
            using (new Form1())
            using (TestApp.OnDialog<CDlgISO>(d => d.CancelButton.PerformClick()))
            {
                // Cancel gives null instead of a string.
                Assert.Null(new CDlgISO().ShowDialog("Edit ISO Code", "11HEAD0000H3ACXA", ""));
            }
        }

        [Fact]
        public void EscOnProgressAsksAndOnlyCancelStopsTheOperation()
        {
            using (var f = new Form1())
            {
                f.Show();
                // ShowProgress returns the open progress box at once, so the test can send it
                // keys.
                CMsgDlg prg = new CMsgDlg().ShowProgress(f, "Working", "Script");
                var esc = new KeyEventArgs(Keys.Escape);
                using (TestApp.OnDialog<CMsgDlg>(d => d.Controls.OfType<Button>().Single(b => b.Text == "Continue").PerformClick()))
                {
                    // Escape opens a modal question; answering Continue leaves result 0 null, so
                    // the work goes on.
                    TestApp.Call(prg, "KeyDownHandler", prg, esc);
                }
                Assert.Null(prg.Result(0));
                using (TestApp.OnDialog<CMsgDlg>(d => d.CancelButton.PerformClick()))
                {
                    // A second Escape answered with Cancel records Cancel as result 0.
                    TestApp.Call(prg, "KeyDownHandler", prg, esc);
                }
                Assert.Equal("Cancel", prg.Result(0));
                prg.Close();
            }
        }
    }
}
