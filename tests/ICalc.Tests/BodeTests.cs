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
            using (Timer t = new Timer { Interval = 100 })
            {
                t.Tick += (s, e) =>
                {
                    CMsgDlg dlg = Application.OpenForms.OfType<CMsgDlg>().FirstOrDefault(d => d.Modal);
                    if (dlg != null)
                    {
                        t.Stop();
                        dlg.Controls.OfType<Button>().Single(b => b.Text == "OK").PerformClick();
                    }
                };
                t.Start();
                TestApp.Call(f, "mnuFilter_BodeData_Click", null, EventArgs.Empty);
                CFileData.CChData ch = CFileData.FData.Last().Channel[0];
                Assert.Equal(32768, ch.DataLen);
                Assert.Equal(0, ch.t0);
                Assert.Equal(32767 * 20000 / 32768.0, ch.t1, 6);
            }
        }
    }
}
