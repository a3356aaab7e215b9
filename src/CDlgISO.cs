using System.Drawing;
using System.Windows.Forms;

namespace ICalc
{
    /// <summary>
    /// Modal dialog with one 16-character box for an ISO code. Unlike CMsgDlg it keeps blanks,
    /// which the callers read as "leave this position" or "match any".
    /// </summary>
    public class CDlgISO : CMsgDlg
    {
        // Returns the 16 characters in upper case on OK, null on Cancel or Esc
        public string ShowDialog(string title, string iso, string hint)
        {
            TextBox tbx = AddTextBox("", iso);
            tbx.Font = new Font(FontFamily.GenericMonospace, tbx.Font.Size);
            tbx.MaxLength = 16;
            // AddTextBox trims the text it is given
            tbx.Text = iso;
            if (ShowDialog(hint, title, new[] { escDef + "OK", "Cancel" }) != "OK")
            {
                return null;
            }
            return tbx.Text.PadRight(16).ToUpper();
        }
    }
}
