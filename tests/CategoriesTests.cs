/*
 * Walks categories of a new organisation through insert, list, single read, update and delete,
 * checking each change through the read operations.
 */
using System.Linq;
using Xunit;

namespace Tests
{
    public class CategoriesTests
    {
        static object Category(int id, string description, int org, int orderno) =>
            new { OrgId = org, orderno, status = "Y", cat_description = description, category_id = id };

        [Fact]
        public void CategoriesAreAddedListedChangedAndDeleted()
        {
            int org = Soap.NewOrg();
            Assert.Equal(1, Soap.Call("Insert_Category", ("InsertRecord", Category(0, "Science", org, 1))).Int());
            Assert.Equal(1, Soap.Call("Insert_Category", ("InsertRecord", Category(0, "Maths", org, 2))).Int());

            var list = Soap.Call("getCategoryList", ("orgid", org)).Items();
            // The list is expected in insert order, which here is also orderno order, so list[0]
            // is Science.
            Assert.Equal(new[] { "Science", "Maths" }, list.Select(c => c.V("cat_description")));
            int science = list[0].I("category_id");

            var one = Soap.Call("getCategory", ("category_id", science), ("orgid", org));
            Assert.Equal(("Science", "Y", science, 1), (one.V("cat_description"), one.V("status"), one.I("category_id"), one.I("orderno")));

            // Update and delete also send the record under the InsertRecord key.
            Assert.Equal(1, Soap.Call("Update_Category", ("InsertRecord", Category(science, "Physics", org, 1))).Int());
            Assert.Equal("Physics", Soap.Call("getCategory", ("category_id", science), ("orgid", org)).V("cat_description"));

            // Delete sends the record with a null description and orderno 0; only the id and
            // organisation are set.
            Assert.Equal(1, Soap.Call("Delete_Category", ("InsertRecord", Category(science, null, org, 0))).Int());
            Assert.Equal(new[] { "Maths" }, Soap.Call("getCategoryList", ("orgid", org)).Items().Select(c => c.V("cat_description")));
        }
    }
}
