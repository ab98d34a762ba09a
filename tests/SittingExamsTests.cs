/*
 * Tests exams sat by registered students. An exam over a criteria's questions appears in the
 * student's to-be-written list and is answered through Insert_ExamResult. It then moves to the
 * written list and shows up in the counts of getTestView and in getReView. Both tests start from
 * Bank.New and register students with RegistrationTests.Register. The second test also checks that
 * results stay with their own student and exam, and that exams without a date or time are still
 * listed.
 */
using System;
using System.Linq;
using Xunit;

namespace Tests
{
    public class SittingExamsTests
    {
        [Fact]
        public void StudentSitsAnExamAndReviewsTheCounts()
        {
            var b = Bank.New();
            // Bank.Add stores every question with answer "A".
            int[] q = b.Add(b.C1, "a", "b", "c");
            // exam_result also holds the online exams' answers, under ids of their own kind: this exam's id is kept clear of theirs
            Soap.Sql("torrarel_questions", "select setval('exam_master_exam_id_seq', greatest(nextval('exam_master_exam_id_seq'), 1000000))");
            Assert.Equal(1, Soap.Call("Insert_Exam_Master", ("InsertRecord", PracticeExamsTests.Exam(b, "Weekly", b.C1.ToString(), "3"))).Int());
            int reg = RegistrationTests.Register(b.Org, "Ravi");
            var toWrite = Soap.Call("getExamListTobeWritten", ("studentid", reg), ("categoryid", b.Org), ("courseid", b.Org), ("testType", "Weekly"));
            int exam = toWrite.Items().Single().I("exam_id");
            // The exam holds the three questions of C1; their order is not fixed, so the ids are
            // sorted.
            Assert.Equal(q, Soap.Call("getExamsQuestionsOnly", ("examid", exam), ("status", "Y")).Items().Select(x => x.I("QId")).OrderBy(x => x));

            // right, wrong, unanswered
            Assert.Equal(1, Soap.Call("Insert_ExamResult", ("InsertRecord", new { QIds = string.Join(",", q), Reg_no = reg,
                ans_givens = "A,B,", ans_times = "2024-06-01 10:01:00,2024-06-01 10:02:00,2024-06-01 10:03:00", exam_id = exam, ordernos = "1,2,3" })).Int());
            // Once answered, the exam leaves the to-be-written list and appears in the written
            // list.
            Assert.Empty(Soap.Call("getExamListTobeWritten", ("studentid", reg), ("categoryid", b.Org), ("courseid", b.Org), ("testType", "Weekly")).Items());
            Assert.Equal(exam, Soap.Call("getExamListWritten", ("studentid", reg), ("categoryid", b.Org), ("courseid", b.Org), ("testType", "Weekly")).Items().Single().I("exam_id"));

            var view = Soap.Call("getTestView", ("studentid", reg)).Items().Single();
            // Of the three questions, only "A" matches the stored answer and one is blank; the
            // wrong answer counts as neither right nor null.
            Assert.Equal((3, 1, 1, "Weekly test", "Weekly"), (view.I("totalqs"), view.I("rightans"), view.I("nullans"), view.V("exam_name"), view.V("testType")));
            var review = Soap.Call("getReView", ("examid", exam), ("studentid", reg)).Items();
            // The unanswered question comes back with a null ans_given next to its answer "A".
            Assert.Equal(new[] { (q[0], "A", "A"), (q[1], "B", "A"), (q[2], null, "A") }, review.Select(r => (r.I("QId"), r.V("ans_given"), r.V("answer"))));
            // Only q[0] was answered correctly.
            Assert.Equal(new[] { q[0] }, Soap.Call("getQuestionsAnsweredCorrect", ("criteriaids", b.C1.ToString()), ("regno", reg)).Items().Select(x => x.I("QId")));
        }

        [Fact]
        public void CountsAndReviewKeepToTheStudentAndTheExamAndUndatedExamsAreListed()
        {
            var b = Bank.New();
            int[] q = b.Add(b.C1, "a", "b", "c");
            Soap.Sql("torrarel_questions", "select setval('exam_master_exam_id_seq', greatest(nextval('exam_master_exam_id_seq'), 1000000))");
            (string, object)[] Of(int reg, string type) => new (string, object)[] { ("studentid", reg), ("categoryid", b.Org), ("courseid", b.Org), ("testType", type) };
            int ravi = RegistrationTests.Register(b.Org, "Ravi"), mala = RegistrationTests.Register(b.Org, "Mala");
            int Exam(string type)
            {
                Soap.Call("Insert_Exam_Master", ("InsertRecord", PracticeExamsTests.Exam(b, type, b.C1.ToString(), "3")));
                // Single holds because each test type gets only one exam here.
                return Soap.Call("getExamListTobeWritten", Of(ravi, type)).Items().Single().I("exam_id");
            }
            // Two exams over the same questions, which differ only in their test type.
            int weekly = Exam("Weekly"), open = Exam("Open");
            // an exam with no date and no time, and one with a date but no time
            Soap.Sql("torrarel_questions", "update exam_master set exam_date = null, start_time = null where exam_id = $1", open);
            Soap.Sql("torrarel_questions", "update exam_master set start_time = null where exam_id = $1", weekly);
            // An exam with no date is listed with an empty date string.
            Assert.Equal("", Soap.Call("getExamListTobeWritten", Of(ravi, "Open")).Items().Single().V("string_exam_date"));
            // The Weekly exam kept its date, so a range of today finds it.
            Assert.Equal(weekly, Soap.Call("getExamsList", ("orgid", b.Org), ("status", "Y"), ("testType", "Weekly"), ("fromdt", DateTime.Today),
                ("todt", DateTime.Today), ("catid", b.Org), ("courseid", b.Org)).Items().Single().I("exam_id"));

            void Answer(int reg, int exam, string answers) => Soap.Call("Insert_ExamResult", ("InsertRecord", new { QIds = string.Join(",", q), Reg_no = reg,
                ans_givens = answers, ans_times = "", exam_id = exam, ordernos = "1,2,3" }));
            // Ravi on Weekly: right, wrong, blank. On Open: all wrong. Mala on Weekly: right,
            // right, blank.
            Answer(ravi, weekly, "A,B,");
            Answer(ravi, open, "B,B,B");
            Answer(mala, weekly, "A,A,");
            Assert.Equal("", Soap.Call("getExamListWritten", Of(ravi, "Open")).Items().Single().V("string_start_time"));
            // Ravi's counts ignore Mala's answers: Weekly gives (3, 1, 1). Open gives (3, 0, 0)
            // because nothing was right or blank.
            Assert.Equal(new[] { (weekly, 3, 1, 1), (open, 3, 0, 0) }, Soap.Call("getTestView", ("studentid", ravi)).Items()
                .Select(v => (v.I("exam_id"), v.I("totalqs"), v.I("rightans"), v.I("nullans"))).OrderBy(v => v.Item1));
            // The review is Ravi's own Weekly answers, not those from Open or from Mala.
            Assert.Equal(new[] { "A", "B", null }, Soap.Call("getReView", ("examid", weekly), ("studentid", ravi)).Items().Select(r => r.V("ans_given")));
        }
    }
}
