/*
 * Checks that CMsgDlg places two long button labels side by side without overlapping.
 */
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
            using (TestApp.OnDialog<CMsgDlg>(d =>
            {
                // Buttons are read left to right, and the rightmost is clicked to close the modal
                // dialog so ShowDialog returns.
                buttons = d.Controls.OfType<Button>().OrderBy(b => b.Left).ToArray();
                buttons.Last().PerformClick();
            }))
            {
                new CMsgDlg().ShowDialog("Which channels?", "Graph", "Use all checked channels", "Use the first channel only");
            }
            Assert.Equal(2, buttons.Length);
            Assert.True(buttons[0].Right < buttons[1].Left);
        }
    }
}
