/*
 * Tests the master-data calls that share one naming pattern (Insert_, get…List, get…, Update_,
 * Delete_), together with the criteria master that links category, class, subject, chapter and
 * topic. Masters.Crud runs one full round for a master on a fresh organisation and returns that
 * organisation so the caller can continue with it. Masters.Add inserts a single record and returns
 * its id. Each test class supplies the call names and a lambda that shapes the record's fields.
 */
using System;
using System.Linq;
using System.Xml.Linq;
using Xunit;

namespace Tests
{
    /// <summary>The masters from classes to question types share one shape: add two, list them, get one, change it, delete it.</summary>
    static class Masters
    {
        /// <summary>
        /// record receives (id, description, org, orderno), and inserts pass id 0. insert and noun
        /// are separate because the casing can differ, as with Insert_Class against getClassList.
        /// </summary>
        public static int Crud(string insert, string noun, string idParam, string id, Func<int, string, int, int, object> record)
        {
            int org = Soap.NewOrg();
            // The description field is named from id: everything before the last '_', followed by
            // "_description". For example, "class_Id" gives "class_description" and "qtype_id"
            // gives "qtype_description". An id with no '_' makes LastIndexOf return -1, and
            // Substring then throws.
            string description = id.Substring(0, id.LastIndexOf('_')) + "_description";
            string[] Names() => Soap.Call("get" + noun + "List", ("orgid", org)).Items().Select(x => x.V(description)).ToArray();
            // The key goes under idParam, which can differ from the field read back, for example
            // "clss_id" sent against "class_Id" returned.
            XElement Get(int key) => Soap.Call("get" + noun, (idParam, key), ("orgid", org));

            // The orderno values 1 and 2 go with the expected list order First, Second.
            Assert.Equal(1, Soap.Call("Insert_" + insert, ("InsertRecord", record(0, "First", org, 1))).Int());
            Assert.Equal(1, Soap.Call("Insert_" + insert, ("InsertRecord", record(0, "Second", org, 2))).Int());
            var list = Soap.Call("get" + noun + "List", ("orgid", org)).Items();
            Assert.Equal(new[] { "First", "Second" }, list.Select(x => x.V(description)));
            int first = list[0].I(id);
            var one = Get(first);
            // status is expected to read "Y", and orderno comes back as the text "1".
            Assert.Equal(("First", "Y", first, "1"), (one.V(description), one.V("status"), one.I(id), one.V("orderno")));

            // Update also wraps its record under "InsertRecord" and changes the name and the
            // orderno, from 1 to 3, together.
            Assert.Equal(1, Soap.Call("Update_" + noun, ("InsertRecord", record(first, "Renamed", org, 3))).Int());
            Assert.Equal(("Renamed", "3"), (Get(first).V(description), Get(first).V("orderno")));
            // Delete sends the same record shape with a null description and orderno 0.
            Assert.Equal(1, Soap.Call("Delete_" + noun, ("InsertRecord", record(first, null, org, 0))).Int());
            Assert.Equal(new[] { "Second" }, Names());
            return org;
        }

        /// <summary>
        /// Single requires the organisation's list for this master to hold only the new record, so
        /// Add suits a fresh organisation with one record of each kind.
        /// </summary>
        public static int Add(string noun, string id, object record, int org)
        {
            Assert.Equal(1, Soap.Call("Insert_" + noun, ("InsertRecord", record)).Int());
            return Soap.Call("get" + noun + "List", ("orgid", org)).Items().Single().I(id);
        }
    }

    public class ClassesTests
    {
        [Fact]
        public void ClassesAreAddedListedChangedAndDeleted() => Masters.Crud("Class", "Class", "clss_id", "class_Id",
            (id, d, org, n) => new { OrgId = org, orderno = n, status = "Y", class_Id = id, class_description = d });
    }

    public class SubjectsTests
    {
        [Fact]
        public void SubjectsAreAddedListedChangedAndDeleted() => Masters.Crud("subject", "subject", "subject_id", "subject_Id",
            (id, d, org, n) => new { OrgId = org, orderno = n, status = "Y", subject_Id = id, subject_description = d });
    }

    public class ChaptersTests
    {
        [Fact]
        public void ChaptersAreAddedListedChangedAndDeleted() => Masters.Crud("Chapter", "chapter", "chapter_id", "chapter_id",
            (id, d, org, n) => new { OrgId = org, orderno = n, status = "Y", chapter_description = d, chapter_id = id });
    }

    public class TopicsTests
    {
        [Fact]
        public void TopicsAreAddedListedChangedAndDeleted() => Masters.Crud("topic", "topic", "topic_id", "topic_id",
            (id, d, org, n) => new { OrgId = org, orderno = n, status = "Y", topic_description = d, topic_id = id });
    }

    public class PrioritiesTests
    {
        [Fact]
        public void PrioritiesAreAddedListedChangedAndDeletedAndGroupingsListed()
        {
            // Crud returns its organisation, and the grouping check reuses it.
            int org = Masters.Crud("priority", "priority", "priority_id", "priority_id",
                (id, d, o, n) => new { OrgId = o, orderno = n, status = "Y", priority_description = d, priority_id = id });
            // Pair is inserted first with orderno 2, and Single with orderno 1.
            Soap.Sql("torrarel_questions", "insert into grouping_types (Group_description, OrgId, status, orderno) values ('Pair', $1, 'Y', 2), ('Single', $1, 'Y', 1)", org);
            // Single comes back first although it was inserted second, so the list follows
            // orderno.
            Assert.Equal(new[] { "Single", "Pair" }, Soap.Call("getGroupingList", ("orgid", org)).Items().Select(g => g.V("Group_description")));
        }
    }

    public class QuestionTypesTests
    {
        [Fact]
        public void QuestionTypesAreAddedListedChangedAndDeleted() => Masters.Crud("questionType", "questionType", "questionType_id", "qtype_id",
            (id, d, org, n) => new { OrgId = org, orderno = n, status = "Y", qtype_description = d, qtype_id = id });
    }

    public class CriteriaTests
    {
        [Fact]
        public void ChaptersAndTopicsAreAddedListedFoundRenamedAndDeleted()
        {
            int org = Soap.NewOrg();
            // Each Add runs on the same organisation, but each master's list holds one record, so
            // Single still holds.
            int cat = Masters.Add("Category", "category_id", new { OrgId = org, orderno = 1, status = "Y", cat_description = "Science" }, org);
            int cls = Masters.Add("Class", "class_Id", new { OrgId = org, orderno = 1, status = "Y", class_description = "Grade 9" }, org);
            int sub = Masters.Add("subject", "subject_Id", new { OrgId = org, orderno = 1, status = "Y", subject_description = "Physics" }, org);
            // Put shapes the one record that the insert, update and delete criteria calls all
            // take. The chapter is always named "Motion", and topic_id 0 goes with a new topic.
            int Put(string op, int criteria, int chapter, int topic, string name, int order) => Soap.Call(op, ("InsertRecord", new { Criteria_Id = criteria,
                OrgId = org, Topicorderno = order, category_id = cat, chapter_description = "Motion", chapter_id = chapter, class_Id = cls,
                orderno = 1, status = "Y", subject_Id = sub, topic_description = name, topic_id = topic })).Int();
            XElement[] Rows() => Soap.Call("getChaptersList", ("category_id", cat), ("class_Id", cls), ("subject_Id", sub), ("orgid", org), ("status", "Y")).Items();
            // Text joins the named fields of a row with '/', reading each one through V.
            string Text(XElement r, params string[] m) => string.Join("/", m.Select(r.V));

            Assert.Equal(1, Put("Insert_Criteria", 0, 0, 0, "Speed", 1)); // chapter_id 0: a new chapter
            int chapter = Rows().Single().I("chapter_id");
            // Passing the chapter id found above adds a second topic, at topic order 2, to that
            // same chapter.
            Assert.Equal(1, Put("Insert_Criteria", 0, chapter, 0, "Velocity", 2));
            var rows = Rows();
            // noq is 0 for both rows because no question is attached to either criteria yet.
            Assert.Equal(new[] { $"{chapter}/Motion/Speed/1/0", $"{chapter}/Motion/Velocity/2/0" },
                rows.Select(r => Text(r, "chapter_id", "chapter_description", "topic_description", "Topicorderno", "noq")));
            Assert.Equal(new[] { "Science/Grade 9/Physics/Motion/Speed", "Science/Grade 9/Physics/Motion/Velocity" },
                Soap.Call("getAllCriterias", ("orgid", org), ("status", "Y")).Items().Select(r => Text(r, "cat_description",
                    "class_description", "subject_description", "chapter_description", "topic_description")).OrderBy(t => t));
            // The five ids of the Velocity row lead back to that row's own Criteria_Id.
            Assert.Equal(rows[1].I("Criteria_Id"), Soap.Call("getCriteriaID", ("category_id", cat), ("class_Id", cls), ("subject_Id", sub),
                ("chapter_id", chapter), ("topic_id", rows[1].I("topic_id")), ("orgid", org), ("status", "Y")).Int());
            // The template nests the chapter's topics under a criteriamaster element.
            var template = Soap.Call("getChapterWiseTest_Template", ("subjectid", sub), ("org", org), ("Status", "Y")).Items().Single();
            Assert.Equal("Motion:Speed/Velocity", template.V("chapter_description") + ":" + string.Join("/",
                template.Elements().Single(e => e.Name.LocalName == "criteriamaster").Elements().Select(t => t.V("topic_description"))));
            // With no questions placed, the per-criteria count has no rows.
            Assert.Empty(Soap.Call("getCriteriaWiseCount", ("orgid", org)).Items());

            // Velocity is renamed to Acceleration, and then Speed's criteria is deleted.
            Assert.Equal(1, Put("Update_Criteria", rows[1].I("Criteria_Id"), chapter, rows[1].I("topic_id"), "Acceleration", 2));
            Assert.Equal(1, Put("Delete_Criteria", rows[0].I("Criteria_Id"), chapter, rows[0].I("topic_id"), null, 0));
            Assert.Equal(new[] { "Motion/Acceleration" }, Rows().Select(r => Text(r, "chapter_description", "topic_description")));
        }

        /// <summary>
        /// A fresh organisation holds no masters, so ids of 1 everywhere match nothing and the call
        /// answers 0.
        /// </summary>
        [Fact]
        public void ACombinationThatDoesNotExistHasCriteriaIdZero() => Assert.Equal(0, Soap.Call("getCriteriaID", ("category_id", 1),
            ("class_Id", 1), ("subject_Id", 1), ("chapter_id", 1), ("topic_id", 1), ("orgid", Soap.NewOrg()), ("status", "Y")).Int());
    }
}
