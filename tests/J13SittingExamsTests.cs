using System.Linq;
using Xunit;

namespace Tests
{
    public class J13SittingExamsTests
    {
        [Fact]
        public void StudentSitsAnExamAndReviewsTheCounts()
        {
            var b = Bank.New();
            int[] q = b.Add(b.C1, "a", "b", "c");
            // exam_result also holds the online exams' answers, and getTestView counts an exam's answers by its id
            // alone: this exam's id is kept clear of theirs
            Soap.Sql("torrarel_questions", "select setval('exam_master_exam_id_seq', greatest(nextval('exam_master_exam_id_seq'), 1000000))");
            Assert.Equal(1, Soap.Call("Insert_Exam_Master", ("InsertRecord", J10PracticeExamsTests.Exam(b, "Weekly", b.C1.ToString(), "3"))).Int());
            int reg = J12RegistrationTests.Register(b.Org, "Ravi");
            var toWrite = Soap.Call("getExamListTobeWritten", ("studentid", reg), ("categoryid", b.Org), ("courseid", b.Org), ("testType", "Weekly"));
            int exam = toWrite.Items().Single().I("exam_id");
            Assert.Equal(q, Soap.Call("getExamsQuestionsOnly", ("examid", exam), ("status", "Y")).Items().Select(x => x.I("QId")).OrderBy(x => x));

            // right, wrong, unanswered
            Assert.Equal(1, Soap.Call("Insert_ExamResult", ("InsertRecord", new { QIds = string.Join(",", q), Reg_no = reg,
                ans_givens = "A,B,", ans_times = "2024-06-01 10:01:00,2024-06-01 10:02:00,2024-06-01 10:03:00", exam_id = exam, ordernos = "1,2,3" })).Int());
            Assert.Empty(Soap.Call("getExamListTobeWritten", ("studentid", reg), ("categoryid", b.Org), ("courseid", b.Org), ("testType", "Weekly")).Items());
            Assert.Equal(exam, Soap.Call("getExamListWritten", ("studentid", reg), ("categoryid", b.Org), ("courseid", b.Org), ("testType", "Weekly")).Items().Single().I("exam_id"));

            var view = Soap.Call("getTestView", ("studentid", reg)).Items().Single();
            Assert.Equal((3, 1, 1, "Weekly test", "Weekly"), (view.I("totalqs"), view.I("rightans"), view.I("nullans"), view.V("exam_name"), view.V("testType")));
            var review = Soap.Call("getReView", ("examid", exam), ("studentid", reg)).Items();
            Assert.Equal(new[] { (q[0], "A", "A"), (q[1], "B", "A"), (q[2], null, "A") }, review.Select(r => (r.I("QId"), r.V("ans_given"), r.V("answer"))));
            Assert.Equal(new[] { q[0] }, Soap.Call("getQuestionsAnsweredCorrect", ("criteriaids", b.C1.ToString()), ("regno", reg)).Items().Select(x => x.I("QId")));
        }
    }
}
