/*
 * Serves exam data for one organisation from a SQL Server database. It lists an exam's section
 * questions, builds printable paper markup, lists exams by type or for one student, and runs
 * stored procedures to modify, copy and delete exams, sections and section questions. Each read
 * opens its own connection, fills a DataTable through a SqlDataAdapter and projects the rows into
 * entity objects with LINQ to DataSet. Each write calls a stored procedure and returns that
 * procedure's integer RETURN value. generate_QuestionPaper chains several reads and hands the
 * results to a document generator, so the paper output depends on both question queries in the
 * first region.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using System.ServiceModel.Activation;
using System.Data.SqlClient;
using FenviTo.Database;
using System.Data;

namespace FenviTo
{
    public partial class TorrarelService
    {
        #region E_ExamSectionQuestions

        /// <summary>
        /// Returns every question placed in any section of the exam, one item per
        /// e_exam_paper_section_questions row, ordered by epse_id. The question text, choices and
        /// answer come from the question bank table e_Questions, not from a per-paper copy. The
        /// OrgId subquery filters by organisation: if ExamId belongs to another organisation, no
        /// rows match and the list is empty.
        /// </summary>
        [OperationContract]
        public List<e_Questions> get_e_Exam_Section_Questions(int OrgId, int ExamId)
        {
            using (SqlConnection SqlCon = ConnectionClass.GetConnection())
            {
                DataTable dt = new DataTable();
                SqlDataAdapter SqlDa = new SqlDataAdapter();

                SqlCommand SqlCmd;

                // Both joins are left joins, but the WHERE test on ps.exam_id discards any row
                // whose section is missing. A row whose question is missing is kept, and its text
                // and choice columns come back null.
                SqlCmd = new SqlCommand("select s.epse_id, s.eps_id, s.Question_ID, s.set_no, q.question, q.choice_one, q.choice_two, q.choice_three,"
                    + " q.choice_four, q.choice_five, q.choice_six, q.answer, ps.section_id"
                    + " from ((e_exam_paper_section_questions s left join e_Questions q ON s.Question_ID=q.Question_ID)"
                    + " left join e_exam_paper_sections ps ON s.eps_id=ps.eps_id) where ps.exam_id=" + ExamId
                    + " and ps.exam_id in (select exam_id from e_exam_master where OrgId=@OrgId) order by s.epse_id");
                // Only OrgId is bound as a parameter; ExamId is already part of the command text.
                SqlCmd.Parameters.AddWithValue("@OrgId", OrgId);
                SqlCon.Open();
                SqlCmd.Connection = SqlCon;

                SqlDa.SelectCommand = SqlCmd;

                // Fill opens and closes nothing extra here because the connection is already open;
                // it stays open until Close below.
                SqlDa.Fill(dt);

                // The LINQ query is deferred and only runs at ToList on the return line. That
                // still works after Close, because it reads the filled DataTable, not the
                // connection.
                var records = from row in dt.AsEnumerable()
                              select new e_Questions
                              {
                                  // Field<int> accepts no DBNull, so a null epse_id, eps_id,
                                  // Question_ID, set_no or section_id throws when the list is
                                  // built. The string fields simply become null.
                                  epse_id = row.Field<int>("epse_id"),
                                  eps_id = row.Field<int>("eps_id"),
                                  question = row.Field<string>("question"),
                                  Question_ID = row.Field<int>("Question_ID"),
                                  choice_one = row.Field<string>("choice_one"),
                                  choice_two = row.Field<string>("choice_two"),
                                  choice_three = row.Field<string>("choice_three"),
                                  choice_four = row.Field<string>("choice_four"),
                                  choice_five = row.Field<string>("choice_five"),
                                  choice_six = row.Field<string>("choice_six"),
                                  answer = row.Field<string>("answer"),
                                  sno = row.Field<int>("set_no"),
                                  section_Id = row.Field<int>("section_id")
                              };
                SqlCon.Close();
                return records.ToList();
            }
        }
        /// <summary>
        /// Returns the questions of one paper variant, chosen by paper number, set number and paper
        /// type. Choices and answer come from the per-paper table e_exam_set_paper_questions rather
        /// than from the question bank, and rows are ordered by pq.paper_id. The OrgId subquery
        /// limits results to the caller's organisation, as in the method above.
        /// </summary>
        [OperationContract]
        public List<e_Questions> get_e_Exam_Section_Questions_By_Paper(int OrgId, int ExamId, int PaperNo, int SetNo, string PaperType)
        {
            using (SqlConnection SqlCon = ConnectionClass.GetConnection())
            {
                DataTable dt = new DataTable();
                SqlDataAdapter SqlDa = new SqlDataAdapter();

                SqlCommand SqlCmd;

                // Only the exact string "M" takes the first branch. Every other value, null
                // included, takes the second branch, which always filters on paper_type 'A'. For
                // example, PaperType "X" returns the same rows as "A".
                if (PaperType == "M")
                {
                    // The M branch starts from section questions and joins per-paper rows on
                    // epse_id. The WHERE tests on pq columns drop rows with no per-paper match.
                    // Example: ExamId 5, PaperNo 2, SetNo 1 keeps only rows whose pq row has
                    // paper_no 2, set_no 1 and paper_type 'M'.
                    SqlCmd = new SqlCommand("select s.epse_id, s.eps_id, s.Question_ID, s.set_no, q.question, pq.choice_1, pq.choice_2, pq.choice_3,"
                        + " pq.choice_4, pq.choice_5, pq.choice_6, pq.answer, ps.section_id, qt.isMCQ"
                        + " from ((((e_exam_paper_section_questions s left join e_Questions q ON s.Question_ID=q.Question_ID)"
                        + " left join e_exam_paper_sections ps ON s.eps_id=ps.eps_id) left join e_exam_set_paper_questions pq ON pq.epse_id=s.epse_id) left join questionType qt ON q.qtype_id=qt.qtype_id) where ps.exam_id=" + ExamId + " and pq.paper_no=" + PaperNo + " and pq.set_no=" + SetNo + " and pq.paper_type='M'"
                        + " and ps.exam_id in (select exam_id from e_exam_master where OrgId=@OrgId) order by pq.paper_id");
                }
                else
                {
                    // The A branch starts from sections and matches pq.epse_id against the section
                    // id eps_id. It aliases eps_id as epse_id so both branches yield the same
                    // column names for the shared mapping below. Question_ID and set_no come from
                    // the per-paper row here, not from a section-question row.
                    SqlCmd = new SqlCommand("select ps.eps_id as epse_id, ps.eps_id, pq.Question_ID, pq.set_no, q.question, pq.choice_1, pq.choice_2, pq.choice_3,"
                        + " pq.choice_4, pq.choice_5, pq.choice_6, pq.answer, ps.section_id, qt.isMCQ"
                        + " from (((e_exam_paper_sections ps left join e_exam_set_paper_questions pq ON pq.epse_id=ps.eps_id)"
                         + " left join e_Questions q ON pq.Question_ID=q.Question_ID) left join questionType qt ON q.qtype_id=qt.qtype_id) where ps.exam_id="
                        + ExamId + " and pq.paper_no=" + PaperNo + " and pq.set_no=" + SetNo + " and pq.paper_type='A'"
                        + " and ps.exam_id in (select exam_id from e_exam_master where OrgId=@OrgId) order by pq.paper_id");
                }
                // OrgId is the only bound parameter; ExamId, PaperNo and SetNo are part of the
                // command text.
                SqlCmd.Parameters.AddWithValue("@OrgId", OrgId);
                SqlCon.Open();
                SqlCmd.Connection = SqlCon;

                SqlDa.SelectCommand = SqlCmd;

                SqlDa.Fill(dt);

                var records = from row in dt.AsEnumerable()
                              select new e_Questions
                              {
                                  // In rows from the A branch, epse_id holds a section id, not a
                                  // section-question id.
                                  epse_id = row.Field<int>("epse_id"),
                                  eps_id = row.Field<int>("eps_id"),
                                  question = row.Field<string>("question"),
                                  Question_ID = row.Field<int>("Question_ID"),
                                  choice_one = row.Field<string>("choice_1"),
                                  choice_two = row.Field<string>("choice_2"),
                                  choice_three = row.Field<string>("choice_3"),
                                  choice_four = row.Field<string>("choice_4"),
                                  choice_five = row.Field<string>("choice_5"),
                                  choice_six = row.Field<string>("choice_6"),
                                  answer = row.Field<string>("answer"),
                                  sno = row.Field<int>("set_no"),
                                  section_Id = row.Field<int>("section_id"),
                                  qtype_description = row.Field<string>("isMCQ")
                              };
                SqlCon.Close();
                return records.ToList();
            }
        }
        #endregion

        #region print paper

        /// <summary>
        /// Builds and returns the markup string for one paper and set of an exam. It loads the
        /// exam, its sections, the paper templates of the exam's paper_Id and the organisation
        /// record. It then loads the paper's questions and passes everything, with IsAnswers
        /// unchanged, to WordDocumentClass.Generate_Question_Paper.
        /// </summary>
        [OperationContract]
        public string generate_QuestionPaper(int OrgId, int Exam_Id, int PaperNo, int SetNo, string UserName, string IsAnswers)
        {
            // Only em[0] is used below; any further rows returned by this lookup are ignored.
            List<e_exam_master> em = get_e_ExamMaster_New(OrgId, "All", DateTime.MinValue, DateTime.MinValue, 0, 0, 0, 0, 0, 0, 0, Exam_Id);
            // This check runs before any use of em[0]. An empty lookup therefore raises a plain
            // Exception with a readable message instead of an index error.
            if (em.Count == 0) throw new Exception("Exam not found");

            List<e_exam_paper_sections> ps = get_e_Exam_Sections(OrgId, Exam_Id);
            List<e_paper_templates> pt = getPaperTemplates(OrgId, em[0].paper_Id);
            orgnization_master om = getOrganization(OrgId);

            // The exam's own paper_type picks the query branch. "M" reads section questions, and
            // any other value reads per-paper rows of type 'A'.
            List<e_Questions> eq = get_e_Exam_Section_Questions_By_Paper(OrgId, Exam_Id, PaperNo, SetNo, em[0].paper_type);

            // "A4" and the three boolean arguments are fixed on this path; only the organisation,
            // the exam data, PaperNo, SetNo, UserName and IsAnswers vary between calls.
            string paperMarkup = WordDocumentClass.Generate_Question_Paper(om, em[0], ps, pt, eq, "A4", UserName, true, true, false, PaperNo, SetNo,IsAnswers);

            return paperMarkup;
        }
        #endregion

        #region Exams

        #region Select
        /// <summary>
        /// Lists all exams of the organisation whose exam_type equals examtype exactly. A null
        /// examtype is sent as NULL. Under the default NULL comparison rules, exam_type = NULL is
        /// never true, so the list comes back empty.
        /// </summary>
        [OperationContract]
        public List<e_exam_master> get_e_ExamMaster(int OrgId, string examtype)
        {
            using (SqlConnection SqlCon = ConnectionClass.GetConnection())
            {
                DataTable dt = new DataTable();
                SqlDataAdapter SqlDa = new SqlDataAdapter();

                SqlCommand SqlCmd = new SqlCommand("select exam_id,exam_code,exam_name,exam_date,exam_date_type,start_time,start_time_type,duration_min,duration_min_type,exam_for_subjectId,exam_forsubject_type,exam_type,question_marks,negative_marks,status,prepared_date,exam_for_courseId" +
                "  from e_exam_master where OrgId=" + OrgId + " and exam_type=@examtype");
                // The cast to object lets ?? choose DBNull.Value, so a null string still binds an
                // explicit parameter value.
                SqlCmd.Parameters.AddWithValue("@examtype", (object)examtype ?? DBNull.Value);
                SqlCon.Open();
                SqlCmd.Connection = SqlCon;

                SqlDa.SelectCommand = SqlCmd;

                SqlDa.Fill(dt);

                var records = from row in dt.AsEnumerable()
                              select new e_exam_master
                              {
                                  // A NULL exam_date or start_time becomes DateTime.MinValue and
                                  // the display string "Any". Modify and Save_As turn MinValue
                                  // back into NULL, so these values round-trip. Times are shown on
                                  // a 12-hour clock in the current culture; for example 14:05
                                  // shows as "02:05 PM" under an English culture.
                                  exam_id = row.Field<int>("exam_id"), //1
                                  exam_code = row.Field<int>("exam_code"), //2
                                  exam_name = row.Field<string>("exam_name"),//3
                                  exam_date = row.IsNull("exam_date") ? DateTime.MinValue : (DateTime)row["exam_date"], //4
                                  start_time = row.IsNull("start_time") ? DateTime.MinValue : (DateTime)row["start_time"],
                                  string_exam_date = row.IsNull("exam_date") ? "Any" : ((DateTime)row["exam_date"]).ToString("dd/MM/yyyy"),
                                  string_start_time = row.IsNull("start_time") ? "Any" : ((DateTime)row["start_time"]).ToString("hh:mm tt"),
                                  exam_date_type = row.Field<string>("exam_date_type"),//5
                                  start_time_type = row.Field<string>("start_time_type"), // 6
                                  duration_min = row.Field<Int16>("duration_min"), // 7
                                  duration_min_type = row.Field<string>("duration_min_type"), // 8
                                  exam_for_subjectId = row.Field<int>("exam_for_subjectId"), // 9
                                  exam_forsubject_type = row.Field<string>("exam_forsubject_type"), //10
                                  exam_type = row.Field<string>("exam_type"), //15
                                  question_marks = row.Field<Decimal>("question_marks"),//16
                                  negative_marks = row.Field<Decimal>("negative_marks"),//17
                                  status = row.Field<string>("status"), // 18
                                  string_prepared_date = (row.Field<DateTime>("prepared_date")).ToString("dd/MM/yyyy"), // extra
                                  prepared_date = row.Field<DateTime>("prepared_date"),
                                  exam_for_courseId = row.Field<int>("exam_for_courseId")
                              };
                SqlCon.Close();
                return records.ToList();
            }
        }
        #endregion

        #region Modify

        /// <summary>
        /// Sends every editable field of the exam to the stored procedure e_exam_master_Modify. It
        /// returns the procedure's RETURN value, whose meaning is set by the procedure.
        /// </summary>
        [OperationContract]
        public int Modify_e_Exam_Master(e_exam_master InsertRecord)
        {
            using (SqlConnection SqlCon = ConnectionClass.GetConnection())
            {
                SqlCon.Open();
                SqlCommand SqlCmd = new SqlCommand("e_exam_master_Modify", SqlCon);
                SqlCmd.CommandType = System.Data.CommandType.StoredProcedure;

                SqlCmd.Parameters.AddWithValue("@exam_id", InsertRecord.exam_id);
                SqlCmd.Parameters.AddWithValue("@exam_name", InsertRecord.exam_name);
                // DateTime.MinValue is the value the readers in this class produce for a NULL
                // date, so it is mapped back to NULL here rather than stored as a real date.
                if (InsertRecord.exam_date == DateTime.MinValue)
                {
                    SqlCmd.Parameters.AddWithValue("@exam_date", System.DBNull.Value);
                }
                else
                {
                    SqlCmd.Parameters.AddWithValue("@exam_date", InsertRecord.exam_date);
                }
                SqlCmd.Parameters.AddWithValue("@exam_date_type", InsertRecord.exam_date_type);
                // Same MinValue-to-NULL rule as exam_date, applied to the start time.
                if (InsertRecord.start_time == DateTime.MinValue)
                {
                    SqlCmd.Parameters.AddWithValue("@start_time", System.DBNull.Value);
                }
                else
                {
                    SqlCmd.Parameters.AddWithValue("@start_time", InsertRecord.start_time);
                }
                SqlCmd.Parameters.AddWithValue("@start_time_type", InsertRecord.start_time_type);
                SqlCmd.Parameters.AddWithValue("@duration_min", InsertRecord.duration_min);
                SqlCmd.Parameters.AddWithValue("@duration_min_type", InsertRecord.duration_min_type);
                SqlCmd.Parameters.AddWithValue("@exam_for_subjectId", InsertRecord.exam_for_subjectId);
                SqlCmd.Parameters.AddWithValue("@exam_forsubject_type", InsertRecord.exam_forsubject_type);
                SqlCmd.Parameters.AddWithValue("@exam_for_courseId", InsertRecord.exam_for_courseId);
                SqlCmd.Parameters.AddWithValue("@student_ids", InsertRecord.student_ids);
                SqlCmd.Parameters.AddWithValue("@exam_type", InsertRecord.exam_type);
                SqlCmd.Parameters.AddWithValue("@question_marks", InsertRecord.question_marks);
                SqlCmd.Parameters.AddWithValue("@negative_marks", InsertRecord.negative_marks);
                SqlCmd.Parameters.AddWithValue("@OrgId", InsertRecord.OrgId);
                SqlCmd.Parameters.AddWithValue("@status", InsertRecord.status);

                // A ReturnValue parameter captures the procedure's RETURN integer. It is filled
                // only once ExecuteNonQuery completes, so it must be read afterwards.
                SqlCmd.Parameters.Add("@Return", SqlDbType.Int).Direction = ParameterDirection.ReturnValue;
                SqlCmd.ExecuteNonQuery();
                // The cast to int requires the procedure to return a value; the connection is
                // disposed by the using block when this method returns.
                int result = (int)SqlCmd.Parameters["@Return"].Value;

                return result;
            }
        }

        #endregion

        #region delete
        /// <summary>
        /// Deletes one exam through the stored procedure e_exam_master_Delete, keyed only by
        /// exam_id. It returns the procedure's RETURN code.
        /// </summary>
        [OperationContract]
        public int Delete_e_Exam_Master(int exam_id)
        {
            using (SqlConnection SqlCon = ConnectionClass.GetConnection())
            {
                SqlCon.Open();

                SqlCommand SqlCmd = new SqlCommand("e_exam_master_Delete", SqlCon);
                SqlCmd.CommandType = System.Data.CommandType.StoredProcedure;

                SqlCmd.Parameters.AddWithValue("@exam_id", exam_id);

                SqlCmd.Parameters.Add("@Return", SqlDbType.Int).Direction = ParameterDirection.ReturnValue;
                SqlCmd.ExecuteNonQuery();
                int result = (int)SqlCmd.Parameters["@Return"].Value;

                return result;
            }
        }
        /// <summary>
        /// Uses the same call pattern as Delete_e_Exam_Master but against e_exam_master_Delete_New.
        /// In this code, the two methods differ only in the procedure name.
        /// </summary>
        [OperationContract]
        public int Delete_e_Exam_Master_New(int exam_id)
        {
            using (SqlConnection SqlCon = ConnectionClass.GetConnection())
            {
                SqlCon.Open();

                SqlCommand SqlCmd = new SqlCommand("e_exam_master_Delete_New", SqlCon);
                SqlCmd.CommandType = System.Data.CommandType.StoredProcedure;

                SqlCmd.Parameters.AddWithValue("@exam_id", exam_id);

                SqlCmd.Parameters.Add("@Return", SqlDbType.Int).Direction = ParameterDirection.ReturnValue;
                SqlCmd.ExecuteNonQuery();
                int result = (int)SqlCmd.Parameters["@Return"].Value;

                return result;
            }
        }
        /// <summary>
        /// Deletes one exam section through e_exam_paper_sections_Delete, keyed by eps_id, and
        /// returns the procedure's RETURN code.
        /// </summary>
        [OperationContract]
        public int Delete_e_Exam_Paper_Section(int eps_id)
        {
            using (SqlConnection SqlCon = ConnectionClass.GetConnection())
            {
                SqlCon.Open();

                SqlCommand SqlCmd = new SqlCommand("e_exam_paper_sections_Delete", SqlCon);
                SqlCmd.CommandType = System.Data.CommandType.StoredProcedure;

                SqlCmd.Parameters.AddWithValue("@eps_id", eps_id);

                SqlCmd.Parameters.Add("@Return", SqlDbType.Int).Direction = ParameterDirection.ReturnValue;
                SqlCmd.ExecuteNonQuery();
                int result = (int)SqlCmd.Parameters["@Return"].Value;

                return result;
            }
        }
        /// <summary>
        /// Deletes one section question through e_exam_paper_section_questions_Delete, keyed by
        /// epse_id. Take the id from get_e_Exam_Section_Questions or from the M branch of the paper
        /// query, because in A-branch rows the epse_id field holds a section id.
        /// </summary>
        [OperationContract]
        public int Delete_e_Exam_Paper_Section_Question(int epse_id)
        {
            using (SqlConnection SqlCon = ConnectionClass.GetConnection())
            {
                SqlCon.Open();

                SqlCommand SqlCmd = new SqlCommand("e_exam_paper_section_questions_Delete", SqlCon);
                SqlCmd.CommandType = System.Data.CommandType.StoredProcedure;

                SqlCmd.Parameters.AddWithValue("@epse_id", epse_id);

                SqlCmd.Parameters.Add("@Return", SqlDbType.Int).Direction = ParameterDirection.ReturnValue;
                SqlCmd.ExecuteNonQuery();
                int result = (int)SqlCmd.Parameters["@Return"].Value;

                return result;
            }
        }
        #endregion

        /// <summary>
        /// Calls e_exam_master_SAVEAS with the same parameters as Modify_e_Exam_Master, plus a
        /// prepared_date. It returns the procedure's RETURN value.
        /// </summary>
        [OperationContract]
        public int Save_As_e_Exam_Master(e_exam_master InsertRecord)
        {
            using (SqlConnection SqlCon = ConnectionClass.GetConnection())
            {
                SqlCon.Open();
                SqlCommand SqlCmd = new SqlCommand("e_exam_master_SAVEAS", SqlCon);
                SqlCmd.CommandType = System.Data.CommandType.StoredProcedure;

                SqlCmd.Parameters.AddWithValue("@exam_id", InsertRecord.exam_id);
                SqlCmd.Parameters.AddWithValue("@exam_name", InsertRecord.exam_name);
                // MinValue dates become NULL, matching the reader convention used in Modify.
                if (InsertRecord.exam_date == DateTime.MinValue)
                {
                    SqlCmd.Parameters.AddWithValue("@exam_date", System.DBNull.Value);
                }
                else
                {
                    SqlCmd.Parameters.AddWithValue("@exam_date", InsertRecord.exam_date);
                }
                SqlCmd.Parameters.AddWithValue("@exam_date_type", InsertRecord.exam_date_type);
                if (InsertRecord.start_time == DateTime.MinValue)
                {
                    SqlCmd.Parameters.AddWithValue("@start_time", System.DBNull.Value);
                }
                else
                {
                    SqlCmd.Parameters.AddWithValue("@start_time", InsertRecord.start_time);
                }
                SqlCmd.Parameters.AddWithValue("@start_time_type", InsertRecord.start_time_type);
                SqlCmd.Parameters.AddWithValue("@duration_min", InsertRecord.duration_min);
                SqlCmd.Parameters.AddWithValue("@duration_min_type", InsertRecord.duration_min_type);
                SqlCmd.Parameters.AddWithValue("@exam_for_subjectId", InsertRecord.exam_for_subjectId);
                SqlCmd.Parameters.AddWithValue("@exam_forsubject_type", InsertRecord.exam_forsubject_type);
                SqlCmd.Parameters.AddWithValue("@exam_for_courseId", InsertRecord.exam_for_courseId);
                SqlCmd.Parameters.AddWithValue("@student_ids", InsertRecord.student_ids);
                SqlCmd.Parameters.AddWithValue("@exam_type", InsertRecord.exam_type);
                SqlCmd.Parameters.AddWithValue("@question_marks", InsertRecord.question_marks);
                SqlCmd.Parameters.AddWithValue("@negative_marks", InsertRecord.negative_marks);
                SqlCmd.Parameters.AddWithValue("@OrgId", InsertRecord.OrgId);
                SqlCmd.Parameters.AddWithValue("@status", InsertRecord.status);
                // prepared_date is always the server's local clock at call time;
                // InsertRecord.prepared_date is not sent.
                SqlCmd.Parameters.AddWithValue("@prepared_date", DateTime.Now);
                SqlCmd.Parameters.Add("@Return", SqlDbType.Int).Direction = ParameterDirection.ReturnValue;
                SqlCmd.ExecuteNonQuery();
                int result = (int)SqlCmd.Parameters["@Return"].Value;

                return result;
            }
        }

        /// <summary>
        /// Builds a student's list of online exams, those with exam_type 'O'. It first gathers
        /// course exams, then adds exams assigned to the student individually, then marks
        /// attendance from exam_result_main. Finally it drops unattended exams whose status is "N"
        /// and fills subject name, course name and sortingDate.
        /// </summary>
        [OperationContract]
        public List<e_exam_master> get_e_ExamsListforStudent(int orgid, int courseid, int studentID)
        {
            using (SqlConnection SqlCon = ConnectionClass.GetConnection())
            {
                DataTable dt = new DataTable();
                DataTable dt1 = new DataTable();
                DataTable dt3 = new DataTable();
                DataRow dr_new;
                SqlDataAdapter SqlDa = new SqlDataAdapter();

                SqlCommand SqlCmd;
                // A courseid of 0 means no course filter: every online exam of the organisation is
                // listed.
                if (courseid != 0)
                {
                    SqlCmd = new SqlCommand("select exam_id,exam_code,exam_name,exam_date,exam_date_type,start_time,start_time_type,duration_min,duration_min_type,exam_for_subjectId,exam_forsubject_type,exam_type,question_marks,negative_marks,status,prepared_date,exam_for_courseId" +
     "  from e_exam_master where exam_type='O' and exam_for_courseId=" + courseid + " and OrgId=" + orgid);
                }
                else
                    SqlCmd = new SqlCommand("select exam_id,exam_code,exam_name,exam_date,exam_date_type,start_time,start_time_type,duration_min,duration_min_type,exam_for_subjectId,exam_forsubject_type,exam_type,question_marks,negative_marks,status,prepared_date,exam_for_courseId" +
     "  from e_exam_master where exam_type='O' and OrgId=" + orgid);
                SqlCon.Open();
                SqlCmd.Connection = SqlCon;

                SqlDa.SelectCommand = SqlCmd;

                // dt holds the merged result. The later merge and attendance steps look up rows in
                // it by exam_id.
                SqlDa.Fill(dt);
                #region first optional and assignment
                // Exams linked to the student in e_exam_for_students are selected by student only,
                // excluding exams already tied to courseid. When courseid is 0, the subquery
                // excludes exams whose exam_for_courseId is 0.
                SqlCmd = new SqlCommand("select em.exam_id,em.exam_code,em.exam_name,em.exam_date,em.exam_date_type,em.start_time,em.start_time_type,em.duration_min,"+ 
                "em.duration_min_type,em.exam_for_subjectId,em.exam_forsubject_type,em.exam_type,em.question_marks,em.negative_marks,em.status,em.prepared_date,em.exam_for_courseId"+
                " from e_exam_for_students es inner join e_exam_master em on em.exam_id=es.exam_id where student_id=" + studentID + " and em.exam_type='O' and es.exam_id not in " +
                "(select exam_id from e_exam_master where exam_type='O' and exam_for_courseId=" + courseid + ")");
                SqlCmd.Connection = SqlCon;

                SqlDa.SelectCommand = SqlCmd;
                SqlDa.Fill(dt1);
                // A row is added only if its exam_id is not already in dt. For example, an
                // assigned exam 12 that the first query already returned is skipped, so it appears
                // once.
                foreach (DataRow dr in dt1.Rows)
                {
                    DataRow[] drex = dt.Select("exam_id=" + Convert.ToInt32(dr["exam_id"]));
                    if (drex.Length == 0)
                    {
                        // Columns are copied one by one because a DataRow belongs to its own table
                        // and cannot be added to another table directly.
                        dr_new = dt.NewRow();
                        dr_new["exam_id"] = dr["exam_id"];
                        dr_new["exam_code"] = dr["exam_code"];
                        dr_new["exam_name"] = dr["exam_name"];
                        dr_new["exam_date"] = dr["exam_date"];
                        dr_new["exam_date_type"] = dr["exam_date_type"];
                        dr_new["start_time"] = dr["start_time"];
                        dr_new["start_time_type"] = dr["start_time_type"];
                        dr_new["duration_min"] = dr["duration_min"];
                        dr_new["duration_min_type"] = dr["duration_min_type"];
                        dr_new["exam_for_subjectId"] = dr["exam_for_subjectId"];
                        dr_new["exam_forsubject_type"] = dr["exam_forsubject_type"];
                        dr_new["exam_type"] = dr["exam_type"];
                        dr_new["question_marks"] = dr["question_marks"];
                        dr_new["negative_marks"] = dr["negative_marks"];
                        dr_new["status"] = dr["status"];
                        dr_new["prepared_date"] = dr["prepared_date"];
                        dr_new["exam_for_courseId"] = dr["exam_for_courseId"];
                        dt.Rows.Add(dr_new);
                    }
                }
                #endregion
                #region studentattended
                // This lookup selects result rows where Reg_no equals studentID, for online exams
                // only. An exam without a result row stays unmarked.
                SqlCmd = new SqlCommand("select erm.exam_id,erm.end_time from exam_result_main erm inner join e_exam_master em on em.exam_id=erm.exam_id where em.exam_type='O' and erm.Reg_no=" + studentID);
                SqlCmd.Connection = SqlCon;

                SqlDa.SelectCommand = SqlCmd;
                SqlDa.Fill(dt3);
                // The column is added after both fills with the default string type. Rows without
                // a result keep DBNull, which the projection turns into "Absent".
                dt.Columns.Add("isExamAttended");
                foreach (DataRow dr in dt3.Rows)
                {
                    DataRow[] drex = dt.Select("exam_id=" + Convert.ToInt32(dr["exam_id"]));
                    // Every result row for the same exam overwrites the mark, so the last row in
                    // dt3 decides. Example: a NULL end_time followed by a set one gives "Present",
                    // and the reverse order gives "Partly".
                    if (drex.Length == 1)
                    {
                        if (dr["end_time"] is DBNull)
                        {
                            drex[0]["isExamAttended"] = "Partly";
                        }
                        else
                        {
                            drex[0]["isExamAttended"] = "Present";
                        }
                        // AcceptChanges returns edited rows to the Unchanged state; the projection
                        // below reads current values either way.
                        dt.AcceptChanges();
                    }
                }
                #endregion
             
                // The mapping matches get_e_ExamMaster, with one extra field, isExamAttended. It
                // is materialised at once with ToList so that entries can be removed below.
                var records = (from row in dt.AsEnumerable()
                               select new e_exam_master
                               {
                                   exam_id = row.Field<int>("exam_id"), //1
                                   exam_code = row.Field<int>("exam_code"), //2
                                   exam_name = row.Field<string>("exam_name"),//3
                                   exam_date = row.IsNull("exam_date") ? DateTime.MinValue : (DateTime)row["exam_date"], //4
                                   start_time = row.IsNull("start_time") ? DateTime.MinValue : (DateTime)row["start_time"],
                                   string_exam_date = row.IsNull("exam_date") ? "Any" : ((DateTime)row["exam_date"]).ToString("dd/MM/yyyy"),
                                   string_start_time = row.IsNull("start_time") ? "Any" : ((DateTime)row["start_time"]).ToString("hh:mm tt"),
                                   exam_date_type = row.Field<string>("exam_date_type"),//5
                                   start_time_type = row.Field<string>("start_time_type"), // 6
                                   duration_min = row.Field<Int16>("duration_min"), // 7
                                   duration_min_type = row.Field<string>("duration_min_type"), // 8
                                   exam_for_subjectId = row.Field<int>("exam_for_subjectId"), // 9
                                   exam_forsubject_type = row.Field<string>("exam_forsubject_type"), //10
                                   exam_type = row.Field<string>("exam_type"), //15
                                   question_marks = row.Field<Decimal>("question_marks"),//16
                                   negative_marks = row.Field<Decimal>("negative_marks"),//17
                                   status = row.Field<string>("status"), // 18
                                   string_prepared_date = (row.Field<DateTime>("prepared_date")).ToString("dd/MM/yyyy"), // extra
                                   prepared_date = row.Field<DateTime>("prepared_date"),
                                   exam_for_courseId = row.Field<int>("exam_for_courseId"),
                                   isExamAttended = row.IsNull("isExamAttended")?"Absent":row.Field<string>("isExamAttended")
                               }).ToList();

                // The connection is closed before the subject and class lookups run.
                SqlCon.Close();

                List<subject_master> sm = getsubjectList(orgid);
                List<class_master> cm = getClassList(orgid);

                // The loop walks a copy made by ToList, so Remove on records does not break the
                // enumeration.
                foreach (e_exam_master ee in records.ToList())
                {
                    // The non-short-circuit & evaluates both sides but gives the same result as
                    // &&. Example: Absent with status "N" is removed; Absent with status "Y" is
                    // kept.
                    if (ee.isExamAttended == "Absent" & ee.status == "N")
                    {
                        records.Remove(ee);
                    }
                    else
                    {
                        // SingleOrDefault throws if two subjects share the id. When none matches,
                        // the name falls back to "Not Applicable"; the course lookup below works
                        // the same way.
                        subject_master subject = sm.Where(q => q.subject_Id == ee.exam_for_subjectId).SingleOrDefault();
                        if (subject != null)
                            ee.subjectname = subject.subject_description;
                        else
                            ee.subjectname = "Not Applicable";
                        class_master course = cm.Where(q => q.class_Id == ee.exam_for_courseId).SingleOrDefault();
                        if (course != null)
                            ee.coursename = course.class_description;
                        else
                            ee.coursename = "Not Applicable";
                        // For date type "A", the sort key is prepared_date, and an unattended exam
                        // becomes "tobe" whatever its status. For other date types, the sort key
                        // is exam_date, which is MinValue when that date was NULL.
                        if (ee.exam_date_type == "A")
                        {
                            ee.sortingDate = ee.prepared_date;

                            if (ee.isExamAttended == "Absent")
                            {
                            ee.isExamAttended = "tobe";
                            }
                        }
                        else
                        {
                            ee.sortingDate = ee.exam_date;

                            // Here "tobe" needs status "Y". An unattended exam with any status
                            // other than "Y" or "N" stays "Absent".
                            if ((ee.isExamAttended == "Absent")&(ee.status=="Y"))
                            {
                                ee.isExamAttended = "tobe";
                            }
                        }
                    }
                }

                // The list keeps the table's row order. sortingDate is only filled in here; no
                // sort is applied before returning.
                return records.ToList();
            }
        }

        #endregion
    }
}
