/*
 * Checks CFileData reading and CSV export on small data files: each channel keeps its own times on
 * export, a UNF file with no rate label takes its rate from the sample step, and a CSV units row
 * and a shoulder description are read as expected.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ICalc;
using Xunit;

namespace ICalc.Tests
{
    public class FileDataTests
    {
        [Fact]
        public void CsvExportWritesEachChannelWithItsOwnTimes()
        {
            using (Form1 f = new Form1())
            {
                foreach (string name in new[] { "exp_early.csv", "exp_late.csv" })
                    TestApp.Open(f, name);
                string path = Path.Combine(Path.GetTempPath(), "filedata_times.csv");
                Assert.True(new CFileData().SaveChannelsCSV(path, f.GetChkNodes()));
                // The first data row must read 0, 1, 1, 6, with each file's times kept.
                Assert.Equal(new[] { "0", "1", "1", "6" }, File.ReadAllLines(path)[1].Split(','));
                File.Delete(path);
            }
        }

        [Fact]
        public void UnfWithoutRateLabelGetsTheRateOfOneSampleStep()
        {
            // Both channels must come out at 10000 samples per second, one over a 0.1 ms step.
            Assert.Equal(new long[] { 10000, 10000 }, TestApp.Read("unf_norate.unf").Channel.Select(c => c.SampleRate));
        }

        [Fact]
        public void CsvUnitsRowKeepsTheTimeInMs()
        {
            CFileData.CChData ch = TestApp.Read("units_shoulder.csv").Channel[0];
            // A t1 of 0.9 shows the time stays in ms, not rescaled by the units row.
            Assert.Equal(0.9, ch.t1, 9);
        }

        [Fact]
        public void ShoulderDescriptionGivesFourLetterLocationAndKeepsLevels()
        {
            Assert.Equal("SHLDLE", TestApp.Read("units_shoulder.csv").Channel[0].ISOcode.Substring(2, 6));
        }
    }
}
