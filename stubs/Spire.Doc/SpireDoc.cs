// A stand-in for Spire.Doc, written for this project. It holds only the members that
// src/Database/Database.cs uses. It keeps the document the
// service builds and saves it as one HTML page (FileFormat.Html) or as Word-readable HTML
// (FileFormat.Doc), which Word and LibreOffice open as a document.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Net;
using System.Text;
using Spire.Doc.Collections;
using Spire.Doc.Documents;
using Spire.Doc.Fields;

namespace Spire.Doc
{
    public enum FileFormat { Doc = 1, Html = 2 }
    public enum FieldType { FieldPage = 1, FieldNumPages = 2 }
    public enum WidthType { None = 1 }
    public enum CellWidthType { Point = 1 }

    public class Document
    {
        private readonly SectionCollection sections = new SectionCollection();
        public SectionCollection Sections { get { return sections; } }

        public Section AddSection()
        {
            var s = new Section();
            sections.Items.Add(s);
            return s;
        }

        /// <summary>Writes the file; a missing folder throws DirectoryNotFoundException.</summary>
        public void SaveToFile(string path, FileFormat format)
        {
            // Doc output is HTML with Office markup, not the binary Word file that Spire.Doc
            // writes for FileFormat.Doc; only that output gets a byte order mark.
            bool word = format == FileFormat.Doc;
            File.WriteAllText(path, HtmlOut.Render(this, word), new UTF8Encoding(word));
        }
    }

    public class Section
    {
        internal readonly List<object> Body = new List<object>();   // Paragraph or Table, in order
        private readonly ParagraphCollection paragraphs = new ParagraphCollection();
        private readonly HeadersFooters headersFooters = new HeadersFooters();
        private readonly PageSetup pageSetup = new PageSetup();
        internal Section() { }

        public HeadersFooters HeadersFooters { get { return headersFooters; } }
        public PageSetup PageSetup { get { return pageSetup; } }
        /// <summary>Body paragraphs only: not the header, footer or table-cell paragraphs.</summary>
        public ParagraphCollection Paragraphs { get { return paragraphs; } }

        public Paragraph AddParagraph()
        {
            var p = new Paragraph();
            paragraphs.Items.Add(p);
            Body.Add(p);
            return p;
        }

        public Table AddTable(bool showBorder)
        {
            var t = new Table(showBorder);
            Body.Add(t);
            return t;
        }
    }

    public class HeadersFooters
    {
        private readonly HeaderFooter header = new HeaderFooter(), footer = new HeaderFooter();
        internal HeadersFooters() { }
        public HeaderFooter Header { get { return header; } }
        public HeaderFooter Footer { get { return footer; } }
    }

    public class HeaderFooter
    {
        internal readonly List<Paragraph> Items = new List<Paragraph>();
        internal HeaderFooter() { }
        public Paragraph AddParagraph()
        {
            var p = new Paragraph();
            Items.Add(p);
            return p;
        }
    }

    public class PageSetup
    {
        internal bool Restart;
        internal int StartingNumber = 1;
        internal PageSetup() { }
        public bool RestartPageNumbering { set { Restart = value; } }
        public int PageStartingNumber { set { StartingNumber = value; } }
    }

    public class Table
    {
        internal readonly bool ShowBorder;
        internal float[] Widths;
        internal float RowHeight;
        internal PreferredWidth Preferred;
        private readonly RowCollection rows = new RowCollection();
        internal Table(bool showBorder) { ShowBorder = showBorder; }

        public RowCollection Rows { get { return rows; } }
        public float[] ColumnWidth { set { Widths = value; } }
        public float DefaultRowHeight { set { RowHeight = value; } }
        public PreferredWidth PreferredWidth { set { Preferred = value; } }

        /// <summary>Replaces all rows with rows x cols empty cells (cells have no paragraphs).</summary>
        public void ResetCells(int rowCount, int colCount)
        {
            rows.Items.Clear();
            for (int r = 0; r < rowCount; r++)
            {
                var row = new TableRow();
                for (int c = 0; c < colCount; c++) row.Cells.Items.Add(new TableCell());
                rows.Items.Add(row);
            }
        }

        /// <summary>Cells startCell..endCell of the row become one cell spanning those columns.
        /// The covered cells stay addressable; their content is shown in the first cell.</summary>
        public void ApplyHorizontalMerge(int rowIndex, int startCell, int endCell)
        {
            var cells = rows[rowIndex].Cells;
            for (int c = startCell + 1; c <= endCell; c++) cells[c].Covered = true;
            cells[startCell].Span = Math.Max(1, endCell - startCell + 1);
        }
    }

    public class TableRow
    {
        internal readonly CellCollection Items = new CellCollection();
        internal TableRowHeightType? Height;
        private readonly RowFormat rowFormat = new RowFormat();
        internal TableRow() { }
        public CellCollection Cells { get { return Items; } }
        public TableRowHeightType HeightType { set { Height = value; } }
        public RowFormat RowFormat { get { return rowFormat; } }
    }

    public class RowFormat
    {
        internal Color Back = Color.Empty;
        internal RowFormat() { }
        public Color BackColor { set { Back = value; } }
    }

    public class TableCell
    {
        internal bool Covered;
        internal int Span = 1;
        internal float? Width;
        private readonly ParagraphCollection paragraphs = new ParagraphCollection();
        internal TableCell() { }
        public ParagraphCollection Paragraphs { get { return paragraphs; } }

        public Paragraph AddParagraph()
        {
            var p = new Paragraph();
            paragraphs.Items.Add(p);
            return p;
        }

        public void SetCellWidth(float width, CellWidthType type) { Width = width; }
    }

    public class PreferredWidth
    {
        internal readonly WidthType Type;
        internal readonly float Value;
        public PreferredWidth(WidthType type, float value) { Type = type; Value = value; }
    }

    /// <summary>Writes the kept document as HTML; word = true adds the Office namespaces.</summary>
    internal static class HtmlOut
    {
        private static string Pt(float v) { return v.ToString("0.###", CultureInfo.InvariantCulture) + "pt"; }
        private static string Css(Color c) { return "#" + c.R.ToString("X2") + c.G.ToString("X2") + c.B.ToString("X2"); }

        internal static string Render(Document doc, bool word)
        {
            var sb = new StringBuilder();
            if (word)
                sb.Append("<html xmlns:v=\"urn:schemas-microsoft-com:vml\" xmlns:o=\"urn:schemas-microsoft-com:office:office\" " +
                          "xmlns:w=\"urn:schemas-microsoft-com:office:word\" xmlns=\"http://www.w3.org/TR/REC-html40\">\n<head>\n" +
                          "<meta http-equiv=\"Content-Type\" content=\"text/html; charset=utf-8\">\n<meta name=\"ProgId\" content=\"Word.Document\">\n" +
                          "<!--[if gte mso 9]><xml><w:WordDocument><w:View>Print</w:View><w:Zoom>100</w:Zoom></w:WordDocument></xml><![endif]-->\n");
            else
                sb.Append("<!DOCTYPE html>\n<html>\n<head>\n<meta charset=\"utf-8\">\n");
            sb.Append("<title>Document</title>\n<style>\n");
            for (int i = 0; i < doc.Sections.Items.Count; i++)
            {
                var ps = doc.Sections.Items[i].PageSetup;
                if (word) sb.Append("@page Section" + (i + 1) + " { margin:72pt 72pt 72pt 72pt;" + (ps.Restart ? " mso-page-numbers:" + ps.StartingNumber + ";" : "") + " }\n" +
                                    "div.Section" + (i + 1) + " { page:Section" + (i + 1) + "; }\n");
            }
            sb.Append("body { font-family:Calibri, Arial, sans-serif; font-size:11pt; }\n" +
                      "p, div.para { margin:0 0 4pt 0; }\nh1 { font-size:16pt; margin:0 0 8pt 0; }\n" +
                      "table { border-collapse:collapse; }\ntd { vertical-align:top; padding:2pt 5pt; }\n</style>\n</head>\n<body>\n");
            for (int i = 0; i < doc.Sections.Items.Count; i++)
            {
                var sec = doc.Sections.Items[i];
                // In the HTML output every PAGE field of a section shows this one starting number,
                // where Spire.Doc gives each page its own number; the Word output also wraps the
                // value in field codes.
                int page = sec.PageSetup.Restart ? sec.PageSetup.StartingNumber : 1;
                sb.Append("<div class=\"Section" + (i + 1) + "\">\n");
                // Header and footer paragraphs are written once, at the top and bottom of the
                // section, whereas Spire.Doc repeats them on every page of the section.
                foreach (var p in sec.HeadersFooters.Header.Items) Para(sb, p, word, page);
                foreach (var o in sec.Body)
                {
                    if (o is Paragraph) Para(sb, (Paragraph)o, word, page);
                    else TableHtml(sb, (Table)o, word, page);
                }
                foreach (var p in sec.HeadersFooters.Footer.Items) Para(sb, p, word, page);
                sb.Append("</div>\n");
            }
            sb.Append("</body>\n</html>\n");
            return sb.ToString();
        }

        private static void Para(StringBuilder sb, Paragraph p, bool word, int page)
        {
            bool hasHtml = false;
            foreach (var it in p.Items) if (it is string) hasHtml = true;
            string tag = p.Style == BuiltinStyle.Heading1 ? "h1" : hasHtml ? "div" : "p";
            var style = new StringBuilder();
            if (p.Format.Align == HorizontalAlignment.Center) style.Append("text-align:center;");
            else if (p.Format.Align == HorizontalAlignment.Right) style.Append("text-align:right;");
            var b = p.Format.Borders.Bottom;
            if (b.Type != null)
                style.Append("border-bottom:4.5pt double " + (b.Col.IsEmpty ? "black" : Css(b.Col)) + ";padding-bottom:" + Pt(b.Gap) + ";");
            sb.Append("<" + tag + (tag == "div" ? " class=\"para\"" : "") + (style.Length > 0 ? " style=\"" + style + "\"" : "") + ">");
            if (p.Items.Count == 0) sb.Append("&nbsp;");
            foreach (var it in p.Items)
            {
                var tr = it as TextRange;
                if (tr != null)
                {
                    var cf = tr.CharacterFormat;
                    var st = (cf.IsBold == true ? "font-weight:bold;" : cf.IsBold == false ? "font-weight:normal;" : "")
                           + (cf.Size != null ? "font-size:" + Pt(cf.Size.Value) + ";" : "")
                           + (cf.FontName != null ? "font-family:'" + WebUtility.HtmlEncode(cf.FontName) + "';" : "");
                    string t = WebUtility.HtmlEncode(tr.Text ?? "");
                    sb.Append(st.Length > 0 ? "<span style=\"" + st + "\">" + t + "</span>" : t);
                }
                else if (it is string) sb.Append((string)it);
                else if (it is BreakType) sb.Append("<br style=\"page-break-before:always\">");
                else if (it is FieldType)
                {
                    bool isPage = (FieldType)it == FieldType.FieldPage;
                    // NUMPAGES always shows 1 here, whatever the page count.
                    string value = isPage ? page.ToString(CultureInfo.InvariantCulture) : "1";
                    if (word)
                        sb.Append("<!--[if supportFields]><span style='mso-element:field-begin'></span> " + (isPage ? "PAGE" : "NUMPAGES") +
                                  " <span style='mso-element:field-separator'></span><![endif]-->" + value +
                                  "<!--[if supportFields]><span style='mso-element:field-end'></span><![endif]-->");
                    else
                        sb.Append("<span class=\"" + (isPage ? "page-number" : "page-count") + "\">" + value + "</span>");
                }
            }
            sb.Append("</" + tag + ">\n");
        }

        private static void TableHtml(StringBuilder sb, Table t, bool word, int page)
        {
            string border = t.ShowBorder ? "border:0.5pt solid black;" : "";
            sb.Append("<table cellspacing=\"0\" cellpadding=\"0\"" + (t.ShowBorder ? " border=\"1\"" : "") + " style=\"border-collapse:collapse;" + border + "\">\n");
            foreach (var row in t.Rows.Items)
            {
                var rs = (row.Height == null && t.RowHeight > 0 ? "height:" + Pt(t.RowHeight) + ";" : "")
                       + (row.RowFormat.Back.IsEmpty ? "" : "background-color:" + Css(row.RowFormat.Back) + ";");
                sb.Append("<tr" + (rs.Length > 0 ? " style=\"" + rs + "\"" : "") + ">\n");
                var cells = row.Cells.Items;
                for (int c = 0; c < cells.Count; c++)
                {
                    var cell = cells[c];
                    if (cell.Covered) continue;
                    float width = 0; bool known = true;
                    var content = new List<Paragraph>();
                    for (int k = c; k < Math.Min(cells.Count, c + cell.Span); k++)
                    {
                        float? w = cells[k].Width ?? (t.Widths != null && k < t.Widths.Length ? t.Widths[k] : (float?)null);
                        if (w == null) known = false; else width += w.Value;
                        content.AddRange(cells[k].Paragraphs.Items);
                    }
                    sb.Append("<td" + (cell.Span > 1 ? " colspan=\"" + cell.Span + "\"" : "") +
                              " style=\"" + (known ? "width:" + Pt(width) + ";" : "") + border + "\">");
                    if (content.Count == 0) sb.Append("&nbsp;");
                    foreach (var p in content) Para(sb, p, word, page);
                    sb.Append("</td>\n");
                }
                sb.Append("</tr>\n");
            }
            sb.Append("</table>\n");
        }
    }
}

namespace Spire.Doc.Documents
{
    public enum BuiltinStyle { Normal = 1, Heading1 = 2 }
    public enum BorderStyle { Thick_Line_Gap = 1 }
    public enum TableRowHeightType { Auto = 1 }
    public enum HorizontalAlignment { Center = 1, Right = 2 }
    public enum BreakType { PageBreak = 1 }

    public class Paragraph
    {
        // TextRange (text), string (an HTML fragment), BreakType or FieldType, in order.
        internal readonly List<object> Items = new List<object>();
        internal BuiltinStyle? Style;
        private readonly ParagraphFormat format = new ParagraphFormat();
        internal Paragraph() { }
        public ParagraphFormat Format { get { return format; } }

        public TextRange AppendText(string text)
        {
            var t = new TextRange(text);
            Items.Add(t);
            return t;
        }

        /// <summary>Inserts the fragment as-is; null is ignored.</summary>
        public void AppendHTML(string html) { if (html != null) Items.Add(html); }
        public void AppendBreak(BreakType type) { Items.Add(type); }
        /// <summary>
        /// The field name is ignored; only the field type is kept.
        /// </summary>
        public void AppendField(string fieldName, FieldType type) { Items.Add(type); }
        public void ApplyStyle(BuiltinStyle style) { Style = style; }
    }

    public class ParagraphFormat
    {
        internal HorizontalAlignment? Align;
        private readonly Borders borders = new Borders();
        internal ParagraphFormat() { }
        public HorizontalAlignment HorizontalAlignment { set { Align = value; } }
        public Borders Borders { get { return borders; } }
    }

    public class Borders
    {
        private readonly Border bottom = new Border();
        internal Borders() { }
        public Border Bottom { get { return bottom; } }
    }

    public class Border
    {
        internal BorderStyle? Type;
        internal float Gap;
        internal Color Col = Color.Empty;
        internal Border() { }
        public BorderStyle BorderType { set { Type = value; } }
        public float Space { set { Gap = value; } }
        public Color Color { set { Col = value; } }
    }
}

namespace Spire.Doc.Fields
{
    public class TextRange
    {
        internal readonly string Text;
        private readonly CharacterFormat format = new CharacterFormat();
        internal TextRange(string text) { Text = text; }
        public CharacterFormat CharacterFormat { get { return format; } }
    }

    public class CharacterFormat
    {
        internal bool? IsBold;
        internal float? Size;
        internal string FontName;
        internal CharacterFormat() { }
        public bool Bold { set { IsBold = value; } }
        public float FontSize { set { Size = value; } }
        /// <summary>Takes the font's name, size and boldness.</summary>
        public Font Font
        {
            set
            {
                if (value == null) return;
                FontName = value.OriginalFontName ?? value.Name; Size = value.SizeInPoints; IsBold = value.Bold;
            }
        }
    }
}

namespace Spire.Doc.Collections
{
    public class SectionCollection
    {
        internal readonly List<Section> Items = new List<Section>();
        internal SectionCollection() { }
        public Section this[int index] { get { return Items[index]; } }
    }

    public class ParagraphCollection
    {
        internal readonly List<Paragraph> Items = new List<Paragraph>();
        internal ParagraphCollection() { }
        public int Count { get { return Items.Count; } }
        public Paragraph this[int index] { get { return Items[index]; } }
    }

    public class RowCollection
    {
        internal readonly List<TableRow> Items = new List<TableRow>();
        internal RowCollection() { }
        public int Count { get { return Items.Count; } }
        public TableRow this[int index] { get { return Items[index]; } }
    }

    public class CellCollection
    {
        internal readonly List<TableCell> Items = new List<TableCell>();
        internal CellCollection() { }
        public TableCell this[int index] { get { return Items[index]; } }
    }
}
