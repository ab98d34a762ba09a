/*
 * Builds an exam question paper as a Word document with Spire.Doc, and hands out connections to
 * SQL Server databases. Generate_Question_Paper writes a header, a title block and a timing table.
 * It then walks the first template's sections, the section-to-question-type links and the
 * questions to fill a numbered question table, and can add an answer key on a new page. It saves
 * the result as .doc and .html under the web application's ReportDocs folder and returns markup
 * that shows the HTML and links to the .doc through the ServiceIP host. ConnectionClass creates
 * new, unopened SqlConnection objects and picks a school's catalog by its id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.SqlClient;
using System.Data;
using System.Web;
using Spire.Doc;
using Spire.Doc.Documents;
using Spire.Doc.Fields;
using Spire.Doc.Collections;
using System.Drawing;
using System.Data.SqlTypes;

namespace FenviTo.Database
{
    #region "Word copy"
    
    /// <summary>
    /// Holds no state apart from ServiceIP; all of the work happens in the static generator.
    /// </summary>
    public class WordDocumentClass
    {
        /// <summary>
        /// Read from application settings when the class is first used. It becomes the host part of
        /// both URLs in the returned markup.
        /// </summary>
        public static string ServiceIP = FenviTo.Properties.Settings.Default.ServiceIP;
        /// <summary>
        /// Generates a question paper document for an exam
        /// </summary>
        /// <returns>String with HTML markup for viewing and downloading the document</returns>
        public static string Generate_Question_Paper(orgnization_master OrgRecord, e_exam_master ExamRecord, List<e_exam_paper_sections> SectionsList, List<e_paper_templates> TemplatesList, List<e_Questions> QuestionsList, string PSize, string UserName, bool IsOrg, bool SingleLine, bool IsPDF, int PaperNo, int SetNo, string IsAnswers)
        {
            // Everything goes into one section: header, title block, two tables and, when
            // requested, the answer key after a page break. The footer and page numbering are set
            // on this same section at the end.
            Document doc = new Document();

            Section sec = doc.AddSection();
            HeaderFooter header = sec.HeadersFooters.Header;
            Paragraph para = header.AddParagraph();
            // The organisation name sits in the page header, so it repeats on every page, centred
            // as Heading1 with a thick bottom rule.
            TextRange text = para.AppendText(OrgRecord.OrgName);
            
            para.ApplyStyle(Spire.Doc.Documents.BuiltinStyle.Heading1);
            para.Format.HorizontalAlignment = HorizontalAlignment.Center;
            para.Format.Borders.Bottom.BorderType = Spire.Doc.Documents.BorderStyle.Thick_Line_Gap;
            para.Format.Borders.Bottom.Space = (float).05;
            para.Format.Borders.Bottom.Color = Color.DarkGray;

            // Reuses the section's first body paragraph if one exists and otherwise adds one, so
            // the exam name is the first line of the body.
            Paragraph paragraph = sec.Paragraphs.Count > 0 ? sec.Paragraphs[0] : sec.AddParagraph();
            text = paragraph.AppendText(ExamRecord.exam_name);
            text.CharacterFormat.Bold = true;
            text.CharacterFormat.FontSize = 16;
            paragraph.Format.HorizontalAlignment = HorizontalAlignment.Center;

            string setno = "";
            // Maps set numbers 1 to 9 to the letters A to I. Any other value, such as 0 or 10,
            // leaves the letter empty, and the line then reads "Paper - 2, Set - ".
            if (SetNo == 1) setno = "A";
            else if (SetNo == 2) setno = "B";
            else if (SetNo == 3) setno = "C";
            else if (SetNo == 4) setno = "D";
            else if (SetNo == 5) setno = "E";
            else if (SetNo == 6) setno = "F";
            else if (SetNo == 7) setno = "G";
            else if (SetNo == 8) setno = "H";
            else if (SetNo == 9) setno = "I";

            paragraph = sec.AddParagraph();
            // For example, PaperNo 2 and SetNo 3 give "Paper - 2, Set - C".
            text = paragraph.AppendText("Paper - " + PaperNo.ToString() + ", Set - " + setno);
            text.CharacterFormat.Bold = true;
            text.CharacterFormat.FontSize = 14;
            paragraph.Format.HorizontalAlignment = HorizontalAlignment.Center;

            paragraph = sec.AddParagraph();
            // Course names stored with "-->" separators are shown with " - " instead, so
            // "Science-->Physics" becomes "Science - Physics".
            text = paragraph.AppendText(ExamRecord.coursename.Replace("-->", " - "));
            text.CharacterFormat.Bold = true;
            text.CharacterFormat.FontSize = 16;
            paragraph.Format.HorizontalAlignment = HorizontalAlignment.Center;

            int totalRows = 2;
            float[] colWidths = new float[] { 25F, 25F, 25F, 25F };
            Table tbl = sec.AddTable(false);
            // Two rows of four cells. Row 0 holds labels in cells 0 and 2 and their values in
            // cells 1 and 3.
            tbl.ResetCells(totalRows, 4);
            tbl.ColumnWidth = colWidths;
            tbl.DefaultRowHeight = 30;
            int cnt = 0;

            var row = tbl.Rows[cnt];
            row.HeightType = Spire.Doc.Documents.TableRowHeightType.Auto;
            row.RowFormat.BackColor = Color.Empty;
            // start_time is printed on a 12-hour clock with an AM/PM marker, so 14:05 shows as
            // 02:05 PM. The duration is the number followed by its unit text.
            var cellText = (row.Cells[0]).AddParagraph().AppendText("Time:");
            (row.Cells[0]).Paragraphs[0].ApplyStyle(BuiltinStyle.Normal);
            cellText.CharacterFormat.Bold = true;
            (row.Cells[1]).AddParagraph().AppendText(ExamRecord.start_time.ToString("hh:mm tt"));
            (row.Cells[1]).Paragraphs[0].ApplyStyle(BuiltinStyle.Normal);
            cellText = (row.Cells[2]).AddParagraph().AppendText("Duration:");
            (row.Cells[2]).Paragraphs[0].ApplyStyle(BuiltinStyle.Normal);
            cellText.CharacterFormat.Bold = true;
            (row.Cells[3]).AddParagraph().AppendText(ExamRecord.duration_min.ToString() + " " + ExamRecord.duration_min_type);
            (row.Cells[3]).Paragraphs[0].ApplyStyle(BuiltinStyle.Normal);
            cnt++;

            // Applied only to the question and answer numbers; question and answer bodies keep
            // whatever formatting their HTML carries.
            var qFont = new Font("Arial", 9F);
             
            float[] colWidth = new float[] { 157F, 157F, 49.175F };
            // Row budget: one heading row and one trailing spacer row per section of the first
            // template, plus one row per question. Two sections and five questions give 2*2+5 = 9
            // rows. cnt indexes these rows in order and must stay below this count. TemplatesList
            // needs at least one entry, or indexing [0] throws.
            totalRows = (TemplatesList[0].Sections.Count) * 2 + (QuestionsList.Count);
            Table tbl2 = sec.AddTable(false);
            tbl2.ResetCells(totalRows, 3);
            tbl2.ColumnWidth = colWidth;
            tbl2.DefaultRowHeight = 30;
            cnt = 0;

            // Only the first template is used, and only those of its sections whose paper_Id
            // matches that template's own paper_Id.
            foreach (var SectionReport in TemplatesList[0].Sections.Where(t => t.paper_Id == TemplatesList[0].paper_Id).ToList())
            {
                // In either branch the heading HTML goes into cell 0, and cells 0 to 2 are merged
                // so the heading spans the whole row.
                if (SectionReport.isquestions == "N")
                {
                    var row1 = tbl2.Rows[cnt];
                    (row1.Cells[0]).AddParagraph().AppendHTML(SectionReport.heading);
                    tbl2.ApplyHorizontalMerge(cnt, 0, 2);
                }
                else
                {
                    var row1 = tbl2.Rows[cnt];
                    (row1.Cells[0]).AddParagraph().AppendHTML(SectionReport.heading);
                    tbl2.ApplyHorizontalMerge(cnt, 0, 2);
                }

                // Moves past the heading row. qcnt restarts at 1 for each section, so questions
                // are numbered per section.
                cnt++;
                int qcnt = 1;
                // Questions are reached through the section's question-type links. Each link in
                // SectionsList for this section adds the questions whose eps_id matches, in list
                // order.
                foreach (var QTypeRecord in SectionsList.Where(q => q.section_Id == SectionReport.section_Id).ToList())
                {
                    foreach (var q in QuestionsList.Where(q => q.eps_id == QTypeRecord.eps_id).ToList())
                    {
                        var row1 = tbl2.Rows[cnt];
                        var t = (row1.Cells[0]).AddParagraph().AppendText(qcnt.ToString());
                        (row1.Cells[0]).Paragraphs[0].ApplyStyle(BuiltinStyle.Normal);
                        t.CharacterFormat.Font = qFont;

                        // Relative upload and editor paths in the question HTML are rewritten to
                        // absolute URLs on a fixed host, so that the HTML import and the saved
                        // HTML can fetch images. The change is made on the passed-in objects and
                        // stays on them after the call.
                        if (q.question.Contains("/uploadedFiles/")) q.question = q.question.Replace("/uploadedFiles/", "http://demo.example/uploadedFiles/");
                        if (q.question.Contains("/js/ckeditor/")) q.question = q.question.Replace("/js/ckeditor/", "http://demo.example/js/ckeditor/");

                        // For qtype_description "Y" the six choices are rewritten the same way and
                        // then appended to the question. Every choice field must be non-null here,
                        // because Contains is called on each one.
                        if (q.qtype_description == "Y")
                        {
                            if (q.choice_one.Contains("/uploadedFiles/")) q.choice_one = q.choice_one.Replace("/uploadedFiles/", "http://demo.example/uploadedFiles/");
                            if (q.choice_one.Contains("/js/ckeditor/")) q.choice_one = q.choice_one.Replace("/js/ckeditor/", "http://demo.example/js/ckeditor/");
                            if (q.choice_two.Contains("/uploadedFiles/")) q.choice_two = q.choice_two.Replace("/uploadedFiles/", "http://demo.example/uploadedFiles/");
                            if (q.choice_two.Contains("/js/ckeditor/")) q.choice_two = q.choice_two.Replace("/js/ckeditor/", "http://demo.example/js/ckeditor/");
                            if (q.choice_three.Contains("/uploadedFiles/")) q.choice_three = q.choice_three.Replace("/uploadedFiles/", "http://demo.example/uploadedFiles/");
                            if (q.choice_three.Contains("/js/ckeditor/")) q.choice_three = q.choice_three.Replace("/js/ckeditor/", "http://demo.example/js/ckeditor/");
                            if (q.choice_four.Contains("/uploadedFiles/")) q.choice_four = q.choice_four.Replace("/uploadedFiles/", "http://demo.example/uploadedFiles/");
                            if (q.choice_four.Contains("/js/ckeditor/")) q.choice_four = q.choice_four.Replace("/js/ckeditor/", "http://demo.example/js/ckeditor/");
                            if (q.choice_five.Contains("/uploadedFiles/")) q.choice_five = q.choice_five.Replace("/uploadedFiles/", "http://demo.example/uploadedFiles/");
                            if (q.choice_five.Contains("/js/ckeditor/")) q.choice_five = q.choice_five.Replace("/js/ckeditor/", "http://demo.example/js/ckeditor/");
                            if (q.choice_six.Contains("/uploadedFiles/")) q.choice_six = q.choice_six.Replace("/uploadedFiles/", "http://demo.example/uploadedFiles/");
                            if (q.choice_six.Contains("/js/ckeditor/")) q.choice_six = q.choice_six.Replace("/js/ckeditor/", "http://demo.example/js/ckeditor/");

                            // Each non-empty choice goes on its own line after a bold letter, with
                            // <p> tags stripped so it stays inline. Letters are tied to the field,
                            // so if choice_two is empty the list reads (A), (C) and so on.
                            if(q.choice_one != "") q.question = q.question + "<br /><b>(A)</b> " + q.choice_one.Replace("<p>", "").Replace("</p>","");
                            if (q.choice_two != "") q.question = q.question + "<br /><b>(B)</b> " + q.choice_two.Replace("<p>", "").Replace("</p>", "");
                            if (q.choice_three != "") q.question = q.question + "<br /><b>(C)</b> " + q.choice_three.Replace("<p>", "").Replace("</p>", "");
                            if (q.choice_four != "") q.question = q.question + "<br /><b>(D)</b> " + q.choice_four.Replace("<p>", "").Replace("</p>", "");
                            if (q.choice_five != "") q.question = q.question + "<br /><b>(E)</b> " + q.choice_five.Replace("<p>", "").Replace("</p>", "");
                            if (q.choice_six != "") q.question = q.question + "<br /><b>(F)</b> " + q.choice_six.Replace("<p>", "").Replace("</p>", "");
                        }
                        
                        (row1.Cells[1]).AddParagraph().AppendHTML(q.question);

                        // cnt moves to the next table row and qcnt to the next question number
                        // together, one row per question.
                        cnt++;
                        qcnt++;
                    }
                }
                // Leaves one empty row after each section's questions as a spacer; the row budget
                // above counts it.
                cnt++;
            }

            // The answer key is added only when IsAnswers is exactly "Y". It repeats the same row
            // budget and the same walk as the question table, so its numbers match the questions
            // one for one.
            if (IsAnswers == "Y")
            {
                // The page break starts the answer key on a new page after the paper.
                sec.AddParagraph().AppendBreak(BreakType.PageBreak);

                paragraph = sec.AddParagraph();
                text = paragraph.AppendText("Answers");
                text.CharacterFormat.Bold = true;
                text.CharacterFormat.FontSize = 16;
                paragraph.Format.HorizontalAlignment = HorizontalAlignment.Center;

                float[] colWidth2 = new float[] { 157F, 157F };
                totalRows = (TemplatesList[0].Sections.Count) * 2 + (QuestionsList.Count);
                Table tbl3 = sec.AddTable(false);
                tbl3.ResetCells(totalRows, 2);
                tbl3.ColumnWidth = colWidth2;
                tbl3.DefaultRowHeight = 30;
                cnt = 0;

                foreach (var SectionReport in TemplatesList[0].Sections.Where(t => t.paper_Id == TemplatesList[0].paper_Id).ToList())
                {
                    if (SectionReport.isquestions == "N")
                    {
                        var row1 = tbl3.Rows[cnt];
                        (row1.Cells[0]).AddParagraph().AppendHTML(SectionReport.heading);
                        // Here the heading is merged across the two answer columns.
                        tbl3.ApplyHorizontalMerge(cnt, 0, 1);
                    }
                    else
                    {
                        var row1 = tbl3.Rows[cnt];
                        (row1.Cells[0]).AddParagraph().AppendHTML(SectionReport.heading);
                        tbl3.ApplyHorizontalMerge(cnt, 0, 1);
                    }

                    cnt++;
                    int qcnt = 1;
                    foreach (var QTypeRecord in SectionsList.Where(q => q.section_Id == SectionReport.section_Id).ToList())
                    {
                        foreach (var q in QuestionsList.Where(q => q.eps_id == QTypeRecord.eps_id).ToList())
                        {
                            var row1 = tbl3.Rows[cnt];
                            var t = (row1.Cells[0]).AddParagraph().AppendText(qcnt.ToString());
                            (row1.Cells[0]).Paragraphs[0].ApplyStyle(BuiltinStyle.Normal);
                            t.CharacterFormat.Font = qFont;
                            // Descriptive questions (qtype_description "N") print the stored
                            // answer HTML as it is. Any other type reads answer as a letter from A
                            // to F and prints the matching choice, which already holds the
                            // absolute URLs set in the question pass. A letter outside A to F
                            // leaves the cell empty.
                            if (q.qtype_description == "N")
                            {
                                (row1.Cells[1]).AddParagraph().AppendHTML(q.answer);
                            }
                            else
                            {
                                if (q.answer == "A")
                                {
                                    (row1.Cells[1]).AddParagraph().AppendHTML(q.choice_one);
                                }
                                else if (q.answer == "B")
                                {
                                    (row1.Cells[1]).AddParagraph().AppendHTML(q.choice_two);
                                }
                                else if (q.answer == "C")
                                {
                                    (row1.Cells[1]).AddParagraph().AppendHTML(q.choice_three);
                                }
                                else if (q.answer == "D")
                                {
                                    (row1.Cells[1]).AddParagraph().AppendHTML(q.choice_four);
                                }
                                else if (q.answer == "E")
                                {
                                    (row1.Cells[1]).AddParagraph().AppendHTML(q.choice_five);
                                }
                                else if (q.answer == "F")
                                {
                                    (row1.Cells[1]).AddParagraph().AppendHTML(q.choice_six);
                                }
                            }

                            cnt++;
                            qcnt++;
                        }
                    }
                    cnt++;
                }

                // Clearing the preferred width lets the per-cell point widths below set the layout
                // in place of the colWidth2 values: 42.5 + 712.5 = 755 points in all.
                PreferredWidth width = new PreferredWidth(WidthType.None, 0);
                tbl3.PreferredWidth = width;
                for (int i = 0; i < tbl3.Rows.Count; i++)
                {
                    tbl3.Rows[i].Cells[0].SetCellWidth(42.5F, CellWidthType.Point);
                    tbl3.Rows[i].Cells[1].SetCellWidth(712.5F, CellWidthType.Point);
                }
            }

            // The question table works the same way: 42.5 + 670 + 42.5 = 755 points, the same
            // total as the answer table. The narrow third column is left blank in question rows.
            PreferredWidth width0 = new PreferredWidth(WidthType.None, 0);
            tbl2.PreferredWidth = width0;
            for (int i = 0; i < tbl2.Rows.Count; i++)
            {
                tbl2.Rows[i].Cells[0].SetCellWidth(42.5F, CellWidthType.Point);
                tbl2.Rows[i].Cells[1].SetCellWidth(670F, CellWidthType.Point);
                tbl2.Rows[i].Cells[2].SetCellWidth(42.5F, CellWidthType.Point);
            }
            // The timing table uses 70 + 530 + 100 + 100 = 800 points, so it is laid out wider
            // than the two tables below it.
            tbl.PreferredWidth = width0;
            for (int i = 0; i < tbl.Rows.Count; i++)
            {
                tbl.Rows[i].Cells[0].SetCellWidth(70F, CellWidthType.Point);
                tbl.Rows[i].Cells[1].SetCellWidth(530F, CellWidthType.Point);
                tbl.Rows[i].Cells[2].SetCellWidth(100F, CellWidthType.Point);
                tbl.Rows[i].Cells[3].SetCellWidth(100F, CellWidthType.Point);
            }

            HeaderFooter footer = doc.Sections[0].HeadersFooters.Footer;
            Paragraph footerParagraph = footer.AddParagraph();
            // The footer reads "page X of Y" through page and page-count fields, right-aligned,
            // and these fields are worked out when the document is laid out.
            footerParagraph.AppendField("page number", Spire.Doc.FieldType.FieldPage);
            footerParagraph.AppendText(" of ");
            footerParagraph.AppendField("number of pages", Spire.Doc.FieldType.FieldNumPages);
            footerParagraph.Format.HorizontalAlignment = HorizontalAlignment.Right;
            //Make the Page Number start again
            doc.Sections[0].PageSetup.RestartPageNumbering = true;
            doc.Sections[0].PageSetup.PageStartingNumber = 1;

            // The name is stamped to the millisecond (17 digits from yyyyMMddHHmmssfff). Two calls
            // in the same millisecond get the same name, and the later save replaces the earlier
            // files.
            var sFilename = "QPaper_" + DateTime.Now.ToString("yyyyMMddHHmmssfff") + ".doc";

            // Writes the Word file into ReportDocs under the application root; the folder must
            // exist and be writable.
            doc.SaveToFile(System.IO.Path.Combine(HttpRuntime.AppDomainAppPath, "ReportDocs") + "\\" + sFilename, FileFormat.Doc);

            // The HTML copy has the same base name and is what the returned object element
            // displays.
            doc.SaveToFile(System.IO.Path.Combine(HttpRuntime.AppDomainAppPath, "ReportDocs") + "\\" + sFilename.Replace(".doc", ".html"), FileFormat.Html);
            // Viewer markup: an object element, 800 by 600 pixels, that loads the HTML copy from
            // the ServiceIP host.
            var sHTMLURL = "<object type='text/html' data='http://" + ServiceIP + "/ReportDocs/" + sFilename.Replace(".doc", ".html") + "' width='800px' height='600px' style='border:0px'>";

            // The result is the viewer markup and a download link for the .doc, joined by a single
            // pipe character.
            return sHTMLURL + "|<a class='btn btn-primary' href='http://" + ServiceIP + "/ReportDocs/" + sFilename + "'>Download Document</a>";
        }

    }

    #endregion
    #region "Connection class"

    /// <summary>
    /// Each method returns a new, unopened SqlConnection that the caller must open and dispose.
    /// </summary>
    public class ConnectionClass
    {
        /// <summary>
        /// Connection to the question bank catalog.
        /// </summary>
        public static SqlConnection GetConnection()
        {
            var con = new SqlConnection("Data Source=db.example;Initial Catalog=TORRAREL_Questions;User Id=YOUR_USER;Password=YOUR_PASSWORD");
            return con;
        }
        /// <summary>
        /// Connection to the default school catalog, for calls made without a school id.
        /// </summary>
        public static SqlConnection GetSchoolConnection()
        {
            var con = new SqlConnection("Data Source=db.example;Initial Catalog=DS_ON_SchoolDefault;User Id=YOUR_USER;Password=YOUR_PASSWORD");
            return con;
        }
        /// <summary>
        /// Twenty school ids (1, 30, 33, 34, 39 to 42, 45, 50, 56, 62 to 65, 67, 71 to 73 and 84)
        /// each map to a catalog named with that id. Any other id, including 0 or a negative one,
        /// falls through to a shared catalog for other schools.
        /// </summary>
        public static SqlConnection GetSchoolConnection(int SchoolId)
        {
            SqlConnection con;

            if (SchoolId == 1)
                con = new SqlConnection("Data Source=db.example;Initial Catalog=DS_ON_School01;User Id=YOUR_USER;Password=YOUR_PASSWORD");
            else if (SchoolId == 39)
                con = new SqlConnection("Data Source=db.example;Initial Catalog=DS_ON_School39;User Id=YOUR_USER;Password=YOUR_PASSWORD");
            else if (SchoolId == 40)
                con = new SqlConnection("Data Source=db.example;Initial Catalog=DS_ON_School40;User Id=YOUR_USER;Password=YOUR_PASSWORD");
            else if (SchoolId == 41)
                con = new SqlConnection("Data Source=db.example;Initial Catalog=DS_ON_School41;User Id=YOUR_USER;Password=YOUR_PASSWORD");
            else if (SchoolId == 42)
                con = new SqlConnection("Data Source=db.example;Initial Catalog=DS_ON_School42;User Id=YOUR_USER;Password=YOUR_PASSWORD");
            else if (SchoolId == 30)
                con = new SqlConnection("Data Source=db.example;Initial Catalog=DS_ON_School30;User Id=YOUR_USER;Password=YOUR_PASSWORD");
            else if (SchoolId == 84)
                con = new SqlConnection("Data Source=db.example;Initial Catalog=DS_ON_School84;User Id=YOUR_USER;Password=YOUR_PASSWORD");
            else if (SchoolId == 63)
                con = new SqlConnection("Data Source=db.example;Initial Catalog=DS_ON_School63;User Id=YOUR_USER;Password=YOUR_PASSWORD");
            else if (SchoolId == 64)
                con = new SqlConnection("Data Source=db.example;Initial Catalog=DS_ON_School64;User Id=YOUR_USER;Password=YOUR_PASSWORD");
            else if (SchoolId == 33)
                con = new SqlConnection("Data Source=db.example;Initial Catalog=DS_ON_School33;User Id=YOUR_USER;Password=YOUR_PASSWORD");
            else if (SchoolId == 34)
                con = new SqlConnection("Data Source=db.example;Initial Catalog=DS_ON_School34;User Id=YOUR_USER;Password=YOUR_PASSWORD");
            else if (SchoolId == 45)
                con = new SqlConnection("Data Source=db.example;Initial Catalog=DS_ON_School45;User Id=YOUR_USER;Password=YOUR_PASSWORD");
            else if (SchoolId == 50)
                con = new SqlConnection("Data Source=db.example;Initial Catalog=DS_ON_School50;User Id=YOUR_USER;Password=YOUR_PASSWORD");
            else if (SchoolId == 56)
                con = new SqlConnection("Data Source=db.example;Initial Catalog=DS_ON_School56;User Id=YOUR_USER;Password=YOUR_PASSWORD");
            else if (SchoolId == 62)
                con = new SqlConnection("Data Source=db.example;Initial Catalog=DS_ON_School62;User Id=YOUR_USER;Password=YOUR_PASSWORD");
            else if (SchoolId == 65)
                con = new SqlConnection("Data Source=db.example;Initial Catalog=DS_ON_School65;User Id=YOUR_USER;Password=YOUR_PASSWORD");
            else if (SchoolId == 67)
                con = new SqlConnection("Data Source=db.example;Initial Catalog=DS_ON_School67;User Id=YOUR_USER;Password=YOUR_PASSWORD");
            else if (SchoolId == 71)
                con = new SqlConnection("Data Source=db.example;Initial Catalog=DS_ON_School71;User Id=YOUR_USER;Password=YOUR_PASSWORD");
            else if (SchoolId == 72)
                con = new SqlConnection("Data Source=db.example;Initial Catalog=DS_ON_School72;User Id=YOUR_USER;Password=YOUR_PASSWORD");
            else if (SchoolId == 73)
                con = new SqlConnection("Data Source=db.example;Initial Catalog=DS_ON_School73;User Id=YOUR_USER;Password=YOUR_PASSWORD");
            else
                con = new SqlConnection("Data Source=db.example;Initial Catalog=DS_ON_Others;User Id=YOUR_USER;Password=YOUR_PASSWORD");
            // As with the other methods, the connection is not opened here.
            return con;
        }
    }

    #endregion
}
