/*
 * Saves a manually built exam paper and reads exams and their sections back for one organisation,
 * using ADO.NET against SQL Server. Modify_Question_Paper_Manual updates the exam master row, then
 * writes each section, attaches new questions to it, and rebuilds the per-paper, per-set question
 * lists, using GetRandomNos to order each set. get_e_ExamMaster_New and get_e_Exam_Sections run
 * filtered SELECTs with left joins to the hierarchy tables, turn the joined names into a " --> "
 * path string, and map each row to a data object. The reader and the writer share two conventions:
 * DateTime.MinValue stands for a NULL date, and a section's eps_id comes back as pk_Id so it can
 * be passed in again on save.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.ServiceModel;
using System.ServiceModel.Activation;
using System.Web;
using FenviTo.Database;

namespace FenviTo
{
    public partial class TorrarelService
    {
        /// <summary>
        /// Returns the return code of e_exam_master_Modify_New; section and question writes happen
        /// only when it is positive and never change what is returned. PaperQuestions is changed in
        /// place: each newly inserted question gets its epse_id from the procedure's output, which
        /// moves it from the "unsaved" filter to the "saved" filter used further down. Every step
        /// builds a fresh SqlCommand on the one open connection, with no transaction around them,
        /// so each procedure call commits on its own.
        /// </summary>
        [OperationContract]
        public int Modify_Question_Paper_Manual(e_exam_master ModifyRecord, List<e_exam_paper_sections> PaperSections, List<e_Questions> PaperQuestions)
        {
            int ReturnValue, eps_Id, paperNo, setNo, questionCount, questionResult;
            int[] RandomNos;
            using (SqlConnection conn = ConnectionClass.GetConnection())
            {
                conn.Open();
                // The exam row is updated first; all later work is gated on this call's return
                // code.
                SqlCommand sqlComm = new SqlCommand("e_exam_master_Modify_New", conn);
                sqlComm.CommandType = CommandType.StoredProcedure;
                sqlComm.Parameters.AddWithValue("@exam_id", ModifyRecord.exam_id);
                sqlComm.Parameters.AddWithValue("@exam_name", ModifyRecord.exam_name);
                // DateTime.MinValue means "no date": it is sent as NULL, and get_e_ExamMaster_New
                // turns a NULL back into MinValue, so an unset date round-trips unchanged.
                if (ModifyRecord.exam_date == DateTime.MinValue)
                    sqlComm.Parameters.AddWithValue("@exam_date", DBNull.Value);
                else
                    sqlComm.Parameters.AddWithValue("@exam_date", ModifyRecord.exam_date);
                sqlComm.Parameters.AddWithValue("@exam_date_type", ModifyRecord.exam_date_type);
                // Same MinValue-to-NULL rule as exam_date, applied to the start time.
                if (ModifyRecord.start_time == DateTime.MinValue)
                    sqlComm.Parameters.AddWithValue("@start_time", DBNull.Value);
                else
                    sqlComm.Parameters.AddWithValue("@start_time", ModifyRecord.start_time);
                sqlComm.Parameters.AddWithValue("@start_time_type", ModifyRecord.start_time_type);
                sqlComm.Parameters.AddWithValue("@duration_min", ModifyRecord.duration_min);
                sqlComm.Parameters.AddWithValue("@duration_min_type", ModifyRecord.duration_min_type);
                sqlComm.Parameters.AddWithValue("@exam_for_subjectId", ModifyRecord.exam_for_subjectId);
                sqlComm.Parameters.AddWithValue("@exam_forsubject_type", ModifyRecord.exam_forsubject_type);
                sqlComm.Parameters.AddWithValue("@exam_type", ModifyRecord.exam_type);
                sqlComm.Parameters.AddWithValue("@question_marks", ModifyRecord.question_marks);
                sqlComm.Parameters.AddWithValue("@negative_marks", ModifyRecord.negative_marks);
                sqlComm.Parameters.AddWithValue("@OrgId", ModifyRecord.OrgId);
                sqlComm.Parameters.AddWithValue("@status", ModifyRecord.status);
                // prepared_date is stamped with the server's local clock at save time and is not
                // taken from ModifyRecord.
                sqlComm.Parameters.AddWithValue("@prepared_date", DateTime.Now);
                sqlComm.Parameters.AddWithValue("@exam_for_courseId", ModifyRecord.exam_for_courseId);
                sqlComm.Parameters.AddWithValue("@paper_Id", ModifyRecord.paper_Id);
                sqlComm.Parameters.AddWithValue("@no_of_sets", ModifyRecord.no_of_sets);
                sqlComm.Parameters.AddWithValue("@hierarchy_id", ModifyRecord.hierarchy_id);
                sqlComm.Parameters.AddWithValue("@level1_id", ModifyRecord.level1_id);
                sqlComm.Parameters.AddWithValue("@level2_id", ModifyRecord.level2_id);
                sqlComm.Parameters.AddWithValue("@level3_id", ModifyRecord.level3_id);
                sqlComm.Parameters.AddWithValue("@level4_id", ModifyRecord.level4_id);
                sqlComm.Parameters.AddWithValue("@level5_id", ModifyRecord.level5_id);
                sqlComm.Parameters.AddWithValue("@level6_id", ModifyRecord.level6_id);
                sqlComm.Parameters.AddWithValue("@no_of_papers", ModifyRecord.no_of_papers);
                // The procedure's RETURN value reaches the caller only through a
                // ReturnValue-direction parameter, and it is filled in only after ExecuteNonQuery
                // completes.
                sqlComm.Parameters.Add("@Return", SqlDbType.Int).Direction = ParameterDirection.ReturnValue;
                sqlComm.ExecuteNonQuery();
                ReturnValue = (int)sqlComm.Parameters["@Return"].Value;
                // A zero or negative return skips every section and question step, and the caller
                // receives that value as is.
                if (ReturnValue > 0)
                {
                    // Sections are attached to the exam id the caller supplied, not to any value
                    // produced by the modify procedure.
                    int tmpExamId = ModifyRecord.exam_id;
                    foreach (e_exam_paper_sections sectionRecord in PaperSections)
                    {
                        sqlComm = new SqlCommand("e_exam_paper_sections_Insert", conn);
                        sqlComm.CommandType = CommandType.StoredProcedure;
                        // pk_Id carries the existing eps_id when the section was loaded through
                        // get_e_Exam_Sections; whether the procedure then updates or inserts is
                        // decided in the database.
                        sqlComm.Parameters.AddWithValue("@eps_id", sectionRecord.pk_Id);
                        sqlComm.Parameters.AddWithValue("@exam_id", tmpExamId);
                        sqlComm.Parameters.AddWithValue("@section_id", sectionRecord.section_Id);
                        sqlComm.Parameters.AddWithValue("@hierarchy_id", sectionRecord.hierarchy_id);
                        sqlComm.Parameters.AddWithValue("@level1_id", sectionRecord.level1_id);
                        sqlComm.Parameters.AddWithValue("@level2_id", sectionRecord.level2_id);
                        sqlComm.Parameters.AddWithValue("@level3_id", sectionRecord.level3_id);
                        sqlComm.Parameters.AddWithValue("@level4_id", sectionRecord.level4_id);
                        sqlComm.Parameters.AddWithValue("@level5_id", sectionRecord.level5_id);
                        sqlComm.Parameters.AddWithValue("@level6_id", sectionRecord.level6_id);
                        sqlComm.Parameters.AddWithValue("@qtype_id", sectionRecord.qtype_id);
                        sqlComm.Parameters.AddWithValue("@priority_id", sectionRecord.priority_id);
                        sqlComm.Parameters.AddWithValue("@no_q", sectionRecord.no_q);
                        sqlComm.Parameters.Add("@Return", SqlDbType.Int).Direction = ParameterDirection.ReturnValue;
                        sqlComm.ExecuteNonQuery();
                        // The return value is taken as the section's eps id; zero or less means
                        // that section's questions are not touched at all.
                        eps_Id = Convert.ToInt32(sqlComm.Parameters["@Return"].Value);
                        if (eps_Id > 0)
                        {
                            // Only questions not yet saved (epse_id 0) whose section_Id matches
                            // are inserted, and always as set 1. Matching is on section_Id alone,
                            // so two sections with the same section_Id would both take the same
                            // questions.
                            foreach (e_Questions questionRecord in PaperQuestions.Where(lm => lm.epse_id == 0 && lm.section_Id == sectionRecord.section_Id))
                            {
                                sqlComm = new SqlCommand("e_exam_paper_section_questions_Insert", conn);
                                sqlComm.CommandType = CommandType.StoredProcedure;
                                // Always 0 here, because the filter above selects only unsaved
                                // questions.
                                sqlComm.Parameters.AddWithValue("@epse_id", questionRecord.epse_id);
                                sqlComm.Parameters.AddWithValue("@eps_id", eps_Id);
                                sqlComm.Parameters.AddWithValue("@Question_ID", questionRecord.Question_ID);
                                sqlComm.Parameters.AddWithValue("@set_no", 1);
                                sqlComm.Parameters.Add("@epse_id_out", SqlDbType.Int).Direction = ParameterDirection.Output;
                                sqlComm.Parameters.Add("@Return", SqlDbType.Int).Direction = ParameterDirection.ReturnValue;
                                sqlComm.ExecuteNonQuery();
                                questionResult = Convert.ToInt32(sqlComm.Parameters["@Return"].Value);
                                // Only a return code of exactly 1 writes the new epse_id back into
                                // the caller's object; any other code leaves it at 0, which keeps
                                // that question out of the set building below.
                                if (questionResult == 1)
                                {
                                    questionRecord.epse_id = Convert.ToInt32(sqlComm.Parameters["@epse_id_out"].Value);
                                }
                            }
                            // Taken after the inserts so it holds both questions saved earlier and
                            // those just given an epse_id; ToList freezes the order that the
                            // 1-based random indexes below refer to.
                            List<e_Questions> sectionQuestions = PaperQuestions.Where(lm => lm.epse_id != 0 && lm.section_Id == sectionRecord.section_Id).ToList();
                            // A section with no saved questions gets no paper rows written, and
                            // its existing paper rows are not deleted either.
                            if (sectionQuestions.Count > 0)
                            {
                                // Papers and sets are both numbered from 1; a no_of_papers or
                                // no_of_sets of 0 means the matching loop body never runs.
                                for (paperNo = 1; paperNo <= ModifyRecord.no_of_papers; paperNo++)
                                {
                                    // Clears this paper's existing rows before its sets are
                                    // written again. The section is identified only through the
                                    // epse_id of its first saved question, and paper_type "M" on
                                    // both the delete and the insert limits the rebuild to manual
                                    // rows.
                                    sqlComm = new SqlCommand("e_exam_set_paper_questions_Delete", conn);
                                    sqlComm.CommandType = CommandType.StoredProcedure;
                                    sqlComm.Parameters.AddWithValue("@paper_no", paperNo);
                                    sqlComm.Parameters.AddWithValue("@epse_id", sectionQuestions[0].epse_id);
                                    sqlComm.Parameters.AddWithValue("@paper_type", "M");
                                    sqlComm.Parameters.Add("@Return", SqlDbType.Int).Direction = ParameterDirection.ReturnValue;
                                    sqlComm.ExecuteNonQuery();
                                    for (setNo = 1; setNo <= ModifyRecord.no_of_sets; setNo++)
                                    {
                                        questionCount = sectionQuestions.Count;
                                        // Asking for as many numbers as there are questions gives
                                        // a shuffle, so every question appears exactly once in
                                        // every set, in a new order each time. With 3 questions a
                                        // result of {2, 3, 1} inserts sectionQuestions[1], then
                                        // [2], then [0].
                                        RandomNos = GetRandomNos(questionCount, questionCount);
                                        foreach (int questionIndex in RandomNos)
                                        {
                                            sqlComm = new SqlCommand("e_exam_set_paper_questions_Insert", conn);
                                            sqlComm.CommandType = CommandType.StoredProcedure;
                                            sqlComm.Parameters.AddWithValue("@paper_no", paperNo);
                                            sqlComm.Parameters.AddWithValue("@set_no", setNo);
                                            // questionIndex runs from 1, hence the -1 on every
                                            // lookup into sectionQuestions.
                                            sqlComm.Parameters.AddWithValue("@epse_id", sectionQuestions[questionIndex - 1].epse_id);
                                            sqlComm.Parameters.AddWithValue("@Question_ID", sectionQuestions[questionIndex - 1].Question_ID);
                                            // The six choices and the answer are copied from the
                                            // question object into each set row, so each set row
                                            // carries its own copy of them.
                                            sqlComm.Parameters.AddWithValue("@choice_1", sectionQuestions[questionIndex - 1].choice_one);
                                            sqlComm.Parameters.AddWithValue("@choice_2", sectionQuestions[questionIndex - 1].choice_two);
                                            sqlComm.Parameters.AddWithValue("@choice_3", sectionQuestions[questionIndex - 1].choice_three);
                                            sqlComm.Parameters.AddWithValue("@choice_4", sectionQuestions[questionIndex - 1].choice_four);
                                            sqlComm.Parameters.AddWithValue("@choice_5", sectionQuestions[questionIndex - 1].choice_five);
                                            sqlComm.Parameters.AddWithValue("@choice_6", sectionQuestions[questionIndex - 1].choice_six);
                                            sqlComm.Parameters.AddWithValue("@answer", sectionQuestions[questionIndex - 1].answer);
                                            sqlComm.Parameters.AddWithValue("@paper_type", "M");
                                            sqlComm.Parameters.Add("@Return", SqlDbType.Int).Direction = ParameterDirection.ReturnValue;
                                            sqlComm.ExecuteNonQuery();
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                // Reached only after all loops finish; an exception from any call leaves the
                // method instead, and the using block still disposes the connection.
                return ReturnValue;
            }
        }

        /// <summary>
        /// Returns SelQuestions distinct numbers from 1 to NoofQuestions in random order, by
        /// drawing candidates and retrying any that are already taken. The loop ends only once
        /// SelQuestions distinct values have been accepted, so SelQuestions must not exceed
        /// NoofQuestions; the one caller passes the same count for both.
        /// </summary>
        private int[] GetRandomNos(int NoofQuestions, int SelQuestions)
        {
            // Seeding from a new Guid's hash gives each call its own seed, so sets built in quick
            // succession do not come out in the same order, as they could with a clock-based seed.
            Random rnd = new Random(Guid.NewGuid().GetHashCode());
            int[] returnNos = new int[SelQuestions];
            // pickedCount is both the number of values accepted so far and the index of the next
            // free slot.
            int pickedCount = 0, number;
            while (pickedCount != returnNos.Length)
            {
                // The upper bound of Next is exclusive, so a draw yields 0 through NoofQuestions.
                number = rnd.Next(0, NoofQuestions + 1);
                if (number == NoofQuestions + 1) number = 1;
                if (number < 0)
                    continue;
                bool alreadyTaken = false;
                // The scan reads up to and including slot pickedCount, which is still unfilled and
                // holds the default 0, and that is what rejects a drawn 0. Example with 3
                // questions: a draw of 0 is rejected, 2 goes into slot 0, a second 2 is rejected,
                // and drawing continues until 1, 2 and 3 are all present.
                for (int i = 0; i <= pickedCount; i++)
                {
                    if (returnNos[i] == number)
                    {
                        alreadyTaken = true;
                        break;
                    }
                }
                if (alreadyTaken)
                    continue;
                // An accepted number takes the next free slot, and the count moves on to the
                // following one.
                returnNos[pickedCount] = number;
                pickedCount++;
            }
            return returnNos;
        }

        /// <summary>
        /// Lists exam master rows for one organisation. Each optional filter is skipped at its
        /// neutral value: Paper_Type "All", either date equal to DateTime.MinValue, or an id of 0.
        /// Only paper_type is sent as a SQL parameter; OrgId, the dates and the ids are written
        /// into the SQL text.
        /// </summary>
        [OperationContract]
        public List<e_exam_master> get_e_ExamMaster_New(int OrgId, String Paper_Type, DateTime FromDate, DateTime ToDate, int HierarchyId, int Level1Id, int Level2Id, int Level3Id, int Level4Id, int Level5Id, int Level6Id, int Exam_Id)
        {
            IEnumerable<e_exam_master> details;
            List<e_exam_master> exams;
            using (SqlConnection conn = ConnectionClass.GetConnection())
            {
                DataTable Dt = new DataTable();
                SqlDataAdapter adapt = new SqlDataAdapter();
                // Starts empty, and every clause begins with " and ", so clauses can be added in
                // any combination after the OrgId condition.
                String whereCond = "";
                if (Paper_Type != "All")
                    whereCond = whereCond + " and e.paper_type=@paper_type";
                // The range applies only when both dates are set. BETWEEN includes both ends, and
                // the yyyy/MM/dd text is converted to a date by SQL Server.
                if (FromDate != DateTime.MinValue & ToDate != DateTime.MinValue)
                    whereCond = whereCond + " and e.exam_date between '" + FromDate.ToString("yyyy/MM/dd") + "' and '" + ToDate.ToString("yyyy/MM/dd") + "'";
                if (HierarchyId != 0)
                    whereCond = whereCond + " and e.hierarchy_id=" + HierarchyId;
                if (Level1Id != 0)
                    whereCond = whereCond + " and e.level1_id=" + Level1Id;
                if (Level2Id != 0)
                    whereCond = whereCond + " and e.level2_id=" + Level2Id;
                if (Level3Id != 0)
                    whereCond = whereCond + " and e.level3_id=" + Level3Id;
                if (Level4Id != 0)
                    whereCond = whereCond + " and e.level4_id=" + Level4Id;
                if (Level5Id != 0)
                    whereCond = whereCond + " and e.level5_id=" + Level5Id;
                if (Level6Id != 0)
                    whereCond = whereCond + " and e.level6_id=" + Level6Id;
                if (Exam_Id != 0)
                    whereCond = whereCond + " and e.exam_id=" + Exam_Id;
                // The seven left joins keep exams whose hierarchy or level ids have no match, and
                // the missing names come back as NULL, which the path building below depends on.
                // Rows are ordered by exam_id.
                SqlCommand sqlComm = new SqlCommand("select e.exam_id, e.exam_code, e.exam_name, e.exam_date, e.exam_date_type, e.start_time, e.start_time_type, e.duration_min, e.duration_min_type, e.exam_for_subjectId, e.exam_forsubject_type, e.exam_type, e.question_marks, e.negative_marks, e.status, e.prepared_date, e.exam_for_courseId, " +
                    "h.HC_Name, l1.Item_Name as Level1, l2.Item_Name as Level2, l3.Item_Name as Level3, l4.Item_Name as Level4, l5.Item_Name as Level5, l6.Item_Name as Level6, e.hierarchy_id, e.level1_id, e.level2_id, e.level3_id, e.level4_id, e.level5_id, e.level6_id, " +
                    "e.paper_Id, e.no_of_sets, e.no_of_papers, e.paper_type from ((((((("+
                    "e_exam_master e left join e_HierarchyCategory h ON e.hierarchy_id=h.HierarchyCategory) left join e_HierarchyItems l1 ON e.level1_id=l1.Item_ID) left join e_HierarchyItems l2 ON e.level2_id=l2.Item_ID) left join e_HierarchyItems l3 ON e.level3_id=l3.Item_ID) left join e_HierarchyItems l4 ON e.level4_id=l4.Item_ID) left join e_HierarchyItems l5 ON e.level5_id=l5.Item_ID) left join e_HierarchyItems l6 ON e.level6_id=l6.Item_ID) where e.OrgId=" + 
                    OrgId + " " + whereCond + " order by e.exam_id", conn);
                // Added only when the clause above refers to @paper_type. A null Paper_Type is not
                // equal to "All", so it reaches this line and is sent as an empty string.
                if (Paper_Type != "All")
                    sqlComm.Parameters.AddWithValue("@paper_type", (object)Paper_Type ?? "");
                conn.Open();
                sqlComm.Connection = conn;
                adapt.SelectCommand = sqlComm;
                // The connection is already open, so Fill uses it as it is and leaves it open for
                // conn.Close below.
                adapt.Fill(Dt);
                // Course is an extra string column that exists only in the DataTable; it is filled
                // row by row below and read into coursename.
                Dt.Columns.Add("Course");
                foreach (DataRow row in Dt.Rows)
                {
                    // Builds a path from the category down through the levels and stops at the
                    // first NULL level, ignoring any deeper level even if it has a name. Example:
                    // HC_Name "Science", Level1 "Physics", Level2 NULL gives "Science -->
                    // Physics". With no category name the path is an empty string.
                    if (row["HC_Name"] is System.DBNull)
                        row["Course"] = "";
                    else
                    {
                        row["Course"] = row["HC_Name"].ToString();
                        if (!(row["Level1"] is System.DBNull))
                        {
                            row["Course"] = row["HC_Name"].ToString() + " --> " + row["Level1"].ToString();
                            if (!(row["Level2"] is System.DBNull))
                            {
                                row["Course"] = row["HC_Name"].ToString() + " --> " + row["Level1"].ToString() + " --> " + row["Level2"].ToString();
                                if (!(row["Level3"] is System.DBNull))
                                {
                                    row["Course"] = row["HC_Name"].ToString() + " --> " + row["Level1"].ToString() + " --> " + row["Level2"].ToString() + " --> " + row["Level3"].ToString();
                                    if (!(row["Level4"] is System.DBNull))
                                    {
                                        row["Course"] = row["HC_Name"].ToString() + " --> " + row["Level1"].ToString() + " --> " + row["Level2"].ToString() + " --> " + row["Level3"].ToString() + " --> " + row["Level4"].ToString();
                                        if (!(row["Level5"] is System.DBNull))
                                        {
                                            row["Course"] = row["HC_Name"].ToString() + " --> " + row["Level1"].ToString() + " --> " + row["Level2"].ToString() + " --> " + row["Level3"].ToString() + " --> " + row["Level4"].ToString() + " --> " + row["Level5"].ToString();
                                            if (!(row["Level6"] is System.DBNull))
                                            {
                                                row["Course"] = row["HC_Name"].ToString() + " --> " + row["Level1"].ToString() + " --> " + row["Level2"].ToString() + " --> " + row["Level3"].ToString() + " --> " + row["Level4"].ToString() + " --> " + row["Level5"].ToString() + " --> " + row["Level6"].ToString();
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                // Deferred query over the in-memory DataTable; it runs at ToList after the
                // connection is closed, which works because Dt already holds every row. A NULL
                // date or time shows as "Any", otherwise dates use dd/MM/yyyy and times a 12-hour
                // clock with AM/PM. Columns read without IsNull must be non-NULL, since Field<T>
                // with a value type throws on DBNull, and duration_min is read as Int16, so the
                // column must be exactly that type.
                details = from DataRow row in Dt.AsEnumerable()
                          select new e_exam_master()
                          {
                              exam_id = row.Field<int>("exam_id"),
                              exam_code = row.Field<int>("exam_code"),
                              exam_name = row.Field<string>("exam_name"),
                              exam_date = row.IsNull("exam_date") ? DateTime.MinValue : row.Field<DateTime>("exam_date"),
                              start_time = row.IsNull("start_time") ? DateTime.MinValue : row.Field<DateTime>("start_time"),
                              string_exam_date = row.IsNull("exam_date") ? "Any" : row.Field<DateTime>("exam_date").ToString("dd/MM/yyyy"),
                              string_start_time = row.IsNull("start_time") ? "Any" : row.Field<DateTime>("start_time").ToString("hh:mm tt"),
                              exam_date_type = row.Field<string>("exam_date_type"),
                              start_time_type = row.Field<string>("start_time_type"),
                              duration_min = row.Field<Int16>("duration_min"),
                              duration_min_type = row.Field<string>("duration_min_type"),
                              exam_for_subjectId = row.Field<int>("exam_for_subjectId"),
                              exam_forsubject_type = row.Field<string>("exam_forsubject_type"),
                              exam_type = row.Field<string>("exam_type"),
                              question_marks = row.Field<decimal>("question_marks"),
                              negative_marks = row.Field<decimal>("negative_marks"),
                              status = row.Field<string>("status"),
                              string_prepared_date = row.Field<DateTime>("prepared_date").ToString("dd/MM/yyyy"),
                              prepared_date = row.Field<DateTime>("prepared_date"),
                              exam_for_courseId = row.Field<int>("exam_for_courseId"),
                              paper_Id = row.IsNull("paper_Id") ? 0 : row.Field<int>("paper_Id"),
                              no_of_sets = row.IsNull("no_of_sets") ? 0 : row.Field<int>("no_of_sets"),
                              no_of_papers = row.IsNull("no_of_papers") ? 0 : row.Field<int>("no_of_papers"),
                              paper_type = row.IsNull("paper_type") ? "" : row.Field<string>("paper_type"),
                              coursename = row.Field<string>("Course"),
                              hierarchy_id = row.IsNull("hierarchy_id") ? 0 : row.Field<int>("hierarchy_id"),
                              level1_id = row.IsNull("level1_id") ? 0 : row.Field<int>("level1_id"),
                              level2_id = row.IsNull("level2_id") ? 0 : row.Field<int>("level2_id"),
                              level3_id = row.IsNull("level3_id") ? 0 : row.Field<int>("level3_id"),
                              level4_id = row.IsNull("level4_id") ? 0 : row.Field<int>("level4_id"),
                              level5_id = row.IsNull("level5_id") ? 0 : row.Field<int>("level5_id"),
                              level6_id = row.IsNull("level6_id") ? 0 : row.Field<int>("level6_id")
                          };
                // Closing here does not affect the deferred query above, which reads only Dt.
                conn.Close();
                exams = details.ToList();
            }
            return exams;
        }

        /// <summary>
        /// Lists the sections of one exam, with display text for question type, difficulty and the
        /// hierarchy path the questions come from.
        /// </summary>
        [OperationContract]
        public List<e_exam_paper_sections> get_e_Exam_Sections(int OrgId, int ExamId)
        {
            IEnumerable<e_exam_paper_sections> details;
            List<e_exam_paper_sections> sections;
            using (SqlConnection conn = ConnectionClass.GetConnection())
            {
                DataTable Dt = new DataTable();
                SqlDataAdapter adapt = new SqlDataAdapter();
                // OrgId is passed as a parameter into this subquery, so sections come back only
                // when the exam belongs to that organisation; for any other exam the list is
                // empty. ExamId itself is written into the SQL text.
                String whereCond = " and s.exam_id in (select exam_id from e_exam_master where OrgId=@OrgId)";
                // Nine left joins: the category, six hierarchy levels, question type and priority.
                // A missing match gives NULL name columns instead of dropping the section.
                SqlCommand sqlComm = new SqlCommand("select s.eps_id, s.exam_id, s.section_id, s.hierarchy_id, s.level1_id, s.level2_id, s.level3_id, s.level4_id, s.level5_id, s.level6_id, s.qtype_id, s.priority_id, s.no_q, " +
                    "h.HC_Name, l1.Item_Name as Level1, l2.Item_Name as Level2, l3.Item_Name as Level3, l4.Item_Name as Level4, l5.Item_Name as Level5, l6.Item_Name as Level6, s.hierarchy_id, s.level1_id, s.level2_id, s.level3_id, s.level4_id, s.level5_id, s.level6_id, "+
                    "q.qtype_description, p.priority_description from (((((((((" +
                    "e_exam_paper_sections s left join e_HierarchyCategory h ON s.hierarchy_id=h.HierarchyCategory) left join e_HierarchyItems l1 ON s.level1_id=l1.Item_ID) left join e_HierarchyItems l2 ON s.level2_id=l2.Item_ID) left join e_HierarchyItems l3 ON s.level3_id=l3.Item_ID) left join e_HierarchyItems l4 ON s.level4_id=l4.Item_ID) left join e_HierarchyItems l5 ON s.level5_id=l5.Item_ID) left join e_HierarchyItems l6 ON s.level6_id=l6.Item_ID) " +
                    "left join questionType q ON q.qtype_id=s.qtype_id) left join priority_master p ON p.priority_id=s.priority_id) where s.exam_id=" +
                    ExamId + whereCond + " order by s.exam_id", conn);
                sqlComm.Parameters.AddWithValue("@OrgId", OrgId);
                conn.Open();
                sqlComm.Connection = conn;
                adapt.SelectCommand = sqlComm;
                adapt.Fill(Dt);
                // questions_from is built the same way as Course in get_e_ExamMaster_New: the
                // category, then each level down to the first NULL, joined with " --> ".
                Dt.Columns.Add("questions_from");
                foreach (DataRow row in Dt.Rows)
                {
                    if (row["HC_Name"] is System.DBNull)
                        row["questions_from"] = "";
                    else
                    {
                        row["questions_from"] = row["HC_Name"].ToString();
                        if (!(row["Level1"] is System.DBNull))
                        {
                            row["questions_from"] = row["HC_Name"].ToString() + " --> " + row["Level1"].ToString();
                            if (!(row["Level2"] is System.DBNull))
                            {
                                row["questions_from"] = row["HC_Name"].ToString() + " --> " + row["Level1"].ToString() + " --> " + row["Level2"].ToString();
                                if (!(row["Level3"] is System.DBNull))
                                {
                                    row["questions_from"] = row["HC_Name"].ToString() + " --> " + row["Level1"].ToString() + " --> " + row["Level2"].ToString() + " --> " + row["Level3"].ToString();
                                    if (!(row["Level4"] is System.DBNull))
                                    {
                                        row["questions_from"] = row["HC_Name"].ToString() + " --> " + row["Level1"].ToString() + " --> " + row["Level2"].ToString() + " --> " + row["Level3"].ToString() + " --> " + row["Level4"].ToString();
                                        if (!(row["Level5"] is System.DBNull))
                                        {
                                            row["questions_from"] = row["HC_Name"].ToString() + " --> " + row["Level1"].ToString() + " --> " + row["Level2"].ToString() + " --> " + row["Level3"].ToString() + " --> " + row["Level4"].ToString() + " --> " + row["Level5"].ToString();
                                            if (!(row["Level6"] is System.DBNull))
                                            {
                                                row["questions_from"] = row["HC_Name"].ToString() + " --> " + row["Level1"].ToString() + " --> " + row["Level2"].ToString() + " --> " + row["Level3"].ToString() + " --> " + row["Level4"].ToString() + " --> " + row["Level5"].ToString() + " --> " + row["Level6"].ToString();
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                // eps_id is copied into both eps_id and pk_Id, and Modify_Question_Paper_Manual
                // sends pk_Id back as @eps_id when saving. qtype_description and
                // priority_description are read as strings, so Field<string> yields null where
                // their joins found no match, while no_q and the other fields read without IsNull
                // must be non-NULL.
                details = from DataRow row in Dt.AsEnumerable()
                          select new e_exam_paper_sections()
                          {
                              eps_id = row.Field<int>("eps_id"),
                              pk_Id = row.Field<int>("eps_id"),
                              exam_id = row.Field<int>("exam_id"),
                              section_Id = row.Field<int>("section_id"),
                              hierarchy_id = row.IsNull("hierarchy_id") ? 0 : row.Field<int>("hierarchy_id"),
                              level1_id = row.IsNull("level1_id") ? 0 : row.Field<int>("level1_id"),
                              level2_id = row.IsNull("level2_id") ? 0 : row.Field<int>("level2_id"),
                              level3_id = row.IsNull("level3_id") ? 0 : row.Field<int>("level3_id"),
                              level4_id = row.IsNull("level4_id") ? 0 : row.Field<int>("level4_id"),
                              level5_id = row.IsNull("level5_id") ? 0 : row.Field<int>("level5_id"),
                              level6_id = row.IsNull("level6_id") ? 0 : row.Field<int>("level6_id"),
                              qtype_id = row.IsNull("qtype_id") ? 0 : row.Field<int>("qtype_id"),
                              priority_id = row.IsNull("priority_id") ? 0 : row.Field<int>("priority_id"),
                              question_type = row.Field<string>("qtype_description"),
                              questions_from = row.Field<string>("questions_from"),
                              difficulty = row.Field<string>("priority_description"),
                              no_q = row.Field<int>("no_q")
                          };
                // The deferred query reads only Dt, so closing the connection before ToList leaves
                // the result unchanged.
                conn.Close();
                sections = details.ToList();
            }
            return sections;
        }       

    }
}
