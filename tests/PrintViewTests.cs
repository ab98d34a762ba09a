/*
 * Stores print layout rows for an exam through Insert_Print_View and reads them with getPrintView.
 * A payload carries parallel comma-separated lists of headings, counts, marks and serial numbers.
 * In Qids, semicolons join the ids inside one row: "1;2,3" gives row one "1;2" and row two "3".
 */
using System.Linq;
using Xunit;

namespace Tests
{
    public class PrintViewTests
    {
        [Fact]
        public void PrintLayoutRowsAreStoredReplacedAndDeleted()
        {
            int exam = Soap.NewOrg(); // an exam id no other test uses
            object View(string ids, string headings) =>
                new { Qids = "1;2,3", exam_id = exam, headings, ids, markss = "1.5,2", noqs = "2,1", snos = "1,2" };
            // An ids list of "," names no existing rows, so two new rows are stored.
            Assert.Equal(1, Soap.Call("Insert_Print_View", ("InsertRecord", View(",", "Part A,Part B"))).Int());
            var rows = Soap.Call("getPrintView", ("examid", exam)).Items().OrderBy(r => r.I("sno")).ToArray();
            Assert.Equal(new[] { ("Part A", 2, 1.5m, "1;2"), ("Part B", 1, 2m, "3") },
                rows.Select(r => (r.V("heading"), r.I("noq"), decimal.Parse(r.V("mark"), System.Globalization.CultureInfo.InvariantCulture), r.V("Qids"))));

            // Passing both stored row ids back replaces those rows in place with the headings
            // "One" and "Two".
            Assert.Equal(1, Soap.Call("Insert_Print_View", ("InsertRecord", View(rows[0].V("id") + "," + rows[1].V("id"), "One,Two"))).Int());
            // Deleting the second row by id leaves only the row now headed "One".
            Assert.Equal(1, Soap.Call("Delete_Print_View", ("InsertRecord", new { exam_id = exam, id = rows[1].I("id") })).Int());
            Assert.Equal(new[] { ("One", "1;2") }, Soap.Call("getPrintView", ("examid", exam)).Items().Select(r => (r.V("heading"), r.V("Qids"))));
        }
    }
}
