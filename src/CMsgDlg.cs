/*
 * Builds a dialog in code that works either as a modal prompt with buttons, check boxes and
 * labeled text boxes, or as a modeless progress window polled by a long task. Input controls are
 * stacked downward through GetNextTopPos and are added before the buttons, because the first
 * button is placed beneath them and later ones line up to its left. A button click gathers the
 * button text and then every text box and check box value into one list, which the ShowDialog
 * variants return. The static _location carries the last closed position to the next dialog.
 * Form1.TheForm().MsgDlg refers to the progress dialog from ShowProgress until Close.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace ICalc
{
    public class CMsgDlg : Form
    {
        private const int _margin = 5;
        /// <summary>
        /// These are leading marker characters. escDef makes a button the Accept button. escChk on
        /// a check box text checks it on input and marks checked boxes in the results. escRec
        /// separates a text box label from its default text.
        /// </summary>
        public const char escDef = '\r';
        public const char escChk = '\x0C';
        public const char escRec = '\x1E';

        /// <summary>
        /// Copies of this struct are kept in _txtBoxes and used to realign every text box after
        /// each addition.
        /// </summary>
        public struct structTextBox
        {
            public string lblText;
            public string tbxText;
            public TextBox tbxCtl;
            public Label lblCtl;
        }

        private IContainer components;
        private Size _btnSize = new Size(75, 23);
        private string _btnResult;
        private List<Button> _buttons = new List<Button>();
        private List<structTextBox> _txtBoxes = new List<structTextBox>();
        private List<string> _lResults = new List<string>();
        private ProgressBar _prgBar;
        private Label _lbl;
        /// <summary>
        /// _ctl is the container that receives and measures the stacked input controls. It is this
        /// form unless the other constructor supplied a control.
        /// </summary>
        private Control _ctl;
        /// <summary>
        /// _location is shared by all instances. Close stores the position here and later dialogs
        /// open there; an X of 0 counts as nothing stored.
        /// </summary>
        private static Point _location;

        /// <summary>
        /// Puts text boxes from AddTextBox onto the given control; no label or dialog layout is
        /// created here.
        /// </summary>
        public CMsgDlg(Control form)
        {
            _ctl = form;
        }

        public CMsgDlg()
        {
            _ctl = this;
            SuspendLayout();
            Name = "CMsgDlg";
            ClientSize = new Size(325, 120);
            ControlBox = false;
            SizeGripStyle = SizeGripStyle.Hide;
            StartPosition = FormStartPosition.CenterParent;
            TopMost = true;
            ShowInTaskbar = false;
            this.Cursor = Cursors.Arrow;
            AutoSize = true;
            AutoSizeMode = AutoSizeMode.GrowOnly;

            _lbl = new Label();
            _lbl.AutoSize = true;
            _lbl.Location = new Point(_margin, _margin);
            Controls.Add(_lbl);
            ResumeLayout(false);
        }

        public void SetLabelText(string text)
        {
            _lbl.Text = text;
        }

        public string LabelText()
        {
            return _lbl.Text;
        }

        /// <summary>
        /// Walks the texts from last to first because each button is placed left of the previous
        /// one, so buttons read left to right in array order. Empty texts are skipped. With the
        /// default pair, OK sits left of Cancel.
        /// </summary>
        private void AddButtons(string[] btnText)
        {
            if (btnText == null)
            {
                btnText = new []{ escDef + "OK", "Cancel" };     // default buttons
            }

            for (int b = btnText.Count() - 1; b >= 0; b--)
            {
                if (btnText[b] != "")
                {
                    AddButton(btnText[b]);
                }
            }
        }

        private void AddButton(string btnText)
        {
            if (btnText == "")
            {
                btnText = "OK";
            }

            int nLeft;
            int nTop;
            if (_buttons.Count != 0)
            {
                Button btn = _buttons.Last();
                // The next button goes left of the last one with a 2-pixel gap (_margin/2 in
                // integer division), e.g. 245 - 75 - 2 = 168.
                nLeft = btn.Left - _btnSize.Width - _margin / 2;
                nTop = btn.Top;
            }
            else
            {
                // The first button goes to the bottom-right corner: (245, 92) at the initial
                // 325x120 client size, raised by the progress bar's height when there is one.
                nLeft = ClientSize.Width - _margin - _btnSize.Width;

                nTop = ClientSize.Height - _btnSize.Height - _margin;
                if (_prgBar != null)
                {
                    nTop -= _prgBar.Height;
                }

                // move buttons below text/check boxes and grow the dialog if needed
                int nTbTop = GetNextTopPos();
                if (nTop < nTbTop)
                {
                    nTop = nTbTop;
                    if (nTop + (_btnSize.Height + _margin) > ClientSize.Height)
                    {
                        Height = nTop + (_btnSize.Height + _margin);
                    }
                }
            }

            Button newBtn = new Button();
            _buttons.Add(newBtn);

            newBtn.Size = _btnSize;
            newBtn.AutoSize = true;
            // adjust button width for long text
            int nTextWidth = TextRenderer.MeasureText(btnText, newBtn.Font).Width;
            // Adds 8 pixels of padding. If the text is 90 pixels wide, the button becomes 98 wide
            // instead of 75, and its left edge moves 23 pixels further left.
            if (nTextWidth + 8 > _btnSize.Width)
            {
                newBtn.Width = nTextWidth + 8;
                nLeft -= newBtn.Width - _btnSize.Width;
            }
            newBtn.Location = new Point(nLeft, nTop);
            // btnText cannot be empty here, so index 0 exists. The marker is stripped so it never
            // shows, and the button answers Enter.
            if (btnText[0] == escDef)   // highlight default button
            {
                btnText = btnText.Remove(0, 1);
                this.AcceptButton = newBtn;
            }
            newBtn.Text = btnText;
            // A button reading Cancel also answers Escape in modal dialogs; Show clears this again
            // for the modeless case.
            if (newBtn.Text == "Cancel")
            {
                CancelButton = newBtn;
            }

            Controls.Add(newBtn);
            newBtn.Click += btn_Click;
        }

        /// <summary>
        /// Returns this after showing it modelessly. The caller keeps the instance and reports
        /// progress through Result, which also tells whether cancellation was requested.
        /// </summary>
        public CMsgDlg ShowProgress(Form parent, string text, string caption, string btnText = "Cancel")
        {
            // add progress bar

            Form1.TheForm().MsgDlg = this;

            StatusBar panel = new StatusBar();
            panel.ClientSize = new Size(ClientSize.Width, 17);
            Controls.Add(panel);
            _prgBar = new ProgressBar();
            _prgBar.Dock = DockStyle.Fill;
            _prgBar.Style = ProgressBarStyle.Continuous;
            _prgBar.Maximum = 100;
            panel.Controls.Add(_prgBar);

            // Grows the form when the 17-pixel strip ends below the client area. This happens
            // before AddButton places the buttons above the bar.
            if (_prgBar.Bottom > ClientSize.Height)
            {
                Height = _prgBar.Bottom;
            }

            return Show(parent, text, caption, btnText);
        }

        private void KeyDownHandler(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
            {
                if (!Modal)
                {
                    Cancel(true);
                }
                else
                {
                    Close();
                }
            }
        }

        // non-modal, closed in btn_Click and Cancel()
        private CMsgDlg Show(Form parent, string text, string caption, string btnText = "OK", string btn2Text = "", string btn3Text = "")
        {
            Text = caption;
            _lbl.Text = text;
            AddButtons(new []{ btnText, btn2Text, btn3Text });

            StartPosition = FormStartPosition.Manual;
            // Reuses the last closed position, or else centers over parent. For example, an
            // 800x600 parent at (100,100) and a 341-wide dialog give X = 100 + 229 = 329.
            if (_location.X != 0)
            {
                Location = _location;
            }
            else if (parent != null)
            {
                Location = new Point(parent.Location.X + (parent.Width - Width) / 2, parent.Location.Y + (parent.Height - Height) / 2);
            }
            Show();

            // if dialog is nonmodal and was canceled, allow esc to get back
            this.KeyPreview = true;
            // Clearing CancelButton stops Escape from clicking Cancel directly, so KeyDownHandler
            // can ask for confirmation first.
            this.CancelButton = null;
            this.KeyDown += new KeyEventHandler(KeyDownHandler);
            Application.DoEvents();
            return this;
        }

        /// <summary>
        /// A null text keeps the current label. Returns the clicked button's text without any
        /// escDef marker.
        /// </summary>
        public string ShowDialog(string text, string caption, string[] btnText)
        {
            Text = caption;
            if (text != null)
            {
                _lbl.Text = text;
            }
            AddButtons(btnText);

            if (_location.X != 0)
            {
                StartPosition = FormStartPosition.Manual;
                Location = _location;
            }
            ShowDialog();
            return _btnResult;
        }

        public string ShowDialog(string text, string caption, string btnText = "OK", string btn2Text = "")
        {
            return ShowDialog(text, caption, new []{btnText, btn2Text});
        }

        /// <summary>
        /// Text box entries come in pairs of label and default text; an odd final label gets an
        /// empty default. The returned list starts with the clicked button's text, then each text
        /// box and check box value in the order they were added.
        /// </summary>
        public List<string> ShowDialog(string text, string caption, string[] btnText, string[] chkBoxText = null, string[] txtboxText = null)
        {
            Text = caption;
            _lbl.Text = text;

            if (chkBoxText != null)
            {
                foreach (string chk in chkBoxText)
                {
                    AddCheckBox(chk);
                }
            }
            if(txtboxText != null)
            {
                for(int i=0; i<txtboxText.Length; i+=2)
                {
                    AddTextBox(txtboxText[i], (txtboxText.Count() > i+1? txtboxText[i + 1]:""));
                }
            }
            if (btnText == null)
            {
                btnText = new []{ escDef + "OK", "Cancel" };     // default buttons
            }
            AddButtons(btnText);

            if (_location.X != 0)
            {
                StartPosition = FormStartPosition.Manual;
                Location = _location;
            }

            ShowDialog();
            return _lResults;
        }

        public List<structTextBox> TextBoxStructAdd(string lblText, string tbxText, TextBox tbxCtl=null, Label lblCtl=null)
        {
            structTextBox struc;
            struc.lblText = lblText;
            struc.tbxText = tbxText;
            struc.tbxCtl = tbxCtl;
            struc.lblCtl = lblCtl;

            _txtBoxes.Add(struc);
            return (_txtBoxes);
        }

        public List<string> ShowDialogTextBox(string caption, string lblText, string txtboxText, string[] btnText = null)
        {
            string[] str = {lblText + escRec + txtboxText};
            return ShowDialogTextBox(caption, str, btnText);
        }

        public List<string> ShowDialogTextBox(string caption, string[] lblTextandDefs, string[] btnText = null)
        {
            foreach (string lbltxtdef in lblTextandDefs)
            {
                // Each entry must contain escRec, since ls[1] is read.
                string[] ls = lbltxtdef.Split(escRec);
                AddTextBox(ls[0], ls[1]);
            }
            if (btnText == null)
            {
                ShowDialog(null, caption, new []{ escDef + "OK", "Cancel" });     // default buttons
            }
            else
            {
                ShowDialog(null, caption, btnText);
            }
            return (_lResults);
        }

        public TextBox AddTextBox(string lblText, string tbxText)
        {
            int ymargin = 6;    // add this to height of box to account for line, TextRender()is insufficient
            int xmargin = 6;    // add this to width of box to account for border

            Label lblTB = new Label();
            lblTB.Top = GetNextTopPos();
            lblTB.Text = lblText;
            lblTB.AutoSize = true;

            _ctl.Controls.Add(lblTB);

            // Blank lines are dropped. Text with two or more remaining lines gets a multiline box,
            // as wide as its longest line and one line height per line plus ymargin tall.
            string[] ss = tbxText.Split(new []{'\r','\n'}, StringSplitOptions.RemoveEmptyEntries);
            int nLines = ss.Count();
            TextBox tbxTB = new TextBox();
            if (nLines > 1)
            {
                tbxTB.Multiline = true;
                tbxTB.AcceptsReturn = true;
                tbxTB.WordWrap = true;
                string maxString = ss[0];
                for (int i = 1; i < nLines; i++)
                {
                    if (ss[i].Length > maxString.Length)
                    {
                        maxString = ss[i];
                    }
                }
                tbxTB.Width = TextRenderer.MeasureText(maxString, tbxTB.Font).Width;
                tbxTB.Height = TextRenderer.MeasureText("M", tbxTB.Font).Height *nLines + ymargin;
                tbxTB.Top = lblTB.Top;
            }
            else
            {
                tbxTB.Width = TextRenderer.MeasureText(tbxText, tbxTB.Font).Width;
                tbxTB.Height = TextRenderer.MeasureText("M", tbxTB.Font).Height +ymargin;
                tbxTB.Top = lblTB.Top;
                // Centers the label on the single-line box. A 26-pixel box and a 13-pixel label
                // move the label down 7 pixels (13 - 13/2 in integer division).
                lblTB.Top = tbxTB.Top + tbxTB.Height/2 - lblTB.Height/2;
            }
            tbxTB.Lines = ss;

            _ctl.Controls.Add(tbxTB);
            tbxTB.Text = tbxTB.Text.Trim(new []{' ', '\n','\r'});
            lblTB.Left = 0;

            TextBoxStructAdd(lblText, tbxText, tbxTB, lblTB);

            // Every box's left edge moves to the widest label's right edge. A box ending short of
            // _ctl's width less 11 is widened to end there, and none is narrowed. For example, in
            // a 341-wide container a box from 60 to 160 grows by 341 - 11 - 160 = 170.
            int nx = 0;                                             // max label width
            foreach (structTextBox tbx in _txtBoxes)
            {
                if (tbx.lblCtl.Right > nx)
                {
                    nx = tbx.lblCtl.Right;
                }
            }
            foreach (structTextBox tbx in _txtBoxes)
            {
                tbx.tbxCtl.Left = nx;
                if(tbx.tbxCtl.Right+_margin+xmargin < _ctl.Width)
                {
                    tbx.tbxCtl.Width += _ctl.Width - _margin - xmargin - tbx.tbxCtl.Right;
                }
            }
            return tbxTB;
        }

        public List<string> ShowDialogCheckBox(string lblText, string caption, string[] chkBoxText, string[] btnText = null)
        {
            _lbl.Text = lblText;
            foreach (string chk in chkBoxText)
            {
                AddCheckBox(chk);
            }
            if (btnText == null)
            {
                ShowDialog(lblText, caption, new []{ escDef + "OK", "Cancel" });     // default buttons
            }
            else
            {
                ShowDialog(lblText, caption, btnText);
            }
            return (_lResults);
        }

        private void AddCheckBox(string text)
        {
            CheckBox chkBox = new CheckBox();
            // The text must not be empty. A leading escChk checks the box and is removed, the same
            // marker btn_Click puts on checked boxes.
            if(text[0]==escChk)
            {
                text = text.Remove(0, 1);
                chkBox.Checked = true;
            }
            else
            {
                chkBox.Checked = false;
            }
            chkBox.Text = text;
            chkBox.AutoSize = true;
            chkBox.Left = _margin;
            int nx = chkBox.Width + _margin * 2;
            if (nx > this.Width)
            {
                Width = nx;
            }

            chkBox.Top = GetNextTopPos();
            // Keeps room for a button row under the box: a box ending at 60 needs a height of 60 +
            // 23 + 10 = 93.
            nx = chkBox.Bottom + _btnSize.Height + _margin*2;
            if (nx > Height)
            {
                Height = nx;
            }
            _ctl.Controls.Add(chkBox);
        }

        /// <summary>
        /// _lResults is never cleared, so each click appends its values after those already there.
        /// </summary>
        private void btn_Click(object sender, EventArgs e)
        {
            _btnResult = ((Button) sender).Text;
            _lResults.Add(_btnResult);

            foreach (Control ctl in Controls)
            {
                if (ctl is TextBox)
                {
                    _lResults.Add(ctl.Text.Trim(new []{' ', '\n', '\r'}));
                }
                else if (ctl is CheckBox)
                {
                    string txt = ctl.Text;
                    CheckBox chk = (CheckBox)ctl;
                    if (chk.Checked == true)
                    {
                        txt = txt.Insert(0, escChk.ToString());
                    }
                    _lResults.Add(txt);
                }
            }
            // In the modeless window, Cancel(true) asks for confirmation and does not close the
            // window itself.
            if(!Modal)
            {
                Cancel(true);
            }
            else
            {
                Close();
            }
        }

        // returns user input: "OK" or "Cancel"

        public string Result(double perc, string text = "")
        {
            try
            {
                if (_prgBar != null)
                {
                    // A value up to 1.0 is read as a fraction and one above as a percent. So 0.456
                    // and 45.6 both show 46, and exactly 1 means 100 percent.
                    if (perc <= 1.0)
                    {
                        perc *= 100.0;
                    }
                    _prgBar.Value = (int)(perc + 0.5);
                }
                if (text != "")
                {
                    _lbl.Text = text;
                }
                Application.DoEvents();
            }
            catch (Exception) { }   // if minimized

            // Stays null until a button is clicked or Cancel marks it, so one call in a work loop
            // both updates the bar and reports cancellation.
            return _btnResult;
        }

        /// <summary>
        /// Hides Form.Close, so only calls through a CMsgDlg reference unregister the dialog and
        /// store its position.
        /// </summary>
        public new void Close()
        {
            Form1.TheForm().MsgDlg = null;
            _location = Location;
            base.Close();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        // !Modal: if Cancel pressed, ask for confirmation when bAsk

        public void Cancel(bool bAsk = false)
        {
            // called also when closed or esc
            if (bAsk)
            {
                // The progress dialog is hidden while a dialog of its own asks for confirmation, at
                // the same position; Mono can't show this modeless form again as a modal one.
                Visible = false;
                _location = Location;
                // Escape and the Cancel button in the confirmation dialog both confirm. Only
                // Continue shows and registers this window again.
                if (new CMsgDlg().ShowDialog("Cancel the current operation?", Text, "Continue", "Cancel") == "Continue")
                {
                    Visible = true;
                    Form1.TheForm().MsgDlg = this;
                    return;
                }
            }

            _lbl.Text = "Closing...";
            _btnResult = "Cancel";
        }

        /// <summary>
        /// Starts at _ctl's outer height minus its client height, or at _margin when they are
        /// equal, then moves below the lowest text box or check box plus _margin. Each text box
        /// passed also adds 2 pixels. From a small start, boxes ending at 30 and then 60 give 67
        /// (35 + 2, then 65 + 2).
        /// </summary>
        private int GetNextTopPos()
        {
            int nCtlHt = _ctl.Height - _ctl.ClientSize.Height;
            if (nCtlHt == 0)
            {
                nCtlHt = _margin;
            }
            foreach (Control ctl in _ctl.Controls)
            {
                if (ctl is TextBox || ctl is CheckBox)
                {
                    if (nCtlHt < ctl.Bottom + _margin)
                    {
                        nCtlHt = ctl.Bottom + _margin;
                    }
                    if (ctl is TextBox)
                    {
                        nCtlHt += 2;
                    }
                }
            }
            return (nCtlHt);
        }

        private void InitializeComponent()
        {
            SuspendLayout();
            // 
            // CMsgDlg
            // 
            ClientSize = new Size(292, 272);
            Name = "CMsgDlg";
            ResumeLayout(false);
        }
    }
}
