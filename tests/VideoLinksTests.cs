/*
 * Runs video links for one criteria id through insert, list, update and delete. Each change
 * returns 1, and the listing is checked after the inserts and again at the end.
 */
using System.Linq;
using Xunit;

namespace Tests
{
    public class VideoLinksTests
    {
        /// <summary>
        /// The id is 0 on insert and names the target row on update or delete, and the url is built
        /// from the caption.
        /// </summary>
        static object Link(int criteria, int id, string caption, short orderno) =>
            new { Criteria_Id = criteria, caption, id, orderno, status = "Y", url = "http://videos.example/" + caption };

        [Fact]
        public void VideoLinksOfACriteriaAreAddedListedChangedAndDeleted()
        {
            int criteria = Soap.NewOrg(); // video_links names only the criteria: a number no other test uses
            Assert.Equal(1, Soap.Call("Insert_VideoLink", ("InsertRecord", Link(criteria, 0, "second", 2))).Int());
            Assert.Equal(1, Soap.Call("Insert_VideoLink", ("InsertRecord", Link(criteria, 0, "first", 1))).Int());

            var links = Soap.Call("getVideoLinkList", ("criteriaid", criteria)).Items();
            // The rows come back as first then second, the reverse of insertion, matching their
            // orderno.
            Assert.Equal(new[] { "first/1/http://videos.example/first/Y", "second/2/http://videos.example/second/Y" },
                links.Select(l => $"{l.V("caption")}/{l.V("orderno")}/{l.V("url")}/{l.V("status")}"));

            // links[1] is "second", renamed here to "intro" with orderno 0.
            Assert.Equal(1, Soap.Call("Update_VideoLink", ("InsertRecord", Link(criteria, links[1].I("id"), "intro", 0))).Int());
            Assert.Equal(1, Soap.Call("Delete_VideoLink", ("InsertRecord", Link(criteria, links[0].I("id"), null, 0))).Int());
            // Only the renamed row remains after "first" is deleted.
            Assert.Equal(new[] { "intro/0" }, Soap.Call("getVideoLinkList", ("criteriaid", criteria)).Items().Select(l => l.V("caption") + "/" + l.V("orderno")));
        }
    }
}
