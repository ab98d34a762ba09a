/*
 * Tests self tests. get_e_PrepareSelfTest draws questions for a student from a blueprint,
 * Insert_e_Self_Exam_Master stores the answers given, and get_e_SelfExamsReviewList summarises
 * them. Prepare sends a one-entry blueprint asking for noQs questions from one criteria, with
 * priority and type ids of 0.
 */
using System;
using System.Linq;
using Xunit;

namespace Tests
{
    public class SelfTestsTests
    {
        static System.Xml.Linq.XElement Prepare(int student, int org, int criteria, int noQs) => Soap.Call("get_e_PrepareSelfTest", ("studentID", student),
            ("bluePrint", new[] { new { __type = "QsFrom", No_of_Qs = noQs, TotalnoQs = 10, criteriaID = criteria, priority_id = 0, qtype_id = 0 } }), ("OrgId", org));

        [Fact]
        public void SelfTestIsDrawnStoredReviewedAndThenLeavesOutRightAnswers()
        {
            var b = Online.Bank(3);
            // The org id doubles as the student id.
            int student = b.Org;
            int criteria = Papers.Criteria(b.Org, b.Course);
            var drawn = Prepare(student, b.Org, criteria, 3).Items();
            // Asking for three from a bank of three draws all of them, in any order, so the ids
            // are sorted.
            Assert.Equal(b.Qs, drawn.Select(q => q.I("Question_ID")).OrderBy(q => q));
            // sno numbers the drawn questions from 1 in the order they were drawn.
            Assert.Equal(new[] { 1, 2, 3 }, drawn.Select(q => q.I("sno")));

            // Q1 and Q3 right, Q2 wrong
            string answers = string.Join(",", drawn.Select(q => q.V("question") == "Q2" ? "A" : q.V("answer")));
            int exam = Soap.Call("Insert_e_Self_Exam_Master", ("InsertRecord", new { OrgId = b.Org, ans_given = answers, exam_date = DateTime.Today.AddDays(-1), exam_name = "Self test",
                exam_type = "S", qids = string.Join(",", drawn.Select(q => q.I("Question_ID"))), status = "Y", student_id = student })).Int();
            Assert.True(exam > 0);
            // dated the day before, without a start time
            var listed = Soap.Call("get_e_SelfExamsReviewList", ("studentID", student), ("examFrom", DateTime.Today.AddDays(-1)), ("examTo", DateTime.Today)).Items().Single();
            // "2/3" is right answers over total, and "67" is 2 of 3 as a rounded percentage.
            Assert.Equal((exam, "Self test", "2/3", "67", DateTime.Today.AddDays(-1).ToString("dd/MM/yyyy")),
                (listed.I("exam_id"), listed.V("exam_name"), listed.V("qContents"), listed.V("negative_marks"), listed.V("string_exam_date")));
            // A date range that misses the exam day lists nothing.
            Assert.Empty(Soap.Call("get_e_SelfExamsReviewList", ("studentID", student), ("examFrom", new DateTime(2020, 1, 1)), ("examTo", new DateTime(2020, 2, 1))).Items());

            // After the stored test, asking for one question gives only b.Qs[1], the one answered
            // wrong.
            Assert.Equal(new[] { b.Qs[1] }, Prepare(student, b.Org, criteria, 1).Items().Select(q => q.I("Question_ID")));
        }

        [Fact]
        public void WeakChapterSelfTestTakesItsCountOnceWhateverTheQuestionsPriority()
        {
            var b = Online.Bank(3);
            int criteria = Papers.Criteria(b.Org, b.Course);
            // Sets all three questions of the course to one and the same priority id.
            Soap.Call("Insert_Questions_Hierarchywise_PriorityUpdate", ("InsertRecord", new { Group_ids = "0,0,0", HNo1_Item_ID = b.Course, OrgId = b.Org,
                Question_IDs = string.Join(",", b.Qs), priority_ids = "4,4,4" }));
            var drawn = Prepare(b.Org, b.Org, criteria, 2).Items().Select(q => q.I("Question_ID")).ToArray();
            // Two distinct questions are drawn, none of them twice.
            Assert.Equal((2, 2), (drawn.Length, drawn.Distinct().Count()));
        }

        [Fact]
        public void SelfTestIsNullWithoutAnMcqType()
        {
            int org = Soap.NewOrg();
            // The org's only question type is not MCQ.
            Soap.Call("Insert_questionType", ("InsertRecord", new { OrgId = org, orderno = 1, status = "Y", qtype_description = "Essay" }));
            var result = Prepare(org, org, 1, 1);
            // The result element is nil: its xsi:nil attribute reads "true".
            Assert.Equal("true", result.Attributes().Single(a => a.Name.LocalName == "nil").Value);
        }
    }
}
