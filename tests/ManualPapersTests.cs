/*
 * Tests manual question papers built from a four-question bank through the Papers helpers. The
 * test inserts an exam with two sections and three chosen questions, reads the sections and chosen
 * questions back, and modifies the paper by resending what it read plus one more question. It then
 * deletes one chosen question and one section. NewPaper and AllSetsHold are public and static, and
 * PaperRecordsTests reuses them.
 */
using System.Linq;
using Xunit;

namespace Tests
{
    public class ManualPapersTests
    {
        /// <summary>
        /// epse_id defaults to 0 for a newly chosen question. The modify below passes the epse_id
        /// read back for each question already chosen and 0 for the added one.
        /// </summary>
        static object Question(int q, int section, int epse = 0) =>
            new { __type = "e_Questions", Question_ID = q, answer = "B", choice_one = "one", epse_id = epse, section_Id = section };

        /// <summary>A manual paper of 2 papers and 2 sets: section 1 holds questions 1 and 2, section 2 question 3 (of 4).</summary>
        public static (int Org, int Exam, int[] Qs) NewPaper()
        {
            // Only three of the four bank questions are chosen, which leaves q[3] free to be added
            // by the modify.
            var b = Papers.Bank(4);
            Assert.Equal(1, Soap.Call("Insert_Question_Paper_Manual", ("InsertRecord", Papers.Exam(b.Org, "M", 2, 2)),
                ("PaperSections", new[] { Papers.Section(1, 2), Papers.Section(2, 1) }),
                ("PaperQuestions", new[] { Question(b.Qs[0], 1), Question(b.Qs[1], 1), Question(b.Qs[2], 2) })).Int());
            // The insert answers only 1, so the exam id is looked up by organisation and paper
            // type "M".
            return (b.Org, Papers.ExamId(b.Org, "M"), b.Qs);
        }

        /// <summary>Every set of both papers holds these (question, section) pairs.</summary>
        public static void AllSetsHold(int org, int exam, params (int, int)[] expected)
        {
            // Both sides are ordered, so the order of questions within a set does not matter;
            // every paper and set pair from 1 to 2 is checked.
            for (int p = 1; p <= 2; p++)
                for (int s = 1; s <= 2; s++)
                    Assert.Equal(expected.Order(), Papers.Set(org, exam, p, s, "M").Order());
        }

        [Fact]
        public void ManualPaperIsStoredModifiedWithANewQuestionInItsSecondSectionAndTrimmed()
        {
            var (org, exam, q) = NewPaper();
            AllSetsHold(org, exam, (q[0], 1), (q[1], 1), (q[2], 2));
            // the date, without a start time, is kept by the insert and the modify
            string Date() => Papers.List(org, "M").Single().V("string_exam_date");
            Assert.Equal("01/03/2030", Date());
            // another organisation does not see the paper
            int other = Soap.NewOrg();
            Assert.Empty(Soap.Call("get_e_Exam_Sections", ("OrgId", other), ("ExamId", exam)).Items());
            Assert.Empty(Soap.Call("get_e_Exam_Section_Questions", ("OrgId", other), ("ExamId", exam)).Items());
            Assert.Empty(Papers.Set(other, exam, 1, 1, "M"));
            var chosen = Soap.Call("get_e_Exam_Section_Questions", ("OrgId", org), ("ExamId", exam)).Items();
            // Each chosen question comes back with its section and its bank text, Q1 to Q3.
            Assert.Equal(new[] { (q[0], 1, "Q1"), (q[1], 1, "Q2"), (q[2], 2, "Q3") }, chosen.Select(c => (c.I("Question_ID"), c.I("section_Id"), c.V("question"))));

            // sections and chosen questions go back as read, with question 4 added to section 2
            var sections = Soap.Call("get_e_Exam_Sections", ("OrgId", org), ("ExamId", exam)).Items().OrderBy(s => s.I("section_Id")).ToArray();
            // The sections are resent under their read-back eps_id with a count of 2 each, and the
            // chosen questions under their epse_id, with q[3] appended to section 2.
            Assert.Equal(1, Soap.Call("Modify_Question_Paper_Manual", ("ModifyRecord", Papers.Exam(org, "M", 2, 2, exam)),
                ("PaperSections", sections.Select(s => Papers.Section(s.I("section_Id"), 2, s.I("eps_id"))).ToArray()),
                ("PaperQuestions", chosen.Select(c => Question(c.I("Question_ID"), c.I("section_Id"), c.I("epse_id"))).Append(Question(q[3], 2)).ToArray())).Int());
            AllSetsHold(org, exam, (q[0], 1), (q[1], 1), (q[2], 2), (q[3], 2));
            Assert.Equal("01/03/2030", Date());
            // Both sections now report 2 questions: section 2 holds q[2] and q[3].
            Assert.Equal(new[] { 2, 2 }, Soap.Call("get_e_Exam_Sections", ("OrgId", org), ("ExamId", exam)).Items().Select(s => s.I("no_q")));

            // chosen[1] is q[1] in section 1, and sections[1] is section 2, so after both deletes
            // only q[0] remains in every set.
            Assert.Equal(1, Soap.Call("Delete_e_Exam_Paper_Section_Question", ("epse_id", chosen[1].I("epse_id"))).Int());
            Assert.Equal(1, Soap.Call("Delete_e_Exam_Paper_Section", ("eps_id", sections[1].I("eps_id"))).Int());
            AllSetsHold(org, exam, (q[0], 1));
        }
    }
}
