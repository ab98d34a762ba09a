/*
 * Tests practice exams drawn from a question bank. In a manual exam, a count of questions is drawn
 * at random from each listed criteria. The drawn questions are then added, swapped and removed one
 * at a time, and the exam is renamed. An auto exam draws the counts its blueprint gives. Range and
 * Drawn read an exam's questions for today's date, per criteria.
 */
using System;
using System.Linq;
using Xunit;

namespace Tests
{
    public class PracticeExamsTests
    {
        /// <summary>
        /// criteriaids and reqs are comma lists paired by position. blueprint is used only by the
        /// auto exam. The organisation id also serves as category and class, matching catid and
        /// courseid in Range.
        /// </summary>
        internal static object Exam(Bank b, string type, string crits = null, string reqs = null, object blueprint = null) => new {
            IsExactDate = "N", IsExactTime = "N", OrgId = b.Org, Qseltype = "R", blueprint, category_id = b.Org, class_Id = b.Org,
            criteriaids = crits, duration_min = 30, exam_date = DateTime.Today, exam_name = type + " test", reqs,
            start_time = DateTime.Today.AddHours(10), status = "Y", subjects = "Maths", testType = type };

        static (string, object)[] Range(Bank b, string type) => new (string, object)[] { ("orgid", b.Org), ("status", "Y"),
            ("testType", type), ("fromdt", DateTime.Today), ("todt", DateTime.Today), ("catid", b.Org), ("courseid", b.Org) };

        /// <summary>
        /// Keeps only the question ids drawn for one criteria and sorts them.
        /// </summary>
        static int[] Drawn(Bank b, string type, int crit) => Soap.Call("getExamsQuestions", Range(b, type)).Items()
            .Where(q => q.I("Criteria_Id") == crit).Select(q => q.I("QId")).OrderBy(x => x).ToArray();

        [Fact]
        public void ExamsAreDrawnFromTheBankListedAndEdited()
        {
            var b = Bank.New();
            int[] c1 = b.Add(b.C1, "a", "b", "c"), c2 = b.Add(b.C2, "d", "e");
            Soap.Sql("torrarel_questions", "insert into testTypes (testType, OrgId) values ('Weekly', $1)", b.Org);
            Assert.Equal("Weekly", Soap.Call("getTestTypes", ("org", b.Org)).Items().Single().V("testType"));

            // reqs "2,1" asks for 2 questions from C1, which has three, and 1 from C2, which has
            // two.
            Assert.Equal(1, Soap.Call("Insert_Exam_Master", ("InsertRecord", Exam(b, "Weekly", b.C1 + "," + b.C2, "2,1"))).Int());
            var exam = Soap.Call("getExamsList", Range(b, "Weekly")).Items().Single();
            Assert.Equal(("Weekly test", "R"), (exam.V("exam_name"), exam.V("Qseltype")));
            int[] one = Drawn(b, "Weekly", b.C1), two = Drawn(b, "Weekly", b.C2);
            Assert.Equal((2, 1), (one.Intersect(c1).Count(), two.Intersect(c2).Count()));

            // act_Qid names the drawn question that an update replaces; it stays 0 for an add or a
            // delete.
            object Trans(int qid, int crit, int actQ = 0) => new { CriteriaId = crit, QId = qid, act_CriteriaId = crit, act_Qid = actQ, exam_id = exam.I("exam_id") };
            // C2 holds two questions and one was drawn, so Except yields the other one, which is
            // added.
            Assert.Equal(1, Soap.Call("Add_Exam_Trans", ("InsertRecord", Trans(c2.Except(two).Single(), b.C2))).Int());
            // one[0] is replaced by the single C1 question that was not drawn.
            Assert.Equal(1, Soap.Call("Update_Exam_Trans", ("InsertRecord", Trans(c1.Except(one).Single(), b.C1, one[0]))).Int());
            Assert.Equal(1, Soap.Call("Delete_Exam_Trans", ("InsertRecord", Trans(one[1], b.C1))).Int());
            // After removing one[1], C1 holds only the replacement, and C2 holds both of its
            // questions.
            Assert.Equal(c1.Except(one).Concat(c2), Drawn(b, "Weekly", b.C1).Concat(Drawn(b, "Weekly", b.C2)));

            Assert.Equal(1, Soap.Call("Update_Exam_Master", ("InsertRecord", new { OrgId = b.Org, duration_min = 45,
                exam_date = DateTime.Today, exam_id = exam.I("exam_id"), exam_name = "Renamed", start_time = DateTime.Today, status = "Y" })).Int());
            exam = Soap.Call("getExamsList", Range(b, "Weekly")).Items().Single();
            Assert.Equal(("Renamed", 45), (exam.V("exam_name"), exam.I("duration_min")));
        }

        [Fact]
        public void AutoExamDrawsTheBlueprintsCountsFromTheBank()
        {
            var b = Bank.New();
            int[] c1 = b.Add(b.C1, "a", "b", "c"), c2 = b.Add(b.C2, "d", "e");
            // Each blueprint row asks for 2 questions of the bank's priority and type from one
            // criteria.
            var blueprint = new[] { b.C1, b.C2 }.Select(c => new { __type = "criteria_master", Criteria_Id = c, priority_id = b.P, qtype_id = b.T, req = 2 });
            Assert.Equal(1, Soap.Call("Insert_Exam_Master_Auto", ("InsertRecord", Exam(b, "Auto", blueprint: blueprint.ToArray()))).Int());
            Assert.Equal(2, Drawn(b, "Auto", b.C1).Intersect(c1).Count());
            // C2 has exactly two questions, so a request for 2 draws both of them.
            Assert.Equal(c2, Drawn(b, "Auto", b.C2));
        }
    }
}
