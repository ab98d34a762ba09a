/*
 * Tests exam master records. An online exam is added, read, modified and deleted, and the test
 * checks that its date survives. A manual paper from ManualPapersTests is saved under a new name,
 * and the copy must match the source set for set and remain after the source is deleted.
 */
using System;
using System.Linq;
using Xunit;

namespace Tests
{
    public class PaperRecordsTests
    {
        /// <summary>
        /// id is 0 for the insert and the existing exam id for the modify. student_ids is a
        /// comma-separated list.
        /// </summary>
        static object Exam(int org, int id, string name, string students) => new
        {
            OrgId = org, duration_min = (short)30, exam_date = new DateTime(2030, 5, 2), exam_for_courseId = 3, exam_id = id,
            exam_name = name, exam_type = "O", negative_marks = 0.25m, qids = "12,40,7", status = "Y", student_ids = students
        };

        /// <summary>
        /// The (id, name) pairs are sorted so that comparisons do not depend on the order the list
        /// is returned in.
        /// </summary>
        static (int, string)[] Exams(int org) =>
            Soap.Call("get_e_ExamMaster", ("OrgId", org), ("examtype", "O")).Items().Select(x => (x.I("exam_id"), x.V("exam_name"))).Order().ToArray();

        [Fact]
        public void ExamRecordIsAddedChangedAndDeleted()
        {
            int org = Soap.NewOrg();
            // The insert answers the new exam id, which is also expected back as exam_code.
            int exam = Soap.Call("Insert_e_Exam_Master", ("InsertRecord", Exam(org, 0, "Weekly", "5,6,"))).Int();
            var e = Soap.Call("get_e_ExamMaster", ("OrgId", org), ("examtype", "O")).Items().Single();
            // a date without a start time keeps its date
            Assert.Equal((exam, exam, "Weekly", "02/05/2030", "Any", "30", "0.25", "3"), (e.I("exam_id"), e.I("exam_code"), e.V("exam_name"),
                e.V("string_exam_date"), e.V("string_start_time"), e.V("duration_min"), e.V("negative_marks"), e.V("exam_for_courseId")));
            // The modify wraps its record under "InsertRecord" and changes the name and the
            // student list.
            Assert.Equal(1, Soap.Call("Modify_e_Exam_Master", ("InsertRecord", Exam(org, exam, "Monthly", "5"))).Int());
            Assert.Equal(new[] { (exam, "Monthly") }, Exams(org));
            Assert.Equal("02/05/2030", Soap.Call("get_e_ExamMaster", ("OrgId", org), ("examtype", "O")).Items().Single().V("string_exam_date"));
            Assert.Equal(1, Soap.Call("Delete_e_Exam_Master", ("exam_id", exam)).Int());
            Assert.Empty(Exams(org));
        }

        [Fact]
        public void SaveAsCopiesAPaperThatOutlivesTheOriginal()
        {
            var (org, exam, q) = ManualPapersTests.NewPaper();
            // Save As takes the source exam id with the new name "Copy" and answers the copy's id.
            int copy = Soap.Call("Save_As_e_Exam_Master", ("InsertRecord", Papers.Exam(org, "M", 2, 2, exam, "Copy"))).Int();
            // "Unit" is the name the source paper got from Papers.Exam.
            Assert.Equal(new[] { (exam, "Unit"), (copy, "Copy") }, Exams(org));
            Assert.Equal(("M", 2, "01/03/2030"), Papers.List(org, "All", copy).Select(x => (x.V("paper_type"), x.I("no_of_papers"), x.V("string_exam_date"))).Single());
            for (int p = 1; p <= 2; p++)
                for (int s = 1; s <= 2; s++)
                    Assert.Equal(Papers.Set(org, exam, p, s, "M"), Papers.Set(org, copy, p, s, "M"));

            // Deleting the source removes its sets, while the copy still holds the original
            // questions in their sections.
            Assert.Equal(1, Soap.Call("Delete_e_Exam_Master_New", ("exam_id", exam)).Int());
            Assert.Equal(new[] { copy }, Papers.List(org, "M").Select(x => x.I("exam_id")));
            Assert.Empty(Papers.Set(org, exam, 1, 1, "M"));
            ManualPapersTests.AllSetsHold(org, copy, (q[0], 1), (q[1], 1), (q[2], 2));
        }
    }
}
