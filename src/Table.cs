/*
 * Shows IARV results and corridor results as read-only grids, each built from one DataTable bound
 * to one DataGridView. CIARVTable and CCorrTable keep their table, grid and tag list in static
 * fields, so every instance works on the same table. The constructor taking a Control builds it
 * once, and Add asks Form1 for a new tab when no table exists. Each row's tag is the index of the
 * last tab at the time of its Add, which lets CTable.Remove delete a graph's rows. Repeats in the
 * first three columns are shown as a ditto mark, and the last column is coloured and counted by
 * Exceeded.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using System.Windows.Forms.DataVisualization.Charting;
using System.Data;

using StringSpace;
using static StringSpace.CStr;


namespace ICalc
{
    class CTable
    {
        /// <summary>
        /// Cell colours: RED at 100% or above and for Fail, YELLOW from 75% to 99%, and GREEN
        /// otherwise.
        /// </summary>
        public static Color YELLOW = Color.FromArgb(255, 234, 102);
        public static Color RED = Color.FromArgb(222, 42, 42);
        public static Color GREEN = Color.FromArgb(170, 190, 103);

        /// <summary>
        /// Makes the grid fill its parent, read-only and unsortable. Grid row order must stay that
        /// of the table, because Remove indexes grid rows with table row numbers.
        /// </summary>
        internal void FormatDataGridView(ref DataGridView dataGridV)
        {
            dataGridV.Dock = DockStyle.Fill;
            dataGridV.RowHeadersVisible = false;
            dataGridV.AllowUserToAddRows = false;
            dataGridV.AllowUserToOrderColumns = false;
            dataGridV.ReadOnly = true;
            dataGridV.BackgroundColor = Color.White;
            dataGridV.BorderStyle = BorderStyle.None;
            foreach (DataGridViewColumn column in dataGridV.Columns)
                column.SortMode = DataGridViewColumnSortMode.NotSortable;
            dataGridV.AutoResizeColumns();
            dataGridV.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.AllCells;
            dataGridV.AutoResizeRows();
        }

        /// <summary>
        /// Tears down a whole table. It clears and disposes the DataTable and grid, nulls the
        /// caller's references through ref so the next Add sees null and creates a new tab, and
        /// empties the tag list. It does nothing when the table is already null.
        /// </summary>
        public void Remove(ref DataTable tbl, ref DataGridView dGV, ref List<int> graphtags)
        {
            if (tbl == null)
                return;

            tbl.Clear();
            tbl.Dispose();
            tbl = null;

            dGV.DataSource = null;
            dGV.Dispose();
            dGV = null;

            graphtags.Clear();
        }

        /// <summary>
        /// Removes every row whose tag equals the given tab index and returns the number of rows
        /// left. It returns 0 when the table is missing, or when it becomes empty and is torn down.
        /// </summary>
        public int Remove(int tag, ref DataTable tbl, ref DataGridView dGV, ref List<int> graphtags)
        {
            if (tbl == null) return 0;

            // Walks from the end so that Delete and RemoveAt do not shift rows still to be
            // checked.
            for (int j = graphtags.Count - 1; j >= 0; j--)
            {
                if (graphtags[j] == tag)
                {
                    // If the next row shows a ditto mark where this row holds the real text, that
                    // text is copied down first so the next row keeps its value. Example: File A
                    // followed by a ditto mark; removing the first row makes the second read A,
                    // left aligned again.
                    if (j + 1 < tbl.Rows.Count)
                    {
                        for (int i = 0; i < tbl.Columns.Count - 2; i++)
                        {
                            if ((string)tbl.Rows[j][i] != "\"" && (string)tbl.Rows[j + 1][i] == "\"")
                            {
                                tbl.Rows[j + 1][i] = tbl.Rows[j][i];
                                dGV.Rows[j + 1].Cells[i].Style.Alignment = DataGridViewContentAlignment.MiddleLeft;
                            }
                        }
                    }

                    // Rows added without AcceptChanges are in the Added state, so Delete drops
                    // them from Rows at once, keeping row j in step with graphtags[j].
                    tbl.Rows[j].Delete();
                    graphtags.RemoveAt(j);
                }
            }

            if (tbl.Rows.Count > 0)
            {
                // Tags are appended in ascending order, so only the tail holds tabs after the
                // removed one, and each is shifted down by one. Example: tags 1,2,2,3 with tag 2
                // removed become 1,3 and then 1,2.
                for (int j = graphtags.Count - 1; j >= 0 && graphtags[j] > tag; j--)
                    graphtags[j]--;
                dGV.Columns[tbl.Columns.Count - 1].ToolTipText = "Exceeded: " + Exceeded(dGV);
            }
            else
            {
                // An empty table is torn down completely.
                Remove(ref tbl, ref dGV, ref graphtags);
                return 0;
            }

            return tbl.Rows.Count;
        }

        /// <summary>
        /// Counts rows whose last cell reads Fail, or an integer of at least 75 once '%' is
        /// removed, with thousands separators allowed. "1,250%" counts, while "74%" and "Pass" do
        /// not. It returns text such as "2 of 5", or Err for a null grid.
        /// </summary>
        internal string Exceeded(DataGridView dGV)
        {
            if (dGV == null) return "Err";
            int lastCol = dGV.ColumnCount - 1;
            int exceeded = 0;

            for (int i = 0; i < dGV.RowCount; i++)
            {
                var result = dGV.Rows[i].Cells[lastCol].Value.ToString();
                if (result == "Fail") { exceeded++; continue; }

                if (int.TryParse(result.Replace("%", ""), System.Globalization.NumberStyles.Integer | System.Globalization.NumberStyles.AllowThousands, null, out int pIA) && pIA >= 75)
                    exceeded++;
            }

            return exceeded + " of " + dGV.RowCount;
        }
    }

    /// <summary>
    /// Because the state is static and shared by all instances, new CIARVTable().Add reaches the
    /// table built by the Control constructor.
    /// </summary>
    class CIARVTable : CTable
    {
        private static DataTable _tbl = null;
        static DataGridView _dGV;
        static List<int> _graphtags;

        public CIARVTable() { }

        /// <summary>
        /// Builds the table only once; later calls return at once while the static table exists.
        /// </summary>
        public CIARVTable(Control ctl)
        {
            if (_tbl != null) return;
            _tbl = new DataTable("IARV Table");
            _graphtags = new List<int>();
            _dGV = new DataGridView();
            ctl.Controls.Add(_dGV);

            // Populate a new data table and bind it to the DataGridView.
            _tbl.Columns.Add("File", typeof(string));
            _tbl.Columns.Add("Channel", typeof(string));
            _tbl.Columns.Add("IARV", typeof(string));
            _tbl.Columns.Add("+/-Max", typeof(string));
            _tbl.Columns.Add("Time/[dt] (ms)", typeof(string));
            _tbl.Columns.Add("%IARV", typeof(string));
            _dGV.DataSource = _tbl;

            FormatDataGridView(ref _dGV);

            _dGV.Columns["+/-Max"].AutoSizeMode = DataGridViewAutoSizeColumnMode.ColumnHeader;
            _dGV.Columns["+/-Max"].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            _dGV.Columns["Time/[dt] (ms)"].AutoSizeMode = DataGridViewAutoSizeColumnMode.ColumnHeader;
            _dGV.Columns["Time/[dt] (ms)"].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            _dGV.Columns["%IARV"].AutoSizeMode = DataGridViewAutoSizeColumnMode.ColumnHeader;
            _dGV.Columns["%IARV"].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            _dGV.ShowCellToolTips = true;
            _dGV.Columns["IARV"].ToolTipText = "Injury Assessment Reference Value info.";
            _dGV.Columns["+/-Max"].ToolTipText = "+/-Max data value";
            _dGV.Columns["Time/[dt] (ms)"].ToolTipText = "Time or duration at maximum +/-IARV (ms)";
            _dGV.Columns["%IARV"].ToolTipText = "% of IARV value";
        }

        public void Add(string File, string Channel, string IARVname, string minmax, string strdt, string pIA)
        {
            if (_tbl == null)
                Form1.TheForm().NewIARVtab();
            // The tab index is recorded before the row is added, keeping graphtags and rows index
            // aligned.
            _graphtags.Add(Form1.TheForm().tabControl.TabCount - 1);

            // i ends as the new row's index: one less than the old count, plus one after the add.
            int i = _tbl.Rows.Count - 1;
            DataRow row1 = _tbl.NewRow();
            row1["File"] = File;
            row1["Channel"] = Channel;
            row1["IARV"] = IARVname;
            row1["+/-Max"] = minmax;
            row1["Time/[dt] (ms)"] = strdt;
            // A pIA that does not parse as an integer is shown as given and coloured as 0, which
            // is GREEN. A parsed value is shown with group separators and a percent sign, so 1234
            // becomes 1,234%.
            int? ipIA = pIA.ToInt();
            if (ipIA != null)
                row1["%IARV"] = ((int)ipIA).ToString("N0") + '%';
            else
            {
                row1["%IARV"] = pIA;
                ipIA = 0;
            }

            // Add the row to the rows collection.
            _tbl.Rows.Add(row1);
            i++;

            if (i == 0)     // if first row
                _dGV.AutoResizeColumns();
            else
            {
                // For each of the first three columns, finds the nearest earlier row whose cell is
                // not a ditto mark. If its text equals the new row's, the new cell becomes a
                // centred ditto mark. Only that one row is compared before the search stops.
                for (int j = 0; j < 3; j++)
                {
                    for (int k = i - 1; k >= 0; k--)
                    {
                        string str = (string)_tbl.Rows[k][j];
                        if (str != "\"")
                        {
                            if (str == _dGV.Rows[i].Cells[j].Value.ToString())
                            {
                                _dGV.Rows[i].Cells[j].Value = "\"";
                                _dGV.Rows[i].Cells[j].Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
                            }
                            break;
                        }
                    }
                }
            }

            if (ipIA >= 100)
                _dGV.Rows[i].Cells["%IARV"].Style.BackColor = RED;
            else if (ipIA >= 75)
                _dGV.Rows[i].Cells["%IARV"].Style.BackColor = YELLOW;
            else
                _dGV.Rows[i].Cells["%IARV"].Style.BackColor = GREEN;

            // The tooltip count is recomputed after every Add.
            _dGV.Columns["%IARV"].ToolTipText = "Exceeded: " + Exceeded();
        }

        public void Remove()
        {
            Remove(ref _tbl, ref _dGV, ref _graphtags);
        }

        public int Remove(int tag)
        {
            return Remove(tag, ref _tbl, ref _dGV, ref _graphtags);
        }

        public static DataTable Table()
        {
            return _tbl;
        }

        public string Exceeded()
        {
            return Exceeded(_dGV);
        }
    }

    /// <summary>
    /// Corridor results table, built and shared like CIARVTable but with twelve columns and
    /// Pass/Fail last.
    /// </summary>
    class CCorrTable : CTable
    {
        private static DataTable _tbl = null;
        static DataGridView _dGV;
        static List<int> _graphtags;

        public CCorrTable() { }

        public CCorrTable(Control ctl)
        {
            if (_tbl != null) return;
            _tbl = new DataTable("Corridor Table");
            _graphtags = new List<int>();
            _dGV = new DataGridView();
            ctl.Controls.Add(_dGV);

            // Populate a new data table and bind it to the DataGridView.
            _tbl.Columns.Add("Description", typeof(string));
            _tbl.Columns.Add("Sensor S/N", typeof(string));
            _tbl.Columns.Add("ISO code", typeof(string));
            _tbl.Columns.Add("Corridor", typeof(string));
            _tbl.Columns.Add("Units", typeof(string));
            _tbl.Columns.Add("Min", typeof(string));
            _tbl.Columns.Add("Result", typeof(string));
            _tbl.Columns.Add("Max", typeof(string));
            _tbl.Columns.Add("Time Min", typeof(string));
            _tbl.Columns.Add("Time (ms)", typeof(string));
            _tbl.Columns.Add("Time Max", typeof(string));
            _tbl.Columns.Add("Pass/Fail", typeof(string));
            _dGV.DataSource = _tbl;
            FormatDataGridView(ref _dGV);
            // Columns from Corridor onward are centred, while the first three descriptive columns
            // keep the default alignment.
            for (int i = 3; i < _dGV.ColumnCount; i++)
                _dGV.Columns[i].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            _dGV.Columns["Pass/Fail"].AutoSizeMode = DataGridViewAutoSizeColumnMode.ColumnHeader;
        }

        public void Add(string Desc, string SN, string ISOcode, string CorrType, string Units, 
                        string Min, string Res, string Max, string Tmin, string Time, string Tmax, string PassFail)
        {
            // Follows the same flow as CIARVTable.Add: create the tab when needed, tag the row,
            // add it, apply ditto marks to the first three columns, then colour the last cell.
            if (_tbl == null)
                Form1.TheForm().NewCorrTab();
            _graphtags.Add(Form1.TheForm().tabControl.TabCount - 1);

            int i = _tbl.Rows.Count - 1;
            DataRow newrow = _tbl.NewRow();
            newrow[0] = Desc;
            newrow[1] = SN;
            newrow[2] = ISOcode;
            newrow[3] = CorrType;
            newrow[4] = Units;
            newrow[5] = Min;
            newrow[6] = Res;
            newrow[7] = Max;
            newrow[8] = Tmin;
            newrow[9] = Time;
            newrow[10] = Tmax;
            newrow[11] = PassFail;

            // Add the row to the rows collection.
            _tbl.Rows.Add(newrow);
            i++;

            if (i == 0)     // if first row
                _dGV.AutoResizeColumns();
            else
            {
                for (int j = 0; j < 3; j++)
                {
                    for (int k = i - 1; k >= 0; k--)
                    {
                        string str = (string)_tbl.Rows[k][j];
                        if (str != "\"")
                        {
                            if (str == _dGV.Rows[i].Cells[j].Value.ToString())
                            {
                                _dGV.Rows[i].Cells[j].Value = "\"";
                                _dGV.Rows[i].Cells[j].Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
                            }
                            break;
                        }
                    }
                }
            }

            // Any value other than Fail is coloured GREEN.
            if (PassFail == "Fail")
                _dGV.Rows[i].Cells["Pass/Fail"].Style.BackColor = RED;
            else
                _dGV.Rows[i].Cells["Pass/Fail"].Style.BackColor = GREEN;

            // In this table Exceeded counts the Fail cells, and the tooltip shows that count as
            // Failed.
            _dGV.Columns["Pass/Fail"].ToolTipText = "Failed: " + Exceeded();
        }

        public void Remove()
        {
            Remove(ref _tbl, ref _dGV, ref _graphtags);
        }

        public int Remove(int tag)
        {
            return Remove(tag, ref _tbl, ref _dGV, ref _graphtags);
        }

        public static DataTable Table()
        {
            return _tbl;
        }

        public string Exceeded()
        {
            return Exceeded(_dGV);
        }
    }
}
