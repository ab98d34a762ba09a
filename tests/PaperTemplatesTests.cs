/*
 * Tests paper templates whose sections can nest. A template is inserted with two top-level
 * sections and one sub-section, linked by client-side ids. It is read back, modified by resending
 * the stored ids, and then a section is deleted together with its sub-section before the whole
 * template is deleted.
 */
using System.Linq;
using System.Xml.Linq;
using Xunit;

namespace Tests
{
    public class PaperTemplatesTests
    {
        /// <summary>
        /// heading wraps the title in &lt;b&gt; tags. pk stays 0 for new sections, and on modify it
        /// carries the stored section id.
        /// </summary>
        static object Section(int id, int parent, string title, int pk = 0) => new
        {
            __type = "e_paper_template_sections", heading = "<b>" + title + "</b>", isquestions = "Y",
            paper_Id = 0, parent_section_Id = parent, pk_Id = pk, section_Id = id, section_title = title
        };

        /// <summary>
        /// Sections reads the children of the template's first element named "Sections".
        /// </summary>
        static XElement[] Sections(XElement template) => template.Elements().First(e => e.Name.LocalName == "Sections").Elements().ToArray();

        [Fact]
        public void TemplateWithSubSectionIsStoredModifiedAndDeleted()
        {
            int org = Soap.NewOrg();
            var template = new { OrgId = org, User_ID = 4, paperTitle = "Term test" };
            // client-side ids 1 and 2; the sub-section points at 1
            Assert.Equal(1, Soap.Call("Insert_Paper_Templates", ("TemplateRecord", template),
                ("TemplateSections", new[] { Section(1, 0, "Part A"), Section(2, 0, "Part B"), Section(3, 1, "Part A.1") })).Int());

            // Paper_Id 0 lists every template of the organisation, and Single expects exactly one.
            var t = Soap.Call("getPaperTemplates", ("OrgId", org), ("Paper_Id", 0)).Items().Single();
            int paper = t.I("paper_Id");
            var s = Sections(t).ToDictionary(x => x.V("section_title"));
            Assert.Equal(("Term test", 3), (t.V("paperTitle"), s.Count));
            // The client-side parent id 1 was mapped to the stored id of Part A.
            Assert.Equal(s["Part A"].I("section_Id"), s["Part A.1"].I("parent_section_Id"));
            Assert.Equal(0, s["Part B"].I("parent_section_Id"));

            // modify sends the sections as read back, under their pk_Id
            int a = s["Part A"].I("section_Id"), b = s["Part B"].I("section_Id"), a1 = s["Part A.1"].I("section_Id");
            // The titles change while every section keeps its id and parent.
            Assert.Equal(1, Soap.Call("Modify_Paper_Templates", ("TemplateRecord", new { OrgId = org, User_ID = 4, paperTitle = "Final test", paper_Id = paper }),
                ("TemplateSections", new[] { Section(a, 0, "Part I", a), Section(b, 0, "Part II", b), Section(a1, a, "Part I.1", a1) })).Int());
            t = Soap.Call("getPaperTemplates", ("OrgId", org), ("Paper_Id", paper)).Items().Single();
            s = Sections(t).ToDictionary(x => x.V("section_title"));
            Assert.Equal("Final test", t.V("paperTitle"));
            Assert.Equal(new[] { a, b, a1 }, new[] { "Part I", "Part II", "Part I.1" }.Select(k => s[k].I("section_Id")));
            Assert.Equal(a, s["Part I.1"].I("parent_section_Id"));

            // a section goes with its sub-section
            Assert.Equal(1, Soap.Call("Delete_Section_Templates", ("SectionRecord", new { paper_Id = paper, section_Id = a })).Int());
            // Part A and Part A.1 are gone, so only Part II is left.
            Assert.Equal(new[] { "Part II" }, Sections(Soap.Call("getPaperTemplates", ("OrgId", org), ("Paper_Id", paper)).Items().Single()).Select(x => x.V("section_title")));
            Assert.Equal(1, Soap.Call("Delete_Paper_Templates", ("TemplateRecord", new { OrgId = org, paper_Id = paper })).Int());
            // Deleting the template leaves no template for the organisation.
            Assert.Empty(Soap.Call("getPaperTemplates", ("OrgId", org), ("Paper_Id", 0)).Items());
        }
    }
}
