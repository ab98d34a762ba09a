/*
 * Generates a question paper through the service and checks the HTML and Word documents it serves.
 * Generate builds a three-question bank with Online.Bank, adds the organisation row and a
 * two-section template, and stores a manual exam with two questions in the first section and one
 * in the second. It then calls generate_QuestionPaper and downloads both files named in the
 * returned markup. Rows pulls the numbered question rows out of a piece of the HTML. Each test
 * splits the page at the Part B heading to check the numbering section by section.
 */
using System.Linq;
using System.Net.Http;
using System.Text.RegularExpressions;
using Xunit;

namespace Tests
{
    public class QuestionPaperDocumentTests
    {
        static readonly HttpClient Http = new HttpClient();

        /// <summary>Paper 1, set 2 of a manual paper on a template with sections Part A (Q1, Q2) and Part B (Q3): the .html and .doc as served.</summary>
        static (string Html, string Doc) Generate(string isAnswers)
        {
            var b = Online.Bank(3);
            // The organisation name printed at the top of the paper comes from this row.
            Soap.Sql("ds_on_schooldefault", "insert into orgnization_master (OrgId, OrgName, orgModel, status) values ($1, 'Green Hill School', 1, 'Y')", b.Org);
            Soap.Call("Insert_Paper_Templates", ("TemplateRecord", new { OrgId = b.Org, User_ID = 1, paperTitle = "Term" }), ("TemplateSections", new[] { "Part A", "Part B" }
                .Select((t, i) => new { __type = "e_paper_template_sections", heading = "<b>" + t + "</b>", isquestions = "Y", section_Id = i + 1, section_title = t }).ToArray()));
            var template = Soap.Call("getPaperTemplates", ("OrgId", b.Org), ("Paper_Id", 0)).Items().Single();
            // Section ids in template order: s[0] is Part A and s[1] is Part B.
            int[] s = template.Elements().First(e => e.Name.LocalName == "Sections").Elements().Select(x => x.I("section_Id")).ToArray();
            var exam = new { OrgId = b.Org, duration_min = (short)45, duration_min_type = "Minutes", exam_name = "Mid term", exam_type = "O", hierarchy_id = b.Hc,
                level1_id = b.Course, no_of_papers = 1, no_of_sets = 2, paper_Id = template.I("paper_Id"), paper_type = "M", status = "Y" };
            // Question q gets the choices "one{q+1}" and "two{q+1}" and answer B, so choice two is
            // the right one.
            object Q(int q, int section) => new { __type = "e_Questions", Question_ID = b.Qs[q], answer = "B", choice_one = "one" + (q + 1), choice_two = "two" + (q + 1), section_Id = s[section] };
            object Section(int section, int noQ) => new { __type = "e_exam_paper_sections", no_q = noQ, section_Id = s[section] };
            // Part A gets two questions (Q1, Q2) and Part B one (Q3), matching the no_q counts of
            // the sections.
            Assert.Equal(1, Soap.Call("Insert_Question_Paper_Manual", ("InsertRecord", exam),
                ("PaperSections", new[] { Section(0, 2), Section(1, 1) }), ("PaperQuestions", new[] { Q(0, 0), Q(1, 0), Q(2, 1) })).Int());
            int examId = Soap.Call("get_e_ExamMaster", ("OrgId", b.Org), ("examtype", "O")).Items().Single().I("exam_id");

            string markup = Soap.Call("generate_QuestionPaper", ("OrgId", b.Org), ("Exam_Id", examId), ("PaperNo", 1), ("SetNo", 2), ("UserName", "admin"), ("IsAnswers", isAnswers)).Value;
            // The markup embeds the .html in an object tag and links the .doc. The backreference
            // \1 requires both to share one base path ending in 17 digits.
            var m = Regex.Match(markup, @"^<object type='text/html' data='(http://127\.0\.0\.1:8080/ReportDocs/QPaper_\d{17})\.html' [^|]*\|<a class='btn btn-primary' href='\1\.doc'>Download Document</a>$");
            // The markup is passed as the failure message, to show what came back.
            Assert.True(m.Success, markup);
            return (Http.GetStringAsync(m.Groups[1].Value + ".html").Result, Http.GetStringAsync(m.Groups[1].Value + ".doc").Result);
        }

        /// <summary>The numbered rows of a part of the .html: "number text".</summary>
        static string[] Rows(string part) => Regex.Matches(part, @"'Arial';"">(\d+)</span></p>\n</td>\n<td[^>]*><div class=""para"">([^<]*)")
            .Select(m => m.Groups[1].Value + " " + m.Groups[2].Value).ToArray();

        [Fact]
        public void PaperShowsOrganisationExamSetCourseAndSectionsWithNumberedQuestionsAndChoices()
        {
            var (html, doc) = Generate("N");
            // SetNo 2 is printed as "Set - B"; the last text shows Q3's choices lettered (A) and
            // (B).
            foreach (var text in new[] { "Green Hill School", "Mid term", "Paper - 1, Set - B", "Courses  -  B.Sc", "45 Minutes", "Q3<br /><b>(A)</b> one3<br /><b>(B)</b> two3</div>" })
                Assert.Contains(text, html);
            // parts[0] is everything before the Part B heading, including the Part A rows, and
            // parts[1] holds the Part B rows.
            var parts = html.Split("<b>Part B</b>");
            var a = Rows(parts[0]).Select(r => r.Split(' ')).ToArray();
            Assert.Equal(new[] { "1", "2" }, a.Select(r => r[0]));
            // The order of Q1 and Q2 within Part A is not fixed, so the texts are sorted before
            // comparing.
            Assert.Equal(new[] { "Q1", "Q2" }, a.Select(r => r[1]).OrderBy(q => q));
            // Numbering restarts at 1 in Part B.
            Assert.Equal(new[] { "1 Q3" }, Rows(parts[1]));
            Assert.DoesNotContain("page-break", html);
            Assert.DoesNotContain("Answers", html);
            Assert.Contains("<meta name=\"ProgId\" content=\"Word.Document\">", doc);
        }

        [Fact]
        public void AnswerKeyFollowsAPageBreakNumberedAsThePaper()
        {
            var (html, _) = Generate("Y");
            // The answer key follows the only page break, so splitting gives exactly the paper and
            // the key.
            var halves = html.Split("<br style=\"page-break-before:always\">");
            Assert.Equal(2, halves.Length);
            Assert.Contains("Answers", halves[1]);
            var paper = halves[0].Split("<b>Part B</b>");
            var key = halves[1].Split("<b>Part B</b>");
            for (int i = 0; i < 2; i++)
                Assert.Equal(Rows(paper[i]).Select(r => r.Replace(" Q", " two")), Rows(key[i]));
            Assert.Equal(new[] { "1", "2" }, Rows(key[0]).Select(r => r[..1]));
            Assert.Equal(new[] { "1 two3" }, Rows(key[1]));
        }
    }
}
