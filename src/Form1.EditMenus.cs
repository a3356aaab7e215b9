/*
 * Handles the Edit, Settings, Filter and Functions menus and the tab context menu for a form that
 * shows data files and their channels in a tree, with each channel node's Tag holding its channel
 * record. Most handlers call GetChkNodes and return if it gives null, then change each checked
 * node's record and push the changed fields to the display through UpdateNodeInfo, reporting
 * progress through Status. The data-processing handlers fetch each channel's data with
 * CFileData.ChData before changing it. Filtering runs from the menu handlers through FilterAtCFC
 * into the two Filter overloads, which read the _filter_std field and the Auto Filter and Auto
 * Zero menu checks.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;

using System.Windows.Forms.DataVisualization.Charting;
using Cursor = System.Windows.Forms.Cursor;
using Microsoft.Win32;
using HDF5DotNet;
using StringSpace;

namespace ICalc
{
	public partial class Form1 : System.Windows.Forms.Form
	{

		#region private void ctxMenuTab_CopyGraphDataToClipboard_Click(object sender, EventArgs e)
		/// <summary>
		/// Copies the selected tab to the clipboard as text. For a chart, row i holds the X value
		/// and first Y value of point i from every series shown in the legend. For a grid, the
		/// grid's own clipboard content for all cells is used.
		/// </summary>
		private void ctxMenuTab_CopyGraphDataToClipboard_Click(object sender, EventArgs e)
		{
			TabPage tab;
			Chart chart;
			DataGridView dgv;
			int maxLength, i;
			StringBuilder sb;
			Series lastSeries;

			tab = tabControl.SelectedTab;
			// Only the tab's first control is tested, so a tab whose first control is neither a
			// chart nor a grid copies nothing.
			if (tab.Controls[0] is Chart) {
				chart = (Chart)tab.Controls[0];

				Cursor.Current = Cursors.WaitCursor;

				// The row count is the length of the longest legend-visible series; series hidden
				// from the legend are ignored. For example, visible series of 5 and 3 points give
				// 5 rows.
				maxLength = 0;
				foreach (Series s in chart.Series) {
					if (s.IsVisibleInLegend && maxLength < s.Points.Count()) {
						maxLength = s.Points.Count();
					}
				}
				// No legend-visible series has any points, so there is nothing to copy.
				if (maxLength == 0) {
					MessageBox.Show("Error - series length = 0", "ctxMenuTab_CopyGraphDataToClipboard_Click()", MessageBoxButtons.OK, MessageBoxIcon.Error);
					return;
				}

				sb = new StringBuilder();
				// lastSeries is set to the first legend-visible series and never reassigned, so
				// every later series in a row gets a leading tab and the first does not. With
				// series A and B, a row reads "xA\tyA\txB\tyB".
				lastSeries = null;
				for (i = 0; i < maxLength; i++) {
					foreach (Series s in chart.Series) {
						if (s.IsVisibleInLegend) {
							if (lastSeries == null) {
								lastSeries = s;
							} else if (s != lastSeries) {
								sb.Append("\t");
							}
							// A series shorter than the current row adds one tab in place of its
							// X/Y pair. For example, if B has no point i, the row becomes "xA\tyA"
							// plus the separator tab and this tab.
							if (i < s.Points.Count()) {
								sb.Append(s.Points[i].XValue + "\t");
								sb.Append(s.Points[i].YValues[0]);
							} else {
								sb.Append("\t");
							}
						}
					}
					sb.AppendLine();
				}
				Clipboard.SetText(sb.ToString());

				Cursor.Current = Cursors.Default;

				return;
			}
			if (tab.Controls[0] is DataGridView) {
				dgv = (DataGridView)tab.Controls[0];
				// GetClipboardContent returns only selected cells, so every cell is selected
				// first.
				dgv.SelectAll();
				Clipboard.SetDataObject(dgv.GetClipboardContent());
				return;
			}
		}

		#endregion

		#region private void ctxMenuTab_CofV_Click(object sender, EventArgs e)
		private void ctxMenuTab_CofV_Click(object sender, EventArgs e)
		{
			TabPage tab;
			Chart chart;

			tab = tabControl.SelectedTab;
			if (tab.Controls[0] is Chart) {
				chart = (Chart)tab.Controls[0];

				// Builds a CGraph around the chart and sets the coefficient-of-variation title;
				// any other tab only gets a status error.
				new CGraph(chart).CofVarTitle();

				return;
			}

			Status("Error - non-graph selected");
		}
		#endregion
		#region private void ctxMenuTab_ZoomOut_Click(object sender, EventArgs e)
		private void ctxMenuTab_ZoomOut_Click(object sender, EventArgs e)
		{
			TabPage tab;
			Chart chart;

			tab = tabControl.SelectedTab;
			if (tab.Controls[0] is Chart) {
				chart = (Chart)tab.Controls[0];

				// Resets the chart's zoom; a non-chart tab is silently ignored.
				new CGraph(chart).ZoomReset();
			}
		}
		#endregion

		#region private void mnuEdit_SetATD_Click(object sender, EventArgs e)
		/// <summary>
		/// Sets the ATD of every checked channel from the clicked menu item's text, where "None"
		/// becomes a single space. The matching ISO value is written into the channel's ISO code
		/// starting at index 10, and the tree is refreshed once after all nodes are done.
		/// </summary>
		private void mnuEdit_SetATD_Click(object sender, EventArgs e)
		{
			List<TreeNode> node;
			CFileData.CChData chdata;
			string atd;
			string iso;

			node = GetChkNodes();
			if (node == null) {
				return;
			}

			atd = sender.ToString();
			if (atd == "None") {
				atd = " ";
			}
			foreach (TreeNode n in node) {
				UpdateNodeInfo(n, "ATD", atd);
				chdata = (CFileData.CChData)n.Tag;
				iso = CFileData.ATDtoISO(atd);
				// When the lookup gives "00" but the menu text is two characters long, the text
				// itself is used as the ISO value, so a two-character entry is kept instead of
				// being replaced by zeros.
				if (iso == "00" && atd.Length == 2) {
					iso = atd;
				}
				chdata.ISOcode = chdata.ISOcode.ReplaceAt(10, iso);
				UpdateNodeInfo(n, "ISOcode", chdata.ISOcode);
				
				Status("Set " + n.Text + " to ATD: " + sender.ToString());
			}

			treeViewIARVs();
		}
		#endregion
		#region private void mnuEdit_SetUnits_Click(object sender, EventArgs e)
		/// <summary>
		/// Sets the units of every checked channel from the menu text, or from a text box when
		/// "Other..." is chosen. The unit also picks a two-letter code written into the ISO code at
		/// index 12; for example "m/s" writes "VE", and any unit not in the switch writes "00".
		/// </summary>
		private void mnuEdit_SetUnits_Click(object sender, EventArgs e)
		{
			List<TreeNode> node;
			CFileData.CChData chdata;
			string unit;
			List<string> ret;
			string code;

			node = GetChkNodes();
			if (node == null) {
				return;
			}

			unit = sender.ToString();
			if (unit == "Other...") {
				// The dialog's list holds the pressed button at [0] and the entered text at [1].
				// The box is prefilled with blanks, and the text is trimmed before use.
				ret = new CMsgDlg().ShowDialogTextBox("Units", "Enter units:", "                  ");
				if (ret[0] == "Cancel") {
					return;
				}
				unit = ret[1].Trim();
			}
			foreach (TreeNode n in node) {
				UpdateNodeInfo(n, "Unit", unit);
				chdata = (CFileData.CChData)n.Tag;
				switch (unit) {
				case "g":
					code = "AC";
					break;
				case "N":
					code = "FO";
					break;
				case "Nm":
					code = "MO";
					break;
				case "m/s":
					code = "VE";
					break;
				case "m":
					code = "DS";
					break;
				case "deg":
					code = "AV";
					break;
				default:
					code = "00";
					break;
				}
				chdata.ISOcode = chdata.ISOcode.ReplaceAt(12, code);
				UpdateNodeInfo(n, "ISOcode", chdata.ISOcode);

				Status("Set " + n.Text + " to units: " + unit);
			}

			treeViewIARVs();
		}
		#endregion

		#region private void mnuEdit_TimeRange_Click(object sender, EventArgs e)
		/// <summary>
		/// Edits the start and end time of every checked channel. The box is prefilled from the
		/// first checked channel only, even when several are checked. The same pair is then written
		/// to each.
		/// </summary>
		private void mnuEdit_TimeRange_Click(object sender, EventArgs e)
		{
			List<TreeNode> node;
			CFileData.CChData chdata;
			double t0;
			double t1;
			List<string> ret;
			string[] items;

			node = GetChkNodes();
			if (node == null) {
				return;
			}

			t0 = ((CFileData.CChData)node[0].Tag).t0;
			t1 = ((CFileData.CChData)node[0].Tag).t1;
			ret = new CMsgDlg().ShowDialogTextBox("Edit Time Range", "Time Range (ms):", string.Format("{0, -10} {1, -10}", t0, t1));
			if (ret[0] == "Cancel") {
				return;
			}
			// Spaces and commas both separate values, and empty pieces are dropped, so "0, 100"
			// gives "0" and "100". Any values after the first two are ignored.
			items = ret[1].Split(new string[] { " ", "," }, StringSplitOptions.RemoveEmptyEntries);
			// Fewer than two values, or either of the first two not parsing as a number, rejects
			// the entry before any channel changes.
			if (items.Length < 2 || !double.TryParse(items[0], out t0) || !double.TryParse(items[1], out t1)) {
				Status("Error - unrecognized format");
				return;
			}
			foreach (TreeNode n in node) {
				chdata = (CFileData.CChData)n.Tag;
				chdata.t0 = t0;
				chdata.t1 = t1;
				UpdateNodeInfo(n, "Time range", "");

				Status(string.Format("Set {0} time range: {1} to {2}", n.Text, t0, t1));
			}
		}

		#endregion
		#region private void mnuEdit_SampleRate_Click(object sender, EventArgs e)
		/// <summary>
		/// Edits the sample rate of every checked channel, prefilled from the first checked
		/// channel's rate.
		/// </summary>
		private void mnuEdit_SampleRate_Click(object sender, EventArgs e)
		{
			List<TreeNode> node;
			CFileData.CChData chdata;
			long sr;
			List<string> ret;

			node = GetChkNodes();
			if (node == null) {
				return;
			}

			sr = ((CFileData.CChData)node[0].Tag).SampleRate;
			ret = new CMsgDlg().ShowDialogTextBox("Edit Sample Rate", "Sample Rate (Hz):", string.Format("{0, -10}", sr));
			if (ret[0] == "Cancel") {
				return;
			}
			// A null result from CStr.ToInt counts as 0, so both unparsable text and an entered
			// zero are rejected before any channel is touched.
			if ((sr = CStr.ToInt(ret[1]) ?? 0) == 0) {
				Status("Error - invalid entry");
				return;
			}
			foreach (TreeNode n in node) {
				chdata = (CFileData.CChData)n.Tag;
				chdata.SampleRate = sr;
				UpdateNodeInfo(n, "Sample rate", "");

				Status(string.Format("Set {0} sample rate to {1}", n.Text, sr));
			}
		}

		#endregion
		#region private void mnuEdit_ISOCode_Click(object sender, EventArgs e)
		/// <summary>
		/// Edits ISO codes through CDlgISO. The dialog is prefilled with the current code only when
		/// one channel is checked. A null result means the dialog was cancelled.
		/// </summary>
		private void mnuEdit_ISOCode_Click(object sender, EventArgs e)
		{
			List<TreeNode> node;
			string iso = "";
			CFileData.CChData chdata;
			string code;
			bool modifiedATD = false;

			node = GetChkNodes();
			if (node == null) {
				return;
			}
			if (node.Count == 1) {
				chdata = (CFileData.CChData)node[0].Tag;
				iso = chdata.ISOcode;
			}
			code = new CDlgISO().ShowDialog("Edit ISO Code", iso, "");
			if (code == null) {
				return;
			}
			foreach (TreeNode n in node) {
				chdata = (CFileData.CChData)n.Tag;
				// Walks 16 positions of the returned code, where a space means keep the channel's
				// existing character. For example, 'X' at position 0 and spaces elsewhere change
				// only the first character of each checked channel. Positions 10 and 11 hold the
				// ATD, so a change there also refreshes the ATD field.
				for (int i = 0; i < 16; i++) {
					if (code[i] != ' ') {
						if (chdata.ISOcode.Substring(i, 1) != code[i].ToString()) {
							chdata.ISOcode = chdata.ISOcode.ReplaceAt(i, code[i].ToString());
							if (i == 10 || i == 11) {
								modifiedATD = true;
							}
						}
					}
				}
				if (modifiedATD) {
					UpdateNodeInfo(n, "ATD", CFileData.ATDtoStr(chdata.ISOcode));
				}
				UpdateNodeInfo(n, "ISOcode", chdata.ISOcode);

				Status("Set " + n.Text + " ISO code: '" + chdata.ISOcode + "'");
			}

			treeViewIARVs();
		}
		#endregion

		#region private void mnuEdit_RenameCh_Click(object sender, EventArgs e)
		/// <summary>
		/// Renaming works on one channel only. It turns on label editing for the tree and starts
		/// editing the checked node.
		/// </summary>
		private void mnuEdit_RenameCh_Click(object sender, EventArgs e)
		{
			List<TreeNode> node;

			node = GetChkNodes();
			if (node == null) {
				return;
			}
			if (node.Count > 1) {
				Status("Error - only one channel can be renamed at a time");
				return;
			}
			treeView.LabelEdit = true;
			node[0].BeginEdit();
		}
		#endregion
		#region private void mnuEdit_RebuildDescr_Click(object sender, EventArgs e)
		/// <summary>
		/// Rebuilds each checked channel's description from its ISO code through a new CFileData.
		/// </summary>
		private void mnuEdit_RebuildDescr_Click(object sender, EventArgs e)
		{
			List<TreeNode> node;
			CFileData.CChData chdata;
			string descr;

			node = GetChkNodes();
			if (node == null) {
				return;
			}
			foreach (TreeNode n in node) {
				chdata = (CFileData.CChData)n.Tag;
				descr = new CFileData().BuildDescr(chdata.ISOcode);
				UpdateNodeInfo(n, "Descr", descr);
			}
		}
		#endregion
		#region private void mnuEdit_AddSNtoDescr_Click(object sender, EventArgs e)
		/// <summary>
		/// Appends the serial number to each checked channel's description, separated by a space.
		/// </summary>
		private void mnuEdit_AddSNtoDescr_Click(object sender, EventArgs e)
		{
			List<TreeNode> node;
			CFileData.CChData chdata;
			string descr;

			node = GetChkNodes();
			if (node == null) {
				return;
			}
			foreach (TreeNode n in node) {
				chdata = (CFileData.CChData)n.Tag;
				descr = chdata.Descr + " " + chdata.SerNo;
				UpdateNodeInfo(n, "Descr", descr);
			}
		}
		#endregion

		#region private void mnuSettingsDropDown_Closing(object sender, ToolStripDropDownClosingEventArgs e)
		/// <summary>
		/// Keeps the Settings drop-down open when an item is clicked, so several options can be
		/// toggled in one visit. Other close reasons let it close.
		/// </summary>
		private void mnuSettingsDropDown_Closing(object sender, ToolStripDropDownClosingEventArgs e)
		{
			if (e.CloseReason == ToolStripDropDownCloseReason.ItemClicked) {
				e.Cancel = true;
			}
		}
		#endregion
		#region private void mnuSettings_ISOCodes_Click(object sender, EventArgs e)
		/// <summary>
		/// Switches channel labels to ISO codes and mirrors the check state between the main menu
		/// and the tree context menu. treeView.Tag records the active label mode as the menu item's
		/// text. Only nodes one level below the top-level nodes are relabelled. BeginUpdate and
		/// EndUpdate batch the redraw. Nothing happens if this mode is already checked.
		/// </summary>
		private void mnuSettings_ISOCodes_Click(object sender, EventArgs e)
		{
			if (!mnuSettings_ISOCodes.Checked) {
				mnuSettings_ISOCodes.Checked = ctxMenuTree_ISOCodes.Checked = true;
				mnuSettings_Descriptions.Checked = ctxMenuTree_Descriptions.Checked = false;
				treeView.BeginUpdate();
				treeView.Tag = mnuSettings_ISOCodes.Text;
				foreach (TreeNode dataNode in treeView.Nodes) {
					foreach (TreeNode node in dataNode.Nodes) {
						CFileData.CChData chdata = (CFileData.CChData)node.Tag;
						node.Text = chdata.ISOcode;
					}
				}
				treeView.EndUpdate();
			}
		}
		#endregion
		#region private void mnuSettings_Descriptions_Click(object sender, EventArgs e)
		/// <summary>
		/// Switches channel labels to descriptions, mirroring the ISO-code handler above with the
		/// check states reversed.
		/// </summary>
		private void mnuSettings_Descriptions_Click(object sender, EventArgs e)
		{
			if (!mnuSettings_Descriptions.Checked) {
				mnuSettings_Descriptions.Checked = ctxMenuTree_Descriptions.Checked = true;
				mnuSettings_ISOCodes.Checked = ctxMenuTree_ISOCodes.Checked = false;
				treeView.BeginUpdate();
				treeView.Tag = mnuSettings_Descriptions.Text;
				foreach (TreeNode dataNode in treeView.Nodes) {
					foreach (TreeNode node in dataNode.Nodes) {
						CFileData.CChData chdata = (CFileData.CChData)node.Tag;
						node.Text = chdata.Descr;
					}
				}
				treeView.EndUpdate();
			}

		}
		#endregion
		#region private void mnuSettings_SortAnatomically_Click(object sender, EventArgs e)
		/// <summary>
		/// A bool sender, as passed by the settings reset, forces the check state; a menu click
		/// toggles it. The context menu copy is synced and the tree is re-sorted.
		/// </summary>
		private void mnuSettings_SortAnatomically_Click(object sender, EventArgs e)
		{
			if (sender is bool) {
				mnuSettings_SortAnatomically.Checked = (bool)sender;
			} else {
				mnuSettings_SortAnatomically.Checked = !mnuSettings_SortAnatomically.Checked;
			}
			ctxMenuTree_SortAnatomically.Checked = mnuSettings_SortAnatomically.Checked;
			treeViewSort(true);
		}
		#endregion
		#region private void mnuSettings_SortByWord1_Click(object sender, EventArgs e)
		/// <summary>
		/// Same pattern as the anatomical sort: a bool sender sets the state, a click toggles it,
		/// then the context menu is synced and the tree re-sorted.
		/// </summary>
		private void mnuSettings_SortByWord1_Click(object sender, EventArgs e)
		{
			if (sender is bool) {
				mnuSettings_SortWord1.Checked = (bool)sender;
			} else {
				mnuSettings_SortWord1.Checked = !mnuSettings_SortWord1.Checked;
			}
			ctxMenuTree_SortWord1.Checked = mnuSettings_SortWord1.Checked;
			treeViewSort(true);
		}
		#endregion
		#region private void mnuSettings_SortByISO1_2_Click(object sender, EventArgs e)
		/// <summary>
		/// Same pattern again for sorting by ISO characters, with a bool sender forcing the state.
		/// </summary>
		private void mnuSettings_SortByISO1_2_Click(object sender, EventArgs e)
		{
			if (sender is bool) {
				mnuSettings_SortByISO1_2.Checked = (bool)sender;
			} else {
				mnuSettings_SortByISO1_2.Checked = !mnuSettings_SortByISO1_2.Checked;
			}
			ctxMenuTree_SortByISO1_2.Checked = mnuSettings_SortByISO1_2.Checked;
			treeViewSort(true);
		}
		#endregion
		#region private void mnuSettings_FilterStd_Click(object sender, EventArgs e)
		/// <summary>
		/// Picks the filter standard from the sender's text. Because default falls through to the
		/// Butterworth case, any text other than "FFT" selects Butterworth. Nothing changes when
		/// the text already equals the current standard.
		/// </summary>
		private void mnuSettings_FilterStd_Click(object sender, EventArgs e)
		{
			if (_filter_std != sender.ToString()) {
				switch (sender.ToString()) {
				default:
				case "Butterworth":
					_filter_std = "Butterworth";
					mnuSettings_FilterStd_BW.Checked = true;
					mnuSettings_FilterStd_FFT.Checked = false;
					break;
				case "FFT":
					_filter_std = "FFT";
					mnuSettings_FilterStd_FFT.Checked = true;
					mnuSettings_FilterStd_BW.Checked = false;
					break;
				}
			}
		}
		#endregion
		#region private void mnuSettings_Reset_Click(object sender, EventArgs e)
		/// <summary>
		/// Restores default settings. The sort handlers are called with bools so they set their
		/// checks instead of toggling them, and each call re-sorts the tree. The filter standard is
		/// chosen by passing its name as the sender.
		/// </summary>
		private void mnuSettings_Reset_Click(object sender, EventArgs e)
		{
			mnuSettings_AutoFilter.Checked = true;
			mnuSettings_AutoZero.Checked = true;
			mnuSettings_AutoConvToMetric.Checked = true;
			mnuSettings_BaselineShift.Checked = false;
			mnuSettings_ScriptVel.Checked = true;
			mnuSettings_ScriptDsp.Checked = true;

			mnuSettings_SortAnatomically_Click(true, e);
			mnuSettings_SortByISO1_2_Click(true, e);
			mnuSettings_SortByWord1_Click(false, e);

			mnuSettings_Chart_MaxClips.Checked = false;
			mnuSettings_Chart_CoDwells.Checked = true;
			mnuSettings_Chart_NijsTime.Checked = false;
			mnuSettings_Chart_CoVar.Checked = false;
			mnuSettings_Chart_MinMaxLabels.Checked = true;
			mnuSettings_Chart_T0.Checked = true;
			mnuSettings_Chart_IARVChartFullNames.Checked = false;

			mnuSettings_FilterStd_Click("Butterworth", e);
		}
		#endregion

		#region private void mnuFilter_CFCin_Click(object sender, EventArgs e)
		/// <summary>
		/// Filters the checked channels at a typed CFC. Cancel or text that is not an integer ends
		/// without a message.
		/// </summary>
		private void mnuFilter_CFCin_Click(object sender, EventArgs e)
		{
			int cfc;
			List<string> ret;

			ret = new CMsgDlg().ShowDialogTextBox("Filter", "CFC frequency:", "            ");
			if (ret[0] == "Cancel" || !int.TryParse(ret[1], out cfc)) {
				return;
			}
			FilterAtCFC(cfc);
		}
		#endregion
		#region private void mnuFilter_CutoffFreqIn_Click(object sender, EventArgs e)
		private void mnuFilter_CutoffFreqIn_Click(object sender, EventArgs e)
		{
			int cut_freq;
			int cfc;
			List<string> ret;

			ret = new CMsgDlg().ShowDialogTextBox("Filter", "Cutoff frequency:", "            ");
			if (ret[0] == "Cancel" || !int.TryParse(ret[1], out cut_freq)) {
				return;
			}
			// Converts the typed cutoff to a CFC by multiplying by 3/5 and truncating; for example
			// 1000 gives 600.
			cfc = (int)(cut_freq * 3d / 5d);
			FilterAtCFC(cfc);
		}
		#endregion
		#region private void mnuFilter_CFC_Click(object sender, EventArgs e)
		private void mnuFilter_CFC_Click(object sender, EventArgs e)
		{
			int cfc;

			// The CFC is the second space-separated word of the menu text, so "CFC 180" gives 180.
			cfc = Convert.ToInt32(sender.ToString().Split()[1]);
			FilterAtCFC(cfc);
		}
		#endregion
		#region private void FilterAtCFC(int cfc)
		/// <summary>
		/// Filters each checked channel at the given CFC behind a progress dialog. When Auto Filter
		/// is on and the channel has a different standard CFC, the user can filter, skip, cancel,
		/// or choose "Filter All" to stop further warnings. On success the filtered result replaces
		/// the channel's data. On failure the user chooses whether to go on.
		/// </summary>
		private void FilterAtCFC(int cfc)
		{
			List<TreeNode> node;
			CMsgDlg dlg;
			bool doAll = false;
			int progress = 0;
			CFileData.CChData chdata;
			int std;
			string input;
			double[] outdata;
			string[] btns;

			node = GetChkNodes();
			if (node == null) {
				return;
			}
			dlg = new CMsgDlg().ShowProgress(this, "Filtering...", "Filter (" + _filter_std + ")", "Cancel");

			foreach (TreeNode n in node) {
				if (dlg != null) {
					// Progress is the 1-based node count over the total, so the third of four
					// nodes reports 0.75. Cancelling returns at once, and channels already
					// filtered keep their new data.
					if (dlg.Result((double)(++progress) / node.Count, "Filtering...{0}" + n.Text) == "Cancel") {
						return;
					}
				}
				chdata = (CFileData.CChData)n.Tag;
				std = CFilter.StdCFC(chdata.ISOcode);

				// The warning needs Auto Filter on, a known standard (nonzero) and a different
				// requested CFC. For example, a standard of 60 with a request of 180 prompts.
				// "Filter All" is offered only when more than one channel is checked.
				if (!doAll && mnuSettings_AutoFilter.Checked && std != 0 && cfc != std) {
					input = new CMsgDlg().ShowDialog("Warning - CFC " + cfc + " is not standard (CFC " + std + ") for channel " + chdata.ISOcode + ".\n\n" +
						"Note: if you choose to Filter, un-check Settings>Auto Filter prior to graphing or it \n" +
						"will be automatically re-filtered to standard.",
						"Filter Warning",
						node.Count > 1 ? new string[] { "Filter All", "Filter", "Skip", "Cancel" } : new string[] { "Filter", "Skip", "Cancel" });
					if (input == "Cancel") {
						break;
					}
					if (input == "Skip") {
						continue;
					}
					if (input == "Filter All") {
						doAll = true;
					}
				}

				// Always filters freshly loaded data from the node, so repeated filtering starts
				// from the source and not from the previous result. A copy is filtered, so a failed
				// run leaves the channel's data as it was.
				chdata.Data = CFileData.ChData(n);
				if ((outdata = Filter((double[])chdata.Data?.Clone(), cfc, n)) == null) {
					Status("Filter error", Color.Red);
					// While nodes remain, the user gets Continue or Cancel; on the last node only
					// OK. Any answer but Cancel moves on to the next channel.
					btns = (progress < node.Count) ? new string[] { "Continue", "Cancel" } : new string[] { "OK" };
					input = new CMsgDlg().ShowDialog("Error - unable to filter " + n.Text, "FilterAtCFC()", btns);
					if (input != "Cancel") {
						continue;
					}
					break;
				}
				chdata.Data = outdata;
			}
			// Reached after a normal finish or a break from the loop, so the progress dialog is
			// closed in both cases.
			if (dlg != null) {
				dlg.Close();
			}
		}
		#endregion

		#region private double[] Filter(double[] indata, int cfc, TreeNode node)
		/// <summary>
		/// Convenience overload that discards the status strings and always updates the node's
		/// displayed fields.
		/// </summary>
		private double[] Filter(double[] indata, int cfc, TreeNode node, bool quiet = false, int startindex = 0)
		{
			string[] stat_info = null;

			return Filter(ref stat_info, indata, cfc, node, true, quiet, startindex);
		}
		/// <summary>
		/// Core filter pipeline: undo any prior filter, filter at the requested CFC, then auto-zero
		/// if enabled. stat_info always receives two strings (filter text, zero text), and either
		/// is empty when that step did not run or failed. Returns null when filtering fails.
		/// </summary>
		private double[] Filter(ref string[] stat_info, double[] indata, int cfc, TreeNode node, bool bModNode = true, bool quiet = false, int startindex = 0)
		{
			string status_filter_sample;
			string status_zero;
			double[] outdata = indata;
			string zeroText;
			CFileData.CChData chdata;
			chdata = (CFileData.CChData)node.Tag;
			status_filter_sample = "";
			status_zero = "";

			// A channel that already has a CFC and whose ISO code does not start with 'X' is first
			// restored to unfiltered data from its source file by file name and channel number, so
			// the new filter is not applied on top of the old one. The Scale and FFT handlers
			// write 'X' at index 0, so their channels skip this step.
			if (chdata.CFC != 0 && chdata.ISOcode[0] != 'X') {
				if ((outdata = CFileData.GetUNfiltered(chdata.CFC, ((CFileData)node.Parent.Tag).FName, chdata.ch, outdata, startindex, quiet)) != null) {
					if (bModNode) { UpdateNodeInfo(node, "Zero", ""); }
				}
			}
			// Any standard other than "FFT" uses the Butterworth filter.
			if (_filter_std == "FFT") {
				outdata = new CFFT().FFTFilter(outdata, chdata.SampleRate, cfc);
			} else {
				outdata = CFilter.Butterworth(outdata, chdata.SampleRate, cfc);
			}
			// Failure is judged from a null result or from the first sample alone being NaN or
			// infinite. A channel with no CFC yet is then marked: CFC "0?", ISO character 15 set
			// to "0", and orange text.
			if (outdata == null || double.IsNaN(outdata[0]) || double.IsInfinity(outdata[0])) {
				Status("Error - unable to filter data");
				outdata = null;
				if (chdata.CFC == 0) {
					UpdateNodeInfo(node, "CFC", chdata.CFC + "?");
					UpdateNodeInfo(node, "ISOcode", chdata.ISOcode.ReplaceAt(15, "0"));
					node.ForeColor = Color.DarkOrange;
				}
			} else {
				status_filter_sample = string.Format("CFC: {0} {1}", cfc.ToString(), _filter_std);
				Status(string.Format("Filtered {0} to CFC {1} ({2})", node.Text, cfc.ToString(), _filter_std));
				if (bModNode) {
					// On success, ISO character 15 gets the CFC's ISO code, and the CFC field
					// shows the number and standard, for example "180 Butterworth".
					UpdateNodeInfo(node, "ISOcode", chdata.ISOcode.ReplaceAt(15, CFilter.CFCtoISO(cfc)));
					UpdateNodeInfo(node, "CFC", string.Format("{0} {1}", cfc, cfc == 0 ? "" : _filter_std));
					UpdateNodeInfo(node, "Data range", "");
				}
			}
			// Auto-zero passes 200 as the index, the same value the Zero menu offers as its
			// default number of pre-trigger points. outdata takes Zero's result, so a null from
			// Zero makes this method return null.
			if (mnuSettings_AutoZero.Checked) {
				if ((outdata = CFunctions.Zero(outdata, out zeroText, 200)) != null) {
					status_zero = "Zero: " + zeroText;
					Status(string.Format("\\Zeroed {0} {1}", node.Text, zeroText));
					if (bModNode) {
						UpdateNodeInfo(node, "Zero", zeroText);
						UpdateNodeInfo(node, "Data range", "");
					}
				}
			}
			// stat_info is assigned on every path, with an empty string for any step that did not
			// succeed.
			stat_info = new string[] { status_filter_sample, status_zero };
			return outdata;
		}
		#endregion

		#region private void mnuFilter_BodeData_Click(object sender, EventArgs e)
		/// <summary>
		/// Builds a uniquely named "Data_Bode" node from CBode data and adds it to the tree only
		/// when data came back.
		/// </summary>
		private void mnuFilter_BodeData_Click(object sender, EventArgs e)
		{
			string name;
			double[] outdata;

			name = treeViewUNodeName("Data_Bode");
			if ((outdata = new CBode().BodeData(name)) != null) {
				treeViewAdd(name, true);
			}
		}
		#endregion

		#region private void mnuFunctions_Zero_Click(object sender, EventArgs e)
		/// <summary>
		/// Zeroes each checked channel using either a point count or a time in ms. "200" uses index
		/// 200. "-50 ms" sets time mode with tZero = -50, which is converted to an index per
		/// channel. An entry of zero or text CStr.ToInt cannot read is rejected.
		/// </summary>
		private void mnuFunctions_Zero_Click(object sender, EventArgs e)
		{
			List<TreeNode> node;
			int index;
			double tZero;
			bool isTime;
			List<string> ret;
			CMsgDlg dlg;
			int progress;
			string zeroText;
			CFileData.CChData chdata;
			double[] outdata;
			double tRes;

			node = GetChkNodes();
			if (node == null) {
				return;
			}
			ret = new CMsgDlg().ShowDialogTextBox("Zero", "Enter number of pre-trigger points or time \nfollowed by \"ms\" (e.g. \"-50 ms\"):", string.Format("{0, -16}", 200));
			if (ret[0] == "Cancel") {
				return;
			}
			if ((index = CStr.ToInt(ret[1]) ?? 0) == 0) {
				Status("Error - invalid entry");
				return;
			}
			tZero = 0;
			isTime = false;
			// "ms" anywhere in the text switches to time mode; the number was already read by
			// CStr.ToInt above.
			if (ret[1].Contains("ms")) {
				tZero = index;
				isTime = true;
			}

			dlg = new CMsgDlg().ShowProgress(this, "Zeroing data...", "Zero", "Cancel");
			progress = 0;
			foreach (TreeNode n in node) {
				if (dlg != null) {
					if (dlg.Result((double)(++progress) / node.Count, "") == "Cancel") {
						return;
					}
				}
				chdata = (CFileData.CChData)n.Tag;
				outdata = CFileData.ChData(n);
				if (isTime) {
					// Time per sample is the span over DataLen - 1 intervals. With t0 = -100, t1 =
					// 100 and 2001 points, tRes is 0.1, so -50 ms gives index 500. The index is
					// then clamped into the data's bounds.
					tRes = (chdata.t1 - chdata.t0) / (chdata.DataLen - 1);
					index = (int)((tZero - chdata.t0) / tRes);
					if (index < 0) {
						index = 0;
					} else if (index >= outdata.Length) {
						index = outdata.Length - 1;
					}
				}
				// The data range and zero fields are updated only when Zero returns data.
				if ((chdata.Data = CFunctions.Zero(outdata, out zeroText, index)) != null) {
					UpdateNodeInfo(n, "Data range", "");
					UpdateNodeInfo(n, "Zero", zeroText);
					Status(string.Format("{0} zeroed {1}", n.Text, zeroText));
				}
			}
			if (dlg != null) {
				dlg.Close();
			}
		}
		#endregion
		#region private void mnuFunctions_Invert_Click(object sender, EventArgs e)
		/// <summary>
		/// Inverts each checked channel by multiplying the data from CFileData.ChData by -1, then
		/// refreshes its data range.
		/// </summary>
		private void mnuFunctions_Invert_Click(object sender, EventArgs e)
		{
			List<TreeNode> node;
			CMsgDlg dlg;
			int progress;
			CFileData.CChData chdata;
			double[] outdata;

			node = GetChkNodes();
			if (node == null) {
				return;
			}

			dlg = new CMsgDlg().ShowProgress(this, "Inverting data...", "Invert", "Cancel");
			progress = 0;
			foreach (TreeNode n in node) {
				if (dlg != null) {
					if (dlg.Result((double)(++progress) / node.Count, "") == "Cancel") {
						return;
					}
				}
				chdata = (CFileData.CChData)n.Tag;
				outdata = CFileData.ChData(n);
				chdata.Data = new CFunctions().ScaleMult(outdata, -1D);
				UpdateNodeInfo(n, "Data range", "");
				Status("Inverted " + n.Text);
			}
			if (dlg != null) {
				dlg.Close();
			}
		}
		#endregion
		#region private void mnuFunctions_Scale_Click(object sender, EventArgs e)
		/// <summary>
		/// Applies one arithmetic operation to each checked channel. The first '+', '-', '*' or '/'
		/// in the text is the operator and the rest is the operand; "* 9.81" scales by 9.81. A
		/// leading '-' is read as the operator, so "-5" subtracts 5.
		/// </summary>
		private void mnuFunctions_Scale_Click(object sender, EventArgs e)
		{
			List<TreeNode> node;
			List<string> ret0;
			string ret1;
			CMsgDlg dlg;
			int progress;
			char op;
			double operand;
			int i;
			CFileData.CChData chdata;
			double[] outdata;

			node = GetChkNodes();
			if (node == null) {
				return;
			}
			ret0 = new CMsgDlg().ShowDialogTextBox("Scale Function",
				"Enter an arithmetic operator followed by a number:\n(operators: +, -, *, /)",
				string.Format("{0, -16}", ""));
			if (ret0[0] == "Cancel") {
				return;
			}
			ret1 = ret0[1];
			op = ' ';
			i = 0;
			for (i = 0; i < ret1.Length; i++) {
				if (ret1[i] == '+' || ret1[i] == '-' || ret1[i] == '*' || ret1[i] == '/') {
					op = ret1[i];
					break;
				}
			}

			// When no operator is found, i equals the text length and the entry is rejected.
			// double.TryParse accepts leading and trailing blanks around the operand.
			if (i == ret1.Length || !double.TryParse(ret1.Substring(i + 1), out operand)) {
				Status("Error - unrecognized format");
				return;
			}
			dlg = new CMsgDlg().ShowProgress(this, "Scale function: " + op + operand.ToString() + "...", "Scale", "Cancel");
			progress = 0;

			foreach (TreeNode n in node) {
				if (dlg != null) {
					if (dlg.Result((double)(++progress) / node.Count, "") == "Cancel") {
						return;
					}
				}
				chdata = (CFileData.CChData)n.Tag;
				chdata.Data = outdata = CFileData.ChData(n);
				switch (op) {
				case '+':
					chdata.Data = new CFunctions().ScaleAdd(outdata, operand);
					break;
				case '-':
					chdata.Data = new CFunctions().ScaleAdd(outdata, -operand);
					break;
				case '*':
					chdata.Data = new CFunctions().ScaleMult(outdata, operand);
					break;
				case '/':
					chdata.Data = new CFunctions().ScaleMult(outdata, 1D / operand);
					break;
				}
				UpdateNodeInfo(n, "Data range", "");
				// Writing 'X' at ISO index 0 marks the channel as derived, which makes Filter skip
				// restoring unfiltered data from the file.
				UpdateNodeInfo(n, "ISOcode", chdata.ISOcode.ReplaceAt(0, "X"));
				Status("Scaled (" + op + operand.ToString() + ") " + n.Text);
			}
			if (dlg != null) {
				dlg.Close();
			}
		}
		#endregion
		#region private void mnuFunctions_Transpose_Click(object sender, EventArgs e)
		/// <summary>
		/// Loads each checked channel's data into its Data field and runs CFunctions.Transpose on
		/// it behind a progress dialog.
		/// </summary>
		private void mnuFunctions_Transpose_Click(object sender, EventArgs e)
		{
			List<TreeNode> node;
			CMsgDlg dlg;
			int progress;
			CFileData.CChData chdata;
			double[] outdata;

			node = GetChkNodes();
			if (node == null) {
				return;
			}

			dlg = new CMsgDlg().ShowProgress(this, "Transposing data...", "Transpose", "Cancel");
			progress = 0;
			foreach (TreeNode n in node) {
				if (dlg != null) {
					if (dlg.Result((double)(++progress) / node.Count, "") == "Cancel") {
						return;
					}
				}
				chdata = (CFileData.CChData)n.Tag;
				chdata.Data = outdata = CFileData.ChData(n);
				outdata = new CFunctions().Transpose(outdata);
				Status("Transposed " + n.Text);
			}
			if (dlg != null) {
				dlg.Close();
			}
		}
		#endregion
		#region private void mnuFunctions_FFT_Click(object sender, EventArgs e)
		/// <summary>
		/// Adds a new channel holding the FFT magnitude of each checked channel's data, leaving the
		/// source channel as it is. The new ISO code has "FR0" written at index 12 and 'X' at index
		/// 0, and the description is prefixed "FFT:".
		/// </summary>
		private void mnuFunctions_FFT_Click(object sender, EventArgs e)
		{
			List<TreeNode> node;
			CMsgDlg dlg;
			int progress = 0;
			double[] outdata;
			CFileData.CChData chdata;
			string name, id;

			node = GetChkNodes();
			if (node == null) {
				return;
			}
			dlg = new CMsgDlg().ShowProgress(this, "FFT on data...", "FFT", "Cancel");

			foreach (TreeNode n in node) {
				if (dlg != null) {
					if (dlg.Result((double)(++progress) / node.Count, "") == "Cancel") {
						return;
					}
				}
				outdata = CFileData.ChData(n);
				// An FFT failure stops the whole loop; the progress dialog is closed below.
				if ((outdata = new CFFT().FFTmag(outdata)) == null) {
					// An FFT failure stops the whole loop; the progress dialog is still closed
					// below.
					break;
				}
				chdata = (CFileData.CChData)n.Tag;
				name = treeViewUNodeName("Data_FFT");
				id = chdata.ISOcode.ReplaceAt(12, "FR0");
				id = id.ReplaceAt(0, "X");

				// The spectrum is stored with unit "Power", and 0 and half the sample rate are
				// passed as its range; a 10000 Hz channel spans 0 to 5000.
				new CFileData().InitFData(name, id, "FFT:" + chdata.Descr, 0, "Power", "", chdata.SampleRate.ToString(), 0, chdata.SampleRate / 2d, outdata, true);
				treeViewAdd(name, true);
			}
			if (dlg != null) {
				dlg.Close();
			}
		}
		#endregion


	}
}
