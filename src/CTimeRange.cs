/*
 * Keeps one time range, t0 to t1, in two toolbar text boxes, with the state held in static fields
 * so any code can set or read it. Programmatic calls write the box text, and the TextChanged
 * handlers parse that text into _t0 and _t1. Once the user types in a focused box, or
 * UserTimeRange is called, Modified locks out Clear, TimeRange and MultiTimeRange until
 * UserModOff. The constructor must run before any static member.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ICalc
{
    public class CTimeRange
    {
        /// <summary>
        /// Set only by the TextChanged handlers and Clear; null until a number has been parsed.
        /// </summary>
        private static double? _t0 = null, _t1 = null;
        private static ToolStripTextBox _tbxT0;
        private static ToolStripTextBox _tbxT1;
        public static bool Modified { get; private set; }

        /// <summary>
        /// Each instance hooks the handlers on the boxes it is given and resets Modified.
        /// </summary>
        public CTimeRange(ToolStripTextBox tbxT0, ToolStripTextBox tbxT1)
        {
            _tbxT0 = tbxT0; _tbxT1 = tbxT1;

            _tbxT0.TextChanged += tbxT0_TextChanged;
            _tbxT1.TextChanged += tbxT1_TextChanged;

            Modified = false;
        }
        /// <summary>
        /// Empty text makes the handlers return early, so the fields are cleared here directly.
        /// </summary>
        public static void Clear()
        { if (!Modified) { _tbxT0.Text = _tbxT1.Text = ""; _t0 = _t1 = null; } }
        public static void TimeRange(double t0, double t1)
        {
            if (!Modified)
            {
                if (t0 != _t0)
                { _tbxT0.Text = t0.ToString(); }
                if (t1 != _t1)
                { _tbxT1.Text = t1.ToString(); }
            }
        }

        /// <summary>
        /// Only widens the range: with 0 to 100 shown, (-5, 80) moves t0 to -5 and keeps t1 at 100.
        /// </summary>
        public static void MultiTimeRange(double t0, double t1)
        {
            if (!Modified)
            {
                if (_t0 == null || t0 < _t0)
                { _tbxT0.Text = t0.ToString(); }
                if (_t1 == null || t1 > _t1)
                { _tbxT1.Text = t1.ToString(); }
            }
        }

        /// <summary>
        /// Writes regardless of Modified and then locks the range against automatic updates.
        /// </summary>
        public static void UserTimeRange(double t0, double t1)
        {
                if (t0 != _t0)
                { _tbxT0.Text = t0.ToString(); }
                if (t1 != _t1)
                { _tbxT1.Text = t1.ToString(); }
                Modified = true;
        }
        public static void UserModOff()
        { Modified = false; }
        /// <summary>
        /// Valid only after a value was parsed; a null field throws InvalidOperationException on
        /// the cast.
        /// </summary>
        public static double t0()
        { return (double)_t0; }
        public static double t1()
        { return (double)_t1; }

        private void tbxT0_TextChanged(object sender, EventArgs e)
        {
            if (_tbxT0.Text == "")
            { return; }
            double tmp;
            if (double.TryParse(_tbxT0.Text, out tmp))
            {
                _t0 = tmp;
                // Only typing in a focused box counts as a user edit; programmatic Text writes do
                // not.
                if (_tbxT0.Focused)
                { Modified = true; }
                // Red marks an empty or inverted range; while _t1 is null the comparison is false,
                // so the box stays black.
                if (_t0 >= _t1)
                { _tbxT0.ForeColor = Color.Red; }
                else
                {
                    _tbxT0.ForeColor = Color.Black;
                    _tbxT1.ForeColor = Color.Black;
                }
            }
            // Rewrites the box with the last valid value, so text that is no number, nor the start
            // of one such as "-" or "-.", reverts. The handler then runs again, with that value.
            else if (!double.TryParse(_tbxT0.Text + "0", out tmp))
                _tbxT0.Text = _t0.ToString();
        }

        private void tbxT1_TextChanged(object sender, EventArgs e)
        {
            if (_tbxT1.Text == "")
            { return; }
            double tmp;
            if (double.TryParse(_tbxT1.Text, out tmp))
            {
                _t1 = tmp;
                if (_tbxT1.Focused)
                { Modified = true; }
                if (_t1 <= _t0)
                { _tbxT1.ForeColor = Color.Red; }
                else
                {
                    _tbxT1.ForeColor = Color.Black;
                    _tbxT0.ForeColor = Color.Black;
                }
            }
            else if (!double.TryParse(_tbxT1.Text + "0", out tmp))
                _tbxT1.Text = _t1.ToString();
        }
    }
}
