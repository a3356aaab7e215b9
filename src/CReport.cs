using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Microsoft.Office.Interop.Word;
using System.IO;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using System.Drawing;
using System.Drawing.Imaging;
using StringSpace;

namespace ICalc
{
	/// <summary>
	/// Contains methods used to create a formatted impact report using Microsoft Word.
	/// </summary>
	public class CReport
	{
		private _Application _WDapp;
		private _Document _doc;
		private Form1 _f1;
		// Style used in report
		// Bin files with dual accel inputs at A and C will have style CIARV
		// Bin files with dual accel inputs at A and B will have style CPI_LSS or PC-Crash
		// Bin files with an A and a B will have style CPI_HSS
		private string _report_style;
		private object _oEndOfDoc = "\\endofdoc";
		private object _oStartOfDoc = "\\startofdoc";

		/// <summary>
		/// Makes a Word document of every tab (chart image or table picture) under its caption, from
		/// the template named by report when there is one beside the program, then offers to save it.
		/// </summary>
		public CReport(string report)
		{
			_f1 = Form1.TheForm();
			_report_style = report;
			string templateFile = Path.Combine(System.Windows.Forms.Application.StartupPath, report + ".dotx");
			List<string> inputs = dlgBookmarks(templateFile);
			if (inputs != null && inputs[0] == "Cancel")
				return;

			object template = File.Exists(templateFile) ? templateFile : Missing.Value;
			object mv = Missing.Value;
			_WDapp = new Microsoft.Office.Interop.Word.Application();
			_doc = _WDapp.Documents.Add(ref template, ref mv, ref mv, ref mv);
			foreach (string s in _lBookmarkInputs)
			{
				string[] pair = s.Split('\x1E');
				object name = pair[0];
				if (_doc.Bookmarks.Exists(pair[0]))
					_doc.Bookmarks.get_Item(ref name).Range.Text = pair[1];
			}

			string distr = GetDistrStatement();
			if (distr != null && !SelectionFind(distr))
			{
				Range rng = _doc.Bookmarks.get_Item(ref _oStartOfDoc).Range;
				rng.Text = distr;
				SetFormat(rng, 10, 1, null, null, 0, 12, WdParagraphAlignment.wdAlignParagraphCenter);
				rng.InsertParagraphAfter();
			}

			// The tabs start on a paragraph of their own after the template's text.
			_doc.Bookmarks.get_Item(ref _oEndOfDoc).Range.InsertParagraphAfter();
			string img = Path.GetTempFileName();
			foreach (TabPage pg in _f1.tabControl.TabPages)
			{
				Range rng = _doc.Bookmarks.get_Item(ref _oEndOfDoc).Range;
				rng.Text = pg.Text;
				SetFormat(rng, 14, 1, null, null, 12, 6, WdParagraphAlignment.wdAlignParagraphCenter);
				rng.InsertParagraphAfter();
				foreach (Control c in pg.Controls)
				{
					if (c is Chart)
						((Chart)c).SaveImage(img, ChartImageFormat.Png);
					else
					{
						var bmp = new Bitmap(c.Width, c.Height);
						c.DrawToBitmap(bmp, c.ClientRectangle);
						bmp.Save(img, ImageFormat.Png);
					}
					_doc.Bookmarks.get_Item(ref _oEndOfDoc).Range.InlineShapes.AddPicture(img);
					_doc.Bookmarks.get_Item(ref _oEndOfDoc).Range.InsertParagraphAfter();
				}
			}
			File.Delete(img);

			var sv = new SaveFileDialog();
			sv.Title = "Save Report As";
			sv.Filter = "PDF (*.pdf)|*.pdf|XPS (*.xps)|*.xps|Word Document (*.docx)|*.docx";
			if (sv.ShowDialog() == DialogResult.OK)
			{
				object fname = sv.FileName;
				object fmt = new[] { WdSaveFormat.wdFormatPDF, WdSaveFormat.wdFormatXPS, WdSaveFormat.wdFormatXMLDocument }[sv.FilterIndex - 1];
				_doc.SaveAs(ref fname, ref fmt);
			}
			_WDapp.Visible = true;
		}

		/// <summary>
		/// Any Word exception is swallowed and reported as not found.
		/// </summary>
		private bool SelectionFind(object text, Range rng = null)
		{
			try
			{
				_WDapp.Selection.Find.ClearFormatting();

				object what = text;
				object wrap = WdFindWrap.wdFindContinue;
				// In positional order this flag is Forward, so the search runs forward and wraps
				// to continue.
				object forward = true;
				object nothing = System.Reflection.Missing.Value;

				if (rng != null)
					return rng.Find.Execute(ref what, ref nothing, ref nothing, ref nothing, ref nothing, ref nothing, ref forward, ref wrap, ref nothing,
						ref nothing, ref nothing, ref nothing, ref nothing, ref nothing, ref nothing);
				
				return _WDapp.Selection.Find.Execute(ref what, ref nothing, ref nothing, ref nothing, ref nothing, ref nothing, ref forward,
					ref wrap, ref nothing, ref nothing, ref nothing, ref nothing, ref nothing, ref nothing, ref nothing);
			}
			catch (Exception)
			{
			}
			return false;
		}

		// Get the distribution statement
		private string GetDistrStatement()
		{
		    string ddist = null;
		    char subStrVal = ' ';
		    string lastBstr = "";
		    var f = Form1.TheForm();
		    foreach (TabPage pg in f.tabControl.TabPages)
		    {
		        foreach (Control c in pg.Controls)
		        {
		            if (c is Chart)
		            {
		                var ch = (Chart) c;
		                // Get the second character of each series name
		                foreach (var s in ch.Series)
		                {
		                    // Series names with the same second character in a row are read once.
		                    string sub = s.Name.SubstringAt(1, 1);
		                    if (sub == "" || sub == lastBstr)
		                        continue;
		                    lastBstr = sub;
		                    string dst = new CIARVbtn().ReadDistrStatement(lastBstr);
		                    var chr = ' ';
		                    // The character after "DISTRIBUTION " ranks statements, and the
		                    // highest one is kept. A statement without one is not kept.
		                    if (dst != null && dst.ToUpper().StartsWith("DISTRIBUTION"))
		                        chr = dst.PadRight(14)[13];
		                    if (chr <= subStrVal) continue;
		                    subStrVal = chr;
		                    ddist = dst;
		                }
		            }
		        }
		    }
		    // If no statement starts with "DISTRIBUTION", this returns null.
		    return ddist;
		}
		//------------------------- Display functions -------------------------
		
		// Opens a dialog with the template bookmarks and fills in the inputs
		private List<string> dlgBookmarks(string templateFile)
		{
			if (File.Exists(templateFile))
			{
				List<string> mkrs = GetBookmarks(templateFile);
				List<string> parseM = new List<string>();
				if (mkrs != null && mkrs.Count > 0)
				{
					// A 70-space placeholder sizes each input field.
					string str = string.Format("{0, -70}", " ");
					foreach (string s in mkrs)
					{
						string sstr = str;
						string su = s.ToUpper();
						// These fields get a second line so the input can span more than one line.
						if (su.Contains("TITLE") || su.Contains("COMMENTS") || su.Contains("CUSTOMER")
							|| su.Contains("DESCRIPTION") || su.Contains("METHOD"))
							sstr += "\n ";

						foreach (string ss in _lBookmarkInputs)
						{
							// Saved inputs are stored as "name" + char 30 + "value".
							string[] parseE = ss.Split('\x1E');
							if (parseE[0] == s)
							{
								// An empty saved value keeps the blank placeholder.
								if (parseE[1] == "")
									break;
								sstr = parseE[1];
								break;
							}
						}
						// The dialog splits each entry at char 30 into label and default text.
						parseM.Add(s + ":" + CMsgDlg.escRec + sstr);
					}
					var resultsList = new CMsgDlg().ShowDialogTextBox("Report Style: " + _report_style, parseM.ToArray(), null);
					if (resultsList[0] != "Cancel")
					{
						// copy results to _lBookmarkInput
						_lBookmarkInputs.Clear();
						_lBookmarkInputs = new List<string>();

						// resultsList[0] is the button pressed, and the rest follow the bookmark
						// order.
						for (int i = 1; i < resultsList.Count; i++)
							_lBookmarkInputs.Add(mkrs[i - 1] + (char)30 + resultsList[i]);
					}

					// The list is returned even on Cancel, so callers must check resultsList[0].
					return resultsList;
				}
			}
			return null;
		}

		//------------------------------ Word Interface ------------------------------
		// Gets merge tag list
		private static List<string> _lBookmarkInputs = new List<string>();

		public static List<string> GetBookmarks(string fname)
		{
			_Application app = new Microsoft.Office.Interop.Word.Application();
			_Document doc;
			List<Bookmark> bookmarks = new List<Bookmark>();

			//Opens the template and lists the fields to merge
			try
			{
				object txt = fname;
				object mv = System.Reflection.Missing.Value;
				// Documents.Add creates a new document based on the template, so the template file
				// itself is not edited.
				doc = app.Documents.Add(ref txt, ref mv, ref mv, ref mv);
				foreach (Bookmark mark in doc.Bookmarks)
					bookmarks.Add(mark);
			}
			catch (Exception e)
			{
				MessageBox.Show("Error: " + e.Message, "GetBookmarks()", MessageBoxButtons.OK, MessageBoxIcon.Hand);
				return null;
			}

			// Word lists bookmarks by name, so sorting by Start restores their order in the
			// document.
			bookmarks = bookmarks.OrderBy(b => b.Start).ToList();

			List<string> bm = new List<string>();
			// Names are read before the document is closed, while the Bookmark objects are still
			// valid.
			foreach (Bookmark mark in bookmarks)
				bm.Add(mark.Name);

			try
			{
				object save = WdSaveOptions.wdDoNotSaveChanges;
				object o1 = System.Reflection.Missing.Value;
				object o2 = System.Reflection.Missing.Value;
				// The document is discarded unsaved, and errors while closing or quitting are
				// ignored.
				doc.Close(ref save, ref o1, ref o2);

				object save1 = WdSaveOptions.wdDoNotSaveChanges;
				object o3 = System.Reflection.Missing.Value;
				object o4 = System.Reflection.Missing.Value;
				app.Quit(ref save1, ref o3, ref o4);
			}
			catch { }
			return bm;
		}
		/// <summary>Used to set text format in a text Range.</summary>
		/// <param Name="rng">Word doc text range.</param>
		/// <param Name="fontSize">The font size to be used in the range.</param>
		/// <param Name="fontBold">Bold the text boolean 1 or 0.</param>
		/// <param Name="fontItalic">Italicize the text boolean 1 or 0.</param>
		/// <param Name="fontUnderln">Underline the text boolean 1 or 0.</param>
		/// <param Name="parSpaceBefore">Paragraph space before.</param>
		/// <param Name="parSpaceAfter">Paragraph space after.</param>
		/// <param Name="parAlignment">Paragraph justification.</param>
		/// <param Name="parLineSpacing">Space between paragraph newlines.</param>
		private void SetFormat(Range rng, object fontSize = null, object fontBold = null, object fontItalic = null,
			object fontUnderln = null, object parSpaceBefore = null, object parSpaceAfter = null, 
			object parAlignment = null, object parLineSpacing = null)
		{
			// A null argument leaves that property as it is.
			if (fontSize != null)
				rng.Font.Size = (int)fontSize;

			if (fontBold != null)
				rng.Font.Bold = (int)fontBold;

			if (fontItalic != null)
				rng.Font.Italic = (int)fontItalic;

			// Any non-zero value gives a single underline.
			if (fontUnderln != null)
				rng.Font.Underline = (((int)fontUnderln == 0) ? WdUnderline.wdUnderlineNone : WdUnderline.wdUnderlineSingle);

			if (parSpaceBefore != null)
				rng.ParagraphFormat.SpaceBefore = (int)parSpaceBefore; 

			if (parSpaceAfter != null)
				rng.ParagraphFormat.SpaceAfter = (int)parSpaceAfter; 

			if (parAlignment != null)
				rng.ParagraphFormat.Alignment = (WdParagraphAlignment)parAlignment;

			if (parLineSpacing != null)
				rng.ParagraphFormat.LineSpacingRule = (WdLineSpacing)parLineSpacing;
		}
	}
}
