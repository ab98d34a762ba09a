/*
 * Tests an online exam from the student's side. Online.Bank wraps Papers.Bank with a passage on Q1
 * and flags the question type as MCQ. The test creates an exam assigned to the student with a
 * fixed question order. It then follows the attendance status as the paper is read and answers are
 * saved, checks which answers are right, and reads the paper again in review mode.
 */
using System;
using System.Linq;
using Xunit;

namespace Tests
{
    /// <summary>The bank of the document, online exam and self test tests: the papers' bank (Papers.Bank) with Q1 on the passage "Read this" and its question type flagged MCQ;
    /// the organisation's id is also the student id.</summary>
    static class Online
    {
        public static (int Org, int Hc, int Course, int[] Qs) Bank(int n)
        {
            var b = Papers.Bank(n, "Read this");
            // The MCQ flag is set straight in the questionType table.
            Soap.Sql("torrarel_questions", "update questionType set isMCQ = 'Y' where qtype_id = $1", b.QType);
            return (b.Org, b.Hc, b.Course, b.Qs);
        }
    }

    public class OnlineExamsTests
    {
        [Fact]
        public void StudentFindsTakesAnswersAndReviewsAnAssignedExam()
        {
            var b = Online.Bank(3);
            int student = b.Org;
            int[] order = { b.Qs[2], b.Qs[0], b.Qs[1] };
            // The questions are ordered q3, q1, q2. student_ids ends with a comma. Here the insert
            // answers the new exam id.
            int exam = Soap.Call("Insert_e_Exam_Master", ("InsertRecord", new { OrgId = b.Org, duration_min = (short)20, exam_date_type = "A", exam_for_courseId = 5,
                exam_name = "Quiz", exam_type = "O", qids = string.Join(",", order), status = "Y", student_ids = student + "," })).Int();
            // assigned to the student, though for another course
            string Attended() => Soap.Call("get_e_ExamsListforStudent", ("orgid", b.Org), ("courseid", 7), ("studentID", student)).Items().Single(e => e.I("exam_id") == exam).V("isExamAttended");
            // Before the paper is read, the status is "tobe", even though the list asks for course
            // 7 while the exam targets course 5.
            Assert.Equal("tobe", Attended());

            var paper = Soap.Call("get_e_ExamPaper", ("examid", exam), ("studentID", student), ("orgid", b.Org), ("isReview", false)).Items();
            // sno follows the qids order from 1 to 3. Outside review mode, answer and explanation
            // come back empty.
            Assert.Equal(order.Select((q, i) => (q, i + 1, "", "")), paper.Select(q => (q.I("Question_ID"), q.I("sno"), q.V("answer"), q.V("answer_explanation"))));
            // paper[1] is Qs[0], the bank question that sits on the passage.
            Assert.Equal("Read this", paper[1].V("reference_description"));
            // Reading the paper alone moves the status to "Partly".
            Assert.Equal("Partly", Attended());

            // answers sent again replace the earlier ones
            object Result(string answers) => new { QIds = string.Join(",", order), Reg_no = student, ans_givens = answers, exam_id = exam };
            // Answers are matched to QIds by position.
            Assert.Equal(1, Soap.Call("Insert_E_ExamResult", ("InsertRecord", Result("A,A,A"))).Int());
            // In "B,A," the third answer is empty, and get_exam_answerGiven reads it back as null.
            Assert.Equal(1, Soap.Call("Insert_E_ExamResult", ("InsertRecord", Result("B,A,"))).Int());
            Assert.Equal(new[] { (order[0], "B"), (order[1], "A"), (order[2], null) }, Soap.Call("get_exam_answerGiven", ("examid", exam), ("studentid", student))
                .Items().Select(r => (r.I("QId"), r.V("ans_given"))).OrderBy(r => Array.IndexOf(order, r.Item1)));
            // The review below shows every key as "B", so only order[0], answered B, counts as
            // right.
            Assert.Equal(new[] { order[0] }, Soap.Call("get_RightAnsweredQuestions", ("studentID", student)).Items().Select(q => q.I("Question_ID")));
            // Saved answers move the status to "Present".
            Assert.Equal("Present", Attended());

            var review = Soap.Call("get_e_ExamPaper", ("examid", exam), ("studentID", student), ("orgid", b.Org), ("isReview", true)).Items();
            // In review mode each question shows its key, its explanation and the given answer,
            // where the unanswered third question reads as "".
            Assert.Equal(new[] { ("B", "why3", "B"), ("B", "why1", "A"), ("B", "why2", "") }, review.Select(q => (q.V("answer"), q.V("answer_explanation"), q.V("answergiven"))));
        }
    }
}
