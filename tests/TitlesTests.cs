/*
 * Tests question titles. A group category is inserted with SQL and read back through
 * getQuestionsGroupCategories, whose id and description come back as Title_Id and Title. Titles
 * added through Insert_Title are read back by getTitles and getSingleTitle, and adding the same
 * title twice to one group returns -2.
 */
using System;
using System.Linq;
using Xunit;

namespace Tests
{
    public class TitlesTests
    {
        /// <summary>
        /// Title_Id is 0 for an insert, subject_Id carries the group id, and the DOC is fixed so
        /// that both listings can be compared against one exact string.
        /// </summary>
        static object Title(int org, int group, string title) =>
            new { DOC = new DateTime(2024, 5, 1, 10, 30, 0), OrgId = org, Title = title, Title_Id = 0, User_ID = 7, subject_Id = group };

        static int Group(int org, string name) => (int)Soap.Sql("torrarel_questions",
            "insert into e_question_Group_categories (QG_description, OrgId, status) values ($1, $2, 'Y') returning Qgroup_Id", name, org);

        [Fact]
        public void TitlesAreAddedToAGroupAndListed()
        {
            // A fresh org keeps the category listing down to this one group.
            int org = Soap.NewOrg(), group = Group(org, "Reading");
            var groups = Soap.Call("getQuestionsGroupCategories", ("org", org), ("status", "Y")).Items();
            Assert.Equal(new[] { (group, "Reading") }, groups.Select(g => (g.I("Title_Id"), g.V("Title"))));

            int id = Soap.Call("Insert_Title", ("InsertRecord", Title(org, group, "The river"))).Int();
            Assert.True(id > 0);

            var titles = Soap.Call("getTitles", ("org", org), ("qgroup", group)).Items();
            Assert.Equal(new[] { (id, "The river", group, "2024-05-01T10:30:00") },
                titles.Select(t => (t.I("Title_Id"), t.V("Title"), t.I("subject_Id"), t.V("DOC"))));
            var single = Soap.Call("getSingleTitle", ("Title_Id", id)).Items().Single();
            Assert.Equal(("The river", group, "2024-05-01T10:30:00"), (single.V("Title"), single.I("subject_Id"), single.V("DOC")));
        }

        [Fact]
        public void TheSameTitleTwiceGivesMinusTwo()
        {
            int org = Soap.NewOrg(), group = Group(org, "Poems");
            Assert.True(Soap.Call("Insert_Title", ("InsertRecord", Title(org, group, "Autumn"))).Int() > 0);
            // The second identical insert in the same group returns -2 instead of a new id.
            Assert.Equal(-2, Soap.Call("Insert_Title", ("InsertRecord", Title(org, group, "Autumn"))).Int());
        }
    }
}
