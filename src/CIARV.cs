/*
 * Reads a text file of injury assessment reference values into a split-button menu of standards,
 * keeps the chosen standard in the button's text and tag, and checks sensor channels against that
 * standard's limits. BuildIARVMenu has to run first, because it stores the file path and the
 * button that Set, Standard, ReadDistrStatement and GetIARV rely on. GetIARV rescans the same file
 * for lines of the selected standard that match a channel's ISO code. It returns their numbers,
 * which Clip, MaxClip, DwellIARV and Nij read by position. The clip labels show times in ms, and
 * HIC and DRI divide by 1000 to get seconds.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;

namespace ICalc {
    class CIARVbtn {
        /// <summary>
        /// Button whose drop-down lists the standards. BuildIARVMenu sets it and the static members
        /// read it; while it is null, Standard returns "" and IsIARV_FOUO without an argument
        /// returns false, but Set needs it to be present.
        /// </summary>
        private static ToolStripSplitButton _btn{ get; set; }
        /// <summary>
        /// Path of the last file BuildIARVMenu read completely; GetIARV and ReadDistrStatement
        /// reopen it on every call.
        /// </summary>
        public static string IARVFileName { get; private set; }

        /// <summary>
        /// Selects a standard by name as if its menu item had been clicked. An empty name sends the
        /// current button text, which btnIARV_Click treats as clicking the checked item again: a
        /// selected standard is unchecked and the button returns to "IARV...". With nothing
        /// selected, the call only refreshes the form.
        /// </summary>
        public static void Set(string std) {
            if (std == "") {
                std = _btn.Text;
            }
            btnIARV_Click(std, null);
        }

        /// <summary>
        /// Returns the button to its no-selection state: placeholder text, a tooltip naming the
        /// loaded file, and an empty tag so that IsIARV_FOUO reads it as unrestricted.
        /// </summary>
        private static void NullIARVbtn() {
            _btn.Text = "IARV...";
            _btn.ToolTipText = "Injury Assessment Reference Value\nstandards as found in file " + Path.GetFileName(IARVFileName);
            _btn.Tag = "";
        }

        /// <summary>
        /// "IARV..." is the placeholder that NullIARVbtn sets, so both the placeholder and a
        /// missing button mean no standard is selected.
        /// </summary>
        public static string Standard() {
            if (_btn == null) { return ""; }
            if (_btn.Text == "IARV...") { return ""; }
            return _btn.Text;
        }
        /// <summary>
        /// The distribution code is the single letter BuildIARVMenu stored in a menu tag; any
        /// non-empty code other than "A" counts as restricted. With no argument the selected
        /// standard's tag is used, and with no button as well the result is false.
        /// </summary>
        public static bool IsIARV_FOUO(string distr = null) {
            if (distr == null && _btn != null) {
                distr = _btn.Tag.ToString();
            }
            if (distr != null && distr != "" && distr != "A") {
                return true;
            }
            return false;
        }
        /// <summary>
        /// Walks the menu, unchecking the item named like the current button text and checking the
        /// one named like the clicked text, then copies that item's text, tag and tooltip to the
        /// button. Clicking the checked item unchecks it and resets the button instead. isFound
        /// counts the two matches so the loop can stop early; it starts true when nothing is
        /// selected, so the first match ends the loop. The form's script menu and IARV tree are
        /// refreshed afterwards in every case.
        /// </summary>
        private static void btnIARV_Click(object sender, EventArgs e) {
            //make sure the menu item is checked and the _btn text and tag is updated
            //here sender can contain the string version of "no IARV" or the menu item
            string nspot = sender.ToString(); //will be what the user clicked on (text stored in strbuf string version)
            string tspot = _btn.Text; //current setting in the btn - i.e., what to search for and uncheck first
            bool isFound = false;
            if (tspot == "IARV...") {
                isFound = true; //no existing menu checked that we need to change
            }
            ToolStripMenuItem mnu;
            // Items that are not ToolStripMenuItem, such as the "-" separators BuildIARVMenu adds,
            // fail the type check and are skipped.
            foreach (ToolStripItem itm in _btn.DropDownItems) {
                if (itm is ToolStripMenuItem) {
                    mnu = (ToolStripMenuItem)itm;
                    if (mnu.Text == tspot) {
                        mnu.Checked = false;
                        if (mnu.Text == nspot) {
                            NullIARVbtn();
                            break; //done, the current setting was the same as the pushed button text, so now we uncheck it and null
                        }
                        if (isFound) {
                            break; //the buttons text is now setup in the btn text so break
                        }
                        isFound = true;
                    }
                    else if (mnu.Text == nspot) {
                        mnu.Checked = true;
                        // tspot still holds the old text after the button text changes here, so a
                        // later item with the old name is still found and unchecked.
                        _btn.Text = nspot;
                        _btn.Tag = mnu.Tag;
                        _btn.ToolTipText = mnu.ToolTipText;
                        if (isFound) {
                            break; //just in case there are only two menu items
                        }
                        isFound = true;
                    }
                }
            }
            Form1.TheForm().SetmnuScripts(Standard());
            Form1.TheForm().treeViewIARVs();
        }

        /// <summary>
        /// Returns the text between &lt;distr= and the closing &gt; for the standard's menu section,
        /// or null when absent or the file cannot be read.
        /// </summary>
        public string ReadDistrStatement(string std = "") {
            // Only lines that start with '<' are examined. Each "<menu=" line opens a section, and
            // the first "<distr=" line inside the section named std is returned without its prefix
            // and last character. If std and Standard() are both empty, the initial "" of menu
            // matches, so only lines before the first "<menu=" line can be returned.
            try {
                Cursor.Current = Cursors.WaitCursor;
                using (StreamReader inFile = new StreamReader(IARVFileName)) {
                    if (std == "") {
                        std = Standard(); 
                    }
                    string strin;
                    string menu = "";
                    while (!inFile.EndOfStream) {
                        strin = inFile.ReadLine();
                        if (strin != "") {
                            if (strin[0] == '<') {
                                if (strin.ToLower().StartsWith("<menu=")) {
                                    // Substring(6, Length - 7) drops "<menu=" and the final
                                    // character, expected to be '>': "<menu=STD1>" gives "STD1".
                                    menu = strin.Substring(6, strin.Length - 7);
                                }
                                else if (menu == std) {
                                    if(strin.ToLower().StartsWith("<distr=")) {
                                        return strin.Substring(7, strin.Length - 8);
                                    }
                                }
                            }
                        }
                    }
                }
                // Reached when the standard is not in the file or its section has no "<distr="
                // line.
                return null;
            }
            catch {
                return null;
            }
        }

        /// <summary>
        /// Appends one menu item per "&lt;menu=" line to btn and attaches the "&lt;tooltip=" and
        /// "&lt;distr=" lines that follow it. On success it records Fpath and btn for the static
        /// members and resets the button. On any exception, such as a missing file, it returns
        /// false and leaves the earlier file and button in place. Items already in btn are kept, so
        /// a second call adds to them.
        /// </summary>
        public bool BuildIARVMenu(string Fpath, ToolStripSplitButton btn) {
            string strin, parm;
            ToolStripMenuItem mnu = null;
            int i;
            try {
                Cursor.Current = Cursors.WaitCursor;
                using (StreamReader inFile = new StreamReader(Fpath)) {
                    while (!inFile.EndOfStream) {
                        strin = inFile.ReadLine();
                        if (strin != "" && strin[0] == '<') { // YES, THIS IS AN INI FILE
                            // parm is the tag up to and including its first '=', e.g. "<tooltip=".
                            // A tag with no '=' makes IndexOf return -1 and gives an empty string,
                            // so parm falls back to the text through '>', which is how "<->" is
                            // recognised.
                            parm = strin.Substring(0, (strin.IndexOf("=") + 1));
                            if (parm == "") {
                                parm = strin.Substring(0, strin.IndexOf(">") + 1);
                            }
                            switch (parm.ToLower()) {
                                case "<menu=":
                                    i = parm.Length;
                                    // The item text runs from after '=' to before the last
                                    // character. The empty Tag marks the item as unrestricted
                                    // until a "<distr=" line sets one.
                                    mnu = (ToolStripMenuItem)btn.DropDownItems.Add(strin.Substring(i, (strin.Length - i - 1)));
                                    mnu.Click += new EventHandler(btnIARV_Click);
                                    mnu.Tag = "";
                                    break;
                                case "<tooltip=":
                                    if (mnu != null) {
                                        i = parm.Length;
                                        strin = strin.Substring(i, strin.Length - i - 1);
                                        // The file writes line breaks as a backslash followed by
                                        // n; these become CR LF in the tooltip.
                                        mnu.ToolTipText = strin.Replace("\\n", "\r\n");
                                    }
                                    break;
                                case "<distr=":
                                    if (mnu != null) {
                                        // The tag is the one character 13 places after the start
                                        // of the 12-letter "DISTRIBUTION", which skips a single
                                        // separator: "<distr=DISTRIBUTION B ...>" tags the item
                                        // "B". Without that word the tag stays "".
                                        i = strin.ToUpper().IndexOf("DISTRIBUTION");
                                        if (i >= 0) {
                                            mnu.Tag = strin.Substring(i + 13, 1);
                                        }
                                    }
                                    break;
                                case "<->":
                                    btn.DropDownItems.Add("-");
                                    break;
                            }
                        }
                        else {
                            // Clearing mnu stops tooltip and distr lines that come after a blank
                            // or comment line from attaching to the item above.
                            mnu = null; //a comment or a blank line
                        }
                    }
                }
                // These are assigned only after the whole file has been read, so a failed read
                // cannot leave a half-built file reference behind.
                IARVFileName = Fpath;
                _btn = btn;
                NullIARVbtn();
                Cursor.Current = Cursors.Default;
                return true;
            }
            catch {
                return false;
            }
        }
    }

    public class CIARV {
        /// <summary>
        /// One limit line of a standard. Name holds the text GetIARV extracts with the "//" marker,
        /// Type holds the third token, and val holds the numbers after it in file order. Each
        /// calculator reads val by position: Clip uses threshold and duration, Nij uses entries 1
        /// to 4, and DwellIARV uses level and duration pairs.
        /// </summary>
        public class CIARVvars {
            public string Name;
            public string Type;
            public List<double> val = new List<double>();
        }

        /// <summary>
        /// True when any entry's Type equals type exactly; a null list gives false.
        /// </summary>
        public static bool IsIARVtype(List<CIARVvars> iarvs, string type) {
            if (iarvs != null) {
                foreach (CIARVvars ia in iarvs) {
                    if (ia.Type == type) {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Collects every limit of the selected standard that applies to a channel code. The code
        /// must have at least 15 characters, because positions 10 to 14 are read before any check.
        /// Returns null when no standard, code or file is set, when nothing matches, or after
        /// showing an error box for a read failure.
        /// </summary>
        public static List<CIARVvars> GetIARV(string ISOcode) {
            string std = CIARVbtn.Standard();
            if (std == "" || ISOcode == null || CIARVbtn.IARVFileName == null) {
                return null;
            }
            // Positions 10-11, 12-13 and 14 of the channel code are compared with the same
            // positions of each limit code, where "00" or "0" in the limit accepts any value.
            string dir = ISOcode.Substring(10,2);
            string dir2 = ISOcode.Substring(12,2);
            string gen2 = ISOcode.Substring(14,1);
            List<CIARVvars> iarv = new List<CIARVvars>();
            try {
                Cursor.Current = Cursors.WaitCursor;
                bool GottaOne = false;
                using (StreamReader inFile = new StreamReader(CIARVbtn.IARVFileName)) {
                    while (!inFile.EndOfStream) {
                        string strIn = inFile.ReadLine();
                        if (strIn != "") {
                            if (strIn[0] != '/' && strIn[0] != '<') {
                                // Splitting on spaces, commas, parentheses and brackets lets a
                                // data line write its numbers as lists such as "(80, 3)". Lines
                                // starting with '/' or '<' are comments or menu tags and never get
                                // here.
                                string[] strarr = strIn.Split(new Char[] { ' ', ',', '(', ')', '[', ']' }, StringSplitOptions.RemoveEmptyEntries);
                                if (strarr.Length >= 4) {
                                    // Only lines whose first token equals the selected standard,
                                    // compared case-sensitively, and whose second token is a full
                                    // 16-character code are considered.
                                    if (strarr[0] == std && strarr[1].Length == 16) {
                                        string dirISO = strarr[1].Substring(10, 2);
                                        if (dirISO == "00" || dirISO == dir) {
                                            // The first two characters use '0' as a per-character
                                            // wildcard. The body region goes through the
                                            // equivalence table in EqAnatISO, and the two location
                                            // fields may match in either order.
                                            if (IsEqISO(strarr[1].Substring(0, 2), ISOcode.Substring(0, 2)) && IsEqAnatISO(strarr[1], ISOcode) && IsEqLocISO(strarr[1], ISOcode)) {
                                                // GottaOne is set before the checks at positions 12
                                                // to 14, so a line that passes here but fails those
                                                // checks still counts as found for the stop rule
                                                // below.
                                                GottaOne = true;
                                                dirISO = strarr[1].Substring(12, 2);
                                                if (dirISO == "00" || dirISO == dir2) {
                                                    dirISO = strarr[1].Substring(14, 1);
                                                    if (dirISO == "0" || dirISO == gen2) {
                                                        iarv.Add(new CIARVvars());
                                                        CIARVvars rec = iarv.Last();
                                                        rec.Name = StringSpace.CStr.SubstringAt(strIn, "//", false).Trim();
                                                        rec.Type = strarr[2];
                                                        rec.val = new List<double>();
                                                        double val;
                                                        // Numbers start at the fourth token and stop at a
                                                        // space-separated "//" token. Tokens that do not
                                                        // parse as doubles are skipped, so val can hold
                                                        // fewer entries than there are tokens.
                                                        for (int i = 3; i < strarr.Length; i++) {
                                                            if (strarr[i] == "//") {
                                                                break;
                                                            }
                                                            if (Double.TryParse(strarr[i], out val)) {
                                                                rec.val.Add(val);
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                        else if (GottaOne) {
                                            // Once any line has matched, the first later line of
                                            // the standard whose positions 10-11 reject the code
                                            // ends the scan, so matching lines after it are not
                                            // read.
                                            break;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch(Exception ex) {
                MessageBox.Show("Error - " + ex.Message, "GetIARV()", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return null;
            }
            Cursor.Current = Cursors.Default;
            if (iarv.Count == 0) {
                return null;
            }
            return iarv;
        }

        /// <summary>
        /// Returns the distinct non-empty results of CFileData.ATDtoStr, in first-seen order, for
        /// the second space-separated token of each data line whose token is 16 characters long. A
        /// read failure returns null.
        /// </summary>
        public List<string> GetATDsFromFile(string Fpath) {
            try {
                Cursor.Current = Cursors.WaitCursor;
                List<string> ATDs = new List<string>();
                using (StreamReader inFile = new StreamReader(Fpath)) {
                    while (!inFile.EndOfStream) {
                        string strIn = inFile.ReadLine();
                        if (strIn != "") {
                            if (strIn[0] != '/' && strIn[0] != '<') {
                                string[] strarr = strIn.Split(new Char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                                if (strarr.Length >= 2) {
                                    string ISOcode = strarr[1];
                                    if (ISOcode.Length == 16) {
                                        string ATD = CFileData.ATDtoStr(ISOcode);
                                        if (ATD != "" && ATDs.Contains(ATD) == false) {
                                            ATDs.Add(ATD);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                Cursor.Current = Cursors.Default;
                return ATDs;
            }
            catch {
                return null;
            }
        }

        /// <summary>
        /// One interval where a channel met a limit, or the window MaxClip found. It holds the
        /// label, the level, the duration dt, the start time t0, the start and end sample indexes
        /// it0 and it1, a display colour, and pIA as a percentage (-1 when not set).
        /// </summary>
        public class Clips {
            public string Name { get; set; }
            public double iarv { get; set; }
            public double dt { get; set; }
            public double t0 {get;set;}
            public double max{ get; private set; }
            public int it0 { get; private set; }
            public int it1 { get; private set; }
            public Color colr { get; private set; }
            public double pIA { get; set; }
            public Clips(string str, double iarv, double dt, double t0, double max, int it0, int it1, Color colr, double pIA = -1) {
                Name = str;
                this.iarv = iarv;
                this.dt = dt;
                this.t0 = t0;
                this.max = max;
                this.it0 = it0;
                this.it1 = it1;
                this.colr = colr;
                this.pIA = pIA;
            }
        }

        /// <summary>
        /// Finds intervals where the channel stays at or beyond val[0], truncated to int, whose
        /// sign selects above or below, and reports those lasting at least 75% of val[1]. An
        /// interval of val[1] or longer is red and a shorter one is amber; pIA is its share of
        /// val[1]. With val[1] = 3, a run from 10.0 to 12.5 lasts 2.5 &gt;= 2.25, so it is amber at
        /// 83.3%. The MaxClip window is added when bMaxClip is set or nothing was found.
        /// </summary>
        public static List<Clips>Clip(double[] timedata, double[] indata, CIARVvars iarv, bool bMaxClip) {
            double t0 = timedata[0];
            int thresh = (int)iarv.val[0];
            int ia_int;
            double dt = iarv.val[1];
            double mindt;
            double mindtonly = dt * 0.75;
            List<Clips> Clips = new List<Clips>();
            string units = CFileData.ISOtoUnits(StringSpace.CStr.SubstringAt(iarv.Name, 1, 1));
            // The scans run only if the peak reaches the limit; a threshold of 0 passes neither
            // test, so no interval is scanned.
            if ((thresh > 0 && Enumerable.Max(indata) >= thresh) || (thresh < 0 && Enumerable.Min(indata) <= thresh)) {
                int i = 0;
                int iclipt0 = 0;
                if (thresh > 0) {
                    for (; i < indata.Length; i++) {
                        if (indata[i] >= thresh) {
                            // iclipt0 == 0 stands for "no open interval", so the first sample at
                            // or past the limit records the interval's start time and index.
                            if (iclipt0 == 0) {
                                t0 = timedata[i];
                                iclipt0 = i;
                            }
                        }
                        else if (iclipt0 != 0) {
                            ia_int = i - 1;
                            // The duration runs from the first to the last sample past the limit,
                            // so a single sample gives 0.
                            mindt = timedata[ia_int] - t0;
                            if (mindt >= mindtonly) {
                                string str = string.Format("IARV {0}\n-> {1:N0} {2} for {3:F1} ms", iarv.Name, thresh, units, mindt);
                                Clips.Add(new Clips(str, thresh, mindt, t0, thresh, iclipt0, ia_int, (mindt >= dt) ? Color.Red : Color.FromArgb(245, 195, 11), (mindt / dt) * 100));
                            }
                            iclipt0 = 0;
                        }
                    }
                }
                else {
                    for (; i < indata.Length; i++) {
                        if (indata[i] <= thresh) {
                            if (iclipt0 == 0) {
                                t0 = timedata[i];
                                iclipt0 = i;
                            }
                        }
                        else if (iclipt0 != 0) {
                            ia_int = i - 1;
                            mindt = timedata[ia_int] - t0;
                            if (mindt >= mindtonly) {
                                string str = string.Format("IARV {0}\n-> {1:N0} {2} for {3:F1} ms", iarv.Name, thresh, units, mindt);
                                Clips.Add(new Clips(str, thresh, mindt, t0, thresh, iclipt0, ia_int, (mindt >= dt) ? Color.Red : Color.FromArgb(245, 195, 11), (mindt / dt) * 100));
                            }
                            iclipt0 = 0;
                        }
                    }
                }
            }
            if (bMaxClip || Clips.Count == 0) {
                Clips mcp = MaxClip(timedata, indata, iarv);
                if (mcp != null) {
                    // pIA compares the window level with the limit: a level of 120 against a limit
                    // of 100 gives 120%.
                    mcp.pIA = (mcp.max / thresh) * 100;
                    mcp.t0 = timedata[mcp.it0];
                    Clips.Add(mcp);
                }
            }
            if (Clips.Count == 0) {
                return null;
            }
            return Clips;
        }

        /// <summary>
        /// Searches for the most extreme level the channel holds for at least val[1]: the highest
        /// for a positive limit, the lowest for a negative one. Each window start takes its own
        /// sample as the level and moves past samples beyond that level. The first sample at or
        /// inside the level closes the window; if the window spans dt, its level competes with the
        /// best so far and the start advances one sample. A close reached before dt skips the
        /// falling run and restarts after it.
        /// </summary>
        private static Clips MaxClip(double[] timedata, double[] indata, CIARVvars iarv) {
            int thresh = (int)iarv.val[0];
            double dt = iarv.val[1];
            if (dt == 0) {
                return null;
            }
            double t0 = timedata[0];
            double max = indata[0];
            // maxClip starts at 0, so a kept window must have a level above 0 for a positive limit
            // or below 0 for a negative one.
            double maxClip = 0;
            int istart, iae;
            int max0 = 0;
            int maxe = 0;
            int len = indata.Length;
            Clips clp = null;
            for (istart = iae = 1; istart < len; ) {
                for (; istart < len; istart++) {
                    if (thresh > 0) {
                        if (indata[istart] <= max) {
                            if (timedata[istart] - t0 >= dt) {
                                if (max > maxClip) {
                                    maxClip = max;
                                    max0 = iae;
                                    maxe = istart;
                                }
                                iae++;
                                istart = iae;
                            }
                            else {
                                while (istart < len && indata[istart] <= max) {
                                    max = indata[istart];
                                    istart++;
                                }
                                iae = istart;
                            }
                            if (istart < len) {
                                t0 = timedata[istart];
                                max = indata[istart];
                            }
                        }
                    }
                    else {
                        if (indata[istart] >= max) {
                            if (timedata[istart] - t0 >= dt) {
                                if (max < maxClip) {
                                    maxClip = max;
                                    max0 = iae;
                                    maxe = istart;
                                }
                                iae++;
                                istart = iae;
                            }
                            else {
                                while (istart < len && indata[istart] >= max) {
                                    max = indata[istart];
                                    istart++;
                                }
                                iae = istart;
                            }
                            if (istart < len) {
                                t0 = timedata[istart];
                                max = indata[istart];
                            }
                        }
                    }
                }
                // After each full pass the start moves one sample on and the pass repeats, so the
                // work grows with the square of the sample count.
                iae++;
                istart = iae;
                if (istart < len) {
                    t0 = timedata[istart];
                    max = indata[istart];
                }
            }

            // maxe stays 0 when no window qualified, and the method then returns null.
            if (maxe != 0) {
                if (timedata[maxe] - timedata[max0] > dt) { //fix where the first peak durations are longer than the max peak duration
                    t0 = timedata[max0];
                    maxe--;
                    // Trims the end back to the first sample at which the span from max0 reaches
                    // dt. With 1 ms steps, dt = 3, max0 at 10 and maxe at 15, maxe steps down to
                    // 12 (span 2 < 3) and then back up to 13.
                    while (maxe > 1 && timedata[maxe] - t0 >= dt) {
                        maxe--;
                    }
                    maxe++;
                }
                string units = CFileData.ISOtoUnits(StringSpace.CStr.SubstringAt(iarv.Name, 1, 1));
                // The label shows the required duration dt, not the span measured between max0 and
                // maxe.
                string str = string.Format("{0}\n-> Max {1} ms Clip @ {2:N1} {3}", "IARV " + iarv.Name, dt, maxClip, units);
                clp = new Clips(str, maxClip, dt, t0, maxClip, max0, maxe, Color.Black);
            }
            return clp;
        }

        /// <summary>
        /// Compares a dwell curve, the longest time the channel stays beyond each of 101 levels,
        /// with the standard's limit curve, and returns the levels. iadata is the limit sampled on
        /// the axis iatimedata. pIA is the largest ratio of level to limit at that level's dwell
        /// time, as a percentage, and time is that dwell time rounded. A positive val[0] measures
        /// dwell from the channel's maximum, otherwise from its minimum.
        /// </summary>
        public static double[] DwellIARV(double dtime, double[] indata, CIARVvars iarv, out double[] dtdata, out double[] iadata, out double[] iatimedata, out int time, out double pIA) {
            int i, ithis, iend, j;
            double diff, iarvthis, iarvmax, iatmax, iarvthis_int;
            double max_iarv = iarv.val[0];
            if (max_iarv > 0) {
                iarvmax = Enumerable.Max(indata);
            }
            else {
                iarvmax = Enumerable.Min(indata);
            }
            double[] dwells = Dwell(dtime, indata, iarvmax, out dtdata);
            // dtdata[100] is the longest time beyond 0, which Dwell caps at 60, so after the check
            // below iatmax is always 60 and the axis always spans 0 to 60.
            iatmax = dtdata[100];
            // len is 60 / dtime rounded to the nearest whole number, e.g. 600 points spaced 0.1
            // apart when dtime is 0.1; iend below is the last index the loop fills.
            int len = (int)(60 / dtime + 0.5);
            iatimedata = new double[len];
            if (iatmax < 60.0) {
                iatmax = 60.0;
            }
            double inc = iatmax / len;
            i = 0;
            double xaxis = 0;
            while (i < len && xaxis <= iatmax) {
                iatimedata[i] = xaxis;
                i++;
                xaxis += inc;
            }
            iend = i - 1;
            iadata = new double[len];
            // The limit curve starts flat at val[0] up to duration val[1]: every index from 1
            // whose time is at or below val[1] gets val[0].
            iadata[0] = max_iarv;
            iarvthis_int = iarv.val[1];
            ithis = 1;
            i = ithis;
            j = 0;
            while (i < iatimedata.Length && iatimedata[i] <= iarvthis_int) {
                j++;
                i++;
            }
            if (j != 0) { //i-1 is the first end pt at or above iarvthis_int
                j = i;
                i = ithis;
                while (i < j) {
                    iadata[i] = max_iarv;
                    i++;
                }
                ithis = i;
            }
            int iarvndx;
            // Each later pair (level, duration) at val[2], val[3] and onward ramps from the
            // previous level to the new one across the samples up to its duration; an unpaired
            // final value is ignored. With dtime 1 and val {150, 3, 80, 10}, indexes 1-3 hold 150,
            // indexes 4-10 step through 140, 130 and so on down to 80, and index 11 onward holds
            // 80.
            for (iarvndx = 2; iarvndx < iarv.val.Count - 1; iarvndx += 2) {
                iarvthis = iarv.val[iarvndx];
                iarvthis_int = iarv.val[iarvndx + 1];
                i = ithis;
                j = 0;
                while (i < iatimedata.Length && iatimedata[i] <= iarvthis_int) {
                    j++;
                    i++;
                }
                if (j > 0) {
                    // diff spreads the change evenly over the j samples, so the last of them lands
                    // exactly on the new level. When no sample falls in the span, diff is 0.
                    diff = (max_iarv - iarvthis) / j;
                }
                else {
                    diff = 0;
                }
                j = i - 1;//last end pt greater than thresh - 1
                i = ithis;
                while (i <= j) {
                    max_iarv -= diff;
                    // Positive values are held at or above the target level and negative ones at
                    // or below it, so rounding cannot carry the ramp past the target.
                    if (max_iarv > 0) {
                        if (max_iarv < iarvthis) {
                            max_iarv = iarvthis;
                        }
                    }
                    else if (max_iarv < 0) {
                        if (max_iarv > iarvthis) {
                            max_iarv = iarvthis;
                        }
                    }
                    iadata[i] = max_iarv;
                    i++;
                }
                max_iarv = iarvthis;
                ithis = i;
            }
            i = ithis; //set the last value of IA's
            // Fills the rest of the axis, up to the last index the time loop filled, with the
            // final level.
            while (i <= iend) { //extend the current iarvthis to the end
                iadata[i] = max_iarv;
                i++;
            }
            double dwell;
            double tend = dtdata[0];
            int lenia = iadata.Length;
            pIA = -1;
            max_iarv = iadata[0];
            i = 0;
            j = 0;

            for (i = 0; i < dwells.Length; i++) { //get the dwell time and IA at the ENDING time of the dwell
                dwell = dwells[i];
                xaxis = dtdata[i];
                // dtdata never decreases as the level falls, because a run beyond a higher level
                // lies inside a run beyond a lower one. j therefore only moves forward, and the
                // axis is scanned once in total.
                for (; j < lenia && iatimedata[j] < xaxis; j++) { }
                if (j < lenia) {
                    max_iarv = iadata[j];//iadata for time tend goes with dwell time tend, j only increases so we don't need to keep an eye on it
                }
                // Example: a level of 90 whose dwell time meets a limit of 100 on the axis gives a
                // ratio of 0.9, recorded with that dwell time if it is the largest.
                if (dwell / max_iarv > pIA) {
                    pIA = dwell / max_iarv;
                    tend = xaxis;
                }
            }

            time = (int)Math.Round(tend, 0, MidpointRounding.AwayFromZero);
            pIA = pIA * 100;

            return dwells;
        }

        /// <summary>
        /// Splits max down to 0 into 101 levels in steps of max/100, so a max of 200 gives 200,
        /// 198, and so on down to 2 and then 0. For each level after the first it finds the longest
        /// run of consecutive samples strictly beyond the level, above for a positive max and below
        /// otherwise. dtdata gets the run length times dtime, capped at 60, and dtdata[0] stays 0
        /// for the peak.
        /// </summary>
        public static double[] Dwell(double dtime, double[] indata, double max, out double[] dtdata) {
            int val, maxct;
            double lvl;
            double[] lvls = new double[101];
            int leninput = indata.Length;
            bool isPos = max > 0;
            double incr = max / 100;
            double val_lvls = max;
            int io;
            for (io = 0; io < 100; io++) {
                lvls[io] = val_lvls;
                val_lvls -= incr;
            }
            lvls[100] = 0;
            dtdata = new double[101]; //at 100% we have a dwell of 0 which must be added afterwards for IA
            dtdata[0] = 0;
            int im;
            for (im = 1; im < 101; im++) {
                maxct = 0;
                lvl = lvls[im];
                for (io = 0; io < leninput; io++) {
                    if (isPos) {
                        if (indata[io] > lvl) {
                            // The sample that ends a run is then skipped by the for loop's
                            // increment, which is harmless because that sample is not beyond the
                            // level.
                            io++;
                            val = 1;
                            while (io < leninput && indata[io] > lvl) {
                                io++;
                                val++;
                            }
                            if (val > maxct) {
                                maxct = val;
                            }
                        }
                    }
                    else {
                        if (indata[io] < lvl) {
                            io++;
                            val = 1;
                            while (io < leninput && indata[io] < lvl) {
                                io++;
                                val++;
                            }
                            if (val > maxct) {
                                maxct = val;
                            }
                        }
                    }
                }
                dtdata[im] = maxct * dtime;

                if (dtdata[im] > 60) {
                    dtdata[im] = 60.0;
                }

            }

            return lvls;
        }

        /// <summary>
        /// Result of HIC: the highest value, the window start time, and the window length and
        /// average, both rounded to the nearest whole number by adding 0.5.
        /// </summary>
        public class HICVars {
            public int maxdt { get; private set; }
            public double maxHIC { get; private set; }
            public int max_abar { get; private set; }
            public double maxt0{ get; private set; }
            internal HICVars(double maxHIC, double maxdt, double maxt0, double max_abar) {
                this.maxHIC = maxHIC;
                this.maxdt = (int)(maxdt + 0.5);
                this.max_abar = (int)(max_abar + 0.5);
                this.maxt0 = maxt0;
            }
        }

        /// <summary>
        /// Tries every pair of samples n &lt; i at most hic_dt apart and keeps the largest abar^2.5
        /// times dt/1000. The difference of two intgrl entries divided by the time between them
        /// gives abar, the average over the window. An average of 60 over 15 gives 60^2.5 × 0.015 ≈
        /// 418. A negative average makes Math.Pow return NaN, which never beats the maximum; all
        /// zeros come back when nothing scores above 0.
        /// </summary>
        public static HICVars HIC(double[] indata, double[] timedata, int hic_dt) {
            int len1 = indata.Length;
            double maxHIC = 0;
            double maxdt = 0;
            double max_abar = 0;
            double maxt0 = 0;
            double val;
            double t0;
            double main_sum, main_sum_end;
            double abar;
            double dt;
            double[] intgrl = Form1.TheForm().Integral(indata, timedata, false, false);
            for (int n = 0; n < len1; n++) {
                t0 = timedata[n];
                main_sum = intgrl[n];
                for (int i = n + 1; i < len1; i++) {
                    dt = (timedata[i] - t0);
                    if (dt > hic_dt) {
                        continue;
                    }
                    main_sum_end = intgrl[i];
                    abar = ((main_sum_end - main_sum) / dt);
                    val = Math.Pow(abar, (2.5)) * dt / 1000; // convert back to seconds
                    if (val > maxHIC) {
                        maxHIC = val;
                        max_abar = abar;
                        maxt0= t0;
                        maxdt = dt;
                    }

                }
            }
            return new HICVars(maxHIC, maxdt, maxt0, max_abar);
        }

        /// <summary>
        /// T, C, F and E hold per-sample tension, compression, flexion and extension loads, each
        /// zero wherever the other member of its pair applies. The four max values are the peak
        /// combined ratios, and maxNij is the largest of them, with its time and pIA as a
        /// percentage; maxNij is -1 only until Nij sets it.
        /// </summary>
        public class NijVars {
            public double[] IAlo { get; set; }
            public double[] IAtb { get; set; }
            public double[] IAup { get; set; }
            public double[] T { get; set; }
            public double[] C { get; set; }
            public double[] F { get; set; } // Flexion
            public double[] E { get; set; } // Extension
            public double maxNij { get; set; }
            public int tmaxNij { get; set; }
            public string strNij { get; set; }
            public double maxNtf { get; set; }
            public double maxNte { get; set; }
            public double maxNcf { get; set; }
            public double maxNce { get; set; }
            public double pIA { get; set; }
            public NijVars() {
                IAlo = IAup = IAtb = T = C = F = E = null;
                tmaxNij = 0;
                maxNij = -1;
            }
        }

        /// <summary>
        /// Combines axial force Fz with a moment My corrected by Fx into four normalised sums and
        /// reports the largest. The limit's Name must contain NECKUP or NECKLO, which selects the
        /// moment correction; val[1] to val[4] are the tension, flexion, compression and extension
        /// critical values, truncated to int. Returns null when a channel is missing or the name
        /// matches neither.
        /// </summary>
        public static NijVars Nij(double[] timedata, double[] dataFx, double[] dataFz, double[] dataMy, CIARVvars iarv) {
            if (dataFx == null || dataFz == null || dataMy == null) {
                return null;
            }
            bool isUp;
            if (iarv.Name.Contains("NECKUP")) {
                isUp = true;
            }
            else if (iarv.Name.Contains("NECKLO")) {
                isUp = false;
            }
            else {
                return null;
            }
            int leninput = dataFz.Length;
            NijVars Nij = new NijVars();
            Nij.T = new double[leninput];
            Nij.C = new double[leninput];
            Nij.F = new double[leninput];
            Nij.E = new double[leninput];
            int Fcrit = (int)iarv.val[1];
            int Mcrit = (int)iarv.val[2];
            int Ccrit = (int)iarv.val[3];
            int Ecrit = (int)iarv.val[4];
            double Fz, My, Ntension, Ncompress, Nflexion, Nextension, tm;
            double Ntf, Nte, Ncf, Nce, val;
            double tmaxNij, tmaxNtf, tmaxNte, tmaxNcf, tmaxNce;
            Ntf = Nte = Ncf = Nce = 0;
            tmaxNij = tmaxNtf = tmaxNte = tmaxNcf = tmaxNce = 0;
            for (int ndx = 0; ndx < leninput; ndx++) {
                Fz = dataFz[ndx]; //axial force
                My = dataMy[ndx]; //moment
                if (isUp) {
                    My -= (dataFx[ndx] * 0.01778); //equivalent to 0.7" translation
                }
                else {
                    My += ((dataFx[ndx] * 0.0437) + (Fz * 0.0635));
                }
                // Zero force counts as compression and zero moment as extension; either one then
                // gives a zero ratio.
                if (Fz > 0) {
                    Ntension = Fz / Fcrit;
                    Nij.T[ndx] = Fz;
                    Nij.C[ndx] = Ncompress = 0;
                }
                else {
                    // The compression and extension ratios are positive only when Ccrit and Ecrit
                    // are negative like the loads, and only positive ratios enter the sums below;
                    // Fz = -2000 with Ccrit = -4000 gives 0.5.
                    Ncompress = Fz / Ccrit;
                    Nij.C[ndx] = Fz;
                    Nij.T[ndx] = Ntension = 0;
                }
                if (My > 0) {
                    Nflexion = My / Mcrit;
                    Nij.F[ndx] = My;
                    Nij.E[ndx] = Nextension = 0;
                }
                else {
                    Nextension = My / Ecrit;
                    Nij.E[ndx] = My;
                    Nij.F[ndx] = Nflexion = 0;
                }
                tm = timedata[ndx];
                // A sum counts only when both of its terms are above zero, and each sum keeps the
                // time of its peak.
                if (Ntension > 0 && Nflexion > 0) {
                    val = Ntension + Nflexion;
                    if (val > Ntf) {
                        Ntf = val;
                        tmaxNtf = tm;
                    }
                }
                if (Ntension > 0 && Nextension > 0) {
                    val = Ntension + Nextension;
                    if (val > Nte) {
                        Nte = val;
                        tmaxNte = tm;
                    }
                }
                if (Ncompress > 0 && Nflexion > 0) {
                    val = Ncompress + Nflexion;
                    if (val > Ncf) {
                        Ncf = val;
                        tmaxNcf = tm;
                    }
                }
                if (Ncompress > 0 && Nextension > 0) {
                    val = Ncompress + Nextension;
                    if (val > Nce) {
                        Nce = val;
                        tmaxNce = tm;
                    }
                }
            }
            // On a tie between Ntf and Nte, Nte wins; with no positive sum, maxNij ends at 0.
            if (Ntf > Nte) {
                Nij.maxNij = Ntf;
                tmaxNij = tmaxNtf;
            }
            else {
                Nij.maxNij = Nte;
                tmaxNij = tmaxNte;
            }
            if (Ncf > Nij.maxNij) {
                Nij.maxNij = Ncf;
                tmaxNij = tmaxNcf;
            }
            if (Nce > Nij.maxNij) {
                Nij.maxNij = Nce;
                tmaxNij = tmaxNce;
            }
            // Each three-element array holds critical values at fixed places and zeros elsewhere:
            // IAlo has Ccrit in the middle, IAup has Fcrit in the middle, and IAtb has Ecrit first
            // and Mcrit last.
            Nij.IAlo = new double[3];
            Nij.IAlo[1] = Ccrit;
            Nij.IAtb = new double[3];
            Nij.IAtb[0] = Ecrit;
            Nij.IAtb[2] = Mcrit;
            Nij.IAup = new double[3];
            Nij.IAup[1] = Fcrit;
            Nij.maxNce = Nce;
            Nij.maxNcf = Ncf;
            Nij.maxNte = Nte;
            Nij.maxNtf = Ntf;
            // The "0%" format multiplies by 100, so a sum of 0.85 is shown as 85%.
            Nij.strNij = string.Format("Ntf = {0:0%}, Nte = {1:0%}, Ncf = {2:0%}, Nce = {3:0%}", Nij.maxNtf, Nij.maxNte, Nij.maxNcf, Nij.maxNce);
            Nij.tmaxNij = (int)(tmaxNij + 0.5);
            Nij.pIA = Nij.maxNij * 100;
            return Nij;
        }

        /// <summary>
        /// Runs a base-excited spring-damper model over indata, converting g to m/s² with 9.8066
        /// and dtime from ms to seconds. Each step integrates the base acceleration into velocity
        /// and displacement. It computes forces from the relative displacement (factor 96600) and
        /// relative velocity (factor 818.1) against the previous mass state. The summed forces
        /// divided by 34.51 move the mass. The output is base minus mass displacement, times an
        /// axis gain; the first output is 0 and indata[0] is not used.
        /// </summary>
        public static double[] DRI(double[] indata, double dtime, string Axis) {
            double[] rslt = new double[indata.Length];
            double ax, vx, dx, vx1, dx1, fspring, fdamp, am, vm, dm, vm1, dm1;
            dtime = dtime / 1000; //seconds
            double gain;
            // Axis is tested for "X" before "Y", so an axis name containing both takes the X gain;
            // anything else takes the third gain.
            if (Axis.Contains("X")) {
                gain = 402.16180939367365;
            }
            else if (Axis.Contains("Y")) {
                gain = 343.03428303387517;
            }
            else {
                gain = 285.35985968633366;
            }
            rslt[0] = vx1 = dx1 = 0.0;
            vm1 = dm1 = 0.0;
            for (int i = 1; i < indata.Length; i++) {
                ax = indata[i] * 9.8066;
                vx = vx1 + (ax * dtime);
                dx = dx1 + (vx * dtime);
                fspring = 96600 * (dx - dm1);
                fdamp = 818.1 * (vx - vm1);
                am = ((fspring + fdamp) / 34.51);
                vm = vm1 + (am * dtime);
                dm = dm1 + (vm * dtime);
                rslt[i] = (dx - dm) * gain;
                vx1 = vx;
                dx1 = dx;
                dm1 = dm;
                vm1 = vm;
            }
            return rslt;
        }

        /// <summary>
        /// Only the first four characters of each mapped region are compared, so "NECKUP" and
        /// "NECKLO" both reduce to "NECK" and match each other.
        /// </summary>
        private static bool IsEqAnatISO(string ISOcode1, string ISOcode2) {
            string str1 = EqAnatISO(ISOcode1).Substring(0, 4);
            string str2 = EqAnatISO(ISOcode2).Substring(0, 4);
            return str1 == str2;
        }

        /// <summary>
        /// Maps characters 2 to 7 of a code to a shared name for regions counted as one, so CESP07
        /// and THSP01 both give NECKLO. Unlisted regions come back as the six characters unchanged,
        /// and codes shorter than 6 are used whole.
        /// </summary>
        public static string EqAnatISO(string ISOcode) { //ISOcode is always 16 here from a IARV file
            string str = ISOcode;
            if (ISOcode.Length >= 6) {
                str = ISOcode.Substring(2, 6); // get only the part for the type of ATD
            }
            switch (str) {
                case "CESP01": return "NECKUP";
                case "CESP07":
                case "THSP01": return "NECKLO";
                case "THSP12": return "CHST00";
                case "LUSP05": return "LUSP00";
                case "PELVFR": return "PELV00";
            }
            return str;
        }
        /// <summary>
        /// True when the lengths match and each character of m_ISOcode is '0' or equal to the same
        /// character of ISOcode: "00" matches any two characters, while "H3" matches only "H3".
        /// </summary>
        public static bool IsEqISO(string m_ISOcode, string ISOcode) {
            if (m_ISOcode.Length != ISOcode.Length) {
                return false;
            }
            for (int i = 0; i < m_ISOcode.Count(); i++) {
                if (m_ISOcode[i] != '0' && m_ISOcode[i] != ISOcode[i]) {
                    return false;
                }
            }
            return true;
        }
        /// <summary>
        /// Each limit location field, at 6-7 and 8-9, must be "00" or equal one of the channel's
        /// two fields, in either order; limit fields "AB" and "00" therefore match channel fields
        /// "00" and "AB". Codes that are not 16 characters long never match.
        /// </summary>
        public static bool IsEqLocISO(string m_ISOcode, string ISOcode) {
            if (m_ISOcode.Length != 16 || ISOcode.Length != 16) {
                return false; //only do this for the standard limits
            }
            string str1 = m_ISOcode.Substring(6, 2);
            string str2 = m_ISOcode.Substring(8, 2);
            string str3 = ISOcode.Substring(6, 2);
            string str4 = ISOcode.Substring(8, 2);
            return (str1 == "00" || str1 == str3 || str1 == str4) && (str2 == "00" || str2 == str4 || str2 == str3);
        }
        /// <summary>
        /// Percentage of limit ia reached at the index CFunctions.IndexAtMax returns, ignoring
        /// sign: 75 against 100, or -75 against -100, gives 75. time is that sample's time rounded
        /// half away from zero.
        /// </summary>
        public static double PercIARV(double[] timedata, double[] data, double ia, out int time) {
            int ndx = CFunctions.IndexAtMax(data, (int)ia, -1, -1);
            double pIA = Math.Abs(data[ndx] / ia) * 100;
            time = (int)Math.Round(timedata[ndx], 0, MidpointRounding.AwayFromZero);
            return pIA;
        }
    }
}
