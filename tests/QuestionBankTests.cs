/*
 * Tests the question bank: adding questions under a title, listing, searching, reading and
 * deleting them. NewTitle creates a question type, writes a group row by direct SQL and makes a
 * title in that group. Put inserts a question under that title, or modifies one when given a
 * non-zero id. Each test uses its own org, and the search words carry the org id, so tests do not
 * find each other's questions.
 */
using System;
using System.Linq;
using Xunit;

namespace Tests
{
    public class QuestionBankTests
    {
        /// <summary>
        /// Database name passed to Soap.Sql for the rows written directly.
        /// </summary>
        const string Db = "torrarel_questions";

        /// <summary>A question type and a title in a group of the organisation: (qtype_id, Title_Id).</summary>
        public static (int, int) NewTitle(int org)
        {
            Soap.Call("Insert_questionType", ("InsertRecord", new { OrgId = org, orderno = 1, status = "Y", qtype_description = "MCQ" }));
            // The group row is inserted by SQL, and the id returned by RETURNING becomes the
            // title's subject_Id.
            int group = (int)Soap.Sql(Db, "insert into e_question_Group_categories (QG_description, OrgId) values ('Physics', $1) returning Qgroup_Id", org);
            // The type just inserted is the org's only one, so item 0 of the list is it.
            // Insert_Title returns the new Title_Id.
            return (Soap.Call("getquestionTypeList", ("orgid", org)).Items()[0].I("qtype_id"), Soap.Call("Insert_Title", ("InsertRecord",
                new { DOC = DateTime.Now, OrgId = org, Title = "Optics " + org, User_ID = 1, subject_Id = group })).Int());
        }

        /// <summary>
        /// Question_ID 0 adds a question; an existing id modifies it, as the second test shows.
        /// isTitle "N" keeps the question out of the title's list.
        /// </summary>
        public static int Put(int id, int org, (int QType, int Title) t, string text, string isTitle = "Y", int reference = 0) =>
            Soap.Call("Insert_e_questions", ("InsertRecord", new { OrgId = org, Question_ID = id, Reference_id = reference, Title_ID = t.Title,
                User_ID = 1, answer = "B", answer_explanation = "why", answer_type = "S", choice_two = "two", isTitle, qtype_id = t.QType, question = text })).Int();

        /// <summary>
        /// The question texts of a title, in the order the service returns them.
        /// </summary>
        static string[] Texts(int title) => Soap.Call("getTitleQuestions", ("Title_Id", title)).Items().Select(q => q.V("question")).ToArray();

        [Fact]
        public void QuestionsAreAddedFoundAndDeleted()
        {
            int org = Soap.NewOrg();
            var t = NewTitle(org);
            // A reference content row made by SQL, attached only to the first question.
            int reference = (int)Soap.Sql(Db, "insert into e_reference_content (Reference_name, Description, OrgId) values ('Passage', 'Read', $1) returning Reference_id", org);
            // Unique per org, so searchQuestions matches only this test's two questions.
            string word = "lens" + org;
            Assert.Equal(1, Put(0, org, t, "A " + word + "?", reference: reference));
            Assert.Equal(1, Put(0, org, t, "B " + word));
            Assert.Equal(new[] { "A " + word + "?", "B " + word }, Texts(t.Item2));

            var found = Soap.Call("searchQuestions", ("Question", word)).Items();
            Assert.Equal(2, found.Length);
            // The search rows reuse member names for other values: answer_type carries the title,
            // answer the group description and Criteria_Id the title id.
            Assert.All(found, q => Assert.Equal(("Optics " + org, "Physics", t.Item2), (q.V("answer_type"), q.V("answer"), q.I("Criteria_Id"))));
            int first = found.Single(q => q.V("question").StartsWith("A")).I("Question_ID");

            var one = Soap.Call("get_e_QuestionById", ("Question_ID", first));
            // choice_six was never set and comes back as empty text, not nil.
            Assert.Equal(("two", "", "B", t.Item1), (one.V("choice_two"), one.V("choice_six"), one.V("answer"), one.I("qtype_id")));
            Assert.Equal(("Passage", "Read"), Soap.Call("get_e_reference_content", ("orgid", org)).Items().Select(r => (r.V("Reference_name"), r.V("Description"))).Single());

            Assert.Equal(1, Soap.Call("Delete_e_questions", ("Question_ID", first), ("Criteria_Id", 0), ("OrgId", org)).Int());
            // Once deleted, the lookup returns an element with no question, which V reads as null.
            Assert.Null(Soap.Call("get_e_QuestionById", ("Question_ID", first)).V("question"));
            Assert.Equal(new[] { "B " + word }, Texts(t.Item2));
        }

        [Fact]
        public void InsertModifiesAGivenQuestionAndKeepsNonTitleQuestionsApart()
        {
            int org = Soap.NewOrg();
            var t = NewTitle(org);
            Put(0, org, t, "Old");
            // Single fails unless the title holds exactly the one question just added.
            int id = Soap.Call("getTitleQuestions", ("Title_Id", t.Item2)).Items().Single().I("Question_ID");
            Assert.Equal(1, Put(id, org, t, "New"));
            Assert.Equal(1, Put(0, org, t, "Apart " + org, "N"));
            // The modify kept the same id with the new text, and the isTitle "N" question stays
            // out of the title's list.
            Assert.Equal((id, "New"), Soap.Call("getTitleQuestions", ("Title_Id", t.Item2)).Items().Select(q => (q.I("Question_ID"), q.V("question"))).Single());
            // The question kept apart from the title is still found by search.
            Assert.Single(Soap.Call("searchQuestions", ("Question", "Apart " + org)).Items());
        }
    }
}
