using System;
using System.Linq;
using System.Windows.Forms;
using ICalc;
using Xunit;

namespace ICalc.Tests
{
    /// <summary>
    /// The dialog CMsgDlg builds from its button labels.
    /// </summary>
    public class MsgDlgTests
    {
        [Fact]
        public void WideButtonLabelsSitSideBySide()
        {
            Button[] buttons = null;
            using (new Form1())
            using (var t = new Timer { Interval = 100 })
            {
                t.Tick += (s, e) =>
                {
                    var dlg = Application.OpenForms.OfType<CMsgDlg>().FirstOrDefault(d => d.Modal);
                    if (dlg == null) return;
                    t.Stop();
                    buttons = dlg.Controls.OfType<Button>().OrderBy(b => b.Left).ToArray();
                    buttons.Last().PerformClick();
                };
                t.Start();
                new CMsgDlg().ShowDialog("Which channels?", "Graph", "Use all checked channels", "Use the first channel only");
            }
            Assert.Equal(2, buttons.Length);
            Assert.True(buttons[0].Right < buttons[1].Left);
        }
    }
}
