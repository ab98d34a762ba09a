/*
 * Exercises the practice-question operations of the service end to end through Soap.Call, each
 * test on an organisation of its own. Bank.New sets up a priority, a question type and two
 * criteria in that organisation and reads their ids back. The record's helpers then build question
 * payloads and list a criteria's questions. The first test takes one set of questions through add,
 * list, update, move and delete. The second covers the insert and move operations that take five
 * ids in place of a criteria id.
 */
using System.Linq;
using System.Xml.Linq;
using Xunit;

namespace Tests
{
    /// <summary>An org with a priority, a question type and two criteria (category and course = org, subject = -org).</summary>
    public record Bank(int Org, int P, int T, int C1, int C2, int Chapter, int Topic)
    {
        public static Bank New()
        {
            // The org id is reused as the criteria's category and class id, and its negation as
            // the subject id, so these criteria match only this bank.
            int o = Soap.NewOrg();
            Soap.Call("Insert_priority", ("InsertRecord", new { OrgId = o, status = "Y", priority_description = "Easy" }));
            Soap.Call("Insert_questionType", ("InsertRecord", new { OrgId = o, status = "Y", qtype_description = "MCQ" }));
            // Two criteria rows with orderno 1 and 2; C1 and C2 are taken from positions 0 and 1
            // of the chapters list below.
            foreach (int n in new[] { 1, 2 })
                Soap.Call("Insert_Criteria", ("InsertRecord", new { OrgId = o, Topicorderno = n, category_id = o,
                    chapter_description = "C", class_Id = o, orderno = n, status = "Y", subject_Id = -o, topic_description = "T" }));
            var c = Soap.Call("getChaptersList", ("category_id", o), ("class_Id", o), ("subject_Id", -o), ("orgid", o), ("status", "Y")).Items();
            // Only one priority and one question type were inserted into this new org, so item 0
            // of each list is the one just made.
            return new Bank(o, Soap.Call("getpriorityList", ("orgid", o)).Items()[0].I("priority_id"),
                Soap.Call("getquestionTypeList", ("orgid", o)).Items()[0].I("qtype_id"),
                c[0].I("Criteria_Id"), c[1].I("Criteria_Id"), c[0].I("chapter_id"), c[0].I("topic_id"));
        }

        /// <summary>
        /// Members are written by name in ordinal order, as Soap.Call requires: capitals sort
        /// before lower case. QId 0 stands for a new question; from is the source criteria of a
        /// move.
        /// </summary>
        public object Q(int crit, string text, int qid = 0, int from = 0) => new { Criteria_Id = crit, FromCriteria_Id = from,
            OrgId = Org, priority_id = P, qtype_id = T, QId = qid, answer = "A", question = text };

        /// <summary>Adds questions (answer "A") to a criteria; returns the criteria's QIds.</summary>
        public int[] Add(int crit, params string[] texts)
        {
            // Each insert must report 1. Ids then reads the whole criteria back, so the result
            // also holds any questions already in it.
            foreach (var t in texts) Assert.Equal(1, Soap.Call("Insert_practice_questions", ("InsertRecord", Q(crit, t))).Int());
            return Ids(crit);
        }

        public XElement[] Of(int crit) => Soap.Call("getQuestions", ("criteria_id", crit), ("orgid", Org)).Items();
        public int[] Ids(int crit) => Of(crit).Select(q => q.I("QId")).ToArray();
    }

    public class PracticeQuestionsTests
    {
        [Fact]
        public void QuestionsAreAddedListedChangedMovedAndDeleted()
        {
            var b = Bank.New();
            int[] q = b.Add(b.C1, "one", "two");
            Assert.Equal(new[] { "one", "two" }, b.Of(b.C1).Select(x => x.V("question")));
            // C2 is still empty here, so listing both criteria, comma-joined, gives exactly the
            // two QIds added to C1.
            Assert.Equal(q, Soap.Call("getALLQuestions", ("criteriaids", b.C1 + "," + b.C2), ("orgid", b.Org)).Items().Select(x => x.I("QId")));
            // Priority and type ids of 0 are sent as filters; the rows come back with the priority
            // and type descriptions joined in.
            var all = Soap.Call("getALLQs", ("criteriaid", b.C1), ("priorityid", 0), ("qtypeid", 0), ("orgid", b.Org)).Items();
            Assert.Equal(("Easy", "MCQ"), (all[0].V("priority_description"), all[0].V("qtype_description")));

            // Update reuses Q with the existing QId and changes only the text.
            Assert.Equal(1, Soap.Call("Update_practice_questions", ("InsertRecord", b.Q(b.C1, "ONE", q[0]))).Int());
            var one = Soap.Call("getQuestionsById", ("criteria_id", b.C1), ("QId", q[0]));
            Assert.Equal(("ONE", b.P), (one.V("question"), one.I("priority_id")));
            // The target C2 goes in Criteria_Id and the source C1 in FromCriteria_Id; the null
            // text is sent as xsi:nil.
            Assert.Equal(1, Soap.Call("Move_practice_questions", ("InsertRecord", b.Q(b.C2, null, q[0], b.C1))).Int());
            // After the move, C1 holds only q[1] and C2 holds q[0], so the concatenation reads {
            // q[1], q[0] }.
            Assert.Equal(new[] { q[1], q[0] }, b.Ids(b.C1).Concat(b.Ids(b.C2)));
            Assert.Equal(1, Soap.Call("Delete_practice_questions", ("InsertRecord", b.Q(b.C1, null, q[1]))).Int());
            // With the real priority and type ids as filters, C1 is empty once q[1] is deleted.
            Assert.Empty(Soap.Call("getALLQs", ("criteriaid", b.C1), ("priorityid", b.P), ("qtypeid", b.T), ("orgid", b.Org)).Items());
        }

        [Fact]
        public void NoCriteriaInsertAndMoveGoToTheCriteriaOfFiveIdsMadeWhenMissing()
        {
            var b = Bank.New();
            // Names category, class, subject, chapter and topic in place of a criteria id. Subject
            // -Org-1 matches no criteria yet, while -Org matches C1 and C2.
            object Five(int subject, int qid = 0, int from = 0) => new { FromCriteria_Id = from, OrgId = b.Org, category_id = b.Org,
                chapter_id = b.Chapter, class_Id = b.Org, priority_id = b.P, qtype_id = b.T, subject_Id = subject, topic_id = b.Topic, QId = qid };
            // Two inserts with the same five ids. The test later expects both questions under one
            // criteria, so the second insert reuses the one the first created.
            Assert.Equal(1, Soap.Call("Insert_practice_questions_NoCriteria", ("InsertRecord", Five(-b.Org - 1))).Int());
            Assert.Equal(1, Soap.Call("Insert_practice_questions_NoCriteria", ("InsertRecord", Five(-b.Org - 1))).Int());
            // Finds the criteria that the inserts created for those five ids.
            int made = Soap.Call("getCriteriaID", ("category_id", b.Org), ("class_Id", b.Org), ("subject_Id", -b.Org - 1),
                ("chapter_id", b.Chapter), ("topic_id", b.Topic), ("orgid", b.Org), ("status", "Y")).Int();
            int[] q = b.Ids(made);
            Assert.Equal(2, q.Length);
            // to the five ids of C1, which exists
            Assert.Equal(1, Soap.Call("Move_practice_questions_No_criteria", ("InsertRecord", Five(-b.Org, q[0], made))).Int());
            // C1 was empty, so it now holds only q[0], and q[1] stays in the created criteria.
            Assert.Equal(new[] { q[0], q[1] }, b.Ids(b.C1).Concat(b.Ids(made)));
        }
    }
}
