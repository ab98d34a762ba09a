/*
 * Builds a three-level hierarchy category for a fresh organisation, reads back its level names,
 * and fills it with one item per level, each item chained to the one above by its parent id. It
 * then checks the items and the parent–child relation rows, and finally deletes the category.
 * AddCategory and AddItem are public and static, so other test classes can build the same tree
 * through them.
 */
using System.Linq;
using System.Xml.Linq;
using Xunit;

namespace Tests
{
    public class HierarchiesTests
    {
        /// <summary>Adds a category of three levels and returns it as getHierarchyCategory reads it.</summary>
        public static XElement AddCategory(int org)
        {
            Assert.Equal(1, Soap.Call("Insert_HierarchyCategory", ("InsertRecord",
                new { HC_Name = "Degrees", HC_Names = "Course,Year,Subject", HC_Nos = "1,2,3", OrgId = org, no_of_levels = (short)3 })).Int());
            // Single assumes that the organisation holds only this category, so calling
            // AddCategory twice for one organisation would make the read throw.
            return Soap.Call("getHierarchyCategory", ("org", org)).Items().Single();
        }

        /// <summary>Adds an item under a parent (0: none) and returns its Item_ID.</summary>
        public static int AddItem(int hc, int level, int parent, string name)
        {
            Assert.Equal(1, Soap.Call("Insert_HierarchyItems", ("InsertRecord", new { HC_No = level, HierarchyCategory = hc, Item_Id_inner = parent, Item_Name = name })).Int());
            // The new item is found again by its name within the category, so callers must give
            // each item in a category a distinct name or Single throws.
            return Soap.Call("getHierarchyItems", ("HierarchyCategory", hc)).Items().Single(i => i.V("Item_Name") == name).I("Item_ID");
        }

        [Fact]
        public void HierarchyOfThreeLevelsIsMadeReadAndDeleted()
        {
            int org = Soap.NewOrg();
            var category = AddCategory(org);
            // HC_Names was sent comma-separated as "Course,Year,Subject" and comes back joined
            // with '~'.
            Assert.Equal(("Degrees", "3", "Course~Year~Subject"), (category.V("HC_Name"), category.V("no_of_levels"), category.V("HC_Names")));
            int hc = category.I("HierarchyCategory");
            Assert.Equal(new[] { "1 Course", "2 Year", "3 Subject" },
                Soap.Call("getHierarchyNames", ("HierarchyCategory", hc)).Items().Select(n => n.V("no_of_levels") + " " + n.V("HC_Name")));

            int course = AddItem(hc, 1, 0, "B.Tech"), year = AddItem(hc, 2, course, "Year 1"), subject = AddItem(hc, 3, year, "Mechanics");
            Assert.Equal(new[] { ("B.Tech", 1, 0), ("Year 1", 2, course), ("Mechanics", 3, year) },
                Soap.Call("getHierarchyItems", ("HierarchyCategory", hc)).Items().Select(i => (i.V("Item_Name"), i.I("HC_No"), i.I("Item_Id_inner"))));
            // Each relation row pairs a parent with its direct child, so three levels give two
            // rows. The rows are sorted by parent Item_ID so that the comparison does not depend
            // on the order the call returns them in.
            Assert.Equal(new[] { (course, year, "B.Tech", "Year 1"), (year, subject, "Year 1", "Mechanics") },
                Soap.Call("getHierarchyItemsRelation", ("HierarchyCategory", hc)).Items()
                    .Select(r => (r.I("Item_ID"), r.I("Sub_Item_ID"), r.V("Item_Name"), r.V("sub_itemName"))).OrderBy(r => r.Item1));

            Assert.Equal(1, Soap.Call("Delete_HierarchyCategory", ("HierarchyCategory", hc)).Int());
            // Deleting the category leaves nothing for the organisation, which shows the delete
            // reached the category itself.
            Assert.Empty(Soap.Call("getHierarchyCategory", ("org", org)).Items());
        }
    }
}
