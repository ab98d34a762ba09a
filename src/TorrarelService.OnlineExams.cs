/*
 * Serves online-exam operations from a SQL Server database: reference material, a student's saved
 * answers, an exam paper, saving answers, and counts of questions by hierarchy criteria. Each read
 * opens its own connection from ConnectionClass, fills a DataTable through a SqlDataAdapter, and
 * uses LINQ to turn the rows into the contract types. get_e_ExamPaper builds on the other reads.
 * It finds the MCQ question type, loads the paper's questions, and adds answers from
 * get_exam_answerGiven and descriptions from get_e_reference_content. It then records the sitting
 * with exam_result_main_Insert. getquestionTypeList is shared by the paper and the criteria-count
 * reads to find the MCQ type id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.SqlClient;
using System.Data;

using System.ServiceModel;
using System.ServiceModel.Activation;

namespace FenviTo
{
    public partial class TorrarelService
    {
        /// <summary>
        /// Returns every reference row of one organisation; get_e_ExamPaper uses the list as a
        /// lookup to give each question the Description matching its Reference_id.
        /// </summary>
        [OperationContract]
        public List<e_reference_content> get_e_reference_content(int orgid)
        {
            using (SqlConnection con = FenviTo.Database.ConnectionClass.GetConnection())
            {
                DataTable dt = new DataTable();
                SqlDataAdapter adda = new SqlDataAdapter();
                SqlCommand cmd = new SqlCommand("select Reference_id,Reference_name,Description from e_reference_content where OrgId=" + orgid);
                con.Open();
                cmd.Connection = con;
                adda.SelectCommand = cmd;
                adda.Fill(dt);

                // Field<int> throws on a null Reference_id, while the string columns come back as
                // null when empty in the database.
                var query = from row in dt.AsEnumerable()
                            select new e_reference_content()
                            {
                                Reference_id = row.Field<int>("Reference_id"),
                                Reference_name = row.Field<string>("Reference_name"),
                                Description = row.Field<string>("Description")
                            };
                // The LINQ query is deferred, but it reads only the already filled DataTable, so
                // closing the connection before ToList does not change the result.
                con.Close();
                return query.ToList();
            }
        }
        /// <summary>
        /// Returns the question id and answer pairs stored for one student in one exam, or an empty
        /// list when nothing has been saved yet.
        /// </summary>
        [OperationContract]
        public List<exam_result> get_exam_answerGiven(int examid, int studentid)
        {
            using (SqlConnection con = FenviTo.Database.ConnectionClass.GetConnection())
            {
                DataTable dt = new DataTable();
                SqlDataAdapter adda = new SqlDataAdapter();
                SqlCommand cmd = new SqlCommand("select QId,ans_given from exam_result where exam_id=" + examid + " and Reg_no=" + studentid);
                con.Open();
                cmd.Connection = con;
                adda.SelectCommand = cmd;
                adda.Fill(dt);
                var query = from row in dt.AsEnumerable()
                            select new exam_result()
                            {
                                QId = row.Field<int>("QId"),
                                ans_given = row.Field<string>("ans_given")
                            };
                con.Close();
                return query.ToList();
            }
        }      
        /// <summary>
        /// Builds the paper from only the MCQ-type questions linked to the exam, in
        /// e_exam_questions.id order. Questions are numbered from 1 and carry any saved answer and
        /// reference text. When isReview is false, the answer, explanation and answer type are
        /// cleared before returning. The list is returned only when exam_result_main_Insert returns
        /// 1, otherwise null.
        /// </summary>
        [OperationContract]        
        public List<e_Questions> get_e_ExamPaper(int examid, int studentID, int orgid, bool isReview)
        {
            List<questionType> questionTypList = this.getquestionTypeList(orgid);
            // SingleOrDefault throws if more than one question type is flagged "Y", and yields
            // null when none is, so mcqTypeId stays 0.
            questionType MCQs = questionTypList.Where(x => x.isMCQ == "Y").SingleOrDefault();
            // With 0 the query below selects only questions whose qtype_id is 0.
            int mcqTypeId = 0;
            if (MCQs != null)
            {
                mcqTypeId = MCQs.qtype_id;
            }
            using (SqlConnection con = FenviTo.Database.ConnectionClass.GetConnection())
            {
                DataTable dt = new DataTable();
                SqlDataAdapter adda = new SqlDataAdapter();
                SqlCommand cmd = new SqlCommand("select qs.Question_ID,qs.question,qs.choice_one,qs.choice_two,qs.choice_three,qs.choice_four,"
                    + "qs.choice_five,qs.choice_six,qs.answer_type,qs.answer,qs.answer_explanation,qs.Reference_id "
                    + "from e_Questions qs inner join e_exam_questions eq on eq.Question_ID=qs.Question_ID where eq.exam_id=" 
                    + examid + " and qs.qtype_id="+mcqTypeId +" order by eq.id");
                con.Open();
                cmd.Connection = con;
                adda.SelectCommand = cmd;
                adda.Fill(dt);
                var query = from row in dt.AsEnumerable()
                            select new e_Questions()
                            {
                                Question_ID = row.Field<int>("Question_ID"),
                                question = row.Field<string>("question"),
                                choice_one = row.Field<string>("choice_one"),
                                choice_two = row.Field<string>("choice_two"),
                                choice_three = row.Field<string>("choice_three"),
                                choice_four = row.Field<string>("choice_four"),
                                choice_five = row.Field<string>("choice_five"),
                                choice_six = row.Field<string>("choice_six"),
                                answer_type = row.Field<string>("answer_type"),
                                answer = row.Field<string>("answer"),
                                answer_explanation = row.Field<string>("answer_explanation"),
                                Reference_id = row.IsNull("Reference_id") ? 0 : row.Field<int>("Reference_id"),
                                answergiven = ""
                            };
                con.Close();

                // Reference contents and saved answers are each loaded once, on their own
                // connections, and then searched in memory for every question.
                List<e_reference_content> referenceContents = get_e_reference_content(orgid);

                List<e_Questions> query1 = query.ToList();

                List<exam_result> examans = get_exam_answerGiven(examid, studentID);
                // sno follows the paper order: the first question gets 1, the third gets 3.
                short rcount = 0;
                foreach (e_Questions item in query1)
                {
                    rcount += 1;
                    item.sno = rcount;
                    // If several saved rows share the QId, the first is used; no saved answer, or
                    // a null one, becomes an empty string so the client always gets a string.
                    item.answergiven = examans.Where(x => x.QId == item.Question_ID).Select(x => x.ans_given).FirstOrDefault() ?? "";
                    if (item.Reference_id != 0)
                    {
                        // SingleOrDefault throws if two reference rows share the id; if none
                        // matches, reference_description is left unset.
                        e_reference_content reference = referenceContents.Where(x => x.Reference_id == item.Reference_id).SingleOrDefault();
                        if (reference != null)
                        {
                            item.reference_description = reference.Description;
                        }
                    }
                    if (isReview == false)
                    {
                        item.answer = "";
                        item.answer_explanation = "";
                        item.answer_type = "";
                    }
                }
                // query1 comes from ToList, so this branch is taken even for an empty paper, and
                // the sitting is recorded in every case.
                if (query1 != null)
                {
                    using (SqlConnection cons = FenviTo.Database.ConnectionClass.GetConnection())
                    {
                        cons.Open();
                        SqlCommand cmds = new SqlCommand("exam_result_main_Insert", cons);
                        cmds.CommandType = CommandType.StoredProcedure;
                        cmds.Parameters.AddWithValue("@exam_id", examid);
                        cmds.Parameters.AddWithValue("@Reg_no", studentID);
                        cmds.Parameters.AddWithValue("@presenttime", DateTime.Now);
                        // The ReturnValue parameter receives the procedure's RETURN code, readable
                        // only after ExecuteNonQuery has run.
                        cmds.Parameters.Add("@Return", SqlDbType.Int).Direction = ParameterDirection.ReturnValue;

                        cmds.ExecuteNonQuery();
                        var result = (int)cmds.Parameters["@Return"].Value;
                        // Any return code other than 1 gives the caller null instead of the paper,
                        // so callers must handle a null list.
                        if (result == 1)
                        {
                            return query1;
                        }
                        else
                        {
                            return null;
                        }
                    }
                }
                else
                {
                    return query1;
                }
            }
        }
        /// <summary>
        /// Passes the record's exam, student, QIds and ans_givens values, plus the server's current
        /// time, to e_exam_result_Insert. The format of the plural fields is left to the procedure.
        /// Its RETURN code is handed back unchanged.
        /// </summary>
        [OperationContract]
        public int Insert_E_ExamResult(exam_result InsertRecord)
        {
            using (SqlConnection con = FenviTo.Database.ConnectionClass.GetConnection())
            {
                con.Open();
                SqlCommand cmd = new SqlCommand("e_exam_result_Insert", con);
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.AddWithValue("@exam_id", InsertRecord.exam_id);
                cmd.Parameters.AddWithValue("@Reg_no", InsertRecord.Reg_no);
                cmd.Parameters.AddWithValue("@QIds", InsertRecord.QIds);
                cmd.Parameters.AddWithValue("@ans_givens", InsertRecord.ans_givens);
                cmd.Parameters.AddWithValue("@presenttime", DateTime.Now);
                cmd.Parameters.Add("@Return", SqlDbType.Int).Direction = ParameterDirection.ReturnValue;

                cmd.ExecuteNonQuery();
                int returnCode = (int)cmd.Parameters["@Return"].Value;

                return returnCode;
            }
        }
        [OperationContract]
        public List<QsFrom> get_Test_Temp(List<QsFrom> bluePrint)
        {
            return null;
        }
        /// <summary>
        /// Returns ids of questions the student answered with text equal to the stored answer,
        /// across all exams; equality follows the database collation. A question answered correctly
        /// in two exams appears twice, since nothing removes duplicates. Only Question_ID is filled
        /// on each item.
        /// </summary>
        [OperationContract]
        public List<e_Questions> get_RightAnsweredQuestions(int studentID)
        {
            using (SqlConnection con = FenviTo.Database.ConnectionClass.GetConnection())
            {
                DataTable dt = new DataTable();
                SqlDataAdapter adda = new SqlDataAdapter();
                SqlCommand cmd = new SqlCommand("select QId from exam_result er inner join e_Questions eq on eq.Question_ID=er.QId where er.Reg_no=" + studentID + " and er.ans_given=eq.answer");
                con.Open();
                cmd.Connection = con;
                adda.SelectCommand = cmd;
                adda.Fill(dt);
                var query = from row in dt.AsEnumerable()
                            select new e_Questions()
                            {
                                Question_ID = row.Field<int>("QId")
                            };
                con.Close();
                return query.ToList();
            }
        }       
        /// <summary>
        /// Counts question-to-criteria links for an organisation. Each nonzero argument adds one
        /// AND condition, and a zero argument leaves that field unfiltered.
        /// </summary>
        [OperationContract]
        public int getNoofQuestions(int OrgId, int Level1, int Level2, int Level3, int Level4, int Level5, int Level6,int QTypeId, int PriorityId)
        {
            using (SqlConnection con = FenviTo.Database.ConnectionClass.GetConnection())
            {
                SqlDataAdapter adda = new SqlDataAdapter();
                SqlCommand cmd;
                // Conditions are added in order: priority, type, then levels 1 to 6. For example,
                // QTypeId=2, Level1=4 and all else 0 give " and eqs.qtype_id=2  and
                // ec.HNo1_Item_ID=4 ".
                string where="";
                if (PriorityId != 0)
                {
                    where = where + " and eh.priority_id=" + PriorityId +" ";
                }
                if (QTypeId != 0)
                {
                    where = where + " and eqs.qtype_id=" + QTypeId + " ";
                }

                if (Level1 != 0)
                {
                    where = where + " and ec.HNo1_Item_ID="+Level1+" ";
                }
                if (Level2 != 0)
                {
                    where = where + " and ec.HNo2_Item_ID=" + Level2 + " ";
                }
                if (Level3 != 0)
                {
                    where = where + " and ec.HNo3_Item_ID=" + Level3 + " ";
                }
                if (Level4 != 0)
                {
                    where = where + " and ec.HNo4_Item_ID=" + Level4 + " ";
                }
                if (Level5 != 0)
                {
                    where = where + " and ec.HNo5_Item_ID=" + Level5 + " ";
                }
                if (Level6 != 0)
                {
                    where = where + " and ec.HNo6_Item_ID=" + Level6 + " ";
                }
                cmd = new SqlCommand("select count(eh.Criteria_Id) as totQs from ((e_Questions_Hierarchywise eh inner join e_Questions_Criteria ec on ec.Criteria_Id=eh.Criteria_Id) inner join e_Questions eqs on eqs.Question_ID=eh.Question_ID) where ec.OrgId="+OrgId+" "+ where);
                con.Open();
                cmd.Connection = con;               
                // A count query normally returns a number; the DBNull and null checks still map a
                // missing scalar to 0 before conversion.
                object noOfQuestions = cmd.ExecuteScalar();
                con.Close();
                if (noOfQuestions is DBNull)
                    return 0;
                if (noOfQuestions == null)
                    return 0;
                return Convert.ToInt32(noOfQuestions);
            }
        }
        /// <summary>
        /// Returns the number of questions under each criteria and its six hierarchy levels. When
        /// isAllQuestions is false, only MCQ-type questions are counted, and null is returned if
        /// the organisation has no MCQ type. When it is true, rows are also grouped by priority and
        /// question type, so one criteria can appear several times.
        /// </summary>
        [OperationContract]
        public List<e_Hierarchy_Questions> getCriteriaAndMaxNoOfQs(int OrgId, bool isAllQuestions)
        {
            int qtypeId=0;

            if (isAllQuestions == false)
            {
                List<questionType> questionTypList = this.getquestionTypeList(OrgId);
                questionType MCQs = questionTypList.Where(x => x.isMCQ == "Y").SingleOrDefault();
                if (MCQs != null)
                {
                    qtypeId = MCQs.qtype_id;
                }
                // Reaching this point with no MCQ type gives null, not an empty list, before any
                // connection is opened.
                if (qtypeId == 0)
                    return null;
            }
          
            using (SqlConnection con = FenviTo.Database.ConnectionClass.GetConnection())
            {
                DataTable dt = new DataTable();
                SqlDataAdapter adda = new SqlDataAdapter();
                SqlCommand cmd;
                // The two queries return different columns; only the all-questions form includes
                // priority_id and qtype_id, which is why the two mappings below differ.
                if (isAllQuestions == false)
                    cmd = new SqlCommand("select eh.Criteria_Id,ec.HNo1_Item_ID,ec.HNo2_Item_ID,ec.HNo3_Item_ID,ec.HNo4_Item_ID,"
                      + "ec.HNo5_Item_ID,ec.HNo6_Item_ID,count(eh.Criteria_Id) as totQs "
                      + "from ((e_Questions_Hierarchywise eh inner join e_Questions_Criteria ec on ec.Criteria_Id=eh.Criteria_Id) inner join "
                      + "e_Questions eqs on eqs.Question_ID=eh.Question_ID) where ec.OrgId="
                      + OrgId + " and eqs.qtype_id="+ qtypeId+" group by eh.Criteria_Id,ec.HNo1_Item_ID,ec.HNo2_Item_ID,ec.HNo3_Item_ID,ec.HNo4_Item_ID,ec.HNo5_Item_ID,ec.HNo6_Item_ID");
                else
                    cmd = new SqlCommand("select eh.Criteria_Id,eh.priority_id,ec.HNo1_Item_ID,ec.HNo2_Item_ID,ec.HNo3_Item_ID,ec.HNo4_Item_ID,"
                     + "ec.HNo5_Item_ID,ec.HNo6_Item_ID,eqs.qtype_id,count(eh.Criteria_Id) as totQs "
                     + "from ((e_Questions_Hierarchywise eh inner join e_Questions_Criteria ec on ec.Criteria_Id=eh.Criteria_Id) inner join "
                     + "e_Questions eqs on eqs.Question_ID=eh.Question_ID) where ec.OrgId="
                     + OrgId + " group by eh.Criteria_Id,ec.HNo1_Item_ID,ec.HNo2_Item_ID,ec.HNo3_Item_ID,ec.HNo4_Item_ID,ec.HNo5_Item_ID,ec.HNo6_Item_ID,eh.priority_id,eqs.qtype_id");
                con.Open();
                cmd.Connection = con;
                adda.SelectCommand = cmd;
                adda.Fill(dt);
                // The MCQ form is mapped and returned here; the all-questions form falls through
                // to the mapping further down.
                if (isAllQuestions == false)
                {
                    var counts = from row in dt.AsEnumerable()
                                 select new e_Hierarchy_Questions()
                                 {
                                     // Field<int> on the HNo columns throws if any hierarchy level
                                     // is null in the database; totQs is read as int, the type SQL
                                     // Server gives count().
                                     Criteria_Id = row.Field<int>("Criteria_Id"),
                                     HNo1_Item_ID = row.Field<int>("HNo1_Item_ID"),
                                     HNo2_Item_ID = row.Field<int>("HNo2_Item_ID"),
                                     HNo3_Item_ID = row.Field<int>("HNo3_Item_ID"),
                                     HNo4_Item_ID = row.Field<int>("HNo4_Item_ID"),
                                     HNo5_Item_ID = row.Field<int>("HNo5_Item_ID"),
                                     HNo6_Item_ID = row.Field<int>("HNo6_Item_ID"),
                                     totCriteriaQs = row.Field<int>("totQs")
                                 };
                    con.Close();
                    return counts.ToList();                  
                }
                // Only the all-questions result reaches here, so priority_id and qtype_id exist in
                // the table and are copied onto each item.
                var query = from row in dt.AsEnumerable()
                            select new e_Hierarchy_Questions()
                            {
                                Criteria_Id = row.Field<int>("Criteria_Id"),
                                HNo1_Item_ID = row.Field<int>("HNo1_Item_ID"),
                                HNo2_Item_ID = row.Field<int>("HNo2_Item_ID"),
                                HNo3_Item_ID = row.Field<int>("HNo3_Item_ID"),
                                HNo4_Item_ID = row.Field<int>("HNo4_Item_ID"),
                                HNo5_Item_ID = row.Field<int>("HNo5_Item_ID"),
                                HNo6_Item_ID = row.Field<int>("HNo6_Item_ID"),
                                totCriteriaQs = row.Field<int>("totQs"),
                                priority_id = row.Field<int>("priority_id"),
                                qtype_id = row.Field<int>("qtype_id")
                            };
                con.Close();
                return query.ToList();
            }
        }
    }
}
