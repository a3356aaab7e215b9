// Stand-in for Microsoft.Office.Interop.Word (Word can't run here): only the members the report
// calls. A document keeps its paragraphs in order (text, formatting, pictures), reads text and
// bookmarks from a .dotx template, and SaveAs writes them as a minimal .docx whatever the format.
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Security;
using System.Text;
using System.Xml.Linq;

namespace Microsoft.Office.Interop.Word
{
	public enum WdFindWrap { wdFindContinue = 1 }
	public enum WdSaveOptions { wdDoNotSaveChanges = 0 }
	public enum WdUnderline { wdUnderlineNone = 0, wdUnderlineSingle = 1 }
	public enum WdParagraphAlignment { wdAlignParagraphCenter = 1 }
	public enum WdLineSpacing { }
	public enum WdSaveFormat { wdFormatXMLDocument = 12, wdFormatPDF = 17, wdFormatXPS = 18 }

	public class _Application
	{
		internal _Document Active;
		public bool Visible { get; set; }
		public Documents Documents => new Documents(this);
		public Selection Selection => new Selection(Active);
		/// <summary>
		/// Does nothing in this stub, unlike Word, where Quit ends the application.
		/// </summary>
		public void Quit(ref object SaveChanges, ref object OriginalFormat, ref object RouteDocument) { }
	}

	public class Application : _Application { }

	public class Documents
	{
		private readonly _Application _app;
		internal Documents(_Application app) { _app = app; }

		public Document Add(ref object Template, ref object NewTemplate, ref object DocumentType, ref object Visible)
		{
			var doc = new Document(Template as string);
			_app.Active = doc;
			return doc;
		}
	}

	public class _Document
	{
		internal List<Para> Paras = new List<Para>();
		public Bookmarks Bookmarks { get; }

		internal _Document(string template)
		{
			Bookmarks = new Bookmarks(this);
			if (template == null)
			{
				Paras.Add(new Para());
				return;
			}
			XNamespace w = Para.W;
			XDocument xml;
			using (var zip = ZipFile.OpenRead(template))
				xml = XDocument.Load(zip.GetEntry("word/document.xml").Open());
			int pos = 0;
			foreach (XElement e in xml.Descendants())
			{
				if (e.Name == w + "p")
				{
					Paras.Add(new Para());
					pos++;
				}
				else if (e.Name == w + "t")
				{
					Paras.Last().Text += e.Value;
					pos += e.Value.Length;
				}
				else if (e.Name == w + "bookmarkStart" && !((string)e.Attribute(w + "name")).StartsWith("_"))
					Bookmarks.List.Add(new Bookmark(this, Paras.Last(), Paras.Last().Text.Length)
						{ Id = (string)e.Attribute(w + "id"), Name = (string)e.Attribute(w + "name"), Start = pos });
				else if (e.Name == w + "bookmarkEnd")
					foreach (Bookmark b in Bookmarks.List.Where(b => b.Id == (string)e.Attribute(w + "id") && b.Para == Paras.Last()))
						b.Length = b.Para.Text.Length - b.Offset;
			}
		}

		/// <summary>
		/// Does nothing in this stub, unlike Word, which closes the document.
		/// </summary>
		public void Close(ref object SaveChanges, ref object OriginalFormat, ref object RouteDocument) { }

		public void SaveAs(ref object FileName, ref object FileFormat)
		{
			var body = new StringBuilder();
			var rels = new StringBuilder();
			var pictures = new List<byte[]>();
			foreach (Para p in Paras)
			{
				var runs = new StringBuilder();
				foreach (byte[] png in p.Pictures)
				{
					pictures.Add(png);
					int n = pictures.Count;
					// Width and height in pixels sit at bytes 16-23 of a PNG; the picture is shrunk
					// to a 6 inch line, 9525 EMU a pixel.
					long cx = (png[16] << 24 | png[17] << 16 | png[18] << 8 | png[19]) * 9525L;
					long cy = (png[20] << 24 | png[21] << 16 | png[22] << 8 | png[23]) * 9525L;
					if (cx > 5486400) { cy = cy * 5486400 / cx; cx = 5486400; }
					runs.Append($"<w:r><w:drawing><wp:inline><wp:extent cx=\"{cx}\" cy=\"{cy}\"/><wp:docPr id=\"{n}\" name=\"Picture {n}\"/>"
						+ "<a:graphic><a:graphicData uri=\"http://schemas.openxmlformats.org/drawingml/2006/picture\"><pic:pic>"
						+ $"<pic:nvPicPr><pic:cNvPr id=\"{n}\" name=\"image{n}.png\"/><pic:cNvPicPr/></pic:nvPicPr>"
						+ $"<pic:blipFill><a:blip r:embed=\"rId{n}\"/><a:stretch><a:fillRect/></a:stretch></pic:blipFill>"
						+ $"<pic:spPr><a:xfrm><a:off x=\"0\" y=\"0\"/><a:ext cx=\"{cx}\" cy=\"{cy}\"/></a:xfrm><a:prstGeom prst=\"rect\"><a:avLst/></a:prstGeom></pic:spPr>"
						+ "</pic:pic></a:graphicData></a:graphic></wp:inline></w:drawing></w:r>");
					rels.Append($"<Relationship Id=\"rId{n}\" Type=\"http://schemas.openxmlformats.org/officeDocument/2006/relationships/image\" Target=\"media/image{n}.png\"/>");
				}
				body.Append(p.Xml(runs.ToString()));
			}
			const string R = "<Relationships xmlns=\"http://schemas.openxmlformats.org/package/2006/relationships\">";
			using (var zip = new ZipArchive(File.Create((string)FileName), ZipArchiveMode.Create))
			{
				void Put(string name, byte[] data)
				{
					using (Stream s = zip.CreateEntry(name).Open())
						s.Write(data, 0, data.Length);
				}
				Put("[Content_Types].xml", Encoding.UTF8.GetBytes("<Types xmlns=\"http://schemas.openxmlformats.org/package/2006/content-types\">"
					+ "<Default Extension=\"rels\" ContentType=\"application/vnd.openxmlformats-package.relationships+xml\"/>"
					+ "<Default Extension=\"xml\" ContentType=\"application/xml\"/><Default Extension=\"png\" ContentType=\"image/png\"/>"
					+ "<Override PartName=\"/word/document.xml\" ContentType=\"application/vnd.openxmlformats-officedocument.wordprocessingml.document.main+xml\"/></Types>"));
				Put("_rels/.rels", Encoding.UTF8.GetBytes(R + "<Relationship Id=\"rId1\" Type=\"http://schemas.openxmlformats.org/officeDocument/2006/relationships/officeDocument\" Target=\"word/document.xml\"/></Relationships>"));
				Put("word/_rels/document.xml.rels", Encoding.UTF8.GetBytes(R + rels + "</Relationships>"));
				Put("word/document.xml", Encoding.UTF8.GetBytes($"<w:document xmlns:w=\"{Para.W}\" xmlns:r=\"http://schemas.openxmlformats.org/officeDocument/2006/relationships\""
					+ " xmlns:wp=\"http://schemas.openxmlformats.org/drawingml/2006/wordprocessingDrawing\" xmlns:a=\"http://schemas.openxmlformats.org/drawingml/2006/main\""
					+ $" xmlns:pic=\"http://schemas.openxmlformats.org/drawingml/2006/picture\"><w:body>{body}</w:body></w:document>"));
				for (int i = 0; i < pictures.Count; i++)
					Put($"word/media/image{i + 1}.png", pictures[i]);
			}
		}
	}

	public class Document : _Document
	{
		internal Document(string template) : base(template) { }
	}

	internal class Para
	{
		public const string W = "http://schemas.openxmlformats.org/wordprocessingml/2006/main";
		public string Text = "";
		public List<byte[]> Pictures = new List<byte[]>();
		public Font Font = new Font();
		public ParagraphFormat Format = new ParagraphFormat();

		public string Xml(string pictureRuns)
		{
			string rPr = (Font.Bold != 0 ? "<w:b/>" : "") + (Font.Italic != 0 ? "<w:i/>" : "")
				+ (Font.Underline != 0 ? "<w:u w:val=\"single\"/>" : "") + (Font.Size > 0 ? $"<w:sz w:val=\"{(int)(Font.Size * 2)}\"/>" : "");
			string text = SecurityElement.Escape(Text.Replace("\r", "")).Replace("\n", "</w:t><w:br/><w:t xml:space=\"preserve\">");
			return $"<w:p><w:pPr><w:spacing w:before=\"{(int)(Format.SpaceBefore * 20)}\" w:after=\"{(int)(Format.SpaceAfter * 20)}\"/>"
				+ (Format.Alignment == WdParagraphAlignment.wdAlignParagraphCenter ? "<w:jc w:val=\"center\"/>" : "")
				+ $"</w:pPr><w:r><w:rPr>{rPr}</w:rPr><w:t xml:space=\"preserve\">{text}</w:t></w:r>{pictureRuns}</w:p>";
		}
	}

	public class Bookmarks : IEnumerable
	{
		private readonly _Document _doc;
		internal List<Bookmark> List = new List<Bookmark>();
		internal Bookmarks(_Document doc) { _doc = doc; }

		public bool Exists(string Name) => List.Any(b => b.Name == Name);

		// "\startofdoc" and "\endofdoc" are Word's built-in bookmarks.
		public Bookmark get_Item(ref object Index)
		{
			string name = (string)Index;
			if (name == "\\startofdoc")
				return new Bookmark(_doc, _doc.Paras[0], 0);
			if (name == "\\endofdoc")
				return new Bookmark(_doc, _doc.Paras.Last(), _doc.Paras.Last().Text.Length);
			// An unknown name makes First throw InvalidOperationException, where Word raises a COM
			// error.
			return List.First(b => b.Name == name);
		}

		public IEnumerator GetEnumerator() => List.GetEnumerator();
	}

	public class Bookmark
	{
		private readonly _Document _doc;
		internal string Id;
		internal Para Para;
		internal int Offset, Length;
		public string Name { get; internal set; }
		public int Start { get; internal set; }
		public Range Range => new Range(_doc, Para, Offset, Length);

		internal Bookmark(_Document doc, Para para, int offset)
		{
			_doc = doc;
			Para = para;
			Offset = offset;
		}
	}

	public class Range
	{
		private readonly _Document _doc;
		private readonly Para _p;
		private readonly int _start;
		private int _length;

		internal Range(_Document doc, Para p, int start, int length)
		{
			_doc = doc;
			_p = p;
			_start = start;
			_length = length;
		}

		/// <summary>
		/// Searches every paragraph of the document, not only this range as Word's Range.Find does.
		/// </summary>
		public Find Find => new Find(_doc);
		/// <summary>
		/// The font belongs to the whole paragraph, so setting it on a bookmark's range formats all
		/// of that paragraph's text. Word formats only the characters in the range.
		/// </summary>
		public Font Font => _p.Font;
		public ParagraphFormat ParagraphFormat => _p.Format;
		public InlineShapes InlineShapes => new InlineShapes(_p);

		public string Text
		{
			set
			{
				_p.Text = _p.Text.Remove(_start, _length).Insert(_start, value);
				foreach (Bookmark b in _doc.Bookmarks.List.Where(b => b.Para == _p && b.Offset > _start))
					b.Offset += value.Length - _length;
				_length = value.Length;
			}
		}

		public void InsertParagraphAfter()
		{
			_doc.Paras.Insert(_doc.Paras.IndexOf(_p) + 1, new Para { Text = _p.Text.Substring(_start + _length) });
			_p.Text = _p.Text.Substring(0, _start + _length);
		}
	}

	public class InlineShapes
	{
		private readonly Para _p;
		internal InlineShapes(Para p) { _p = p; }

		/// <summary>
		/// The picture is kept with the paragraph, and SaveAs writes it after all of that
		/// paragraph's text, unlike Word, which inserts it at the range.
		/// </summary>
		public void AddPicture(string FileName)
		{
			_p.Pictures.Add(File.ReadAllBytes(FileName));
		}
	}

	public class Selection
	{
		private readonly _Document _doc;
		internal Selection(_Document doc) { _doc = doc; }
		public Find Find => new Find(_doc);
	}

	public class Find
	{
		private readonly _Document _doc;
		internal Find(_Document doc) { _doc = doc; }

		public void ClearFormatting() { }

		/// <summary>
		/// Only reports whether some paragraph contains FindText. Every other argument, ReplaceWith
		/// and Replace included, is ignored, so nothing is ever replaced, unlike Word, which
		/// applies the match options and replaces text when asked.
		/// </summary>
		public bool Execute(ref object FindText, ref object MatchCase, ref object MatchWholeWord, ref object MatchWildcards,
			ref object MatchSoundsLike, ref object MatchAllWordForms, ref object Forward, ref object Wrap, ref object Format,
			ref object ReplaceWith, ref object Replace, ref object MatchKashida, ref object MatchDiacritics,
			ref object MatchAlefHamza, ref object MatchControl)
		{
			string text = (string)FindText;
			return _doc.Paras.Any(p => p.Text.Contains(text));
		}
	}

	public class Font
	{
		public float Size { get; set; }
		public int Bold { get; set; }
		public int Italic { get; set; }
		public WdUnderline Underline { get; set; }
	}

	public class ParagraphFormat
	{
		public float SpaceBefore { get; set; }
		public float SpaceAfter { get; set; }
		public WdParagraphAlignment Alignment { get; set; }
		/// <summary>
		/// Kept but never written by Para.Xml, so it has no effect on the saved file, unlike Word,
		/// which applies it.
		/// </summary>
		public WdLineSpacing LineSpacingRule { get; set; }
	}
}
