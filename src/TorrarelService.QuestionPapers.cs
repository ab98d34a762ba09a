/*
 * Stores question papers in SQL Server through stored procedures: each operation inserts or
 * updates one exam master row, writes one row per section, and then writes question rows for every
 * paper number and set number of each section. The two automatic methods draw each paper's
 * questions from the getMultiCriteriaQuestions results using positions from GetRandomNos. The
 * manual method takes caller-supplied questions grouped by section_Id, links each one to its
 * section, and then only varies their order per set. Every call in one operation runs in a fixed
 * order on a single open connection (master, then section, then question rows), and each later
 * step needs an id returned by an earlier one. The caller gets the master procedure's return
 * value, whatever happens to the sections.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using System.ServiceModel.Activation;
using System.ServiceModel.Web;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Xml.Schema;

using Spire.Doc;
using Spire.Doc.Fields;
using Spire.Doc.Documents;
using System.Security.Cryptography.X509Certificates;
using System.Web.UI.WebControls;
using System.Security.Cryptography;

namespace FenviTo
{
    public partial class TorrarelService
    {
        /// <summary>
        /// Creates a new exam and fills its sections automatically. The result is the master
        /// procedure's return value. A value of 0 or less skips all section work, and no section or
        /// question outcome changes what is returned. For example, if the second of two sections
        /// returns 0 from its insert, the method still returns the master's positive value.
        /// </summary>
        [OperationContract]
        public int Insert_Question_Paper_Auto(e_exam_master InsertRecord, List<e_exam_paper_sections> PaperSections)
        {
            // All commands below reuse this one connection, which is disposed when the using block
            // ends. No transaction is opened here, so an exception part way stops the remaining
            // calls, and this code does not roll back rows written by earlier ones.
            using (SqlConnection connection = Database.ConnectionClass.GetConnection())
            {
                connection.Open();
                SqlCommand cmd = new SqlCommand("e_exam_master_Insert_New", connection);
                cmd.CommandType = CommandType.StoredProcedure;

                // The exam id comes back through this output parameter, and it is read only after
                // the return value shows success.
                cmd.Parameters.Add("@exam_id", SqlDbType.Int).Direction = ParameterDirection.Output;
                cmd.Parameters.AddWithValue("@exam_name", InsertRecord.exam_name);
                // DateTime.MinValue, the value of an unset DateTime, is sent as SQL NULL rather
                // than as a date. start_time below gets the same treatment.
                if (InsertRecord.exam_date == DateTime.MinValue)
                    cmd.Parameters.AddWithValue("@exam_date", DBNull.Value);
                else
                    cmd.Parameters.AddWithValue("@exam_date", InsertRecord.exam_date);
                cmd.Parameters.AddWithValue("@exam_date_type", InsertRecord.exam_date_type);
                if (InsertRecord.start_time == DateTime.MinValue)
                    cmd.Parameters.AddWithValue("@start_time", DBNull.Value);
                else
                    cmd.Parameters.AddWithValue("@start_time", InsertRecord.start_time);
                cmd.Parameters.AddWithValue("@start_time_type", InsertRecord.start_time_type);
                cmd.Parameters.AddWithValue("@duration_min", InsertRecord.duration_min);
                cmd.Parameters.AddWithValue("@duration_min_type", InsertRecord.duration_min_type);
                cmd.Parameters.AddWithValue("@exam_for_subjectId", InsertRecord.exam_for_subjectId);
                cmd.Parameters.AddWithValue("@exam_forsubject_type", InsertRecord.exam_forsubject_type);
                cmd.Parameters.AddWithValue("@exam_type", InsertRecord.exam_type);
                cmd.Parameters.AddWithValue("@question_marks", InsertRecord.question_marks);
                cmd.Parameters.AddWithValue("@negative_marks", InsertRecord.negative_marks);
                cmd.Parameters.AddWithValue("@OrgId", InsertRecord.OrgId);
                cmd.Parameters.AddWithValue("@status", InsertRecord.status);
                // The prepared date is always the server's local time at the moment of the call,
                // never a value taken from the record.
                cmd.Parameters.AddWithValue("@prepared_date", System.DateTime.Now);
                cmd.Parameters.AddWithValue("@exam_for_courseId", InsertRecord.exam_for_courseId);
                cmd.Parameters.AddWithValue("@paper_Id", InsertRecord.paper_Id);
                cmd.Parameters.AddWithValue("@no_of_sets", InsertRecord.no_of_sets);
                cmd.Parameters.AddWithValue("@hierarchy_id", InsertRecord.hierarchy_id);
                cmd.Parameters.AddWithValue("@level1_id", InsertRecord.level1_id);
                cmd.Parameters.AddWithValue("@level2_id", InsertRecord.level2_id);
                cmd.Parameters.AddWithValue("@level3_id", InsertRecord.level3_id);
                cmd.Parameters.AddWithValue("@level4_id", InsertRecord.level4_id);
                cmd.Parameters.AddWithValue("@level5_id", InsertRecord.level5_id);
                cmd.Parameters.AddWithValue("@level6_id", InsertRecord.level6_id);
                cmd.Parameters.AddWithValue("@paper_type", InsertRecord.paper_type);
                cmd.Parameters.AddWithValue("@no_of_papers", InsertRecord.no_of_papers);
                // ReturnValue captures the procedure's RETURN status, and the code below treats
                // any value greater than 0 as success.
                cmd.Parameters.Add("@Return", SqlDbType.Int).Direction = ParameterDirection.ReturnValue;

                cmd.ExecuteNonQuery();

                // The direct cast needs an int, which is what a SQL Server procedure's RETURN
                // status is.
                int returnValue = (int)cmd.Parameters["@Return"].Value;

                if (returnValue > 0)
                {
                    int eid = (int)cmd.Parameters["@exam_id"].Value;
                    // A null PaperSections throws here, after the master row has already been
                    // written. An empty list leaves only the master row.
                    foreach (e_exam_paper_sections sectionRecord in PaperSections)
                    {
                        // A fresh command is built for every procedure call, so no parameters
                        // carry over from the previous call on cmd.
                        cmd = new SqlCommand("e_exam_paper_sections_Insert", connection);
                        cmd.CommandType = CommandType.StoredProcedure;
                        // Every section of a new exam is sent with @eps_id 0. The modify path
                        // sends the section's pk_Id through the same procedure instead.
                        cmd.Parameters.AddWithValue("@eps_id", 0);
                        cmd.Parameters.AddWithValue("@exam_id", eid);
                        cmd.Parameters.AddWithValue("@section_id", sectionRecord.section_Id);
                        cmd.Parameters.AddWithValue("@hierarchy_id", sectionRecord.hierarchy_id);
                        cmd.Parameters.AddWithValue("@level1_id", sectionRecord.level1_id);
                        cmd.Parameters.AddWithValue("@level2_id", sectionRecord.level2_id);
                        cmd.Parameters.AddWithValue("@level3_id", sectionRecord.level3_id);
                        cmd.Parameters.AddWithValue("@level4_id", sectionRecord.level4_id);
                        cmd.Parameters.AddWithValue("@level5_id", sectionRecord.level5_id);
                        cmd.Parameters.AddWithValue("@level6_id", sectionRecord.level6_id);
                        cmd.Parameters.AddWithValue("@qtype_id", sectionRecord.qtype_id);
                        cmd.Parameters.AddWithValue("@priority_id", sectionRecord.priority_id);
                        cmd.Parameters.AddWithValue("@no_q", sectionRecord.no_q);
                        cmd.Parameters.Add("@Return", SqlDbType.Int).Direction = ParameterDirection.ReturnValue;

                        cmd.ExecuteNonQuery();

                        // This section's return value is later passed as @epse_id to both the
                        // delete and the insert procedures. It has to be positive before any
                        // question rows are written for the section.
                        int returnValueSection = (int)cmd.Parameters["@Return"].Value;

                        if (returnValueSection > 0)
                        {
                            // The first argument is 0, and the rest are this section's six level
                            // ids, question type and priority. All papers of this section draw
                            // from the one list returned here.
                            List<e_Questions> QuestionRecords = getMultiCriteriaQuestions(0, sectionRecord.level1_id, sectionRecord.level2_id, sectionRecord.level3_id, sectionRecord.level4_id, sectionRecord.level5_id, sectionRecord.level6_id, sectionRecord.qtype_id, sectionRecord.priority_id);
                            // Questions are drawn only when at least as many questions match as the
                            // section asks for. With a smaller count, the section row is kept but
                            // gets no paper questions.
                            if (QuestionRecords.Count >= sectionRecord.no_q)
                            {
                                // Papers are numbered from 1 to no_of_papers. When no_of_papers is
                                // 0 or less, the section keeps its row but gets no set rows.
                                for (int i = 1; i <= InsertRecord.no_of_papers; i++)
                                {
                                    List<e_Questions> myQuestions = new List<e_Questions>();
                                    // GetRandomNos is called again for each paper, so each paper
                                    // gets its own draw of no_q positions from the matching list.
                                    // The positions are used as 1-based, hence the a - 1, and
                                    // indexing stays in range only while every value lies between
                                    // 1 and the list count. For example, with 12 matches and no_q
                                    // 5, five values in 1..12 pick this paper's five questions.
                                    int[] QuestionIndexes = GetRandomNos(QuestionRecords.Count, sectionRecord.no_q);
                                    foreach (int a in QuestionIndexes)
                                    {
                                        myQuestions.Add(QuestionRecords[a - 1]);
                                    }

                                    // This call runs once per paper, before the set loop, with the
                                    // same paper number, section value and type "A" that the
                                    // inserts below use. Because of that order, it cannot touch
                                    // the rows this paper is about to receive in this call.
                                    cmd = new SqlCommand("e_exam_set_paper_questions_Delete", connection);
                                    cmd.CommandType = CommandType.StoredProcedure;
                                    cmd.Parameters.AddWithValue("@paper_no", i);
                                    cmd.Parameters.AddWithValue("@epse_id", returnValueSection);
                                    cmd.Parameters.AddWithValue("@paper_type", "A");
                                    cmd.Parameters.Add("@Return", SqlDbType.Int).Direction = ParameterDirection.ReturnValue;
                                    cmd.ExecuteNonQuery();

                                    // Sets are numbered from 1 to no_of_sets. All sets of one
                                    // paper share the questions picked for that paper; each set
                                    // only gets its own sequence of positions from a fresh
                                    // GetRandomNos(qcount, qcount) call over that same selection.
                                    for (int j = 1; j <= InsertRecord.no_of_sets; j++)
                                    {
                                        int qcount = myQuestions.Count;
                                        int[] QuestionIndexes2 = GetRandomNos(qcount, qcount);
                                        // One insert is made per position, copying the question's
                                        // id, its six choices and its answer from the question
                                        // record. For example, 2 papers, 3 sets and no_q 5 give 2
                                        // deletes and 2 × 3 × 5 = 30 inserts for this section.
                                        foreach (int a in QuestionIndexes2)
                                        {
                                            cmd = new SqlCommand("e_exam_set_paper_questions_Insert", connection);
                                            cmd.CommandType = CommandType.StoredProcedure;
                                            cmd.Parameters.AddWithValue("@paper_no", i);
                                            cmd.Parameters.AddWithValue("@set_no", j);
                                            cmd.Parameters.AddWithValue("@epse_id", returnValueSection);
                                            cmd.Parameters.AddWithValue("@Question_ID", myQuestions[a - 1].Question_ID);
                                            cmd.Parameters.AddWithValue("@choice_1", myQuestions[a - 1].choice_one);
                                            cmd.Parameters.AddWithValue("@choice_2", myQuestions[a - 1].choice_two);
                                            cmd.Parameters.AddWithValue("@choice_3", myQuestions[a - 1].choice_three);
                                            cmd.Parameters.AddWithValue("@choice_4", myQuestions[a - 1].choice_four);
                                            cmd.Parameters.AddWithValue("@choice_5", myQuestions[a - 1].choice_five);
                                            cmd.Parameters.AddWithValue("@choice_6", myQuestions[a - 1].choice_six);
                                            cmd.Parameters.AddWithValue("@answer", myQuestions[a - 1].answer);
                                            cmd.Parameters.AddWithValue("@paper_type", "A");
                                            cmd.Parameters.Add("@Return", SqlDbType.Int).Direction = ParameterDirection.ReturnValue;
                                            cmd.ExecuteNonQuery();
                                        }
                                    }
                                }
                            }
                        }
                    }
                }

                // Only the master result is returned, even when the section loop wrote nothing.
                return returnValue;
            }
        }

        /// <summary>
        /// Creates a new exam whose questions are chosen by the caller. A question belongs to a
        /// section when its section_Id matches, so questions whose section_Id matches no entry in
        /// PaperSections are never written. The method writes epse_id values back into the caller's
        /// question objects, so the caller's list is changed as a side effect.
        /// </summary>
        [OperationContract]
        public int Insert_Question_Paper_Manual(e_exam_master InsertRecord, List<e_exam_paper_sections> PaperSections, List<e_Questions> PaperQuestions)
        {
            using (SqlConnection connection = Database.ConnectionClass.GetConnection())
            {
                connection.Open();
                // The master insert uses the same procedure and parameters as the automatic
                // insert, including the record's own paper_type.
                SqlCommand cmd = new SqlCommand("e_exam_master_Insert_New", connection);
                cmd.CommandType = CommandType.StoredProcedure;

                cmd.Parameters.Add("@exam_id", SqlDbType.Int).Direction = ParameterDirection.Output;
                cmd.Parameters.AddWithValue("@exam_name", InsertRecord.exam_name);
                if (InsertRecord.exam_date == DateTime.MinValue)
                    cmd.Parameters.AddWithValue("@exam_date", DBNull.Value);
                else
                    cmd.Parameters.AddWithValue("@exam_date", InsertRecord.exam_date);
                cmd.Parameters.AddWithValue("@exam_date_type", InsertRecord.exam_date_type);
                if (InsertRecord.start_time == DateTime.MinValue)
                    cmd.Parameters.AddWithValue("@start_time", DBNull.Value);
                else
                    cmd.Parameters.AddWithValue("@start_time", InsertRecord.start_time);
                cmd.Parameters.AddWithValue("@start_time_type", InsertRecord.start_time_type);
                cmd.Parameters.AddWithValue("@duration_min", InsertRecord.duration_min);
                cmd.Parameters.AddWithValue("@duration_min_type", InsertRecord.duration_min_type);
                cmd.Parameters.AddWithValue("@exam_for_subjectId", InsertRecord.exam_for_subjectId);
                cmd.Parameters.AddWithValue("@exam_forsubject_type", InsertRecord.exam_forsubject_type);
                cmd.Parameters.AddWithValue("@exam_type", InsertRecord.exam_type);
                cmd.Parameters.AddWithValue("@question_marks", InsertRecord.question_marks);
                cmd.Parameters.AddWithValue("@negative_marks", InsertRecord.negative_marks);
                cmd.Parameters.AddWithValue("@OrgId", InsertRecord.OrgId);
                cmd.Parameters.AddWithValue("@status", InsertRecord.status);
                cmd.Parameters.AddWithValue("@prepared_date", System.DateTime.Now);
                cmd.Parameters.AddWithValue("@exam_for_courseId", InsertRecord.exam_for_courseId);
                cmd.Parameters.AddWithValue("@paper_Id", InsertRecord.paper_Id);
                cmd.Parameters.AddWithValue("@no_of_sets", InsertRecord.no_of_sets);
                cmd.Parameters.AddWithValue("@hierarchy_id", InsertRecord.hierarchy_id);
                cmd.Parameters.AddWithValue("@level1_id", InsertRecord.level1_id);
                cmd.Parameters.AddWithValue("@level2_id", InsertRecord.level2_id);
                cmd.Parameters.AddWithValue("@level3_id", InsertRecord.level3_id);
                cmd.Parameters.AddWithValue("@level4_id", InsertRecord.level4_id);
                cmd.Parameters.AddWithValue("@level5_id", InsertRecord.level5_id);
                cmd.Parameters.AddWithValue("@level6_id", InsertRecord.level6_id);
                cmd.Parameters.AddWithValue("@paper_type", InsertRecord.paper_type);
                cmd.Parameters.AddWithValue("@no_of_papers", InsertRecord.no_of_papers);
                cmd.Parameters.Add("@Return", SqlDbType.Int).Direction = ParameterDirection.ReturnValue;

                cmd.ExecuteNonQuery();

                int returnValue = (int)cmd.Parameters["@Return"].Value;

                if (returnValue > 0)
                {
                    // The new exam id is read from the output parameter only after the master call
                    // reports success.
                    int eid = (int)cmd.Parameters["@exam_id"].Value;
                    foreach (e_exam_paper_sections sectionRecord in PaperSections)
                    {
                        cmd = new SqlCommand("e_exam_paper_sections_Insert", connection);
                        cmd.CommandType = CommandType.StoredProcedure;
                        cmd.Parameters.AddWithValue("@eps_id", 0);
                        cmd.Parameters.AddWithValue("@exam_id", eid);
                        cmd.Parameters.AddWithValue("@section_id", sectionRecord.section_Id);
                        cmd.Parameters.AddWithValue("@hierarchy_id", sectionRecord.hierarchy_id);
                        cmd.Parameters.AddWithValue("@level1_id", sectionRecord.level1_id);
                        cmd.Parameters.AddWithValue("@level2_id", sectionRecord.level2_id);
                        cmd.Parameters.AddWithValue("@level3_id", sectionRecord.level3_id);
                        cmd.Parameters.AddWithValue("@level4_id", sectionRecord.level4_id);
                        cmd.Parameters.AddWithValue("@level5_id", sectionRecord.level5_id);
                        cmd.Parameters.AddWithValue("@level6_id", sectionRecord.level6_id);
                        cmd.Parameters.AddWithValue("@qtype_id", sectionRecord.qtype_id);
                        cmd.Parameters.AddWithValue("@priority_id", sectionRecord.priority_id);
                        cmd.Parameters.AddWithValue("@no_q", sectionRecord.no_q);
                        cmd.Parameters.Add("@Return", SqlDbType.Int).Direction = ParameterDirection.ReturnValue;

                        cmd.ExecuteNonQuery();

                        // Convert.ToInt32 is used here in place of the direct cast used elsewhere,
                        // so a boxed number of another numeric type still converts to an int.
                        int returnValueSection = Convert.ToInt32(cmd.Parameters["@Return"].Value);
                        if (returnValueSection > 0)
                        {
                            // A failure inside a section is not caught, so the call fails rather
                            // than report success with the section's questions missing.
                            {
                                // Each of this section's questions is linked to the section row,
                                // with the section's return value as @eps_id and the set number
                                // always 1. Questions whose section_Id matches no section are
                                // simply never reached.
                                foreach (e_Questions PaperQuestion in PaperQuestions.Where(k => k.section_Id == sectionRecord.section_Id))
                                {
                                    cmd = new SqlCommand("e_exam_paper_section_questions_Insert", connection);
                                    cmd.CommandType = CommandType.StoredProcedure;
                                    cmd.Parameters.AddWithValue("@epse_id", 0);
                                    cmd.Parameters.AddWithValue("@eps_id", returnValueSection);
                                    cmd.Parameters.AddWithValue("@Question_ID", PaperQuestion.Question_ID);
                                    cmd.Parameters.AddWithValue("@set_no", 1);
                                    cmd.Parameters.Add("@epse_id_out", SqlDbType.Int).Direction = ParameterDirection.Output;
                                    cmd.Parameters.Add("@Return", SqlDbType.Int).Direction = ParameterDirection.ReturnValue;
                                    cmd.ExecuteNonQuery();

                                    // Only a return of exactly 1 counts as success here. On any
                                    // other value, the question's epse_id keeps whatever it held
                                    // before, and that value is then used for its set rows below.
                                    int returnValueSectionInsert = Convert.ToInt32(cmd.Parameters["@Return"].Value);

                                    if (returnValueSectionInsert == 1)
                                    {
                                        // The output id is stored on the caller's object, and the
                                        // set inserts below read it from there. That is why this
                                        // loop has to finish before they run.
                                        PaperQuestion.epse_id = Convert.ToInt32(cmd.Parameters["@epse_id_out"].Value);
                                    }
                                }

                                // The filter is run again after the loop. Because it returns the
                                // same objects, the epse_id values written above are visible here.
                                List<e_Questions> Questions = PaperQuestions.Where(k => k.section_Id == sectionRecord.section_Id).ToList();

                                // A section with no matching questions in PaperQuestions keeps its
                                // section row but gets no paper rows.
                                if (Questions.Count > 0)
                                {
                                    for (int i = 1; i <= InsertRecord.no_of_papers; i++)
                                    {
                                        cmd = new SqlCommand("e_exam_set_paper_questions_Delete", connection);
                                        cmd.CommandType = CommandType.StoredProcedure;
                                        cmd.Parameters.AddWithValue("@paper_no", i);
                                        // The delete uses the first question's epse_id, while each
                                        // insert below passes its own question's epse_id.
                                        cmd.Parameters.AddWithValue("@epse_id", Questions[0].epse_id);
                                        cmd.Parameters.AddWithValue("@paper_type", "M");
                                        cmd.Parameters.Add("@Return", SqlDbType.Int).Direction = ParameterDirection.ReturnValue;
                                        cmd.ExecuteNonQuery();

                                        // Unlike the automatic methods, every paper and set of a
                                        // section uses all of the section's questions, and only
                                        // their order comes from GetRandomNos. For example, 4
                                        // questions, 2 papers and 3 sets give 4 link inserts, 2
                                        // deletes and 2 × 3 × 4 = 24 set inserts.
                                        for (int j = 1; j <= InsertRecord.no_of_sets; j++)
                                        {
                                            int qcount = Questions.Count;
                                            int[] QuestionIndexes2 = GetRandomNos(qcount, qcount);
                                            foreach (int a in QuestionIndexes2)
                                            {
                                                cmd = new SqlCommand("e_exam_set_paper_questions_Insert", connection);
                                                cmd.CommandType = CommandType.StoredProcedure;
                                                cmd.Parameters.AddWithValue("@paper_no", i);
                                                cmd.Parameters.AddWithValue("@set_no", j);
                                                // Positions from GetRandomNos are 1-based, so a - 1
                                                // indexes Questions, and each row carries the
                                                // epse_id stored on that question by the link loop.
                                                cmd.Parameters.AddWithValue("@epse_id", Questions[a - 1].epse_id);
                                                cmd.Parameters.AddWithValue("@Question_ID", Questions[a - 1].Question_ID);
                                                cmd.Parameters.AddWithValue("@choice_1", Questions[a - 1].choice_one);
                                                cmd.Parameters.AddWithValue("@choice_2", Questions[a - 1].choice_two);
                                                cmd.Parameters.AddWithValue("@choice_3", Questions[a - 1].choice_three);
                                                cmd.Parameters.AddWithValue("@choice_4", Questions[a - 1].choice_four);
                                                cmd.Parameters.AddWithValue("@choice_5", Questions[a - 1].choice_five);
                                                cmd.Parameters.AddWithValue("@choice_6", Questions[a - 1].choice_six);
                                                cmd.Parameters.AddWithValue("@answer", Questions[a - 1].answer);
                                                // The literal type "M" matches the one passed to the
                                                // delete above, where the automatic methods pass
                                                // "A".
                                                cmd.Parameters.AddWithValue("@paper_type", "M");
                                                cmd.Parameters.Add("@Return", SqlDbType.Int).Direction = ParameterDirection.ReturnValue;
                                                cmd.ExecuteNonQuery();
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }

                // As in the automatic insert, only the master procedure's return value is
                // returned.
                return returnValue;
            }
        }

        [OperationContract]
        public int Modify_Question_Paper_Auto(e_exam_master ModifyRecord, List<e_exam_paper_sections> PaperSections)
        {
            using (SqlConnection connection = Database.ConnectionClass.GetConnection())
            {
                connection.Open();
                SqlCommand cmd = new SqlCommand("e_exam_master_Modify_New", connection);
                cmd.CommandType = CommandType.StoredProcedure;

                // @exam_id is an input here and identifies the row the modify procedure works on.
                cmd.Parameters.AddWithValue("@exam_id", ModifyRecord.exam_id);
                cmd.Parameters.AddWithValue("@exam_name", ModifyRecord.exam_name);
                if (ModifyRecord.exam_date == DateTime.MinValue)
                    cmd.Parameters.AddWithValue("@exam_date", DBNull.Value);
                else
                    cmd.Parameters.AddWithValue("@exam_date", ModifyRecord.exam_date);
                cmd.Parameters.AddWithValue("@exam_date_type", ModifyRecord.exam_date_type);
                if (ModifyRecord.start_time == DateTime.MinValue)
                    cmd.Parameters.AddWithValue("@start_time", DBNull.Value);
                else
                    cmd.Parameters.AddWithValue("@start_time", ModifyRecord.start_time);
                cmd.Parameters.AddWithValue("@start_time_type", ModifyRecord.start_time_type);
                cmd.Parameters.AddWithValue("@duration_min", ModifyRecord.duration_min);
                cmd.Parameters.AddWithValue("@duration_min_type", ModifyRecord.duration_min_type);
                cmd.Parameters.AddWithValue("@exam_for_subjectId", ModifyRecord.exam_for_subjectId);
                cmd.Parameters.AddWithValue("@exam_forsubject_type", ModifyRecord.exam_forsubject_type);
                cmd.Parameters.AddWithValue("@exam_type", ModifyRecord.exam_type);
                cmd.Parameters.AddWithValue("@question_marks", ModifyRecord.question_marks);
                cmd.Parameters.AddWithValue("@negative_marks", ModifyRecord.negative_marks);
                cmd.Parameters.AddWithValue("@OrgId", ModifyRecord.OrgId);
                cmd.Parameters.AddWithValue("@status", ModifyRecord.status);
                // As in the inserts, the prepared date is replaced with the server's current local
                // time on every modify.
                cmd.Parameters.AddWithValue("@prepared_date", System.DateTime.Now);
                cmd.Parameters.AddWithValue("@exam_for_courseId", ModifyRecord.exam_for_courseId);
                cmd.Parameters.AddWithValue("@paper_Id", ModifyRecord.paper_Id);
                cmd.Parameters.AddWithValue("@no_of_sets", ModifyRecord.no_of_sets);
                cmd.Parameters.AddWithValue("@hierarchy_id", ModifyRecord.hierarchy_id);
                cmd.Parameters.AddWithValue("@level1_id", ModifyRecord.level1_id);
                cmd.Parameters.AddWithValue("@level2_id", ModifyRecord.level2_id);
                cmd.Parameters.AddWithValue("@level3_id", ModifyRecord.level3_id);
                cmd.Parameters.AddWithValue("@level4_id", ModifyRecord.level4_id);
                cmd.Parameters.AddWithValue("@level5_id", ModifyRecord.level5_id);
                cmd.Parameters.AddWithValue("@level6_id", ModifyRecord.level6_id);
                cmd.Parameters.AddWithValue("@no_of_papers", ModifyRecord.no_of_papers);
                // The modify procedure's RETURN status again decides whether any section work
                // happens.
                cmd.Parameters.Add("@Return", SqlDbType.Int).Direction = ParameterDirection.ReturnValue;

                cmd.ExecuteNonQuery();

                int returnValue = (int)cmd.Parameters["@Return"].Value;

                if (returnValue > 0)
                {
                    // The id is taken from the record, since the modify procedure returns no exam
                    // id.
                    int eid = ModifyRecord.exam_id;
                    // Only the sections passed in are processed, so any section left out of
                    // PaperSections gets no new rows from this call.
                    foreach (e_exam_paper_sections sectionRecord in PaperSections)
                    {
                        cmd = new SqlCommand("e_exam_paper_sections_Insert", connection);
                        cmd.CommandType = CommandType.StoredProcedure;
                        // The section's pk_Id is passed as @eps_id to the same procedure that the
                        // insert paths call with 0.
                        cmd.Parameters.AddWithValue("@eps_id", sectionRecord.pk_Id);
                        cmd.Parameters.AddWithValue("@exam_id", eid);
                        cmd.Parameters.AddWithValue("@section_id", sectionRecord.section_Id);
                        cmd.Parameters.AddWithValue("@hierarchy_id", sectionRecord.hierarchy_id);
                        cmd.Parameters.AddWithValue("@level1_id", sectionRecord.level1_id);
                        cmd.Parameters.AddWithValue("@level2_id", sectionRecord.level2_id);
                        cmd.Parameters.AddWithValue("@level3_id", sectionRecord.level3_id);
                        cmd.Parameters.AddWithValue("@level4_id", sectionRecord.level4_id);
                        cmd.Parameters.AddWithValue("@level5_id", sectionRecord.level5_id);
                        cmd.Parameters.AddWithValue("@level6_id", sectionRecord.level6_id);
                        cmd.Parameters.AddWithValue("@qtype_id", sectionRecord.qtype_id);
                        cmd.Parameters.AddWithValue("@priority_id", sectionRecord.priority_id);
                        cmd.Parameters.AddWithValue("@no_q", sectionRecord.no_q);
                        cmd.Parameters.Add("@Return", SqlDbType.Int).Direction = ParameterDirection.ReturnValue;

                        cmd.ExecuteNonQuery();

                        // As in the insert, this return value becomes the @epse_id for the delete
                        // and set inserts of this section.
                        int returnValueSection = (int)cmd.Parameters["@Return"].Value;

                        if (returnValueSection > 0)
                        {
                            // The matching questions are fetched again on every modify, so the
                            // pool reflects the question data at the time of the call.
                            List<e_Questions> QuestionRecords = getMultiCriteriaQuestions(0, sectionRecord.level1_id, sectionRecord.level2_id, sectionRecord.level3_id, sectionRecord.level4_id, sectionRecord.level5_id, sectionRecord.level6_id, sectionRecord.qtype_id, sectionRecord.priority_id);
                            // As in the insert, questions are drawn only when at least as many
                            // questions match as the section asks for.
                            if (QuestionRecords.Count >= sectionRecord.no_q)
                            {
                                // Every modify makes a new GetRandomNos draw per paper, so saving
                                // again regenerates the questions of each paper rather than
                                // keeping the earlier choice.
                                for (int i = 1; i <= ModifyRecord.no_of_papers; i++)
                                {
                                    List<e_Questions> myQuestions = new List<e_Questions>();
                                    int[] QuestionIndexes = GetRandomNos(QuestionRecords.Count, sectionRecord.no_q);
                                    foreach (int a in QuestionIndexes)
                                    {
                                        myQuestions.Add(QuestionRecords[a - 1]);
                                    }

                                    // The delete runs once per paper before its set loop, keyed by
                                    // the same paper number, section value and type "A" as the
                                    // inserts that follow it.
                                    cmd = new SqlCommand("e_exam_set_paper_questions_Delete", connection);
                                    cmd.CommandType = CommandType.StoredProcedure;
                                    cmd.Parameters.AddWithValue("@paper_no", i);
                                    cmd.Parameters.AddWithValue("@epse_id", returnValueSection);
                                    cmd.Parameters.AddWithValue("@paper_type", "A");
                                    cmd.Parameters.Add("@Return", SqlDbType.Int).Direction = ParameterDirection.ReturnValue;
                                    cmd.ExecuteNonQuery();

                                    // As in the insert, the sets of one paper reuse that paper's
                                    // selection, and each set gets its own order from a fresh
                                    // GetRandomNos(qcount, qcount) call.
                                    for (int j = 1; j <= ModifyRecord.no_of_sets; j++)
                                    {
                                        int qcount = myQuestions.Count;
                                        int[] QuestionIndexes2 = GetRandomNos(qcount, qcount);
                                        foreach (int a in QuestionIndexes2)
                                        {
                                            // Each insert copies the question's id, its six
                                            // choices and its answer, with 1-based positions read
                                            // through a - 1.
                                            cmd = new SqlCommand("e_exam_set_paper_questions_Insert", connection);
                                            cmd.CommandType = CommandType.StoredProcedure;
                                            cmd.Parameters.AddWithValue("@paper_no", i);
                                            cmd.Parameters.AddWithValue("@set_no", j);
                                            cmd.Parameters.AddWithValue("@epse_id", returnValueSection);
                                            cmd.Parameters.AddWithValue("@Question_ID", myQuestions[a - 1].Question_ID);
                                            cmd.Parameters.AddWithValue("@choice_1", myQuestions[a - 1].choice_one);
                                            cmd.Parameters.AddWithValue("@choice_2", myQuestions[a - 1].choice_two);
                                            cmd.Parameters.AddWithValue("@choice_3", myQuestions[a - 1].choice_three);
                                            cmd.Parameters.AddWithValue("@choice_4", myQuestions[a - 1].choice_four);
                                            cmd.Parameters.AddWithValue("@choice_5", myQuestions[a - 1].choice_five);
                                            cmd.Parameters.AddWithValue("@choice_6", myQuestions[a - 1].choice_six);
                                            cmd.Parameters.AddWithValue("@answer", myQuestions[a - 1].answer);
                                            cmd.Parameters.AddWithValue("@paper_type", "A");
                                            cmd.Parameters.Add("@Return", SqlDbType.Int).Direction = ParameterDirection.ReturnValue;
                                            cmd.ExecuteNonQuery();
                                        }
                                    }
                                }
                            }
                        }
                    }
                }

                // The caller sees only the master modify result, not how many section or question
                // rows were written.
                return returnValue;
            }
        }
    }
}
