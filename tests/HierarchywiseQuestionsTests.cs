/*
 * Tests the calls that place questions on a criteria, where a criteria is identified by up to six
 * hierarchy item levels and each question carries its own priority and grouping. xUnit builds a
 * new instance for each fact, so each test gets its own setup from the constructor: an
 * organisation, three questions under one title, High and Low priorities, a Pair grouping, and a
 * course with two years. Do sends the comma-separated lists that the insert, update, delete and
 * move calls share. Lv builds the six level parameters, and Under and Criteria read back what one
 * year holds.
 */
using System.Linq;
using Xunit;

namespace Tests
{
    public class HierarchywiseQuestionsTests
    {
        // An organisation with three title questions Q, priorities High/Low, a group and a course with two years.
        int org = Soap.NewOrg(), qtype, title, group, course, y1, y2;
        /// <summary>
        /// q holds the question ids in the order getTitleQuestions returns them. p holds the
        /// priority ids, and the assertions on priority_description rely on p[0] being High and
        /// p[1] being Low.
        /// </summary>
        int[] q, p;

        public HierarchywiseQuestionsTests()
        {
            (qtype, title) = QuestionBankTests.NewTitle(org);
            foreach (var text in new[] { "First", "Second", "Third" }) QuestionBankTests.Put(0, org, (qtype, title), text);
            q = Soap.Call("getTitleQuestions", ("Title_Id", title)).Items().Select(x => x.I("Question_ID")).ToArray();
            foreach (var n in new[] { 1, 2 })
                Soap.Call("Insert_priority", ("InsertRecord", new { OrgId = org, orderno = n, status = "Y", priority_description = n == 1 ? "High" : "Low" }));
            p = Soap.Call("getpriorityList", ("orgid", org)).Items().Select(x => x.I("priority_id")).ToArray();
            // The grouping is inserted straight into the grouping_types table, and the returning
            // clause hands back its new Group_id.
            group = (int)Soap.Sql("torrarel_questions", "insert into grouping_types (Group_description, OrgId) values ('Pair', $1) returning Group_id", org);
            int hc = HierarchiesTests.AddCategory(org).I("HierarchyCategory");
            course = HierarchiesTests.AddItem(hc, 1, 0, "B.Sc");
            (y1, y2) = (HierarchiesTests.AddItem(hc, 2, course, "Y1"), HierarchiesTests.AddItem(hc, 2, course, "Y2"));
        }

        /// <summary>
        /// Level 1 is always the course and level 2 is the given year. When from is nonzero, both
        /// From fields name the source location. For example, from: y1 gives HNo1_Item_ID_From =
        /// course and HNo2_Item_ID_From = y1, while from 0 gives zero for both. pids and gids are
        /// null when left out, as they are for the delete call.
        /// </summary>
        void Do(string op, int year, string qids, string pids = null, string gids = null, int from = 0) =>
            Assert.Equal(1, Soap.Call(op, ("InsertRecord", new { Group_ids = gids, HNo1_Item_ID = course, HNo1_Item_ID_From = from == 0 ? 0 : course,
                HNo2_Item_ID = year, HNo2_Item_ID_From = from, OrgId = org, Question_IDs = qids, priority_ids = pids })).Int());

        // Arguments: before, the six levels course, year, 0, 0, 0, 0 (named name with # = 1..6), after.
        (string, object)[] Lv(string name, int year, (string, object)[] before = null, params (string, object)[] after) =>
            (before ?? new (string, object)[0]).Concat(Enumerable.Range(1, 6).Select(i => (name.Replace("#", i + ""), (object)(i == 1 ? course : i == 2 ? year : 0)))).Concat(after).ToArray();

        (int, string, int)[] Under(int year) => Soap.Call("getCriteriaQuestions", Lv("l#", year)).Items()
            .Select(x => (x.I("Question_ID"), x.V("priority_description"), x.I("Group_id"))).OrderBy(x => x).ToArray();

        /// <summary>
        /// The criteria number for course and year comes from getCriteriaQs, which takes the six
        /// levels named l1 to l6 with orgId added after them.
        /// </summary>
        int Criteria(int year) => Soap.Call("getCriteriaQs", Lv("l#", year, null, ("orgId", org))).Int();

        [Fact]
        public void QuestionsArePlacedCountedReprioritisedAndRemoved()
        {
            // The lists are positional: q[0] gets p[0] (High) with the group, and q[1] gets p[1]
            // (Low) with group 0, meaning no group.
            Do("Insert_Questions_Hierarchywise", y1, $"{q[0]},{q[1]}", $"{p[0]},{p[1]}", $"{group},0");
            Do("Insert_Questions_Hierarchywise", y2, $"{q[2]}", $"{p[0]}", "0");
            Assert.Equal(new[] { (q[0], "High", group), (q[1], "Low", 0) }, Under(y1));
            // Filtering y1's criteria by question type and by the Low priority leaves only q[1],
            // whose title and type description are read along with it.
            var low = Soap.Call("getCriteriawiseQuestions", ("criteriano", Criteria(y1)), ("qtype_id", qtype), ("priority_id", p[1])).Items().Single();
            Assert.Equal((q[1], title, "MCQ"), (low.I("Question_ID"), low.I("Title_ID"), low.V("qtype_description")));
            // q[2] was placed under y2, so it is the only question of the title that is missing
            // from y1's criteria.
            Assert.Equal(new[] { q[2] }, Soap.Call("getTitleQuestionsNotInCriteria", Lv("l#", y1, new[] { ("Title_Id", (object)title) })).Items()
                .Select(x => x.I("Question_ID")));
            // Lv with year 0 sets Level1 to the course and Level2 to Level6 to 0. Counting High
            // questions over the whole course therefore finds 2: q[0] at y1 and q[2] at y2.
            Assert.Equal(2, Soap.Call("getNoofQuestions", Lv("Level#", 0, new[] { ("OrgId", (object)org) }, ("QTypeId", qtype), ("PriorityId", p[0]))).Int());
            // There is one row per criteria and priority, with its question count: y1 has one High
            // and one Low, and y2 has one High.
            Assert.Equal(new[] { (Criteria(y1), p[0], 1), (Criteria(y1), p[1], 1), (Criteria(y2), p[0], 1) },
                Soap.Call("getCriteriaAndMaxNoOfQs", ("OrgId", org), ("isAllQuestions", true)).Items()
                    .Select(c => (c.I("Criteria_Id"), c.I("priority_id"), c.I("totCriteriaQs"))).OrderBy(c => c));

            // The update swaps the two questions: q[0] becomes Low with no group, and q[1] becomes
            // High with the group.
            Do("Insert_Questions_Hierarchywise_PriorityUpdate", y1, $"{q[0]},{q[1]}", $"{p[1]},{p[0]}", $"0,{group}");
            Assert.Equal(new[] { (q[0], "Low", 0), (q[1], "High", group) }, Under(y1));
            // The single update touches only the listed question q[1] and leaves q[0] as it was.
            Do("Insert_Questions_Hierarchywise_PriorityUpdateSingle", y1, $"{q[1]}", $"{p[1]}", "0");
            Assert.Equal(new[] { (q[0], "Low", 0), (q[1], "Low", 0) }, Under(y1));
            // The delete sends only question ids, so priority_ids and Group_ids go as null.
            Do("Insert_Questions_Hierarchywise_Delete", y1, $"{q[0]}");
            Assert.Equal(new[] { (q[1], "Low", 0) }, Under(y1));
        }

        [Fact]
        public void MultiCriteriaQuestionsMatchOnlyTheLevelsAboveZero()
        {
            Do("Insert_Questions_Hierarchywise", y1, $"{q[0]}", $"{p[0]}", "0");
            Do("Insert_Questions_Hierarchywise", y2, $"{q[1]}", $"{p[1]}", "0");
            // Multi passes criteriano, qtype_id and priority_id as 0 and names the levels
            // level1_id to level6_id.
            int[] Multi(int year) => Soap.Call("getMultiCriteriaQuestions", Lv("level#_id", year, new[] { ("criteriano", (object)0) }, ("qtype_id", 0), ("priority_id", 0)))
                .Items().Select(x => x.I("Question_ID")).OrderBy(x => x).ToArray();
            // With year 0, only level 1 (the course) is above zero, so questions under both years
            // match.
            Assert.Equal(new[] { q[0], q[1] }, Multi(0));
            // Naming y2 as level 2 narrows the match to the question placed there.
            Assert.Equal(new[] { q[1] }, Multi(y2));
            // with no level above zero there is no criteria to look up
            Assert.Empty(Soap.Call("getMultiCriteriaQuestions", ("criteriano", 0), ("level1_id", 0), ("level2_id", 0), ("level3_id", 0),
                ("level4_id", 0), ("level5_id", 0), ("level6_id", 0), ("qtype_id", 0), ("priority_id", 0)).Items());
        }

        [Fact]
        public void MovedQuestionLeavesItsOldCriteria()
        {
            // Both questions start at y1 with High priority and no group.
            Do("Insert_Questions_Hierarchywise", y1, $"{q[0]},{q[1]}", $"{p[0]},{p[0]}", "0,0");
            // The move names y1 as its source through the From fields, and places q[1] at y2 with
            // Low priority and the group.
            Do("Insert_Questions_Hierarchywise_Moving", y2, $"{q[1]}", $"{p[1]}", $"{group}", from: y1);
            // q[1] no longer appears under y1, so the move removed it from its old criteria rather
            // than copying it.
            Assert.Equal(new[] { (q[0], "High", 0) }, Under(y1));
            Assert.Equal(new[] { (q[1], "Low", group) }, Under(y2));
        }
    }
}
