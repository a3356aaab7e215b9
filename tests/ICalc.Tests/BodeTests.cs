/*
 * Checks that Bode Data adds a channel of 32768 samples whose time axis starts at zero, closing
 * the message box it shows through its OK button.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using ICalc;
using Xunit;

namespace ICalc.Tests
{
    public class BodeTests
    {
        [Fact]
        public void BodeDataAxisRunsFromZeroByTheBinSpacing()
        {
            using (Form1 f = new Form1())
            using (TestApp.OnDialog<CMsgDlg>(d => d.Controls.OfType<Button>().Single(b => b.Text == "OK").PerformClick()))
            {
                TestApp.Call(f, "mnuFilter_BodeData_Click", null, EventArgs.Empty);
                CFileData.CChData ch = CFileData.FData.Last().Channel[0];
                Assert.Equal(32768, ch.DataLen);
                Assert.Equal(0, ch.t0);
                // The last sample lies 32767 bins of 20000/32768 each past zero: 20000 -
                // 0.6103515625 = 19999.3896484375.
                Assert.Equal(32767 * 20000 / 32768.0, ch.t1, 6);
            }
        }
    }
}
