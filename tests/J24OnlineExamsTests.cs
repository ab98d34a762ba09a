using System;
using System.Linq;
using Xunit;

namespace Tests
{
    /// <summary>The J23-J25 bank: an organisation (its id is also the student id) with an MCQ type and questions "Qi", choices "onei", "twoi",
    /// answer "B", explanation "whyi", Q1 on the passage "Read this", all under the course B.Sc of its hierarchy Courses.</summary>
    static class Online
    {
        public static (int Org, int Hc, int Course, int[] Qs) Bank(int n)
        {
            int org = Soap.NewOrg();
            const string db = "torrarel_questions";
            int reference = (int)Soap.Sql(db, "insert into e_reference_content (Reference_name, Description, OrgId) values ('P', 'Read this', $1) returning Reference_id", org);
            Soap.Call("Insert_questionType", ("InsertRecord", new { OrgId = org, orderno = 1, status = "Y", qtype_description = "MCQ" }));
            int qtype = Soap.Call("getquestionTypeList", ("orgid", org)).Items().Single().I("qtype_id");
            Soap.Sql(db, "update questionType set isMCQ = 'Y' where qtype_id = $1", qtype);
            int group = (int)Soap.Sql(db, "insert into e_question_Group_categories (QG_description, OrgId) values ('G', $1) returning Qgroup_Id", org);
            int title = Soap.Call("Insert_Title", ("InsertRecord", new { DOC = DateTime.Now, OrgId = org, Title = "T" + org, User_ID = 1, subject_Id = group })).Int();
            for (int i = 1; i <= n; i++)
                Soap.Call("Insert_e_questions", ("InsertRecord", new { OrgId = org, Reference_id = i == 1 ? reference : 0, Title_ID = title, answer = "B",
                    answer_explanation = "why" + i, choice_one = "one" + i, choice_two = "two" + i, isTitle = "Y", qtype_id = qtype, question = "Q" + i }));
            int[] qs = Soap.Call("getTitleQuestions", ("Title_Id", title)).Items().OrderBy(q => q.V("question")).Select(q => q.I("Question_ID")).ToArray();
            Soap.Call("Insert_HierarchyCategory", ("InsertRecord", new { HC_Name = "Courses", HC_Names = "Course", HC_Nos = "1", OrgId = org, no_of_levels = (short)1 }));
            int hc = Soap.Call("getHierarchyCategory", ("org", org)).Items().Single().I("HierarchyCategory");
            Soap.Call("Insert_HierarchyItems", ("InsertRecord", new { HC_No = 1, HierarchyCategory = hc, Item_Id_inner = 0, Item_Name = "B.Sc" }));
            int course = Soap.Call("getHierarchyItems", ("HierarchyCategory", hc)).Items().Single().I("Item_ID");
            string zeros = string.Join(",", qs.Select(q => 0));
            Soap.Call("Insert_Questions_Hierarchywise", ("InsertRecord", new { Group_ids = zeros, HNo1_Item_ID = course, OrgId = org, Question_IDs = string.Join(",", qs), priority_ids = zeros }));
            return (org, hc, course, qs);
        }
    }

    public class J24OnlineExamsTests
    {
        [Fact]
        public void StudentFindsTakesAnswersAndReviewsAnAssignedExam()
        {
            var b = Online.Bank(3);
            int student = b.Org;
            int[] order = { b.Qs[2], b.Qs[0], b.Qs[1] };
            int exam = Soap.Call("Insert_e_Exam_Master", ("InsertRecord", new { OrgId = b.Org, duration_min = (short)20, exam_date_type = "A", exam_for_courseId = 5,
                exam_name = "Quiz", exam_type = "O", qids = string.Join(",", order), status = "Y", student_ids = student + "," })).Int();
            // assigned to the student, though for another course
            string Attended() => Soap.Call("get_e_ExamsListforStudent", ("orgid", b.Org), ("courseid", 7), ("studentID", student)).Items().Single(e => e.I("exam_id") == exam).V("isExamAttended");
            Assert.Equal("tobe", Attended());

            var paper = Soap.Call("get_e_ExamPaper", ("examid", exam), ("studentID", student), ("orgid", b.Org), ("isReview", false)).Items();
            Assert.Equal(order.Select((q, i) => (q, i + 1, "", "")), paper.Select(q => (q.I("Question_ID"), q.I("sno"), q.V("answer"), q.V("answer_explanation"))));
            Assert.Equal("Read this", paper[1].V("reference_description"));
            Assert.Equal("Partly", Attended());

            // answers sent again replace the earlier ones
            object Result(string answers) => new { QIds = string.Join(",", order), Reg_no = student, ans_givens = answers, exam_id = exam };
            Assert.Equal(1, Soap.Call("Insert_E_ExamResult", ("InsertRecord", Result("A,A,A"))).Int());
            Assert.Equal(1, Soap.Call("Insert_E_ExamResult", ("InsertRecord", Result("B,A,"))).Int());
            Assert.Equal(new[] { (order[0], "B"), (order[1], "A"), (order[2], null) }, Soap.Call("get_exam_answerGiven", ("examid", exam), ("studentid", student))
                .Items().Select(r => (r.I("QId"), r.V("ans_given"))).OrderBy(r => Array.IndexOf(order, r.Item1)));
            Assert.Equal(new[] { order[0] }, Soap.Call("get_RightAnsweredQuestions", ("studentID", student)).Items().Select(q => q.I("Question_ID")));
            Assert.Equal("Present", Attended());

            var review = Soap.Call("get_e_ExamPaper", ("examid", exam), ("studentID", student), ("orgid", b.Org), ("isReview", true)).Items();
            Assert.Equal(new[] { ("B", "why3"), ("B", "why1"), ("B", "why2") }, review.Select(q => (q.V("answer"), q.V("answer_explanation"))));
        }
    }
}
