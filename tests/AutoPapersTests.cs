/*
 * Exercises the question-paper SOAP operations end to end, each test against a new organisation.
 * Papers.Bank builds the fixture through SOAP calls plus a few direct SQL inserts into
 * torrarel_questions: a question type, a title with n questions, a one-level course hierarchy and
 * a link of every question to that course. Exams are then created from sections or blueprints, and
 * their listings, per-paper sets and prepared questions are read back and compared with the bank.
 * The other Papers helpers build request objects or wrap read operations, so all tests name exams,
 * sections and sets the same way.
 */
using System;
using System.Linq;
using Xunit;

namespace Tests
{
    /// <summary>Question papers' inputs and readings, shared by the tests of automatic and manual papers and their records.</summary>
    static class Papers
    {
        /// <summary>An organisation with a question type and n questions "Qi" (choices "onei", "twoi", answer "B", explanation "whyi"; Q1 on a
        /// passage, if given) placed under the course B.Sc of its own hierarchy Courses.</summary>
        public static (int Org, int QType, int Hc, int Course, int[] Qs, int Ref) Bank(int n, string passage = null)
        {
            int org = Soap.NewOrg();
            const string db = "torrarel_questions";
            // The passage is stored by direct SQL; with no passage the reference id stays 0, which
            // is also what every question but Q1 gets below.
            int reference = passage == null ? 0 : (int)Soap.Sql(db, "insert into e_reference_content (Reference_name, Description, OrgId) values ('P', $1, $2) returning Reference_id", passage, org);
            Soap.Call("Insert_questionType", ("InsertRecord", new { OrgId = org, orderno = 1, status = "Y", qtype_description = "MCQ" }));
            // Single holds because the organisation was just created and has only this one
            // question type.
            int qtype = Soap.Call("getquestionTypeList", ("orgid", org)).Items().Single().I("qtype_id");
            int group = (int)Soap.Sql(db, "insert into e_question_Group_categories (QG_description, OrgId) values ('G', $1) returning Qgroup_Id", org);
            int title = Soap.Call("Insert_Title", ("InsertRecord", new { DOC = DateTime.Now, OrgId = org, Title = "T" + org, User_ID = 1, subject_Id = group })).Int();
            for (int i = 1; i <= n; i++)
                Soap.Call("Insert_e_questions", ("InsertRecord", new { OrgId = org, Reference_id = i == 1 ? reference : 0, Title_ID = title,
                    answer = "B", answer_explanation = "why" + i, choice_one = "one" + i, choice_two = "two" + i, isTitle = "Y", qtype_id = qtype, question = "Q" + i }));
            // Sorting by question text puts Q1 first, so Qs[i] is the question "Q" + (i + 1); this
            // holds only while n is below 10, as "Q10" sorts before "Q2".
            int[] qs = Soap.Call("getTitleQuestions", ("Title_Id", title)).Items().OrderBy(q => q.V("question")).Select(q => q.I("Question_ID")).ToArray();
            Soap.Call("Insert_HierarchyCategory", ("InsertRecord", new { HC_Name = "Courses", HC_Names = "Course", HC_Nos = "1", OrgId = org, no_of_levels = (short)1 }));
            int hc = Soap.Call("getHierarchyCategory", ("org", org)).Items().Single().I("HierarchyCategory");
            Soap.Call("Insert_HierarchyItems", ("InsertRecord", new { HC_No = 1, HierarchyCategory = hc, Item_Id_inner = 0, Item_Name = "B.Sc" }));
            int course = Soap.Call("getHierarchyItems", ("HierarchyCategory", hc)).Items().Single().I("Item_ID");
            // One zero per question, e.g. "0,0,0" for three, so the group and priority lists have
            // as many entries as Question_IDs.
            string zeros = string.Join(",", qs.Select(q => 0));
            Soap.Call("Insert_Questions_Hierarchywise", ("InsertRecord", new { Group_ids = zeros, HNo1_Item_ID = course, OrgId = org, Question_IDs = string.Join(",", qs), priority_ids = zeros }));
            return (org, qtype, hc, course, qs, reference);
        }

        /// <summary>The criteria of the bank's course (made on first use).</summary>
        public static int Criteria(int org, int course) =>
            Soap.Call("getCriteriaQs", ("l1", course), ("l2", 0), ("l3", 0), ("l4", 0), ("l5", 0), ("l6", 0), ("orgId", org)).Int();

        /// <summary>
        /// The exam record for the insert and modify operations: id 0 for a new exam, type "O", 45
        /// minutes, dated 1 March 2030, with hierarchy and course left at 0 unless given.
        /// </summary>
        public static object Exam(int org, string type, int papers, int sets, int id = 0, string name = "Unit", int hc = 0, int course = 0) => new
        {
            OrgId = org, duration_min = (short)45, exam_date = new DateTime(2030, 3, 1), exam_id = id, exam_name = name, exam_type = "O",
            hierarchy_id = hc, level1_id = course, no_of_papers = papers, no_of_sets = sets, paper_type = type, status = "Y"
        };

        /// <summary>
        /// The modify test passes the section's eps_id as pk; inserts leave it 0.
        /// </summary>
        public static object Section(int section, int noQ, int pk = 0, int course = 0) =>
            new { __type = "e_exam_paper_sections", level1_id = course, no_q = noQ, pk_Id = pk, section_Id = section };

        /// <summary>(Question_ID, section) of a paper's set, in the set's order.</summary>
        public static (int Q, int Section)[] Set(int org, int exam, int paper, int set, string type) =>
            Soap.Call("get_e_Exam_Section_Questions_By_Paper", ("OrgId", org), ("ExamId", exam), ("PaperNo", paper), ("SetNo", set), ("PaperType", type))
                .Items().Select(q => (q.I("Question_ID"), q.I("section_Id"))).ToArray();

        /// <summary>get_e_ExamMaster_New of one type, or of one exam.</summary>
        public static System.Xml.Linq.XElement[] List(int org, string type, int exam = 0) => Soap.Call("get_e_ExamMaster_New", ("OrgId", org), ("Paper_Type", type),
            ("FromDate", DateTime.MinValue), ("ToDate", DateTime.MinValue), ("HierarchyId", 0), ("Level1Id", 0), ("Level2Id", 0),
            ("Level3Id", 0), ("Level4Id", 0), ("Level5Id", 0), ("Level6Id", 0), ("Exam_Id", exam)).Items();

        /// <summary>
        /// Single fails the test unless exactly one exam of that type is listed.
        /// </summary>
        public static int ExamId(int org, string type) => List(org, type).Single().I("exam_id");
    }

    public class AutoPapersTests
    {
        [Fact]
        public void AutomaticPaperDrawsForEachPaperOneSetOfQuestionsInEveryOrder()
        {
            var b = Papers.Bank(4);
            // Two papers of two sets each, with one section 7 asking 3 of the bank's 4 questions.
            Assert.Equal(1, Soap.Call("Insert_Question_Paper_Auto", ("InsertRecord", Papers.Exam(b.Org, "A", 2, 2, hc: b.Hc, course: b.Course)),
                ("PaperSections", new[] { Papers.Section(7, 3, course: b.Course) })).Int());
            var e = Papers.List(b.Org, "A").Single();
            int exam = e.I("exam_id");
            // a date without a start time keeps its date, here and below
            Assert.Equal(("Courses --> B.Sc", 2, "01/03/2030"), (e.V("coursename"), e.I("no_of_sets"), e.V("string_exam_date")));
            var section = Soap.Call("get_e_Exam_Sections", ("OrgId", b.Org), ("ExamId", exam)).Items().Single();
            Assert.Equal((7, 3), (section.I("section_Id"), section.I("no_q")));
            // For each of the two papers, set 1 must hold noQ different bank questions, all in
            // section 7, and set 2 the same questions in any order.
            void EachPaperHolds(int noQ)
            {
                for (int p = 1; p <= 2; p++)
                {
                    var set1 = Papers.Set(b.Org, exam, p, 1, "A");
                    Assert.Equal(noQ, set1.Length);
                    // Counting distinct pairs that are bank questions in section 7 gives noQ only
                    // if set 1 has no repeats and no foreign entries.
                    Assert.Equal(noQ, set1.Distinct().Count(q => b.Qs.Contains(q.Q) && q.Section == 7));
                    Assert.Equal(set1.OrderBy(q => q), Papers.Set(b.Org, exam, p, 2, "A").OrderBy(q => q));
                }
            }
            EachPaperHolds(3);
            var first = Soap.Call("get_e_Exam_Section_Questions_By_Paper", ("OrgId", b.Org), ("ExamId", exam), ("PaperNo", 1), ("SetNo", 1), ("PaperType", "A")).Items()[0];
            // The choices follow the question's position in the bank: if the first listed question
            // is Qs[2], its choice_one must be "one3".
            Assert.Equal("one" + (Array.IndexOf(b.Qs, first.I("Question_ID")) + 1), first.V("choice_one"));

            // The section's eps_id selects the existing section, cutting it from 3 questions to 2,
            // and the exam is renamed "Unit 2".
            Assert.Equal(1, Soap.Call("Modify_Question_Paper_Auto", ("ModifyRecord", Papers.Exam(b.Org, "A", 2, 2, exam, "Unit 2", b.Hc, b.Course)),
                ("PaperSections", new[] { Papers.Section(7, 2, section.I("eps_id"), b.Course) })).Int());
            EachPaperHolds(2);
            var modified = Soap.Call("get_e_ExamMaster", ("OrgId", b.Org), ("examtype", "O")).Items().Single();
            Assert.Equal(("Unit 2", "01/03/2030"), (modified.V("exam_name"), modified.V("string_exam_date")));
        }

        [Fact]
        public void SectionWithExactlyNoQQuestionsTakesThemAll()
        {
            var b = Papers.Bank(3);
            // This exam has no hierarchy or course; only the section carries the course.
            Soap.Call("Insert_Question_Paper_Auto", ("InsertRecord", Papers.Exam(b.Org, "A", 1, 1)), ("PaperSections", new[] { Papers.Section(1, 3, course: b.Course) }));
            // With no_q equal to the bank's size the set must be exactly its three questions,
            // compared sorted because their order is free.
            Assert.Equal(b.Qs.Order(), Papers.Set(b.Org, Papers.ExamId(b.Org, "A"), 1, 1, "A").Select(q => q.Q).Order());
        }

        [Fact]
        public void PreparedQuestionOnAPassageCarriesItsDescription()
        {
            var b = Papers.Bank(2, "Read this");
            int criteria = Papers.Criteria(b.Org, b.Course);
            // One blueprint entry asking 2 questions of the bank's type under the course's
            // criteria.
            var blueprint = new[] { new { __type = "QsFrom", No_of_Qs = 2, TotalnoQs = 10, criteriaID = criteria, priority_id = 0, qtype_id = b.QType } };
            var qs = Soap.Call("get_e_QPPreparationAutoQuestions", ("bluePrint", blueprint), ("OrgId", b.Org)).Items();
            Assert.Equal(b.Qs.Order(), qs.Select(q => q.I("Question_ID")).Order());
            var onPassage = qs.Single(q => q.I("Question_ID") == b.Qs[0]);
            Assert.Equal((b.Ref, "Read this"), (onPassage.I("Reference_id"), onPassage.V("reference_description")));

            // The returned value is taken as the new exam's id and must match the exam_id listed
            // next.
            int exam = Soap.Call("Insert_e_Exam_Master_for_Auto_Questionpaper", ("InsertRecord", Papers.Exam(b.Org, null, 0, 0)), ("bluePrint", blueprint), ("OrgId", b.Org)).Int();
            var stored = Soap.Call("get_e_ExamMaster", ("OrgId", b.Org), ("examtype", "O")).Items().Single();
            Assert.Equal((exam, "01/03/2030"), (stored.I("exam_id"), stored.V("string_exam_date")));
        }

        [Fact]
        public void PreparationTakesEachEntrysCountAndAGroupsSecondQuestionOnlyWhenShort()
        {
            var b = Papers.Bank(3);
            int criteria = Papers.Criteria(b.Org, b.Course);
            int group = (int)Soap.Sql("torrarel_questions", "insert into grouping_types (Group_description, OrgId) values ('Pair', $1) returning Group_id", b.Org);
            // Re-links Q1 and Q2 to the course with the new group for both, while Q3 keeps its
            // earlier group 0.
            Soap.Call("Insert_Questions_Hierarchywise_PriorityUpdate", ("InsertRecord", new { Group_ids = $"{group},{group}", HNo1_Item_ID = b.Course, OrgId = b.Org,
                Question_IDs = $"{b.Qs[0]},{b.Qs[1]}", priority_ids = "0,0" }));
            // A blueprint entry asking n questions of the bank's type under the course's criteria,
            // with priority 0.
            object Entry(int n) => new { __type = "QsFrom", No_of_Qs = n, TotalnoQs = 10, criteriaID = criteria, priority_id = 0, qtype_id = b.QType };
            System.Xml.Linq.XElement[] Prepare(params object[] entries) => Soap.Call("get_e_QPPreparationAutoQuestions", ("bluePrint", entries), ("OrgId", b.Org)).Items();

            // two entries of one question with the same priority: two questions
            var two = Prepare(Entry(1), Entry(1)).Select(q => q.I("Question_ID")).ToArray();
            Assert.Equal((2, 2), (two.Length, two.Distinct().Count()));
            // three of three: the pair's second question comes once, from the second pass, with its type
            var all = Prepare(Entry(3));
            Assert.Equal(b.Qs.Order(), all.Select(q => q.I("Question_ID")).Order());
            Assert.All(all, q => Assert.Equal(b.QType, q.I("qtype_id")));
        }
    }
}
