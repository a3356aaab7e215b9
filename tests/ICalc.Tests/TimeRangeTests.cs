/*
 * Types into the toolbar time boxes one character at a time and checks that CTimeRange reads the
 * finished text back as numbers.
 */
using System.Windows.Forms;
using ICalc;
using Xunit;

namespace ICalc.Tests
{
    /// <summary>
    /// The toolbar's start and end time boxes as a user types into them.
    /// </summary>
    public class TimeRangeTests
    {
        [Fact]
        public void NegativeAndDecimalTimesCanBeTypedOneCharacterAtATime()
        {
            using (var f = new Form1())
            {
                var t0 = TestApp.Field<ToolStripTextBox>(f, "tbxT0");
                var t1 = TestApp.Field<ToolStripTextBox>(f, "tbxT1");
                t0.Text = t1.Text = "";
                // Partial text such as "-" and "-1." must survive each append, or each later
                // character would be added to a changed value.
                foreach (char c in "-1.05") t0.Text += c;
                foreach (char c in "10.50") t1.Text += c;
                Assert.Equal("-1.05", t0.Text);
                Assert.Equal("10.50", t1.Text);
                Assert.Equal(-1.05, CTimeRange.t0());
                Assert.Equal(10.5, CTimeRange.t1());
            }
        }
    }
}
